namespace DataAccess
{
    /// <summary>
    /// The result of a vehicle in a cycle; Model.CycleResult.Update sets the cycle.
    /// </summary>
    public class CycleResult
    {
        public CycleResult() { }

        public int cycle { get; set; }
    }
}
