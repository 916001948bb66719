// Stand-ins for the SDK's CPGEXP (expressions on pagers) and CIEXP (expressions on grid files),
// both over the one evaluator in Expression.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// Evaluates formulas node by node over pagers bound to symbols.
    /// </summary>
    public class CPGEXP : IDisposable
    {
        private readonly Dictionary<string, CPG> pagers = new Dictionary<string, CPG>(StringComparer.OrdinalIgnoreCase);

        public static CPGEXP Create()
        {
            return new CPGEXP();
        }

        public void AddPager(CPG pg, string symbol)
        {
            pagers[symbol] = pg;
        }

        /// <summary>Runs the formula; assigned symbols are written into their pagers.</summary>
        public void DoFormula(string formula, int maxLength)
        {
            Dictionary<string, double[]> values = pagers.ToDictionary(p => p.Key, p => p.Value.Data, StringComparer.OrdinalIgnoreCase);
            int count = pagers.Values.Select(p => p.Data.Length).DefaultIfEmpty(0).Min();
            Expression.Parse(formula).Run(values, count);
        }

        public void Dispose()
        {
            pagers.Clear();
        }
    }

    /// <summary>
    /// Evaluates formulas node by node over open grids bound to symbols; the grids must have the
    /// same size.
    /// </summary>
    public class CIEXP : IDisposable
    {
        private readonly Dictionary<string, CIMG> grids = new Dictionary<string, CIMG>(StringComparer.OrdinalIgnoreCase);

        public static CIEXP Create()
        {
            return new CIEXP();
        }

        public void AddGrid(CIMG img, string symbol)
        {
            grids[symbol] = img;
        }

        /// <summary>Runs the formula; assigned symbols are written into their grids.</summary>
        public void DoFormula(string formula, int maxLength)
        {
            if (grids.Values.Select(g => g.Grid.Values.Length).Distinct().Count() > 1)
            {
                throw new CERROR("CIEXP: the grids of an expression must have the same size.");
            }
            Dictionary<string, double[]> values = grids.ToDictionary(g => g.Key, g => g.Value.Grid.Values, StringComparer.OrdinalIgnoreCase);
            Expression.Parse(formula).Run(values, grids.Values.Select(g => g.Grid.Values.Length).DefaultIfEmpty(0).First());
        }

        public void Dispose()
        {
            grids.Clear();
        }
    }
}
