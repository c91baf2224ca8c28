/*
 * Loads the example workbooks through DataHandler and checks the DataAccess and Model classes
 * against values rebuilt in the test from the workbook numbers. Load is the shared entry point,
 * also used by CCMInterfaceTests: it clears the process-wide dataset, reads the scenario workbook
 * and then the files that scenario names, and copies Vehicle into CCMVehicle. CarVMT and
 * SumOverAges rebuild survival-weighted mileage sums for the expected TARF and refrigerant values.
 * The validator test edits dataset rows in place and reads the global Persistent flags, which
 * ResetFlags clears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The DataAccess classes and DataHandler on the example input (Input/). The expected values
    /// are worked out here from the workbook numbers. DataHandler.dsVGHG is shared by the whole
    /// process, so these tests run in the "dsVGHG" collection, one at a time.
    /// </summary>
    [Collection("dsVGHG")]
    public class DataAccessTests
    {
        private const double CO2PerC = 3.66667;
        private const double CDg = 2421;                                    // Fuel.xls, G
        /// <summary>
        /// Index 0 is unused, so PriceG[i] is the price in year i.
        /// </summary>
        private static readonly double[] PriceG = { 0, 3.00, 3.03, 3.06, 3.09, 3.12 };   // PriceYear1..5 of G

        internal static string InputDir()
        {
            // Walks up from the base directory to the first folder holding Input/Scenarios.xls, so
            // the tests find the input at any build-output depth.
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string dir = Path.Combine(d.FullName, "Input");
                if (File.Exists(Path.Combine(dir, "Scenarios.xls")))
                {
                    return dir;
                }
            }
            // Thrown when no ancestor folder holds the input.
            throw new DirectoryNotFoundException("Input/Scenarios.xls");
        }

        /// <summary>
        /// Loads a scenario as frmData.BuildDataSet does, then copies Vehicle into CCMVehicle as
        /// the run does before the compliance model.
        /// </summary>
        internal static DataAccess.Scenario Load(int id)
        {
            string dir = InputDir();
            string file = Path.Combine(dir, "Scenarios.xls");
            // Each Load starts from an empty dataset, so rows from the previously loaded scenario
            // do not remain.
            DataHandler.dsVGHG.Clear();
            DataHandler dh = new DataHandler();
            // The scenario table comes first because GetById reads the names of the other files
            // from it.
            dh.LoadScenarioTable(file);
            dh.LoadEconomicsTable(file);
            dh.LoadTargetTable(file);
            DataAccess.Scenario scenario = new DataAccess.Scenario();
            scenario.GetById(id);
            dh.LoadVehicleUseTable(Path.Combine(dir, scenario.referFile));
            dh.LoadRefrigerantTable(Path.Combine(dir, scenario.referFile));
            dh.LoadFuelTable(Path.Combine(dir, scenario.fuelFile));
            string market = Path.Combine(dir, scenario.marketFile);
            dh.LoadVehicleTypeTable(market);
            dh.LoadVehicleTable(market, id);
            dh.LoadManufacturerTable(market);
            dh.LoadFleetProtectionTable(market);
            // Logit is loaded only for CCM or bypass scenarios; scenario 1 ends up with no Logit
            // rows.
            if (scenario.ccmIterations > 0 || scenario.bypassOmega == 1)
            {
                dh.LoadLogitTable(market);
            }
            // Runs after the vehicle and fuel tables are loaded; it fills in whichever of
            // TailpipeCo2 and FE is blank.
            dh.UpdateVehicleTable(id);
            // One TechPack load per cycle.
            for (int c = 1; c <= scenario.cycles; c++)
            {
                dh.LoadTechPackTable(Path.Combine(dir, scenario.techFile), c);
            }
            dh.LoadTechListTable(Path.Combine(dir, scenario.techFile));
            foreach (DataRow r in DataHandler.dsVGHG.Vehicle.Rows)
            {
                DataHandler.dsVGHG.CCMVehicle.ImportRow(r);
            }
            // Target.cycle is static and some tests set it to 2, so each Load resets it to 1.
            Target.cycle = 1;
            return scenario;
        }

        private static double CarVMT(int age)
        {
            // Ages are one-based and rows zero-based, so age 1 is row 0.
            DataRow r = DataHandler.dsVGHG.VehicleUse.Rows[age - 1];
            // Surviving share times miles driven at that age.
            return (double)r["CarSVR"] * (double)r["CarVMT"];
        }

        private static double SumOverAges(Func<int, double> f)
        {
            double sum = 0;
            // Runs over every VehicleUse row, 40 in the example.
            for (int age = 1; age <= DataHandler.dsVGHG.VehicleUse.Rows.Count; age++)
            {
                sum += f(age);
            }
            return sum;
        }

        private static void ResetFlags()
        {
            Persistent.Flags.Severe = false;
            Persistent.Flags.DataWarning = false;
            Persistent.Flags.Warning = false;
        }

        [Fact]
        public void ScenarioWorkbookLoadsBothScenariosAndTheTablesTheyName()
        {
            DataAccess.Scenario sc = Load(1);
            Assert.Equal("Compliance Only", sc.name);
            Assert.Equal(new[] { 0, 1, 2 }, sc.GetIDs());
            // One more than scenario 2's three CCM iterations.
            Assert.Equal(1 + 3, sc.GetCCMIterations());
            Assert.Equal(0, sc.ccmIterations);
            Assert.Equal(2, sc.cycles);
            Assert.Equal(2, sc.targetFunType);
            Assert.Equal(40, DataHandler.dsVGHG.VehicleUse.Rows.Count);
            Assert.Equal(28, DataHandler.dsVGHG.TechPack.Rows.Count);
            Assert.Equal(0, DataHandler.dsVGHG.Logit.Rows.Count);
            Assert.Equal(new[] { "Avalon Motors", "Brightway Auto", "Cobalt Works" }, DataAccess.Manufacturer.GetNames());

            Fuel fuel = new Fuel();
            Assert.Equal(5, fuel.Count);
            Assert.Equal(2, fuel.GetIndex("D"));
            // An unknown fuel type gives index 0.
            Assert.Equal(0, fuel.GetIndex("H2"));
            fuel.GetByType("G");
            Assert.Equal(CDg, fuel.CD);
            Assert.Equal(3.06, fuel.price[3]);
            // Index 21 lies beyond the twenty price years: the year-20 price rounded to two
            // places, times 1.005.
            Assert.Equal(Math.Round(3.0 * Math.Pow(1.01, 19), 2) * 1.005, fuel.price[21], 9);

            // An id with no row throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new DataAccess.Scenario().GetById(7));

            sc = Load(2);
            Assert.Equal(3, sc.ccmIterations);
            Assert.Equal(16, DataHandler.dsVGHG.Logit.Rows.Count);
        }

        [Fact]
        public void ManufacturerVehiclesAndTargetsComeFromTheWorkbook()
        {
            Load(1);
            Model.Scenario sc = new Model.Scenario();
            sc.GetById(1);
            Model.Manufacturer mf = new Model.Manufacturer("Avalon Motors", 1);

            List<Model.Vehicle> cars = mf.GetVehicles(1, "Avalon Motors", "C", 1);
            // The list has a placeholder at index 0, so the two cars sit at 1 and 2.
            Assert.Equal(3, cars.Count);
            Assert.Equal(1, cars[1].indexNo);
            Assert.Equal(2, cars[2].indexNo);
            Assert.Equal(new[] { 0, 3, 4 }, Ids(mf, 1, "Avalon Motors", "T"));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Ids(mf, 1, "Avalon Motors", "A"));
            // Scenario 2 has no vehicles for this manufacturer, so only the placeholder 0 is left.
            Assert.Equal(new[] { 0 }, Ids(mf, 2, "Avalon Motors", "A"));

            // Target sheet, scenario 1: cars A 215, B 300, C 40, D 56 in cycle 1, A 205, B 288 in
            // cycle 2; Sprite footprint 42 (sales 125000 / 130000), Meridian 47 (155000 / 160000).
            double expected1 = (125000 * (215 + 85.0 / 16 * 2) + 155000 * (215 + 85.0 / 16 * 7)) / 280000;
            Assert.Equal(expected1, sc.ComputeTarget(cars, "C", 1), 9);
            // ComputeTarget follows the static cycle, which is set to 2 for the cycle-2 terms and
            // then reset.
            Target.cycle = 2;
            double expected2 = (130000 * (205 + 83.0 / 16 * 2) + 160000 * (205 + 83.0 / 16 * 7)) / 290000;
            Assert.Equal(expected2, sc.ComputeTarget(mf.GetVehicles(1, "Avalon Motors", "C", 2), "C", 2), 9);
            Target.cycle = 1;

            // Scenario 2 adds a towing term to the truck curve: A 290, B 425, C 44, D 70, E 0.003.
            Load(2);
            sc.GetById(2);
            List<Model.Vehicle> trucks = mf.GetVehicles(2, "Cobalt Works", "T", 1);
            // The towing term adds 8000 × 0.003 = 24, and the slope is 135/26 because D − C = 70 −
            // 44 = 26.
            double atlas = 290 + 8000 * 0.003 + 135.0 / 26 * (60 - 44);
            double forge = 290 + 11000 * 0.003 + 135.0 / 26 * (68 - 44);
            Assert.Equal((62000 * atlas + 92000 * forge) / 154000, sc.ComputeTarget(trucks, "T", 1), 9);
        }

        private static int[] Ids(DataAccess.Manufacturer mf, int sid, string name, string fleet)
        {
            mf.GetVehicleIDs(sid, name, fleet);
            return mf.VehicleIDs;
        }

        [Fact]
        public void ModelVehicleReadsItsRowWithUpdatedCo2AndPacks()
        {
            Load(1);
            Model.Vehicle v = new Model.Vehicle();
            v.GetById(2, 1, (int)Enumerations.SimulationPhase.Compliance);
            // Meridian: FE 30, TailpipeCo2 blank, so UpdateVehicleTable fills CD * 3.66667 / FE.
            Assert.Equal(CDg * CO2PerC / 30, v.tpCo2r, 9);
            // The baseline slot of the CO2 matrix holds the same value as tpCo2r.
            Assert.Equal(v.tpCo2r, v.tpCo2t[0, 5, 0]);
            Assert.Equal(150000, v.cycleSales[0]);
            Assert.Equal(155000, v.cycleSales[1]);
            Assert.Equal(47, v.footPrint);
            Assert.Equal("C", v.fleetType);
            Assert.Equal("G", v.fuelTyper);
            Assert.Equal(6, v.TechPacks.Count);          // base and the 5 car packs of cycle 1
            // Index 0 plus one entry per age, 1 to 40.
            Assert.Equal(41, v.VMT.Length);
            Assert.Equal(CarVMT(3), v.VMT[3], 9);
            Assert.Equal(0.9762 * 13643, v.VMT[3], 6);         // CarSVR and CarVMT of age 3

            // Summit: FE blank, TailpipeCo2 443.85.
            DataRow summit = DataHandler.dsVGHG.Vehicle.Select("IndexNo = 7")[0];
            // FE is stored as a string, so it is parsed with the invariant culture to get a
            // decimal point in any locale.
            Assert.Equal(CDg * CO2PerC / 443.85, double.Parse((string)summit["FE"], System.Globalization.CultureInfo.InvariantCulture), 9);

            Model.Vehicle regent = new Model.Vehicle();
            regent.GetById(6, 1, 2);
            Assert.Equal(0.07, regent.TEB[1]);
            Assert.Equal(400, regent.CEB[1]);
            // Cycle 2 has no TEB value and reads as NaN.
            Assert.True(double.IsNaN(regent.TEB[2]));
            Model.Vehicle trekker = new Model.Vehicle();
            trekker.GetById(3, 1, 2);
            Assert.Equal(-3, trekker.OEB[2]);
            Assert.Equal(0, trekker.OEB[1]);
            DataRow use = DataHandler.dsVGHG.VehicleUse.Rows[0];
            // A truck's mileage uses TruckSVR and TruckVMT.
            Assert.Equal((double)use["TruckSVR"] * (double)use["TruckVMT"], trekker.VMT[1], 9);

            DataAccess.TechnologyTrack track = new DataAccess.TechnologyTrack();
            double[,,] matrix = track.TechPacks;
            track.Calculate_TechMatrix();
            // Calculate_TechMatrix fills the same array in place, so a reference taken before the
            // call stays valid.
            Assert.Same(matrix, track.TechPacks);
            Assert.Equal(1, matrix[3, 2, 14]);           // pickup pack 2: techs 1;13;14
            Assert.Equal(0, matrix[3, 1, 14]);
            // Ids run 1 to 15 and index 0 is unused, giving a length of 16.
            Assert.Equal(16, matrix.GetLength(2));       // TechList ids 1..15
        }

        [Fact]
        public void TarfAndRefrigerantCo2FollowTheEconomicsAndVehicleUse()
        {
            Load(1);
            Model.Scenario sc = new Model.Scenario();
            sc.GetById(1);
            Model.Economics econ = sc.Econs;             // PayPeriod 5, DiscountRate 0.03, Gap 0.2
            Model.Vehicle v = new Model.Vehicle();
            v.GetById(1, 1, 2);                          // Sprite: TailpipeCo2 246.58, R134a, leak 650
            Model.TechPack tp = new Model.TechPack();
            tp.GetByCycleTypeAndPack(1, 1, 2);           // cost 650, Co2Reduction 0.12
            Assert.Equal(650, tp.cost);
            Assert.Equal("G", tp.fuelType);
            Assert.Equal(5, tp.GetPackCountForCycleAndTypeNo(1, 1));

            // The pack cuts CO2 by 12%: 246.58 × 0.88 = 216.9904.
            double co2o = 246.58, co2n = 246.58 * (1 - 0.12);
            // Gallons saved per mile: the CO2 cut divided by CD × 3.66667.
            double gallonsSaved = (co2o - co2n) / (CDg * CO2PerC);
            double df = 0;
            for (int i = 1; i <= 5; i++)
            {
                // Discounted fuel-cost saving over the five-year payback period at 3%.
                df += PriceG[i] * gallonsSaved * CarVMT(i) * 1.015 / Math.Pow(1.03, i);
            }
            double v0 = SumOverAges(a => CarVMT(a) / Math.Pow(1.03, a));
            // The pack cost less the fuel saving divided by 1 − gap, with the gap at 0.2.
            double tgid = 650 - df / 0.8;
            // Mode 2 spreads the net cost, times 0.8, over the lifetime discounted CO2 cut, scaled
            // by 1000.
            double expected = tgid * 0.8 / ((co2o - co2n) * v0) * 1000;
            double tarf = tp.ComputeTARF(2, 1, econ, 650, co2o, co2n, co2o - co2n, v.VMT, 0, "G", "G", 0, 0, 0, 0);
            Assert.Equal(expected, tarf, 9);
            // Mode 1 returns the net cost itself.
            Assert.Equal(tgid, tp.ComputeTARF(1, 1, econ, 650, co2o, co2n, co2o - co2n, v.VMT, 0, "G", "G", 0, 0, 0, 0), 9);

            // Lifetime leak 650 g of R134a (GWP 1430), spread by LLY, per discounted mile.
            double qr = SumOverAges(a => (double)DataHandler.dsVGHG.VehicleUse.Rows[a - 1]["LLY"] / Math.Pow(1.03, a));
            Model.Refrigerant rf = new Model.Refrigerant();
            Assert.Equal(650 * qr * 1430 / v0, rf.ComputeCo2Eqv("R134a", 650, econ, v.VMT), 9);
            Assert.Equal(4.0 / 1430, rf.ComputeGWPFactor("HFO1234yf", "R134a"), 12);
        }

        [Fact]
        public void VehicleSheetLoadsOnlyTheScenarioRows()
        {
            Load(2);
            // Scenario 2 has 13 rows, and ScenarioID is stored as a string.
            Assert.Equal(13, DataHandler.dsVGHG.Vehicle.Rows.Count);
            foreach (DataRow r in DataHandler.dsVGHG.Vehicle.Rows)
            {
                Assert.Equal("2", r["ScenarioID"]);
            }
            Load(1);
            // Reloading scenario 1 leaves 12 rows and none from scenario 2, because Load clears
            // first.
            Assert.Equal(12, DataHandler.dsVGHG.Vehicle.Rows.Count);
            Assert.Empty(DataHandler.dsVGHG.Vehicle.Select("IndexNo = 13"));
        }

        [Fact]
        public void SheetWithAnotherFirstHeaderIsAnInvalidFile()
        {
            // A fixed temporary name, overwritten on every run.
            string file = Path.Combine(Path.GetTempPath(), "h4-wrong-header.xls");
            IWorkbook wb = new HSSFWorkbook();
            IRow header = wb.CreateSheet("Vehicle").CreateRow(0);
            // The first header cell is IndexNo, followed by ScenarioID.
            header.CreateCell(0).SetCellValue("IndexNo");
            header.CreateCell(1).SetCellValue("ScenarioID");
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                wb.Write(fs);
            }
            DataHandler.dsVGHG.Clear();
            InvalidFileException e = Assert.Throws<InvalidFileException>(() => new DataHandler().LoadVehicleTable(file, 1));
            Assert.Contains("sheet Vehicle", e.Message);
            // The failed load leaves no "Temp" table in the dataset.
            Assert.False(DataHandler.dsVGHG.Tables.Contains("Temp"));
        }

        [Fact]
        public void TextFileAsWorkbookIsAnOleDbException()
        {
            string file = Path.Combine(Path.GetTempPath(), "h4-not-a-workbook.xls");
            // Plain comma-separated text under an .xls name.
            File.WriteAllText(file, "ID,Name\n1,not a workbook\n");
            DataHandler.dsVGHG.Clear();
            Exception e = Assert.ThrowsAny<Exception>(() => new DataHandler().LoadScenarioTable(file));
            // The stand-in's type, which frmData's catch (System.Data.OleDb.OleDbException) sees.
            Assert.Equal("System.Data.OleDb.OleDbException", e.GetType().FullName);
            // The exception type comes from DataHandler's own assembly, not from the framework.
            Assert.Same(typeof(DataHandler).Assembly, e.GetType().Assembly);
        }

        [Fact]
        public void ValidatorsFlagMissingFuelClassAndEconomics()
        {
            Load(2);
            DataHandler dh = new DataHandler();
            // Flags are cleared so the check below sees only what these validators raise on
            // unchanged data.
            ResetFlags();
            dh.ValidateManufacturers();
            dh.ValidateRefrigerants();
            dh.ValidateFuels();
            dh.ValidateTechnology(2);
            Assert.False(Persistent.Flags.Severe || Persistent.Flags.DataWarning || Persistent.Flags.Warning);
            Assert.True(dh.ValidateVehicles());
            Assert.True(dh.ValidateEconomics(2));

            DataRow zip = DataHandler.dsVGHG.Vehicle.Select("IndexNo = 5")[0];
            // H2 is not in the fuel table, where GetIndex gives 0.
            zip["FuelType"] = "H2";
            dh.ValidateFuels();
            Assert.True(Persistent.Flags.Severe);
            // The message goes to the trace logger's file.
            Assert.Contains("Fuel \"H2\" of vehicle 5", File.ReadAllText(Common.TraceLogger.l.FileName));
            Assert.False(dh.ValidateVehicles());

            zip["FuelType"] = "G";
            // Blank and unknown class ids both fail validation; putting back class 1 passes.
            zip["ClassId"] = DBNull.Value;
            Assert.False(dh.ValidateVehicles());
            zip["ClassId"] = "9";
            Assert.False(dh.ValidateVehicles());
            zip["ClassId"] = "1";
            Assert.True(dh.ValidateVehicles());
            // There is no scenario 3 in the example, so its economics fail validation.
            Assert.False(dh.ValidateEconomics(3));

            ResetFlags();
            // A manufacturer name that is not in the manufacturer table is severe.
            zip["Manufacturer"] = "Delta Cars";
            dh.ValidateManufacturers();
            Assert.True(Persistent.Flags.Severe);
            // Flags are cleared so later tests start with none set.
            ResetFlags();
        }
    }
}
