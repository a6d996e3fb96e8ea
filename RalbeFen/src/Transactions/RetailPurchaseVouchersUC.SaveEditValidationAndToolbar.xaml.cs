/*
 * Handles saving, editing, validating, printing, reprinting and deleting purchase vouchers for
 * this user control. A new voucher is saved by running ValidTransaction's chain of checks, taking
 * the next transaction id, building one "Trans" XML document in GetXElementForSave and passing it
 * to a stored procedure that returns the voucher number. Editing starts at EditTransaction's
 * prompt, then EditMechanism's checks, then EditProcess, which fetches the voucher, fills the view
 * model and sets editMode. UpdateMechanism later writes it back under the edited series and
 * number. The methods share editMode, _voucherSeries, voucherNo, editedVoucherSeries,
 * editedVoucherNo and the view model's _transId. Toolbar handlers use the editDone, reprintDone
 * and deleteDone flags so a second click cannot start the same action while one is running.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for RetailPurchaseVouchersUC.xaml
    /// </summary>
    public partial class RetailPurchaseVouchersUC : UserControl
    {
        #region Save Mechanism
        /// <summary>
        /// Returns true only when the stored procedure answers with a positive integer voucher
        /// number. A failed check inside ValidTransaction shows its own message and returns false
        /// here without any further message. A failed barcode check also returns false, with no
        /// message shown by this method.
        /// </summary>
        private bool SaveMechanism()
        {
            bool retVal = false;
            if (LoginUserOptions.EnableSM)
            {
                // Runs before ValidTransaction, so anything it sets on the view model is already
                // in place when body rows are checked for a Code or PartNo2.
                abh.AutoGenerationOfPartNo2ForPurchaseVouchers(this._viewModel);
                // GetXElementForSave appends the max PLU code element only when this copied value
                // is above zero.
                pluMaxInstNo = abh.pluMaxInstNo;
            }
            if (ValidTransaction())
            {
                // Passes 0 as the transaction id here because the voucher is new. UpdateMechanism
                // passes the loaded _transId instead.
                if (this.ch.OnSaveBarcodeValidation(this._viewModel._bodyDataSource, 0))
                {
                    // The new id is one more than the highest id the helper returns for this
                    // branch and user, so a returned 41 gives 42. It must be set before
                    // GetXElementForSave, which writes _transId into the voucher data and
                    // charges/deductions elements.
                    this._viewModel._transId = this.ch.GetTransIdForARequiredBranchAndUserId(this._viewModel._headerData.Branch.Id) + 1;
                    XElement XEData = this.GetXElementForSave();
                    string data = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.InsertOrUpdateOrDeletePurchaseVouchersData.ToString(), XEData, TalleTor.LandevelEnums.TransType.Add.ToString());
                    // TryParse writes the voucherNo field even when it fails. For example, "125"
                    // gives 125 and true, while "0", an empty string or non-numeric text gives
                    // false with voucherNo left at 0.
                    retVal = int.TryParse(data, out voucherNo) && voucherNo > 0;
                    if (retVal && voucherNo > 0)
                    {
                        // LastVNo holds the series and number as one display string. It is used in
                        // the message and in the series display.
                        _viewModel._headerData.LastVNo = this.vsnd.GetVoucherSeriesNoWithCharacter(this._voucherSeries, voucherNo);
                        this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                        this.vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        // The series and number are kept on _fmData as the last saved voucher for
                        // this menu.
                        this._fmData.LastVoucherSeries = this._voucherSeries;
                        this._fmData.LastVoucherNo = voucherNo;

                        if (sendSMS)
                        {
                            SMSHelper sMSHelper = new SMSHelper();
                            sMSHelper.SMSProcess(this._fmData, this._viewModel._headerData, this._viewModel._footerData);
                        }

                    }
                    else
                    {
                        // Reached when the database result is not a positive whole number, so
                        // nothing is reported as saved.
                        this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Check The Entered Values.");
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds the root "Trans" element in a fixed child order. In new mode the voucher data
        /// element comes first. Then follow the header, info, body, accounts, set-off, stock,
        /// valuation, charges, summary, tax and attachment elements, and after them barcode,
        /// margin, MaxInstNoData, barcode attributes and, optionally, the max PLU code. Calling it
        /// also recomputes _voucherSeries and saves document attachments, so it has effects beyond
        /// its return value.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement XEData = new XElement("Trans");
            // The user is stamped only on new vouchers, so an edit keeps the header's existing
            // TransactedUser.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // Unlike EditTransaction and DeleteMechanism, this call passes an empty string in the
            // voucher type series position. The current _voucherSeries is passed in as the last
            // argument.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText,
                string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher,
                this._voucherSeries
            );
            // Built in both modes but added to the document only when editMode is false. It
            // carries voucherNo, editedVoucherNo and _transId together.
            XElement XEForVoucherData = this.ch.GetAdvancedVoucherDataXElement(this._fmData.MenuItemId, this._voucherSeries, this.voucherNo, this.editedVoucherNo, editMode, this._viewModel._transId, this._viewModel._headerData.ManualVoucher);
            XElement XEHeader = _viewModel.GetHeaderDataXElement();
            XElement XEInfo = _viewModel.GetInfoDataXElement();
            // The body rows, and the stock rows below, are produced differently depending on
            // editMode.
            XElement XEBody = _viewModel.GetProductsDataXElementRowWiseForRPV(editMode);
            XElement XEBodyAccounts = _viewModel.GetPendingBalanceDataXElement();
            XElement XEBodyAdvancePendingSetOff = _viewModel.GetLedgerDataXElementRowWiseForRPV();
            XElement XEBodyPendingSetOff = _viewModel.GetPendingSetoffDataXElement();
            XElement XEBodyStock = _viewModel.GetStockLedgerDataXElementRowWiseForInput(editMode);
            XElement XEBodyStockValuation = _viewModel.GetStockValuationDataXElementRowWiseForInputForRPV();
            XElement XEChargesDeductions = new VoucherDataHelper().GetChargesDeductionXElement(this._fmData.MenuItemId,
                this._viewModel._transId, this._viewModel._chargesDeductionDataSource.ToList());
            XElement XESummary = _viewModel.GetSummaryDataXElement();
            XElement XEBodyTaxAccounts = _viewModel.GetBodyTaxAccountsDataXElement();
            //Document Attachment Save
            XElement XEDocumentAttachment = _viewModel.GetDocumentAttachmentsDataXElement();
            // Attachments are stored here, while the XML is being built and before the database
            // call. Both SaveMechanism and UpdateMechanism trigger this through their single call
            // to this method.
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);

            // The two branches differ only in whether the voucher data element leads the list.
            if (editMode)
            {
                XEData.Add(XEHeader, XEInfo, XEBody, XEBodyAccounts, XEBodyPendingSetOff, XEBodyAdvancePendingSetOff,
                    XEBodyStock, XEBodyStockValuation, XEChargesDeductions, XESummary, XEBodyTaxAccounts, XEDocumentAttachment);
            }
            else
            {
                XEData.Add(XEForVoucherData, XEHeader, XEInfo, XEBody, XEBodyAccounts, XEBodyPendingSetOff, XEBodyAdvancePendingSetOff,
                    XEBodyStock, XEBodyStockValuation, XEChargesDeductions, XESummary, XEBodyTaxAccounts, XEDocumentAttachment);
            }
            // Body Name Barcode
            XElement XEBodyBarcode = new XElement("Barcode");
            // The barcode element is replaced in both branches, choosing the edit-mode or input
            // variant of the barcode rows.
            if (editMode)
                XEBodyBarcode = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputEditMode();
            else
                XEBodyBarcode = _viewModel.GetProductsBarcodeDataXElementRowWiseForInput();

            XElement XEBodyName = _viewModel.GetBarcodeAttributesDataXElement();
            // Start Margin Price Details
            XElement XEMarginName = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers();

            // Sends the current barcodeInstNo field as the MaxInstNo attribute.
            XElement xEMaxInstNoData = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", this.barcodeInstNo));

            XEData.Add(XEBodyBarcode, XEMarginName, xEMaxInstNoData, XEBodyName);
            // pluMaxInstNo is assigned from abh in SaveMechanism and UpdateMechanism only when
            // EnableSM is on. With a value of 0 the PLU element is left out.
            if (this.pluMaxInstNo > 0)
            {
                XElement xEMaxProductPLUCodeXElement = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(this.pluMaxInstNo);
                XEData.Add(xEMaxProductPLUCodeXElement);
            }
            // End Margin Price Details
            return XEData;
        }
        #endregion Do Save Mechanism
        #region Update/Edit Mechanism
        /// <summary>
        /// Writes an edited voucher back. It expects EditProcess to have loaded
        /// editedVoucherSeries, editedVoucherNo and _transId. Unlike SaveMechanism, success here is
        /// an empty result string from a different procedure name. Any failing step returns false,
        /// and only the validation steps show messages.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool retVal = false;
            if (LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForPurchaseVouchers(this._viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }
            if (ValidTransaction())
            {
                // The pending-executions count for the edited voucher must be exactly 0, or the
                // update stops with no message from this method.
                if (this.ch.CheckPendingsExecutedProcess(editedVoucherSeries, editedVoucherNo, this._fmData.MenuItemId) == 0)
                {
                    if (this.ch.OnSaveBarcodeValidation(this._viewModel._bodyDataSource, this._viewModel._transId))
                    {
                        // Runs the edit insertion step with the DeleteVoucherEditData procedure
                        // name before the new XML is built and sent. The order matches
                        // DeleteMechanism's use of the same procedure name.
                        this.ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, this._viewModel._transId, TalleTor.LandevelEnums.SPName.DeleteVoucherEditData.ToString());
                        XElement XEData = GetXElementForSave();
                        string result = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.InsertOrUpdateOrDeleteRetailPurchaseVouchersData.ToString(), XEData, TalleTor.LandevelEnums.TransType.Edit.ToString());
                        // An empty string means success. Any returned text makes the method return
                        // false without a message.
                        if (string.IsNullOrEmpty(result))
                        {
                            // In print mode the edited series and number are copied into the
                            // fields that PrintMechanism reads to stamp the header.
                            if (printMode)
                            {
                                this._voucherSeries = editedVoucherSeries;
                                this.voucherNo = editedVoucherNo;
                            }
                            retVal = true;
                            // The transaction id is cleared once the update succeeds, so it is not
                            // carried into the next save.
                            _viewModel._transId = 0;
                            // When isReposting is set, both the success message and the SMS are
                            // skipped.
                            if (!isReposting)
                            {
                                string data = this.vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + data + "' updated successfully.");
                            }
                            if (!isReposting)
                            {
                                if (this.sendSMS)
                                {
                                    SMSHelper sMSHelper = new SMSHelper();
                                    sMSHelper.SMSProcess(this._fmData, this._viewModel._headerData, this._viewModel._footerData);
                                }
                            }

                        }
                    }
                }
            }
            return retVal;
        }
        #endregion Update/Edit Mechanism
        #region Validations
        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure. The chain is: header,
        /// user-required header fields, body rows, user-required body fields, advance pending
        /// set-off quantities, bill value, amount, ref bill number, edit-mode stock checks, credit
        /// limit, then duplicate products. Most failures show a message here. EditModeValidations
        /// and CreditLimtValidation show their own messages or prompts, so those branches add
        /// nothing. The credit limit prompt can only appear once every earlier check has passed.
        /// </summary>
        public bool ValidTransaction()
        {
            bool retVal = this._viewModel.DoHeaderTransactionValidation();
            if (retVal)
            {
                // Both the view model header check and this user-required header check show the
                // same message when they fail.
                bool retBrMstVal = this.ch.DoUserRequiredHeaderValidation(this.wpHeader);
                if (retBrMstVal)
                {
                    // Returns false for an empty grid, so a voucher with no product rows never
                    // gets past this point.
                    bool retBodyVal = DoBodyTransactionValidation();
                    if (retBodyVal)
                    {
                        // Receives the grid, the rows, their count and the user-required field
                        // dictionary.
                        bool retBrBodyVal = this.ch.DoUserRequiredBodyValidationForFreeQtyUsingTransactions(this.dgBody,
                            this._viewModel._bodyDataSource, this._viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (retBrBodyVal)
                        {
                            if (this._viewModel.DoBodyTransactionValidationForPurchaseOrdersAdvPendingSetoff())
                            {
                                if (this._viewModel.BillValueValidation())
                                {
                                    if (this._viewModel.AmountValidation())
                                    {
                                        if (RefBillNoValidation())
                                        {
                                            // For a new voucher this returns true at once. Only
                                            // edited vouchers are checked against quantities
                                            // already sold.
                                            if (EditModeValidations())
                                            {
                                                //Credit Limit Validation
                                                if (CreditLimtValidation())
                                                {
                                                    // Duplicate products are checked last, after the
                                                    // credit limit prompt has been answered.
                                                    if (this._viewModel.DoNotAllowDuplicateProducts())
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");

                                        }

                                    }
                                    else
                                    {
                                        this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                }
                                else
                                {
                                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Bill value should be greater than zero.");
                                }
                            }
                            else
                            {
                                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Given qty should be equal to pending raised qty.");
                            }
                        }
                        else
                        {
                            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Body.");
                        }
                    }
                    else
                    {
                        this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Header.");
                }
            }
            else
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields in Header.");
            }
            return false;
        }
        /// <summary>
        /// Rows whose Product or ContraAccount is null are skipped. Every other row must have
        /// positive ids, a nonzero Qty + FreeQty, and a Code or PartNo2. For example, an empty list
        /// gives false, and a list with only null-product rows gives false. Qty 0 with FreeQty 1
        /// passes, but Qty 2 with FreeQty -2 returns false straight away. The result is true only
        /// if at least one row passes and no row fails.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool retVal = false;
            if (this._viewModel._bodyDataSource.Count > 0)
            {
                foreach (PurchaseVouchersBodyData row in this._viewModel._bodyDataSource)
                {
                    if (row.Product != null && row.ContraAccount != null)
                    {
                        if (row.Product.Id > 0 && row.ContraAccount.Id > 0 && (row.Qty + row.FreeQty) != 0
                            && (!string.IsNullOrEmpty(row.Code) || !string.IsNullOrEmpty(row.PartNo2)))
                            retVal = true;
                        else
                            return false;
                    }

                }
            }
            return retVal;
        }
        //Credit Limit Validation
        public bool CreditLimtValidation()
        {
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInPurchase)
            {
                // Only the blocking path reloads PartyBalance from the database. The warning path
                // below uses whatever PartyBalance the header already holds.
                this._viewModel._headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(this._viewModel._headerData.Party.Id);
                decimal partyAvailableCredit = this._viewModel._headerData.PartyCreditLimit - ((this._viewModel._footerData.Balance - editedFooterBalance) - this._viewModel._headerData.PartyBalance);
                if (partyAvailableCredit < 0)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction could not be saved because " + this._viewModel._headerData.Party.Name + " your credit limit exceeded");
                    return false;
                }
            }
            else if (LoginUserOptions.EnableCreditLimitWarningsInPurchase)
            {
                decimal partyAvailableCredit = this._viewModel._headerData.PartyCreditLimit - ((this._viewModel._footerData.Balance - editedFooterBalance) - this._viewModel._headerData.PartyBalance);
                if (partyAvailableCredit < 0)
                {
                    // The save continues only if the question dialog returns true. Otherwise this
                    // returns false and ValidTransaction stops without another message.
                    if (this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question,
                        this._viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction",
                        "Ok", "Cancel"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// For edited vouchers, checks that quantities already consumed since the voucher was saved
        /// are still covered. The bill value must be at least ValidPendingSetoffValue. Each body
        /// row is checked except the last, since the counter i stops before the final row.
        /// </summary>
        private bool EditModeValidations()
        {
            bool retVal = false;
            if (this.editMode)
            {
                if (this._viewModel._footerData.BillValue >= this._viewModel._headerData.ValidPendingSetoffValue)
                {
                    int i = 0;
                    foreach (PurchaseVouchersBodyData row in this._viewModel._bodyDataSource)
                    {
                        i++;
                        if (i < this._viewModel._bodyDataSource.Count)
                        {
                            if (row.RMADataSource != null && row.RMADataSource.Count > 0)
                            {
                                foreach (RMAData item in row.RMADataSource)
                                {
                                    // With serial (RMA) data, an item passes when its available
                                    // quantity still covers its previous quantity. Otherwise the
                                    // row's RMA quantity must cover the sold part. For example,
                                    // PreviousQty 10 and ValidAvailableQty 4 means 6 were used, so
                                    // the row needs at least 6.
                                    if (item.ValidAvailableQty >= item.PreviousQty)
                                    {
                                        retVal = true;
                                    }
                                    else
                                    {
                                        if (this._viewModel.GetRMAQty(row.IsUnique, (row.Qty + row.FreeQty), row.Product) >= (item.PreviousQty - item.ValidAvailableQty))
                                            retVal = true;
                                        else
                                        {
                                            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Some of the Qty of the Barcode " + item.SerialNo + " in the Row No" + i.ToString() +
                                                " was sold .So the barcode qty should be greater than or equal to " + (item.PreviousQty - item.ValidAvailableQty).ToString() + ".");
                                            return false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Rows without serial data are checked only when negative stock is
                                // disallowed. Otherwise every such row passes.
                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    if (row.ValidAvailableQty > row.PreviousQty)
                                    {
                                        retVal = true;
                                    }
                                    else
                                    {
                                        // For example, PreviousQty 10 and ValidAvailableQty 3
                                        // requires Qty + FreeQty of at least 7. The message rounds
                                        // that difference to two decimals.
                                        if ((row.Qty + row.FreeQty) >= (row.PreviousQty - row.ValidAvailableQty))
                                            retVal = true;
                                        else
                                        {
                                            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Some of the Qty of the product " + row.Product.Name + " in the Row No" + i.ToString() +
                                                " was sold .So the qty should be greater than or equal to " + Math.Round((row.PreviousQty - row.ValidAvailableQty), 2).ToString() + ".");
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    retVal = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Shown when the bill value is below the amount already set off against this
                    // voucher.
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "BillValue should be greater than or equal to previously paid amount(" + Math.Round(this._viewModel._headerData.ValidPendingSetoffValue, 2).ToString() + ").");
                    return false;
                }
            }
            else
            {
                return true;
            }
            return retVal;
        }
        /// <summary>
        /// The database check runs only when the duplicate ref-bill option is on and a ref bill
        /// number was entered. Otherwise the check passes. The current transaction id and editMode
        /// are passed along with the party and ref bill number.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool retVal = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInPurchase && !string.IsNullOrEmpty(this._viewModel._headerData.RefBillNo))
                retVal = this.ch.RefBillNumberValidation(this._fmData.MenuItemId, this._viewModel._transId,
                    this._viewModel._headerData.Party.Id, this._viewModel._headerData.RefBillNo, this.editMode);
            else
                retVal = true;

            return retVal;
        }
        #endregion
        #region Toolbar Options
        /// <summary>
        /// The editDone flag makes a click that arrives while an edit is in progress do nothing. It
        /// is cleared once EditTransaction returns.
        /// </summary>
        private void btnEditTransaction_Click(object sender, RoutedEventArgs e)
        {
            if (!editDone)
            {
                editDone = true;
                this.EditTransaction();
                editDone = false;
            }
        }
        /// <summary>
        /// Opens the modal edit prompt using the series computed from the header, including the
        /// voucher type's series text, and passes the chosen series and number to EditMechanism.
        /// EditMechanism and DoEditMechanism call back into this method to prompt again after
        /// invalid input or a failed fetch.
        /// </summary>
        public void EditTransaction()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText,
                string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, this._voucherSeries
            );
            NewEditTransactionWindow ew = new NewEditTransactionWindow(this._voucherSeries, true);
            ew.txtVoucherNo.Focus();
            ew.cwin.ShowDialog();
            if (ew.cwin.OKClicked)
            {
                this.EditMechanism(ew.VoucherSeries, ew.VoucherNo);
            }
        }
        /// <summary>
        /// Runs the checks in order: the voucher may be edited, it is valid against invoices, it is
        /// not cancelled, no pending executions exist, and the OTP step succeeds. Only then is the
        /// voucher loaded. A number of 0 or less, or an empty series, reopens the prompt instead.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;

                bool retVal = this.ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, this._fmData.MenuItemId);
                if (retVal)
                {

                    bool IsValid = this.ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, this._fmData.MenuItemId);
                    if (IsValid)
                    {
                        bool isCancel = this.ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, this._fmData.MenuItemId);
                        // The check returns true to continue. A false result is reported as a
                        // cancelled transaction.
                        if (isCancel)
                        {
                            // A nonzero count means other transactions have executed against this
                            // voucher. That branch shows the linked-transaction window and clears
                            // the view model's accounts body values.
                            int cntVal = this.ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, this._fmData.MenuItemId);
                            if (cntVal == 0)
                            {
                                // Editing proceeds only when the OTP helper returns true.
                                if (this.ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, this._fmData,
                                    false, this._viewModel._headerData, this._viewModel._footerData))
                                {
                                    this.DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                                }
                            }
                            else
                            {
                                string strData = this.vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                GetLinkedTransactionWindowUC ltwu = new GetLinkedTransactionWindowUC(strData, true, this._fmData.MenuItemId);
                                this._viewModel.ClearingAccountsBodyValues();
                            }
                        }
                        else
                        {
                            string strData = this.vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + strData + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string strData = this.vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        GetLinkedTransactionWindowUC ltwu = new GetLinkedTransactionWindowUC(strData, true, this._fmData.MenuItemId);
                    }
                }
                else
                {
                    string strData = this.vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + strData + "' can not be edited");
                }
            }
            else
            {
                this.EditTransaction();
            }
        }
        /// <summary>
        /// Exceptions thrown while loading, such as from XElement.Parse on malformed data, are
        /// caught and shown as an error message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = this.EditProcess(voucherSeries_Edit, voucherNo_Edit);
                // An empty result means no voucher was fetched. EditProcess has already shown a
                // message, and the prompt reopens.
                if (string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    this.EditTransaction();
                }
            }
            catch (Exception eX)
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, eX.Message);            }
        }
        /// <summary>
        /// Fetches the voucher with a DirectFetch request carrying MenuItemId, VS and VN. On a
        /// non-empty result it clears the form before filling it, so rows from the previous voucher
        /// do not remain. editMode is set only after the clear, so ClearingAccountsBodyValues still
        /// focuses the grid. The fill then runs with editMode true. The returned text is the raw
        /// fetch result.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement XEData = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit),
                new XAttribute("VN", voucherNo_Edit)));
            string data = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.InsertOrUpdateOrDeletePurchaseVouchersData.ToString(), XEData, TalleTor.LandevelEnums.TransType.DirectFetch.ToString());
            if (!string.IsNullOrEmpty(data))
            {
                ClearingTheTransactionValues();
                XElement tmpElement = XElement.Parse(data);
                editMode = true;
                this._viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForRPV(tmpElement, true, editMode);
                ReassignPartyMstDataItemsSources();
                // The branch cannot be changed while editing a loaded voucher.
                this.comboBranch.IsEnabled = false;
                this.editedVoucherNo = voucherNo_Edit;
                // The series and number are read back from the fetched XML. Only the split series
                // part is stored in editedVoucherSeries, and the number comes from the caller's
                // argument.
                string editedVS = this._viewModel.tvH.GetEditedVoucherVS(tmpElement);
                this._viewModel._headerData.LastVNo = editedVS;
                this.vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                string[] sSplit = this.vsnd.GetVoucherSeriesAndVoucherNoBySpliting(editedVS);
                this.editedVoucherSeries = sSplit[0];
                this._viewModel.DoNotAllowDuplicateProducts();
            }
            else
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
            }
            return data;
        }
        private void ClearingTheTransactionValues()
        {
            this.ClearingAccountsBodyValues();
            this.ClearBarcodePropertiesPanel();
        }
        /// <summary>
        /// The grid is rebound to the view model's body collection after clearing. Focus moves to
        /// the grid only when not in edit mode.
        /// </summary>
        private void ClearingAccountsBodyValues()
        {
            this._viewModel.ClearingAccountsBodyValues();
            this.dgBody.ItemsSource = this._viewModel._bodyDataSource;
            if (!editMode)
            {
                this.ch.GotFocusToBodyDataGrid(this.dgBody);

            }
        }
        /// <summary>
        /// The combos are rebound to the view model's branch, contra account and party lists after
        /// a voucher is loaded.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            this.comboBranch.ItemsSource = this._viewModel.BranchList;
            this.comboContraAccount.ItemsSource = this._viewModel.ContraAccountList;
            this.comboParty.ItemsSource = this._viewModel.PartyList;
        }
        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            this.PrintDesignTransaction();
        }
        /// <summary>
        /// Passes the print design helper a single sample object per section through Obj, plus
        /// header and summary wrappers, for the document printer mode. PrintMechanism passes real
        /// row lists through ObjList instead.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(this._fmData.MenuItemId);
            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
            pdo.Add(new PrintingDataObjects()
            { Name = "Purchase Vouchers", Obj = new PurchaseVouchersBodyData(this._viewModel) });
            pdo.Add(new PrintingDataObjects()
            { Name = "Body1", Obj = new PurchaseVouchersBodyData(this._viewModel) });
            pdo.Add(new PrintingDataObjects()
            { Name = "Charges Deductions", Obj = new ChargesDeductionData(this._viewModel._headerData.Date, 1, this._viewModel._headerData.TaxClass, "2") });
            newPrintDesignHelper.PrintDesignProcess(new PurchaseVouchersHeaderData(this._viewModel), pdo,
                new PurchaseVouchersSummaryData(this._viewModel), PrintMode.DocumentPrinter.ToString());
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            this.PrintTransaction();
        }
        /// <summary>
        /// Printing happens only after TransSaveProcess succeeds. The voucher is then printed as a
        /// new print, and the form is refreshed when printing succeeds.
        /// </summary>
        private void PrintTransaction()
        {
            if (TransSaveProcess())
            {
                if (this.PrintMechanism((int)LandevelEnums.PrintVariations.New)) this.RefreshTransaction();
            }
        }
        /// <summary>
        /// Stamps the header with the series, number and combined display text from the
        /// _voucherSeries and voucherNo fields. These are set by a save, by UpdateMechanism in
        /// print mode, or by ReprintMechanism. The method then hands the body and charges lists to
        /// the print helper and refreshes the form when printing succeeds.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool retVal = false;
            // The last charges/deductions row is removed from the view model's own list before it
            // is printed, so the list is changed on every call.
            if (this._viewModel._chargesDeductionDataSource.Count > 0)
                this._viewModel._chargesDeductionDataSource.RemoveAt(this._viewModel._chargesDeductionDataSource.Count - 1);
            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
            pdo.Add(new PrintingDataObjects()
            { Name = "Purchase Vouchers", ObjList = this._viewModel._bodyDataSource });

            pdo.Add(new PrintingDataObjects()
            { Name = "Body1", ObjList = this._viewModel._bodyDataSource });
            pdo.Add(new PrintingDataObjects()
            { Name = "Charges Deductions", ObjList = this._viewModel._chargesDeductionDataSource });

            this._viewModel._headerData.VoucherSeries = this._voucherSeries;
            this._viewModel._headerData.VoucherNo = this.voucherNo;
            this._viewModel._headerData.VoucherSeriesNo = this.vsnd.GetVoucherSeriesNoWithCharacter(this._viewModel._headerData.VoucherSeries, this.voucherNo);

            NewPrintHelper newPrintHelper = new NewPrintHelper(this._fmData.MenuItemId);
            this._viewModel._footerData.RowCount = this._viewModel._bodyDataSource.Count;
            // When sendEmail is set, the helper is also given the voucher display number and the
            // party's email address.
            if (sendEmail)
            {
                newPrintHelper._emailPrintHelper = true;
                newPrintHelper._emailVoucherNo = this._viewModel._headerData.VoucherSeriesNo;
                newPrintHelper._toMailId = this._viewModel._headerData.PartyEmail;
            }
            retVal = newPrintHelper.PrintProcess(_viewModel._headerData, pdo, this._viewModel._footerData, true, printVariation);
            if (retVal)
            {
                this.RefreshTransaction();
            }
            return retVal;
        }
        /// <summary>
        /// The reprintDone flag makes a repeated click do nothing while a reprint is running.
        /// </summary>
        private void btnRePrint_Click(object sender, RoutedEventArgs e)
        {
            if (!reprintDone)
            {
                reprintDone = true;
                this.ReprintTransaction();
                reprintDone = false;
            }
        }
        /// <summary>
        /// Always returns true, whether or not the dialog was confirmed.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow rwin1 = new ReprintWindow(Convert.ToInt32(this._fmData.MenuItemId));
            rwin1.txtVoucherSeries.Focus();
            rwin1.cwin.ShowDialog();
            if (rwin1.cwin.OKClicked)
            {
                this.ReprintMechanism(rwin1.VoucherSeries, rwin1.VoucherNo);
            }
            return true;
        }
        /// <summary>
        /// The fields are set before fetching so PrintMechanism stamps the requested voucher. A
        /// number of 0 or less, or an empty series, reopens the prompt.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;
                this._voucherSeries = voucherSeries_Reprint;
                this.voucherNo = voucherNo_Reprint;
                this.DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
            }
            else
            {
                this.ReprintTransaction();
            }
        }
        /// <summary>
        /// Uses the same DirectFetch request as EditProcess but fills with the non-RPV fill method
        /// and the current editMode, then prints with the Regular variation. An empty fetch shows a
        /// message, reopens the prompt and returns false. Exceptions are shown and also return
        /// false.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement XEData = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", Convert.ToInt32(this._fmData.MenuItemId)),
                new XAttribute("VS", voucherSeries_Reprint),
                new XAttribute("VN", voucherNo_Reprint)));
                string data = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.InsertOrUpdateOrDeletePurchaseVouchersData.ToString(), XEData, TalleTor.LandevelEnums.TransType.DirectFetch.ToString());
                if (!string.IsNullOrEmpty(data))
                {
                    ClearingAccountsBodyValues();
                    XElement tmpElement = XElement.Parse(data);
                    this._viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(tmpElement, true, editMode);
                    return this.PrintMechanism((int)LandevelEnums.PrintVariations.Regular);
                }
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No");
                this.ReprintTransaction();
            }
            catch (Exception eX)
            {
                this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, eX.Message);            }
            return false;
        }
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            this.ConfigureTransaction();
        }
        /// <summary>
        /// When BaseMenuItemId is not positive, the configuration call also receives the
        /// BaseMenuDataNotReceived variation. The method always returns true.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (this._fmData.BaseMenuItemId > 0)
            {
                this.ch.ConfigurationInTransactions(this._fmData, this);
            }
            else
            {
                this.ch.ConfigurationInTransactions(this._fmData, this, (int)(LandevelEnums.ConfigBtnVariation.BaseMenuDataNotReceived));
            }
            return true;
        }
        /// <summary>
        /// The deleteDone flag makes a repeated click do nothing while a deletion is running.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!deleteDone)
            {
                deleteDone = true;
                this.DeleteMechanism();
                deleteDone = false;
            }
        }
        /// <summary>
        /// Computes the series in the same way as EditTransaction and opens the modal delete prompt
        /// with the header date and menu item id. A confirmed prompt goes to the overload that
        /// takes the series and number.
        /// </summary>
        private void DeleteMechanism()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                string.Empty, _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText,
                string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, this._voucherSeries
            );
            NewDeleteTransactionWindow ew = new NewDeleteTransactionWindow(this._voucherSeries, this._viewModel._headerData.DateAsString, this._fmData.MenuItemId);
            ew.txtVoucherNo.Focus();
            ew.cwin.ShowDialog();
            if (ew.cwin.OKClicked)
            {
                this.DeleteMechanism(ew.VoucherSeries, ew.VoucherNo);
            }

        }

        /// <summary>
        /// Deletes only when no pending executions exist, the voucher data helper allows it, and
        /// the accounting input quantity check passes for "delete". If the deletion reports that
        /// the voucher number does not exist, the prompt reopens. Any other result refreshes the
        /// form. A number of 0 or less, or an empty series, also reopens the prompt.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int cntVal = this.ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, this._fmData.MenuItemId);
                if (cntVal == 0)
                {
                    bool deleteValidation = new VoucherDataHelper().VoucherDeleteValidation(deleteVoucherSeries, deleteVoucherNo, this._fmData.MenuItemId);
                    if (deleteValidation)
                    {
                        if (this.ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                        {
                            int ret = this.ch.TransactionsDeletionProcessForAccounting(this._fmData, deleteVoucherSeries, deleteVoucherNo, TalleTor.LandevelEnums.SPName.DeleteVoucherEditData.ToString());
                            if (ret == (int)TalleTor.LandevelEnums.VoucherDataEnum.VoucherNoNotExists)
                            {
                                this.DeleteMechanism();
                            }
                            else
                            {
                                this.RefreshTransaction();
                            }
                        }
                    }
                    else
                    {
                        // This message is shown when VoucherDeleteValidation returns false.
                        string strData = this.vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                        this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + strData + "' can not be deleted \n because of some of the products were sold.");
                    }
                }
                else
                {
                    // A nonzero pending count shows the linked-transaction window instead of
                    // deleting.
                    string strData = this.vsnd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo);
                    GetLinkedTransactionWindowUC ltwu = new GetLinkedTransactionWindowUC(strData, false, this._fmData.MenuItemId);
                }
            }
            else
            {
                this.DeleteMechanism();
            }
        }
        #endregion Toolbar Options
    }
}
