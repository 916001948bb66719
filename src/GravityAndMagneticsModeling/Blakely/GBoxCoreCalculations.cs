using System;

namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    /// <summary>
    /// The calculation behind the GBox form.
    /// </summary>
    public class GBoxCoreCalculations
    {
        /// <summary>Size of the calculated grid.</summary>
        public GridProperties InputGridProperties = new GridProperties();

        /// <summary>Grid size: nX columns by nY rows.</summary>
        public class GridProperties
        {
            public int nX;
            public int nY;
        }

        public void LoadAllRequiredProperties(string group)
        {
            throw new NotImplementedException("prism bodies");
        }

        public void InitializeCalculationCore()
        {
            throw new NotImplementedException("prism bodies");
        }

        public void CalculateGridResponse()
        {
            throw new NotImplementedException("prism bodies");
        }

        public void CreateCalculatedGrid()
        {
            throw new NotImplementedException("prism bodies");
        }

        public void RelaseAllResources()
        {
            throw new NotImplementedException("prism bodies");
        }
    }
}
