// Plain stand-in for the host's gms3mcalcf.gx (the Pearson layer engine of the 3D model); not the
// host's program.
using System;
using System.Globalization;
using System.IO;
using GeoEngine.Core.GXNet;

namespace HostGx
{
    /// <summary>
    /// gms3mcalcf.gx: for the layers NGA_3CALCF/LAYER1..LAYERN, each node's Bouguer slab
    /// 2πG·Δρ·t, summed, written to NGA_E3GRID/PARTIAL on the index grid (NGA_E3GRID/IDX). As
    /// ParkerCalc splits the model, layer i is the contrast Δρ = DEN_i - DEN_(i-1) (with
    /// NGA_3CALCF/IMAG = 1 the layers' DEN_i hold susceptibilities, as VoxLayerCalc and
    /// LayerMemento treat them) from its top surface SURF_(i-1) down to NGA_3MODEL/ZBOTTOM, so
    /// t = SURF_(i-1) - ZBOTTOM; heights in the index grid's unit. G = 6.674e-3 gives mGal for
    /// g/cm³ and m. A dummy surface node gives a dummy. LAYER1 and LAYERN are a one-run request:
    /// the GX clears them after reading.
    /// </summary>
    internal static class Gms3McalcF
    {
        public static int Run()
        {
            string property = CSYS.iGetInt("NGA_3CALCF", "IMAG") == 1 ? "susceptibility" : "density";
            int first = CSYS.iGetInt("NGA_3CALCF", "LAYER1");
            int last = CSYS.iGetInt("NGA_3CALCF", "LAYERN");
            CSYS.RemoveKey("NGA_3CALCF", "LAYER1");
            CSYS.RemoveKey("NGA_3CALCF", "LAYERN");
            double zBottom = CSYS.rGetReal("NGA_3MODEL", "ZBOTTOM");
            string partial = string.Empty;
            CSYS.GtString("NGA_E3GRID", "PARTIAL", ref partial);
            if (first == CSYS.iDUMMY || last == CSYS.iDUMMY || zBottom == CSYS.rDUMMY || partial.Length == 0)
            {
                CSYS.Abort("gms3mcalcf.gx: LAYER1, LAYERN, ZBOTTOM or PARTIAL is not set.");
            }

            GridFile result = GridFile.Read(Parameter("NGA_E3GRID", "IDX")).EmptyCopy();
            double factor = result.Cs.Factor;
            for (int i = 0; i < result.Values.Length; i++)
            {
                result.Values[i] = 0.0;
            }
            for (int layer = first; layer <= last; layer++)
            {
                double contrast = CSYS.rGetReal("NGA_3MODEL", "DEN_" + layer) - CSYS.rGetReal("NGA_3MODEL", "DEN_" + (layer - 1));
                double[] top = GridFile.Read(Parameter("NGA_E3GRID", "SURF_" + (layer - 1))).Values;
                for (int i = 0; i < result.Values.Length; i++)
                {
                    result.Values[i] = GridFile.IsDummy(top[i]) || GridFile.IsDummy(result.Values[i])
                        ? GridFile.Dummy
                        : result.Values[i] + 2.0 * Math.PI * 6.674e-3 * contrast * (top[i] - zBottom) * factor;
                }
            }
            result.Write(partial);
            GxLog.Append("NGA_3MCALCF", "NGA_3MCALCF", string.Format(CultureInfo.InvariantCulture,
                "gms3mcalcf.gx: layers {0} to {1} ({2}) written to {3}", first, last, property, partial));
            return 0;
        }

        private static string Parameter(string group, string key)
        {
            string value = string.Empty;
            CSYS.GtString(group, key, ref value);
            return value;
        }
    }

    /// <summary>
    /// The log a GX program shares with the plug-in that runs it (GmsTraceListener.HandOffToOldGx).
    /// </summary>
    internal static class GxLog
    {
        /// <summary>
        /// With SHARELOG = 1 in the GX's group, appends a line, indented by the log group's INDENT,
        /// to the log group's LOGFILE.
        /// </summary>
        public static void Append(string gxGroup, string logGroup, string line)
        {
            string file = string.Empty;
            string indent = string.Empty;
            CSYS.GtString(logGroup, "LOGFILE", ref file);
            CSYS.GtString(logGroup, "INDENT", ref indent);
            if (CSYS.iGetInt(gxGroup, "SHARELOG") == 1 && file.Length > 0)
            {
                File.AppendAllText(CSYS.LocalPath(file), indent + line + Environment.NewLine);
            }
        }
    }
}
