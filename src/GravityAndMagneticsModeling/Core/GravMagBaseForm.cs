using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Ixritra.GX.Controls.Helpers;
using Ixritra.Desktop.GXNet;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Core
{
    /// <summary>
    /// Summary description for GravMagBaseForm.
    /// </summary>
    [Translation("core", "GX/GMSYS-3D")]
    public class GravMagBaseForm : Ixritra.GX.Controls.BaseForm
    {
        protected GmsTraceListener traceListener;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GravMagBaseForm()
        {
            // Every form instance registers its own listener, and Dispose removes it again. A form
            // that is never disposed leaves its listener registered.
            AddGmsTraceListener();
        }

        /// <summary>
        /// Constructor. g_run_from_gx == iGeo
        /// </summary>
        /// <param name="iGeo">g_run_from_gx</param>
        public GravMagBaseForm(int iGeo) : base(iGeo)
        {
            // The same listener setup as the default constructor, so both ways of building the
            // form route trace output alike.
            AddGmsTraceListener();
        }

        /// <summary>
        /// Dispose code for the form
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (traceListener != null)
            {
                // Flushing before the listener is removed sends any buffered trace output to it
                // rather than losing it.
                Trace.Flush();
                // Removal comes before Close so that no trace call reaches a closed listener.
                Trace.Listeners.Remove(traceListener);
                traceListener.Close();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a voxel document to the desktop project
        /// </summary>
        /// <param name="voxelFilePath">Path to .ixritra_voxel file</param>
		public virtual void AddVoxelToProjectWorkSpace(string voxelFilePath)
		{           
            // Outside an interactive session there is no open project, so nothing is added.
            if (isGXRunningInteractively())
            {
                CPROJ.iAddDocument(voxelFilePath, "Voxel", (int)eGS_ACTIVE_PROCS.GS_ACTIVE_DISPLAY); // It seems that iAddDocument does not redraw project window
            }
		}

        /// <summary>
        /// Adds a grid document to the desktop project
        /// </summary>
        /// <param name="gridFilePath">Path to grid file</param>
        public virtual void AddGridToProjectWorkSpace(string gridFilePath)
        {
            if (isGXRunningInteractively())
            {
                CPROJ.iAddDocument(gridFilePath, "Grid", (int)eGS_ACTIVE_PROCS.GS_ACTIVE_DISPLAY); 
            }
        }

        /// <summary>
        /// Refreshes map if it contains a grid image by calling CMAP.Refresh()
        /// </summary>
        /// <param name="gridFilePath">Full path to grid image</param>
        public virtual void RefreshGridInMap(string gridFilePath)
        {
            if (isGXRunningInteractively())
            {
                CVV listOfMaps = null;
                try
                {
                    string mapNameStr = string.Empty;

                    // The string length of 100 limits how long a stored document name can be.
                    listOfMaps = CVV.CreateExt((int)eGS_TYPES.GS_STRING, 100); //Create a CVV capable of storing string up to 100 characters (strings are copied)
                    CPROJ.iListDocuments(listOfMaps, TranslateForm._n("Map"));
                    int numMaps = listOfMaps.iLength();
                    for (int i = 0; i < numMaps; i++)
                    {
                        listOfMaps.IGetString(i, ref mapNameStr);
                        RefreshGridIfInMap(gridFilePath, mapNameStr);
                    }

                    // The same CVV is reused for the grid document list, and its length is read
                    // again because the new list may differ in size. Grid documents are checked as
                    // well as maps, since either can hold the grid image.
                    CPROJ.iListDocuments(listOfMaps, TranslateForm._n("Grid"));
                    numMaps = listOfMaps.iLength();
                    for (int i = 0; i < numMaps; i++)
                    {
                        listOfMaps.IGetString(i, ref mapNameStr);
                        RefreshGridIfInMap(gridFilePath, mapNameStr);
                    }
                }
                catch (CERROR err)
                {
                    Trace.TraceInformation(err.Message);
                }
                finally
                {
                    // The list is disposed even when listing or refreshing throws.
                    if(listOfMaps != null)
                    { listOfMaps.Dispose(); }
                }
            }
        }

        /// <summary>
        /// Checks a map to see if it contains an instance of a grid, if it does it refreshes the map
        /// </summary>
        /// <param name="gridFilePath">The full path to a grid</param>
        /// <param name="mapName">The name of the map to be checked</param>
        private void RefreshGridIfInMap(string gridFilePath, string mapName)
        {
            CMAP ThisMap = null;
            CLST ListAGG = null;
            CAGG ThisAGG = null;
            CVV  ListImgs = null;
            CEMAP eMap = null;

            try
            {
                // Only maps already loaded are checked, so closed maps are skipped.
                if (CEMAP.iLoaded(mapName) == 1)
                {
                    eMap = CEMAP.Load(mapName);
                    // Redraw is turned off before locking and turned back on only when a matching
                    // image is found, so only maps that show the grid are marked for redraw.
                    eMap.SetRedrawFlag(0);
                    ThisMap = eMap.Lock();
                    ListAGG = CLST.Create(1024);
                    // This function returns the names of all the agg on this map
                    ThisMap.AGGListEx(ListAGG, 0, 0); //2nd argument is nGroup (-1 as "All" returns zero agg, because getting the actual agg data is significantly different if you grab the group items) 3rd arg is eFilter (only collect certain type of graphics)
                    for (int i = 0, num = ListAGG.iSize(); i < num; i++)
                    {
                        // Get Next AGG reference
                        string AGGName = string.Empty;
                        // Each AGG name is read from column 0 of the list.
                        ListAGG.GtItem(0, i, ref AGGName);
                        // The previous AGG and its image list are released before they are
                        // replaced; the last pair is released below.
                        if (ThisAGG != null)
                        { ThisAGG.Dispose(); }
                        if (ListImgs != null)
                        { ListImgs.Dispose(); }
                        ThisAGG = CAGG.CreateMap(ThisMap, AGGName);
                        // This list holds the image names of the current AGG.
                        ListImgs = CVV.CreateExt((int)eGS_TYPES.GS_STRING, (int)eVA_FLAGS.STR_NONVARIABLE);
                        
                        //This will return a list of images within the agg (can be across multiple groups)
                        ThisAGG.iListImg(ListImgs);
                        for (int j = 0, loopsize = ListImgs.iLength(); j < loopsize; j++)
                        {
                            string ImgName = string.Empty;
                            ListImgs.IGetString(j, ref ImgName);

                            //All paths in the link list are not case sensitive and must be fully qualified so if this path name is the same we know that the map contains an instance of the file we are working with
                            if (string.Compare(FileUtil.GetFullPath(ImgName), gridFilePath, true) == 0)
                            {
                                Trace.TraceInformation(string.Format(TranslateForm._n("IMG Name: {0}"), ImgName));
                                eMap.SetRedrawFlag(1);
                            }
                        }
                    }

                    // Unlocking ends the edit; the redraw flag set above decides whether the map
                    // is marked for redraw.
                    eMap.UnLock();
                }
            }
            finally
            {
                if(ListImgs != null)
                { ListImgs.Dispose(); }
                if(ThisAGG != null)
                { ThisAGG.Dispose(); }
                if(ListAGG != null)
                { ListAGG.Dispose(); }
                // Each object is disposed only if it was created, so a failure partway through
                // still releases the ones that were made.
                if(eMap != null)
                { eMap.Dispose(); }
                if(ThisMap != null)
                { ThisMap.Dispose(); }
            }
        }

        /// <summary>
        /// Is GX running from menu, DEBUG dubugger, or script?
        /// </summary>
        private static bool isGXRunningInteractively()
        {
            //GetG1() == 1 as a check for running GMSYS-3D interactively doesn't work because GDialog2 just redefined g_1 to be interactive
            return CSYS.iInteractive() == 1;
        }

        /// <summary>
        /// This method is used to determine the IPJ units from a grid so that when 
        /// the output grid is constructed it uses those units.
        /// </summary>
        /// <param name="InputGridFileName"></param>
        /// <returns>Returns the units for the grid</returns>
        public string GetInputGridUnits(string InputGridFileName)
        {
            // A null or empty file name gives empty units, and no grid is opened.
            if (string.IsNullOrEmpty(InputGridFileName))
            {
                return string.Empty;
            }

            CIMG gridimage = null;
            CIPJ oIPJ = null;

            try
            {
                // The projection object must exist before the grid fills it in with GetIPJ.
                oIPJ = CIPJ.Create();
                gridimage = CIMG.CreateFile(5, InputGridFileName, 0); //5 = READ
                gridimage.GetIPJ(oIPJ);
                double factToSI = 1.0;
                string units = string.Empty;
                // Only the unit name is returned; the factor to SI is read but not used.
                oIPJ.IGetUnits(ref factToSI, ref units);
                return units;
            }
            finally
            {
                // Both objects are disposed even when opening the grid or reading its projection
                // throws.
                if (oIPJ != null)
                { oIPJ.Dispose(); }
                if (gridimage != null)
                { gridimage.Dispose(); }
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void AddGmsTraceListener()
        {
            traceListener = new GmsTraceListener();
            Trace.Listeners.Add(traceListener);
        }

        /// <summary>
        /// Component initialization
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GravMagBaseForm));
            this.SuspendLayout();
            resources.ApplyResources(this, TranslateForm._n("$this"));
            this.Name = TranslateForm._n("GravMagBaseForm");
            this.ResumeLayout(false);
        }
    }
}
