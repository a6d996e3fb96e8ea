/*
 * Sets up and drives a medicine purchase voucher screen. It tags lookup labels with master type
 * ids, applies the per-menu, per-role screen layout, and handles opening a voucher passed in from
 * a report. It also builds the XML save payload and runs the save flow. The ITransaction members
 * are thin wrappers around private processes that share control-level state: editMode, the voucher
 * series and number, barcodeInstNo, pluMaxInstNo and the report flags. A save first checks whether
 * the header's Import flag is 0 or 1 and picks a path. On success it clears or refreshes the
 * screen, and for branch stock distribution vouchers it splits body rows per branch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;

using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.FusilEnums;
using TalleTor.Constants;
using PrivoLia;
using PrivoLia.HospitalManagementModel;


using RalbeFen.Helpers;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region Setting MstTypeIds for Custom Labels

        /// <summary>
        /// Gives each lookup label the master type it filters on. The party label is the only one
        /// that depends on a login option: it becomes suppliers-only when
        /// ShowOnlySuppliersInPurchase is set, and accounts otherwise.
        /// </summary>
        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = (int)MstTypeId.Branch;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                lblParty.TypeId = (int)MstTypeId.Suppliers;
            else
                lblParty.TypeId = (int)MstTypeId.Account;
            lblStorageBin.TypeId = (int)MstTypeId.StorageBin;
            lblContraAccount.TypeId = (int)MstTypeId.ContraAccount;
            lblTaxClass.TypeId = (int)MstTypeId.TaxClass;
            lblPriceList.TypeId = (int)MstTypeId.PriceList;
            lblBarcodePolicy.TypeId = (int)MstTypeId.BarcodePolicy;
            lblLocation.TypeId = (int)MstTypeId.Location;
            lblVoucherType.TypeId = (int)MstTypeId.VoucherType;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblAgent.TypeId = (int)MstTypeId.AgentCode;
            lblTransporter.TypeId = (int)MstTypeId.Transporter;
            lblCurrency.TypeId = (int)MstTypeId.Currency;
            lblExchangeRateType.TypeId = (int)MstTypeId.ExchangeRateType;
            lblRoundoffType.TypeId = (int)MstTypeId.RoundingOff;
            lblCostCentre.TypeId = (int)MstTypeId.CostCentre;
            lblWSProduct.TypeId = (int)MstTypeId.Product;
            lblTransitBin.TypeId = (int)MstTypeId.TransitBin;
        }

        #endregion

        #region Applying Screen Configuration

        /// <summary>
        /// Reads the stored layout for this menu item and the user's role, then lays out the
        /// header, summary and body grids. When no configuration exists or it has no child
        /// elements, every panel is still configured with an empty list and the body with null, so
        /// the screen always gets a layout.
        /// </summary>
        void ApplyingScreenConfiguration()
        {
            var screenXEle = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            // Kept in a field so other code on the control can read the same configuration later.
            screenConfigXElement = screenXEle;

            // Both flags are stored as numeric text. "1" or any other nonzero number gives true
            // and "0" gives false. Non-numeric text makes Convert.ToInt32 throw a FormatException.
            if (screenXEle != null && screenXEle.Attribute("SendSMS") != null)
            {
                sendSMS = Convert.ToBoolean(Convert.ToInt32(screenXEle.Attribute("SendSMS").Value));
            }
            if (screenXEle != null && screenXEle.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(screenXEle.Attribute("SendEmail").Value));
            }
            if (screenXEle != null && screenXEle.HasElements)
            {
                foreach (XElement xEle in screenXEle.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        List<XElement> templist = xEle.Elements().ToList();
                        // The one Header field list is applied to several panels, each against the
                        // data object it binds to. Header and consignment panels use header data,
                        // while the summary panel uses footer data.
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpConsignmentNoFill);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._footerData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._headerData, wpSerialNo);
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(templist, _viewModel._productDetailsData, wpProductsDetails);
                        }
                        ch.GetTopFieldsConfiguraion(templist, wpVoucherDisplay);
                        // The count is taken after the configuration has set visibility, so it
                        // reflects what the user will actually see and not the full field set.
                        int visibleColumncount = 0;
                        foreach (UIElement item in wpHeader.Children)
                        {
                            if (item.Visibility == Visibility.Visible)
                            {
                                visibleColumncount++;
                            }
                        }
                        headerVisibleFieldsCount = visibleColumncount;
                        // The header's visible field count, together with the summary's visible
                        // count, decides the panel height caps.
                        SalesScreenConfigurationAdjustmentProcess(visibleColumncount);
                    }
                    else if (xEle.Name.ToString() == "Body")
                    {
                        // userRequiredBodyDict is passed by ref, so the helper can replace or fill
                        // it with the body columns this configuration requires.
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, xEle, ref userRequiredBodyDict);
                    }
                }
            }
            else 
            {
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpConsignmentNoFill);
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._footerData, wpSummary);
                if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._productDetailsData, wpProductsDetails);
                }
                ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// Caps the header and summary panel heights. It uses the header's visible field count
        /// (visibleColumnCount) and the summary's visible count (i). A later matching condition
        /// overwrites an earlier one. For example, 20 header and 5 summary fields cap the header at
        /// 250. With 14 and 5 the cap is 180, but with 14 and 6 no header cap is set because i &lt;
        /// 6 fails. With 35 and 8, both panels are capped at 250.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            int i = SummeryHSCount();
            if (visibleColumnCount > 33)
            {
                wpHeader.MaxHeight = 250;
            }
            if (i > 7)
            {
                wpSummary.MaxHeight = 250;
            }
            if (visibleColumnCount > 18 && i < 7)
            {
                wpHeader.MaxHeight = 250;
            }
            if (visibleColumnCount > 15 && visibleColumnCount < 19 && i < 7)
            {
                wpHeader.MaxHeight = 220;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 16 && i < 6)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 9 && visibleColumnCount < 13 && i < 5)
            {
                wpHeader.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Counts only the summary panel children whose Visibility is Visible. Collapsed and hidden
        /// fields are excluded.
        /// </summary>
        private int SummeryHSCount()
        {
            int visibleCount = 0;
            foreach (UIElement item in wpSummary.Children)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    visibleCount++;
                }
            }
            return visibleCount;
        }

        #endregion

        #region Loading Process

        /// <summary>
        /// Runs once the screen is loaded. It shows the last voucher number, sets the starting
        /// focus, and moves focus to the product combo of the last body row if any rows exist.
        /// </summary>
        void LoadingProcess()
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            int allotedDetailsRowCount = _viewModel._bodyDataSource.Count;
            // Count - 1 targets the last row, and the guard above skips this when the body is
            // empty, which would otherwise give an index of -1.
            if (allotedDetailsRowCount > 0)
                ch.TransactionsUCProductComboBoxFocusAfterMasterCreation(dgBody, allotedDetailsRowCount - 1);
            // The session flag asks for an edit opened from a report. The control-level flag makes
            // sure that edit is applied only once for this control instance, even if loading runs
            // again.
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            ScreenLoadingFromReport();
        }

        /// <summary>
        /// The report helper returns a list of voucher series, voucher number and action. Fewer
        /// than three entries means nothing was requested. The number is parsed with
        /// Convert.ToInt32, which throws on non-numeric text. An action other than Edit, View,
        /// Print or Delete does nothing.
        /// </summary>
        void ScreenLoadingFromReport()
        {
            ReportHelper reh = new ReportHelper();
            List<string> VsNoList = reh.ScreenLoadingFromReport(_fmData);
            if (VsNoList != null && VsNoList.Count > 2)
            {
                if (VsNoList[2] == "Edit")
                {
                    EditMechanism(VsNoList[0], Convert.ToInt32(VsNoList[1]));
                }
                else if (VsNoList[2] == "View")
                {
                    ViewMechanism(VsNoList[0], Convert.ToInt32(VsNoList[1]));
                    // In View mode the save and edit commands are hidden after the voucher is
                    // shown, so the viewed voucher cannot be changed from this screen.
                    reh.HideSaveAndEditTransactionOnView(this);
                }
                else if (VsNoList[2] == "Print")
                {
                    ReprintMechanism(VsNoList[0], Convert.ToInt32(VsNoList[1]));
                }
                else if (VsNoList[2] == "Delete")
                {
                    DeleteMechanism(VsNoList[0], Convert.ToInt32(VsNoList[1]));
                }
            }
        }

        #endregion

        #region Interface Properties

        public int TransID
        {
            get;
            set;
        }
        public string TransName
        {
            get;
            set;
        }

        #endregion

        #region Interface Methods

        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Always reports 1, whatever CancelMechanism did. The same holds for Delete, Import and
        /// GenerateStatement below.
        /// </summary>
        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.HSPPurchaseVouchers, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        #endregion

        /// <summary>
        /// Gives callers the voucher date together with the lock days from the form data, so they
        /// can check the date against the lock window.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #region XElement For Save

        /// <summary>
        /// Builds the "Trans" element sent to the save stored procedure. The voucher series is
        /// recalculated from the date, branch, executive and manual voucher settings every time.
        /// Only a new voucher gets the voucher data element and has the current user stamped as
        /// TransactedUser. In edit mode the voucher keeps its existing numbering and user.
        /// </summary>
        XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The current _voucherSeries is passed in and the result replaces it. Its value after
            // this call is what SaveMechanism uses to format the last voucher number.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherDataXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerDataXEle = _viewModel.GetHeaderDataXElement();
            XElement infoDataXEle = _viewModel.GetInfoDataXElement();
            XElement bodyDataXEle = _viewModel.GetProductsDataXElementRowWise(editMode);
            XElement pendingData = _viewModel.GetPendingBalanceDataXElement();
            XElement ledgerDataXEle = _viewModel.GetLedgerDataXElementRowWise();
            XElement pendingDataForForms = _viewModel.GetPendingBalanceDataXElementForForms();
            XElement pendingSetoffData = _viewModel.GetPendingSetoffDataXElement();
            XElement stockLedgerDataXEle = _viewModel.GetStockLedgerDataXElementRowWiseForInput(editMode);
            XElement stockValuationDataXEle = _viewModel.GetStockValuationDataXElementRowWiseForInput();
            XElement chargesDeductionXele = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement footerDataXEle = _viewModel.GetSummaryDataXElement();
            XElement paymentsDataXEle = _viewModel.GetPaymentsDataXElement();
            XElement billsAdjustmentDataXEle = _viewModel.GetBillsAdjustmentDataXElement();
            XElement bodyTAXACCDataXEle = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement attachDocDataXEle = _viewModel.GetDocumentAttachmentsDataXElement();
            decimal totalImortCost = 0;
            // Import costs are summed only when more than one entry exists. With zero or one entry
            // the total stays 0, so an empty ImportCosts element is sent. The same happens when
            // the costs sum to 0 or less.
            if (_viewModel._importCostsDataSource != null && _viewModel._importCostsDataSource.Count > 1)
            {
                totalImortCost = _viewModel._importCostsDataSource.Sum(x => x.TotalCharges);
            }
            XElement importCostsXEle = new XElement("ImportCosts");
            if (totalImortCost > 0)
            {
                importCostsXEle = _viewModel.GetImportCostsXElement();
            }
            // Attachment files are saved here, before the transaction itself is written, whenever
            // attachment data exists.
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            if (editMode)
            {
                // The element order is the same in both modes. The only difference is that edit
                // mode leaves out voucherDataXEle.
                trans.Add(headerDataXEle, infoDataXEle, bodyDataXEle, pendingData,
                   pendingDataForForms, pendingSetoffData, ledgerDataXEle,
                   stockLedgerDataXEle, stockValuationDataXEle, chargesDeductionXele, footerDataXEle, paymentsDataXEle,
                   billsAdjustmentDataXEle, bodyTAXACCDataXEle, attachDocDataXEle, importCostsXEle);
            }
            else
            {
                trans.Add(voucherDataXEle, headerDataXEle, infoDataXEle, bodyDataXEle, pendingData,
                  pendingDataForForms, pendingSetoffData, ledgerDataXEle,
                  stockLedgerDataXEle, stockValuationDataXEle, chargesDeductionXele, footerDataXEle, paymentsDataXEle,
                  billsAdjustmentDataXEle, bodyTAXACCDataXEle, attachDocDataXEle, importCostsXEle);
            }
            // The barcode, margin, allocated cost and instance-number elements are added only when
            // EnableRMA is on. New and edited vouchers use different barcode builders.
            if (LoginUserOptions.EnableRMA)
            {
                // BarcodesData
                XElement accBarcodeData = new XElement("Barcode");
                if (!editMode)
                    accBarcodeData = _viewModel.GetAccountingBarcodesDataXElementRowWiseForPurhaseVouchers();
                else
                    accBarcodeData = _viewModel.GetAccountingBarcodesDataXElementRowWiseForPurhaseVouchersForEdit();
                XElement barcodeAttributesDataXEle = _viewModel.GetBarcodeAttributesDataXElement();
                XElement marginDetailsDataXEle = _viewModel.GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers();
                XElement allotedCostsDataXEle = _viewModel.GetAllocatedCostsXElement();
                // barcodeInstNo is the highest barcode instance number reached so far, as kept by
                // GetBarcodesForAccountModule.
                XElement maxInstNoDataXEle = new XElement("MaxInstNoData",
                new XAttribute("MaxInstNo", barcodeInstNo));
                trans.Add(accBarcodeData, allotedCostsDataXEle, marginDetailsDataXEle, maxInstNoDataXEle, barcodeAttributesDataXEle);

                // The product PLU element is added only when a PLU instance number was produced,
                // which requires both the RMA and SM options.
                if (pluMaxInstNo > 0)
                {
                    XElement productPLUXEle = new MasterPropertiesHelper().GetMaxProductPLUCodeXElementForAccountingNew(pluMaxInstNo);
                    trans.Add(productPLUXEle);
                }
            }

            return trans;
        }

        #endregion

        /// <summary>
        /// Looks up the pending id for the branch, then saves a new voucher or updates an edited
        /// one. A positive result means success. In that case barcodes may be generated and
        /// printed. After that, an against-transaction voucher reloads the screen unless it is
        /// being reposted, while any other voucher has its values, costs, transaction id and edit
        /// mode reset for the next entry.
        /// </summary>
        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int saveresult = 0;
            if (!editMode)
            {
                saveresult = TransSaveProcess();
            }
            else
            {
                saveresult = TransUpdateProcess(false);
            }
            if (saveresult > 0)
            {
                if (isBarcodeGenerate)
                {
                    new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }
                if (isAgainstTransaction)
                {
                    if (!isReposting)
                        RefreshTransaction();
                }
                else
                {
                    ClearingTheTransactionValues();
                    _viewModel.UpdateFooterData();
                    _viewModel.UpdateSummaryValues();
                    _viewModel._transId = 0;
                    _viewModel._importCostsDataSource.Clear();
                    _viewModel._allocatedCostsDataSource.Clear();
                    _viewModel.UpdateAllocatedCostsSummaryData();
                    editMode = false;
                }
                // Reposting is cleared after any successful save, so the next save behaves
                // normally.
                isReposting = false;
            }
            return saveresult;
        }

        /// <summary>
        /// Commits any pending grid row edit first, so the last typed values are in the data
        /// source. Import value 0 runs a normal save and 1 runs the import save. Any other Import
        /// value returns 0 without saving.
        /// </summary>
        private int TransSaveProcess()
        {
            int saveresult = 0;
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 0)
            {
                // Convert.ToInt32 of the bool gives 1 for true and 0 for false. So saveresult is
                // only a success flag here, not the voucher number.
                saveresult = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                if (LoginUserOptions.EnableRMA)
                {
                    GetBarcodesForAccountModule();
                }
                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
                {
                    pluMaxInstNo = abh.pluMaxInstNo;
                }
                if (ImportValidation())
                {
                    saveresult = Convert.ToInt32(ImportSaveProcess(false));
                    if (saveresult > 0)
                    {
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }
            return saveresult;
        }

        /// <summary>
        /// Runs in this order: barcode assignment, automatic part numbers, transaction validation,
        /// barcode validation, optional automatic bill adjustment, XML build, database save, and
        /// then post-save steps. It returns whether the database result parsed as an integer. That
        /// parsed value is stored as the new voucher number.
        /// </summary>
        private bool SaveMechanism()
        {
            bool res = false;
            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }
            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForMedicinesPurchaseVouchers(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }
            if (ValidTransaction())
            {
                if (ch.OnSaveBarcodeValidation(_viewModel._bodyDataSource, 0))
                {
                    // Automatic bill adjustment runs only when the user has entered no
                    // adjustments, meaning all Adjustments sum to zero. Manual adjustments are
                    // left untouched.
                    if (LoginUserOptions.EnableAutoPurchaseBillsAdjustment)
                    {
                        decimal tBalance = _viewModel._billsAdjustmentsDataSource.Sum(x => x.Adjustments);
                        if (tBalance == 0)
                        {
                            AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled();
                        }
                    }

                    // The new transaction id is the current id for the branch and user plus one.
                    // It must be set before GetXElementForSave, which writes _transId into the
                    // charges and voucher elements.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                    XElement transDataXEle = GetXElementForSave();
                    string result = dch.GetResultFromDataBase(SPName.TransSave.ToString(), transDataXEle, TransType.Transaction.ToString());
                    res = int.TryParse(result, out voucherNo);
                    // The stored procedure returns the voucher number as text. A non-numeric
                    // result or a value of 0 or less is reported as an entry error.
                    if (res && voucherNo > 0)
                    {
                        // Branch stock distribution rows are saved as a separate step, and only
                        // once the main voucher has been written.
                        if (_viewModel._headerData.IsBSD == 1)
                            SaveProcessForBranchStockDistribution();
                        _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                        msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                        //To Display Last Voucher Series and No
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                        // Recording the last series and number on the form data lets other screen
                        // code refer back to the voucher just saved.
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;

                        if (sendSMS)
                        {
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Check The Entered Values.");
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Lets the barcode helper assign barcodes to the body rows. barcodeInstNo never moves
        /// backwards: if the helper reports a lower instance number than the current one, the
        /// current one is kept. For example, a current value of 120 and a helper value of 95 keep
        /// 120.
        /// </summary>
        private bool GetBarcodesForAccountModule()
        {
            bool res = true;
            res = abh.AddingBarcodesAtSavingForAccountPurchaseVouchers(_viewModel, editMode);
            int oldBarcodeInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < oldBarcodeInstNo)
                barcodeInstNo = oldBarcodeInstNo;
            return res;
        }

        /// <summary>
        /// Loads the party's pending purchase bills and lets the view model spread the voucher
        /// amount across them. It does nothing unless the branch, party and currency ids are all
        /// positive.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement filterXEle = new XElement("Pendings",
                                              new XElement("PendingsData",
                                              new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                              new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                                              new XAttribute("PendingTypeId", (int)PendingType.AgainstPurchaseBillAdjustment),
                                              new XAttribute("CurrencyId", _viewModel._headerData.Currency.Id)));
                        _viewModel._billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(filterXEle);

                        // The amount to allocate is the footer balance plus what is already
                        // adjusted. For example, a balance of 800 and 200 adjusted give 1000.
                        decimal headerAmount = _viewModel._footerData.Balance + _viewModel._footerData.Adjusted;

                        _viewModel.GetAutoBillSAdjustmentDataSource(headerAmount);
                        _viewModel.UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the pending-balance stored procedure with the given filter and turns each returned
        /// element into bill adjustment data. Bills with a zero balance are dropped. A null filter,
        /// an empty result or a result with no elements gives an empty collection.
        /// </summary>
        ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            ObservableCollection<BillsAdjustmentsData> res = new ObservableCollection<BillsAdjustmentsData>();
            if (filterXEle != null)
            {
                string result = dch.GetResultFromDataBase(SPName.UpdatePendingBalancesForBillsAdjustmentsUC.ToString(), filterXEle, TransType.BillsAdjustment.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = cmh.ConvertStringToXElement(result);
                    if (resultXEle != null && resultXEle.HasElements)
                    {
                        foreach (var xEle in resultXEle.Elements())
                        {
                            BillsAdjustmentsData badata = _viewModel.GetBillsAdjustmentsData(xEle);
                            if (badata.Balance != 0)
                            {
                                res.Add(badata);
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Builds the rows to save for branch stock distribution. Each body row with distribution
        /// entries gives one new row per entry that has a positive branch id and a positive
        /// quantity. The final row of the body collection is never processed, because i reaches
        /// Count on it. All the collected rows are passed to
        /// SaveMechanismForBranchStockDistribution in one call.
        /// </summary>
        void SaveProcessForBranchStockDistribution()
        {
            List<MedicinesPurchaseVouchersBodyData> productDetailsData = new List<MedicinesPurchaseVouchersBodyData>();
            int i = 0;
            foreach (MedicinesPurchaseVouchersBodyData bd in _viewModel._bodyDataSource)
            {
                i++;
                if (i < _viewModel._bodyDataSource.Count)
                {
                    if (bd.BSDDataSource != null && bd.BSDDataSource.Count > 0)
                    {
                        foreach (BranchStockDistributionData bsdd in bd.BSDDataSource)
                        {
                            if (bsdd.Branch.Id > 0 && bsdd.Qty > 0)
                            {
                                MedicinesPurchaseVouchersBodyData tbd = new MedicinesPurchaseVouchersBodyData(_viewModel);
                                _viewModel.FillingBodyDataValuesForSTB(tbd, bd, bsdd);
                                if (LoginUserOptions.EnableRMA)
                                {
                                    //For LineQty >1
                                    int iras = 0;
                                    // Copies the first bsdd.Qty RMA entries of the source row into
                                    // the new row. For example, a quantity of 3 against 5 serials
                                    // copies the first 3.
                                    foreach (RMAData ras in bd.RMADataSource)
                                    {
                                        iras += 1;
                                        if (iras <= bsdd.Qty)
                                        {
                                            tbd.RMADataSource.Add(ras);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }

                                    MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(tbd.Product.Id);
                                    // When the product's barcode type passes validation, one row
                                    // is created per copied serial, with the serial as its
                                    // LineInfo and a quantity taken from GetRMAQty. Otherwise, the
                                    // single row takes the distribution quantity and the source
                                    // row's LineInfo.
                                    if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                                    {
                                        foreach (RMAData ras in tbd.RMADataSource)
                                        {
                                            MedicinesPurchaseVouchersBodyData strasbd = new MedicinesPurchaseVouchersBodyData(_viewModel);
                                            _viewModel.FillingBodyDataValuesForSTB(strasbd, bd, bsdd);
                                            strasbd.Qty = _viewModel.GetRMAQty(tbd.IsUnique, bsdd.Qty, tbd.Product);
                                            strasbd.LineInfo = ras.SerialNo;
                                            // Unique products other than weight, farmer and
                                            // license barcode types have each used serial removed
                                            // from the source row. This way the next branch's copy
                                            // starts after it. For example, serials A to E split
                                            // between a branch with quantity 2 and one with
                                            // quantity 3 give A and B to the first branch and C, D
                                            // and E to the second.
                                            if (tbd.IsUnique.Equals(1) && !baseUnitData.IsSerialNoProduct.Equals((long)BarcodeTypeId.Weight) && !baseUnitData.IsSerialNoProduct.Equals((long)BarcodeTypeId.Farmer)
                                                && !baseUnitData.IsSerialNoProduct.Equals((long)BarcodeTypeId.License))
                                                bd.RMADataSource.Remove(ras);
                                            productDetailsData.Add(strasbd);
                                        }
                                    }
                                    else
                                    {
                                        tbd.Qty = bsdd.Qty;
                                        tbd.LineInfo = bd.LineInfo;
                                        productDetailsData.Add(tbd);
                                    }
                                }
                                else
                                {
                                    tbd.Qty = bsdd.Qty;
                                    tbd.LineInfo = bd.LineInfo;
                                    productDetailsData.Add(tbd);
                                }
                            }
                        }
                    }
                }
            }
            SaveMechanismForBranchStockDistribution(productDetailsData);
        }
    }
}
