/*
 * Holds run-wide settings as static state, filled once by the static constructor the first time
 * any member is used. Each non-null GlobalPar row overwrites the one before, so the last row wins.
 * With no rows, every value keeps its default and DRx stays null. NumCycles is set to 1 whatever
 * the data holds.
 */
namespace CCMDataAccess
{
    public class GlobalPar
    {
        private static string _scenarioName;
        private static int _payPeriod;
        private static double _discountRate;
        private static double _onRoadDiscount;
        private static int _numCycles;
        private static double[] _DRx;

        static GlobalPar()
        {
            CCMData ds = DataHandler.dsCCM;
            CCMData.GlobalParRow[] rows = (CCMData.GlobalParRow[])ds.GlobalPar.Select();

            foreach (CCMData.GlobalParRow myRow in rows)
            {
                if (myRow != null)
                {
                    _scenarioName = myRow.ScenarioName;
                    _payPeriod = (int)myRow.PayPeriod;
                    _discountRate = myRow.DiscountRate;
                    _onRoadDiscount = myRow.OnRoadDiscount;
                    _numCycles = 1;

                    // Discount factors for periods 1-36, with slot 0 left at 0: each is (1 +
                    // r/2)/(1 + r)^i rounded to six places, so r = 0.03 gives 1.015/1.03 =
                    // 0.985437 for i = 1. The loop reads DiscountRate, so it must come after the
                    // assignment above.
                    _DRx = new double[37];

                    for (var i = 1; i < DRx.Length; i++)
                    {
                        DRx[i] = System.Math.Round((1 + 0.5 * DiscountRate) / System.Math.Pow(1 + DiscountRate, i), 6);
                    }
                }

            }
        }

        public static string ScenarioName { get => _scenarioName; set => _scenarioName = value; }
        public static int PayPeriod { get => _payPeriod; set => _payPeriod = value; }
        public static double DiscountRate { get => _discountRate; set => _discountRate = value; }
        public static double OnRoadDiscount { get => _onRoadDiscount; set => _onRoadDiscount = value; }
        public static double[] DRx { get => _DRx; }
        public static int NumCycles { get => _numCycles; set => _numCycles = value; }
    }
}
