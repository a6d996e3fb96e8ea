/*
 * A WPF user control that shows tenth and twelfth qualifying exam details. The constructor copies
 * the twelve tenth and twelfth fields from the given data into a new object, binds that copy to
 * the header panel, and fills both medium-of-instruction combo boxes from one master-data type.
 * The caller's object is never the binding target.
 */
using GarlaRex.ControlFactory;
using PrivoLia;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Windows.Controls;
using ListHelper = TalleTor.Helpers.ListHelper;


namespace RalbeFen
{
    public partial class ECMQualifyingExamDetailsUC : UserControl
    {
        #region --- Variable declarations ---

        /// <summary>
        /// This is the header's data context; assigning a new instance later would not rebind
        /// spHeader.
        /// </summary>
        public QualifyingExamDetailsData _qualifyingExamDetailsData;

        #endregion

        #region --- Object declaration section ---

        private ListHelper lh;

        #endregion

        public ECMQualifyingExamDetailsUC(QualifyingExamDetailsData data)
        {
            // This must run first so that spHeader and both combos exist before they are used
            // below.
            InitializeComponent();
            lh = new ListHelper();
            // A null data argument throws on the first field copy below.
            _qualifyingExamDetailsData = new QualifyingExamDetailsData();
            //--- Header Details -----
            _qualifyingExamDetailsData.TenthBoardofEducation = data.TenthBoardofEducation;
            _qualifyingExamDetailsData.TenthMarksObtained = data.TenthMarksObtained;
            _qualifyingExamDetailsData.TenthMediumofInstruction = data.TenthMediumofInstruction;
            _qualifyingExamDetailsData.TenthNameoftheExamination = data.TenthNameoftheExamination;
            _qualifyingExamDetailsData.TenthRegisterNo = data.TenthRegisterNo;
            _qualifyingExamDetailsData.TenthYearofPass = data.TenthYearofPass;

            _qualifyingExamDetailsData.TwelthBoardofEducation = data.TwelthBoardofEducation;
            _qualifyingExamDetailsData.TwelthMarksObtained = data.TwelthMarksObtained;
            _qualifyingExamDetailsData.TwelthMediumofInstruction = data.TwelthMediumofInstruction;
            _qualifyingExamDetailsData.TwelthNameoftheExamination = data.TwelthNameoftheExamination;
            _qualifyingExamDetailsData.TwelthRegisterNo = data.TwelthRegisterNo;
            _qualifyingExamDetailsData.TwelthYearofPass = data.TwelthYearofPass;

            spHeader.DataContext = _qualifyingExamDetailsData;
            //--- Combo Source ---
            comboTenthMediumofInstruction.ItemsSource = lh.GetCommonMstDataList(MstTypeId.TeethinginMedium);
            // Both combos use the same master type, so tenth and twelfth offer the same choices.
            comboTwelthMediumofInstruction.ItemsSource = lh.GetCommonMstDataList(MstTypeId.TeethinginMedium);
        }
    }
}
