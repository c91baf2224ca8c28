using System;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A row of the Scenario table: the run settings and the input workbooks of one scenario.
    /// </summary>
    public class Scenario
    {
        /// <summary>
        /// The scenario that GetById loaded last. Target reads the targets of this scenario.
        /// </summary>
        public static int currentId = 0;

        /// <summary>
        /// The folder of the current pass, ending in a separator; set by the window before each
        /// pass and read by the code that writes the results.
        /// </summary>
        public static string scenarioPath { get; set; }

        public Scenario() { }

        public int id { get; set; }
        public string name { get; set; }
        /// <summary>"co2" or "mpg".</summary>
        public string targetType { get; set; }
        /// <summary>The TARF column: the Option of Model.TechPack.ComputeTARF (1, 2 or 3).</summary>
        public int tarfOption { get; set; }
        /// <summary>The TargetFx column: 1 flat, 2 linear, 3 logistic, 4 linear with towing.</summary>
        public int targetFunType { get; set; }
        /// <summary>"CT": car and truck each meet their own target; "A": both together.</summary>
        public string fleetTypes { get; set; }
        public int cycles { get; set; }
        public int ccmIterations { get; set; }
        /// <summary>The Bypass column, 0 or 1.</summary>
        public int bypassOmega { get; set; }
        public double tradeLimit { get; set; }
        public string referFile { get; set; }
        public string fuelFile { get; set; }
        public string marketFile { get; set; }
        public string techFile { get; set; }

        /// <summary>
        /// Loads the scenario of that ID. An ID that is not in the table ends in a
        /// NullReferenceException, which the window catches.
        /// </summary>
        public void GetById(int id)
        {
            DataRow row = DataHandler.FindRow(DataHandler.dsVGHG.Scenario, "ID", id);
            this.name = row["Name"].ToString();
            this.id = id;
            this.targetType = row["TargetType"].ToString();
            this.tarfOption = DataHandler.ToInt(row["TARF"], 0);
            this.targetFunType = DataHandler.ToInt(row["TargetFx"], 0);
            this.fleetTypes = row["FleetTypes"].ToString();
            this.cycles = DataHandler.ToInt(row["Cycles"], 0);
            this.ccmIterations = DataHandler.ToInt(row["CCMIterations"], 0);
            this.bypassOmega = DataHandler.ToInt(row["Bypass"], 0);
            this.tradeLimit = DataHandler.ToDouble(row["TradeLimit"], 0);
            this.referFile = row["ReferenceFile"].ToString();
            this.fuelFile = row["FuelFile"].ToString();
            this.marketFile = row["MarketFile"].ToString();
            this.techFile = row["TechFile"].ToString();
            currentId = id;
        }

        /// <summary>
        /// The scenario IDs in table order, from index 1; index 0 is not used.
        /// </summary>
        public int[] GetIDs()
        {
            DataTable table = DataHandler.dsVGHG.Scenario;
            int[] ids = new int[table.Rows.Count + 1];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                ids[i + 1] = DataHandler.ToInt(table.Rows[i]["ID"], 0);
            }
            return ids;
        }

        /// <summary>
        /// The number of passes a run makes over all scenarios: a scenario with CCMIterations n
        /// above 0 makes n passes, any other one pass.
        /// </summary>
        public int GetCCMIterations()
        {
            int passes = 0;
            foreach (DataRow r in DataHandler.dsVGHG.Scenario.Rows)
            {
                passes += Math.Max(DataHandler.ToInt(r["CCMIterations"], 0), 1);
            }
            return passes;
        }
    }
}
