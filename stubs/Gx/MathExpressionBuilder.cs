// Plain stand-in for the host's MathExpressionBuilder GX of geogxnet.dll (grid expressions); not
// the host's program.
using System;
using System.Collections.Generic;
using System.Globalization;
using GeoEngine.Core.GXNet;

namespace HostGx
{
    /// <summary>
    /// geogxnet.dll(Ixritra.GX.MathExpressionBuilder.MathExpressionBuilder;RunGrid): runs the
    /// expression MATHEXPRESSIONBUILDER/GRIDINPUTBOX over the grids GRIDSTOREDVALUE0..n-1, bound
    /// to the symbols GRIDSTOREDID0..n-1 (n = GRIDNUMSTORED), and writes each grid whose symbol
    /// the expression assigns. An empty expression changes nothing and returns 1.
    /// </summary>
    internal static class MathExpressionBuilder
    {
        private const string Group = "MATHEXPRESSIONBUILDER";

        public static int RunGrid()
        {
            string expression = string.Empty;
            CSYS.GtString(Group, "GRIDINPUTBOX", ref expression);
            if (expression.Trim().Length == 0)
            {
                return 1;
            }

            Dictionary<string, double[]> values = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, GridFile> grids = new Dictionary<string, GridFile>(StringComparer.OrdinalIgnoreCase);
            int count = -1;
            for (int i = 0; i < CSYS.iGetInt(Group, "GRIDNUMSTORED"); i++)
            {
                string symbol = string.Empty;
                string file = string.Empty;
                CSYS.GtString(Group, "GRIDSTOREDID" + i.ToString(CultureInfo.InvariantCulture), ref symbol);
                CSYS.GtString(Group, "GRIDSTOREDVALUE" + i.ToString(CultureInfo.InvariantCulture), ref file);
                GridFile grid = GridFile.Read(file);
                if (count >= 0 && grid.Values.Length != count)
                {
                    throw new CERROR("MathExpressionBuilder: the grids must have the same size.");
                }
                count = grid.Values.Length;
                grids[symbol] = grid;
                files[symbol] = file;
                values[symbol] = grid.Values;
            }

            Expression parsed = Expression.Parse(expression);
            parsed.Run(values, Math.Max(count, 0));
            foreach (string target in parsed.Targets)
            {
                if (grids.ContainsKey(target))
                {
                    grids[target].Write(files[target]);
                }
            }
            return 0;
        }
    }
}
