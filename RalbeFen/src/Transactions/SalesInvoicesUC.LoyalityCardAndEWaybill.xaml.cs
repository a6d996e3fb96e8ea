/*
 * Part of the sales invoice control that handles loyalty cards, reference bill number input and
 * e-waybill details, all working on the shared _viewModel header and footer data. The loyalty
 * methods either open a card-issue form prefilled from the invoice header, or copy customer, card
 * and point values from an XElement into the header and footer, or clear them again. The e-waybill
 * helpers convert between the flat EWb* header fields and a name-keyed form in both directions,
 * using the same 22 keys. The reference bill box accepts only numeric characters when IsZRA equals
 * 1.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor;
using TalleTor.Rules;
using TalleTor.Constants;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using GarlaRex;
using TalleTor.Helpers;
using System.Xml.Linq;
using ZendaVan;
using System.Drawing;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using System.Windows.Threading;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        #region Methods

        /// <summary>
        /// Opens the loyalty card issue form only when a branch with a positive Id is selected;
        /// otherwise it shows a message and opens nothing.
        /// </summary>
        private void LoyalityCardIssueBtnClickProcess(bool isDefaultValues)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                // The candidate party list depends on the login option: customer accounts only, or
                // the wider parties group, each combined with cash, bank and OD accounts.
                List<PartyMstData> pmdList = new List<PartyMstData>();
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                    pmdList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts));
                else
                    pmdList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
                // The form receives the party list, the menu item id, the branch id and the
                // currently selected invoice party.
                LoyalityCardIssuesNewUC lcip = new LoyalityCardIssuesNewUC(pmdList, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
                // When isDefaultValues is true, the form opens prefilled with the card number,
                // mobile number, customer name and reference bill number already on the invoice.
                if (isDefaultValues)
                {
                    lcip._headerData.CardNo = _viewModel._headerData.CardNo;
                    lcip._headerData.MobileNo = _viewModel._headerData.MobileNo;
                    lcip._headerData.CustomerName = _viewModel._headerData.Customer;
                    lcip._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                }
                lcip.lciwin.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please select the branch.");
            }
        }

        /// <summary>
        /// Re-enables party selection and resets the loyalty footer values and the customer-related
        /// header text.
        /// </summary>
        private void ClearValuesOfLoyalityPoints(bool fromCard)
        {
            comboParty.IsEnabled = true;
            // Points are zeroed when any of available, redeemed and redeemed value is non-zero.
            if (_viewModel._footerData.AvailableLoyalityPoints != 0.00M || _viewModel._footerData.RedimLoyalityPoints != 0.00M || _viewModel._footerData.RedimValue != 0.00M)
            {
                _viewModel._footerData.AvailableLoyalityPoints = 0.00M;
                _viewModel._footerData.RedimLoyalityPoints = 0.00M;
                _viewModel._footerData.RedimValue = 0.00M;
            }
            // fromCard decides which identifier survives: clearing from the card side keeps CardNo
            // and empties MobileNo, and clearing from the mobile side does the reverse.
            if (!fromCard)
                _viewModel._headerData.CardNo = string.Empty;
            else
                _viewModel._headerData.MobileNo = string.Empty;
            // Customer and RefBillNo are emptied in both cases.
            _viewModel._headerData.Customer = string.Empty;
            _viewModel._headerData.RefBillNo = string.Empty;
        }

        /// <summary>
        /// Copies only the customer name and mobile number, each only if that attribute is present,
        /// so a missing attribute leaves the existing header value unchanged; party and points are
        /// not touched.
        /// </summary>
        private void WithoutLoyalityCard(XElement xele)
        {
            if (xele.Attribute("CustomerName") != null)
                _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;
            if (xele.Attribute("MobileNo") != null)
                _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
        }

        /// <summary>
        /// Loads loyalty data for a customer from xele. The MstId and AvailablePoints attributes
        /// are read without a presence check, unlike the optional text attributes below.
        /// </summary>
        public void LoyaltyPoints(XElement xele, bool mode)
        {
            CommonMstData partymstdata = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("MstId").Value);
            // The party looked up by MstId is matched against the view model's PartyList before it
            // is assigned to the header.
            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(partymstdata, _viewModel.PartyList);
            // For example, AvailablePoints="120.50" sets available points to 120.50. Redeemed
            // points and redeemed value then drop to zero, so no earlier redemption carries over
            // to the new customer.
            _viewModel._footerData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute("AvailablePoints").Value);
            _viewModel._footerData.RedimLoyalityPoints = 0.00M;
            _viewModel._footerData.RedimValue = 0.00M;

            if (xele.Attribute("CustomerName") != null)
                _viewModel._headerData.Customer = xele.Attribute("CustomerName").Value;
            // CardNo is taken from xele only when mode is true; otherwise the card number already
            // in the header stays.
            if (mode)
            {
                if (xele.Attribute("CardNo") != null)
                    _viewModel._headerData.CardNo = xele.Attribute("CardNo").Value;
            }
            if (xele.Attribute("MobileNo") != null)
                _viewModel._headerData.MobileNo = xele.Attribute("MobileNo").Value;
            if (xele.Attribute("RefBillNo") != null)
                _viewModel._headerData.RefBillNo = xele.Attribute("RefBillNo").Value;

            // Passes available points, the configured MinimumPoints, the points text box and a red
            // brush, so the box's background reflects how the balance compares with the minimum.
            ch.AvailablePointsBackGroundStatus(_viewModel._footerData.AvailableLoyalityPoints, _viewModel._loyalityPointsDefData.MinimumPoints, txtAvailableLoyalityPoints, System.Windows.Media.Brushes.Red);
        }

        #endregion
        #region Event Methods

        private void comboFinancing_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void chbxGPFD_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void comboTCSAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        /// <summary>
        /// Returns false at the first character that Char.IsNumber rejects, for example "12a" fails
        /// at 'a'. An empty string returns true. Char.IsNumber also accepts non-ASCII numeric
        /// characters such as '½' or '²'.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char c in str)
            {
                if (!Char.IsNumber(c))
                    return false;
            }
            return true;
        }

        private void txtRefBillNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The check runs only when IsZRA equals 1; setting Handled to true stops the typed
            // text from reaching the box, so "5" is accepted and "A" is dropped.
            if (_viewModel._headerData.IsZRA.Equals(1))
                e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private void btnEWaybill_Click(object sender, RoutedEventArgs e)
        {
            // The click handler only delegates, so e-waybill handling stays in
            // EWaybillButtonProcess.
            EWaybillButtonProcess();
        }

        /// <summary>
        /// Packs the 22 EWb* header fields into a dictionary under short keys. Dictionary.Add
        /// throws on a repeated key, so each new entry needs a distinct name.
        /// </summary>
        private Dictionary<string, object> AssignEWaybillDetailsToDict()
        {
            Dictionary<string, object> ewbdtls = new Dictionary<string, object>();
            ewbdtls.Add("DispName", _viewModel._headerData.EWbDispName);
            ewbdtls.Add("DispAddress1", _viewModel._headerData.EWbDispAddress1);
            ewbdtls.Add("DispAddress2", _viewModel._headerData.EWbDispAddress2);
            ewbdtls.Add("DispLocation", _viewModel._headerData.EWbDispLocation);
            ewbdtls.Add("DispPin", _viewModel._headerData.EWbDispPin);
            ewbdtls.Add("DispStatecode", _viewModel._headerData.EWbDispStatecode);
            ewbdtls.Add("ShipGSTIN", _viewModel._headerData.EWbShipGSTIN);
            ewbdtls.Add("ShipLegalName", _viewModel._headerData.EWbShipLegalName);
            ewbdtls.Add("ShipTradeName", _viewModel._headerData.EWbShipTradeName);
            ewbdtls.Add("ShipAddress1", _viewModel._headerData.EWbShipAddress1);
            ewbdtls.Add("ShipAddress2", _viewModel._headerData.EWbShipAddress2);
            ewbdtls.Add("ShipLocation", _viewModel._headerData.EWbShipLocation);
            ewbdtls.Add("ShipPin", _viewModel._headerData.EWbShipPin);
            ewbdtls.Add("ShipStatecode", _viewModel._headerData.EWbShipStatecode);
            ewbdtls.Add("TrpDocNo", _viewModel._headerData.EWbTrpDocNo);
            ewbdtls.Add("TrpDocDate", _viewModel._headerData.EWbTrpDocDate);
            ewbdtls.Add("TrpId", _viewModel._headerData.EWbTrpId);
            ewbdtls.Add("TrpName", _viewModel._headerData.EWbTrpName);
            ewbdtls.Add("Distance", _viewModel._headerData.EWbDistance);
            ewbdtls.Add("ModeOfTrp", _viewModel._headerData.EWbModeOfTrp);
            ewbdtls.Add("VehicleType", _viewModel._headerData.EWbVehicleType);
            ewbdtls.Add("VehicleNo", _viewModel._headerData.EWbVehicleNo);
            return ewbdtls;
        }

        /// <summary>
        /// Reverses AssignEWaybillDetailsToDict with the same 22 keys. Each value is read with a
        /// getter matching its field type: pins and distance as int, state codes, transport mode
        /// and vehicle type through GetCMDTValue, and the transport document date as DateTime.
        /// </summary>
        private void AssignEWaybillDetailsFromDict(FTransDynamicData headerData)
        {
            _viewModel._headerData.EWbDispName = headerData.GetStringTValue("DispName");
            _viewModel._headerData.EWbDispAddress1 = headerData.GetStringTValue("DispAddress1");
            _viewModel._headerData.EWbDispAddress2 = headerData.GetStringTValue("DispAddress2");
            _viewModel._headerData.EWbDispLocation = headerData.GetStringTValue("DispLocation");
            _viewModel._headerData.EWbDispPin = headerData.GetIntTValue("DispPin");
            _viewModel._headerData.EWbDispStatecode = headerData.GetCMDTValue("DispStatecode");
            _viewModel._headerData.EWbShipGSTIN = headerData.GetStringTValue("ShipGSTIN");
            _viewModel._headerData.EWbShipLegalName = headerData.GetStringTValue("ShipLegalName");
            _viewModel._headerData.EWbShipTradeName = headerData.GetStringTValue("ShipTradeName");
            _viewModel._headerData.EWbShipAddress1 = headerData.GetStringTValue("ShipAddress1");
            _viewModel._headerData.EWbShipAddress2 = headerData.GetStringTValue("ShipAddress2");
            _viewModel._headerData.EWbShipLocation = headerData.GetStringTValue("ShipLocation");
            _viewModel._headerData.EWbShipPin = headerData.GetIntTValue("ShipPin");
            _viewModel._headerData.EWbShipStatecode = headerData.GetCMDTValue("ShipStatecode");
            _viewModel._headerData.EWbTrpDocNo = headerData.GetStringTValue("TrpDocNo");
            _viewModel._headerData.EWbTrpDocDate = headerData.GetDateTimeTValue("TrpDocDate");
            _viewModel._headerData.EWbTrpId = headerData.GetStringTValue("TrpId");
            _viewModel._headerData.EWbTrpName = headerData.GetStringTValue("TrpName");
            _viewModel._headerData.EWbDistance = headerData.GetIntTValue("Distance");
            _viewModel._headerData.EWbModeOfTrp = headerData.GetCMDTValue("ModeOfTrp");
            _viewModel._headerData.EWbVehicleType = headerData.GetCMDTValue("VehicleType");
            _viewModel._headerData.EWbVehicleNo = headerData.GetStringTValue("VehicleNo");
        }

        #endregion
    }
}
