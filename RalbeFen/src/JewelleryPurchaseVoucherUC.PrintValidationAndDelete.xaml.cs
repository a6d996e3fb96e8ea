/*
 * Drives printing, print design, reprint, cancel, delete, view, manual voucher numbering and
 * pre-save validation for the jewellery purchase voucher screen, along with a few header-control
 * handlers. Printing reads the view model's header, body, charges, payments and bills-adjustment
 * collections. It packs them into named sections for NewPrintHelper and then clears the screen if
 * the print succeeds. The lookup actions open a dialog, check the chosen series and number, run
 * server-side checks and then act. Several of them reopen their dialog when the input is invalid
 * or a result code is 3. The control fields editMode, voucherNo, _voucherSeries,
 * editedFooterBalance and stoneDatalist are shared and changed across these paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using RalbeFen.Jewellery;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC : UserControl,ITransaction
    {
        #region PRINT & DESIGN HELPERS
        /// <summary>
        /// Opens the print designer with fresh, empty sample objects instead of live data, so a
        /// layout can be designed without a voucher being loaded. The section names match the ones
        /// PrintMechanism uses when printing for real.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> printingObjList = new List<PrintingDataObjects>();
            printingObjList.Add(new PrintingDataObjects { Name = "Jewellery Purchase Voucher", Obj = new JewelleryOpeningStockBodyData(_viewModel) });
            printingObjList.Add(new PrintingDataObjects { Name = "Stone Details", Obj = new StoneDeatilsData() });
            printingObjList.Add(new PrintingDataObjects { Name = "Bills Adjustments", Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel()) });
            printingObjList.Add(new PrintingDataObjects { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date,_viewModel._headerData.ExchangeRate,_viewModel._headerData.TaxClass,"2") });
            printingObjList.Add(new PrintingDataObjects { Name = "Payments", Obj = new PaymentsData() });


            // The summary section is passed as a separate argument rather than through the list,
            // and PrintMode.Designer is passed as a string.
            pdh.PrintDesignProcess(new JewelleryOpeningStockHeaderData(_viewModel), printingObjList, new JewelleryOpeningStockSummaryData(), PrintMode.Designer.ToString());
        }

        /// <summary>
        /// Print always comes after a successful save or update; nothing is printed if that step
        /// fails. The method returns whether printing itself succeeded.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            // The pending id for the header branch is fetched before saving or updating.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool print = false;
            // A new voucher is saved, while an edited voucher is updated with true passed to
            // TransUpdateProcess.
            if (!editMode) //not edit mode
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    print = PrintMechanism(1);
                }
            }
            else// edit mode
            {
                //update 
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // After a successful update, the last-voucher display is refreshed and edit
                    // mode is left before printing. That way, PrintMechanism's clearing runs
                    // against a screen that is no longer in edit mode.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    print = PrintMechanism(1);
                }
            }
            return print;
        }

        /// <summary>
        /// Shared by save-and-print (printVariation 1) and reprint (printVariation 2); the value is
        /// only passed through to PrintProcess. It copies the voucherNo and _voucherSeries fields
        /// into the header, so callers must set those fields first. It then trims the trailing
        /// entry of the body, payments and charges collections and builds the five print sections.
        /// If the print succeeds, the screen is cleared and the footer and summary are recomputed.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool print = false;
        

            // The header takes the control-level series and number here, which is how
            // ReprintMechanism's assignment to voucherNo reaches the printout.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // The combined display number is built from the series and number that were just
            // assigned.
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);

            //Removing last item of the body from the Printing
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            // RowCount is counted after the trailing body row is removed, so it reflects the rows
            // that actually print.
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

            // For email, the print helper is flagged and told the formatted voucher number.
            if (sendEmail)
            {
                nph._emailPrintHelper = true;
                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
            }

            // Stone details are built after the trailing body row is removed, so stones of that
            // row are not printed.
            SetStoneDetailsListForPrinting();

            // Each section name pairs a collection with the matching section of the print layout.
            List<PrintingDataObjects> printingObjList = new List<PrintingDataObjects>();
            printingObjList.Add(new PrintingDataObjects { Name = "Jewellery Purchase Voucher", ObjList = _viewModel._bodyDataSource });
            printingObjList.Add(new PrintingDataObjects { Name = "Stone Details", ObjList = stoneDatalist });
            printingObjList.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            printingObjList.Add(new PrintingDataObjects { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
            printingObjList.Add(new PrintingDataObjects { Name = "Payments", ObjList = _viewModel._paymentsDataSource });

            print = nph.PrintProcess(_viewModel._headerData, printingObjList, _viewModel._footerData, true, printVariation);
            // Only a successful print clears the form. Otherwise, the header, body and footer stay
            // as they are.
            if (print)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
                return print;
        }

        /// <summary>
        /// Builds two things from the body rows: a one-line summary of each row's stones, and a
        /// flat list of all stones for the Stone Details section. Only stones with a non-null Stone
        /// whose Id is above zero are included. Stones are separated by ", " and the last one ends
        /// with ";". For example, stones A and B give "A 1.50 200.00 300.00, B 0.25 100.00 25.00;"
        /// when two decimal places are in use.
        /// </summary>
        public void SetStoneDetailsListForPrinting()
        {
            // Stone weight uses the user's quantity decimal format, while charge and total use "N"
            // with the amount decimal places.
            string numFormatString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            // The shared list and each row's string are reset first, so calling this again does
            // not duplicate stones.
            stoneDatalist.Clear();
            foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
            {
                data.StoneDetailsListStr = string.Empty;
                List<StoneDeatilsData> list = data.StonesDataSource.Where(x => x.Stone != null && x.Stone.Id > 0).ToList();
                if (list != null && list.Count > 0)
                {
                    int i = 0;
                    foreach (var stoneData in list)
                    {
                        i++;
                        // i counts stones from 1, so only the final stone (i equal to Count) takes
                        // the ";" terminator.
                        if(i< list.Count)
                        {
                            data.StoneDetailsListStr = data.StoneDetailsListStr + stoneData.Stone.Name +" " + stoneData.StoneWeight.ToString(numFormatString) +" "  + stoneData.StoneCharge.ToString("N" + LoginUserSession._amountDecimalPlaces) + " " + stoneData.TotalValue.ToString("N" + LoginUserSession._amountDecimalPlaces)+ ", ";
                        }
                        else
                        {
                            data.StoneDetailsListStr = data.StoneDetailsListStr + stoneData.Stone.Name + " " + stoneData.StoneWeight.ToString(numFormatString) +" "  + stoneData.StoneCharge.ToString("N" + LoginUserSession._amountDecimalPlaces) + " " + stoneData.TotalValue.ToString("N" + LoginUserSession._amountDecimalPlaces) + ";";
                        }

                        // Each stone is tagged with its row's product so that the flat list can
                        // still show which product a stone belongs to.
                        stoneData.Product = data.Product;
                        stoneDatalist.Add(stoneData);
                    }
                }
            }
        }
        #endregion


        #region REPRINT HELPERS
        /// <summary>
        /// This method is for showing reprint window. After Choosing the Voucher No from the window
        /// It will send reprint data to ReprintMechanism() for showing of the choosed voucher no
        /// </summary>
        /// <returns></returns>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            // Returns true whether or not a voucher was chosen or reprinted.
            return true; 

        }

        /// <summary>
        /// This method is for reprinting the Voucher No chosen from the reprint window
        /// </summary>
        /// <param name="reprintVoucherSeries"></param>
        /// <param name="reprintVoucherNo"></param>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // An empty series or a number of zero or below sends the user back to the reprint
            // dialog via ReprintTransaction.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string rvs = reprintVoucherSeries;
                int rvno = reprintVoucherNo;
                // The field voucherNo must hold the reprinted number because PrintMechanism copies
                // it into the header.
                voucherNo = rvno;
                DoReprintMechanism(rvs, rvno);
                // The screen is refreshed after the reprint attempt, whether it succeeded or not.
                RefreshTransaction();

            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// This Method is doing required things for completing reprint transaction
        /// </summary>
        /// <param name="voucherSeries_Reprint"></param>
        /// <param name="voucherNo_Reprint"></param>
        /// <returns></returns>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            // Loads the chosen voucher through the reprint procedure, fills the view model with it
            // and prints it with variation 2. It returns false when the procedure returns nothing,
            // when the returned XML has no child elements, or when an exception occurs. Only the
            // first case shows an error and reopens the dialog; an exception is shown as a
            // warning.
            try
            {
                // The request XML carries the menu item id and the series and number as the VS and
                // VN attributes.
                XElement reprintElement = new XElement("Voucher",
                                          new XElement("VoucherData",
                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                        new XAttribute("VS", voucherSeries_Reprint),
                                                        new XAttribute("VN", voucherNo_Reprint)));
                string status = dch.GetResultFromDataBase(SPName.PR_REPRINT.ToString(), reprintElement, TransType.Edit.ToString());

                if (!string.IsNullOrEmpty(status))
                {
                    // The current screen is cleared before the loaded voucher fills it. This
                    // happens even if the result then fails to parse into elements.
                    ClearingTheTransactionValues();

                    XElement resultElement = cmh.ConvertStringToXElement(status);
                    if (resultElement != null && resultElement.HasElements)
                    {
                        // The series part is taken from the voucher string in the result; the
                        // number part is not used because voucherNo was already set by the caller.
                        string vs = new TrailVersionHelper().GetEditedVoucherVS(resultElement);

                        string[] voucherSeriesAndVoucherNo = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vs);
                        _voucherSeries = voucherSeriesAndVoucherNo[0];

                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultElement, true,true);

                        ReassignPartyMstDataItemsSources();

                        // The reprint result is the print result, so a voucher that loads but
                        // fails to print also returns false.
                        return PrintMechanism(2);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }


            }
            catch (Exception ex)
            {

                msh.MessageBox(MessageType.Warning, ex.Message);
            }

            return false;

        }
        #endregion

        #region CONFIGURE HELPERS

        /// <summary>
        /// This Method is doing Configurations based on the ConfigureUC Settings
        /// </summary>
        /// <returns></returns>
        private bool ConfigureTransactionProcess()
        {
            // Delegates entirely to ConfigHelperForTrans, passing the menu data and this control.
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData,this);
        }
        #endregion

        #region TRANSACTION VALIDATION

        /// <summary>
        /// This method is for gathering all the Validations
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            // Runs the checks in a fixed order and stops at the first failure: header,
            // user-required header fields, body, user-required body fields, bill value, amount,
            // reference bill number, edit-mode checks, credit limit, then duplicate products. Each
            // failing step shows one error message. EditModeValidations and CreditLimtValidation
            // show their own messages, so no message is added here when they fail.
            bool result = _viewModel.DoHeaderTransactionValidationForPV();
            if (result)
            {
                // A valid view-model header can still fail here if a user-configured required
                // field in wpHeader is empty.
                if (!ch.DoUserRequiredHeaderValidation(wpHeader))
                {
                    msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
                    return false;
                }

                if (_viewModel.DoBodyTransactionValidation())
                {
                    // The body row count is passed along with the grid and the per-user
                    // required-field dictionary.
                    if (!ch.DoUserRequiredBodyValidationForFreeQtyUsingTransactions(dgBody,_viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
                    {
                        msh.MessageBox(MessageType.Error, "Please enter the required fields in Body.");
                        return false;
                    }

                    if (_viewModel.BillValueValidation())
                    {
                        if(_viewModel.AmountValidation())
                        {
                            if(RefBillNoValidation())
                            {
                                if(EditModeValidations())
                                {
                                    if (CreditLimtValidation())
                                    {
                                        if(_viewModel.DoNotAllowDuplicateProducts())
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products.");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                            }
                            
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Bill value should be greater than or equal to adjustments amount.");
                        }

                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Bill value should be greater than zero.");
                    }


                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter the required fields in Body or fixe the errors in Body");
                }

            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
            }

            return false;
        }

        /// <summary>
        /// Only acts when one of the two purchase credit-limit options is on; otherwise it passes.
        /// The blocking option takes priority over the warning option. With limit 1000, footer
        /// balance 700, editedFooterBalance 200 and party balance 300, the used amount is (700 −
        /// 200) − 300 = 200. The remaining credit is then 800, so the check passes. A negative
        /// remainder blocks the save or asks for confirmation.
        /// </summary>
        public bool CreditLimtValidation()
        {
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInPurchase)
            {
                // In blocking mode, the party balance is reloaded from the account before the
                // check; the warning branch uses the value already in the header.
                _viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_viewModel._headerData.Party.Id);
                // editedFooterBalance is subtracted so that, in edit mode, the voucher's previous
                // balance is not counted twice. ClearingHeaderValues resets it to 0.
                decimal remainingCredit = _viewModel._headerData.PartyCreditLimit - ((_viewModel._footerData.Balance - editedFooterBalance) - _viewModel._headerData.PartyBalance);
                if (remainingCredit < 0)
                {
                    msh.MessageBox(MessageType.Error, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                    return false;
                }
            }
            else if(LoginUserOptions.EnableCreditLimitWarningsInPurchase)
            {
                decimal remainingCredit = _viewModel._headerData.PartyCreditLimit - ((_viewModel._footerData.Balance - editedFooterBalance) - _viewModel._headerData.PartyBalance);
                if (remainingCredit < 0)
                {
                    // The user may choose to save anyway; Cancel makes the validation fail.
                    if (msh.MessageBox(MessageType.Confirmation, _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                    {
                        return true;
                    }
                    else
                        return false;

                }
            }

            return true;
        }

        /// <summary>
        /// Always passes outside edit mode. In edit mode the bill value must be at least
        /// ValidPendingSetoffValue. For rows holding barcode (RMA) data, each barcode must still
        /// cover what was already sold. valid starts false and is set true only by a checked row. A
        /// body with no row before the last therefore returns false with no message.
        /// </summary>
        private bool EditModeValidations()
        {
            bool valid = false;
            if (editMode)
            {
                // ValidPendingSetoffValue is shown rounded to two places in the failure message.
                if (_viewModel._footerData.BillValue >= _viewModel._headerData.ValidPendingSetoffValue)
                {
                    int rowCount = 0;
                    foreach (JewelleryOpeningStockBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        rowCount++;
                        // The last row of the body is skipped by this check.
                        if ( rowCount < _viewModel._bodyDataSource.Count)
                        {
                            if (bodyData.RMADataSource != null && bodyData.RMADataSource.Count > 0)
                            {
                                foreach (RMAData data in bodyData.RMADataSource)
                                {
                                    // When the available quantity still covers the previous
                                    // quantity, nothing of that barcode was consumed and the row
                                    // passes.
                                    if (data.ValidAvailableQty >= data.PreviousQty)
                                    {
                                        valid = true;
                                    }
                                    else
                                    {
                                        // Otherwise, the row's RMA quantity must cover the
                                        // shortfall. For example, with PreviousQty 5 and
                                        // ValidAvailableQty 3, the row needs at least 2.
                                        if (_viewModel.GetRMAQty(bodyData.IsUnique, bodyData.Qty, bodyData.Product) >= data.PreviousQty - data.ValidAvailableQty)
                                        {
                                            valid = true;
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Error, "Some of the Qty of the Barcode " + data.SerialNo + " in the Row No" + rowCount + " was sold .So the barcode qty should be greater than or equal to " + (data.PreviousQty - data.ValidAvailableQty) + ".");
                                            return false;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                valid = true;
                            }
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "BillValue should be greater than or equal to previously paid amount(" + Math.Round(_viewModel._headerData.ValidPendingSetoffValue, 2) + ").");
                    return false;
                }
            }
            else
            {
                return true;
            }

            return valid;
        }

        /// <summary>
        /// The server check runs only when the duplicate-reference option is on and a reference
        /// bill number is entered; in every other case this passes. The transaction id and editMode
        /// are passed so the server can tell this voucher apart from others.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool validate = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                validate = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId,_viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                validate = true;

            return validate;
        }
        #endregion


        #region CLEARING TRANSACTION VALUES
        /// <summary>
        /// Body values are cleared before header values.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        /// <summary>
        /// This method is for clearing only header values in PurchaseVoucherUC
        /// </summary>
        private void ClearingHeaderValues()
        {
            // Resets the date picker, the text fields and the bill discount amount and rate.
            dpDate.ClearSelDate();
            _viewModel.ClearingTextFields();

            _viewModel._footerData.BillDisc = 0.0M;
            _viewModel._footerData.BillDiscRate = 0.0M;

            // editedFooterBalance is zeroed so that a later credit-limit check on a new voucher is
            // not offset by an old edited balance. The tax class returns to the configured one
            // only when a configured class with a positive Id exists.
            editedFooterBalance = 0;

            atEditMode = false;

            //// Clearing the TaxClass

            if (_viewModel._headerData.TaxClassForConfiguration != null && _viewModel._headerData.TaxClassForConfiguration.Id > 0)
                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
        }

        /// <summary>
        /// This method is for clearing the body values and the charges deductions in PurchaseVoucherUC
        /// </summary>
        private void ClearingAccountsBodyValues()
        {
            // The grid is re-bound after the view model clears its body, so it shows the view
            // model's current collection.
            _viewModel.ClearingAccountsBodyValues();

            dgBody.ItemsSource = _viewModel._bodyDataSource;


            _viewModel._chargesDeductionDataSource.Clear();

            // Focus moves to the body grid only outside edit mode.
            if (!editMode)
            {
                ch.GotFocusToBodyDataGrid(dgBody);
            }
        }
        #endregion

        #region CANCEL HELPERS
        /// <summary>
        /// Opens the cancel dialog, and on OK checks in turn that the voucher is not already
        /// cancelled, that no pendings were executed from it, and that its products were not sold.
        /// It also runs the accounting and input-quantity check before cancelling. Invalid series
        /// or number input reopens the dialog recursively; closing it without OK stops.
        /// </summary>
        private void CancelMechanism()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                if (editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(editWin.VoucherSeries, editWin.VoucherNo, _fmData.MenuItemId))
                    {
                        // A non-zero count stops the cancellation; a GetLinkedTransactionWindowUC
                        // is constructed for the voucher instead.
                        int count = ch.CheckPendingsExecuted(editWin.VoucherSeries, editWin.VoucherNo, _fmData.MenuItemId);
                        if (count == 0)
                        {
                            if (new VoucherDataHelper().VoucherDeleteValidation(editWin.VoucherSeries, editWin.VoucherNo, _fmData.MenuItemId))
                            {
                                if (ValidationForAccountingInputQtyEditAndDelete(editWin.VoucherSeries, editWin.VoucherNo, "delete"))
                                {
                                    CancelMechanism(editWin.VoucherSeries, editWin.VoucherNo);
                                }
                            }
                            else
                            {
                                string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(editWin.VoucherSeries, editWin.VoucherNo);
                                msh.MessageBox(MessageType.Error, "Transaction '" + vocherNoString + "' can not be deleted \n because of some of the products were sold.");
                            }
                        }
                        else
                        {
                            string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(editWin.VoucherSeries, editWin.VoucherNo);
                            GetLinkedTransactionWindowUC getLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(vocherNoString, false,_fmData.MenuItemId);
                        }
                    }
                    else
                    {
                        string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(editWin.VoucherSeries, editWin.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + vocherNoString + "' Already Cancelled");
                    }

                }
                else
                {
                    // An empty series or a number of zero or below reopens the same dialog.
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// This method is for cancel the voucher for a chosen voucher no from the cancel Window
        /// </summary>
        /// <param name="cancelVoucherSeries"></param>
        /// <param name="cancelVoucherNo"></param>
        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            // Runs the cancellation validation procedure. Result code 3 reopens the cancel dialog,
            // and result code 1 builds the cancelled-voucher XML and runs the
            // insert-or-update-cancel procedure. Any other result code does nothing further.
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.PR_PV_VALIDATION.ToString());
                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    // The insertion step is skipped when no cancel element is returned.
                    XElement element = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (element != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(element,SPName.PR_PV_INSERT_OR_UPDATE_CANCEL.ToString(),TransType.Cancellation.ToString(), _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        #endregion


        #region DELETE HELPERS
        /// <summary>
        /// This method is for showing delete window. After Choosing the Voucher No from the window
        /// It will send delete data to DeleteMechanism() for deleting of the choosed voucher no
        /// </summary>
        /// <returns></returns>
        private void DeleteMechanism()
        {
            // The delete dialog is opened with the header date string; without OK nothing happens.
            NewDeleteTransactionWindow deleteWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWin.txtVoucherNo.Focus();
            deleteWin.cwin.ShowDialog();
            if (deleteWin.cwin.OKClicked)
            {
                DeleteMechanism(deleteWin.VoucherSeries, deleteWin.VoucherNo);
            }
        }

        /// <summary>
        /// This method is for deleting the Voucher No chosen from the delete window
        /// </summary>
        /// <param name="deleteVoucherSeries"></param>
        /// <param name="deleteVoucherNo"></param>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // The order of checks matches cancellation: pendings executed, then sold products,
            // then the accounting and input-quantity check. Only then does the deletion procedure
            // run. Invalid input reopens the delete dialog.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int count = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId);
                if (count == 0)
                {
                    if (new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId))
                    {
                        if (ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.PR_PV_DELETE.ToString());
                            // Result code 3 reopens the delete dialog; any other result refreshes
                            // the screen.
                            if (result == 3)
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
                        string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + vocherNoString + "' can not be deleted \n because of some of the products were sold.");
                    }

                }
                else
                {
                    string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC getLinkedTransactionWindowUC = new GetLinkedTransactionWindowUC(vocherNoString, false,_fmData.MenuItemId);
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// This method is for checking validation(PR_INPUT_VOUCHER_NO_VALIDATION) whether voucher transactions for 
        /// deletion and editing is accounted or not + inputproduct quantity not exists in outward
        /// </summary>
        /// <returns></returns>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn,string delOredit)
        {
            // This local voucherNo holds the formatted series-and-number string and hides the
            // control field of the same name, which stays unchanged.
            string voucherNo = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement deleteElement = new XElement("Voucher",
                                      new XElement("VoucherData",
                                                   new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                   new XAttribute("VoucherNo", voucherNo)));

            string result = string.Empty;
            // With RMA enabled the barcode-level procedure is used, otherwise the product-level
            // one. In both cases a result of "1" blocks with a message, an empty result blocks
            // without a message, and any other value passes.
            if (LoginUserOptions.EnableRMA)
            {
                result = dch.GetResultFromDataBase(SPName.PR_RMA_VOUCHER_NO_VALIDATION.ToString(), deleteElement, TransType.RMAValidation.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " +
                                       vocherNoString + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                // delOredit is only inserted into the message text, such as "delete".
                result = dch.GetResultFromDataBase(SPName.PR_INPUT_VOUCHER_NO_VALIDATION.ToString(), deleteElement,
                         TransType.DeleteProcedure.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        string vocherNoString = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " +
                                       vocherNoString + " because some of the products were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }
        #endregion


        #region VIEW HELPERS
        /// <summary>
        /// This method is for showing view window. After Choosing the Voucher No from the window
        /// It will send view data to ViewMechanism() for showing of the choosed voucher no
        /// </summary>
        /// <returns></returns>
        private void ViewTransactionProcess()
        {
            // OK loads the chosen voucher for viewing; closing the dialog any other way refreshes
            // the screen.
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked)
            {
                ViewMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }

        }

        /// <summary>
        /// This method is for showing the Voucher No chosen from the view window
        /// </summary>
        /// <param name="editVoucherSeries"></param>
        /// <param name="editVoucherNo"></param>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // Invalid input does nothing here, unlike reprint and delete, which reopen their
            // dialogs.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                // EditProcess loads the voucher and returns its number as a string; an empty
                // string means nothing was loaded.
                string editedvouchernoasstring = EditProcess(editVoucherSeries, editVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(editedvouchernoasstring))
                {
                    // A viewed voucher is left out of edit mode, and the session flag records that
                    // view was used.
                    editMode = false;

                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        #endregion


        #region MANUAL VOUCHER NO HELPERS
        /// <summary>
        /// Any voucher being edited is discarded before manual numbering starts. The method always
        /// returns 1.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {

            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();

            return 1;
        }

        private void ManuVoucherProcess()
        {

            // The series is built from the menu item, the header date and the branch and executive
            // series texts; the other arguments are empty or zero.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,_viewModel._headerData.Branch.VoucherSeriesText,string.Empty,_viewModel._headerData.Executive.VoucherSeriesText,string.Empty,string.Empty,string.Empty,0,string.Empty);


            ManualVoucherNoData result = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // The chosen number and series are applied only when the manual-number dialog ends
            // with Save or Print.
            if (result.saveClicked || result.printClicked)
            {
                _viewModel._headerData.VoucherNo = result.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = result.VoucherSeries;
                _viewModel._headerData.VoucherSeries = result.VoucherSeries;
                // ManualVoucher is set to 1 only around the save or print call, and only when the
                // chosen number is positive.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (result.saveClicked)
                    {
                        int transResult = SaveTransaction();
                    }
                    else if (result.printClicked)
                    {
                        bool transResult = PrintTransaction();
                    }
                }
            }

            // The manual flag, voucherNo and editMode are reset whatever the outcome, so the next
            // normal save is not treated as manual.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion

        /// <summary>
        /// This Method is Setting the ExchangeRate to 1 if ExchangeRate is Zero
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // A zero exchange rate becomes 1 when the box loses focus; other values, negatives
            // included, are kept.
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void GetStorageBinsList()
        {
            // Bins are loaded only when both the branch and the location have positive ids;
            // otherwise the list is emptied. Either way, the combo box is re-bound to the new
            // list.
            if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location != null && _viewModel._headerData.Location.Id >0)
            {          
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }

                comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        private void ClearingThePendingDataByChangingBranchOrParty()
        {
            // With more than one row, only rows whose PendingTypeId is 0 are kept. The result is a
            // new collection, so the grid must be re-bound to it. The footer is recomputed whether
            // or not rows were removed.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<JewelleryOpeningStockBodyData>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0)).ToList());
                dgBody.ItemsSource = _viewModel._bodyDataSource;
            }

            _viewModel.UpdateFooterData();
        }
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            // A selected location is copied onto every body row. Without one, the combo's
            // ItemsSource is set to null first so that assigning the same LocationList again
            // rebinds it. Storage bins are reloaded in both cases because they depend on the
            // location.
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
                {
                    data.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }

            GetStorageBinsList();
        }

        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // A selected executive is copied onto every body row. Without one, the grid's
            // executive column combo, not the header combo, is rebound to ExecutiveList.
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
                {
                    data.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }

        }
        /// <summary>
        /// Reads the GroupId of the first CustomLabel in spWSProduct as a comma-separated list of
        /// ids. An empty list is returned when there is no label or no group ids.
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> ids = new List<long>();

            string groupIds = string.Empty;
            var customLabels = spWSProduct.Children.OfType<CustomLabel>().ToList();
            if (customLabels != null && customLabels.Count > 0)
                groupIds = customLabels[0].GroupId;

            if (!string.IsNullOrEmpty(groupIds))
            {
                string[] splitted = groupIds.Split(new[] { ',' });
                if (splitted != null && splitted.Count() > 0)
                {
                    foreach (var id in splitted)
                    {
                        // Each part is converted with Convert.ToInt64, so a non-numeric or empty
                        // part, as in "1,,2", throws a FormatException.
                        ids.Add(Convert.ToInt64(id));
                    }
                }
            }

            return ids;
        }
    }
}
