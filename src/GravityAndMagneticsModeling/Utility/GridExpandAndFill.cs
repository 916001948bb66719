using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Expands pagers and fills their dummies before Fourier work, and shrinks results back.
    /// The original sits centred in the expanded pager; Shrink crops that centred block again.
    /// </summary>
    public class GridExpandAndFill
    {
        private const double Dummy = -1.0E32;

        public int iNXo;
        public int iNYo;
        public bool preExpanded;

        // The GMSEXPFILL parameters, with the defaults of the GmsExpFill dialog.
        private int RollOffMethod = 2;
        private int RollDist = -1;
        private int Mxf = -1;
        private int Mxp = 0;
        private int EdgeWidth = 0;
        private int NPass = 1;
        private int Annulus = 2;
        private double ExpansionPercent = 10.0;
        private double Accuracy = 0.005;
        private double RollBase = Dummy;
        private double AmplitudeLimit = 0.0;
        private double EdgeLimit = 0.0;

        /// <summary>
        /// A new pager holding <paramref name="input"/> centred in margins of EXPANSION_PCT / 2 per
        /// cent of its size on each side (none when preExpanded); the margins are dummies.
        /// </summary>
        /// <param name="input">The pager to expand; it is not changed.</param>
        public CPG ExpandPager(CPG input)
        {
            iNXo = input.iNCols();
            iNYo = input.iNRows();
            int mx = preExpanded ? 0 : Margin(iNXo);
            int my = preExpanded ? 0 : Margin(iNYo);
            CPG expanded = CPG.Create(iNYo + 2 * my, iNXo + 2 * mx, 5);
            CopyBlock(input, 0, 0, expanded, my, mx, iNYo, iNXo);
            return expanded;
        }

        /// <summary>
        /// Expands a pager in place to the smallest square that holds it with its margins, the
        /// original centred in it.
        /// </summary>
        /// <param name="inOut">The pager to expand.</param>
        public void ExpandPagerMinimalSquare(CPG inOut)
        {
            iNXo = inOut.iNCols();
            iNYo = inOut.iNRows();
            int mx = preExpanded ? 0 : Margin(iNXo);
            int my = preExpanded ? 0 : Margin(iNYo);
            int side = Math.Max(iNXo + 2 * mx, iNYo + 2 * my);
            CPG copy = CPG.Create(iNYo, iNXo, 5);
            try
            {
                CopyBlock(inOut, 0, 0, copy, 0, 0, iNYo, iNXo);
                inOut.ReAllocate(side, side);
                CPGU.FillValue(inOut, Dummy);
                CopyBlock(copy, 0, 0, inOut, (side - iNYo) / 2, (side - iNXo) / 2, iNYo, iNXo);
            }
            finally
            {
                copy.Dispose();
            }
        }

        /// <summary>
        /// Replaces every dummy: holes and margins are filled ring by ring with the mean of their
        /// filled neighbours, then rolled off towards ROLLBASE (the mean of the data where ROLLBASE
        /// is dummy) with a cosine taper over ROLLDIST cells (-1: the widest ring filled).
        /// </summary>
        /// <param name="inOut">The pager to fill.</param>
        public void FillPager(CPG inOut)
        {
            int rows = inOut.iNRows();
            int cols = inOut.iNCols();
            double[,] v = new double[rows, cols];
            int[,] ring = new int[rows, cols];
            double sum = 0.0;
            int known = 0;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    v[r, c] = inOut.rGet(r, c);
                    ring[r, c] = IsDummy(v[r, c]) ? -1 : 0;
                    if (ring[r, c] == 0)
                    {
                        sum += v[r, c];
                        known++;
                    }
                }
            }
            double baseValue = !IsDummy(RollBase) ? RollBase : (known > 0 ? sum / known : 0.0);
            int pass = 0;
            bool open = known < rows * cols;
            while (open)
            {
                pass++;
                open = false;
                bool filled = false;
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        if (ring[r, c] >= 0)
                        {
                            continue;
                        }
                        double total = 0.0;
                        int n = 0;
                        for (int dr = -1; dr <= 1; dr++)
                        {
                            for (int dc = -1; dc <= 1; dc++)
                            {
                                int rr = r + dr;
                                int cc = c + dc;
                                if (rr >= 0 && rr < rows && cc >= 0 && cc < cols && ring[rr, cc] >= 0 && ring[rr, cc] < pass)
                                {
                                    total += v[rr, cc];
                                    n++;
                                }
                            }
                        }
                        if (n > 0)
                        {
                            v[r, c] = total / n;
                            ring[r, c] = pass;
                            filled = true;
                        }
                        else
                        {
                            open = true;
                        }
                    }
                }
                if (!filled)
                {
                    break;
                }
            }
            int width = RollDist > 0 ? RollDist : pass;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    if (ring[r, c] < 0)
                    {
                        inOut.SetReal(r, c, baseValue);
                    }
                    else if (ring[r, c] > 0)
                    {
                        double weight = 0.5 * (1.0 + Math.Cos(Math.PI * Math.Min(ring[r, c], width) / width));
                        inOut.SetReal(r, c, baseValue + (v[r, c] - baseValue) * weight);
                    }
                }
            }
        }

        /// <summary>
        /// Crops a pager in place to the centred block of iNXo columns by iNYo rows.
        /// </summary>
        /// <param name="inOut">The pager to shrink.</param>
        public void Shrink(CPG inOut)
        {
            int row0 = (inOut.iNRows() - iNYo) / 2;
            int col0 = (inOut.iNCols() - iNXo) / 2;
            CopyBlock(inOut, row0, col0, inOut, 0, 0, iNYo, iNXo);
            inOut.ReAllocate(iNYo, iNXo);
        }

        /// <summary>
        /// Reads the expand-and-fill parameters that exist in a parameter group.
        /// </summary>
        /// <param name="group">The parameter group.</param>
        public void LoadFromParameterGroup(string group)
        {
            LoadInt(group, "ROLLOFFMETHOD", ref RollOffMethod);
            LoadInt(group, "ROLLDIST", ref RollDist);
            LoadInt(group, "MXF", ref Mxf);
            LoadInt(group, "MXP", ref Mxp);
            LoadInt(group, "EDGEWIDTH", ref EdgeWidth);
            LoadInt(group, "NPASS", ref NPass);
            LoadInt(group, "Annulus", ref Annulus);
            LoadReal(group, "EXPANSION_PCT", ref ExpansionPercent);
            LoadReal(group, "ACCURACY", ref Accuracy);
            LoadReal(group, "ROLLBASE", ref RollBase);
            LoadReal(group, "AMPLMT", ref AmplitudeLimit);
            LoadReal(group, "EDGELMT", ref EdgeLimit);
        }

        /// <summary>
        /// Reads the parameters from GMSEXPFILL, the group of the GmsExpFill dialog.
        /// </summary>
        public void LoadFromDefaultParameterGroup()
        {
            LoadFromParameterGroup("GMSEXPFILL");
        }

        /// <summary>
        /// Writes all the parameters to a parameter group.
        /// </summary>
        /// <param name="group">The parameter group.</param>
        public void DumpToParameterGroup(string group)
        {
            CSYS.SetInt(group, "ROLLOFFMETHOD", RollOffMethod);
            CSYS.SetInt(group, "ROLLDIST", RollDist);
            CSYS.SetInt(group, "MXF", Mxf);
            CSYS.SetInt(group, "MXP", Mxp);
            CSYS.SetInt(group, "EDGEWIDTH", EdgeWidth);
            CSYS.SetInt(group, "NPASS", NPass);
            CSYS.SetInt(group, "Annulus", Annulus);
            CSYS.SetReal(group, "EXPANSION_PCT", ExpansionPercent);
            CSYS.SetReal(group, "ACCURACY", Accuracy);
            CSYS.SetReal(group, "ROLLBASE", RollBase);
            CSYS.SetReal(group, "AMPLMT", AmplitudeLimit);
            CSYS.SetReal(group, "EDGELMT", EdgeLimit);
        }

        /// <summary>
        /// Shows the parameters in a message box when interactive, else writes them to the trace.
        /// </summary>
        /// <param name="caption">Caption of the message box.</param>
        public void ShowInMessageBox(string caption)
        {
            string text = string.Format(CultureInfo.InvariantCulture,
                "ROLLOFFMETHOD={0} ROLLDIST={1} MXF={2} MXP={3} EDGEWIDTH={4} NPASS={5} Annulus={6}\n" +
                "EXPANSION_PCT={7} ACCURACY={8} ROLLBASE={9} AMPLMT={10} EDGELMT={11}\n" +
                "iNXo={12} iNYo={13} preExpanded={14}",
                RollOffMethod, RollDist, Mxf, Mxp, EdgeWidth, NPass, Annulus, ExpansionPercent, Accuracy,
                GridStats.PrettyPrint(RollBase), AmplitudeLimit, EdgeLimit, iNXo, iNYo, preExpanded);
            if (CSYS.iInteractive() == 1)
            {
                MessageBox.Show(text, caption);
            }
            else
            {
                Trace.WriteLine(caption + ": " + text);
            }
        }

        private int Margin(int n)
        {
            return (int)Math.Ceiling(n * ExpansionPercent / 200.0);
        }

        private static bool IsDummy(double value)
        {
            return value <= -9.9E31;
        }

        private static void CopyBlock(CPG from, int fromRow, int fromCol, CPG to, int toRow, int toCol, int rows, int cols)
        {
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    to.SetReal(toRow + r, toCol + c, from.rGet(fromRow + r, fromCol + c));
                }
            }
        }

        private static void LoadInt(string group, string key, ref int value)
        {
            if (CSYS.iExistInt(group, key) == 1)
            {
                value = CSYS.iGetInt(group, key);
            }
        }

        private static void LoadReal(string group, string key, ref double value)
        {
            if (CSYS.iExistReal(group, key) == 1)
            {
                value = CSYS.rGetReal(group, key);
            }
        }
    }
}
