/*
 * Snapshots and restores the per-layer density or susceptibility source settings held by CSYS for
 * one layer index. Each save method clears an internal CREG, then copies in those keys from the
 * NGA_3MODEL, NGA_VOXEL and NGA_E3GRID sections that currently exist, storing each value under the
 * name "section.key". RestoreState walks that CREG and writes every stored value back through
 * CSYS.SetString, so it has nothing to write until a save method has run. Dispose releases the
 * CREG.
 */
using GeoEngine.Core.GXNet;
using System;

namespace Ixritra.GravityAndMagneticsModeling.Model
{
    /// <summary>
    /// LayerDatasource memento class. Saves the datasources strings closely.
    /// </summary>
    internal class LayerMemento : IDisposable
    {
        /// <summary>
        /// Holds the snapshot: entry names are "section.key" and values are the strings read from
        /// CSYS. It is created in the constructor and released in Dispose.
        /// </summary>
        private CREG internalReg;
        /// <summary>
        /// Appended to every key name, so layer 3 reads keys such as DENSRC_3, DEN_3 and
        /// DENVOXEL_3.
        /// </summary>
        private int layerIndex;

        /// <summary>
        /// layerindex/identifier
        /// </summary>
        /// <param name="layerIndex"></param>
        public LayerMemento(int layerIndex)
        {
            internalReg = CREG.Create(1024);
            this.layerIndex = layerIndex;
        }

        /// <summary>
        /// State of data sources using more information on the actual density datasource.
        /// </summary>
        public void SaveStateDensityOnly()
        {
            // Clearing first makes a save replace whatever an earlier save of either kind stored,
            // rather than add to it.
            internalReg.Clear();

            string section = "";
            string key = "";
            // Reused as the target of every GtString read in this method.
            string data = string.Empty;

            // For 3DTaylor
            section = _n("NGA_3MODEL");
            key = string.Format(_n("DENSRC_{0}"), layerIndex);
            // Source keys are tested with iExistInt and DEN keys with iExistReal, yet every value
            // is read as a string. A key that fails its check is left out of the snapshot.
            if (CSYS.iExistInt(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            key = string.Format(_n("CDENSRC_{0}"), layerIndex); // This is for compatibility, LayerSelector in 3DModeling in GMSYS3D will just save CDEN without the rest
            if (CSYS.iExistInt(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            key = string.Format(_n("DEN_{0}"), layerIndex);
            if (CSYS.iExistReal(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            key = string.Format(_n("DENV2D_{0}"), layerIndex);
            if (CSYS.iExistReal(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            // For Voxel
            section = _n("NGA_VOXEL");
            // Voxel and E3Grid keys are tested with iExistString before they are read.
            key = string.Format(_n("DENVOXEL_{0}"), layerIndex);
            if (CSYS.iExistString(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            // For E3Grid
            section = _n("NGA_E3GRID");
            key = string.Format(_n("DENGRID_{0}"), layerIndex);
            if (CSYS.iExistString(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }
        }

        /// <summary>
        /// State of data sources using more information on the actual susceptibility datasource.
        /// </summary>
        public void SaveStateSusceptibilityOnly()
        {
            // Same clearing as in SaveStateDensityOnly, so a susceptibility save discards any
            // density snapshot held before it.
            internalReg.Clear();

            string section = "";
            string key = "";
            string data = string.Empty;

            // For 3DTaylor
            section = _n("NGA_3MODEL");
            key = string.Format(_n("SUSCSRC_{0}"), layerIndex);
            if (CSYS.iExistInt(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            // The susceptibility snapshot also records the layer's DEN and DENSRC keys from the
            // 3D model section.
            key = string.Format(_n("DEN_{0}"), layerIndex);
            if (CSYS.iExistReal(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            key = string.Format(_n("DENSRC_{0}"), layerIndex);
            if (CSYS.iExistInt(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            // For Voxel
            section = _n("NGA_VOXEL");
            key = string.Format(_n("SUSCVOXEL_{0}"), layerIndex);
            if (CSYS.iExistString(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }

            // For E3Grid
            section = _n("NGA_E3GRID");
            key = string.Format(_n("SUSCGRID_{0}"), layerIndex);
            if (CSYS.iExistString(section, key) == 1)
            {
                CSYS.GtString(section, key, ref data);
                internalReg.Set(string.Format(_n("{0}.{1}"), section, key), data);
            }
        }

        /// <summary>
        /// Restore previous saved data sources.
        /// </summary>
        public void RestoreState()
        {
            // Only stored entries are written back. A key that did not exist at save time is
            // neither removed nor reset. The CREG is not cleared here, so RestoreState can run
            // more than once and writes the same values each time.
            int iItems = internalReg.iEntries();

            string entryName = string.Empty;
            string value = string.Empty;

            for (int i = 0; i < iItems; i++)
            {
                internalReg.GetOne(i, ref entryName, ref value);
                // For example, "NGA_3MODEL.DEN_3" splits into section NGA_3MODEL and key DEN_3. An
                // entry name with any other number of dot-separated parts is skipped.
                string[] parts = entryName.Split('.');

                if (parts.Length == 2)
                {
                    // Every value is written back as a string, whichever existence check it passed
                    // when it was saved.
                    CSYS.SetString(parts[0], parts[1], value);
                }
            }
        }

        /// <summary>
        /// Dispose the memento.
        /// </summary>
        public void Dispose()
        {
            if (internalReg != null)
                internalReg.Dispose();
        }

        /// <summary>
        /// Returns its argument unchanged. Every section, key and format string in this class
        /// passes through it.
        /// </summary>
        private static string _n(string stringToBeTranslated)
        {
            return stringToBeTranslated;
        }
    }
}
