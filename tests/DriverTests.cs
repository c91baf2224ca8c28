/*
 * Tests the compliance Driver on the loaded example and on a small hand-built dataset whose
 * results can be worked out by hand. The constructor saves the log switches, points
 * Scenario.scenarioPath at a fresh temp folder, and clears the static flags, Summary and the
 * shared dsVGHG. Dispose puts the switches back and deletes the folder. A hand-made test fills
 * dsVGHG through Add and HandMadeData, sets switches with TextFiles, then calls RunHandMade, which
 * builds the technology matrix before Driver.Go. The checks read CycleResult, Summary.table, the
 * flags and the log files written under the scenario path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ClientUI;
using ClientUI.Properties;
using DataAccess;
using Persistent;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The compliance run (Driver) on the shared dataset: the example input, and a small
    /// hand-made data set where the right answer is known.
    /// </summary>
    [Collection("dsVGHG")]
    public class DriverTests : IDisposable
    {
        /// <summary>
        /// Settings saved before and restored after each test; TextFiles turns all of them off
        /// before choosing log_vhfinal.
        /// </summary>
        private static readonly string[] Switches = { "log_results", "log_cycleresults", "log_vhfinal", "log_vhsteps",
            "log_techpacksales", "log_techpacksfx", "log_vehsteps", "log_ArrayValues", "de_activate_text_files" };
        /// <summary>
        /// Setting values as they were before the test, keyed by setting name.
        /// </summary>
        private readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        /// <summary>
        /// Ends in a directory separator, so file names such as "Hand.log" or a prefix such as "on"
        /// can be appended directly.
        /// </summary>
        private readonly string dir;

        public DriverTests()
        {
            // The snapshot has to come before any test writes a switch, or Dispose would restore
            // the test's own values.
            foreach (string s in Switches) saved[s] = Settings.Default[s];
            // The "N" format gives 32 hex digits with no hyphens, so every test gets its own
            // folder and sees no files from earlier runs.
            dir = Path.Combine(Path.GetTempPath(), "driver-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            Scenario.scenarioPath = dir;
            // The flags are static and survive between tests, so a flag left set would break
            // assertions such as Assert.False(Flags.Warning).
            Flags.Fatal = Flags.Severe = Flags.DataWarning = Flags.Warning = false;
            Summary.clear();
            // Rows from an earlier test would otherwise add to the vehicles, targets and results
            // counted here.
            DataHandler.dsVGHG.Clear();
        }

        public void Dispose()
        {
            // Restores only the values held in Settings.Default; Save is not called.
            foreach (string s in Switches) Settings.Default[s] = saved[s];
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Takes alternating column names and values: Add(t, "A", 1, "B", 2) sets r["A"] = 1 and
        /// r["B"] = 2, and columns not named keep their defaults. An odd count throws on
        /// namesAndValues[i + 1], and a name that is not a string fails the cast. The row is
        /// returned so callers can set more columns, as HandMadeData does for the fuel price years.
        /// </summary>
        private static DataRow Add(DataTable t, params object[] namesAndValues)
        {
            DataRow r = t.NewRow();
            for (int i = 0; i < namesAndValues.Length; i += 2) r[(string)namesAndValues[i]] = namesAndValues[i + 1];
            t.Rows.Add(r);
            return r;
        }

        /// <summary>
        /// Writes CO2, footprint and sales as strings, under scenario "1", gasoline fuel, with
        /// sales for cycle 1 only.
        /// </summary>
        private static void AddVehicle(int indexNo, string mfr, string model, string typeNo, string fleet, double co2, double footprint, double sales)
        {
            Add(DataHandler.dsVGHG.CCMVehicle, "ScenarioID", "1", "IndexNo", indexNo, "Manufacturer", mfr, "Model", model, "typeNo", typeNo,
                "fleetType", fleet, "FuelType", "G", "TailpipeCo2", co2.ToString(), "Footprint", footprint.ToString(),
                "AnnualSalesCycle1", sales.ToString());
        }

        /// <summary>
        /// Every pack is pack 1 of its vehicle type in cycle 1, with MaxShare 1.0.
        /// </summary>
        private static void AddPack(string typeNo, string name, double cost, double co2Reduction, string techs)
        {
            Add(DataHandler.dsVGHG.TechPack, "Cycle", 1, "typeNo", typeNo, "PackNo", 1, "Name", name, "FuelType", "G",
                "Cost", cost, "Co2Reduction", co2Reduction, "MaxShare", 1.0, "Techs", techs);
        }

        /// <summary>
        /// One scenario, one cycle, gasoline only. Acme sells two cars of 300 g/mi, 1000 each:
        /// "Cheap" (first, type 1) whose pack costs 100 and "Dear" (last, type 2) whose pack costs
        /// 2000; both packs remove 20%. Bolt sells a car (type 1, 2000) and a truck (type 1, 350 g/mi).
        /// Targets: flat (TargetFx 1) car 270, truck 300; or linear in footprint (TargetFx 2)
        /// from 270 at 40 to 300 at 60 for cars, 300 to 400 for trucks.
        /// </summary>
        private static void HandMadeData(int targetFx)
        {
            VGHGDS ds = DataHandler.dsVGHG;
            // One cycle, no CCM iterations and no bypass; TargetFx picks the flat or the linear
            // target form.
            Add(ds.Scenario, "ID", "1", "Name", "Hand", "TargetType", "co2", "TARF", 1, "TargetFx", targetFx, "FleetTypes", "CT",
                "Cycles", 1, "CCMIterations", 0, "Bypass", 0, "TradeLimit", 0.0);
            Add(ds.Economics, "ScenarioID", 1, "PayPeriod", 5.0, "DiscountRate", 0.03, "Gap", 0.2, "MarketSize", 0.0);
            Add(ds.Target, "ScenarioID", 1, "Cycle", 1, "CarA", 270.0, "CarB", 300.0, "CarC", 40.0, "CarD", 60.0,
                "TrkA", 300.0, "TrkB", 400.0, "TrkC", 40.0, "TrkD", 60.0);
            // Vehicle use is the same for all 36 years: survival 1.0 and 10000 miles for cars and
            // trucks alike.
            for (int y = 1; y <= 36; y++)
                Add(ds.VehicleUse, "Year", y, "CarSVR", 1.0, "TruckSVR", 1.0, "CarVMT", 10000.0, "TruckVMT", 10000.0, "LLY", 0.0);
            DataRow g = Add(ds.Fuel, "FuelType", "G", "CD", 2421.0, "ED", 114000.0, "CAFEEqvx", 1.0);
            // Fuel price 3.0 for each of the 20 price years.
            for (int p = 1; p <= 20; p++) g["PriceYear" + p] = 3.0;
            Add(ds.VehicleType, "typeNo", "1", "Name", "one");
            Add(ds.VehicleType, "typeNo", "2", "Name", "two");
            Add(ds.Manufacturer, "Name", "Acme");
            Add(ds.Manufacturer, "Name", "Bolt");
            AddVehicle(1, "Acme", "Cheap", "1", "C", 300, 40, 1000);
            AddVehicle(2, "Acme", "Dear", "2", "C", 300, 60, 1000);
            AddVehicle(3, "Bolt", "Runabout", "1", "C", 300, 60, 2000);
            AddVehicle(4, "Bolt", "Hauler", "1", "T", 350, 50, 1000);
            // The type-1 pack can go to Cheap, Runabout and Hauler; the type-2 pack only to Dear.
            AddPack("1", "cheap", 100, 0.2, "1");
            AddPack("2", "dear", 2000, 0.2, "2");
            Add(ds.TechList, "Tech", 1, "Name", "T1");
            Add(ds.TechList, "Tech", 2, "Name", "T2");
        }

        /// <summary>
        /// Leaves de_activate_text_files at "n" as well, so log_vhfinal alone decides whether the
        /// VH1 file is written.
        /// </summary>
        private static void TextFiles(string vh1)
        {
            foreach (string s in Switches) Settings.Default[s] = "n";
            Settings.Default.log_vhfinal = vh1;
        }

        private static bool RunHandMade(string path)
        {
            // Output file names are this path followed by the scenario name, so dir + "on" yields
            // "onHand.log" and "onHand-VH1.txt".
            Scenario.scenarioPath = path;
            TechnologyTrack tt = new TechnologyTrack();
            // The matrix has to be built before Go, which takes the resulting TechPacks.
            tt.Calculate_TechMatrix();
            return new Driver().Go(1, 1, false, tt.TechPacks);
        }

        private static DataRow CycleResultOf(int indexNo)
        {
            // Single throws unless exactly one result row has the IndexNo, so every caller also
            // checks that the vehicle has one row.
            return DataHandler.dsVGHG.CycleResult.Rows.Cast<DataRow>().Single(r => (int)r["IndexNo"] == indexNo);
        }

        /// <summary>
        /// Loads scenario id of the example input the way frmData.BuildDataSet does, and resets
        /// CCMVehicle from Vehicle as the run does before the compliance model.
        /// </summary>
        private static void LoadExample(int id)
        {
            DataAccessTests.Load(id);
            new CCM.CCMInterface().CopyVehicletoCCMVehicle();
        }

        [Fact]
        public void GoOnTheExampleComplianceScenarioMeetsTargetsOrWarns()
        {
            LoadExample(1);
            TextFiles("n");
            TechnologyTrack tt = new TechnologyTrack();
            tt.Calculate_TechMatrix();
            Assert.True(new Driver().Go(1, 1, false, tt.TechPacks));
            Assert.False(Flags.Fatal);
            string log = File.ReadAllText(dir + "Compliance Only.log");
            // The example scenario has two cycles; CycleResult holds one row per vehicle per
            // cycle.
            int cycles = 2, vehicles = DataHandler.dsVGHG.CCMVehicle.Rows.Count;
            Assert.Equal(cycles * vehicles, DataHandler.dsVGHG.CycleResult.Rows.Count);
            Assert.Equal(cycles * 3 * 2, Summary.table.Rows.Count);  // 3 manufacturers, car and truck
            foreach (DataRow r in Summary.table.Rows)
            {
                // Compared at two decimals, the precision the log prints. A fleet above its target
                // passes only if the run raised Flags.Warning.
                Assert.True(Math.Round((double)r["Co2After"], 2) <= Math.Round((double)r["Target"], 2) || Flags.Warning);
                // The log line is two spaces, manufacturer, fleet type, then "target" and the
                // value at two decimals.
                Assert.Contains("  " + r["Manufacturer"] + " " + r["FleetType"] + ": target " + ((double)r["Target"]).ToString("0.00"), log);
            }
            DataRow[] targets = DataHandler.dsVGHG.Target.Select("ScenarioID = 1");
            Assert.Equal(cycles, targets.Length);
            foreach (DataRow t in targets)
                Assert.Contains("car target " + ((double)t["TrgCar"]).ToString("0.00") + ", truck target " + ((double)t["TrgTruck"]).ToString("0.00"), log);
        }

        [Fact]
        public void CheapestTarfGoesFirstAndOnePackMeetsTheTarget()
        {
            HandMadeData(1);
            TextFiles("n");
            Assert.True(RunHandMade(dir));
            // 20% off one of two equal cars: 300 -> 270, the target; the cheap pack is taken,
            // though the dear car comes last (FindTopVehicle's ties go to the last).
            Assert.Equal(1, (int)CycleResultOf(1)["TechPackNo"]);
            // Pack 0 means Dear took no pack.
            Assert.Equal(0, (int)CycleResultOf(2)["TechPackNo"]);
            // Cheap drops by 20%: 300 × 0.8 = 240. The fleet average (240 × 1000 + 300 × 1000) /
            // 2000 = 270 reaches the target of 270.
            Assert.Equal(240.0, (double)CycleResultOf(1)["Co2After"], 6);
            Assert.Equal(100.0, (double)CycleResultOf(1)["TechCost"], 6);
            DataRow acme = Summary.table.Rows.Cast<DataRow>().Single(r => (string)r["Manufacturer"] == "Acme");
            Assert.True((bool)acme["TargetMet"]);
            Assert.Equal(270.0, (double)acme["Co2After"], 6);
            // 100 per vehicle × 1000 sales = 100000.
            Assert.Equal(100000.0, (double)acme["TechCost"], 6);
            Assert.False(Flags.Warning || Flags.DataWarning || Flags.Fatal);
            string log = File.ReadAllText(dir + "Hand.log");
            Assert.Contains("vehicle 1 Cheap takes pack 1", log);
            Assert.DoesNotContain("Dear takes", log);
        }

        [Fact]
        public void UnreachableTargetRaisesWarning()
        {
            HandMadeData(1);
            // Lowers the flat car target from 270 to 200.
            DataHandler.dsVGHG.Target.Rows[0]["CarA"] = 200.0;
            TextFiles("n");
            Assert.True(RunHandMade(dir));
            // Both Acme packs used: 300 -> 240 on average, above 200.
            Assert.Equal(1, (int)CycleResultOf(2)["TechPackNo"]);
            Assert.True(Flags.Warning);
            Assert.Contains("NOT MET", File.ReadAllText(dir + "Hand.log"));
        }

        [Fact]
        public void LogSwitchAddsAndRemovesItsFile()
        {
            HandMadeData(1);
            TextFiles("y");
            // With log_vhfinal "y", a VH1 file is written under the prefix "on", and no VH2 file.
            Assert.True(RunHandMade(dir + "on"));
            Assert.True(File.Exists(dir + "onHand-VH1.txt"));
            Assert.False(File.Exists(dir + "onHand-VH2.txt"));
            Assert.Contains("Cheap", File.ReadAllText(dir + "onHand-VH1.txt"));
            // With the switch off, the log is still written but no VH1 file.
            TextFiles("n");
            Assert.True(RunHandMade(dir + "off"));
            Assert.True(File.Exists(dir + "offHand.log"));
            Assert.False(File.Exists(dir + "offHand-VH1.txt"));
            TextFiles("y");
            // de_activate_text_files "y" suppresses the VH1 file even though log_vhfinal is "y";
            // the log is still written.
            Settings.Default.de_activate_text_files = "y";
            Assert.True(RunHandMade(dir + "none"));
            Assert.True(File.Exists(dir + "noneHand.log"));
            Assert.False(File.Exists(dir + "noneHand-VH1.txt"));
        }

        [Fact]
        public void FleetWithNoVehiclesHasNoTopVehicleAndOneWithNoSalesNoNaNAverage()
        {
            HandMadeData(1);
            // With Acme's sales set to zero, its car fleet's sales total is 0.
            foreach (DataRow r in DataHandler.dsVGHG.CCMVehicle.Select("Manufacturer = 'Acme'")) r["AnnualSalesCycle1"] = "0";
            Model.Manufacturer acme = new Model.Manufacturer("Acme", 1);
            // Acme has no trucks, so the empty list gives -1.
            Assert.Equal(-1, acme.FindTopVehicle(acme.GetVehicles(1, "Acme", "T", 1)));
            List<Model.Vehicle> cars = acme.GetVehicles(1, "Acme", "C", 1);
            // Zero total sales gives 0.0 rather than the NaN of 0 / 0.
            Assert.Equal(0.0, acme.CalculateAvgCo2(300, cars[1], cars, 1));
        }

        [Fact]
        public void CalculateCCMTargetsFillsCarAndTruckTargetsOverAllManufacturers()
        {
            HandMadeData(2);
            TextFiles("n");
            // Computes only the targets, across all manufacturers, for scenario 1.
            Assert.True(new Driver().CalculateCCMTargets(1, true));
            DataRow t = DataHandler.dsVGHG.Target.Rows[0];
            // Cars: 270 (footprint 40, 1000) and 300 (60, 1000 + 2000) -> 292.5; the truck at 50 -> 350.
            Assert.Equal(292.5, (double)t["TrgCar"], 6);
            Assert.Equal(350.0, (double)t["TrgTruck"], 6);
            // No compliance results are written by the target calculation alone.
            Assert.Equal(0, DataHandler.dsVGHG.CycleResult.Rows.Count);
            // The log of this step is named after the scenario with the suffix "-001".
            Assert.True(File.Exists(dir + "Hand-001.log"));
        }
    }
}
