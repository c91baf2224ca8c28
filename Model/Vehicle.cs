/*
 * Holds per-vehicle tech-pack state for a cycle. GetById loads the vehicle and, after the Baseline
 * phase, sizes arrays indexed [pack, slot, fuel], with pack 0 as the baseline, and seeds that
 * baseline. The Get*TechPack helpers walk the packs by their TARF and Used flags. ApplyTechPack
 * rebuilds a pack's cumulative values in slot SWT as a share-weighted sum of the NEW slot of that
 * pack and every lower one, using TechPackSFx. ORG, NEW, TRF and SWT select the second index.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public class Vehicle : DataAccess.Vehicle
    {
        /// <summary>
        /// GetById sizes the per-pack arrays to [packs+1, 6, fuels+1] or [packs+1, 6]; the 6 covers
        /// slot indices 0 to SWT=5.
        /// </summary>
        private Double[,,] _tpCo2t;
        private Double[,,] _gdCo2t; //greenhouse gas + N2O + CH4
        private Double[,] _rfCo2t;
        private Double[,] _crCo2t;
        /// <summary>
        /// Combined CO2 per pack, which ApplyTechPack builds from tpCo2t, gdCo2t, OEB and rfCo2t.
        /// </summary>
        private Double[,,] _Co2t;

        private Double[,,] _kWhMi;
        /// <summary>
        /// The row is the pack being applied, each column a contributing pack, and the value its
        /// share. The array is a fixed MAXPAK+1 square, unlike the arrays sized per cycle.
        /// </summary>
        private Double[,] _TechPackSFx;

        private String[] _refrigType;
        private String[] _fuelType;
        private Double[] _Sales;
        private Int32[] _Step;
        private Double[] _VMT;

        /// <summary>
        /// The fb arrays are sized fuelcnt+1 in GetById, one entry per fuel index.
        /// </summary>
        private Double[] _fbSales;
        private Double[] _fbShare;
        private Double[] _fbCost;
        private Double[] _fbTotCost;
        private Double[] _fbkwhMi;
        private Double[] _fbtpCo2;
        private Double[] _fbcrCo2;
        private Double[] _fbgdCo2;
        private Double[] _fbrfCo2;
        private Double[] _fbtotCo2;

        private Fuel _fuel;
        private List<TechPack> _techPacks;
        private Boolean _AllPacksUsed;

        /// <summary>
        /// FWT serves both as the baseline pack index and as a fuel index; USU also indexes fuel 0.
        /// </summary>
        const Int32 FWT = 0;
        const Int32 MAXPAK = 50;
        const Int32 USU = 0;     //Usury
        const Int32 ORG = 1;
        const Int32 NEW = 2;
        const Int32 TRF = 3;
        const Int32 SWT = 5;

        public Vehicle()
        {
            this._fuel = new Fuel();
            this._techPacks = new List<TechPack>();
            // Allocated here rather than in GetById, so it exists even in the Baseline phase.
            this._TechPackSFx = new Double[MAXPAK + 1, MAXPAK + 1];
        }

        /// <summary>
        /// The arrays are sized only past the Baseline phase. In that phase they stay null, and
        /// pack methods would throw.
        /// </summary>
        public void GetById(Int32 id, int cy, Int32 phase)
        {
            base.GetById(id);
            if (phase > (int)DataAccess.Enumerations.SimulationPhase.Baseline)
            {
                TechPack tp = new TechPack();
                // tpac is the pack count for this cycle and vehicle type; every pack array gets
                // tpac+1 rows so that row 0 can hold the baseline.
                Int32 tpac = tp.GetPackCountForCycleAndTypeNo(cy, this.typeNo);
                if (tpac <= 0) //failed to find any tech packs
                {
                    // With tpac at 0 the arrays hold only the baseline row; the warning flag is
                    // raised and loading goes on.
                    Persistent.Flags.Warning = true;
                }

                Int32 fuelcnt = this._fuel.Count;
                this._fuel.GetIndex(this.fuelTyper);

                this.tpCo2t = new Double[tpac + 1, 6, fuelcnt + 1];
                this.kWhMi = new Double[tpac + 1, 6, fuelcnt + 1];
                this.gdCo2t = new Double[tpac + 1, 6, fuelcnt + 1]; //greenhouse gas + N2O + CH4
                this.crCo2t = new Double[tpac + 1, 6];
                this.rfCo2t = new Double[tpac + 1, 6];
                this.Step = new Int32[tpac + 1];

                this.fbSales = new Double[fuelcnt + 1];
                this.fbShare = new Double[fuelcnt + 1];
                this.fbCost = new Double[fuelcnt + 1];
                this.fbTotCost = new Double[fuelcnt + 1];
                this.fbkwhMi = new Double[fuelcnt + 1];
                this.fbtpCo2 = new Double[fuelcnt + 1];
                this.fbcrCo2 = new Double[fuelcnt + 1];
                this.fbgdCo2 = new Double[fuelcnt + 1];
                this.fbrfCo2 = new Double[fuelcnt + 1];
                this.fbtotCo2 = new Double[fuelcnt + 1];

                this.Co2t = new Double[tpac + 1, 6, fuelcnt + 1];
                this.refrigType = new string[tpac + 1];
                this.fuelType = new string[tpac + 1];
                this.Sales = new Double[tpac + 1];
                this.refrigType[FWT] = this.refrigTyper;
                // Seeds pack 0 at fuel index 0: the NEW and SWT slots start equal, tpCo2t comes
                // from tpCo2r and the other CO2 parts are zero, so Co2t equals tpCo2r.
                this.tpCo2t[FWT, SWT, USU] = this.tpCo2t[FWT, NEW, USU] = tpCo2r;
                this.gdCo2t[FWT, SWT, USU] = this.gdCo2t[FWT, NEW, USU] = 0.0;
                this.crCo2t[FWT, SWT] = this.crCo2t[FWT, NEW] = 0.0;
                this.rfCo2t[FWT, SWT] = this.rfCo2t[FWT, NEW] = 0.0;
                this.Co2t[FWT, SWT, USU] = this.Co2t[FWT, NEW, USU] = this.tpCo2t[FWT, SWT, USU] + this.gdCo2t[FWT, SWT, USU]
                                         + this.crCo2t[FWT, SWT] + this.rfCo2t[FWT, SWT];
                this.fuelType[FWT] = this.fuelTyper;

                // The baseline fully weights itself, so ApplyTechPack(0) copies pack 0's NEW
                // tpCo2t, kWhMi, gdCo2t, crCo2t and rfCo2t into SWT.
                this.TechPackSFx[0, 0] = 1.0;

                // One TechPack object per row, with index 0 for the baseline, appended to the list
                // created in the constructor.
                for (int i = 0; i <= tpac; i++)
                {
                    this.TechPacks.Add(new TechPack());
                }

                this.TechPacks[FWT].fuelType = this.fuelTyper;
                this.fuel.GetByType(this.fuelTyper);

                VehicleUse vu = new VehicleUse();
                // VMT takes the VehicleUse array length; index 0 stays 0, and fleet types other
                // than "C" or "T" keep all zeros.
                this.VMT = new Double[vu.carVMT.Length];
                for (int i = 1; i < this.VMT.Length; i++)
                {
                    if (this.fleetType == "C")
                    {
                        this.VMT[i] = vu.carVMT[i];
                    }
                    else if (this.fleetType == "T")
                    {
                        this.VMT[i] = vu.truckVMT[i];
                    }
                }
            }
        }

        /// <summary>
        /// GetNextTechPack does not, itself, skip packs not used;  this is set in ComputeShare;
        /// </summary>
        public Int32 GetNextTechPack(List<TechPack> TechPacks)
        {
            // Returns -1 when every pack is either used or has TARF -1; pack 0 is never returned.
            Int32 def = -1;
            for (int i = 1; i < TechPacks.Count; i++)
            {
                if (!TechPacks[i].Used && TechPacks[i].TARF != -1)
                {
                    def = i;
                    break;
                }
            }
            return def;
        }

        /// <summary>
        /// Returns the nearest lower pack whose TARF is not -1, or 0 (the baseline) when thisNo is
        /// 1 or below or no pack qualifies. Example: with packs 1 to 3 and pack 2's TARF at -1,
        /// GetPrevTechPack(3) is 1.
        /// </summary>
        public Int32 GetPrevTechPack(Int32 thisNo, List<TechPack> TechPacks)
        {
            Int32 def = 0;
            if (thisNo > 1)
            {
                for (int i = thisNo - 1; i >= 1; i--)
                {
                    if (TechPacks[i].TARF != -1)
                    {
                        def = i;
                        break;
                    }
                }
            }
            return def;
        }

        /// <summary>
        /// Returns the highest used pack index, or 0 if none is used; unused packs below it do not
        /// matter.
        /// </summary>
        public Int32 GetLastTechPack(List<TechPack> TechPacks)
        {
            Int32 last = 0;
            for (int i = 1; i < TechPacks.Count; i++)
            {
                if (TechPacks[i].Used)
                {
                    last = i;
                }
            }
            return last;
        }

        /// <summary>
        /// Works on the passed vehicle v, not on this. Rebuilds pack no's SWT slot at fuel index 0
        /// as the sum over packs 0..no of each pack's NEW value times TechPackSFx[no, i], and
        /// builds AvgCost the same way from EffCost. Example: shares of 0.4 and 0.6 over tpCo2t
        /// values of 300 and 250 give 270.
        /// </summary>
        public void ApplyTechPack(Int32 no, Vehicle v)
        {
            //Reinitialize variables boofer from a change to MaxCA in e.g., ComputeTechPackSFx
            //when ApplyTechPack is called properly after a curve shift and the return of ComputeStringency
            // these are properly initialized again in ApplyTechPack to remove booufer from a VS CAFE MaxCA change,a nd perhaps others
            v.tpCo2t[no, SWT, 0] = 0.0;
            v.gdCo2t[no, SWT, 0] = 0.0;
            v.crCo2t[no, SWT] = 0.0;
            v.rfCo2t[no, SWT] = 0.0;
            v.Co2t[no, SWT, 0] = 0.0;
            v.kWhMi[no, SWT, 0] = 0.0;
            v.TechPacks[no].AvgCost = 0.0;

            // The zeroing above is needed because this loop only adds; without it, a second call
            // would double the totals.
            for (int i = 0; i <= no; i++)
            {

                //this seemed to run faster than calling each function that recomputed the values again & again for each call
                //through recursion.  The TrF will be used when the ones stored are overwritten. 
                v.tpCo2t[no, SWT, 0] += v.tpCo2t[i, NEW, 0] * v.TechPackSFx[no, i];

                v.kWhMi[no, SWT, 0] += v.kWhMi[i, NEW, 0] * v.TechPackSFx[no, i];

                v.gdCo2t[no, SWT, 0] += v.gdCo2t[i, NEW, 0] * v.TechPackSFx[no, i];

                v.crCo2t[no, SWT] += v.crCo2t[i, NEW] * v.TechPackSFx[no, i];

                v.rfCo2t[no, SWT] += v.rfCo2t[i, NEW] * v.TechPackSFx[no, i];

                // Pack i contributes tpCo2t + gdCo2t + OEB[i] + rfCo2t to Co2t, weighted like the
                // other totals.
                v.Co2t[no, SWT, 0] += (v.tpCo2t[i, NEW, 0] + v.gdCo2t[i, NEW, 0] + v.OEB[i] + v.rfCo2t[i, NEW]) * v.TechPackSFx[no, i];

                v.TechPacks[no].AvgCost += v.TechPacks[i].EffCost * v.TechPackSFx[no, i];
            }

        }
        #region properties

        public Fuel fuel
        {
            get { return this._fuel; }
        }
        public List<TechPack> TechPacks
        {
            get { return this._techPacks; }
        }
        /// <summary>
        /// Combined CO2 indexed [pack, slot, fuel]; StepResult reads slot SWT at fuel 0.
        /// </summary>
        public Double[,,] Co2t
        {
            get { return this._Co2t; }
            set { this._Co2t = value; }
        }

        /// <summary>
        /// kWh per mile, with the same [pack, slot, fuel] layout as Co2t.
        /// </summary>
        public Double[,,] kWhMi
        {
            get { return this._kWhMi; }
            set { this._kWhMi = value; }
        }

        /// <summary>
        /// Tech pack added CO2 cost per mile VMT added
        /// </summary>
        public Double[,,] tpCo2t
        {
            get { return this._tpCo2t; }
            set { this._tpCo2t = value; }
        }

        public Double[,,] gdCo2t
        {
            get { return this._gdCo2t; }
            set { this._gdCo2t = value; }
        }

        public Double[,] crCo2t
        {
            get { return this._crCo2t; }
            set { this._crCo2t = value; }
        }

        public Double[,] rfCo2t
        {
            get { return this._rfCo2t; }
            set { this._rfCo2t = value; }
        }

        public Int32[] Step
        {
            get { return this._Step; }
            set { this._Step = value; }
        }
        public String[] refrigType
        {
            get { return this._refrigType; }
            set { this._refrigType = value; }
        }
        public String[] fuelType
        {
            get { return this._fuelType; }
            set { this._fuelType = value; }
        }
        public Double[] fbSales
        {
            get { return this._fbSales; }
            set { this._fbSales = value; }
        }
        public Double[] fbShare
        {
            get { return this._fbShare; }
            set { this._fbShare = value; }
        }

        public Double[] fbCost
        {
            get { return this._fbCost; }
            set { this._fbCost = value; }
        }
        public Double[] fbTotCost
        {
            get { return this._fbTotCost; }
            set { this._fbTotCost = value; }
        }
        public Double[] fbkwhMi
        {
            get { return this._fbkwhMi; }
            set { this._fbkwhMi = value; }
        }
        public Double[] fbtpCo2
        {
            get { return this._fbtpCo2; }
            set { this._fbtpCo2 = value; }
        }
        public Double[] fbcrCo2
        {
            get { return this._fbcrCo2; }
            set { this._fbcrCo2 = value; }
        }
        public Double[] fbgdCo2
        {
            get { return this._fbgdCo2; }
            set { this._fbgdCo2 = value; }
        }
        public Double[] fbrfCo2
        {
            get { return this._fbrfCo2; }
            set { this._fbrfCo2 = value; }
        }
        public Double[] fbtotCo2
        {
            get { return this._fbtotCo2; }
            set { this._fbtotCo2 = value; }
        }

        /// <summary>
        /// Per-year miles copied from VehicleUse in GetById; index 0 is left at 0.
        /// </summary>
        public Double[] VMT
        {
            get { return this._VMT; }
            set { this._VMT = value; }
        }
        /// <summary>
        /// Sales per pack, indexed like TechPacks; StepResult reads the entry for the last used
        /// pack.
        /// </summary>
        public Double[] Sales
        {
            get { return this._Sales; }
            set { this._Sales = value; }
        }
        public Boolean AllPacksUsed
        {
            get { return this._AllPacksUsed; }
            set { this._AllPacksUsed = value; }
        }
        /// <summary>
        /// Entry [no, i] is pack i's share when ApplyTechPack builds pack no; [0,0] is 1 after
        /// GetById.
        /// </summary>
        public Double[,] TechPackSFx
        {
            get { return this._TechPackSFx; }
            set { this._TechPackSFx = value; }
        }


        #endregion
    }
}
