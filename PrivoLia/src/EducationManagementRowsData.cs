using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
    // Rows and totals of the education management screens (fee collection, student admission,
    // time tables, attendance), written from the members that EducationManagementViewModel uses.

    /// <summary>
    /// Fee totals of a fee collection: the sums of the lines' fee, late fee, payable, paid,
    /// discount and balance.
    /// </summary>
    public class EducationManagementFooterData : INotifyPropertyChanged
    {
        private EducationManagementViewModel _viewModel;
        public EducationManagementFooterData(EducationManagementViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private decimal feeAmount, lateFeeAmount, payableAmount, amountPaid, discount, balanceDue;
        public decimal FeeAmount { get { return feeAmount; } set { feeAmount = value; FirePropertyChanged("FeeAmount"); } }
        public decimal LateFeeAmount { get { return lateFeeAmount; } set { lateFeeAmount = value; FirePropertyChanged("LateFeeAmount"); } }
        public decimal PayableAmount { get { return payableAmount; } set { payableAmount = value; FirePropertyChanged("PayableAmount"); } }
        public decimal AmountPaid { get { return amountPaid; } set { amountPaid = value; FirePropertyChanged("AmountPaid"); } }
        public decimal Discount { get { return discount; } set { discount = value; FirePropertyChanged("Discount"); } }
        public decimal BalanceDue { get { return balanceDue; } set { balanceDue = value; FirePropertyChanged("BalanceDue"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A student of a bulk admission or fee assignment, with the fee components chosen for them.
    /// </summary>
    public class AssignFeeStructureStudentBodyData
    {
        public CommonMstData Student { get; set; } = new CommonMstData();
        public string RollNo { get; set; } = string.Empty;
        public string AdmissionNo { get; set; } = string.Empty;
        public int Status { get; set; }
        public List<SectionSelectionCommonMstData> FeeComponentsList { get; set; } = new List<SectionSelectionCommonMstData>();
    }

    /// <summary>
    /// A class, section and subject that a teacher's time table covers, or a fee line of it.
    /// </summary>
    public class AssignTimeTabletoTeacherClassSectionData
    {
        public CommonMstData Teacher { get; set; } = new CommonMstData();
        public CommonMstData Class { get; set; } = new CommonMstData();
        public CommonMstData Section { get; set; } = new CommonMstData();
        public CommonMstData Subject { get; set; } = new CommonMstData();
        public CommonMstData FeeStructure { get; set; } = new CommonMstData();
        public CommonMstData FeeComponent { get; set; } = new CommonMstData();
        public PartyMstData FeeAccount { get; set; } = new PartyMstData();
        public CommonMstData Reason { get; set; } = new CommonMstData();
        public DateTime DueDate { get; set; } = DateTime.Today;
        public decimal FeeAmount { get; set; }
        public int Status { get; set; }
        public string LineInfo { get; set; } = string.Empty;
    }

    /// <summary>
    /// A period of a class's time table (the time table screen fills it).
    /// </summary>
    public class AssignTimeTableToClasBodyData
    {
    }

    /// <summary>
    /// A period of a teacher's time table (the time table screen fills it).
    /// </summary>
    public class AssignTimeTabletoTeacherBodyData
    {
        // A day's row of the teacher time table: one cell per period (for an assigned period the
        // screen keeps class-section-subject, row number and teacher id in Period1 to Period3);
        // a cancelled cell keeps its colour, tooltip and the period it was bound to.
        public string WeekDays { get; set; } = string.Empty;
        public string Period1 { get; set; } = string.Empty;
        public string Period2 { get; set; } = string.Empty;
        public string Period3 { get; set; } = string.Empty;
        public string Period4 { get; set; } = string.Empty;
        public string Period5 { get; set; } = string.Empty;
        public string Period6 { get; set; } = string.Empty;
        public string Period7 { get; set; } = string.Empty;
        public string Period8 { get; set; } = string.Empty;
        public string Period9 { get; set; } = string.Empty;
        public string Period10 { get; set; } = string.Empty;
        public string Period11 { get; set; } = string.Empty;
        public string Period12 { get; set; } = string.Empty;
        public string Period13 { get; set; } = string.Empty;
        public string Period14 { get; set; } = string.Empty;
        public string Period15 { get; set; } = string.Empty;
        public string Color { get; set; } = string.Empty;
        public object ToolTip { get; set; }
        public string BindingMember { get; set; } = string.Empty;
    }

    /// <summary>
    /// A student with transport details for whom fee receivables are generated.
    /// </summary>
    public class GenearteFeeReceivablesStudents
    {
    }

    /// <summary>
    /// A document that an admission requires: its type, the scanned file and whether it was given
    /// (Select 1).
    /// </summary>
    public class RequiredDocumentsData
    {
        public CommonMstData DocumentType { get; set; } = new CommonMstData();
        public string ImagePath { get; set; } = string.Empty;
        public int Select { get; set; }
    }

    /// <summary>
    /// A student's manual attendance marks, fifteen per row, as the screen enters them.
    /// </summary>
    public class ManualAttendanceData
    {
        public string Attendance1 { get; set; } = string.Empty;
        public string Attendance2 { get; set; } = string.Empty;
        public string Attendance3 { get; set; } = string.Empty;
        public string Attendance4 { get; set; } = string.Empty;
        public string Attendance5 { get; set; } = string.Empty;
        public string Attendance6 { get; set; } = string.Empty;
        public string Attendance7 { get; set; } = string.Empty;
        public string Attendance8 { get; set; } = string.Empty;
        public string Attendance9 { get; set; } = string.Empty;
        public string Attendance10 { get; set; } = string.Empty;
        public string Attendance11 { get; set; } = string.Empty;
        public string Attendance12 { get; set; } = string.Empty;
        public string Attendance13 { get; set; } = string.Empty;
        public string Attendance14 { get; set; } = string.Empty;
        public string Attendance15 { get; set; } = string.Empty;
    }
}
