extern alias program;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using OleDbConnection = program::System.Data.OleDb.OleDbConnection;
using OleDbCommand = program::System.Data.OleDb.OleDbCommand;
using OleDbDataAdapter = program::System.Data.OleDb.OleDbDataAdapter;
using OleDbException = program::System.Data.OleDb.OleDbException;

namespace Tests
{
    /// <summary>
    /// The stand-in for the Jet Excel provider, the settings and the embedded images.
    /// </summary>
    public class InfraTests
    {
        private static DataTable Read(string file, string query)
        {
            DataSet ds = new DataSet();
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file
                + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1;\"");
            try
            {
                conn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand(query, conn);
                adapter.Fill(ds, "Temp");
            }
            finally
            {
                conn.Close();
            }
            return ds.Tables["Temp"];
        }

        private static string Workbook()
        {
            // Sheet Data: a header, two rows, an empty row, one more row, then formatted blank rows.
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet s = wb.CreateSheet("Data");
            object[][] rows = {
                new object[] { "ID", "Name", "Share" },
                new object[] { 12.0, "car", 0.5 },
                new object[] { 13.0, null, 1e-3 },
                new object[] { null, null, null },
                new object[] { 14.0, "truck", null },
            };
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = s.CreateRow(r);
                for (int c = 0; c < 3; c++)
                {
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
            s.CreateRow(8).CreateCell(1).SetCellValue("");
            string file = Path.Combine(Path.GetTempPath(), "infra-" + Guid.NewGuid().ToString("N") + ".xls");
            using (FileStream fs = File.Create(file)) wb.Write(fs);
            return file;
        }

        [Fact]
        public void OleDbStandInReadsSheetsAndRangesAsText()
        {
            string file = Workbook();
            try
            {
                DataTable dt = Read(file, "SELECT * FROM [Data$]");
                Assert.Equal(new[] { "ID", "Name", "Share" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName, dt.Columns[2].ColumnName });
                Assert.Equal(4, dt.Rows.Count);
                Assert.Equal("12", dt.Rows[0][0]);
                Assert.Equal("0.5", dt.Rows[0][2]);
                Assert.Equal("0.001", dt.Rows[1][2]);
                Assert.Equal(DBNull.Value, dt.Rows[1][1]);
                Assert.Equal(DBNull.Value, dt.Rows[2][0]);
                Assert.Equal("truck", dt.Rows[3][1]);

                dt = Read(file, "SELECT * FROM [Data$b2:b20]");
                Assert.Single(dt.Columns);
                Assert.Equal("car", dt.Columns[0].ColumnName);
                Assert.Equal(3, dt.Rows.Count);
                Assert.Equal("truck", dt.Rows[2][0]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OleDbStandInThrowsOleDbExceptionForMissingFileTextFileAndSheet()
        {
            string file = Workbook();
            string text = Path.ChangeExtension(file, ".txt");
            File.WriteAllText(text, "not a workbook");
            try
            {
                Assert.Throws<OleDbException>(() => Read(file + ".missing", "SELECT * FROM [Data$]"));
                Assert.Throws<OleDbException>(() => Read(text, "SELECT * FROM [Data$]"));
                Assert.Throws<OleDbException>(() => Read(file, "SELECT * FROM [Nothing$A1:B2]"));
            }
            finally
            {
                File.Delete(file);
                File.Delete(text);
            }
        }

        [Fact]
        public void SettingsSurviveSaveAndResourcesLoad()
        {
            // One switch saved; after a reload it and every other setting keep their values.
            var settings = program::ClientUI.Properties.Settings.Default;
            string old = settings.log_vhsteps;
            string output = settings.OutputDirectory, results = settings.log_results;
            settings.log_vhsteps = "y";
            settings.Save();
            settings.log_vhsteps = "n";
            settings.Reload();
            Assert.Equal("y", settings.log_vhsteps);
            Assert.Equal(output, settings.OutputDirectory);
            Assert.Equal(results, settings.log_results);
            settings.log_vhsteps = old;
            settings.Save();

            Assert.Equal(Color.FromArgb(0, 0, 255), program::ClientUI.Properties.Resources.blue_car.GetPixel(0, 0));
            ResourceManager rm = new ResourceManager("ClientUI.frmData", typeof(program::ClientUI.Properties.Resources).Assembly);
            Assert.IsType<Icon>(rm.GetObject("$this.Icon"));
            Assert.NotNull(rm.GetObject("mnuFOpen.Image") as Image);
        }
    }
}
