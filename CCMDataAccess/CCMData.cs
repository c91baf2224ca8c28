/*
 * Declares a typed DataSet of fourteen tables for the consumer choice model. The constructor
 * builds each table; each table's own constructor lays out its columns through AddColumns and,
 * where it has one, a single-column key through SetKey. The constructor then links the tables by
 * relation name into one chain (Root, Lev0, Lev1, Lev2, VehClass, Vehicle), with Manufacturer as a
 * second parent of Vehicle. The row classes read cells through the CCMRow helpers and walk the
 * chain through GetChildRows under those same relation names.
 */
using System;
using System.Data;

namespace CCMDataAccess
{
    /// <summary>
    /// The typed dataset of the consumer choice model, behind DataHandler.dsCCM. The file loaders
    /// copy sheet columns by position, so the column order of each table is part of its contract.
    /// The relations carry no foreign-key constraints, because the loaders fill children before
    /// their parents (vehicles before classes and manufacturers, classes before the nests above).
    /// String columns give null for DBNull; the other typed columns throw StrongTypingException.
    /// </summary>
    public class CCMData : DataSet
    {
        /// <summary>
        /// Each field holds the same table instance that the constructor adds to Tables, so the
        /// typed property and Tables by name reach one object.
        /// </summary>
        private GlobalParDataTable tableGlobalPar;
        private TargetDataTable tableTarget;
        private IntermediateTargetDataTable tableIntermediateTarget;
        private VehicleDataTable tableVehicle;
        private VehClassDataTable tableVehClass;
        private Lev2DataTable tableLev2;
        private Lev1DataTable tableLev1;
        private Lev0DataTable tableLev0;
        private RootDataTable tableRoot;
        private FuelDataTable tableFuel;
        private VehicleUseDataTable tableVehicleUse;
        private ManufacturerDataTable tableManufacturer;
        private VehOutputDataTable tableVehOutput;
        private SlopeCheckDataTable tableSlopeCheck;

        public CCMData()
        {
            DataSetName = "CCMData";
            // Every table goes in before any relation is made, because Relations.Add requires both
            // tables of a relation to belong to this set.
            Tables.Add(tableGlobalPar = new GlobalParDataTable());
            Tables.Add(tableTarget = new TargetDataTable());
            Tables.Add(tableIntermediateTarget = new IntermediateTargetDataTable());
            Tables.Add(tableVehicle = new VehicleDataTable());
            Tables.Add(tableVehClass = new VehClassDataTable());
            Tables.Add(tableLev2 = new Lev2DataTable());
            Tables.Add(tableLev1 = new Lev1DataTable());
            Tables.Add(tableLev0 = new Lev0DataTable());
            Tables.Add(tableRoot = new RootDataTable());
            Tables.Add(tableFuel = new FuelDataTable());
            Tables.Add(tableVehicleUse = new VehicleUseDataTable());
            Tables.Add(tableManufacturer = new ManufacturerDataTable());
            Tables.Add(tableVehOutput = new VehOutputDataTable());
            Tables.Add(tableSlopeCheck = new SlopeCheckDataTable());

            // The parent and child columns of each pair must have the same DataType or the
            // DataRelation constructor throws: the Lev ids, RootId and MfrName/Mfr are strings on
            // both sides and ClassId is int on both, so retyping one side alone breaks
            // construction.
            AddRelation("Root_Lev0", tableRoot.Columns["RootId"], tableLev0.Columns["RootId"]);
            AddRelation("Lev0_Lev1", tableLev0.Columns["Lev0Id"], tableLev1.Columns["Lev0Id"]);
            AddRelation("Lev1_Lev2", tableLev1.Columns["Lev1Id"], tableLev2.Columns["Lev1Id"]);
            AddRelation("Lev2_VehClass", tableLev2.Columns["Lev2Id"], tableVehClass.Columns["Lev2Id"]);
            AddRelation("VehClass_Vehicle", tableVehClass.Columns["ClassId"], tableVehicle.Columns["ClassId"]);
            AddRelation("Manufacturer_Vehicle", tableManufacturer.Columns["MfrName"], tableVehicle.Columns["Mfr"]);
        }

        private void AddRelation(string name, DataColumn parent, DataColumn child)
        {
            // The false argument skips both the unique constraint on the parent column and the
            // foreign-key constraint on the child; the parent columns that SetKey keys are still
            // unique through their primary keys.
            Relations.Add(new DataRelation(name, parent, child, false));
        }

        /// <summary>
        /// Each property returns the field set in the constructor, so none of them is ever null.
        /// </summary>
        public GlobalParDataTable GlobalPar { get { return tableGlobalPar; } }
        public TargetDataTable Target { get { return tableTarget; } }
        public IntermediateTargetDataTable IntermediateTarget { get { return tableIntermediateTarget; } }
        public VehicleDataTable Vehicle { get { return tableVehicle; } }
        public VehClassDataTable VehClass { get { return tableVehClass; } }
        public Lev2DataTable Lev2 { get { return tableLev2; } }
        public Lev1DataTable Lev1 { get { return tableLev1; } }
        public Lev0DataTable Lev0 { get { return tableLev0; } }
        public RootDataTable Root { get { return tableRoot; } }
        public FuelDataTable Fuel { get { return tableFuel; } }
        public VehicleUseDataTable VehicleUse { get { return tableVehicleUse; } }
        public ManufacturerDataTable Manufacturer { get { return tableManufacturer; } }
        public VehOutputDataTable VehOutput { get { return tableVehOutput; } }
        public SlopeCheckDataTable SlopeCheck { get { return tableSlopeCheck; } }

        /// <summary>
        /// Adds the columns in the order given; string columns unless a type follows the name.
        /// </summary>
        private static void AddColumns(DataTable table, params object[] columns)
        {
            // Reads the list as names, each optionally followed by a Type: for ("Cycle",
            // typeof(int), "TrgCar", "TrgTruck"), Cycle becomes int, the index skips past the
            // Type, and TrgCar and TrgTruck become strings. A Type where a name is due, such as
            // two Types in a row, fails the string cast with InvalidCastException.
            for (int i = 0; i < columns.Length; i++)
            {
                string name = (string)columns[i];
                Type type = typeof(string);
                // The bound check keeps a name in last place from reading past the array; that
                // name then gets string.
                if (i + 1 < columns.Length && columns[i + 1] is Type)
                {
                    type = (Type)columns[++i];
                }
                table.Columns.Add(name, type);
            }
        }

        private static void SetKey(DataTable table, string column)
        {
            // A primary key makes the column unique and non-null, so adding a second row with the
            // same key throws ConstraintException. It is also what Rows.Find searches in the
            // FindBy methods, which return null when no row matches.
            table.PrimaryKey = new DataColumn[] { table.Columns[column] };
        }

        /// <summary>
        /// Base of the row classes: typed reads that give null for a DBNull string and throw
        /// StrongTypingException for any other DBNull value.
        /// </summary>
        public abstract class CCMRow : DataRow
        {
            protected CCMRow(DataRowBuilder rb) : base(rb)
            {
            }

            protected string GetString(string column)
            {
                // The cast only works on string columns; every GetString call in this file names a
                // column that AddColumns left as string.
                return IsNull(column) ? null : (string)this[column];
            }

            protected T GetValue<T>(string column)
            {
                if (IsNull(column))
                {
                    throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.");
                }
                // The cast unboxes, so T must be the column's exact type: GetValue<int> on an int
                // column works, but GetValue<double> on the same column throws
                // InvalidCastException.
                return (T)this[column];
            }
        }

        public class GlobalParDataTable : TypedTableBase<GlobalParRow>
        {
            public GlobalParDataTable()
            {
                TableName = "GlobalPar";
                // PayPeriod, DiscountRate and OnRoadDiscount are double; ScenarioName and the four
                // MarketSize columns stay strings, and their properties return the text as stored.
                AddColumns(this, "ScenarioName", "PayPeriod", typeof(double), "DiscountRate", typeof(double),
                    "OnRoadDiscount", typeof(double), "MarketSize1", "MarketSize2", "MarketSize3", "MarketSize4");
            }
            /// <summary>
            /// GetRowType lets the table make arrays of its own row type, which the casts of
            /// GetChildRows results rely on; NewRowFromBuilder makes NewRow and Rows produce
            /// GlobalParRow. Every table here overrides the same pair for its own row class.
            /// </summary>
            protected override Type GetRowType() { return typeof(GlobalParRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GlobalParRow(builder); }
        }

        public class GlobalParRow : CCMRow
        {
            /// <summary>
            /// The internal constructor means rows are only made by the table through the builder
            /// it supplies.
            /// </summary>
            internal GlobalParRow(DataRowBuilder rb) : base(rb) { }
            public string ScenarioName { get { return GetString("ScenarioName"); } }
            public double PayPeriod { get { return GetValue<double>("PayPeriod"); } }
            public double DiscountRate { get { return GetValue<double>("DiscountRate"); } }
            public double OnRoadDiscount { get { return GetValue<double>("OnRoadDiscount"); } }
            public string MarketSize1 { get { return GetString("MarketSize1"); } }
            public string MarketSize2 { get { return GetString("MarketSize2"); } }
            public string MarketSize3 { get { return GetString("MarketSize3"); } }
            public string MarketSize4 { get { return GetString("MarketSize4"); } }
        }

        /// <summary>
        /// The constraint table of the target sheet; loaded, but no model class reads it.
        /// </summary>
        public class TargetDataTable : TypedTableBase<TargetRow>
        {
            public TargetDataTable()
            {
                TableName = "Target";
                // Cycle and the twelve constraint columns, six for cars and six for trucks, are
                // all strings; with no key, duplicate cycles are kept.
                AddColumns(this, "Cycle", "CarA", "CarB", "CarC", "CarD", "CarL", "CarH",
                    "TruckA", "TruckB", "TruckC", "TruckD", "TruckL", "TruckH");
            }
            protected override Type GetRowType() { return typeof(TargetRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TargetRow(builder); }
        }

        public class TargetRow : CCMRow
        {
            /// <summary>
            /// The row class adds no typed reads, so these cells are reached only by column name.
            /// </summary>
            internal TargetRow(DataRowBuilder rb) : base(rb) { }
        }

        public class IntermediateTargetDataTable : TypedTableBase<IntermediateTargetRow>
        {
            public IntermediateTargetDataTable()
            {
                TableName = "IntermediateTarget";
                // Cycle is the only typed column and the key, so FindByCycle(1) finds the row of
                // cycle 1, while the targets themselves stay text.
                AddColumns(this, "Cycle", typeof(int), "TrgCar", "TrgTruck");
                SetKey(this, "Cycle");
            }
            public IntermediateTargetRow FindByCycle(int Cycle) { return (IntermediateTargetRow)Rows.Find(Cycle); }
            protected override Type GetRowType() { return typeof(IntermediateTargetRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new IntermediateTargetRow(builder); }
        }

        public class IntermediateTargetRow : CCMRow
        {
            internal IntermediateTargetRow(DataRowBuilder rb) : base(rb) { }
            public int Cycle { get { return GetValue<int>("Cycle"); } }
            public string TrgCar { get { return GetString("TrgCar"); } }
            public string TrgTruck { get { return GetString("TrgTruck"); } }
        }

        public class VehicleDataTable : TypedTableBase<VehicleRow>
        {
            public VehicleDataTable()
            {
                TableName = "Vehicle";
                // Only VehId and ClassId (int) and BaselineCO2 and FinalCO2 (double) are typed.
                // Price, MPG, sales, footprint and cost are strings, and VehicleRow gives no typed
                // read for BaselinePrice, BaselineMPG, BaselineSales, PredictedMPG or
                // IncrementalCost.
                AddColumns(this, "VehId", typeof(int), "Mfr", "NamePlate", "Model", "ClassId", typeof(int), "EPAClass",
                    "FleetType", "FuelType", "FootPrint", "BaselinePrice", "BaselineMPG", "BaselineSales", "PredictedMPG",
                    "IncrementalCost", "BaselineCO2", typeof(double), "FinalCO2", typeof(double));
                // Keying on VehId makes each vehicle id unique and non-null in this table.
                SetKey(this, "VehId");
            }
            public VehicleRow FindByVehId(int VehId) { return (VehicleRow)Rows.Find(VehId); }
            protected override Type GetRowType() { return typeof(VehicleRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VehicleRow(builder); }
        }

        public class VehicleRow : CCMRow
        {
            internal VehicleRow(DataRowBuilder rb) : base(rb) { }
            public int VehId { get { return GetValue<int>("VehId"); } }
            public string Mfr { get { return GetString("Mfr"); } }
            public string NamePlate { get { return GetString("NamePlate"); } }
            public string Model { get { return GetString("Model"); } }
            public int ClassId { get { return GetValue<int>("ClassId"); } }
            public string EPAClass { get { return GetString("EPAClass"); } }
            public string FleetType { get { return GetString("FleetType"); } }
            public string FuelType { get { return GetString("FuelType"); } }
            public string FootPrint { get { return GetString("FootPrint"); } }
            /// <summary>
            /// These two read as double, so a row added without CO2 values throws here instead of
            /// giving 0.
            /// </summary>
            public double BaselineCO2 { get { return GetValue<double>("BaselineCO2"); } }
            public double FinalCO2 { get { return GetValue<double>("FinalCO2"); } }
        }

        public class VehClassDataTable : TypedTableBase<VehClassRow>
        {
            public VehClassDataTable()
            {
                TableName = "VehClass";
                // ClassId is int to match Vehicle.ClassId in the relation; Lev2Id is a string and
                // must equal a Lev2Id in the Lev2 table for the class to appear in
                // GetVehClassRows.
                AddColumns(this, "ClassId", typeof(int), "Name", "Elasticity", "Lev2Id");
                SetKey(this, "ClassId");
            }
            public VehClassRow FindByClassId(int ClassId) { return (VehClassRow)Rows.Find(ClassId); }
            protected override Type GetRowType() { return typeof(VehClassRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VehClassRow(builder); }
        }

        public class VehClassRow : CCMRow
        {
            internal VehClassRow(DataRowBuilder rb) : base(rb) { }
            public int ClassId { get { return GetValue<int>("ClassId"); } }
            public string Name { get { return GetString("Name"); } }
            public string Elasticity { get { return GetString("Elasticity"); } }
            public string Lev2Id { get { return GetString("Lev2Id"); } }
            /// <summary>
            /// Looks the relation up by name on each call; a class with no vehicles gets an empty
            /// array.
            /// </summary>
            public VehicleRow[] GetVehicleRows() { return (VehicleRow[])GetChildRows(Table.ChildRelations["VehClass_Vehicle"]); }
        }

        public class Lev2DataTable : TypedTableBase<Lev2Row>
        {
            public Lev2DataTable()
            {
                TableName = "Lev2";
                // Each nest level has the same three string columns: its own id as the key, its
                // elasticity, and the id of the level above.
                AddColumns(this, "Lev2Id", "Elasticity", "Lev1Id");
                SetKey(this, "Lev2Id");
            }
            /// <summary>
            /// The key is text, so FindByLev2Id("1") finds a row stored as "1" but not one stored
            /// as "1.0".
            /// </summary>
            public Lev2Row FindByLev2Id(string Lev2Id) { return (Lev2Row)Rows.Find(Lev2Id); }
            protected override Type GetRowType() { return typeof(Lev2Row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Lev2Row(builder); }
        }

        public class Lev2Row : CCMRow
        {
            internal Lev2Row(DataRowBuilder rb) : base(rb) { }
            public string Lev2Id { get { return GetString("Lev2Id"); } }
            public string Elasticity { get { return GetString("Elasticity"); } }
            public string Lev1Id { get { return GetString("Lev1Id"); } }
            public VehClassRow[] GetVehClassRows() { return (VehClassRow[])GetChildRows(Table.ChildRelations["Lev2_VehClass"]); }
        }

        public class Lev1DataTable : TypedTableBase<Lev1Row>
        {
            public Lev1DataTable()
            {
                TableName = "Lev1";
                AddColumns(this, "Lev1Id", "Elasticity", "Lev0Id");
                SetKey(this, "Lev1Id");
            }
            public Lev1Row FindByLev1Id(string Lev1Id) { return (Lev1Row)Rows.Find(Lev1Id); }
            protected override Type GetRowType() { return typeof(Lev1Row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Lev1Row(builder); }
        }

        public class Lev1Row : CCMRow
        {
            internal Lev1Row(DataRowBuilder rb) : base(rb) { }
            public string Lev1Id { get { return GetString("Lev1Id"); } }
            public string Elasticity { get { return GetString("Elasticity"); } }
            public string Lev0Id { get { return GetString("Lev0Id"); } }
            public Lev2Row[] GetLev2Rows() { return (Lev2Row[])GetChildRows(Table.ChildRelations["Lev1_Lev2"]); }
        }

        public class Lev0DataTable : TypedTableBase<Lev0Row>
        {
            public Lev0DataTable()
            {
                TableName = "Lev0";
                AddColumns(this, "Lev0Id", "Elasticity", "RootId");
                SetKey(this, "Lev0Id");
            }
            public Lev0Row FindByLev0Id(string Lev0Id) { return (Lev0Row)Rows.Find(Lev0Id); }
            protected override Type GetRowType() { return typeof(Lev0Row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Lev0Row(builder); }
        }

        public class Lev0Row : CCMRow
        {
            internal Lev0Row(DataRowBuilder rb) : base(rb) { }
            public string Lev0Id { get { return GetString("Lev0Id"); } }
            public string Elasticity { get { return GetString("Elasticity"); } }
            public Lev1Row[] GetLev1Rows() { return (Lev1Row[])GetChildRows(Table.ChildRelations["Lev0_Lev1"]); }
        }

        public class RootDataTable : TypedTableBase<RootRow>
        {
            public RootDataTable()
            {
                TableName = "Root";
                // The root is the only level with a double Elasticity; RootRow.Elasticity throws
                // StrongTypingException on an empty cell, where the lower levels' Elasticity reads
                // give null.
                AddColumns(this, "RootId", "Elasticity", typeof(double));
                SetKey(this, "RootId");
            }
            public RootRow FindByRootId(string RootId) { return (RootRow)Rows.Find(RootId); }
            protected override Type GetRowType() { return typeof(RootRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RootRow(builder); }
        }

        public class RootRow : CCMRow
        {
            internal RootRow(DataRowBuilder rb) : base(rb) { }
            public double Elasticity { get { return GetValue<double>("Elasticity"); } }
            public Lev0Row[] GetLev0Rows() { return (Lev0Row[])GetChildRows(Table.ChildRelations["Root_Lev0"]); }
        }

        public class FuelDataTable : TypedTableBase<FuelRow>
        {
            public FuelDataTable()
            {
                TableName = "Fuel";
                // Built with Columns.Add instead of AddColumns: FuelType and then PriceYear1 to
                // PriceYear20, giving 21 string columns in that order and no key.
                Columns.Add("FuelType", typeof(string));
                for (int i = 1; i <= 20; i++)
                {
                    Columns.Add("PriceYear" + i, typeof(string));
                }
            }
            protected override Type GetRowType() { return typeof(FuelRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FuelRow(builder); }
        }

        public class FuelRow : CCMRow
        {
            internal FuelRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// FuelRow has no read for FuelType; each PriceYear property returns the cell's text or
            /// null.
            /// </summary>
            public string PriceYear1 { get { return GetString("PriceYear1"); } }
            public string PriceYear2 { get { return GetString("PriceYear2"); } }
            public string PriceYear3 { get { return GetString("PriceYear3"); } }
            public string PriceYear4 { get { return GetString("PriceYear4"); } }
            public string PriceYear5 { get { return GetString("PriceYear5"); } }
            public string PriceYear6 { get { return GetString("PriceYear6"); } }
            public string PriceYear7 { get { return GetString("PriceYear7"); } }
            public string PriceYear8 { get { return GetString("PriceYear8"); } }
            public string PriceYear9 { get { return GetString("PriceYear9"); } }
            public string PriceYear10 { get { return GetString("PriceYear10"); } }
            public string PriceYear11 { get { return GetString("PriceYear11"); } }
            public string PriceYear12 { get { return GetString("PriceYear12"); } }
            public string PriceYear13 { get { return GetString("PriceYear13"); } }
            public string PriceYear14 { get { return GetString("PriceYear14"); } }
            public string PriceYear15 { get { return GetString("PriceYear15"); } }
            public string PriceYear16 { get { return GetString("PriceYear16"); } }
            public string PriceYear17 { get { return GetString("PriceYear17"); } }
            public string PriceYear18 { get { return GetString("PriceYear18"); } }
            public string PriceYear19 { get { return GetString("PriceYear19"); } }
            public string PriceYear20 { get { return GetString("PriceYear20"); } }
        }

        /// <summary>
        /// One row per vehicle age, in age order (the readers take the row order as the age).
        /// </summary>
        public class VehicleUseDataTable : TypedTableBase<VehicleUseRow>
        {
            public VehicleUseDataTable()
            {
                TableName = "VehicleUse";
                // Five string columns and no key; Age is stored but has no typed read.
                AddColumns(this, "Age", "CarSVR", "TruckSVR", "CarVMT", "TruckVMT");
            }
            protected override Type GetRowType() { return typeof(VehicleUseRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VehicleUseRow(builder); }
        }

        public class VehicleUseRow : CCMRow
        {
            internal VehicleUseRow(DataRowBuilder rb) : base(rb) { }
            public string CarSVR { get { return GetString("CarSVR"); } }
            public string TruckSVR { get { return GetString("TruckSVR"); } }
            public string CarVMT { get { return GetString("CarVMT"); } }
            public string TruckVMT { get { return GetString("TruckVMT"); } }
        }

        public class ManufacturerDataTable : TypedTableBase<ManufacturerRow>
        {
            public ManufacturerDataTable()
            {
                TableName = "Manufacturer";
                AddColumns(this, "MfrName");
                // MfrName is both the only column and the key, so adding a name a second time
                // throws ConstraintException.
                SetKey(this, "MfrName");
            }
            public ManufacturerRow FindByMfrName(string MfrName) { return (ManufacturerRow)Rows.Find(MfrName); }
            protected override Type GetRowType() { return typeof(ManufacturerRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ManufacturerRow(builder); }
        }

        public class ManufacturerRow : CCMRow
        {
            internal ManufacturerRow(DataRowBuilder rb) : base(rb) { }
            public string MfrName { get { return GetString("MfrName"); } }
            /// <summary>
            /// Returns the vehicles whose Mfr equals this MfrName, through the Manufacturer_Vehicle
            /// relation.
            /// </summary>
            public VehicleRow[] GetVehicleRows() { return (VehicleRow[])GetChildRows(Table.ChildRelations["Manufacturer_Vehicle"]); }
        }

        /// <summary>
        /// What run_CCM hands back: one row per vehicle with its baseline and model sales.
        /// </summary>
        public class VehOutputDataTable : TypedTableBase<VehOutputRow>
        {
            public VehOutputDataTable()
            {
                TableName = "VehOutput";
                // All four columns are typed and there is no key, so one VehId may sit on several
                // rows; BaselineSales and Sales are read by column name, since the row class types
                // only VehId and ClassId.
                AddColumns(this, "VehId", typeof(int), "ClassId", typeof(int), "BaselineSales", typeof(double), "Sales", typeof(double));
            }
            /// <summary>
            /// Returns a new detached row of this table; it becomes part of the table only once
            /// added to Rows.
            /// </summary>
            public VehOutputRow NewVehOutputRow() { return (VehOutputRow)NewRow(); }
            protected override Type GetRowType() { return typeof(VehOutputRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VehOutputRow(builder); }
        }

        public class VehOutputRow : CCMRow
        {
            internal VehOutputRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// The setters store the int in the typed column; the getters throw
            /// StrongTypingException until a value has been set.
            /// </summary>
            public int VehId { get { return GetValue<int>("VehId"); } set { this["VehId"] = value; } }
            public int ClassId { get { return GetValue<int>("ClassId"); } set { this["ClassId"] = value; } }
        }

        /// <summary>
        /// The check cells of the workbook (Logit column K, InputValidation column D).
        /// </summary>
        public class SlopeCheckDataTable : TypedTableBase<SlopeCheckRow>
        {
            public SlopeCheckDataTable()
            {
                TableName = "SlopeCheck";
                // One string column; SlopeCheckRow adds no typed reads, so the checks are read by
                // column name.
                AddColumns(this, "Check");
            }
            protected override Type GetRowType() { return typeof(SlopeCheckRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SlopeCheckRow(builder); }
        }

        public class SlopeCheckRow : CCMRow
        {
            internal SlopeCheckRow(DataRowBuilder rb) : base(rb) { }
        }
    }
}
