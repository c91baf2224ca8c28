using System;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A row of the Fuel table. The row order gives the fuel index, from 1; index 0 stands for
    /// all fuels together.
    /// </summary>
    public class Fuel
    {
        public Fuel()
        {
            this.price = new double[41];
        }

        /// <summary>The number of fuels in the Fuel table.</summary>
        public int Count
        {
            get { return DataHandler.dsVGHG.Fuel.Rows.Count; }
        }

        public string fuelType { get; set; }
        /// <summary>Carbon density, g carbon per gallon.</summary>
        public double CD { get; set; }
        /// <summary>Energy density.</summary>
        public double ED { get; set; }
        public double CAFEEqvx { get; set; }
        /// <summary>
        /// price[i] is the price of year i (PriceYear i), five years per cycle from index 1.
        /// Years 21 to 40 are not in the table; as in the CCM, years 21-30 take the year-20
        /// price plus 0.5% and years 31-40 plus 1.0%.
        /// </summary>
        public double[] price { get; set; }

        /// <summary>
        /// The 1-based position of the fuel in the Fuel table; 0 when the code is not there.
        /// </summary>
        public int GetIndex(string code)
        {
            DataTable table = DataHandler.dsVGHG.Fuel;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (DataHandler.SameText(table.Rows[i]["FuelType"], code))
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Loads the fuel of that code into this object; an unknown code leaves 0 everywhere.
        /// </summary>
        public void GetByType(string code)
        {
            this.fuelType = code;
            this.CD = 0;
            this.ED = 0;
            this.CAFEEqvx = 0;
            this.price = new double[41];
            int index = GetIndex(code);
            if (index == 0)
            {
                return;
            }
            DataRow row = DataHandler.dsVGHG.Fuel.Rows[index - 1];
            this.CD = DataHandler.ToDouble(row["CD"], 0);
            this.ED = DataHandler.ToDouble(row["ED"], 0);
            this.CAFEEqvx = DataHandler.ToDouble(row["CAFEEqvx"], 0);
            for (int i = 1; i <= 20; i++)
            {
                this.price[i] = DataHandler.ToDouble(row["PriceYear" + i], 0);
            }
            for (int i = 21; i <= 40; i++)
            {
                this.price[i] = this.price[20] * (i <= 30 ? 1.005 : 1.010);
            }
        }
    }
}
