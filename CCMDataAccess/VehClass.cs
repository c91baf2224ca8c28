/*
 * Builds one vehicle class from its DataHandler.dsCCM row: it loads the class's elasticity and
 * parent id, creates a Vehicle for every linked vehicle row, and sums their baseline sales per
 * cycle. It then gives all its vehicles one common price slope, sets constants so baseline
 * utilities reproduce baseline sales relative to the first vehicle, adds the slope term for each
 * vehicle's RPE less FuelSaving, and converts exp utilities into baseline and current conditional
 * shares. Update redoes the utility and share steps with the slope fixed at construction, and
 * scales the shares by this class's Share, which Lev2 assigns.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace CCMDataAccess
{
    /// <summary>
    /// This class represents one level of vehicle classification,
    /// analogous to cars, CUVs, SUVs, Vans classification.
    /// </summary>
    public class VehClass : IComparable<VehClass>
    {
        /// <summary>
        /// A missing row leaves ClassId 0, ClassName null and no vehicles; ItemCount is then 0 and
        /// all the modelling below is skipped.
        /// </summary>
        public VehClass(int classId)
        {
            //Populate member variables
            var vehClassRow = DataHandler.dsCCM.VehClass.FindByClassId(classId);
            if (vehClassRow != null)
            {
                this._classId = classId;
                this._className = vehClassRow.Name;
                if (!string.IsNullOrEmpty(vehClassRow.Elasticity))
                {
                    // double.Parse throws on non-numeric text; a null or empty Elasticity leaves
                    // the field at 0.
                    this._elasticity = double.Parse(vehClassRow.Elasticity);
                }

                this._lev2Id= vehClassRow.Lev2Id;
            }

            //Populate Vehicle
            CCMData.VehicleRow[] vehicles = vehClassRow == null ? new CCMData.VehicleRow[0] : vehClassRow.GetVehicleRows();
            Vehicle vch;
            foreach (var veh in vehicles)
            {
                vch = new Vehicle();
                // Every linked vehicle is kept, unlike in Lev2, which drops empty classes; each
                // vehicle is loaded by GetById before its BaselineSales are read in the sum below.
                vch.GetById(veh.VehId);
                ChildVehicles.Add(vch);
            }

            //Compute total base sales
            for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
            {
                BaselineSales[cycle] = ChildVehicles.Sum(vh => vh.BaselineSales[cycle]);
            } //end for cycle

            ItemCount = ChildVehicles.Count;
            if (ItemCount > 0)
            {
                //Compute mean price
                double totPrice = 0;
                foreach (var veh in ChildVehicles)
                {
                    // Each vehicle's cycle-1 baseline price is weighted by its cycle-1 baseline
                    // sales; other cycles do not enter MeanPrice.
                    totPrice += veh.BaselinePrice[1] * veh.BaselineSales[1];  //use cycle 1 to initialize priceSlope
                }
                MeanPrice = this.BaselineSales[1] == 0 ? 0.00001 : totPrice / this.BaselineSales[1];
                //Compute elasticity
                double priceSlope = ItemCount < 2.0 ? -0.0001 : Elasticity / (MeanPrice * (1.0 - 1 / ItemCount));
                foreach (Vehicle veh in ChildVehicles)
                {
                    // One slope is shared by every vehicle in the class and is set only here;
                    // Update keeps it unchanged.
                    veh.PriceSlope = priceSlope;
                }
                //Compute utility based on specified price slope, constant, baseline
                Vehicle vchPivot = ChildVehicles.First();
                foreach (Vehicle veh in ChildVehicles)
                {
                    for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        // Constants are log sales ratios to the first vehicle, so the pivot's
                        // constant is 0. Sales of 100 and 300 give constants 0 and ln 3, baseline
                        // exp utilities 1 and 3, and baseline conditional shares 0.25 and 0.75. A
                        // non-pivot vehicle with zero sales gets ln 0, negative infinity, and an
                        // exp utility of 0.
                        veh.Constant[cycle] = Math.Log(veh.BaselineSales[cycle] / vchPivot.BaselineSales[cycle]);
                        veh.PriceChange[cycle] = veh.RPE[cycle] - veh.FuelSaving[cycle];
                        veh.BaselineUtility[cycle] = veh.Constant[cycle];
                        veh.BaselineExpUtility[cycle] = Math.Exp(veh.BaselineUtility[cycle]);
                        // Current utility shifts the constant by slope times (RPE - FuelSaving). A
                        // slope of -0.0001 with RPE 1000 and FuelSaving 400 adds -0.06, which
                        // scales ExpUtility by about 0.942.
                        veh.Utility[cycle] = veh.Constant[cycle] + veh.PriceSlope * (veh.RPE[cycle] - veh.FuelSaving[cycle]);
                        veh.ExpUtility[cycle] = Math.Exp(veh.Utility[cycle]);
                    } //end for cycle
                } //end foreach

                foreach (Vehicle veh in ChildVehicles)
                {
                    for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        // Shares are computed only after the loop above has set every vehicle's
                        // exp utilities, so each cycle's conditional shares sum to 1.
                        veh.BaselineConditionalShare[cycle] = veh.BaselineExpUtility[cycle] / ChildVehicles.Sum(ss => ss.BaselineExpUtility[cycle]);
                        veh.ConditionalShare[cycle] = veh.ExpUtility[cycle] / ChildVehicles.Sum(ss => ss.ExpUtility[cycle]);
                        // this.Share comes from the parent level. When Lev2 builds the class, this
                        // runs before Lev2 assigns the class's Share, so vehicle Share starts at
                        // zero.
                        veh.Share[cycle] = veh.ConditionalShare[cycle] * this.Share[cycle];
                    } //end for
                } //end foreach
            }
        }

        /// <summary>
        /// First() throws on an empty vehicle list; classes held by Lev2 always have at least one
        /// vehicle. PriceSlope and MeanPrice stay as the constructor set them, while RPE and
        /// FuelSaving are read again to pick up new values.
        /// </summary>
        public void Update()
        {
            Vehicle vchPivot = ChildVehicles.First();
            foreach (Vehicle veh in ChildVehicles)
            {
                for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                {
                    veh.Constant[cycle] = Math.Log(veh.BaselineSales[cycle] / vchPivot.BaselineSales[cycle]);
                    veh.PriceChange[cycle] = veh.RPE[cycle] - veh.FuelSaving[cycle];
                    veh.BaselineUtility[cycle] = veh.Constant[cycle];
                    veh.BaselineExpUtility[cycle] = Math.Exp(veh.BaselineUtility[cycle]);
                    veh.Utility[cycle] = veh.Constant[cycle] + veh.PriceSlope * (veh.RPE[cycle] - veh.FuelSaving[cycle]);
                    veh.ExpUtility[cycle] = Math.Exp(veh.Utility[cycle]);
                } //end for cycle
            } //end foreach

            foreach (Vehicle veh in ChildVehicles)
            {
                for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                {
                    veh.BaselineConditionalShare[cycle] = veh.BaselineExpUtility[cycle] / ChildVehicles.Sum(ss => ss.BaselineExpUtility[cycle]);
                    veh.ConditionalShare[cycle] = veh.ExpUtility[cycle] / ChildVehicles.Sum(ss => ss.ExpUtility[cycle]);
                    veh.Share[cycle] = veh.ConditionalShare[cycle] * this.Share[cycle];
                } //end for
            } //end foreach
        }

        /// <summary>
        /// Orders classes by ClassId alone; a null other throws when its ClassId is read.
        /// </summary>
        public int CompareTo(VehClass other)
        {
            return this.ClassId.CompareTo(other.ClassId);
        }

        //Properties============================================================
        private int _classId;
        public int ClassId
        {
            get { return _classId; }
            set { _classId = value; }
        }

        private string _className;
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        private double _elasticity;
        public double Elasticity
        {
            get { return _elasticity; }
            set { _elasticity = value; }
        }

        private string _lev2Id;
        public string Lev2Id
        {
            get { return _lev2Id; }
            set { _lev2Id = value; }
        }

        public double PriceSlope;
        /// <summary>
        /// Vehicle count, held as a double for the slope formula.
        /// </summary>
        public double ItemCount;
        public double MeanPrice;

        //Output (Non-Storable)=================================================
        public double[] Constant = new double[GlobalPar.NumCycles + 1];
        /// <summary>
        /// Arrays hold NumCycles + 1 entries so cycles are indexed from 1 to NumCycles; slot 0
        /// stays unused.
        /// </summary>
        public double[] BaselineSales = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineFootPrint = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineShare = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineConditionalShare = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineUtility = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Utility = new double[GlobalPar.NumCycles + 1];
        public double[] ExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        public double[] FootPrint = new double[GlobalPar.NumCycles + 1];
        public double[] Share = new double[GlobalPar.NumCycles + 1];
        public double[] ConditionalShare = new double[GlobalPar.NumCycles + 1];
        public double[] SalesChange = new double[GlobalPar.NumCycles + 1];
        public List<Vehicle> ChildVehicles = new List<Vehicle>();
        public Lev2 Parent;
    }
}
