using System.Data;

namespace DataAccess
{
    /// <summary>
    /// Miles a vehicle still on the road travels at each age, from the VehicleUse table, whose
    /// rows are the ages 1..n in order.
    /// </summary>
    public class VehicleUse
    {
        /// <summary>
        /// carVMT[i] = CarSVR * CarVMT of the i-th row (age i), truckVMT[i] likewise; index 0 is
        /// 0. totCarVMT and totTruckVMT are their sums.
        /// </summary>
        public VehicleUse()
        {
            DataTable use = DataHandler.dsVGHG.VehicleUse;
            this.carVMT = new double[use.Rows.Count + 1];
            this.truckVMT = new double[use.Rows.Count + 1];
            for (int i = 0; i < use.Rows.Count; i++)
            {
                DataRow r = use.Rows[i];
                this.carVMT[i + 1] = DataHandler.ToDouble(r["CarSVR"], 0) * DataHandler.ToDouble(r["CarVMT"], 0);
                this.truckVMT[i + 1] = DataHandler.ToDouble(r["TruckSVR"], 0) * DataHandler.ToDouble(r["TruckVMT"], 0);
                this.totCarVMT += this.carVMT[i + 1];
                this.totTruckVMT += this.truckVMT[i + 1];
            }
        }

        public double[] carVMT { get; set; }
        public double[] truckVMT { get; set; }
        public double totCarVMT { get; set; }
        public double totTruckVMT { get; set; }
    }
}
