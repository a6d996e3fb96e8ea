/*
 * Lets the purchase-voucher screen fill its body rows from an Excel sheet, reopen a saved voucher
 * for editing or reprinting, change one body row in a dialog, restore vouchers listed by a stored
 * procedure, and add the barcode panel's entry as a body row. Editing and reprinting both send a
 * Voucher/VoucherData element carrying MenuItemId, VS and VN to spTVouchers as a Select, then load
 * the returned XML into the view model before keeping the screen in edit mode or printing. The
 * fields _voucherSeries, voucherNo, editedVoucherNo, editedVoucherSeries and editMode are shared
 * across these paths, and GetXElementForRestoring reads them when it builds the save XML. After
 * the view model's rows change, the grid is rebound by resetting dgBody.ItemsSource and the totals
 * are rebuilt by UpdateSummaryData.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using FenlaTra;
using DevExpress.Xpf.Grid;
using System.Windows.Documents;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;

#endregion

namespace RalbeFen
{
    public partial class SMPurchaseVouchersUC
    {
        /// <summary>
        /// Replaces the body rows with rows read from the given Excel range and sheet. The old rows
        /// are cleared first, so an import that yields no usable rows leaves the grid empty instead
        /// of keeping the previous rows.
        /// </summary>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            
            _viewModel._bodyDataSource.Clear();
            List<SMPurchaseVouchersBodyData> _ImportedList = new List<SMPurchaseVouchersBodyData>();

            // The reader gets a blank body row as a template, the view model, the header branch,
            // the party group and the party combo type id, and its result is cast back to body
            // rows.
            _ImportedList = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new SMPurchaseVouchersBodyData(_viewModel), new[] { _viewModel }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.cmbParty)).Cast<SMPurchaseVouchersBodyData>().ToList();
            if (_ImportedList != null && _ImportedList.Count > 0)
            {
                // A row is kept only if its party and product resolved to an Id above 0, Qty plus
                // FreeQty is not 0 and at least one of Barcode, PLUCode or ENCode is set. For
                // example, Qty 5 with FreeQty -5 sums to 0, so that row is dropped. A new
                // collection replaces the old one, so anything still holding the previous instance
                // no longer sees the rows.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<SMPurchaseVouchersBodyData>(
                    _ImportedList.Where(x => x.Party.Id > 0 && x.Product.Id > 0 && x.Qty + x.FreeQty != 0 && (!string.IsNullOrEmpty(x.Barcode) || !string.IsNullOrEmpty(x.PLUCode) || !string.IsNullOrEmpty(x.ENCode))).ToList());
                // Select followed by ToList is used only for its side effect of giving every kept
                // row the header's contra account. Select is lazy, so without ToList the lambda
                // would never run.
                _viewModel._bodyDataSource.Select(x =>
                {
                    x.ContraAccount = _viewModel._headerData.ContraAccount;
                    return x;
                }).ToList();
            }
            // Setting ItemsSource to null first forces a rebind even when _bodyDataSource is still
            // the same cleared instance, which happens when the import returned nothing.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            _viewModel.UpdateSummaryData();
        }        

        /// <summary>
        /// Builds a charges-and-deductions control and adds a Ref Bill No column 100 wide to its
        /// grid. The column is bound two-way to RefBillNo and pushes each keystroke to the source
        /// at once, not only when the cell loses focus.
        /// </summary>
        private SMChargesAndDeductionsUC GetSMChargesAndDeductionsUC()
        {
            //TFS 98898
            SMChargesAndDeductionsUC SmChargesAndDeductionsUC = new SMChargesAndDeductionsUC(true);
            //TFS 99102 Added To get Ref Bill No ColumnHeader
            DataGridTextColumn RefBillNo = new DataGridTextColumn();
            RefBillNo.Header = "Ref Bill No";
            RefBillNo.Width = 100;
            Binding RefBillNoBind = new Binding("RefBillNo");
            RefBillNoBind.Mode = BindingMode.TwoWay;
            RefBillNoBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            RefBillNo.Binding = RefBillNoBind;
            SmChargesAndDeductionsUC.dgBody.Columns.Add(RefBillNo);
            return SmChargesAndDeductionsUC;
        }

        #region Edit / DoEditMechanism ...

        /// <summary>
        /// Works out the advanced voucher series from the menu item, the header date, and the
        /// branch, executive and voucher type series texts, passing the current _voucherSeries as
        /// the last argument. It then shows the edit dialog with that series. EditMechanism calls
        /// back here on bad input, so the dialog keeps reopening until the user cancels or enters a
        /// valid series and number.
        /// </summary>
        public void EditTransaction()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText,
                _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, _voucherSeries);

            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_voucherSeries, true);
            editWin.txtVoucherNo.Focus();
            // The dialog is modal, so OKClicked is read only after the user closes it.
            editWin.cwin.ShowDialog();

            if (editWin.cwin.OKClicked == true)
                EditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
        }
        /// <summary>
        /// Shows the reprint dialog for this menu item and returns true whether or not anything was
        /// printed. ReprintMechanism and DoReprintMechanism call back here when input is bad, so
        /// the dialog reopens in a nested call each time.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintWin = new ReprintWindow(System.Convert.ToInt32(_fmData.MenuItemId));
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();

            if (reprintWin.cwin.OKClicked == true)
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);

            return true;
        }
        /// <summary>
        /// Needs a positive number and a non-empty series, otherwise the reprint dialog reopens.
        /// Before printing, the values are stored in _voucherSeries and voucherNo, so the screen's
        /// current series and number become those of the reprinted voucher.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !String.IsNullOrEmpty(reprintVoucherSeries))
            {
                string reprint_OrginalVoucherSeries = reprintVoucherSeries;
                int reprint_OrginalVoucherNo = reprintVoucherNo;
                //get the user gave voucher series
                _voucherSeries = reprint_OrginalVoucherSeries;
                //get the user gave voucher no
                voucherNo = reprint_OrginalVoucherNo;

                DoReprintMechanism(reprint_OrginalVoucherSeries, reprint_OrginalVoucherNo);
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Fetches the voucher, clears the body, loads the returned XML into the view model using
        /// the current editMode, and returns the result of PrintMechanism. If nothing comes back,
        /// an error is shown, the reprint dialog reopens and the method returns false. An exception
        /// is shown as a message and also ends in false.
        /// </summary>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // For example, series "A" and number 12 under menu item 45 become
                // <Voucher><VoucherData MenuItemId="45" VS="A" VN="12"/></Voucher>.
                XElement XElementForReprint = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", System.Convert.ToInt32(_fmData.MenuItemId)),
                        new XAttribute("VS", voucherSeries_Reprint),
                        new XAttribute("VN", voucherNo_Reprint)));

                string data = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTVouchers.ToString(), XElementForReprint, TalleTor.LandevelEnums.TransType.Select.ToString());

                if (!string.IsNullOrEmpty(data))
                {
                    // The body is cleared before parsing so rows from the screen's earlier voucher
                    // are not mixed with the reprinted one.
                    ClearingAccountsBodyValues();

                    XElement r = XElement.Parse(data);
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(r, true, editMode);

                    return PrintMechanism(2);
                }

                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please enter valid Voucher No");
                ReprintTransaction();
            }
            catch (Exception msg)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, msg.Message);
            }

            return false;
        }

        /// <summary>
        /// 1. if editVoucherNo > 0 then this method will be called
        /// 2. if editVoucherNo = 0 then EditTransaction() will be called
        /// </summary>
        /// <param name="editVoucherSeries"></param>
        /// <param name="editVoucherNo"></param>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {


            // The checks are nested, and the first failure stops the chain: GivenIdIsValid, then
            // GivenIdIsValidAgainstInvoice, then CheckForVoucherCancellation, then
            // CheckPendingsExecuted must return 0, and finally the OTP step must succeed before
            // the voucher is loaded.
            if (editVoucherNo > 0 && !String.IsNullOrEmpty(editVoucherSeries))
            {
                var Orginal_Voucherseries = editVoucherSeries;
                var Orginal_Voucherno = editVoucherNo;

                if (ch.GivenIdIsValid(Orginal_Voucherseries, Orginal_Voucherno, _fmData.MenuItemId))
                {
                    if (ch.GivenIdIsValidAgainstInvoice(Orginal_Voucherseries, Orginal_Voucherno, _fmData.MenuItemId))
                    {
                        if (ch.CheckForVoucherCancellation(Orginal_Voucherseries, Orginal_Voucherno, _fmData.MenuItemId))
                        {
                            // Any count other than 0 sends control to the linked-transaction
                            // window for the formatted series and number, and the body is cleared
                            // instead of loading the voucher.
                            int hastransactions = ch.CheckPendingsExecuted(Orginal_Voucherseries, Orginal_Voucherno, _fmData.MenuItemId);

                            if (hastransactions == 0)
                            {
                                if (ch.GenerateOTPForDeletionOrEditionProcess(Orginal_Voucherseries, Orginal_Voucherno, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                    DoEditMechanism(Orginal_Voucherseries, Orginal_Voucherno);
                            }
                            else
                            {
                                string voucherSeriesWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                                GetLinkedTransactionWindowUC getLinkedTransactionLst = new GetLinkedTransactionWindowUC(voucherSeriesWithCharacter, true, _fmData.MenuItemId);

                                // The body is cleared only on this path. When the invoice check
                                // fails further down, the linked-transaction window is created but
                                // the body is left as it was.
                                _viewModel.ClearingAccountsBodyValues();
                            }
                        }
                        else
                        {
                            string voucherSeriesWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Transaction '" + voucherSeriesWithCharacter + "' is Cancelled");
                        }
                    }
                    else
                    {
                        // Failing the invoice check also opens the linked-transaction window,
                        // built from the formatted series and number, rather than showing an error
                        // message.
                        string voucherSeriesWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(Orginal_Voucherseries, Orginal_Voucherno);
                        GetLinkedTransactionWindowUC getLinkedTransactionLst = new GetLinkedTransactionWindowUC(voucherSeriesWithCharacter, true, _fmData.MenuItemId);
                    }
                }
                else
                {
                    string voucherSeriesWithCharacter = vsnd.GetVoucherSeriesNoWithCharacter(Orginal_Voucherseries, Orginal_Voucherno);
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Transaction '" + voucherSeriesWithCharacter + "' can not be edited");
                }
            }
            else
            {
                // A missing series or a number of 0 or less reopens the edit dialog.
                EditTransaction();
            }
        }

        /// <summary>
        /// EditProcess returns the fetched XML string. A non-empty string means the voucher loaded
        /// and the screen stays in edit mode. An empty string means nothing was found, so editMode
        /// is turned off and the edit dialog reopens. Exceptions are shown as a message and leave
        /// the screen in whatever state it reached.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!String.IsNullOrEmpty(result))
                {
                    return;
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception msg)
            {
                 msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, msg.Message);
            }            
        }


        /// <summary>
        /// Loads a saved voucher into the screen for editing and returns the raw XML string, so the
        /// caller can tell success from failure by whether the string is empty. Unlike the reprint
        /// path, MenuItemId is written here without converting it to int.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement XElementForEdit = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit)));


            string data = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTVouchers.ToString(), XElementForEdit, TalleTor.LandevelEnums.TransType.Select.ToString());

            if (!string.IsNullOrEmpty(data))
            {

                // Both the body and the barcode panel are cleared before loading, so leftover rows
                // or a half-entered product do not end up in the edited voucher.
                ClearingTheTransactionValues();

                XElement r = XElement.Parse(data);
                // editMode must be true before FillValuesOfTheTransactionForTheEditedVoucherNo
                // runs, because it is passed in and selects the edit-mode fill.
                editMode = true;

                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(r, true, editMode);

                // After the fill, the branch, contra account and party combos are bound again to
                // the view model's lists.
                ReassignPartyMstDataItemsSources();

                // The branch is locked while editing, so the voucher cannot be moved to another
                // branch.
                comboBranch.IsEnabled = false;

                editedVoucherNo = voucherNo_Edit;

                // Returns the series and number as one string. It is stored as LastVNo, shown on
                // screen, then split, and element 0 of the split becomes editedVoucherSeries.
                var VSwithNo = _viewModel.tvH.GetEditedVoucherVS(r);

                _viewModel._headerData.LastVNo = VSwithNo;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                string[] vsANDno = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(VSwithNo);
                editedVoucherSeries = vsANDno[0];

                //TFS 103114 issue was on n New clinet sale Rate was 3400 Mrp was 2000 while editing sale rate Changes to 2000. Mrp is not validating 
                 _viewModel.DoNotAllowDuplicateProducts();
            }
            else
            {
                // editMode is turned off here and again by DoEditMechanism, which then reopens the
                // edit dialog.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }

            return data;
        }

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        #endregion Edit / DoEditMechanism ...

        #region Modify ...

        /// <summary>
        /// The context-menu Modify item opens the modify dialog for the selected row.
        /// </summary>
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            ModifySelectedDataGridProducts();
        }

        /// <summary>
        /// Copies the selected row into a new barcode-properties object, so changes made in the
        /// dialog do not touch the row unless Save is clicked and the MRP check passes. Only then
        /// are the values copied back. The grid's selection unit is reset at the end on every path,
        /// including when nothing is selected.
        /// </summary>
        private void ModifySelectedDataGridProducts()
        {
            if (dgBody.SelectedItem != null)
            {
                if (_viewModel._bodyDataSource.Count >= 1)
                {
                    // The as-cast yields null when the selected item is not a body row, for
                    // example a grid placeholder item, and then nothing happens.
                    var selectedddata = dgBody.SelectedItem as SMPurchaseVouchersBodyData;

                    if (selectedddata != null)
                    {
                        // Rates and prices are copied across, but Disc2 and the tax amounts ST,
                        // VAT, CST and Cess are not. SetTaxRates then sets the rates on the copy.
                        var barcodeData = new SMPurchaseVouchersBarcodePropertiesData(_viewModel);

                        //TFS 100729:
                        barcodeData.Product = selectedddata.Product;
                        //end

                        barcodeData.Barcode = selectedddata.Barcode;
                        barcodeData.PLUCode = selectedddata.PLUCode;
                        barcodeData.ENCode = selectedddata.ENCode;
                        barcodeData.ExpiryDate = selectedddata.ExpiryDate;

                        barcodeData.Qty = selectedddata.Qty;
                        barcodeData.FreeQty = selectedddata.FreeQty;

                        barcodeData.BasicCost = selectedddata.BasicCost;
                        barcodeData.CostPrice = selectedddata.CostPrice;
                        barcodeData.MRP = selectedddata.MRP;

                        barcodeData.Disc1Percentage = selectedddata.Disc1Percentage;
                        barcodeData.Disc1 = selectedddata.Disc1;
                        barcodeData.Disc2Percentage = selectedddata.Disc2Percentage;

                        barcodeData.SalesPrice = selectedddata.SalesPrice;
                        barcodeData.SalesDiscount = selectedddata.SalesDiscount;
                        barcodeData.WSPrice = selectedddata.WSPrice;

                        barcodeData.CDPercentage = selectedddata.CDPercentage;

                        barcodeData.STRate = selectedddata.STRate;
                        barcodeData.VATRate = selectedddata.VATRate;
                        barcodeData.CSTRate = selectedddata.CSTRate;

                        barcodeData.CessRate = selectedddata.CessRate;

                        barcodeData.CashDisc = selectedddata.CashDisc;
                        barcodeData.Remarks = selectedddata.Remarks;
                        barcodeData.Net = selectedddata.Net;
                        //TFS 92445  Region Added to get Taxes from associated Leadger
                        barcodeData.SetTaxRates();
                        //End
                        var modify = new SMRowModifyUC(barcodeData, _viewModel);
                        // A modal 950 by 350 window with Save and Cancel buttons, whose OKClicked
                        // tells which one was used.
                        var modifyWin = new GarlaRex.ControlFactory.CustomWindow(modify, "Save", "Cancel",
                            "Modify Window");
                        modifyWin.Width = 950;
                        modifyWin.Height = 350;
                        modifyWin.ShowDialog();

                        if (modifyWin.OKClicked == true)
                        {
                            // If the check fails, it reopens the dialog from the unchanged row, so
                            // the rejected values are discarded. Its false result keeps this call
                            // from writing them.
                            if (ValidateSaleRateWithMRPForModify(modify._barcodePrpertiesData.SalesPrice, modify._barcodePrpertiesData.MRP))
                            {
                                FillingValuesToBodyWhenModified(modify, selectedddata);
                            }
                        }
                    }
                }
            }

            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// TFS 99868 : for not allowing saleprice more than MRP
        /// </summary>
        /// <param name="SalesPrice"></param>
        /// <param name="Mrp"></param>
        /// <returns></returns>
        private bool ValidateSaleRateWithMRPForModify(decimal SalesPrice, decimal Mrp)
        {
            // Applies only when the login option is on and MRP is above 0. A sales price equal to
            // MRP passes. For example, MRP 2000 with sales price 3400 fails, while MRP 0 lets any
            // price through. On failure the message is shown and the modify dialog reopens before
            // false is returned.
            if (LoginUserOptions.ValidateSaleRateWithMRP && Mrp > 0)
            {
                if ((SalesPrice <= Mrp))
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Salesprice should be less then MRP.");
                    ModifySelectedDataGridProducts();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the dialog values back into the same row instance. Barcode and Product are not
        /// written back, so the row keeps its product and barcode.
        /// </summary>
        private void FillingValuesToBodyWhenModified(SMRowModifyUC modify, SMPurchaseVouchersBodyData data)
        {
            data.PLUCode = modify._barcodePrpertiesData.PLUCode;
            data.ENCode = modify._barcodePrpertiesData.ENCode;
            data.ExpiryDate = modify._barcodePrpertiesData.ExpiryDate;

            data.Qty = modify._barcodePrpertiesData.Qty;
            data.FreeQty = modify._barcodePrpertiesData.FreeQty;

            data.BasicCost = modify._barcodePrpertiesData.BasicCost;
            data.CostPrice = modify._barcodePrpertiesData.CostPrice;
            data.MRP = modify._barcodePrpertiesData.MRP;
            data.CPValue = modify._barcodePrpertiesData.CPValue;
            data.Disc1Percentage = modify._barcodePrpertiesData.Disc1Percentage;
            data.Disc1 = modify._barcodePrpertiesData.Disc1;
            data.Disc2Percentage = modify._barcodePrpertiesData.Disc2Percentage;

            data.SalesPrice = modify._barcodePrpertiesData.SalesPrice;
            data.SalesDiscount = modify._barcodePrpertiesData.SalesDiscount;
            data.WSPrice = modify._barcodePrpertiesData.WSPrice;

            data.CDPercentage = modify._barcodePrpertiesData.CDPercentage;

            data.STRate = modify._barcodePrpertiesData.STRate;
            data.ST = modify._barcodePrpertiesData.ST;
            data.VATRate = modify._barcodePrpertiesData.VATRate;
            data.VAT = modify._barcodePrpertiesData.VAT;
            data.CSTRate = modify._barcodePrpertiesData.CSTRate;
            data.CST = modify._barcodePrpertiesData.CST;

            data.CessRate = modify._barcodePrpertiesData.CessRate;
            data.Cess = modify._barcodePrpertiesData.Cess;

            data.CashDisc = modify._barcodePrpertiesData.CashDisc;
            data.Remarks = modify._barcodePrpertiesData.Remarks;
            data.Net = modify._barcodePrpertiesData.Net;

            // Totals are rebuilt after the write-back so the summary includes the new quantities
            // and amounts.
            _viewModel.UpdateSummaryData();

            // Only properties of an item changed, not the collection, so the grid is rebound to
            // make it read the row again.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        #endregion Modify ...

        #region Restore

        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            RestoreProcessFromGR();
        }

        /// <summary>
        /// Sets isRestore for the whole run and asks spGetRestoreData, with an empty request
        /// element, for a list. Each child of the list is wrapped in a Voucher element, fetched
        /// through spTVouchers, loaded into the screen and saved back as an Insert. The save
        /// results are not read. The screen is refreshed and a message shown only when the list was
        /// not empty.
        /// </summary>
        private void RestoreProcessFromGR()
        {
            _viewModel.isRestore = true;

            string GRdataList = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spGetRestoreData.ToString(), new XElement("Empty"),
                TalleTor.LandevelEnums.TransType.Select.ToString());
            if (!string.IsNullOrEmpty(GRdataList))
            {



                XElement dat = XElement.Parse(GRdataList);
                foreach (var item in dat.Elements())
                {
                    XElement editXelement = new XElement("Voucher");
                    // A child element that already has a parent is cloned by LINQ to XML when
                    // added, so the list document itself is not changed.
                    editXelement.Add(item);

                    string data = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTVouchers.ToString(),
                        editXelement, TalleTor.LandevelEnums.TransType.Select.ToString());
                    if (!string.IsNullOrEmpty(data))
                    {
                        ClearingTheTransactionValues();

                        // The child must carry a VN attribute holding an integer. Otherwise this
                        // line throws and the loop stops there.
                        editedVoucherNo = System.Convert.ToInt32(item.Attribute("VN").Value);
                        // editMode is set to true so that GetXElementForRestoring leaves out the
                        // voucher-number element and sends the edit-mode body and barcode data.
                        editMode = true;
                        XElement r = XElement.Parse(data);

                        // The restore fill is used here instead of the edit fill, and each voucher
                        // replaces the screen's values from the one before.
                        _viewModel.FillingValuesForRestoring(r, true, editMode);
                        XElement xElementForLedgerAndStockTransaction = GetXElementForRestoring();

                        //20-01-2017 After Restore Rest XML Result is => <Trans></Trans>
                        string _result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTVouchers.ToString(),
                        xElementForLedgerAndStockTransaction, TalleTor.LandevelEnums.TransType.Insert.ToString());

                    }
                }
                RefreshTransaction();
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Restored Successfully.");
            }
            _viewModel.isRestore = false;
        }

        /// <summary>
        /// Builds the Trans element sent to spTVouchers as an Insert. The series is recomputed with
        /// an empty voucher type series text, unlike EditTransaction. Header, body, ledger, stock
        /// ledger, stock valuation, summary, tax accounts and charges are added in that order,
        /// followed by the barcode data and the maximum barcode instance number.
        /// </summary>
        private XElement GetXElementForRestoring()
        {
            XElement masterXKit = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,
                _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0,
                _voucherSeries);

            // The voucher element is built on every call but added only when editMode is false.
            // The restore loop always sets editMode, so on that path it is left out.
            XElement xElementForVoucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries,
                voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);

            XElement xElementForHeader = _viewModel.GetHeaderDataXElement();
            XElement xElementForBody = _viewModel.GetProductsDataXElementRowWise(editMode);
            XElement xElementForLedger = _viewModel.GetLedgerDataXElementRowWise();
            XElement xElementForStockLedger =//TFS 92856 Done StockLedger Modification 
                _viewModel.GetStockLedgerDataXElementRowWiseForInput(editMode);
            XElement xElementForStockValuation = _viewModel.GetStockValuationDataXElementRowWiseForInput();

            XElement xElementForSummary = _viewModel.GetSummaryDataXElement();
            XElement xElementForTaxAccounts = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement xElementForCharges = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());

            if (editMode)
            {
                masterXKit.Add(xElementForHeader, xElementForBody,
                     //20-01-2017 ledger, stock in purchase while restore this 3 Must be saved & posted
                     xElementForLedger, xElementForStockLedger, xElementForStockValuation,
                    xElementForSummary, xElementForTaxAccounts, xElementForCharges);

            }
            else
            {
                masterXKit.Add(xElementForVoucher, xElementForHeader, xElementForBody,
                    //20-01-2017 ledger, stock in purchase while restore this 3 Must be saved & posted
                    xElementForLedger, xElementForStockLedger, xElementForStockValuation,
                    xElementForSummary, xElementForTaxAccounts, xElementForCharges);
            }

            // start and end of products barcodes
            XElement xElementProductsBarcode = new XElement("Data");
            // The edit-mode barcode data is chosen to match the body data, which was built with
            // the same editMode.
            if (editMode)
                xElementProductsBarcode = _viewModel.GetProductsBarcodeDataXElementRowWiseForInputEditMode();
            else
                xElementProductsBarcode = _viewModel.GetProductsBarcodeDataXElementRowWiseForInput();
            // When barcodeInstNo is 0 or less, an empty Data element is added in its place. For
            // example, barcodeInstNo 7 gives <MaxInstNoData MaxInstNo="7"/>.
            XElement xElementMaxBarcodeInstNo = new XElement("Data");
            if (barcodeInstNo > 0)
            {
                xElementMaxBarcodeInstNo =
                    new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
            }
            masterXKit.Add(xElementProductsBarcode, xElementMaxBarcodeInstNo);
            // end of products barcodes
            return masterXKit;
        }

        #endregion Restore

        #region Add ...

        /// <summary>
        /// Same rule as the modify check: it only applies when the option is on and MRP is above 0,
        /// and equal prices pass. On failure it only shows the message and returns false, leaving
        /// the caller to decide what happens next.
        /// </summary>
        private bool ValidateSaleRateWithMRPForAdd(decimal SalesPrice, decimal Mrp)
        {
            if (LoginUserOptions.ValidateSaleRateWithMRP && Mrp > 0)
            {
                if ((SalesPrice <= Mrp))
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Salesprice should be less then MRP.");
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Builds a body row from the barcode panel, with the panel's Remarks going into Narration.
        /// If an existing row matches it, the two are merged; otherwise the new row is added. In
        /// both cases the totals are rebuilt, the panel is reset, the row is focused and the code
        /// box is emptied.
        /// </summary>
        private void FillingBodayDataWhenAddClick()
        {
            int index = 0;
            SMPurchaseVouchersBodyData bodyData = new SMPurchaseVouchersBodyData(_viewModel);
            bodyData.Barcode = _viewModel._barcodePrpertiesData.Barcode;
            bodyData.Product = _viewModel._barcodePrpertiesData.Product;
            bodyData.HSN = _viewModel._barcodePrpertiesData.HSN;
            bodyData.Unit = _viewModel._barcodePrpertiesData.Unit;
            bodyData.IsSerialNoProduct = _viewModel._barcodePrpertiesData.IsSerialNoProduct;
            bodyData.PLUCode = _viewModel._barcodePrpertiesData.PLUCode;
            bodyData.ENCode = _viewModel._barcodePrpertiesData.ENCode;
            bodyData.BasicCost = _viewModel._barcodePrpertiesData.BasicCost;
            bodyData.CostPrice = _viewModel._barcodePrpertiesData.CostPrice;
            bodyData.MRP = _viewModel._barcodePrpertiesData.MRP;
            bodyData.MarginPercentage = _viewModel._barcodePrpertiesData.MarginPercentage;
            bodyData.SalesDiscount = _viewModel._barcodePrpertiesData.SalesDiscount;
            bodyData.SalesPrice = _viewModel._barcodePrpertiesData.SalesPrice;
            bodyData.ExpiryDate = _viewModel._barcodePrpertiesData.ExpiryDate;
            bodyData.WSPrice = _viewModel._barcodePrpertiesData.WSPrice;
            bodyData.Qty = _viewModel._barcodePrpertiesData.Qty;
            bodyData.FreeQty = _viewModel._barcodePrpertiesData.FreeQty;
            bodyData.CPValue = _viewModel._barcodePrpertiesData.CPValue;
            bodyData.Disc1Percentage = _viewModel._barcodePrpertiesData.Disc1Percentage;
            bodyData.Disc2Percentage = _viewModel._barcodePrpertiesData.Disc2Percentage;
            bodyData.CDPercentage = _viewModel._barcodePrpertiesData.CDPercentage;
            bodyData.Disc1 = _viewModel._barcodePrpertiesData.Disc1;
            bodyData.Disc2 = _viewModel._barcodePrpertiesData.Disc2;
            bodyData.CashDisc = _viewModel._barcodePrpertiesData.CashDisc;
            bodyData.STRate = _viewModel._barcodePrpertiesData.STRate;
            bodyData.ST = _viewModel._barcodePrpertiesData.ST;
            bodyData.VATRate = _viewModel._barcodePrpertiesData.VATRate;
            bodyData.VAT = _viewModel._barcodePrpertiesData.VAT;
            bodyData.CSTRate = _viewModel._barcodePrpertiesData.CSTRate;
            bodyData.CST = _viewModel._barcodePrpertiesData.CST;
            bodyData.CessRate = _viewModel._barcodePrpertiesData.CessRate;
            bodyData.Cess = _viewModel._barcodePrpertiesData.Cess;
            bodyData.Net = _viewModel._barcodePrpertiesData.Net;
            bodyData.Narration = _viewModel._barcodePrpertiesData.Remarks;
            //for TFS 79465
            bodyData.SKUQOH = _viewModel._barcodePrpertiesData.SKUQOH;
            bodyData.PLUQty = _viewModel._barcodePrpertiesData.PLUQty;

            //TFS 101295 Unable to Get Last MRP/SalesRate and vlaue is showing as 0
            bodyData.BtnNewClicked = _viewModel._barcodePrpertiesData.BtnNewClicked;

            //TFS 99549 
            bodyData.ContraAccount = _viewModel._headerData.ContraAccount;

            // A match needs the same product and unit, the same Barcode, ENCode and PLUCode
            // ignoring case, and equal BasicCost, MRP, MarginPercentage, SalesPrice, SalesDiscount
            // and ExpiryDate. Discount percentages and tax rates are not compared, so rows that
            // differ only in those are merged.
            var data =
                (_viewModel._bodyDataSource.Where(
                    x =>
                                 x.Product.Id.Equals(bodyData.Product.Id) &&
                                 x.Unit.Id.Equals(bodyData.Unit.Id) &&
                                 x.Barcode.ToLower().Equals(bodyData.Barcode.ToLower()) &&
                                 x.ENCode.ToLower().Equals(bodyData.ENCode.ToLower()) &&
                                 x.PLUCode.ToLower().Equals(bodyData.PLUCode.ToLower()) &&
                                 x.BasicCost.Equals(bodyData.BasicCost) &&
                                 x.MRP.Equals(bodyData.MRP) &&
                                 x.MarginPercentage.Equals(bodyData.MarginPercentage) &&
                                 x.SalesPrice.Equals(bodyData.SalesPrice) &&
                                 x.SalesDiscount.Equals(bodyData.SalesDiscount) &&
                                 x.ExpiryDate.Equals(bodyData.ExpiryDate)
                    ).ToList());

            // The first match absorbs the new quantities and amounts. For example, an existing row
            // with Qty 3 and Net 300 plus a new entry with Qty 2 and Net 200 becomes Qty 5 and Net
            // 500.
            if (data != null && data.Count > 0)
            {
                data[0].Qty = data[0].Qty + bodyData.Qty;
                data[0].FreeQty = data[0].FreeQty + bodyData.FreeQty;
                data[0].CPValue = data[0].CPValue + bodyData.CPValue;
                data[0].VAT = data[0].VAT + bodyData.VAT;
                data[0].ST = data[0].ST + bodyData.ST;
                data[0].Cess = data[0].Cess + bodyData.Cess;
                data[0].CST = data[0].CST + bodyData.CST;
                data[0].Net = data[0].Net + bodyData.Net;

                // The index of the row that was merged into or added is what receives the grid
                // focus.
                index = _viewModel._bodyDataSource.IndexOf(data[0]);
            }
            else
            {
                _viewModel._bodyDataSource.Add(bodyData);
                index = _viewModel._bodyDataSource.IndexOf(bodyData);
            }

            _viewModel.UpdateSummaryData();
            // The panel gets a fresh object, so the next product starts from blank values.
            ClearBarcodePropertiesPanel();
            ShowingFocusOnRecentlyAddedProduct(index);
            txtSKUPLUEANCode.Text = string.Empty;

            SetFocus();
        }

        private void SetFocus()
        {
            ch.ControlFocusApplying(wpCalculation);
        }

        /// <summary>
        /// Focuses the cell in the given row at the first column that is visible and read-only,
        /// then scrolls the current item into view. If no column qualifies, the loop leaves
        /// columnIndex equal to Columns.Count. A grid with no columns throws at Columns[0], and
        /// like any other exception here it is shown as a message.
        /// </summary>
        private void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (dgBody != null)
                {
                    UserControl us = new UserControl();

                    int columnIndex = 0;
                    DataGridColumn column = dgBody.Columns[0];
                    for (columnIndex = 0; columnIndex < dgBody.Columns.Count; columnIndex++)
                        {
                            column = dgBody.Columns[columnIndex];

                            if (column != null && column.Visibility == Visibility.Visible && column.IsReadOnly)
                            {
                                break;
                            }
                        }

                    int rowIndex = index;
                    DataGridCell cell = DataGridHelper.GetCell(dgBody, rowIndex, columnIndex);
                    if (cell != null)
                    {
                        cell.Focus();
                        if (dgBody.CurrentItem != null && dgBody.CurrentColumn != null)
                        {
                            // Scrolls the outer viewer to offset 1 before the grid brings the
                            // current cell into view.
                            svDataGrid.ScrollToVerticalOffset(1);
                            dgBody.ScrollIntoView(dgBody.CurrentItem, dgBody.CurrentColumn);
                        }
                    }
                }
            }
            catch (Exception msg)
            {
                 msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, msg.Message);
            }
        }

        #endregion Add ...

        /// <summary>
        /// Clears both the body values and the barcode panel. Editing and restoring call it before
        /// loading a voucher.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearBarcodePropertiesPanel();
        }

        /// <summary>
        /// The panel is bound to the object instance, so its DataContext is set again. Replacing
        /// only the field would leave the panel showing the old values.
        /// </summary>
        private void ClearBarcodePropertiesPanel()
        {
            _viewModel._barcodePrpertiesData = new SMPurchaseVouchersBarcodePropertiesData(_viewModel);
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        /// <summary>
        /// A restore also ends here after all vouchers are saved.
        /// </summary>
        private void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        #region comboShortDesc

        /// <summary>
        /// Handles the key for the short-description combo against the products list, then passes
        /// the same key to ShortDescKeyEnter.
        /// </summary>
        private void comboShortDesc_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.cmbShortDesc, sender as ComboBox, e, _viewModel.ProductsList, TalleTor.LandevelEnums.MasterType.Product, 0);
            ShortDescKeyEnter(sender, e);
        }

        #endregion comboShortDesc
    }
}
