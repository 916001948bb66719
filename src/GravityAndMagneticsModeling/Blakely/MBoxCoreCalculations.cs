using System;

namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    /// <summary>
    /// The calculation behind the MBox form.
    /// </summary>
    public class MBoxCoreCalculations
    {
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
