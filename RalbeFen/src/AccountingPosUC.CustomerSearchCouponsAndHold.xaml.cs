/*
 * Handles four bill actions for the POS control: picking a customer, entering coupons, holding
 * (parking) the bill and applying schemes. Each action opens a modal dialog or makes a database
 * call, and writes its result into the shared _viewModel header, coupon, body and summary data.
 * The coupon dialog is kept in the couponsUC field so that its OK handler here can read the rows
 * it holds. Holding runs in this order: validate, assign a new transaction id, build the XML, call
 * the save procedure, then reset the control for a new bill. The editMode, _voucherSeries and
 * voucherNo fields are shared across these methods.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPOSUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region Customer Search
        /// <summary>
        /// Shows the customer search modally and acts only when Add was clicked. Focus goes back to
        /// the header on every path, including when the dialog is closed without Add.
        /// </summary>
        private void CustomerSearch()
        {
            CustomerSearchUC customerSearch = new CustomerSearchUC();
            CustomWindow win = new CustomWindow(customerSearch, "Add", "Close", "Customer Search");
            win.Width = 990;
            win.Height = 500;
            win.ShowDialog();
            if (win.OKClicked)
            {
                // Rows that never got a customer (Id of zero or below) are dropped before the
                // loop, so the database lookups below only run for real customer ids.
                List<AccountingPOSCustomerSearchData> customerSearchBodyList = customerSearch._customerSearchList.Where(x => x.Customer.Id > 0).ToList();
                if (customerSearchBodyList != null && customerSearchBodyList.Count > 0)
                {
                    foreach (AccountingPOSCustomerSearchData customerSearchBodyData in customerSearchBodyList)
                    {
                        AccountingPOSCustomerSearchData data = new AccountingPOSCustomerSearchData();
                        data.Customer = lh.GetMasterDataFromDataBaseUsingMstId(customerSearchBodyData.Customer.Id.ToString());
                        data.CustGroup = customerSearchBodyData.CustGroup;
                        data.Code = customerSearchBodyData.Code;
                        data.Description = customerSearchBodyData.Description;
                        data.MobileNo = customerSearchBodyData.MobileNo;
                        data.Email = customerSearchBodyData.Email;
                        data.Add = customerSearchBodyData.Add;
                        // Only rows flagged with Add equal to 1 change the bill's party. If
                        // several rows are flagged, each one overwrites the last, so the final
                        // flagged row in list order becomes the party.
                        if (data.Add == 1)
                        {
                            // The party is cleared before the new one is resolved, so the header
                            // does not keep the earlier customer. The fetched master record is
                            // then matched against PartyList before it is assigned.
                            _viewModel._headerData.Party = null;
                            CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(customerSearchBodyData.Customer.Id.ToString());
                            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);
                        }
                    }
                    // Detaches the search grid from its rows once they have been processed.
                    customerSearch.dgBody.ItemsSource = null;
                }
            }
            ch.ControlFocusApplying(wpHeader);
        }
        #endregion
        #region Add Coupons Method
        /// <summary>
        /// Only the custom coupon-account master type is passed to the dialog, together with the
        /// bill's current coupons and the group list configured on comboCouponAccount. The OK
        /// handler is attached before ShowDialog, so pressing OK runs btnOk_Click while the dialog
        /// is still open.
        /// </summary>
        private void btnCP_Click(object sender, RoutedEventArgs e)
        {
            List<int> mstType = new List<int>();
            mstType.Add(Convert.ToInt32(MstTypeId.CustomComboCouponAccount));
            couponsUC = new CouponsWindowUC(_viewModel._couponsDataSource, mstType, tch.PrepareConfiguredGroupList(comboCouponAccount));
            couponsUC.win.Width = 900;
            couponsUC.win.Height = 400;
            couponsUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            couponsUC.win.ShowDialog();
        }
        /// <summary>
        /// If any check fails, a message is shown and the dialog stays open, so the user can
        /// correct the rows. The bill's coupon list changes only when every check passes.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (couponsUC._couponsDataSource != null && couponsUC._couponsDataSource.Count > 0)
            {
                // The coupon total may not exceed the part of the bill that is still unpaid. For
                // example, with BillValue 1000, RedimValue 100, CreditVoucherAmount 200 and
                // ExchangeAmount 0, the limit is 700: a total of 700 passes, 701 is rejected.
                if (couponsUC._couponsDataSource.Sum(x => x.Total) <= (_viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue -
                    _viewModel._summaryData.CreditVoucherAmount - _viewModel._summaryData.ExchangeAmount))
                {
                    // The bill's coupon list is emptied only after the dialog's own validation
                    // passes, so a failed validation keeps its earlier set.
                    if (couponsUC.Validation())
                    {
                        _viewModel._couponsDataSource.Clear();
                        foreach (CouponsBodyData bodyData in couponsUC._couponsDataSource)
                        {
                            // Each row is copied field by field into a new object, so the bill's
                            // list holds its own CouponsBodyData instances rather than the
                            // dialog's.
                            CouponsBodyData data = new CouponsBodyData();
                            data.Coupons = bodyData.Coupons;
                            data.Qty = bodyData.Qty;
                            data.Denomination = bodyData.Denomination;
                            data.Total = bodyData.Total;
                            data.Narration = bodyData.Narration;
                            data.CouponAccount = bodyData.CouponAccount;
                            _viewModel._couponsDataSource.Add(data);
                        }
                        // Totals are refreshed and the window closed once validation has passed.
                        _viewModel.UpdateCouponsData();
                        couponsUC.win.Close();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "CouponsAmount should be less than or equal to (BillValue-CreditVoucherAmount-ExchangeAmount-RedimValue).");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Coupons body shoud contain atleast one row.");
            }
        }

        /// <summary>
        /// A non-null Tag switches the combo to auto mode, which filters by warehouse group using
        /// the group list configured on that combo. Without a Tag, typing searches the view model's
        /// coupon account list as plain accounts.
        /// </summary>
        private void comboCouponAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.CustomComboCouponAccount, sender as ComboBox, e,
                          MasterType.WarehouseGroup, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(MstTypeId.CustomComboCouponAccount, sender as ComboBox, e, _viewModel.CouponsAccountList, MasterType.Account);
                }
            }
        }
        /// <summary>
        /// Key handling follows the same Tag rule as text input, so both handlers must stay in step
        /// when either one changes.
        /// </summary>
        private void comboCouponAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (cb.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.CustomComboCouponAccount, sender as ComboBox, e, MasterType.WarehouseGroup, tch.PrepareConfiguredGroupList(cb));
                }
                else
                {
                    ch.ComboMastersPreviewKeyDown(MstTypeId.CustomComboCouponAccount, sender as ComboBox, e, _viewModel.CouponsAccountList, MasterType.Account);
                }
            }
        }
        #endregion
        #region Holding
        #region Methods
        /// <summary>
        /// The party is checked first because the voucher series below reads
        /// Party.VoucherSeriesText.
        /// </summary>
        private void btnHold_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Party == null)
            {
                msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
                return;
            }
            // The series is built for the menu currently open. The last _voucherSeries value is
            // passed back in, and the hold XML builder updates that field.
            _viewModel._headerData.VoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
              _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
              _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // The hold dialog is opened under the AccountingPOSRRH menu id. It returns the series
            // and number to hold under, plus whether save was clicked.
            HoldedTransactionsData data = new HoldHelper().
                HoldedVoucherProcess(Convert.ToInt32(MenuItemId.AccountingPOSRRH), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, _viewModel);
            if (data.saveClicked)
            {
                // The dialog's series and number replace the header's values before saving, so the
                // saved XML uses what the user confirmed.
                _viewModel._headerData.VoucherSeries = data.VoucherSeries;
                _viewModel._headerData.VoucherNo = data.VoucherNo;
                // A hold is saved only with a non-empty series and a positive number. In every
                // other case the method returns without changing anything else.
                if (!string.IsNullOrEmpty(data.VoucherSeries) && data.VoucherNo > 0)
                {
                    if (data.saveClicked)
                    {
                        // Convert.ToInt32 turns the boolean into 1 or 0, so result > 0 means the
                        // save succeeded.
                        int result = Convert.ToInt32(SaveHoldedTransaction());
                        if (result > 0)
                        {
                            // After a successful hold the control is reset for a fresh bill:
                            // series, number and transaction id are cleared, summaries are
                            // recalculated, and edit mode is turned off.
                            ClearTransaction();
                            _viewModel._headerData.VoucherSeries = string.Empty;
                            _viewModel._headerData.VoucherNo = 0;
                            _viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            _viewModel._transId = 0;
                            editMode = false;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// Returns false, without calling the database, when validation fails. Validation has
        /// already shown its own message in that case.
        /// </summary>
        private bool SaveHoldedTransaction()
        {
            bool result = false;
            #region Validation
            if (HoldedTransactionValidation())
            {
                // The new transaction id is the last id for the header branch plus one. For
                // example, if the last id is 41, the hold is saved as 42.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement dataXml = GetXElementForSaveForHoldedTransaction();
                string sresult = dch.GetResultFromDataBase(SPName.SpSaveTransactions.ToString(), dataXml, TransType.Save.ToString());
                // The procedure's reply is parsed into the voucherNo field. It counts as a success
                // only when it is an integer above zero, so "0" or non-numeric text leads to the
                // error message.
                result = int.TryParse(sresult, out voucherNo) && voucherNo > 0;
                if (result)
                {
                    // The success message shows the header's series and number, not the value the
                    // procedure returned.
                    string salesBillNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + salesBillNo);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            #endregion
            return result;
        }
        /// <summary>
        /// Builds a Trans root holding three children in this order: the voucher element, the hold
        /// header, and the product rows.
        /// </summary>
        private XElement GetXElementForSaveForHoldedTransaction()
        {
            XElement DataSetXElement = new XElement("Trans");
            // XE for Header
            if (!editMode)
            _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // Recalculates the shared _voucherSeries field under the AccountingPOSRRH menu id.
            // btnHold_Click passes this field back in on its next call.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.AccountingPOSRRH), _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement headerDataXE = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.AccountingPOSRRH), _viewModel._headerData.VoucherSeries,
                _viewModel._headerData.VoucherNo, editedVoucherNo, editMode, _viewModel._transId, 1);

            XElement headerDataXEForHold = _viewModel.GetHeaderDataXElementForHoldTransaction();
            XElement productDataXEForHold = _viewModel.GetProductsDataXElementRowWiseForHoldTransaction();
            DataSetXElement.Add(headerDataXE, headerDataXEForHold, productDataXEForHold);
            return DataSetXElement;
        }
        /// <summary>
        /// Runs the checks one after another and stops at the first that fails, showing that
        /// check's message. It returns true only when every check passes.
        /// </summary>
        private bool HoldedTransactionValidation()
        {
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                if (_viewModel.DoUserDefinedRequiredValidation())
                {
                    bool headerValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (headerValidation)
                    {
                        if (_viewModel.BodyValidation())
                        {
                            bool bodyValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);
                            if (bodyValidation)
                            {
                                // A hold is refused while the bill carries any credit voucher or
                                // exchange amount, or any exchanged item rows, even when both
                                // amounts are zero.
                                if (_viewModel._summaryData.CreditVoucherAmount == 0 && _viewModel._summaryData.ExchangeAmount == 0)
                                {
                                    if (_viewModel._exchangebodyDataSource.Count == 0)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please Remove Exchanged Items.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Credit Voucher Amount and Exchange Amount Should be Zero.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please enter required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter required fields in Body or fix the errors in Body");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required Fields.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required Fields in Header.");
            }
            return false;
        }
        #endregion
        #endregion
        #region Schemes

        /// <summary>
        /// Schemes are requested only when the body has at least one row. Each request sends the
        /// bill date as yyyyMMdd together with a scheme type.
        /// </summary>
        private void btnApplyAdvSchemes_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count() > 0)
            {
            // Scheme type 1 feeds SetNormalSchemes.
            XElement dataSetXEForNSAdv = new XElement("Scheme",
                  new XElement("SchemeData", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd), new XAttribute("SchemeType", 1)));

            string resultForNSAdv = dch.GetResultFromDataBase(SPName.SpSales.ToString(), dataSetXEForNSAdv, TransType.GetSchemeParameters.ToString());

            // Scheme type 3 feeds SetComboSchemes.
            XElement dataSetXEForAASAdv = new XElement("Scheme",
                   new XElement("SchemeData", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                     new XAttribute("SchemeType", 3)));
            string resultForAASAdv = dch.GetResultFromDataBase(SPName.SpSales.ToString(), dataSetXEForAASAdv, TransType.GetSchemeParameters.ToString());

            // Scheme type 2 feeds SetDiscSchemes.
            XElement dataSetXEForEASAdv = new XElement("Scheme",
                  new XElement("SchemeData", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                    new XAttribute("SchemeType", 2)));
            string resultForEASAdv = dch.GetResultFromDataBase(SPName.SpSales.ToString(), dataSetXEForEASAdv, TransType.GetSchemeParameters.ToString());

            // By De Morgan's law this is true when any one of the three results is non-empty. All
            // three setters then run, even those whose result is empty. For example, if only the
            // type 2 reply has data, SetNormalSchemes and SetComboSchemes each receive an empty
            // string.
            if (!(string.IsNullOrEmpty(resultForNSAdv) && string.IsNullOrEmpty(resultForAASAdv)) || !string.IsNullOrEmpty(resultForEASAdv))
            {
                SetNormalSchemes(resultForNSAdv);
                SetComboSchemes(resultForAASAdv);
                SetDiscSchemes(resultForEASAdv);
                msh.MessageBox(MessageType.Information, "Schemes Applied Successfully.");
            }
            else
            {
                // Shown only when all three scheme replies are empty.
                msh.MessageBox(MessageType.Information, "Ther is no schemes to apply.");
            }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Body should contain at least one row.");
            }
        }
        #endregion
    }
}
