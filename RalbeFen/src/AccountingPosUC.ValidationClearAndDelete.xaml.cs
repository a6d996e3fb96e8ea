/*
 * Validates a point-of-sale accounting voucher before it is saved. It also reprints, cancels and
 * deletes stored vouchers, clears the screen, and reloads a deleted voucher for viewing.
 * TransactionValidation runs a fixed chain of checks over the shared _viewModel (its _summaryData,
 * _headerData and _bodyDataSource); the first failing check shows a message and stops the chain.
 * Reprint fetches the voucher XML from the database in up to two lookups, clears the view model,
 * refills it and prints. Cancel and delete open a voucher-number dialog, run the same pre-checks
 * and the same two "delete" validations, and reopen the dialog when the number or series entered
 * is unusable. The editMode flag is shared across these paths: clearing resets it, and the body
 * and pending steps read it.
 */
using DevExpress.Xpf.Core;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        #region event implementations

        /// <summary>
        /// Returns the result of PrintMechanism(2) when the voucher is found. It returns false when
        /// the voucher is not found or when any step throws.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                string splResult = string.Empty;
                // Builds the request <Voucher><VoucherData MenuItemId VS VN/></Voucher>; for
                // example, series "A" and number 15 give VS="A" and VN="15" under the current
                // MenuItemId.
                XElement xEleDLGet = new XElement("Voucher",
                                          new XElement("VoucherData",
                                          new XAttribute("MenuItemId", _fmData.MenuItemId),
                                           new XAttribute("VS", voucherSeries_Reprint),
                                           new XAttribute("VN", voucherNo_Reprint)));

                // Both lookups use the same stored procedure and trans type; only the MenuItemId
                // attribute differs between them.
                splResult = dch.GetResultFromDataBase(SPName.InsExistingBarcodesDetails.ToString(), xEleDLGet, TransType.GetAccountingSerialBarcodes.ToString());

                // A null or empty result from the first lookup retries with
                // _fmData.BaseMenuItemId, so a voucher not found under the current menu item can
                // still be found under the base one.
                if (string.IsNullOrEmpty(splResult))
                {
                    XElement xEleDLGetWithOutSerialNo = new XElement("Voucher",
                                         new XElement("VoucherData",
                                         new XAttribute("MenuItemId", _fmData.BaseMenuItemId),
                                          new XAttribute("VS", voucherSeries_Reprint),
                                          new XAttribute("VN", voucherNo_Reprint)));

                    splResult = dch.GetResultFromDataBase(SPName.InsExistingBarcodesDetails.ToString(), xEleDLGetWithOutSerialNo, TransType.GetAccountingSerialBarcodes.ToString());
                }

                // Only a non-empty result from either lookup leads to the reload and print;
                // otherwise the user is asked for a valid number.
                if (!string.IsNullOrEmpty(splResult))
                {
                    // The view model is cleared first, so the parsed voucher is filled into a
                    // reset state rather than on top of the voucher currently shown.
                    _viewModel.ClearingTheTransactionValues();
                    // XElement.Parse throws on text that is not well-formed XML; the catch below
                    // shows that message and the method returns false.
                    var result = XElement.Parse(splResult);

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(result, true);
                    // An IsZRA of exactly 1 labels the printout "Copy"; any other value, including
                    // 0, labels it "Duplicate".
                    if (_viewModel._summaryData.IsZRA.Equals(1))
                        _viewModel._headerData.DuplicateCopy = "Copy";
                    else
                        _viewModel._headerData.DuplicateCopy = "Duplicate";

                    // These calls run in a set order: pending data is prepared, the ESD sale type
                    // is set, and only then is the voucher printed, so the print sees the header
                    // values set just above.
                    SetPendingDataForEdit();
                    ESDinvoiceSaleTypeFillingForReprint();
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No");
                    // After the error, ReprintTransaction is called to prompt again; this call
                    // itself still falls through to return false.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Errors from the database call, the parse, the fill or the print all arrive here.
                // Only the message is shown, and false is returned.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Acts only when IsZRA is 1, and then sets the sale type from CreditBill. For example,
        /// CreditBill 1 gives the description of SaleType.Credit, while CreditBill 0 or any other
        /// value gives SaleType.Cash. When IsZRA is not 1, InvoiceSaleType is left unchanged.
        /// </summary>
        private void ESDinvoiceSaleTypeFillingForReprint()
        {
            if (_viewModel._summaryData.IsZRA.Equals(1))
            {
                if (_viewModel._summaryData.CreditBill.Equals(1))
                    _viewModel._headerData.InvoiceSaleType = LoginUserSession.GetEnumDescription(SaleType.Credit);
                else
                    _viewModel._headerData.InvoiceSaleType = LoginUserSession.GetEnumDescription(SaleType.Cash);
            }
        }

        /// <summary>
        /// Passes the form data and this control to ConfigHelperForTrans and returns its result
        /// unchanged.
        /// </summary>
        private bool TransactionConfigure()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Checks run in the order written, and each one runs only if all earlier ones passed. True
        /// is returned only at the end, after the negative-stock handling and the duplicate-product
        /// check. Some checks (ESD, credit voucher, rate bounds, exchange amount) show their own
        /// message, so a failure there reaches the final return false with no second message.
        /// </summary>
        private bool TransactionValidation()
        {
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                if (_viewModel.DoUserDefinedRequiredValidation())
                {
                    bool userReqHead = ch.DoUserRequiredHeaderValidation(wpHeader);
                    if (userReqHead)
                    {
                        if (_viewModel.BodyValidation())
                        {
                            // The third argument is one more than the row count; for example, 3
                            // body rows pass 4.
                            bool userReqBody = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);
                            if (userReqBody)
                            {
                                // ValidationForESD shows its own message, which is why this if has
                                // no else branch.
                                if (ValidationForESD())
                                {
                                    if (BillValidation())
                                    {
                                        // A false here needs no message in this method, because
                                        // BillValueValidationForCreditVoucherAmount reports it.
                                        if (BillValueValidationForCreditVoucherAmount())
                                        {
                                            // Each rate violation is reported inside the called
                                            // method, and the chain stops on the first bad row.
                                            if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                                            {
                                                if (ValidationForExchangeAmount())
                                                {
                                                    // BillValueValidationForExchangeAmount shows nothing
                                                    // itself; its failure is reported by the else branch
                                                    // further down, which is matched to this if.
                                                    if (BillValueValidationForExchangeAmount())
                                                    {
                                                        if (_viewModel.ValidationForLoyalityAccount())
                                                        {
                                                            if (_viewModel.CollectionValidationForPOS())
                                                            {
                                                                if (_viewModel.GiftVouchersAmountValidationForPOS())
                                                                {
                                                                    if (_viewModel.AmountValidation())
                                                                    {
                                                                        if (ValidateMRPOnSalesRate())
                                                                        {
                                                                            // An empty list skips straight to the duplicate
                                                                            // check. A non-empty list is handled according to
                                                                            // the two negative-stock options below.
                                                                            List<NegativeBalancesData> negativeBalances = _viewModel.DoNotAllowNegativeStockValidation();
                                                                            if (negativeBalances.Count > 0)
                                                                            {
                                                                                // The two options read the window's answer in
                                                                                // opposite ways. With the DoNotAllowNegativeStock
                                                                                // flag (window opened with true), a true answer
                                                                                // blocks the save. With warnings only (window opened
                                                                                // with false), a true answer lets it go on to the
                                                                                // duplicate check.
                                                                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                                                                {
                                                                                    if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalances, true))
                                                                                    {
                                                                                        return false;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // The duplicate-product check is the last step on
                                                                                        // every path that can succeed; only its true result
                                                                                        // makes the whole chain return true.
                                                                                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                        {
                                                                                            return true;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products.");
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (LoginUserOptions.EnableNegativeStockWarnings)
                                                                                    {
                                                                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeBalances, false))
                                                                                        {
                                                                                            if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                            {
                                                                                                return true;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products.");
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
                                                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                {
                                                                                    return true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products.");
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            msh.MessageBox(MessageType.Error, "Rate should be greater than or equal to MRP.");
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        msh.MessageBox(MessageType.Error, "Bill value should be greater than or equal to adjustments amount.");
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    msh.MessageBox(MessageType.Error, "Gift Vouchers Amount Should Not Exceed The Bill Value.");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // A collection failure on a credit bill whose
                                                                // balance is zero gets an information message and
                                                                // stops. Any other collection failure gets the error
                                                                // message below and a focus move.
                                                                if (_viewModel._summaryData.CreditBill == 1 && _viewModel._summaryData.BalanceTotal == 0)
                                                                {
                                                                    msh.MessageBox(MessageType.Information, "For CreditBill balance should not be zero");
                                                                    return false;
                                                                }
                                                                else
                                                                {
                                                                    msh.MessageBox(MessageType.Error, "Collection Amount should not be less than Bill Value.");
                                                                    // Focus goes to the first tender box holding a
                                                                    // positive amount, checked in the order Cash, Card,
                                                                    // UPI. For example, Cash 0 and Card 500 focus
                                                                    // txtCard. When all three are zero, focus is not
                                                                    // moved.
                                                                    if (_viewModel._summaryData.Cash > 0)
                                                                    {
                                                                        txtCash.Focus();
                                                                        txtCash.SelectAll();
                                                                    }
                                                                    else
                                                                    if (_viewModel._summaryData.Card > 0)
                                                                    {
                                                                        txtCard.Focus();
                                                                        txtCard.SelectAll();
                                                                    }
                                                                    else
                                                                    if (_viewModel._summaryData.UPI > 0)
                                                                    {
                                                                        txtUPI.Focus();
                                                                        txtUPI.SelectAll();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Error, "Please Select Loyality Account.");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This reports a failed
                                                        // BillValueValidationForExchangeAmount. It uses the
                                                        // same credit-bill split as the collection check but
                                                        // moves no focus.
                                                        if (_viewModel._summaryData.CreditBill == 1 && _viewModel._summaryData.BalanceTotal == 0)
                                                        {
                                                            msh.MessageBox(MessageType.Information, "For CreditBill balance should not be zero");
                                                            return false;
                                                        }
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Error, "Collection Amount should not be less than Bill Value.");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Error, "Bill Value should be greater than zero.");
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Please enter required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please enter required fields in Body or fixe the errors in Body");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please enter the required Fields in Header.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter the required Fields.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the required Fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Enforced only when VMSR is 1; any other value passes at once. A row is considered only
        /// when it has a product whose Id is above 0. For example, MRP 100 with Rate 95 fails, and
        /// Rate 100 passes, since equality is allowed. The result starts false and only a
        /// considered row sets it true, so with VMSR 1 an empty body, or a body whose rows all lack
        /// a product, returns false.
        /// </summary>
        private bool ValidateMRPOnSalesRate()
        {
            bool result = false;
            if (_viewModel._summaryData.VMSR == 1)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var bodyData in _viewModel._bodyDataSource)
                    {
                        if (bodyData.Product != null && bodyData.Product.Id > 0)
                        {
                            // One base-unit lookup is made per considered row; its
                            // IsSerialNoProduct value decides whether the MRP rule applies to that
                            // row.
                            MstBaseUnitData baseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                            if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                            {
                                // An MRP of 0 skips the comparison, and the row counts as passing.
                                if (bodyData.MRP != 0)
                                {
                                    if (bodyData.MRP <= bodyData.Rate)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        // The first row whose MRP exceeds its rate ends the loop;
                                        // later rows are not checked.
                                        return false;
                                    }
                                }
                                else
                                {
                                    result = true;
                                }
                            }
                            else
                            {
                                result = true;
                            }
                        }
                    }
                }

                return result;
            }

            return true;
        }

        /// <summary>
        /// Requires a selected coupon account with Id above 0 only when CouponsAmount is positive;
        /// a zero or negative coupon amount passes without checking the account.
        /// </summary>
        private bool ValidationForCouponsAccount()
        {
            if (_viewModel._summaryData.CouponsAmount > 0)
            {
                if (_viewModel._headerData.CouponAccount != null && _viewModel._headerData.CouponAccount.Id > 0)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs only when at least one of the three rate options is on. Each row is checked against
        /// the enabled options in the order min rate, max rate, MRP, and the first violation shows
        /// its message and returns false. For example, MinRate 50, MaxRate 120 and Rate 130 pass
        /// the min check and fail on max. With an option on and an empty body, result stays false.
        /// </summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            bool result = false;
            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate || LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate || LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (var body in _viewModel._bodyDataSource)
                    {
                        if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
                        {
                            // Equality passes: a Rate equal to MinRate is accepted.
                            if (body.Rate >= body.MinRate)
                            {
                                result = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Rate should not be smaller than Min Rate.");
                                return false;
                            }
                        }

                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate)
                        {
                            // Equality passes here as well; a Rate equal to MaxRate is accepted.
                            if (body.Rate <= body.MaxRate)
                            {
                                result = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Rate should not be greater than Max Rate.");
                                return false;
                            }
                        }

                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
                        {
                            // An MRP of 0 means no MRP is set, so such a row skips this
                            // comparison.
                            if (body.MRP == 0 || body.Rate <= body.MRP)
                            {
                                result = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Rate should not be greater than MRP.");
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// Applies only when ExchangeAmount is positive, and requires Net above 0, BillValue and
        /// TotalValue not negative. A cash bill (CreditBill 0) then needs Cash + Card + UPI to
        /// reach TotalValue. For example, 400 + 300 + 300 against 1000 passes. Any other CreditBill
        /// value instead needs a positive BalanceTotal. This method shows no message; the caller
        /// does.
        /// </summary>
        private bool BillValueValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if (_viewModel._summaryData.TotalValue >= 0)
                    {
                        if (_viewModel._summaryData.CreditBill == 0)
                        {
                            if ((_viewModel._summaryData.Cash + _viewModel._summaryData.Card + _viewModel._summaryData.UPI) >= _viewModel._summaryData.TotalValue)
                            {
                                return true;
                            }

                            return false;
                        }
                        else
                        {
                            if (_viewModel._summaryData.BalanceTotal > 0)
                            {
                                return true;
                            }

                            return false;
                        }
                    }

                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Applies only when ExchangeAmount is positive. After the Net and BillValue guard, it
        /// passes in three cases: GenerateCV is 0 and the exchange does not exceed the bill,
        /// IsRefund is 1, or GenerateCV is 1. For example, GenerateCV 0, exchange 300 and bill 250
        /// fail. A GenerateCV other than 0 or 1 without a refund also fails.
        /// </summary>
        private bool ValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if ((_viewModel._summaryData.GenerateCV == 0 && _viewModel._summaryData.ExchangeAmount <= _viewModel._summaryData.BillValue) || _viewModel._summaryData.IsRefund == 1 || _viewModel._summaryData.GenerateCV == 1)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Exchange amount should be less than or equal to billvalue.");
                        return false;
                    }
                }
                else
                {
                    // This message covers both Net not above 0 and a negative BillValue.
                    msh.MessageBox(MessageType.Error, "BiilValue sholud be grater than zero.");
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Applies only when CreditVoucherAmount is positive. Unlike the exchange check, it needs
        /// BillValue strictly above 0. After that it passes if AllowCVPartialConsumption is 1, if
        /// IsRefund is 1, or if partial use is 0 and the voucher amount does not exceed the bill.
        /// For example, a voucher of 500 against a bill of 400 with partial use 0 and no refund
        /// shows the error.
        /// </summary>
        public bool BillValueValidationForCreditVoucherAmount()
        {
            if (_viewModel._summaryData.CreditVoucherAmount > 0)
            {
                if (_viewModel._summaryData.BillValue > 0)
                {
                    if ((_viewModel._summaryData.AllowCVPartialConsumption == 0 && _viewModel._summaryData.CreditVoucherAmount <= _viewModel._summaryData.BillValue) || _viewModel._summaryData.IsRefund == 1 || _viewModel._summaryData.AllowCVPartialConsumption == 1)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Credit Voucher Amount Should be Less than or equals to Bill Value.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Bill Value Should not be Zero.");
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A complementary bill (IsComplementary 1) passes whatever its value. Otherwise BillValue
        /// must be above 0, so 0 or a negative value fails, and the caller reports it.
        /// </summary>
        private bool BillValidation()
        {
            if (_viewModel._summaryData.IsComplementary == 1)
            {
                return true;
            }
            else if (_viewModel._summaryData.BillValue > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs only for a new voucher; in edit mode it returns true at once. Each body row with a
        /// PendingId above 0 adds its id and Qty to a Pending request. With no such rows, no
        /// database call is made. A result holding child elements lists the vouchers to show in
        /// PendingsExecutedWindow, and the save is blocked by returning false. An empty result, or
        /// one without children, passes.
        /// </summary>
        private bool OnSaveValidationForPendings()
        {
            if (!editMode)
            {
                XElement xelePending = new XElement("Pending");
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (item.PendingId > 0)
                    {
                        xelePending.Add(new XElement("PendingData",
                                        new XAttribute("PendingId", item.PendingId),
                                        new XAttribute("Qty", item.Qty)));
                    }
                }

                if (xelePending.HasElements)
                {
                    // The request goes to the UpdPendingDetails procedure under the
                    // PendingsExecuted trans type; only a non-empty result is parsed.
                    string result = dch.GetResultFromDataBase(SPName.UpdPendingDetails.ToString(), xelePending, TransType.PendingsExecuted.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xele = XElement.Parse(result);
                        if (xele != null && xele.HasElements)
                        {
                            List<NegativeBalancesData> pendings = new List<NegativeBalancesData>();
                            foreach (var item in xele.Elements())
                            {
                                NegativeBalancesData data = new NegativeBalancesData();
                                if (item.Attribute("VoucherNo") != null)
                                    data.Description = item.Attribute("VoucherNo").Value;

                                // Keeps each voucher number once; for example, results A1, A1, B2
                                // give a list of A1 and B2.
                                if (pendings.Where(x => x.Description.Equals(data.Description)).ToList().Count == 0)
                                    pendings.Add(data);
                            }

                            new ConfigHelperForTrans().PendingsExecutedWindow(pendings);

                            return false;
                        }
                        return true;
                    }
                    return true;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// An empty mobile number passes. Otherwise the required length is read from the database
        /// rather than fixed, and a count of 0 turns the check off. For any other count the length
        /// must match exactly. For example, a count of 10 with "98765" focuses and selects the
        /// mobile box and shows the message with 10 in it.
        /// </summary>
        private bool MobileNoTenDigitValidation()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
            {
                int mobileNoDigits = GetMobileNoDigits();

                if (mobileNoDigits > 0)
                {
                    if (!string.IsNullOrEmpty(_viewModel._headerData.MobileNo))
                    {
                        if (_viewModel._headerData.MobileNo.Length == mobileNoDigits)
                        {
                            return true;
                        }
                        else
                        {
                            txtMobileNo.Focus();
                            txtMobileNo.SelectAll();
                            new MSGHelper().MessageBox(MessageType.Error, "Mobile No Digits Should Be Equals To '" + mobileNoDigits + "' Digits.");
                            return false;
                        }
                    }
                    else
                    {
                        txtMobileNo.Focus();
                        txtMobileNo.SelectAll();
                        new MSGHelper().MessageBox(MessageType.Error, "Mobile No Required.");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads MobileNoValidate from the first CompanyDetails row on every call. An empty or
        /// non-numeric result leaves result at 0, because TryParse sets 0 on failure; "10" gives
        /// 10.
        /// </summary>
        private int GetMobileNoDigits()
        {
            int result = 0;
            string spQuery = "select top(1) MobileNoValidate from dbo.CompanyDetails";

            string splResult = new GetDataBaseResultHelper().GetResultFromDB(spQuery);

            if (!string.IsNullOrEmpty(splResult))
            {
                int.TryParse(splResult, out result);
            }

            return result;
        }

        /// <summary>
        /// Applies only when IsZRA is 1, and then an invoice mode with Id above 0 must be selected.
        /// Only the Purchase_Order mode checks further: RefBillNo must be present and at least 10
        /// characters long, and PartyTIN must be present. Other modes pass. For example, "LPO12345"
        /// (8 characters) is rejected, while a 10-character value passes.
        /// </summary>
        private bool ValidationForESD()
        {
            if (_viewModel._summaryData.IsZRA.Equals(1))
            {
                if (_viewModel._headerData.InvoiceMode != null && _viewModel._headerData.InvoiceMode.Id > 0)
                {
                    if (_viewModel._headerData.InvoiceMode.Id.Equals(Convert.ToInt32(InvoiceModes.Purchase_Order)))
                    {
                        if (!string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                        {
                            if (!(_viewModel._headerData.RefBillNo.Length < 10))
                            {
                                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyTIN))
                                {
                                    return true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Exception, "Customer is not a registered taxpayer");
                                    return false;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Exception, "Please enter minimum 10 digits of LPO");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please enter LPO value.");
                            return false;
                        }
                    }
                    else
                        return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Invoice Mode.");
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Puts the screen back into new-voucher state. The edit flags, date and view model are
        /// reset, and the before-editing lists are replaced with new empty lists. The summary is
        /// then recomputed over the emptied data. The last voucher number is rebuilt from _fmData's
        /// last series and number and displayed, and the multiple-copy list and first-DL flag are
        /// reset.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            editMode = false;
            dpDate.ClearSelDate();
            _viewModel.ClearingTheTransactionValues();
            _viewModel.beforeEditingList = new List<AccountingPOSBodyData>();
            _viewModel.beforeEditingExchangeList = new List<AccountingExchangeData>();
            _viewModel.UpdateSummaryData();

            // The party combo is only re-enabled here, and only when loyalty points are on; it is
            // never disabled in this method.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                comboParty.IsEnabled = true;
            }

            atEditMode = false;
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
            multipleCopyVNoList.Clear();
            isFirstDLVoucher = true;
        }

        /// <summary>
        /// Empties the body and charges collections, rebinds the grid to the same body collection,
        /// and moves focus into the grid only when not in edit mode.
        /// </summary>
        private void ClearingBodyValues()
        {
            ClearBody();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Both collections are emptied in place, so anything already holding these collection
        /// references, such as the grid, sees them empty.
        /// </summary>
        public void ClearBody()
        {
            _viewModel._bodyDataSource.Clear();
            _viewModel._chargesDeductionDataSource.Clear();
        }

        /// <summary>
        /// Shows the cancel dialog, and does nothing further when OK is not clicked. On OK with a
        /// missing series or a number not above 0, it calls itself to reopen the dialog, and this
        /// repeats until usable input or a dismissal. A voucher passes only if it clears the
        /// cancellation check, the invoice check, a zero pending count and both "delete"
        /// validations, in that order. The &amp;&amp; skips the POS validation when the
        /// sales-invoice one fails.
        /// </summary>
        private void CancelMechanism()
        {
            var cancelWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            cancelWindow.txtVoucherNo.Focus();
            cancelWindow.cwin.ShowDialog();
            if (cancelWindow.cwin.OKClicked)
            {
                if (cancelWindow.VoucherNo > 0 && !string.IsNullOrEmpty(cancelWindow.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId))
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId))
                        {
                            // A non-zero count sends the formatted voucher number to
                            // GetLinkedTransactionWindowUC instead of cancelling.
                            int pendingsExecuted = ch.CheckPendingsExecuted(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId);
                            if (pendingsExecuted == 0)
                            {
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, "delete") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, "delete"))
                                {
                                    CancelMechanism(cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
                                }
                            }
                            else
                            {
                                string voucherno = vsd.GetVoucherSeriesNoWithCharacter(cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
                                var linkedWindow = new GetLinkedTransactionWindowUC(voucherno, false, _fmData.MenuItemId);
                            }
                        }
                        else
                        {
                            // The same linked-transaction handling as the pending case is used
                            // when the invoice check fails.
                            string voucherno = vsd.GetVoucherSeriesNoWithCharacter(cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
                            var linkedWindow = new GetLinkedTransactionWindowUC(voucherno, false, _fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        // Reaching this branch means the cancellation check returned false, and
                        // the voucher is reported as already cancelled using its formatted number.
                        string voucherno = vsd.GetVoucherSeriesNoWithCharacter(cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + voucherno + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// Checks the number and series again; unusable values reopen the dialog. The result code
        /// decides the next step. VoucherDeleted reopens the dialog. Success builds the
        /// cancelled-status XML and, when it is not null, passes it on with InsCancelVouchers and
        /// the CancelVoucher trans type. Any other code ends here with nothing further done.
        /// </summary>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                var result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.DelBarcodeQtyDetails.ToString());

                if (result == (int)ResultFlage.VoucherDeleted)
                {
                    CancelMechanism();
                }
                else if (result == (int)ResultFlage.Success)
                {
                    var xEleCancelledStatus = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (xEleCancelledStatus != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xEleCancelledStatus, SPName.InsCancelVouchers.ToString(), TransType.CancelVoucher.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        /// <summary>
        /// The dialog receives the header date string and form data. All checks happen in the
        /// overload, which runs only when OK is clicked.
        /// </summary>
        private void DeleteMechanism()
        {
            var deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked)
            {
                DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Deletes only after the invoice check, a zero pending count and both "delete" validations
        /// pass; unlike cancel, there is no already-cancelled check. Unusable input reopens the
        /// dialog. After deletion, a VoucherDeleted code reopens the dialog, and any other code
        /// refreshes the transaction.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                {
                    int pendingsExecuted = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                    if (pendingsExecuted == 0)
                    {
                        if (ValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete") && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            var result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.DelBarcodeQtyDetails.ToString());
                            if (result == (int)ResultFlage.VoucherDeleted)
                            {
                                DeleteMechanism();
                            }
                            else
                            {
                                RefreshTransaction();
                            }
                        }
                    }
                    else
                    {
                        // A voucher with pendings already executed is not deleted; its formatted
                        // number is passed to GetLinkedTransactionWindowUC.
                        string voucherno = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        var linkedWindow = new GetLinkedTransactionWindowUC(voucherno, false, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string voucherno = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    var linkedWindow = new GetLinkedTransactionWindowUC(voucherno, false, _fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// An empty transId is ignored. The deleted voucher's XML is filled in only when it is
        /// non-null and has child elements.
        /// </summary>
        private void DeletedViewProcess(string transId)
        {
            if (!string.IsNullOrEmpty(transId))
            {
                XElement xEle = lh.GetDeletedVoucherData(transId);
                if (xEle != null && xEle.HasElements)
                {
                    FillValuesOfTheTransactionForTheEditedVoucherNo(xEle);
                }
            }
        }

        /// <summary>
        /// Dispatches each child element by its name, in the order the elements appear in the XML.
        /// Names other than the six handled are ignored, and a repeated name is handled again.
        /// Since the summary is recomputed right after Products, it reflects whatever Header or
        /// Collection elements came before Products.
        /// </summary>
        private void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement result)
        {
            foreach (var item in result.Elements())
            {
                if (item.Name.ToString() == "Header")
                {
                    _viewModel.HeaderFillingValues(item, true);
                }
                else
                if (item.Name.ToString() == "Collection")
                {
                    _viewModel.CollectionValuesFillingProcessForPOS(item);
                }
                else
                if (item.Name.ToString() == "UPI")
                {
                    _viewModel.UPIValuesFillingProcessForPOS(item);
                }
                else
                if (item.Name.ToString() == "Products")
                {
                    // The barcode-aware fill is chosen when the AllowBarcodesInAccountingSales
                    // option is on; both fills receive the current editMode.
                    if (LoginUserOptions.AllowBarcodesInAccountingSales)
                        _viewModel.BodyFillingValuesForSMBarcodesInPOS(item, editMode);
                    else
                        _viewModel.BodyFillingValues(item, editMode);

                    _viewModel.UpdateSummaryData();
                }
                else
                if (item.Name.ToString() == "Summary")
                {
                    // The Summary element feeds the charges and deductions fill, not the summary
                    // totals, which come from UpdateSummaryData above.
                    _viewModel.ChargesDeductionsCollectionFillingProcess(item);
                }
                else
                if (item.Name.ToString() == "LPGain")
                {
                    _viewModel.LoyalityPointsFillingForDeletedView(item);
                }
            }
        }

        #endregion event implementations
    }
}
