/*
 * Writes the results of one scenario iteration to disk twice: as an .xls workbook built with NPOI
 * and as a tab-separated text log. The workbook method first creates cell styles, then a "Raw
 * Output" sheet with one row per vehicle, then an "Aggregate Output" sheet whose rows compare
 * baseline and modelled values for the root node, each manufacturer, the three Lev1 groups, each
 * vehicle class and fleet footprints. Both methods read per-cycle arrays at indices 1 through
 * GlobalPar.NumCycles and build their file names the same way from the scenario name and
 * zero-padded iteration. The two methods share no state, so either can be called alone or in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.SS.UserModel;
using CCMDataAccess;
using System.IO;
using Common;


namespace CCM
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing carries over from one call to the next.
    /// </summary>
    public class CCMReporter
    {
        /// <summary>
        /// Write Excel output files		
        /// </summary>
        public static void GenerateCCMexcel(List<Vehicle> AllVehicles, Root RootNode, List<Manufacturer> AllMfrs, Lev1 Car, Lev1 Truck, Lev1 UltraLuxury, List<VehClass> AllVehClasses, string outputpath, string scenarioName, int currentIteration)
        {
            
            #region create an Excel file  

            // The whole workbook is built in memory and only written to disk by the FileStream at
            // the end, so an exception anywhere before that point leaves no partial .xls file
            // behind.
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            //create a entry of DocumentSummaryInformation
            DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
            // Sets the Company field of the file's document summary properties; it only shows in
            // the file's properties and never in any cell.
            dsi.Company = "DORDELOR";
            hssfworkbook.DocumentSummaryInformation = dsi;
            //create a entry of SummaryInformation
            SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
            si.Subject = "CCM Output";
            hssfworkbook.SummaryInformation = si;            

            // Sheets appear in the order they are created, so "Raw Output" is the first tab and
            // "Aggregate Output", created later, is the second.
            HSSFSheet sheet1 = (HSSFSheet)hssfworkbook.CreateSheet("Raw Output");

            #region define cell format styles

            // The data format object registers custom format strings with this workbook; GetFormat
            // returns the index of an existing format or adds a new one.
            HSSFDataFormat format = (HSSFDataFormat)hssfworkbook.CreateDataFormat();
            
            HSSFCellStyle priceStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            // The built-in "0" format shows whole numbers; it is reused for prices, sales, revenue
            // and cost cells. Only the display is rounded, and the stored value keeps its
            // fraction.
            priceStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0");

            HSSFCellStyle mpgStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            mpgStyle.DataFormat = format.GetFormat("0.0");

            HSSFCellStyle slopeStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            slopeStyle.DataFormat = format.GetFormat("0.000000");

            HSSFCellStyle percentStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            // Percent formats multiply the displayed value by 100, so the values written with them
            // must be fractions: a share of 0.012345 shows as 1.2345%, and a change of 0.0952
            // under the one-decimal format below shows as 9.5%.
            percentStyle.DataFormat = format.GetFormat("0.0000%");

            HSSFCellStyle percentStyle2 = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            percentStyle2.DataFormat = format.GetFormat("0.0%");
            
            // This italic, underlined 10-point font is used only by highlightStyle, which the
            // aggregate sheet applies to its section heading cells.
            HSSFFont titleFont = (HSSFFont)hssfworkbook.CreateFont();
            titleFont.IsItalic = true;
            titleFont.Underline = FontUnderlineType.Single; // single underline
            titleFont.FontHeightInPoints = 10;            
            HSSFCellStyle highlightStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            highlightStyle.SetFont(titleFont);            

            #endregion

            #region define header

            // j is the running column index shared by the header and every data row; each
            // CreateCell(j++) writes one cell and moves to the next column, so header and rows
            // line up only if both write cells in the same order.
            int j = 0;
            HSSFRow titleRow = (HSSFRow)sheet1.CreateRow(0);

            titleRow.CreateCell(j++).SetCellValue("vehicle ID");
            // Column width is given in 1/256 of a character, so 12 * 256 is 12 characters. The
            // call comes after j++, so it sets the width of column 1 ("manufacturer"). Each later
            // width call in this block likewise sizes the column whose label is written next.
            sheet1.SetColumnWidth(j, 12 * 256);
            titleRow.CreateCell(j++).SetCellValue("manufacturer");
            titleRow.CreateCell(j++).SetCellValue("nameplate");
            sheet1.SetColumnWidth(j, 18 * 256);
            titleRow.CreateCell(j++).SetCellValue("model");
            titleRow.CreateCell(j++).SetCellValue("fleet type");
            sheet1.SetColumnWidth(j, 12 * 256);
            titleRow.CreateCell(j++).SetCellValue("vehicle class");
            sheet1.SetColumnWidth(j, 20 * 256);
            titleRow.CreateCell(j++).SetCellValue("EPA class");
            sheet1.SetColumnWidth(j, 20 * 256);
            titleRow.CreateCell(j++).SetCellValue("generalized cost coefficient");
            titleRow.CreateCell(j++).SetCellValue("elasticity");

            // Per-cycle headers come in three blocks: the five baseline columns for every cycle,
            // then the six result columns for every cycle, then one sales change column per cycle.
            // The labels carry no cycle number. With NumCycles = 2 the header spans 9 fixed + 10 +
            // 12 + 2 columns, and the trailing blank cell lands at index 33.
            for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
            {
                string strBaselinePrice = "baseline price";
                string strBaselineMPG = "baseline mpg";
                string strBaselineSales = "baseline sales";
                string strBaselineShare = "baseline share";
                string strBaselineRevenue = "baseline revenue";

                // 128 * 38 = 4864 units, which is 19 characters wide.
                sheet1.SetColumnWidth(j, 128 * 38);
                titleRow.CreateCell(j++).SetCellValue(strBaselinePrice);
                sheet1.SetColumnWidth(j, 128 * 38);
                titleRow.CreateCell(j++).SetCellValue(strBaselineMPG);
                sheet1.SetColumnWidth(j, 128 * 38);
                titleRow.CreateCell(j++).SetCellValue(strBaselineSales);
                sheet1.SetColumnWidth(j, 128 * 38);
                titleRow.CreateCell(j++).SetCellValue(strBaselineShare);
                sheet1.SetColumnWidth(j, 21 * 256);
                titleRow.CreateCell(j++).SetCellValue(strBaselineRevenue);
            }

            for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
            {
                string strSales = "sales";
                string strShare = "share";
                string strMPG = "MPG";
                string strIncrementalCost = "Incremental Cost";
                string strNetPriceChange = "Net price change";
                string strRevenue = "revenue";

                sheet1.SetColumnWidth(j, 13 * 256);
                titleRow.CreateCell(j++).SetCellValue(strSales);
                sheet1.SetColumnWidth(j, 13 * 256);
                titleRow.CreateCell(j++).SetCellValue(strShare);
                sheet1.SetColumnWidth(j, 13 * 256);
                titleRow.CreateCell(j++).SetCellValue(strMPG);
                sheet1.SetColumnWidth(j, 22 * 256);
                titleRow.CreateCell(j++).SetCellValue(strIncrementalCost);
                sheet1.SetColumnWidth(j, 22 * 256);
                titleRow.CreateCell(j++).SetCellValue(strNetPriceChange);
                sheet1.SetColumnWidth(j, 15 * 256);
                titleRow.CreateCell(j++).SetCellValue(strRevenue);
            }

            for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
            {
                string strSalesChange = "SalesChange";
                sheet1.SetColumnWidth(j, 19 * 256);
                titleRow.CreateCell(j++).SetCellValue(strSalesChange);
            }

            // A trailing cell holding a single space closes the header; each data row ends with an
            // empty-string cell at the same column index.
            titleRow.CreateCell(j++).SetCellValue(" ");
            #endregion            
                      

            // Each vehicle row must write its cells in exactly the header's order, with all
            // baseline groups first, then all result groups, then the sales changes; reordering
            // either side shifts every later column.
            foreach (Vehicle item in AllVehicles)
            {
                j = 0;
                // The row number is the vehicle's position in the list plus one, which keeps the
                // header alone in row 0. The .xls format allows 65536 rows per sheet, so at most
                // 65535 vehicles fit.
                HSSFRow row = (HSSFRow)sheet1.CreateRow(AllVehicles.IndexOf(item) + 1);
                row.CreateCell(j++).SetCellValue(item.VehId);
                row.CreateCell(j++).SetCellValue(item.Mfr);
                row.CreateCell(j++).SetCellValue(item.NamePlate);
                row.CreateCell(j++).SetCellValue(item.Model);
                row.CreateCell(j++).SetCellValue(item.FleetType);
                row.CreateCell(j++).SetCellValue(item.ClassId);
                row.CreateCell(j++).SetCellValue(item.EPAclass);
                // The generalized cost coefficient is shown with six decimals, while the
                // elasticity in the next cell uses mpgStyle and shows one.
                HSSFCell cslope = (HSSFCell)row.CreateCell(j++);
                cslope.SetCellValue(item.PriceSlope);
                cslope.CellStyle = slopeStyle;
                HSSFCell celast = (HSSFCell)row.CreateCell(j++);
                celast.SetCellValue(item.RealElasticity);
                celast.CellStyle = mpgStyle;

                // All per-cycle arrays are read at indices 1 through NumCycles, so each must have
                // at least NumCycles + 1 elements; index 0 is never written. The .xls limit of 256
                // columns allows 9 + 12 * NumCycles + 1 cells per row, so at most NumCycles = 20.
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell cBaselinePrice = (HSSFCell)row.CreateCell(j++);
                    cBaselinePrice.SetCellValue(item.BaselinePrice[iCycle]);
                    cBaselinePrice.CellStyle = priceStyle;
                    HSSFCell cBaselineMPG = (HSSFCell)row.CreateCell(j++);
                    cBaselineMPG.SetCellValue(item.BaselineMPG[iCycle]);
                    cBaselineMPG.CellStyle = mpgStyle;
                    HSSFCell cBaselineSales = (HSSFCell)row.CreateCell(j++);
                    cBaselineSales.SetCellValue(item.BaselineSales[iCycle]);
                    cBaselineSales.CellStyle = priceStyle;
                    HSSFCell cBaselineShare = (HSSFCell)row.CreateCell(j++);
                    cBaselineShare.SetCellValue(item.BaselineShare[iCycle]);
                    cBaselineShare.CellStyle = percentStyle;
                    HSSFCell cBaselineRevenue = (HSSFCell)row.CreateCell(j++);
                    cBaselineRevenue.SetCellValue(item.BaselineRevenue[iCycle]);
                    cBaselineRevenue.CellStyle = priceStyle;
                }                
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell csales = (HSSFCell)row.CreateCell(j++);
                    csales.SetCellValue(item.Sales[iCycle]);
                    csales.CellStyle = priceStyle;
                    HSSFCell cshare = (HSSFCell)row.CreateCell(j++);
                    cshare.SetCellValue(item.Share[iCycle]);
                    cshare.CellStyle = percentStyle;
                    HSSFCell cmpg = (HSSFCell)row.CreateCell(j++);
                    cmpg.SetCellValue(item.MPG[iCycle]);
                    cmpg.CellStyle = mpgStyle;
                    // The RPE value fills the column headed "Incremental Cost".
                    HSSFCell cRPE = (HSSFCell)row.CreateCell(j++);
                    cRPE.SetCellValue(item.RPE[iCycle]);
                    cRPE.CellStyle = priceStyle;
                    HSSFCell cpricechange = (HSSFCell)row.CreateCell(j++);
                    cpricechange.SetCellValue(item.PriceChange[iCycle]);
                    cpricechange.CellStyle = priceStyle;
                    HSSFCell crevenue = (HSSFCell)row.CreateCell(j++);
                    crevenue.SetCellValue(item.Revenue[iCycle]);
                    crevenue.CellStyle = priceStyle;
                }
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    // The sales change is written with percentStyle2, so a fraction such as 0.05
                    // displays as 5.0%.
                    HSSFCell csaleschange = (HSSFCell)row.CreateCell(j++);
                    csaleschange.SetCellValue(item.SalesChange[iCycle]);
                    csaleschange.CellStyle = percentStyle2;
                }

                row.CreateCell(j++).SetCellValue("");    
            }

            #region declaration of some parameters
            // These locals are scratch values reused by every row of the aggregate sheet: each row
            // overwrites them before writing a cell.
            HSSFRow tmprow;
            j = 0;

            HSSFSheet sheet2 ;
            
            #region declare size of some cial variables

            double Salesratio;
            double MPGratio;
            double ratio;
            double Revenueratio;
            double ColDeltaCS;
            #endregion

            #endregion
            
            #region entries of aggregate file
            j = 0;

            sheet2 = (HSSFSheet)hssfworkbook.CreateSheet("Aggregate Output");

            // Widths: 15 * 1024 = 15360 units (60 characters) for the label column, 8.25 * 1024 =
            // 8448 units (33 characters) for columns 1 to 3, and 20 characters for columns 4 and
            // 5. Only these six columns get widths, which covers the label and the first cycle's
            // group; later cycles keep the default width.
            sheet2.SetColumnWidth(0,15 * 1024);
            sheet2.SetColumnWidth(1, (int)(8.25 * 1024));
            sheet2.SetColumnWidth(2, (int)(8.25 * 1024));
            sheet2.SetColumnWidth(3, (int)(8.25 * 1024));
            sheet2.SetColumnWidth(4, 5 * 1024);
            sheet2.SetColumnWidth(5, 5 * 1024);

            sheet2.AutoSizeColumn(0);
            sheet2.AutoSizeColumn(1);

            j = 0;

            // i is the next free row number on the aggregate sheet. Every section creates its rows
            // with CreateRow(i++), so rows are consecutive, and adding or removing a section
            // simply shifts all later rows.
            int i = 0;
            // The header row leaves column 0 empty, because later rows put their label there.
            HSSFRow tmprow1 = (HSSFRow)sheet2.CreateRow(i++);
            j = 1;
            {
                // Each cycle gets a group of five columns in this order, and every data row below,
                // apart from the two consumer surplus rows, writes five cells per cycle in the
                // same order. Cycle c therefore starts at column 1 + 5 * (c - 1); cycle 2, for
                // example, fills columns 6 to 10.
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    string title;
                    title = string.Empty;
                    title = "Baseline Sales, Baseline Tech";
                    tmprow1.CreateCell(j++).SetCellValue(title);
                    title = "Baseline Sales, OMEGA Tech";
                    tmprow1.CreateCell(j++).SetCellValue(title);
                    title = "CCM Sales, OMEGA Tech";
                    tmprow1.CreateCell(j++).SetCellValue(title);
                    title = "Change";
                    tmprow1.CreateCell(j++).SetCellValue(title);
                    title = "Percentage Change";
                    tmprow1.CreateCell(j++).SetCellValue(title);
                }

                // Section heading rows hold only their text in column 0, styled with
                // highlightStyle.
                HSSFRow csRow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                HSSFCell category1 = (HSSFCell)csRow.CreateCell(j++);
                category1.CellStyle = highlightStyle;
                category1.SetCellValue("Consumer Surplus, Total Sales, Revenue, Fleet MPG and Emissions");                

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Consumer Surplus Change Per Veh");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    // The two skipped columns leave the baseline columns of this cycle's group
                    // empty. The value then lands under "CCM Sales, OMEGA Tech", the third column
                    // of each five-column group, and the two change columns after it stay empty.
                    j++;
                    j++;
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.DeltaCS2[iCycle]);
                    j++;
                    j++;
                }

                // Total consumer surplus change uses the same placement as the per-vehicle row
                // above it, with one value per cycle in the third column of the group.
                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Total Consumer Surplus Change");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    j++;
                    j++;
                    HSSFCell cTotalCS = (HSSFCell)tmprow.CreateCell(j++);
                    cTotalCS.CellStyle = priceStyle;                    
                    cTotalCS.SetCellValue(RootNode.DeltaTotalCS[iCycle]);
                    j++;
                    j++;
                }


                // For sales rows the first two columns of a group both show BaselineSales, the
                // third shows the modelled Sales, and the change is modelled minus baseline, so it
                // is taken against the first column.
                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Total Sales");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.BaselineSales[iCycle]);

                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.BaselineSales[iCycle]);

                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.Sales[iCycle]);

                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    Salesratio = RootNode.Sales[iCycle] - RootNode.BaselineSales[iCycle];
                    ccsratio.SetCellValue(Salesratio);

                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    // The percentage change is the difference divided by the mean of the two
                    // values. With a baseline of 100 and sales of 110 it is 2 * 10 / 210 = 0.0952.
                    // The numerator is already double, so a zero sum gives NaN or infinity instead
                    // of throwing.
                    ratio = 2.0 * (RootNode.Sales[iCycle] - RootNode.BaselineSales[iCycle]) / (RootNode.Sales[iCycle] + RootNode.BaselineSales[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Predicted Industry Revenue");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.BaselineRevenue[iCycle]);
                    // Unlike the sales rows, the revenue row takes its second column from a
                    // separate revenue array instead of repeating the baseline.
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.OMEGARevenue[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(RootNode.Revenue[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    Revenueratio = RootNode.Revenue[iCycle] - RootNode.BaselineRevenue[iCycle];
                    ccsratio.SetCellValue(Revenueratio);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (RootNode.Revenue[iCycle] - RootNode.BaselineRevenue[iCycle]) / (RootNode.Revenue[iCycle] + RootNode.BaselineRevenue[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }


                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Predicted Harmonic Average MPG");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(RootNode.BaselineMeanMPG[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(RootNode.OMEGAMeanMPG[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(RootNode.MeanMPG[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    // MPGratio is reused here as the plain difference between the modelled and
                    // baseline mean MPG, written with one decimal.
                    MPGratio = RootNode.MeanMPG[iCycle] - RootNode.BaselineMeanMPG[iCycle];
                    ccsratio.SetCellValue(MPGratio);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (RootNode.MeanMPG[iCycle] - RootNode.BaselineMeanMPG[iCycle]) / (RootNode.MeanMPG[iCycle] + RootNode.BaselineMeanMPG[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Predicted Average CO2");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(RootNode.BaselineMeanCO2[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(RootNode.OMEGAMeanCO2[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(RootNode.MeanCO2[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    // The same scratch variable, MPGratio, now holds the CO2 difference; CO2
                    // values share the one-decimal mpgStyle.
                    MPGratio = RootNode.MeanCO2[iCycle] - RootNode.BaselineMeanCO2[iCycle];
                    ccsratio.SetCellValue(MPGratio);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (RootNode.MeanCO2[iCycle] - RootNode.BaselineMeanCO2[iCycle]) / (RootNode.MeanCO2[iCycle] + RootNode.BaselineMeanCO2[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }

                //create an empty row
                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                // Spacer rows put a single space in column 0 to keep a blank line between
                // sections.
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");

                csRow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                category1 = (HSSFCell)csRow.CreateCell(j++);
                category1.CellStyle = highlightStyle;
                category1.SetCellValue("Sales, Average MPG and Emissions of Each Manufacturer"); 
                // Manufacturers are sorted by Name each time a block is written. OrderBy returns a
                // new sequence and leaves AllMfrs unchanged, and it is stable, so all four
                // manufacturer blocks list names in the same order, with ties kept in list order.
                foreach (Manufacturer item in AllMfrs.OrderBy(x => x.Name))
                {

                    // Each manufacturer adds one row per block, so the position of every later
                    // section depends on the number of manufacturers.
                    tmprow = (HSSFRow)sheet2.CreateRow(i++);
                    j = 0;
                    tmprow.CreateCell(j++).SetCellValue(item.Name + " Sales");
                    for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                    {
                        HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        ccsratio.SetCellValue(item.BaselineSales[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        ccsratio.SetCellValue(item.BaselineSales[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        ccsratio.SetCellValue(item.Sales[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        Salesratio = item.Sales[iCycle] - item.BaselineSales[iCycle];
                        ccsratio.SetCellValue(Salesratio);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = percentStyle2;
                        ratio = 2.0 * (item.Sales[iCycle] - item.BaselineSales[iCycle]) / (item.Sales[iCycle] + item.BaselineSales[iCycle]);
                        ccsratio.SetCellValue(ratio);
                    }
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");

                foreach (Manufacturer item in AllMfrs.OrderBy(x => x.Name))
                {

                    tmprow = (HSSFRow)sheet2.CreateRow(i++);
                    j = 0;
                    tmprow.CreateCell(j++).SetCellValue(item.Name + " Average MPG");
                    for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                    {
                        HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.BaselineMeanMPG[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.OMEGAMeanMPG[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.MeanMPG[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        MPGratio = item.MeanMPG[iCycle] - item.BaselineMeanMPG[iCycle];
                        ccsratio.SetCellValue(MPGratio);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = percentStyle2;
                        ratio = 2.0 * (item.MeanMPG[iCycle] - item.BaselineMeanMPG[iCycle]) / (item.MeanMPG[iCycle] + item.BaselineMeanMPG[iCycle]);
                        ccsratio.SetCellValue(ratio);
                    }
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");
                foreach (Manufacturer item in AllMfrs.OrderBy(x => x.Name))
                {

                    tmprow = (HSSFRow)sheet2.CreateRow(i++);
                    j = 0;
                    tmprow.CreateCell(j++).SetCellValue(item.Name + " Average CO2");
                    for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                    {
                        HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.BaselineMeanCO2[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.OMEGAMeanCO2[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.MeanCO2[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        MPGratio = item.MeanCO2[iCycle] - item.BaselineMeanCO2[iCycle];
                        ccsratio.SetCellValue(MPGratio);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = percentStyle2;
                        ratio = 2.0 * (item.MeanCO2[iCycle] - item.BaselineMeanCO2[iCycle]) / (item.MeanCO2[iCycle] + item.BaselineMeanCO2[iCycle]);
                        ccsratio.SetCellValue(ratio);
                    }
                }


                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");
                foreach (Manufacturer item in AllMfrs.OrderBy(x => x.Name))
                {

                    tmprow = (HSSFRow)sheet2.CreateRow(i++);
                    j = 0;
                    // This row reads the VMT-weighted CO2 arrays, which are separate from the mean
                    // CO2 arrays used by the block above.
                    tmprow.CreateCell(j++).SetCellValue(item.Name + " VMT weighted Average CO2");
                    for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                    {
                        HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.BaselineVMTCO2[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.OMEGAVMTCO2[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.VMTCO2[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        MPGratio = item.VMTCO2[iCycle] - item.BaselineVMTCO2[iCycle];
                        ccsratio.SetCellValue(MPGratio);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = percentStyle2;
                        ratio = 2.0 * (item.VMTCO2[iCycle] - item.BaselineVMTCO2[iCycle]) / (item.VMTCO2[iCycle] + item.BaselineVMTCO2[iCycle]);
                        ccsratio.SetCellValue(ratio);
                    }
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");
                
                csRow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                category1 = (HSSFCell)csRow.CreateCell(j++);
                category1.CellStyle = highlightStyle;
                category1.SetCellValue("Sales of Passenger Vehicles,Cargo Vehicles, and Ultra Prestige");                

                // The three Lev1 arguments fill these rows in a fixed order: Car as passenger
                // vehicles, Truck as cargo vehicles, UltraLuxury as ultra prestige.
                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Passenger Vehicle Sales");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(Car.BaselineSales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(Car.BaselineSales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(Car.Sales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    Salesratio = Car.Sales[iCycle] - Car.BaselineSales[iCycle];
                    ccsratio.SetCellValue(Salesratio);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (Car.Sales[iCycle] - Car.BaselineSales[iCycle]) / (Car.Sales[iCycle] + Car.BaselineSales[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Cargo Vehicle Sales");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(Truck.BaselineSales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(Truck.BaselineSales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(Truck.Sales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    Salesratio = Truck.Sales[iCycle] - Truck.BaselineSales[iCycle];
                    ccsratio.SetCellValue(Salesratio);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (Truck.Sales[iCycle] - Truck.BaselineSales[iCycle]) / (Truck.Sales[iCycle] + Truck.BaselineSales[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Ultra Prestige Sales");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(UltraLuxury.BaselineSales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(UltraLuxury.BaselineSales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    ccsratio.SetCellValue(UltraLuxury.Sales[iCycle]);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = priceStyle;
                    Salesratio = UltraLuxury.Sales[iCycle] - UltraLuxury.BaselineSales[iCycle];
                    ccsratio.SetCellValue(Salesratio);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (UltraLuxury.Sales[iCycle] - UltraLuxury.BaselineSales[iCycle]) / (UltraLuxury.Sales[iCycle] + UltraLuxury.BaselineSales[iCycle]);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");

                csRow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                category1 = (HSSFCell)csRow.CreateCell(j++);
                category1.CellStyle = highlightStyle;
                category1.SetCellValue("Sales of Each Vehicle Class");
                // Vehicle classes appear in list order; unlike the manufacturers, they are not
                // sorted.
                foreach (VehClass item in AllVehClasses)
                {
                    tmprow = (HSSFRow)sheet2.CreateRow(i++);
                    j = 0;
                    tmprow.CreateCell(j++).SetCellValue(item.ClassName + " Sales");
                    for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                    {
                        HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        ccsratio.SetCellValue(item.BaselineSales[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        ccsratio.SetCellValue(item.BaselineSales[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        ccsratio.SetCellValue(item.Sales[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = priceStyle;
                        Salesratio = item.Sales[iCycle] - item.BaselineSales[iCycle];
                        ccsratio.SetCellValue(Salesratio);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = percentStyle2;
                        ratio = 2.0 * (item.Sales[iCycle] - item.BaselineSales[iCycle]) / (item.Sales[iCycle] + item.BaselineSales[iCycle]);
                        ccsratio.SetCellValue(ratio);
                    }
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");

                csRow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                category1 = (HSSFCell)csRow.CreateCell(j++);
                category1.CellStyle = highlightStyle;
                category1.SetCellValue("Weighted Average Footprint of Fleet, Passenger Vehicles, Cargo Vehicles and Ultra Prestige");                

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Fleet");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    // A new Lev2FootPrint is built for each cycle, so no result carries over
                    // between cycles. calculateFP must run before baseFP and FP are read. This
                    // overload takes only the vehicle list and fills the whole-fleet row.
                    Lev2FootPrint myFP = new Lev2FootPrint();
                    myFP.calculateFP(AllVehicles, iCycle);
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.FP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    // ColDeltaCS is reused here as the footprint difference, modelled minus
                    // baseline.
                    ColDeltaCS = myFP.FP - myFP.baseFP;
                    ccsratio.SetCellValue(ColDeltaCS);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (myFP.FP - myFP.baseFP) / (myFP.FP + myFP.baseFP);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Passenger Vehicle");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    Lev2FootPrint myFP = new Lev2FootPrint();
                    // This overload also takes a Lev1 group along with the full vehicle list; the
                    // rows below call it with Truck and UltraLuxury in turn.
                    myFP.calculateFP(Car, AllVehicles, iCycle);
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.FP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ColDeltaCS = myFP.FP - myFP.baseFP;
                    ccsratio.SetCellValue(ColDeltaCS);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (myFP.FP - myFP.baseFP) / (myFP.FP + myFP.baseFP);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Cargo Vehicle");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    Lev2FootPrint myFP = new Lev2FootPrint();
                    myFP.calculateFP(Truck, AllVehicles, iCycle);
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.FP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ColDeltaCS = myFP.FP - myFP.baseFP;
                    ccsratio.SetCellValue(ColDeltaCS);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (myFP.FP - myFP.baseFP) / (myFP.FP + myFP.baseFP);
                    ccsratio.SetCellValue(ratio);
                }

                tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue("Ultra Prestige");
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    Lev2FootPrint myFP = new Lev2FootPrint();
                    myFP.calculateFP(UltraLuxury, AllVehicles, iCycle);
                    HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.baseFP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ccsratio.SetCellValue(myFP.FP);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = mpgStyle;
                    ColDeltaCS = myFP.FP - myFP.baseFP;
                    ccsratio.SetCellValue(ColDeltaCS);
                    ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                    ccsratio.CellStyle = percentStyle2;
                    ratio = 2.0 * (myFP.FP - myFP.baseFP) / (myFP.FP + myFP.baseFP);
                    ccsratio.SetCellValue(ratio);
                }

                 tmprow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                tmprow.CreateCell(j++).SetCellValue(" ");

                csRow = (HSSFRow)sheet2.CreateRow(i++);
                j = 0;
                category1 = (HSSFCell)csRow.CreateCell(j++);
                category1.CellStyle = highlightStyle;
                category1.SetCellValue("Weighted Average Footprint of Each Vehicle Class");                

                // Class footprints come straight from each VehClass's own arrays, without calling
                // Lev2FootPrint.
                foreach (VehClass item in AllVehClasses)
                {
                    tmprow = (HSSFRow)sheet2.CreateRow(i++);
                    j = 0;
                    tmprow.CreateCell(j++).SetCellValue(item.ClassName);
                    for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                    {
                        HSSFCell ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.BaselineFootPrint[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.BaselineFootPrint[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ccsratio.SetCellValue(item.FootPrint[iCycle]);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = mpgStyle;
                        ColDeltaCS = item.FootPrint[iCycle] - item.BaselineFootPrint[iCycle];
                        ccsratio.SetCellValue(ColDeltaCS);
                        ccsratio = (HSSFCell)tmprow.CreateCell(j++);
                        ccsratio.CellStyle = percentStyle2;
                        ratio = 2.0 * (item.FootPrint[iCycle] - item.BaselineFootPrint[iCycle]) / (item.FootPrint[iCycle] + item.BaselineFootPrint[iCycle]);
                        ccsratio.SetCellValue(ratio);
                    }
                }               
            }

            #endregion
                        

            // The iteration is padded to at least three digits, so scenario "Base" at iteration 7
            // gives "Base-007-CCM_Output.xls". Reassigning the parameter changes only this
            // method's local copy, not the caller's string.
            scenarioName = scenarioName + "-" + currentIteration.ToString("000");
            string XlsFileName = outputpath + scenarioName + "-CCM_Output.xls";


            // FileMode.Create replaces any existing file of the same name, and the using block
            // disposes the stream even if Write throws.
            using (System.IO.FileStream fileS = new System.IO.FileStream(XlsFileName, FileMode.Create))
            {
                hssfworkbook.Write(fileS);
                fileS.Close();
            }
            #endregion
            
        }

        /// <summary>
        /// Write Text output files
        /// </summary>
        public static void GenerateCCMlog(List<Vehicle> AllVehicles, Root RootNode, List<Manufacturer> AllMfrs, Lev1 Car, Lev1 Truck, Lev1 UltraLuxury, List<VehClass> AllVehClasses, string outputpath, string scenarioName, int currentIteration)
        {

            // The log method builds its own Logger and shares nothing with the workbook method.
            Logger outlog = new Logger();
            //Write log file
            string msg = string.Empty;
            // The file name follows the same scenario-iteration pattern as the workbook but ends
            // in ".log", so both outputs of one iteration sit side by side in outputpath.
            string fn = scenarioName + "-" + currentIteration.ToString("000") + "-CCM_Output.log";

            outlog.file = outputpath + fn;
            // Clear is called before any write, so the header is the first thing written through
            // this logger.
            outlog.Clear();

            // The header names each per-cycle field once, while every vehicle line carries 9 + 12
            // * NumCycles tab-separated values, with the per-cycle blocks in the same order as the
            // Raw Output sheet.
            msg = "vehicle ID\tmanufacturer\tnameplate\tmodel\tfleet type\tvehicle class\tEPA class\tgeneralized cost coefficient\telasticity\tbaseline price\tbaseline mpg\tbaseline sales\tbaseline share\tbaseline revenue\tsales\tshare\tMPG\tIncremental Cost\tNet price change\trevenue\tSalesChange";

            outlog.WriteToTextFile(msg);

            foreach (Vehicle item in AllVehicles)
            {
                // Each vehicle line begins with a newline instead of ending with one, so line
                // breaks come from this prefix and the file does not end with an empty line.
                msg = (System.Environment.NewLine) + item.VehId;
                msg = msg + "\t" + item.Mfr;
                msg = msg + "\t" + item.NamePlate;
                msg = msg + "\t" + item.Model;
                msg = msg + "\t" + item.FleetType;
                msg = msg + "\t" + item.ClassId;
                msg = msg + "\t" + item.EPAclass;
                // Numbers go in through default string conversion, at full precision and with the
                // current culture's decimal separator; the workbook's cell styles, which only
                // change how values display, have no counterpart here.
                msg = msg + "\t" + item.PriceSlope;
                msg = msg + "\t" + item.RealElasticity;
                // The per-cycle blocks follow the same order as in the workbook: all baseline
                // groups, then all result groups, then the sales changes. Each array needs at
                // least NumCycles + 1 elements.
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    msg = msg + "\t" + item.BaselinePrice[iCycle];
                    msg = msg + "\t" + item.BaselineMPG[iCycle];
                    msg = msg + "\t" + item.BaselineSales[iCycle];
                    msg = msg + "\t" + item.BaselineShare[iCycle];
                    msg = msg + "\t" + item.BaselineRevenue[iCycle];
                }                
                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    msg = msg + "\t" + item.Sales[iCycle];
                    msg = msg + "\t" + item.Share[iCycle];
                    msg = msg + "\t" + item.MPG[iCycle];
                    msg = msg + "\t" + item.RPE[iCycle];
                    msg = msg + "\t" + item.PriceChange[iCycle];
                    msg = msg + "\t" + item.Revenue[iCycle];
                }

                for (int iCycle = 1; iCycle <= GlobalPar.NumCycles; iCycle++)
                {
                    msg = msg + "\t" + item.SalesChange[iCycle];
                }
                outlog.WriteToTextFile(msg);
            }
        }
    }

}
