using System.Data;

namespace DataAccess
{
    /// <summary>
    /// A vehicle of the compliance run: a row of the CCMVehicle table, which has the columns of
    /// Vehicle and holds the sales the consumer choice model last gave.
    /// </summary>
    public class Vehicle
    {
        /// <summary>The most tech packs a vehicle row has columns for (TEBTechPkg1..50).</summary>
        private const int MaxPacks = 50;

        public Vehicle()
        {
            this.cycleSales = new double[9];
            this.TEB = new double[MaxPacks + 1];
            this.CEB = new double[MaxPacks + 1];
            this.OEB = new double[MaxPacks + 1];
        }

        public int indexNo { get; set; }
        public string manufacturer { get; set; }
        public string model { get; set; }
        public int typeNo { get; set; }
        /// <summary>"C" car or "T" truck.</summary>
        public string fleetType { get; set; }
        public string fuelTyper { get; set; }
        public string refrigTyper { get; set; }
        /// <summary>Tailpipe CO2, g/mi (TailpipeCo2).</summary>
        public double tpCo2r { get; set; }
        /// <summary>Fuel economy, mpg.</summary>
        public double FE { get; set; }
        /// <summary>Electricity use, kWh/mi.</summary>
        public double EC { get; set; }
        public double refrigLifeLeak { get; set; }
        public double footPrint { get; set; }
        public double towingCapacity { get; set; }
        /// <summary>[0] BaselineSales, [c] AnnualSalesCycle c (c = 1..8).</summary>
        public double[] cycleSales { get; set; }
        /// <summary>
        /// TEB[n]: the vehicle's own CO2 reduction share for pack n, NaN when blank (the pack's
        /// Co2Reduction applies); [0] = 0.
        /// </summary>
        public double[] TEB { get; set; }
        /// <summary>CEB[n]: the vehicle's own cost of pack n, NaN when blank (the pack's Cost applies); [0] = 0.</summary>
        public double[] CEB { get; set; }
        /// <summary>OEB[n]: off-cycle g/mi added at pack n, 0 when blank; [0] = 0.</summary>
        public double[] OEB { get; set; }

        /// <summary>
        /// Loads the CCMVehicle row of that IndexNo; when there is none, nothing changes.
        /// </summary>
        public void GetById(int indexNo)
        {
            DataRow row = DataHandler.FindRow(DataHandler.dsVGHG.CCMVehicle, "IndexNo", indexNo);
            if (row == null)
            {
                return;
            }
            this.indexNo = indexNo;
            this.manufacturer = row["Manufacturer"].ToString();
            this.model = row["Model"].ToString();
            this.typeNo = DataHandler.ToInt(row["typeNo"], 0);
            this.fleetType = row["fleetType"].ToString().Trim();
            this.fuelTyper = row["FuelType"].ToString().Trim();
            this.refrigTyper = row["RefrigType"].ToString().Trim();
            this.tpCo2r = DataHandler.ToDouble(row["TailpipeCo2"], 0);
            this.FE = DataHandler.ToDouble(row["FE"], 0);
            this.EC = DataHandler.ToDouble(row["EC"], 0);
            this.refrigLifeLeak = DataHandler.ToDouble(row["RefrigLifeLeak"], 0);
            this.footPrint = DataHandler.ToDouble(row["Footprint"], 0);
            this.towingCapacity = DataHandler.ToDouble(row["TowingCapacity"], 0);
            this.cycleSales[0] = DataHandler.ToDouble(row["BaselineSales"], 0);
            for (int c = 1; c < this.cycleSales.Length; c++)
            {
                this.cycleSales[c] = DataHandler.ToDouble(row["AnnualSalesCycle" + c], 0);
            }
            for (int n = 1; n <= MaxPacks; n++)
            {
                this.TEB[n] = DataHandler.ToDouble(row["TEBTechPkg" + n], double.NaN);
                this.CEB[n] = DataHandler.ToDouble(row["CEBTechPkg" + n], double.NaN);
                this.OEB[n] = DataHandler.ToDouble(row["OEBTechPkg" + n], 0);
            }
        }
    }
}
