using System;

using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    /// <summary>
    /// The calculation behind the MBox form: the total-field anomaly (nT) of a uniform rectangular
    /// prism magnetised by induction (susceptibility in SI) in the regional field, on a grid of
    /// observation points at one elevation.
    /// </summary>
    public class MBoxCoreCalculations
    {
        private readonly PrismGrid prismGrid = new PrismGrid();
        private double susceptibility;
        private double strength;

        /// <summary>Unit vector of the regional field (east, north, up).</summary>
        private double[] f;

        /// <summary>
        /// Reads the grid, the prism, SUSCEPTIBILITY_DOUBLE and the regional field: inclination
        /// (degrees, positive down), declination (degrees clockwise from north) and strength (nT).
        /// </summary>
        public void LoadAllRequiredProperties(string group)
        {
            prismGrid.Load(group);
            susceptibility = CSYS.rGetReal(group, TranslateForm._n("SUSCEPTIBILITY_DOUBLE"));
            strength = CSYS.rGetReal(group, TranslateForm._n("REGIONAL_FIELD_STRENGTH_DOUBLE"));
            double inclination = CSYS.rGetReal(group, TranslateForm._n("REGIONAL_FIELD_INCLINATION_DOUBLE")) * Math.PI / 180.0;
            double declination = CSYS.rGetReal(group, TranslateForm._n("REGIONAL_FIELD_DECLINATION_DOUBLE")) * Math.PI / 180.0;
            f = new double[] { Math.Cos(inclination) * Math.Sin(declination), Math.Cos(inclination) * Math.Cos(declination), -Math.Sin(inclination) };
        }

        public void InitializeCalculationCore()
        {
            prismGrid.Initialize();
        }

        public void CalculateGridResponse()
        {
            prismGrid.Calculate(TotalField);
        }

        public void CreateCalculatedGrid()
        {
            prismGrid.Write();
        }

        /// <summary>Frees the pager; safe to call twice.</summary>
        public void RelaseAllResources()
        {
            prismGrid.Release();
        }

        /// <summary>
        /// The anomaly along the regional field at (x, y, z). With magnetisation M = kF/μ0 along f,
        /// the field is (μ0/4π)·M·∇(f·∇Φ), Φ the volume integral of 1/r, so the anomaly in nT is
        /// kF/4π · Σ f_a f_b ∂a∂bΦ. The second derivatives of Φ come from the antiderivatives
        /// −atan(vw / (ur)) (uu, likewise vv and ww) and ln(w + r) (uv, likewise uw and vw).
        /// </summary>
        private double TotalField(double x, double y, double z)
        {
            double uu = -prismGrid.CornerSum(x, y, z, (u, v, w, r) => PrismGrid.Atan(v * w, u * r));
            double vv = -prismGrid.CornerSum(x, y, z, (u, v, w, r) => PrismGrid.Atan(u * w, v * r));
            double ww = -prismGrid.CornerSum(x, y, z, (u, v, w, r) => PrismGrid.Atan(u * v, w * r));
            double uv = prismGrid.CornerSum(x, y, z, (u, v, w, r) => PrismGrid.LogPlus(w, r, u * u + v * v));
            double uw = prismGrid.CornerSum(x, y, z, (u, v, w, r) => PrismGrid.LogPlus(v, r, u * u + w * w));
            double vw = prismGrid.CornerSum(x, y, z, (u, v, w, r) => PrismGrid.LogPlus(u, r, v * v + w * w));
            double sum = f[0] * f[0] * uu + f[1] * f[1] * vv + f[2] * f[2] * ww
                + 2.0 * (f[0] * f[1] * uv + f[0] * f[2] * uw + f[1] * f[2] * vw);
            return susceptibility * strength / (4.0 * Math.PI) * sum;
        }
    }
}
