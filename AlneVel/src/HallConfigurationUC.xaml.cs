using PrivoLia;
using TalleTor.Constants;
using System.Windows;
using System.Windows.Controls;

namespace AlneVel
{
    /// <summary>
    /// The hall tool: shows the hall charge formula in use (GetTotalChargeAmt of dbo.FusilFunctions,
    /// else HallInAndOutViewModel's built-in one) and the charge it gives for persons and days. No
    /// call saves the formula, so the tool only shows it.
    /// </summary>
    public partial class HallConfigurationUC : UserControl
    {
        LandevelMenuItemData _fmData = null;
        HallInAndOutViewModel _viewModel = new HallInAndOutViewModel();

        public HallConfigurationUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            string code = _viewModel.GetTotalChargeAmtFunctionCodeFromDB("GetTotalChargeAmt");
            txtFunctionCode.Text = string.IsNullOrEmpty(code) ? _viewModel.GetTotalChargeAmtDefaultFunctionCode() : code;
        }

        void btnCheck_Click(object sender, RoutedEventArgs e)
        {
            int persons, duration;
            if (int.TryParse(txtNoOfPersons.Text, out persons) && int.TryParse(txtDuration.Text, out duration))
            {
                tbAmount.Text = _viewModel.GetChargesForPremiumTen(duration, persons).ToString("0.00");
            }
        }
    }
}
