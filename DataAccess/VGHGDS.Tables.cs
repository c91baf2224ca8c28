#pragma warning disable 1591

namespace DataAccess {
    
    
    public partial class VGHGDS : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached reference to the Vehicle table; set by InitClass when the data set is built and
        /// by InitVars on a clone, and returned as it stands by the Vehicle property.
        /// </summary>
        private VehicleDataTable tableVehicle;
        
        /// <summary>
        /// Cached reference to the Platform table, kept in step with the Tables collection in the
        /// same two places as tableVehicle.
        /// </summary>
        private PlatformDataTable tablePlatform;
        
        /// <summary>
        /// Cached reference to the CCMVehicle table, kept in step with the Tables collection by
        /// InitClass and InitVars.
        /// </summary>
        private CCMVehicleDataTable tableCCMVehicle;
        
        /// <summary>
        /// Cached reference to the Scenario table; its columns and primary key are added by
        /// VGHGDS.InitClass, not by the table class itself.
        /// </summary>
        private ScenarioDataTable tableScenario;
        
        /// <summary>
        /// Cached reference to the VehicleType table, the parent side of the FK_VehicleType_Vehicle
        /// relation; like Scenario, it gets its columns from VGHGDS.InitClass.
        /// </summary>
        private VehicleTypeDataTable tableVehicleType;
        
        /// <summary>
        /// Builds a ready data set: InitClass runs between BeginInit and EndInit, so the tables,
        /// keys and relations exist as soon as the constructor returns and before any row is
        /// loaded.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public VGHGDS() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        /// Returns the cached field without a lookup, so on a copy made by base.Clone alone it
        /// would still hold the table created by the copy's own constructor; Clone calls InitVars
        /// to point it at the copied table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public VehicleDataTable Vehicle {
            get {
                return this.tableVehicle;
            }
        }
        
        /// <summary>
        /// Returns the cached Platform table; same rebinding rule through InitVars as the Vehicle
        /// property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PlatformDataTable Platform {
            get {
                return this.tablePlatform;
            }
        }
        
        /// <summary>
        /// Returns the cached CCMVehicle table; same rebinding rule through InitVars as the Vehicle
        /// property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CCMVehicleDataTable CCMVehicle {
            get {
                return this.tableCCMVehicle;
            }
        }
        
        /// <summary>
        /// Returns the cached Scenario table, whose ID column is the key that
        /// VehicleRow.ScenarioRow looks up through the Scenario_Vehicle relation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ScenarioDataTable Scenario {
            get {
                return this.tableScenario;
            }
        }
        
        /// <summary>
        /// Returns the cached VehicleType table; TechnologyTrack's constructor scans its typeNo
        /// column to size the first dimension of TechPacks.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public VehicleTypeDataTable VehicleType {
            get {
                return this.tableVehicleType;
            }
        }
        
        /// <summary>
        /// Unlike the five typed tables, each plain table property looks its table up by name on
        /// every read, so it follows a clone without rebinding and returns null if no table of that
        /// name is in the collection; the columns are ScenarioID, PayPeriod, DiscountRate, Gap and
        /// MarketSize.
        /// </summary>
        public global::System.Data.DataTable Economics {
            get {
                return base.Tables["Economics"];
            }
        }
        
        /// <summary>
        /// Target rows are keyed by ScenarioID and Cycle and carry twelve double columns whose
        /// names are listed in InitClass; no key or relation is set on this table.
        /// </summary>
        public global::System.Data.DataTable Target {
            get {
                return base.Tables["Target"];
            }
        }
        
        /// <summary>
        /// VehicleUse holds one row per Year with five double columns; nothing in the schema keeps
        /// the years unique.
        /// </summary>
        public global::System.Data.DataTable VehicleUse {
            get {
                return base.Tables["VehicleUse"];
            }
        }
        
        /// <summary>
        /// Refrigerant maps a RefrigType string to its GWP value; TechPack.GetByCycleTypeAndPack
        /// trims the RefrigType it reads from a pack, so lookups against this table compare trimmed
        /// text.
        /// </summary>
        public global::System.Data.DataTable Refrigerant {
            get {
                return base.Tables["Refrigerant"];
            }
        }
        
        /// <summary>
        /// Fuel holds FuelType, three factor columns and twenty yearly price columns, PriceYear1 to
        /// PriceYear20.
        /// </summary>
        public global::System.Data.DataTable Fuel {
            get {
                return base.Tables["Fuel"];
            }
        }
        
        /// <summary>
        /// Manufacturer has one Name column that is also the primary key, so two rows with the same
        /// name, or a row with no name, are rejected while constraints are enforced.
        /// </summary>
        public global::System.Data.DataTable Manufacturer {
            get {
                return base.Tables["Manufacturer"];
            }
        }
        
        /// <summary>
        /// FleetProtection rows give a MaxShare per Manufacturer and fleetType; no relation ties
        /// the Manufacturer column to the Manufacturer table, so a name missing there is still
        /// accepted.
        /// </summary>
        public global::System.Data.DataTable FleetProtection {
            get {
                return base.Tables["FleetProtection"];
            }
        }
        
        /// <summary>
        /// Logit rows describe a tree of levels through Name and ParentCategory; every column,
        /// Elasticity included, is stored as a string and must be converted by whoever reads it.
        /// </summary>
        public global::System.Data.DataTable Logit {
            get {
                return base.Tables["Logit"];
            }
        }
        
        /// <summary>
        /// TechPack rows are the source for TechPack.GetPackCountForCycleAndTypeNo,
        /// TechPack.GetByCycleTypeAndPack and TechnologyTrack, which scan all rows and match Cycle,
        /// typeNo and PackNo by value, since the table has no key.
        /// </summary>
        public global::System.Data.DataTable TechPack {
            get {
                return base.Tables["TechPack"];
            }
        }
        
        /// <summary>
        /// TechList pairs an int Tech id with a Name; TechnologyTrack takes the largest Tech value
        /// here, together with the ids listed in TechPack.Techs, to size the third dimension of
        /// TechPacks.
        /// </summary>
        public global::System.Data.DataTable TechList {
            get {
                return base.Tables["TechList"];
            }
        }
        
        /// <summary>
        /// CycleResult has an auto-numbered ID and one row per result written for a scenario,
        /// iteration, cycle, manufacturer and vehicle index.
        /// </summary>
        public global::System.Data.DataTable CycleResult {
            get {
                return base.Tables["CycleResult"];
            }
        }
        
        /// <summary>
        /// Convergence has one row per scenario, iteration, manufacturer and fleetType, with the
        /// Co2 and Target figures, their Difference and a bool Converged flag.
        /// </summary>
        public global::System.Data.DataTable Convergence {
            get {
                return base.Tables["Convergence"];
            }
        }
        
        /// <summary>
        /// Makes a copy with the same tables, columns, keys and relations but no rows, as
        /// DataSet.Clone does, and returns it as a VGHGDS.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public override global::System.Data.DataSet Clone() {
            // The cast holds because base.Clone creates an instance of the run-time type, here
            // VGHGDS.
            VGHGDS cln = ((VGHGDS)(base.Clone()));
            // Rebinds the five cached table fields to the copy's own tables by name; the plain
            // table properties need no such step because they look up by name.
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// Points each cached field at the table of the same name in Tables and lets the Vehicle,
        /// Platform and CCMVehicle tables refresh their own state; a missing name gives null and
        /// then fails at the next member call, and a table of the wrong class fails the cast.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars() {
            // The cast assumes the table named Vehicle is a VehicleDataTable, as InitClass creates
            // it; a plain DataTable under that name would throw InvalidCastException here.
            this.tableVehicle = ((VehicleDataTable)(base.Tables["Vehicle"]));
            // Lets the table rebind its own column fields now that it belongs to this data set.
            this.tableVehicle.InitVars();
            this.tablePlatform = ((PlatformDataTable)(base.Tables["Platform"]));
            this.tablePlatform.InitVars();
            this.tableCCMVehicle = ((CCMVehicleDataTable)(base.Tables["CCMVehicle"]));
            this.tableCCMVehicle.InitVars();
            // The Scenario and VehicleType tables get no InitVars call; their table classes
            // declare no column fields to rebind.
            this.tableScenario = ((ScenarioDataTable)(base.Tables["Scenario"]));
            this.tableVehicleType = ((VehicleTypeDataTable)(base.Tables["VehicleType"]));
        }
        
        /// <summary>
        /// Builds the whole schema once: the four typed tables with their own columns, then
        /// Scenario and VehicleType with columns added here, then the twelve plain tables, and last
        /// the two relations, which need both of their tables already in this data set.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "VGHGDS";
            // With constraints enforced, the primary keys on Scenario, VehicleType and
            // Manufacturer are checked on each insert or change; the two relations add no
            // constraints, so they check nothing.
            this.EnforceConstraints = true;
            // Vehicle is added first; the Scenario_Vehicle and FK_VehicleType_Vehicle relations
            // later read its ScenarioID and typeNo columns.
            this.tableVehicle = new VehicleDataTable();
            base.Tables.Add(this.tableVehicle);
            this.tablePlatform = new PlatformDataTable();
            base.Tables.Add(this.tablePlatform);
            // CCMVehicle is created like Vehicle and Platform, with its columns set up by its own
            // constructor; no relation is added for it.
            this.tableCCMVehicle = new CCMVehicleDataTable();
            base.Tables.Add(this.tableCCMVehicle);
            // The Scenario table object starts with no columns; they are added by the next call.
            this.tableScenario = new ScenarioDataTable();
            base.Tables.Add(this.tableScenario);
            // Fifteen columns in seven type groups are added in this order, so their ordinals run
            // from ID at 0 to TechFile at 14; reordering the pairs changes ordinals that code
            // reading by index would use.
            AddColumns(this.tableScenario, "ID", typeof(string), "Name", typeof(string), "Description", typeof(string),
                "TargetType", typeof(string), "TARF", typeof(int), "TargetFx", typeof(int), "FleetTypes", typeof(string),
                "Cycles", typeof(int), "CCMIterations", typeof(int), "Bypass", typeof(int), "TradeLimit", typeof(double),
                "ReferenceFile", typeof(string), "FuelFile", typeof(string), "MarketFile", typeof(string), "TechFile", typeof(string));
            // Setting the key makes ID unique and non-null, so a second scenario with the same ID
            // string fails with a constraint error while EnforceConstraints is true.
            this.tableScenario.PrimaryKey = new global::System.Data.DataColumn[] { this.tableScenario.Columns["ID"] };
            this.tableVehicleType = new VehicleTypeDataTable();
            base.Tables.Add(this.tableVehicleType);
            // typeNo is stored as a string, while TechPack.GetByCycleTypeAndPack and
            // TechnologyTrack read typeNo values through DataHandler.ToInt and compare them with
            // int arguments.
            AddColumns(this.tableVehicleType, "typeNo", typeof(string), "Name", typeof(string));
            // The key compares typeNo as text, so "1" and "01" are two distinct keys here even if
            // both convert to the same number elsewhere.
            this.tableVehicleType.PrimaryKey = new global::System.Data.DataColumn[] { this.tableVehicleType.Columns["typeNo"] };
            // Economics is created and filled in one step: AddTable returns the new table and
            // AddColumns adds the five columns to it.
            AddColumns(AddTable("Economics"), "ScenarioID", typeof(int), "PayPeriod", typeof(double), "DiscountRate", typeof(double),
                "Gap", typeof(double), "MarketSize", typeof(double));
            // Target keeps its table in a local so the loop below can add columns to it after
            // ScenarioID and Cycle.
            global::System.Data.DataTable table = AddTable("Target");
            AddColumns(table, "ScenarioID", typeof(int), "Cycle", typeof(int));
            // Each name in the array becomes one double column, added in array order after
            // ScenarioID and Cycle, so the table ends with fourteen columns and TrgTruck at
            // ordinal 13.
            foreach (string name in new string[] { "CarA", "CarB", "CarC", "CarD", "CarE", "TrkA", "TrkB", "TrkC", "TrkD", "TrkE", "TrgCar", "TrgTruck" }) {
                AddColumns(table, name, typeof(double));
            }
            // Six columns: Year as int, then five doubles in the order given.
            AddColumns(AddTable("VehicleUse"), "Year", typeof(int), "CarSVR", typeof(double), "TruckSVR", typeof(double),
                "CarVMT", typeof(double), "TruckVMT", typeof(double), "LLY", typeof(double));
            // Two columns, RefrigType text and GWP as a double; no key is set, so duplicate
            // RefrigType rows are accepted.
            AddColumns(AddTable("Refrigerant"), "RefrigType", typeof(string), "GWP", typeof(double));
            table = AddTable("Fuel");
            // The four fixed Fuel columns come first, so the yearly prices start at ordinal 4.
            AddColumns(table, "FuelType", typeof(string), "CD", typeof(double), "ED", typeof(double), "CAFEEqvx", typeof(double));
            // Adds PriceYear1 through PriceYear20; for i = 1 the name is PriceYear1 at ordinal 4,
            // and for i = 20 it is PriceYear20 at ordinal 23, giving twenty-four columns in all.
            for (int i = 1; i <= 20; i++) {
                AddColumns(table, "PriceYear" + i, typeof(double));
            }
            table = AddTable("Manufacturer");
            AddColumns(table, "Name", typeof(string));
            // Name becomes the primary key, which also makes it unique and non-null.
            table.PrimaryKey = new global::System.Data.DataColumn[] { table.Columns["Name"] };
            // Three columns; MaxShare is a double and fleetType a string, with no key over
            // Manufacturer and fleetType.
            AddColumns(AddTable("FleetProtection"), "Manufacturer", typeof(string), "fleetType", typeof(string), "MaxShare", typeof(double));
            // Five string columns, added in the order LevelType, class, Name, Elasticity,
            // ParentCategory.
            AddColumns(AddTable("Logit"), "LevelType", typeof(string), "class", typeof(string), "Name", typeof(string),
                "Elasticity", typeof(string), "ParentCategory", typeof(string));
            table = AddTable("TechPack");
            // Thirteen columns. Cycle and PackNo are ints, but typeNo is a string, and Techs holds
            // TechList ids separated by ';', which TechnologyTrack.TechIds splits with empty parts
            // dropped, so "3;;7" yields the ids 3 and 7.
            AddColumns(table, "ID", typeof(int), "Cycle", typeof(int), "typeNo", typeof(string), "PackNo", typeof(int),
                "Name", typeof(string), "FuelType", typeof(string), "RefrigType", typeof(string), "Cost", typeof(double),
                "Co2Reduction", typeof(double), "kWhMi", typeof(double), "LeakReduction", typeof(double),
                "MaxShare", typeof(double), "Techs", typeof(string));
            // New TechPack rows added without an ID get one from the counter, starting at the seed
            // below.
            table.Columns["ID"].AutoIncrement = true;
            // With seed 1 and the default step of 1, three rows added without an ID get 1, 2 and
            // 3; an ID given explicitly is kept as supplied.
            table.Columns["ID"].AutoIncrementSeed = 1;
            // Two columns, an int Tech id and its Name; no key is set, so the same Tech id may
            // appear twice.
            AddColumns(AddTable("TechList"), "Tech", typeof(int), "Name", typeof(string));
            table = AddTable("CycleResult");
            // Fourteen columns for one result row, from the auto-numbered ID to TechCost;
            // TechPackNo refers to a PackNo of the TechPack table by value only.
            AddColumns(table, "ID", typeof(int), "ScenarioID", typeof(int), "Iteration", typeof(int), "Cycle", typeof(int),
                "Manufacturer", typeof(string), "IndexNo", typeof(int), "fleetType", typeof(string), "FuelType", typeof(string),
                "Sales", typeof(double), "TechPackNo", typeof(int), "Co2Before", typeof(double), "Co2After", typeof(double),
                "kWhMiAfter", typeof(double), "TechCost", typeof(double));
            // Same numbering as TechPack: IDs start at 1 and grow by 1 for rows added without an
            // ID.
            table.Columns["ID"].AutoIncrement = true;
            table.Columns["ID"].AutoIncrementSeed = 1;
            // Nine columns; Converged is the only bool column in the schema.
            AddColumns(AddTable("Convergence"), "ScenarioID", typeof(int), "Iteration", typeof(int), "Manufacturer", typeof(string),
                "fleetType", typeof(string), "Sales", typeof(double), "Co2", typeof(double), "Target", typeof(double),
                "Difference", typeof(double), "Converged", typeof(bool));
            // The last argument is false, so no unique or foreign key constraint is created:
            // Vehicle rows may carry a ScenarioID with no matching Scenario, and
            // VehicleRow.ScenarioRow then returns null.
            this.Relations.Add(new global::System.Data.DataRelation("Scenario_Vehicle", this.tableScenario.Columns["ID"], this.tableVehicle.Columns["ScenarioID"], false));
            // Links each Vehicle row to the VehicleType row with the same typeNo, again without
            // constraints, so an unknown typeNo still loads and VehicleRow.VehicleTypeRow yields
            // null for it.
            this.Relations.Add(new global::System.Data.DataRelation("FK_VehicleType_Vehicle", this.tableVehicleType.Columns["typeNo"], this.tableVehicle.Columns["typeNo"], false));
        }
        
        /// <summary>
        /// Creates a plain DataTable with the given name, adds it to Tables and returns it so the
        /// caller can add columns; a name already in the collection makes Tables.Add throw.
        /// </summary>
        private global::System.Data.DataTable AddTable(string name) {
            global::System.Data.DataTable table = new global::System.Data.DataTable(name);
            base.Tables.Add(table);
            return table;
        }
        
        /// <summary>
        ///Adds columns given as pairs of name and type.
        ///</summary>
        private static void AddColumns(global::System.Data.DataTable table, params object[] namesAndTypes) {
            // Walks the arguments two at a time: for (table, "Year", typeof(int), "CarSVR",
            // typeof(double)), i = 0 adds Year as int and i = 2 adds CarSVR as double. An odd
            // count leaves a name without a type and the read of i + 1 throws
            // IndexOutOfRangeException.
            for (int i = 0; i < namesAndTypes.Length; i += 2) {
                // The casts need a string at even positions and a Type at odd ones, else
                // InvalidCastException; a column name already in the table throws on Add.
                table.Columns.Add((string)namesAndTypes[i], (global::System.Type)namesAndTypes[i + 1]);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class VehicleDataTable : global::System.Data.TypedTableBase<VehicleRow> {
            
            /// <summary>
            /// Thirty-eight fields, from columnID to columnRefrigLifeLeak, cover one vehicle's
            /// scenario link, identity, class, sales, base figures and refrigerant data.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnScenarioID;
            private global::System.Data.DataColumn columnPlatformIndex;
            private global::System.Data.DataColumn columnIndexNo;
            private global::System.Data.DataColumn columnManufacturer;
            private global::System.Data.DataColumn columnModel;
            private global::System.Data.DataColumn columntypeNo;
            private global::System.Data.DataColumn columnfleetType;
            private global::System.Data.DataColumn columnClass;
            private global::System.Data.DataColumn columnVehicleSafetyClass;
            private global::System.Data.DataColumn columnClassId;
            private global::System.Data.DataColumn columnEPAClass;
            private global::System.Data.DataColumn columnBaselinePrice;
            private global::System.Data.DataColumn columnBaselineSales;
            /// <summary>
            /// Eight per-cycle sales fields, AnnualSalesCycle1 to AnnualSalesCycle8.
            /// </summary>
            private global::System.Data.DataColumn columnAnnualSalesCycle1;
            private global::System.Data.DataColumn columnAnnualSalesCycle2;
            private global::System.Data.DataColumn columnAnnualSalesCycle3;
            private global::System.Data.DataColumn columnAnnualSalesCycle4;
            private global::System.Data.DataColumn columnAnnualSalesCycle5;
            private global::System.Data.DataColumn columnAnnualSalesCycle6;
            private global::System.Data.DataColumn columnAnnualSalesCycle7;
            private global::System.Data.DataColumn columnAnnualSalesCycle8;
            private global::System.Data.DataColumn columnFE;
            private global::System.Data.DataColumn columnTailpipeCo2;
            private global::System.Data.DataColumn columnFootprint;
            private global::System.Data.DataColumn columnCurbWeight;
            private global::System.Data.DataColumn columnCylinders;
            private global::System.Data.DataColumn columnDisplacement;
            private global::System.Data.DataColumn columnHorsepower;
            private global::System.Data.DataColumn columnSeating;
            private global::System.Data.DataColumn columnTransmissionType;
            private global::System.Data.DataColumn columnDrive;
            private global::System.Data.DataColumn columnStructure;
            private global::System.Data.DataColumn columnTowingCapacity;
            private global::System.Data.DataColumn columnFuelType;
            private global::System.Data.DataColumn columnEC;
            private global::System.Data.DataColumn columnRefrigType;
            private global::System.Data.DataColumn columnRefrigLifeLeak;
            /// <summary>
            /// Fifty TEBTechPkg fields follow, numbered 1 to 50; the count equals
            /// TechnologyTrack.MaxPacks, so pack numbers 1 to 50 have a field here, while pack 0
            /// and anything above 50 have none.
            /// </summary>
            private global::System.Data.DataColumn columnTEBTechPkg1;
            private global::System.Data.DataColumn columnTEBTechPkg2;
            private global::System.Data.DataColumn columnTEBTechPkg3;
            private global::System.Data.DataColumn columnTEBTechPkg4;
            private global::System.Data.DataColumn columnTEBTechPkg5;
            private global::System.Data.DataColumn columnTEBTechPkg6;
            private global::System.Data.DataColumn columnTEBTechPkg7;
            private global::System.Data.DataColumn columnTEBTechPkg8;
            private global::System.Data.DataColumn columnTEBTechPkg9;
            private global::System.Data.DataColumn columnTEBTechPkg10;
            private global::System.Data.DataColumn columnTEBTechPkg11;
            private global::System.Data.DataColumn columnTEBTechPkg12;
            private global::System.Data.DataColumn columnTEBTechPkg13;
            private global::System.Data.DataColumn columnTEBTechPkg14;
            private global::System.Data.DataColumn columnTEBTechPkg15;
            private global::System.Data.DataColumn columnTEBTechPkg16;
            private global::System.Data.DataColumn columnTEBTechPkg17;
            private global::System.Data.DataColumn columnTEBTechPkg18;
            private global::System.Data.DataColumn columnTEBTechPkg19;
            private global::System.Data.DataColumn columnTEBTechPkg20;
            private global::System.Data.DataColumn columnTEBTechPkg21;
            private global::System.Data.DataColumn columnTEBTechPkg22;
            private global::System.Data.DataColumn columnTEBTechPkg23;
            private global::System.Data.DataColumn columnTEBTechPkg24;
            private global::System.Data.DataColumn columnTEBTechPkg25;
            private global::System.Data.DataColumn columnTEBTechPkg26;
            private global::System.Data.DataColumn columnTEBTechPkg27;
            private global::System.Data.DataColumn columnTEBTechPkg28;
            private global::System.Data.DataColumn columnTEBTechPkg29;
            private global::System.Data.DataColumn columnTEBTechPkg30;
            private global::System.Data.DataColumn columnTEBTechPkg31;
            private global::System.Data.DataColumn columnTEBTechPkg32;
            private global::System.Data.DataColumn columnTEBTechPkg33;
            private global::System.Data.DataColumn columnTEBTechPkg34;
            private global::System.Data.DataColumn columnTEBTechPkg35;
            private global::System.Data.DataColumn columnTEBTechPkg36;
            private global::System.Data.DataColumn columnTEBTechPkg37;
            private global::System.Data.DataColumn columnTEBTechPkg38;
            private global::System.Data.DataColumn columnTEBTechPkg39;
            private global::System.Data.DataColumn columnTEBTechPkg40;
            private global::System.Data.DataColumn columnTEBTechPkg41;
            private global::System.Data.DataColumn columnTEBTechPkg42;
            private global::System.Data.DataColumn columnTEBTechPkg43;
            private global::System.Data.DataColumn columnTEBTechPkg44;
            private global::System.Data.DataColumn columnTEBTechPkg45;
            private global::System.Data.DataColumn columnTEBTechPkg46;
            private global::System.Data.DataColumn columnTEBTechPkg47;
            private global::System.Data.DataColumn columnTEBTechPkg48;
            private global::System.Data.DataColumn columnTEBTechPkg49;
            private global::System.Data.DataColumn columnTEBTechPkg50;
            /// <summary>
            /// Fifty CEBTechPkg fields, numbered 1 to 50 like the TEB group.
            /// </summary>
            private global::System.Data.DataColumn columnCEBTechPkg1;
            private global::System.Data.DataColumn columnCEBTechPkg2;
            private global::System.Data.DataColumn columnCEBTechPkg3;
            private global::System.Data.DataColumn columnCEBTechPkg4;
            private global::System.Data.DataColumn columnCEBTechPkg5;
            private global::System.Data.DataColumn columnCEBTechPkg6;
            private global::System.Data.DataColumn columnCEBTechPkg7;
            private global::System.Data.DataColumn columnCEBTechPkg8;
            private global::System.Data.DataColumn columnCEBTechPkg9;
            private global::System.Data.DataColumn columnCEBTechPkg10;
            private global::System.Data.DataColumn columnCEBTechPkg11;
            private global::System.Data.DataColumn columnCEBTechPkg12;
            private global::System.Data.DataColumn columnCEBTechPkg13;
            private global::System.Data.DataColumn columnCEBTechPkg14;
            private global::System.Data.DataColumn columnCEBTechPkg15;
            private global::System.Data.DataColumn columnCEBTechPkg16;
            private global::System.Data.DataColumn columnCEBTechPkg17;
            private global::System.Data.DataColumn columnCEBTechPkg18;
            private global::System.Data.DataColumn columnCEBTechPkg19;
            private global::System.Data.DataColumn columnCEBTechPkg20;
            private global::System.Data.DataColumn columnCEBTechPkg21;
            private global::System.Data.DataColumn columnCEBTechPkg22;
            private global::System.Data.DataColumn columnCEBTechPkg23;
            private global::System.Data.DataColumn columnCEBTechPkg24;
            private global::System.Data.DataColumn columnCEBTechPkg25;
            private global::System.Data.DataColumn columnCEBTechPkg26;
            private global::System.Data.DataColumn columnCEBTechPkg27;
            private global::System.Data.DataColumn columnCEBTechPkg28;
            private global::System.Data.DataColumn columnCEBTechPkg29;
            private global::System.Data.DataColumn columnCEBTechPkg30;
            private global::System.Data.DataColumn columnCEBTechPkg31;
            private global::System.Data.DataColumn columnCEBTechPkg32;
            private global::System.Data.DataColumn columnCEBTechPkg33;
            private global::System.Data.DataColumn columnCEBTechPkg34;
            private global::System.Data.DataColumn columnCEBTechPkg35;
            private global::System.Data.DataColumn columnCEBTechPkg36;
            private global::System.Data.DataColumn columnCEBTechPkg37;
            private global::System.Data.DataColumn columnCEBTechPkg38;
            private global::System.Data.DataColumn columnCEBTechPkg39;
            private global::System.Data.DataColumn columnCEBTechPkg40;
            private global::System.Data.DataColumn columnCEBTechPkg41;
            private global::System.Data.DataColumn columnCEBTechPkg42;
            private global::System.Data.DataColumn columnCEBTechPkg43;
            private global::System.Data.DataColumn columnCEBTechPkg44;
            private global::System.Data.DataColumn columnCEBTechPkg45;
            private global::System.Data.DataColumn columnCEBTechPkg46;
            private global::System.Data.DataColumn columnCEBTechPkg47;
            private global::System.Data.DataColumn columnCEBTechPkg48;
            private global::System.Data.DataColumn columnCEBTechPkg49;
            private global::System.Data.DataColumn columnCEBTechPkg50;
            /// <summary>
            /// Fifty OEBTechPkg fields, numbered 1 to 50 like the TEB and CEB groups.
            /// </summary>
            private global::System.Data.DataColumn columnOEBTechPkg1;
            private global::System.Data.DataColumn columnOEBTechPkg2;
            private global::System.Data.DataColumn columnOEBTechPkg3;
            private global::System.Data.DataColumn columnOEBTechPkg4;
            private global::System.Data.DataColumn columnOEBTechPkg5;
            private global::System.Data.DataColumn columnOEBTechPkg6;
            private global::System.Data.DataColumn columnOEBTechPkg7;
            private global::System.Data.DataColumn columnOEBTechPkg8;
            private global::System.Data.DataColumn columnOEBTechPkg9;
            private global::System.Data.DataColumn columnOEBTechPkg10;
            private global::System.Data.DataColumn columnOEBTechPkg11;
            private global::System.Data.DataColumn columnOEBTechPkg12;
            private global::System.Data.DataColumn columnOEBTechPkg13;
            private global::System.Data.DataColumn columnOEBTechPkg14;
            private global::System.Data.DataColumn columnOEBTechPkg15;
            private global::System.Data.DataColumn columnOEBTechPkg16;
            private global::System.Data.DataColumn columnOEBTechPkg17;
            private global::System.Data.DataColumn columnOEBTechPkg18;
            private global::System.Data.DataColumn columnOEBTechPkg19;
            private global::System.Data.DataColumn columnOEBTechPkg20;
            private global::System.Data.DataColumn columnOEBTechPkg21;
            private global::System.Data.DataColumn columnOEBTechPkg22;
            private global::System.Data.DataColumn columnOEBTechPkg23;
            private global::System.Data.DataColumn columnOEBTechPkg24;
            private global::System.Data.DataColumn columnOEBTechPkg25;
            private global::System.Data.DataColumn columnOEBTechPkg26;
            private global::System.Data.DataColumn columnOEBTechPkg27;
            private global::System.Data.DataColumn columnOEBTechPkg28;
            private global::System.Data.DataColumn columnOEBTechPkg29;
            private global::System.Data.DataColumn columnOEBTechPkg30;
            private global::System.Data.DataColumn columnOEBTechPkg31;
            private global::System.Data.DataColumn columnOEBTechPkg32;
            private global::System.Data.DataColumn columnOEBTechPkg33;
            private global::System.Data.DataColumn columnOEBTechPkg34;
            private global::System.Data.DataColumn columnOEBTechPkg35;
            private global::System.Data.DataColumn columnOEBTechPkg36;
            private global::System.Data.DataColumn columnOEBTechPkg37;
            private global::System.Data.DataColumn columnOEBTechPkg38;
            private global::System.Data.DataColumn columnOEBTechPkg39;
            private global::System.Data.DataColumn columnOEBTechPkg40;
            private global::System.Data.DataColumn columnOEBTechPkg41;
            private global::System.Data.DataColumn columnOEBTechPkg42;
            private global::System.Data.DataColumn columnOEBTechPkg43;
            private global::System.Data.DataColumn columnOEBTechPkg44;
            private global::System.Data.DataColumn columnOEBTechPkg45;
            private global::System.Data.DataColumn columnOEBTechPkg46;
            private global::System.Data.DataColumn columnOEBTechPkg47;
            private global::System.Data.DataColumn columnOEBTechPkg48;
            private global::System.Data.DataColumn columnOEBTechPkg49;
            private global::System.Data.DataColumn columnOEBTechPkg50;
            /// <summary>
            /// Fifty-one Tech fields follow, numbered from 0 to 50, one more than each pack group
            /// because numbering starts at 0.
            /// </summary>
            private global::System.Data.DataColumn columnTech0;
            private global::System.Data.DataColumn columnTech1;
            private global::System.Data.DataColumn columnTech2;
            private global::System.Data.DataColumn columnTech3;
            private global::System.Data.DataColumn columnTech4;
            private global::System.Data.DataColumn columnTech5;
            private global::System.Data.DataColumn columnTech6;
            private global::System.Data.DataColumn columnTech7;
            private global::System.Data.DataColumn columnTech8;
            private global::System.Data.DataColumn columnTech9;
            private global::System.Data.DataColumn columnTech10;
            private global::System.Data.DataColumn columnTech11;
            private global::System.Data.DataColumn columnTech12;
            private global::System.Data.DataColumn columnTech13;
            private global::System.Data.DataColumn columnTech14;
            private global::System.Data.DataColumn columnTech15;
            private global::System.Data.DataColumn columnTech16;
            private global::System.Data.DataColumn columnTech17;
            private global::System.Data.DataColumn columnTech18;
            private global::System.Data.DataColumn columnTech19;
            private global::System.Data.DataColumn columnTech20;
            private global::System.Data.DataColumn columnTech21;
            private global::System.Data.DataColumn columnTech22;
            private global::System.Data.DataColumn columnTech23;
            private global::System.Data.DataColumn columnTech24;
            private global::System.Data.DataColumn columnTech25;
            private global::System.Data.DataColumn columnTech26;
            private global::System.Data.DataColumn columnTech27;
            private global::System.Data.DataColumn columnTech28;
            private global::System.Data.DataColumn columnTech29;
            private global::System.Data.DataColumn columnTech30;
            private global::System.Data.DataColumn columnTech31;
            private global::System.Data.DataColumn columnTech32;
            private global::System.Data.DataColumn columnTech33;
            private global::System.Data.DataColumn columnTech34;
            private global::System.Data.DataColumn columnTech35;
            private global::System.Data.DataColumn columnTech36;
            private global::System.Data.DataColumn columnTech37;
            private global::System.Data.DataColumn columnTech38;
            private global::System.Data.DataColumn columnTech39;
            private global::System.Data.DataColumn columnTech40;
            private global::System.Data.DataColumn columnTech41;
            private global::System.Data.DataColumn columnTech42;
            private global::System.Data.DataColumn columnTech43;
            private global::System.Data.DataColumn columnTech44;
            private global::System.Data.DataColumn columnTech45;
            private global::System.Data.DataColumn columnTech46;
            private global::System.Data.DataColumn columnTech47;
            private global::System.Data.DataColumn columnTech48;
            private global::System.Data.DataColumn columnTech49;
            /// <summary>
            /// Last Vehicle column field; the table class holds 239 column fields in all: 38
            /// descriptive ones, three pack groups of 50 and 51 Tech fields.
            /// </summary>
            private global::System.Data.DataColumn columnTech50;
            
            /// <summary>
            /// Sets the name Vehicle first, since the Scenario_Vehicle relation and InitVars find
            /// this table by that name, then builds its columns between BeginInit and EndInit.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public VehicleDataTable() {
                this.TableName = "Vehicle";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Called by the table whenever it creates a row, so every row in Vehicle is a
            /// VehicleRow and can be cast to one.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new VehicleRow(builder);
            }
            
            /// <summary>
            /// Reports VehicleRow as the row class, which the table uses where it needs the row
            /// type, such as when it makes arrays of rows.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(VehicleRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class PlatformDataTable : global::System.Data.TypedTableBase<PlatformRow> {
            
            /// <summary>
            /// Platform declares the same thirty-eight descriptive fields as Vehicle, in the same
            /// order.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnScenarioID;
            private global::System.Data.DataColumn columnPlatformIndex;
            private global::System.Data.DataColumn columnIndexNo;
            private global::System.Data.DataColumn columnManufacturer;
            private global::System.Data.DataColumn columnModel;
            private global::System.Data.DataColumn columntypeNo;
            private global::System.Data.DataColumn columnfleetType;
            private global::System.Data.DataColumn columnClass;
            private global::System.Data.DataColumn columnVehicleSafetyClass;
            private global::System.Data.DataColumn columnClassId;
            private global::System.Data.DataColumn columnEPAClass;
            private global::System.Data.DataColumn columnBaselinePrice;
            private global::System.Data.DataColumn columnBaselineSales;
            /// <summary>
            /// Eight per-cycle sales fields, as in Vehicle.
            /// </summary>
            private global::System.Data.DataColumn columnAnnualSalesCycle1;
            private global::System.Data.DataColumn columnAnnualSalesCycle2;
            private global::System.Data.DataColumn columnAnnualSalesCycle3;
            private global::System.Data.DataColumn columnAnnualSalesCycle4;
            private global::System.Data.DataColumn columnAnnualSalesCycle5;
            private global::System.Data.DataColumn columnAnnualSalesCycle6;
            private global::System.Data.DataColumn columnAnnualSalesCycle7;
            private global::System.Data.DataColumn columnAnnualSalesCycle8;
            private global::System.Data.DataColumn columnFE;
            private global::System.Data.DataColumn columnTailpipeCo2;
            private global::System.Data.DataColumn columnFootprint;
            private global::System.Data.DataColumn columnCurbWeight;
            private global::System.Data.DataColumn columnCylinders;
            private global::System.Data.DataColumn columnDisplacement;
            private global::System.Data.DataColumn columnHorsepower;
            private global::System.Data.DataColumn columnSeating;
            private global::System.Data.DataColumn columnTransmissionType;
            private global::System.Data.DataColumn columnDrive;
            private global::System.Data.DataColumn columnStructure;
            private global::System.Data.DataColumn columnTowingCapacity;
            private global::System.Data.DataColumn columnFuelType;
            private global::System.Data.DataColumn columnEC;
            private global::System.Data.DataColumn columnRefrigType;
            private global::System.Data.DataColumn columnRefrigLifeLeak;
            /// <summary>
            /// The same three groups of fifty pack fields as Vehicle begin here.
            /// </summary>
            private global::System.Data.DataColumn columnTEBTechPkg1;
            private global::System.Data.DataColumn columnTEBTechPkg2;
            private global::System.Data.DataColumn columnTEBTechPkg3;
            private global::System.Data.DataColumn columnTEBTechPkg4;
            private global::System.Data.DataColumn columnTEBTechPkg5;
            private global::System.Data.DataColumn columnTEBTechPkg6;
            private global::System.Data.DataColumn columnTEBTechPkg7;
            private global::System.Data.DataColumn columnTEBTechPkg8;
            private global::System.Data.DataColumn columnTEBTechPkg9;
            private global::System.Data.DataColumn columnTEBTechPkg10;
            private global::System.Data.DataColumn columnTEBTechPkg11;
            private global::System.Data.DataColumn columnTEBTechPkg12;
            private global::System.Data.DataColumn columnTEBTechPkg13;
            private global::System.Data.DataColumn columnTEBTechPkg14;
            private global::System.Data.DataColumn columnTEBTechPkg15;
            private global::System.Data.DataColumn columnTEBTechPkg16;
            private global::System.Data.DataColumn columnTEBTechPkg17;
            private global::System.Data.DataColumn columnTEBTechPkg18;
            private global::System.Data.DataColumn columnTEBTechPkg19;
            private global::System.Data.DataColumn columnTEBTechPkg20;
            private global::System.Data.DataColumn columnTEBTechPkg21;
            private global::System.Data.DataColumn columnTEBTechPkg22;
            private global::System.Data.DataColumn columnTEBTechPkg23;
            private global::System.Data.DataColumn columnTEBTechPkg24;
            private global::System.Data.DataColumn columnTEBTechPkg25;
            private global::System.Data.DataColumn columnTEBTechPkg26;
            private global::System.Data.DataColumn columnTEBTechPkg27;
            private global::System.Data.DataColumn columnTEBTechPkg28;
            private global::System.Data.DataColumn columnTEBTechPkg29;
            private global::System.Data.DataColumn columnTEBTechPkg30;
            private global::System.Data.DataColumn columnTEBTechPkg31;
            private global::System.Data.DataColumn columnTEBTechPkg32;
            private global::System.Data.DataColumn columnTEBTechPkg33;
            private global::System.Data.DataColumn columnTEBTechPkg34;
            private global::System.Data.DataColumn columnTEBTechPkg35;
            private global::System.Data.DataColumn columnTEBTechPkg36;
            private global::System.Data.DataColumn columnTEBTechPkg37;
            private global::System.Data.DataColumn columnTEBTechPkg38;
            private global::System.Data.DataColumn columnTEBTechPkg39;
            private global::System.Data.DataColumn columnTEBTechPkg40;
            private global::System.Data.DataColumn columnTEBTechPkg41;
            private global::System.Data.DataColumn columnTEBTechPkg42;
            private global::System.Data.DataColumn columnTEBTechPkg43;
            private global::System.Data.DataColumn columnTEBTechPkg44;
            private global::System.Data.DataColumn columnTEBTechPkg45;
            private global::System.Data.DataColumn columnTEBTechPkg46;
            private global::System.Data.DataColumn columnTEBTechPkg47;
            private global::System.Data.DataColumn columnTEBTechPkg48;
            private global::System.Data.DataColumn columnTEBTechPkg49;
            private global::System.Data.DataColumn columnTEBTechPkg50;
            private global::System.Data.DataColumn columnCEBTechPkg1;
            private global::System.Data.DataColumn columnCEBTechPkg2;
            private global::System.Data.DataColumn columnCEBTechPkg3;
            private global::System.Data.DataColumn columnCEBTechPkg4;
            private global::System.Data.DataColumn columnCEBTechPkg5;
            private global::System.Data.DataColumn columnCEBTechPkg6;
            private global::System.Data.DataColumn columnCEBTechPkg7;
            private global::System.Data.DataColumn columnCEBTechPkg8;
            private global::System.Data.DataColumn columnCEBTechPkg9;
            private global::System.Data.DataColumn columnCEBTechPkg10;
            private global::System.Data.DataColumn columnCEBTechPkg11;
            private global::System.Data.DataColumn columnCEBTechPkg12;
            private global::System.Data.DataColumn columnCEBTechPkg13;
            private global::System.Data.DataColumn columnCEBTechPkg14;
            private global::System.Data.DataColumn columnCEBTechPkg15;
            private global::System.Data.DataColumn columnCEBTechPkg16;
            private global::System.Data.DataColumn columnCEBTechPkg17;
            private global::System.Data.DataColumn columnCEBTechPkg18;
            private global::System.Data.DataColumn columnCEBTechPkg19;
            private global::System.Data.DataColumn columnCEBTechPkg20;
            private global::System.Data.DataColumn columnCEBTechPkg21;
            private global::System.Data.DataColumn columnCEBTechPkg22;
            private global::System.Data.DataColumn columnCEBTechPkg23;
            private global::System.Data.DataColumn columnCEBTechPkg24;
            private global::System.Data.DataColumn columnCEBTechPkg25;
            private global::System.Data.DataColumn columnCEBTechPkg26;
            private global::System.Data.DataColumn columnCEBTechPkg27;
            private global::System.Data.DataColumn columnCEBTechPkg28;
            private global::System.Data.DataColumn columnCEBTechPkg29;
            private global::System.Data.DataColumn columnCEBTechPkg30;
            private global::System.Data.DataColumn columnCEBTechPkg31;
            private global::System.Data.DataColumn columnCEBTechPkg32;
            private global::System.Data.DataColumn columnCEBTechPkg33;
            private global::System.Data.DataColumn columnCEBTechPkg34;
            private global::System.Data.DataColumn columnCEBTechPkg35;
            private global::System.Data.DataColumn columnCEBTechPkg36;
            private global::System.Data.DataColumn columnCEBTechPkg37;
            private global::System.Data.DataColumn columnCEBTechPkg38;
            private global::System.Data.DataColumn columnCEBTechPkg39;
            private global::System.Data.DataColumn columnCEBTechPkg40;
            private global::System.Data.DataColumn columnCEBTechPkg41;
            private global::System.Data.DataColumn columnCEBTechPkg42;
            private global::System.Data.DataColumn columnCEBTechPkg43;
            private global::System.Data.DataColumn columnCEBTechPkg44;
            private global::System.Data.DataColumn columnCEBTechPkg45;
            private global::System.Data.DataColumn columnCEBTechPkg46;
            private global::System.Data.DataColumn columnCEBTechPkg47;
            private global::System.Data.DataColumn columnCEBTechPkg48;
            private global::System.Data.DataColumn columnCEBTechPkg49;
            private global::System.Data.DataColumn columnCEBTechPkg50;
            private global::System.Data.DataColumn columnOEBTechPkg1;
            private global::System.Data.DataColumn columnOEBTechPkg2;
            private global::System.Data.DataColumn columnOEBTechPkg3;
            private global::System.Data.DataColumn columnOEBTechPkg4;
            private global::System.Data.DataColumn columnOEBTechPkg5;
            private global::System.Data.DataColumn columnOEBTechPkg6;
            private global::System.Data.DataColumn columnOEBTechPkg7;
            private global::System.Data.DataColumn columnOEBTechPkg8;
            private global::System.Data.DataColumn columnOEBTechPkg9;
            private global::System.Data.DataColumn columnOEBTechPkg10;
            private global::System.Data.DataColumn columnOEBTechPkg11;
            private global::System.Data.DataColumn columnOEBTechPkg12;
            private global::System.Data.DataColumn columnOEBTechPkg13;
            private global::System.Data.DataColumn columnOEBTechPkg14;
            private global::System.Data.DataColumn columnOEBTechPkg15;
            private global::System.Data.DataColumn columnOEBTechPkg16;
            private global::System.Data.DataColumn columnOEBTechPkg17;
            private global::System.Data.DataColumn columnOEBTechPkg18;
            private global::System.Data.DataColumn columnOEBTechPkg19;
            private global::System.Data.DataColumn columnOEBTechPkg20;
            private global::System.Data.DataColumn columnOEBTechPkg21;
            private global::System.Data.DataColumn columnOEBTechPkg22;
            private global::System.Data.DataColumn columnOEBTechPkg23;
            private global::System.Data.DataColumn columnOEBTechPkg24;
            private global::System.Data.DataColumn columnOEBTechPkg25;
            private global::System.Data.DataColumn columnOEBTechPkg26;
            private global::System.Data.DataColumn columnOEBTechPkg27;
            private global::System.Data.DataColumn columnOEBTechPkg28;
            private global::System.Data.DataColumn columnOEBTechPkg29;
            private global::System.Data.DataColumn columnOEBTechPkg30;
            private global::System.Data.DataColumn columnOEBTechPkg31;
            private global::System.Data.DataColumn columnOEBTechPkg32;
            private global::System.Data.DataColumn columnOEBTechPkg33;
            private global::System.Data.DataColumn columnOEBTechPkg34;
            private global::System.Data.DataColumn columnOEBTechPkg35;
            private global::System.Data.DataColumn columnOEBTechPkg36;
            private global::System.Data.DataColumn columnOEBTechPkg37;
            private global::System.Data.DataColumn columnOEBTechPkg38;
            private global::System.Data.DataColumn columnOEBTechPkg39;
            private global::System.Data.DataColumn columnOEBTechPkg40;
            private global::System.Data.DataColumn columnOEBTechPkg41;
            private global::System.Data.DataColumn columnOEBTechPkg42;
            private global::System.Data.DataColumn columnOEBTechPkg43;
            private global::System.Data.DataColumn columnOEBTechPkg44;
            private global::System.Data.DataColumn columnOEBTechPkg45;
            private global::System.Data.DataColumn columnOEBTechPkg46;
            private global::System.Data.DataColumn columnOEBTechPkg47;
            private global::System.Data.DataColumn columnOEBTechPkg48;
            private global::System.Data.DataColumn columnOEBTechPkg49;
            /// <summary>
            /// Last Platform column field: 188 in all, the Vehicle set without the Tech fields.
            /// </summary>
            private global::System.Data.DataColumn columnOEBTechPkg50;
            
            /// <summary>
            /// Sets the name Platform, which InitVars uses to find this table, then builds its
            /// columns between BeginInit and EndInit.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public PlatformDataTable() {
                this.TableName = "Platform";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Makes every row of Platform a PlatformRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new PlatformRow(builder);
            }
            
            /// <summary>
            /// Reports PlatformRow as the row class of this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(PlatformRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class CCMVehicleDataTable : global::System.Data.TypedTableBase<CCMVehicleRow> {
            
            /// <summary>
            /// CCMVehicle declares the same thirty-eight descriptive fields as Vehicle.
            /// </summary>
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnScenarioID;
            private global::System.Data.DataColumn columnPlatformIndex;
            private global::System.Data.DataColumn columnIndexNo;
            private global::System.Data.DataColumn columnManufacturer;
            private global::System.Data.DataColumn columnModel;
            private global::System.Data.DataColumn columntypeNo;
            private global::System.Data.DataColumn columnfleetType;
            private global::System.Data.DataColumn columnClass;
            private global::System.Data.DataColumn columnVehicleSafetyClass;
            private global::System.Data.DataColumn columnClassId;
            private global::System.Data.DataColumn columnEPAClass;
            private global::System.Data.DataColumn columnBaselinePrice;
            private global::System.Data.DataColumn columnBaselineSales;
            private global::System.Data.DataColumn columnAnnualSalesCycle1;
            private global::System.Data.DataColumn columnAnnualSalesCycle2;
            private global::System.Data.DataColumn columnAnnualSalesCycle3;
            private global::System.Data.DataColumn columnAnnualSalesCycle4;
            private global::System.Data.DataColumn columnAnnualSalesCycle5;
            private global::System.Data.DataColumn columnAnnualSalesCycle6;
            private global::System.Data.DataColumn columnAnnualSalesCycle7;
            private global::System.Data.DataColumn columnAnnualSalesCycle8;
            private global::System.Data.DataColumn columnFE;
            private global::System.Data.DataColumn columnTailpipeCo2;
            private global::System.Data.DataColumn columnFootprint;
            private global::System.Data.DataColumn columnCurbWeight;
            private global::System.Data.DataColumn columnCylinders;
            private global::System.Data.DataColumn columnDisplacement;
            private global::System.Data.DataColumn columnHorsepower;
            private global::System.Data.DataColumn columnSeating;
            private global::System.Data.DataColumn columnTransmissionType;
            private global::System.Data.DataColumn columnDrive;
            private global::System.Data.DataColumn columnStructure;
            private global::System.Data.DataColumn columnTowingCapacity;
            private global::System.Data.DataColumn columnFuelType;
            private global::System.Data.DataColumn columnEC;
            private global::System.Data.DataColumn columnRefrigType;
            private global::System.Data.DataColumn columnRefrigLifeLeak;
            /// <summary>
            /// The same three groups of fifty pack fields as Vehicle begin here.
            /// </summary>
            private global::System.Data.DataColumn columnTEBTechPkg1;
            private global::System.Data.DataColumn columnTEBTechPkg2;
            private global::System.Data.DataColumn columnTEBTechPkg3;
            private global::System.Data.DataColumn columnTEBTechPkg4;
            private global::System.Data.DataColumn columnTEBTechPkg5;
            private global::System.Data.DataColumn columnTEBTechPkg6;
            private global::System.Data.DataColumn columnTEBTechPkg7;
            private global::System.Data.DataColumn columnTEBTechPkg8;
            private global::System.Data.DataColumn columnTEBTechPkg9;
            private global::System.Data.DataColumn columnTEBTechPkg10;
            private global::System.Data.DataColumn columnTEBTechPkg11;
            private global::System.Data.DataColumn columnTEBTechPkg12;
            private global::System.Data.DataColumn columnTEBTechPkg13;
            private global::System.Data.DataColumn columnTEBTechPkg14;
            private global::System.Data.DataColumn columnTEBTechPkg15;
            private global::System.Data.DataColumn columnTEBTechPkg16;
            private global::System.Data.DataColumn columnTEBTechPkg17;
            private global::System.Data.DataColumn columnTEBTechPkg18;
            private global::System.Data.DataColumn columnTEBTechPkg19;
            private global::System.Data.DataColumn columnTEBTechPkg20;
            private global::System.Data.DataColumn columnTEBTechPkg21;
            private global::System.Data.DataColumn columnTEBTechPkg22;
            private global::System.Data.DataColumn columnTEBTechPkg23;
            private global::System.Data.DataColumn columnTEBTechPkg24;
            private global::System.Data.DataColumn columnTEBTechPkg25;
            private global::System.Data.DataColumn columnTEBTechPkg26;
            private global::System.Data.DataColumn columnTEBTechPkg27;
            private global::System.Data.DataColumn columnTEBTechPkg28;
            private global::System.Data.DataColumn columnTEBTechPkg29;
            private global::System.Data.DataColumn columnTEBTechPkg30;
            private global::System.Data.DataColumn columnTEBTechPkg31;
            private global::System.Data.DataColumn columnTEBTechPkg32;
            private global::System.Data.DataColumn columnTEBTechPkg33;
            private global::System.Data.DataColumn columnTEBTechPkg34;
            private global::System.Data.DataColumn columnTEBTechPkg35;
            private global::System.Data.DataColumn columnTEBTechPkg36;
            private global::System.Data.DataColumn columnTEBTechPkg37;
            private global::System.Data.DataColumn columnTEBTechPkg38;
            private global::System.Data.DataColumn columnTEBTechPkg39;
            private global::System.Data.DataColumn columnTEBTechPkg40;
            private global::System.Data.DataColumn columnTEBTechPkg41;
            private global::System.Data.DataColumn columnTEBTechPkg42;
            private global::System.Data.DataColumn columnTEBTechPkg43;
            private global::System.Data.DataColumn columnTEBTechPkg44;
            private global::System.Data.DataColumn columnTEBTechPkg45;
            private global::System.Data.DataColumn columnTEBTechPkg46;
            private global::System.Data.DataColumn columnTEBTechPkg47;
            private global::System.Data.DataColumn columnTEBTechPkg48;
            private global::System.Data.DataColumn columnTEBTechPkg49;
            private global::System.Data.DataColumn columnTEBTechPkg50;
            private global::System.Data.DataColumn columnCEBTechPkg1;
            private global::System.Data.DataColumn columnCEBTechPkg2;
            private global::System.Data.DataColumn columnCEBTechPkg3;
            private global::System.Data.DataColumn columnCEBTechPkg4;
            private global::System.Data.DataColumn columnCEBTechPkg5;
            private global::System.Data.DataColumn columnCEBTechPkg6;
            private global::System.Data.DataColumn columnCEBTechPkg7;
            private global::System.Data.DataColumn columnCEBTechPkg8;
            private global::System.Data.DataColumn columnCEBTechPkg9;
            private global::System.Data.DataColumn columnCEBTechPkg10;
            private global::System.Data.DataColumn columnCEBTechPkg11;
            private global::System.Data.DataColumn columnCEBTechPkg12;
            private global::System.Data.DataColumn columnCEBTechPkg13;
            private global::System.Data.DataColumn columnCEBTechPkg14;
            private global::System.Data.DataColumn columnCEBTechPkg15;
            private global::System.Data.DataColumn columnCEBTechPkg16;
            private global::System.Data.DataColumn columnCEBTechPkg17;
            private global::System.Data.DataColumn columnCEBTechPkg18;
            private global::System.Data.DataColumn columnCEBTechPkg19;
            private global::System.Data.DataColumn columnCEBTechPkg20;
            private global::System.Data.DataColumn columnCEBTechPkg21;
            private global::System.Data.DataColumn columnCEBTechPkg22;
            private global::System.Data.DataColumn columnCEBTechPkg23;
            private global::System.Data.DataColumn columnCEBTechPkg24;
            private global::System.Data.DataColumn columnCEBTechPkg25;
            private global::System.Data.DataColumn columnCEBTechPkg26;
            private global::System.Data.DataColumn columnCEBTechPkg27;
            private global::System.Data.DataColumn columnCEBTechPkg28;
            private global::System.Data.DataColumn columnCEBTechPkg29;
            private global::System.Data.DataColumn columnCEBTechPkg30;
            private global::System.Data.DataColumn columnCEBTechPkg31;
            private global::System.Data.DataColumn columnCEBTechPkg32;
            private global::System.Data.DataColumn columnCEBTechPkg33;
            private global::System.Data.DataColumn columnCEBTechPkg34;
            private global::System.Data.DataColumn columnCEBTechPkg35;
            private global::System.Data.DataColumn columnCEBTechPkg36;
            private global::System.Data.DataColumn columnCEBTechPkg37;
            private global::System.Data.DataColumn columnCEBTechPkg38;
            private global::System.Data.DataColumn columnCEBTechPkg39;
            private global::System.Data.DataColumn columnCEBTechPkg40;
            private global::System.Data.DataColumn columnCEBTechPkg41;
            private global::System.Data.DataColumn columnCEBTechPkg42;
            private global::System.Data.DataColumn columnCEBTechPkg43;
            private global::System.Data.DataColumn columnCEBTechPkg44;
            private global::System.Data.DataColumn columnCEBTechPkg45;
            private global::System.Data.DataColumn columnCEBTechPkg46;
            private global::System.Data.DataColumn columnCEBTechPkg47;
            private global::System.Data.DataColumn columnCEBTechPkg48;
            private global::System.Data.DataColumn columnCEBTechPkg49;
            private global::System.Data.DataColumn columnCEBTechPkg50;
            private global::System.Data.DataColumn columnOEBTechPkg1;
            private global::System.Data.DataColumn columnOEBTechPkg2;
            private global::System.Data.DataColumn columnOEBTechPkg3;
            private global::System.Data.DataColumn columnOEBTechPkg4;
            private global::System.Data.DataColumn columnOEBTechPkg5;
            private global::System.Data.DataColumn columnOEBTechPkg6;
            private global::System.Data.DataColumn columnOEBTechPkg7;
            private global::System.Data.DataColumn columnOEBTechPkg8;
            private global::System.Data.DataColumn columnOEBTechPkg9;
            private global::System.Data.DataColumn columnOEBTechPkg10;
            private global::System.Data.DataColumn columnOEBTechPkg11;
            private global::System.Data.DataColumn columnOEBTechPkg12;
            private global::System.Data.DataColumn columnOEBTechPkg13;
            private global::System.Data.DataColumn columnOEBTechPkg14;
            private global::System.Data.DataColumn columnOEBTechPkg15;
            private global::System.Data.DataColumn columnOEBTechPkg16;
            private global::System.Data.DataColumn columnOEBTechPkg17;
            private global::System.Data.DataColumn columnOEBTechPkg18;
            private global::System.Data.DataColumn columnOEBTechPkg19;
            private global::System.Data.DataColumn columnOEBTechPkg20;
            private global::System.Data.DataColumn columnOEBTechPkg21;
            private global::System.Data.DataColumn columnOEBTechPkg22;
            private global::System.Data.DataColumn columnOEBTechPkg23;
            private global::System.Data.DataColumn columnOEBTechPkg24;
            private global::System.Data.DataColumn columnOEBTechPkg25;
            private global::System.Data.DataColumn columnOEBTechPkg26;
            private global::System.Data.DataColumn columnOEBTechPkg27;
            private global::System.Data.DataColumn columnOEBTechPkg28;
            private global::System.Data.DataColumn columnOEBTechPkg29;
            private global::System.Data.DataColumn columnOEBTechPkg30;
            private global::System.Data.DataColumn columnOEBTechPkg31;
            private global::System.Data.DataColumn columnOEBTechPkg32;
            private global::System.Data.DataColumn columnOEBTechPkg33;
            private global::System.Data.DataColumn columnOEBTechPkg34;
            private global::System.Data.DataColumn columnOEBTechPkg35;
            private global::System.Data.DataColumn columnOEBTechPkg36;
            private global::System.Data.DataColumn columnOEBTechPkg37;
            private global::System.Data.DataColumn columnOEBTechPkg38;
            private global::System.Data.DataColumn columnOEBTechPkg39;
            private global::System.Data.DataColumn columnOEBTechPkg40;
            private global::System.Data.DataColumn columnOEBTechPkg41;
            private global::System.Data.DataColumn columnOEBTechPkg42;
            private global::System.Data.DataColumn columnOEBTechPkg43;
            private global::System.Data.DataColumn columnOEBTechPkg44;
            private global::System.Data.DataColumn columnOEBTechPkg45;
            private global::System.Data.DataColumn columnOEBTechPkg46;
            private global::System.Data.DataColumn columnOEBTechPkg47;
            private global::System.Data.DataColumn columnOEBTechPkg48;
            private global::System.Data.DataColumn columnOEBTechPkg49;
            private global::System.Data.DataColumn columnOEBTechPkg50;
            /// <summary>
            /// Tech fields for CCMVehicle run from Tech0 to Tech48, forty-nine in all, two fewer
            /// than in Vehicle.
            /// </summary>
            private global::System.Data.DataColumn columnTech0;
            private global::System.Data.DataColumn columnTech1;
            private global::System.Data.DataColumn columnTech2;
            private global::System.Data.DataColumn columnTech3;
            private global::System.Data.DataColumn columnTech4;
            private global::System.Data.DataColumn columnTech5;
            private global::System.Data.DataColumn columnTech6;
            private global::System.Data.DataColumn columnTech7;
            private global::System.Data.DataColumn columnTech8;
            private global::System.Data.DataColumn columnTech9;
            private global::System.Data.DataColumn columnTech10;
            private global::System.Data.DataColumn columnTech11;
            private global::System.Data.DataColumn columnTech12;
            private global::System.Data.DataColumn columnTech13;
            private global::System.Data.DataColumn columnTech14;
            private global::System.Data.DataColumn columnTech15;
            private global::System.Data.DataColumn columnTech16;
            private global::System.Data.DataColumn columnTech17;
            private global::System.Data.DataColumn columnTech18;
            private global::System.Data.DataColumn columnTech19;
            private global::System.Data.DataColumn columnTech20;
            private global::System.Data.DataColumn columnTech21;
            private global::System.Data.DataColumn columnTech22;
            private global::System.Data.DataColumn columnTech23;
            private global::System.Data.DataColumn columnTech24;
            private global::System.Data.DataColumn columnTech25;
            private global::System.Data.DataColumn columnTech26;
            private global::System.Data.DataColumn columnTech27;
            private global::System.Data.DataColumn columnTech28;
            private global::System.Data.DataColumn columnTech29;
            private global::System.Data.DataColumn columnTech30;
            private global::System.Data.DataColumn columnTech31;
            private global::System.Data.DataColumn columnTech32;
            private global::System.Data.DataColumn columnTech33;
            private global::System.Data.DataColumn columnTech34;
            private global::System.Data.DataColumn columnTech35;
            private global::System.Data.DataColumn columnTech36;
            private global::System.Data.DataColumn columnTech37;
            private global::System.Data.DataColumn columnTech38;
            private global::System.Data.DataColumn columnTech39;
            private global::System.Data.DataColumn columnTech40;
            private global::System.Data.DataColumn columnTech41;
            private global::System.Data.DataColumn columnTech42;
            private global::System.Data.DataColumn columnTech43;
            private global::System.Data.DataColumn columnTech44;
            private global::System.Data.DataColumn columnTech45;
            private global::System.Data.DataColumn columnTech46;
            private global::System.Data.DataColumn columnTech47;
            /// <summary>
            /// Last CCMVehicle column field: 237 in all, 38 descriptive, 150 pack and 49 Tech
            /// fields.
            /// </summary>
            private global::System.Data.DataColumn columnTech48;
            
            /// <summary>
            /// Sets the name CCMVehicle, which InitVars uses to find this table, then builds its
            /// columns between BeginInit and EndInit.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public CCMVehicleDataTable() {
                this.TableName = "CCMVehicle";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Makes every row of CCMVehicle a CCMVehicleRow, the row type carried by
            /// CCMVehicleRowChangeEvent.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new CCMVehicleRow(builder);
            }
            
            /// <summary>
            /// Reports CCMVehicleRow as the row class of this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(CCMVehicleRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class ScenarioDataTable : global::System.Data.TypedTableBase<ScenarioRow> {
            
            /// <summary>
            /// Only sets the table name; the columns and the ID primary key are added afterwards by
            /// VGHGDS.InitClass, so a ScenarioDataTable built outside VGHGDS has no columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public ScenarioDataTable() {
                this.TableName = "Scenario";
            }
            
            /// <summary>
            /// Makes every row of Scenario a ScenarioRow, which lets VehicleRow.ScenarioRow cast
            /// the parent row it finds.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ScenarioRow(builder);
            }
            
            /// <summary>
            /// Reports ScenarioRow as the row class of this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(ScenarioRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class VehicleTypeDataTable : global::System.Data.TypedTableBase<VehicleTypeRow> {
            
            /// <summary>
            /// Only sets the table name; typeNo and Name, with typeNo as key, are added by
            /// VGHGDS.InitClass.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public VehicleTypeDataTable() {
                this.TableName = "VehicleType";
            }
            
            /// <summary>
            /// Makes every row of VehicleType a VehicleTypeRow, which VehicleRow.VehicleTypeRow
            /// relies on for its cast.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new VehicleTypeRow(builder);
            }
            
            /// <summary>
            /// Reports VehicleTypeRow as the row class of this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(VehicleTypeRow);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class VehicleRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owning table, cast once in the constructor.
            /// </summary>
            private VehicleDataTable tableVehicle;
            
            /// <summary>
            /// Rows are built only through the table's NewRowFromBuilder, so this.Table is already
            /// a VehicleDataTable and the cast succeeds.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal VehicleRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableVehicle = ((VehicleDataTable)(this.Table));
            }
            
            /// <summary>
            /// Finds the Scenario row whose ID equals this row's ScenarioID through the
            /// Scenario_Vehicle relation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public ScenarioRow ScenarioRow {
                get {
                    // GetParentRow returns null when no Scenario row matches, which the relation
                    // allows because it was created without constraints.
                    return ((ScenarioRow)(this.GetParentRow(this.Table.ParentRelations["Scenario_Vehicle"])));
                }
            }
            
            /// <summary>
            /// Finds the VehicleType row whose typeNo equals this row's typeNo through the
            /// FK_VehicleType_Vehicle relation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public VehicleTypeRow VehicleTypeRow {
                get {
                    // The relation is looked up by name on each read; as with ScenarioRow, the
                    // result is null when no VehicleType row has a matching typeNo.
                    return ((VehicleTypeRow)(this.GetParentRow(this.Table.ParentRelations["FK_VehicleType_Vehicle"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class PlatformRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owning table, cast once in the constructor.
            /// </summary>
            private PlatformDataTable tablePlatform;
            
            /// <summary>
            /// Created through PlatformDataTable.NewRowFromBuilder, so the cast of this.Table
            /// holds.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal PlatformRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePlatform = ((PlatformDataTable)(this.Table));
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class CCMVehicleRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owning table, cast once in the constructor.
            /// </summary>
            private CCMVehicleDataTable tableCCMVehicle;
            
            /// <summary>
            /// Created through CCMVehicleDataTable.NewRowFromBuilder, so the cast of this.Table
            /// holds.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal CCMVehicleRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCCMVehicle = ((CCMVehicleDataTable)(this.Table));
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ScenarioRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Scenario rows hold no fields of their own; their values are read by column name from
            /// the columns VGHGDS.InitClass added.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal ScenarioRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class VehicleTypeRow : global::System.Data.DataRow {
            
            /// <summary>
            /// VehicleType rows hold no fields of their own; typeNo and Name are read by column
            /// name.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal VehicleTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
            }
        }
        
        /// <summary>
        /// Signature for handlers that receive a CCMVehicleRowChangeEvent with the changed row and
        /// the action taken on it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void CCMVehicleRowChangeEventHandler(object sender, CCMVehicleRowChangeEvent e);
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class CCMVehicleRowChangeEvent : global::System.EventArgs {
            
            /// <summary>
            /// The row the change applies to, fixed at construction.
            /// </summary>
            private CCMVehicleRow eventRow;
            
            /// <summary>
            /// What happened to the row, as a DataRowAction such as Add, Change or Delete.
            /// </summary>
            private global::System.Data.DataRowAction eventAction;
            
            /// <summary>
            /// Stores both values as given; nothing checks the row for null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public CCMVehicleRowChangeEvent(CCMVehicleRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            /// <summary>
            /// Returns the stored row unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public CCMVehicleRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            /// <summary>
            /// Returns the stored action unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
    }
}

#pragma warning restore 1591
