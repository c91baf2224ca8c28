/*
 * Loads one fuel type's yearly price path from the shared CCMData set into a 41-slot array indexed
 * by year, with slot 0 unused. The constructor filters the Fuel table by type, parses the twenty
 * stored yearly price strings and fills years 21 to 40 from the year-20 price. An unknown type is
 * logged and raised as an InvalidFileException.
 */
using System;
using Common;

namespace CCMDataAccess
{
    public class Fuel : Object
    {
        private string _fuelType;
        private double[] _price;

        public string FuelType { get => _fuelType; set => _fuelType = value; }
        public double[] Price { get => _price; set => _price = value; }

        public Fuel(string type)
        {
            CCMData ds = DataHandler.dsCCM;

            // Single quotes are doubled so a type containing an apostrophe stays one string
            // literal in the DataTable.Select filter; a null type filters for an empty name.
            string filter = "[FuelType]= '" + (type ?? string.Empty).Replace("'", "''") + "' ";

            CCMData.FuelRow[] rows = (CCMData.FuelRow[])ds.Fuel.Select(filter);

            if (rows.Length > 0)
            {
                // If the table holds duplicates, only the first matching row is used.
                CCMData.FuelRow row = rows[0];
                FuelType = type;
                // Years 21-30 reuse the year-20 price raised 0.5% and years 31-40 raise it 1.0%,
                // so a year-20 price of 3.00 gives 3.015 and 3.03. double.Parse throws on text
                // that is not a number.
                double PriceYear21 = double.Parse(row.PriceYear20) * 1.005;
                double PriceYear31 = double.Parse(row.PriceYear20) * 1.010;
                double[] myprice = new double[41] { 0, double.Parse(row.PriceYear1),
                double.Parse(row.PriceYear2), double.Parse(row.PriceYear3), double.Parse(row.PriceYear4), double.Parse(row.PriceYear5),
                double.Parse(row.PriceYear6), double.Parse(row.PriceYear7), double.Parse(row.PriceYear8), double.Parse(row.PriceYear9),
                double.Parse(row.PriceYear10), double.Parse(row.PriceYear11), double.Parse(row.PriceYear12), double.Parse(row.PriceYear13),
                double.Parse(row.PriceYear14), double.Parse(row.PriceYear15), double.Parse(row.PriceYear16), double.Parse(row.PriceYear17),
                double.Parse(row.PriceYear18), double.Parse(row.PriceYear19), double.Parse(row.PriceYear20), PriceYear21, PriceYear21, PriceYear21,
                PriceYear21, PriceYear21, PriceYear21, PriceYear21, PriceYear21, PriceYear21, PriceYear21, PriceYear31, PriceYear31, PriceYear31,
                PriceYear31, PriceYear31, PriceYear31, PriceYear31, PriceYear31, PriceYear31, PriceYear31};
                Price = myprice;
            }
            else
            {
                TraceLogger.l.TraceError("\r\t" + "ERROR: Unrecognized Fuel Type \"" + type + "\" in GetByType" + "\r");
                throw new InvalidFileException("Invalid fuel file.");
            }
        }
    }   // class
}   // namespace
