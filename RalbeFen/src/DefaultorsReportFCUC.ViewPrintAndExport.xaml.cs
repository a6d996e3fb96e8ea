/*
 * Arranges the report grid's columns into bands: a band of student details, then fee-component
 * bands. The bands come either from the fee components in the loaded rows or from a fixed
 * two-component layout with a totals band. Both band builders only add columns the grid already
 * has, so the grid's columns must exist before either is called. GetReportXelement turns the view
 * model's as-at date, user, academic year and checkbox choices into an XML options tree, sending
 * every available id wherever nothing narrower is chosen, and stores the ticked checkbox entries
 * in the class's selection fields as it goes. The print, print-design and export members hand the
 * grid, the summary data and option values to helper objects, and export turns any failure into an
 * empty string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using PrivoLia;
using DevExpress.Xpf.Grid;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DefaultorsReportFCUC.xaml
    /// </summary>
    public partial class DefaultorsReportFCUC : UserControl, IReportWithSMS
    {
        /// <summary>
        /// Adds the student band, then one band per fee component of the loaded rows (at most
        /// twelve), headed by the component's name as feeComponentWiseBalanceList matches it, with
        /// that component's F1..F12 columns.
        /// </summary>
        void AddGridControlBands()
        {
            // The student band has no header. Its columns follow the array's order, and a field
            // the grid lacks is skipped rather than failing, so the band holds only the columns
            // that are present.
            var band1 = new GridControlBand();
            foreach (var field in new[] { "Rno", "Date", "Branch", "AcademicYear", "AdmissionNo", "RollNo", "Student", "Father", "StdClass", "Section", "MobileNo" })
                if (dynamicReport.dgReport.Columns.GetColumnByFieldName(field) != null)
                    band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName(field));
            dynamicReport.tableView1.Grid.Bands.Add(band1);

            // i starts at zero and is raised before it is used, so the first component gets the F1
            // prefix.
            int i = 0;
            // The counter ties each component to its numbered column set. If components Tuition
            // and Bus first appear in that order in classList, Tuition gets F1DueDate..F1Balance
            // and Bus gets F2DueDate..F2Balance. Take(12) stops at F12, so a thirteenth component
            // gets no band.
            foreach (var feeComponent in classList.Select(x => x.FeeComponent).Distinct().Take(12))
            {
                i = i + 1;
                // Each band is headed by the component value itself, centred over its columns.
                var band = new GridControlBand() { Header = feeComponent, HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center };
                foreach (var field in new[] { "DueDate", "FeeAmount", "LateFee", "ReceivedAmount", "Disc", "CancelledAmount", "Balance" })
                    if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F" + i + field) != null)
                        band.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F" + i + field));
                // The band is added even when none of its F columns exist, which leaves a header
                // with no columns under it.
                dynamicReport.tableView1.Grid.Bands.Add(band);
            }
        }

        /// <summary>
        /// Builds a fixed layout. Band 2 always takes the F1 columns and band 3 the F2 columns,
        /// whatever components were loaded, and band 4 takes the unprefixed total columns. Unlike
        /// AddGridControlBands, no DueDate column is placed, and the late-fee total is looked up as
        /// LateFeeAmount rather than LateFee.
        /// </summary>
        void AddGridControlBandsByGC()
        {
            var band1 = new GridControlBand();

            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Rno") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Rno"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Date") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Date"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Branch") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Branch"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("AcademicYear") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("AcademicYear"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("AdmissionNo") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("AdmissionNo"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("RollNo") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("RollNo"));            
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Student") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Student"));                         
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Father") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Father"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("StdClass") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("StdClass"));            
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Section") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Section"));                       
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("MobileNo") != null)
                band1.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("MobileNo"));                    
            
            // The headers here are fixed text and do not come from the loaded fee components.
            var band2 = new GridControlBand() { Header = "Tution Fee" };

            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F1FeeAmount") != null)
                band2.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F1FeeAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F1LateFee") != null)
                band2.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F1LateFee"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F1ReceivedAmount") != null)
                band2.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F1ReceivedAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F1Disc") != null)
                band2.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F1Disc"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F1CancelledAmount") != null)
                band2.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F1CancelledAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F1Balance") != null)
                band2.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F1Balance"));

            var band3 = new GridControlBand() { Header = "Transportation Fee" };

            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F2FeeAmount") != null)
                band3.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F2FeeAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F2LateFee") != null)
                band3.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F2LateFee"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F2ReceivedAmount") != null)
                band3.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F2ReceivedAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F2Disc") != null)
                band3.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F2Disc"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F2CancelledAmount") != null)
                band3.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F2CancelledAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("F2Balance") != null)
                band3.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("F2Balance"));

            var band4 = new GridControlBand() { Header = "Total" };

            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("FeeAmount") != null)
                band4.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("FeeAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("LateFeeAmount") != null)
                band4.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("LateFeeAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("ReceivedAmount") != null)
                band4.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("ReceivedAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Disc") != null)
                band4.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Disc"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("CancelledAmount") != null)
                band4.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("CancelledAmount"));
            if (dynamicReport.dgReport.Columns.GetColumnByFieldName("Balance") != null)
                band4.Columns.Add(dynamicReport.dgReport.Columns.GetColumnByFieldName("Balance"));

            band2.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
            band3.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
            band4.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;

            // Bands are added left to right in this order, so student details come first and
            // totals last.
            dynamicReport.tableView1.Grid.Bands.Add(band1);
            dynamicReport.tableView1.Grid.Bands.Add(band2);
            dynamicReport.tableView1.Grid.Bands.Add(band3);
            dynamicReport.tableView1.Grid.Bands.Add(band4);

            (dynamicReport.tableView1 as TableView).AutoWidth = true;
            (dynamicReport.tableView1 as TableView).AutoWidth = false;
        }

        /// <summary>
        /// Returns a ReportData root holding one Options element. Its attributes carry the as-at
        /// date, the logged-in user id and the AllStudents flag. Each filter value becomes its own
        /// OptionsData child with a single id attribute, in the order academic years, classes,
        /// sections, then fee components.
        /// </summary>
        private XElement GetReportXelement()
        {
            XElement ele = new XElement("ReportData");
            XElement eleOptions = new XElement("Options",
                               new XAttribute("AsatDate", _viewModel._summaryData.AsAtDateAsString),
                               new XAttribute("UserId", LoginUserSession._userId),
                               new XAttribute("AllStudents", _viewModel._summaryData.AllStudents)
                               );

            // These fields are overwritten on every call, so they hold the checkbox state from the
            // most recent build.
            selClassesList = (from x in _viewModel.ComboCheckBoxClassesList where x.Selected == true select x).ToList<ReportSelectionCommonMstData>();
            selSectionsList = (from x in _viewModel.ComboCheckBoxSectionsList where x.Selected == true select x).ToList<ReportSelectionCommonMstData>();
            selFeeComponentsList = (from x in _viewModel.ComboCheckBoxFeeComList where x.Selected == true select x).ToList<ReportSelectionCommonMstData>();

            // A positive id means one academic year is chosen and only that id is sent. Zero or a
            // negative id sends every year in AcademicYearList instead.
            if (_viewModel._summaryData.StudentAcademicYear.Id > 0)
            {
                XElement eleYearOptions = new XElement("OptionsData", new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id));
                eleOptions.Add(eleYearOptions);
            }
            else
            {
                // With AcademicYearList holding ids 1 and 2, two OptionsData elements are added,
                // AcademicYearId 1 and AcademicYearId 2.
                foreach (CommonMstData _cmd in _viewModel.AcademicYearList)
                {
                    XElement eleYearOptions = new XElement("OptionsData", new XAttribute("AcademicYearId", _cmd.Id));
                    eleOptions.Add(eleYearOptions);
                }
            }

            // There are three cases. If nothing is ticked, every ClassList id is sent. If the
            // first checkbox entry is ticked, every ClassList id is sent whatever else is ticked.
            // Otherwise only the ticked entries go out, so ticking just ids 4 and 7 yields ClassId
            // 4 and ClassId 7. The [0] index is reached only when at least one entry is selected,
            // so the list is non-empty there.
            if (selClassesList != null && selClassesList.Count > 0)
            {
                if (_viewModel.ComboCheckBoxClassesList[0].Selected)
                {
                    // The ids here come from ClassList, not from the checkbox entries.
                    foreach (CommonMstData _cmd in _viewModel.ClassList)
                    {
                        XElement eleClassOptions = new XElement("OptionsData", new XAttribute("ClassId", _cmd.Id));
                        eleOptions.Add(eleClassOptions);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData _cmd in selClassesList)
                    {
                        XElement eleClassOptions = new XElement("OptionsData", new XAttribute("ClassId", _cmd.Id));
                        eleOptions.Add(eleClassOptions);
                    }
                }
            }
            else
            {
                foreach (CommonMstData _cmd in _viewModel.ClassList)
                {
                    XElement eleClassOptions = new XElement("OptionsData", new XAttribute("ClassId", _cmd.Id));
                    eleOptions.Add(eleClassOptions);
                }
            }

            // Sections follow the same three cases as classes, using SectionList and the section
            // checkboxes.
            if (selSectionsList != null && selSectionsList.Count > 0)
            {
                if (_viewModel.ComboCheckBoxSectionsList[0].Selected)
                {
                    foreach (CommonMstData _cmd in _viewModel.SectionList)
                    {
                        XElement eleSectionOptions = new XElement("OptionsData", new XAttribute("SectionId", _cmd.Id));
                        eleOptions.Add(eleSectionOptions);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData _cmd in selSectionsList)
                    {
                        XElement eleSectionOptions = new XElement("OptionsData", new XAttribute("SectionId", _cmd.Id));
                        eleOptions.Add(eleSectionOptions);
                    }
                }
            }
            else
            {
                foreach (CommonMstData _cmd in _viewModel.SectionList)
                {
                    XElement eleSectionOptions = new XElement("OptionsData", new XAttribute("SectionId", _cmd.Id));
                    eleOptions.Add(eleSectionOptions);
                }
            }

            int cFeeCnt = 0;
            // Fee components follow the same three cases, using FeeComList and the fee-component
            // checkboxes.
            if (selFeeComponentsList != null && selFeeComponentsList.Count > 0)
            {
                if (_viewModel.ComboCheckBoxFeeComList[0].Selected)
                {
                    foreach (CommonMstData _cmd in _viewModel.FeeComList)
                    {
                        cFeeCnt++;
                        XElement eleFeeComponentOptions = new XElement("OptionsData", new XAttribute("FeeComponentId", _cmd.Id));
                        eleOptions.Add(eleFeeComponentOptions);
                    }
                }
                else
                {
                    foreach (ReportSelectionCommonMstData _cmd in selFeeComponentsList)
                    {
                        cFeeCnt++;
                        XElement eleFeeComponentOptions = new XElement("OptionsData", new XAttribute("FeeComponentId", _cmd.Id));
                        eleOptions.Add(eleFeeComponentOptions);
                    }
                }
            }
            else
            {
                foreach (CommonMstData _cmd in _viewModel.FeeComList)
                {
                    cFeeCnt++;
                    XElement eleFeeComponentOptions = new XElement("OptionsData", new XAttribute("FeeComponentId", _cmd.Id));
                    eleOptions.Add(eleFeeComponentOptions);
                }
            }

            // Options is attached once all of its children are in place, and the caller gets the
            // whole tree rooted at ReportData.
            ele.Add(eleOptions);
            return ele;
        }


        #region --IReportWithSMS Members --

        #region --Properties --

        public int ReportID { get; set; }
        #endregion

        #region --Methods --

        /// <summary>
        /// Returns the constant 1 and reads no state. ViewReport likewise always returns true.
        /// </summary>
        public int ReportOptions()
        {
            return 1;

        }
        public bool ViewReport()
        {

            return true;
        }

        public void PrintDesign()
        {
            // The helper and the design call both get the view-mode string from PrintMode. The
            // three data arguments are newly constructed EduMgmtFeeManagementReportData instances.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.viewMode.ToString());
            pdh.PrintDesignProcess(new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(), new EduMgmtFeeManagementReportData(), PrintMode.viewMode.ToString());
        }

        public bool PrintReport()
        {
            // Returns the helper's result unchanged. The helper receives this control, the grid,
            // its column, formula and config XML, the summary data and spOptions.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);            
        }

        private List<EduMgmtFeeManagementReportData> filterList()
        {
            List<EduMgmtFeeManagementReportData> ToViewSource = new List<EduMgmtFeeManagementReportData>();
            for (int _i = 0; _i < dynamicReport.dgReport.VisibleRowCount; _i++)
            {
                ToViewSource.Add(dynamicReport.dgReport.GetRow(_i) as EduMgmtFeeManagementReportData);
            }
            return ToViewSource;

        }

        public string ExportReport()
        {
            // Any exception from updateSummary or from the export call is caught here, and the
            // caller gets an empty string instead of the exception.
            try
            {
                 // updateSummary runs first, so anything it sets is in place when the export reads
                 // _summaryDataSource and _summaryData.
                 updateSummary();
                // finalList is passed as the data to export, not the rows read back from the grid,
                // along with the menu item name and id for the export header.
                return ch.ExportReportWithHeaderandSummaryForListingReportForDefaultorsReport(dynamicReport, finalList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions, _menuItemId);
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #endregion
    }
}
