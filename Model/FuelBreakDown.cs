/*
 * Holds result tables for sales, VMT-weighted sales, shares, costs, kWh per mile and several CO2
 * measures, each split by manufacturer, fleet and fuel, plus per-fleet targets, weights and names.
 * The constructor sizes every table from the manufacturer count and from the fuel count read off a
 * new Fuel object. The properties hand out the arrays themselves, so callers fill and read the
 * same storage. No arithmetic happens here; the tables are filled elsewhere.
 */
using System;
using Common;
using DA = DataAccess;

namespace Model
{
    public class FuelBreakDown
    {
        #region Declarations
        /// <summary>
        /// Sizes the second dimension of every table; CARF, TRKF and ALLF name its three slots.
        /// </summary>
        private const int nfleet = 3;  // number of fleets -- normally: car,truck,all
        private const int CARF = 0; // fleet index for car
        private const int TRKF = 1; // fleet index for truck
        private const int ALLF = 2; // fleet index for all

        private Fuel fuel;
        /// <summary>
        /// Read once from Fuel.Count; the fuel dimension gets one extra slot so that index 0 can
        /// hold the all-fuel total.
        /// </summary>
        private int fuelCount;

        // fleet-wise fuel breakdown
        // first index: [0] = industry; [1..nmfr] = specific manufacturer
        // second index: [0] = car; [1] = truck; [2] = all
        // third index: [0] = all fuel; [1] = gasoline; [2] = diesel; [3] = flex fuel; [4] = CNG; [5] = Electric
        private double[,,] _fbSales;
        private double[,,] _fbSalesVMT;
        private double[,,] _fbShare;
        private double[,,] _fbAvCost;
        private double[,,] _fbTotCost;
        // CO2 metrics
        private double[,,] _fbkwhMi;
        private double[,,] _fbtpCo2;
        private double[,,] _fbcrCo2;
        private double[,,] _fbgdCo2;
        private double[,,] _fbrfCo2;
        private double[,,] _fbtotCo2;
        // fleet-wise manufacturer target and weights
        // first index: [1..nmfr] = specific manufacturer////[0] = industry not used here.// 
        // second index: [0] = car; [1] = truck; [2] = all
        private double[,] _mfrTarget;
        /// <summary>
        /// Has the same [manufacturer, fleet] shape as mfrTarget.
        /// </summary>
        private double[,] _mfrTargetWgt;
        private string[] _mfrname;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializing constructor.
        /// </summary>
        /// <param name="nmfr">number of manufacturers</param>
        public FuelBreakDown(int nmfr)
        {
            // Created only to read its Count, which fixes the fuel dimension of every table below.
            fuel = new Fuel();

            fuelCount = fuel.Count;

            // allocate space for variables
            fbSales = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            // Every table gets the same shape; with nmfr = 4 and a fuel count of 5 that is [5, 3,
            // 6], where row 0 is the industry and rows 1 to 4 are the manufacturers.
            fbSalesVMT = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbShare = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbAvCost = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbTotCost = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbkwhMi = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbtpCo2 = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbcrCo2 = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbgdCo2 = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbrfCo2 = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            fbtotCo2 = new double[(nmfr + 1), nfleet, (fuelCount + 1)];
            // allocate for manufacturer targets
            mfrTarget = new double[(nmfr + 1), (nfleet)];
            // Targets and weights have no fuel dimension, only [manufacturer, fleet].
            mfrTargetWgt = new double[(nmfr + 1), (nfleet)];

            // Only slot 0 gets a name here; slots 1..nmfr stay null until a caller sets them. With
            // nmfr = 0 only the industry row exists, and an nmfr below -1 gives a negative length,
            // which the runtime rejects with OverflowException.
            mfrname = new string[(nmfr + 1)];
            mfrname[0] = "All Manufacturers";
        }
        #endregion

        #region Object properties

        /// <summary>
        /// The getter returns the live array, so writes through it change this object's table; the
        /// setter swaps in whatever array it is given.
        /// </summary>
        public double[,,] fbSales
        {
            get { return _fbSales; }
            set { _fbSales = value; }
        }

        public double[,,] fbSalesVMT
        {
            get { return _fbSalesVMT; }
            set { _fbSalesVMT = value; }
        }

        public double[,,] fbShare
        {
            get { return _fbShare; }
            set { _fbShare = value; }
        }

        public double[,,] fbAvCost
        {
            get { return _fbAvCost; }
            set { _fbAvCost = value; }
        }

        public double[,,] fbTotCost
        {
            get { return _fbTotCost; }
            set { _fbTotCost = value; }
        }

        public double[,,] fbkwhMi
        {
            get { return _fbkwhMi; }
            set { _fbkwhMi = value; }
        }

        public double[,,] fbtpCo2
        {
            get { return _fbtpCo2; }
            set { _fbtpCo2 = value; }
        }

        public double[,,] fbcrCo2
        {
            get { return _fbcrCo2; }
            set { _fbcrCo2 = value; }
        }

        public double[,,] fbgdCo2
        {
            get { return _fbgdCo2; }
            set { _fbgdCo2 = value; }
        }

        public double[,,] fbrfCo2
        {
            get { return _fbrfCo2; }
            set { _fbrfCo2 = value; }
        }

        public double[,,] fbtotCo2
        {
            get { return _fbtotCo2; }
            set { _fbtotCo2 = value; }
        }

        public double[,] mfrTarget
        {
            get { return _mfrTarget; }
            set { _mfrTarget = value; }
        }

        public double[,] mfrTargetWgt
        {
            get { return _mfrTargetWgt; }
            set { _mfrTargetWgt = value; }
        }

        public string[] mfrname
        {
            get { return _mfrname; }
            set { _mfrname = value; }
        }
        #endregion
    }
}
