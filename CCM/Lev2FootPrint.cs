/*
 * Collects the vehicles whose class falls under the selected Lev2 rows of DataHandler.dsCCM and
 * reports their sales-weighted average footprint for one sales period. The method looks up Lev2
 * rows, then VehClass rows under each, then the matching vehicles from the supplied list. Baseline
 * and current sales are averaged separately.
 */
using System.Collections.Generic;
using System.Linq;
using CCMDataAccess;

namespace CCM
{
    class Lev2FootPrint
    {
        /// <summary>
        /// Filled by calculateFP and read by the two averages that follow.
        /// </summary>
        private List<Vehicle> vehicles = new List<Vehicle>();
        private double _baseFP;
        private double _FP;

        public double baseFP
        {
            get { return _baseFP; }
        }

        public double FP
        {
            get { return _FP; }
        }

        /// <summary>
        /// Limits the Lev2 rows to those whose Lev1Id matches lev1; index selects the period in
        /// each vehicle's BaselineSales and Sales arrays.
        /// </summary>
        public void calculateFP(Lev1 lev1, List<Vehicle> AllVehicles, int index)
        {
            CCMData dsCCM = DataHandler.dsCCM;
            string lev2Filter = "[Lev1Id]= '" + lev1.Lev1Id + "'";
            System.Data.DataRow[] lev2Rows = dsCCM.Lev2.Select(lev2Filter);
            foreach (System.Data.DataRow lev2Row in lev2Rows)
            {
                string classFilter = "[Lev2Id]= '" + lev2Row["Lev2Id"] + "'";
                System.Data.DataRow[] classRows = dsCCM.VehClass.Select(classFilter);
                foreach (System.Data.DataRow classRow in classRows)
                {
                    int classId = int.Parse(classRow["ClassId"].ToString());
                    // A vehicle is added once for every VehClass row carrying its ClassId, so a
                    // repeated ClassId doubles its weight.
                    List<Vehicle> classVehicles = AllVehicles.FindAll(delegate(Vehicle vh) { return vh.ClassId == classId; });
                    vehicles.AddRange(classVehicles);
                }
            }
            // Weighted mean, e.g. sales 100 and 300 with footprints 40 and 50 give
            // (4000+15000)/400 = 47.5; with no vehicles both sums are 0 and the result is NaN.
            _baseFP = vehicles.Sum(vh => vh.BaselineSales[index] * vh.FootPrint) / vehicles.Sum(vh => vh.BaselineSales[index]);
            _FP = vehicles.Sum(vh => vh.Sales[index] * vh.FootPrint) / vehicles.Sum(vh => vh.Sales[index]);
        }

        /// <summary>
        /// Same steps as the other overload, but it takes every Lev2 row rather than one Lev1's.
        /// </summary>
        public void calculateFP(List<Vehicle> AllVehicles, int index)
        {
            CCMData dsCCM = DataHandler.dsCCM;
            System.Data.DataRow[] lev2Rows = dsCCM.Lev2.Select();
            foreach (System.Data.DataRow lev2Row in lev2Rows)
            {
                string classFilter = "[Lev2Id]= '" + lev2Row["Lev2Id"] + "'";
                System.Data.DataRow[] classRows = dsCCM.VehClass.Select(classFilter);
                foreach (System.Data.DataRow classRow in classRows)
                {
                    int classId = int.Parse(classRow["ClassId"].ToString());
                    List<Vehicle> classVehicles = AllVehicles.FindAll(delegate(Vehicle vh) { return vh.ClassId == classId; });
                    vehicles.AddRange(classVehicles);
                }
            }
            _baseFP = vehicles.Sum(vh => vh.BaselineSales[index] * vh.FootPrint) / vehicles.Sum(vh => vh.BaselineSales[index]);
            _FP = vehicles.Sum(vh => vh.Sales[index] * vh.FootPrint) / vehicles.Sum(vh => vh.Sales[index]);
        }
    }
}
