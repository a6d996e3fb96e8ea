using PrivoLia.HospitalManagementModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The patient panel of the hospital screens (medicine sales and returns, final bill, patient
    /// search): a patient is found by registration id (Enter) or by master id, read from the
    /// patients' master procedure into the shared view model.
    /// </summary>
    public partial class HSPPatientsCommonWindowUC : UserControl
    {
        public HSPPatientsCommonWindowViewModel _viewModel;
        private HSPPatientCommonProperties _owner;
        private DataConnHelper dch;

        public HSPPatientsCommonWindowUC()
        {
            InitializeComponent();
            _viewModel = new HSPPatientsCommonWindowViewModel();
            dch = new DataConnHelper();
            DataContext = _viewModel.BasicInfoMstData;
        }

        /// <summary>
        /// The owner screen and three option flags (the flags are not used).
        /// </summary>
        public HSPPatientsCommonWindowUC(HSPPatientCommonProperties owner, int option1, int option2, int option3) : this()
        {
            _owner = owner;
        }

        public void GettingPatientsDataUsingMstId(long mstId)
        {
            GettingPatientsData(new XAttribute("MstId", mstId), TransType.GetPatientsData);
        }

        private void txtRegId_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !string.IsNullOrWhiteSpace(txtRegId.Text))
                GettingPatientsData(new XAttribute("RegId", txtRegId.Text.Trim()), TransType.GetPatientDataUsingRegId);
        }

        private void GettingPatientsData(XAttribute key, TransType transType)
        {
            string result = dch.GetResultFromDataBase(SPName.ProcPatientsMst.ToString(), new XElement("Mst", new XElement("MstData", key)), transType.ToString());
            _viewModel.ClearProcess();
            if (!string.IsNullOrEmpty(result))
                _viewModel.FillValuesOfTheTransaction(result);
        }
    }
}
