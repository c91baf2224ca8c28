/*
 * Drives the frmData window through its own private handlers, reached by reflection, on a shown
 * form. Each test checks grids, menu ticks, status text, output folders and the trace log. The
 * constructor saves every setting and fixes a few, puts a NotePad.exe script first on PATH that
 * records what stubs/NotePad.exe prints, clears the Output folder and starts a 100 ms timer. A
 * modal dialog runs its own message loop, so the timer's Answer handler still runs while a handler
 * blocks on it. Answer closes message boxes, recording their text, and fills open-file and folder
 * dialogs from fileToOpen and folderToChoose. Input workbooks are copied and edited with NPOI's
 * HSSF classes, and Dispose restores settings, PATH and folders.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientUI;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Persistent;
using Xunit;
using Settings = ClientUI.Properties.Settings;

namespace Tests
{
    /// <summary>
    /// The jobs of the window (shared/PLAN.md), each through frmData's own handlers on a shown
    /// form. The modal windows are answered by a timer as a user would: the file dialog gets the
    /// file name typed and Open pressed, message boxes are read and closed.
    /// </summary>
    [Collection("dsVGHG")]
    public class FrmDataTests : IDisposable
    {
        /// <summary>
        /// Reaches private as well as public instance members of frmData and of the dialog and
        /// message-box forms.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static readonly char S = Path.DirectorySeparatorChar;
        /// <summary>
        /// The trailing separator is trimmed so every path below can append S itself.
        /// </summary>
        private static readonly string ProgramDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(S);
        /// <summary>
        /// The results folder the tests expect while OutputDirectory is ".\Output".
        /// </summary>
        private static readonly string Output = ProgramDir + S + "Output" + S;
        private readonly Dictionary<string, object> savedSettings = new Dictionary<string, object>();
        private readonly string savedPath = Environment.GetEnvironmentVariable("PATH");
        private readonly string temp = Path.Combine(Path.GetTempPath(), "frm-" + Guid.NewGuid().ToString("N")) + S;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread through the message loop, so it also fires
        /// inside the loop of a modal dialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// Text of every message box Answer closed, in order, so tests can check both text and
        /// count.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// When null, an open-file dialog is closed unanswered; Open sets it only for the length of
        /// one handler call.
        /// </summary>
        private string fileToOpen;
        private string folderToChoose;
        private frmData form;

        public FrmDataTests()
        {
            // Every setting is saved because tests call Settings.Default.Save, and Dispose must
            // put the persisted values back.
            foreach (SettingsProperty p in Settings.Default.Properties) savedSettings[p.Name] = Settings.Default[p.Name];
            Settings.Default.OutputDirectory = @".\Output";
            Settings.Default.de_activate_text_files = "n";
            Settings.Default.ccm_input = "y";
            Settings.Default.summary_output_results = "y";
            Directory.CreateDirectory(temp + "bin");
            // Notepad: a stand-in first on PATH that passes the file to stubs/NotePad.exe and keeps
            // what it shows.
            DirectoryInfo d = new DirectoryInfo(ProgramDir);
            while (!File.Exists(Path.Combine(d.FullName, "stubs", "NotePad.exe"))) d = d.Parent;
            // The script runs stubs/NotePad.exe with all its arguments and writes its standard
            // output to notepad.out, which NotepadOutput reads.
            File.WriteAllText(temp + "bin" + S + "NotePad.exe", "#!/bin/sh\n'" + Path.Combine(d.FullName, "stubs", "NotePad.exe")
                + "' \"$@\" > '" + temp + "notepad.out'\n");
            // The wait makes sure the script is executable before the form can start it.
            Process.Start("chmod", "+x '" + temp + "bin" + S + "NotePad.exe'").WaitForExit();
            // Prepended so the program finds this NotePad.exe before any other.
            Environment.SetEnvironmentVariable("PATH", temp + "bin" + Path.PathSeparator + savedPath);
            // Results of an earlier run are removed so that existence checks reflect only this
            // test.
            if (Directory.Exists(Output)) Directory.Delete(Output, true);
            answerer.Tick += Answer;
            answerer.Start();
            form = Show();
        }

        public void Dispose()
        {
            // Stopped first so no tick touches a form that is being disposed.
            answerer.Stop();
            if (!form.IsDisposed) form.Dispose();
            foreach (KeyValuePair<string, object> s in savedSettings) Settings.Default[s.Key] = s.Value;
            // Saves the restored values so a test that called Save leaves nothing behind.
            Settings.Default.Save();
            Environment.SetEnvironmentVariable("PATH", savedPath);
            if (Directory.Exists(Output)) Directory.Delete(Output, true);
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// Opens the window. Under the test host Application.StartupPath is the host's folder, so
        /// the program's folder (the test assembly's, where Input/ is copied and ReporterXLS
        /// writes) is given to the two fields that the program builds from it.
        /// </summary>
        private frmData Show()
        {
            frmData f = new frmData();
            typeof(frmData).GetField("inputPath", Any).SetValue(f, ProgramDir + @"\Input\");
            typeof(frmData).GetField("outputPath", Any).SetValue(f, ProgramDir + @"\Output\");
            f.Show();
            // Lets the form finish its start-up messages before tests read its controls.
            Application.DoEvents();
            return f;
        }

        private void Answer(object sender, EventArgs e)
        {
            // Copied with ToList because closing a form changes OpenForms while it is being
            // enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    // The text is read from the message box's private field before the box is
                    // closed.
                    messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                    f.Close();
                }
                else if (f.GetType().Name == "DialogForm")
                {
                    // The dialog component that owns this form, held in its private owner field.
                    object dialog = f.GetType().GetField("owner", Any).GetValue(f);
                    if (dialog is OpenFileDialog && fileToOpen != null)
                    {
                        // Types the file name and presses Open.
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = fileToOpen;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
                    }
                    else if (dialog is FolderBrowserDialog && folderToChoose != null)
                    {
                        ((FolderBrowserDialog)dialog).SelectedPath = folderToChoose;
                        // The button text is compared with its mnemonic ampersand removed ("&OK"
                        // becomes "OK"); First throws if there is no OK button.
                        Descendants(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick();
                    }
                    else
                    {
                        // Any other dialog, or one with no answer set, is closed, which cancels
                        // it.
                        f.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Yields every nested control depth-first, each parent before its children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Descendants(x)) yield return y;
            }
        }

        private T Get<T>(string field)
        {
            return (T)typeof(frmData).GetField(field, Any).GetValue(form);
        }

        private void Call(string handler, params object[] args)
        {
            MethodInfo m = typeof(frmData).GetMethod(handler, Any);
            try
            {
                // With no arguments the handler gets (form, EventArgs.Empty), the usual
                // event-handler pair; an empty array counts as no arguments.
                m.Invoke(form, args.Length > 0 ? args : new object[] { form, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception with its stack trace, so a failure shows
                // the real error instead of a TargetInvocationException.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>File > Open, the file name typed into the dialog.</summary>
        private void Open(string file)
        {
            // Set before the call because the dialog opens inside the handler, where the timer
            // reads this field.
            fileToOpen = file;
            Call("mnuFOpen_Click");
            // Cleared so that a later file dialog is cancelled.
            fileToOpen = null;
        }

        private void Run()
        {
            Call("picRun_Click");
        }

        private static int DataRows(DataGridView g)
        {
            // Leaves out the placeholder row an editable grid shows for new entries.
            return g.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
        }

        /// <summary>
        /// A copy of the example input in a temp folder; edit changes the scenario workbook's
        /// Scenario sheet (a header row, then one row per scenario).
        /// </summary>
        private string CopyInput(string folder, Action<ISheet> edit, params string[] leaveOut)
        {
            // Files named in leaveOut are not copied. A null edit gives an unchanged copy, and the
            // return value is always the copy's Scenarios.xls.
            string dir = temp + folder + S;
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(ProgramDir + S + "Input"))
                if (!leaveOut.Contains(Path.GetFileName(f))) File.Copy(f, dir + Path.GetFileName(f));
            if (edit != null)
            {
                HSSFWorkbook wb;
                // The workbook is read in full and the stream closed before the same file is
                // overwritten below.
                using (FileStream fs = File.OpenRead(dir + "Scenarios.xls")) wb = new HSSFWorkbook(fs);
                edit(wb.GetSheet("Scenario"));
                using (FileStream fs = File.Create(dir + "Scenarios.xls")) wb.Write(fs);
            }
            return dir + "Scenarios.xls";
        }

        private static int Column(ISheet s, string name)
        {
            // Matches header-row cells by text; First throws if the column is missing.
            return s.GetRow(0).Cells.First(c => c.StringCellValue == name).ColumnIndex;
        }

        /// <summary>The example with scenario 1 (compliance only) alone.</summary>
        private string ComplianceOnly()
        {
            // Row 0 is the header and row 2 the second scenario, so removing it leaves scenario 1
            // alone.
            return CopyInput("one", s => s.RemoveRow(s.GetRow(2)));
        }

        private string Example
        {
            get { return ProgramDir + S + "Input" + S + "Scenarios.xls"; }
        }

        private static string ExpectedStatus(string multi)
        {
            // The first set flag in the order Fatal, Severe, DataWarning, Warning decides the
            // text; with none set it is "Done.". For example, Warning alone with "This " gives
            // "This scenario had warning messages.  See omega_trace_log.txt".
            if (Flags.Fatal) return multi + "scenario was not run due to errors.  See omega_trace_log.txt";
            if (Flags.Severe) return multi + "scenario encountered Severe errors.  See omega_trace_log.txt";
            if (Flags.DataWarning) return multi + "scenario had serious data errors.  See omega_trace_log.txt";
            if (Flags.Warning) return multi + "scenario had warning messages.  See omega_trace_log.txt";
            return "Done.";
        }

        private static readonly string[] Switches = { "log_results", "log_cycleresults", "log_vhfinal", "log_vhsteps",
            "summary_output_results", "log_techpacksales", "log_techpacksfx", "log_vehsteps", "log_ArrayValues" };
        /// <summary>
        /// Parallel to Switches: item i is the menu item for setting Switches[i], so the two orders
        /// must match.
        /// </summary>
        private static readonly string[] SwitchItems = { "ResultsMenuItem", "logCycleResults", "vhfinalMenuItem", "vhstepsMenuItem",
            "summaryOutputResultsMenuItem", "logTechPackSales", "logTechPackSfx", "logVehSteps", "ArrayValueMenuItem" };

        private bool[] Ticks()
        {
            return SwitchItems.Select(n => Get<ToolStripMenuItem>(n).Checked).ToArray();
        }

        private static bool IsGreen(System.Drawing.Image i)
        {
            // The top-left pixel counts as green when its green channel exceeds both red and blue;
            // the cast fails if the image is not a Bitmap.
            System.Drawing.Color c = ((System.Drawing.Bitmap)i).GetPixel(0, 0);
            return c.G > c.B && c.G > c.R;
        }

        private static string Pass(string scenario, int pass)
        {
            // Pass("CCM Iterations", 2) gives Output + "CCM Iterations/iteration002/CCM
            // Iterations-002", and callers append a suffix such as ".log".
            return Output + scenario + S + "iteration" + pass.ToString("000") + S + scenario + "-" + pass.ToString("000");
        }

        private void Rebind(Action a)
        {
            // The grids are detached while a() changes the dataset and are bound and configured
            // again afterwards.
            foreach (string g in new[] { "grdS", "grdV", "grdT" }) Get<DataGridView>(g).DataSource = null;
            a();
            Get<DataGridView>("grdS").DataSource = DataHandler.dsVGHG.Scenario;
            Get<DataGridView>("grdV").DataSource = DataHandler.dsVGHG.Vehicle;
            Call("ConfigureGrids", new object[0]);
            Get<DataGridView>("grdT").DataSource = DataHandler.dsVGHG.TechPack;
            Call("ConfigureGrid", new object[0]);
        }
        [Fact]
        public void Job01_StartShowsTitleLogTicksOutputFolderAndBlueCar()
        {
            // Indices cycle through "y", "n" and "Y", and the menu is expected checked wherever
            // the value is not "n", upper-case "Y" included.
            for (int i = 0; i < Switches.Length; i++) Settings.Default[Switches[i]] = i % 3 == 0 ? "y" : i % 3 == 1 ? "n" : "Y";
            Settings.Default.OutputDirectory = temp + "results";
            // The form is recreated so it reads the new settings when it starts.
            form.Dispose();
            form = Show();

            Assembly program = typeof(frmData).Assembly;
            string version = program.GetName().Version.ToString();
            // The title is the assembly title, then " - " and the version with its last
            // dot-separated part dropped.
            Assert.Equal(program.GetCustomAttribute<AssemblyTitleAttribute>().Title + " - " + version.Substring(0, version.LastIndexOf('.')), form.Text);
            Assert.Equal(Switches.Select((s, i) => i % 3 != 1), Ticks());
            Assert.Equal(temp + "results", Get<Label>("outputDirectoryValue").Text);
            PictureBox run = Get<PictureBox>("picRun");
            // Until a scenario file is opened, the run picture is disabled and not green.
            Assert.False(run.Enabled);
            Assert.False(IsGreen(run.Image));
        }

        [Fact]
        public void Job02_OpenLoadsScenarioOneIntoTheGridsAndEnablesRun()
        {
            Open(Example);
            Assert.Empty(messages);
            Assert.Equal(Example, Get<Label>("scenarioFileValue").Text);
            VGHGDS ds = DataHandler.dsVGHG;
            Assert.Same(ds.Scenario, Get<DataGridView>("grdS").DataSource);
            // Scenario grid shows both scenarios of the example, while the vehicle grid shows only
            // scenario 1's 12 vehicles.
            Assert.Equal(2, DataRows(Get<DataGridView>("grdS")));
            Assert.Equal(12, DataRows(Get<DataGridView>("grdV")));
            Assert.True(ds.Vehicle.Rows.Cast<DataRow>().All(r => r["ScenarioID"].ToString() == "1"));
            Assert.Equal(ds.TechPack.Rows.Count, DataRows(Get<DataGridView>("grdT")));
            Assert.True(ds.TechPack.Rows.Count > 0);
            Assert.Equal("Sales-1", Get<DataGridView>("grdV").Columns[8].HeaderText);
            PictureBox run = Get<PictureBox>("picRun");
            Assert.True(run.Enabled);
            Assert.True(IsGreen(run.Image));
        }

        [Fact]
        public void Job02_MissingFuelWorkbookOrTextFileShowsItsMessageAndDisablesRun()
        {
            Open(Example);
            string noFuel = CopyInput("nofuel", null, "Fuel.xls");
            Open(noFuel);
            // Exactly one message box, naming the missing workbook with its full path.
            Assert.Equal(new[] { Path.GetDirectoryName(noFuel) + S + "Fuel.xls was not found!" }, messages);
            Assert.Equal(0, DataRows(Get<DataGridView>("grdV")));
            Assert.False(Get<PictureBox>("picRun").Enabled);

            messages.Clear();
            string text = temp + "notes.xls";
            // A text file with an .xls name is rejected as a scenario file.
            File.WriteAllText(text, "not a workbook");
            Open(text);
            Assert.Equal(new[] { "Invalid Scenario File!" }, messages);
            Assert.Equal(0, DataRows(Get<DataGridView>("grdS")));
            Assert.False(Get<PictureBox>("picRun").Enabled);
        }

        [Fact]
        public void Job03_DoubleClickOnScenarioRowHeaderLoadsThatScenario()
        {
            Open(Example);
            // A double click in the header cell of the second row.
            DataGridView grdS = Get<DataGridView>("grdS");
            System.Drawing.Rectangle row = grdS.GetRowDisplayRectangle(1, false);
            // OnMouseDoubleClick is protected, so it is invoked by reflection at the middle of the
            // row header cell of row 1 with a click count of 2.
            typeof(Control).GetMethod("OnMouseDoubleClick", Any).Invoke(grdS, new object[] {
                new MouseEventArgs(MouseButtons.Left, 2, grdS.RowHeadersWidth / 2, row.Top + row.Height / 2, 0) });
            Assert.Empty(messages);
            Assert.Equal("CCM Iterations", Get<string>("scenarioName"));
            // The second scenario has 13 vehicles against scenario 1's 12.
            Assert.Equal(13, DataHandler.dsVGHG.Vehicle.Rows.Count);
            Assert.Equal(13, DataRows(Get<DataGridView>("grdV")));
            Assert.True(DataHandler.dsVGHG.Logit.Rows.Count > 0);
            Assert.True(grdS.Rows[1].Selected);
            Assert.False(grdS.Rows[0].Selected);
        }

        [Fact]
        public void Job04_RunComplianceOnlyWritesTheLogReportsFlagsAndOpensNotepad()
        {
            Open(ComplianceOnly());
            Run();
            string log = Output + "Compliance Only" + S + "Compliance Only.log";
            Assert.True(File.Exists(log));
            Assert.Contains("takes pack", File.ReadAllText(log));
            // A compliance-only scenario writes no pass folders.
            Assert.False(Directory.Exists(Output + "Compliance Only" + S + "iteration001"));
            Assert.Equal(ExpectedStatus("This "), Get<StatusStrip>("sstS").Items[0].Text);
            Assert.Contains("Begin Validation of Scenario: Compliance Only", File.ReadAllText(Common.TraceLogger.l.FileName));
            Assert.Empty(messages);
            // Notepad was started on the scenario's log and showed its text.
            Assert.Equal(File.ReadAllText(log), NotepadOutput());
            // The dataset is back on scenario 1, as the grids show.
            Assert.Equal(12, DataRows(Get<DataGridView>("grdV")));
        }

        [Fact]
        public void Job04_ScenarioWhoseLinkedFileIsMissingIsNotRun()
        {
            // Points the second scenario's MarketFile at a workbook that does not exist.
            string file = CopyInput("nomarket", s => s.GetRow(2).GetCell(Column(s, "MarketFile")).SetCellValue("Missing.xls"));
            Open(file);
            Run();
            Assert.Equal(new[] { Path.GetDirectoryName(file) + S + "Missing.xls was not found!" }, messages);
            // The first scenario still runs; only the second is skipped.
            Assert.True(File.Exists(Output + "Compliance Only" + S + "Compliance Only.log"));
            Assert.False(Directory.Exists(Output + "CCM Iterations"));
            Assert.Equal("At least one scenario was not run due to errors.  See omega_trace_log.txt", Get<StatusStrip>("sstS").Items[0].Text);
        }

        [Fact]
        public void Job05_ScenarioWhoseCcmDataIsRejectedRunsWithoutTheCcm()
        {
            Open(CopyInput("badccm", s =>
            {
                // Gives scenario 1 two CCM iterations, and sets a Gap of 1.5 in row 2 of the
                // Economics sheet.
                s.GetRow(1).GetCell(Column(s, "CCMIterations")).SetCellValue(2.0);
                ISheet economics = s.Workbook.GetSheet("Economics");
                economics.GetRow(2).GetCell(Column(economics, "Gap")).SetCellValue(1.5);
            }));
            Run();
            // Scenario 1 writes its pass-1 CCM output, while the trace records "Cannot run CCM"
            // and the second scenario runs without passes.
            Assert.True(File.Exists(Pass("Compliance Only", 1) + "-CCM_Output.xls"));
            Assert.Contains("Cannot run CCM", File.ReadAllText(Common.TraceLogger.l.FileName));
            Assert.True(File.Exists(Output + "CCM Iterations" + S + "CCM Iterations.log"));
            Assert.False(Directory.Exists(Output + "CCM Iterations" + S + "iteration001"));
        }

        [Fact]
        public void Job05_RunWithCcmIterationsWritesEachPassAndTheConvergenceFiles()
        {
            Open(Example);
            // A click on the run picture during the run, as Mono hands it on, starts no second run.
            ToolStripItem status = Get<StatusStrip>("sstS").Items[0];
            bool clicked = false;
            // On the first status text containing "CCM Iteration 1 ", the handler calls Run again
            // from inside the run; clicked limits this to a single call.
            status.TextChanged += (s, e) => { if (!clicked && status.Text.Contains("CCM Iteration 1 ")) { clicked = true; Run(); } };
            Run();
            Assert.True(clicked);
            Assert.False(Directory.Exists(Output + "Compliance Only" + S + "iteration001"));
            Assert.Equal(ExpectedStatus("At least one "), Get<StatusStrip>("sstS").Items[0].Text);
            string folder = Output + "CCM Iterations" + S;
            string[] passes = Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            // The number of passes depends on the run, but it lies between 1 and 3 and the passes
            // are numbered from 1 without gaps.
            Assert.InRange(passes.Length, 1, 3);
            Assert.Equal(Enumerable.Range(1, passes.Length).Select(p => "iteration" + p.ToString("000")), passes);
            for (int p = 1; p <= passes.Length; p++)
            {
                Assert.True(File.Exists(Pass("CCM Iterations", p) + ".log"));
                Assert.True(File.Exists(Pass("CCM Iterations", p) + "-CCM_Input.xls"));
                Assert.True(File.Exists(Pass("CCM Iterations", p) + "-CCM_Output.xls"));
                Assert.True(File.Exists(Pass("CCM Iterations", p) + "-CCM_Output.log"));
                using (FileStream fs = File.OpenRead(Pass("CCM Iterations", p) + "-Market.xls"))
                    Assert.Equal(13, new HSSFWorkbook(fs).GetSheet("Vehicle").LastRowNum);
            }
            Assert.True(File.Exists(Output + "CCM Iterations-Convergence.log"));
            Assert.True(File.Exists(Output + "CCM Iterations-Convergence.xls"));
            // No notepad.out means Notepad was not started after this two-scenario run.
            Assert.False(File.Exists(temp + "notepad.out"));
        }

        [Fact]
        public void Job06_BypassRunsTargetsAndCcmOnlyOnEveryPass()
        {
            Open(CopyInput("bypass", s => s.GetRow(2).GetCell(Column(s, "Bypass")).SetCellValue(1.0)));
            Run();
            Assert.Equal(ExpectedStatus("At least one "), Get<StatusStrip>("sstS").Items[0].Text);
            Assert.Contains("takes pack", File.ReadAllText(Output + "Compliance Only" + S + "Compliance Only.log"));
            string folder = Output + "CCM Iterations" + S;
            // With Bypass set, the second scenario runs three passes, each with CCM output but no
            // Market workbook.
            Assert.Equal(new[] { "iteration001", "iteration002", "iteration003" },
                Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n));
            for (int p = 1; p <= 3; p++)
            {
                Assert.True(File.Exists(Pass("CCM Iterations", p) + "-CCM_Output.xls"));
                Assert.False(File.Exists(Pass("CCM Iterations", p) + "-Market.xls"));
                string log = File.ReadAllText(Pass("CCM Iterations", p) + ".log");
                Assert.Contains("targets only", log);
                Assert.DoesNotContain("takes pack", log);
            }
            // The scenario folder holds only the pass folders, with no loose files.
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void Job07_ScenarioSummaryHoldsEveryScenarioOfTheRun()
        {
            Open(Example);
            Run();
            HSSFWorkbook wb;
            using (FileStream fs = File.OpenRead(Output + "SummaryOutputResults.xls")) wb = new HSSFWorkbook(fs);
            ISheet summary = wb.GetSheet("Summary");
            Assert.Equal(new[] { "Compliance Only", "CCM Iterations" },
                Enumerable.Range(1, summary.LastRowNum).Select(i => summary.GetRow(i).GetCell(0).StringCellValue).Distinct());
        }

        [Fact]
        public void Job08_OutputFilesToSavesTheFolderAndTheRunMovesResultsThere()
        {
            string elsewhere = temp + "elsewhere";
            Directory.CreateDirectory(elsewhere);
            folderToChoose = elsewhere;
            // The folder dialog is answered with folderToChoose by the timer.
            Call("outputFileToToolStripMenuItem_Click");
            Assert.Equal(elsewhere, Get<Label>("outputDirectoryValue").Text);
            // Reload reads the stored settings, proving the handler saved the folder.
            Settings.Default.Reload();
            Assert.Equal(elsewhere, Settings.Default.OutputDirectory);

            Open(ComplianceOnly());
            Run();
            Assert.True(File.Exists(elsewhere + S + "Compliance Only" + S + "Compliance Only.log"));
            Assert.True(File.Exists(elsewhere + S + "SummaryOutputResults.xls"));
            Assert.False(Directory.Exists(Output + "Compliance Only"));
            Assert.False(File.Exists(Output + "SummaryOutputResults.xls"));
            Assert.Equal(ExpectedStatus("This "), Get<StatusStrip>("sstS").Items[0].Text);
            Assert.Equal(File.ReadAllText(elsewhere + S + "Compliance Only" + S + "Compliance Only.log"), NotepadOutput());
        }

        [Fact]
        public void Job08_MoveThatFailsIsReportedInTheStatus()
        {
            string blocked = temp + "blocked";
            Directory.CreateDirectory(blocked);
            // A file with the scenario folder's name stands where the results folder would be
            // created.
            File.WriteAllText(blocked + S + "Compliance Only", "a file where the scenario folder goes");
            Settings.Default.OutputDirectory = blocked;
            Open(ComplianceOnly());
            Run();
            Assert.Equal("This scenario encountered Severe errors.  See omega_trace_log.txt", Get<StatusStrip>("sstS").Items[0].Text);
            Assert.Contains("Moving the results to " + blocked + " failed", File.ReadAllText(Common.TraceLogger.l.FileName));
            // When the move fails, the results stay in Output.
            Assert.True(File.Exists(Output + "Compliance Only" + S + "Compliance Only.log"));
        }

        /// <summary>What Notepad (the stand-in) showed, once it has written it.</summary>
        private string NotepadOutput()
        {
            // Polls up to 100 times at 100 ms, about 10 seconds, until the file exists and is not
            // empty; if it never appears, the read below throws.
            for (int i = 0; i < 100 && !(File.Exists(temp + "notepad.out") && new FileInfo(temp + "notepad.out").Length > 0); i++) Thread.Sleep(100);
            return File.ReadAllText(temp + "notepad.out");
        }

        [Fact]
        public void Job09_LogSwitchIsSavedAtOnceKeptOnRestartAndDecidesTheFiles()
        {
            // Results off -> on, Scenario Summary on -> off, clicked as a user clicks them.
            Settings.Default.log_results = "n";
            // Saved and the form recreated so the window starts with Results off.
            Settings.Default.Save();
            form.Dispose();
            form = Show();
            // PerformClick toggles the item through its own handler.
            Get<ToolStripMenuItem>("ResultsMenuItem").PerformClick();
            Get<ToolStripMenuItem>("summaryOutputResultsMenuItem").PerformClick();
            // Reload reads the stored settings, so the checks below prove each click saved its
            // setting at once.
            Settings.Default.Reload();
            Assert.Equal("y", Settings.Default.log_results);
            Assert.Equal("n", Settings.Default.summary_output_results);
            bool[] ticks = Ticks();
            form.Dispose();
            form = Show();
            // A new window shows the same ticks as before the restart.
            Assert.Equal(ticks, Ticks());

            // ccm_input (no menu item) off: no CCM input workbook.
            Settings.Default.ccm_input = "n";
            Open(Example);
            Run();
            // Results on writes the Results text file, and Scenario Summary off writes no summary
            // workbook.
            Assert.True(File.Exists(Output + "Compliance Only" + S + "Compliance Only-Results.txt"));
            Assert.False(File.Exists(Output + "SummaryOutputResults.xls"));
            Assert.True(File.Exists(Pass("CCM Iterations", 1) + "-CCM_Output.xls"));
            // With ccm_input "n", only the CCM output workbook is written.
            Assert.False(File.Exists(Pass("CCM Iterations", 1) + "-CCM_Input.xls"));
        }

        [Fact]
        public void Job10_ExitEndsTheApplication()
        {
            form.Dispose();
            // A fresh form, not yet shown, so Application.Run can show it and run its message
            // loop.
            form = new frmData();
            bool exited = false;
            // exited is set only if the exit handler returns to this lambda.
            form.Shown += (s, e) => { Call("mnuFExit_Click"); exited = true; };
            // Closes the form after 10 seconds, so a failing exit cannot leave Application.Run
            // waiting forever.
            System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 10000 };
            guard.Tick += (s, e) => { guard.Stop(); form.Close(); };
            guard.Start();
            Application.Run(form);
            guard.Stop();
            Assert.True(exited);
            // After exit, no window of the application remains open.
            Assert.Empty(Application.OpenForms.Cast<Form>());
        }
    }
}
