/*
 * Loads a saved sales-return voucher back into the form so it can be edited or viewed. It also
 * prints new, edited, reprinted or multiple vouchers, checks a transaction before saving, clears
 * the form, cancels, deletes, and saves or prints under a manually chosen voucher number. Most
 * loading paths run the same sequence. They send a MenuItemId/VS/VN XML request through
 * dch.GetResultFromDataBase, clear the form, and parse the XML reply into _viewModel. Then they
 * restore pending-row quantities and fill the linked invoice's details. The fields editMode,
 * _voucherSeries and voucherNo are shared state across these paths. PrintMechanism reads voucherNo
 * and _voucherSeries, so every caller sets them before printing.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesReturnsUC.xaml
    /// </summary>
    public partial class JewellerySalesReturnsUC : UserControl, ITransaction
    {
        #region EditProcess

        /// <summary>
        /// Returns the raw XML reply so callers such as ViewMechanism can test for success. A null
        /// or empty reply means no voucher was found. In that case an error is shown, editMode is
        /// reset to false and the form is left as it was.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement editTransactionRequestXEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));
            string editTransactionResultXEleStr = dch.GetResultFromDataBase(SPName.JewelleryFusSalesReturns_SpViewTransaction.ToString(), editTransactionRequestXEle, TransType.VarChar.ToString());
            if (!string.IsNullOrEmpty(editTransactionResultXEleStr))
            {
                // The form is cleared before editMode becomes true. So ClearingBodyValues still
                // acts on the previous mode when it decides whether to focus the body grid.
                ClearingTheTransactionValues();
                XElement editTransactionResultXEle = XElement.Parse(editTransactionResultXEleStr);
                editMode = true;
                _viewModel.isInvoice = true;
                // The third argument passes the edit flag, which was just set to true, so the view
                // model fills the grid as an edited voucher rather than a new one.
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editTransactionResultXEle, true, editMode);
                // The view model's branch, contra-account and party lists may change while the
                // voucher is filled, so the combo boxes are bound to them again.
                ReassignPartyMstDataItemsSources();
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // The branch cannot be changed while a saved voucher is being edited.
                comboBranch.IsEnabled = false;
                editedVoucherNo = voucherNo_Edit;
                // This must run before FillingInvoiceDetails. For against-invoice returns it is
                // the step that sets InvNo, and FillingInvoiceDetails reads InvNo.
                SetPendingDataForEdit();
                if (_viewModel._headerData.AgainstInvNo)
                    SetAgainstInvNoConfiguration();
                // LastVNo keeps the combined series-and-number text. Element 0 of the split gives
                // the series that is kept in editedVoucherSeries.
                string editedVoucherSeriesAndVoucherNo = tvh.GetEditedVoucherVS(editTransactionResultXEle);
                _viewModel._headerData.LastVNo = editedVoucherSeriesAndVoucherNo;
                // Display mode 1 is used here. ViewMechanism later calls the same display with
                // mode 2 when the voucher is only being viewed.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                string[] editVouchRes = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherSeriesAndVoucherNo);
                editedVoucherSeries = editVouchRes[0];
                // The loaded voucher's footer Balance is added to the party balance. For example,
                // a party balance of 1000 with a footer balance of 200 becomes 1200.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
                FillingInvoiceDetails();
                // The return value is ignored here. The call runs only for its effect on the view
                // model. The same check is enforced as a rule in DoTransactionValidation.
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                ExpiryDateForScanning();
                TaxClassReFilling();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }
            return editTransactionResultXEleStr;
        }

        /// <summary>
        /// Applies only while isReposting is set and a tax class with a positive Id is loaded. The
        /// tax class object is then replaced by a fresh lookup of the same Id through
        /// lh.GetCommonMstData.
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

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// Splits InvNo into series (element 0) and number (element 1) and fetches that invoice
        /// through GetInvoiceNoData. If the number does not parse, TryParse leaves voucherNo at 0
        /// and 0 is sent. The reply is walked two levels down to elements named Header. Every child
        /// of a Header overwrites the three invoice fields, so with several children the last one
        /// wins. Each child must carry Date, RefBillNo and RefBillDate, because these are read
        /// without null checks.
        /// </summary>
        public void FillingInvoiceDetails()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo))
            {
                string[] editVouchRes = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);
                int voucherNo = 0;
                bool isVSNo = int.TryParse(editVouchRes[1], out voucherNo);
                string fillInvoiceResult = GetInvoiceNoData(editVouchRes[0], voucherNo);
                if (!string.IsNullOrEmpty(fillInvoiceResult))
                {
                    XElement editTransactionResultXEle = XElement.Parse(fillInvoiceResult);
                    foreach (XElement tableXEle in editTransactionResultXEle.Elements())
                    {
                        foreach (XElement dataXEle in tableXEle.Elements())
                        {
                            if (dataXEle.Name.ToString().Equals("Header"))
                            {
                                foreach (XElement headerXEle in dataXEle.Elements())
                                {
                                    // Convert.ToDateTime followed by ToShortDateString stores the
                                    // dates as short-date text in the current culture, not as
                                    // DateTime values.
                                    _viewModel._headerData.InvDate = Convert.ToDateTime(headerXEle.Attribute("Date").Value).ToShortDateString();
                                    _viewModel._headerData.InvRefBillNo = headerXEle.Attribute("RefBillNo").Value;
                                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(headerXEle.Attribute("RefBillDate").Value).ToShortDateString();
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region EditVoucherRelatedProcesses

        /// <summary>
        /// Delegates to SetRowPendingDataByPendingId. The only restore step for edits is the
        /// per-row pending data.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            SetRowPendingDataByPendingId();
        }

        /// <summary>
        /// Runs only for returns made against an invoice. It asks the invoices report procedure for
        /// the source invoice, passing this form's menu as SRMenuItemId, the cash-counter
        /// sales-invoice menu as MenuItemId, and MrVNo as TransId. Each reply element can carry the
        /// invoice number, and each can carry a row keyed by RNo that holds invoiced and returned
        /// quantities.
        /// </summary>
        private void SetRowPendingDataByPendingId()
        {
            if (_viewModel._headerData.AgainstInvNo)
            {
                XElement transactionRequestXEle = new XElement("Voucher", new XAttribute("SRMenuItemId", _fmData.MenuItemId), new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JewellerySalesInvoicesWithCashCounter)), new XAttribute("TransId", _viewModel._headerData.MrVNo));
                string transactionResultXEleStr = dch.GetResultFromDataBase(SPName.FusReports_SpGetInvoicesReportData.ToString(), transactionRequestXEle, TransType.Int.ToString());
                if (!string.IsNullOrEmpty(transactionResultXEleStr))
                {
                    XElement transactionResultXEle = XElement.Parse(transactionResultXEleStr);
                    foreach (XElement dataXEle in transactionResultXEle.Elements())
                    {
                        // If several elements carry VoucherNo, the last one sets InvNo.
                        if (dataXEle.Attribute("VoucherNo") != null)
                        {
                            _viewModel._headerData.InvNo = dataXEle.Attribute("VoucherNo").Value;
                        }
                        if (dataXEle.Attribute("RNo") != null)
                        {
                            // A body row matches when its PendingId, as text, equals RNo. Only the
                            // first matching row is updated.
                            var bodyList = _viewModel._bodyDataSource.Where(x => x.PendingId.ToString().Equals(dataXEle.Attribute("RNo").Value)).ToList();
                            if (bodyList != null && bodyList.Count > 0)
                            {
                                bodyList[0].InvQty = Convert.ToDecimal(dataXEle.Attribute("InvQty").Value);
                                // The row's own Qty is subtracted from the reported RetQty. For
                                // example, RetQty 5 and Qty 2 give a ReturnQty of 3.
                                bodyList[0].ReturnQty = Convert.ToDecimal(dataXEle.Attribute("RetQty").Value) - bodyList[0].Qty;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Print

        /// <summary>
        /// Opens the print-design layout for this menu. Each section is given a freshly built model
        /// instance instead of the loaded rows, so the designer sees the fields of the header,
        /// body, charges, payments, bills-adjustments and summary types.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> printObjList = new List<PrintingDataObjects>();
            printObjList.Add(new PrintingDataObjects() { Name = "Jewellery Sales Invoices", Obj = new JewellerySalesInvoicesBodyData(_viewModel) });
            printObjList.Add(new PrintingDataObjects() { Name = "Charges Deductions", Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            printObjList.Add(new PrintingDataObjects() { Name = "Payments", Obj = new PaymentsData() });
            printObjList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel()) });
            newPrintDesignHelper.PrintDesignProcess(new JewellerySalesInvoicesHeaderData(_viewModel), printObjList, new JewellerySalesInvoicesSummaryData(_viewModel), PrintMode.JewellerySales.ToString());
        }

        /// <summary>
        /// The pending id for the current branch is fetched again first. A new voucher is saved and
        /// then printed. An edited voucher is updated, its number is marked as last, it leaves edit
        /// mode and is then printed. Printing happens only when the save or update result converts
        /// to true, and variation 1 marks a first print.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool printResult = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    printResult = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    printResult = PrintMechanism(1);
                }
            }
            return printResult;
        }

        /// <summary>
        /// Prints only when Import is 0. Otherwise it returns false and leaves the form untouched.
        /// The header is given the series and number from the shared fields, and each grid's
        /// trailing row is dropped before printing. After a successful print the form is cleared
        /// and the footer and summary totals are recalculated, because the lists no longer hold the
        /// trailing rows the grids expect.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool printResult = false;
            if (_viewModel._headerData.Import == 0)
            {
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
                NewPrintHelper newPrintHelper = new NewPrintHelper(_fmData.MenuItemId);
                /// remove the last Row in Body
                if (_viewModel._bodyDataSource.Count > 0)
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                // The same trailing-row trim is applied to payments, charges/deductions and old
                // gold. The old-gold list is trimmed but is not passed to the printer.
                if (_viewModel._paymentsDataSource.Count > 0)
                    _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0)
                    _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                if (_viewModel._oldGoldDataSource.Count > 0)
                    _viewModel._oldGoldDataSource.RemoveAt(_viewModel._oldGoldDataSource.Count - 1);
                // RowCount is taken after trimming. For example, a grid with 4 rows, one of them
                // the trailing row, prints with RowCount 3.
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
                // When email is requested, the helper is flagged to send the printout to the
                // party's email address under the formatted voucher number.
                if (sendEmail)
                {
                    newPrintHelper._emailPrintHelper = true;
                    newPrintHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    newPrintHelper._toMailId = _viewModel._headerData.PartyEmail;
                }
                // The stone summary text has to be built on each body row before the body list is
                // handed to the printer.
                SetStoneDetailsListForPrinting();
                List<PrintingDataObjects> printObjList = new List<PrintingDataObjects>();
                printObjList.Add(new PrintingDataObjects() { Name = "Jewellery Sales Invoices", ObjList = _viewModel._bodyDataSource });
                printObjList.Add(new PrintingDataObjects() { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                printObjList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                printObjList.Add(new PrintingDataObjects() { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
                printResult = newPrintHelper.PrintProcess(_viewModel._headerData, printObjList, _viewModel._footerData, true, printVariation);
            }
            if (printResult)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return printResult;
        }

        /// <summary>
        /// For each body row, lists the stones whose Stone is set with a positive Id as "name
        /// weight charge total". Entries are separated by ", " and the last one ends with ";". A
        /// row with no such stones keeps an empty string. Weight uses the user's quantity format.
        /// Charge and total use "N" with the amount decimal places; for example, N2 prints 1234.5
        /// as 1,234.50 in an English culture. stoneDatalist is rebuilt from scratch as a flat list
        /// of every listed stone.
        /// </summary>
        public void SetStoneDetailsListForPrinting()
        {
            string qtyDecPlacesStr = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            stoneDatalist.Clear();

            foreach (JewellerySalesInvoicesBodyData bodyData in _viewModel._bodyDataSource)
            {
                bodyData.StoneDetailsListStr = string.Empty;
                List<Jewellery.StoneDeatilsData> tempList = bodyData.StonesDataSource.Where(x => x.Stone != null && x.Stone.Id > 0).ToList();
                if (tempList != null && tempList.Count > 0)
                {
                    int count = 0;
                    foreach (Jewellery.StoneDeatilsData data in tempList)
                    {
                        count++;
                        // count runs from 1, so every stone except the last gets the comma
                        // separator. For example, with two stones the first ends with ", " and the
                        // second with ";".
                        if (count < tempList.Count)
                            bodyData.StoneDetailsListStr += data.Stone.Name + " " + data.StoneWeight.ToString(qtyDecPlacesStr) + " " + data.StoneCharge.ToString("N" + LoginUserSession._amountDecimalPlaces) + " " + data.TotalValue.ToString("N" + LoginUserSession._amountDecimalPlaces) + ", ";
                        else//last setting semi colan(';') value 
                            bodyData.StoneDetailsListStr += data.Stone.Name + " " + data.StoneWeight.ToString(qtyDecPlacesStr) + " " + data.StoneCharge.ToString("N" + LoginUserSession._amountDecimalPlaces) + " " + data.TotalValue.ToString("N" + LoginUserSession._amountDecimalPlaces) + ";";
                        
                        // Each stone is tagged with its parent row's product, so the flat
                        // stoneDatalist still shows which item a stone belongs to.
                        data.Product = bodyData.Product;
                        stoneDatalist.Add(data);
                    }
                }
            }
        }

        #endregion

        #region ReprintTransaction

        /// <summary>
        /// Returns true whether or not the dialog is confirmed or the reprint succeeds.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow rWin = new ReprintWindow(_fmData.MenuItemId);
            rWin.txtVoucherSeries.Focus();
            rWin.cwin.ShowDialog();
            if (rWin.cwin.OKClicked)
            {
                ReprintMechanism(rWin.VoucherSeries, rWin.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// Only a positive number with a non-empty series is reprinted; any other input falls back
        /// to ReprintTransaction. After a reprint the form is refreshed.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string str = reprintVoucherSeries;
                int ivn = reprintVoucherNo;
                // DoReprintMechanism sets _voucherSeries but not voucherNo. PrintMechanism reads
                // voucherNo for the header, so it is set here first.
                voucherNo = ivn;
                DoReprintMechanism(str, ivn);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Loads the voucher through the sales edit-transaction procedure, fills the form as an
        /// edited voucher, marks reprintClicked and prints with variation 2. An empty reply shows
        /// an error, calls ReprintTransaction and returns false. Any exception is shown as a report
        /// message and also returns false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement editTransactionRequestXEle = new XElement("Voucher",
                                                                   new XElement("VoucherData",
                                                                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                                                new XAttribute("VS", voucherSeries_Reprint),
                                                                                new XAttribute("VN", voucherNo_Reprint)));
                string editTransactionResultXEleStr = dch.GetResultFromDataBase(SPName.FusJewellerySales_SpEditTransaction.ToString(),
                                                                                editTransactionRequestXEle, TransType.VarChar.ToString());
                if (!string.IsNullOrEmpty(editTransactionResultXEleStr))
                {
                    ClearingTheTransactionValues();
                    XElement editTransactionResultXEle = XElement.Parse(editTransactionResultXEleStr);
                    string editedVoucherSeriesAndVoucherNo = tvh.GetEditedVoucherVS(editTransactionResultXEle);
                    string[] editVouchRes = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherSeriesAndVoucherNo);
                    _voucherSeries = editVouchRes[0];
                    reprintClicked = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editTransactionResultXEle, true, true);
                    SetPendingDataForEdit();
                    FillingInvoiceDetails();
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception generalException)
            {
                msh.MessageBox(MessageType.Report, generalException.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads and prints each selected voucher in turn, reusing the shared form state for each
        /// one. An empty reply skips that voucher without a message. The try block surrounds the
        /// whole loop, so one exception, such as a voucher number text that Convert.ToInt32 cannot
        /// parse, stops every voucher after it. A null or empty list does nothing.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (MultiVoucherPrintingData data in selectedVoucherList)
                    {
                        XElement editTransactionRequestXEle = new XElement("Voucher",
                                                                           new XElement("VoucherData",
                                                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                                                        new XAttribute("VS", data.VS),
                                                                                        new XAttribute("VN", Convert.ToInt32(data.VN))));
                        string editTransactionResultXEleStr = dch.GetResultFromDataBase(SPName.FusJewellerySales_SpEditTransaction.ToString(),
                                                                                        editTransactionRequestXEle, TransType.VarChar.ToString());
                        if (!string.IsNullOrEmpty(editTransactionResultXEleStr))
                        {
                            ClearingTheTransactionValues();
                            XElement editTransactionResultXEle = XElement.Parse(editTransactionResultXEleStr);
                            string editedVoucherSeriesAndVoucherNo = tvh.GetEditedVoucherVS(editTransactionResultXEle);
                            string[] editVouchRes = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherSeriesAndVoucherNo);
                            _voucherSeries = editVouchRes[0];
                            // Unlike the single reprint path, the number comes from the split
                            // reply (element 1) rather than from the caller. This keeps voucherNo
                            // in step with the voucher just loaded.
                            voucherNo = Convert.ToInt32(editVouchRes[1]);
                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editTransactionResultXEle, true, true);
                            SetPendingDataForEdit();
                            FillingInvoiceDetails();
                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                msh.MessageBox(MessageType.Report, generalException.Message);
            }
        }

        /// <summary>
        /// Prints the loaded voucher with the designs chosen in the print options. Only the body's
        /// trailing row is dropped, and the other lists are not passed. The form is not cleared
        /// afterwards, because the next voucher's load clears it. There is no Import check here,
        /// unlike PrintMechanism.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper newPrintHelper = new NewPrintHelper(_fmData.MenuItemId);
            /// remove the last Row in Body
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            newPrintHelper.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, printVariation);
        }

        #endregion

        #region ConfigureTransaction

        /// <summary>
        /// A menu with a positive BaseMenuItemId uses the two-argument configuration call. Any
        /// other menu passes 1 as an extra argument. The method always returns true.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
            return true;
        }

        #endregion

        #region ValidTransaction

        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Runs the checks in a fixed order, and the first one that fails shows its own message and
        /// returns false. The order is: header transaction rules, required header fields, body
        /// rules with barcode-generation rules, required body fields, required summary fields, bill
        /// value, adjustment amount, reference bill number and duplicate products. Only when all of
        /// them pass does it return true.
        /// </summary>
        bool DoTransactionValidation()
        {
            bool headerTransSpecificValidation = _viewModel.DoHeaderTransactionValidation();
            if (headerTransSpecificValidation)
            {
                bool headerEntryValidation = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (headerEntryValidation)
                {
                    bool bodyTransSpecificValidation = false;
                    if (_viewModel._headerData.AgainstInvNo)
                    {
                        // Against-invoice returns use their own body check, which also receives
                        // the edit flag.
                        bodyTransSpecificValidation = _viewModel.DoBodyTransactionValidationForAgainstInvoiceForSalesReturn(editMode);
                    }
                    else
                    {
                        bodyTransSpecificValidation = _viewModel.DoBodyTransactionValidation();
                    }
                    // The barcode check runs even when the body check has already failed. Both
                    // must be true to continue, and either failure shows the same message.
                    bool bodyBarcodeGenrationValidation = _viewModel.DoBodyBarcodeGenrationValidation();
                    if (bodyTransSpecificValidation && bodyBarcodeGenrationValidation)
                    {
                        bool bodyEntryValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (bodyEntryValidation)
                        {
                            // The summary panel is checked with the same required-field routine
                            // used for the header panel.
                            bool footerEntryValidation = ch.DoUserRequiredHeaderValidation(wpSummary);
                            if (footerEntryValidation)
                            {
                                if (_viewModel.BillValueValidation())
                                {
                                    if (_viewModel.AmountValidation())
                                    {
                                        if (RefBillNoValidation())
                                        {
                                            if (_viewModel.DoNotAllowDuplicateProductsInJewellerySales())
                                            {
                                                return true;
                                            }
                                            else
                                                msh.MessageBox(MessageType.Error, "Duplicate Products exists in Body, please give another Products.");
                                        }
                                        else
                                            msh.MessageBox(MessageType.Error, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                    }
                                    else
                                        msh.MessageBox(MessageType.Error, "Bill value should be greater than or equal to adjustments amount.");
                                }
                                else
                                    msh.MessageBox(MessageType.Error, "Bill Value should be greater than zero.");
                            }
                            else
                                msh.MessageBox(MessageType.Error, "Please enter the required fields in Summary.");
                        }
                        else
                            msh.MessageBox(MessageType.Error, "Please enter the required fields in Body.");
                    }
                    else
                        msh.MessageBox(MessageType.Error, "Please enter the required fields in Body or fixe the errors in Body");
                }
                else
                    msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
            }
            else
                msh.MessageBox(MessageType.Error, "Please enter the required fields in Header.");
            return false;
        }

        /// <summary>
        /// The duplicate check runs only when the login option forbids repeated reference bill
        /// numbers for one party and a reference bill number has been entered. In every other case
        /// the check passes. The current transaction id and the edit flag are passed along with the
        /// party and number.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool result = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                result = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                result = true;
            return result;
        }

        #endregion

        #region Clearing

        /// <summary>
        /// The body is cleared before the header.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingBodyValues();
            ClearingHeaderValues();
        }

        /// <summary>
        /// Resets the four date pickers, the text fields and the linked-invoice fields. The party
        /// is dropped only for against-invoice returns. FillBalance goes back to its configured
        /// value. The tax class goes back to the configured one only when that has a positive Id;
        /// otherwise the current tax class stays.
        /// </summary>
        private void ClearingHeaderValues()
        {
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            _viewModel._headerData.InvNo = string.Empty;
            if (_viewModel._headerData.AgainstInvNo)
                _viewModel._headerData.Party = null;
            _viewModel._headerData.InvDate = string.Empty;
            _viewModel._headerData.InvRefBillNo = string.Empty;
            _viewModel._headerData.InvRefBillDate = string.Empty;
            atEditMode = false;
            _viewModel._headerData.FillBalance = _viewModel._headerData.FillBalanceForConfiguration;
            if (_viewModel._headerData.TaxClassForConfiguration != null && _viewModel._headerData.TaxClassForConfiguration.Id > 0)
                _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
        }

        /// <summary>
        /// After the body is cleared, the grid is bound to whatever collection _bodyDataSource
        /// holds. Focus moves into the grid only outside edit mode.
        /// </summary>
        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        #endregion

        #region CancelTransaction

        /// <summary>
        /// Asks for the voucher to cancel. When the dialog is confirmed with a positive number and
        /// a series, the voucher is cancelled if it still can be; if not, it is reported as already
        /// cancelled. Confirming with an invalid input opens the dialog again. Closing without OK
        /// does nothing.
        /// </summary>
        void CancelMechanism()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();

            if (editWin.cwin.OKClicked)
            {
                /// Here if both votherSeries and voucherNo are zero then Transaction is not available for the given input
                if (editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
                {
                    // True means the voucher can still be cancelled. False leads to the
                    // already-cancelled message, which uses the series and number formatted
                    // together.
                    bool isCancel = ch.CheckForVoucherCancellation(editWin.VoucherSeries, editWin.VoucherNo, _fmData.MenuItemId);
                    if (isCancel)
                    {
                        CancelMechanism(editWin.VoucherSeries, editWin.VoucherNo);
                    }
                    else
                    {
                        string invVSNo = vsd.GetVoucherSeriesNoWithCharacter(editWin.VoucherSeries, editWin.VoucherNo);
                        msh.MessageBox(MessageType.Error, "Transaction '" + invVSNo + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        /// <summary>
        /// A result of 3 reopens the cancel dialog. A result of 1 builds the cancelled voucher's
        /// XML and saves it through the sales insert-or-update procedure as a JewellerySales
        /// transaction. Any other result ends here without a message. An invalid series or number
        /// also reopens the dialog.
        /// </summary>
        void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo,
                                                                SPName.FusJewellerySales_SpMakeVoucherStatusTemporary.ToString());
                if (result == 3)
                {
                    CancelMechanism();
                }
                else if (result == 1)
                {
                    XElement cancelVoucherResetXEle = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                    if (cancelVoucherResetXEle != null)
                    {
                        ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cancelVoucherResetXEle,
                                                                                 SPName.FusJewellerySales_SpInsertOrUpdateTransaction.ToString(),
                                                                                 TransType.JewellerySales.ToString(),
                                                                                 _fmData);
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }

        #endregion

        #region DeleteTransaction

        /// <summary>
        /// The delete dialog opens with the header's date text. A confirmed voucher is deleted only
        /// when ValidationForAccountingInputQtyEditAndDelete allows the "delete" action for it.
        /// </summary>
        void DeleteMechanism()
        {
            NewDeleteTransactionWindow editWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();

            if (editWin.cwin.OKClicked)
            {
                if (ValidationForAccountingInputQtyEditAndDelete(editWin.VoucherSeries, editWin.VoucherNo, "delete"))
                {
                    DeleteMechanism(editWin.VoucherSeries, editWin.VoucherNo);
                }
            }
        }

        /// <summary>
        /// A result of 3 reopens the delete dialog. Every other result refreshes the form. An
        /// invalid series or number reopens the dialog.
        /// </summary>
        void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo,
                                                                         SPName.FusJewellerySales_SpMakeVoucherStatusTemporary.ToString());
                if (result == 3)
                {
                    DeleteMechanism();
                }
                else
                {
                    RefreshTransaction();
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        #endregion

        #region ViewTransaction

        /// <summary>
        /// Confirming the dialog loads the chosen voucher for viewing. Cancelling refreshes the
        /// form.
        /// </summary>
        void ViewTransactionProcess()
        {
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
        /// Loads the voucher through EditProcess and then switches the voucher display to mode 2.
        /// On success it leaves edit mode and sets the session's view flag, so the voucher is shown
        /// without being open for update. An empty reply refreshes the form. An invalid series or
        /// number does nothing.
        /// </summary>
        void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string editedResult = EditProcess(viewVoucherSeries, viewVoucherNo);
                // This display call runs even when EditProcess found no voucher.
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(editedResult))
                {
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

        #region Manual_Voucher

        /// <summary>
        /// A voucher being edited is cleared and left before a manual number is taken. The method
        /// always returns 1.
        /// </summary>
        int ManualVoucherTransactionProcess()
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

        /// <summary>
        /// Builds the advanced voucher series from the header date and the series text of the
        /// branch, party, executive, voucher type and contra account, so all five must be set. If
        /// the manual-number dialog returns save or print, the chosen number and series are copied
        /// into the header and the shared fields. With a positive number the voucher is then saved
        /// or printed as a manual voucher.
        /// </summary>
        void ManuVoucherProcess()
        {
            /// getting the Advanced Voucher series
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                                          _viewModel._headerData.Branch.VoucherSeriesText,
                                                                          _viewModel._headerData.Party.VoucherSeriesText,
                                                                          _viewModel._headerData.Executive.VoucherSeriesText,
                                                                          _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                                          _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                                                          string.Empty, 0, string.Empty);
            ManualVoucherNoData manuVouchResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manuVouchResult.saveClicked || manuVouchResult.printClicked)
            {
                _viewModel._headerData.VoucherNo = manuVouchResult.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manuVouchResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manuVouchResult.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manuVouchResult.saveClicked)
                    {
                        int saveResult = SaveTransaction();///Save without printing
                    }
                    else if (manuVouchResult.printClicked)
                    {
                        bool resPint = PrintTransaction();
                    }
                }
            }
            // Whatever the outcome, the manual flag, voucherNo and the edit flag are reset. This
            // way the next transaction starts with automatic numbering.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }
        #endregion
    }
}
