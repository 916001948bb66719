using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// The header (georeference) of a grid.
    /// </summary>
    public class GSGridInfo : IDisposable
    {
        public CIPJ oIPJ;
        public double DX;
        public double DY;
        public double X0;
        public double Y0;
        public double Rotation;
        public int iNX;
        public int iNY;

        private readonly string gridName;

        /// <summary>
        /// Reads the header of a grid file.
        /// </summary>
        /// <param name="grid">Grid file name.</param>
        public GSGridInfo(string grid)
        {
            gridName = grid;
            oIPJ = CIPJ.Create();
            CIMG img = null;
            try
            {
                img = CIMG.CreateFile(5, grid, 0);
                img.GetInfo(ref DX, ref DY, ref X0, ref Y0, ref Rotation);
                img.GetIPJ(oIPJ);
                iNX = img.iNX();
                iNY = img.iNY();
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
        }

        /// <summary>
        /// The georeference of an expanded pager that holds this grid centred in it, as
        /// GridExpandAndFill places it: the origin moves back by (columns - iNX) / 2 cells along
        /// the grid's X axis and (rows - iNY) / 2 cells along its Y axis.
        /// </summary>
        /// <param name="expanded">The expanded pager.</param>
        public GSGridInfo CopyAndMoveOrigin(ref CPG expanded)
        {
            GSGridInfo copy = new GSGridInfo(gridName);
            double shiftX = ((expanded.iNCols() - iNX) / 2) * DX;
            double shiftY = ((expanded.iNRows() - iNY) / 2) * DY;
            double angle = Rotation * Math.PI / 180.0;
            copy.X0 = X0 - shiftX * Math.Cos(angle) + shiftY * Math.Sin(angle);
            copy.Y0 = Y0 - shiftX * Math.Sin(angle) - shiftY * Math.Cos(angle);
            copy.iNX = expanded.iNCols();
            copy.iNY = expanded.iNRows();
            return copy;
        }

        public void Dispose()
        {
            if (oIPJ != null)
            {
                oIPJ.Dispose();
                oIPJ = null;
            }
        }
    }
}
