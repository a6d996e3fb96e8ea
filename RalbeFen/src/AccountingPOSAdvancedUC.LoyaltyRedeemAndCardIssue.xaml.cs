/*
 * Handles two point-of-sale actions: redeeming a customer's loyalty points against the current
 * bill, and opening the loyalty card issue dialog. Redemption checks the balance against a
 * minimum, then collects an amount in a dialog. It validates that amount against the bill value,
 * the available points and an optional maximum. A database setting then decides whether an OTP
 * dialog must succeed before the points and value are written into the shared summary data. Card
 * issue requires a branch, loads a party list chosen by a login option, optionally prefills the
 * dialog from the sale header, and shows it modally.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor;
using GarlaRex;
using GarlaRex.ControlFactory;
using ValdaVio;
using System.Windows.Threading;
using TalleTor.LandevelEnums;
using DevExpress.Xpf.Grid;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPOSAdvancedUC.xaml
    /// </summary>
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        /// <summary>
        /// Redemption only changes _viewModel._summaryData.RedimLoyalityPoints and RedimValue;
        /// every failed check shows a warning and leaves them unchanged, and Cancel in either
        /// dialog does nothing.
        /// </summary>
        private void btnLR_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.AvailableLoyalityPoints > 0)
            {
                // The minimum is inclusive: with MinimumPoints 100, a balance of exactly 100
                // points passes.
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                {
                    // The dialog gets the points definition, the available balance and the header
                    // exchange rate, and its result is read back from _pointsRedemptionData after
                    // it closes.
                    LoyalityPointsUC loyalityPointUC = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._summaryData.AvailableLoyalityPoints, _viewModel._headerData.ExchangeRate, true);
                    CustomWindow loyalityPointsWin = new CustomWindow(loyalityPointUC, "OK", "Cancel", "Loyality Redumption");
                    loyalityPointsWin.Width = 180; loyalityPointsWin.Height = 340;
                    loyalityPointsWin.ShowDialog();
                    if (loyalityPointsWin.OKClicked)
                    {
                        // A value equal to the bill value is accepted; only a larger value is
                        // rejected here.
                        if (loyalityPointUC._pointsRedemptionData.TotalValue <= _viewModel._summaryData.BillValue)
                        {
                            if (loyalityPointUC._pointsRedemptionData.RedimPoints <= _viewModel._summaryData.AvailableLoyalityPoints)
                            {
                                // Applies the optional per-definition cap described in
                                // ValidationForMaxRedimPoints.
                                if (ValidationForMaxRedimPoints(loyalityPointUC._pointsRedemptionData.RedimPoints))
                                {
                                    LandevelMenuItemData fmData = new LandevelMenuItemData();
                                    // This id is sent as the MenuItemId attribute of the
                                    // SMSConfigurationData element and is also handed to the OTP
                                    // dialog.
                                    fmData.MenuItemId = 2131;
                                    XElement otpValidationToGenerateData = new XElement("SMSConfigurationData",
                                    new XAttribute("MenuItemId", fmData.MenuItemId));
                                    string availabilityResult = dch.GetResultFromDataBase(LandevelEnums.SPName.GetInformation.ToString(), otpValidationToGenerateData, LandevelEnums.TransType.UOPCVSMSCFVTSConfig.ToString());
                                    // A null or empty result ends redemption with no message. "1"
                                    // requires the OTP step, and any other non-empty value applies
                                    // the redemption directly.
                                    if (!String.IsNullOrEmpty(availabilityResult))
                                    {
                                        if (availabilityResult.Equals("1"))
                                        {
                                            GenerateOTPForLoyalityRedumptionUC generateOTPUC = new GenerateOTPForLoyalityRedumptionUC(fmData, _viewModel._headerData, _viewModel._summaryData);
                                            generateOTPUC.cwin.Height = 150; generateOTPUC.cwin.Width = 200;
                                            generateOTPUC.cwin.ShowDialog();
                                            if (generateOTPUC.cwin.OKClicked)
                                            {
                                                // Both OK and a valid OTP are needed; OK with an
                                                // invalid OTP leaves the summary unchanged.
                                                if (generateOTPUC.isValidOTP)
                                                {
                                                    _viewModel._summaryData.RedimLoyalityPoints = loyalityPointUC._pointsRedemptionData.RedimPoints;
                                                    _viewModel._summaryData.RedimValue = loyalityPointUC._pointsRedemptionData.TotalValue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Branch where the configuration does not require an
                                            // OTP, so the dialog's points and value are applied at
                                            // once.
                                            _viewModel._summaryData.RedimLoyalityPoints = loyalityPointUC._pointsRedemptionData.RedimPoints;
                                            _viewModel._summaryData.RedimValue = loyalityPointUC._pointsRedemptionData.TotalValue;
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Redim Points Should Be Less Than Or Equal To Max Redim Points. Please Reassign The Redemption Points");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Redim Value Should Not Be Greater Than Or Equal To BillValue. Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Available Loyality Points Are Less Than The Redemption Eligibilty Points(" + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2).ToString() + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "No Available Loyality Points To Redim");
            }
        }
        /// <summary>
        /// Returns true when MaxRedimPoints is zero or negative, treating it as no limit. Otherwise
        /// the cap is inclusive, e.g. with MaxRedimPoints 500, 500 passes and 500.01 fails.
        /// </summary>
        private bool ValidationForMaxRedimPoints(decimal redimPoints)
        {
            if (_viewModel._loyalityPointsDefData.MaxRedimPoints > 0)
            {
                if (redimPoints <= _viewModel._loyalityPointsDefData.MaxRedimPoints)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Opens the card issue dialog without copying the sale header's customer fields into it.
        /// </summary>
        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            LoyalityCardIssueBtnClickProcess(false);
        }
        /// <summary>
        /// With isDefaultValues true, the dialog is prefilled from the header with the card number,
        /// mobile, customer name, email, three address lines and reference bill number.
        /// </summary>
        private void LoyalityCardIssueBtnClickProcess(bool isDefaultValues)
        {
            // A null branch or a branch id of zero or less stops here with a warning, since the
            // dialog needs the branch id.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                List<PartyMstData> partyMstDataList = new List<PartyMstData>();
                // The login option only selects which MstTypeGroup list is passed to
                // GetTop50PartyMstDataList; the rest of the flow is the same for both.
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    ListHelper lh = new ListHelper();
                    MstTypeGroup mstTypeGroup = new MstTypeGroup();
                    partyMstDataList.AddRange(lh.GetTop50PartyMstDataList(mstTypeGroup.CustomerAccountsWithCashBankODAccounts));
                }
                else
                {
                    ListHelper lh = new ListHelper();
                    MstTypeGroup mstTypeGroup = new MstTypeGroup();
                    partyMstDataList.AddRange(lh.GetTop50PartyMstDataList(mstTypeGroup.PartiesGroupWithCashBankODAccounts));
                }
                // Uses this control's own _fmData.MenuItemId together with the header branch id
                // and party.
                LoyalityCardIssuesNewUC loyalityCardIssueNewUC = new LoyalityCardIssuesNewUC(partyMstDataList, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
                if (isDefaultValues)
                {
                    // Prefilling happens after construction and before ShowDialog, so the dialog
                    // opens with these values in its header data.
                    loyalityCardIssueNewUC._headerData.CardNo = _viewModel._headerData.CardNo;
                    loyalityCardIssueNewUC._headerData.MobileNo = _viewModel._headerData.MobileNo;
                    loyalityCardIssueNewUC._headerData.CustomerName = _viewModel._headerData.Customer;
                    loyalityCardIssueNewUC._headerData.Email = _viewModel._headerData.Email;
                    loyalityCardIssueNewUC._headerData.Address1 = _viewModel._headerData.Address1;
                    loyalityCardIssueNewUC._headerData.Address2 = _viewModel._headerData.Address2;
                    loyalityCardIssueNewUC._headerData.Address3 = _viewModel._headerData.Address3;
                    loyalityCardIssueNewUC._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                }
                // ShowDialog blocks until the dialog closes, and nothing is read back from it
                // afterwards.
                loyalityCardIssueNewUC.lciwin.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please select the branch.");
            }
        }
    }
}
