/*
 * Fills one static CCMData dataset, shared by every instance, either from Excel workbooks read
 * through Jet OLE DB or from DataTables passed in by the caller. Each workbook loader opens its
 * own connection and fills a named scratch table in that same dataset from a sheet range. It then
 * copies the cells by column position into the matching typed table as strings, skips rows whose
 * cells are all empty, and in its finally block drops the scratch table and closes the connection.
 * The table-based loaders instead map named source columns to named destination columns, usually
 * after filtering by scenario id or logit level. Both paths only append rows and never clear a
 * table first. The vehicle loaders read GlobalPar.NumCycles, so that value must be set before they
 * run, and ValidateManufacturers needs the Vehicle and Manufacturer tables loaded already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using Common;


namespace CCMDataAccess
{
    public class DataHandler
    {
        /// <summary>
        /// First half of the Jet 4.0 connection string; each loader places the workbook path,
        /// unquoted, directly after Data Source= and before connString2.
        /// </summary>
        private string connString1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        /// <summary>
        /// Ends the connection string with the Excel 8.0 extended properties wrapped in double
        /// quotes, because they contain semicolons. HDR=Yes makes the first row of every queried
        /// range supply column names rather than data, and IMEX=1 asks the driver to read
        /// mixed-type columns as text.
        /// </summary>
        private string connString2 = ";Extended Properties=" + '"' + "Excel 8.0;HDR=Yes;IMEX=1;" + '"';

        /// <summary>
        /// Holds no state of its own; every instance reads and writes the same static dataset.
        /// </summary>
        public DataHandler()
        {

        }




        /// <summary>
        /// Single dataset shared by all DataHandler instances and by readers of dsCCM. Every loader
        /// writes into it, including its temporary scratch tables, so loads running at the same
        /// time would work on the same tables.
        /// </summary>
        private static CCMData _dsCCM = new CCMData();
        /// <summary>
        /// Returns the shared instance itself, so callers see rows as soon as the loaders add them.
        /// </summary>
        public static CCMData dsCCM { get { return _dsCCM; } }

        #region FromFile

        /// <summary>
        /// Reads GlobalParameter A1:J2. With HDR=Yes, row 1 is the header, so at most one data row
        /// of ten columns is copied into GlobalPar. No header check is made here, unlike the
        /// Target, Vehicle, Fuel and VehicleUse loaders.
        /// </summary>
        public void LoadGlobalParTable(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            // A Jet sheet reference ends in $ and may carry a cell range; the range fixes how many
            // rows and columns can ever be read.
            string strQuery = "SELECT * FROM [GlobalParameter$A1:J2]";
            string tableName = "Temp";
            // Stays null until the scratch table has been looked up, which tells the finally block
            // whether there is a table to remove.
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "Temp";
                // Fill creates a scratch table named Temp inside the shared dataset. The Fuel and
                // VehicleUse loaders use the same name, which only works because each loader
                // removes the table in finally before the next call.
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                bool IsEmptyRow;
                int i = 0;
                // Copies by position: the n-th column of GlobalPar takes the n-th column of the
                // range. The sheet's column order must therefore match GlobalPar's, and GlobalPar
                // must not have more columns than the range holds, or the indexer throws.
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.GlobalPar.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.GlobalPar.Columns)
                    {
                        // ToString turns an empty cell (DBNull) into an empty string, so every
                        // value is stored as text and blank cells become "".
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        // The flag turns false on the first cell that holds text and stays false,
                        // so it is true only when all cells of the row are empty; for example,
                        // cells "", "5", "" leave it false from the second column on.
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    // Completely blank rows are dropped rather than added, which trims the empty
                    // spreadsheet lines that a fixed range picks up.
                    if (!IsEmptyRow)
                    {
                        _dsCCM.GlobalPar.Rows.Add(dr);
                    }
                }

            }
            finally
            {
                // Removing the scratch table restores the dataset's table list and frees the name
                // for the next loader. If Fill or the lookup failed, dt_foreExcel is still null
                // and nothing is removed.
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                // Runs whether the copy succeeded or threw.
                excelConn.Close();
            }

        }


        /// <summary>
        /// Reads Target A1:M20, a header plus up to 19 rows of 13 columns, the same count as the
        /// thirteen columns LoadTargetTableOmega fills. The first header cell must read "cycle" in
        /// any letter case; any other layout raises InvalidFileException, and finally still removes
        /// the scratch table.
        /// </summary>
        public void LoadTargetTable(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Target$A1:M20]";
            string tableName = "TargetTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "TargetTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];
                if (dt_foreExcel.Columns[0].ColumnName.ToLower() == "cycle")
                {
                    bool IsEmptyRow;
                    int i=0;
                    for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                    {
                        DataRow dr = _dsCCM.Target.NewRow();
                        IsEmptyRow = true;
                        i = 0;
                        foreach (DataColumn dc in _dsCCM.Target.Columns)
                        {
                            // A row whose first cell is empty gets no values at all, so IsEmptyRow
                            // stays true and the row is skipped even if later cells hold data. The
                            // test is repeated for each destination column, but it only ever looks
                            // at the first sheet cell.
                            if (!string.IsNullOrEmpty(dt_foreExcel.Rows[actrow][0].ToString()))
                            {
                                dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                                // i advances only when a value has been copied, so the positional
                                // mapping is the same as in the other loaders.
                                i++;
                                IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false;


                            }
                        }
                        if (!IsEmptyRow)
                        {

                            _dsCCM.Target.Rows.Add(dr);

                        }
                    }

                }
                else
                {
                    throw new InvalidFileException("Invalid data File.");
                }

            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }
        }

        /// <summary>
        /// Reads the Vehicle sheet after widening the Vehicle table with one set of per-cycle
        /// columns for each cycle from 2 up to GlobalPar.NumCycles. Rows are then copied by
        /// position, and the sheet is rejected unless its first header reads "veh id".
        /// </summary>
        public void LoadVehicleTable(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            // [Vehicle$] has no range, so the whole used area of the sheet is read and the number
            // of vehicles is not capped here.
            string strQuery = "SELECT * FROM [Vehicle$]";
            string tableName = "VehicleTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            // Only writes the cycle count to the console; it has no effect on the data.
            Console.Write("# of cycles: {0} ", GlobalPar.NumCycles);
            // Cycle 1 uses the base columns already in Vehicle, so the extra columns start at 2.
            // With NumCycles = 3, this adds BaselinePrice2, BaselineMPG2, BaselineSales2,
            // PredictedMPG2 and IncrementalCost2, then the same five with suffix 3: ten string
            // columns in that order. With NumCycles below 2 nothing is added.
            for (int i = 2; i <= GlobalPar.NumCycles; i++)
            {
                string veh_basePrice = "BaselinePrice";
                veh_basePrice += i;
                // The Contains checks add each column only once, so a repeated call with the same
                // cycle count leaves the schema unchanged.
                if (!_dsCCM.Vehicle.Columns.Contains(veh_basePrice))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_basePrice, typeof(string)));
                }
                string veh_baseMPG = "BaselineMPG";
                veh_baseMPG += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_baseMPG))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_baseMPG, typeof(string)));
                }
                string veh_baseSales = "BaselineSales";
                veh_baseSales += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_baseSales))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_baseSales, typeof(string)));
                }
                string veh_predMPG = "PredictedMPG";
                veh_predMPG += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_predMPG))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_predMPG, typeof(string)));
                }
                string veh_incCost = "IncrementalCost";
                veh_incCost += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_incCost))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_incCost, typeof(string)));
                }
            }
            
            // The columns above are added before the workbook is opened, so they stay on Vehicle
            // even if opening or reading fails.
            try
            {
                excelConn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "VehicleTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                if (dt_foreExcel.Columns[0].ColumnName.ToLower() == "veh id")
                {
                    bool IsEmptyRow;
                    int i=0;
                    for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                    {
                        DataRow dr = _dsCCM.Vehicle.NewRow();
                        IsEmptyRow = true;
                        i = 0;
                        // The per-cycle columns sit after the fixed columns, so the sheet must
                        // carry them in the same order, five per cycle, after its fixed columns. A
                        // sheet with fewer columns than the widened table makes the positional
                        // index throw.
                        foreach (DataColumn dc in _dsCCM.Vehicle.Columns)
                        {
                            dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                            i++;
                            IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                        }
                        if (!IsEmptyRow)
                        {
                            _dsCCM.Vehicle.Rows.Add(dr);
                        }
                    }
                }
                else
                { throw new InvalidFileException("Invalid Vehicle File."); }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads Logit A2:D21. Row 2 is the header, so up to 19 rows of four columns go into
        /// VehClass, matching the four columns LoadVehClassTableOmega fills. No header check is
        /// made.
        /// </summary>
        public void LoadVehClassTable(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Logit$A2:D21]";
            // LogitTemp is shared by the Lev2, Lev1, Lev0, Root and SlopeCheck loaders, which read
            // other blocks of the same Logit sheet; removal in finally keeps them from piling onto
            // one scratch table.
            string tableName = "LogitTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "LogitTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.VehClass.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.VehClass.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.VehClass.Rows.Add(dr);
                    }
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }


        /// <summary>
        /// Reads the Logit block B27:D36, with the header in row 27 and up to nine data rows of
        /// three columns, into Lev2.
        /// </summary>
        public void LoadVehLev2Table(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Logit$B27:D36]";
            string tableName = "LogitTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "LogitTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];
                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.Lev2.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.Lev2.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.Lev2.Rows.Add(dr);
                    }
                }

            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads Logit B40:D43, a header plus up to three rows of three columns, into Lev1.
        /// </summary>
        public void LoadVehLev1Table(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Logit$B40:D43]";
            string tableName = "LogitTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "LogitTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.Lev1.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.Lev1.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.Lev1.Rows.Add(dr);
                    }
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads Logit B45:D47, a header plus up to two rows of three columns, into Lev0.
        /// </summary>
        public void LoadVehLev0Table(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Logit$B45:D47]";
            string tableName = "LogitTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "LogitTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.Lev0.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.Lev0.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.Lev0.Rows.Add(dr);
                    }
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads Logit B50:C51, a header and a single two-column row, into Root.
        /// </summary>
        public void LoadVehRootTable(string filename)
        {
            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Logit$B50:C51]";
            string tableName = "LogitTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "LogitTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.Root.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.Root.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.Root.Rows.Add(dr);
                    }
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }


        /// <summary>
        /// Reads Fuel A1:U3, a header and up to two rows of 21 columns, into Fuel, after checking
        /// that the first header reads "fuel type". Twenty-one is the FuelType column plus the
        /// PriceYear1 to PriceYear20 columns that LoadFuelTableOmega fills.
        /// </summary>
        public void LoadFuelTable(string filename)
        {
            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Fuel$A1:U3]";
            string tableName = "Temp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();
               
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "Temp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];
                if (dt_foreExcel.Columns[0].ColumnName.ToLower() == "fuel type")
                {
                    bool IsEmptyRow;
                    int i=0;
                    for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                    {
                        DataRow dr = _dsCCM.Fuel.NewRow();
                        IsEmptyRow = true;
                        i = 0;
                        foreach (DataColumn dc in _dsCCM.Fuel.Columns)
                        {
                            dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                            i++;
                            IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                        }
                        if (!IsEmptyRow)
                        {
                            _dsCCM.Fuel.Rows.Add(dr);
                        }
                    }
                }
                else
                {
                    throw new InvalidFileException("Invalid data File.");
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads the whole used area of the VehicleUse sheet into VehicleUse and rejects the
        /// workbook unless the first header reads "age".
        /// </summary>
        public void LoadVehicleUseTable(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [VehicleUse$]";
            string tableName = "Temp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "Temp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];
                if(dt_foreExcel.Columns[0].ColumnName.ToLower()=="age")
                {
                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.VehicleUse.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.VehicleUse.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.VehicleUse.Rows.Add(dr);
                    }
                }
                 }
                else
                    {
                        throw new InvalidFileException("Invalid data File.");
                    }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }


        /// <summary>
        /// Reads column A of the Manufacturer sheet, rows 2 to 3000 below the header, into
        /// Manufacturer, so at most 2999 names are loaded. Blank cells in that range are dropped by
        /// the empty-row check.
        /// </summary>
        public void LoadManufacturerTable(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Manufacturer$A1:A3000]";
            string tableName = "MfrTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "MfrTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];

                bool IsEmptyRow;
                int i=0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.Manufacturer.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.Manufacturer.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        i++;
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.Manufacturer.Rows.Add(dr);
                    }
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads Logit K2:K51, a header at K2 and up to 49 cells, into SlopeCheck, and fails the
        /// load when any cell holds "ERR".
        /// </summary>
        public void LoadSlopeCheck(string filename)
        {

            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [Logit$k2:k51]";
            string tableName = "LogitTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "LogitTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];
                // Acts as a flag: it becomes "ERR" at the first matching cell and is never reset,
                // so one flagged cell anywhere fails the whole load.
                string result = ""; 
                bool IsEmptyRow;
                int i =0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.SlopeCheck.NewRow();
                    IsEmptyRow = true;
                     i = 0;
                    foreach (DataColumn dc in _dsCCM.SlopeCheck.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        // The comparison is exact and case-sensitive, so "err" or " ERR" does not
                        // count.
                        if (dt_foreExcel.Rows[actrow][i].ToString() == "ERR")
                        {
                            result = "ERR"; 
 
                        }
                        i++;
                        
                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false; 
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.SlopeCheck.Rows.Add(dr);
                    }
                }
                // The exception is raised only after the loop. By then every non-empty row,
                // flagged ones included, has already been added to SlopeCheck.
                if (result != "") 
                {

                    throw new InvalidFileException("Invalid slope parameters. Please check 'Logit'input sheet");
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }

        /// <summary>
        /// Reads InputValidation D1:D100, a header at D1 and up to 99 cells, and fails if any of
        /// those cells holds text. Rows are copied into SlopeCheck, the same destination
        /// LoadSlopeCheck uses, so both methods add to the same table.
        /// </summary>
        public void LoadInputValidation(string filename)
        {
            string connectionString = connString1 + filename + connString2;
            string strQuery = "SELECT * FROM [InputValidation$d1:d100]";
            string tableName = "InputTemp";
            DataTable dt_foreExcel=null;
            OleDbConnection excelConn = new OleDbConnection(connectionString);
            try
            {
                excelConn.Open();

                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(strQuery, excelConn);
                tableName = "InputTemp";
                adapter.Fill(_dsCCM, tableName);

                dt_foreExcel = _dsCCM.Tables[tableName];
                string result = ""; 
                bool IsEmptyRow;
                int i =0;
                for (int actrow = 0; actrow < dt_foreExcel.Rows.Count; actrow++)
                {
                    DataRow dr = _dsCCM.SlopeCheck.NewRow();
                    IsEmptyRow = true;
                    i = 0;
                    foreach (DataColumn dc in _dsCCM.SlopeCheck.Columns)
                    {
                        dr[dc.ColumnName] = dt_foreExcel.Rows[actrow][i].ToString();
                        // Unlike LoadSlopeCheck, any non-empty value counts; an empty cell reads
                        // as "" through DBNull.ToString and does not.
                        if (dt_foreExcel.Rows[actrow][i].ToString() != "")
                        {
                            result = "ERR";

                        }
                        i++;

                        IsEmptyRow = (string.IsNullOrEmpty(dr[dc.ColumnName].ToString())) ? IsEmptyRow : false;
                    }
                    if (!IsEmptyRow)
                    {
                        _dsCCM.SlopeCheck.Rows.Add(dr);
                    }
                }
                // Thrown after all rows are copied, so SlopeCheck already holds the message rows
                // when the caller catches the exception.
                if (result != "")
                {

                    throw new InvalidFileException("Invalid input file. Please check error messages in 'InputValidation' sheet");
                }
            }
            finally
            {
                if (dt_foreExcel != null)
                {
                    _dsCCM.Tables.Remove(tableName);
                }
                excelConn.Close();
            }

        }



        #endregion

        #region Omega based loading


        /// <summary>
        /// Builds the same widened Vehicle schema as LoadVehicleTable, then appends one row for
        /// each row of Omega_CCMVehicle, mapping source columns by name rather than by position.
        /// </summary>
        public void LoadVehicleTableOmega(DataTable Omega_CCMVehicle)
        {
            int i;
            for (i = 2; i <= GlobalPar.NumCycles; i++)
            {
                string veh_basePrice = "BaselinePrice";
                veh_basePrice += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_basePrice))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_basePrice, typeof(string)));
                }
                string veh_baseMPG = "BaselineMPG";
                veh_baseMPG += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_baseMPG))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_baseMPG, typeof(string)));
                }
                string veh_baseSales = "BaselineSales";
                veh_baseSales += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_baseSales))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_baseSales, typeof(string)));
                }
                string veh_predMPG = "PredictedMPG";
                veh_predMPG += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_predMPG))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_predMPG, typeof(string)));
                }
                string veh_incCost = "IncrementalCost";
                veh_incCost += i;
                if (!_dsCCM.Vehicle.Columns.Contains(veh_incCost))
                {
                    _dsCCM.Vehicle.Columns.Add(new DataColumn(veh_incCost, typeof(string)));
                }
            }

            // Only the cycle-1 base columns and the CO2 columns are filled, so the per-cycle
            // columns added above stay null for rows loaded this way. Every source row is added;
            // there is no empty-row filter.
            foreach (DataRow oDr in Omega_CCMVehicle.Rows)
            {
                DataRow dr = _dsCCM.Vehicle.NewRow();
                dr["VehId"] = oDr["IndexNo"];
                dr["Mfr"] = oDr["Manufacturer"];
                // NamePlate also takes the Manufacturer value, so both columns hold the same text.
                dr["NamePlate"] = oDr["Manufacturer"];
                dr["Model"] = oDr["Model"];
                // int.Parse throws FormatException when ClassId is empty or not an integer,
                // stopping the load with the earlier rows already added.
                dr["ClassId"] = int.Parse(oDr["ClassId"].ToString());
                dr["EPAClass"] = oDr["EPAClass"];
                dr["FleetType"] = oDr["fleetType"];
                dr["FuelType"] = oDr["FuelType"];
                dr["FootPrint"] = oDr["Footprint"];
                dr["BaselinePrice"] = oDr["BaselinePrice"];
                // The baseline MPG comes from the source column FE.
                dr["BaselineMPG"] = oDr["FE"];
                dr["BaselineSales"] = oDr["BaselineSales"];
                dr["PredictedMPG"] = oDr["PredictedMPG"];
                dr["IncrementalCost"] = oDr["IncrementalCost"];
                dr["BaselineCO2"] = oDr["BaselineCO2"];
                dr["FinalCO2"] = oDr["FinalCO2"];
                _dsCCM.Vehicle.Rows.Add(dr);
            }
        }


        /// <summary>
        /// Compares the distinct names in the Manufacturer table with the distinct Mfr values in
        /// Vehicle and reports each Manufacturer name that has no vehicle. It only reports and
        /// never throws. Vehicle manufacturers that are missing from the Manufacturer table are not
        /// checked.
        /// </summary>
        public void ValidateManufacturers()
        {
            // DefaultView is used, so a RowFilter set on it elsewhere would limit which vehicles
            // take part.
            DataView Views = _dsCCM.Tables["Vehicle"].DefaultView;

            // ToTable(true, ...) removes exact duplicates only; names that differ in case or
            // spacing stay separate here, but they are matched below after lowering and trimming.
            DataTable distinctValues = Views.ToTable(true, "Mfr");

            DataView ViewsMfr = _dsCCM.Tables["Manufacturer"].DefaultView;

            DataTable distinctValuesMFR = ViewsMfr.ToTable(true, "MfrName");

            //Look for manufacturers present in the Manufacturer file that are not present in the Vehicle file
            foreach (DataRow drow in distinctValuesMFR.Rows)
            {
                bool manufFound = false; 
                foreach (DataRow dr in distinctValues.Rows)
	            {
                    // Both names are lowered and trimmed before comparing, so " ABC" in one table
                    // matches "abc" in the other.
                    string mfrSheetName = drow[0].ToString().ToLower().Trim(); 
                    string vehicleSheetMfr = dr[0].ToString().ToLower().Trim();
                    if (mfrSheetName == vehicleSheetMfr)
                    {
                        manufFound = true; 
                        // Stops at the first match; in the worst case each Manufacturer name is
                        // compared with every distinct vehicle name.
                        break;
                    }
	            }
                
                if (!manufFound)
                {
                    // The name is logged as it appears in the Manufacturer table, before lowering
                    // and trimming.
                    TraceLogger.l.TraceError("CCM: Manufacturer " + drow[0] + " listed in Manufacturer sheet is not found in Vehicle sheet.");                    
                 }
            } 
        }

        /// <summary>
        /// Appends one GlobalPar row for each Omega_Economics row whose ScenarioID equals sn_id,
        /// and labels each row with scenarioName. With no matching row nothing is added.
        /// </summary>
        public void LoadGlobalParTableOmega(string scenarioName, int sn_id, DataTable Omega_Economics)
        {

            string strCriteria = "ScenarioID = " + sn_id.ToString();
            DataRow[] Array_Omega_Economics = Omega_Economics.Select(strCriteria);

            foreach (DataRow odr in Array_Omega_Economics)
            {
                DataRow dr = _dsCCM.GlobalPar.NewRow();
                dr["ScenarioName"] = scenarioName;
                dr["PayPeriod"] = odr["PayPeriod"];
                dr["DiscountRate"] = odr["DiscountRate"];
                // OnRoadDiscount is taken from the source column Gap.
                dr["OnRoadDiscount"] = odr["Gap"];
                dr["MarketSize1"] = odr["MarketSize"];
                // Only MarketSize1 has a source; the other three are set to empty strings, the
                // same text the workbook loader stores for blank cells.
                dr["MarketSize2"] = "";
                dr["MarketSize3"] = "";
                dr["MarketSize4"] = "";
                _dsCCM.GlobalPar.Rows.Add(dr);
            }
        }
       

        /// <summary>
        /// Appends every Omega_Target row for scenario sn_id to Target. The L and H columns for
        /// cars and trucks come from the CLConstraint, CHConstraint, TLConstraint and THConstraint
        /// source columns, and the Trk columns feed the Truck columns.
        /// </summary>
        public void LoadTargetTableOmega(int sn_id, DataTable Omega_Target)
        {
            string strCriteria = "ScenarioID = " + sn_id.ToString();
            DataRow[] Array_Omega_Target = Omega_Target.Select(strCriteria);

            foreach (DataRow odr in Array_Omega_Target)
            {
                DataRow dr = _dsCCM.Target.NewRow();
                dr["Cycle"] = odr["Cycle"];
                dr["CarA"] = odr["CarA"];
                dr["CarB"] = odr["CarB"];
                dr["CarC"] = odr["CarC"];
                dr["CarD"] = odr["CarD"];
                dr["CarL"] = odr["CLConstraint"];
                dr["CarH"] = odr["CHConstraint"];
                dr["TruckA"] = odr["TrkA"];
                dr["TruckB"] = odr["TrkB"];
                dr["TruckC"] = odr["TrkC"];
                dr["TruckD"] = odr["TrkD"];
                dr["TruckL"] = odr["TLConstraint"];
                dr["TruckH"] = odr["THConstraint"];
                _dsCCM.Target.Rows.Add(dr);
            }
        }


        /// <summary>
        /// The Omega logit table holds every level of the nesting tree in one table. This method
        /// and the next four each select one LevelType and store it in its own table: Level 4 goes
        /// to VehClass, 3 to Lev2, 2 to Lev1, 1 to Lev0 and 0 to Root.
        /// </summary>
        public void LoadVehClassTableOmega(DataTable Omega_Logit)
        {
            string strCriteria = "LevelType = 'Level 4'";
            DataRow[] Array_Omega_Logit = Omega_Logit.Select(strCriteria);

            foreach (DataRow odr in Array_Omega_Logit)
            {
                DataRow dr = _dsCCM.VehClass.NewRow();
                dr["ClassId"] = odr["class"];
                dr["Name"] = odr["Name"];
                dr["Elasticity"] = odr["Elasticity"];
                // ParentCategory is the link to the parent level; for a class it is stored as
                // Lev2Id, the value LoadVehLev2TableOmega fills from the Name of Level 3 rows.
                dr["Lev2Id"] = odr["ParentCategory"];
                _dsCCM.VehClass.Rows.Add(dr);
            }
        }


        public void LoadVehLev2TableOmega(DataTable Omega_Logit)
        {
            string strCriteria = "LevelType = 'Level 3'";
            DataRow[] Array_Omega_Logit = Omega_Logit.Select(strCriteria);

            foreach (DataRow odr in Array_Omega_Logit)
            {
                DataRow dr = _dsCCM.Lev2.NewRow();
                // The level's own Name becomes its id, the value that Level 4 rows carry in
                // ParentCategory.
                dr["Lev2Id"] = odr["Name"];
                dr["Elasticity"] = odr["Elasticity"];
                dr["Lev1Id"] = odr["ParentCategory"];
                _dsCCM.Lev2.Rows.Add(dr);
            }
        }


        public void LoadVehLev1TableOmega(DataTable Omega_Logit)
        {
            string strCriteria = "LevelType = 'Level 2'";
            DataRow[] Array_Omega_Logit = Omega_Logit.Select(strCriteria);

            foreach (DataRow odr in Array_Omega_Logit)
            {
                DataRow dr = _dsCCM.Lev1.NewRow();
                dr["Lev1Id"] = odr["Name"];
                dr["Elasticity"] = odr["Elasticity"];
                // ParentCategory links each Level 2 row to a Level 1 Name, which is stored as
                // Lev0Id.
                dr["Lev0Id"] = odr["ParentCategory"];
                _dsCCM.Lev1.Rows.Add(dr);
            }
        }

        public void LoadVehLev0TableOmega(DataTable Omega_Logit)
        {
            string strCriteria = "LevelType = 'Level 1'";
            DataRow[] Array_Omega_Logit = Omega_Logit.Select(strCriteria);
            foreach (DataRow odr in Array_Omega_Logit)
            {
                DataRow dr = _dsCCM.Lev0.NewRow();
                dr["Lev0Id"] = odr["Name"];
                dr["Elasticity"] = odr["Elasticity"];
                // Level 1 rows point to their Level 0 parent through RootId.
                dr["RootId"] = odr["ParentCategory"];
                _dsCCM.Lev0.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Level 0 rows form the top of the tree, so they carry no parent column; the workbook path
        /// reads at most one such row from Logit B50:C51.
        /// </summary>
        public void LoadVehRootTableOmega(DataTable Omega_Logit)
        {
            string strCriteria = "LevelType = 'Level 0'";
            DataRow[] Array_Omega_Logit = Omega_Logit.Select(strCriteria);

            foreach (DataRow odr in Array_Omega_Logit)
            {
                DataRow dr = _dsCCM.Root.NewRow();
                dr["RootId"] = odr["Name"];
                dr["Elasticity"] = odr["Elasticity"];
                _dsCCM.Root.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Copies every Omega_Fuel row into Fuel, twenty yearly prices per fuel type, without any
        /// scenario filter.
        /// </summary>
        public void LoadFuelTableOmega(DataTable Omega_Fuel)
        {
            foreach (DataRow odr in Omega_Fuel.Rows)
            {
                DataRow dr = _dsCCM.Fuel.NewRow();
                dr["FuelType"] = odr["FuelType"];
                dr["PriceYear1"] = odr["PriceYear1"];
                dr["PriceYear2"] = odr["PriceYear2"];
                dr["PriceYear3"] = odr["PriceYear3"];
                dr["PriceYear4"] = odr["PriceYear4"];
                dr["PriceYear5"] = odr["PriceYear5"];
                dr["PriceYear6"] = odr["PriceYear6"];
                dr["PriceYear7"] = odr["PriceYear7"];
                dr["PriceYear8"] = odr["PriceYear8"];
                dr["PriceYear9"] = odr["PriceYear9"];
                dr["PriceYear10"] = odr["PriceYear10"];
                dr["PriceYear11"] = odr["PriceYear11"];
                dr["PriceYear12"] = odr["PriceYear12"];
                dr["PriceYear13"] = odr["PriceYear13"];
                dr["PriceYear14"] = odr["PriceYear14"];
                dr["PriceYear15"] = odr["PriceYear15"];
                dr["PriceYear16"] = odr["PriceYear16"];
                dr["PriceYear17"] = odr["PriceYear17"];
                dr["PriceYear18"] = odr["PriceYear18"];
                dr["PriceYear19"] = odr["PriceYear19"];
                dr["PriceYear20"] = odr["PriceYear20"];

                _dsCCM.Fuel.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Copies every Omega_VehicleUse row into VehicleUse. The source Year value is stored as
        /// Age, the column the workbook loader checks as its first header.
        /// </summary>
        public void LoadVehicleUseTableOmega(DataTable Omega_VehicleUse)
        {
            foreach (DataRow odr in Omega_VehicleUse.Rows)
            {
                DataRow dr = _dsCCM.VehicleUse.NewRow();

                dr["Age"] = odr["Year"];
                dr["CarSVR"] = odr["CarSVR"];
                dr["TruckSVR"] = odr["TruckSVR"];
                dr["CarVMT"] = odr["CarVMT"];
                dr["TruckVMT"] = odr["TruckVMT"];
                _dsCCM.VehicleUse.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Builds the Manufacturer table from the distinct Manufacturer values of the given vehicle
        /// table. If the same table also fed LoadVehicleTableOmega, every name here also appears in
        /// Vehicle's Mfr column, so ValidateManufacturers reports nothing.
        /// </summary>
        public void LoadManufacturerTableOmega(DataTable Omega_Vehicle)
        {
            // ToTable(true, ...) on this view keeps one row for each exact Manufacturer value.
            DataView view = new DataView(Omega_Vehicle);
            DataTable selected = view.ToTable(true, "Manufacturer");


            foreach (DataRow odr in selected.Rows)
            {
                DataRow dr = _dsCCM.Manufacturer.NewRow();
                dr["MfrName"] = odr["Manufacturer"];
                _dsCCM.Manufacturer.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Adds exactly one IntermediateTarget row, taken from the first Omega_Target row for
        /// scenario sn_id; any further matching rows are ignored.
        /// </summary>
        public void LoadIntermediateTargetTableOmega(int sn_id, DataTable Omega_Target)
        {
            string strCriteria = "ScenarioID = " + sn_id.ToString();
            DataRow[] Array_Omega_Target = Omega_Target.Select(strCriteria);

            DataRow dr = _dsCCM.IntermediateTarget.NewRow();
            // If no row matches sn_id the array is empty, and indexing [0] throws
            // IndexOutOfRangeException before anything is added.
            dr["Cycle"] = Array_Omega_Target[0]["Cycle"];
            dr["TrgCar"] = Array_Omega_Target[0]["TrgCar"];
            dr["TrgTruck"] = Array_Omega_Target[0]["TrgTruck"];
            _dsCCM.IntermediateTarget.Rows.Add(dr);
             
        }

        #endregion
    }
}
