/*
 * Reprints a stored sales voucher, runs the save-time checks for a sales invoice, resets the form
 * to its configured defaults and cancels a chosen voucher. Reprint fetches the voucher as XML from
 * a stored procedure, clears the form, refills the view model from that XML and hands off to
 * PrintMechanism. DoTransactionValidation runs a fixed chain of header, body, tax, credit, rate,
 * loyalty and stock checks and stops at the first one that fails. Cancellation prompts for a
 * series and number, checks it through several helper calls, then runs the cancellation overload,
 * and may reopen the prompt. All of these read and write the shared _viewModel header, body and
 * footer data and the editedFooterBalance and editMode fields.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using FensaLia.Helpers;
using TalleTor;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra.DataModel;
using FenlaTra.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        #region ITransaction Members
        /// <summary>
        /// Returns the result of PrintMechanism(2) when the voucher is found. It returns false when
        /// the database returns nothing or any step throws. When nothing is found, it shows a
        /// message and calls ReprintTransaction before returning false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // Request shape is <Voucher><VoucherData MenuItemId VS VN/></Voucher>; for series
                // "A" and number 15 the attributes are VS="A" and VN="15".
                XElement xelMst = new XElement("Voucher",
                                        new XElement("VoucherData",
                                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                                            new XAttribute("VS", voucherSeries_Reprint),
                                            new XAttribute("VN", voucherNo_Reprint)));
                string result = string.Empty;
                // Both branches call the same stored procedure. Only the transaction type passed
                // with it differs: SQNT when IsZRA is 1, QNT otherwise.
                if (_viewModel._headerData.IsZRA.Equals(1))
                {
                    result = dch.GetResultFromDataBase(SPName.GetReprintVoucherDatabyVoucherSeriesByFilter.ToString(), xelMst,
                        TransType.SQNT.ToString());
                }
                else
                {
                    result = dch.GetResultFromDataBase(SPName.GetReprintVoucherDatabyVoucherSeriesByFilter.ToString(), xelMst,
                        TransType.QNT.ToString());
                }
                // A null or empty result means no voucher matched the given series and number, so
                // the form is left untouched.
                if (!string.IsNullOrEmpty(result))
                {
                    // Clearing first resets editedFooterBalance to 0 and restores the configured
                    // header defaults, so values from whatever was on screen do not mix into the
                    // reprinted voucher.
                    ClearingTheTransactionValues();
                    XElement xmlResult = XElement.Parse(result);
                    // The series-and-number string read from the result is split, and only the
                    // first part (the series) is stored in _voucherSeries.
                    string voucherSeries = tvh.GetEditedVoucherVS(xmlResult);
                    string[] voucherParts = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeries);
                    _voucherSeries = voucherParts[0];
                    // Loads header, body and footer values from the parsed voucher XML into the
                    // view model.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xmlResult, true, true);
                    // The QR image is written only for e-invoices that carry a non-empty QR
                    // string; other vouchers skip image generation.
                    if (_viewModel._headerData.IsEInvoice.Equals(1))
                    {
                        if (!string.IsNullOrEmpty(_viewModel._headerData.EInvQRCode))
                        {
                            QRCodePrintHelper qpp = new QRCodePrintHelper();

                            System.Drawing.Bitmap bmp = qpp.GenerateQRCode(_viewModel._headerData.EInvQRCode);
                            var pt = new TrailVersionHelper();
                            // Each reprint saves to the same EInvQRCode.png name under the base
                            // directory path returned by TrailVersionHelper.
                            bmp.Save(pt.GetBaseDirectoryPath() + "EInvQRCode.png");
                        }
                    }


                    // The copy label depends on the mode, "Copy" for ZRA vouchers and "Duplicate"
                    // otherwise. It is set on the header data before PrintMechanism is called.
                    if (_viewModel._headerData.IsZRA.Equals(1)) _viewModel._headerData.DuplicateCopy = "Copy";
                    else _viewModel._headerData.DuplicateCopy = "Duplicate";

                    // Pending data is set and formulas are recalculated in edit mode after the
                    // fill, so derived values are recomputed before printing with mode 2.
                    SetPendingDataForEdit();
                    _viewModel.CalculateFormulaInEditMode();
                    return PrintMechanism(2);
                }
                else
                {
                    // Tells the user the voucher was not found, then calls ReprintTransaction; the
                    // method still falls through to return false.
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception err)
            {
                // Any exception during fetch, parse, fill or print is shown as its message and
                // ends in the final return false.
                msh.MessageBox(MessageType.Error, err.Message);
            }
            return false;
        }
        #endregion

        #region Events
        /// <summary>
        /// Hands the form data and this control to ConfigHelperForTrans and returns its result
        /// unchanged.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            return cht.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Thin wrapper that returns whatever DoTransactionValidation returns.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The checks run in a fixed order: header, TCS, user-required header fields, body,
        /// user-required body fields, ESD, credit limit, credit days, sales account balance,
        /// min/max rate, bill value, amount, loyalty account, ref bill number, MRP, negative stock
        /// and duplicate products. The first failure ends the chain and the method reaches the
        /// final return false. Some checks show their own message or dialog (ESD, credit limit,
        /// credit days, min/max rate), so they have no else message here. Every path that returns
        /// true passes the duplicate-products check last.
        /// </summary>
        private bool DoTransactionValidation()
        {
            // When header validation fails, the else branch near the end picks the message. It
            // reports a missing cash bill account in cash bill mode and missing header fields
            // otherwise.
            var headerTrans = _viewModel.DoHeaderTransactionValidation();
            if (headerTrans)
            {
                var tcsTrans = _viewModel.DoTCSTransactionValidation();
                if (tcsTrans)
                {
                    // Checks the user-required fields placed in the wpHeader panel.
                    var userReqTrans = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (userReqTrans)
                    {
                        var bodyTrans = _viewModel.DoBodyTransactionValidation();
                        if (bodyTrans)
                        {
                            // Passes the grid, the body rows, their count and userRequiredBodyDict
                            // so the helper can check user-required cells row by row.
                            var userReqBodyTrans = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                            if (userReqBodyTrans)
                            {
                                // ESD, credit limit and credit days each show their own message or
                                // dialog when they fail, so their failures return false here
                                // silently.
                                if (ValidationForESD())
                                {
                                    if (CreditLimtValidation())
                                    {
                                        if (CreditDaysValidation())
                                        {
                                            if (ValidationForSalesAccountBalance())
                                            {
                                                if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                                                {
                                                    // Bill value is checked before amount; the messages
                                                    // near the end of the chain say "greater than zero"
                                                    // for the bill value and "adjustments amount" for
                                                    // the amount check.
                                                    if (_viewModel.BillValueValidation())
                                                    {
                                                        if (_viewModel.AmountValidation())
                                                        {
                                                            // Fails only when loyalty points are enabled, points
                                                            // are being redeemed, and no loyalty account with Id
                                                            // of 1 or more is chosen.
                                                            if (ValidationForLoyalityAccount())
                                                            {
                                                                if (RefBillNoValidation())
                                                                {
                                                                    if (ValidateMRPOnSalesRate())
                                                                    {
                                                                        // Rows that would leave stock negative. When the
                                                                        // list is empty, only the duplicate-products check
                                                                        // remains.
                                                                        var negList = _viewModel.DoNotAllowNegativeStockValidation();
                                                                        if (negList.Count > 0)
                                                                        {
                                                                            // In blocking mode the negative-balance list window
                                                                            // is opened with true, and a true return from it
                                                                            // stops the save.
                                                                            if (LoginUserOptions.DoNotAllowNegativeStock)
                                                                            {
                                                                                ConfigHelperForTrans cht = new ConfigHelperForTrans();
                                                                                // The window's bool is read differently in the two
                                                                                // modes. Opened with true here, a true return blocks
                                                                                // the save. Opened with false in the warning branch,
                                                                                // a true return lets the save go on.
                                                                                if (cht.NegativeBalancesListWindow(negList, true))
                                                                                {
                                                                                    return false;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Duplicate products are checked only after the
                                                                                    // stock rules have let the save continue.
                                                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                    {
                                                                                        return true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                                                    }
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Warning mode: the list is shown with false, and
                                                                                // the user's answer decides whether the save
                                                                                // continues.
                                                                                if (LoginUserOptions.EnableNegativeStockWarnings)
                                                                                {
                                                                                    ConfigHelperForTrans cht = new ConfigHelperForTrans();
                                                                                    // A true return means the user accepted the negative
                                                                                    // stock, so the duplicate check runs next; a false
                                                                                    // return stops the save.
                                                                                    if (cht.NegativeBalancesListWindow(negList, false))
                                                                                    {
                                                                                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                        {
                                                                                            return true;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // No negative-stock rows, so only the
                                                                            // duplicate-products rule can still stop the save.
                                                                            if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                            {
                                                                                return true;
                                                                            }
                                                                            else
                                                                            {
                                                                                msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        msh.MessageBox(MessageType.Information, "Rate should be greater than or equal to MRP.");
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    msh.MessageBox(MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                msh.MessageBox(MessageType.Information, "Please Select Loyality Account.");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Information, "Bill value should be greater than or equal to adjustments amount.");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.Information, "Bill Value should be greater than zero.");
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Information, "Negative balance is not allowed for Sales A/C.");
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the TCS Account.");
                }
            }
            else
            {
                // A more specific message is shown when cash bill mode is on and the cash bill
                // account is missing or has Id 0. Otherwise the general header message is used.
                if (_viewModel._headerData.IsCashBill == 1 && (_viewModel._headerData.CashBillAccount == null || _viewModel._headerData.CashBillAccount.Id == 0))
                {
                    msh.MessageBox(MessageType.Information, "Please select the CashBill Account.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            return false;
        }

        /// <summary>
        /// Runs only when the header VMSR flag is 1; otherwise it returns true. For checked rows, a
        /// non-zero MRP must not exceed Rate. For example, MRP 100 with Rate 90 returns false at
        /// once, and MRP 100 with Rate 100 passes. MRP 0 always passes.
        /// </summary>
        private bool ValidateMRPOnSalesRate()
        {
            bool isValidated = false;
            if (_viewModel._headerData.VMSR == 1)
            {

                int currentItemCount = 0;
                // The result starts false and is set true only by a row that gets checked, so rows
                // that are skipped do not make it true.
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var item in _viewModel._bodyDataSource)
                    {
                        currentItemCount += 1;
                        // The counter stops the last row of the body from being checked; with
                        // three rows only the first two are examined.
                        if (currentItemCount < _viewModel._bodyDataSource.Count)
                        {
                            if (item.Product != null && item.Product.Id > 0)
                            {
                                // Base unit data is loaded for each product row. Its
                                // IsSerialNoProduct flag decides, through bvh, whether the MRP
                                // rule applies to that row.
                                MstBaseUnitData _baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                                // Rows for which the barcode-type check returns false are accepted
                                // without comparing MRP and Rate.
                                if (_viewModel.bvh.ValidationForAllBarcodeTypes(_baseUnitData.IsSerialNoProduct))
                                {
                                    // An MRP of 0 is accepted for any rate.
                                    if (item.MRP != 0)
                                    {
                                        if (item.MRP <= item.Rate)
                                        {
                                            isValidated = true;
                                        }
                                        else
                                        {
                                            // The first row whose MRP is above its Rate ends the
                                            // loop. The caller then shows the MRP message.
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        isValidated = true;
                                    }
                                }
                                else
                                {
                                    isValidated = true;
                                }
                            }
                        }
                    }
                }
                return isValidated;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Two modes. With credit-days locking on, the customer's outstanding balance is matched
        /// against their debit vouchers to find the voucher the balance reaches back to, and that
        /// voucher's age is compared with PartyCreditDays. Otherwise, when the block or warning
        /// option for sales is on, the age of the first pending voucher is compared instead. In
        /// both modes age is whole days between the invoice date and the voucher date, with time of
        /// day dropped.
        /// </summary>
        private bool CreditDaysValidation()
        {
            if (TalleTor.Constants.LoginUserOptions.EnableCreditDaysLocking)
            {
                List<XElement> creditDaysData = new List<XElement>();

                decimal balanceValue = new decimal();
                // Each returned element is expected to carry Balance, Debit and VoucherDate
                // attributes.
                XElement xelalresult = new MasterPropertiesHelper().GetNoofDaysCustomerHavingBalance(_viewModel._headerData.Party.Id);

                if (xelalresult != null && xelalresult.HasElements)
                {
                    // Only the first element's Balance is read; it is the starting amount that the
                    // Debit values are subtracted from.
                    foreach (var item in xelalresult.Elements())
                    {
                        balanceValue = Convert.ToDecimal(item.Attribute("Balance").Value);
                        break;
                    }
                    // Debits are subtracted row by row until a row's Debit covers what remains.
                    // Example: balance 500 with debits 300 then 400; the first row leaves 200, and
                    // the second row (400 ≥ 200) is the one whose date is aged.
                    foreach (var item in xelalresult.Elements())
                    {
                        if (balanceValue > 0)
                        {
                            // Rows fully covered by the remaining balance are collected for the
                            // dialog and reduce the balance.
                            if (Convert.ToDecimal(item.Attribute("Debit").Value) < balanceValue)
                            {
                                creditDaysData.Add(item);
                                balanceValue -= Convert.ToDecimal(item.Attribute("Debit").Value);
                            }
                            else
                            {
                                // This row covers the rest of the balance. It is added to the
                                // list, and its age alone decides the result.
                                creditDaysData.Add(item);
                                balanceValue = 0;
                                var todaydate = _viewModel._headerData.Date;
                                todaydate = todaydate.Date;
                                // Example: a voucher dated 45 days before the invoice date gives
                                // 45. With PartyCreditDays 30 that exceeds the limit, and the
                                // dialog is shown.
                                int numberofdays = Convert.ToInt32(todaydate.Subtract(Convert.ToDateTime(item.Attribute("VoucherDate").Value).Date).Days);
                                // The dialog lists every collected row and the party name. After
                                // it closes the save is refused no matter how it was closed.
                                if (numberofdays > _viewModel._headerData.PartyCreditDays)
                                {
                                    CreditDaysValidationWindowUC creditDaysUC = new CreditDaysValidationWindowUC(creditDaysData, _viewModel._headerData.Party.Name);
                                    creditDaysUC.cwin.ShowDialog();
                                    return false;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                    return true;
            }
            else if (LoginUserOptions.DoNotSaveTransactionIfCreditDaysExceededInSales || LoginUserOptions.EnableCreditDaysWarningsInSales)
            {
                // Pending vouchers for the party; only the first element's VoucherDate is used.
                XElement xelPData = new MasterPropertiesHelper().GetCustomerPendingVoucherData(_viewModel._headerData.Party.Id);
                if (xelPData != null && xelPData.HasElements)
                {
                    // The initial value is always replaced, because HasElements guarantees at
                    // least one element reaches the loop.
                    DateTime oldVoucherDate = DateTime.Now;
                    foreach (var item in xelPData.Elements())
                    {
                        oldVoucherDate = Convert.ToDateTime(item.Attribute("VoucherDate").Value);
                        break;
                    }
                    var todaydate = _viewModel._headerData.Date;
                    todaydate = todaydate.Date;
                    // The age is whole days. A pending voucher dated the same day as the invoice
                    // gives 0 and always passes when PartyCreditDays is 0 or more.
                    int numberofdays = Convert.ToInt32(todaydate.Subtract(oldVoucherDate.Date).Days);
                    if (numberofdays > _viewModel._headerData.PartyCreditDays)
                    {
                        // When both options are on, the blocking option wins and no question is
                        // asked.
                        if (LoginUserOptions.DoNotSaveTransactionIfCreditDaysExceededInSales)
                        {
                            msh.MessageBox(MessageType.Information, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit days exceeded");
                            return false;
                        }
                        else if (LoginUserOptions.EnableCreditDaysWarningsInSales)
                        {
                            // A true return from the Ok/Cancel question lets the save go on;
                            // Cancel refuses it.
                            if (msh.MessageBox(MessageType.Question, _viewModel._headerData.Party.Name + " Credit days has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                                return true;
                            else
                                return false;
                        }
                    }
                }
                else
                    return true;
            }
            // Reached when locking is on and the balance is 0 or less, when neither credit-days
            // option is on, or when the age is within the limit.
            return true;

        }

        /// <summary>
        /// Checks the reference bill number for duplicates only when the option is on and a number
        /// has been entered. In any other case it returns true.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool _isRefBillNoValidated = false;
            // The menu item, current transaction id, party id, entered number and editMode are
            // passed to the helper, which returns the verdict.
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                _isRefBillNoValidated = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                _isRefBillNoValidated = true;

            return _isRefBillNoValidated;
        }

        /// <summary>
        /// When the option is on, sends the sales (contra) account and the bill value to a stored
        /// procedure. The parsed result must be positive for the save to pass. An empty or
        /// non-numeric result is treated as a pass.
        /// </summary>
        private bool ValidationForSalesAccountBalance()
        {
            if (LoginUserOptions.DoNotAllowExcessLimitForSalesAccountInSales)
            {
                // Request shape is <Mst><MstData AccountId BillValue/></Mst>, with the contra
                // account Id and the footer bill value.
                XElement xelMst = new XElement("Mst",
                    new XElement("MstData",
                                new XAttribute("AccountId", _viewModel._headerData.ContraAccount.Id),
                                new XAttribute("BillValue", _viewModel._footerData.BillValue)));

                string result = dch.GetResultFromDataBase(SPName.GetAccountingSalesAccountBillValueForValidation.ToString(), xelMst,
                    TransType.NULL.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    decimal salesAccountBalance = new decimal();
                    // A result such as "250.00" parses to 250 and passes. "0" or "-10" fail. A
                    // result that does not parse falls through to true.
                    if (decimal.TryParse(result, out salesAccountBalance))
                    {
                        if (salesAccountBalance > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Checks each body row's Rate against MinRate and/or MaxRate, depending on which options
        /// are on. The first failing row shows its message and returns false. Example with both
        /// options on, MinRate 50 and MaxRate 80: Rate 90 passes the min check, then fails the max
        /// check with the max-rate message.
        /// </summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            bool isValidated = false;
            int currentItemCount = 0;

            // With neither option on, the method returns true without looking at the rows.
            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate || LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var item in _viewModel._bodyDataSource)
                    {
                        currentItemCount += 1;
                        // As in the MRP check, the last body row is never compared.
                        if (currentItemCount < _viewModel._bodyDataSource.Count)
                        {
                            // The min check runs before the max check, so a row failing both gets
                            // only the min-rate message.
                            if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
                            {
                                if (item.Rate >= item.MinRate)
                                {
                                    isValidated = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Rate should not be smaller than Min Rate.");
                                    return false;
                                }
                            }
                            // Equal to MaxRate is accepted, since the comparison is less-or-equal.
                            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate)
                            {
                                if (item.Rate <= item.MaxRate)
                                {
                                    isValidated = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Rate should not be greater than Max Rate.");
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return isValidated;
        }
        /// <summary>
        /// Available credit = PartyCreditLimit − (PartyBalance − editedFooterBalance + footer
        /// Balance). Example: limit 10000, balance 8000, edited voucher's stored balance 1500 and
        /// new footer balance 2000 gives 10000 − 8500 = 1500, which passes. A limit of 0 or less
        /// skips the check. The block option shows a message and refuses. The warning option asks
        /// Ok/Cancel.
        /// </summary>
        public bool CreditLimtValidation()
        {
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInSales)
            {
                // Only a positive credit limit is enforced; 0 means no limit is checked.
                if (_viewModel._headerData.PartyCreditLimit > 0)
                {
                    // Blocking mode refreshes PartyBalance from the database before computing. The
                    // warning branch uses the PartyBalance already held in the header.
                    _viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_viewModel._headerData.Party.Id);
                    // Subtracting editedFooterBalance removes the voucher's earlier amount from
                    // the party balance. It is reset to 0 when the form is cleared, so on a new
                    // voucher nothing is subtracted.
                    decimal creditLimitBalance = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance - editedFooterBalance + _viewModel._footerData.Balance);
                    if (creditLimitBalance < 0)
                    {
                        msh.MessageBox(MessageType.Information, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                        return false;
                    }
                }
            }
            else
            {
                // The warning path is reached only when the blocking option is off.
                if (LoginUserOptions.EnableCreditLimitWarningsInSales)
                {
                    if (_viewModel._headerData.PartyCreditLimit > 0)
                    {
                        // Same formula as the blocking path. A negative result such as 10000 −
                        // 10500 = −500 triggers the question.
                        decimal balance = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance - editedFooterBalance + _viewModel._footerData.Balance);
                        if (balance < 0)
                        {
                            if (msh.MessageBox(MessageType.Question, _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Requires a loyalty account with Id of 1 or more only when loyalty points are enabled and
        /// a redeem value above 0 is entered. Otherwise it returns true.
        /// </summary>
        private bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_viewModel._footerData.RedimValue > 0)
                {
                    if (_viewModel._headerData.LoyalityAccount == null || _viewModel._headerData.LoyalityAccount.Id < 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Applies only to ZRA vouchers. An invoice mode must be chosen. For B2B mode, the
        /// reference bill number (shown as the LPO) must have at least 10 characters and the party
        /// TIN must be non-empty. Each failure shows its own message and returns false.
        /// </summary>
        private bool ValidationForESD()
        {
            if (_viewModel._headerData.IsZRA.Equals(1))
            {
                if (_viewModel._headerData.InvoiceMode != null && _viewModel._headerData.InvoiceMode.Id > 0)
                {
                    // Modes other than B2B pass once any invoice mode is chosen.
                    if (_viewModel._headerData.InvoiceMode.Id.Equals(Convert.ToInt32(InvoiceModes.B2B)))
                    {
                        if (!string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                        {
                            // Length counts characters, not only digits; a 10-character value such
                            // as "AB12345678" passes.
                            if (_viewModel._headerData.RefBillNo.Length >= 10)
                            {
                                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyTIN))
                                {
                                    return true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Error, "Customer is not a registered taxpayer");
                                    return false;
                                }
                            }
                            else
                            {

                                msh.MessageBox(MessageType.Error, "Please enter minimum 10 digits of LPO");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter LPO value.");
                            return false;
                        }
                    }
                    else
                        return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Invoice Mode.");
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true without further checks when the voucher is not an e-invoice but is an
        /// e-waybill. Otherwise the party GST number must be non-empty.
        /// </summary>
        private bool ValidationForEInvoice()
        {
            if (_viewModel._headerData.IsEInvoice != 1 && _viewModel._headerData.IsEWaybill.Equals(1))
            {
                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyGST))
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Customer is not a registered taxpayer");

                    return false;
                }
            }
        }

        private bool VerifySellerDetails()
        {
            if (_viewModel._headerData.IsEInvoice != 1 && _viewModel._headerData.IsEWaybill.Equals(1))
            {
                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyGST) && !string.IsNullOrEmpty(_viewModel._headerData.PartyName)
                    && !string.IsNullOrEmpty(_viewModel._headerData.PartyAddress1) && !string.IsNullOrEmpty(_viewModel._headerData.PartyCity)
                    && !string.IsNullOrEmpty(_viewModel._headerData.PartyState))
                {
                    // An empty PIN is accepted; only a non-empty PIN is parsed.
                    if (string.IsNullOrEmpty(_viewModel._headerData.PartyPIN))
                    {
                        return true;
                    }
                    int pin;
                    if (int.TryParse(_viewModel._headerData.PartyPIN, out pin))
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Buyer PIN Code is invalid in buyer details.");
                    }
                }
                else
                {
                    // Only the first missing field in the order GST, name, address, city is named.
                    // State is reported when none of those four is missing.
                    if (string.IsNullOrEmpty(_viewModel._headerData.PartyGST))
                        msh.MessageBox(MessageType.Error, "Buyer GST No is missing in buyer details.");
                    else if (string.IsNullOrEmpty(_viewModel._headerData.PartyName))
                        msh.MessageBox(MessageType.Error, "Buyer Legal Name(buyer name) is missing in buyer details.");
                    else if (string.IsNullOrEmpty(_viewModel._headerData.PartyAddress1))
                        msh.MessageBox(MessageType.Error, "Buyer Address1 is missing in buyer details.");
                    else if (string.IsNullOrEmpty(_viewModel._headerData.PartyCity))
                        msh.MessageBox(MessageType.Error, "Buyer Location(city) is missing in buyer details.");
                    else
                        msh.MessageBox(MessageType.Error, "Buyer State Code & POS State code is missing in buyer details.");
                }
                return false;
            }
        }

        /// <summary>
        /// Order matters: editedFooterBalance is zeroed before anything else, so a later
        /// credit-limit check on a new voucher subtracts nothing. Header, summary and body are
        /// cleared next, then the configured defaults for non-inventory, COTQ, FPH, cash bill mode
        /// and cash bill account are restored and the total bill discount is zeroed.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            editedFooterBalance = 0;
            ClearingHeaderValues();
            ClearSummaryFields();
            ClearingBodyValues();
            // The party combo is re-enabled only when loyalty points are on.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                comboParty.IsEnabled = true;
            }
            _viewModel._headerData.NonInventory = _viewModel._headerData.NonInventoryForConfiguration;
            _viewModel._headerData.COTQ = _viewModel._headerData.COTQForConfiguration;
            _viewModel._headerData.FPH = _viewModel._headerData.FPHForConfiguration;
            _viewModel._headerData.IsCashBill = _viewModel._headerData.IsCashBillForConfiguration;
            _viewModel._headerData.CashBillAccount = _viewModel._headerData.CashBillAccForConfig;
            _viewModel._footerData.ApplyTotalBillDisc = 0;
            _viewModel._footerData.TotalBillDisc = 0;
        }

        /// <summary>
        /// Zeroes the four loyalty point values in the footer: redeemed points, available points,
        /// redeem value and earned points.
        /// </summary>
        private void ClearSummaryFields()
        {
            _viewModel._footerData.RedimLoyalityPoints = 0;
            _viewModel._footerData.AvailableLoyalityPoints = 0;
            _viewModel._footerData.RedimValue = 0;
            _viewModel._footerData.LoyalityPoints = 0;
        }

        /// <summary>
        /// Party, agent and loyalty account are nulled first. Each configured default (party,
        /// currency, branch, location, storage bin, tax class, agent) then replaces the current
        /// value only when it is set and has an Id above 0, so an unset default leaves currency,
        /// branch, location and storage bin as they were. Mode-specific fields for ZRA, e-invoice
        /// and e-waybill are cleared only when that mode's flag is 1.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _viewModel._headerData.Party = null;
            _viewModel._headerData.Agent = null;
            _viewModel._headerData.LoyalityAccount = null;

            // A configured party with Id above 0 is put back after the null above, so a preset
            // party survives every clear.
            if (_viewModel._headerData.PartyForConfiguration != null && _viewModel._headerData.PartyForConfiguration.Id > 0)
                _viewModel._headerData.Party = _viewModel._headerData.PartyForConfiguration;
            if (_viewModel._headerData.CurrencyForConfiguration != null && _viewModel._headerData.CurrencyForConfiguration.Id > 0)
                _viewModel._headerData.Currency = _viewModel._headerData.CurrencyForConfiguration;
            if (_viewModel._headerData.BranchForConfiguration != null && _viewModel._headerData.BranchForConfiguration.Id > 0)
                _viewModel._headerData.Branch = _viewModel._headerData.BranchForConfiguration;
            if (_viewModel._headerData.LocationForConfiguration != null && _viewModel._headerData.LocationForConfiguration.Id > 0)
                _viewModel._headerData.Location = _viewModel._headerData.LocationForConfiguration;
            if (_viewModel._headerData.StorageBinForConfiguration != null && _viewModel._headerData.StorageBinForConfiguration.Id > 0)
                _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBinForConfiguration;
            // The configured tax class is applied only when the configured party has Id 0.
            if (_viewModel._headerData.TaxClassForConfiguration != null && _viewModel._headerData.TaxClassForConfiguration.Id > 0 && _viewModel._headerData.PartyForConfiguration.Id == 0)
                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
            if (_viewModel._headerData.AgentForConfiguration != null && _viewModel._headerData.AgentForConfiguration.Id > 0)
                _viewModel._headerData.Agent = _viewModel._headerData.AgentForConfiguration;

            // Date selection, text fields, bill discount, PS user and the copy-voucher box are
            // cleared. The bill discount rate goes back to its configured default rather than 0.
            dpDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            _viewModel._footerData.BillDisc = 0;
            _viewModel._footerData.BillDiscRate = _viewModel._footerData.BillDiscRateConfigDefaultValue;
            _viewModel._headerData.PSUser = string.Empty;
            txtCopyVNo.Clear();
            // Marks the form as no longer editing an existing voucher.
            atEditMode = false;

            // Fiscal invoice fields are emptied so they do not carry over to the next ZRA voucher.
            if (_viewModel._headerData.IsZRA.Equals(1))
            {
                _viewModel._headerData.InvoiceCode = string.Empty;
                _viewModel._headerData.InvoiceNumber = string.Empty;
                _viewModel._headerData.TerminalId = string.Empty;
                _viewModel._headerData.InvoiceFiscalCode = string.Empty;
                _viewModel._headerData.InvoiceDate_Time = string.Empty;
                _viewModel._headerData.InvoiceDate = string.Empty;
                _viewModel._headerData.InvoiceTime = string.Empty;
                _viewModel._headerData.InvoiceSaleType = string.Empty;

            }
            if (_viewModel._headerData.IsEInvoice.Equals(1))
            {
                _viewModel._headerData.EInvIRN = string.Empty;
                _viewModel._headerData.EInvAckNo = string.Empty;
                _viewModel._headerData.EInvAckDate = string.Empty;
                _viewModel._headerData.EInvCategory = string.Empty;
                _viewModel._headerData.EInvRegRev = string.Empty;
                _viewModel._headerData.EInvDocType = string.Empty;
                _viewModel._headerData.EInvDocNo = string.Empty;
                _viewModel._headerData.EInvDocDate = string.Empty;
                _viewModel._headerData.EInvIGSTOnINTRA = string.Empty;
                // This field is reset to "N" rather than to an empty string, unlike the other
                // e-invoice fields.
                _viewModel._headerData.EInvEComGSTIN = "N";

            }
            // E-waybill fields are reset by type: strings to empty, PIN and distance values to 0,
            // lookup fields to new CommonMstData instances, and the transport document date to the
            // current time. The entered flag is set to false.
            if (_viewModel._headerData.IsEWaybill.Equals(1))
            {
                _viewModel._headerData.IsEwaybillEntered = false;
                _viewModel._headerData.EWbDispName = string.Empty;
                _viewModel._headerData.EWbDispAddress1 = string.Empty;
                _viewModel._headerData.EWbDispAddress2 = string.Empty;
                _viewModel._headerData.EWbDispLocation = string.Empty;
                _viewModel._headerData.EWbDispPin = 0;
                _viewModel._headerData.EWbDispStatecode = new CommonMstData();
                _viewModel._headerData.EWbShipGSTIN = string.Empty;
                _viewModel._headerData.EWbShipLegalName = string.Empty;
                _viewModel._headerData.EWbShipTradeName = string.Empty;
                _viewModel._headerData.EWbShipAddress1 = string.Empty;
                _viewModel._headerData.EWbShipAddress2 = string.Empty;
                _viewModel._headerData.EWbShipLocation = string.Empty;
                _viewModel._headerData.EWbShipPin = 0;
                _viewModel._headerData.EWbShipStatecode = new CommonMstData();
                _viewModel._headerData.EWbTrpDocNo = string.Empty;
                _viewModel._headerData.EWbTrpDocDate = DateTime.Now;
                _viewModel._headerData.EWbTrpId = string.Empty;
                _viewModel._headerData.EWbTrpName = string.Empty;
                _viewModel._headerData.EWbDistance = 0;
                _viewModel._headerData.EWbModeOfTrp = new CommonMstData();
                _viewModel._headerData.EWbVehicleType = new CommonMstData();
                _viewModel._headerData.EWbVehicleNo = string.Empty;
            }

        }

        /// <summary>
        /// Clears the body through the view model, then rebinds the grid to the view model's body
        /// collection. Focus moves to the grid only when not in edit mode.
        /// </summary>
        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }
        #endregion
        #region Cancel Mechanism
        /// <summary>
        /// Opens the cancel dialog and, on OK, checks the entered voucher in order: not already
        /// cancelled, valid against an invoice, no executed pendings, then the accounting and
        /// e-invoice edit/delete checks with "delete". Only then does it call the cancellation
        /// overload. A number of 0 or an empty series reopens the dialog by calling this method
        /// again, and each retry nests one more call. Closing without OK does nothing.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            // Focus is placed in the voucher number box before the modal dialog opens.
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
            {
                if (editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                {
                    // A false result means the voucher is already cancelled, and the else branch
                    // shows that message with the formatted series and number.
                    if (ch.CheckForVoucherCancellation(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                        {
                            // Any non-zero count of executed pendings stops the cancel and builds
                            // a linked-transactions window for the voucher instead.
                            int pendingCheck = ch.CheckPendingsExecuted(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId);
                            if (pendingCheck == 0)
                            {
                                // Both accounting checks are called with "delete" and must pass.
                                // When either returns false, nothing more happens here.
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(editWindow.VoucherSeries, editWindow.VoucherNo, "delete"))
                                {
                                    if (EInvValidationForAccountingSalesInvoiceEditAndDelete(editWindow.VoucherSeries, editWindow.VoucherNo, "delete"))
                                    {
                                        CancelMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
                                    }
                                }

                            }
                            else
                            {
                                // The series and number are combined into one display string,
                                // which is passed to the linked-transactions window together with
                                // the menu item.
                                string pendingBVS = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                                GetLinkedTransactionWindowUC getLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(pendingBVS, false, _fmData.MenuItemId);
                            }
                        }
                        else
                        {
                            string invoiceBVS = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                            GetLinkedTransactionWindowUC getLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(invoiceBVS, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        // Shows the "Already Cancelled" message using the same formatted
                        // series-and-number string.
                        string cancelBVS = vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction '" + cancelBVS + "' Already Cancelled");
                    }
                }
                else
                {
                    // An invalid series or number reopens the cancel dialog.
                    CancelMechanism();
                }
            }
        }
        /// <summary>
        /// Runs the cancellation for a series and number that were already checked. A result of 3
        /// reopens the cancel prompt. A result of 1 builds the cancelled-voucher XML and saves it,
        /// updating the voucher status. Any other result ends without further action.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // The helper gets the form data, the voucher and the linked-transactions procedure
                // name, and returns an int code that picks the next step.
                int resultValue = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.GetCheckLinkedTransactions.ToString());
                if (resultValue == 3)
                {
                    CancelMechanism();
                }
                else if (resultValue == 1)
                {
                    XElement xelCancel = ch.GetCancelledXelementForUpdate(_fmData,
                                              cancelVoucherSeries, cancelVoucherNo);
                    // When the helper returns no XML, no insert or status update is attempted.
                    if (xelCancel != null)
                    {
                        // The cancelled data is saved through SavMstVoucherDataCancelled with the
                        // OTINV transaction type.
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xelCancel, SPName.SavMstVoucherDataCancelled.ToString(), TransType.OTINV.ToString(), _fmData);
                    }
                }
            }
            else
            {
                // A number of 0 or an empty series sends the user back to the cancel prompt.
                CancelMechanism();
            }
        }
        #endregion
    }

}
