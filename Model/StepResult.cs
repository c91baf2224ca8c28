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
            // The new pack is the highest-numbered used pack, and the old pack is the nearest
            // lower pack whose TARF is not -1, or 0 (the base vehicle) if there is none.
            int ts = v.GetLastTechPack(v.TechPacks);
            int to = v.GetPrevTechPack(ts, v.TechPacks);
            this.indexNo = v.indexNo;
            // Only the SWT stage of fuel index FWT is recorded, for both the old and the new pack.
            this.Co2o = v.Co2t[to, SWT, FWT];
            this.ECo = v.kWhMi[to, SWT, FWT];
            this.Co2n = v.Co2t[ts, SWT, FWT];
            this.ECn = v.kWhMi[ts, SWT, FWT];
            this.techPackNo = ts;
            this.techPackSales = v.Sales[ts];
            this.techPackCost = v.TechPacks[ts].TotCost;
        }
    }
}
