using GarlaRex.ControlFactory;
using PrivoLia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.EducationManagement.Transactions
{
    /// <summary>
    /// The header student's fee history for the academic year, read through the education
    /// procedure with GetFeeHistoryoftheStudent (the input as the screen's other student
    /// look-ups send it). The window opens at once; after OK the
    /// caller prints classList, the rows shown.
    /// </summary>
    public partial class FeeHistoryoftheStudentUC : UserControl
    {
        public CustomWindow cwin;
        public List<EducationManagementData> classList = new List<EducationManagementData>();

        public FeeHistoryoftheStudentUC(EducationManagementViewModel viewModel)
        {
            InitializeComponent();
            XElement dataXEle = new XElement("Student",
                                    new XElement("StudentData",
                                        new XAttribute("StudentId", viewModel._headerData.Student != null ? viewModel._headerData.Student.Id : 0),
                                        new XAttribute("AcademicYearId", viewModel._headerData.AcademicYear != null ? viewModel._headerData.AcademicYear.Id : 0),
                                        new XAttribute("AdmissionNo", viewModel._headerData.AdmissionNo ?? string.Empty)));
            List<object> rows = new TalleTor.Helpers.DataConnHelper().GetReportDataList(Convert.ToString(SPName.LandevelGLPCPL_EducationTrans), dataXEle, Convert.ToString(TransType.GetFeeHistoryoftheStudent), new EducationManagementData());
            if (rows != null)
                classList = rows.Cast<EducationManagementData>().ToList();
            dgHistory.ItemsSource = classList;
            cwin = new CustomWindow(this, "Print", "Close", "Fee History");
            cwin.ShowDialog();
        }
    }
}
