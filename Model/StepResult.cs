/*
 * Records one tech-pack step for a vehicle: CO2 and kWh per mile before and after the step, plus
 * the pack number, its sales and its total cost.
 */
namespace Model
{
    public class StepResult : DataAccess.StepResult
    {

        const  int WT = 0;
        const  int FWT = 0;
        const  int ORG = 1;
        const  int NEW = 2;
        const  int TRF = 3;
        const  int SWT = 5;


        public StepResult() {}

        public void Update(Vehicle v)
        {
            // If no pack is used, both packs are 0, so the old and new values both come from the
            // baseline.
            int newPack = v.GetLastTechPack(v.TechPacks);
            int oldPack = v.GetPrevTechPack(newPack, v.TechPacks);
            this.indexNo = v.indexNo;
            this.Co2o = v.Co2t[oldPack, SWT, FWT];
            this.ECo = v.kWhMi[oldPack, SWT, FWT];
            this.Co2n = v.Co2t[newPack, SWT, FWT];
            this.ECn = v.kWhMi[newPack, SWT, FWT];
            this.techPackNo = newPack;
            this.techPackSales = v.Sales[newPack];
            this.techPackCost = v.TechPacks[newPack].TotCost;
        }
    }
}
