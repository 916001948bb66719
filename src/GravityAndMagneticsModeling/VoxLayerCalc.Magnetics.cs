using System.IO;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GX.Controls.Helpers;
using GeoEngine.Core.GXNet;
using System.Diagnostics;

namespace Ixritra.GravityAndMagneticsModeling
{
    public partial class VoxLayerCalc : ISubModelMagneticsResponseAtTarget
    {
        /// <summary>
        /// Probably a good idea to have one place to start a sub model,
        /// rather than having the calculation methods do all individually
        /// </summary>
        /// <returns></returns>
        public CPG SubModelMagneticsResponseAtTarget()
        {
            CPG resultPG = null;

            try
            {
                ResultGridFileName = MakeTempFileNamed(string.Format(_n("VoxCalcResultForLayer_{0}.grd"), TopLayerNumber));

                CalculateSusceptibilityResponse();

                resultPG = ModelG3D.GetPG(ResultGridFileName);

                ModelG3D.LogStats(resultPG, _n("Voxel Layer Result:"));

                return resultPG;
            }
            finally
            {
                if (CSYS.iFileExist(ResultGridFileName) == 1)
                {
                    // The grid's companion xml file goes with it.
                    UtilityMethods.DeleteFile(ResultGridFileName);
                }
            }
        }

        #region Susceptibility Calculation

        /// <summary>
        /// Calculate the magnetic response for a voxel layer
        /// </summary>
        [CGXAttribute("")]
        public void CalculateSusceptibilityResponse()
        {
            Trace.IndentLevel++;
            Trace.TraceInformation(string.Format(_n("=============== VoxLayerCalc (layer {0})===================="), TopLayerNumber));
            Trace.TraceInformation(_n("Temporary Grid File for layer response: ") + Path.GetFileName(ResultGridFileName));

            CalculateVoxelResponse();

            Trace.TraceInformation(_n("--- VoxLayerCalc:  Done"));
            Trace.IndentLevel--;
        }

        #endregion
    }
}
