using System;
using System.Collections.Generic;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A manufacturer of the Manufacturer table, its vehicles and its tech cost per fuel.
    /// </summary>
    public class Manufacturer
    {
        /// <summary>
        /// Allocates the cost arrays: index 0 for all fuels, then one slot per fuel (at least
        /// 10).
        /// </summary>
        public Manufacturer()
        {
            int slots = Math.Max(11, DataHandler.dsVGHG.Fuel.Rows.Count + 1);
            this.TotTechCost = new double[slots];
            this.carTechCost = new double[slots];
            this.trkTechCost = new double[slots];
            this.VehicleIDs = new int[1];
        }

        public string name { get; set; }
        public double[] TotTechCost { get; set; }
        public double[] carTechCost { get; set; }
        public double[] trkTechCost { get; set; }
        /// <summary>The IndexNo of the vehicles GetVehicleIDs found, from index 1; [0] is 0.</summary>
        public int[] VehicleIDs { get; set; }

        /// <summary>
        /// Fills VehicleIDs with the IndexNo of the CCMVehicle rows of that scenario and
        /// manufacturer with fleetType "C" or "T"; "A" takes both.
        /// </summary>
        public void GetVehicleIDs(int sid, string mfr, string fleetType)
        {
            List<int> ids = new List<int>();
            ids.Add(0);
            foreach (DataRow r in DataHandler.dsVGHG.CCMVehicle.Rows)
            {
                if (DataHandler.ToInt(r["ScenarioID"], -1) == sid
                    && DataHandler.SameText(r["Manufacturer"], mfr)
                    && (fleetType == "A" || DataHandler.SameText(r["fleetType"], fleetType)))
                {
                    ids.Add(DataHandler.ToInt(r["IndexNo"], 0));
                }
            }
            this.VehicleIDs = ids.ToArray();
        }

        /// <summary>
        /// The names of the Manufacturer table, in table order, from index 0.
        /// </summary>
        public static string[] GetNames()
        {
            DataTable table = DataHandler.dsVGHG.Manufacturer;
            string[] names = new string[table.Rows.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                names[i] = table.Rows[i]["Name"].ToString().Trim();
            }
            return names;
        }
    }
}
