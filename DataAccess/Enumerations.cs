namespace DataAccess
{
    /// <summary>
    /// Named values shared by the data access and model classes.
    /// </summary>
    public class Enumerations
    {
        /// <summary>
        /// Stage of a run. Model.Vehicle.GetById sizes its pack arrays only for a phase above 1,
        /// so Compliance must stay above Baseline.
        /// </summary>
        public enum SimulationPhase
        {
            Baseline = 1,
            Compliance = 2
        }
    }
}
