using System;
using System.Collections.Generic;
using Common;
using DA = DataAccess;

namespace Model
{
    /// <summary>
    /// Derives from the data-access Manufacturer; arrays such as TotTechCost, carTechCost and
    /// trkTechCost come from the base class, and vehicle lists used here keep a placeholder at
    /// index 0, so every loop starts at 1.
    /// </summary>
    public class Manufacturer : DataAccess.Manufacturer
    {
        #region Declarations
        private const int FWT = 0;
        private const int USU = 0;
        private const int ORG = 1;
        private const int NEW = 2;
        private const int TRF = 3;
        private const int SWT = 5;

        private const int nfleet = 3;  // number of fleets -- normally: car,truck,all
        private const int CARF = 0; // fleet index for car
        private const int TRKF = 1; // fleet index for truck
        private const int ALLF = 2; // fleet index for all

        private bool _isTargetMet;
        private bool _isOverComply;
        private bool _AllPacksUsed;

        private Fuel fuel;
        private int fuelCount;

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor that initializes the object with defaults
        /// </summary>
        public Manufacturer()
        {
            fuel = new Model.Fuel();

            fuelCount = fuel.Count;

            // Reset runs after fuelCount is set, so its loop clears every fuel slot of
            // TotTechCost.
            Reset();
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        /// <param name="name">Manufacturer Name</param>
        /// <param name="cy">Manufacturing Cycle: Not used.</param>
        public Manufacturer(string name, int cy)
        {
            this.name = name;

            // Reset runs here before fuel is created, so fuelCount is still 0 and only
            // TotTechCost[0] is cleared.
            Reset();

            // Initially assume FC cost components are zero because there are no FC Vehicles

            fuel = new Model.Fuel();
            fuelCount = fuel.Count;
            // The bound is inclusive because cost arrays keep slot 0 for the all-fuel total and
            // slots 1..fuelCount per fuel; with fuelCount 5 this clears indices 0 through 5.
            for (int fi = 0; fi <= fuelCount; fi++)
            {
                carTechCost[fi] = 0;
                trkTechCost[fi] = 0;
            }
        }
        #endregion

        #region Object methods

        /// <summary>
        /// Get the associated set of vehicles for a specific manufacturer
        /// and fleet type.  The vehicles are usually assuming a particular cycle year.
        /// </summary>
        /// <param name="sid">scenario ID</param>
        /// <param name="mfr">Manufacturer</param>
        /// <param name="fleetType">Fleet type: C=Car, T=Truck, A=All</param>
        /// <param name="cy">Cycle Year</param>
        /// <returns></returns>
        public List<Vehicle> GetVehicles(int sid, string mfr, string fleetType, int cy)
        {
            // Declare a list of vehicles
            List<Vehicle> vehicles = new List<Vehicle>();
            // Add a null vehicle first since the array is 1 based
            vehicles.Add(new Model.Vehicle());

            // Get all the vehicle indexes for the manufacturer and fleet type
            this.GetVehicleIDs(sid, mfr, fleetType);
            // Iterate through each vehicle index
            for (int i = 1; i < this.VehicleIDs.Length; i++)
            {
                // VehicleIDs is filled by GetVehicleIDs and read from index 1, matching the
                // placeholder at index 0 of the returned list.
                int indexNo = this.VehicleIDs[i];
                // Create new vehicle
                Vehicle v = new Model.Vehicle();
                // Get vehicle based on the indexNo, cycleyear and simulation phase (compliance)
                v.GetById(indexNo, cy, (int)DA.Enumerations.SimulationPhase.Compliance);
                // Add it to the vehicle list
                vehicles.Add(v);
            }
            // The result always holds at least the placeholder vehicle, so Count == 1 means no
            // real vehicles.
            return vehicles;
        }

        /// <summary>
        /// Find the top vehicle in the list of set of vehicle.
        /// </summary>
        /// <param name="vehicles">List of vehicles on which to operate</param>
        /// <returns>index corresponding to the top vehicle</returns>
        public int FindTopVehicle(List<Vehicle> vehicles)
        {
            // Indexed like the vehicle list; slot 0 is never filled and stays 0.
            double[] tarfs = new double[vehicles.Count];
            for (int vi = 1; vi < vehicles.Count; vi++)
            {
                int packCount = vehicles[vi].TechPacks.Count;

                // Tech pack 0 is skipped; a TARF of -1 marks a pack that cannot be chosen, and the
                // first unused eligible pack is taken in list order.
                int ti = -1; //index of the next highest non-used TechPack, {compliance simulation phase}

                //find next non-used tech pack
                for (int t = 1; t < packCount; t++)
                {
                    if (!vehicles[vi].TechPacks[t].Used && vehicles[vi].TechPacks[t].TARF != -1)
                    {
                        ti = t;
                        break;
                    }
                }
                if (ti > 0)
                {
                    tarfs[vi] = vehicles[vi].TechPacks[ti].TARF;
                }
                else
                {
                    vehicles[vi].AllPacksUsed = true;
                    // A vehicle with nothing left gets a very large TARF so it only wins when
                    // every vehicle is exhausted; the caller can detect that through
                    // AreAllPacksUsed.
                    tarfs[vi] = 1e+11;
                }
            }

            // find the vehicle with the min TARF
            double mintarf = tarfs.Length > 1 ? tarfs[1] : 0;
            int topindex = -1; // index of the top vehicle
            for (int i = 1; i < tarfs.Length; i++)
            {
                // Using <= means that on ties the last vehicle with the minimum wins. If the list
                // holds only the placeholder, -1 is returned.
                if (tarfs[i] <= mintarf)
                {
                    mintarf = tarfs[i];
                    topindex = i;
                }
            }
            return topindex;
        }

        /// <summary>
        /// Returns true for a list holding only the placeholder, since no vehicle is checked.
        /// </summary>
        public bool AreAllPacksUsed(List<Vehicle> vehicles)
        {
            bool retVal = true;
            for (int vi = 1; vi < vehicles.Count; vi++)
            {
                Vehicle v = vehicles[vi];
                if (!v.AllPacksUsed)
                {
                    retVal = false;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Resets variables to their default values
        /// </summary>
        public void Reset()
        {
            this._isTargetMet = false;
            this._isOverComply = false;
            this.AllPacksUsed = false;

            for (int fi = 0; fi <= fuelCount; fi++)
            {
                TotTechCost[fi] = 0;
            }
        }
        /// <summary>
        /// Compute the total sales for the manufacturer for specified cycle year, from the given vehicles
        /// </summary>
        /// <param name="vehicles">Vehicles from this manufacturer</param>
        /// <param name="cy"></param>
        /// <returns></returns>
        public double TotalSales(List<Vehicle> vehicles, int cy , int fi)
        {
            double tsl = 0;
            for (int i = 1; i < vehicles.Count; i++)
            {
                Vehicle v = vehicles[i];
                // Uses the last element of TechPacks as the current pack, not GetLastTechPack as
                // the other totals do.
                int lastTPindex = v.TechPacks.Count - 1;
                        
                for (int j = 0; j <= lastTPindex; j++)
                {
                    
                    int ifu = v.fuel.GetIndex((v.TechPacks[j].fuelType));                 
                    // A vehicle's sales are split across packs 0..last by the share row
                    // TechPackSFx[last, j]; only shares whose pack fuel maps to fi are added.
                    // Example: sales 1000, shares 0.7 and 0.3 on two fuels give 700 and 300.
                    if(ifu == fi) tsl += v.cycleSales[cy] * v.TechPackSFx[lastTPindex, j];
                }
            }
            return tsl;
        }

        /// <summary>
        /// Compute total VMT sales for the manufacturer for specified cycle year, from the given vehicles
        /// </summary>
        /// <param name="vehicles">Vehicles from this manufacturer</param>
        /// <param name="cy"></param>
        /// <returns></returns>
        public double TotalSalesVMT(List<Vehicle> vehicles, int cy)
        {
            // Slot 0 collects the all-fuel total after the per-fuel slots are filled below.
            double[] tsl = new double[(fuelCount) + 1];
            for (int i = 1; i < vehicles.Count; i++)
            {
                VehicleUse vu = new Model.VehicleUse();
                Vehicle v = vehicles[i];
                int lastTPindex = v.GetLastTechPack(v.TechPacks);

                for (int j = 0;  j <= lastTPindex; j++)
                {

                    int ifu = fuel.GetIndex((v.TechPacks[j].fuelType));
                    // Any fleet type other than "C" is weighted with truck VMT.
                    if (v.fleetType == "C")
                    {
                        tsl[ifu] += v.cycleSales[cy] * (vu.totCarVMT) * v.TechPackSFx[lastTPindex, j];
                    }
                    else
                    {
                        tsl[ifu] += v.cycleSales[cy] * (vu.totTruckVMT) * v.TechPackSFx[lastTPindex, j];
                    }
                }
            }

            for (int i = 1; i <= fuelCount; i++) //sum fuel types
            {
                // Folding slots 1..fuelCount into slot 0 gives the VMT-weighted sales over all
                // fuels, e.g. 600 + 400 = 1000.
                tsl[0] = tsl[0] + tsl[i];
            }

            return tsl[0];
        }

        /// <summary>
        /// Compute the average CO2 for the manufacturer using the specified CO2 metric, for the specified cycle year.
        /// Note that the simple arithmetic mean is used to compute the average.
        /// </summary>
        /// <param name="vehicles">Vehicles from manufacturer</param>
        /// <param name="cy">Cycle Year in which vehicles are simulated -- used to get sales projection</param>
        /// <param name="co2Flag">CO2 Metric flag: TT=Target Test, TP=Test Procedure, CR=Certification, GD=Gasoline-equivalent Distance, RF=Realworld</param>
        /// <returns></returns>
        public double ComputeAvgCo2(List<Vehicle> vehicles, int fi, int cy, string co2Flag)
        {
            double tco2 = 0; // total CO2
            double tsl = 0; // total sales
            double avgco2 = 0;
            double ssco2 = 0;
            // Comparison is case-insensitive; an unrecognised flag leaves ssco2 at its last value,
            // which is 0 for the first vehicle.
            co2Flag = co2Flag.ToLower();
            for (int i = 1; i < vehicles.Count; i++)
            {
                Vehicle v = vehicles[i];
                int lastTPindex = v.GetLastTechPack(v.TechPacks);
                if (co2Flag.Equals("tt"))
                {
                    // The cr and rf metrics are not split by fuel, so fi is ignored for them.
                    ssco2 = v.cycleSales[cy] * v.Co2t[lastTPindex, SWT, fi];
                }
                else if (co2Flag.Equals("tp"))
                {
                    ssco2 = v.cycleSales[cy] * v.tpCo2t[lastTPindex, SWT, fi];
                }
                else if (co2Flag.Equals("gd"))
                {
                    ssco2 = v.cycleSales[cy] * v.gdCo2t[lastTPindex, SWT, fi];
                }
                else if (co2Flag.Equals("cr"))
                {
                    ssco2 = v.cycleSales[cy] * v.crCo2t[lastTPindex, SWT];
                }
                else if (co2Flag.Equals("rf"))
                {
                    ssco2 = v.cycleSales[cy] * v.rfCo2t[lastTPindex, SWT];
                }
                tsl += v.cycleSales[cy];
                tco2 += ssco2;
            }
            // With no sales the average stays 0 instead of dividing by zero.
            if (tsl > 0)
            {
                avgco2 = tco2 / tsl;
            }
            return avgco2;
        }

        /// <summary>
        /// Sales-weighted average of kWh per mile at the vehicles' current packs for fuel fi;
        /// returns 0 when total sales are 0.
        /// </summary>
        public double ComputeAvgkWhmi(List<Vehicle> vehicles, int fi, int cy)
        {
            double totKWhMi = 0; // total kWh/mi
            double tsl = 0; // total sales
            double avgKWhMi = 0;
            double ssco2 = 0;
            double kWmi = 0;
            Fuel f = new Fuel();
            for (int i = 1; i < vehicles.Count; i++)
            {
                Vehicle v = vehicles[i];
                int lastTPindex = v.GetLastTechPack(v.TechPacks);
                kWmi = 0;
                kWmi = v.cycleSales[cy] * v.kWhMi[lastTPindex, SWT, fi];
                tsl += v.cycleSales[cy];
                totKWhMi += kWmi;
            }
            if (tsl > 0)
            {
                avgKWhMi = totKWhMi / tsl;
            }
            return avgKWhMi;
        }

        /// <summary>
        /// Calculate the average CO2 for this manufacturer given the CO2 average for all its vehicles,
        /// a specific vehicle, and all other vehicles.  Used to compute the adjusted average CO2 for a
        /// manufacturer where one of its vehicles is changed to have a different MNP than its current one.
        /// </summary>
        /// <param name="Co2avg_p">CO2 Avg for all manufacturer's vehicles</param>
        /// <param name="v">Specific vehicle that is changed</param>
        /// <param name="vehicles">All other vehicles. Note: this number will be cnt-1, where cnt is the number of vehicles for
        /// the manufacturer.</param>
        /// <param name="cy">CY -- used in getting sales</param>
        /// <returns>Adjusted Co2avg for this manufacturer.</returns>
        public double CalculateAvgCo2(double Co2avg_p, Vehicle v, List<Vehicle> vehicles, int cy)
        {
            double co2avg = 0;
            double tots = 0, totco2 = 0;
            for (int i = 1; i < vehicles.Count; i++)
            {
                Vehicle other = vehicles[i];
                tots += other.cycleSales[cy]; // total sales all vehicles
                int lastTPindex = other.GetLastTechPack(other.TechPacks);
                totco2 += other.cycleSales[cy] * other.Co2t[lastTPindex, SWT, 0];
            }
            int po = v.GetLastTechPack(v.TechPacks);
            int pl = v.GetPrevTechPack(po, v.TechPacks);
            double tpco2 = 0;
            // Change in the vehicle's CO2 from its previous pack to its current one. The vehicle's
            // sales weight removes that change from the prior average: Co2avg_p 250, tots 1000,
            // change 20, sales 100 gives (250000 - 2000) / 1000 = 248.
            tpco2 = (v.Co2t[pl,SWT,0] - v.Co2t[po,SWT,0]);
            // Returns 0 when total sales are 0; the totco2 total computed above does not affect the
            // returned value.
            if (tots > 0) co2avg = ((Co2avg_p * tots) - (tpco2 * (v.cycleSales[cy]))) / tots;
            if (tots > 0) totco2 /= tots;
            return co2avg;
        }
        public double CalculateAvgkWhmi(double kWhMiavg_p, Vehicle v, List<Vehicle> vehicles, int cy, int fi)
        {
            double kwhmi_avg = 0;
            double tots = 0;
            for (int i = 1; i < vehicles.Count; i++)
            {
                Vehicle other = vehicles[i];
                tots += other.cycleSales[cy]; // total sales all vehicles
            }
            Fuel fuel = new Fuel();
            int po = v.GetLastTechPack(v.TechPacks);
            int pl = v.GetPrevTechPack(po, v.TechPacks);
            double tpkWhMi = 0;
            tpkWhMi = (v.kWhMi[pl, SWT, fi] - v.kWhMi[po, SWT, fi]);
            // Same adjustment as CalculateAvgCo2 for kWh per mile in fuel fi; returns 0 when total
            // sales are 0.
            if (tots > 0) kwhmi_avg = ((kWhMiavg_p * tots) - (tpkWhMi * v.cycleSales[cy])) / tots;
            return kwhmi_avg;
        }
        public double Compute2FWAvgCo2(List<Vehicle> cars, double carCo2avg, List<Vehicle> trucks, double trkCo2avg, int cy)
        {
            VehicleUse vu = new Model.VehicleUse();

            double Co2avg = 0;
            double c1 = 0;
            for (int i = 1; i < cars.Count; i++)
            {
                c1 += cars[i].cycleSales[cy];
            }
            c1 = c1 * vu.totCarVMT;
            double c2 = 0;
            for (int i = 1; i < trucks.Count; i++)
            {
                c2 += trucks[i].cycleSales[cy];
            }
            c2 = c2 * vu.totTruckVMT;
            // Car and truck averages are weighted by sales times lifetime VMT, e.g. weights 2 and
            // 1 with averages 240 and 300 give 260. With no sales in either fleet this divides 0
            // by 0.
            Co2avg = ((c1 * carCo2avg) + (c2 * trkCo2avg)) / (c1 + c2);
            return Co2avg;
        }
        /// <summary>
        /// Same VMT weighting as Compute2FWAvgCo2, applied to kWh per mile.
        /// </summary>
        public double Compute2FWAvgkWhMi(List<Vehicle> cars, double carkWhMiavg, List<Vehicle> trucks, double trkkWhMiavg, int cy)
        {
            VehicleUse vu = new Model.VehicleUse();

            double kWhMiAvg = 0;
            double c1 = 0;
            for (int i = 1; i < cars.Count; i++)
            {
                c1 += cars[i].cycleSales[cy];
            }
            c1 = c1 * vu.totCarVMT;
            double c2 = 0;
            for (int i = 1; i < trucks.Count; i++)
            {
                c2 += trucks[i].cycleSales[cy];
            }
            c2 = c2 * vu.totTruckVMT;
            kWhMiAvg = ((c1 * carkWhMiavg) + (c2 * trkkWhMiavg)) / (c1 + c2);
            return kWhMiAvg;
        }

        /// <summary>
        /// Set whether the paramter values indicate that the target is met.
        /// </summary>
        /// <param name="actual"></param>
        /// <param name="target"></param>
        public void IsTargetMet(double actual, double target)
        {
            //round off to two decimal places
            target = Math.Round(target, 2);
            actual = Math.Round(actual, 2);

            // Both values are rounded to two places first, so differences below 0.005 do not
            // count. Over-compliance means being at least 1 unit under the target.
            this._isTargetMet = actual <= target ? true : false;
            this._isOverComply = target - actual >= 1 ? true : false;
        }

        public bool IsFleetLowLimMet(double actual, double lowLim)
        {
            bool isFleetLowLimMet = false;

            //round off to two decimal places
            lowLim = Math.Round(lowLim, 2);
            actual = Math.Round(actual, 2);
            isFleetLowLimMet = actual <= lowLim ? true : false;
            return isFleetLowLimMet;
        }

        public bool IsFleetOverComply(double actual, double target)
        {
            bool isFleetOverComply = false;

            //round off to two decimal places
            target = Math.Round(target, 2);
            actual = Math.Round(actual, 2);
            isFleetOverComply = target - actual >= 1 ? true : false;
            return isFleetOverComply;
        }

        /// <summary>
        /// Calculate adjusted value of CO2 for low volume manufacturer.
        /// </summary>
        /// <param name="vehicles">overall vehicle list</param>
        /// <param name="lv">low volume vehicle</param>
        /// <param name="target">target value</param>
        /// <param name="cy">cycle year</param>
        /// <returns></returns>
        public double CalculateAdjCo2(List<Vehicle> vehicles, Vehicle lv, double target, int cy)
        {
            double adjCo2 = 0;
            double tots = 0, totco2 = 0;
            // Compares with indexNo, so the match does not need to be the same object. FindIndex
            // returns -1 if nothing matches, and vehicles[-1] below would then throw.
            int indx = vehicles.FindIndex(vh => vh.indexNo == lv.indexNo);
            for (int i = 1; i < vehicles.Count; i++)
            {
                if (i != indx)
                {
                    Vehicle other = vehicles[i];
                    int lastTPindex = other.GetLastTechPack(other.TechPacks);
                    totco2 += vehicles[i].cycleSales[cy] * vehicles[i].Co2t[lastTPindex, SWT, 0];
                }
                tots += vehicles[i].cycleSales[cy];
            }

            // Solves for the CO2 the given vehicle needs so the sales-weighted average equals
            // target: target 250, tots 1000, others' CO2 total 225000, sales 100 gives (250000 -
            // 225000) / 100 = 250.
            adjCo2 = ((target * tots) - totco2) / (vehicles[indx].cycleSales[cy]);

            return adjCo2;
        }

        public double CalculateAdjCo2(List<Vehicle> vehicles, Vehicle lv, int np, double[,] Co2avg, int cy, int fi)
        {
            double adjCo2 = 0;
            double tots = 0;
            for (int i = 1; i < vehicles.Count; i++)
            {
                tots += vehicles[i].cycleSales[cy];
            }
            TechPack tp = new TechPack();
            int prv = lv.GetPrevTechPack(np, lv.TechPacks);
            // Rows 1 and 2 of Co2avg are used here; the result is the gap between them for fuel
            // fi.
            double co2WT = (Co2avg[2, fi] - Co2avg[1, fi]);// for a vehicle, the C02ww is diff btw car and truck... so use C02WT difference.
            // Spreads that gap over all sales onto this vehicle and adds the CO2 of its pack
            // before np. The tp local above is not used.
            adjCo2 = ((co2WT * tots) + (lv.Co2t[prv, SWT, fi] * lv.cycleSales[cy])) / (lv.cycleSales[cy]);
            return adjCo2;
        }
        /// <summary>
        /// Compute the adjusted CO2 average given the overall allTarget and the specific CarTarget, CarCO2avg, TruckTarget, TruckCO2avg, fleetType and CY
        /// </summary>
        /// <param name="allTarget"></param>
        /// <param name="cars"></param>
        /// <param name="carTarget">Not used.</param>
        /// <param name="carCo2avg"></param>
        /// <param name="trucks"></param>
        /// <param name="trkTarget">Not used.</param>
        /// <param name="trkCo2avg"></param>
        /// <param name="fleetType"></param>
        /// <param name="cy"></param>
        /// <returns></returns>
        public double ComputeAdjustedCo2avg(double allTarget, List<Vehicle> cars, double carTarget, double carCo2avg, List<Vehicle> trucks, double trkTarget, double trkCo2avg, String fleetType, int cy)
        {
            double adjCo2avg = 0;
            VehicleUse vu = new Model.VehicleUse();

            // Compute totals
            double s1 = 0;
            for (int i = 1; i < cars.Count; i++)
            {
                s1 += cars[i].cycleSales[cy] * vu.totCarVMT;
            }
            double s2 = 0;
            for (int i = 1; i < trucks.Count; i++)
            {
                s2 += trucks[i].cycleSales[cy] * vu.totTruckVMT;
            }

            // Solves for the average one fleet needs so the VMT-weighted fleet meets allTarget,
            // given the other fleet's average. Any other fleetType returns 0. Dividing by s1 or s2
            // breaks if that fleet has no sales.
            switch (fleetType)
            {
                case "C":
                    adjCo2avg = ((allTarget * (s1 + s2)) - (trkCo2avg * s2)) / s1;
                    break;
                case "T":
                    adjCo2avg = ((allTarget * (s1 + s2)) - (carCo2avg * s1)) / s2;
                    break;
            }
            return adjCo2avg;
        }
        #endregion

        #region Object properties

        /// <summary>
        /// returns true if the manufacturer has all its TPs used. Otherwise, false.
        /// </summary>
        public bool AllPacksUsed
        {
            get { return _AllPacksUsed; }
            set { _AllPacksUsed = value; }
        }

        /// <summary>
        /// Returns TRUE if the targets are met; FALSE otherwise.
        /// </summary>
        public bool isTargetMet
        {
            get { return this._isTargetMet; }
        }

        public bool isOverComply
        {
            get { return this._isOverComply; }
        }
        #endregion
    }
}
