/*
 * Calls CCMSetup.run_CCM directly on hand-built tables and checks the shifts in sales, the output
 * workbook and the text log. Inputs builds six tables with the dataset's column names and types:
 * seven vehicles in five classes, a five-level choice tree, fuel prices and mileage curves. Run
 * hands these to run_CCM with a scenario name, iteration number and log switch, and copies the
 * returned sales into a dictionary keyed by vehicle id. The tests change the market size, the car
 * target and the predicted MPG of chosen vehicles, and each test instance writes into its own
 * temporary directory, deleted on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CCM;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// CCMSetup.run_CCM on small input tables shaped as the compliance run hands them in.
    /// </summary>
    public class CCMTests : IDisposable
    {
        /// <summary>
        /// Every input row uses this id; Economics also holds a row for id + 1, so run_CCM must
        /// pick its row by id.
        /// </summary>
        private const int ScenarioId = 1;
        /// <summary>
        /// A fresh directory per test instance keeps output files of different tests apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ccmtest-" + Guid.NewGuid().ToString("N"))
            + Path.DirectorySeparatorChar;

        public CCMTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive, since each run leaves workbooks and logs behind.
            Directory.Delete(dir, true);
        }

        // IndexNo, Manufacturer, Model, ClassId, fleetType, FuelType, Footprint, BaselinePrice, FE (mpg),
        // BaselineSales, TailpipeCo2 (g/mi)
        private static readonly object[][] vehicles =
        {
            new object[] { 1, "Alpha", "Compact", "1", "C", "G", "43", "22000", "35", "150000", "254" },
            new object[] { 2, "Beta", "Hatch", "1", "C", "G", "42", "21000", "33", "120000", "269" },
            new object[] { 3, "Alpha", "Sedan", "2", "C", "G", "47", "28000", "30", "100000", "296" },
            new object[] { 4, "Beta", "Crossover", "3", "T", "G", "48", "30000", "27", "90000", "329" },
            new object[] { 5, "Gamma", "Pickup", "4", "T", "D", "65", "38000", "22", "80000", "462" },
            new object[] { 6, "Gamma", "Van", "4", "T", "G", "60", "33000", "20", "40000", "444" },
            new object[] { 7, "Alpha", "Limousine", "5", "C", "G", "52", "75000", "25", "20000", "355" },
        };

        // LevelType, class, Name, Elasticity, ParentCategory (null = blank cell)
        private static readonly string[][] logit =
        {
            new[] { "Level 0", null, "Root", "-1", null },
            new[] { "Level 1", null, "Buy", "-1.5", "Root" },
            new[] { "Level 1", null, "No Buy", null, "Root" },
            new[] { "Level 2", null, "Passenger", "-2", "Buy" },
            new[] { "Level 2", null, "Cargo", "-2", "Buy" },
            new[] { "Level 2", null, "Ultra Prestige", "-2", "Buy" },
            new[] { "Level 3", null, "Car", "-2.5", "Passenger" },
            new[] { "Level 3", null, "Utility", "-2.5", "Passenger" },
            new[] { "Level 3", null, "Truck", "-2.5", "Cargo" },
            new[] { "Level 3", null, "Luxury", "-2.5", "Ultra Prestige" },
            new[] { "Level 4", "1", "Small Car", "-3", "Car" },
            new[] { "Level 4", "2", "Midsize Car", "-3", "Car" },
            new[] { "Level 4", "3", "Small SUV", "-3", "Utility" },
            new[] { "Level 4", "4", "Pickup and Van", "-3", "Truck" },
            new[] { "Level 4", "5", "Luxury Car", "-3", "Luxury" },
        };

        /// <summary>
        /// The six input tables (CCMVehicle, Economics, Target, Fuel, VehicleUse, Logit) with the
        /// column names and types of the program's dataset. Every vehicle keeps its FE except those
        /// named in predictedMpg; no vehicle has a cost increment.
        /// </summary>
        private static DataTable[] Inputs(double marketSize, double carTarget, IDictionary<int, double> predictedMpg)
        {
            DataTable veh = Table("CCMVehicle", "ScenarioID", "IndexNo", typeof(int), "Manufacturer", "Model", "typeNo",
                "fleetType", "ClassId", "EPAClass", "BaselinePrice", "BaselineSales", "FE", "TailpipeCo2", "Footprint",
                "FuelType", "PredictedMPG", typeof(double), "IncrementalCost", typeof(double), "BaselineCO2", typeof(double),
                "FinalCO2", typeof(double));
            foreach (object[] v in vehicles)
            {
                // The workbook-style values are strings, so FE (index 8) and CO2 (index 10) are
                // parsed for the arithmetic.
                double fe = double.Parse((string)v[8]), co2 = double.Parse((string)v[10]);
                // Vehicles listed in predictedMpg take the given MPG; all the others keep their
                // FE.
                double mpg = predictedMpg.ContainsKey((int)v[0]) ? predictedMpg[(int)v[0]] : fe;
                // Values follow the column order above: typeNo is "1" for car fleet "C" and "2"
                // otherwise, EPAClass is blank, and FinalCO2 scales CO2 by FE over MPG, so vehicle
                // 1 at 42 mpg gets 254 × 35 / 42 ≈ 211.67.
                veh.Rows.Add(ScenarioId.ToString(), v[0], v[1], v[2], (string)v[4] == "C" ? "1" : "2", v[4], v[3],
                    DBNull.Value, v[7], v[9], v[8], v[10], v[6], v[5], mpg, 0.0, co2, co2 * fe / mpg);
            }

            DataTable eco = Table("Economics", "ScenarioID", typeof(int), "PayPeriod", typeof(double),
                "DiscountRate", typeof(double), "Gap", typeof(double), "MarketSize", typeof(double));
            // The row for the other scenario comes first, so a run that took the first row would
            // pick up the wrong economics.
            eco.Rows.Add(ScenarioId + 1, 3.0, 0.07, 0.25, 1.0e6);
            eco.Rows.Add(ScenarioId, 5.0, 0.03, 0.2, marketSize);

            DataTable trg = Table("Target", "ScenarioID", typeof(int), "Cycle", typeof(int),
                "TrgCar", typeof(double), "TrgTruck", typeof(double));
            // The truck target is 1.3 times the car target, so 200 gives 260.
            trg.Rows.Add(ScenarioId, 1, carTarget, carTarget * 1.3);

            DataTable fuel = Table("Fuel", "FuelType");
            foreach (string c in new[] { "CD", "ED", "CAFEEqvx" })
            {
                fuel.Columns.Add(c, typeof(double));
            }
            for (int y = 1; y <= 20; y++)
            {
                fuel.Columns.Add("PriceYear" + y, typeof(double));
            }
            // Each fuel gets CD, ED and CAFEEqvx, then twenty yearly prices rising 1% a year from
            // its base, rounded to three places; year 3 of G is 3 × 1.0201 = 3.0603, stored as
            // 3.06.
            foreach (var f in new[] { Tuple.Create("G", 2421.0, 3.0), Tuple.Create("D", 2778.0, 3.3) })
            {
                DataRow r = fuel.Rows.Add(f.Item1, f.Item2, 115000.0, 1.0);
                for (int y = 1; y <= 20; y++)
                {
                    r["PriceYear" + y] = Math.Round(f.Item3 * Math.Pow(1.01, y - 1), 3);
                }
            }

            DataTable use = Table("VehicleUse", "Year", typeof(int), "CarSVR", typeof(double), "TruckSVR", typeof(double),
                "CarVMT", typeof(double), "TruckVMT", typeof(double), "LLY", typeof(double));
            for (int age = 1; age <= 40; age++)
            {
                // Forty ages: survival falls by 3% (cars) or 2.5% (trucks) per year and mileage by
                // 4%, so car age 2 has survival 0.97 and 14400 miles; LLY stays 0.02.
                use.Rows.Add(age, Math.Pow(0.97, age - 1), Math.Pow(0.975, age - 1), 15000.0 * Math.Pow(0.96, age - 1),
                    16500.0 * Math.Pow(0.96, age - 1), 0.02);
            }

            DataTable lg = Table("Logit", "LevelType", "class", "Name", "Elasticity", "ParentCategory");
            foreach (string[] l in logit)
            {
                // A null entry becomes DBNull so the cell reads as blank, like an empty
                // spreadsheet cell.
                lg.Rows.Add(l.Select(x => (object)x ?? DBNull.Value).ToArray());
            }
            // This order matches the argument positions Run passes to run_CCM.
            return new[] { veh, eco, trg, fuel, use, lg };
        }

        /// <summary>
        /// A table of the given columns: string unless a type follows the name.
        /// </summary>
        private static DataTable Table(string name, params object[] columns)
        {
            DataTable t = new DataTable(name);
            for (int i = 0; i < columns.Length; i++)
            {
                string column = (string)columns[i];
                // A Type right after a name is consumed by ++i; for example "ScenarioID",
                // "IndexNo", typeof(int) makes ScenarioID a string and IndexNo an int.
                Type type = i + 1 < columns.Length && columns[i + 1] is Type ? (Type)columns[++i] : typeof(string);
                t.Columns.Add(column, type);
            }
            return t;
        }

        /// <summary>
        /// Runs the model and copies its answer (VehId -> baseline sales, sales), since the next run
        /// reuses the returned table.
        /// </summary>
        private Dictionary<int, double[]> Run(string scenario, int iteration, string logOutput, DataTable[] t)
        {
            // The log switch passes through unchanged: the tests show "n" writes the text log and
            // "y" does not.
            DataTable result = new CCMSetup().run_CCM(scenario, ScenarioId, t[0], t[1], t[2], t[3], t[4], t[5], dir,
                iteration, logOutput);
            // The casts need VehId to be int and the sales columns double; a repeated VehId would
            // make ToDictionary throw.
            return result.Rows.Cast<DataRow>().ToDictionary(r => (int)r["VehId"],
                r => new[] { (double)r["BaselineSales"], (double)r["Sales"] });
        }

        private static double Total(Dictionary<int, double[]> sales, int column)
        {
            // Column 0 is baseline sales and column 1 is model sales.
            return sales.Values.Sum(s => s[column]);
        }

        [Fact]
        public void RunCCM_MovesSalesToTheImprovedVehicle_AndWritesTheWorkbook()
        {
            // Vehicle 1 goes from 35 to 42 mpg at no extra cost.
            var mpg = new Dictionary<int, double> { { 1, 42.0 } };
            // Iteration 3 shows up in the file names as "-003".
            var sales = Run("ScnA", 3, "y", Inputs(2.0e6, 200, mpg));

            // One entry per vehicle, in input order.
            Assert.Equal(vehicles.Select(v => (int)v[0]), sales.Keys);
            foreach (object[] v in vehicles)
            {
                // The baseline column comes back as it went in.
                Assert.Equal(double.Parse((string)v[9]), sales[(int)v[0]][0]);
            }
            // Vehicle 1 saves fuel at no extra cost: it gains, its class mate loses, and the Buy
            // branch grows by less than vehicle 1 gained (it takes part of it from the others).
            double gain = sales[1][1] - sales[1][0];
            Assert.True(gain > 100, "gain " + gain);
            Assert.True(sales[2][1] < sales[2][0]);
            double growth = Total(sales, 1) - Total(sales, 0);
            Assert.True(growth > 0 && growth < gain, "growth " + growth + ", gain " + gain);
            // Total sales stay below the market size because part of the market goes to "No Buy".
            Assert.True(Total(sales, 1) < 2.0e6);
            // With the switch set to "y" no text log is written.
            Assert.False(File.Exists(dir + "ScnA-003-CCM_Output.log"));
            // Over the five-year payback the saving at the fuel price less its 0.4 tax is below
            // the saving at the full price, and above zero.
            CCMDataAccess.Vehicle improved = new CCMDataAccess.Vehicle();
            // Reads vehicle 1 as the run left it in the CCM data.
            improved.GetById(1);
            Assert.InRange(improved.FuelSaving2[1], 0.5 * improved.FuelSaving[1], improved.FuelSaving[1]);

            IWorkbook wb;
            using (FileStream fs = File.OpenRead(dir + "ScnA-003-CCM_Output.xls"))
            {
                wb = new HSSFWorkbook(fs);
            }
            ISheet raw = wb.GetSheet("Raw Output");
            // Row 0 is the header, so LastRowNum equals the seven vehicles.
            Assert.Equal(vehicles.Length, raw.LastRowNum);
            Assert.Equal("vehicle ID", raw.GetRow(0).GetCell(0).StringCellValue);
            // Row 7 holds the last vehicle, whose id is 7.
            Assert.Equal(7.0, raw.GetRow(7).GetCell(0).NumericCellValue);
            // Total Sales: baseline, baseline (model tech), model sales = market size x Buy share.
            IRow total = wb.GetSheet("Aggregate Output").GetRow(4);
            Assert.Equal("Total Sales", total.GetCell(0).StringCellValue);
            Assert.Equal(Total(sales, 0), total.GetCell(1).NumericCellValue, 3);
            Assert.Equal(Total(sales, 1), total.GetCell(3).NumericCellValue, 3);
        }

        [Fact]
        public void NodesWithAnIdThatHasNoRowAreEmpty()
        {
            // The run loads the CCM data that the node constructors below read.
            Run("ScnD", 1, "y", Inputs(2.0e6, 200, new Dictionary<int, double>()));

            // An unknown class id or node name gives an empty child list rather than an error.
            Assert.Empty(new CCMDataAccess.VehClass(99).ChildVehicles);
            Assert.Empty(new CCMDataAccess.Lev2("None").ChildVehClasses);
            Assert.Empty(new CCMDataAccess.Lev1("None").ChildLev2);
            Assert.Empty(new CCMDataAccess.Lev0("None").ChildLev1);
        }

        [Fact]
        public void RunCCM_WritesTheTextLog_WhenTextFilesAreOn()
        {
            // "n" turns the text log on.
            Run("ScnB", 1, "n", Inputs(2.0e6, 200, new Dictionary<int, double>()));

            string[] lines = File.ReadAllLines(dir + "ScnB-001-CCM_Output.log");
            // One header line plus one line per vehicle.
            Assert.Equal(1 + vehicles.Length, lines.Length);
            Assert.StartsWith("vehicle ID\tmanufacturer\t", lines[0]);
            string[] first = lines[1].Split('\t');
            // Each data line has as many tab-separated fields as the header.
            Assert.Equal(lines[0].Split('\t').Length, first.Length);
            // The manufacturer name appears in both the second and third fields.
            Assert.Equal(new[] { "1", "Alpha", "Alpha", "Compact", "C", "1" }, first.Take(6));
        }

        [Fact]
        public void RunCCM_SecondCallInOneProcess_UsesItsOwnInput()
        {
            // Both runs share a scenario name; the second has a smaller market, a lower target and
            // vehicle 5 raised from 22 to 26 mpg, so it would fail if state from the first run
            // carried over.
            var unchanged = Run("ScnC", 1, "y", Inputs(2.0e6, 200, new Dictionary<int, double>()));
            var changed = Run("ScnC", 2, "y", Inputs(1.5e6, 180, new Dictionary<int, double> { { 5, 26.0 } }));

            // Nothing changed: the calibrated model gives back the baseline sales.
            foreach (var s in unchanged.Values)
            {
                Assert.Equal(s[0], s[1], 3);
            }
            Assert.Equal(vehicles.Length, changed.Count);
            // Vehicle 5 gains, its class mate 6 loses, and vehicle 1 in another class loses as
            // well.
            Assert.True(changed[5][1] > changed[5][0]);
            Assert.True(changed[6][1] < changed[6][0]);
            Assert.True(changed[1][1] < changed[1][0]);
        }
    }
}
