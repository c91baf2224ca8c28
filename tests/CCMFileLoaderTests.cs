/*
 * Writes a small .xls workbook with NPOI into a fresh temp folder, runs each of
 * CCMDataAccess.DataHandler's thirteen loaders on it, and checks what lands in the shared dsCCM.
 * It then runs every loader again on a plain text file and expects each one to throw the program's
 * OleDbException. dsCCM is emptied before the first pass, between the passes and in the finally
 * block, and the temp folder is deleted there too.
 */
extern alias program;
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using CCMHandler = CCMDataAccess.DataHandler;
using OleDbException = program::System.Data.OleDb.OleDbException;

namespace Tests
{
    /// <summary>
    /// CCMDataAccess.DataHandler's 13 file loaders on a workbook laid out as they read it. dsCCM is
    /// static and shared, so it is cleared before and after, and the class runs in the "dsVGHG" collection.
    /// </summary>
    [Collection("dsVGHG")]
    public class CCMFileLoaderTests
    {
        /// <summary>
        /// Writes values into the sheet from (row, col) rightwards; numbers as numbers, null left blank.
        /// </summary>
        private static void Put(ISheet s, int row, int col, params object[] values)
        {
            // Reuses a row already written, so several Put calls can fill one row: Logit row 1
            // gets A..D and then K.
            IRow r = s.GetRow(row) ?? s.CreateRow(row);
            for (int i = 0; i < values.Length; i++)
            {
                // Strings become text cells and every other non-null value becomes a numeric cell.
                // A null skips its cell, which stays blank, as column C of the InputValidation
                // heading does.
                if (values[i] is string) r.CreateCell(col + i).SetCellValue((string)values[i]);
                else if (values[i] != null) r.CreateCell(col + i).SetCellValue(Convert.ToDouble(values[i]));
            }
        }

        private static void Workbook(string file)
        {
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet s = wb.CreateSheet("GlobalParameter");
            // Row 0 holds the column names the loader reads and row 1 holds the one scenario.
            Put(s, 0, 0, "ScenarioName", "PayPeriod", "DiscountRate", "OnRoadDiscount", "MarketSize1", "MarketSize2", "MarketSize3", "MarketSize4");
            Put(s, 1, 0, "Base", 5, 0.03, 0.2, 1000, 2000, 3000, 4000);
            s = wb.CreateSheet("Target");
            Put(s, 0, 0, "Cycle", "CarA", "CarB", "CarC", "CarD", "CarL", "CarH", "TruckA", "TruckB", "TruckC", "TruckD", "TruckL", "TruckH");
            Put(s, 1, 0, 1, 250, 251, 252, 253, 254, 255, 300, 301, 302, 303, 304, 305);
            s = wb.CreateSheet("Vehicle");
            Put(s, 0, 0, "Veh ID", "Mfr", "NamePlate", "Model", "ClassId", "EPAClass", "FleetType", "FuelType", "FootPrint",
                "BaselinePrice", "BaselineMPG", "BaselineSales", "PredictedMPG", "IncrementalCost", "BaselineCO2", "FinalCO2");
            // Ford is a car ("C") and GM a truck ("T"); the asserts below read row 0 and row 1 of
            // ds.Vehicle.
            Put(s, 1, 0, 1, "Ford", "Ford", "Focus", 1, "Compact", "C", "G", 43, 20000, 30, 1000, 32, 500, 296.5, 280);
            Put(s, 2, 0, 2, "GM", "GM", "Silverado", 19, "Pickup", "T", "D", 65, 35000, 20, 800, 21, 900, 444, 420);
            // Logit: the five blocks filled to the end of their ranges, and a check per class in K.
            s = wb.CreateSheet("Logit");
            // The class block has its headings on sheet row 1 and its 19 classes on rows 2..20,
            // which are Excel rows 3..21. The "OK" text in column K (index 10) of each of those
            // rows gives the 19 SlopeCheck rows.
            Put(s, 1, 0, "Class", "Name", "Elasticity", "Parent");
            Put(s, 1, 10, "Slope check");
            for (int i = 1; i <= 19; i++)
            {
                // The parent cycles over L2-1..L2-9: for class 19, (19 - 1) % 9 + 1 = 1, so its
                // parent is "L2-1", as the assert on VehClass.Rows[18] expects.
                Put(s, 1 + i, 0, i, "Class " + i, -2.5, "L2-" + ((i - 1) % 9 + 1));
                Put(s, 1 + i, 10, "OK");
            }
            Put(s, 26, 1, "Level 2", "Elasticity", "Parent");
            // For L2-9, (9 - 1) % 3 + 1 = 3 gives the parent "L1-3", which is checked on
            // Lev2.Rows[8].
            for (int i = 1; i <= 9; i++) Put(s, 26 + i, 1, "L2-" + i, -3, "L1-" + ((i - 1) % 3 + 1));
            Put(s, 39, 1, "Level 1", "Elasticity", "Parent");
            // Only L1-3 goes to Truck, which is checked on Lev1.Rows[2].
            for (int i = 1; i <= 3; i++) Put(s, 39 + i, 1, "L1-" + i, -1.5, i == 3 ? "Truck" : "Car");
            Put(s, 44, 1, "Level 0", "Elasticity", "Parent");
            Put(s, 45, 1, "Car", -1, "Root");
            Put(s, 46, 1, "Truck", -1, "Root");
            Put(s, 49, 1, "Root", "Elasticity");
            Put(s, 50, 1, "Root", -0.5);
            s = wb.CreateSheet("Fuel");
            Put(s, 0, 0, "Fuel Type");
            Put(s, 1, 0, "G");
            Put(s, 2, 0, "D");
            // Columns 1..20 are headed with the years 2010..2029. At y = 20 the diesel price is
            // 3.5 + 0.03 * 20 = 4.1, read back as the text "4.1" in PriceYear20.
            for (int y = 1; y <= 20; y++)
            {
                Put(s, 0, y, 2009 + y);
                Put(s, 1, y, 3 + 0.03 * y);
                Put(s, 2, y, 3.5 + 0.03 * y);
            }
            s = wb.CreateSheet("VehicleUse");
            Put(s, 0, 0, "Age", "CarSVR", "TruckSVR", "CarVMT", "TruckVMT");
            // At age 3, CarVMT is 15000 - 500 * 3 = 13500, which ds.VehicleUse.Rows[2] returns as
            // the text "13500".
            for (int a = 1; a <= 3; a++) Put(s, a, 0, a, 1 - 0.01 * a, 1 - 0.02 * a, 15000 - 500 * a, 17000 - 600 * a);
            s = wb.CreateSheet("Manufacturer");
            Put(s, 0, 0, "Manufacturer");
            Put(s, 1, 0, "Ford");
            Put(s, 2, 0, "GM");
            // InputValidation: the checks pass, so column D holds its heading only.
            s = wb.CreateSheet("InputValidation");
            Put(s, 0, 0, "Check", "Result", null, "Message");
            Put(s, 1, 0, "Vehicle sheet", "OK");
            using (FileStream fs = File.Create(file)) wb.Write(fs);
        }

        private static Action<string>[] Loaders(CCMHandler dh)
        {
            return new Action<string>[] {
                dh.LoadGlobalParTable, dh.LoadTargetTable, dh.LoadVehicleTable, dh.LoadVehClassTable, dh.LoadVehLev2Table,
                dh.LoadVehLev1Table, dh.LoadVehLev0Table, dh.LoadVehRootTable, dh.LoadFuelTable, dh.LoadVehicleUseTable,
                dh.LoadManufacturerTable, dh.LoadSlopeCheck, dh.LoadInputValidation };
        }

        [Fact]
        public void FileLoadersFillDsCCMAndTextFileThrowsOleDbException()
        {
            // A Guid names the folder, so concurrent runs never share files. Directory.Delete in
            // finally removes the folder recursively.
            string dir = Path.Combine(Path.GetTempPath(), "ccmfile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "CCM.xls"), text = Path.Combine(dir, "CCM.txt");
            var ds = CCMHandler.dsCCM;
            // DataSet.Clear removes the rows of every table but keeps the tables, so the table
            // count of 14 holds across the passes.
            ds.Clear();
            try
            {
                Workbook(file);
                File.WriteAllText(text, "not a workbook");
                CCMHandler dh = new CCMHandler();
                // GlobalPar first: LoadVehicleTable touches GlobalPar, whose static constructor reads dsCCM.GlobalPar.
                foreach (Action<string> load in Loaders(dh)) load(file);

                Assert.Equal(14, ds.Tables.Count);                // the temp tables are gone
                Assert.Single(ds.GlobalPar.Rows);
                Assert.Equal("Base", ds.GlobalPar.Rows[0]["ScenarioName"]);
                // DiscountRate is compared as a double to 10 places while MarketSize4 is compared
                // as the string "4000". The loader therefore gives these columns different types.
                Assert.Equal(0.03, (double)ds.GlobalPar.Rows[0]["DiscountRate"], 10);
                Assert.Equal("4000", ds.GlobalPar.Rows[0]["MarketSize4"]);
                Assert.Single(ds.Target.Rows);
                Assert.Equal("305", ds.Target.Rows[0]["TruckH"]);
                Assert.Equal(2, ds.Vehicle.Rows.Count);
                // Assert.Equal on a boxed int passes only when the column holds an int. In the
                // same way, BaselineCO2 must hold a double.
                Assert.Equal(19, ds.Vehicle.Rows[1]["ClassId"]);
                Assert.Equal("GM", ds.Vehicle.Rows[1]["Mfr"]);
                Assert.Equal(296.5, ds.Vehicle.Rows[0]["BaselineCO2"]);
                Assert.Equal(19, ds.VehClass.Rows.Count);
                Assert.Equal("L2-1", ds.VehClass.Rows[18]["Lev2Id"]);
                Assert.Equal(9, ds.Lev2.Rows.Count);
                Assert.Equal("L1-3", ds.Lev2.Rows[8]["Lev1Id"]);
                Assert.Equal(3, ds.Lev1.Rows.Count);
                Assert.Equal("Truck", ds.Lev1.Rows[2]["Lev0Id"]);
                Assert.Equal(2, ds.Lev0.Rows.Count);
                Assert.Equal("Root", ds.Lev0.Rows[1]["RootId"]);
                Assert.Single(ds.Root.Rows);
                Assert.Equal(-0.5, ds.Root.Rows[0]["Elasticity"]);
                Assert.Equal(2, ds.Fuel.Rows.Count);
                Assert.Equal("D", ds.Fuel.Rows[1]["FuelType"]);
                Assert.Equal("4.1", ds.Fuel.Rows[1]["PriceYear20"]);
                Assert.Equal(3, ds.VehicleUse.Rows.Count);
                Assert.Equal("13500", ds.VehicleUse.Rows[2]["CarVMT"]);
                // Manufacturers are compared by their first column and in sheet order.
                Assert.Equal(new object[] { "Ford", "GM" }, new[] { ds.Manufacturer.Rows[0][0], ds.Manufacturer.Rows[1][0] });
                Assert.Equal(19, ds.SlopeCheck.Rows.Count);       // K3:K21; InputValidation adds none
                Assert.Equal("OK", ds.SlopeCheck.Rows[0][0]);

                // Clearing between the passes means that rows left by the first pass can't hide
                // anything the second pass does.
                ds.Clear();
                // Each loader fails when it opens the text file, because NPOI can't read it as a
                // workbook.
                foreach (Action<string> load in Loaders(dh)) Assert.Throws<OleDbException>(() => load(text));
                // The failed loads leave the set of tables as it was.
                Assert.Equal(14, ds.Tables.Count);
            }
            finally
            {
                ds.Clear();
                Directory.Delete(dir, true);
            }
        }
    }
}
