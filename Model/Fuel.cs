/*
 * Averages the loaded fuel's prices over a payback window of years, offset by the current cycle.
 */
using System;
namespace Model
{
    public class Fuel : DataAccess.Fuel
    {
        public Fuel() { }

        public double ComputeAvgPrice(double payback, int cy)
        {
            Double priceSum = 0;
            Double avgPrice = 0;
            for (int i = 1; i <= payback; i++)
            {
                // Each cycle moves five slots further on, so cy=2 with payback=3 sums price[6],
                // price[7] and price[8].
                priceSum += this.price[i + (cy - 1) * 5];
            }
            if (Math.Abs(payback) > 0)
            {
                avgPrice = priceSum / payback;
            }
            return avgPrice;
        }

    }
}
