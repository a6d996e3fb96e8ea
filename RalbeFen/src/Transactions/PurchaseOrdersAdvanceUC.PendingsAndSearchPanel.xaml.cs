/*
 * Serves the purchase order screen: it fills the header from a selected pending voucher, copies a
 * voucher by its series and number, locks body cells of rows that came from pendings, and runs the
 * charges, bills adjustment, allocated cost and search panel dialogs. Everything works on the
 * shared _viewModel: header data, the body collection, footer totals and the charges, adjustment
 * and allocated cost collections. Each dialog is built from view-model values and shown modally,
 * and its results are copied back only when OK was clicked. The body collection is handled as
 * having a trailing entry row, which is skipped when locking cells and removed and re-added around
 * search panel merges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using System.Windows;
using PrivoLia;
using PrivoLia.Constants;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex;
using GarlaRex.Helpers;
using System.Windows.Media;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersAdvanceUC.xaml
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Runs only when exactly one pending list is selected, and reads only the attributes of
        /// the first child element of dataXElement. Any other count leaves the header untouched.
        /// Each attribute is applied only when present. Id attributes are also applied only when
        /// they convert to a value above zero, so Branch="0" keeps the current branch while
        /// Branch="5" passes "5" and BranchList to lh.GetCommonMstDataByGivenList and stores the
        /// result. A non-numeric id or a bad date makes Convert throw, and nothing in this method
        /// catches it.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> headerDatas = dataXElement.Elements().ToList();
                if (headerDatas != null && headerDatas.Count > 0)
                {
                    if (headerDatas[0].Attribute("Branch") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("Branch").Value) > 0)
                            _viewModel._headerData.Branch = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("Branch").Value, _viewModel.BranchList);
                    if (headerDatas[0].Attribute("LocationId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("LocationId").Value) > 0)
                            _viewModel._headerData.Location = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("LocationId").Value, _viewModel.LocationList);
                    if (headerDatas[0].Attribute("ExchangeRateTypeId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("ExchangeRateTypeId").Value) > 0)
                            _viewModel._headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("ExchangeRateTypeId").Value, _viewModel.ExchangeRateTypeList);
                    // DueDate is parsed with Convert.ToDateTime, which uses the current culture.
                    // There is no greater-than-zero check here, so any date present replaces the
                    // header due date.
                    if (headerDatas[0].Attribute("DueDate") != null)
                        _viewModel._headerData.DueDate = Convert.ToDateTime(headerDatas[0].Attribute("DueDate").Value);

                    // The contra account takes a different path from the other masters. The id
                    // first goes through lh.GetMasterDataFromDataBaseUsingMstId, and that result
                    // is then checked against ContraAccountList by lh.ValidateWithGivenIdAndList.
                    if (headerDatas[0].Attribute("ContraAccountId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("ContraAccountId").Value) > 0)
                        {
                            CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(headerDatas[0].Attribute("ContraAccountId").Value);
                            _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(mstData, _viewModel.ContraAccountList);
                        }
                    if (headerDatas[0].Attribute("TaxClassId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("TaxClassId").Value) > 0)
                            _viewModel._headerData.TaxClass = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("TaxClassId").Value, _viewModel.TaxClassList);
                    if (headerDatas[0].Attribute("PriceListId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("PriceListId").Value) > 0)
                            _viewModel._headerData.PriceList = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("PriceListId").Value, _viewModel.PriceListList);
                    if (headerDatas[0].Attribute("VoucherTypeId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("VoucherTypeId").Value) > 0)
                            _viewModel._headerData.VoucherType = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("VoucherTypeId").Value, _viewModel.VoucherTypeList);
                    if (headerDatas[0].Attribute("AgentId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("AgentId").Value) > 0)
                            _viewModel._headerData.Agent = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("AgentId").Value, _viewModel.AgentList);
                    if (headerDatas[0].Attribute("TransporterId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("TransporterId").Value) > 0)
                            _viewModel._headerData.Transporter = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("TransporterId").Value, _viewModel.TransporterList);
                    if (headerDatas[0].Attribute("ExecutiveId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("ExecutiveId").Value) > 0)
                            _viewModel._headerData.Executive = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("ExecutiveId").Value, _viewModel.ExecutiveList);
                    if (headerDatas[0].Attribute("CostCentreId") != null)
                        if (Convert.ToInt64(headerDatas[0].Attribute("CostCentreId").Value) > 0)
                            _viewModel._headerData.CostCentre = lh.GetCommonMstDataByGivenList(headerDatas[0].Attribute("CostCentreId").Value, _viewModel.CostCentresList);
                    // Text attributes are copied as they are. An attribute that is present but
                    // empty still overwrites the existing header value with an empty string.
                    if (headerDatas[0].Attribute("RefBillNo") != null)
                        _viewModel._headerData.RefBillNo = headerDatas[0].Attribute("RefBillNo").Value;
                    if (headerDatas[0].Attribute("RefBillDate") != null)
                        _viewModel._headerData.RefBillDate = Convert.ToDateTime(headerDatas[0].Attribute("RefBillDate").Value);

                    if (headerDatas[0].Attribute("LRNo") != null)
                        _viewModel._headerData.LRNo = headerDatas[0].Attribute("LRNo").Value;
                    if (headerDatas[0].Attribute("LRDate") != null)
                        _viewModel._headerData.LRDate = Convert.ToDateTime(headerDatas[0].Attribute("LRDate").Value);
                    if (headerDatas[0].Attribute("Broker") != null)
                        _viewModel._headerData.Broker = headerDatas[0].Attribute("Broker").Value;
                    if (headerDatas[0].Attribute("WayBill") != null)
                        _viewModel._headerData.Waybill = headerDatas[0].Attribute("WayBill").Value;
                    if (headerDatas[0].Attribute("Vehicle") != null)
                        _viewModel._headerData.Vehicle = headerDatas[0].Attribute("Vehicle").Value;
                    if (headerDatas[0].Attribute("Driver") != null)
                        _viewModel._headerData.Driver = headerDatas[0].Attribute("Driver").Value;
                    if (headerDatas[0].Attribute("Remarks") != null)
                        _viewModel._headerData.Remarks = headerDatas[0].Attribute("Remarks").Value;
                }
            }
        }

        /// <summary>
        /// Colours the grid row that holds the given body item with a SteelBlue background and
        /// white text. IndexOf returns -1 when the item is not in the body collection, and then
        /// nothing is coloured. The colours are set on the row container returned by
        /// DataGridHelper.GetRow, which can be null, and are not reset here.
        /// </summary>
        private void GetBorderRowFocus(PurchaseVouchersBodyData data)
        {
            DataGridCellInfo dataGridCellInfo = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int inIndex = _viewModel._bodyDataSource.IndexOf(data);
                if (inIndex >= 0 && dgBody.ItemsSource != null)
                {
                    DataGridRow dgr = DataGridHelper.GetRow(dgBody, inIndex);
                    if (dgr != null)
                    {
                        dgr.Background = new SolidColorBrush(Colors.SteelBlue);
                        dgr.Foreground = Brushes.White;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a request of the form &lt;PendingVouchersData MenuItemId="..."&gt;&lt;VoucherData
        /// VoucherNo="..."/&gt;...&lt;/PendingVouchersData&gt; with one child per selected voucher,
        /// in list order. An empty list still sends a root with no children. The request goes with
        /// the SPName and TransType values to dch.GetResultFromDataBase. A null or empty result
        /// returns null. Any other result is parsed as XML, and malformed text throws XmlException
        /// to the caller.
        /// </summary>
        public XElement GetInventoryPendingDataBySelectedVoucherNos(List<string> selectedPendingVouchers, int menuItemId)
        {
            //Here based on the selected voucher Nos we are going to get pending data list from the table 
            XElement ele = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
            foreach (string voucherNo in selectedPendingVouchers)
            {
                XElement element = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));
                ele.Add(element);
            }
            string resultString = dch.GetResultFromDataBase(SPName.ERP_SP_GetPartyInventoryOrPendingBasedOnSelectedVoucherNoFromPartyInventoryPendingHeader.ToString(), ele, TransType.TransactionEntryCall.ToString());

            //we are getting the pending data with selected voucher numbers.
            if (!string.IsNullOrEmpty(resultString))
            {
                ele = XElement.Parse(resultString);
            }
            else
            {
                ele = null;
            }
            return ele;
        }

        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }
        /// <summary>
        /// Does nothing when the copy box is blank or whitespace. Element 0 of the split result is
        /// used as the series and element 1 as the number. Indexing element 1 and the Int32
        /// conversion both sit inside the try, so a missing second part, text such as "12A", or a
        /// value beyond Int32 all end in the "Invalid Voucher Number." warning. A value such as
        /// "0042" becomes 42 before the copy fill runs.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] copyVNoSplitter = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = copyVNoSplitter[0];
                // ToLower does not change whether the string is empty. An empty series part is
                // reported as an invalid series before the number is looked at.
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string voucherNo = copyVNoSplitter[1];
                        if (!string.IsNullOrEmpty(voucherNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(copyVNoSplitter[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Warning, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Invalid Voucher Series.");
                }
            }
        }
        /// <summary>
        /// Fetches the voucher found by series and number through ch.GetCopyVNoDataByVSVN and hands
        /// the parsed XML to FillValuesOfTheTransactionForTheEditedVoucherNo. The second argument
        /// says whether existing body rows are cleared, and the third is passed as false. Any
        /// exception, from parsing or from the fill, is shown as an error message box rather than
        /// thrown.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string dataString = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(dataString))
                {
                    XElement headerElements = XElement.Parse(dataString);
                    // Defaults to clearing, so a body with zero or one row is cleared without a
                    // prompt.
                    bool isClearFilledRows = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // Outside edit mode the user is asked and can keep the rows by answering
                        // No. In edit mode there is no prompt: rows are cleared and editMode is
                        // switched off, so a later copy will prompt.
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Warning, "Do you want to clear the data?", "Yes", "No"))
                            {
                                isClearFilledRows = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    FillValuesOfTheTransactionForTheEditedVoucherNo(headerElements, isClearFilledRows, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Disables the branch and party combos for every call. It then walks the body rows except
        /// the last one. Rows whose pending type is PartyOrder get their product cell disabled.
        /// Rows whose type is StockIssues also get their Qty, IsUnique and ManualBarcode cells
        /// disabled, and also disable the location combo. Cells are found through generated row and
        /// cell containers, so a row whose container cannot be produced even after scrolling is
        /// skipped.
        /// </summary>
        private  void DisableProductQtyBinAndPartyFields()
        {
            #region Restrict product change 

            comboBranch.IsEnabled = false;
            comboParty.IsEnabled = false;
            int i = 0;
            foreach (var item in _viewModel._bodyDataSource)
            {
                // The last item is excluded, being the trailing entry row that the search panel
                // also removes and re-adds.
                if (i < _viewModel._bodyDataSource.Count() - 1)
                {
                    if (item.PendingTypeId == Convert.ToInt32(PendingType.PartyOrder) || item.PendingTypeId == Convert.ToInt32(PendingType.StockIssues))
                    {
                        if (item.PendingTypeId == Convert.ToInt32(PendingType.StockIssues))
                            comboLocation.IsEnabled = false;


                        // The DataGrid can return null for a row that has no container yet. The
                        // layout is updated and the item scrolled into view before one retry.
                        DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                        if (row == null)
                        {
                            this.dgBody.UpdateLayout();
                            this.dgBody.ScrollIntoView(this.dgBody.Items[i]);
                            row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                        }
                        if (row != null)
                        {
                            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                            if (presenter == null)
                            {
                                // The cells presenter may not exist until the row is laid out. The
                                // grid is scrolled to the row's first column and the row's visual
                                // tree is searched once more.
                                this.dgBody.ScrollIntoView(i, this.dgBody.Columns[0]);
                                presenter = GetVisualChild<DataGridCellsPresenter>(row);

                            }
                            if (presenter != null)
                            {
                                if (presenter.Items != null)
                                {
                                    List<int> columnIndexes = new List<int>();
                                    columnIndexes.Add(dgBody.Columns.IndexOf(dgtmpProduct));
                                    if (item.PendingTypeId == Convert.ToInt32(PendingType.StockIssues))
                                    {
                                        columnIndexes.Add(dgBody.Columns.IndexOf(dgtcQty));
                                        columnIndexes.Add(dgBody.Columns.IndexOf(dgckbIsUnique));
                                        columnIndexes.Add(dgBody.Columns.IndexOf(dgckbManualBarcode));
                                    }
                                    foreach (int columnIndex in columnIndexes)
                                    {
                                        // IndexOf returns -1 for a column that is not in this
                                        // grid's Columns collection, and such entries are skipped
                                        // so ContainerFromIndex is never given -1.
                                        if (!(columnIndex < 0))
                                        {
                                            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
                                            if (cell != null)
                                            {
                                                cell.IsEnabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                i++;
            }



            #endregion
        }

        /// <summary>
        /// Depth-first search of the visual tree below parent. Each child is tested for type T
        /// before its own subtree is searched, and the first match ends the loop. The method
        /// returns null when no descendant of type T exists, and its recursion depth follows the
        /// depth of the tree.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Assigns a new ObservableCollection holding every body row whose PendingTypeId differs
        /// from the argument, in original order. For example, rows of types [1, 2, 1] with argument
        /// 1 leave [2]. The trailing row is removed too if its PendingTypeId equals the argument.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<PurchaseVouchersBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        /// <summary>
        /// Opens the charges and deductions dialog with the header exchange rate, date, tax class
        /// and COTQ, the literal "1", and the footer quantity. When charges already exist, their
        /// values are first recalculated from total quantity and then handed to the dialog, whose
        /// grid is unbound and rebound so it shows that collection. After OK, the collection is
        /// taken back only if the dialog's Validation passes, but the charges summary is recomputed
        /// in both cases. Close changes nothing.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "1", _viewModel._footerData.Qty, _viewModel._headerData.COTQ);
            CustomWindow cWin = new CustomWindow(chargesDeductionsUC, "Ok", "Close", "Charges Deductions");
            cWin.Width = 900;
            cWin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();
                chargesDeductionsUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                chargesDeductionsUC.dgBody.ItemsSource = null;
                chargesDeductionsUC.dgBody.ItemsSource = chargesDeductionsUC._chargesDeductionDataSource;
            }
            cWin.ShowDialog();
            if (cWin.OKClicked)
            {
                if (chargesDeductionsUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = chargesDeductionsUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter arrives as "\r" and is excluded so it is not sent on as search text.
            if (e.Text != "\r")
            {
                // The ShowOnlySuppliersInPurchase option picks the account group offered: supplier
                // accounts with cash, bank and OD accounts, or all parties with those accounts.
                // Both searches are limited by the header branch.
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
                }
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Needs branch, party and currency ids above zero, checked in that order, and warns about
        /// the first one missing. The amount given to the dialog is footer Balance plus Adjusted,
        /// so a balance of 700 with 300 already adjusted passes 1000. The AutoAdjust flag is copied
        /// into the dialog before it opens and copied back after OK, together with the adjustment
        /// rows and both summaries. In edit mode, OK sets atEditMode, which is passed to the next
        /// BillsAdjustment.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement eleBillsAdjustmentInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.InvoiceBillPedning, _viewModel._headerData.Currency,false);
                        BillsAdjustment ba = new BillsAdjustment(eleBillsAdjustmentInputs, _viewModel._footerData.Balance + _viewModel._footerData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource,true,_fmData.MenuItemId);
                        ba._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
                        ba.cwin.ShowDialog();
                        if (ba.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = ba._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = ba._viewModel._billsAdjustmentsDataSource;
                            ba._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select Branch.");
            }
        }

        /// <summary>
        /// The dialog is given the whole view model. After OK, its rows and summary replace the
        /// view model's only if Validation passes, but the allocated cost summary is recomputed in
        /// both cases.
        /// </summary>
        private void btnAllocatedCosts_Click(object sender, RoutedEventArgs e)
        {
            AllocatedCost ac = new AllocatedCost(_viewModel);
            ac.cwin.ShowDialog();
            if (ac.cwin.OKClicked)
            {
                if (ac.Validation())
                {
                    _viewModel._allocatedCostsDataSource = ac._allocatedCostsDataSource;
                    _viewModel._allocatedCostsSummaryData = ac._summaryData;
                }
                _viewModel.UpdateAllocatedCostsSummary();
            }
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>
        /// Opens the product search panel for the header storage bin, price list and date. After
        /// Add, each result row with QtyIssued above zero is merged into the body. After merging,
        /// the panel reopens through a recursive call, so repeated Adds nest calls until the user
        /// closes it or adds nothing. Exceptions are passed by message to ch.WriteErrorLog, and no
        /// dialog is shown here.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                SearchPanelUC ucSearchPanel = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, true);
                CustomWindow cWin = new CustomWindow(ucSearchPanel, "Add", "Close", "Search Panel");
                cWin.Width = 1300;
                cWin.Height = 520;
                cWin.ShowDialog();
                if (cWin.OKClicked)
                {
                    List<AccountingPOSSearchPanelBodyData> searchPanelList = ucSearchPanel._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                    if (searchPanelList != null && searchPanelList.Count > 0)
                    {
                        // The last body row is removed before merging so new rows are not placed
                        // after it. AddNewRowToTheDataGridWithHeaderMstValues then appends a fresh
                        // one after the loop.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                        }
                        foreach (var data in searchPanelList)
                        {
                            List<PurchaseVouchersBodyData> bodyDataList = new List<PurchaseVouchersBodyData>();
                            // The match key is always product id, line info and style number (both
                            // case-insensitive), colour, size and rack. When the SM, garments or
                            // footwear option is on, MRP, purchase rate, sales rate, margin, sale
                            // discount and the date part of expiry must also match, so the same
                            // product at a different MRP becomes its own row.
                            if (LoginUserOptions.EnableSM == true || LoginUserOptions.EnableGarments == true || LoginUserOptions.EnableFootwear == true)
                            {
                                bodyDataList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.LineInfo.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) && data.MRP.Equals(x.MRP)
                             && data.PRate.Equals(x.PRate) && data.SalesRate.Equals(x.SalesRate) && data.ExpiryDate.Date.Equals(x.ExpiryDate.Date) &&  x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList();
                            }
                            else
                            {
                                bodyDataList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.LineInfo.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id)
                             && x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList();
                            }


                            // On a match only the first matching row changes. Its Qty grows by
                            // QtyIssued, so 5 plus 3 issued gives 8, and its balance is fetched
                            // again for the header branch, location and bin.
                            if (bodyDataList != null && bodyDataList.Count > 0)
                            {
                                bodyDataList[0].Qty = bodyDataList[0].Qty + data.QtyIssued;
                                bodyDataList[0].Balance = bodyDataList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyDataList[0].Product);
                                _viewModel.UpdateFooterData();
                            }
                            else
                            {
                                // With no match a new row is built. Note the field mapping: Rate
                                // takes the panel's SalesRate, SalesRate takes its SRate, and both
                                // DiscRate and SaleDiscPercentage take SaleDiscPercentage.
                                PurchaseVouchersBodyData pvbd = new PurchaseVouchersBodyData(_viewModel);
                                pvbd.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                pvbd.ConsignmentNo = data.ConsignmentNo;
                                pvbd.Brand = data.Brand;
                                pvbd.Category = data.Category;
                                pvbd.SubCategory = data.SubCategory;
                                pvbd.Type = data.Type;
                                pvbd.SubType = data.SubType;
                                pvbd.Style = data.Style;
                                pvbd.Variant = data.Variant;
                                pvbd.PartNo2 = data.PartNo2;
                                pvbd.Qty = data.QtyIssued;
                                pvbd.PRate = data.PRate;
                                pvbd.RatioWithoutVAT = data.RatioWithoutVAT;
                                pvbd.RatioWithVAT = data.RatioWithVAT;
                                pvbd.Rate = data.SalesRate;
                                pvbd.DiscRate = data.SaleDiscPercentage;
                                pvbd.SaleDiscPercentage = data.SaleDiscPercentage;
                                pvbd.MarginPercentage = data.MarginPercentage;
                                pvbd.SalesRate = data.SRate;
                                pvbd.Size = data.Size;
                                pvbd.Color = data.Color;
                                pvbd.LineInfo = data.LineInfo;
                                pvbd.CurrencyId = data.CurrencyId;
                                pvbd.ExchangeRate = data.ExchangeRate;
                                pvbd.MRP = data.MRP;
                                pvbd.Rack = data.Rack;
                                pvbd.StyleNo = data.StyleNo;
                                pvbd.UPLUG = data.UPLUG;
                                // Line info is also stored as the serial number of a single RMA
                                // entry on the new row.
                                RMAData RMA = new RMAData();
                                RMA.SerialNo = data.LineInfo;
                                pvbd.RMADataSource.Add(RMA);
                                // Contra account and executive fall back to the header values only
                                // when the new row's own id is zero.
                                if (pvbd.ContraAccount.Id == 0)
                                    pvbd.ContraAccount = _viewModel._headerData.ContraAccount;
                                if (pvbd.Executive.Id == 0)
                                    pvbd.Executive = _viewModel._headerData.Executive;
                                pvbd.Balance = pvbd.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, pvbd.Product);
                                _viewModel._bodyDataSource.Add(pvbd);
                                _viewModel.UpdateFooterData();
                            }
                        }
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                        // The old panel's report grid is unbound before the recursive call opens a
                        // new panel instance.
                        ucSearchPanel.dynamicReport.dgReport.ItemsSource = null;
                        SearchPanel();
                    }
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// Runs the bills adjustment without a dialog and returns silently if branch, party or
        /// currency is not selected. It sends a single PendingsData element carrying the branch,
        /// party account, InvoiceBillPedning pending type and currency. The rows returned by
        /// GetBillsAdjustmentsDataList replace the current adjustment rows. The view model then
        /// auto-adjusts them against footer Balance plus Adjusted and refreshes the adjustment
        /// summary.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement theXElement = new XElement("Pendings", new XElement("PendingsData",new XAttribute("BranchId", _viewModel._headerData.Branch.Id), new XAttribute("AccountId", _viewModel._headerData.Party.Id), new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.InvoiceBillPedning)),new XAttribute("CurrencyId", _viewModel._headerData.Currency.Id)));
                        _viewModel._billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(theXElement);
                        decimal Balance = _viewModel._footerData.Balance + _viewModel._footerData.Adjusted;
                        _viewModel.GetAutoBillSAdjustmentDataSource(Balance);
                        _viewModel.UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }
    }
}
