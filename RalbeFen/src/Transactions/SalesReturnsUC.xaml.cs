/*
 * Runs the sales-return screen's save, print, e-invoice and e-waybill flows, and loads a saved
 * return for editing. The save and print entry points first commit the grid row being edited. They
 * then call a save routine that validates the return, the company's seller details and the buyer
 * party fields, and checks the ESD device. Next it builds the voucher XML and gets an IRN or
 * e-waybill, then uploads to the ESD, and only after that runs the sales-return save procedure.
 * The ViewTransaction methods load an already saved voucher through EditProcess, generate the IRN
 * or e-waybill, and flag its header row in the database. Edit requests pass a chain of database
 * checks before EditProcess refills the view model and sets editMode, with state shared through
 * _viewModel, _fmData and fields such as editMode and voucherNo.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using GarlaRex.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor.Constants;
using System.Windows;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using TalleTor;
using TalleTor.Rules;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using FensaLia;
using Newtonsoft.Json.Linq;
using System.Globalization;
using System.Threading.Tasks;

namespace RalbeFen.Transactions
{
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Rebuilds the last-saved voucher label from the series and number kept in _fmData, so it
        /// stays in step with the values the save routines write after a successful save.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            // The second argument is 0 here and after saves, and 1 when EditProcess shows a
            // voucher being edited.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #region EInvoice
        /// <summary>
        /// Save entry point for e-invoice returns; returns 1 when the return was saved and 0
        /// otherwise, including while editMode is on, where nothing is saved.
        /// </summary>
        async Task<int> SaveTransactionProcessForEInv()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            // Only rows that came in through the add-products window go to the printable barcode
            // list.
            _viewModel.PrintableBCList = _viewModel._bodyDataSource.Where(x => x.FromAddProductsWindow.Equals(true)).ToList();

            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }
            if (!editMode)
            {
                // Commits the row still being edited in the grid so its values are part of the
                // save; passing null means no event args are supplied.
                dgBodyRowEditEndingProcess(dgBody, null);
                if (_viewModel._headerData.Import == 0)
                {
                    bool resultbool = await SaveMechanismForEInv();
                    // Converts the save outcome to the int contract of this method: true becomes
                    // 1, false becomes 0.
                    result = Convert.ToInt32(resultbool);
                }
            }
            if (result > 0)
            {
                // After a successful save the screen is reset and _transId is zeroed, so the next
                // save predicts a fresh id again.
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0; editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Each gate must pass in order: transaction rules, customer GST, seller and buyer fields,
        /// then an active ESD device. Any failure returns false and leaves the database untouched.
        /// The IRN is requested before the ESD upload, and the sales-return save procedure runs
        /// only after both succeed.
        /// </summary>
        private async Task<bool> SaveMechanismForEInv()
        {
            bool saveResult = false;
            if (ValidTransaction())
            {
                if (ValidationForEInvoice())
                {
                    CompanyData compData = new CompanyDetailsHelper().GetCompanyDetails();
                    if (ValidationForEInvoiceBuyerAndSellerDetails(compData))
                    {
                        JSNFileHelper jsonH = new JSNFileHelper();
                        if (jsonH.IsESDDeviceActive(_viewModel._headerData.IsZRA))
                        {
                            // Predicts the id the new transaction will get as the current id plus
                            // one, because the IRN, ESD upload and authorization steps use
                            // _transId before the database save assigns it.
                            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                            // Returns raised against an invoice use a different XML layout from
                            // free-standing returns.
                            var inputXEle = (_viewModel._headerData.AgainstInvNo) ? GetXElementForSaveForAgainstInvoice() : GetXElementForSave();
                            foreach (XElement vXele in inputXEle.Elements("Voucher"))
                            {
                                // Takes the VN attribute of the first Voucher element only; if
                                // there is none, voucherNo keeps its previous value.
                                voucherNo = Convert.ToInt32(vXele.Attribute("VN").Value); break;
                            }

                            //EInvoice
                            _viewModel._headerData.EInvCategory = "B2B";
                            // The header is marked as a B2B credit note without reverse charge;
                            // the IGST-on-intra flag defaults to "N".
                            _viewModel._headerData.EInvRegRev = "N";
                            _viewModel._headerData.EInvDocType = "CRN";
                            _viewModel._headerData.EInvIGSTOnINTRA = "N";
                            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
                            {
                                // The flag becomes the first character of the tax class
                                // description, so a description starting with "Y" gives "Y". It
                                // applies only when a tax class with a positive id and a non-empty
                                // description is set.
                                _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
                            }
                            // The document number joins series and number with a dash, so series
                            // "SR" and voucher 15 give "SR-15".
                            _viewModel._headerData.EInvDocNo = _voucherSeries + "-" + voucherNo.ToString();
                            // The date is formatted with the invariant culture, so the day and
                            // month are always two digits separated by slashes, whatever the
                            // user's regional settings.
                            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

                            EInvHelper einv = new EInvHelper();
                            // The e-invoice status call is awaited before the IRN request.
                            await einv.GetEInvStatus();

                            bool resultIRN = await einv.GenerateIRNForSR(compData, _viewModel);
                            if (resultIRN)
                            {
                                // The upload gets the predicted _transId and the LastVNo from
                                // before this save.
                                if (jsonH.ESDInvoiceUploadProcess(_viewModel._headerData.IsZRA, _viewModel._transId, _viewModel._headerData.LastVNo, _viewModel, _fmData))
                                {
                                    string result = dch.GetResultFromDataBase(SPName.atSRetSave.ToString(), inputXEle, TransType.SalRet.ToString());
                                    // TryParse overwrites voucherNo with the number the procedure
                                    // returns, or with 0 if the result is not an integer, so only
                                    // a positive number counts as saved.
                                    saveResult = int.TryParse(result, out voucherNo) && voucherNo > 0;
                                    if (saveResult && voucherNo > 0)
                                    {
                                        // The displayed voucher label is rebuilt from the number
                                        // the procedure returned, not from the VN sent in the XML.
                                        _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                                        FillESDResponseData(jsonH.data);
                                        msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                                        TransAuthHelper authHelper = new TransAuthHelper();
                                        // Records the authorization state for this menu item and
                                        // transaction using the footer's bill value and quantity.
                                        authHelper.SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._footerData.BillValue, _viewModel._footerData.Qty);

                                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                                        _fmData.LastVoucherSeries = _voucherSeries;
                                        // Storing the series and number in _fmData lets
                                        // SetColorToTheLastVoucherNo rebuild the same label later.
                                        _fmData.LastVoucherNo = voucherNo;
                                        if (sendSMS)
                                        {
                                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                                        }

                                    }
                                    else if (!(saveResult && voucherNo <= 0))
                                    {
                                        // In this branch saveResult is false, so the warning shows
                                        // whenever the procedure result is not a positive integer.
                                        msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                                    }
                                }
                            }
                        }
                    }

                }
            }
            return saveResult;
        }

        /// <summary>
        /// Save-and-print for e-invoice returns: it prints only if the save succeeded. Unlike the
        /// save entry point, it neither checks editMode nor clears the screen afterwards.
        /// </summary>
        async Task<bool> PrintTransactionProcessForEInv()
        {
            #region SaveAndPrintForEInvoice
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 0)
            {
                bool resultbool = await SaveMechanismForEInv();
                if (resultbool)
                {
                    // The print routine is called with 1 in both print flows.
                    result = PrintMechanism(1);
                }
            }
            #endregion
            return result;
        }
        /// <summary>
        /// Checks the company (seller) record field by field and warns about the first missing one:
        /// GST, name, address line, city, PIN, then state code. It returns true only when every
        /// field is present and the buyer checks in VerifySellerDetails also pass.
        /// </summary>
        private bool ValidationForEInvoiceBuyerAndSellerDetails(CompanyData compData)
        {
            if (!string.IsNullOrEmpty(compData.GST))
            {
                if (!string.IsNullOrEmpty(compData.CompanyName))
                {
                    if (!string.IsNullOrEmpty(compData.Address1))
                    {
                        if (!string.IsNullOrEmpty(compData.City))
                        {
                            if (!string.IsNullOrEmpty(compData.PIN))
                            {
                                int i = 0;
                                // The PIN must parse as an int; a PIN with spaces or letters is
                                // rejected with its own warning.
                                if (int.TryParse(compData.PIN, out i))
                                {
                                    if (!string.IsNullOrEmpty(compData.StateCode))
                                    {
                                        if (VerifySellerDetails())
                                            return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Warning, "Seller State Code is missing in company details.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Seller PIN Code is invalid in company details.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Seller PIN Code is missing in company details.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Seller Location(city) is missing in company details.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Seller Address1 is missing in company details.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Seller Legal Name(company name) is missing in company details.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Seller GST No is missing in company details.");
            }
            return false;
        }

        /// <summary>
        /// Loads a saved voucher under the given menu item, then starts IRN generation.
        /// _fmData.MenuItemId is swapped in only around EditProcess and restored right after.
        /// </summary>
        public bool ViewTransactionEInv(int menuItemId, string transId, string vs, int vn)
        {
            int saveId = _fmData.MenuItemId; _fmData.MenuItemId = menuItemId;
            EditProcess(vs, vn);_fmData.MenuItemId = saveId;
            // The task is not awaited, so this method returns true before generation finishes,
            // whatever its outcome.
            Task<bool> r = GenerateIRN(transId, vs, vn);
            return true;
        }
        public bool ViewTransactionEWB(int menuItemId, string transId, string vs, int vn)
        {
            int saveId = _fmData.MenuItemId; _fmData.MenuItemId = menuItemId;
            EditProcess(vs, vn);_fmData.MenuItemId = saveId;
            Task<bool> r = GenerateEWBFromReport(transId, vs, vn);
            return true;
        }
        /// <summary>
        /// Generates an IRN for an already saved voucher, using the vs and vn passed in for the
        /// document number instead of the current series. Cursor handling: the busy cursor is shown
        /// for the whole call and reset on both outcomes.
        /// </summary>
        async Task<bool> GenerateIRN(string transId, string vs, int vn)
        {
            StartCursor();
            _viewModel._headerData.EInvCategory = "B2B";
            _viewModel._headerData.EInvRegRev = "N";
            _viewModel._headerData.EInvDocType = "CRN";
            _viewModel._headerData.EInvIGSTOnINTRA = "N";
            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
            {
                _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
            }
            _viewModel._headerData.EInvDocNo = vs + "-" + vn.ToString();
            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            CompanyData compData = new CompanyDetailsHelper().GetCompanyDetails();
            EInvHelper einv = new EInvHelper();
            await einv.GetEInvStatus();
            bool resultIRN = await einv.GenerateIRNForSR(compData, _viewModel);
            if (resultIRN)
            {
                StopCursor();
                // Sets BEDAccountId to 1 on the header rows of the given ids; the list is first
                // reduced to numeric entries by ToNumericIdList.
                string query = " Update dbo.Header Set BEDAccountId=1 Where TransId in (" + ToNumericIdList(transId) + ")";
                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                // An empty result from the update is taken as success and triggers the dialog; the
                // method returns true once the IRN is generated, whatever the update returns.
                if (string.IsNullOrEmpty(result))
                {
                    new CustomMessageBox(MessageType.Success, "E-Invoice Generated.").ShowDialog();
                }
                return true;
            }
            StopCursor();
            return false;
        }
        /// <summary>
        /// Keeps only the comma-separated entries that parse as long, trimmed and rejoined, so "
        /// 12, abc,34 " gives "12,34". Null or empty input gives an empty string.
        /// </summary>
        private static string ToNumericIdList(string ids)
        {
            return string.Join(",", (ids ?? string.Empty).Split(',')
                .Select(s => s.Trim())
                .Where(s => { long n; return long.TryParse(s, out n); }));
        }
        /// <summary>
        /// Lets a voucher through when it is e-waybill only (IsEInvoice not 1 and IsEWaybill 1) or
        /// when the customer has a GST number; otherwise it warns and fails.
        /// </summary>
        private bool ValidationForEInvoice()
        {
            if (_viewModel._headerData.IsEInvoice != 1 && _viewModel._headerData.IsEWaybill.Equals(1))
                return true;
            if (!string.IsNullOrEmpty(_viewModel._headerData.PartyGST))
                return true;

            msh.MessageBox(MessageType.Warning, "Customer is not a registered taxpayer");
            return false;
        }
        /// <summary>
        /// Despite its name, this method checks the buyer (party) fields on the header: GST, name,
        /// address line, city, then state. The e-waybill-only case skips all of them.
        /// </summary>
        private bool VerifySellerDetails()
        {
            if (_viewModel._headerData.IsEInvoice != 1 && _viewModel._headerData.IsEWaybill.Equals(1))
                return true;

            if (!string.IsNullOrEmpty(_viewModel._headerData.PartyGST))
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyName))
                {
                    if (!string.IsNullOrEmpty(_viewModel._headerData.PartyAddress1))
                    {
                        if (!string.IsNullOrEmpty(_viewModel._headerData.PartyCity))
                        {
                            if (!string.IsNullOrEmpty(_viewModel._headerData.PartyState))
                            {
                                // The buyer PIN is optional: an empty PIN passes, but a non-empty
                                // one must parse as an int.
                                if (!string.IsNullOrEmpty(_viewModel._headerData.PartyPIN))
                                {
                                    int i = 0;
                                    if (int.TryParse(_viewModel._headerData.PartyPIN, out i))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Warning, "Buyer PIN Code is invalid in buyer details.");
                                    }
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Buyer State Code & POS State code is missing in buyer details.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Buyer Location(city) is missing in buyer details.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Buyer Address1 is missing in buyer details.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Buyer Legal Name(buyer name) is missing in buyer details.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Buyer GST No is missing in buyer details.");
            }
            return false;
        }
        /// <summary>
        /// Shows the app-starting cursor for the whole application until StopCursor sets the arrow
        /// back.
        /// </summary>
        void StartCursor() => System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.AppStarting;
        void StopCursor() => System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        #endregion

        #region EWayBill
        /// <summary>
        /// E-waybill version of the save entry point, with the same rules: nothing is saved in
        /// editMode, 1 means saved, and a successful save resets the screen.
        /// </summary>
        async Task<int> SaveTransactionProcessForEWayBill()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            _viewModel.PrintableBCList = _viewModel._bodyDataSource.Where(x => x.FromAddProductsWindow.Equals(true)).ToList();

            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }
            if (!editMode)
            {
                dgBodyRowEditEndingProcess(dgBody, null);
                if (_viewModel._headerData.Import == 0)
                {
                    bool resultbool = await SaveMechanismForEWayBill();
                    result = Convert.ToInt32(resultbool);
                }
            }
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0; editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Same gates and order as SaveMechanismForEInv, except that it skips the e-invoice status
        /// call. The IRN step is replaced by e-waybill generation with transaction type "SalRet".
        /// The database save still runs only after both the e-waybill and the ESD upload succeed.
        /// </summary>
        private async Task<bool> SaveMechanismForEWayBill()
        {
            bool saveResult = false;
            if (ValidTransaction())
            {
                if (ValidationForEInvoice())
                {
                    CompanyData compData = new CompanyDetailsHelper().GetCompanyDetails();
                    if (ValidationForEInvoiceBuyerAndSellerDetails(compData))
                    {
                        JSNFileHelper jsonH = new JSNFileHelper();
                        if (jsonH.IsESDDeviceActive(_viewModel._headerData.IsZRA))
                        {
                            // Predicted next transaction id, needed before the save for the upload
                            // and authorization steps.
                            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                            var inputXEle = (_viewModel._headerData.AgainstInvNo) ? GetXElementForSaveForAgainstInvoice() : GetXElementForSave();
                            foreach (XElement vXele in inputXEle.Elements("Voucher"))
                            {
                                // Only the first Voucher element's VN is read.
                                voucherNo = Convert.ToInt32(vXele.Attribute("VN").Value);
                                break;
                            }

                            //EInvoice
                            _viewModel._headerData.EInvCategory = "B2B";
                            _viewModel._headerData.EInvRegRev = "N";
                            _viewModel._headerData.EInvDocType = "CRN";
                            _viewModel._headerData.EInvIGSTOnINTRA = "N";
                            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
                            {
                                _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
                            }
                            // For example, series "SR" and voucher 15 give "SR-15" as the document
                            // number sent with the e-waybill.
                            _viewModel._headerData.EInvDocNo = _voucherSeries + "-" + voucherNo.ToString();
                            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

                            EWBGenerationHelper einv = new EWBGenerationHelper();
                            bool resultIRN = await einv.GenerateEWBForSR(compData, _viewModel, "SalRet");
                            if (resultIRN)
                            {
                                if (jsonH.ESDInvoiceUploadProcess(_viewModel._headerData.IsZRA, _viewModel._transId, _viewModel._headerData.LastVNo, _viewModel, _fmData))
                                {
                                    string result = dch.GetResultFromDataBase(SPName.atSRetSave.ToString(), inputXEle, TransType.SalRet.ToString());
                                    // On a non-numeric result voucherNo becomes 0 and the save
                                    // counts as failed.
                                    saveResult = int.TryParse(result, out voucherNo) && voucherNo > 0;
                                    if (saveResult && voucherNo > 0)
                                    {
                                        _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                                        FillESDResponseData(jsonH.data);
                                        msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                                        TransAuthHelper authHelper = new TransAuthHelper();
                                        authHelper.SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._footerData.BillValue, _viewModel._footerData.Qty);

                                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                                        _fmData.LastVoucherSeries = _voucherSeries;
                                        _fmData.LastVoucherNo = voucherNo;
                                        if (sendSMS)
                                        {
                                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                                        }

                                    }
                                    else if (!(saveResult && voucherNo <= 0))
                                    {
                                        // Reached whenever the procedure result is not a positive
                                        // integer.
                                        msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                                    }
                                }
                            }
                        }
                    }

                }
            }
            return saveResult;
        }

        /// <summary>
        /// Save-and-print for e-waybill returns; it prints only after a successful save and does
        /// not clear the screen.
        /// </summary>
        async Task<bool> PrintTransactionProcessForEWayBill()
        {
            #region SaveAndPrintForEWayBill
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 0)
            {
                bool resultbool = await SaveMechanismForEWayBill();
                if (resultbool)
                {
                    result = PrintMechanism(1);
                }
            }
            #endregion
            return result;
        }

        /// <summary>
        /// Generates an e-waybill for a saved voucher. IsEWaybill is forced to 1 and
        /// EWaybillButtonProcess must leave IsEwaybillEntered set before generation is attempted.
        /// Otherwise, or if generation fails, the cursor is reset and false is returned.
        /// </summary>
        async Task<bool> GenerateEWBFromReport(string transId, string vs, int vn)
        {
            StartCursor();
            _viewModel._headerData.EInvCategory = "B2B";
            _viewModel._headerData.EInvRegRev = "N";
            _viewModel._headerData.EInvDocType = "CRN";
            _viewModel._headerData.EInvIGSTOnINTRA = "N";
            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
            {
                _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
            }
            _viewModel._headerData.EInvDocNo = vs + "-" + vn.ToString();
            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            _viewModel._headerData.IsEWaybill = 1; 
            EWaybillButtonProcess();
            if (_viewModel._headerData.IsEwaybillEntered)
            {
                CompanyData compData = new CompanyDetailsHelper().GetCompanyDetails();
                EWBGenerationHelper einv = new EWBGenerationHelper();
                bool resultIRN = await einv.GenerateEWBForSR(compData, _viewModel, "SalRet");
                if (resultIRN)
                {
                    StopCursor();
                    // Sets RouteId to 1 on the header rows of the numeric ids in transId.
                    string query = " Update dbo.Header Set RouteId=1 Where TransId in (" + ToNumericIdList(transId) + ")";
                    string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                    if (string.IsNullOrEmpty(result))
                    {
                        new CustomMessageBox(MessageType.Success, "E-Waybill Generated.").ShowDialog();
                    }
                    return true;
                }
            }
            StopCursor();
            return false;
        }
        #endregion

        #region Edit
        /// <summary>
        /// Asks for a voucher series and number in a modal window and runs the edit checks only if
        /// OK was clicked.
        /// </summary>
        void EditTransactionProcess()
        {
            NewEditTransactionWindow nEdit = new NewEditTransactionWindow(_fmData);
            nEdit.txtVoucherNo.Focus();
            nEdit.cwin.ShowDialog();
            if (nEdit.cwin.OKClicked)
            {
                EditMechanism(nEdit.VoucherSeries, nEdit.VoucherNo);
            }
        }

        /// <summary>
        /// A positive number with a non-empty series goes through the checks in order, and the
        /// first that fails stops the edit. The checks are: editable at all, not tied to an
        /// invoice, not cancelled, stock not yet sold or used, not an e-invoice or e-waybill, no
        /// executed pendings, then OTP. Any other input falls back to EditTransaction.
        /// </summary>
        void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                #region EditMechanism
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        if (ch.CheckForVoucherCancellation(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                        {
                            if (ValidationForAccountingInputQtyEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                            {
                                if (EInvValidationForAccountingSalesInvoiceEditAndDelete(voucherSeries_Edit, voucherNo_Edit, "edit"))
                                {
                                    // A non-zero count means later transactions were raised from
                                    // this voucher; the edit is refused and the body is cleared.
                                    int pendingAvaialble = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                                    if (pendingAvaialble == 0)
                                    {
                                        if (ch.GenerateOTPForDeletionOrEditionProcess(voucherSeries_Edit, voucherNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                        {
                                            DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                                        }
                                    }
                                    else
                                    {
                                        string VoucherNo = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                                        // Builds the linked-transaction control for the formatted
                                        // voucher number.
                                        GetLinkedTransactionWindowUC uc = new GetLinkedTransactionWindowUC(VoucherNo, true, _fmData.MenuItemId);
                                        _viewModel.ClearBody();
                                    }
                                }
                            }

                        }
                        else
                        {
                            string VoucherNo = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                            msh.MessageBox(MessageType.Success, "Transaction '" + VoucherNo + "' is Cancelled");
                        }
                    }
                    else
                    {
                        string VoucherNo = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                        GetLinkedTransactionWindowUC uc = new GetLinkedTransactionWindowUC(VoucherNo, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string VoucherNo = vsd.GetVoucherSeriesNoWithCharacter(voucherSeries_Edit, voucherNo_Edit);
                    msh.MessageBox(MessageType.Success, "Transaction '" + VoucherNo + "' can not be edited");
                }
                #endregion
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Asks the database whether the voucher already has an e-invoice or e-waybill. "1" blocks
        /// the action with a message, any other non-empty result allows it, and an empty result
        /// fails silently.
        /// </summary>
        private bool EInvValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            XElement inputXEle = new XElement("Voucher",
                            new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VS", vs),
                            new XAttribute("VN", vn)
                           ));
            string result = dch.GetResultFromDataBase(SPName.atSavedTransactionForEInvoiceAccountCheck.ToString(), inputXEle, TransType.SavedTransactionForEInvoiceWSNAccountCheck.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "1")
                {
                    // delOredit is "edit" or "delete" and is inserted as-is, giving for example
                    // "You can't edit this ...".
                    msh.MessageBox(MessageType.Success, "You can't " + delOredit + " this 'E-Invoice' or 'E-WayBill' transaction.");
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// With RMA enabled, checks whether barcodes from the voucher were sold or used; otherwise
        /// checks whether its products were. Both use the same contract: "1" blocks with a message,
        /// other non-empty results allow, empty fails silently.
        /// </summary>
        private bool ValidationForAccountingInputQtyEditAndDelete(string vs, int vn, string delOredit)
        {
            string voucherNo = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement inputXEle = new XElement("Voucher",
                            new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VoucherNo", voucherNo)
                           ));

            string result = string.Empty;
            if (LoginUserOptions.EnableRMA)
            {
                result = dch.GetResultFromDataBase(SPName.atSavedTransactionForRMAValidationOnEditAndDelete.ToString(), inputXEle, TransType.SaleTransactionWSNValidation.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        msh.MessageBox(MessageType.Success, "You can't " + delOredit + " this transaction " + voucherNo + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
            else
            {
                result = dch.GetResultFromDataBase(SPName.atSavedTransactionForAccountingValidationOnEditAndDelete.ToString(), inputXEle, TransType.SavedTransactionForAccountingValidationOnEditAndDelete.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    if (result == "1")
                    {
                        msh.MessageBox(MessageType.Success, "You can't " + delOredit + " this transaction " + voucherNo + " because some of the products were sold or used.");
                        return false;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Loads the voucher for editing. A non-empty result means it loaded and nothing more is
        /// done; an empty one turns editMode off and falls back to EditTransaction. Exceptions are
        /// shown as a warning.
        /// </summary>
        void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(result))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        /// <summary>
        /// Loads a saved return by series and number and rebuilds the screen from the XML the
        /// procedure returns. It returns that raw result; an empty string means no such voucher.
        /// Also called by the ViewTransaction methods with a swapped menu item id.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXEle = new XElement("Voucher",
                            new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VS", voucherSeries_Edit),
                            new XAttribute("VN", voucherNo_Edit)
                           ));
            string result = dch.GetResultFromDataBase(SPName.atVoucherEditSalRet.ToString(), inputXEle, TransType.EditSalRet.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The screen is cleared before editMode is set, and loyalty redemption is zeroed
                // before the view model is filled from the XML.
                ClearingTheTransactionValues();
                XElement xEle = XElement.Parse(result);
                editMode = true;
                _viewModel.isInvoice = true;
                _viewModel._footerData.InvRedeemLoyalityPoints = 0;
                _viewModel._footerData.InvRedeemValue = 0;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, true, editMode);
                if ((_viewModel._headerData.CardNo) != null)
                {
                    // Loyalty information is loaded only when the header has a card number.
                    GetCustomerLoyalityPointsInfo();
                }
                ReassignPartyMstDataItemsSources();
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;

                // The branch is locked while a saved voucher is edited.
                comboBranch.IsEnabled = false;
                editedVoucherNo = voucherNo_Edit;
                SetPendingDataForEdit();
                if (_viewModel._headerData.AgainstInvNo)
                    SetAgainstInvNoConfiguration();
                string EditedVS = tvh.GetEditedVoucherVS(xEle);
                _viewModel._headerData.LastVNo = EditedVS;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // The first part of the split label is kept as the series being edited.
                string[] evs = vsd.GetVoucherSeriesAndVoucherNoBySpliting(EditedVS);
                editedVoucherSeries = evs[0];
                // Adds the voucher's footer balance to the party balance, so a balance of 500 with
                // a voucher balance of 120 shows 620.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
                FillingInvoiceDetails();

                // Applied after all fields are filled, so duplicate-product rules and expiry
                // scanning see the loaded rows.
                _viewModel.DoNotAllowDuplicateProductsInSales();
                ExpiryDateForScanning();
                TaxClassReFilling();
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Only when reposting, reloads the header's tax class from master data by its id so the
        /// full record replaces the one read from the voucher XML. Ids of 0 or below are left as
        /// they are.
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
        #endregion
    }
}
