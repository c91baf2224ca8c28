/*
 * Holds per-cycle sales, CO2 and MPG series for one manufacturer. On construction, it loads that
 * manufacturer's vehicles from the shared dataset. The constructor finds the manufacturer row by
 * name in DataHandler.dsCCM and builds one Vehicle per child vehicle row through Vehicle.GetById.
 * All series arrays start zeroed.
 */
using System.Collections.Generic;

namespace CCMDataAccess
{
    public class Manufacturer
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Each series has NumCycles + 1 slots, so indices 0 through NumCycles are valid and a
        /// cycle number can index directly.
        /// </summary>
        public double[] BaselineSales = new double[GlobalPar.NumCycles + 1];
        public double[] CarSales = new double[GlobalPar.NumCycles + 1];
        public double[] TruckSales = new double[GlobalPar.NumCycles + 1];
        public double[] Sales = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineMeanCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] OMEGAMeanCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] CarCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] TruckCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] MeanCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineVMTCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] OMEGAVMTCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] VMTCO2 = new double[GlobalPar.NumCycles + 1];
        public double[] CO2Target = new double[GlobalPar.NumCycles + 1];
        public double[] BaselineMeanMPG = new double[GlobalPar.NumCycles + 1];
        public double[] OMEGAMeanMPG = new double[GlobalPar.NumCycles + 1];
        public double[] MeanMPG = new double[GlobalPar.NumCycles + 1];
        public List<Vehicle> ChildVehicles = new List<Vehicle>();
        public Manufacturer(string name)
        {
            CCMData.ManufacturerRow mfrRow = DataHandler.dsCCM.Manufacturer.FindByMfrName(name);

            // When no row matches, Name stays null and ChildVehicles stays empty, and the
            // constructor returns without throwing.
            if (mfrRow != null)
            {
                _name = name;
            }
            if (mfrRow == null)
            {
                return;
            }
            //now create Vehicles
            CCMData.VehicleRow[] children = mfrRow.GetVehicleRows();
            Vehicle oChild;
            foreach (CCMData.VehicleRow oRow in children)
            {
                // Each vehicle is loaded separately by its id, so the list keeps the order that
                // GetVehicleRows returns.
                oChild = new Vehicle();
                oChild.GetById(oRow.VehId);
                ChildVehicles.Add(oChild);
            }
        }


    }
}
