using System;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// Which technologies each tech pack holds: TechPacks[typeNo, packNo, techId] is 1 when pack
    /// packNo of vehicle type typeNo holds technology techId, else 0.
    /// </summary>
    public class TechnologyTrack
    {
        private const int MaxPacks = 50;

        /// <summary>
        /// Sizes TechPacks from the loaded tables: the highest typeNo of VehicleType and
        /// TechPack, 50 packs, and the highest technology id of TechList and the packs.
        /// </summary>
        public TechnologyTrack()
        {
            int maxTypeNo = 0;
            int maxTechId = 0;
            foreach (DataRow r in DataHandler.dsVGHG.VehicleType.Rows)
            {
                maxTypeNo = Math.Max(maxTypeNo, DataHandler.ToInt(r["typeNo"], 0));
            }
            foreach (DataRow r in DataHandler.dsVGHG.TechList.Rows)
            {
                maxTechId = Math.Max(maxTechId, DataHandler.ToInt(r["Tech"], 0));
            }
            foreach (DataRow r in DataHandler.dsVGHG.TechPack.Rows)
            {
                maxTypeNo = Math.Max(maxTypeNo, DataHandler.ToInt(r["typeNo"], 0));
                foreach (int techId in TechIds(r))
                {
                    maxTechId = Math.Max(maxTechId, techId);
                }
            }
            this.TechPacks = new double[maxTypeNo + 1, MaxPacks + 1, maxTechId + 1];
        }

        public double[,,] TechPacks { get; private set; }

        /// <summary>
        /// Fills TechPacks in place from the cycle 1 packs; entries outside the array are left
        /// out.
        /// </summary>
        public void Calculate_TechMatrix()
        {
            Array.Clear(this.TechPacks, 0, this.TechPacks.Length);
            foreach (DataRow r in DataHandler.dsVGHG.TechPack.Rows)
            {
                if (DataHandler.ToInt(r["Cycle"], -1) != 1)
                {
                    continue;
                }
                int typeNo = DataHandler.ToInt(r["typeNo"], -1);
                int packNo = DataHandler.ToInt(r["PackNo"], -1);
                foreach (int techId in TechIds(r))
                {
                    if (typeNo >= 0 && typeNo < this.TechPacks.GetLength(0)
                        && packNo >= 0 && packNo < this.TechPacks.GetLength(1)
                        && techId >= 0 && techId < this.TechPacks.GetLength(2))
                    {
                        this.TechPacks[typeNo, packNo, techId] = 1;
                    }
                }
            }
        }

        private static int[] TechIds(DataRow r)
        {
            string[] parts = r["Techs"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int[] ids = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                ids[i] = DataHandler.ToInt(parts[i], -1);
            }
            return ids;
        }
    }
}
