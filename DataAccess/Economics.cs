using System;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// The Economics row of a scenario and the discount factors made from its rate.
    /// </summary>
    public class Economics
    {
        public Economics()
        {
            this.DRx = new double[41];
            this.DRc = new double[41];
        }

        /// <summary>The payback period in years (PayPeriod).</summary>
        public int payback { get; set; }
        public double discountRate { get; set; }
        /// <summary>The share by which on-road fuel economy falls short of the test value.</summary>
        public double gap { get; set; }
        public double marketSize { get; set; }
        /// <summary>
        /// Mid-year discount factor of year i, (1 + r/2) / (1 + r)^i, the one the CCM uses for
        /// the payback years; index 1.., 0 unused.
        /// </summary>
        public double[] DRx { get; set; }
        /// <summary>End-of-year discount factor of year i, 1 / (1 + r)^i; index 1.., 0 unused.</summary>
        public double[] DRc { get; set; }

        /// <summary>
        /// Loads the Economics row of the scenario. The factor arrays cover at least 40 years
        /// and every VehicleUse age. Without a row every value stays 0.
        /// </summary>
        public void GetForScenario(int id)
        {
            DataRow row = DataHandler.FindRow(DataHandler.dsVGHG.Economics, "ScenarioID", id);
            int years = Math.Max(40, DataHandler.dsVGHG.VehicleUse.Rows.Count);
            this.DRx = new double[years + 1];
            this.DRc = new double[years + 1];
            if (row == null)
            {
                this.payback = 0;
                this.discountRate = 0;
                this.gap = 0;
                this.marketSize = 0;
                return;
            }
            this.payback = DataHandler.ToInt(row["PayPeriod"], 0);
            this.discountRate = DataHandler.ToDouble(row["DiscountRate"], 0);
            this.gap = DataHandler.ToDouble(row["Gap"], 0);
            this.marketSize = DataHandler.ToDouble(row["MarketSize"], 0);
            double r1 = 1 + this.discountRate;
            for (int i = 1; i <= years; i++)
            {
                this.DRx[i] = (1 + 0.5 * this.discountRate) / Math.Pow(r1, i);
                this.DRc[i] = 1 / Math.Pow(r1, i);
            }
        }
    }
}
