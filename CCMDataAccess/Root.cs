/*
 * Builds the top of a nested choice model from the shared CCMData set. The constructor reads an
 * elasticity and market sizes and creates one Lev0 child per linked row. It then calibrates each
 * child's constant so the baseline buy share is reproduced, and derives shares, sales and a
 * consumer-surplus change for each cycle. Cycle arrays run from 1 to GlobalPar.NumCycles. Update
 * repeats these steps using the baseline totals the constructor stored. The calculation reads
 * MeanPrice, BaselineSales and ChildLev1 from each Lev0 child.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CCMDataAccess
{
    public class Root
    {
        private double _elasticity;
        /// <summary>
        /// Slots 1-4 hold market sizes per cycle and slot 0 is unused; a cycle index above 4 would
        /// fall outside the array.
        /// </summary>
        private double[] _marketSize = new double[5];

        public double MeanPrice;
        public double ItemCount;
        public double Elasticity { get { return _elasticity; } set { _elasticity = value; } }
        public double[] MarketSize { get { return _marketSize; } set { _marketSize = value; } }

        /// <summary>
        /// These per-cycle arrays are sized from GlobalPar.NumCycles, which makes GlobalPar's
        /// static constructor run before the first Root is built; slot 0 is unused.
        /// </summary>
        public double[] BaselineSales = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineShare_Buy = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        public double[] Share_Buy = new double[GlobalPar.NumCycles + 1];
        public double[] DeltaCS = new double[GlobalPar.NumCycles + 1];
        public double[] DeltaCS2 = new double[GlobalPar.NumCycles + 1];
        public double[] DeltaSS = new double[GlobalPar.NumCycles + 1];
        public double[] DeltaTotalCS = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineRevenue = new double[GlobalPar.NumCycles + 1];
        public double[] OMEGARevenue = new double[GlobalPar.NumCycles + 1];
        public double[] Revenue = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineMeanMPG = new double[GlobalPar.NumCycles + 1];
        public double[] OMEGAMeanMPG = new double[GlobalPar.NumCycles + 1];
        public double[] MeanMPG = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineMeanCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] OMEGAMeanCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] MeanCO2 = new double[GlobalPar.NumCycles + 1];

        public List<Lev0> ChildLev0 = new List<Lev0>();

        public Root()
        {
            // When no Root row exists, Elasticity stays 0 and no Lev0 children are built.
            CCMData.RootRow myRoot = DataHandler.dsCCM.Root.FindByRootId("Root");

            if(myRoot != null)
            {
                _elasticity = myRoot.Elasticity;
            }
            CCMData ds = DataHandler.dsCCM;
            CCMData.GlobalParRow[] gp = (CCMData.GlobalParRow[])ds.GlobalPar.Select();
            // Market sizes are read from every GlobalPar row in turn; a blank column keeps the
            // earlier value, so the last non-blank value wins.
            foreach(CCMData.GlobalParRow row in gp)
            {
                if(row != null)
                {
                    if(!string.IsNullOrEmpty(row.MarketSize1))
                    {
                        _marketSize[1] = double.Parse(row.MarketSize1);
                    }
                    if(!string.IsNullOrEmpty(row.MarketSize2))
                    {
                        _marketSize[2] = double.Parse(row.MarketSize2);
                    }
                    if(!string.IsNullOrEmpty(row.MarketSize3))
                    {
                        _marketSize[3] = double.Parse(row.MarketSize3);
                    }
                    if (!string.IsNullOrEmpty(row.MarketSize4))
                    {
                        _marketSize[4] = double.Parse(row.MarketSize4);
                    }
                }
            }

            {
                CCMData.Lev0Row[] myRow = myRoot == null ? new CCMData.Lev0Row[0] : myRoot.GetLev0Rows();
                foreach (CCMData.Lev0Row row in myRow)
                {
                    Lev0 cLev0 = new Lev0(row.Lev0Id);
                    ChildLev0.Add(cLev0);
                }
                {
                    // The baseline buy share per cycle is the children's total baseline sales over
                    // market size; a zero market size makes it infinite or NaN, and that value
                    // flows into the logs below.
                    for (int i = 1; i <= GlobalPar.NumCycles; i++)
                    {
                        BaselineSales[i] = ChildLev0.Sum(ss => ss.BaselineSales[i]);
                        BaselineShare_Buy[i] = BaselineSales[i] / MarketSize[i];
                    }
                    ItemCount = ChildLev0.Count;

                    if(ItemCount > 0)
                    {
                        // This is a sales-weighted mean of child prices using cycle-1 baseline
                        // sales: prices 20000 and 30000 with sales 100 and 300 give 11,000,000 /
                        // 400 = 27,500. The tiny fallback keeps the slope below from dividing by
                        // zero.
                        double wps = 0;
                        foreach(Lev0 l in ChildLev0)
                        {
                            wps += l.MeanPrice * l.BaselineSales[1];
                        }
                        if(BaselineSales[1] == 0)
                        {
                            MeanPrice = 0.00001;
                        }
                        else
                        {
                            MeanPrice = wps / BaselineSales[1];
                        }

                        foreach (Lev0 l in ChildLev0)
                        {
                            // Every child gets the same slope: elasticity -1, mean price 27,500,
                            // and sales 400 in a market of 1000 give -1/(27,500 × 0.6) ≈ -6.06e-5.
                            l.PriceSlope = Elasticity / (MeanPrice * (1 - BaselineSales[1] / MarketSize[1]));
                        }
                        foreach (Lev0 l in ChildLev0)
                        {
                            // The child named No Buy is the reference alternative, fixed at
                            // utility 0 and exp utility 1.
                            if (l.Lev0Id == "No Buy")
                            {
                                for (var i = 1; i <= GlobalPar.NumCycles; i++)
                                {
                                    l.Constant[i] = 0;
                                    l.BaselineUtility[i] = 0;
                                    l.BaselineExpUtility[i] = 1;
                                    l.Utility[i] = 0;
                                    l.ExpUtility[i] = 1;
                                }
                            }
                            else
                            {
                                for (var i = 1; i <= GlobalPar.NumCycles; i++)
                                {
                                    // The constant cancels the scaled log-sum of the Lev1
                                    // children's baseline exp utilities, so baseline utility
                                    // becomes ln(s/(1-s)). With s = 0.4 its exp is 0.6667, and
                                    // against No Buy's 1 that gives a share of 0.6667/1.6667 =
                                    // 0.4. Current utility reuses the constant with the Lev1
                                    // children's current exp utilities. First() throws if a child
                                    // has no Lev1 children.
                                    l.Constant[i] = Math.Log(BaselineShare_Buy[i]) - Math.Log(1 - BaselineShare_Buy[i])
                                        - l.PriceSlope / l.ChildLev1.First().PriceSlope
                                        * Math.Log(l.ChildLev1.Sum(ss => ss.BaselineExpUtility[i]));

                                    l.BaselineUtility[i] = l.Constant[i]
                                        + l.PriceSlope / l.ChildLev1.First().PriceSlope
                                                * Math.Log(l.ChildLev1.Sum(ss => ss.BaselineExpUtility[i]));
                                    l.BaselineExpUtility[i] = Math.Exp(l.BaselineUtility[i]);

                                    l.Utility[i] = l.Constant[i]
                                                    + l.PriceSlope / l.ChildLev1.First().PriceSlope
                                                    * Math.Log(l.ChildLev1.Sum(ss => ss.ExpUtility[i]));
                                    l.ExpUtility[i] = Math.Exp(l.Utility[i]);
                                }
                            }
                        }
                        foreach(Lev0 l in ChildLev0)
                        {
                            for (var i = 1; i <= GlobalPar.NumCycles; i++)
                            {
                                // Each share is a child's exp utility over the sum across all Lev0
                                // children, so this must run after every child's ExpUtility is
                                // set. The child named Buy supplies the root Sales and Share_Buy,
                                // which stay 0 if no child has that name.
                                l.Share[i] = l.ExpUtility[i] / ChildLev0.Sum(ss => ss.ExpUtility[i]);
                                l.Sales[i] = MarketSize[i] * l.Share[i];
                                if (l.Lev0Id == "Buy")
                                {
                                    Sales[i] = l.Sales[i];
                                    Share_Buy[i] = l.Share[i];
                                }
                            }
                        }
                        for (var i = 1; i <= GlobalPar.NumCycles; i++)
                        {
                            // This is the change in the log-sum of exp utilities, turned into
                            // price units by the first child's slope. A slope of -1/16,500 and a
                            // sum rising from 1.6667 to 1.8 give 16,500 × ln(1.08) ≈ 1,270.
                            // Dividing by the buy share and then multiplying by buy sales scales
                            // it to a total.
                            DeltaCS[i] = (-1 / ChildLev0.First().PriceSlope) * (Math.Log(ChildLev0.Sum(ss => ss.ExpUtility[i])) 
                                - Math.Log(ChildLev0.Sum(ss => ss.BaselineExpUtility[i])));
                            DeltaCS2[i] = DeltaCS[i] / Share_Buy[i];
                            DeltaTotalCS[i] = DeltaCS2[i] * Sales[i];
                        }

                    }

                }
            }

        }
        /// <summary>
        /// Re-runs the constructor's mean price, slope, utility, share and surplus steps without
        /// recomputing BaselineSales or BaselineShare_Buy, so those keep the constructor's values.
        /// It does nothing when there are no children.
        /// </summary>
        public void Update()
        {
            if (ItemCount > 0)
            {
                double wps = 0;
                foreach (Lev0 l in ChildLev0)
                {
                    wps += l.MeanPrice * l.BaselineSales[1];
                }
                if (BaselineSales[1] == 0)
                {
                    MeanPrice = 0.00001;
                }
                else
                {
                    MeanPrice = wps / BaselineSales[1];
                }

                foreach (Lev0 l in ChildLev0)
                {
                    l.PriceSlope = Elasticity / (MeanPrice * (1 - BaselineSales[1] / MarketSize[1]));
                }
                foreach (Lev0 l in ChildLev0)
                {
                    if (l.Lev0Id == "No Buy")
                    {
                        for (var i = 1; i <= GlobalPar.NumCycles; i++)
                        {
                            l.Constant[i] = 0;
                            l.BaselineUtility[i] = 0;
                            l.BaselineExpUtility[i] = 1;
                            l.Utility[i] = 0;
                            l.ExpUtility[i] = 1;
                        }
                    }
                    else
                    {
                        for (var i = 1; i <= GlobalPar.NumCycles; i++)
                        {
                            l.Constant[i] = Math.Log(BaselineShare_Buy[i]) - Math.Log(1 - BaselineShare_Buy[i])
                                - l.PriceSlope / l.ChildLev1.First().PriceSlope
                                * Math.Log(l.ChildLev1.Sum(ss => ss.BaselineExpUtility[i]));

                            l.BaselineUtility[i] = l.Constant[i]
                                + l.PriceSlope / l.ChildLev1.First().PriceSlope
                                        * Math.Log(l.ChildLev1.Sum(ss => ss.BaselineExpUtility[i]));
                            l.BaselineExpUtility[i] = Math.Exp(l.BaselineUtility[i]);

                            l.Utility[i] = l.Constant[i]
                                            + l.PriceSlope / l.ChildLev1.First().PriceSlope
                                            * Math.Log(l.ChildLev1.Sum(ss => ss.ExpUtility[i]));
                            l.ExpUtility[i] = Math.Exp(l.Utility[i]);
                        }
                    }
                }
                foreach (Lev0 l in ChildLev0)
                {
                    for (var i = 1; i <= GlobalPar.NumCycles; i++)
                    {
                        // The same share rule as in the constructor applies: the denominator sums
                        // the ExpUtility just written for every child.
                        l.Share[i] = l.ExpUtility[i] / ChildLev0.Sum(ss => ss.ExpUtility[i]);
                        l.Sales[i] = MarketSize[i] * l.Share[i];
                        if(l.Lev0Id == "Buy")
                        {
                            Sales[i] = l.Sales[i];
                            Share_Buy[i] = l.Share[i];
                        }
                    }
                }
                for (var i = 1; i <= GlobalPar.NumCycles; i++)
                {
                    DeltaCS[i] = (-1 / ChildLev0.First().PriceSlope) * (Math.Log(ChildLev0.Sum(ss => ss.ExpUtility[i]))
                        - Math.Log(ChildLev0.Sum(ss => ss.BaselineExpUtility[i])));
                    DeltaCS2[i] = DeltaCS[i] / Share_Buy[i];
                    DeltaTotalCS[i] = DeltaCS2[i] * Sales[i];
                }
            }
        }
    }
}
