/*
 * Extends the data-access cycle result with an Update step that stores the scenario's cycles value
 * in the inherited cycle field.
 */
namespace Model
{
    public class CycleResult : DataAccess.CycleResult
    {
        /// <summary>
        /// Not used.
        /// </summary>
        private const int WT = 0;
        public CycleResult() : base()
        {
        }

        public void Update(Vehicle v, Manufacturer mf, Scenario sc)
        {
            int po = v.GetLastTechPack(v.TechPacks);
            int pl = v.GetPrevTechPack(po, v.TechPacks);
            base.cycle = sc.cycles; // Update cycle number
        }
    }
}
