using GarlaRex;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TransType = TalleTor.LandevelEnums.TransType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AlneVel
{
    /// <summary>
    /// Waiting hall in-, out- and in-out counting, told apart by the menu item that opens it: the
    /// persons and days of a PNR, charged by HallInAndOutViewModel's hall charge formula. Hall out
    /// finds the check-in among the day's hall-in records (the procedure of the hall-in report);
    /// several check-ins of one PNR or mobile number are picked in MultipleHallBookingWindowUC.
    /// No procedure or transaction type saves a hall in or out, so this screen saves nothing.
    /// </summary>
    public partial class HallInAndOutUC : UserControl
    {
        #region Properties and Fields
        LandevelMenuItemData _fmData = null;
        HallInAndOutViewModel _viewModel = new HallInAndOutViewModel();
        TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        MSGHelper msh = new MSGHelper();
        #endregion

        #region Constructor
        public HallInAndOutUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // Hall in counts from the check-in, so its charge covers the first day only.
            bool hallIn = _fmData.MenuItemId == (int)AlneVel.Helpers.FusilMenuItemIdEnum.InCountingTransaction;
            lblDuration.Visibility = txtDuration.Visibility = btnFind.Visibility = hallIn ? Visibility.Collapsed : Visibility.Visible;
            txtDuration.Text = "1";
        }
        #endregion

        #region Methods
        void SetCharges()
        {
            int persons, duration;
            if (int.TryParse(txtNoOfPersons.Text, out persons) && int.TryParse(txtDuration.Text, out duration))
            {
                tbAmount.Text = _viewModel.GetChargesForPremiumTen(duration, persons).ToString("0.00");
            }
            else
            {
                tbAmount.Text = string.Empty;
            }
        }

        /// <summary>
        /// Today's hall-in records of this PNR or mobile number that are not checked out yet, in the
        /// element form the duplicate picker reads.
        /// </summary>
        List<XElement> GetOpenCheckIns(string pnrOrMobile)
        {
            XElement filterXe = new XElement("ReportData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.WaitingHallIn)),
                new XAttribute("FromDate", DateTime.Now.AddDays(-1).ToString("yyyyMMdd")),
                new XAttribute("ToDate", DateTime.Now.ToString("yyyyMMdd")),
                new XAttribute("UserId", LoginUserSession._userId));
            return dch.GetReportDataList(SPName.WaitingHallReportRetrieve.ToString(), filterXe, TransType.WaitingHallReportRetrieve.ToString(), new HallReportData())
                .Cast<HallReportData>()
                .Where(x => string.IsNullOrEmpty(x.CheckOutDate) && (string.Equals(x.PNRNo, pnrOrMobile, StringComparison.OrdinalIgnoreCase) || x.MobileNo == pnrOrMobile))
                .Select(x => new XElement("HallIn",
                    new XAttribute("PNRNo", x.PNRNo ?? string.Empty),
                    new XAttribute("MobileNo", x.MobileNo ?? string.Empty),
                    new XAttribute("VoucherNo", x.VoucherNo ?? string.Empty),
                    new XAttribute("CheckInDate", x.CheckInDate),
                    new XAttribute("CheckInTime", x.CheckInTime ?? string.Empty),
                    // The hall-in report rows carry no transaction id.
                    new XAttribute("CInTransId", 0),
                    new XAttribute("CustomerName", x.CustomerName ?? string.Empty),
                    new XAttribute("NoOfPersons", x.NoOfPersons)))
                .ToList();
        }
        #endregion

        #region UI/Control Events
        void Charges_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tbAmount != null)
            {
                SetCharges();
            }
        }

        void btnFind_Click(object sender, RoutedEventArgs e)
        {
            List<XElement> checkIns = GetOpenCheckIns(txtPNRNo.Text.Trim());
            XElement checkIn = checkIns.Count == 1 ? checkIns[0] : (checkIns.Count > 1 ? new MultipleHallBookingWindowUC(checkIns).xEle : null);
            if (checkIn == null)
            {
                msh.MessageBox(MessageType.Information, "No hall in found for this PNR No.");
                return;
            }
            txtPNRNo.Text = checkIn.Attribute("PNRNo").Value;
            txtMobileNo.Text = checkIn.Attribute("MobileNo").Value;
            txtCustomerName.Text = checkIn.Attribute("CustomerName").Value;
            txtNoOfPersons.Text = checkIn.Attribute("NoOfPersons").Value;
            tbCheckIn.Text = checkIn.Attribute("CheckInDate").Value + " " + checkIn.Attribute("CheckInTime").Value;
            DateTime inDate;
            if (DateTime.TryParse(checkIn.Attribute("CheckInDate").Value, out inDate))
            {
                // A started day counts whole.
                txtDuration.Text = Math.Max(1, (int)Math.Ceiling((DateTime.Now - inDate).TotalDays)).ToString();
            }
        }

        void btnClear_Click(object sender, RoutedEventArgs e)
        {
            txtPNRNo.Text = txtCustomerName.Text = txtMobileNo.Text = txtNoOfPersons.Text = tbCheckIn.Text = string.Empty;
            txtDuration.Text = "1";
        }
        #endregion
    }
}
