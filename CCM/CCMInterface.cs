using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using NPOI.HSSF.UserModel;
using Common;
using DataAccess;
using ClientUI.Properties;

namespace CCM
{
    /// <summary>
    /// Joins the compliance run and the consumer choice model for one run of the window: the
    /// passes of a scenario, the CCM input built from each pass's results, the CCM's sales written
    /// back into CCMVehicle, and the convergence test between passes.
    /// </summary>
    public class CCMInterface
    {
        // Grams of CO2 per gram of carbon (44/12): mpg = CD * 3.66667 / CO2 g/mi.
        private const double CO2PerCarbon = 3.66667;

        private int _currentIteration;
        private int _maxIterations;
        private bool _ccmIterate;
        // The name the pass folders use (cut to 24 characters), given to runCCM.
        private string scenarioName = string.Empty;
        private string fullName = string.Empty;

        /// <summary>
        /// The CCM input of the current pass, built by updateCCMInputData; ReporterXLS writes it.
        /// </summary>
        internal static DataTable CCMInputData;

        // 0-based pass counter; pass folders are numbered currentIteration + 1.
        public int currentIteration
        {
            get { return _currentIteration; }
            set { _currentIteration = value; }
        }

        // The last pass number: there are maxIterations + 1 passes.
        public int maxIterations
        {
            get { return _maxIterations; }
        }

        public bool CCMIterate
        {
            get { return _ccmIterate; }
        }

        /// <summary>
        /// n passes for a scenario with ccmIterations n (at least one pass, also when only the
        /// bypass flag brings the CCM in).
        /// </summary>
        public void setmaxIterations(int n, bool iterate, int bypass)
        {
            _ccmIterate = iterate;
            scenarioName = fullName = string.Empty;
            _maxIterations = (iterate && n > 1) ? n - 1 : 0;
        }

        /// <summary>
        /// Resets CCMVehicle to the vehicles of the market workbook.
        /// </summary>
        public void CopyVehicletoCCMVehicle()
        {
            VGHGDS ds = DataHandler.dsVGHG;
            ds.CCMVehicle.Clear();
            foreach (DataRow row in ds.Vehicle.Rows)
            {
                DataRow ccmRow = ds.CCMVehicle.NewRow();
                ccmRow.ItemArray = row.ItemArray;
                ds.CCMVehicle.Rows.Add(ccmRow);
            }
        }

        /// <summary>
        /// Before the compliance run of a pass: the CCM input of the pass before is dropped, so a
        /// pass whose run fails cannot hand it on.
        /// </summary>
        public void BeforerunCCM()
        {
            CCMInputData = null;
            TraceLogger.l.TraceError("CCM pass " + (_currentIteration + 1) + " of " + (_maxIterations + 1));
        }

        /// <summary>
        /// Builds the CCM input of the current pass: CCMVehicle's columns plus PredictedMPG,
        /// IncrementalCost, BaselineCO2 and FinalCO2 from the CycleResult rows of cycle 1. With
        /// bypass 1 the compliance model did not run, so the baseline values go in.
        /// </summary>
        public void updateCCMInputData(int bypass)
        {
            VGHGDS ds = DataHandler.dsVGHG;
            DataTable input = ds.CCMVehicle.Clone();
            input.TableName = "CCMInput";
            input.Columns.Add("PredictedMPG", typeof(double));
            input.Columns.Add("IncrementalCost", typeof(double));
            input.Columns.Add("BaselineCO2", typeof(double));
            input.Columns.Add("FinalCO2", typeof(double));

            Dictionary<int, DataRow> results = new Dictionary<int, DataRow>();
            if (bypass == 0)
            {
                foreach (DataRow r in ds.CycleResult.Select("Iteration = " + (_currentIteration + 1) + " AND Cycle = 1"))
                {
                    results[Convert.ToInt32(r["IndexNo"])] = r;
                }
            }
            Dictionary<string, double> carbon = new Dictionary<string, double>();
            foreach (DataRow f in ds.Fuel.Rows)
            {
                carbon[f["FuelType"].ToString()] = Num(f["CD"]);
            }

            foreach (DataRow v in ds.CCMVehicle.Rows)
            {
                DataRow row = input.NewRow();
                row.ItemArray = v.ItemArray;
                double fe = Num(v["FE"]);
                double co2 = Num(v["TailpipeCo2"]);
                row["PredictedMPG"] = fe;
                row["IncrementalCost"] = 0.0;
                row["BaselineCO2"] = co2;
                row["FinalCO2"] = co2;
                DataRow r;
                if (results.TryGetValue(Convert.ToInt32(v["IndexNo"]), out r))
                {
                    double cd;
                    double co2After = Num(r["Co2After"]);
                    row["BaselineCO2"] = Num(r["Co2Before"]);
                    row["FinalCO2"] = co2After;
                    row["IncrementalCost"] = Num(r["TechCost"]);
                    // An electric vehicle (no carbon, no tailpipe CO2) keeps its FE.
                    if (co2After > 0 && carbon.TryGetValue(v["FuelType"].ToString(), out cd) && cd > 0)
                    {
                        row["PredictedMPG"] = cd * CO2PerCarbon / co2After;
                    }
                }
                input.Rows.Add(row);
            }
            CCMInputData = input;
        }

        /// <summary>
        /// Runs the CCM on the pass's input with the scenario's economics, targets, fuel prices,
        /// vehicle use and logit nests; returns its VehId, ClassId, BaselineSales, Sales table.
        /// </summary>
        public DataTable runCCM(string name, int id, VGHGDS ds, string path, int cIteration, int bypass)
        {
            scenarioName = name;
            if (CCMInputData == null)
            {
                updateCCMInputData(bypass);
            }
            DataTable output = new CCMSetup().run_CCM(name, id, CCMInputData, ds.Economics, ds.Target, ds.Fuel,
                ds.VehicleUse, ds.Logit, path, cIteration, Settings.Default.de_activate_text_files);
            // run_CCM hands back its own table, which its next call empties.
            return output.Copy();
        }

        /// <summary>
        /// Writes the CCM's sales into CCMVehicle for the next pass: each cycle's sales of the
        /// market workbook times the CCM's Sales / BaselineSales, so passes do not compound.
        /// </summary>
        public void UpdateCCMVehicle(DataTable ccmOutput)
        {
            VGHGDS ds = DataHandler.dsVGHG;
            Dictionary<int, DataRow> market = new Dictionary<int, DataRow>();
            foreach (DataRow v in ds.Vehicle.Rows)
            {
                market[Convert.ToInt32(v["IndexNo"])] = v;
            }
            Dictionary<int, DataRow> ccmVehicles = new Dictionary<int, DataRow>();
            foreach (DataRow v in ds.CCMVehicle.Rows)
            {
                ccmVehicles[Convert.ToInt32(v["IndexNo"])] = v;
            }
            foreach (DataRow o in ccmOutput.Rows)
            {
                int id = Convert.ToInt32(o["VehId"]);
                double baseline = Num(o["BaselineSales"]);
                DataRow v, c;
                if (baseline <= 0 || !market.TryGetValue(id, out v) || !ccmVehicles.TryGetValue(id, out c))
                {
                    continue;
                }
                double ratio = Num(o["Sales"]) / baseline;
                for (int cy = 1; cy <= 8; cy++)
                {
                    string col = "AnnualSalesCycle" + cy;
                    if (v[col] != DBNull.Value && v[col].ToString().Trim().Length > 0)
                    {
                        SetNum(c, col, Num(v[col]) * ratio);
                    }
                }
            }
        }

        /// <summary>
        /// Reruns the pass's fleet figures with the CCM's sales: the Sales of this pass's
        /// CycleResult rows become the sales now in CCMVehicle.
        /// </summary>
        public void AfterrunCCM()
        {
            VGHGDS ds = DataHandler.dsVGHG;
            Dictionary<int, DataRow> ccmVehicles = new Dictionary<int, DataRow>();
            foreach (DataRow v in ds.CCMVehicle.Rows)
            {
                ccmVehicles[Convert.ToInt32(v["IndexNo"])] = v;
            }
            foreach (DataRow r in ds.CycleResult.Select("Iteration = " + (_currentIteration + 1)))
            {
                DataRow v;
                int cy = Convert.ToInt32(r["Cycle"]);
                if (cy >= 1 && cy <= 8 && ccmVehicles.TryGetValue(Convert.ToInt32(r["IndexNo"]), out v))
                {
                    r["Sales"] = Num(v["AnnualSalesCycle" + cy]);
                }
            }
        }

        /// <summary>
        /// Compares this pass with the one before, per manufacturer and fleet: the sales-weighted
        /// CO2 of cycle 1. True when every difference is within the trade limit. The figures go
        /// into dsVGHG.Convergence.
        /// </summary>
        public bool testConverge(string fullName, double tradeLimit, int cIteration)
        {
            this.fullName = fullName;
            VGHGDS ds = DataHandler.dsVGHG;
            int sid = Scenario.currentId;
            double trgCar = 0, trgTruck = 0;
            foreach (DataRow t in ds.Target.Select("ScenarioID = " + sid + " AND Cycle = 1"))
            {
                trgCar = Num(t["TrgCar"]);
                trgTruck = Num(t["TrgTruck"]);
            }
            DataRow[] rows = ds.CycleResult.Select("Iteration = " + cIteration + " AND Cycle = 1");
            bool converged = rows.Length > 0;
            foreach (var g in rows.GroupBy(r => new { Mfr = r["Manufacturer"].ToString(), Fleet = r["fleetType"].ToString() }))
            {
                double sales = g.Sum(r => Num(r["Sales"]));
                double co2 = sales > 0 ? g.Sum(r => Num(r["Sales"]) * Num(r["Co2After"])) / sales : 0;
                DataRow prev = ds.Convergence.Rows.Cast<DataRow>().LastOrDefault(p =>
                    Convert.ToInt32(p["ScenarioID"]) == sid && Convert.ToInt32(p["Iteration"]) == cIteration - 1 &&
                    p["Manufacturer"].ToString() == g.Key.Mfr && p["fleetType"].ToString() == g.Key.Fleet);
                DataRow c = ds.Convergence.NewRow();
                c["ScenarioID"] = sid;
                c["Iteration"] = cIteration;
                c["Manufacturer"] = g.Key.Mfr;
                c["fleetType"] = g.Key.Fleet;
                c["Sales"] = sales;
                c["Co2"] = co2;
                c["Target"] = g.Key.Fleet == "C" ? trgCar : trgTruck;
                bool ok = false;
                if (prev != null)
                {
                    double diff = co2 - Num(prev["Co2"]);
                    c["Difference"] = diff;
                    ok = Math.Abs(diff) <= tradeLimit;
                }
                c["Converged"] = ok;
                ds.Convergence.Rows.Add(c);
                converged = converged && ok;
            }
            TraceLogger.l.TraceError("CCM convergence of " + fullName + ", pass " + cIteration + ": " + (converged ? "converged" : "not converged"));
            return converged;
        }

        public void clearCycleResults()
        {
            DataHandler.dsVGHG.CycleResult.Clear();
        }

        /// <summary>
        /// Writes dsVGHG.Convergence as tab-separated text to outputRoot\&lt;name&gt;-Convergence.log.
        /// </summary>
        public void generateConvergencelog(float tradeLimit, string outputRoot)
        {
            Logger log = new Logger();
            log.file = ConvergenceFile(outputRoot, ".log");
            log.Clear();
            log.WriteToTextFile("Convergence of " + fullName + "\tTrade limit\t" + tradeLimit + Environment.NewLine);
            log.WriteToTextFile(string.Join("\t", ConvergenceColumns()) + Environment.NewLine);
            foreach (DataRow r in DataHandler.dsVGHG.Convergence.Rows)
            {
                log.WriteToTextFile(string.Join("\t", ConvergenceColumns().Select(c => Convert.ToString(r[c], CultureInfo.InvariantCulture))) + Environment.NewLine);
            }
        }

        /// <summary>
        /// Writes dsVGHG.Convergence as a workbook beside the log.
        /// </summary>
        public void generateConvergencexls(float tradeLimit, string outputRoot)
        {
            HSSFWorkbook wb = new HSSFWorkbook();
            HSSFSheet sheet = ReporterXLS.AddSheet(wb, "Convergence", DataHandler.dsVGHG.Convergence, ConvergenceColumns(), 1);
            HSSFRow title = (HSSFRow)sheet.CreateRow(0);
            title.CreateCell(0).SetCellValue("Convergence of " + fullName);
            title.CreateCell(2).SetCellValue("Trade limit");
            title.CreateCell(3).SetCellValue(tradeLimit);
            ReporterXLS.Save(wb, ConvergenceFile(outputRoot, ".xls"), "CCM Convergence");
        }

        private static string[] ConvergenceColumns()
        {
            return DataHandler.dsVGHG.Convergence.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        // In the Output folder that the window hands in.
        private string ConvergenceFile(string outputRoot, string extension)
        {
            string name = scenarioName.Length > 0 ? scenarioName : "Scenario" + Scenario.currentId;
            IOManager.CreateDirectory(outputRoot);
            return outputRoot + name + "-Convergence" + extension;
        }

        // A cell as a number; blank or text that is no number gives 0.
        internal static double Num(object value)
        {
            double d = DataHandler.ToDouble(value, 0);
            return double.IsNaN(d) && value is string ? 0 : d;
        }

        private static void SetNum(DataRow row, string column, double value)
        {
            if (row.Table.Columns[column].DataType == typeof(string))
            {
                row[column] = value.ToString("R", CultureInfo.InvariantCulture);
            }
            else
            {
                row[column] = value;
            }
        }
    }
}
