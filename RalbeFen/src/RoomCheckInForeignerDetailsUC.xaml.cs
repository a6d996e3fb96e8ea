/*
 * Shows a modal dialog for a guest's passport and visa details. The constructor binds a new
 * details object to both panels and fills it from the check-in record. It then blocks in
 * ShowDialog until the window closes. Ok sets the window's OKClicked flag before closing, so a
 * caller can read that flag and the public details object once construction returns.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class RoomCheckInForeignerDetailsUC : UserControl
    {
        #region Declaration
        public CustomWindow cwin;
        public CustomerPassportDetailsData _headerData;
        ConfigurationHelper ch;
        RoomCheckINData _data;
        #endregion         

        #region Constructor
        public RoomCheckInForeignerDetailsUC(RoomCheckINData data)
        {
            InitializeComponent();
            ch = new ConfigurationHelper();

            _headerData = new CustomerPassportDetailsData();
            wpPassportInfo.DataContext = _headerData;
            wpVisaInfo.DataContext = _headerData;

            _data = data;

            cwin = new CustomWindow(this, "Ok", "Close", "Foreigner Details");
            cwin.Width = 700;
            cwin.Height = 400;

            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);

            AssignValues();

            // Subscribed before ShowDialog because the control only loads once the dialog is
            // shown; subscribing afterward would miss the event.
            Loaded += RoomCheckInForeignerDetailsUC_Loaded;

            // Blocks until the window closes, so all setup above must happen first.
            cwin.ShowDialog();
        }

        private void RoomCheckInForeignerDetailsUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(wpPassportInfo);
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            cwin.Close();
        }

        public void AssignValues()
        {         
            // Copies the record only when a passport or visa number exists; otherwise the form
            // opens blank even if dates were set.
            if (!string.IsNullOrEmpty(_data.PassportNo) || !string.IsNullOrEmpty(_data.VisaNo))
            {
                _headerData.PassportNo = _data.PassportNo;
                _headerData.PlaceOfIssue = _data.PlaceOfIssue;
                _headerData.Country = _data.Country;
                _headerData.IssueDate = _data.IssueDate;
                _headerData.ValidDate = _data.ValidDate;
                _headerData.VisaNo = _data.VisaNo;
                _headerData.VisaIssueDate = _data.VisaIssueDate;
                _headerData.VisaValidDate = _data.VisaValidDate;
                _headerData.ArrivalDateInIndia = _data.ArrivalDateInIndia;
                _headerData.ExpDepDateFromIndia = _data.ExpDepDateFromIndia;
            }
        }

        #endregion
    }
}
