/*
 * Builds a share model over a tree of levels, with Lev0 at the top, then Lev1, then Lev2, plus a
 * separate table of per-cohort vehicle use, all read from the shared DataHandler.dsCCM dataset.
 * Constructing a Lev0 builds its Lev1 children, and each of those builds its Lev2 children, so the
 * tree fills from the bottom up. At each level the parent sums its children's baseline sales per
 * cycle and derives a sales-weighted mean price and a price slope. It then calibrates constants so
 * that baseline exp utilities reproduce baseline sales shares, and computes its children's
 * utilities and conditional shares for every cycle. The Update methods repeat that calibration
 * from the children's current values without re-reading rows, so they must run bottom-up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace CCMDataAccess
{
    /// <summary>
    /// Middle level of the tree. It owns its Lev2 children and writes their slope, constant,
    /// utilities and conditional shares. Its own PriceSlope, Constant, utilities, BaselineShare,
    /// ConditionalShare and Share are written by a Lev0 parent.
    /// </summary>
    public class Lev1
    {
        private string _lev1Id;
        private double _elasticity;
        private double _priceSlope;
        private string _lev0Id;
        /// <summary>
        /// Every per-cycle array is indexed by cycle from 1 to NumCycles, and slot 0 is never
        /// filled.
        /// </summary>
        public double[] BaselineSales = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineShare = new double[GlobalPar.NumCycles + 1];
        public double[] Constant = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineUtility = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Utility = new double[GlobalPar.NumCycles + 1];
        public double[] ExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Share = new double[GlobalPar.NumCycles + 1];
        public double[] ConditionalShare = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        /// <summary>
        /// ItemCount is a double, so 1 / ItemCount below divides in floating point. With 4 children
        /// it gives 0.25 rather than integer 0.
        /// </summary>
        public double ItemCount;
        /// <summary>
        /// Sales-weighted mean of the children's MeanPrice. A Lev0 parent reads it when it computes
        /// its own mean price.
        /// </summary>
        public double MeanPrice;
        public Lev0 Parent;
        public List<Lev2> ChildLev2 = new List<Lev2>();

        public string Lev1Id
        {
            get => _lev1Id;
            set => _lev1Id = value;
        }

        public double Elasticity
        {
            get => _elasticity;
            set => _elasticity = value;
        }

        public double PriceSlope
        {
            get => _priceSlope;
            set => _priceSlope = value;
        }

        public string Lev0Id
        {
            get => _lev0Id;
            set => _lev0Id = value;
        }
        public Lev1(string id)
        {
            // Returns null when the id is absent; the null check below then skips field setup, and
            // an unknown id gets no children.
            var LEV1ROW = DataHandler.dsCCM.Lev1.FindByLev1Id(id);
            if (LEV1ROW != null)
            {
                _lev1Id = id;
                // An empty elasticity leaves it at 0. With two or more children every child slope
                // then becomes 0 and the log-sum terms below drop out. Text that is not numeric
                // makes double.Parse throw.
                if (!string.IsNullOrEmpty(LEV1ROW.Elasticity))
                {
                    _elasticity = double.Parse(LEV1ROW.Elasticity);
                }
                _lev0Id = LEV1ROW.Lev0Id;
            }

            //set my children
            var children = LEV1ROW == null ? new CCMData.Lev2Row[0] : LEV1ROW.GetLev2Rows();
            foreach (var child in children)
            {
                // Children are built before the sums below, which read each child's BaselineSales.
                var aChild = new Lev2(child.Lev2Id);
                ChildLev2.Add(aChild);
            }

            //after all the values were read from xml - computer some attributes
            //baseline sales
            for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
            {
                // Example: two children with baseline sales of 30 and 70 in a cycle give this
                // level 100 for that cycle.
                BaselineSales[cycle] = ChildLev2.Sum(vh => vh.BaselineSales[cycle]);
            }
            //itemcount
            ItemCount = ChildLev2.Count; ;
            // With no children, MeanPrice stays 0 and no child values are computed.
            if (ItemCount > 0)
            {
                //mean price
                double priceWeightedMarketBasis = 0;
                foreach (var s in ChildLev2)
                {
                    priceWeightedMarketBasis += s.MeanPrice * s.BaselineSales[1];
                }
                // Weights use cycle 1 baseline sales only. Example: prices 20000 and 25000 with
                // sales 30 and 70 give (600000 + 1750000) / 100 = 23500. A zero total gives
                // 0.00001, so nothing is divided by zero.
                MeanPrice = BaselineSales[1] == 0 ? 0.00001 : priceWeightedMarketBasis / BaselineSales[1];//Factory sales based mean price
                foreach (var ss in ChildLev2)
                {
                    // A single child copies its first vehicle class's slope, so the slope ratio
                    // below is exactly 1. Otherwise, with Elasticity -2, MeanPrice 23500 and 2
                    // children, the slope is -2 / (23500 * 0.5), about -0.000170. Each child needs
                    // at least one vehicle class, because First() throws on an empty sequence.
                    ss.PriceSlope = ItemCount < 2 ? ss.ChildVehClasses.First().PriceSlope : Elasticity / (MeanPrice * (1 - 1 / ItemCount));
                }


                // The first child is the reference that every other child's constant is measured
                // against.
                var pivot = ChildLev2.First();

                foreach (var ss in ChildLev2)
                {
                    for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        // Calibrates each child's constant against the first child (pivot), so pivot's
                        // own constant comes out as zero. Scaling the log-sum by the ratio of this
                        // level's slope to the first grandchild's slope acts as the nesting
                        // coefficient. Zero baseline sales make Math.Log return negative infinity,
                        // which then spreads through the utilities.
                        ss.Constant[cycle] = (pivot.PriceSlope / pivot.ChildVehClasses.First().PriceSlope) * Math.Log(pivot.ChildVehClasses.Sum(vv => vv.BaselineExpUtility[cycle])) - Math.Log(pivot.BaselineSales[cycle]) - (ss.PriceSlope / ss.ChildVehClasses.First().PriceSlope) * Math.Log(ss.ChildVehClasses.Sum(vv => vv.BaselineExpUtility[cycle])) + Math.Log(ss.BaselineSales[cycle]);
                        // Once the constant is substituted, this reduces to the pivot-only terms
                        // plus log(ss.BaselineSales[cycle]). Exp utilities are therefore
                        // proportional to baseline sales: sales of 30 and 70 give baseline shares
                        // of 0.3 and 0.7.
                        ss.BaselineUtility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildVehClasses.First().PriceSlope) * Math.Log(ss.ChildVehClasses.Sum(vv => vv.BaselineExpUtility[cycle]));
                        ss.BaselineExpUtility[cycle] = Math.Exp(ss.BaselineUtility[cycle]);
                        // Uses the same constant and slope ratio but the vehicle classes' current
                        // ExpUtility. Any change since baseline moves this child's utility, and
                        // when they equal the baseline values Utility equals BaselineUtility.
                        ss.Utility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildVehClasses.First().PriceSlope) * Math.Log(ss.ChildVehClasses.Sum(vv => vv.ExpUtility[cycle]));
                        ss.ExpUtility[cycle] = Math.Exp(ss.Utility[cycle]);
                    }
                }

                //shares
                //share of Lev2s  conditional on lev1
                foreach (var ss in ChildLev2)
                {
                    for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        ss.ConditionalShare[cycle] = ss.ExpUtility[cycle] / ChildLev2.Sum(ss1 => ss1.ExpUtility[cycle]);
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the constructor's work from the mean price onward. It keeps the BaselineSales
        /// and ItemCount fixed at construction and reads the children's current MeanPrice and the
        /// vehicle classes' current PriceSlope and ExpUtility. Those must be refreshed before
        /// calling. It does nothing when there are no children.
        /// </summary>
        public void Update()
        {
            if (ItemCount > 0)
            {
                double priceWeightedMarketBasis = 0;
                foreach (var s in ChildLev2)
                {
                    priceWeightedMarketBasis += s.MeanPrice * s.BaselineSales[1];
                }
                // Weights stay the fixed cycle 1 baseline sales, so only changes in the children's
                // MeanPrice move this value.
                MeanPrice = BaselineSales[1] == 0 ? 0.00001 : priceWeightedMarketBasis / BaselineSales[1];//Factory sales based mean price
                foreach (var ss in ChildLev2)
                {
                    ss.PriceSlope = ItemCount < 2 ? ss.ChildVehClasses.First().PriceSlope : Elasticity / (MeanPrice * (1 - 1 / ItemCount));
                }


                var pivot = ChildLev2.First();

                foreach (var ss in ChildLev2)
                {
                    for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        // Constants are recalibrated on every update because the slopes above
                        // change whenever MeanPrice does. This keeps baseline shares equal to
                        // baseline sales shares.
                        ss.Constant[cycle] = (pivot.PriceSlope / pivot.ChildVehClasses.First().PriceSlope) * Math.Log(pivot.ChildVehClasses.Sum(vv => vv.BaselineExpUtility[cycle])) - Math.Log(pivot.BaselineSales[cycle]) - (ss.PriceSlope / ss.ChildVehClasses.First().PriceSlope) * Math.Log(ss.ChildVehClasses.Sum(vv => vv.BaselineExpUtility[cycle])) + Math.Log(ss.BaselineSales[cycle]);
                        ss.BaselineUtility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildVehClasses.First().PriceSlope) * Math.Log(ss.ChildVehClasses.Sum(vv => vv.BaselineExpUtility[cycle]));
                        ss.BaselineExpUtility[cycle] = Math.Exp(ss.BaselineUtility[cycle]);
                        ss.Utility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildVehClasses.First().PriceSlope) * Math.Log(ss.ChildVehClasses.Sum(vv => vv.ExpUtility[cycle]));
                        ss.ExpUtility[cycle] = Math.Exp(ss.Utility[cycle]);
                    }
                }

                //shares
                //share of Lev2  conditional on Lev1
                foreach (var ss in ChildLev2)
                {
                    for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                    {
                        ss.ConditionalShare[cycle] = ss.ExpUtility[cycle] / ChildLev2.Sum(ss1 => ss1.ExpUtility[cycle]);
                    }
                }
            }
        }
    }

    #region VehicleUse
    /// <summary>
    /// Reads one row per age cohort and stores each cohort's car and truck products in arrays that
    /// start at index 1, together with their totals, all computed once in the constructor.
    /// </summary>
    public class VehicleUse
    {
        private double[] _carVMT;
        private double[] _truckVMT;
        private double _totCarVMT;
        private double _totTruckVMT;
        public double[] carVMT
        {
            get => _carVMT;
            set => _carVMT = value;
        }
        public double[] truckVMT
        {
            get => _truckVMT;
            set => _truckVMT = value;
        }
        public double totCarVMT
        {
            get => _totCarVMT;
        }
        public double totTruckVMT
        {
            get => _totTruckVMT;
        }

        public VehicleUse()
        {
            var dsCCM = DataHandler.dsCCM;
            // Select() with no filter returns every row. The arrays are one longer than the row
            // count so that cohorts can start at 1.
            var vehicleUse = (CCMData.VehicleUseRow[])dsCCM.VehicleUse.Select();
            _carVMT = new double[vehicleUse.Length + 1];
            _truckVMT = new double[vehicleUse.Length + 1];
            // Cohort numbers are given in the order the rows are returned and advance only for
            // non-null rows.
            var ageCohort = 1;

            foreach (var row in vehicleUse)
            {
                // Fields that are empty stay 0, so a cohort missing either factor gets 0.
                var cv = 0.0;
                var sr = 0.0;
                var tv = 0.0;
                var tr = 0.0;

                if (row != null)
                {

                    if (!string.IsNullOrEmpty(row.CarVMT))
                    {
                        cv = double.Parse(row.CarVMT);


                    }
                    if (!string.IsNullOrEmpty(row.TruckVMT))
                    {
                        tv = double.Parse(row.TruckVMT);


                    }
                    if (!string.IsNullOrEmpty(row.CarSVR))
                    {
                        sr = double.Parse(row.CarSVR);


                    }
                    if (!string.IsNullOrEmpty(row.TruckSVR))
                    {
                        tr = double.Parse(row.TruckSVR);
                    }
                    // Example: a CarVMT of 12000 and a CarSVR of 0.95 store 11400 for this cohort.
                    _carVMT[ageCohort] = cv * sr;
                    _truckVMT[ageCohort] = tv * tr;



                    // A null row is skipped without advancing the counter, which leaves a trailing
                    // slot at 0.
                    ageCohort++;
                }
            }


            _totCarVMT = 0;

            // Sums slots 1 to the end. Slot 0 is never written and is excluded.
            for (ageCohort = 1; ageCohort < _carVMT.Length; ageCohort++)
            {
                _totCarVMT += _carVMT[ageCohort];
            }

            _totTruckVMT = 0;

            for (ageCohort = 1; ageCohort < _truckVMT.Length; ageCohort++)
            {
                _totTruckVMT += _truckVMT[ageCohort];
            }
        }






    }
    #endregion

    /// <summary>
    /// Top level of the tree. It writes its Lev1 children's slope, constant, utilities, baseline
    /// share and shares. Of its own per-cycle arrays, only BaselineSales is filled here.
    /// </summary>
    public class Lev0
    {
        private string _lev0Id;
        private double _elasticity;
        private double _priceSlope;
        public double[] Constant = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineSales = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineShare = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineUtility = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Utility = new double[GlobalPar.NumCycles + 1];
        public double[] ExpUtility = new double[GlobalPar.NumCycles + 1];
        public double[] Share = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        public double ItemCount;
        public double MeanPrice;
        public List<Lev1> ChildLev1 = new List<Lev1>();

            
        public string Lev0Id
        {
            get => _lev0Id;
            set => _lev0Id = value;
        }

        public double Elasticity
        {
            get => _elasticity;
            set => _elasticity = value;
        }

        public double PriceSlope
        {
            get => _priceSlope;
            set => _priceSlope = value;
        }

        /// <summary>
        /// Building each Lev1 child also builds that child's Lev2 children, so by the time the sums
        /// below run, every Lev1 value they read is already computed.
        /// </summary>
        public Lev0(string id)
        {
            // The same null handling as Lev1 applies. An unknown id gets no children.
            var LEV0ROW = DataHandler.dsCCM.Lev0.FindByLev0Id(id);
            if (LEV0ROW != null)
            {
                _lev0Id = id;
                // An empty elasticity leaves it at 0, as in Lev1.
                if ((LEV0ROW.Elasticity != null) && (LEV0ROW.Elasticity != ""))
                {
                    _elasticity = double.Parse(LEV0ROW.Elasticity);
                }
            }

            //children work
            var children = LEV0ROW == null ? new CCMData.Lev1Row[0] : LEV0ROW.GetLev1Rows();
            foreach (var child in children)
            {
                var aChild = new Lev1(child.Lev1Id);
                ChildLev1.Add(aChild);
            }

            //Evaluation data read in
            for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
            {
                // Each Lev1 total is itself the sum of its Lev2 children, so this is the sum over
                // the whole subtree.
                BaselineSales[cycle] = ChildLev1.Sum(vh => vh.BaselineSales[cycle]);
            }

            //item count
            ItemCount = ChildLev1.Count;


            if (ItemCount > 0)
            {
                //mean price
                double priceWeightedMarketBasis = 0;
                foreach (var s in ChildLev1)
                {
                    priceWeightedMarketBasis += s.MeanPrice * s.BaselineSales[1];
                }
                // Weights each Lev1 MeanPrice, already computed in the Lev1 constructor, by that
                // child's cycle 1 baseline sales.
                MeanPrice = BaselineSales[1] == 0 ? 0.00001 : priceWeightedMarketBasis / BaselineSales[1];//Factory sales based mean price
                foreach (var ss in ChildLev1)
                {
                    // A single Lev1 child copies the slope of its first Lev2, set by the Lev1
                    // constructor, so the ratio below is 1. Each Lev1 needs at least one Lev2 for
                    // First().
                    ss.PriceSlope = ItemCount < 2 ? ss.ChildLev2.First().PriceSlope : Elasticity / (MeanPrice * (1 - 1 / ItemCount));
                }

                //Utilities, exp utilities and shares
                if (ItemCount > 0)
                {
                    var pivot = ChildLev1.First();

                    foreach (var ss in ChildLev1)
                    {
                        for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                        {
                            // The same pivot calibration as in Lev1, one level up. Here the ratio
                            // is the Lev1 slope over the slope of its first Lev2.
                            ss.Constant[cycle] = (pivot.PriceSlope / pivot.ChildLev2.First().PriceSlope) * Math.Log(pivot.ChildLev2.Sum(vv => vv.BaselineExpUtility[cycle])) - Math.Log(pivot.BaselineSales[cycle]) - (ss.PriceSlope / ss.ChildLev2.First().PriceSlope) * Math.Log(ss.ChildLev2.Sum(vv => vv.BaselineExpUtility[cycle])) + Math.Log(ss.BaselineSales[cycle]);
                            ss.BaselineUtility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildLev2.First().PriceSlope) * Math.Log(ss.ChildLev2.Sum(vv => vv.BaselineExpUtility[cycle]));
                            ss.BaselineExpUtility[cycle] = Math.Exp(ss.BaselineUtility[cycle]);
                            ss.Utility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildLev2.First().PriceSlope) * Math.Log(ss.ChildLev2.Sum(vv => vv.ExpUtility[cycle]));
                            ss.ExpUtility[cycle] = Math.Exp(ss.Utility[cycle]);
                        }
                    }


                    foreach (var ss in ChildLev1)
                    {
                        // Takes the share from cycle 1 sales. A zero total gives 0/0 = NaN, and
                        // because comparisons with NaN are false, no message is printed in that
                        // case.
                        ss.BaselineShare[1] = ss.BaselineSales[1] / BaselineSales[1];
                        var x = ss.BaselineExpUtility[1] / ChildLev1.Sum(ss1 => ss1.BaselineExpUtility[1]);
                        // Only writes to the console and does not stop the run. The tolerance is
                        // an absolute 0.0001 on the share. The calibration above makes the two
                        // shares equal up to rounding.
                        if (Math.Abs(x-ss.BaselineShare[1])>0.0001)
                        {
                            Console.Write(" Calibration Validation Error :Base year share of Lev1 is not replicated! \n");
                        }
                        for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                        {
                            ss.ConditionalShare[cycle] = ss.ExpUtility[cycle] / ChildLev1.Sum(ss1 => ss1.ExpUtility[cycle]);
                            // This is the top level of the calculation, so a Lev1 share is just
                            // its conditional share among its siblings.
                            ss.Share[cycle] = ss.ConditionalShare[cycle];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads each Lev1's MeanPrice, its first Lev2's PriceSlope and its Lev2 ExpUtility values,
        /// all of which Lev1.Update recomputes. It gives current results only when every child has
        /// been updated first. BaselineSales stays as computed at construction.
        /// </summary>
        public void Update()
        {
          if (ItemCount > 0)
            {
                double priceWeightedMarketBasis = 0;
                foreach (var s in ChildLev1)
                {
                    priceWeightedMarketBasis += s.MeanPrice * s.BaselineSales[1];
                }
                MeanPrice = BaselineSales[1] == 0 ? 0.00001 : priceWeightedMarketBasis / BaselineSales[1];//Factory sales based mean price

                foreach (var ss in ChildLev1)
                {
                    ss.PriceSlope = ItemCount < 2 ? ss.ChildLev2.First().PriceSlope : Elasticity / (MeanPrice * (1 - 1 / ItemCount));
                }

                //Utilities, exp utilities and shares
                if (ItemCount > 0)
                {
                    var pivot = ChildLev1.First();
                    foreach (var ss in ChildLev1)
                    {
                        for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                        {
                            ss.Constant[cycle] = (pivot.PriceSlope / pivot.ChildLev2.First().PriceSlope) * Math.Log(pivot.ChildLev2.Sum(vv => vv.BaselineExpUtility[cycle])) - Math.Log(pivot.BaselineSales[cycle]) - (ss.PriceSlope / ss.ChildLev2.First().PriceSlope) * Math.Log(ss.ChildLev2.Sum(vv => vv.BaselineExpUtility[cycle])) + Math.Log(ss.BaselineSales[cycle]);
                            ss.BaselineUtility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildLev2.First().PriceSlope) * Math.Log(ss.ChildLev2.Sum(vv => vv.BaselineExpUtility[cycle]));
                            ss.BaselineExpUtility[cycle] = Math.Exp(ss.BaselineUtility[cycle]);
                            ss.Utility[cycle] = ss.Constant[cycle] + (ss.PriceSlope / ss.ChildLev2.First().PriceSlope) * Math.Log(ss.ChildLev2.Sum(vv => vv.ExpUtility[cycle]));
                            ss.ExpUtility[cycle] = Math.Exp(ss.Utility[cycle]);
                        }
                    }

                    foreach (var ss in ChildLev1)
                    {
                        // The baseline validation runs again on every update. It only reports a
                        // mismatch.
                        ss.BaselineShare[1] = ss.BaselineSales[1] / BaselineSales[1];
                        var x = ss.BaselineExpUtility[1] / ChildLev1.Sum(ss1 => ss1.BaselineExpUtility[1]);
                        if (Math.Abs(x - ss.BaselineShare[1]) > 0.0001)
                        {
                            Console.Write(" Calibration Validation Error :Base year share of Lev1 is not replicated! \n");
                        }
                        for (var cycle = 1; cycle <= GlobalPar.NumCycles; cycle++)
                        {
                             ss.ConditionalShare[cycle] = ss.ExpUtility[cycle] / ChildLev1.Sum(ss1 => ss1.ExpUtility[cycle]);
                             ss.Share[cycle] = ss.ConditionalShare[cycle];
                        }
                    }
                }
            }
        }
    }

}
