using System;
using Common;
using Persistent;

namespace Model
{
    /// <summary>
    /// Technology package with a computed TARF, a used flag and the costs that are built up when it
    /// is applied.
    /// </summary>
    public class TechPack : DataAccess.TechPack
    {

        private Double _TARF;
        private Boolean _Used;
        private Double _EffCost;
        private Double _AvgCost;
        private Double _TotCost;

        public TechPack() { }

        /// <summary>
        /// This method computes the TARF
        /// </summary>
        /// <param name="Option">
        /// Option 1 computes Cost
        /// Option 2 computes the Co2 TARF in gm/mile
        /// Option 3 computes the LK TARF in g/mile
        /// </param>
        /// <param name="cy">
        /// Current Year:  used to correctly choose the correct fuel prices and still keep the 6 point array
        /// </param>
        /// <param name="econ">
        /// Economics object
        /// </param>
        /// <param name="techCost">
        /// Tech cost of this pack
        /// </param>
        /// <param name="tpCo2o">
        /// Tech Pack adjusted original Co2
        /// </param>
        /// <param name="tpCo2n">
        /// Tech Pack adjusted new Co2
        /// </param>
        /// <param name="dCo2t">
        /// Increment in Co2 upstream from tech Pack: retail price equivalent change in Co2
        /// </param>
        /// <param name="VMT">
        /// Vehicle Miles Traveled: mileage adjusted upstream for survival
        /// </param>
        /// <param name="lifeVMT">
        /// Vehicle lifetime miles: from Vehicle-Use for the given type
        /// </param>
        /// <param name="fuelo">
        /// Content of variable fuelType for the original Co2
        /// </param>
        /// <param name="fuelt">
        /// Content of variable fuelType for the target Co2
        /// </param>
        /// <param name="ECo">
        /// Original kwh/mile from vehicle
        /// </param>
        /// <param name="ECn">
        /// New kwh/mile from vehicle
        /// </param>
        /// <param name="crCo2o">
        /// Original A/C refrigerant Co2
        /// </param>
        /// <param name="crCo2n">
        /// New A/C refrigerant Co2
        /// </param>
        /// <returns>
        /// TARF value
        /// </returns>
        public Double ComputeTARF(Int32 Option, Int32 cy, Economics econ, 
            Double techCost, Double tpCo2o, Double tpCo2n, Double dCo2t, 
            Double[] VMT, Double lifeVMT, 
            String fuelo, String fuelt, Double ECo, Double ECn, Double crCo2o, Double crCo2n)
        {
            // Lifetime fuel savings are priced over payback years, discounted by DRx, and then
            // netted against techCost.
            Double tarf = -1;
            Double tgid = 0;
            Double gid = 0;
            Fuel fo = new Fuel();
            fo.GetByType(fuelo);
            Double CDo = fo.CD;

            Fuel ft = new Fuel();
            ft.GetByType(fuelt);
            Double CDt = ft.CD;

            // 3.66667 is 44/12, the CO2-to-carbon mass ratio, which turns grams of CO2 into
            // gallons through the carbon density CD.
            Double GpgGal = 3.66667;

            /* fuel conversion factor for the original using Carbon content and energy density values in the fuel detail file */
            Double ffo = 0.0;
            if (CDo > 0) 
            { 
                ffo = (tpCo2o + crCo2o) / (CDo * GpgGal);
            }

            /* fuel conversion factor for the target using Carbon content and energy density values in the fuel detail file */
            Double fft = 0.0;
            // Electric or carbon-free target fuels have no usable CD, so the target gallons are
            // stated using the original fuel's CD instead.
            if (CDt > 0 && fuelt != "EL")
            {
                fft = (tpCo2n + crCo2n) / (CDt * GpgGal);
            }
            if ((CDt == 0) || (fuelt == "EL"))
            {
                if (CDo > 0)
                {
                    fft = (tpCo2n + crCo2n) / (CDo * GpgGal);
                }
            }

            /* compute the present value of lifetime gallons saved */

            Double DF = 0;
            Double total_g_orig = 0;
            Double total_g_target = 0;
            Double total_k_orig = 0;
            Double total_k_target = 0;

            Fuel fel = new Fuel();
            fel.GetByType("EL");
            // Reads payback entries of VMT and DRx from index 1, so both arrays must be longer
            // than payback.
            for (int i = 1; i <= econ.payback; i++)  //index starts at 1
            {
                total_g_orig += fo.price[i + (cy - 1) * 5] * ffo * VMT[i] * econ.DRx[i];
                total_g_target += ft.price[i + (cy - 1) * 5] * fft * VMT[i] * econ.DRx[i];
                total_k_orig += fel.price[i + (cy - 1) * 5] * ECo * VMT[i] * econ.DRx[i];
                total_k_target += fel.price[i + (cy - 1) * 5] * ECn * VMT[i] * econ.DRx[i];
            }

            // Positive DF means the package lowers discounted fuel plus electricity spending.
            DF = total_g_orig + total_k_orig - (total_g_target + total_k_target);

            Double V0 = 0.0;

            for (int i = 1; i < VMT.Length; i++)
            {
                V0 += VMT[i] * econ.DRc[i];
            }

            Double cost = 0;
            if (Option == 2)
            {
                cost = dCo2t * V0;
            }
            if (Option == 3)
            {
                cost = dCo2t * lifeVMT;
            }
            // Savings are marked up by 1/(1-gap). For example, techCost 1000, DF 600 and gap 0.2
            // give tgid 250.
            tgid = techCost - DF / (1 - econ.gap);
            switch (Option)
            {
                case 1:
                    tarf = tgid;
                    break;
                case 2:
                    // Option 2 multiplies gap back in and prices per discounted mile. Option 3
                    // prices per undiscounted lifetime mile. A zero cost gives 0 instead of
                    // dividing.
                    if (cost != 0)
                    {
                        gid = (tgid * (1 - econ.gap)) / cost;
                    }
                    else
                    {
                        gid = 0;
                    }
                    tarf = (gid * 1000); //g/mi
                    break;
                case 3:
                    if (cost != 0)
                    {
                        gid = tgid / cost;
                    }
                    else
                    {
                        gid = 0;
                    }
                    tarf = (gid * 1000);  //g/mi
                    break;
            }

            // NaN becomes a very large value, so the pack ranks as unattractive instead of being
            // chosen.
            if (Double.IsNaN(tarf))
            {
                Flags.DataWarning = true;
                TraceLogger.l.TraceError("\tData Error in ComputeTARF.  TARF is NaN.  Returning 10E10");
                tarf = 0.1E12;
            }
            return tarf;
        }

        /// <summary>
        /// Change in fleet fine caused by this pack. fltSFx is the pack's fleet sales share, and
        /// the fine scales with the shift of the harmonic-mean consumption from the target
        /// CAFEFCavg. A zero share returns 0.
        /// </summary>
        public Double ComputeCAFEfine(Double fine, Double tpCo2o, Double tpCo2n, String fuelo, String fuelt, Double ELC, Double fltSFx, Double Co2trg)
        {
            if (fltSFx == 0) return 0;
            Fuel fo = new Fuel();
            fo.GetByType(fuelo);
            Double EDo = fo.ED;
            Double CDo = fo.CD;

            Fuel ft = new Fuel();
            ft.GetByType(fuelt);
            Double EDt = ft.ED;
            Double CDt = ft.CD;

            Double GpgGal = 3.66667;


            /* fuel conversion factor for the original using Carbon content and energy density values in the fuel detail file */
            Double ffo = 0.0;
            if (CDo > 0)
            {
                ffo = tpCo2o / (CDo * GpgGal);
            }

            /* fuel conversion factor for the target using Carbon content and energy density values in the fuel detail file */
            Double fft = 0.0;
            if (CDt > 0 && fuelt != "EL")
            {
                fft = tpCo2n / (CDt * GpgGal);
            }
            if ((CDt == 0) || (fuelt == "EL"))
            {
                if (CDo > 0)
                {
                    fft = tpCo2n / (CDo * GpgGal);
                }
            }



            /* determine the CAFEEqv effect */
            Double CAFEEqveltgal = 0;
            Double CAFEEqvELgal = 0;
            Double CAFEEqvoG = fo.CAFEEqvx;
            Double CAFEEqvtG = ft.CAFEEqvx;

            Fuel fel = new Fuel();
            fel.GetByType("EL");

            // With an electric share ELC, the lost fuel energy is converted into electric
            // gallon-equivalents through the energy densities.
            if (ELC > 0)
            {
                CAFEEqveltgal = ((ffo * EDo) - (fft * EDt)) * ELC / fel.ED;
                CAFEEqvELgal = fel.CAFEEqvx;
            }

            /* compute the adjusted CAFE Fuel Consumption for the original and target */
            Double CAFEFCo = ffo * CAFEEqvoG;
            Double CAFEFCt = (fft * CAFEEqvtG) + (CAFEEqveltgal * CAFEEqvELgal);

            // Reusing fo here overwrites its original-fuel values, so everything from fo must
            // already be read. The gasoline CD turns the CO2 target into consumption.
            fo.GetByType("G");
            Double CDg = fo.CD;
            Double CAFEFCavg = Co2trg / (CDg * GpgGal);

            // The difference of reciprocals is the MPG change at the average, divided by the
            // share.
            Double fineAmt = fine * (1 / fltSFx) * ((1 / CAFEFCavg) - (1 / (CAFEFCavg - (fltSFx * (CAFEFCt - CAFEFCo)))));

            if (Double.IsNaN(fineAmt))
            {
                Flags.DataWarning = true;
                TraceLogger.l.TraceError("\tData Error in ComputeTARF.  CAFEfine is NaN.  Returning 0");
                fineAmt = 0;
                TraceLogger.l.TraceError("\t   Arguments: fine " + fine.ToString()
                                        + "  fltSFx " + fltSFx.ToString()
                                        + "  CAFEFCavg " + CAFEFCavg.ToString()
                                        + "  CAFEFCt " + CAFEFCt.ToString()
                                        + " CAFEFCo " + CAFEFCo.ToString());
            }

            return fineAmt;
        }

        #region properties

        public Double TARF
        {
            get { return this._TARF; }
            set { this._TARF = value; }
        }
        public Boolean Used
        {
            get { return this._Used; }
            set { this._Used = value; }
        }
        public Double TotCost
        {
            get { return this._TotCost; }
            set { this._TotCost = value; }
        }
        public Double EffCost
        {
            get { return this._EffCost; }
            set { this._EffCost = value; }
        }

        public Double AvgCost
        {
            get { return this._AvgCost; }
            set { this._AvgCost = value; }
        }

        #endregion

    }
}
