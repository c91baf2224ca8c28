/*
 * Runs the CCM loop end to end on the example scenarios and checks the folders, workbooks, logs
 * and convergence rows it leaves behind. The constructor turns text files and CCM input files on
 * and picks a fresh temporary output root, and Dispose puts the two settings back and deletes that
 * root. RunScenario holds the loop: it sets the iteration count on the CCMInterface, then for each
 * pass sets the scenario path and runs either the compliance driver or the target calculation. Its
 * result feeds runCCM, and without bypass the returned sales update CCMVehicle before convergence
 * is tested. Every fact reaches DataAccessTests.Load, which clears and refills the one shared
 * dataset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CCM;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using Settings = ClientUI.Properties.Settings;

namespace Tests
{
    /// <summary>
    /// The CCM loop (CCMInterface, ReporterXLS) on the example input, run pass by pass the way
    /// frmData.picRun_Click runs a scenario. DataHandler.dsVGHG is shared by the process, so these
    /// tests run in the "dsVGHG" collection.
    /// </summary>
    [Collection("dsVGHG")]
    public class CCMInterfaceTests : IDisposable
    {
        /// <summary>
        /// Ends with a directory separator, so folder and file names are appended by plain
        /// concatenation.
        /// </summary>
        private readonly string outputRoot;
        /// <summary>
        /// The settings values at construction time; Settings.Default is process-wide, so Dispose
        /// must restore them for later tests.
        /// </summary>
        private readonly string textFiles = Settings.Default.de_activate_text_files;
        private readonly string ccmInput = Settings.Default.ccm_input;

        public CCMInterfaceTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each test instance gets its
            // own output root.
            outputRoot = Path.Combine(Path.GetTempPath(), "ccmi-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            // "n" keeps text files on, which RunScenario needs before it writes the convergence
            // log; "y" on the next line makes it write a CCM input workbook for each pass.
            Settings.Default.de_activate_text_files = "n";
            Settings.Default.ccm_input = "y";
            // The summary table collects rows across runs, so clearing it lets CompareOutput count
            // only the scenarios run by this test.
            Persistent.Summary.clear();
        }

        public void Dispose()
        {
            Settings.Default.de_activate_text_files = textFiles;
            Settings.Default.ccm_input = ccmInput;
            // The guard covers tests that fail before any pass has created the root.
            if (Directory.Exists(outputRoot)) Directory.Delete(outputRoot, true);
        }

        private static int[] ScenarioIds()
        {
            // Load(1) fills the scenario table that GetIDs reads; GetIDs returns {0, 1, 2} on the
            // example, so Skip(1) leaves the real ids {1, 2}.
            DataAccessTests.Load(1);
            return new DataAccess.Scenario().GetIDs().Skip(1).ToArray();
        }

        private static int CcmScenarioId()
        {
            foreach (int id in ScenarioIds())
            {
                DataAccess.Scenario sc = DataAccessTests.Load(id);
                // Only a scenario asking for at least two CCM iterations without bypass qualifies;
                // the dataset is left loaded for the id that is returned.
                if (sc.ccmIterations > 1 && sc.bypassOmega == 0) return id;
            }
            throw new InvalidOperationException("no CCM scenario in the example");
        }

        private static string Name24(DataAccess.Scenario sc)
        {
            // Names longer than 24 characters are cut to their first 24, and the asserts build
            // their paths from this same shortened name.
            return sc.name.Length > 24 ? sc.name.Substring(0, 24) : sc.name;
        }

        /// <summary>
        /// One scenario of picRun_Click: its passes, then the convergence files. Returns the
        /// number of passes made; ccmIterations and bypass override the scenario's when given.
        /// </summary>
        private int RunScenario(int id, CCMInterface ccmi, int? ccmIterations = null, int? bypass = null)
        {
            // Overrides change only the loaded object, so later Loads still see the workbook
            // values.
            DataAccess.Scenario sc = DataAccessTests.Load(id);
            if (ccmIterations.HasValue) sc.ccmIterations = ccmIterations.Value;
            if (bypass.HasValue) sc.bypassOmega = bypass.Value;
            string name = Name24(sc);
            ReporterXLS reporter = new ReporterXLS();
            ClientUI.Driver driver = new ClientUI.Driver();
            TechnologyTrack tt = new TechnologyTrack();
            // CCM runs when iterations are asked for or bypass is on; setmaxIterations(1, true, 0)
            // gives maxIterations 0, as the one-iteration test checks, so the "<=" loop below
            // makes one pass.
            if (sc.ccmIterations > 0 || sc.bypassOmega == 1)
            {
                ccmi.setmaxIterations(sc.ccmIterations, true, sc.bypassOmega);
                ccmi.CopyVehicletoCCMVehicle();
            }
            else
            {
                ccmi.setmaxIterations(0, false, sc.bypassOmega);
            }
            // Counts every pass entered, including the one that breaks on convergence.
            int passes = 0;
            ccmi.currentIteration = 0;
            while (ccmi.currentIteration <= ccmi.maxIterations)
            {
                passes++;
                // One-based pass number for names: currentIteration 0 gives c 1 and the folder
                // "iteration001".
                int c = ccmi.currentIteration + 1;
                // Each pass gets its own subfolder only while CCM iterates; otherwise output goes
                // straight into the scenario folder.
                string path = outputRoot + name + "\\" + (ccmi.CCMIterate ? "iteration" + c.ToString("000") + "\\" : "");
                // Set before the driver and reporter run, so this pass's files land in this pass's
                // folder.
                DataAccess.Scenario.scenarioPath = path;
                Common.IOManager.CreateDirectory(path);
                // Without CCM passes, bypass or a single requested iteration, CCMVehicle is
                // refreshed from Vehicle on each pass.
                if (ccmi.maxIterations == 0 && sc.bypassOmega == 0 && sc.ccmIterations != 1) ccmi.CopyVehicletoCCMVehicle();
                // The technology matrix is built once, on the first pass, and only when the
                // compliance model runs.
                if (ccmi.currentIteration == 0 && sc.bypassOmega == 0) tt.Calculate_TechMatrix();
                if (ccmi.CCMIterate) ccmi.BeforerunCCM();
                // Without bypass the full compliance run uses the tech packs; with bypass only the
                // CCM targets are computed. A false result skips the CCM step for this pass.
                bool ok = sc.bypassOmega == 0 ? driver.Go(id, c, ccmi.CCMIterate, tt.TechPacks) : driver.CalculateCCMTargets(id, ccmi.CCMIterate);
                if (ccmi.CCMIterate && ok)
                {
                    // The CCM inputs are refreshed from this pass's results before runCCM reads
                    // them.
                    ccmi.updateCCMInputData(sc.bypassOmega);
                    if (Settings.Default.ccm_input == "y") reporter.generateCCMInputFile(name, c);
                    DataTable sales = ccmi.runCCM(name, id, DataHandler.dsVGHG, path, c, sc.bypassOmega);
                    // Under bypass the sales are not fed back and convergence is not tested, so
                    // every pass up to maxIterations runs.
                    if (sc.bypassOmega == 0)
                    {
                        ccmi.UpdateCCMVehicle(sales);
                        ccmi.AfterrunCCM();
                        reporter.createUpdatedMarketfile(name, c);
                        // Breaking skips both clearCycleResults and the increment, which leaves
                        // the converged pass's results in place for the assertions.
                        if (ccmi.testConverge(sc.name, sc.tradeLimit, c)) break;
                        ccmi.clearCycleResults();
                    }
                }
                ccmi.currentIteration += 1;
            }
            // Convergence files go to the output root, not the scenario folder, and only for
            // iterating runs without bypass.
            if (ccmi.CCMIterate && sc.bypassOmega == 0)
            {
                if (Settings.Default.de_activate_text_files == "n") ccmi.generateConvergencelog((float)sc.tradeLimit, outputRoot);
                ccmi.generateConvergencexls((float)sc.tradeLimit, outputRoot);
            }
            return passes;
        }

        private static HSSFWorkbook Open(string file)
        {
            // The stream is closed once HSSFWorkbook has read it, which lets callers delete the
            // file afterwards.
            using (FileStream fs = File.OpenRead(file)) return new HSSFWorkbook(fs);
        }

        [Fact]
        public void CcmScenarioPassesUntilConvergedOrMaximum()
        {
            int id = CcmScenarioId();
            DataAccess.Scenario sc = DataAccessTests.Load(id);
            string name = Name24(sc);
            CCMInterface ccmi = new CCMInterface();
            int passes = RunScenario(id, ccmi);

            // At least one pass and no more than the scenario's ccmIterations.
            Assert.InRange(passes, 1, sc.ccmIterations);
            string folder = outputRoot + name + Path.DirectorySeparatorChar;
            // Exactly one folder per pass, named iteration001 upward, and nothing else.
            Assert.Equal(Enumerable.Range(1, passes).Select(c => "iteration" + c.ToString("000")),
                Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n));
            for (int c = 1; c <= passes; c++)
            {
                string pass = folder + "iteration" + c.ToString("000") + Path.DirectorySeparatorChar + name + "-" + c.ToString("000");
                Assert.True(File.Exists(pass + "-CCM_Output.xls"), pass);
                Assert.True(File.Exists(pass + "-CCM_Input.xls"), pass);
                HSSFWorkbook market = Open(pass + "-Market.xls");
                // LastRowNum is zero-based, so a header plus one row per vehicle makes it equal
                // the vehicle count.
                Assert.Equal(DataHandler.dsVGHG.Vehicle.Rows.Count, market.GetSheet("Vehicle").LastRowNum);
            }
            DataRow[] last = DataHandler.dsVGHG.Convergence.Select("Iteration = " + passes);
            // The last pass counts as converged only if it has Convergence rows and every one of
            // them is true.
            bool converged = last.Length > 0 && last.All(r => (bool)r["Converged"]);
            // A run that stops short of the maximum must have converged.
            Assert.True(converged || passes == sc.ccmIterations);
            string log = outputRoot + name + "-Convergence.log";
            Assert.True(File.Exists(log));
            // The log holds two more lines than there are convergence rows.
            Assert.Equal(DataHandler.dsVGHG.Convergence.Rows.Count + 2, File.ReadAllLines(log).Length);
            Assert.Equal(DataHandler.dsVGHG.Convergence.Rows.Count + 1, Open(outputRoot + name + "-Convergence.xls").GetSheet("Convergence").LastRowNum);
        }
        [Fact]
        public void OneCcmIterationMakesOnePassInIteration001()
        {
            int id = CcmScenarioId();
            string name = Name24(DataAccessTests.Load(id));
            CCMInterface ccmi = new CCMInterface();
            // Asking for one iteration gives maxIterations 0, so the "<=" loop makes exactly one
            // pass.
            ccmi.setmaxIterations(1, true, 0);
            Assert.Equal(0, ccmi.maxIterations);

            // RunScenario calls setmaxIterations again with the override of 1.
            Assert.Equal(1, RunScenario(id, ccmi, ccmIterations: 1));
            string folder = outputRoot + name + Path.DirectorySeparatorChar;
            Assert.Equal(new[] { "iteration001" }, Directory.GetDirectories(folder).Select(Path.GetFileName));
            // The pass log is named after the shortened scenario name and the pass number.
            Assert.True(File.Exists(folder + "iteration001" + Path.DirectorySeparatorChar + name + "-001.log"));
        }

        [Fact]
        public void UpdateCCMVehicleDoesNotCompoundOverPasses()
        {
            DataAccessTests.Load(CcmScenarioId());
            CCMInterface ccmi = new CCMInterface();
            ccmi.CopyVehicletoCCMVehicle();
            DataTable ccmOutput = new DataTable();
            ccmOutput.Columns.Add("VehId", typeof(int));
            ccmOutput.Columns.Add("BaselineSales", typeof(double));
            ccmOutput.Columns.Add("Sales", typeof(double));
            foreach (DataRow v in DataHandler.dsVGHG.Vehicle.Rows)
            {
                double baseline = double.Parse(v["BaselineSales"].ToString());
                // Each vehicle's sales are set 10% above its baseline, for example 100000 becoming
                // 110000.
                ccmOutput.Rows.Add(v["IndexNo"], baseline, baseline * 1.1);
            }
            // Applying the same output twice would give 1.21 times the cycle sales if the update
            // built on the current CCMVehicle values.
            ccmi.UpdateCCMVehicle(ccmOutput);
            ccmi.UpdateCCMVehicle(ccmOutput);

            foreach (DataRow v in DataHandler.dsVGHG.Vehicle.Rows)
            {
                DataRow c = DataHandler.dsVGHG.CCMVehicle.Select("IndexNo = " + v["IndexNo"]).Single();
                for (int cy = 1; cy <= 2; cy++)
                {
                    string col = "AnnualSalesCycle" + cy;
                    // Both cycles must equal the Vehicle value times 1.1 to six places, so the
                    // update scales from Vehicle and not from the CCMVehicle row.
                    Assert.Equal(double.Parse(v[col].ToString()) * 1.1, double.Parse(c[col].ToString()), 6);
                }
            }
        }

        [Fact]
        public void EachCcmRunTakesTheTargetsOfItsPass()
        {
            // Bypass: the targets are computed, then the CCM runs on them, pass after pass.
            int id = CcmScenarioId();
            DataAccess.Scenario sc = DataAccessTests.Load(id);
            string path = outputRoot + Name24(sc) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(path);
            DataAccess.Scenario.scenarioPath = path;
            CCMInterface ccmi = new CCMInterface();
            // Two iterations with bypass on, as RunScenario would set them.
            ccmi.setmaxIterations(2, true, 1);
            ccmi.CopyVehicletoCCMVehicle();
            // The targets are computed once, before any CCM run; the cycle-1 row is the one
            // checked.
            Assert.True(new ClientUI.Driver().CalculateCCMTargets(id, true));
            DataRow target = DataHandler.dsVGHG.Target.Select("ScenarioID = " + id + " AND Cycle = 1").Single();
            double car = (double)target["TrgCar"];
            Assert.True(car > 0);

            for (int c = 1; c <= 2; c++)
            {
                // Zero-based, matching what RunScenario sets before each pass.
                ccmi.currentIteration = c - 1;
                ccmi.updateCCMInputData(1);
                DataTable sales = ccmi.runCCM(Name24(sc), id, DataHandler.dsVGHG, path, c, 1);
                Assert.Equal(DataHandler.dsVGHG.Vehicle.Rows.Count, sales.Rows.Count);
                // The CCM must hold the dataset's current cycle-1 targets at the start of every
                // run.
                Assert.Equal((double)target["TrgCar"], CCMDataAccess.Target.CarTrg[1], 6);
                Assert.Equal((double)target["TrgTruck"], CCMDataAccess.Target.TruckTrg[1], 6);
                // The targets are lowered by 20 after each run, so the second run proves the CCM
                // reads the new values instead of keeping those of the first run.
                target["TrgCar"] = car - 20;
                target["TrgTruck"] = (double)target["TrgTruck"] - 20;
            }
        }

        [Fact]
        public void CompareOutputHoldsEveryScenarioOfTheRun()
        {
            List<string> names = new List<string>();
            foreach (int id in ScenarioIds())
            {
                names.Add(DataAccessTests.Load(id).name);
                // Each scenario gets its own CCMInterface; Persistent.Summary collects their rows.
                RunScenario(id, new CCMInterface());
            }
            new ReporterXLS().CompareOutput();

            // CompareOutput writes to a fixed folder under the base directory; the file is deleted
            // once read so later runs start without it.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Output", "SummaryOutputResults.xls");
            HSSFWorkbook wb = Open(file);
            File.Delete(file);
            ISheet summary = wb.GetSheet("Summary");
            // Row 0 is the header, so LastRowNum equals the number of summary rows.
            Assert.Equal(Persistent.Summary.table.Rows.Count, summary.LastRowNum);
            // Column 0, deduplicated in order, must list the full scenario names in the order they
            // ran.
            Assert.Equal(names, Enumerable.Range(1, summary.LastRowNum).Select(i => summary.GetRow(i).GetCell(0).StringCellValue).Distinct());
            IRow header = wb.GetSheet("Compare").GetRow(0);
            // Headers use the full scenario name, not the 24-character one.
            foreach (string n in names)
                Assert.Contains(header.Cells, c => c.StringCellValue == n + " Co2After");
        }
    }
}
