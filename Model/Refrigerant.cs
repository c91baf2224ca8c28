/*
 * Converts refrigerant leakage into a CO2-equivalent per discounted mile and compares the warming
 * potentials of two refrigerant types, loading each type into this object in turn.
 */
using System;
namespace Model
{
    public class Refrigerant : DataAccess.Refrigerant
    {
        public Refrigerant() {}

        public double ComputeCo2Eqv(string rfType, double lifeLK, Economics econ, double[] VMT)
        {
            double rfCo2eqv = 0.0;
            double GWP = 0.0;


            double V0 = 0.0;
            for (int i = 1; i < VMT.Length; i++)
            {
                V0 += VMT[i] * econ.DRc[i];
            }

            double Qr = 0.0;    //use this temporary variable to compute the vehicle share of refrigerant leaks using for loop
            for (int i = 1; i < xLLY.Length; i++)
            {
                Qr += xLLY[i] * econ.DRc[i];
            }

            // GetByType reloads this object's own fields, so GWP must be read right after it.
            this.GetByType(rfType);
            GWP = this.GWP;

            // Leakage is scaled by the discounted leak share Qr and by GWP, then spread over the
            // discounted miles V0.
            rfCo2eqv = lifeLK * Qr * GWP / V0;

            return rfCo2eqv;
        }

        public double ComputeGWPFactor(string rfTypen, string rfTypeo)
        {
            this.GetByType(rfTypen);
            double GWPn = this.GWP;
            this.GetByType(rfTypeo);
            double GWPo = this.GWP;

            double GWPFactor = 0.0;
            GWPFactor = GWPn / GWPo;
            // When both types have zero GWP, 0/0 gives NaN, which is logged and reported as 0.
            if (Double.IsNaN(GWPFactor))
            {
                Common.TraceLogger.l.TraceError("\tComputeGWPFactor is Nan. Set to default value:0");
                GWPFactor = 0.0;
            }
            return GWPFactor;
        }
    }
}
