/*
 * Loads one vehicle's record by id from the shared dataset in DataHandler.dsCCM into per-cycle
 * arrays, then derives its CO2 targets and discounted fuel costs and savings. GetById does all of
 * the loading and computing in one pass. It copies row values into the arrays, picks car or truck
 * targets and a VMT-by-age vector from the fleet type, and sums fuel cost over the payback years
 * and over the full discount horizon. The utility, share, sales and revenue arrays are public and
 * are not written here.
 */
using System;
using System.IO;

namespace CCMDataAccess
{
    /// <summary>
    /// Vehicles sort by VehId through CompareTo, so a sorted collection follows database id order.
    /// </summary>
    public class Vehicle : IComparable<Vehicle>
    {
        /// <summary>
        /// Every per-cycle array has NumCycles + 1 slots so a cycle number can be used directly as
        /// the index. All loops here start at 1, which leaves slot 0 unused.
        /// </summary>
        private double[] _baselinePrice=new double[GlobalPar.NumCycles+1];
        private double[] _baselineMPG=new double[GlobalPar.NumCycles+1];
        private double[] _baselineSales=new double[GlobalPar.NumCycles+1];
        private double[] _MPG=new double[GlobalPar.NumCycles+1];
        private double[] _RPE=new double[GlobalPar.NumCycles+1];

        /// <summary>
        /// GetById fills Co2Target, and copies BaselineCo2 and Co2 from the row. The fuel arrays
        /// are built by adding into their initial zeros.
        /// </summary>
        public double[] BaselineCo2=new double[GlobalPar.NumCycles+1];
        public double[] Co2=new double[GlobalPar.NumCycles+1];
        public double[] Co2Target=new double[GlobalPar.NumCycles+1]; 
        public double[] Constant=new double[GlobalPar.NumCycles+1];
        public double[] BaselineShare=new double[GlobalPar.NumCycles+1];
        public double[] BaselineRevenue = new double[GlobalPar.NumCycles+1];
        public double[] BaselineConditionalShare = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineUtility = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Utility = new double[GlobalPar.NumCycles+1];
        public double[] ExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineFuelCost = new double[GlobalPar.NumCycles + 1];
        public double[] FuelCost = new double[GlobalPar.NumCycles + 1];
        public double[] FuelSaving = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineFuelCost2 = new double[GlobalPar.NumCycles + 1];
        public double[] FuelCost2 = new double[GlobalPar.NumCycles + 1];
        public double[] FuelSaving2 = new double[GlobalPar.NumCycles + 1];
        public double[] TotBaselineFuelCost = new double[GlobalPar.NumCycles + 1];
        public double[] TotFuelCost = new double[GlobalPar.NumCycles + 1];
        public double[] TotFuelSaving = new double[GlobalPar.NumCycles + 1];
        public double[] PriceChange = new double[GlobalPar.NumCycles + 1];
        public double[] SalesChange = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        public double[] ConditionalShare = new double[GlobalPar.NumCycles + 1];
        public double[] Share = new double[GlobalPar.NumCycles+ 1];
        public double[] Revenue = new double[GlobalPar.NumCycles+1];

        private int _vehId;
        private string _mfr;
        private string _namePlate;
        private string _model;
        private int _classId;
        private string _EPAclass;
        private string _fleetType;
        private string _fuelType;
        private double _footPrint;
        private double _internalVolume;

        public double PriceSlope;
        public double RealElasticity;

        /// <summary>
        /// GetById assigns VMT from VehicleUse by fleet type. The fuel loops index it by vehicle
        /// age i from 1, so it must reach at least the largest age they use.
        /// </summary>
        public double[] VMT;  //VMT by age vector
        public double totVMT;

        public int VehId
        {
            get { return _vehId; }
            set { _vehId = value; }
        }
        public string Mfr
        {
            get { return _mfr; }
            set { _mfr = value; }
        }
        public string NamePlate
        {
            get { return _namePlate; }
            set { _namePlate = value; }
        }
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }
        public int ClassId
        {
            get { return _classId; }
            set { _classId = value; }
        }
        public string EPAclass
        {
            get { return _EPAclass; }
            set { _EPAclass = value; }
        }
        public string FleetType
        {
            get { return _fleetType; }
            set { _fleetType = value; }
        }
        public string FuelType
        {
            get { return _fuelType; }
            set { _fuelType = value; }
        }
        public double FootPrint
        {
            get { return _footPrint; }
            set { _footPrint = value; }
        }
        public double[] BaselinePrice
        {
            get { return _baselinePrice; }
            set { _baselinePrice = value; }
        }
        public double[] BaselineMPG
        {
            get { return _baselineMPG; }
            set { _baselineMPG = value; }
        }
        public double[] BaselineSales
        {
            get { return _baselineSales; }
            set { _baselineSales = value; }
        }
        public double[] MPG
        {
            get { return _MPG; }
            set { _MPG = value; }
        }
        public double[] RPE
        {
            get { return _RPE; }
            set { _RPE = value; }
        }
        public double InternalVolume
        {
            get { return _internalVolume; }
            set { _internalVolume = value; }
        }

        /// <summary>
        /// If no row has this id, none of the row fields change. The targets and fuel sums are
        /// still computed, and they then use whatever FleetType and MPG values the object already
        /// held.
        /// </summary>
        public void GetById(Int32 Id)
        {
            CCMData.VehicleRow Veh = DataHandler.dsCCM.Vehicle.FindByVehId(Id);
            if (Veh != null)
            {
                _vehId = Id;
                _mfr = Veh.Mfr;
                _model = Veh.Model;
                _classId = Veh.ClassId;
                _fleetType = Veh.FleetType;
                // The row holds a single value per column, so the same number is copied into every
                // cycle's slot. An empty cell (DBNull prints as an empty string) leaves the slot
                // at its old value. Non-numeric text makes Double.Parse throw out of the method.
                for (int i = 1; i < _baselineSales.Length; i++)
                {
                    string colName = "BaselineSales";
                    if (!string.IsNullOrEmpty(Veh[colName].ToString()))
                        _baselineSales[i] = Double.Parse(Veh[colName].ToString());
                    colName = "BaselinePrice";
                    if (!string.IsNullOrEmpty(Veh[colName].ToString()))
                        _baselinePrice[i] = Double.Parse(Veh[colName].ToString());
                    colName = "BaselineMPG";
                    if (!string.IsNullOrEmpty(Veh[colName].ToString()))
                        _baselineMPG[i] = Double.Parse(Veh[colName].ToString());
                    if (!string.IsNullOrEmpty(Veh.BaselineCO2.ToString()))
                        BaselineCo2[i] = Veh.BaselineCO2;
                }
                // The predicted MPG and final CO2 are copied into every cycle the same way as the
                // baseline values.
                for (int i = 1; i < _MPG.Length; i++)
                {
                    string colName = "PredictedMPG";
                    if (!string.IsNullOrEmpty(Veh[colName].ToString()))
                        _MPG[i] = Double.Parse(Veh[colName].ToString());
                    if (!string.IsNullOrEmpty(Veh.FinalCO2.ToString()))
                        Co2[i] = Veh.FinalCO2;
                }
                // The IncrementalCost column fills the RPE array for every cycle.
                for (int i = 1; i < _RPE.Length; i++)
                {
                    string colName = "IncrementalCost";
                    if (!string.IsNullOrEmpty(Veh[colName].ToString()))
                        _RPE[i] = Double.Parse(Veh[colName].ToString());
                }
                _fuelType = Veh.FuelType;
                // FootPrint is stored as text in the row and is parsed only when it is non-empty.
                if (!string.IsNullOrEmpty(Veh.FootPrint))   
                _footPrint = Double.Parse(Veh.FootPrint);
            }
            // NamePlate and EPAclass keep their previous values when the row's text is empty.
            if (Veh != null && !string.IsNullOrEmpty(Veh.NamePlate))   
            _namePlate = Veh.NamePlate;
            if (Veh != null && !string.IsNullOrEmpty(Veh.EPAClass))   
            _EPAclass = Veh.EPAClass;

            for (int i = 1; i <= GlobalPar.NumCycles; i++)
            {
                // Only the exact string "C" selects the car targets. Any other value, including
                // null, falls to the truck targets.
                if (this.FleetType == "C")
                {
                    Co2Target[i] = Target.CarTrg[i];
                }
                else
                {
                    Co2Target[i] = Target.TruckTrg[i];
                }
            }
            //For calculation of fuel saving
            Fuel fuel = new Fuel(this.FuelType);
            //For calculaton of fuel cost
            VehicleUse VehUse = new VehicleUse();
            // Both VMT and totVMT are taken from the same freshly built VehicleUse, so they come
            // from the same car or truck selection.
            VMT= (this.FleetType == "C") ? VehUse.carVMT : VehUse.truckVMT;
            totVMT = (this.FleetType == "C") ? VehUse.totCarVMT : VehUse.totTruckVMT;

            // The flag records that at least one cycle had a zero baseline or predicted MPG. That
            // check also avoids dividing by zero in the cost formulas.
            Boolean zeroMpgFound = false;
            for (int j = 1; j <= GlobalPar.NumCycles; j++)
            {
                // The break leaves only this cycle's payback loop. That cycle's payback costs stay
                // at what was summed so far (zero when MPG is zero), and later cycles are still
                // processed.
                for (int i = 1; i <= GlobalPar.PayPeriod; i++)
                {
                    if ((this.BaselineMPG[j] != 0) && (this.MPG[j] != 0))
                    {
                        // Fuel price is indexed by cycle and year together: cycle j starts at
                        // offset (j - 1) * 5, so j = 2, i = 1 reads fuel.Price[6]. Each year's
                        // cost is price / (MPG * OnRoadDiscount) * VMT for that age * DRx discount
                        // factor, summed over the payback years.
                        this.BaselineFuelCost[j] += fuel.Price[i + (j - 1) * 5] * 1 / (this.BaselineMPG[j] * GlobalPar.OnRoadDiscount) * (VMT[i]) * GlobalPar.DRx[i];
                        this.FuelCost[j] += fuel.Price[i + (j - 1) * 5] * 1 / (this.MPG[j] * GlobalPar.OnRoadDiscount) * (VMT[i]) * GlobalPar.DRx[i];
                        //Cost of fuel (with consumption tax subtracted)
                        this.BaselineFuelCost2[j] += (fuel.Price[i + (j - 1) * 5] - 0.4) * 1 / (this.BaselineMPG[j] * GlobalPar.OnRoadDiscount) * (VMT[i]) * GlobalPar.DRx[i];
                        this.FuelCost2[j] += (fuel.Price[i + (j - 1) * 5] - 0.4) * 1 / (this.MPG[j] * GlobalPar.OnRoadDiscount) * (VMT[i]) * GlobalPar.DRx[i];
                    }
                    else
                    { zeroMpgFound = true; break; }
                }
                // This loop runs over every discount year in DRx, not just the payback period, and
                // uses only the reduced price. Fuel.Price must therefore hold at least (DRx.Length
                // - 1) + (NumCycles - 1) * 5 entries. For example, with DRx.Length 31 and 5 cycles
                // that is index 50. VMT must also reach index DRx.Length - 1. A zero MPG simply
                // skips the terms here.
                for (int i = 1; i < GlobalPar.DRx.Length; i++)
                {
                    if ((this.BaselineMPG[j] != 0) && (this.MPG[j] != 0))
                    {
                        this.TotBaselineFuelCost[j] += (fuel.Price[i + (j - 1) * 5] - 0.4) * 1 / (this.BaselineMPG[j] * GlobalPar.OnRoadDiscount) * (VMT[i]) * GlobalPar.DRx[i];
                        this.TotFuelCost[j] += (fuel.Price[i + (j - 1) * 5] - 0.4) * 1 / (this.MPG[j] * GlobalPar.OnRoadDiscount) * (VMT[i]) * GlobalPar.DRx[i];
                    }

                }
                // A saving is positive when predicted MPG beats baseline. For example, a baseline
                // of 25 and a prediction of 30 give a smaller FuelCost and therefore a positive
                // FuelSaving. Cycles skipped for zero MPG give a saving of zero or a partial one.
                this.FuelSaving[j] = this.BaselineFuelCost[j] - this.FuelCost[j];
                this.FuelSaving2[j] = this.BaselineFuelCost2[j] - this.FuelCost2[j];
                this.TotFuelSaving[j] = this.TotBaselineFuelCost[j] - this.TotFuelCost[j];

            }
            // The zero-MPG condition is thrown and caught inside the method and is only written to
            // the console. Callers get no exception, and the affected cycles keep their zero or
            // partial sums.
            try
            {
                if (zeroMpgFound == true)
                {
                    throw new System.IO.InvalidDataException("Zero MPG value");
                }
            }
            catch (System.IO.InvalidDataException e)
            {
                Console.WriteLine("Exception: Invalid MPG input: {0}", e.Message);
            }
        }

        /// <summary>
        /// Ordering compares only VehId. Two vehicles with the same id compare as equal, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public int CompareTo(Vehicle other)
        {
            return this.VehId.CompareTo(other.VehId);
        }
    }

}
