/*
 * Runs one iteration of the CCM sales model on tables handed in by the caller and returns
 * per-vehicle baseline and new sales. The run first clears and refills the shared dataset
 * DataHandler.dsCCM, then checks manufacturers and copies the global parameter row into the static
 * GlobalPar. It then walks a Root tree of market levels down to vehicles, computing shares and
 * sales top-down by multiplying conditional shares by parent shares. Results are aggregated per
 * manufacturer, per class and for the whole industry, and written to reports. Finally, one row per
 * vehicle is appended to the VehOutput table of the same shared dataset. The dataset must be
 * loaded before GlobalPar is read, and GlobalPar must be set before the tree is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CCMDataAccess;
using System.Data;
using CCM;
using System.Data.SqlTypes;
using Common;

namespace CCM
{
    public class CCMSetup
    {
        private string scenarioName = string.Empty;
        // Main function of CCM
        public DataTable run_CCM(string scenarioName, int scenarioId, DataTable Omega_CCMVehicle, DataTable Omega_Economics, DataTable Omega_Target, DataTable Omega_Fuel, DataTable Omega_VehicleUse, DataTable Omega_Logit, string outputpath, int currentIteration, string deactivateTextFiles)
        {
            // Every progress message goes through TraceError, so banners and timings are written
            // at error level.
            TraceLogger.l.TraceError("===================================================================================================");
            TraceLogger.l.TraceError("CCM execution started at: " + DateTime.Now.ToLocalTime());
            TraceLogger.l.TraceError("+++++ Now processing CCM Iteration " + currentIteration.ToString("#0") + " +++++");

            // The start time is taken before the dataset is loaded, so the elapsed time reported
            // at the end includes data loading and report generation.
            long setupStartTicks = DateTime.Now.Ticks;

            BuildNewDataSet(scenarioName, scenarioId, Omega_CCMVehicle, Omega_Economics, Omega_Target, Omega_Fuel, Omega_VehicleUse, Omega_Logit);
            CheckDataSet();

            // Select() with no filter returns every GlobalPar row, and each non-null row
            // overwrites the static GlobalPar values, so with several rows the last one wins.
            CCMData.GlobalParRow[] globalRows = (CCMData.GlobalParRow[])DataHandler.dsCCM.GlobalPar.Select();
            foreach (var item in globalRows)
            {
                if (item != null)
                {
                    GlobalPar.ScenarioName = item.ScenarioName;
                    GlobalPar.PayPeriod = (int)item.PayPeriod;
                    GlobalPar.DiscountRate = item.DiscountRate;
                    // The stored value is the complement of the input, e.g. an input of 0.2
                    // becomes 0.8.
                    GlobalPar.OnRoadDiscount = 1.0 - item.OnRoadDiscount;
                    // NumCycles is fixed at 1, so every loop over t below runs only for t = 1.
                    GlobalPar.NumCycles = 1;
                    // Index 0 of DRx is never set. Each factor discounts with a half-year credit,
                    // e.g. a rate of 0.03 gives (1.015)/1.03 = 0.985437 at t = 1 and 1.015/1.0609
                    // = 0.956735 at t = 2.
                    for (int t = 1; t < GlobalPar.DRx.Length; t++)
                        GlobalPar.DRx[t] = Math.Round((1 + 0.5 * GlobalPar.DiscountRate) / Math.Pow((1 + GlobalPar.DiscountRate), t), 6);
                }
            }

            // Inside this method the name refers to the parameter, so the scenario name from
            // GlobalPar is what the reports below receive.
            scenarioName = GlobalPar.ScenarioName;
            Target.Load();

            Root root = new Root();
            List<Lev1> level1 = new List<Lev1>();
            List<Lev2> level2 = new List<Lev2>();
            List<VehClass> vehClass = new List<VehClass>();
            List<Vehicle> vehicle = new List<Vehicle>();

            // Only the first Lev0 node's children are flattened into level1, and the lower lists
            // are built from it. Lev2, class and vehicle lists therefore cover that branch only.
            level1 = root.ChildLev0.First().ChildLev1;
            foreach (Lev1 lev1 in level1)
            {
                level2.AddRange(lev1.ChildLev2);
            }

            // populate list for vehicle class
            foreach (Lev2 lev in level2)
            {
                vehClass.AddRange(lev.ChildVehClasses);
            }

            // populate list for vehicle
            foreach (VehClass vec in vehClass)
            {
                vehicle.AddRange(vec.ChildVehicles);
            }

            // find "Buy" node
            Lev0 buyNode = root.ChildLev0.Find(n => n.Lev0Id == "Buy");

            // find lev1 passenger node, which is the same as node "Buy" for the final ccm output
            Lev1 buy_passenger = buyNode.ChildLev1.Find(n => n.Lev1Id == "Passenger");
            // Cargo and Ultra Prestige are taken from the first Lev0 node, while Passenger comes
            // from the node found by the id "Buy". A Find that matches nothing yields null, and
            // buyNode being null would throw on the line above.
            Lev1 buy_cargo = root.ChildLev0.First().ChildLev1.Find(n => n.Lev1Id == "Cargo");
            Lev1 buy_prestige = root.ChildLev0.First().ChildLev1.Find(n => n.Lev1Id == "Ultra Prestige");

            #region baseline quantities

            foreach (Lev1 lev in level1)
            {
                // calculate lev1 baseline sales
                for (int t = 1; t <= GlobalPar.NumCycles; t++)
                {
                    // Example: MarketSize 1000, Share_Buy 0.9 and a Lev1 share of 0.4 give 360
                    // sales.
                    lev.Sales[t] = root.MarketSize[t] * root.Share_Buy[t] * lev.Share[t];
                    
                }
               
            }

            // Lev2 baseline sales
            foreach (Lev2 lev in level2)
            {
                for (int t = 1; t <= GlobalPar.NumCycles; t++)
                {
                    // The unconditional share is the conditional share times the parent Lev1
                    // share, found by id. Continuing the example, 0.5 × 0.4 = 0.2 gives 1000 × 0.9
                    // × 0.2 = 180 sales. A missing parent makes Find return null and throws.
                    lev.Share[t] = lev.ConditionalShare[t] * level1.Find(n => n.Lev1Id == lev.Lev1Id).Share[t];
                    lev.Sales[t] = root.MarketSize[t] * root.Share_Buy[t] * lev.Share[t];
                }
            }

            // VehClass baseline sales
            foreach (VehClass vec in vehClass)
            {

                for (int t = 1; t <= GlobalPar.NumCycles; t++)
                {
                    vec.Share[t] = vec.ConditionalShare[t] * level2.Find(n => n.Lev2Id == vec.Lev2Id).Share[t];
                    vec.Sales[t] = root.MarketSize[t] * root.Share_Buy[t] * vec.Share[t];
                    // Relative change against the loaded baseline, e.g. 180 sales on a baseline of
                    // 200 gives -0.1. A zero baseline yields infinity or NaN.
                    vec.SalesChange[t] = vec.Sales[t] / vec.BaselineSales[t] - 1;
                    
                }

            }
            // Sorting uses VehClass's own ordering and happens after all shares are set. The Find
            // calls on this list below look up by ClassId and do not depend on order.
            vehClass.Sort();

            //Vehicle baselineSales
            foreach (Vehicle veh in vehicle)
            {
                for (int t = 1; t <= GlobalPar.NumCycles; t++)
                {
                    // The baseline share is measured against the Buy node's baseline sales, not
                    // against the vehicle's class.
                    veh.BaselineShare[t] = veh.BaselineSales[t] / buyNode.BaselineSales[t];
                    veh.BaselineRevenue[t] = veh.BaselinePrice[t] * veh.BaselineSales[t];
                    veh.Share[t] = veh.ConditionalShare[t] * vehClass.Find(n => n.ClassId == veh.ClassId).Share[t];
                    veh.Sales[t] = root.MarketSize[t] * root.Share_Buy[t] * veh.Share[t];
                    // Revenue prices each unit at the baseline price plus RPE, while baseline
                    // revenue above uses the baseline price alone.
                    veh.Revenue[t] = (veh.BaselinePrice[t]+veh.RPE[t]) * veh.Sales[t];
                    veh.SalesChange[t] = veh.Sales[t] / veh.BaselineSales[t] - 1;

                }
                // Only period 1 values are used. Example: slope -0.0001, price 30000 and baseline
                // share 0.01 give -0.0001 × 30000 × 0.99 = -2.97.
                veh.RealElasticity = veh.PriceSlope * veh.BaselinePrice[1] * (1 - veh.BaselineShare[1]);
            }
            vehicle.Sort();

            // Manufactures and their vehicles
            List<Manufacturer> lstManufacturers = new List<Manufacturer>();
            // One Manufacturer is built for each row of the Manufacturer table. Its ChildVehicles
            // are separate objects that are filled from the computed vehicle list below.
            foreach (CCMData.ManufacturerRow row in DataHandler.dsCCM.Manufacturer)
            {
                Manufacturer m = new Manufacturer(row.MfrName);
                lstManufacturers.Add(m);
            }
            foreach (Manufacturer mfr in lstManufacturers)
            {
                // add vehicles of each type to the manufactures
                foreach (Vehicle v in mfr.ChildVehicles)
                {
                    // Vehicles are matched by VehId. A manufacturer vehicle with no match leaves
                    // vh null, and the copy below throws.
                    Vehicle vh = vehicle.Find(vv => (vv.VehId == v.VehId));
                    for (int t = 1; t <= GlobalPar.NumCycles; t++)
                    {
                        v.BaselineSales[t] = vh.BaselineSales[t];
                        v.Sales[t] = vh.Sales[t];
                        v.BaselineMPG[t] = vh.BaselineMPG[t];
                        v.MPG[t] = vh.MPG[t];
                        v.BaselineCo2[t] = vh.BaselineCo2[t];
                        v.Co2[t] = vh.Co2[t];
                        v.VMT[t] = vh.VMT[t];
                        v.Co2Target[t] = vh.Co2Target[t];
                    }
                }
                for (int t = 1; t <= GlobalPar.NumCycles; t++)
                {
                    mfr.BaselineSales[t] = mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t]);
                    mfr.Sales[t] = mfr.ChildVehicles.Sum(vh => vh.Sales[t]);
                    // Sales-weighted harmonic mean of MPG. Example: 100 units at 20 mpg and 100 at
                    // 40 mpg give 200 / (5 + 2.5) = 26.67. With no baseline sales the result is
                    // 0/0 = NaN, which the next line resets to 0. Infinity is not caught.
                    mfr.BaselineMeanMPG[t] = mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t]) / mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t] / vh.BaselineMPG[t]);
                    if (double.IsNaN(mfr.BaselineMeanMPG[t])) { mfr.BaselineMeanMPG[t] = 0; }
                    // Baseline sales weights with the new MPG, so this mean reflects changed fuel
                    // economy without any shift in sales mix.
                    mfr.OMEGAMeanMPG[t] = mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t]) / mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t] / vh.MPG[t]);
                    if (double.IsNaN(mfr.OMEGAMeanMPG[t])) { mfr.OMEGAMeanMPG[t] = 0; }
                    mfr.MeanMPG[t] = mfr.ChildVehicles.Sum(vh => vh.Sales[t]) / mfr.ChildVehicles.Sum(vh => vh.Sales[t] / vh.MPG[t]);
                    if (double.IsNaN(mfr.MeanMPG[t])) { mfr.MeanMPG[t] = 0; }
                    // CO2 uses an arithmetic sales-weighted mean, unlike MPG above.
                    mfr.BaselineMeanCO2[t] = mfr.ChildVehicles.Sum(vh => vh.BaselineCo2[t] * vh.BaselineSales[t]) / mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t]);
                    if (double.IsNaN(mfr.BaselineMeanCO2[t])) { mfr.BaselineMeanCO2[t] = 0; }
                    mfr.OMEGAMeanCO2[t] = mfr.ChildVehicles.Sum(vh => vh.Co2[t] * vh.BaselineSales[t]) / mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t]);
                    if (double.IsNaN(mfr.OMEGAMeanCO2[t])) { mfr.OMEGAMeanCO2[t] = 0; }
                    mfr.MeanCO2[t] = mfr.ChildVehicles.Sum(vh => vh.Co2[t] * vh.Sales[t]) / mfr.ChildVehicles.Sum(vh => vh.Sales[t]);
                    if (double.IsNaN(mfr.MeanCO2[t])) { mfr.MeanCO2[t] = 0; }
                    // Each vehicle's weight is its sales times its lifetime VMT (totVMT), so
                    // heavily driven vehicles count more.
                    mfr.BaselineVMTCO2[t] = mfr.ChildVehicles.Sum(vh => vh.BaselineCo2[t] * vh.BaselineSales[t] * vh.totVMT) / mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t] * vh.totVMT);
                    if (double.IsNaN(mfr.BaselineVMTCO2[t])) { mfr.BaselineVMTCO2[t] = 0; }
                    mfr.OMEGAVMTCO2[t] = mfr.ChildVehicles.Sum(vh => vh.Co2[t] * vh.BaselineSales[t] * vh.totVMT) / mfr.ChildVehicles.Sum(vh => vh.BaselineSales[t] * vh.totVMT);
                    if (double.IsNaN(mfr.OMEGAVMTCO2[t])) { mfr.OMEGAVMTCO2[t] = 0; }
                    mfr.VMTCO2[t] = mfr.ChildVehicles.Sum(vh => vh.Co2[t] * vh.Sales[t] * vh.totVMT) / mfr.ChildVehicles.Sum(vh => vh.Sales[t] * vh.totVMT);
                    
                    if (double.IsNaN(mfr.VMTCO2[t])) { mfr.VMTCO2[t] = 0; }
                    // The target uses current sales and totVMT weights, matching VMTCO2 on the
                    // line before it, so the two can be compared directly.
                    mfr.CO2Target[t] = mfr.ChildVehicles.Sum(vh => vh.Co2Target[t] * vh.Sales[t] * vh.totVMT) / mfr.ChildVehicles.Sum(vh => vh.Sales[t] * vh.totVMT);
                    if (double.IsNaN(mfr.CO2Target[t])) { mfr.CO2Target[t] = 0; }

                }

            }
            // Aggregated levle results for the industry
            for (int t = 1; t <= GlobalPar.NumCycles; t++)
            {
                // The value is printed to the console only. The same sum is computed again inside
                // DeltaSS below.
                double diff = vehicle.Sum(vh => (vh.TotFuelSaving[t] - vh.FuelSaving2[t]) * vh.Sales[t]);
                System.Console.Write("fuelsaving difference     " + diff);

                //The last two terms values are the parameters that need to be calibrated
                root.DeltaSS[t] = (root.DeltaCS2[t] * root.Sales[t] + vehicle.Sum(vh => (vh.TotFuelSaving[t] - vh.FuelSaving2[t]) * vh.Sales[t])) + 0.05 * vehicle.Sum(ss => ss.Sales[t] * (ss.BaselinePrice[t] + ss.RPE[t]) - ss.BaselineSales[t] * ss.BaselinePrice[t]);            
                root.DeltaSS[t] = root.DeltaSS[t] / root.Sales[t];
                root.BaselineRevenue[t] = vehicle.Sum(ss => ss.BaselineSales[t] * ss.BaselinePrice[t]);
                root.OMEGARevenue[t] = vehicle.Sum(ss => ss.BaselineSales[t] * (ss.BaselinePrice[t]+ss.RPE[t]));
                root.Revenue[t] = vehicle.Sum(ss => ss.Sales[t] * (ss.BaselinePrice[t] + ss.RPE[t]));
                // Industry means are taken over every vehicle in the flattened list with the same
                // formulas as the manufacturer means. The three CO2 means below have no NaN reset,
                // so zero total sales leaves them NaN.
                root.BaselineMeanMPG[t] = vehicle.Sum(ss => ss.BaselineSales[t]) / vehicle.Sum(ss => ss.BaselineSales[t] / ss.BaselineMPG[t]);
                if (double.IsNaN(root.BaselineMeanMPG[t])) { root.BaselineMeanMPG[t] = 0; }
                root.OMEGAMeanMPG[t] = vehicle.Sum(ss => ss.BaselineSales[t]) / vehicle.Sum(ss => ss.BaselineSales[t] / ss.MPG[t]);
                if (double.IsNaN(root.OMEGAMeanMPG[t])) { root.OMEGAMeanMPG[t] = 0; }
                root.MeanMPG[t] = vehicle.Sum(ss => ss.Sales[t]) / vehicle.Sum(ss => ss.Sales[t] / ss.MPG[t]);
                if (double.IsNaN(root.MeanMPG[t])) { root.MeanMPG[t] = 0; }
                root.BaselineMeanCO2[t] = vehicle.Sum(ss => ss.BaselineSales[t] * ss.BaselineCo2[t]) / vehicle.Sum(ss => ss.BaselineSales[t]);
                root.OMEGAMeanCO2[t] = vehicle.Sum(ss => ss.BaselineSales[t] * ss.Co2[t]) / vehicle.Sum(ss => ss.BaselineSales[t]);
                root.MeanCO2[t] = vehicle.Sum(ss => ss.Sales[t] * ss.Co2[t]) / vehicle.Sum(ss => ss.Sales[t]);
            }

            // Weighted sales share based metric for each vehicle-class
            for (int t = 1; t <= GlobalPar.NumCycles; t++)
            {
                foreach (VehClass vc in vehClass)
                {
                    List<Vehicle> relevantVehicles = vehicle.FindAll(vh => vh.ClassId == vc.ClassId);
                    // Sales-weighted mean footprint of the vehicles in the class. A class with no
                    // vehicles or no sales gets 0/0 = NaN.
                    vc.FootPrint[t] = relevantVehicles.Sum(vh => vh.Sales[t] * vh.FootPrint) / relevantVehicles.Sum(vh => vh.Sales[t]);
                    vc.BaselineFootPrint[t] = relevantVehicles.Sum(vh => vh.BaselineSales[t] * vh.FootPrint) / relevantVehicles.Sum(vh => vh.BaselineSales[t]);
                }

            }
            // The Excel report is written on every run, before output rows are built.
            CCMReporter.GenerateCCMexcel(vehicle, root, lstManufacturers, buy_passenger, buy_cargo, buy_prestige, vehClass, outputpath, scenarioName, currentIteration);
            // The log workbook is written only when deactivateTextFiles is exactly "n".
            if (deactivateTextFiles == "n")
            {
                CCMReporter.GenerateCCMlog(vehicle, root, lstManufacturers, buy_passenger, buy_cargo, buy_prestige, vehClass, outputpath, scenarioName, currentIteration);
            }
            #endregion
            #region Populate the vehicle data output and pass back to Omega

            // Populate the output table with new Omega vehicle output data

            foreach (Vehicle veh in vehicle)
            {
                // One output row is created for each vehicle, carrying its VehId and ClassId.
                CCMData.VehOutputRow dataRow = DataHandler.dsCCM.VehOutput.NewVehOutputRow();
                dataRow.VehId = veh.VehId;
                dataRow.ClassId = veh.ClassId;
                for (int t = 1; t < veh.Sales.Length; t++)
                {
                    dataRow["BaselineSales"] = veh.BaselineSales[t];
                    dataRow["Sales"] = veh.Sales[t];
                }
                // The dataset was cleared in BuildNewDataSet at the start of this run, so
                // VehOutput holds only this run's rows.
                DataHandler.dsCCM.VehOutput.Rows.Add(dataRow); // add row to the table
            }

            #endregion

            long runCompletionTicks = DateTime.Now.Ticks;
            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds; e.g. 25,000,000
            // ticks become 2.5 s.
            double runningTime = (runCompletionTicks - setupStartTicks);
            runningTime = runningTime / 10000000;

            TraceLogger.l.TraceError(" ");
            TraceLogger.l.TraceError("+++++ Completed processing of CCM Iteration " + currentIteration.ToString("#0") + " +++++");
            TraceLogger.l.TraceError("Elapsed Time: " + runningTime.ToString("#,##0.000000") + " seconds");
            TraceLogger.l.TraceError("CCM execution ended at: " + DateTime.Now.ToLocalTime());
            TraceLogger.l.TraceError("===================================================================================================");

            // The table held inside the shared dataset is returned, not a copy made here.
            return DataHandler.dsCCM.VehOutput;
        }
        #region HELPER_FUNCTIONS
        /// <summary>
        /// Clears the shared dataset and fills it from a scenario file, one table at a time,
        /// starting with global parameters and input validation.
        /// </summary>
        private void BuildDataSet(string scenarioFile, DataTable Omega_Vehicle)
        {
            // Clear the dataset and refresh
            DataHandler.dsCCM.Clear();

            DataHandler loader = new DataHandler();
            try
            {
                loader.LoadGlobalParTable(scenarioFile);
                loader.LoadInputValidation(scenarioFile);
                loader.LoadTargetTable(scenarioFile);
                loader.LoadVehClassTable(scenarioFile);
                loader.LoadVehLev2Table(scenarioFile);
                loader.LoadVehLev1Table(scenarioFile);
                loader.LoadVehLev0Table(scenarioFile);
                loader.LoadVehRootTable(scenarioFile);
                loader.LoadFuelTable(scenarioFile);
                loader.LoadVehicleUseTable(scenarioFile);
                loader.LoadManufacturerTable(scenarioFile);
            }
            catch (InvalidFileException)
            {
                // `throw;` rethrows unchanged and keeps the original stack trace.
                throw;
            }
            catch (System.Data.InvalidConstraintException)
            {
                throw;
            }
            catch (System.Data.OleDb.OleDbException)
            {
                throw;
            }

        }

        /// <summary>
        /// Clears the shared dataset and fills it from the caller's in-memory tables. Omega_Logit
        /// feeds all five tree levels, from classes up to the root, and Omega_CCMVehicle feeds both
        /// vehicles and manufacturers.
        /// </summary>
        private void BuildNewDataSet(string scenarioName, int scenarioId, 
                                     DataTable Omega_CCMVehicle, 
                                     DataTable Omega_Economics,
                                     DataTable Omega_Target, 
                                     DataTable  Omega_Fuel, 
                                     DataTable Omega_VehicleUse, 
                                     DataTable Omega_Logit)
        {
            // Clear the dataset and refresh
            DataHandler.dsCCM.Clear();

            DataHandler loader = new DataHandler();
            // If one of the caught exceptions is raised, it is passed on, so the model does not
            // run on the tables filled so far.
            try
            {
                // Global parameters load first, and the target table loads right after the vehicle
                // table.
                loader.LoadGlobalParTableOmega(scenarioName, scenarioId, Omega_Economics); 
                loader.LoadVehicleTableOmega(Omega_CCMVehicle);
                loader.LoadIntermediateTargetTableOmega(scenarioId, Omega_Target);
                loader.LoadVehClassTableOmega(Omega_Logit);
                loader.LoadVehLev2TableOmega(Omega_Logit);
                loader.LoadVehLev1TableOmega(Omega_Logit);
                loader.LoadVehLev0TableOmega(Omega_Logit);
                loader.LoadVehRootTableOmega(Omega_Logit);
                loader.LoadFuelTableOmega(Omega_Fuel);
                loader.LoadVehicleUseTableOmega(Omega_VehicleUse);
                loader.LoadManufacturerTableOmega(Omega_CCMVehicle);
            }
            catch (InvalidFileException)
            {
                throw;
            }
            catch (System.Data.InvalidConstraintException)
            {
                throw;
            }
            catch (System.Data.OleDb.OleDbException)
            {
                throw;
            }

        }

        // Check the data set after loading to ensure it is complete and sane; this
        // sanity checking is primarily within the database operations themselves.
        private void CheckDataSet()
        {
            // A fresh DataHandler instance runs the manufacturer validation, framed by banner
            // lines in the trace log.
            DataHandler MyData = new DataHandler();

            TraceLogger.l.TraceError("===================================================================================================");
            
            MyData.ValidateManufacturers();
            
            TraceLogger.l.TraceError("===================================================================================================");
        }
        #endregion


    }

}
