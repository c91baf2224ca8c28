using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using DataAccess;

namespace CCM
{
    /// <summary>
    /// The workbooks of a run besides the CCM's own output: the CCM input of a pass, the market
    /// workbook with the CCM's sales, and the summary over all scenarios of the run.
    /// </summary>
    public class ReporterXLS
    {
        // The columns of the CCM input that run_CCM reads.
        private static readonly string[] ccmInputColumns = { "IndexNo", "Manufacturer", "Model", "ClassId", "EPAClass",
            "fleetType", "FuelType", "Footprint", "BaselinePrice", "FE", "BaselineSales", "PredictedMPG",
            "IncrementalCost", "BaselineCO2", "FinalCO2" };

        /// <summary>
        /// Writes the pass's CCM input to &lt;pass folder&gt;&lt;name&gt;-NNN-CCM_Input.xls.
        /// </summary>
        public void generateCCMInputFile(string name, int cIteration)
        {
            DataTable input = CCMInterface.CCMInputData;
            if (input == null)
            {
                return;
            }
            HSSFWorkbook wb = new HSSFWorkbook();
            AddSheet(wb, "CCM Input", input, ccmInputColumns, 0);
            Save(wb, Scenario.scenarioPath + name + "-" + cIteration.ToString("000") + "-CCM_Input.xls", "CCM Input");
        }

        /// <summary>
        /// Writes the market workbook with the CCM's sales (the Vehicle sheet from CCMVehicle) to
        /// &lt;pass folder&gt;&lt;name&gt;-NNN-Market.xls; it loads as a market workbook again.
        /// </summary>
        public void createUpdatedMarketfile(string name, int cIteration)
        {
            VGHGDS ds = DataHandler.dsVGHG;
            HSSFWorkbook wb = new HSSFWorkbook();
            AddSheet(wb, "VehicleType", ds.VehicleType, null, 0);
            AddSheet(wb, "Vehicle", ds.CCMVehicle, ds.CCMVehicle.Columns.Cast<DataColumn>()
                .Select(c => c.ColumnName).Where(c => c != "ID").ToArray(), 0);
            AddSheet(wb, "Manufacturer", ds.Manufacturer, null, 0);
            AddSheet(wb, "FleetProtection", ds.FleetProtection, null, 0);
            AddSheet(wb, "Logit", ds.Logit, null, 0);
            Save(wb, Scenario.scenarioPath + name + "-" + cIteration.ToString("000") + "-Market.xls", "Market");
        }

        /// <summary>
        /// Writes Output\SummaryOutputResults.xls beside the program: sheet Summary with every row
        /// of the run, sheet Compare with the last pass of each scenario side by side.
        /// </summary>
        public void CompareOutput()
        {
            DataTable summary = Persistent.Summary.table;
            HSSFWorkbook wb = new HSSFWorkbook();
            AddSheet(wb, "Summary", summary, null, 0);

            List<string> scenarios = summary.Rows.Cast<DataRow>().Select(r => r["Scenario"].ToString()).Distinct().ToList();
            DataTable compare = new DataTable("Compare");
            compare.Columns.Add("Manufacturer", typeof(string));
            compare.Columns.Add("FleetType", typeof(string));
            compare.Columns.Add("Cycle", typeof(int));
            foreach (string s in scenarios)
            {
                compare.Columns.Add(s + " Target", typeof(double));
                compare.Columns.Add(s + " Co2After", typeof(double));
                compare.Columns.Add(s + " TechCost", typeof(double));
            }
            Dictionary<string, DataRow> lines = new Dictionary<string, DataRow>();
            foreach (string s in scenarios)
            {
                DataRow[] rows = summary.Rows.Cast<DataRow>().Where(r => r["Scenario"].ToString() == s).ToArray();
                int last = rows.Max(r => Convert.ToInt32(r["Iteration"]));
                foreach (DataRow r in rows.Where(r => Convert.ToInt32(r["Iteration"]) == last))
                {
                    string key = r["Manufacturer"] + "\t" + r["FleetType"] + "\t" + r["Cycle"];
                    DataRow line;
                    if (!lines.TryGetValue(key, out line))
                    {
                        line = compare.NewRow();
                        line["Manufacturer"] = r["Manufacturer"];
                        line["FleetType"] = r["FleetType"];
                        line["Cycle"] = r["Cycle"];
                        compare.Rows.Add(line);
                        lines[key] = line;
                    }
                    line[s + " Target"] = r["Target"];
                    line[s + " Co2After"] = r["Co2After"];
                    line[s + " TechCost"] = r["TechCost"];
                }
            }
            AddSheet(wb, "Compare", compare, null, 0);
            // The program's folder, as frmData's outputPath (Application.StartupPath) in the program.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Output");
            Directory.CreateDirectory(folder);
            Save(wb, Path.Combine(folder, "SummaryOutputResults.xls"), "Scenario Summary");
        }

        /// <summary>
        /// Adds a sheet holding the columns of the table (all when columns is null), a header row
        /// of column names at firstRow and one row per table row below it.
        /// </summary>
        internal static HSSFSheet AddSheet(HSSFWorkbook wb, string sheetName, DataTable table, string[] columns, int firstRow)
        {
            if (columns == null)
            {
                columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            }
            HSSFSheet sheet = (HSSFSheet)wb.CreateSheet(sheetName);
            HSSFFont bold = (HSSFFont)wb.CreateFont();
            bold.Boldweight = (short)FontBoldWeight.Bold;
            HSSFCellStyle headerStyle = (HSSFCellStyle)wb.CreateCellStyle();
            headerStyle.SetFont(bold);

            HSSFRow header = (HSSFRow)sheet.CreateRow(firstRow);
            for (int j = 0; j < columns.Length; j++)
            {
                HSSFCell cell = (HSSFCell)header.CreateCell(j);
                cell.SetCellValue(columns[j]);
                cell.CellStyle = headerStyle;
            }
            int i = firstRow + 1;
            foreach (DataRow row in table.Rows)
            {
                HSSFRow line = (HSSFRow)sheet.CreateRow(i++);
                for (int j = 0; j < columns.Length; j++)
                {
                    object value = row[columns[j]];
                    double d;
                    if (value == DBNull.Value)
                    {
                        continue;
                    }
                    else if (value is bool)
                    {
                        line.CreateCell(j).SetCellValue((bool)value);
                    }
                    else if (value is string)
                    {
                        // Numbers kept as text in the dataset are written as numbers.
                        if (double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                            line.CreateCell(j).SetCellValue(d);
                        else
                            line.CreateCell(j).SetCellValue((string)value);
                    }
                    else
                    {
                        d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        if (!double.IsNaN(d) && !double.IsInfinity(d))
                            line.CreateCell(j).SetCellValue(d);
                    }
                }
            }
            return sheet;
        }

        internal static void Save(HSSFWorkbook wb, string file, string subject)
        {
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = subject;
            wb.SummaryInformation = si;
            using (FileStream fileS = new FileStream(file, FileMode.Create))
            {
                wb.Write(fileS);
            }
        }
    }
}
