/*
 * Loads a scenario spreadsheet into a shared dataset, shows it in three grids, and runs every
 * listed scenario, with an optional loop of consumer choice model passes for each one. Opening a
 * file records its folder as inputPath and calls BuildDataSet for scenario ID 1, which clears and
 * refills the static DataHandler.dsVGHG that the grids are bound to. The run handler calls
 * BuildDataSet again for each scenario and writes each pass into its own folder under outputPath.
 * When the saved output folder is elsewhere, copyFilesToOutputDirectory then moves the results
 * there. The fields scenarioName and scenarioPath are set by BuildDataSet and the run, and read
 * afterwards by DisplayLogFile, so BuildDataSet must run before anything that reads them.
 */
#region namespaces
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using CCM;
using DataAccess;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using ClientUI.Properties;
#endregion

namespace ClientUI
{
	#region frmData CLASS DECLARATION
	/// <summary>
	/// Per-file and per-run state lives in fields, but the tables themselves sit in the static
	/// DataHandler.dsVGHG, so only one scenario's data is loaded at any time.
	/// </summary>
	public class frmData : Form
	{
        #region global variables
        /// <summary>
        /// Set by BuildDataSet from the scenario's ccmIterations. DisplayLogFile reads it only to
        /// choose the log file name.
        /// </summary>
        int scenarioCCMcount;
        /// <summary>
        /// Empty until a file is chosen. mnuFOpen_Click loads only when this has a length above
        /// zero.
        /// </summary>
        string scenarioFile = "";
        /// <summary>
        /// Set by BuildDataSet and cut to at most 24 characters. It names the scenario's output
        /// folder and its log file.
        /// </summary>
        string scenarioName = "";
        /// <summary>
        /// Folder of the current pass, ending in a backslash. After a run it still holds the last
        /// pass folder, which DisplayLogFile opens.
        /// </summary>
        string scenarioPath;
        /// <summary>
        /// Paths end in a backslash, since names are added directly. inputPath is replaced by the
        /// folder of the opened file.
        /// </summary>
        string inputPath = Application.StartupPath + @"\Input\";
        /// <summary>
        /// Fixed under the program folder. copyFilesToOutputDirectory relies on it ending in
        /// "Output\" when it cuts the local prefix off each folder path.
        /// </summary>
        string outputPath = Application.StartupPath + @"\Output\";
        /// <summary>
        /// Created anew at each run. GenerateOutputFiles merges the numbered CycleResult table into
        /// it, so it must not be called before a run has started.
        /// </summary>
        DataSet SummaryOutputDataSet;
        /// <summary>
        /// Each pass adds the base scenario folder and then the pass folder, in run order, so
        /// entries repeat until copyFilesToOutputDirectory applies Distinct.
        /// </summary>
        List<string> FilepathList;
        /// <summary>
        /// Gets one entry per pass, so a scenario's name repeats once for each of its passes. It is
        /// used to delete the local scenario folders after copying.
        /// </summary>
        List<string> ScenarioNameList;
        /// <summary>
        /// Set from scenario.GetCCMIterations at the start of each run. After the run it is also
        /// compared with 1 to decide whether the log opens.
        /// </summary>
        float totalPasses;
        #endregion
        #region controls
        /// <summary>
        /// Designer container. Dispose releases it when the form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bound to the Vehicle table. ConfigureGrids picks its columns by position.
        /// </summary>
        private System.Windows.Forms.DataGridView grdV;
        /// <summary>
        /// Bound to the Scenario table. A double-click on a row header reloads the dataset for that
        /// row's scenario ID.
        /// </summary>
        private System.Windows.Forms.DataGridView grdS;
        /// <summary>
        /// Acts as the Run button. Its image is blue while disabled and green when enabled.
        /// </summary>
        private System.Windows.Forms.PictureBox picRun;
        private System.Windows.Forms.MenuStrip mstMain;
        private System.Windows.Forms.ToolStripMenuItem mnuF;
        private System.Windows.Forms.ToolStripMenuItem mnuFNew;
        private System.Windows.Forms.ToolStripMenuItem mnuFOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSep0;
        private System.Windows.Forms.ToolStripMenuItem mnuFSave;
        private System.Windows.Forms.ToolStripMenuItem mnuFVisualize;
        private System.Windows.Forms.ToolStripSeparator toolStripSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuFPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuFPrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSep2;
        private System.Windows.Forms.ToolStripMenuItem mnuFExit;
        private System.Windows.Forms.ToolStripMenuItem mnuH;
        private System.Windows.Forms.ToolStripMenuItem mnuHContent;
        private System.Windows.Forms.ToolStripMenuItem mnuHIndex;
        private System.Windows.Forms.ToolStripMenuItem mnuHSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripSep;
        private System.Windows.Forms.ToolStripMenuItem mnuHAbout;
        /// <summary>
        /// Bound to the TechPack table and laid out by ConfigureGrid.
        /// </summary>
        private System.Windows.Forms.DataGridView grdT;
        /// <summary>
        /// Reset and set up again on every Open.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog ofdD;
        /// <summary>
        /// Items[0] is sstP1, the only item, so all status text goes there.
        /// </summary>
        private System.Windows.Forms.StatusStrip sstS;
        private System.Windows.Forms.ToolStripStatusLabel sstP1;
        private System.Windows.Forms.Label lblOutputDir;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem outputFileToToolStripMenuItem;
        /// <summary>
        /// Log menu. Each item has CheckOnClick set, and each click saves one y/n setting.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuL;
        private System.Windows.Forms.ToolStripMenuItem logVehSteps;
        private System.Windows.Forms.ToolStripMenuItem logTechPackSfx;
        private System.Windows.Forms.ToolStripMenuItem logTechPackSales;
        private System.Windows.Forms.ToolStripMenuItem logCycleResults;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem summaryOutputResultsMenuItem;
        /// <summary>
        /// Hidden except while a run is in progress.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblInputDir;
        /// <summary>
        /// Shows the saved OutputDirectory setting. It is refreshed when a new folder is chosen.
        /// </summary>
        private System.Windows.Forms.Label outputDirectoryValue;
        /// <summary>
        /// Shows the full path of the scenario file that was last loaded.
        /// </summary>
        private System.Windows.Forms.Label scenarioFileValue;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ArrayValueMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ResultsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vhfinalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vhstepsMenuItem;
        #endregion
        #region constructor
        public frmData()
		{
			// Creates the controls and wires their handlers. Saved settings are applied later, in
			// frmData_Load.
			InitializeComponent();
		}
        #endregion
        #region event handlers
        /// <summary>
        /// Sets the title, disables Run, and copies the nine saved log settings onto the nine Log
        /// menu items.
        /// </summary>
        private void frmData_Load(object sender, System.EventArgs e)
		{
            AssemblyInfo ai = new AssemblyInfo();
            int lastDot = ai.Version.LastIndexOf(".");
            this.Text = ai.Title + " - " + ai.Version.Substring(0, lastDot);
            picRun.Image = Properties.Resources.blue_car;
            // Run stays off until a scenario file has loaded vehicles and tech packs.
            picRun.Enabled = false;
            // The folder is only displayed here. Whether it exists is not checked.
            this.outputDirectoryValue.Text = Properties.Settings.Default.OutputDirectory;
            // Each of these settings is written back by one matching click handler below. Note
            // that log_vehsteps and log_vhsteps are separate settings.
            string vehstep = Properties.Settings.Default.log_vehsteps;
            string tpskfx = Properties.Settings.Default.log_techpacksfx;
            string tpkslsales = Properties.Settings.Default.log_techpacksales;
            string cyrst = Properties.Settings.Default.log_cycleresults;
            string smry = Properties.Settings.Default.summary_output_results;
            string arrayV = Properties.Settings.Default.log_ArrayValues;
            string res = Properties.Settings.Default.log_results;
            string vhfin = Properties.Settings.Default.log_vhfinal;
            string vhstps = Properties.Settings.Default.log_vhsteps;
            // Settings hold "y" or "n". Here any case of "y" counts as checked.
            if (vehstep.ToLower().Equals("y"))
            {
                this.logVehSteps.Checked = true;
            }
            else
            {
                this.logVehSteps.Checked = false;
            }
            if (tpskfx.ToLower().Equals("y"))
            {
                this.logTechPackSfx.Checked = true;
            }
            else
            {
                this.logTechPackSfx.Checked = false;
            }
            if (tpkslsales.ToLower().Equals("y"))
            {
                this.logTechPackSales.Checked = true;
            }
            else
            {
                this.logTechPackSales.Checked = false;
            }
            if (cyrst.ToLower().Equals("y"))
            {
                this.logCycleResults.Checked = true;
            }
            else
            {
                this.logCycleResults.Checked = false;
            }
            if (smry.ToLower().Equals("y"))
            {
                this.summaryOutputResultsMenuItem.Checked = true;
            }
            else
            {
                this.summaryOutputResultsMenuItem.Checked = false;
            }
            if (arrayV.ToLower().Equals("y"))
            {
                this.ArrayValueMenuItem.Checked = true;
            }
            else
            {
                this.ArrayValueMenuItem.Checked = false;
            }
            if (res.ToLower().Equals("y") )
            {
                this.ResultsMenuItem.Checked = true;
            }
            else
            {
                this.ResultsMenuItem.Checked = false;
            }
            if (vhfin.ToLower().Equals("y"))
            {
                this.vhfinalMenuItem.Checked = true;
            }
            else
            {
                this.vhfinalMenuItem.Checked = false;
            }
            if (vhstps.ToLower().Equals("y"))
            {
                this.vhstepsMenuItem.Checked = true;
            }
            else
            {
                this.vhstepsMenuItem.Checked = false;
            }
		}

		/// <summary>
		/// Opens a scenario spreadsheet and loads scenario ID 1 into the grids.
		/// </summary>
		private void mnuFOpen_Click(object sender, System.EventArgs e)
		{
			// Reset clears the settings from the last use, so every property below is set again
			// each time.
			ofdD.Reset();
			ofdD.Title = "Open Scenario File";
			ofdD.Filter = "Excel files (*.xls)|*.xls";
            // These lists are cleared even when the dialog is cancelled.
            Persistent.Summary.clear();
            Persistent.SafetyImpactList.slist.Clear();
			ofdD.DefaultExt = "xls";
			// At first this is the Input folder under the program folder. After an open it is the
			// folder of the last opened file.
			ofdD.InitialDirectory = this.inputPath;
			ofdD.Multiselect = false;
			ofdD.RestoreDirectory = true;
			if(ofdD.ShowDialog()==DialogResult.OK)
			{
                this.scenarioFile = ofdD.FileName;
                // Gives the index just past the last separator. For example, "C:\Data\run.xls" has
                // its last backslash at index 7, so i is 8 and inputPath becomes "C:\Data\".
                int i = this.scenarioFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                // Keeps the trailing backslash, since linked file names are appended to it
                // directly.
                this.inputPath = this.scenarioFile.Substring(0, i);
			}
			//reset the current directory for the file dialog
			ofdD.RestoreDirectory = true;
			// If the dialog is cancelled, scenarioFile still holds the earlier path, so that file
			// is reloaded.
			if(this.scenarioFile.Length > 0)
			{
                // Lets pending window messages run before the load, which blocks the UI thread.
                Application.DoEvents();
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// The result is not checked. On failure the grids below bind to whatever tables
				// loaded, and the row counts then keep Run disabled if vehicles or tech packs are
				// missing.
				BuildDataSet(this.scenarioFile, 1);
				// The grids bind to tables of the shared static dataset, so later BuildDataSet
				// calls that clear and refill it also change what the grids show.
				grdS.DataSource = DataHandler.dsVGHG.Scenario;
				grdV.DataSource= DataHandler.dsVGHG.Vehicle;
                // Must follow the binding of both grdS and grdV, since it indexes their columns by
                // position.
                ConfigureGrids();
				grdT.DataSource= DataHandler.dsVGHG.TechPack;
				// Must follow the binding of grdT for the same reason.
				ConfigureGrid();
				// Run stays disabled unless both vehicles and tech packs loaded.
				if ((DataHandler.dsVGHG.Vehicle.Rows.Count > 0  ) && 
					(DataHandler.dsVGHG.TechPack.Rows.Count>0))
					{
						picRun.Image = Properties.Resources.green_car;
						picRun.Enabled = true;
					}
					else
					{
						picRun.Image = Properties.Resources.blue_car;
						picRun.Enabled = false;
					}
				this.Cursor = System.Windows.Forms.Cursors.Default;
                scenarioFileValue.Text = scenarioFile;
			}
		}

		private void mnuFExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}


		/// <summary>
		/// Runs every scenario listed in the scenario table, one after another, and for each can
		/// loop with the consumer choice model until it converges. Afterwards it writes summaries,
		/// moves the results to the chosen folder and shows a status colored by the worst flag
		/// raised.
		/// </summary>
		private void picRun_Click(object sender, System.EventArgs e)
		{
            // The run lets the window handle its messages, so Run, File > Open and a double-click
            // on a scenario stay off until it ends: they would reset the lists and the dataset
            // that the run is using. Mono still hands the run picture the clicks that it captures.
            if (!picRun.Enabled) return;
            picRun.Enabled = mnuFOpen.Enabled = grdS.Enabled = false;
            progressBar.Visible = true;
            progressBar.Value = 0;
            // Each timer is started and stopped with the same label string. TraceElapsedTimes is
            // called once at the end, after every label has stopped.
            Common.Global.sw.Start("10 - All scenarios execution");
            this.Cursor = Cursors.WaitCursor;
            // These three objects are shared by every scenario and every pass of this run.
            ReporterXLS reporter = new ReporterXLS();
            Scenario scenario = new Scenario();
		    Driver driver = new Driver();
            // New collections each run, so folders and names from an earlier run are not copied
            // again.
            SummaryOutputDataSet = new DataSet();
            FilepathList = new List<string>();
            ScenarioNameList = new List<string>();
            // Reset so the final status reflects only this run. During the run, a failed load sets
            // Fatal and a failed copy sets Severe.
            Persistent.Flags.Halt_Scenario = false;
            Persistent.Flags.Severe = false;
            Persistent.Flags.Fatal = false;
            Persistent.Flags.DataWarning = false;
            Persistent.Flags.Warning = false;
            // IDs come from the Scenario table of the file currently loaded.
            int[] ids = scenario.GetIDs();
            // totalPasses is the denominator in updateProgressBar. The counter passed in
            // goes up once per pass, and updateProgressCounter carries on across scenarios without
            // being reset.
            totalPasses = scenario.GetCCMIterations();
            int updateProgressCounter = 0;
            // One instance serves all scenarios. setmaxIterations and currentIteration are set
            // again for each scenario.
            CCMInterface ccmi = new CCMInterface();
		    // The loop starts at index 1, so ids[0] is never run. This is also why the status
		    // shows ids.Length - 1 as the scenario total.
		    for (int i=1; i<ids.Length; i++)
		    {
		        bool setBypass = true;
                // Loads the settings read below: ccmIterations, bypassOmega, tradeLimit and name.
                scenario.GetById(ids[i]);
                bool readData = true;
		        if (readData)
		        {
		            if (!BuildDataSet(this.scenarioFile, ids[i]))
		            {
		                // BuildDataSet has shown why the scenario's input did not load; it is not run.
		                TraceLogger.l.TraceError("Scenario " + ids[i] + " was not run: its input files did not load.");
		                Persistent.Flags.Fatal = true;
		                continue;
		            }
		            // Validation only writes to the trace log and returns nothing, so the scenario
		            // runs whatever it finds.
		            CheckDataSet(scenarioName, ids[i]);
                    scenarioPath = this.outputPath + this.scenarioName + "\\";
		            // Results left from an earlier run of this scenario are wiped before the first
		            // pass writes new ones.
		            if (Directory.Exists(scenarioPath))
		            {
		                // Deletes recursively, so iteration subfolders from the earlier run go as
		                // well.
		                Directory.Delete(scenarioPath, true);
		            }
		            readData = false;
		        }
                // Created per scenario, so a tech matrix from the previous scenario is never
                // reused.
                TechnologyTrack technologyTrack = new TechnologyTrack();
                // The same condition decides in BuildDataSet whether the logit table gets loaded.
                // Keep the two in step.
                if (scenario.ccmIterations > 0 || scenario.bypassOmega == 1)
		        {
		            // When vehicles or economics fail validation, the scenario still runs one
		            // plain pass: maxIterations is 0 and false goes as the second argument, just
		            // as when no model passes are asked for.
		            if (CheckCCMData(this.scenarioName, ids[i]))
		            {
		                // CopyVehicletoCCMVehicle seeds the model's vehicles from the freshly
		                // loaded Vehicle table before the first pass.
		                ccmi.setmaxIterations(scenario.ccmIterations, true, scenario.bypassOmega);
		                ccmi.CopyVehicletoCCMVehicle();
		            }
		            else
		            {
		                ccmi.setmaxIterations(0, false, scenario.bypassOmega);
		            }
		        }
		        else
		        {
		            ccmi.setmaxIterations(0, false, scenario.bypassOmega);
		        }
		        // Restarts the count for each scenario. It is also the test for building the tech
		        // matrix on pass 0.
		        ccmi.currentIteration = 0;
		        // The test is <=, so there are maxIterations + 1 passes, numbered 0 through
		        // maxIterations. For example, maxIterations 3 gives passes 0, 1, 2 and 3. This
		        // matches the "of max" text, which shows maxIterations + 1.
		        while (ccmi.currentIteration <= ccmi.maxIterations )
		        {
		            updateProgressCounter = updateProgressCounter + 1;
		            // One-based pass number, used in the status text, the iteration folder name
		            // and the calls below.
		            int cIteration = ccmi.currentIteration + 1;
                    if (setBypass)
                    {
                        // The font is set back to regular because the end of an earlier run leaves
                        // it bold.
                        sstS.Font = new Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                        sstS.ForeColor = Color.Black;
                        // For example, with four ids the status runs from "1 / 3" to "3 / 3".
                        sstS.Items[0].Text = "Processing scenario " + i + " / " + (ids.Length - 1);
                        if (ccmi.CCMIterate == true)
                        {
                            sstS.Items[0].Text += " " + "    " + "CCM Iteration "  + cIteration + @" / of max " + (ccmi.maxIterations + 1);
                        }
                        Application.DoEvents();
                        // Passing false marks the run phase, which fills the whole bar, or only
                        // its first half when a copy will follow.
                        updateProgressBar(updateProgressCounter,false);
                        Common.Global.sw.Start("15 - Total for scenario: " + scenarioName);
		            	// Rebuilt on each pass because the previous pass may have pointed it at an
		            	// iteration folder.
		            	scenarioPath = this.outputPath + this.scenarioName + "\\";
		            	// The base scenario folder is added on every pass.
		            	// copyFilesToOutputDirectory removes the repeats with Distinct.
		            	FilepathList.Add(scenarioPath);
		            	if (ccmi.CCMIterate)
		            	{
		            		// The iteration number is zero-padded to three digits. For example,
		            		// pass 2 writes to "<scenario>\iteration002\".
		            		scenarioPath = this.outputPath + this.scenarioName + "\\iteration" + cIteration.ToString("000") + "\\";
		            	}
                        // Scenario.scenarioPath is static, so code further down reads the current
                        // pass folder from it. It must be set before Go or runCCM is called.
                        Scenario.scenarioPath = scenarioPath;
		            	FilepathList.Add(scenarioPath);
                        ScenarioNameList.Add(scenarioName);
		                IOManager.CreateDirectory(scenarioPath);
		                //reset CCMVehicle to Vehicle as they could be changed in earlier iterations of CCM
		                if ((ccmi.maxIterations == 0) && (scenario.bypassOmega == 0) && (scenario.ccmIterations != 1))
		                {
		                    ccmi.CopyVehicletoCCMVehicle();
		                }
		                // The tech matrix is built once per scenario, on the first pass, and then
		                // reused by later passes through the same technologyTrack.
		                if ((ccmi.currentIteration == 0) && (scenario.bypassOmega == 0))
		                {
                            technologyTrack.Calculate_TechMatrix();
		                }
                        if (ccmi.CCMIterate)
		                {
		                    // Called before driver.Go on every model pass, and only then.
		                    ccmi.BeforerunCCM();
		                }
                        bool okToIterate=true;
                        // With bypassOmega 1, only the model targets are worked out and driver.Go
                        // is not called.
                        if (scenario.bypassOmega == 0)
                        {
                            // Uses the tech packs of the matrix built on pass 0. A false result
                            // skips the model step for this pass.
                            okToIterate = driver.Go(ids[i], cIteration, ccmi.CCMIterate, technologyTrack.TechPacks);
                        }
                        else if (scenario.bypassOmega == 1)
                        {
                            okToIterate = driver.CalculateCCMTargets(ids[i], ccmi.CCMIterate);
                        }
		                if (ccmi.CCMIterate)
		                {
                            // When the pass failed, no model step runs and the loop still goes on
                            // to the next pass. Only convergence ends it early.
                            if (okToIterate)
                            {
                                Common.Global.sw.Start("71 - Create CCM Inputs");
                                ccmi.updateCCMInputData(scenario.bypassOmega);
                                Common.Global.sw.Stop("71 - Create CCM Inputs");
                                // Any case of "y" turns on the model input file.
                                if (Settings.Default.ccm_input.ToLower().Equals("y"))
                                {
                                    if (ccmi.CCMIterate)
                                    {
                                        reporter.generateCCMInputFile(this.scenarioName, cIteration);
                                    }
                                }
                                Common.Global.sw.Start("72 - Run CCM");
                                // Gets the pass folder and pass number. The returned vehicles are
                                // used only when bypassOmega is 0.
                                DataTable newCCMVehicles = ccmi.runCCM(this.scenarioName, ids[i], DataHandler.dsVGHG, scenarioPath, cIteration, scenario.bypassOmega);
                                Common.Global.sw.Stop("72 - Run CCM");
                                // Vehicles are updated and convergence is tested only when the
                                // full model ran. With bypassOmega 1, the loop runs every pass up
                                // to maxIterations.
                                if (scenario.bypassOmega == 0 )
                                {
                                    ccmi.UpdateCCMVehicle(newCCMVehicles); //Update Vehicle after each iteration of CCM
                                    ccmi.AfterrunCCM(); //Rerun Omega for Onroad Calc
                                    reporter.createUpdatedMarketfile(this.scenarioName, cIteration);
                                    Common.Global.sw.Start("73 - Test Convergence");
                                    // Compares this pass against the scenario's tradeLimit.
                                    bool convergenceStatus = ccmi.testConverge(scenario.name, scenario.tradeLimit, cIteration);
                                    Common.Global.sw.Stop("73 - Test Convergence");
                                    // The break also skips the increment below, which is harmless
                                    // because the loop is left.
                                    if (convergenceStatus)
                                        break; //Stop iterating with CCM & Move to next scenario
                                    // Cycle results are cleared only when another pass will
                                    // follow. A pass that converges keeps its results.
                                    ccmi.clearCycleResults();
                                }
                            }
		                }
		            }
		            // The increment sits outside the setBypass block, so the loop still ends even
		            // if that block is skipped.
		            ccmi.currentIteration += 1; //Move to next iteration of CCM
		        } // End of while loop for CCM Iteration
                // Written once per scenario, after all of its passes, and only when the full model
                // ran.
                if (ccmi.CCMIterate && scenario.bypassOmega == 0 )
                {
                    // Going through the text form turns whatever numeric type tradeLimit has into
                    // a float. float.Parse reads it using the current culture.
                    float tradeLimit = float.Parse(scenario.tradeLimit.ToString());
                    // This compare is exact and case-sensitive, so only a lowercase "n" writes the
                    // text log. The xls log is written either way.
                    if (Properties.Settings.Default.de_activate_text_files == "n")
                    {
                        ccmi.generateConvergencelog(tradeLimit, this.outputPath);
                    }
                    ccmi.generateConvergencexls(tradeLimit, this.outputPath);
                    DataHandler dh = new DataHandler();
                    // Convergence records are cleared so the next scenario starts its test with no
                    // history.
                    dh.ClearConvergenceRecords();
                }
                // Stops the per-scenario timer started on the first pass. For a scenario that
                // failed to load, the continue above skips this.
                Common.Global.sw.Stop("15 - Total for scenario: " + scenarioName);
            }// End of for loop for scenario processing
            Common.Global.sw.Start("80 - Generate summary xls");
            // This compare is exact, so only a lowercase "y" turns on the summary. The menu
            // handlers save it in lowercase.
            if (Properties.Settings.Default.summary_output_results == "y")
            {
               // Runs once, after every scenario has finished.
               reporter.CompareOutput();
            }
            Common.Global.sw.Stop("80 - Generate summary xls");
            // A backslash is added before comparing, so "C:\App\Output" matches an outputPath of
            // "C:\App\Output\". Files are copied only when the chosen folder is somewhere else.
            string outputDirectory = Properties.Settings.Default.OutputDirectory.ToString() + "\\";
            // A setting of ".\Output", in any case, also counts as the local folder.
            if (! outputDirectory.ToLower().Equals(@".\output\") 
                  && !outputDirectory.ToLower().Equals(outputPath.ToLower()))
            {
                copyFilesToOutputDirectory();
            }
		    else
            {
                // When a copy runs, copyFilesToOutputDirectory sets 100 itself, but only if the
                // copy succeeds.
                this.progressBar.Value = 100;  
            }
            this.progressBar.Visible = false;
            string statusMsg;
            // With the ids[0] slot skipped, a length above 2 means more than one scenario ran.
            if (ids.Length > 2)
            {
                // The first part of the message depends only on how many scenarios were listed,
                // not on how many failed.
                statusMsg = "At least one ";
            }
            else
            {
                statusMsg = "This ";
            }
            // The checks go from most to least severe, and only the first flag that is set picks
            // the message.
            if (Persistent.Flags.Fatal)
            {
                // Bold text and a color picked by severity: red for Fatal, purple for Severe and
                // DataWarning, blue for Warning.
                sstS.Font = new Font("Verdana", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                statusMsg += "scenario was not run due to errors.  See omega_trace_log.txt";
                sstS.Items[0].Text = statusMsg;
                sstS.ForeColor = Color.Red;
            }
            else if (Persistent.Flags.Severe)
            {
                sstS.Font = new Font("Verdana", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                statusMsg += "scenario encountered Severe errors.  See omega_trace_log.txt";
                sstS.Items[0].Text = statusMsg;
                sstS.ForeColor = Color.Purple;
            }
            else if (Persistent.Flags.DataWarning)
            {
                sstS.Font = new Font("Verdana", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                statusMsg += "scenario had serious data errors.  See omega_trace_log.txt";
                sstS.Items[0].Text = statusMsg;
                sstS.ForeColor = Color.Purple;
            }
            else if (Persistent.Flags.Warning)
            {
                sstS.Font = new Font("Verdana", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                statusMsg += "scenario had warning messages.  See omega_trace_log.txt";
                sstS.Items[0].Text = statusMsg;
                sstS.ForeColor = Color.Blue;
            }
            else
            {
                sstS.Font = new Font("Verdana", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                sstS.Items[0].Text = "Done.";
                sstS.ForeColor = Color.Black;
            }

            // The log opens only when a single scenario ran with a single pass.
            if (ids.Length == 2 && totalPasses == 1 && FilepathList.Count > 0)
            {
                // Reads scenarioName and scenarioPath, which still hold the values from the last
                // scenario run.
                DisplayLogFile();
            }
            // Reloads scenario ID 1 so the shared dataset matches what the grids showed after the
            // file was opened.
            BuildDataSet(scenarioFile, 1);
            // Turns the controls back on even if the file now has no vehicles or tech packs; that
            // state is only checked on Open.
            picRun.Enabled = mnuFOpen.Enabled = grdS.Enabled = true;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            Common.Global.sw.Stop("10 - All scenarios execution");
            // Called after the outermost timer has stopped.
            Common.Global.sw.TraceElapsedTimes();
		}

        /// <summary>
        /// Opens the log of the last scenario that ran, from its last pass folder.
        /// </summary>
        private void DisplayLogFile()
        {
            // The name is built from scenarioName, so BuildDataSet must have run first.
            string logFile = string.Empty;
            // For example, scenario "Base" with a count of 1 gives "Base-001.log". Any other count
            // gives "Base.log".
            if (scenarioCCMcount == 1)
            {
                logFile = this.scenarioName + "-" + this.scenarioCCMcount.ToString("000") + ".log";
            }
            else
            {
                logFile = this.scenarioName + ".log";
            }
            // When the run moved the output to the chosen folder, the log is read there, under the
            // part of scenarioPath after "Output", the same mapping as copyFilesToOutputDirectory.
            string logPath = scenarioPath;
            string outputDirectory = Properties.Settings.Default.OutputDirectory.ToString() + "\\";
            if (!outputDirectory.ToLower().Equals(@".\output\") && !outputDirectory.ToLower().Equals(outputPath.ToLower()))
            {
                // For example, with OutputDirectory "D:\Res" and scenarioPath
                // "C:\App\Output\Base\iteration001\", the Remove leaves
                // "Output\Base\iteration001\" and the Replace leaves "\Base\iteration001\". The
                // result is "D:\Res\Base\iteration001\".
                logPath = Properties.Settings.Default.OutputDirectory + scenarioPath.Remove(0, scenarioPath.IndexOf(@"Output")).Replace(@"Output", "");
            }
            // The path is wrapped in quotes so that folders with spaces reach Notepad as one
            // argument.
            Process.Start("NotePad.exe", "\"" + logPath + logFile + "\"");
        }

        /// <summary>
        /// Adds an Order column to CycleResult, numbering the rows from 1, and merges the table
        /// into SummaryOutputDataSet.
        /// </summary>
        private void GenerateOutputFiles()
        {
            string res = Properties.Settings.Default.log_results;
            string vhfin = Properties.Settings.Default.log_vhfinal;
            string vhstps = Properties.Settings.Default.log_vhsteps;
            string smry = Properties.Settings.Default.summary_output_results;
            // Any case of "y" turns this on.
            if (smry.ToLower().Equals("y"))
            {
                DataTable dt = new DataTable();
                DataColumn colOrder = new DataColumn();
                // dt points at the shared CycleResult table itself, so the Order column and its
                // numbers are added to dsVGHG.
                dt = DataHandler.dsVGHG.CycleResult;
                //add a column at the end to order of scenarios
                try
                {
                    colOrder.ColumnName = "Order";
                    colOrder.DataType = System.Type.GetType("System.Int32");
                    // When Order already exists, Add throws and the empty catch lets the existing
                    // column be reused. A second call therefore renumbers the rows instead of
                    // failing.
                    dt.Columns.Add(colOrder);
                }
                catch (Exception e)
                {
                }
                int k = dt.Rows.Count;
                // Numbers the rows in their current order: with three rows, Order gets 1, 2 and 3.
                for (int i = 0; i < k; i++)
                {
                    // DataTable column lookup ignores case when there is no exact match, so
                    // "order" finds the "Order" column.
                    dt.Rows[i]["order"] = (i+1);
                }
                // Merge matches tables by name, so CycleResult rows from several calls collect in
                // one table.
                SummaryOutputDataSet.Merge(dt);
            }
        }
        private void grdS_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Guards against a double-click before any file has loaded.
            if (DataHandler.dsVGHG.Scenario.Rows.Count > 0)
            {
                int id = 0;
                ParseMethods p= new ParseMethods();
                // Cell 0 holds the scenario ID. A value that cannot be parsed gives 0.
                id = p.ParseInt(this.grdS.Rows[e.RowIndex].Cells[0].Value.ToString(), "grdS_RowHeaderMouseDoubleCLick", "Unknown", ParseMethods.ErrorResp.showError, 0);
                // The result is not checked. The grids are bound to the same tables, so they show
                // the reloaded data.
                BuildDataSet(this.scenarioFile,id );
                // ConfigureGrids selected the first row on load. It is deselected here so only the
                // clicked row stays selected.
                grdS.Rows[0].Selected = false;
                grdS.Rows[e.RowIndex].Selected = true;
            }
        }

        private void grdV_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }	
        #endregion        
        #region support routines
        /// <summary>
        /// Clears the shared dataset and reloads it for one scenario. Linked files are read from
        /// inputPath, which is the folder of the scenario file. Any load failure shows a message
        /// and returns false, leaving only the tables loaded up to that point.
        /// </summary>
        private bool BuildDataSet(string scenarioFile, int scenarioID)
		{
			// Empties every table first, so rows from the previous scenario never mix with the new
			// ones.
			DataHandler.dsVGHG.Clear();
			DataHandler dh = new DataHandler();
		    try
            {
                // These three tables come from the scenario file itself. Every later table comes
                // from a file that the scenario row names.
                dh.LoadScenarioTable(scenarioFile);
                dh.LoadEconomicsTable(scenarioFile);
                dh.LoadTargetTable(scenarioFile);
			}
			catch(InvalidFileException ife)
			{
				MessageBox.Show(ife.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch(InvalidConstraintException ce)
			{
				MessageBox.Show(ce.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			catch(System.Data.OleDb.OleDbException oleDBe)
			{
				MessageBox.Show("Invalid Scenario File!", 
					this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Scenario scenario = new Scenario();
			try 
			{   
				// A missing scenario ID shows up as a NullReferenceException, which the catch
				// below turns into a message.
				scenario.GetById(scenarioID);
                scenarioName = scenario.name;
                scenarioCCMcount = scenario.ccmIterations;
				// Names are cut to 24 characters. The shortened name is also the output folder and
				// log file name.
				if (scenarioName.Length>24) 
				{ 
					// For example, a 30-character name keeps its first 24 characters.
					scenarioName = scenarioName.Substring(0, 24);
				}
			}
			catch (NullReferenceException)
			{
				MessageBox.Show("Scenario ID '1' not found!",this.Text, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
				return false;
			}
			string referFile = this.inputPath + scenario.referFile;
			try 
			{
				// Each linked file is checked to exist first. A missing file shows "<path> was not
				// found!" and returns false before any later file is read.
				if (File.Exists(referFile))
				{ 
					// The vehicle use and refrigerant tables both come from this one file.
					dh.LoadVehicleUseTable(referFile);
					dh.LoadRefrigerantTable(referFile);
				}
				else 
				{ 
					MessageBox.Show(referFile + " was not found!",
						this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch ( InvalidFileException ife )
			{
				MessageBox.Show(ife.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			catch( System.Data.OleDb.OleDbException oleDBe)
			{
				MessageBox.Show(oleDBe.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			string fuelFile = this.inputPath + scenario.fuelFile;
			try 
			{
				if (File.Exists(fuelFile))
				{ 
					dh.LoadFuelTable(fuelFile);
				}
				else 
				{ 
					MessageBox.Show(fuelFile + " was not found!",
						this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch ( InvalidFileException ife )
			{
				MessageBox.Show(ife.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			catch( System.Data.OleDb.OleDbException oleDBe)
			{
				MessageBox.Show(oleDBe.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			string marketFile = this.inputPath + scenario.marketFile;
			try 
			{
				if (File.Exists(marketFile))
				{ 
					// The market file feeds up to five tables. The logit table is loaded only when
					// model passes or bypassOmega ask for it.
					dh.LoadVehicleTypeTable(marketFile);
					// The vehicle table is loaded per scenario.
					dh.LoadVehicleTable(marketFile, scenarioID);
					dh.LoadManufacturerTable(marketFile);
					dh.LoadFleetProtectionTable(marketFile);
                    if (scenario.ccmIterations > 0 || scenario.bypassOmega == 1)
		            {
                        dh.LoadLogitTable(marketFile);
		            }
				}
				else 
				{ 
					MessageBox.Show(marketFile + " was not found!",
						this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch ( InvalidFileException ife )
			{
				MessageBox.Show(ife.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			catch( System.Data.OleDb.OleDbException oleDBe)
			{
				MessageBox.Show(oleDBe.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			// Runs after the market file is loaded, since it works on the vehicle rows.
			dh.UpdateVehicleTable(scenarioID);
			string techFile = this.inputPath + scenario.techFile;
			try 
			{
				if (File.Exists(techFile))
				{ 
					//load tech pack table for each cycle
					for (int i = 1; i <= scenario.cycles; i++)
					{
						dh.LoadTechPackTable(techFile, i);
					}
					dh.LoadTechListTable(techFile);
				}
				else 
				{ 
					MessageBox.Show(techFile + " was not found!",
						this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			catch ( InvalidFileException ife )
			{
				MessageBox.Show(ife.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
			catch( System.Data.OleDb.OleDbException oleDBe)
			{
				MessageBox.Show("Invalid Technology File!",
					this.Text, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Returned only after all five groups of input have loaded.
			return true;
		}

        /// <summary>
        /// Writes a banner to the trace log around four validations. It does not report a result,
        /// so a scenario with invalid data still runs.
        /// </summary>
        private void CheckDataSet(string scenarioName, int scenarioID)
		{
            DataHandler dh = new DataHandler();
            TraceLogger.l.TraceError("===================================================================================================");
            TraceLogger.l.TraceError("Begin Validation of Scenario: " + scenarioName);
            dh.ValidateManufacturers();
            dh.ValidateRefrigerants();
            dh.ValidateFuels();
            // The only validation that depends on the scenario.
            dh.ValidateTechnology(scenarioID);
            TraceLogger.l.TraceError("End Validation of Scenario: " + scenarioName);
            TraceLogger.l.TraceError("===================================================================================================");
		}

        /// <summary>
        /// Both validations run before the test, so errors from both reach the trace log even when
        /// the first one fails.
        /// </summary>
        private bool CheckCCMData(string scenarioName, int scenarioID)
        {
            DataHandler dh = new DataHandler();
            bool vehiclesValid = dh.ValidateVehicles();
            bool economicsValid = dh.ValidateEconomics(scenarioID);
            if (!vehiclesValid || !economicsValid )
            {
                TraceLogger.l.TraceError("Cannot run CCM because of above errors");
                return false;
            }
            return true;

        }
		/// <summary>
		/// Column positions are fixed. grdS needs at least 8 columns and grdV at least 18, and each
		/// has its first row selected when it has rows.
		/// </summary>
		private void ConfigureGrids()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1;
            // One style object is shared by the headers of both grdS and grdV.
            dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle1.BackColor = Color.DarkGray;
            dataGridViewCellStyle1.ForeColor = Color.White;
            dataGridViewCellStyle1.Font = new Font("Verdana", 8.0f, System.Drawing.FontStyle.Bold);
            this.grdS.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            
            //hide all columns first
            for( int i=0; i<this.grdS.Columns.Count; i++)
			{
				this.grdS.Columns[i].Visible=false;
				this.grdS.Columns[i].Width=70;
			} 
			// Columns 0 to 2 keep their bound column names as headers.
			this.grdS.Columns[3].HeaderText="Target-Type";
			this.grdS.Columns[4].HeaderText="TARF";
			this.grdS.Columns[5].HeaderText="Target-Fx";
			this.grdS.Columns[6].HeaderText="FleetTypes";
			this.grdS.Columns[7].HeaderText="Cycles";
			
			//now unhide only the columns that make sense for user
			for (int i=0; i<8; i++)
			{
				this.grdS.Columns[i].Visible=true;
			}
			// The row is selected only if it exists, so an empty table leaves nothing selected.
			if (this.grdS.Rows.Count > 0) this.grdS.Rows[0].Selected=true;

            //format grdV
            this.grdV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;

            //hide all columns first
            for (int i = 0; i < this.grdV.Columns.Count; i++)
            {
                this.grdV.Columns[i].Visible = false;
                this.grdV.Columns[i].Width = 60;
            }
            // Column 4 is renamed. The other visible columns keep their bound names unless renamed
            // below.
            this.grdV.Columns[4].HeaderText = "Model";
            int yearCounter = 0;
            // Columns 7 to 13 are headed Sales-0 to Sales-6.
            for (int i = 7; i < 14; i++)
            {
                this.grdV.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.grdV.Columns[i].HeaderText = "Sales-" + yearCounter.ToString();
                yearCounter ++;
            }
            // Column 17 sits outside the 3 to 11 range, so it is shown on its own below.
            this.grdV.Columns[17].HeaderText = "Co2-Pipe";
            this.grdV.Columns[17].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


            //now unhide only the columns that make sense for user
            for (int i = 3; i < 12; i++)
            {
                this.grdV.Columns[i].Visible = true;
            }
            // Column 7 (Sales-0) is hidden again after the 3 to 11 range was shown. That leaves
            // Sales-1 to Sales-4 and column 17 visible.
            this.grdV.Columns[7].Visible = false;
            this.grdV.Columns[17].Visible = true;
            if (this.grdV.Rows.Count > 0) this.grdV.Rows[0].Selected = true;
		}

		/// <summary>
		/// grdT needs at least 13 columns. Columns 0 to 9 are shown, except column 3.
		/// </summary>
		private void ConfigureGrid()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1;
            // No font is set here, so the headers of grdT keep the grid's own font.
            dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle1.BackColor = Color.DarkGray;
            dataGridViewCellStyle1.ForeColor = Color.White;
            this.grdT.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            
			//hide all columns first
			for( int i=0; i<this.grdT.Columns.Count; i++)
			{
				this.grdT.Columns[i].Visible=false;
				this.grdT.Columns[i].Width=20;
			} 
			// Right-aligns columns 5 to 12, including 10 to 12, which remain hidden.
			for (int i = 5; i < 13; i++)
			{
				this.grdT.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
        	//now unhide only the columns that make sense for user
			for (int i=0; i<10; i++)
			{
				// Shows columns 0 to 9, and then column 3 is hidden again.
				this.grdT.Columns[i].Visible=true;
			} 
			this.grdT.Columns[3].Visible=false;
			if (grdT.Rows.Count > 0) grdT.Rows[0].Selected=true;

		}
        private void outputFileToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            // The browser starts at the saved folder.
            folderBrowser.SelectedPath = Properties.Settings.Default.OutputDirectory.ToString();
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                // Prints the old folder, before it is replaced.
                Console.WriteLine(Properties.Settings.Default.OutputDirectory.ToString());
                // Saved right away, so the folder stays the same across sessions.
                Properties.Settings.Default.OutputDirectory = folderBrowser.SelectedPath;
                Properties.Settings.Default.Save();
                // Refreshes the label from the setting that was just saved.
                outputDirectoryValue.Text = Properties.Settings.Default.OutputDirectory.ToString();
            }
        }
        /// <summary>
        /// CheckOnClick flips Checked before Click is raised, so the handler sees the new state.
        /// The other log toggles work the same way.
        /// </summary>
        private void logVehSteps_Click(object sender, EventArgs e)
        {
            if (logVehSteps.Checked)
            {
                Properties.Settings.Default.log_vehsteps = "y";
            }
            else
            {
                Properties.Settings.Default.log_vehsteps = "n";
            }
            Properties.Settings.Default.Save();
        }

        private void logTechPackSfx_Click(object sender, EventArgs e)
        {
            // Same y/n pattern as logVehSteps_Click, for log_techpacksfx.
            if (logTechPackSfx.Checked)
            {
                Properties.Settings.Default.log_techpacksfx = "y";
            }
            else
            {
                Properties.Settings.Default.log_techpacksfx = "n";
            }
            Properties.Settings.Default.Save();
        }

        private void logTechPackSales_Click(object sender, EventArgs e)
        {
            if (logTechPackSales.Checked)
            {
                Properties.Settings.Default.log_techpacksales = "y";
            }
            else
            {
                Properties.Settings.Default.log_techpacksales = "n";
            }
            Properties.Settings.Default.Save();

        }

        private void logCycleResults_Click(object sender, EventArgs e)
        {
            if (logCycleResults.Checked)
            {
                Properties.Settings.Default.log_cycleresults = "y";
            }
            else
            {
                Properties.Settings.Default.log_cycleresults = "n";
            }
            Properties.Settings.Default.Save();
        }

        private void summaryOutputResultsMenuItem_Click(object sender, EventArgs e)
        {
            if (summaryOutputResultsMenuItem.Checked)
            {
                Properties.Settings.Default.summary_output_results = "y";
            }
            else
            {
                Properties.Settings.Default.summary_output_results = "n";
            }
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Handles ArrayValueMenuItem's Click, as wired in InitializeComponent, and writes
        /// log_ArrayValues.
        /// </summary>
        private void tpArrayValueMenuItem_Click(object sender, EventArgs e)
        {
            if (ArrayValueMenuItem.Checked)
            {
                Properties.Settings.Default.log_ArrayValues = "y";
            }
            else
            {
                Properties.Settings.Default.log_ArrayValues = "n";
            }
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Moves each scenario folder, and each iteration folder, from the local output to the
        /// chosen folder. It then deletes the local scenario folders and moves the summary
        /// workbook.
        /// </summary>
        private void copyFilesToOutputDirectory()
        {
            // Read without a trailing backslash. Each folder path built below starts with one.
            string copyToPath = Properties.Settings.Default.OutputDirectory.ToString();
            string summaryOutput = Properties.Settings.Default.summary_output_results;
            // Counts only the folders that held files, so the copy half of the bar can stop short
            // of full.
            int NetworkCopycounter = 0;
            // Drops the base folder paths that were added once per pass.
            FilepathList = FilepathList.Distinct().ToList();
            string filePathListcount = Convert.ToString(FilepathList.Count);
            try
            {
                //create tgt directory if none exist
                if (!Directory.Exists(copyToPath))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(copyToPath);
                }                
                for (int j = 0; j < FilepathList.Count; j++)
                {
                    string j1 = Convert.ToString(j + 1);
                    // GetFiles lists only the folder's own files. Iteration subfolders are moved
                    // through their own entries in FilepathList.
                    string[] filesInFolder = Directory.GetFiles(FilepathList[j]);
                    this.sstS.Items[0].Text = "Copying folders " + j1 + "/" + filePathListcount;
                    if (filesInFolder.Length != 0)
                    {
                        // Progress only counts folders that have files in them.
                        NetworkCopycounter ++;
                        updateProgressBar(NetworkCopycounter,true);
                    }
                    System.Windows.Forms.Application.DoEvents();
                    // The part after the program's "Output" folder is kept. For example,
                    // "C:\App\Output\Base\iteration001\" becomes "\Base\iteration001\" under
                    // copyToPath.
                    int ix = outputPath.Length - @"Output\".Length;
                    string folderPath = FilepathList[j].Remove(0, ix);
                    // The first Remove leaves "Output\Base\iteration001\". This one drops the six
                    // letters of "Output".
                    folderPath = folderPath.Remove(0, @"Output".Length);
                    string tgFP = copyToPath + folderPath;
                    //if exists delete if not create
                    if (Directory.Exists(tgFP))
                    {
                        // Distinct keeps the first order, so a base folder comes before its
                        // iteration folders. Wiping the base target also removes iteration folders
                        // left from earlier runs, before they are created again.
                        Directory.Delete(tgFP, true);
                    }
                    Directory.CreateDirectory(tgFP);
                    //make a list of files ot be moved
                    foreach (string sourceFile in Directory.GetFiles(FilepathList[j]))
                    {
                        FileInfo sfi = new FileInfo(sourceFile);
                        // tgFP ends in a backslash because every FilepathList entry does.
                        string targetFile = tgFP + sfi.Name;
                        if (File.Exists(targetFile))
                        {
                            File.Delete(targetFile);
                        }
                        sfi.CopyTo(targetFile, true);
                        // The source file is deleted after copying, so the local output is
                        // emptied.
                        sfi.Delete();
                    }
                }
                // Names repeat once per pass. The Exists check skips folders already deleted on an
                // earlier pass through the list.
                for (int i = 0; i < ScenarioNameList.Count; i++)
                {
                    string NetworkScenarioName = (outputPath + ScenarioNameList[i]);
                    if (Directory.Exists(NetworkScenarioName))
                    {
                        IOManager.DeleteDirectory(NetworkScenarioName);
                    }
                }
                // Any case of "y" moves the summary workbook.
                if (summaryOutput.ToLower().Equals("y"))
                {
                    string targetSFolderPath = copyToPath + @"\" + "SummaryOutputResults" + ".xls";
                    FileInfo nsfi = new FileInfo(outputPath + @"\" + "SummaryOutputResults" + ".xls");
                    if (File.Exists(targetSFolderPath))
                    {
                        File.Delete(targetSFolderPath);
                    }
                    nsfi.CopyTo(targetSFolderPath, true);
                    nsfi.Delete();
                }
                // Reached only when every move succeeded. After an exception the bar keeps its
                // last value.
                progressBar.Value = 100;
            }
            catch (Exception e)
            {
                TraceLogger.l.TraceError("Moving the results to " + copyToPath + " failed: " + e.Message);
                Persistent.Flags.Severe = true;
            }
        }

        /// <summary>
        /// Sets progress from a count out of totalPasses. When copying to another folder,
        /// running fills the first half and copying the second.
        /// </summary>
        private void updateProgressBar(float completionRate, bool network_copy)
        {
            int progressValue = 0;
            // Uses the same local-folder test as picRun_Click and DisplayLogFile.
            string outputDirectory = Properties.Settings.Default.OutputDirectory.ToString() + @"\";
            if ( outputDirectory.ToLower().Equals(@".\output\") ||
            outputDirectory.ToLower().Equals(outputPath.ToLower()))
            {
                // For example, a count of 3 out of 6 gives 50.
                progressValue = Convert.ToInt32((completionRate / totalPasses) * 100);
                // The count must not exceed totalPasses. With the designer's default range the bar
                // only accepts 0 to 100, and a larger value throws.
                this.progressBar.Value = progressValue;
            }
            else
            {
                // For example, a count of 3 out of 6 gives 25, shown as is while running. Once the
                // bar reaches 50, or during copying, 50 is added, giving 75.
                progressValue = Convert.ToInt32((completionRate / totalPasses) * 0.5 * 100);
                if ( this.progressBar.Value < 50 && !network_copy )
                {
                    this.progressBar.Value = progressValue;
                }
                else
                {
                    this.progressBar.Value = progressValue + 50;
                }
            }
        }

        /// <summary>
        /// Writes log_results with the same y/n pattern as the other Log handlers.
        /// </summary>
        private void ResultsMenuItem_Click(object sender, EventArgs e)
        {
            if (ResultsMenuItem.Checked)
            {
                Properties.Settings.Default.log_results = "y";
            }
            else
            {
                Properties.Settings.Default.log_results = "n";
            }
            Properties.Settings.Default.Save();
        }

        private void vhfinalMenuItem_Click(object sender, EventArgs e)
        {
            if (vhfinalMenuItem.Checked)
            {
                Properties.Settings.Default.log_vhfinal = "y";
            }
            else
            {
                Properties.Settings.Default.log_vhfinal = "n";
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Writes log_vhsteps, a different setting from the log_vehsteps written by
        /// logVehSteps_Click.
        /// </summary>
        private void vhstepsMenuItem_Click(object sender, EventArgs e)
        {
            if (vhstepsMenuItem.Checked)
            {
                Properties.Settings.Default.log_vhsteps = "y";
            }
            else
            {
                Properties.Settings.Default.log_vhsteps = "n";
            }
            Properties.Settings.Default.Save();
        }

        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Releases the designer components only when disposing is true. The base class disposes
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires their handlers: Open, Exit, the output folder
        /// item, the nine Log items, picRun and the two grid double-clicks. Several File and Help
        /// items are hidden or disabled and have no handler. picRun starts with the green image
        /// here, but frmData_Load replaces it with the blue one and disables it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmData));
            this.grdV = new WindowsDataGridView();
            this.grdS = new WindowsDataGridView();
            this.mstMain = new System.Windows.Forms.MenuStrip();
            this.mnuF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.outputFileToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFVisualize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuH = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHContent = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSep = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuL = new System.Windows.Forms.ToolStripMenuItem();
            this.ResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logCycleResults = new System.Windows.Forms.ToolStripMenuItem();
            this.vhfinalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vhstepsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.summaryOutputResultsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.logTechPackSales = new System.Windows.Forms.ToolStripMenuItem();
            this.logTechPackSfx = new System.Windows.Forms.ToolStripMenuItem();
            this.logVehSteps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ArrayValueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.picRun = new System.Windows.Forms.PictureBox();
            this.grdT = new WindowsDataGridView();
            this.ofdD = new System.Windows.Forms.OpenFileDialog();
            this.sstS = new System.Windows.Forms.StatusStrip();
            this.sstP1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblOutputDir = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblInputDir = new System.Windows.Forms.Label();
            this.outputDirectoryValue = new System.Windows.Forms.Label();
            this.scenarioFileValue = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdS)).BeginInit();
            this.mstMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRun)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdT)).BeginInit();
            this.sstS.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdV
            // 
            this.grdV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdV.Location = new System.Drawing.Point(30, 200);
            this.grdV.Name = "grdV";
            this.grdV.ReadOnly = true;
            this.grdV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdV.Size = new System.Drawing.Size(680, 113);
            this.grdV.TabIndex = 3;
            this.grdV.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdV_RowHeaderMouseDoubleClick);
            // 
            // grdS
            // 
            this.grdS.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdS.Location = new System.Drawing.Point(30, 124);
            this.grdS.Name = "grdS";
            this.grdS.ReadOnly = true;
            this.grdS.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdS.Size = new System.Drawing.Size(606, 64);
            this.grdS.TabIndex = 12;
            this.grdS.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdS_RowHeaderMouseDoubleClick);
            // 
            // mstMain
            // 
            this.mstMain.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mstMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuF,
            this.mnuH,
            this.mnuL});
            this.mstMain.Location = new System.Drawing.Point(0, 0);
            this.mstMain.Name = "mstMain";
            this.mstMain.Size = new System.Drawing.Size(748, 24);
            this.mstMain.TabIndex = 19;
            // 
            // mnuF
            // 
            this.mnuF.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFNew,
            this.mnuFOpen,
            this.toolStripSeparator1,
            this.outputFileToToolStripMenuItem,
            this.toolStripSep0,
            this.mnuFSave,
            this.mnuFVisualize,
            this.toolStripSep1,
            this.mnuFPrint,
            this.mnuFPrintPreview,
            this.toolStripSep2,
            this.mnuFExit});
            this.mnuF.Name = "mnuF";
            this.mnuF.Size = new System.Drawing.Size(43, 20);
            this.mnuF.Text = "&File";
            // 
            // mnuFNew
            // 
            this.mnuFNew.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFNew.Image = ((System.Drawing.Image)(resources.GetObject("mnuFNew.Image")));
            this.mnuFNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFNew.Name = "mnuFNew";
            this.mnuFNew.Size = new System.Drawing.Size(171, 22);
            this.mnuFNew.Text = "&New";
            this.mnuFNew.Visible = false;
            // 
            // mnuFOpen
            // 
            this.mnuFOpen.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnuFOpen.Image")));
            this.mnuFOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFOpen.Name = "mnuFOpen";
            this.mnuFOpen.Size = new System.Drawing.Size(171, 22);
            this.mnuFOpen.Text = "&Open";
            this.mnuFOpen.Click += new System.EventHandler(this.mnuFOpen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(168, 6);
            // 
            // outputFileToToolStripMenuItem
            // 
            this.outputFileToToolStripMenuItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.outputFileToToolStripMenuItem.Name = "outputFileToToolStripMenuItem";
            this.outputFileToToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.outputFileToToolStripMenuItem.Text = "Output Files &To...";
            this.outputFileToToolStripMenuItem.Click += new System.EventHandler(this.outputFileToToolStripMenuItem_Click);
            // 
            // toolStripSep0
            // 
            this.toolStripSep0.Name = "toolStripSep0";
            this.toolStripSep0.Size = new System.Drawing.Size(168, 6);
            this.toolStripSep0.Visible = false;
            // 
            // mnuFSave
            // 
            this.mnuFSave.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuFSave.Image")));
            this.mnuFSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFSave.Name = "mnuFSave";
            this.mnuFSave.Size = new System.Drawing.Size(171, 22);
            this.mnuFSave.Text = "&Save";
            this.mnuFSave.Visible = false;
            // 
            // mnuFVisualize
            // 
            this.mnuFVisualize.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFVisualize.Name = "mnuFVisualize";
            this.mnuFVisualize.Size = new System.Drawing.Size(171, 22);
            this.mnuFVisualize.Text = "&Visualize";
            this.mnuFVisualize.Visible = false;
            // 
            // toolStripSep1
            // 
            this.toolStripSep1.Name = "toolStripSep1";
            this.toolStripSep1.Size = new System.Drawing.Size(168, 6);
            this.toolStripSep1.Visible = false;
            // 
            // mnuFPrint
            // 
            this.mnuFPrint.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFPrint.Image = ((System.Drawing.Image)(resources.GetObject("mnuFPrint.Image")));
            this.mnuFPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFPrint.Name = "mnuFPrint";
            this.mnuFPrint.Size = new System.Drawing.Size(171, 22);
            this.mnuFPrint.Text = "&Print";
            this.mnuFPrint.Visible = false;
            // 
            // mnuFPrintPreview
            // 
            this.mnuFPrintPreview.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("mnuFPrintPreview.Image")));
            this.mnuFPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFPrintPreview.Name = "mnuFPrintPreview";
            this.mnuFPrintPreview.Size = new System.Drawing.Size(171, 22);
            this.mnuFPrintPreview.Text = "Pre&view";
            this.mnuFPrintPreview.Visible = false;
            // 
            // toolStripSep2
            // 
            this.toolStripSep2.Name = "toolStripSep2";
            this.toolStripSep2.Size = new System.Drawing.Size(168, 6);
            // 
            // mnuFExit
            // 
            this.mnuFExit.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuFExit.Name = "mnuFExit";
            this.mnuFExit.Size = new System.Drawing.Size(171, 22);
            this.mnuFExit.Text = "E&xit";
            this.mnuFExit.Click += new System.EventHandler(this.mnuFExit_Click);
            // 
            // mnuH
            // 
            this.mnuH.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHContent,
            this.mnuHIndex,
            this.mnuHSearch,
            this.toolStripSep,
            this.mnuHAbout});
            this.mnuH.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuH.Name = "mnuH";
            this.mnuH.Size = new System.Drawing.Size(48, 20);
            this.mnuH.Text = "&Help";
            // 
            // mnuHContent
            // 
            this.mnuHContent.Enabled = false;
            this.mnuHContent.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuHContent.Name = "mnuHContent";
            this.mnuHContent.Size = new System.Drawing.Size(125, 22);
            this.mnuHContent.Text = "&Contents";
            // 
            // mnuHIndex
            // 
            this.mnuHIndex.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuHIndex.Name = "mnuHIndex";
            this.mnuHIndex.Size = new System.Drawing.Size(125, 22);
            this.mnuHIndex.Text = "&Index";
            this.mnuHIndex.Visible = false;
            // 
            // mnuHSearch
            // 
            this.mnuHSearch.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuHSearch.Name = "mnuHSearch";
            this.mnuHSearch.Size = new System.Drawing.Size(125, 22);
            this.mnuHSearch.Text = "&Search";
            this.mnuHSearch.Visible = false;
            // 
            // toolStripSep
            // 
            this.toolStripSep.Name = "toolStripSep";
            this.toolStripSep.Size = new System.Drawing.Size(122, 6);
            // 
            // mnuHAbout
            // 
            this.mnuHAbout.Enabled = false;
            this.mnuHAbout.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.mnuHAbout.Name = "mnuHAbout";
            this.mnuHAbout.Size = new System.Drawing.Size(125, 22);
            this.mnuHAbout.Text = "&About...";
            // 
            // mnuL
            // 
            this.mnuL.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ResultsMenuItem,
            this.logCycleResults,
            this.vhfinalMenuItem,
            this.vhstepsMenuItem,
            this.summaryOutputResultsMenuItem,
            this.toolStripSeparator2,
            this.logTechPackSales,
            this.logTechPackSfx,
            this.logVehSteps,
            this.toolStripSeparator3,
            this.ArrayValueMenuItem});
            this.mnuL.Name = "mnuL";
            this.mnuL.Size = new System.Drawing.Size(42, 20);
            this.mnuL.Text = "&Log";
            // 
            // ResultsMenuItem
            // 
            this.ResultsMenuItem.CheckOnClick = true;
            this.ResultsMenuItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ResultsMenuItem.Name = "ResultsMenuItem";
            this.ResultsMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ResultsMenuItem.Text = "Results";
            this.ResultsMenuItem.Click += new System.EventHandler(this.ResultsMenuItem_Click);
            // 
            // logCycleResults
            // 
            this.logCycleResults.CheckOnClick = true;
            this.logCycleResults.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.logCycleResults.Name = "logCycleResults";
            this.logCycleResults.Size = new System.Drawing.Size(184, 22);
            this.logCycleResults.Text = "Cycle Results";
            this.logCycleResults.Click += new System.EventHandler(this.logCycleResults_Click);
            // 
            // vhfinalMenuItem
            // 
            this.vhfinalMenuItem.CheckOnClick = true;
            this.vhfinalMenuItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.vhfinalMenuItem.Name = "vhfinalMenuItem";
            this.vhfinalMenuItem.Size = new System.Drawing.Size(184, 22);
            this.vhfinalMenuItem.Text = "VH1";
            this.vhfinalMenuItem.Click += new System.EventHandler(this.vhfinalMenuItem_Click);
            // 
            // vhstepsMenuItem
            // 
            this.vhstepsMenuItem.CheckOnClick = true;
            this.vhstepsMenuItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.vhstepsMenuItem.Name = "vhstepsMenuItem";
            this.vhstepsMenuItem.Size = new System.Drawing.Size(184, 22);
            this.vhstepsMenuItem.Text = "VH2";
            this.vhstepsMenuItem.Click += new System.EventHandler(this.vhstepsMenuItem_Click);
            // 
            // summaryOutputResultsMenuItem
            // 
            this.summaryOutputResultsMenuItem.CheckOnClick = true;
            this.summaryOutputResultsMenuItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.summaryOutputResultsMenuItem.Name = "summaryOutputResultsMenuItem";
            this.summaryOutputResultsMenuItem.Size = new System.Drawing.Size(184, 22);
            this.summaryOutputResultsMenuItem.Text = "Scenario Summary";
            this.summaryOutputResultsMenuItem.Click += new System.EventHandler(this.summaryOutputResultsMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
            // 
            // logTechPackSales
            // 
            this.logTechPackSales.CheckOnClick = true;
            this.logTechPackSales.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.logTechPackSales.Name = "logTechPackSales";
            this.logTechPackSales.Size = new System.Drawing.Size(184, 22);
            this.logTechPackSales.Text = "Tech Pack Sales";
            this.logTechPackSales.Click += new System.EventHandler(this.logTechPackSales_Click);
            // 
            // logTechPackSfx
            // 
            this.logTechPackSfx.CheckOnClick = true;
            this.logTechPackSfx.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.logTechPackSfx.Name = "logTechPackSfx";
            this.logTechPackSfx.Size = new System.Drawing.Size(184, 22);
            this.logTechPackSfx.Text = "Tech Packs sfx";
            this.logTechPackSfx.Click += new System.EventHandler(this.logTechPackSfx_Click);
            // 
            // logVehSteps
            // 
            this.logVehSteps.CheckOnClick = true;
            this.logVehSteps.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.logVehSteps.Name = "logVehSteps";
            this.logVehSteps.Size = new System.Drawing.Size(184, 22);
            this.logVehSteps.Text = "Vehicle Steps";
            this.logVehSteps.Click += new System.EventHandler(this.logVehSteps_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
            // 
            // ArrayValueMenuItem
            // 
            this.ArrayValueMenuItem.CheckOnClick = true;
            this.ArrayValueMenuItem.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ArrayValueMenuItem.Name = "ArrayValueMenuItem";
            this.ArrayValueMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ArrayValueMenuItem.Text = "Array Values";
            this.ArrayValueMenuItem.Click += new System.EventHandler(this.tpArrayValueMenuItem_Click);
            // 
            // picRun
            // 
            this.picRun.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picRun.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRun.Image = Properties.Resources.green_car;
            this.picRun.Location = new System.Drawing.Point(642, 124);
            this.picRun.Name = "picRun";
            this.picRun.Size = new System.Drawing.Size(68, 64);
            this.picRun.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picRun.TabIndex = 16;
            this.picRun.TabStop = false;
            this.picRun.Click += new System.EventHandler(this.picRun_Click);
            // 
            // grdT
            // 
            this.grdT.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdT.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdT.Location = new System.Drawing.Point(30, 331);
            this.grdT.Name = "grdT";
            this.grdT.ReadOnly = true;
            this.grdT.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdT.Size = new System.Drawing.Size(680, 113);
            this.grdT.TabIndex = 20;
            // 
            // sstS
            // 
            this.sstS.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.sstS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sstP1});
            this.sstS.Location = new System.Drawing.Point(0, 466);
            this.sstS.Name = "sstS";
            this.sstS.Size = new System.Drawing.Size(748, 22);
            this.sstS.TabIndex = 21;
            this.sstS.Text = "statusStrip1";
            // 
            // sstP1
            // 
            this.sstP1.Name = "sstP1";
            this.sstP1.Size = new System.Drawing.Size(0, 17);
            // 
            // lblOutputDir
            // 
            this.lblOutputDir.AutoSize = true;
            this.lblOutputDir.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOutputDir.Location = new System.Drawing.Point(27, 67);
            this.lblOutputDir.MaximumSize = new System.Drawing.Size(700, 225);
            this.lblOutputDir.Name = "lblOutputDir";
            this.lblOutputDir.Size = new System.Drawing.Size(119, 13);
            this.lblOutputDir.TabIndex = 22;
            this.lblOutputDir.Text = "Output Directory:";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(420, 470);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(300, 15);
            this.progressBar.TabIndex = 23;
            this.progressBar.Visible = false;
            // 
            // lblInputDir
            // 
            this.lblInputDir.AutoSize = true;
            this.lblInputDir.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblInputDir.Location = new System.Drawing.Point(27, 27);
            this.lblInputDir.MaximumSize = new System.Drawing.Size(700, 225);
            this.lblInputDir.Name = "lblInputDir";
            this.lblInputDir.Size = new System.Drawing.Size(96, 13);
            this.lblInputDir.TabIndex = 24;
            this.lblInputDir.Text = "Scenario File:";
            // 
            // outputDirectoryValue
            // 
            this.outputDirectoryValue.AutoSize = true;
            this.outputDirectoryValue.Location = new System.Drawing.Point(152, 67);
            this.outputDirectoryValue.MaximumSize = new System.Drawing.Size(600, 225);
            this.outputDirectoryValue.Name = "outputDirectoryValue";
            this.outputDirectoryValue.Size = new System.Drawing.Size(0, 13);
            this.outputDirectoryValue.TabIndex = 25;
            // 
            // scenarioFileValue
            // 
            this.scenarioFileValue.AutoSize = true;
            this.scenarioFileValue.Location = new System.Drawing.Point(129, 27);
            this.scenarioFileValue.MaximumSize = new System.Drawing.Size(600, 225);
            this.scenarioFileValue.Name = "scenarioFileValue";
            this.scenarioFileValue.Size = new System.Drawing.Size(0, 13);
            this.scenarioFileValue.TabIndex = 26;
            // 
            // frmData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 488);
            this.Controls.Add(this.scenarioFileValue);
            this.Controls.Add(this.outputDirectoryValue);
            this.Controls.Add(this.lblInputDir);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblOutputDir);
            this.Controls.Add(this.sstS);
            this.Controls.Add(this.grdT);
            this.Controls.Add(this.picRun);
            this.Controls.Add(this.grdS);
            this.Controls.Add(this.grdV);
            this.Controls.Add(this.mstMain);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mstMain;
            this.MaximizeBox = false;
            this.Name = "frmData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdS)).EndInit();
            this.mstMain.ResumeLayout(false);
            this.mstMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRun)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdT)).EndInit();
            this.sstS.ResumeLayout(false);
            this.sstS.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
	#endregion
}
