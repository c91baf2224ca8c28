/*
 * Keeps per-cycle car and truck targets parsed from the IntermediateTarget table. The static
 * constructor fills them on first use of the class, and each later call to Load refills them.
 */
namespace CCMDataAccess
{
    class Target
    {
        private static int cycle;
        public static double[] CarTrg = new double[GlobalPar.NumCycles + 1];
        public static double[] TruckTrg = new double[GlobalPar.NumCycles + 1];

        static Target()
        {
            Load();
        }

        // Refills the targets from the IntermediateTarget rows; run_CCM calls it on every run.
        internal static void Load()
        {
            CCMData ds = DataHandler.dsCCM;
            for (int i = 1; i <= GlobalPar.NumCycles; i++)
            {
                // Resetting first leaves a cycle with no row at zero rather than a value from an
                // earlier load; slot 0 is never written.
                CarTrg[i] = TruckTrg[i] = 0.0;
                CCMData.IntermediateTargetRow iTarget = ds.IntermediateTarget.FindByCycle(i);
                if (iTarget != null)
                {
                    cycle = iTarget.Cycle;
                    // The targets are held as text, so double.Parse throws on a non-numeric value.
                    CarTrg[i] = double.Parse(iTarget.TrgCar);
                    TruckTrg[i] = double.Parse(iTarget.TrgTruck);
                  
                }
            }
        }
        
        //properties
        public static int Cycle { get => cycle; set => cycle = value; }
    }
}
