/*
 * Runs a per-cycle CO2 compliance model and records its results. For each manufacturer, the car
 * and truck fleets (or both together) take tech packs one step at a time until the fleet meets its
 * goal or no pack is left. After that, each vehicle's final state is recorded and the targets are
 * computed again over all manufacturers' vehicles. Go and CalculateCCMTargets both start with
 * Begin and Load, which reset the shared run state, and both end with WriteFiles, which runs even
 * after a caught error so the partial log is kept. The current cycle lives in the field cy, set by
 * each public method's loop and read by most helpers, so those helpers only make sense inside that
 * loop. Vehicle lists keep a placeholder at index 0: Placeholder builds one, Rest drops it, and
 * the vehicle loops start at 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using ClientUI.Properties;
using Common;
using Persistent;
using DA = DataAccess;
using M = Model;

namespace ClientUI
{
    /// <summary>
    /// The compliance run over the Model classes: per cycle, manufacturer and fleet, tech packs go
    /// to the vehicles in TARF order until the fleet meets its CO2 target or no pack is left.
    /// Results go to dsVGHG (CycleResult rows, Target.TrgCar/TrgTruck), Persistent.Summary.table
    /// and text files in Scenario.scenarioPath.
    /// </summary>
    public class Driver
    {
        private const int NEW = 2;  // stage of a pack's increment over the pack before
        private const int SWT = 5;  // stage of the share-weighted total
        private const int CARF = 0; // fleet rows of FuelBreakDown: car, truck, all
        private const int TRKF = 1;
        private const int ALLF = 2;

        /// <summary>
        /// Set by Load for each run; Begin resets sc to null, so WriteFiles falls back to
        /// "Scenario" plus the id for file names when loading fails.
        /// </summary>
        private M.Scenario sc;
        private M.VehicleUse vu;
        private M.Refrigerant refrig;
        private string[] names;
        /// <summary>
        /// sid and pass name the run in rows and file names; cy is the cycle loop's own variable,
        /// read by helpers instead of being passed; stepNo numbers steps across all fleets,
        /// manufacturers and cycles of one run and is reset only in Begin.
        /// </summary>
        private int sid, pass, cy, stepNo;
        /// <summary>
        /// Each builder gets its header row in Begin and collects tab-separated rows until
        /// WriteFiles saves it.
        /// </summary>
        private StringBuilder log, results, cycleRes, vh1, vh2, steps, sfx, arrays, tpSales;
        // CalculateCCMTargets is not told its pass: frmData calls it once a pass, so it counts them.
        private readonly Dictionary<int, int> targetPasses = new Dictionary<int, int>();

        public Driver()
        {
        }

        /// <summary>
        /// Runs the compliance model on the scenario's vehicles (CCMVehicle) for every cycle and
        /// writes its output files. Returns false when a fatal error stopped the run, so the CCM
        /// step is skipped.
        /// </summary>
        public bool Go(int scenarioId, int cIteration, bool ccmIterate, double[,,] techPacks)
        {
            // Stays true unless Fail runs.
            bool ok = true;
            // Begin sits outside the try, so log and the other builders exist before Fail or
            // WriteFiles use them.
            Begin(scenarioId, cIteration);
            try
            {
                Load(scenarioId);
                // Joint compliance is asked for by fleet type "A" after trimming and upper-casing,
                // so " a " counts too; a null setting counts as separate fleets.
                bool together = (sc.fleetTypes ?? "").Trim().ToUpper() == "A";
                log.AppendLine("Scenario " + sc.name + " (ID " + sid + "), pass " + pass + ", TARF option " + sc.tarfOption
                    + ", fleet types " + sc.fleetTypes + ", trade limit " + F(sc.tradeLimit));
                for (cy = 1; cy <= sc.cycles; cy++)
                {
                    // The static cycle on DA.Target is set before any vehicle or target of this
                    // cycle is computed.
                    DA.Target.cycle = cy;
                    log.AppendLine("Cycle " + cy);
                    // fb holds sales, CO2, kWh and cost per manufacturer row m, which is 1-based
                    // and matches names, with row 0 holding all manufacturers together.
                    M.FuelBreakDown fb = new M.FuelBreakDown(names.Length);
                    // These gather every manufacturer's real vehicles after compliance, for the
                    // targets computed over all of them below.
                    List<M.Vehicle> allCars = Placeholder(), allTrucks = Placeholder();
                    for (int m = 1; m <= names.Length; m++)
                    {
                        string name = names[m - 1];
                        fb.mfrname[m] = name;
                        M.Manufacturer mf = new M.Manufacturer(name, cy);
                        List<M.Vehicle> cars = mf.GetVehicles(sid, name, "C", cy);
                        List<M.Vehicle> trucks = mf.GetVehicles(sid, name, "T", cy);
                        // Prepare has to run before either compliance path, so each pack has its
                        // increments and TARF when Step compares vehicles.
                        cars.ForEach(Prepare);
                        trucks.ForEach(Prepare);
                        // Count > 1 means at least one real vehicle beside the placeholder; if
                        // either fleet is empty, the manufacturer runs separately, and RunFleet
                        // returns at once for the empty fleet.
                        if (together && cars.Count > 1 && trucks.Count > 1)
                        {
                            RunTogether(mf, cars, trucks, fb, m);
                        }
                        else
                        {
                            RunFleet(mf, cars, "C", fb, m);
                            RunFleet(mf, trucks, "T", fb, m);
                        }
                        // Both fleets are recorded whichever path ran; Record reads each vehicle's
                        // last pack and sales shares as they stand after compliance.
                        Record(mf, cars, fb, m, CARF);
                        Record(mf, trucks, fb, m, TRKF);
                        allCars.AddRange(Rest(cars));
                        allTrucks.AddRange(Rest(trucks));
                    }
                    // These targets cover all manufacturers' vehicles together and are computed
                    // only after every manufacturer has been run in this cycle.
                    double trgCar = sc.ComputeTarget(allCars, "C", cy), trgTrk = sc.ComputeTarget(allTrucks, "T", cy);
                    StoreTargets(trgCar, trgTrk);
                    log.AppendLine("  All manufacturers: car target " + F(trgCar) + ", truck target " + F(trgTrk));
                    // Both writers work from this cycle's fb and the vehicles' final states.
                    Breakdown(fb);
                    TechPackSales(techPacks, allCars, allTrucks);
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining cycles; the files below are still written with
                // what was gathered up to that point.
                ok = Fail("Go", e);
            }
            // all = true lets the other text files be written as the settings allow.
            WriteFiles(ccmIterate, true);
            return ok;
        }

        /// <summary>
        /// Computes only the car and truck targets of each cycle over the vehicles of all
        /// manufacturers, into Target.TrgCar/TrgTruck, where the CCM reads its targets.
        /// </summary>
        public bool CalculateCCMTargets(int scenarioId, bool ccmIterate)
        {
            bool ok = true;
            int n;
            // TryGetValue leaves n at 0 for a scenario not seen before, so the first call becomes
            // pass 1, the next pass 2, and so on for as long as this Driver lives.
            targetPasses.TryGetValue(scenarioId, out n);
            targetPasses[scenarioId] = ++n;
            Begin(scenarioId, n);
            try
            {
                Load(scenarioId);
                log.AppendLine("Scenario " + sc.name + " (ID " + sid + "): targets only");
                for (cy = 1; cy <= sc.cycles; cy++)
                {
                    DA.Target.cycle = cy;
                    // The placeholders give ComputeTarget lists of the same shape as in Go.
                    List<M.Vehicle> cars = Placeholder(), trucks = Placeholder();
                    foreach (string name in names)
                    {
                        M.Manufacturer mf = new M.Manufacturer(name, cy);
                        // No Prepare or compliance step runs here, so the targets come from the
                        // vehicles as loaded.
                        cars.AddRange(Rest(mf.GetVehicles(sid, name, "C", cy)));
                        trucks.AddRange(Rest(mf.GetVehicles(sid, name, "T", cy)));
                    }
                    double trgCar = sc.ComputeTarget(cars, "C", cy), trgTrk = sc.ComputeTarget(trucks, "T", cy);
                    StoreTargets(trgCar, trgTrk);
                    log.AppendLine("Cycle " + cy + ": car target " + F(trgCar) + ", truck target " + F(trgTrk));
                }
            }
            catch (Exception e)
            {
                ok = Fail("CalculateCCMTargets", e);
            }
            // all = false writes only the log file.
            WriteFiles(ccmIterate, false);
            return ok;
        }

        /// <summary>
        /// Resets the per-run state; each output starts with its column names, even when no rows
        /// follow.
        /// </summary>
        private void Begin(int scenarioId, int cIteration)
        {
            sid = scenarioId;
            pass = cIteration;
            stepNo = 0;
            sc = null;
            log = new StringBuilder();
            results = Head("Cycle\tManufacturer\tFleet\tTarget\tSales\tCo2\tkWhMi\tTechCost\tAvgCost\tFuel shares");
            cycleRes = Head("ID\tScenarioID\tIteration\tCycle\tManufacturer\tIndexNo\tfleetType\tFuelType\tSales\tTechPackNo\tCo2Before\tCo2After\tkWhMiAfter\tTechCost");
            vh1 = Head("Cycle\tManufacturer\tIndexNo\tModel\tFleet\ttypeNo\tFuelBase\tFuelFinal\tPack\tPackName\tSales\tCo2Base\tCo2Final\tkWhMiFinal\tCostPerVehicle");
            vh2 = Head("Cycle\tManufacturer\tIndexNo\tPack\tPackName\tFuel\tTARF\tUsed\tStep\tMaxShare\tCo2\tkWhMi\tAvgCost");
            steps = Head("Step\tCycle\tManufacturer\tFleet\tIndexNo\tPack\tCo2Old\tCo2New\tkWhMiOld\tkWhMiNew\tPackSales\tVehicleTechCost\tFleetCo2\tFleetkWhMi");
            sfx = Head("Cycle\tManufacturer\tIndexNo\tLastPack\tShares of packs 0..LastPack");
            arrays = Head("Cycle\tIndexNo\tPack\ttpCo2NEW\ttpCo2SWT\tkWhMiNEW\tkWhMiSWT\tcrCo2NEW\trfCo2NEW\tOEB\tCo2NEW\tCo2SWT\tEffCost\tAvgCost\tTARF");
            tpSales = Head("Cycle\tTech\tName\tSales");
        }

        /// <summary>
        /// Loads the scenario, fresh VehicleUse and Refrigerant objects and the manufacturer names,
        /// dropping null or empty names so Go's index m covers real names only.
        /// </summary>
        private void Load(int scenarioId)
        {
            sc = new M.Scenario();
            sc.GetById(scenarioId);
            vu = new M.VehicleUse();
            refrig = new M.Refrigerant();
            List<string> list = new List<string>();
            foreach (string n in DA.Manufacturer.GetNames())
            {
                if (!string.IsNullOrEmpty(n)) list.Add(n);
            }
            names = list.ToArray();
        }

        /// <summary>
        /// Sends the exception to the trace log with scenario and cycle, notes it in the run log,
        /// sets Flags.Fatal and returns false for the caller's result.
        /// </summary>
        private bool Fail(string where, Exception e)
        {
            TraceLogger.l.TraceError("Driver." + where + ", scenario " + sid + ", cycle " + cy + ": " + e);
            log.AppendLine("Stopped by an error (see the trace log): " + e.Message);
            Flags.Fatal = true;
            return false;
        }

        /// <summary>
        /// Loads the vehicle's packs of this cycle and sets each pack's increments over the pack
        /// before (NEW stage) and its TARF. A pack's Co2Reduction (or the vehicle's TEB), Cost (or
        /// CEB), kWhMi and LeakReduction describe the vehicle at that pack: pack n includes 1..n-1.
        /// A blank fuel, refrigerant or kWhMi (0) keeps the value of the pack before.
        /// </summary>
        private void Prepare(M.Vehicle v)
        {
            if (v.TechPacks.Count == 0) return;  // the list's placeholder
            // The *0 values describe the pack before: they start at the base vehicle (no
            // reduction, no cost, kWhMi from EC with NaN as 0, base fuel and refrigerant) and move
            // on at the end of each pass.
            double tp0 = v.tpCo2r, red0 = 0, cost0 = 0, cr0 = 0, k0 = Num(v.EC, 0);
            double leak = Num(v.refrigLifeLeak, 0);
            string fuel0 = v.fuelTyper, rf0 = v.refrigTyper;
            // Each pack's refrigerant CO2 is measured against this base value, so the base itself
            // counts as 0.
            double crBase = Co2Eqv(rf0, leak, v);
            // tot0 starts at the base share-weighted total and takes on each pack's total
            // increment in turn.
            double tot0 = v.Co2t[0, SWT, 0];
            // Lifetime VMT is chosen by the vehicle's fleet, cars or trucks.
            double lifeVMT = v.fleetType == "C" ? vu.totCarVMT : vu.totTruckVMT;
            // Pack 0 has no increment stage of its own, so both its NEW and SWT kWhMi hold the
            // base value.
            v.kWhMi[0, NEW, 0] = v.kWhMi[0, SWT, 0] = k0;
            for (int i = 1; i < v.TechPacks.Count; i++)
            {
                M.TechPack tp = v.TechPacks[i];
                // Fills pack i with its data for this cycle and this vehicle type.
                tp.GetByCycleTypeAndPack(cy, v.typeNo, i);
                if (string.IsNullOrEmpty(tp.fuelType)) tp.fuelType = fuel0;
                v.fuelType[i] = tp.fuelType;
                v.refrigType[i] = string.IsNullOrEmpty(tp.refrigType) ? rf0 : tp.refrigType;
                // A vehicle's own TEB or CEB wins over the pack's value unless it is NaN.
                double red = Num(v.TEB[i], tp.co2Reduction);
                double cost = Num(v.CEB[i], tp.cost);
                // Keeping k0 makes this pack's kWhMi increment exactly 0.
                double k = tp.kWhMi > 0 ? tp.kWhMi : k0;
                // The lifetime leak is cut by the pack's leakReduction, with NaN counting as 0:
                // leak 10 and leakReduction 0.3 evaluate the pack at 7, and then the base
                // equivalent is subtracted.
                double cr = Co2Eqv(v.refrigType[i], leak * (1 - Num(tp.leakReduction, 0)), v) - crBase;
                // Reductions are cumulative fractions of tp0, so the increment is the extra
                // fraction: with tp0 = 300, pack 1 at 0.10 gives 300*(0-0.10) = -30, and pack 2 at
                // 0.15 gives 300*(0.10-0.15) = -15.
                v.tpCo2t[i, NEW, 0] = tp0 * (red0 - red);
                v.kWhMi[i, NEW, 0] = k - k0;
                v.crCo2t[i, NEW] = v.rfCo2t[i, NEW] = cr - cr0;
                // The total increment adds the tech, gd, OEB and refrigerant increments of this
                // pack.
                v.Co2t[i, NEW, 0] = v.tpCo2t[i, NEW, 0] + v.gdCo2t[i, NEW, 0] + v.OEB[i] + v.rfCo2t[i, NEW];
                // Costs are cumulative too: costs of 1000 and then 1500 give EffCost 1000 and 500.
                tp.EffCost = cost - cost0;
                double tot = tot0 + v.Co2t[i, NEW, 0];
                // TARF receives the cost increment, the tech CO2 before and after, and tot0 - tot,
                // the drop in total CO2, which is positive when the pack lowers it.
                tp.TARF = tp.ComputeTARF(sc.tarfOption, cy, sc.Econs, tp.EffCost, tp0 * (1 - red0), tp0 * (1 - red),
                    tot0 - tot, v.VMT, lifeVMT, fuel0, tp.fuelType, k0, k, cr0, cr);
                // Moving the *0 values on makes the next pack's increments relative to this pack.
                red0 = red; cost0 = cost; k0 = k; cr0 = cr; tot0 = tot; fuel0 = tp.fuelType; rf0 = v.refrigType[i];
            }
        }

        /// <summary>
        /// Refrigerant CO2 equivalent over the vehicle's VMT. A missing type gives 0, and a NaN or
        /// infinite result is reported as a data warning and replaced by 0, so it cannot spread
        /// into the pack totals.
        /// </summary>
        private double Co2Eqv(string type, double lifeLeak, M.Vehicle v)
        {
            if (string.IsNullOrEmpty(type)) return 0;
            double e = refrig.ComputeCo2Eqv(type, lifeLeak, sc.Econs, v.VMT);
            if (double.IsNaN(e) || double.IsInfinity(e))
            {
                Flags.DataWarning = true;
                TraceLogger.l.TraceError("\tData Error in Driver: refrigerant CO2 of vehicle " + v.indexNo + " is " + e + ". Set to 0");
                e = 0;
            }
            return e;
        }

        /// <summary>
        /// Car or truck fleet of one manufacturer against its own target.
        /// </summary>
        private void RunFleet(M.Manufacturer mf, List<M.Vehicle> vs, string ft, M.FuelBreakDown fb, int m)
        {
            if (vs.Count < 2) return;  // no vehicles in this fleet
            // The target also goes into the breakdown's car or truck column for the results file.
            double target = sc.ComputeTarget(vs, ft, cy);
            fb.mfrTarget[m, ft == "C" ? CARF : TRKF] = target;
            // before keeps the starting average for the Finish line.
            double co2 = mf.ComputeAvgCo2(vs, 0, cy, "tt"), before = co2;
            double kwh = mf.ComputeAvgkWhmi(vs, 0, cy);
            StringBuilder lines = new StringBuilder();
            // IsTargetMet sets mf.isTargetMet, which the loop condition reads; it is called again
            // after each step.
            mf.IsTargetMet(co2, target);
            // The loop ends when the target is met, all packs are used, the target is NaN or
            // infinite (tested last, so only while packs remain), or Step finds no vehicle.
            while (!mf.isTargetMet && !mf.AreAllPacksUsed(vs) && !BadTarget(mf, ft, target))
            {
                M.StepResult sr;
                M.Vehicle v = Step(mf, vs, out sr);
                if (v == null) break;
                // The averages are updated from their previous values and the vehicle that just
                // stepped, not recomputed over the whole fleet.
                co2 = mf.CalculateAvgCo2(co2, v, vs, cy);
                kwh = mf.CalculateAvgkWhmi(kwh, v, vs, cy, 0);
                LogStep(lines, mf.name, ft, v, sr, co2, kwh);
                mf.IsTargetMet(co2, target);
            }
            Finish(mf.name, ft, vs, target, before, co2, mf.isTargetMet, lines);
        }

        /// <summary>
        /// Cars and trucks of one manufacturer together ("A"): the VMT-weighted average must meet
        /// the VMT-weighted target, and neither fleet may be above its own target by more than the
        /// trade limit. A fleet at or under its lowest useful target (ComputeLLTarget: the other
        /// fleet at its target plus the trade limit) takes no more packs.
        /// </summary>
        private void RunTogether(M.Manufacturer mf, List<M.Vehicle> cars, List<M.Vehicle> trucks, M.FuelBreakDown fb, int m)
        {
            // The trade limit caps how far each fleet may stay above its own target.
            double tl = sc.tradeLimit;
            double carT = sc.ComputeTarget(cars, "C", cy), trkT = sc.ComputeTarget(trucks, "T", cy);
            // allT and the two lowest useful targets are computed once and stay fixed during the
            // loop.
            double allT = sc.Compute2FWTarget(cars, carT, trucks, trkT, cy);
            double carLL = sc.ComputeLLTarget(allT, cars, carT, trucks, trkT, "C", cy);
            double trkLL = sc.ComputeLLTarget(allT, cars, carT, trucks, trkT, "T", cy);
            fb.mfrTarget[m, CARF] = carT;
            fb.mfrTarget[m, TRKF] = trkT;
            fb.mfrTarget[m, ALLF] = allT;
            double car = mf.ComputeAvgCo2(cars, 0, cy, "tt"), trk = mf.ComputeAvgCo2(trucks, 0, cy, "tt");
            double carK = mf.ComputeAvgkWhmi(cars, 0, cy), trkK = mf.ComputeAvgkWhmi(trucks, 0, cy);
            // The starting averages are kept for the log header and for Finish.
            double carB = car, trkB = trk, before = mf.Compute2FWAvgCo2(cars, car, trucks, trk, cy);
            StringBuilder lines = new StringBuilder();
            bool met = false;
            // Only the joint target is tested here, and it does not change inside the loop, so a
            // NaN or infinite allT stops the run before any step and leaves met false.
            while (!BadTarget(mf, "A", allT))
            {
                // Each fleet's goal is the adjusted average it needs, given the other fleet's
                // current average, capped at its own target plus the trade limit: with carT 200,
                // tl 10 and an adjusted 215, the goal is 210.
                double carGoal = Math.Min(mf.ComputeAdjustedCo2avg(allT, cars, carT, car, trucks, trkT, trk, "C", cy), carT + tl);
                double trkGoal = Math.Min(mf.ComputeAdjustedCo2avg(allT, cars, carT, car, trucks, trkT, trk, "T", cy), trkT + tl);
                // mf.isTargetMet is read right after each call because the second call overwrites
                // it; both fleets have to reach their goals.
                mf.IsTargetMet(car, carGoal);
                met = mf.isTargetMet;
                mf.IsTargetMet(trk, trkGoal);
                met = met && mf.isTargetMet;
                if (met) break;
                // The pool holds only fleets still above their lowest useful target, so a fleet
                // already at that level takes no more packs while the other one can.
                List<M.Vehicle> pool = Placeholder();
                if (!mf.IsFleetLowLimMet(car, carLL)) pool.AddRange(Rest(cars));
                if (!mf.IsFleetLowLimMet(trk, trkLL)) pool.AddRange(Rest(trucks));
                // No eligible fleet, or no pack left in the pool, ends the run with met still
                // false.
                if (pool.Count < 2 || mf.AreAllPacksUsed(pool)) break;
                M.StepResult sr;
                M.Vehicle v = Step(mf, pool, out sr);
                if (v == null) break;
                // Only the stepped vehicle's fleet average changes; the joint averages passed to
                // LogStep are computed again from both fleets.
                if (v.fleetType == "C")
                {
                    car = mf.CalculateAvgCo2(car, v, cars, cy);
                    carK = mf.CalculateAvgkWhmi(carK, v, cars, cy, 0);
                }
                else
                {
                    trk = mf.CalculateAvgCo2(trk, v, trucks, cy);
                    trkK = mf.CalculateAvgkWhmi(trkK, v, trucks, cy, 0);
                }
                LogStep(lines, mf.name, "A", v, sr, mf.Compute2FWAvgCo2(cars, car, trucks, trk, cy),
                    mf.Compute2FWAvgkWhMi(cars, carK, trucks, trkK, cy));
            }
            // Inserting at 0 puts the per-fleet summary above the step lines in the log.
            lines.Insert(0, "    cars: target " + F(carT) + " (lowest useful " + F(carLL) + "), CO2 " + F(carB) + " -> " + F(car)
                + "; trucks: target " + F(trkT) + " (lowest useful " + F(trkLL) + "), CO2 " + F(trkB) + " -> " + F(trk) + Environment.NewLine);
            // Finish sums sales and cost over one list, so both fleets are merged behind a single
            // placeholder.
            List<M.Vehicle> both = Placeholder();
            both.AddRange(Rest(cars));
            both.AddRange(Rest(trucks));
            Finish(mf.name, "A", both, allT, before, mf.Compute2FWAvgCo2(cars, car, trucks, trk, cy), met, lines);
        }

        /// <summary>
        /// True for a NaN or infinite target, which is reported as a data warning naming the fleet
        /// and manufacturer; a finite target passes without any log.
        /// </summary>
        private bool BadTarget(M.Manufacturer mf, string ft, double target)
        {
            if (!double.IsNaN(target) && !double.IsInfinity(target)) return false;
            Flags.DataWarning = true;
            TraceLogger.l.TraceError("\tData Error in Driver: the " + ft + " target of " + mf.name + " in cycle " + cy + " is " + target);
            return true;
        }

        /// <summary>
        /// One compliance step: the vehicle whose next pack has the lowest TARF takes that pack at
        /// the pack's MaxShare of its sales; the rest of its sales stay as they were.
        /// Returns null when no vehicle of the list has a pack left.
        /// </summary>
        private M.Vehicle Step(M.Manufacturer mf, List<M.Vehicle> pool, out M.StepResult sr)
        {
            sr = null;
            // The index refers to pool, which is the list the caller passed (one fleet or the
            // joint pool), not the manufacturer's full list.
            M.Vehicle v = pool[mf.FindTopVehicle(pool)];
            int np = v.GetNextTechPack(v.TechPacks);
            // A negative value means the chosen vehicle has no pack left, and the caller then
            // stops.
            if (np < 0) return null;
            // pp is the pack the vehicle carries now; the new sales shares build on its row.
            int pp = v.GetPrevTechPack(np, v.TechPacks);
            M.TechPack tp = v.TechPacks[np];
            // maxShare is clamped to 0..1, with NaN counting as 1: 1.4 gives 1 and -0.2 gives 0.
            double share = double.IsNaN(tp.maxShare) || tp.maxShare > 1 ? 1 : Math.Max(tp.maxShare, 0);
            tp.Used = true;
            // TechPackSFx[np, i]: share of the sales that carry pack i's increment.
            for (int i = 0; i < np; i++)
            {
                // The sales that take the new pack carry every earlier increment, and the rest
                // keep their old shares: share 0.6 with an old share of 0.5 gives 0.6 + 0.4*0.5 =
                // 0.8.
                v.TechPackSFx[np, i] = share + (1 - share) * v.TechPackSFx[pp, i];
            }
            // The new pack's own increment is carried only by the share that takes it.
            v.TechPackSFx[np, np] = share;
            v.ApplyTechPack(np, v);
            // Sales[np] counts only the vehicles taking the pack, while TotCost below is AvgCost
            // times all of the vehicle's sales.
            v.Sales[np] = v.cycleSales[cy] * share;
            tp.TotCost = tp.AvgCost * v.cycleSales[cy];
            // stepNo is not reset per fleet or manufacturer, so step numbers are unique within one
            // run.
            v.Step[np] = ++stepNo;
            sr = new M.StepResult();
            // sr captures the vehicle after the pack is applied, for LogStep.
            sr.Update(v);
            return v;
        }

        /// <summary>
        /// Writes one step to the fleet's log lines and to the steps file; the total cost is the
        /// change in AvgCost over the pack before times the sales, so AvgCost 800 after 500 with
        /// 1000 sales gives 300000.
        /// </summary>
        private void LogStep(StringBuilder lines, string mfr, string ft, M.Vehicle v, M.StepResult sr, double co2, double kwh)
        {
            M.TechPack tp = v.TechPacks[sr.techPackNo];
            double prevCost = v.TechPacks[v.GetPrevTechPack(sr.techPackNo, v.TechPacks)].AvgCost;
            lines.AppendLine("    step " + stepNo + ": vehicle " + v.indexNo + " " + v.model + " takes pack " + sr.techPackNo + " " + tp.name
                + " (TARF " + F(tp.TARF) + ", share " + F(v.TechPackSFx[sr.techPackNo, sr.techPackNo]) + "), vehicle CO2 " + F(sr.Co2o)
                + " -> " + F(sr.Co2n) + ", cost " + F(tp.EffCost) + " a vehicle, " + F((tp.AvgCost - prevCost) * v.cycleSales[cy])
                + " in all; fleet CO2 " + F(co2));
            steps.AppendLine(Row(stepNo, cy, mfr, ft, sr.indexNo, sr.techPackNo, F(sr.Co2o), F(sr.Co2n), F(sr.ECo), F(sr.ECn),
                F(sr.techPackSales), F(sr.techPackCost), F(co2), F(kwh)));
        }

        /// <summary>
        /// Sums sales and the last pack's TotCost over the real vehicles, logs the fleet line
        /// followed by its steps and adds a Summary.table row; a goal not met raises Flags.Warning
        /// with a trace message.
        /// </summary>
        private void Finish(string mfr, string ft, List<M.Vehicle> vs, double target, double before, double after, bool met, StringBuilder lines)
        {
            double sales = 0, cost = 0;
            for (int i = 1; i < vs.Count; i++)
            {
                sales += vs[i].cycleSales[cy];
                cost += vs[i].TechPacks[vs[i].GetLastTechPack(vs[i].TechPacks)].TotCost;
            }
            log.AppendLine("  " + mfr + " " + ft + ": target " + F(target) + ", CO2 before " + F(before) + ", after " + F(after)
                + (met ? ", met" : ", NOT MET") + "; sales " + F(sales) + ", tech cost " + F(cost));
            log.Append(lines);
            Summary.table.Rows.Add(sc.name, pass, cy, mfr, ft, sales, target, before, after, cost, met);
            if (!met)
            {
                Flags.Warning = true;
                TraceLogger.l.TraceError("\tWarning: " + mfr + " (" + ft + ") does not meet its target " + F(target) + " in cycle " + cy
                    + " of scenario " + sc.name + " (CO2 " + F(after) + ") with all tech packs used");
            }
        }

        /// <summary>
        /// Per vehicle of one fleet after the run: its CycleResult row, its part of the fuel
        /// breakdown and its lines in the vehicle files.
        /// </summary>
        private void Record(M.Manufacturer mf, List<M.Vehicle> vs, M.FuelBreakDown fb, int m, int f)
        {
            DataTable t = DA.DataHandler.dsVGHG.CycleResult;
            for (int vi = 1; vi < vs.Count; vi++)
            {
                M.Vehicle v = vs[vi];
                // The last pack taken supplies the final fuel, cost and SWT values of the vehicle.
                int last = v.GetLastTechPack(v.TechPacks);
                M.TechPack lp = v.TechPacks[last];
                double s = v.cycleSales[cy];
                M.CycleResult cr = new M.CycleResult();
                cr.Update(v, mf, sc);
                // The row takes this cycle: Update stores the scenario's cycle count in cr.cycle.
                DataRow r = t.Rows.Add(null, sid, pass, cy, mf.name, v.indexNo, v.fleetType, lp.fuelType, s, last,
                    v.Co2t[0, SWT, 0], v.Co2t[last, SWT, 0], v.kWhMi[last, SWT, 0], lp.AvgCost);
                // The CycleResults file gets the same values as the table row.
                cycleRes.AppendLine(Row(r.ItemArray));
                // Each vehicle adds to its manufacturer's row and to row 0, in its own fleet
                // column and in the all-fleets column, so it lands in four cells of fb.
                foreach (int row in new int[] { m, 0 })
                {
                    foreach (int fl in new int[] { f, ALLF })
                    {
                        fb.fbSales[row, fl, 0] += s;
                        fb.fbtotCo2[row, fl, 0] += s * v.Co2t[last, SWT, 0];
                        fb.fbkwhMi[row, fl, 0] += s * v.kWhMi[last, SWT, 0];
                        fb.fbTotCost[row, fl, 0] += lp.TotCost;
                        // Fuel sales are split by the share of sales whose last pack is j, so a
                        // vehicle whose packs change fuel adds sales under each fuel its sales end
                        // with.
                        for (int j = 0; j <= last; j++)
                        {
                            int fi = v.fuel.GetIndex(v.TechPacks[j].fuelType);
                            // Fuel index 0 holds the totals above, so only indexes above 0 are
                            // added here.
                            if (fi > 0) fb.fbSales[row, fl, fi] += s * AtPack(v, last, j);
                        }
                    }
                }
                vh1.AppendLine(Row(cy, mf.name, v.indexNo, v.model, v.fleetType, v.typeNo, v.fuelTyper, lp.fuelType, last, lp.name,
                    F(s), F(v.Co2t[0, SWT, 0]), F(v.Co2t[last, SWT, 0]), F(v.kWhMi[last, SWT, 0]), F(lp.AvgCost)));
                // The shares row starts with the cycle, manufacturer, vehicle and last pack, and
                // the pack shares follow.
                StringBuilder shares = new StringBuilder(Row(cy, mf.name, v.indexNo, last));
                for (int i = 0; i < v.TechPacks.Count; i++)
                {
                    M.TechPack tp = v.TechPacks[i];
                    // Pack 0 and used packs show their CO2, kWhMi and cost; unused packs leave
                    // those cells blank.
                    bool on = i == 0 || tp.Used;
                    vh2.AppendLine(Row(cy, mf.name, v.indexNo, i, tp.name, tp.fuelType, F(tp.TARF), tp.Used ? "y" : "n", v.Step[i],
                        F(i == 0 ? 1 : tp.maxShare), on ? F(v.Co2t[i, SWT, 0]) : "", on ? F(v.kWhMi[i, SWT, 0]) : "", on ? F(tp.AvgCost) : ""));
                    arrays.AppendLine(Row(cy, v.indexNo, i, F(v.tpCo2t[i, NEW, 0]), F(v.tpCo2t[i, SWT, 0]), F(v.kWhMi[i, NEW, 0]),
                        F(v.kWhMi[i, SWT, 0]), F(v.crCo2t[i, NEW]), F(v.rfCo2t[i, NEW]), F(v.OEB[i]), F(v.Co2t[i, NEW, 0]),
                        F(v.Co2t[i, SWT, 0]), F(tp.EffCost), F(tp.AvgCost), F(tp.TARF)));
                    // Shares are listed only up to the last pack, taken from SFx row last.
                    if (i <= last) shares.Append("\t" + F(v.TechPackSFx[last, i]));
                }
                sfx.AppendLine(shares.ToString());
            }
        }

        /// <summary>
        /// Results file: per manufacturer (row 0 all of them) and fleet, the fuel breakdown.
        /// </summary>
        private void Breakdown(M.FuelBreakDown fb)
        {
            // Fuel index fi is named by row fi-1 of this table.
            DataTable fuels = DA.DataHandler.dsVGHG.Fuel;
            string[] fleet = { "C", "T", "A" };
            for (int m = 0; m < fb.mfrname.Length; m++)
            {
                for (int f = 0; f < 3; f++)
                {
                    double s = fb.fbSales[m, f, 0];
                    // Cells without sales are skipped, which keeps the divisions below from
                    // dividing by zero.
                    if (s <= 0) continue;
                    fb.fbAvCost[m, f, 0] = fb.fbTotCost[m, f, 0] / s;
                    StringBuilder shares = new StringBuilder();
                    // The loop stops at the smaller of fb's fuel dimension and the number of Fuel
                    // rows.
                    for (int fi = 1; fi < fb.fbSales.GetLength(2) && fi <= fuels.Rows.Count; fi++)
                    {
                        fb.fbShare[m, f, fi] = fb.fbSales[m, f, fi] / s;
                        if (fb.fbShare[m, f, fi] > 0) shares.Append(fuels.Rows[fi - 1]["FuelType"] + " " + F(fb.fbShare[m, f, fi]) + " ");
                    }
                    // Row 0 has no target, only RunTogether sets an all-fleets target, and a
                    // target of 0 prints as a blank cell.
                    double target = m > 0 ? fb.mfrTarget[m, f] : 0;
                    results.AppendLine(Row(cy, fb.mfrname[m], fleet[f], target != 0 ? F(target) : "", F(s), F(fb.fbtotCo2[m, f, 0] / s),
                        F(fb.fbkwhMi[m, f, 0] / s), F(fb.fbTotCost[m, f, 0]), F(fb.fbAvCost[m, f, 0]), shares.ToString().Trim()));
                }
            }
        }

        /// <summary>
        /// The share of the vehicle's sales whose last pack is j, when its last pack is last.
        /// </summary>
        private static double AtPack(M.Vehicle v, int last, int j)
        {
            // With SFx row 2 holding 1, 0.8 and 0.6, the shares are 0.2 at pack 0, 0.2 at pack 1
            // and 0.6 at pack 2, which add up to 1.
            return v.TechPackSFx[last, j] - (j < last ? v.TechPackSFx[last, j + 1] : 0);
        }

        /// <summary>
        /// Tech Pack Sales file: sales per technology, from the matrix [typeNo, pack, tech] that
        /// says which techs each pack holds.
        /// </summary>
        private void TechPackSales(double[,,] techPacks, List<M.Vehicle> cars, List<M.Vehicle> trucks)
        {
            // Without a matrix, no Tech Pack Sales rows are written for this cycle.
            if (techPacks == null) return;
            int nt = techPacks.GetLength(2);
            double[] sales = new double[nt];
            List<M.Vehicle> all = new List<M.Vehicle>(cars);
            all.AddRange(trucks);
            foreach (M.Vehicle v in all)
            {
                // Skips the placeholders, which have no packs, and types outside the matrix.
                if (v.TechPacks.Count == 0 || v.typeNo < 0 || v.typeNo >= techPacks.GetLength(0)) continue;
                int last = v.GetLastTechPack(v.TechPacks);
                // Pack 0 and tech column 0 are skipped, and packs beyond the matrix are ignored.
                for (int j = 1; j <= last && j < techPacks.GetLength(1); j++)
                {
                    for (int t = 1; t < nt; t++)
                    {
                        // A matrix value of 1 credits the tech with all sales ending at pack j:
                        // 1000 sales with a 0.6 share add 600.
                        sales[t] += v.cycleSales[cy] * AtPack(v, last, j) * techPacks[v.typeNo, j, t];
                    }
                }
            }
            Dictionary<int, string> techNames = new Dictionary<int, string>();
            foreach (DataRow r in DA.DataHandler.dsVGHG.TechList.Rows)
            {
                // Names are keyed by Tech number; rows without a Tech are skipped.
                if (r["Tech"] != DBNull.Value) techNames[Convert.ToInt32(r["Tech"])] = r["Name"].ToString();
            }
            for (int t = 1; t < nt; t++)
            {
                string name;
                // A tech is listed when it has a name or sales; one without a name gets an empty
                // name cell.
                if (techNames.TryGetValue(t, out name) || sales[t] > 0) tpSales.AppendLine(Row(cy, t, name, F(sales[t])));
            }
        }

        /// <summary>
        /// Target.TrgCar/TrgTruck of this scenario and cycle (a row is added when there is none).
        /// </summary>
        private void StoreTargets(double car, double truck)
        {
            // Looks for a live row of this scenario and cycle; deleted rows are skipped, and
            // values ToInt cannot read compare as -1.
            DataTable t = DA.DataHandler.dsVGHG.Target;
            DataRow row = null;
            foreach (DataRow r in t.Rows)
            {
                if (r.RowState != DataRowState.Deleted && DA.DataHandler.ToInt(r["ScenarioID"], -1) == sid && DA.DataHandler.ToInt(r["Cycle"], -1) == cy)
                {
                    row = r;
                    break;
                }
            }
            if (row == null)
            {
                row = t.NewRow();
                foreach (DataColumn c in t.Columns)
                {
                    // Double columns start at 0 so the new row's numbers are not left null.
                    if (c.DataType == typeof(double)) row[c] = 0.0;
                }
                row["ScenarioID"] = sid;
                row["Cycle"] = cy;
                t.Rows.Add(row);
            }
            // Only the two target columns are overwritten in an existing row.
            row["TrgCar"] = car;
            row["TrgTruck"] = truck;
        }

        /// <summary>
        /// The log always; the other text files as the Log menu switches say, and only while
        /// de_activate_text_files is "n".
        /// </summary>
        private void WriteFiles(bool ccmIterate, bool all)
        {
            string name = sc != null && sc.name != null ? sc.name : "Scenario" + sid;
            // The scenario name is cut to 24 characters for the file names.
            if (name.Length > 24) name = name.Substring(0, 24);
            // With ccmIterate, the pass is added in three digits: pass 3 gives name-003.log.
            string pre = (DA.Scenario.scenarioPath ?? "") + name + (ccmIterate ? "-" + pass.ToString("000") : "");
            try
            {
                Write(pre + ".log", log);
                // The other files need a full run and the switch set to "n"; otherwise only the
                // log is written.
                if (!all || !On(Settings.Default.de_activate_text_files, "n")) return;
                if (On(Settings.Default.log_results, "y")) Write(pre + "-Results.txt", results);
                if (On(Settings.Default.log_cycleresults, "y")) Write(pre + "-CycleResults.txt", cycleRes);
                if (On(Settings.Default.log_vhfinal, "y")) Write(pre + "-VH1.txt", vh1);
                if (On(Settings.Default.log_vhsteps, "y")) Write(pre + "-VH2.txt", vh2);
                if (On(Settings.Default.log_techpacksales, "y")) Write(pre + "-TechPackSales.txt", tpSales);
                if (On(Settings.Default.log_techpacksfx, "y")) Write(pre + "-TechPackSFx.txt", sfx);
                if (On(Settings.Default.log_vehsteps, "y")) Write(pre + "-VehicleSteps.txt", steps);
                if (On(Settings.Default.log_ArrayValues, "y")) Write(pre + "-ArrayValues.txt", arrays);
            }
            catch (Exception e)
            {
                // An error ends writing at that file, so later files are skipped; it is reported
                // as severe instead of being rethrown.
                Flags.Severe = true;
                TraceLogger.l.TraceError("Driver: could not write " + pre + ".*: " + e.Message);
            }
        }

        /// <summary>
        /// Each file gets its own Logger, and Clear is called before the text is written.
        /// </summary>
        private static void Write(string file, StringBuilder text)
        {
            Logger lg = new Logger();
            lg.file = file;
            lg.Clear();
            lg.WriteToTextFile(text.ToString());
        }

        /// <summary>
        /// Trims and lower-cases the setting before comparing, so " Y " matches "y"; null never
        /// matches.
        /// </summary>
        private static bool On(string setting, string value)
        {
            return setting != null && setting.Trim().ToLower() == value;
        }

        /// <summary>
        /// Returns a list holding only the index-0 placeholder vehicle, the shape the vehicle loops
        /// here expect.
        /// </summary>
        private static List<M.Vehicle> Placeholder()
        {
            return new List<M.Vehicle> { new M.Vehicle() };
        }

        /// <summary>
        /// Drops the placeholder at index 0; the list must hold at least that one item, since
        /// GetRange throws on a negative count.
        /// </summary>
        private static List<M.Vehicle> Rest(List<M.Vehicle> vs)
        {
            return vs.GetRange(1, vs.Count - 1);
        }

        private static StringBuilder Head(string header)
        {
            return new StringBuilder(header + Environment.NewLine);
        }

        /// <summary>
        /// Joins cells with tabs into one line without a newline; callers add it with AppendLine.
        /// </summary>
        private static string Row(params object[] cells)
        {
            return string.Join("\t", cells);
        }

        /// <summary>
        /// Formats with two decimals, a dot and no grouping in any culture: 1234.5 gives 1234.50.
        /// </summary>
        private static string F(double d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// NaN stands for a blank value: Num(NaN, 0.1) is 0.1, and any other value is kept.
        /// </summary>
        private static double Num(double d, double blank)
        {
            return double.IsNaN(d) ? blank : d;
        }

    }
}
