/*
 * Loads a scenario with its economics and computes a fleet's sales-weighted CO2 or MPG target from
 * the curve coefficients in target, with targetFunType choosing the curve. Vehicle lists and
 * cycleSales are read from index 1, so element 0 of each list is skipped. ComputeTarget dispatches
 * to a flat, piecewise-linear, logistic or towing-adjusted linear curve. Compute2FWTarget blends
 * car and truck targets by VMT. ComputeLLTarget solves for one fleet's limit, given the combined
 * target, the other fleet's target and tradeLimit.
 */
using System;
using System.Collections.Generic;
using Common;
using DataAccess;
using Persistent;

namespace Model
{
    public class Scenario : DataAccess.Scenario
    {
        /// <summary>
        /// Economic inputs for this scenario, filled by GetById and exposed through Econs.
        /// </summary>
        private Economics _Econs;
        private Target _target;

        public Scenario() 
        {
            this._Econs = new Economics();
            this._target = new DataAccess.Target();
        }

        /// <summary>
        /// Hides the base loader, so loading a scenario also loads its economics; a call made
        /// through a DataAccess.Scenario reference runs only the base loader.
        /// </summary>
        new public void GetById(int id)
        {
            base.GetById(id);
            this.Econs.GetForScenario(id);
        }
        /// <summary>
        /// Returns -1 when fleetType matches no case. "A" shares the car coefficients except in the
        /// default branch, where only "C" and "T" are handled. Type 2 passes C and D as footprint
        /// bounds, type 3 passes them as the logistic centre and width, and type 4 adds E as a
        /// towing-capacity slope.
        /// </summary>
        public Double ComputeTarget(List<Vehicle> vehicles, String fleetType, int cy)
        {
            Double target = -1;
            switch (this.targetFunType)
            {
                case 1:
                    switch (fleetType)
                    {
                        case "C":
                        case "A":
                            target = this.target.carA;
                            break;
                        case "T":
                            target = this.target.trkA;
                            break;

                    }
                    break;

                case 2:
                    switch (fleetType)
                    {
                        case "C":
                        case "A":

                            target = LinearFit(vehicles, cy, this.target.carA, this.target.carB, this.target.carC, this.target.carD);
                            break;
                        case "T":
                            target = LinearFit(vehicles, cy, this.target.trkA, this.target.trkB, this.target.trkC, this.target.trkD);
                            break;
                    }
                    break;

                case 3:
                    switch (fleetType)
                    {
                        case "C":
                        case "A":

                            target = LogisticFit(vehicles, cy, this.target.carA, this.target.carB, this.target.carC, this.target.carD);
                            break;
                        case "T":
                            target = LogisticFit(vehicles, cy, this.target.trkA, this.target.trkB, this.target.trkC, this.target.trkD);
                            break;
                    }
                    break;

                case 4:
                    switch (fleetType)
                    {
                        case "C":
                        case "A":

                            target = LinearFit(vehicles, cy, this.target.carA, this.target.carB, this.target.carC, this.target.carD, this.target.carE);
                            break;
                        case "T":
                            target = LinearFit(vehicles, cy, this.target.trkA, this.target.trkB, this.target.trkC, this.target.trkD, this.target.trkE);
                            break;
                    }
                    break;

                default:
                    switch (fleetType)
                    {
                        case "C":

                            target = this.target.carA;
                            break;
                        case "T":
                            target = this.target.trkA;
                            break;

                    }
                    break;
            }
            return target;
        }

        /// <summary>
        /// Solves allTarget*(Vc+Vt) = ll*Vc + (other+tradeLimit)*Vo for ll, where each V is sales
        /// times the VehicleUse totCarVMT or totTruckVMT. Example: all=250, Vc=Vt=100, trk=300 and
        /// tradeLimit=0 give (50000-30000)/100=200 for "C". Negative results are clamped to 0, and
        /// any other fleet type returns 0.
        /// </summary>
        public Double ComputeLLTarget(Double allTarget, List<Vehicle> cars, Double carTarget, List<Vehicle> trucks, Double trkTarget, String fleetType, int cy)
        {
            VehicleUse vu = new VehicleUse();
            Double ll = 0.0;

            Double totCarVMT = 0.0;
            for (int i = 1; i < cars.Count; i++)
            {
                totCarVMT += cars[i].cycleSales[cy] * vu.totCarVMT;
            }
            Double totTruckVMT = 0.0;
            for (int j = 1; j < trucks.Count; j++)
            {
                totTruckVMT += trucks[j].cycleSales[cy] * vu.totTruckVMT;
            }
            switch (fleetType)
            {
                case "C":
                    ll = (allTarget * (totCarVMT + totTruckVMT) - (trkTarget + tradeLimit) * totTruckVMT) / totCarVMT;
                    break;
                case "T":
                    ll = (allTarget * (totCarVMT + totTruckVMT) - (carTarget + tradeLimit) *totCarVMT) / totTruckVMT;
                    break;
            }
            if (ll < 0)
            {
                ll = 0.0;
            }
            return ll;
        }

        /// <summary>
        /// VMT-weighted average of the two fleet targets: Vc=100, Vt=300, a car target of 200 and a
        /// truck target of 300 give (20000+90000)/400=275.
        /// </summary>
        public Double Compute2FWTarget(List<Vehicle> cars, Double carTarget, List<Vehicle> trucks, Double trkTarget, Int32 cy)
        {
            Double target = -1;
            VehicleUse vu = new VehicleUse();
            Double totCarVMT = 0.0;
            for (int i = 1; i < cars.Count; i++)
            {
                totCarVMT += cars[i].cycleSales[cy] * vu.totCarVMT;
            }

            Double totTruckVMT = 0.0;
            for (int j = 1; j < trucks.Count; j++)
            {
                totTruckVMT += trucks[j].cycleSales[cy] * vu.totTruckVMT;
            }
            target = (totCarVMT * carTarget + totTruckVMT * trkTarget) / (totCarVMT + totTruckVMT);
            return target;
        }

        /// <summary>
        /// Sales-weighted piecewise-linear curve on footprint: a below xmin, b at or above xmax,
        /// and a straight line between them. For "co2" it returns the mean fitted value, for "mpg"
        /// the reciprocal of that mean, and -1 for any other targetType.
        /// </summary>
        private Double LinearFit(List<Vehicle> vehicles, Int32 cy, Double a, Double b, Double xmin, Double xmax)
        {
            Double target = -1;
            Double fp = 0.0;
            Double totSales = 0.0;
            Double totalFit = 0.0;

            for (int i = 1; i < vehicles.Count; i++)
            {
                totSales += vehicles[i].cycleSales[cy];
            }

            for (int i = 1; i < vehicles.Count; i++)
            {
                Double sls = vehicles[i].cycleSales[cy];
                Double x = vehicles[i].footPrint;
                if (x < xmin)
                {
                    fp = a;
                }
                if ((xmin <= x) && (x < xmax))
                {
                    // A footprint halfway between xmin and xmax gets (a+b)/2.
                    fp = a + ((b - a) / (xmax - xmin)) * (x - xmin);
                }
                if (x >= xmax)
                {
                    fp = b;
                }

                // Example: sales of 10 below xmin and 30 above xmax with a=0.02 and b=0.04 give
                // totalFit 1.4 over 40 sales, so co2 is 0.035 and mpg is 28.57.
                totalFit += sls * fp;
            }

            switch (targetType.ToLower())
            {
                case "mpg":
                    target = totSales / totalFit;
                    break;
                case "co2":
                    target = totalFit / totSales;
                    break;
            }

            return target;
        }

        /// <summary>
        /// Blends a and b with the logistic weight y=e^((x-c)/d)/(1+e^((x-c)/d)). The weight is
        /// near 0 well below footprint c and near 1 well above it, and d sets how fast it changes.
        /// For "co2" the blend is linear. For "mpg", a and b are inverted first, and the sales
        /// total is divided by the weighted result.
        /// </summary>
        private Double LogisticFit(List<Vehicle> vehicles, Int32 cy, Double a, Double b, Double c, Double d)
        {
            Double target = -1;
            Double x0, incr;
            Double thisy0;
            Double totSales = 0.0;
            Double totalFit = 0.0;

            for (int i = 1; i < vehicles.Count; i++)
            {
                totSales += vehicles[i].cycleSales[cy];
            }

            switch (targetType.ToLower())
            {
                case "mpg":
                    // With a=40, b=20 and x=c (y=0.5): 0.025+0.5*0.025=0.0375, so a lone vehicle
                    // scores 26.67 mpg.
                    x0 = 1 / a;
                    incr = 1 / b - 1 / a;
                    for (int i = 1; i < vehicles.Count; i++)
                    {
                        Double sls = vehicles[i].cycleSales[cy];
                        Double x = vehicles[i].footPrint;
                        thisy0 = Math.Exp((x - c) / d);
                        thisy0 = thisy0 / (1 + thisy0);
                        totalFit += sls * (x0 + incr * thisy0);
                    }

                    target = totSales / totalFit;

                    break;

                case "co2":
                    // Here a vehicle at x=c contributes (a+b)/2.
                    x0 = a;
                    incr = b - a;
                    for (int i = 1; i < vehicles.Count; i++)
                    {
                        Double sls = vehicles[i].cycleSales[cy];
                        Double x = vehicles[i].footPrint;
                        thisy0 = Math.Exp((x - c) / d);
                        thisy0 = thisy0 / (1 + thisy0);
                        totalFit += sls * (x0 + incr * thisy0);
                    }

                    target = totalFit / totSales;

                    break;
            }
            return target;
        }

        /// <summary>
        /// Same piecewise curve as the other LinearFit, with towingCapacity times e added to every
        /// segment. For example, a=0.02, t=5000 and e=0.000001 below xmin give fp=0.025.
        /// </summary>
        private Double LinearFit(List<Vehicle> vehicles, Int32 cy, Double a, Double b, Double xmin, Double xmax, Double e)
        {
            Double target = -1;
            Double fp = 0.0;
            Double totSales = 0.0;
            Double totalFit = 0.0;
            for (int i = 1; i < vehicles.Count; i++)
            {
                totSales += vehicles[i].cycleSales[cy];
             }

            for (int i = 1; i < vehicles.Count; i++)
            {
                Double sls = vehicles[i].cycleSales[cy];
                Double x = vehicles[i].footPrint;
                Double t = vehicles[i].towingCapacity;
                if (x < xmin)
                {
                    fp = a + t * e;
                }
                if ((xmin <= x) && (x < xmax))
                {
                    fp = a + t * e + ((b - a) / (xmax - xmin)) * (x - xmin);
                }
                if (x >= xmax)
                {
                    fp = b + t * e;
                }

                totalFit += sls * fp;
            }

            switch (targetType.ToLower())
            {
                case "mpg":
                    target = totSales / totalFit;
                    break;
                case "co2":
                    target = totalFit / totSales;
                    break;
            }

            return target;

        }

        /// <summary>
        /// No setter: the instance created in the constructor stays for the scenario's life.
        /// </summary>
        public Economics Econs
        {
            get { return _Econs; }
        }
        /// <summary>
        /// Curve coefficients read by ComputeTarget; the Target made in the constructor is never
        /// replaced.
        /// </summary>
        public Target target
        {
            get { return _target; }
        }

    }
}
