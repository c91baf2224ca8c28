using System.Collections.Generic;
using System.Data;

namespace Persistent
{
    /// <summary>
    /// Conditions raised during a run, read by the window's status line.
    /// </summary>
    public static class Flags
    {
        public static bool Halt_Scenario;
        public static bool Severe;
        public static bool Fatal;
        public static bool DataWarning;
        public static bool Warning;
    }

    /// <summary>
    /// One row per scenario, pass, cycle, manufacturer and fleet, kept across the scenarios of a
    /// run for the scenario summary workbook.
    /// </summary>
    public static class Summary
    {
        public static readonly DataTable table = NewTable();

        private static DataTable NewTable()
        {
            DataTable t = new DataTable("Summary");
            t.Columns.Add("Scenario", typeof(string));
            t.Columns.Add("Iteration", typeof(int));
            t.Columns.Add("Cycle", typeof(int));
            t.Columns.Add("Manufacturer", typeof(string));
            t.Columns.Add("FleetType", typeof(string));
            t.Columns.Add("Sales", typeof(double));
            t.Columns.Add("Target", typeof(double));
            t.Columns.Add("Co2Before", typeof(double));
            t.Columns.Add("Co2After", typeof(double));
            t.Columns.Add("TechCost", typeof(double));
            t.Columns.Add("TargetMet", typeof(bool));
            return t;
        }

        public static void clear()
        {
            table.Clear();
        }
    }

    public static class SafetyImpactList
    {
        public static readonly List<string> slist = new List<string>();
    }
}
