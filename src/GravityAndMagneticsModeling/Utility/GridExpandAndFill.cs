using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Expands pagers and fills their dummies before Fourier work, and shrinks results back.
    /// </summary>
    public class GridExpandAndFill
    {
        public int iNXo;
        public int iNYo;
        public bool preExpanded;

        public CPG ExpandPager(CPG input)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void ExpandPagerMinimalSquare(CPG inOut)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void FillPager(CPG inOut)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void Shrink(CPG inOut)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void LoadFromParameterGroup(string group)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void LoadFromDefaultParameterGroup()
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void DumpToParameterGroup(string group)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void ShowInMessageBox(string caption)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }
    }
}
