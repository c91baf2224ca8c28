using System.Data;

namespace DataAccess
{
    /// <summary>
    /// The target curve coefficients of the current scenario (Scenario.currentId) and cycle
    /// (Target.cycle). Each value is read from the Target table when it is asked for, so an
    /// object made before GetById or before the cycle changes still gives the current row; a
    /// missing row or a blank cell gives 0. A and B are the ends of the curve, C and D its
    /// footprint range (or the logistic centre and width), E the towing coefficient.
    /// </summary>
    public class Target
    {
        /// <summary>
        /// The cycle being computed; the compliance run sets it before computing the targets of
        /// a cycle.
        /// </summary>
        public static int cycle = 1;

        public Target() { }

        public double carA { get { return Value("CarA"); } }
        public double carB { get { return Value("CarB"); } }
        public double carC { get { return Value("CarC"); } }
        public double carD { get { return Value("CarD"); } }
        public double carE { get { return Value("CarE"); } }
        public double trkA { get { return Value("TrkA"); } }
        public double trkB { get { return Value("TrkB"); } }
        public double trkC { get { return Value("TrkC"); } }
        public double trkD { get { return Value("TrkD"); } }
        public double trkE { get { return Value("TrkE"); } }

        private double Value(string column)
        {
            foreach (DataRow r in DataHandler.dsVGHG.Target.Rows)
            {
                if (DataHandler.ToInt(r["ScenarioID"], -1) == Scenario.currentId
                    && DataHandler.ToInt(r["Cycle"], -1) == cycle)
                {
                    return DataHandler.ToDouble(r[column], 0);
                }
            }
            return 0;
        }
    }
}
