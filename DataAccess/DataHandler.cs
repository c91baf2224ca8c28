using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using Common;

namespace DataAccess
{
    /// <summary>
    /// Fills the shared VGHGDS from the input workbooks (one sheet per table, the first row the
    /// column names) and checks what was loaded. The window clears the dataset before it loads
    /// a scenario; the loaders only add rows.
    /// </summary>
    public class DataHandler
    {
        private string connString1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        /// <summary>
        /// HDR=Yes makes the first sheet row the column names; IMEX=1 reads every cell as text,
        /// which the loaders convert to the column types of the tables.
        /// </summary>
        private string connString2 = ";Extended Properties=" + '"' + "Excel 8.0;HDR=Yes;IMEX=1;" + '"';

        /// <summary>Grams of CO2 per gram of carbon (44/12).</summary>
        private const double GpgGal = 3.66667;

        public DataHandler()
        {
        }

        private static VGHGDS _dsVGHG = new VGHGDS();
        public static VGHGDS dsVGHG { get { return _dsVGHG; } }

        #region Loaders

        /// <summary>Scenario workbook, sheet Scenario: every scenario.</summary>
        public void LoadScenarioTable(string filename)
        {
            LoadSheet(filename, "Scenario", "ID", _dsVGHG.Scenario, null);
        }

        /// <summary>Scenario workbook, sheet Economics: the economics of every scenario.</summary>
        public void LoadEconomicsTable(string filename)
        {
            LoadSheet(filename, "Economics", "ScenarioID", _dsVGHG.Economics, null);
        }

        /// <summary>Scenario workbook, sheet Target: the target curves of every scenario and cycle.</summary>
        public void LoadTargetTable(string filename)
        {
            LoadSheet(filename, "Target", "ScenarioID", _dsVGHG.Target, null);
        }

        /// <summary>Reference workbook, sheet VehicleUse: one row per vehicle age.</summary>
        public void LoadVehicleUseTable(string filename)
        {
            LoadSheet(filename, "VehicleUse", "Year", _dsVGHG.VehicleUse, null);
        }

        /// <summary>Reference workbook, sheet Refrigerant.</summary>
        public void LoadRefrigerantTable(string filename)
        {
            LoadSheet(filename, "Refrigerant", "RefrigType", _dsVGHG.Refrigerant, null);
        }

        /// <summary>Fuel workbook, sheet Fuel; the row order gives the fuel index.</summary>
        public void LoadFuelTable(string filename)
        {
            LoadSheet(filename, "Fuel", "FuelType", _dsVGHG.Fuel, null);
        }

        /// <summary>Market workbook, sheet VehicleType.</summary>
        public void LoadVehicleTypeTable(string filename)
        {
            LoadSheet(filename, "VehicleType", "typeNo", _dsVGHG.VehicleType, null);
        }

        /// <summary>Market workbook, sheet Vehicle: only the rows of that scenario.</summary>
        public void LoadVehicleTable(string filename, int scenarioID)
        {
            LoadSheet(filename, "Vehicle", "ScenarioID", _dsVGHG.Vehicle,
                delegate(DataRow dr) { return ToInt(dr["ScenarioID"], -1) == scenarioID; });
        }

        /// <summary>Market workbook, sheet Manufacturer.</summary>
        public void LoadManufacturerTable(string filename)
        {
            LoadSheet(filename, "Manufacturer", "Name", _dsVGHG.Manufacturer, null);
        }

        /// <summary>Market workbook, sheet FleetProtection.</summary>
        public void LoadFleetProtectionTable(string filename)
        {
            LoadSheet(filename, "FleetProtection", "Manufacturer", _dsVGHG.FleetProtection, null);
        }

        /// <summary>Market workbook, sheet Logit: the nests of the consumer choice model.</summary>
        public void LoadLogitTable(string filename)
        {
            LoadSheet(filename, "Logit", "LevelType", _dsVGHG.Logit, null);
        }

        /// <summary>Technology workbook, sheet TechPack: only the packs of that cycle.</summary>
        public void LoadTechPackTable(string filename, int cycle)
        {
            LoadSheet(filename, "TechPack", "Cycle", _dsVGHG.TechPack,
                delegate(DataRow dr) { return ToInt(dr["Cycle"], -1) == cycle; });
        }

        /// <summary>Technology workbook, sheet TechList: the technologies the packs name.</summary>
        public void LoadTechListTable(string filename)
        {
            LoadSheet(filename, "TechList", "Tech", _dsVGHG.TechList, null);
        }

        /// <summary>
        /// Reads [sheet$] of the workbook and adds its rows to table, copying each column of the
        /// table from the sheet column of the same name (absent or blank: DBNull; auto-increment
        /// columns are left to the table). Empty rows, and rows that keep (when given) turns
        /// down, are left out. A first header other than firstHeader, a value that does not fit
        /// its column, or a row that breaks a key gives InvalidFileException.
        /// </summary>
        private void LoadSheet(string filename, string sheet, string firstHeader, DataTable table, Predicate<DataRow> keep)
        {
            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [" + sheet + "$]";
            string tableName = "Temp";
            DataTable dt_foreExcel = null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                adapter.Fill(_dsVGHG, tableName);

                dt_foreExcel = _dsVGHG.Tables[tableName];
                // As in the CCM's loaders, only the first header is checked, ignoring case.
                if (dt_foreExcel.Columns.Count == 0
                    || dt_foreExcel.Columns[0].ColumnName.Trim().ToLower() != firstHeader.ToLower())
                {
                    throw new InvalidFileException(filename + ": sheet " + sheet + " is not a " + sheet
                        + " sheet (its first column must be " + firstHeader + ").");
                }
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = table.NewRow();
                    bool IsEmptyRow = true;
                    foreach (DataColumn dc in table.Columns)
                    {
                        if (dc.AutoIncrement || !dt_foreExcel.Columns.Contains(dc.ColumnName))
                        {
                            continue;
                        }
                        string text = dt_foreExcel.Rows[actrow][dc.ColumnName].ToString().Trim();
                        if (text.Length == 0)
                        {
                            continue;
                        }
                        try
                        {
                            dr[dc] = ToColumnType(text, dc.DataType);
                        }
                        catch (FormatException)
                        {
                            throw new InvalidFileException(filename + ": sheet " + sheet + " row " + (actrow + 2)
                                + ": '" + text + "' is not a valid " + dc.ColumnName + ".");
                        }
                        IsEmptyRow = false;
                    }
                    if (IsEmptyRow || (keep != null && !keep(dr)))
                    {
                        continue;
                    }
                    try
                    {
                        table.Rows.Add(dr);
                    }
                    catch (DataException de)
                    {
                        throw new InvalidFileException(filename + ": sheet " + sheet + " row " + (actrow + 2) + ": " + de.Message);
                    }
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsVGHG.Tables.Remove(tableName);
                }
                excelConn.Close();
            }
        }

        private static object ToColumnType(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(int))
            {
                return (int)Math.Round(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
            }
            if (type == typeof(double))
            {
                return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool))
            {
                return text == "1" || text.ToLower() == "true";
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        #endregion

        /// <summary>
        /// Completes the vehicle rows of the scenario: a blank TailpipeCo2 is worked out from
        /// FE and the fuel's carbon density (g CO2/mi = CD * 3.66667 / FE), a blank FE from
        /// TailpipeCo2 (FE = CD * 3.66667 / TailpipeCo2). A row that has neither, or whose fuel
        /// has no carbon density to go by, is left as it is; so is every other column.
        /// </summary>
        public void UpdateVehicleTable(int scenarioID)
        {
            foreach (DataRow r in _dsVGHG.Vehicle.Rows)
            {
                if (ToInt(r["ScenarioID"], -1) != scenarioID)
                {
                    continue;
                }
                Fuel fuel = new Fuel();
                fuel.GetByType(r["FuelType"].ToString());
                double fe = ToDouble(r["FE"], 0);
                double co2 = ToDouble(r["TailpipeCo2"], 0);
                if (r.IsNull("TailpipeCo2") && fe > 0 && fuel.GetIndex(fuel.fuelType) > 0)
                {
                    r["TailpipeCo2"] = (fuel.CD * GpgGal / fe).ToString("R", CultureInfo.InvariantCulture);
                }
                else if (r.IsNull("FE") && co2 > 0 && fuel.CD > 0)
                {
                    r["FE"] = (fuel.CD * GpgGal / co2).ToString("R", CultureInfo.InvariantCulture);
                }
            }
        }

        #region Validation

        /// <summary>
        /// A manufacturer that vehicles name but the Manufacturer table lacks leaves those
        /// vehicles out of the run (Severe); a listed manufacturer without vehicles is a
        /// DataWarning.
        /// </summary>
        public void ValidateManufacturers()
        {
            List<string> names = Column(_dsVGHG.Manufacturer, "Name");
            List<string> makers = Column(_dsVGHG.Vehicle, "Manufacturer");
            foreach (string maker in makers)
            {
                if (!Contains(names, maker))
                {
                    TraceLogger.l.TraceError("\tManufacturer \"" + maker + "\" of the Vehicle sheet is not in the Manufacturer sheet; its vehicles are left out.");
                    Persistent.Flags.Severe = true;
                }
            }
            foreach (string name in names)
            {
                if (!Contains(makers, name))
                {
                    TraceLogger.l.TraceError("\tManufacturer \"" + name + "\" of the Manufacturer sheet has no vehicles.");
                    Persistent.Flags.DataWarning = true;
                }
            }
        }

        /// <summary>
        /// A refrigerant that a vehicle or tech pack names but the Refrigerant table lacks counts
        /// with a GWP of 0 (DataWarning). A blank refrigerant is allowed.
        /// </summary>
        public void ValidateRefrigerants()
        {
            List<string> types = Column(_dsVGHG.Refrigerant, "RefrigType");
            foreach (DataRow r in _dsVGHG.Vehicle.Rows)
            {
                string t = r["RefrigType"].ToString().Trim();
                if (t.Length > 0 && !Contains(types, t))
                {
                    TraceLogger.l.TraceError("\tRefrigerant \"" + t + "\" of vehicle " + r["IndexNo"] + " is not in the Refrigerant sheet.");
                    Persistent.Flags.DataWarning = true;
                }
            }
            foreach (string t in Column(_dsVGHG.TechPack, "RefrigType"))
            {
                if (!Contains(types, t))
                {
                    TraceLogger.l.TraceError("\tRefrigerant \"" + t + "\" of the TechPack sheet is not in the Refrigerant sheet.");
                    Persistent.Flags.DataWarning = true;
                }
            }
        }

        /// <summary>
        /// Every vehicle needs a fuel of the Fuel table, and so does every fuel a tech pack names;
        /// one that is missing has no carbon density or prices (Severe).
        /// </summary>
        public void ValidateFuels()
        {
            List<string> types = Column(_dsVGHG.Fuel, "FuelType");
            foreach (DataRow r in _dsVGHG.Vehicle.Rows)
            {
                string t = r["FuelType"].ToString().Trim();
                if (!Contains(types, t))
                {
                    TraceLogger.l.TraceError("\tFuel \"" + t + "\" of vehicle " + r["IndexNo"] + " is not in the Fuel sheet.");
                    Persistent.Flags.Severe = true;
                }
            }
            foreach (string t in Column(_dsVGHG.TechPack, "FuelType"))
            {
                if (!Contains(types, t))
                {
                    TraceLogger.l.TraceError("\tFuel \"" + t + "\" of the TechPack sheet is not in the Fuel sheet.");
                    Persistent.Flags.Severe = true;
                }
            }
        }

        /// <summary>
        /// For each cycle of the scenario, each vehicle type that vehicles use needs its packs
        /// numbered 1..n: no pack at all is a Warning (the vehicles keep their base values), a gap
        /// in the numbers a DataWarning. A vehicle type missing from the VehicleType sheet and a
        /// technology id missing from the TechList sheet are DataWarnings too.
        /// </summary>
        public void ValidateTechnology(int id)
        {
            Scenario scenario = new Scenario();
            scenario.GetById(id);
            List<string> typeNos = Column(_dsVGHG.Vehicle, "typeNo");
            List<string> known = Column(_dsVGHG.VehicleType, "typeNo");
            TechPack tp = new TechPack();
            foreach (string typeNo in typeNos)
            {
                if (!Contains(known, typeNo))
                {
                    TraceLogger.l.TraceError("\tVehicle type " + typeNo + " of the Vehicle sheet is not in the VehicleType sheet.");
                    Persistent.Flags.DataWarning = true;
                }
                int type = ToInt(typeNo, -1);
                for (int cy = 1; cy <= scenario.cycles; cy++)
                {
                    int count = tp.GetPackCountForCycleAndTypeNo(cy, type);
                    if (count == 0)
                    {
                        TraceLogger.l.TraceError("\tVehicle type " + typeNo + " has no tech packs in cycle " + cy + ".");
                        Persistent.Flags.Warning = true;
                    }
                    for (int packNo = 1; packNo <= count; packNo++)
                    {
                        int found = 0;
                        foreach (DataRow r in _dsVGHG.TechPack.Rows)
                        {
                            if (ToInt(r["Cycle"], -1) == cy && ToInt(r["typeNo"], -1) == type && ToInt(r["PackNo"], -1) == packNo)
                            {
                                found++;
                            }
                        }
                        if (found != 1)
                        {
                            TraceLogger.l.TraceError("\tVehicle type " + typeNo + " in cycle " + cy + " does not have exactly one pack " + packNo + ".");
                            Persistent.Flags.DataWarning = true;
                        }
                    }
                }
            }
            List<string> techIds = Column(_dsVGHG.TechList, "Tech");
            foreach (DataRow r in _dsVGHG.TechPack.Rows)
            {
                foreach (string tech in r["Techs"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!Contains(techIds, tech.Trim()))
                    {
                        TraceLogger.l.TraceError("\tTechnology " + tech.Trim() + " of pack " + r["PackNo"] + " (type " + r["typeNo"] + ", cycle " + r["Cycle"] + ") is not in the TechList sheet.");
                        Persistent.Flags.DataWarning = true;
                    }
                }
            }
        }

        /// <summary>
        /// Whether the consumer choice model can take the vehicles: each needs a numeric ClassId
        /// of a Logit "Level 4" class whose parents reach "Root", a fuel of the Fuel table, an FE
        /// above 0, a BaselinePrice above 0 and numeric BaselineSales. The Logit sheet needs
        /// "Root", "Buy" as the first "Level 1" row, and "Passenger", "Cargo" and "Ultra
        /// Prestige". What fails is written to the trace log and flagged Severe.
        /// </summary>
        public bool ValidateVehicles()
        {
            bool ok = true;
            Dictionary<string, string> parents = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> classes = new Dictionary<string, string>();
            string firstLevel1 = null;
            foreach (DataRow r in _dsVGHG.Logit.Rows)
            {
                string level = r["LevelType"].ToString().Trim();
                string name = r["Name"].ToString().Trim();
                string parent = r["ParentCategory"].ToString().Trim();
                if (level == "Level 4")
                {
                    classes[r["class"].ToString().Trim()] = parent;
                }
                else
                {
                    parents[level + "|" + name] = parent;
                    if (level == "Level 1" && firstLevel1 == null)
                    {
                        firstLevel1 = name;
                    }
                }
            }
            string[] needed = { "Level 0|Root", "Level 2|Passenger", "Level 2|Cargo", "Level 2|Ultra Prestige" };
            foreach (string node in needed)
            {
                if (!parents.ContainsKey(node))
                {
                    ok = Fail("\tCCM: the Logit sheet has no " + node.Replace("|", " row ") + ".");
                }
            }
            if (firstLevel1 != "Buy")
            {
                ok = Fail("\tCCM: the first Level 1 row of the Logit sheet must be Buy.");
            }
            List<string> fuels = Column(_dsVGHG.Fuel, "FuelType");
            foreach (DataRow r in _dsVGHG.Vehicle.Rows)
            {
                string veh = "\tCCM: vehicle " + r["IndexNo"] + " ";
                string classId = r["ClassId"].ToString().Trim();
                int n;
                if (!int.TryParse(classId, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                {
                    ok = Fail(veh + "has no numeric ClassId.");
                }
                else if (!classes.ContainsKey(n.ToString()) || !ReachesRoot(parents, classes[n.ToString()]))
                {
                    ok = Fail(veh + "has ClassId " + classId + ", which is not a Level 4 class of the Logit sheet under Root.");
                }
                if (!Contains(fuels, r["FuelType"].ToString().Trim()))
                {
                    ok = Fail(veh + "has fuel \"" + r["FuelType"] + "\", which is not in the Fuel sheet.");
                }
                if (ToDouble(r["FE"], 0) <= 0)
                {
                    ok = Fail(veh + "has no FE.");
                }
                if (ToDouble(r["BaselinePrice"], 0) <= 0)
                {
                    ok = Fail(veh + "has no BaselinePrice.");
                }
                if (double.IsNaN(ToDouble(r["BaselineSales"], 0)))
                {
                    ok = Fail(veh + "has BaselineSales that are not a number.");
                }
            }
            return ok;
        }

        /// <summary>
        /// Whether the consumer choice model can take the economics of the scenario: its
        /// Economics row with a PayPeriod of 1..36 years and within the VehicleUse ages (at least
        /// 36), a DiscountRate, a Gap below 1, and a MarketSize above the total baseline sales.
        /// What fails is written to the trace log and flagged Severe.
        /// </summary>
        public bool ValidateEconomics(int id)
        {
            DataRow row = FindRow(_dsVGHG.Economics, "ScenarioID", id);
            if (row == null)
            {
                return Fail("\tCCM: the Economics sheet has no row for scenario " + id + ".");
            }
            bool ok = true;
            int ages = _dsVGHG.VehicleUse.Rows.Count;
            double payPeriod = ToDouble(row["PayPeriod"], 0);
            if (ages < 36)
            {
                ok = Fail("\tCCM: the VehicleUse sheet has " + ages + " ages; it needs at least 36.");
            }
            if (payPeriod < 1 || payPeriod > 36 || payPeriod > ages)
            {
                ok = Fail("\tCCM: PayPeriod " + row["PayPeriod"] + " of scenario " + id + " is not between 1 and 36 years.");
            }
            if (row.IsNull("DiscountRate"))
            {
                ok = Fail("\tCCM: scenario " + id + " has no DiscountRate.");
            }
            if (ToDouble(row["Gap"], 0) >= 1)
            {
                ok = Fail("\tCCM: Gap " + row["Gap"] + " of scenario " + id + " must be below 1.");
            }
            double sales = 0;
            foreach (DataRow r in _dsVGHG.Vehicle.Rows)
            {
                sales += ToDouble(r["BaselineSales"], 0);
            }
            if (ToDouble(row["MarketSize"], 0) <= sales)
            {
                ok = Fail("\tCCM: MarketSize " + row["MarketSize"] + " of scenario " + id + " is not above the total baseline sales " + sales + ".");
            }
            return ok;
        }

        private static bool ReachesRoot(Dictionary<string, string> parents, string lev3)
        {
            string lev2, lev1, root;
            return parents.TryGetValue("Level 3|" + lev3, out lev2)
                && parents.TryGetValue("Level 2|" + lev2, out lev1)
                && parents.TryGetValue("Level 1|" + lev1, out root)
                && string.Equals(root, "Root", StringComparison.OrdinalIgnoreCase);
        }

        private static bool Fail(string message)
        {
            TraceLogger.l.TraceError(message);
            Persistent.Flags.Severe = true;
            return false;
        }

        /// <summary>The distinct non-blank values of a column, trimmed, in table order.</summary>
        private static List<string> Column(DataTable table, string column)
        {
            List<string> values = new List<string>();
            foreach (DataRow r in table.Rows)
            {
                string v = r[column].ToString().Trim();
                if (v.Length > 0 && !Contains(values, v))
                {
                    values.Add(v);
                }
            }
            return values;
        }

        private static bool Contains(List<string> values, string value)
        {
            return values.Exists(delegate(string v) { return SameText(v, value); });
        }

        #endregion

        /// <summary>
        /// Empties the Convergence table, so the next scenario's convergence test starts with no
        /// history.
        /// </summary>
        public void ClearConvergenceRecords()
        {
            _dsVGHG.Convergence.Clear();
        }

        #region Values

        /// <summary>
        /// A cell as a number: blank (DBNull or empty text) gives blank; text is read in the
        /// invariant culture; text that is no number gives NaN.
        /// </summary>
        internal static double ToDouble(object value, double blank)
        {
            if (value == null || value == DBNull.Value)
            {
                return blank;
            }
            if (value is string)
            {
                string text = ((string)value).Trim();
                if (text.Length == 0)
                {
                    return blank;
                }
                double d;
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A cell as a whole number, rounded; blank or text that is no number gives blank.
        /// </summary>
        internal static int ToInt(object value, int blank)
        {
            double d = ToDouble(value, double.NaN);
            return double.IsNaN(d) || double.IsInfinity(d) ? blank : (int)Math.Round(d);
        }

        /// <summary>The first row whose column holds that whole number; null when there is none.</summary>
        internal static DataRow FindRow(DataTable table, string column, int value)
        {
            foreach (DataRow r in table.Rows)
            {
                if (ToInt(r[column], -1) == value)
                {
                    return r;
                }
            }
            return null;
        }

        /// <summary>Whether a cell holds the text, ignoring case and outer blanks.</summary>
        internal static bool SameText(object value, string text)
        {
            return string.Equals(value == null ? "" : value.ToString().Trim(), (text ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
