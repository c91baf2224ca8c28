using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A row of the TechPack table: a technology package of a vehicle type in a cycle. Packs are
    /// numbered 1..n per cycle and type, and each includes the packs below it.
    /// </summary>
    public class TechPack
    {
        public TechPack() { }

        /// <summary>The fuel the vehicle runs on with this pack.</summary>
        public string fuelType { get; set; }
        public int packNo { get; set; }
        public string name { get; set; }
        public string refrigType { get; set; }
        public double cost { get; set; }
        /// <summary>Share of the vehicle's base tailpipe CO2 the pack removes.</summary>
        public double co2Reduction { get; set; }
        public double kWhMi { get; set; }
        /// <summary>Share of the refrigerant leak the pack removes.</summary>
        public double leakReduction { get; set; }
        /// <summary>The largest share of the vehicle's sales the pack may take.</summary>
        public double maxShare { get; set; }
        /// <summary>The TechList ids the pack holds, separated by ';'.</summary>
        public string techs { get; set; }

        /// <summary>
        /// The number of packs of that vehicle type in that cycle.
        /// </summary>
        public int GetPackCountForCycleAndTypeNo(int cy, int typeNo)
        {
            int count = 0;
            foreach (DataRow r in DataHandler.dsVGHG.TechPack.Rows)
            {
                if (DataHandler.ToInt(r["Cycle"], -1) == cy && DataHandler.ToInt(r["typeNo"], -1) == typeNo)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Loads pack packNo of that vehicle type in that cycle; when there is none, nothing
        /// changes.
        /// </summary>
        public void GetByCycleTypeAndPack(int cy, int typeNo, int packNo)
        {
            foreach (DataRow r in DataHandler.dsVGHG.TechPack.Rows)
            {
                if (DataHandler.ToInt(r["Cycle"], -1) == cy && DataHandler.ToInt(r["typeNo"], -1) == typeNo
                    && DataHandler.ToInt(r["PackNo"], -1) == packNo)
                {
                    this.packNo = packNo;
                    this.name = r["Name"].ToString();
                    this.fuelType = r["FuelType"].ToString().Trim();
                    this.refrigType = r["RefrigType"].ToString().Trim();
                    this.cost = DataHandler.ToDouble(r["Cost"], 0);
                    this.co2Reduction = DataHandler.ToDouble(r["Co2Reduction"], 0);
                    this.kWhMi = DataHandler.ToDouble(r["kWhMi"], 0);
                    this.leakReduction = DataHandler.ToDouble(r["LeakReduction"], 0);
                    this.maxShare = DataHandler.ToDouble(r["MaxShare"], 1);
                    this.techs = r["Techs"].ToString();
                    return;
                }
            }
        }
    }
}
