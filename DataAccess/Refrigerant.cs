using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A row of the Refrigerant table, and the yearly leak shares of the VehicleUse table.
    /// </summary>
    public class Refrigerant
    {
        /// <summary>
        /// Loads xLLY: xLLY[i] is the LLY of the i-th VehicleUse row (vehicle age i); index 0
        /// is 0.
        /// </summary>
        public Refrigerant()
        {
            DataTable use = DataHandler.dsVGHG.VehicleUse;
            this.xLLY = new double[use.Rows.Count + 1];
            for (int i = 0; i < use.Rows.Count; i++)
            {
                this.xLLY[i + 1] = DataHandler.ToDouble(use.Rows[i]["LLY"], 0);
            }
        }

        /// <summary>Global warming potential of the refrigerant.</summary>
        public double GWP { get; set; }
        /// <summary>Share of the lifetime refrigerant leak in each year of age, from index 1.</summary>
        public double[] xLLY { get; set; }

        /// <summary>
        /// Loads the refrigerant of that type; an unknown type gives a GWP of 0.
        /// </summary>
        public void GetByType(string type)
        {
            this.GWP = 0;
            foreach (DataRow r in DataHandler.dsVGHG.Refrigerant.Rows)
            {
                if (DataHandler.SameText(r["RefrigType"], type))
                {
                    this.GWP = DataHandler.ToDouble(r["GWP"], 0);
                    break;
                }
            }
        }
    }
}
