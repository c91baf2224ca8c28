/*
 * Builds one node of a log-sum share model that sits above vehicle classes. The constructor loads
 * the node's elasticity and parent id from DataHandler.dsCCM, builds a VehClass for every linked
 * class row, keeps the classes that hold vehicles, and sums their baseline sales per cycle. It
 * then derives a sales-weighted mean price, sets each child class's price slope, calibrates
 * per-cycle constants so baseline utilities reproduce baseline sales, and turns current utilities
 * into conditional and absolute shares. Update repeats the calibration and share steps over the
 * existing children, reading their vehicles' current ExpUtility, so vehicle utilities must be
 * refreshed first for new prices to show. Per-cycle arrays run from 1 to GlobalPar.NumCycles.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace CCMDataAccess
{
    /// <summary>
    /// This class is the SUV, CUV, Vans, Cars class.
    /// It conatains Vehicle classes derived from LDV subsegmentation.
    /// </summary>
    public class Lev2
    {

        /// <summary>
        /// When no Lev2 row matches id, the id stays null, Elasticity stays 0 and no children are
        /// built, so ItemCount is 0 and the whole calibration block is skipped.
        /// </summary>
        public Lev2(string id)
        {
            //Populate member variables
            var lev2Row = DataHandler.dsCCM.Lev2.FindByLev2Id(id);
            if (lev2Row != null)
            {
                this._lev2Id = id;
                if (!string.IsNullOrEmpty(lev2Row.Elasticity))
                {
                    // double.Parse throws on text that is not a number in the current culture; a
                    // null or empty Elasticity leaves the field at 0.
                    this._elasticity = double.Parse(lev2Row.Elasticity);
                }

                this._lev1Id = lev2Row.Lev1Id;
            }
            //Populate VehCkass
            CCMData.VehClassRow[] vehClasses = lev2Row == null ? new CCMData.VehClassRow[0] : lev2Row.GetVehClassRows();
            VehClass vc;
            foreach (var veh in vehClasses)
            {
                vc = new VehClass(veh.ClassId);
                // Classes without vehicles are dropped here, which is what lets the later First()
                // calls on each retained class's ChildVehicles succeed.
                if (vc.ItemCount > 0)
                {
                    ChildVehClasses.Add(vc);
                }
            }

            //Compute total base sales
            for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
            {
                // Node baseline sales per cycle are the plain sum over retained classes; slot 0 of
                // the array is never filled.
                BaselineSales[cycle] = ChildVehClasses.Sum(vh => vh.BaselineSales[cycle]);
            } //end for cycle

            // ItemCount is a double, so 1 / ItemCount in the slope formula is floating division,
            // e.g. 4 classes give 1 - 0.25 = 0.75.
            ItemCount = ChildVehClasses.Count;
            if (ItemCount > 0)
            {
                //Compute mean price
                double totPrice = 0;
                foreach (var veh in ChildVehClasses)
                {
                    // Each class's mean price is weighted by its cycle-1 baseline sales only;
                    // later cycles do not affect MeanPrice.
                    totPrice += (veh.MeanPrice * veh.BaselineSales[1]);  //Leveraging DM weighting scheme
                }
                // With zero cycle-1 sales the small 0.00001 replaces the quotient, keeping the
                // later division by MeanPrice finite.
                MeanPrice = this.BaselineSales[1] == 0 ? 0.00001 : totPrice / this.BaselineSales[1];
                //Compute elasticity
                //Level 1: level 2 is degenerate (i.e., only 1 level 1), so treat priceSlope as fixed across vehClasses, based on elasticity
                //Level > 1: fix elasticity and compute priceSlope
                foreach (VehClass veh in ChildVehClasses)
                {
                    // With a single class its slope equals its first vehicle's slope, so the slope
                    // ratio used below is 1. Otherwise, e.g. Elasticity -2, MeanPrice 30000 and 4
                    // classes give -2 / (30000 * 0.75) ≈ -0.0000889.
                    veh.PriceSlope = ItemCount < 2 ? veh.ChildVehicles.First().PriceSlope : Elasticity / (MeanPrice * (1.0 - 1 / ItemCount));
                }
                //Compute utility based on specified price slope, constant, baseline
                VehClass vehPivot = ChildVehClasses.First();
                foreach (VehClass veh in ChildVehClasses)
                {
                    for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        // The slope ratio scales the log of a class's summed vehicle exp
                        // utilities. Constants are set relative to the first class, whose own
                        // constant works out to 0, so that baseline utilities differ by the log of
                        // the sales ratio: with pivot sales 200 and class sales 600 the class's
                        // BaselineUtility exceeds the pivot's by ln 3, giving baseline exp
                        // utilities in the same 1 : 3 ratio as sales. A non-pivot class with zero
                        // sales gets ln 0, negative infinity, and an exp utility of 0.
                        veh.Constant[cycle] = (vehPivot.PriceSlope / vehPivot.ChildVehicles.First().PriceSlope) * Math.Log(vehPivot.ChildVehicles.Sum(vv => vv.BaselineExpUtility[cycle])) - Math.Log(vehPivot.BaselineSales[cycle])
                            - (veh.PriceSlope / veh.ChildVehicles.First().PriceSlope) * Math.Log(veh.ChildVehicles.Sum(vv => vv.BaselineExpUtility[cycle])) + Math.Log(veh.BaselineSales[cycle]);
                        veh.BaselineUtility[cycle] = veh.Constant[cycle] + (veh.PriceSlope / veh.ChildVehicles.First().PriceSlope) * Math.Log(veh.ChildVehicles.Sum(vv => vv.BaselineExpUtility[cycle]));
                        veh.BaselineExpUtility[cycle] = Math.Exp(veh.BaselineUtility[cycle]);
                        // Utility uses the vehicles' current ExpUtility rather than their baseline
                        // values, so price changes applied to vehicles move the class utility.
                        veh.Utility[cycle] = veh.Constant[cycle] + (veh.PriceSlope / veh.ChildVehicles.First().PriceSlope) * Math.Log(veh.ChildVehicles.Sum(vv => vv.ExpUtility[cycle]));
                        veh.ExpUtility[cycle] = Math.Exp(veh.Utility[cycle]);
                        // Classes later in the list still hold ExpUtility from before this pass
                        // (zeros on first construction), so the shares set here are provisional.
                        veh.ConditionalShare[cycle] = veh.ExpUtility[cycle] / ChildVehClasses.Sum(ss => ss.ExpUtility[cycle]);
                        // this.Share is not assigned in the constructor, so at this point child
                        // Share comes out zero; Update recomputes it from whatever Share holds at
                        // that time.
                        veh.Share[cycle] = veh.ConditionalShare[cycle] * this.Share[cycle];
                    } //end for cycle
                } //end foreach

                // Second pass: every class's ExpUtility is now current, so the conditional shares
                // sum to 1 in each cycle.
                foreach (VehClass veh in ChildVehClasses)
                {
                    for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        veh.ConditionalShare[cycle] = veh.ExpUtility[cycle] / ChildVehClasses.Sum(ss => ss.ExpUtility[cycle]);
                        veh.Share[cycle] = veh.ConditionalShare[cycle] * this.Share[cycle];
                    } //end for
                } //end foreach
            }
        }

        /// <summary>
        /// Reruns the mean price, slope, constant and share steps over the children built by the
        /// constructor. BaselineSales and ItemCount are not recomputed, and the children's
        /// MeanPrice and their vehicles' ExpUtility are read as they currently stand.
        /// </summary>
        public void Update()
        {
            if (ItemCount > 0)
            {
                //Compute mean price, as weighted average of veh class-level prices
                double totPrice = 0;
                foreach (var vc in ChildVehClasses)
                {
                    totPrice += (vc.MeanPrice * vc.BaselineSales[1]);  //Leveraging DM weighting scheme
                }
                MeanPrice = this.BaselineSales[1] == 0 ? 0.00001 : totPrice / this.BaselineSales[1];
                //Compute elasticity
                //Level 1: level 2 is degenerate (i.e., only 1 level 1), so treat priceSlope as fixed across vehClasses, based on elasticity
                //Level > 1: fix elasticity and compute priceSlope
                foreach (VehClass vc in ChildVehClasses)
                {
                    vc.PriceSlope = ItemCount < 2 ? vc.ChildVehicles.First().PriceSlope : Elasticity / (MeanPrice * (1.0 - 1 / ItemCount));
                }
                //Compute utility based on specified price slope, constant, baseline
                VehClass vcPivot = ChildVehClasses.First();
                foreach (VehClass vc in ChildVehClasses)
                {
                    for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        vc.Constant[cycle] = (vcPivot.PriceSlope / vcPivot.ChildVehicles.First().PriceSlope) * Math.Log(vcPivot.ChildVehicles.Sum(vv => vv.BaselineExpUtility[cycle])) - Math.Log(vcPivot.BaselineSales[cycle])
                            - (vc.PriceSlope / vc.ChildVehicles.First().PriceSlope) * Math.Log(vc.ChildVehicles.Sum(vv => vv.BaselineExpUtility[cycle])) + Math.Log(vc.BaselineSales[cycle]);
                        vc.BaselineUtility[cycle] = vc.Constant[cycle] + (vc.PriceSlope / vc.ChildVehicles.First().PriceSlope) * Math.Log(vc.ChildVehicles.Sum(vv => vv.BaselineExpUtility[cycle]));
                        vc.BaselineExpUtility[cycle] = Math.Exp(vc.BaselineUtility[cycle]);
                        vc.Utility[cycle] = vc.Constant[cycle] + (vc.PriceSlope / vc.ChildVehicles.First().PriceSlope) * Math.Log(vc.ChildVehicles.Sum(vv => vv.ExpUtility[cycle]));
                        vc.ExpUtility[cycle] = Math.Exp(vc.Utility[cycle]);
                        // As in the constructor, this first-pass share can see stale ExpUtility
                        // for later classes; the loop below corrects it.
                        vc.ConditionalShare[cycle] = vc.ExpUtility[cycle] / ChildVehClasses.Sum(ss => ss.ExpUtility[cycle]);
                        // this.Share is an input here. Its product with the conditional share
                        // becomes each class's Share, which VehClass.Update in turn splits across
                        // that class's vehicles.
                        vc.Share[cycle] = vc.ConditionalShare[cycle] * this.Share[cycle];
                    } //end for cycle
                } //end foreach

                foreach (VehClass vc in ChildVehClasses)
                {
                    for (int cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        vc.ConditionalShare[cycle] = vc.ExpUtility[cycle] / ChildVehClasses.Sum(ss => ss.ExpUtility[cycle]);
                        vc.Share[cycle] = vc.ConditionalShare[cycle] * this.Share[cycle];
                    } //end for
                } //end foreach
            }
        }

        //Properties============================================================
        private string _lev2Id;
        public string Lev2Id
        {
            get { return _lev2Id; }
            set { _lev2Id = value; }
        }

        private double _elasticity;
        public double Elasticity
        {
            get { return _elasticity; }
            set { _elasticity = value; }
        }

        private double _priceSlope;
        public double PriceSlope
        {
            get { return _priceSlope; }
            set { _priceSlope = value; }
        }

        private string _lev1Id;
        public string Lev1Id
        {
            get { return _lev1Id; }
            set { _lev1Id = value; }
        }

        //Output (Non-Storable)=================================================
        public double[] Constant = new double[GlobalPar.NumCycles + 1];
        /// <summary>
        /// Every per-cycle array has NumCycles + 1 slots so cycles can be indexed from 1 to
        /// NumCycles directly.
        /// </summary>
        public double[] BaselineSales = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineUtility = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Utility = new double[GlobalPar.NumCycles + 1];
        public double[] ExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Share = new double[GlobalPar.NumCycles + 1];
        public double[] ConditionalShare = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        /// <summary>
        /// Count of retained child classes, held as a double for the slope formula.
        /// </summary>
        public double ItemCount;
        public double MeanPrice;
        public List<VehClass> ChildVehClasses = new List<VehClass>();
        public Lev1 Parent;
    }
}
