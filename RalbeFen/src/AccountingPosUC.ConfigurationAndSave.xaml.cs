/*
 * Configures the AccountingPosUC sales screen from the role's screen configuration XML and carries
 * out the ITransaction operations the host calls, above all save and update.
 * ApplyingScreenConfiguration fetches the configuration once, caches it in screenConfigXElement
 * and pushes its Header and Body parts into the panels and grids; SetConfigurationDefaultValues
 * later reuses that cached element, so it has effect only after configuration has run. Saving
 * passes through a chain of gate checks before an XElement from GetXElementForSave is sent to the
 * SpTranProcessing procedure, whose numeric reply becomes voucherNo. Edit mode goes through
 * UpdateMechanism instead, and import mode saves one voucher per date, party and reference bill
 * group. The fields editMode, voucherNo, _voucherSeries and
 * _fmData.LastVoucherSeries/LastVoucherNo are shared by save, update and the last-voucher display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    public partial class AccountingPosUC : UserControl, ITransaction, IComponentConnector, IStyleConnector
    {
        #region Screen Configuration

        /// <summary>
        /// Builds the column header style by loading DataGridColumnHeaderStyle from the
        /// CustomStyle.xaml resource dictionary and appending setters for bold weight, black
        /// foreground and font size 13.
        /// </summary>
        private Style GetHeaderElementStyle() {
            var dic = new ResourceDictionary();
            dic.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            var DataGridColumnHeaderStyle = (Style)dic["DataGridColumnHeaderStyle"];

            var FontWeight = new Setter();
            FontWeight.Property = FontWeightProperty;
            FontWeight.Value = FontWeights.Bold;

            var Foreground = new Setter();
            Foreground.Property = ForegroundProperty;
            Foreground.Value = Brushes.Black;

            var FontSize = new Setter();
            FontSize.Property = FontSizeProperty;
            // FontSizeProperty is a double dependency property, so the literal is converted; a
            // boxed int would not be accepted as a value for it.
            FontSize.Value = Convert.ToDouble(13);

            DataGridColumnHeaderStyle.Setters.Add(FontWeight);
            DataGridColumnHeaderStyle.Setters.Add(FontSize);
            DataGridColumnHeaderStyle.Setters.Add(Foreground);
            return DataGridColumnHeaderStyle;
        }

        /// <summary>
        /// Method for Setting MaserIds For CustomLabels For Configuration
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Gives each custom label the master type id it looks up. Most ids come from
            // MstTypeId, some are literal numbers used as they stand, and several labels share one
            // id (article and items, card and UPI account, both sales accounts, both executives).
            lblBranch.TypeId = 7;
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblArticle.TypeId = Convert.ToInt32(MstTypeId.ProductCategory);
            lblItems.TypeId = Convert.ToInt32(MstTypeId.ProductCategory);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblHeaderExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblColor.TypeId = Convert.ToInt32(MstTypeId.Color);
            lblSize.TypeId = Convert.ToInt32(MstTypeId.Size);
            // The party label's type depends on the ShowOnlyCustomersInSales login option: 22 when
            // it is set, otherwise 5.
            if (LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = 22;
            else
                lblParty.TypeId = 5;
            lblSalesAccount.TypeId = Convert.ToInt32(MstTypeId.Salesaccount);
            lblCashAccount.TypeId = Convert.ToInt32(MstTypeId.Bank);
            lblCardAccount.TypeId = 24;
            lblUPIAccount.TypeId = 24;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClassification);
            lblLoyalityAccount.TypeId = 1;
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceList);
            lblRoundoffType.TypeId = 10;
            lblInvoiceMode.TypeId = 35;
            lblPaymentMode.TypeId = 36;
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructure);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeType);
            lblCouponAccount.TypeId = Convert.ToInt32(MstTypeId.CouponCode);
            lblExSalesAccount.TypeId = Convert.ToInt32(MstTypeId.Salesaccount);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.ESTABLISHMENT);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.SERVICEAGENT);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.EmpDivision);
        }

         /// <summary>
        /// Method For Applying Screen Configuration
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            // Reads the configuration for this menu item and the logged-in role, then caches it in
            // screenConfigXElement so SetConfigurationDefaultValues can reuse it without fetching
            // again.
            XElement XEcollectionData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            screenConfigXElement = XEcollectionData;
            if (XEcollectionData != null && XEcollectionData.Attribute("SendSMS")!=null)
            {
                // The attribute text goes through int before bool, so "0" gives false and any
                // other integer gives true, while non-numeric text throws FormatException. When
                // the attribute is absent, sendSMS keeps whatever value it already had; the same
                // holds for sendEmail below.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(XEcollectionData.Attribute("SendSMS").Value));
            }
            if (XEcollectionData != null && XEcollectionData.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(XEcollectionData.Attribute("SendEmail").Value));
            }

            // Only top-level children named Header or Body are acted on; any other child element
            // is ignored.
            if (XEcollectionData != null && XEcollectionData.HasElements)
            {
                foreach (var item in XEcollectionData.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        // The same list of header label elements is applied to every panel.
                        // wpColorSizeQty uses the older configuration call, the other panels use
                        // the New variant.
                        List<XElement> AllLabelElement = item.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(AllLabelElement, _viewModel._articlesData, wpColorSizeQty);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpProductDesc);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpItems);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpMultipleCopyVNo);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpMultipleDeliveries);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpSplitableBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpBarcode);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpImage);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpArticleHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._articlesData, wpDescriptionExecutive);
                        // Header and collection panels are configured against _headerData and
                        // _summaryData; all the article-area panels above use _articlesData.
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(AllLabelElement, _viewModel._summaryData, wpCollection);
                        ch.GetTopFieldsConfiguraion(AllLabelElement, wpVoucherDisplay);
                        // Labels whose IsRequired attribute is exactly "1" have their ColumnName
                        // appended to _articleUserDefinedRequiredList; the list is added to, not
                        // replaced.
                        List<XElement> RequiredElements = AllLabelElement.Where(x => x.Attribute("IsRequired").Value.Equals("1")).ToList();
                        if (RequiredElements != null && RequiredElements.Count > 0)
                        {
                            _viewModel._articleUserDefinedRequiredList.AddRange(RequiredElements.Select(x => x.Attribute("ColumnName").Value));
                        }
                        if (item.HasElements)
                        {
                            // Header children holding a ColumnColor or RowColor element are
                            // collected into both _summaryData.ColorXElementList and
                            // colorsColumnXEle. The header child itself is added, once for each of
                            // its own child elements.
                            foreach (var color in item.Elements())
                            {
                                if ((color.Element("ColumnColor") != null || color.Element("RowColor") != null) && color.HasElements)
                                {
                                    foreach (var carray in color.Elements())
                                    {
                                        _viewModel._summaryData.ColorXElementList.Add(color);
                                        this.colorsColumnXEle.Add(color);
                                    }

                                }
                            }
                        }
                    }
                    else if (item.Name.ToString() == "Body")
                    {
                        // FormulaData elements two levels below Body are gathered into FormulaEle
                        // before the body and footer grids are configured. userRequiredBodyDict is
                        // passed by ref, so the call may replace the dictionary instance.
                        foreach (var root in item.Elements())
                        {
                            foreach (var Element in root.Elements())
                            {
                                if (Element.Name.ToString().Equals("FormulaData"))
                                {
                                    _viewModel.FormulaEle.Add(Element);
                                }
                            }
                        }
                        ch.ApplyingAdvancedBodyConfigurationNew(dgBody,dgFooter, wpCustomRunBinding, item, ref userRequiredBodyDict);
                    }
                }
            }
            // These two steps run even when no configuration was found, so party values and combo
            // sources are always refreshed at the end.
            LoadPartyConfigValues();
            ReassignComboBoxItemsSource();
        }

        /// <summary>
        /// Method for Loading Party Config Values
        /// </summary>
        private void LoadPartyConfigValues()
        {
            // Snapshots the configured party and the party combo's enabled state as they stand
            // after configuration was applied.
            _viewModel._configurationParty = _viewModel._headerData.Party;
            _viewModel.isPartyEnabled = comboParty.IsEnabled;
        }

        /// <summary>
        /// Re-applies header default values from the cached configuration. It does nothing until
        /// ApplyingScreenConfiguration has stored an element with children. Only Header is read,
        /// and fewer panels are touched than during configuration; wpColorSizeQty, wpBarcode,
        /// wpImage, wpArticleHeader and wpVoucherDisplay are left alone.
        /// </summary>
        public void SetConfigurationDefaultValues()
        {
            if (screenConfigXElement != null && screenConfigXElement.HasElements)
            {
                foreach (var item in screenConfigXElement.Elements())
                {
                    if (item.Name.ToString() == "Header")
                    {
                        List<XElement> AllLabelElement = item.Elements().ToList();
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._articlesData, wpProductDesc);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._articlesData, wpItems);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._articlesData, wpMultipleCopyVNo);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._articlesData, wpMultipleDeliveries);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._articlesData, wpSplitableBarcode);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._articlesData, wpDescriptionExecutive);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._headerData, wpHeader);
                        ch.SetDefaultValuesForHeaderFields(AllLabelElement, _viewModel._summaryData, wpCollection);
                    }
                }
            }
        }

        #endregion

        #region Loading Process

        /// <summary>
        /// Method For LoadingProcess
        /// </summary>
        private void LoadingProcess()
        {
            // Shows the last voucher number, moves focus into the article panel, and then checks
            // whether the screen was opened from a report with a pending action.
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
            ch.ControlFocusApplying(wpArticle);
            ScreenLoadingFromReport();
        }

        private void ScreenLoadingFromReport()
        {
            // The report helper's list decides the action. A single item opens the deleted-voucher
            // view with that item. Three or more items mean item 0 is a string, item 1 an integer,
            // and item 2 the action name. A list of exactly two items, or an unknown action name,
            // does nothing.
            List<string> DataList = (new ReportHelper()).ScreenLoadingFromReport(_fmData);
            if (DataList != null)
            {
                if (DataList.Count == 1)
                {
                    DeletedViewProcess(DataList[0]);
                }
                else if (DataList != null && DataList.Count > 2)
                {
                    if (DataList[2] == "Edit")
                    {
                        // Convert.ToInt32 throws FormatException if item 1 is not numeric, for
                        // every action in this branch.
                        EditMechanism(DataList[0], Convert.ToInt32(DataList[1]));
                    }
                    else if (DataList[2] == "View")
                    {
                        // View also hides the save and edit controls, so the loaded voucher cannot
                        // be changed from this screen.
                        ViewMechanism(DataList[0], Convert.ToInt32(DataList[1]));
                        (new ReportHelper()).HideSaveAndEditTransactionOnView(this);
                    }
                    else if (DataList[2] == "Print")
                    {
                        ReprintMechanism(DataList[0], Convert.ToInt32(DataList[1]));
                    }
                    else if (DataList[2] == "Delete")
                    {
                        DeleteMechanism(DataList[0], Convert.ToInt32(DataList[1]));
                    }
                }
            }
        }

        #endregion
       
        #region ******************* Transaction *******************

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Method for saving current transaction.
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public int SaveTransaction()
        {
            // ITransaction entry point; TransactionSave returns the saved or updated result as an
            // int, where a value greater than 0 means success.
            return TransactionSave();
        }

        /// <summary>
        /// Method for enable Edit option in current transaction screen.
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public void EditTransaction()
        {
            TransactionEdit();
        }

        /// <summary>
        /// Method for Show PrintDesign current transaction screen.
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public void PrintDesignTransaction()
        {
            TransactionPrintDesingn();
        }

        /// <summary>
        /// Method for Print current transaction screen.
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public bool PrintTransaction()
        {
            return TransactionPrint();
        }

        /// <summary>
        /// Method for Show Reprint current transaction screen.
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public bool ReprintTransaction()
        {
            return TransactionReprint();
        }

        /// <summary>
        /// Method for Configure Screen based on settings of company
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public bool ConfigureTransaction()
        {
            return TransactionConfigure();
        }

        /// <summary>
        /// Method for validating current transaction when we are before saving.
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            return TransactionValidation();
        }

        /// <summary>
        /// Method for Refreshing current transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Method for Cleaning Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public void ClearTransaction()
        {
            // Clears the screen and then restores the configured header defaults, so a blank
            // voucher starts from configuration rather than from empty fields.
            ClearingTheTransactionValues();
            SetConfigurationDefaultValues();
        }

        /// <summary>
        /// Method for Cancel Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public int CancelTransaction()
        {
            // The return value is always 1, whatever CancelMechanism does; DeleteTransaction,
            // ImportTransaction and GenerateStatementOfTransaction follow the same pattern.
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Method for Delete Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Method for Import Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        /// <summary>
        /// Method for Generating Statement of Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public int GenerateStatementOfTransaction()
        {
            // The statement is generated for the sales transaction register menu, not for this
            // screen's own menu item.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.SalesTransactionRegister, _fmData);
            return 1;
        }

        /// <summary>
        /// Method for View Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public void ViewTransaction()
        {
            TransactionView();
        }

        /// <summary>
        /// Method for Manual Voucher Transaction screen
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <returns></returns>
        public int ManualVoucherTransaction()
        {
            return TransactionManualVoucher();
        }

        /// <summary>
        /// Method for Getting Transaction Date and its LockDays 
        /// This function implemented from interface of ITransaction.cs
        /// </summary>
        /// <param name="lockDays"></param>
        /// <returns></returns>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // Hands the caller the lock-day count from the menu data together with the voucher
            // date from the header.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion

        #region TransactionSave

        /// <summary>
        /// Method For TransactionSave For This Screen
        /// </summary>
        /// <returns></returns>
        private int TransactionSave()
        {
            //Setting PendingId For RefBill
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            // The pending id for the header branch is set before either path runs. editMode picks
            // the path: false creates a new voucher, true updates the edited one.
            int result = 0;
            if (editMode == false)
            {
                result = TransSaveProcess();
            }
            else if (editMode == true)
            {
                result = TransUpdateProcess(false);
                if (result > 0)
                {
                    // After a successful update editMode is turned off, so the next save creates a
                    // new voucher instead of updating again.
                    editMode = false;
                }
            }
            // Only on success are the screen cleared, defaults restored, the last voucher number
            // refreshed and focus reset. A result of 0 leaves the entries in place so the user can
            // correct them.
            if (result > 0)
            {
                ClearTransaction();
                SetConfigurationDefaultValues();
                SetColorToTheLastVoucherNo();
                _viewModel.UpdateSummaryData();
                // Focus goes to the barcode box only when it is both enabled and shown; otherwise
                // it goes to the article combo.
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                    comboArticle.Focus();
                _viewModel._summaryData.Cash = 0;
            }
            return result;
        }

        /// <summary>
        /// Method For TransSaveProcess
        /// </summary>
        /// <returns></returns>
        private int TransSaveProcess()
        {
            // Import 0 is an ordinary save and Import 1 is an import save; any other value returns
            // 0. The bool result is converted, so true becomes 1.
            int result = 0;
            if (_viewModel._summaryData.Import == 0)
            {
                //Method For Save Mechanism
                result = Convert.ToInt32(SaveMechanism(false));
            }
            else if (_viewModel._summaryData.Import == 1)
            {
                if (ImportValidation())
                {
                    result = Convert.ToInt32(ImportSaveProcess(false));
                    if (result > 0)
                    {
                        // The import path shows its own success message here; the ordinary path
                        // shows its messages inside SaveMechanism.
                        vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
                        msh.MessageBox(MessageType.Normal, "Transactions saved successfully.");
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Method For Save Mechanism For this screen
        /// </summary>
        public bool SaveMechanism(bool printMode)
        {
            // Each gate must pass in turn: mobile number, ValidTransaction, the credit-voucher
            // OTP, pendings, then an active device check. Any gate that fails leaves result false,
            // and nothing is written to the database.
            bool result = false;
            if (MobileNoTenDigitValidation())
            {
                if (ValidTransaction())
                {
                    if(GenerateOTPForCreditVoucherValidation())
                    {
                        if (OnSaveValidationForPendings())
                        {
                            JSNFileHelper jsn = new JSNFileHelper();
                            if (jsn.IsESDDeviceActive(_viewModel._summaryData.IsZRA))
                            {
                                //Set Trans Id
                                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                                // The trans id (next id plus 1) is set before GetXElementForSave
                                // and the device upload, and both run with that updated
                                // _viewModel._transId.
                                XElement ele = GetXElementForSave();

                                //ESD Process
                                bool esdresult = jsn.ESDInvoiceUploadProcess(_viewModel._summaryData.IsZRA, _viewModel._transId, _viewModel._summaryData.LastVno, _viewModel, _fmData);
                               
                                // The database save runs only after the device upload succeeds; a
                                // failed upload stops here with result false.
                                if (esdresult)
                                {

                                    //Save To DataBase
                                    string response = dch.GetResultFromDataBase(SPName.SpTranProcessing.ToString(), ele, TransType.AccountingPOS.ToString());
                                    // The reply is parsed into the voucherNo field. For example,
                                    // "1045" gives 1045, and LastVno becomes that number joined
                                    // with _voucherSeries. A non-numeric reply, or a number of 0
                                    // or less, skips every following step.
                                    bool isResultSuccess = int.TryParse(response, out voucherNo);
                                    if (isResultSuccess && voucherNo > 0)
                                    {
                                        _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                                        FillESDResponseData(jsn.data);
                                        result = isResultSuccess;
                                        POSPoleDisplayProcess(4,null);
                                        // In print mode the success message is skipped only when
                                        // the DonotPromptSaveMessageWhilePrintingInSales option is
                                        // set; outside print mode it is always shown.
                                        if (printMode)
                                        {
                                            if (!LoginUserOptions.DonotPromptSaveMessageWhilePrintingInSales)
                                            {
                                                msh.MessageBox(MessageType.Normal, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Normal, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
                                        }
                                        //Method For Set Authorization Status
                                        var data = new TransAuthHelper();
                                        data.SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._summaryData.BillValue, _viewModel._summaryData.Qty);

                                        // PSUser is set to the logged-in user only when the
                                        // voucher was not created through CopyVNoTransId.
                                        if(_viewModel._headerData.CopyVNoTransId == 0)
                                            _viewModel._headerData.PSUser = LoginUserSession._userName;
                                        vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
                                        // The last series and number are recorded on the menu data
                                        // so SetColorToTheLastVoucherNo can rebuild the display
                                        // after the screen is cleared.
                                        _fmData.LastVoucherSeries = _voucherSeries;
                                        _fmData.LastVoucherNo = voucherNo;
                                        if (sendSMS)
                                        {
                                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the device response into the header only when IsZRA equals 1 and a response
        /// exists; otherwise the header is left unchanged.
        /// </summary>
        public void FillESDResponseData(ESDJSNData data)
        {
            if (_viewModel._summaryData.IsZRA.Equals(1) && data != null)
            {
                _viewModel._headerData.TerminalId = data.TerminalId;
                _viewModel._headerData.InvoiceCode = data.InvoiceCode;
                _viewModel._headerData.InvoiceNumber = data.InvoiceNumber;
                _viewModel._headerData.InvoiceFiscalCode = data.FiscalCode;
                _viewModel._headerData.InvoiceDate_Time = data.InvoiceTime; // YYYYMMDDHHmmss
                if (!string.IsNullOrEmpty(_viewModel._headerData.InvoiceDate_Time))
                {
                    try
                    {
                        // A 14-digit yyyyMMddHHmmss stamp is split into a short date string and an
                        // "HH:mm" time. If parsing fails the exception is swallowed, InvoiceDate
                        // and InvoiceTime keep their previous values, and the raw stamp stays in
                        // InvoiceDate_Time.
                        DateTime dt = DateTime.ParseExact(_viewModel._headerData.InvoiceDate_Time, "yyyyMMddHHmmss",CultureInfo.InvariantCulture);
                        _viewModel._headerData.InvoiceDate = dt.ToShortDateString();
                        _viewModel._headerData.InvoiceTime = dt.ToString("HH:mm");
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Method For ImportSaveProcess
        /// </summary>
        /// <param name="printMode"></param>
        /// <returns></returns>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;
            // Groups imported body rows by date text, party id and reference bill number. Each
            // group becomes a key-only AccountingPOSBodyData whose Party is reloaded by master id.
            IEnumerable<AccountingPOSBodyData> selectResult = from t in _viewModel._bodyDataSource
                                                              group t by new
                                                              {
                                                                  date = t.DateAsString,
                                                                  party = t.Party.Id,
                                                                  refBillNo = t.RefBillNo
                                                              }
                into grp
                                                              select new AccountingPOSBodyData(_viewModel)
                                                                  {
                                                                      Date = Convert.ToDateTime(grp.Key.date),
                                                                      Party =  lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                                                      RefBillNo = grp.Key.refBillNo
                                                                  };
            List<AccountingPOSBodyData> AllGroupData = selectResult.ToList();

            // Each group is saved as its own voucher. For example, five rows covering two date,
            // party and bill combinations give two calls to SavingTransactionsProcess. An empty
            // body returns false.
            if (AllGroupData != null && AllGroupData.Count > 0)
            {
                foreach (var data in AllGroupData)
                {
                    // Rows are matched to a group by calendar date (time parts ignored), party id
                    // and reference bill number.
                    List<AccountingPOSBodyData> filterList = _viewModel._bodyDataSource.Where(x =>
                        x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                        x.Party.Id.Equals(data.Party.Id) &&
                        x.RefBillNo.Equals(data.RefBillNo)).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        // Stops at the first group that fails and returns false; groups saved
                        // earlier stay saved. On success the result of the last group is returned.
                        result = SavingTransactionsProcess(filterList);
                        if (!result)
                            return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Method For SavingTransactionsProcess
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        private bool SavingTransactionsProcess(List<AccountingPOSBodyData> filterList)
        {
            // Saves one import group. It skips the OTP and device checks that SaveMechanism
            // applies, but still refreshes the pending id and the next trans id for each group, so
            // each group gets its own ids.
            bool result = false;
            //Setting PendingId For RefBill
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            //Set Trans Id
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement ele = GetXElementForSave(filterList);

            //Save To DataBase
            string response = dch.GetResultFromDataBase(SPName.SpTranProcessing.ToString(), ele, TransType.AccountingPOS.ToString());

            //Result Process
            result = int.TryParse(response, out voucherNo);
            // A numeric reply of 0 or less still returns true but leaves LastVno and the menu data
            // unchanged. Only a non-numeric reply shows the error message.
            if (result && voucherNo > 0)
            {
                _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (!result)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return result;
        }

        /// <summary>
        /// Method For ImportValidation
        /// </summary>
        /// <returns></returns>
        private bool ImportValidation()
        {
            // Runs header, body, MRP and duplicate checks in that order. The first check that
            // fails shows its own message and returns false, so later checks do not run.
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (ValidateMRPOnSalesRate())
                    {
                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                            return true;
                        else
                        {
                            msh.MessageBox(MessageType.Normal, "Duplicate Products exists in Body, please give another Products.");
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Normal, "Rate should be greater than or equal to MRP.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Normal, "Please enter required fields in Body.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Normal, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Method for Import Header Validation
        /// </summary>
        /// <returns></returns>
        private bool ImportHeaderValidation()
        {
            // All eight header masters must be non-null before their Ids are read; the null test
            // comes first so the Id test cannot throw.
            if (_viewModel._headerData.Branch != null && //Branch
            _viewModel._headerData.Location != null && //Location
            _viewModel._headerData.StorageBin != null && //StorageBin
            _viewModel._headerData.SalesAccount != null && //SalesAccount
            _viewModel._headerData.CashAccount != null && //CashAccount
            _viewModel._headerData.CardAccount != null && //CardAccount
            _viewModel._headerData.UPIAccount != null && //UPIAccount
            _viewModel._headerData.ExSalesAccount != null) //ExSalesAccount
            {
                if (_viewModel._headerData.Branch.Id > 0 && //Branch
                _viewModel._headerData.Location.Id > 0 && //Location
                _viewModel._headerData.StorageBin.Id > 0 && //StorageBin
                _viewModel._headerData.SalesAccount.Id > 0 && //SalesAccount
                _viewModel._headerData.CashAccount.Id > 0 && //CashAccount
                _viewModel._headerData.CardAccount.Id > 0 && //CardAccount
                _viewModel._headerData.UPIAccount.Id > 0 && //UPIAccount
                _viewModel._headerData.ExSalesAccount.Id > 0) //ExSalesAccount
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method For ImportBodyValidation
        /// </summary>
        /// <returns></returns>
        public bool ImportBodyValidation()
        {
            // Every body row needs a product, a quantity greater than 0 and a party. A single
            // failing row returns false at once, and an empty body also returns false.
            bool validBody = false;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                int transValueEntered = 0;
                foreach (var item in _viewModel._bodyDataSource)
                {
                    transValueEntered++;
                    if (transValueEntered <= _viewModel._bodyDataSource.Count)
                    {
                        if (item.Product.Id > 0 && item.Qty > 0 && item.Party.Id > 0)
                        {
                            validBody = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return validBody;
        }

        /// <summary>
        /// Method For GenerateOTPForCreditVoucherValidation
        /// </summary>
        /// <returns></returns>
        public bool GenerateOTPForCreditVoucherValidation()
        {
            // When OVCVC is 1 and credit vouchers are attached, an OTP must be confirmed. Without
            // credit vouchers, or with OVCVC other than 1, the check passes.
            if (_viewModel._summaryData.OVCVC == 1)
            {
                if (_viewModel._creditVoucherDataSource != null && _viewModel._creditVoucherDataSource.Count>0)
                {
                    // A fixed menu item id, used as it stands, selects the SMS configuration that
                    // this check looks up.
                    LandevelMenuItemData _fmDat = new LandevelMenuItemData() { MenuItemId = 21312 };

                    XElement _smsConfigurationXl = new XElement("SMSConfigurationData", new XAttribute("MenuItemId", _fmDat.MenuItemId));
                    string result = dch.GetResultFromDataBase(SPName.SpSelector.ToString(), _smsConfigurationXl, TransType.SmsConfigurationHasBeenActivated.ToString());
                    // The OTP dialog opens only when the selector replies "1". Any other reply,
                    // including an empty one, falls through to return false.
                    if(!string.IsNullOrEmpty(result))
                    {
                        if(result.Equals("1"))
                        {
                            GenerateOTPForLoyalityRedumptionUC generateOTP = new GenerateOTPForLoyalityRedumptionUC(_fmDat, _viewModel._headerData, _viewModel._summaryData, true);
                            generateOTP.cwin.Height = 150;
                            generateOTP.cwin.Width = 200;
                            generateOTP.btnGenerate.Focus();
                            generateOTP.cwin.ShowDialog();

                            // Passing needs both OK clicked and a valid OTP; closing the dialog
                            // any other way returns false.
                            if (generateOTP.cwin.OKClicked)
                            {
                                if (generateOTP.isValidOTP)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        #endregion

        #region TransactionUpdate
        /// <summary>
        /// Method For TransactionUpdate For This Screen
        /// </summary>
        /// <returns></returns>
        private int TransUpdateProcess(bool printMode)
        {
            int result = 0;
            // UpdateMechanism's bool becomes 1 or 0; on success the last voucher display is
            // refreshed before the flags are reset.
            result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                // isAdhocSales is set back to false after every successful update, so later
                // updates on this screen refresh and show the success message again.
                if (!isReposting && !isAdhocSales)
                    RefreshTransaction();
                isReposting = false;
                isAdhocSales = false;
            }

            return result;
        }

        /// <summary>
        /// Method For Update Mechanism For this screen
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The edited voucher is handed to VoucherEditInsertionProcess before the update is
                // sent, using the series and number that were loaded for editing.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SpTranProStoreData.ToString());

                XElement ele = GetXElementForSave();
                string saveResult = dch.GetResultFromDataBase(SPName.SpTranProcessingForUpdate.ToString(), ele, TransType.AccountingPOS.ToString());

                // Unlike a new save, the update procedure signals success with an empty reply; any
                // text in the reply means failure, and the edit state is left as it was.
                if (string.IsNullOrEmpty(saveResult))
                {
                    _viewModel._menuItemId = _fmData.MenuItemId;
                    // _voucherSeries and voucherNo are set back to the edited voucher's values so
                    // later steps see the number that was actually updated.
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                    string voucherNoWithCharacter = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                    ch.RemoveBRSTransactionDetails(_viewModel._transId);
                    result = true;
                    // _transId is reset to 0 once the update is complete.
                    _viewModel._transId = 0;

                    // The success message and the SMS are suppressed while reposting or during
                    // adhoc sales.
                    if (!isReposting && !isAdhocSales)
                    {
                        msh.MessageBox(MessageType.Normal, "Transaction '" + voucherNoWithCharacter + "' updated successfully.");
                        if (sendSMS)
                        {
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Method For SetColorToTheLastVoucherNo
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            // Rebuilds the last voucher number from the series and number stored on the menu data
            // and shows it again in the voucher series display.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

    }
}
