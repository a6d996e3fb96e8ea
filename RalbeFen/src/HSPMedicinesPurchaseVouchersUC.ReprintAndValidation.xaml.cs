/*
 * Builds the footer summary of a medicines purchase voucher, reprints a saved voucher, opens the
 * transaction configuration, and runs the validation chain that decides whether the voucher may be
 * saved. The reprint path goes from a modal dialog that collects series and number, to a check of
 * those two values, to a database fetch that clears the form, reloads the shared view model from
 * the returned XML and then prints. Validation runs its checks in a fixed order, stops at the
 * first failure and usually shows a warning saying which check failed.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia.HospitalManagementModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;

#endregion

namespace RalbeFen
{
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        /// <summary>
        /// Creates a new summary object on the shared view model and fills each total column by
        /// summing that column over all given rows. An empty list gives a RowCount of 0 and every
        /// sum 0, because LINQ Sum returns zero for an empty sequence.
        /// </summary>
        public MedicinesPurchaseVouchersSummaryData UpdateImportFooterData(
            List<MedicinesPurchaseVouchersBodyData> list)
        {
            var fData = new MedicinesPurchaseVouchersSummaryData(_viewModel);

            fData.RowCount = list.Count;
            fData.Qty = list.Sum(x => x.Qty);
            fData.FreeQty = list.Sum(x => x.FreeQty);
            fData.UnitWeight = list.Sum(x => x.UnitWeight);
            fData.TotalWeight = list.Sum(x => x.TotalWeight);
            fData.QtyInBase = list.Sum(x => x.QtyInBase);
            fData.Gross = list.Sum(x => x.Gross);
            fData.InclGross = list.Sum(x => x.InclGross);
            fData.Disc = list.Sum(x => x.Disc);
            fData.InclDisc = list.Sum(x => x.InclDisc);
            fData.AddlDiscBase = list.Sum(x => x.AddlDiscBase);
            fData.InclAddlDiscBase = list.Sum(x => x.InclAddlDiscBase);
            fData.AddlDisc = list.Sum(x => x.AddlDisc);
            fData.InclAddlDisc = list.Sum(x => x.InclAddlDisc);
            fData.TotalDisc = list.Sum(x => x.TotalDisc);
            fData.InclTotalDisc = list.Sum(x => x.InclTotalDisc);
            fData.GrossMinusDisc = list.Sum(x => x.GrossMinusDisc);
            fData.AssVal = list.Sum(x => x.AssVal);
            fData.BED = list.Sum(x => x.BED);
            fData.ST = list.Sum(x => x.ST);
            fData.EdCess = list.Sum(x => x.EdCess);
            fData.SHEdCess = list.Sum(x => x.SHEdCess);
            fData.VAT = list.Sum(x => x.VAT);
            fData.CST = list.Sum(x => x.CST);
            fData.Net = list.Sum(x => x.Net);
            fData.GrossInCC = list.Sum(x => x.GrossInCC);
            fData.DiscInCC = list.Sum(x => x.DiscInCC);
            fData.AllocatedCharges = list.Sum(x => x.AllocatedCharges);
            fData.AllocatedChargesInCC = list.Sum(x => x.AllocatedChargesInCC);
            fData.AllocatedTaxes = list.Sum(x => x.AllocatedTaxes);
            fData.AllocatedTaxesInCC = list.Sum(x => x.AllocatedTaxesInCC);
            fData.AllocatedOtherCost = list.Sum(x => x.AllocatedOtherCost);
            fData.AllocatedOtherCostInCC = list.Sum(x => x.AllocatedOtherCostInCC);
            fData.TotalValue = list.Sum(x => x.TotalValue);
            fData.TotalValueInCC = list.Sum(x => x.TotalValueInCC);
            fData.AllocatedDeduction = list.Sum(x => x.AllocatedDeduction);
            fData.AllocatedDeductionInCC = list.Sum(x => x.AllocatedDeductionInCC);
            fData.LandedCostPerUnit = list.Sum(x => x.LandedCostPerUnit);
            fData.LandedCostPerUnitInCC = list.Sum(x => x.LandedCostPerUnitInCC);
            fData.VATInCC = list.Sum(x => x.VATInCC);
            fData.NetInCC = list.Sum(x => x.NetInCC);
            // TotalQty is summed from Qty alone, so free quantity is not in it. For rows with Qty
            // 10 and 5 and FreeQty 2 on one of them, both Qty and TotalQty are 15 and FreeQty is
            // 2.
            fData.TotalQty = list.Sum(x => x.Qty);
            fData.AcceptedQty = list.Sum(x => x.AcceptedQty);
            fData.RejectedQty = list.Sum(x => x.RejectedQty);

            return fData;
        }
        
        #region ReprintTransaction

        /// <summary>
        /// Opens the reprint window as a modal dialog. It returns true whether the user pressed OK
        /// or cancelled, so the caller cannot tell the two apart.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            var reprintWin = new ReprintWindow(_menuItemId);
            // Focus is requested before ShowDialog, because ShowDialog blocks until the window
            // closes.
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// Reprints only when the number is positive and the series is not null or empty. Otherwise
        /// it falls back to ReprintTransaction. For example, series "A" with number 0 goes to the
        /// fallback.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !String.IsNullOrEmpty(reprintVoucherSeries))
            {
                // Stores the requested number in the control's voucherNo field before the voucher
                // is loaded and printed.
                voucherNo = reprintVoucherNo;

                DoReprintMechanism(reprintVoucherSeries, reprintVoucherNo);
                // Runs after the fetch and print whatever DoReprintMechanism returned, including
                // when it failed or showed a warning.
                RefreshTransaction();
            }
            else ReprintTransaction();
        }

        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The request is a Voucher element with one VoucherData child. The child carries
                // the menu item id and the series and number as the VS and VN attributes.
                var vochData =
                    new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("VS", voucherSeries_Reprint),
                            new XAttribute("VN", voucherNo_Reprint)
                            )
                        );

                // Runs a select through the stored procedure named by the SPName enum value and
                // gets the voucher back as a string.
                var voucherResult = dch.GetResultFromDataBase(
                    SPName.getHSPMedicinesPurchaseVoucherXml.ToString(),
                    vochData, TransType.select.ToString());

                // An empty or null result is taken to mean the voucher was not found, so the user
                // is warned and the reprint prompt opens again.
                if (!String.IsNullOrEmpty(voucherResult))
                {
                    // The form is cleared before the result is parsed. If the parsed XML is null
                    // or has no child elements, the form stays empty and the method returns false
                    // with no message.
                    ClearingTheTransactionValues();
                    var xResult = cmh.ConvertStringToXElement(voucherResult);
                    if (xResult != null && xResult.HasElements)
                    {
                        // The series is taken from the first part of the voucher's VS value after
                        // it is split.
                        var editedVoucherVS = _viewModel.tvH.GetEditedVoucherVS(xResult);
                        var vsAndVNList = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                        _voucherSeries = vsAndVNList[0];

                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xResult, true, true);
                        ReassignPartyMstDataItemsSources();
                        // The method's return value is whatever PrintMechanism returns.
                        return PrintMechanism(2);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception during fetch, load or print is shown as an error, and the method
                // then returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }


        #endregion ReprintTransaction

        /// <summary>
        /// Hands the form data and this control to ConfigHelperForTrans and returns its result.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            var ctrl =
                new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
            return ctrl;
        }

        #region ITransaction Members

        /// <summary>
        /// The checks run in this order: header view-model rules, user-required header fields, body
        /// view-model rules, user-required body fields, pending advance set-off, bill value,
        /// amount, reference bill number, edit mode, credit limit and duplicate products. Both
        /// header failures show the same message.
        /// </summary>
        public bool ValidTransaction()
        {
            var headerValid = _viewModel.DoHeaderTransactionValidation();
            if (headerValid)
            {
                var dThHeader = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (dThHeader)
                {
                    bool dBody = _viewModel.DoBodyTransactionValidation();
                    if (dBody)
                    {
                        // Checks the user-required body fields against every row of the body data
                        // source, using the row count and userRequiredBodyDict.
                        var uN = ch.DoUserRequiredBodyValidationForFreeQtyUsingTransactions(dgBody,
                            _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (uN)
                        {
                            if (_viewModel.DoBodyTransactionValidationForPurchaseOrdersAdvPendingSetoff())
                            {
                                if (_viewModel.BillValueValidation())
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        if (RefBillNoValidation())
                                        {
                                            // When EditModeValidations or CreditLimtValidation
                                            // fails, no message is shown here, so any message
                                            // comes from inside those methods.
                                            if (EditModeValidations())
                                            {
                                                if (CreditLimtValidation())
                                                {
                                                    if (_viewModel.DoNotAllowDuplicateProducts())
                                                    {
                                                        return true;
                                                    }

                                                    msh.MessageBox(MessageType.Warning,
                                                        "Duplicate Products exists in Body, please give another Products.");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Warning,
                                                "Same Ref Bill Number exists for the party \n" +
                                                "please give another Ref Bill Number.");
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Warning,
                                            "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Bill value should be greater than zero.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning,
                                    "Given qty should be equal to pending raised qty.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning,
                            "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Returns true when neither credit option is set. The blocking option is checked before
        /// the warning option, so when both are on, the user is never asked to confirm.
        /// </summary>
        public bool CreditLimtValidation()
        {
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInPurchase)
            {
                // Only this branch reloads PartyBalance from the account before the check. The
                // warning branch uses the balance already held in the header.
                _viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_viewModel._headerData.Party.Id);
                // Remaining = credit limit − (footer balance − editedFooterBalance − party
                // balance). Example: limit 100, footer balance 500, edited balance 0, party
                // balance 100 gives 100 − 400 = −300, so the save is blocked.
                var reminBalance = _viewModel._headerData.PartyCreditLimit - (_viewModel._footerData.Balance - editedFooterBalance - _viewModel._headerData.PartyBalance);
                if (reminBalance < 0)
                {
                    msh.MessageBox(MessageType.Warning, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                    return false;
                }
            }
            else if (LoginUserOptions.EnableCreditLimitWarningsInPurchase)
            {
                var reminBalance = _viewModel._headerData.PartyCreditLimit - (_viewModel._footerData.Balance - editedFooterBalance - _viewModel._headerData.PartyBalance);
                if (reminBalance < 0)
                {
                    // Returns true when the user picks Ok and false when they pick Cancel.
                    if (msh.MessageBox(MessageType.Query,
                         _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                        return true;
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
