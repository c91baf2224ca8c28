namespace DataAccess
{
    /// <summary>
    /// One tech pack step of a vehicle: the pack applied, the CO2 and kWh per mile before (o) and
    /// after (n), and the sales and cost of the pack. Model.StepResult.Update fills it.
    /// </summary>
    public class StepResult
    {
        public StepResult() { }

        public int indexNo { get; set; }
        public int techPackNo { get; set; }
        public double Co2o { get; set; }
        public double ECo { get; set; }
        public double Co2n { get; set; }
        public double ECn { get; set; }
        public double techPackSales { get; set; }
        public double techPackCost { get; set; }
    }
}
