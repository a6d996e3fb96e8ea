/*
 * Runs the job card invoice screen. It keeps three editable grids (inventory products, labour
 * products, and charges and deductions), each with one blank entry row at the end. It checks the
 * header and body, then sends a new invoice, or an edit of a loaded voucher, to the database as
 * one XML document. SaveTransaction and PrintTransaction both use SaveMechanism for new invoices
 * and UpdateMechanism once DoEditMechanism has loaded a voucher and set editMode;
 * editedVoucherSeries and editedVoucherNo carry that voucher into the update. After a save or
 * update, SMS messages can be sent using two files in the application base directory.
 */
namespace RalbeFen.AutoModule
{
    #region "NameSpaces"

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;
    using DevExpress.Xpf.Core;
    using TalleTor.DataModel;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Rules;
    using PrivoLia;
    using GarlaRex;
    using RalbeFen.Helpers;
    using GarlaRex.Helpers;
    using TalleTor.Helpers;
    using ValdaVio;
    using GarlaRex.ControlFactory;
    using PrivoLia.TransactionsModel;
    using PrivoLia.AutoModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

    #endregion

    /// <summary>
    /// Interaction logic for JobCardInvoiceUC.xaml
    /// </summary>
    public partial class JobCardInvoiceUC : UserControl, ITransaction
    {        
        #region "Transaction Level Events"

        /// <summary>
        /// Adds a blank charges-and-deductions row built from the header's date and tax class, then
        /// recomputes the summary so totals include it.
        /// </summary>
        private void dgChargesAndDeductions_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A row is added only while no existing row has an empty account name, so repeated
            // edit endings do not pile up blank rows.
            if (CanAddNewRow())
            {
                ChargesDeductionData aChargesDeductionData = new ChargesDeductionData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "2");
                _viewModel._chargesDeductionDataSource.Add(aChargesDeductionData);
                _viewModel.UpdateSummaryDataForJI();
            }
        }

        /// <summary>
        /// Returns false as soon as any row's account name is null or empty, and true for an empty
        /// collection.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (ChargesDeductionData aChargesDeductionData in _viewModel._chargesDeductionDataSource)
            {
                if (String.IsNullOrEmpty(aChargesDeductionData.Account.Name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Numbers row headers from one: the row at index 0 shows "1".
        /// </summary>
        private void dgChargesAndDeductions_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The sender is cast to DataGrid so the shared helper can move focus within the grid
            // that raised the event.
            dgBodyRowEditEndingProcess((sender as DataGrid), e);
        }

        /// <summary>
        /// The summary is recomputed before the new-row check, so totals reflect the committed edit
        /// even when no row is added.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            //***---Update Summary Values --- ***//
            _viewModel.UpdateSummaryDataForJI();

            // A new inventory row, pre-filled from header values, is added only when every row has
            // a product name and a non-zero quantity; focus then moves to its first cell.
            if (CanAddNewRowTodgBody())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValuesForJI();

                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Same flow as the inventory grid, for the labour grid and its own new-row rule.
        /// </summary>
        private void dgBody1RowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            //***---Update Summary Values --- ***//
            _viewModel.UpdateSummaryDataForJI();

            if (CanAddNewRowTodgBody1())
            {
                _viewModel.AddNewRowToTheLabourDataGridWithHeaderMstValues();

                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Blocks a new labour row while any row lacks a product base name or has an amount of
        /// exactly zero. A negative amount still counts as filled.
        /// </summary>
        private bool CanAddNewRowTodgBody1()
        {
            foreach (JobcardInvoiceNonInventoryProductsBodyData aJobcardInvoiceNonInventoryProductsBodyData in _viewModel._labourBodyDataSource)
            {
                if (String.IsNullOrEmpty(aJobcardInvoiceNonInventoryProductsBodyData.Product.BaseData.Name) || aJobcardInvoiceNonInventoryProductsBodyData.Amount.Equals(0m))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Blocks a new inventory row while any row lacks a product name or has a quantity of
        /// exactly zero.
        /// </summary>
        private bool CanAddNewRowTodgBody()
        {
            foreach (JobcardInvoiceBodyData aJobcardInvoiceBodyData in _viewModel._invoiceBodyDataSource)
            {
                if (String.IsNullOrEmpty(aJobcardInvoiceBodyData.Product.Name) || aJobcardInvoiceBodyData.Qty.Equals(0m))
                {
                    return false;
                }
            }
            return true;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region "Events To SaveTransaction"

        public int TransID { get; set; }

        public string TransName { get; set; }

        /// <summary>
        /// Returns 1 when the save or update succeeded and 0 otherwise, because the bool result is
        /// passed through Convert.ToInt32.
        /// </summary>
        public int SaveTransaction()
        {
            // The pending id for the header branch is fetched before either path, since the XML
            // built during save reads it from the view model.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            int res = 0;
            if (!editMode)
            {
                res = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                res = Convert.ToInt32(UpdateMechanism());
                // editMode is cleared only after a successful update, so a failed update leaves
                // the loaded voucher open for another try.
                if (res > 0)
                {
                    editMode = false;
                }
            }
            // On success the screen is cleared and the summary recomputed, ready for the next
            // entry.
            if (res > 0)
            {
                ClearTransactionValues();
                _viewModel.UpdateSummaryDataForJI();
            }
            return res;
        }

        /// <summary>
        /// Checks run in order: job card not already invoiced, then header checks, then body
        /// checks. Each failing step stops the save and shows its own message, except
        /// ValidTransaction, which shows its own messages.
        /// </summary>
        private bool SaveMechanism()
        {
            bool retVal = false;
            // A non-zero count means the job card's transaction id already has an invoice, so the
            // save is refused.
            int getValidationCount = ch.ValidationForJobcardNo(_viewModel._headerData.JobcardTransId);
            if (getValidationCount == 0)
            {
                if (ValidTransaction())
                {
                    if (DoBodyTransactionValidationForJobCardInvoices())
                    {
                        // The new transaction id is the latest id for this branch and user plus
                        // one.
                        _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                        XElement XelementForSave = GetXElementForSave();

                        string result = dch.GetResultFromDataBase(SPName.USP_Trans_Insert.ToString(), XelementForSave, TransType.SalesInvoicesForJobcard.ToString());

                        // The procedure's result is parsed into the voucherNo field. The return
                        // value reflects only whether parsing succeeded, while the follow-up steps
                        // below also need a number above zero.
                        retVal = Int32.TryParse(result, out voucherNo);

                        if (retVal && voucherNo > 0)
                        {
                            // Writes the header's insurance due date to the vehicle's properties.
                            // It runs only after the invoice insert returned a voucher number.
                            UpdateInsuranceDueDateInVehicleProperties();

                            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                            msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                            // The last voucher series and number are kept on _fmData after the
                            // display string is built.
                            _fmData.LastVoucherSeries = _voucherSeries;
                            _fmData.LastVoucherNo = voucherNo;

                            // SMS is sent before RefreshTransaction, so the message can still read
                            // values from the current header and footer.
                            if (sendSMS)
                            {
                                SMSProcess();
                            }

                            RefreshTransaction();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter required fields in the body.");
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Given Job Card No :" + _viewModel._headerData.JobcardNo + " Alredy Invoiced.");
            }
            return retVal;
        }

        /// <summary>
        /// Sends one VehicleData element holding the vehicle id and the due date as yyyyMMdd text
        /// to the vehicle properties insert procedure.
        /// </summary>
        private void UpdateInsuranceDueDateInVehicleProperties()
        {
            XElement AdvancedOptionsXElement = new XElement("VehicleData",
                 new XAttribute("VehicleId", _viewModel._headerData.Vehicle.Id),
                 new XAttribute("InsuranceDueDate", _viewModel._headerData.InsuranceDueDateAsyyyyMMdd));

            String retVal = dch.GetResultFromDataBase(SPName.USP_Master_Insert_VehicleProperties.ToString(), AdvancedOptionsXElement, TransType.VehicleData.ToString());
        }

        /// <summary>
        /// Builds and sends an SMS per recipient. Elements matching the current menu item list
        /// recipients, and each recipient lists message parts. Nothing happens when
        /// SMSConfiguration.xml is missing. Every element read must carry the attributes used here,
        /// since .Value on a missing attribute throws.
        /// </summary>
        private void SMSProcess()
        {
            XElement smsTagsXelement = GetSMSConfigurationXElement();
            if (smsTagsXelement != null)
            {
                foreach (XElement aXElement in smsTagsXelement.Elements())
                {
                    // Only configuration blocks whose MenuItemId equals this screen's menu item
                    // are used; others are skipped.
                    if (Convert.ToInt32(aXElement.Attribute("MenuItemId").Value).Equals(_fmData.MenuItemId))
                    {
                        ReportConfigGroupByHelper rghelper = new ReportConfigGroupByHelper();

                        foreach (XElement SendingSms in aXElement.Elements())
                        {
                            // The URL template is re-read from file for each recipient, because
                            // the placeholders below are replaced in place.
                            string smsUri = GetSMSUri();

                            string mobileNo = String.Empty;
                            // A "Constant" recipient gives the number literally; any other Type
                            // treats Value as a property path read from the header data.
                            if (SendingSms.Attribute("Type").Value == "Constant")
                            {
                                mobileNo = SendingSms.Attribute("Value").Value;
                            }
                            else
                            {
                                mobileNo = rghelper.GetPropertyValue(_viewModel._headerData, SendingSms.Attribute("Value").Value);
                            }

                            string smsText = string.Empty;
                            // Parts are joined with a leading space each. Constants are used
                            // literally; variables read the header or summary data by their Tab.
                            // Parts with any other Type or Tab are skipped.
                            foreach (XElement aSMSTagsXelement in SendingSms.Elements())
                            {
                                if (aSMSTagsXelement.Attribute("Type").Value == "Constant")
                                {
                                    smsText = smsText + " " + aSMSTagsXelement.Attribute("Value").Value;
                                }
                                else if (aSMSTagsXelement.Attribute("Type").Value == "Variable")
                                {
                                    if (aSMSTagsXelement.Attribute("Tab").Value == "Header")
                                    {
                                        string pvalue = rghelper.GetPropertyValue(_viewModel._headerData, aSMSTagsXelement.Attribute("Value").Value);

                                        smsText = smsText + " " + pvalue;
                                    }
                                    else if (aSMSTagsXelement.Attribute("Tab").Value == "Summary")
                                    {
                                        string pvalue = rghelper.GetPropertyValue(_viewModel._footerData, aSMSTagsXelement.Attribute("Value").Value);

                                        smsText = smsText + " " + pvalue;
                                    }
                                }
                            }
                            // Trim removes the leading space added before the first part. For
                            // example, " Dear" + " Ravi" becomes "Dear Ravi".
                            smsText = smsText.Trim();

                            // Both values are URL-escaped before being put into the template's
                            // message and mobile placeholders.
                            smsUri = smsUri.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(smsText));
                            smsUri = smsUri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobileNo ?? string.Empty));

                            SendSMSUsingUrl(smsUri);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends a GET request to the given URL. The response body is read and discarded. Returns
        /// true if no exception occurs, and false after showing any exception's message;
        /// HttpWebRequest throws WebException for error status codes.
        /// </summary>
        public bool SendSMSUsingUrl(string smsUri)
        {
            try
            {
                System.Net.HttpWebRequest request = null;
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(smsUri);
                System.Net.HttpWebResponse response = null;
                response = (System.Net.HttpWebResponse)request.GetResponse();

                System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());
                string result = sr.ReadToEnd();

                sr.Close(); response.Close();

                return true;
            }
            catch (System.Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the first line of SMSUri.txt from the application base directory, or an empty
        /// string when the file does not exist.
        /// </summary>
        private string GetSMSUri()
        {
            string Sms_Uri = String.Empty;

            string DirstargetPath = AppDomain.CurrentDomain.BaseDirectory;
            string path = DirstargetPath + "SMSUri.txt";

            if (System.IO.File.Exists(path))
            {
                System.IO.StreamReader objReader = new System.IO.StreamReader(path);

                Sms_Uri = objReader.ReadLine();
            }

            return Sms_Uri;
        }

        /// <summary>
        /// Returns the root of SMSConfiguration.xml from the application base directory, or null
        /// when the file is absent, which makes SMSProcess do nothing.
        /// </summary>
        private XElement GetSMSConfigurationXElement()
        {
            string DirstargetPath = AppDomain.CurrentDomain.BaseDirectory;
            string path = DirstargetPath + "SMSConfiguration.xml";

            if (System.IO.File.Exists(path))
            {
                return XElement.Load(path);
            }
            return null;
        }

        /// <summary>
        /// Checks the header one rule at a time, each with its own message: required names, storage
        /// bin, customer, labour sales account, bill value of zero or more, body net values,
        /// user-defined header fields, refund cash account, accidental workflow, then negative
        /// stock. Returns true only when there are no negative-stock rows, or when warnings are
        /// enabled and the warning window returns true.
        /// </summary>
        public bool ValidTransaction()
        {
            bool retVal = false;

            // Date, branch, location, contra account and job card number must all be non-empty
            // before any other check runs.
            if (!String.IsNullOrEmpty(_viewModel._headerData.DateAsyyyyMMdd) && (!String.IsNullOrEmpty(_viewModel._headerData.Branch.Name) && !String.IsNullOrEmpty(_viewModel._headerData.Location.Name) && !String.IsNullOrEmpty(_viewModel._headerData.ContraAccount.Name) && !String.IsNullOrEmpty(_viewModel._headerData.JobcardNo)))
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    if (_viewModel._headerData.Customer != null && _viewModel._headerData.Customer.Id > 0)
                    {
                        if (_viewModel._headerData.LabourContraAccount != null && _viewModel._headerData.LabourContraAccount.Id > 0)
                        {
                            if (_viewModel._footerData.BillValue >= 0)
                            {
                                // ValidBodyNet, EnableRefundFunctionalityValid and
                                // AccidentalWorkFlowValid show their own messages, so their false
                                // branches need none here.
                                if (ValidBodyNet())
                                {
                                    bool stat = ch.DoUserRequiredHeaderValidation(wpHeader);

                                    if (stat)
                                    {
                                        if (EnableRefundFunctionalityValid())
                                        {
                                            if (AccidentalWorkFlowValid())
                                            {
                                                // Collects products whose stock would go negative,
                                                // as computed by the view model from the body rows.
                                                List<NegativeBalancesData> aList = _viewModel.DoNotAllowNegativeStockValidation();
                                                if (aList.Count > 0)
                                                {
                                                    // When negative stock is blocked, a non-empty list
                                                    // always fails: a true result from the window
                                                    // returns false here, and a false result falls
                                                    // through to retVal, which is still false.
                                                    if (LoginUserOptions.DoNotAllowNegativeStock)
                                                    {
                                                        if (new ConfigHelperForTrans().NegativeBalancesListWindow(aList, true))
                                                        {
                                                            return false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With warnings only, the window's answer decides.
                                                        // If neither option is set, a non-empty list ends at
                                                        // retVal and fails.
                                                        if (LoginUserOptions.EnableNegativeStockWarnings)
                                                        {
                                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(aList, false))
                                                            {
                                                                return true;
                                                            }
                                                            return false;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Error, "Please enter required fields in the Header.");
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Bill Value should be greater than or equal to zero.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Labour Sales Account.");                            
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Vehicle And Customer should not be empty.Please get the Jobcard Data.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Storage Bin.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter required fields in the Header.");
            }
            return retVal;
        }

        /// <summary>
        /// Checks inventory rows for negative Net, and for negative LCNet when product-wise LC is
        /// enabled. Fails on a null or empty collection.
        /// </summary>
        private bool ValidBodyNet()
        {
            if (_viewModel._invoiceBodyDataSource != null && _viewModel._invoiceBodyDataSource.Count > 0)
            {
                int indexNo = 0;
                foreach (JobcardInvoiceBodyData aJIBodyData in _viewModel._invoiceBodyDataSource)
                {
                    indexNo++;
                    // The last row is the blank entry row and is skipped. With three rows, rows 1
                    // and 2 are checked and reported by their one-based number.
                    if (indexNo < _viewModel._invoiceBodyDataSource.Count)
                    {
                        if (aJIBodyData.Net < 0)
                        {
                            msh.MessageBox(MessageType.Information, "Net value should be greater than zero in the body RNo:" + indexNo.ToString() + ".");
                            return false;
                        }
                        if (LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
                        {
                            if (aJIBodyData.LCNet < 0)
                            {
                                msh.MessageBox(MessageType.Information, "LCNet value should be greater than zero in the body RNo:" + indexNo.ToString() + ".");
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A grid with one row or fewer holds only its entry row and is skipped. Any non-last row
        /// lacking product or quantity/amount returns false at once. The result is true only if at
        /// least one non-last row in either grid passes and no row fails.
        /// </summary>
        public bool DoBodyTransactionValidationForJobCardInvoices()
        {
            bool retVal = false;

            if (_viewModel._invoiceBodyDataSource.Count > 1)
            {
                int indexNo = 0;
                foreach (JobcardInvoiceBodyData aJobcardInvoiceBodyData in _viewModel._invoiceBodyDataSource)
                {
                    indexNo++;
                    if (indexNo < _viewModel._invoiceBodyDataSource.Count)
                    {
                        if (aJobcardInvoiceBodyData.Product != null && aJobcardInvoiceBodyData.Product.Id > 0 && aJobcardInvoiceBodyData.Qty > 0)
                        {
                            // The user-required field check covers the whole collection, and is
                            // repeated once for each complete row.
                            bool result = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._invoiceBodyDataSource, _viewModel._invoiceBodyDataSource.Count, userRequiredBodyDict);
                            if (result)
                            {
                                retVal = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Please enter required fields in the Body.");
                                return false;
                            }
                        }
                        else
                        {
                            // Returns without a message; SaveMechanism and UpdateMechanism show
                            // the body message on false.
                            return false;
                        }
                    }
                }


            }

            // The labour grid is checked after the inventory grid, so a passing inventory grid can
            // still be overturned by an incomplete labour row.
            if (_viewModel._labourBodyDataSource.Count > 1)
            {
                int indexNo = 0;
                foreach (JobcardInvoiceNonInventoryProductsBodyData aJobcardInvoiceNonInventoryProductsBodyData in _viewModel._labourBodyDataSource)
                {
                    indexNo++;
                    if (indexNo < _viewModel._labourBodyDataSource.Count)
                    {
                        if (aJobcardInvoiceNonInventoryProductsBodyData.Amount > 0 && aJobcardInvoiceNonInventoryProductsBodyData.Product.BaseData.Id > 0)
                        {
                            bool result = ch.DoUserRequiredBodyValidation(dgBody1, _viewModel._labourBodyDataSource, _viewModel._labourBodyDataSource.Count, userRequiredBodyDict1);
                            if (result)
                            {
                                retVal = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "Please enter required fields in the Body.");
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// When refunds are enabled for job card invoices, a cash account with an id of at least 1
        /// is required.
        /// </summary>
        private bool EnableRefundFunctionalityValid()
        {
            if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice)
            {
                if (_viewModel._headerData.CashAccount == null || _viewModel._headerData.CashAccount.Id < 1)
                {
                    msh.MessageBox(MessageType.Information, "Please select CashAccount in the header.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs only when the accidental workflow option is on and the header has a document
        /// structure. Without either, it passes.
        /// </summary>
        private bool AccidentalWorkFlowValid()
        {
            if (LoginUserOptions.EnableAccidentalWorkflowInService) //--Accidental Workflow
            {
                if (_viewModel._headerData.DocumentStructure != null && _viewModel._headerData.DocumentStructure.Id > 0)
                {
                    if (_viewModel._headerData.InsuranceCompanyAccount != null && _viewModel._headerData.InsuranceCompanyAccount.Id > 0)
                    {
                        // The insurance company must differ from the customer, compared by account
                        // id.
                        if (_viewModel._headerData.InsuranceCompanyAccount.Id != _viewModel._headerData.Customer.Id)
                        {
                            // Both sides are rounded to whole numbers first, using Math.Round's
                            // default round-half-to-even. An amount of 100.5 and a bill of 100.4
                            // both become 100, so this passes.
                            if (Math.Round(_viewModel._headerData.InsuranceCompanyAmount) <= Math.Round(_viewModel._footerData.BillValue))
                            {
                                return true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Insurance Company Amount should be less than Bill Value");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Insurance Company and Customer should not be same.");
                            return false;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Insurance Company Account");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the Trans document from the view model's sections. It also sets _voucherSeries,
        /// which SaveMechanism later uses to format the voucher number.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement XelementForSave = new XElement("Trans");

            // The transacting user is stamped only on new invoices; an edit keeps the user loaded
            // from the voucher.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;

            // The voucher series is derived from the menu item, date, manual voucher flag, the
            // current series, and the voucher series text of the branch, customer, executive,
            // voucher type and labour account.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Customer.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.LabourContraAccount.VoucherSeriesText, String.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Built in both modes, but added to the document only when saving a new invoice.
            XElement voucherDataXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement HeaderDataXElement = _viewModel.GetHeaderDataXElementForJI();

            XElement serviceHeaderDataXElement = _viewModel.GetServiceHeaderDataXElementForJI();

            XElement productsDataXElementRowWise = _viewModel.GetProductsDataXElementRowWiseForJI();

            XElement sparesIssueTypeInfoDataXElementRowWise = _viewModel.GetSparesIssueTypeInfoDataXElementRowWise();

            XElement ledgerPostingDataXElement = _viewModel.GetLedgerDataXElement();

            XElement pendingBalancesDataXElement = _viewModel.GetPendingBalanceDataXElement();

            XElement pendingSetoffsDataXElement = _viewModel.GetPendingSetoffDataXElement();

            XElement stockLedgerPostingDataXElementRowWise = _viewModel.GetStockLedgerDataXElementRowWiseForOutputForJI();

            XElement stockValuationDataXElementRowWise = _viewModel.GetStockValuationDataXElementRowWiseForJI();

            XElement chargesDataXElementRowWise = _viewModel.GetChargesDataXElementRowWise();

            XElement summaryDataXElement = _viewModel.GetSummaryDataXElement();

            XElement paymentsDataXElement = _viewModel.GetPaymentsDataXElement();
             
            XElement billsAdjustmentDataXElement = _viewModel.GetBillsAdjustmentDataXElement();

            XElement linkedTransbeDataXeleement = _viewModel.PrepareXelementForLinkedTransId();

            // An edit omits the voucher data element and places the header before the service
            // header. The ledger posting element comes last in both layouts.
            if (editMode)
            {
                XelementForSave.Add(HeaderDataXElement, serviceHeaderDataXElement, productsDataXElementRowWise,
                                                        sparesIssueTypeInfoDataXElementRowWise,
                                                        pendingBalancesDataXElement, pendingSetoffsDataXElement,
                                                        stockLedgerPostingDataXElementRowWise,
                                                        stockValuationDataXElementRowWise,
                                                        chargesDataXElementRowWise, summaryDataXElement,
                                                        paymentsDataXElement, billsAdjustmentDataXElement, linkedTransbeDataXeleement,
                                                        ledgerPostingDataXElement);
            }
            else
            {
                XelementForSave.Add(voucherDataXElement, serviceHeaderDataXElement, HeaderDataXElement, productsDataXElementRowWise,
                                                            sparesIssueTypeInfoDataXElementRowWise,
                                                            pendingBalancesDataXElement, pendingSetoffsDataXElement,
                                                            stockLedgerPostingDataXElementRowWise,
                                                            stockValuationDataXElementRowWise,
                                                            chargesDataXElementRowWise, summaryDataXElement,
                                                            paymentsDataXElement, billsAdjustmentDataXElement, linkedTransbeDataXeleement,
                                                            ledgerPostingDataXElement);
            }

            return XelementForSave;
        }

        #endregion

        #region "Edit Transaction"

        /// <summary>
        /// The edit dialog is opened modally with focus on the voucher number box; only an OK
        /// result starts loading.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow frmEditTagVoucherView = new NewEditTransactionWindow(_fmData);
            (frmEditTagVoucherView.txtVoucherNo).Focus();
            frmEditTagVoucherView.cwin.ShowDialog();

            if (frmEditTagVoucherView.cwin.OKClicked)
            {
                EditMechanism(frmEditTagVoucherView.VoucherSeries, frmEditTagVoucherView.VoucherNo);
            }
        }

        /// <summary>
        /// Loads the chosen voucher only if it exists for this menu item, is not cancelled, has no
        /// executed pendings or pending cheque executions, and passes the OTP step. Invalid input,
        /// an unknown voucher or executed pendings reopen the dialog.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !String.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries = editVoucherSeries;
                int voucherNo = editVoucherNo;

                //*** Given Id is Valid or Not ***//
                bool voucherValidOrNot = ch.GivenIdIsValid(voucherSeries, voucherNo, _fmData.MenuItemId);

                if (voucherValidOrNot)
                {
                    //*** Is Valid Voucher or Not : Not Cancelled ***//
                    bool voucherValidOrNotForCancellation = ch.CheckForVoucherCancellation(voucherSeries, voucherNo, _fmData.MenuItemId);

                    // A true result lets editing go on; false leads to the cancelled message
                    // without reopening the dialog.
                    if (voucherValidOrNotForCancellation)
                    {
                        //*** Any pendings against Given VoucherSeries & VoucherNo
                        int pendingCount = ch.CheckPendingsExecuted(voucherSeries, voucherNo, _fmData.MenuItemId);

                        if (pendingCount == 0)
                        {
                            //*** Are the pendings of checks against Given VoucherSeries & VoucherNo are successfully executed? ***//
                            int pendingChequeExecutionCount = ch.CheckPendingsExecutedForCheques(voucherSeries, voucherNo, _fmData.MenuItemId);

                            // When cheque pendings remain, or the OTP step returns false, nothing
                            // is loaded and no message is shown here.
                            if (pendingChequeExecutionCount == 0)
                            {
                                if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries, voucherNo, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                {
                                    DoEditMechanism(voucherSeries, voucherNo);
                                }
                            }
                        }
                        else
                        {
                            string convertedVoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);

                            msh.MessageBox(MessageType.Information, "Transaction '" + convertedVoucherSeriesNo + "' can not be edited \n because of pendings executed.");

                            // Reopens the edit dialog so another voucher can be chosen.
                            EditTransaction();
                        }
                    }
                    else
                    {
                        string convertedVoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(voucherSeries, voucherNo);

                        msh.MessageBox(MessageType.Information, "Transaction '" + convertedVoucherSeriesNo + "' is Cancelled");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter Valid VoucherSeries & VoucherNo");
                    EditTransaction();
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Loads a voucher into the screen for editing and returns the raw result of the fill
        /// procedure. An empty result changes nothing. editedVoucherSeries and editedVoucherNo, set
        /// here, are what UpdateMechanism later saves against.
        /// </summary>
        public String DoEditMechanism(string voucherSeries, int voucherNo)
        {
            XElement fillingArguments = new XElement("Voucher",
                new XElement("VoucherData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("JCBMenuItemId", Convert.ToInt32(MenuItemId.JobCardInvoice)),
                        new XAttribute("VS", voucherSeries),
                        new XAttribute("VN", voucherNo)));

            // The request carries both this screen's menu item and the job card invoice menu item
            // with the series and number.
            String result = dch.GetResultFromDataBase(SPName.USP_Trans_FillingTransaction.ToString(), fillingArguments, TransType.FillingTransaction.ToString());

            if (!String.IsNullOrEmpty(result))
            {
                XElement results = XElement.Parse(result);

                // editTransaction is true only while the values are being filled, and is set back
                // to false further down.
                editMode = true;
                editTransaction = true;
                // Both grids are cleared before filling so rows from the previous entry do not mix
                // with the loaded voucher.
                _viewModel._invoiceBodyDataSource.Clear();
                _viewModel._labourBodyDataSource.Clear();

                _viewModel.FillValuesOfTheSPRTransactionForTheEditedVoucherNo(results, editMode);

                // Each grid gets its blank entry row back if the voucher had no rows for it, so
                // the last-row-skipping checks still see an entry row.
                if (_viewModel._invoiceBodyDataSource.Count == 0)
                {
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValuesForJI();
                }
                if (_viewModel._labourBodyDataSource.Count == 0)
                {
                    _viewModel.AddNewRowToTheLabourDataGridWithHeaderMstValues();
                }

                ReassigningPartyMstDataItemSources();

                SetPendingDataForEdit();

                EnableInsuranceCompanyAccAndAmounts();

                EnableRefundColumn();

                ReassignJobcardNo();

                // A second procedure uses the loaded job card number to refill the header's job
                // card transaction id.
                XElement argumentsTOjobcardInvoice = new XElement("Voucher",
                new XElement("VoucherData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobCardInvoice)),
                        new XAttribute("JobcardNo", _viewModel._headerData.JobcardNo)));

                String resultsForJobcard = dch.GetResultFromDataBase(SPName.USP_Trans_FillingJobcardInvoice.ToString(), argumentsTOjobcardInvoice, TransType.FillingJobcardInvoice.ToString());
                if (!String.IsNullOrEmpty(resultsForJobcard))
                {
                    XElement resultXelement = XElement.Parse(resultsForJobcard);

                    _viewModel.HeaderJobcardTransIdFilling(resultXelement, editMode);
                }

                _viewModel.UpdateSummaryDataForJI();
                
                DisableProductFieldsintheBodyAtEditMode();

                editedVoucherNo = voucherNo;
                // Product fields are disabled and the voucher number recorded before the fill flag
                // is cleared.
                editTransaction = false;

                string resolvedVoucherSeriesNo = results.Element("Voucher").Attribute("VoucherNo").Value.ToString();

                _viewModel._headerData.LastVNo = resolvedVoucherSeriesNo;

                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                // The resolved voucher string is split, and its first part is kept as the series
                // to update against.
                string[] VoucherSeriesAndVoucherNos = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(resolvedVoucherSeriesNo);

                editedVoucherSeries = VoucherSeriesAndVoucherNos[0];

                // Runs last so the tax class is refreshed only after all loaded values are in
                // place.
                TaxClassReFilling();
            }
            return result;
        }

        /// <summary>
        /// When reposting, the header tax class is reloaded by id through lh.GetCommonMstData. An
        /// id of 0 or less is left alone.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long taxClassId = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(taxClassId);
                }
            }
        }

        /// <summary>
        /// Returns true when the user answers Yes to the repost prompt.
        /// </summary>
        public bool Reposting()
        {
            if (msh.MessageBox(MessageType.Information, "Do you want to Repost the Transaction", "Yes", "No"))
                return true;
            else return false;
        }

        /// <summary>
        /// Only shows the refund panel; it never hides it, so hiding is left to other code.
        /// </summary>
        private void EnableRefundColumn()
        {
            if (_viewModel._footerData.IsRefundFunctionality)
            {
                spRefund.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the insurance account and amount panels only under the same option and
        /// document-structure conditions that AccidentalWorkFlowValid checks.
        /// </summary>
        private void EnableInsuranceCompanyAccAndAmounts()
        {
            if (LoginUserOptions.EnableAccidentalWorkflowInService)
            {
                if (_viewModel._headerData.DocumentStructure != null && _viewModel._headerData.DocumentStructure.Id > 0)
                {
                    spInsuranceCompanyAccount.Visibility = System.Windows.Visibility.Visible;
                    spInsuranceCompanyAmount.Visibility = System.Windows.Visibility.Visible;
                    spCustomerAmount.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebinds the branch, contra account and labour account combo boxes to the view model's
        /// lists after a voucher has been loaded.
        /// </summary>
        private void ReassigningPartyMstDataItemSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboLabourAccount.ItemsSource = _viewModel.LabourContraAccountList;
        }

        #region "Print Design View"

        /// <summary>
        /// Opens print design for this menu item with objects built from the view model. Inventory
        /// rows are named Body1 and labour rows Body2.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper printDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId);
                                    
            List<PrintingDataObjects> listObj = new List<PrintingDataObjects>();
            listObj.Add(new PrintingDataObjects { Name = "Body1", Obj = new JobcardInvoiceBodyData(_viewModel) });
            listObj.Add(new PrintingDataObjects { Name = "Body2", Obj = new JobcardInvoiceNonInventoryProductsBodyData(_viewModel) });

            printDesignHelper.PrintDesignProcess(headerDataObj: new JobcardInvoiceHeaderData(_viewModel),
                                            bodyDataObj: listObj,
                                            footerDataObj: new AutoServiceChargesDeductionSummaryData(_viewModel),
                                            printMode: PrintMode.Print.ToString());
        }

        #endregion

        #region "Printing"

        /// <summary>
        /// Saves or updates exactly as SaveTransaction does and prints only on success. Unlike
        /// SaveTransaction, it does not call ClearTransactionValues or recompute the summary here.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool retVal = false;

            if (!editMode)
            {
                if (SaveMechanism())
                {
                    retVal = PrintMechanism();
                }
            }
            else
            {
                if (UpdateMechanism())
                {
                    editMode = false;
                    retVal = PrintMechanism();
                }
            }
            return retVal;
        }

        #endregion

        #region "Update Mechanism"

        /// <summary>
        /// Updates the loaded voucher. Success is signalled by an empty result from the edit
        /// procedure.
        /// </summary>
        private bool UpdateMechanism()
        {
            bool retVal = false;

            if (ValidTransaction())
            {
                // This step runs after header validation but before body validation, so it runs
                // even when body validation then fails.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.USP_Trans_DeleteInactiveTransStart.ToString());

                if (DoBodyTransactionValidationForJobCardInvoices())
                {
                    XElement xelementForUpdate = GetXElementForSave();

                    string result = dch.GetResultFromDataBase(SPName.USP_Trans_Edit.ToString(), xelementForUpdate, TransType.VoucherEdit.ToString());

                    if (String.IsNullOrEmpty(result))
                    {
                        // The edited series and number are copied back so printing and SMS refer
                        // to the updated voucher.
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;

                        // Uses _transId, so it must run before _transId is reset to 0 below.
                        ch.RemoveBRSTransactionDetails(_viewModel._transId);

                        retVal = true;

                        string convertedVoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);

                        _viewModel._transId = 0;

                        // When reposting, the message, voucher display, SMS and refresh are
                        // skipped, leaving the screen as it is.
                        if (!isReposting)
                        {
                            msh.MessageBox(MessageType.Information, "Transaction '" + convertedVoucherSeriesNo + "' updated successfully.");

                            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                            if (sendSMS)
                            {
                                SMSProcess();
                            }

                            RefreshTransaction();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter required fields in the Body.");
                }
            }
            return retVal;
        }

        #endregion
    }
}
