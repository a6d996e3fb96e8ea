/*
 * Edits one receipt-style transaction in a WPF grid of product rows, and saves, loads or updates
 * it through stored-procedure calls that take an XML "Trans" element. Row edits, deletions and
 * header combo changes push header values into every body row and recompute the footer through
 * _viewModel. Saving builds the XML from view-model pieces and sends it for insertion; in import
 * mode the rows are grouped and each group is saved as its own transaction. Editing loads a
 * voucher by series and number, sets editMode and remembers editedVoucherSeries and
 * editedVoucherNo, which a later update reads. _transId must be set before the XML is built,
 * because the voucher element reads it.
 */
#region Using Directives

using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

#endregion // Using Directives

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsPFWRUC.xaml
    /// </summary>
    public partial class MaterialReceiptsPFWRUC : UserControl, ITransaction
    {
        #region Events
        /// <summary>
        /// Runs after a row edit ends: it recomputes the footer, then appends a row and moves focus
        /// to that row's first cell only when CanAddNewRow allows it.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            ProductionFENTAZAPurchaseBodyData rowObj = e.Row.DataContext as ProductionFENTAZAPurchaseBodyData;

            _viewModel.UpdateFooterData();

            // Finishing an edit on an incomplete row never appends a row, because any row lacking
            // a product or quantity blocks the append.
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Returns true only when the list has at least one row and every row has Product.Id &gt; 0
        /// and Qty &gt; 0. It returns false at the first row that fails, and an empty list gives
        /// false because retVal starts false. Example: rows (product 5, qty 2) and (product 0, qty
        /// 1) give false at the second row.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool retVal = false;
            foreach (ProductionFENTAZAPurchaseBodyData obj in _viewModel._bodyDataSource)
            {
                if (obj.Product.Id > 0 && obj.Qty > 0)
                {
                    retVal = true;
                }
                else
                {
                    return false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// When RMA is off, or the product's barcode type is not Unique, RMASingleUnique or
        /// RMASingle, the data passes. For those three types the count of RMA entries is checked
        /// against the quantity, and the barcode type and the manual and unique flags decide which
        /// check applies.
        /// </summary>
        private bool IsValidRMAData(ItemMstData product, int manualBarcode, int isUnique, decimal qty, int rmaDataSourceCount)
        {
            bool retVal = false;
            if ((LoginUserOptions.EnableRMA) && (product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.Unique)) || (product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.RMASingleUnique))) || (product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.RMASingle)))))
            {
                // The outer test has already matched the barcode type, so this branch turns on
                // manualBarcode equal to 1 alone.
                if ((product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.Unique)) || (product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.RMASingleUnique))) || (product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.RMASingle)))) && (manualBarcode.Equals(1)))
                {
                    // For Unique or RMASingleUnique with isUnique equal to 1, there must be one
                    // entry per unit. Every other case here, including RMASingle, needs exactly
                    // one entry.
                    if ((product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.RMASingleUnique)) || (product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.Unique)))) && (isUnique.Equals(1)))
                    {
                        // qty is decimal, so a quantity of 3.0 matches a count of 3, while 2.5
                        // matches no count. Example: qty 3 with 2 entries returns false.
                        if (qty == rmaDataSourceCount)
                        {
                            retVal = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (rmaDataSourceCount == 1)
                        {
                            retVal = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Without a manual barcode, only RMASingleUnique with manualBarcode equal to 0
                    // fails; any other manualBarcode value passes.
                    if ((product.IsSerialNoProduct.Equals((Int64)((Int32)PrivoLia.BarcodeTypeId.RMASingleUnique))) && (manualBarcode.Equals(0)))
                    {
                        return false;
                    }
                    retVal = true;
                }
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Clicking a row number switches the grid to whole-row selection and selects the row under
        /// the current cell; miDelete_Click switches it back afterwards.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as ProductionFENTAZAPurchaseBodyData;
        }

        /// <summary>
        /// Deletes the current row after a confirmation, but only while more than one row exists,
        /// so the grid never becomes empty. With a single row nothing happens and no message is
        /// shown. The selection unit is reset to CellOrRowHeader in every case.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dgci = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                ProductionFENTAZAPurchaseBodyData obj = dgBody.CurrentCell.Item as ProductionFENTAZAPurchaseBodyData;
                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(obj);
                    // The row headers are renumbered using the new count, so it must be read after
                    // the removal.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    // The removed row is added to beforeEditingList, so the view model still holds
                    // it after it leaves the grid.
                    _viewModel.beforeEditingList.Add(obj);
                    // The footer is recomputed only after the removal, so the totals no longer
                    // include the deleted row.
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                }
            }

            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
        }
        /// <summary>
        /// A valid header location (non-null, Id &gt; 0) is copied into every row. Otherwise the
        /// combo's list is set to null and back to LocationList, which makes the combo rebind to
        /// the list. The storage bins are reloaded in both cases.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                foreach (ProductionFENTAZAPurchaseBodyData obj in _viewModel._bodyDataSource)
                {
                    obj.Location = _viewModel._headerData.Location;
                }
            }
            else
            {
                comboLocation.ItemsSource = null;
                comboLocation.ItemsSource = _viewModel.LocationList;
            }
            GetStorageBinsList();
        }

        /// <summary>
        /// A valid header executive is copied into every row. Otherwise it is the grid column's
        /// combo, dgComboExecutive, that is rebound to ExecutiveList, not the header combo.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != default(CommonMstData) && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (ProductionFENTAZAPurchaseBodyData obj in _viewModel._bodyDataSource)
                {
                    obj.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }
        /// <summary>
        /// The round-off account is set from the login session first. Then each row's purchase
        /// account is set again from its product's preferences. Both branches run the same loop, so
        /// every row is refreshed whether or not a contra account is chosen.
        /// </summary>
        private void comboContraAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.SetRoundoffAccountByLoginUserSession();
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.Id > 0)
            {
                foreach (ProductionFENTAZAPurchaseBodyData obj in _viewModel._bodyDataSource)
                {
                    MasterPropertiesHelper mp = new MasterPropertiesHelper();
                    ItemPreferencesData itemPreferences = mp.GetMstPreferencesDataByGivenId(obj.Product.Id);
                    obj.SetPurchaseAccountWhenProductChanged(itemPreferences);
                }
            }
            else
            {
                foreach (ProductionFENTAZAPurchaseBodyData obj in _viewModel._bodyDataSource)
                {
                    MasterPropertiesHelper mp = new MasterPropertiesHelper();
                    ItemPreferencesData itemPreferences = mp.GetMstPreferencesDataByGivenId(obj.Product.Id);
                    obj.SetPurchaseAccountWhenProductChanged(itemPreferences);
                }
            }
        }
        #endregion //Events


        #region Properties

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


        #endregion //Properties

        #region Methods
        /// <summary>
        /// Builds the "Trans" element for a normal save or update. A new transaction is stamped
        /// with the logged-in user. The voucher series is recomputed, and then the voucher, header,
        /// body, pending, stock ledger, charges and summary elements are built in that order.
        /// Header Branch and Executive are read directly, and _viewModel._transId must already be
        /// set.
        /// </summary>
        private System.Xml.Linq.XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");
            if (!this.editMode)
            {
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            }
            // _voucherSeries is passed in and receives the result, so the previously computed
            // series is handed back. Party, voucher type and contra account series slots are
            // passed empty here, unlike the import overload.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, this.editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerData = _viewModel.GetHeaderDataXElement();
            XElement bodyData = _viewModel.GetProductsDataXElementRowWise();
            XElement pendingData = _viewModel.GetPendingDataXElementForMR(TalleTor.LandevelEnums.PendingType.MaterialReceipt);
            XElement stockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInput();
            XElement chargesDeductiondata = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement summary = _viewModel.GetSummaryDataXElement();
            // In edit mode the voucher element is built but left out, so an update carries only
            // the header through the summary.
            if (this.editMode)
            {
                trans.Add(headerData, bodyData, pendingData, stockLedgerData, chargesDeductiondata, summary);
            }
            else
            {
                trans.Add(voucherData, headerData, bodyData, pendingData, stockLedgerData, chargesDeductiondata, summary);
            }
            return trans;
        }

        /// <summary>
        /// Reads a pending id for the header branch, then either inserts or updates. A result above
        /// zero counts as success. On success, barcodes are printed when isBarcodeGenerate is set.
        /// A transaction flagged isAgainstTransaction is then refreshed; any other is fully reset
        /// for a new entry.
        /// </summary>
        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int transResult = 0;
            if (!this.editMode)
            {
                transResult = TransSaveProcess();
            }
            else
            {
                transResult = TransUpdateProcess(false);
            }
            // Both save paths turn a bool into an int with Convert.ToInt32, so transResult is 1 on
            // success and 0 otherwise.
            if (transResult > 0)
            {
                if (isBarcodeGenerate)
                {
                    PrintHelper ph = new PrintHelper();
                    ph.BarcodeFileGenerationAndPrintProcessForRMA(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._headerData.BarcodePolicyData.DoubleDesignPanel);
                }
                if (isAgainstTransaction)
                {
                    RefreshTransaction();
                }
                else
                {
                    // The reset order matters: values are cleared before the footer and summary
                    // are recomputed, so the totals reflect the empty form. _transId is set to 0
                    // so the next save fetches a fresh id.
                    ClearingTheTransactionValues();
                    _viewModel.UpdateFooterData();
                    _viewModel.UpdateSummaryValues();
                    _viewModel._transId = 0;
                    _viewModel._importCostsDataSource.Clear();
                    _viewModel._allocatedCostsDataSource.Clear();
                    this.editMode = false;
                }
            }

            return transResult;
        }

        /// <summary>
        /// Import equal to 0 saves once through SaveMechanism. Import equal to 1 validates, then
        /// saves one transaction per row group. Any other Import value saves nothing and returns 0.
        /// </summary>
        private int TransSaveProcess()
        {
            int transResult = 0;
            if (_viewModel._headerData.Import == 0)
            {
                transResult = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                if (ImportValidation())
                {
                    transResult = Convert.ToInt32(ImportSaveProcess(false));
                    if (transResult > 0)
                    {
                        // The display and the message run once after all groups are saved, and
                        // show LastVNo as left by the last saved group.
                        vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transactions saved successfully.");
                    }
                }
            }

            return transResult;
        }

        /// <summary>
        /// Checks the header before the body. Each failure shows its own message and returns false,
        /// so at most one message appears.
        /// </summary>
        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    return true;
                }
                else { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter required fields in Body."); return false; }
            }
            else { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter required fields in Header."); return false; }
        }

        private bool ImportBodyValidation()
        {
            return false;
        }

        /// <summary>
        /// Requires a non-null Branch and positive ids for the branch, location and storage bin. If
        /// Branch.Id is not positive, the &amp;&amp; stops the check before the location is read.
        /// </summary>
        private bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// printMode false leaves _voucherSeries and voucherNo as GetXElementForSave computed them.
        /// On success the form is refreshed here, and SaveTransaction then runs its own success
        /// steps as well.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int transResult = 0;
            transResult = Convert.ToInt32(UpdateMechanism(printMode));
            if (transResult > 0)
            {
                this.SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }

            return transResult;
        }

        /// <summary>
        /// When accounting-period validation is on, the header date must fall within the accounting
        /// year read from the company info XML, with both bounds inclusive. Each child element may
        /// set either bound, and a later element overrides an earlier one. A null company info
        /// gives false. With the option off, every date passes.
        /// </summary>
        private bool DateValidation()
        {

            if (LoginUserOptions.ValidateTransactionSavingForAccountingPeriod)
            {
                XElement companyInfoXEle = new XElement("CompanyInfo");
                companyInfoXEle = new NewPrintHelper(_fmData.MenuItemId).GetCompanyInfoDataXEle();
                if (companyInfoXEle != null)
                {
                    DateTime fromDate = DateTime.Now;
                    DateTime toDate = DateTime.Now;
                    foreach (var transData in companyInfoXEle.Elements())
                    {
                        if (transData.Attribute("AccountingYearFromDate") != null)
                        {
                            var AccountingYearFromDate = transData.Attribute("AccountingYearFromDate").Value;
                            // Convert.ToDateTime parses with the current culture, so the attribute
                            // text must match that culture's date format.
                            fromDate = Convert.ToDateTime(AccountingYearFromDate);
                        }
                        if (transData.Attribute("AccountingYearToDate") != null)
                        {
                            var AccountingYearToDate = transData.Attribute("AccountingYearToDate").Value;
                            toDate = Convert.ToDateTime(AccountingYearToDate);
                        }
                    }

                    // Only day parts are compared, so a header date equal to the to-date passes.
                    // If neither attribute is present, both bounds stay at the current moment and
                    // only today's date passes.
                    if (fromDate.Date <= _viewModel._headerData.Date.Date && _viewModel._headerData.Date.Date <= toDate.Date)
                        return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After ValidTransaction passes, the next transaction id is fetched and the insert is sent
        /// with the Save type. The reply is expected to be the new voucher number as text.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The returned id plus one becomes _transId before GetXElementForSave runs,
                // because the voucher and charges elements read it.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement saveXEle = GetXElementForSave();
                string resultString = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTransInsertion.ToString(),
                                                                saveXEle,
                                                                TalleTor.LandevelEnums.TransType.Save.ToString());
                // TryParse writes straight into the voucherNo field, and a failed parse sets it to
                // 0.
                result = int.TryParse(resultString, out voucherNo);
                if (result && voucherNo > 0)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + (voucherNo).ToString());
                    // LastVNo is the series and the number joined by one space; EditProcess later
                    // splits on that space. Example: series S and number 12 give "S 12".
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, "Please Check The Entered Values.");
                }
            }
            return result;
        }
        /// <summary>
        /// Drops the grid's last row before grouping, so the grid must hold at least one row or
        /// RemoveAt(-1) throws. The remaining rows are grouped and each group is saved as a
        /// separate transaction. Saving stops at the first failed group, but groups saved before it
        /// stay saved. The return value is that of the last group tried, or false when there are no
        /// groups.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // Rows sharing date, party, bill number, remarks, voucher type, bill date and
            // executive form one group. Example: five rows with two distinct bill numbers and all
            // else equal give two groups and two transactions. The query is lazy, so the
            // master-data lookups run when ToList is called.
            IEnumerable<ProductionFENTAZAPurchaseBodyData> groupedList = _viewModel._bodyDataSource
                                                       .GroupBy(t => new
                                                       {
                                                           date = t.DateAsString,
                                                           party = t.Party.Id,
                                                           refBillNo = t.RefBillNo,
                                                           remarks = t.Remarks,
                                                           voucherType = t.VoucherType.Id,
                                                           refBillDate = t.RefBillDateAsString,
                                                           executive = t.Executive.Id,

                                                       })
                                         .Select(grp => new ProductionFENTAZAPurchaseBodyData(_viewModel)
                                         {
                                             Date = Convert.ToDateTime(grp.Key.date),
                                             Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                                             RefBillNo = grp.Key.refBillNo,
                                             Remarks = grp.Key.remarks,
                                             VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                                             RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                             Executive = lh.GetCommonMstData(grp.Key.executive),
                                         });



            List<ProductionFENTAZAPurchaseBodyData> bodyDataList = groupedList.ToList();
            if (bodyDataList != null && bodyDataList.Count > 0)
            {
                foreach (ProductionFENTAZAPurchaseBodyData data in bodyDataList)
                {
                    // Rows are matched again on the same seven keys to recover each group's
                    // original rows, comparing dates by day and master data by Id.
                    List<ProductionFENTAZAPurchaseBodyData> filterList = _viewModel._bodyDataSource.Where(x =>
                                                                                        x.Date.Date.Equals(Convert.ToDateTime(data.Date).Date) &&
                                                                                        x.Party.Id.Equals(data.Party.Id) &&
                                                                                        x.RefBillNo.Equals(data.RefBillNo) &&
                                                                                        x.Remarks.Equals(data.Remarks) &&
                                                                                        x.VoucherType.Id.Equals(data.VoucherType.Id) &&
                                                                                        x.RefBillDate.Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) &&
                                                                                        x.Executive.Id.Equals(data.Executive.Id)).ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        result = SavingTransactionsProcess(filterList);
                        if (!result) break;
                    }

                }
            }

            return result;
        }
        /// <summary>
        /// Fetches a fresh pending id and transaction id for each group, because each group becomes
        /// its own voucher. On a positive voucher number the last voucher fields are updated
        /// without a message. A parsed number of zero or less still returns true. Only a
        /// non-numeric reply shows the error and returns false.
        /// </summary>
        private bool SavingTransactionsProcess(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            bool result = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement saveXEle = GetXElementForSave(filterList);
            string resultString = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTransInsertion.ToString(), saveXEle, TalleTor.LandevelEnums.TransType.Save.ToString());
            result = int.TryParse(resultString, out voucherNo);
            if (result && voucherNo > 0)
            {
                _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;

            }
            else if (result && voucherNo <= 0)
            {

            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, "Please check the entered values.");
            }
            return result;
        }

        /// <summary>
        /// Import version of the save XML. Header values come from the group's first row, and body,
        /// pending, ledger, stock and tax elements come from the group's rows. The voucher series
        /// also uses the header party, voucher type and contra account series texts, so those must
        /// be set.
        /// </summary>
        private XElement GetXElementForSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            XElement trans = new XElement("Trans");
            if (!this.editMode)
            {
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, this.editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerData = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
            XElement AcceptedRejectedInfoData = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);
            XElement bodyData = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
            XElement balanceBillWise = _viewModel.GetPendingBalanceDataXElementForImportSave(filterList);
            XElement setOffData = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            // Charges and payments belong to the group when their RefBillNo equals the first
            // row's. RefBillNo is a grouping key, so every row in the group shares it.
            List<ChargesDeductionData> chargesDeductionList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> paymentsList = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            // The ledger element is built before the extra charges entry below is appended, so the
            // ledger never includes that entry.
            XElement ledgerData = _viewModel.GetLedgerDataXElementRowWiseForImportSave(filterList, chargesDeductionList, paymentsList);
            XElement stockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForInputForImportSave(filterList);

            XElement bodyTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);
            XElement summary = _viewModel.GetSummaryDataXElementForPurchaseVoucherMultiple(filterList);
            // With two or more charges entries, one more entry built from the header date,
            // exchange rate and tax class is appended. Example: 2 entries become 3. Zero or one
            // entry is left unchanged.
            if (chargesDeductionList.Count > 1)
                chargesDeductionList.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "1"));
            XElement chargesDeductiondata = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDeductionList);
            XElement payments = _viewModel.GetPaymentsDataXElementForPurchaseVoucherImportSave(filterList);
            if (this.editMode)
            {
                trans.Add(headerData, bodyData, balanceBillWise, setOffData, ledgerData, stockLedgerData, bodyTaxAccountsData, summary, chargesDeductiondata);
            }
            else
            {
                trans.Add(voucherData, headerData, bodyData, balanceBillWise, setOffData, ledgerData, stockLedgerData, bodyTaxAccountsData, summary, chargesDeductiondata);
            }
            return trans;
        }
        /// <summary>
        /// An update goes ahead only when ValidTransaction passes and no pendings of the edited
        /// voucher have been executed. Otherwise it returns false with no message. The
        /// edit-insertion procedure runs before the edit XML is built and sent. An empty reply
        /// means success, unlike saving, where a number is expected.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                if (ch.CheckPendingsExecutedProcess(editedVoucherSeries, editedVoucherNo, _fmData.MenuItemId) == 0)
                {
                    ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, TalleTor.LandevelEnums.SPName.spTransEditInsertion.ToString());

                    XElement updateXEle = GetXElementForSave();
                    string resultString = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTransEdit.ToString(),
                                                      updateXEle,
                                                      TalleTor.LandevelEnums.TransType.Update.ToString());
                    if (string.IsNullOrEmpty(resultString))
                    {
                        // GetXElementForSave has just recomputed _voucherSeries, so in print mode
                        // the edited series and number are copied back over it.
                        if (printMode)
                        {
                            _voucherSeries = editedVoucherSeries;
                            voucherNo = editedVoucherNo;
                        }
                        result = true;
                        // _transId is set to 0 after a successful update, so the next save starts
                        // with a fresh id.
                        _viewModel._transId = 0;
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo.ToString() + "' updated successfully.");
                        if (sendSMS)
                        {
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }

                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the voucher entry dialog with the cursor in the number box. Only OK passes the
        /// entered series and number on to EditMechanism.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow etw = new NewEditTransactionWindow(_fmData);
            etw.txtVoucherNo.Focus();
            etw.cwin.ShowDialog();
            if (etw.cwin.OKClicked)
            {
                EditMechanism(etw.VoucherSeries, etw.VoucherNo);


            }
        }

        /// <summary>
        /// Loads a voucher for editing only when its number is positive, its series is non-empty,
        /// the pair is valid for this menu item, and none of its pendings have been executed. Each
        /// refusal shows a message naming the voucher.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !String.IsNullOrEmpty(editVoucherSeries))
            {
                string voucherSeries_Edit = editVoucherSeries;
                int voucherNo_Edit = editVoucherNo;
                if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                {
                    int count = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                    if (count == 0)
                    {
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit.ToString() + "' can not be edited \n because of pendings executed.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit.ToString() + "' can not be edited");
                }
            }
            else
            {
                // Bad input reopens the dialog, so the prompt repeats until valid values are
                // entered or the dialog is closed without OK.
                EditTransaction();
            }
        }

        /// <summary>
        /// An empty reply from EditProcess turns editMode off and reopens the dialog. Any exception
        /// thrown while loading, including an XML parse failure, is shown as a message.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string editValues = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(editValues))
                {
                }
                else
                {
                    this.editMode = false;
                    EditTransaction();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exception, ex.Message);
            }
        }
        /// <summary>
        /// Sends the menu item, series and number as VoucherData attributes with the Edit type, and
        /// reads the reply as the voucher's XML. An empty reply shows a message and leaves editMode
        /// off.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement editVoucherData = new XElement("Voucher",
                                                        new XElement("VoucherData",
                                                                    new XAttribute("MenuItemId", this._menuItemId),
                                                                    new XAttribute("VS", voucherSeries_Edit),
                                                                    new XAttribute("VN", voucherNo_Edit)));
            string resString = string.Empty;
            resString = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTransInsertion.ToString(), editVoucherData, TalleTor.LandevelEnums.TransType.Edit.ToString());
            if (!string.IsNullOrEmpty(resString))
            {
                // The form is cleared before the parse and the fill. editMode is set to true first
                // because FillValuesOfTheTransactionForTheEditedVoucherNo receives it.
                ClearingTheTransactionValues();
                XElement resultXEle = XElement.Parse(resString);
                this.editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXEle, true, editMode);
                ReassignPartyMstDataItemsSources();
                // The branch combo is locked while editing, so the loaded voucher keeps its
                // branch.
                comboBranch.IsEnabled = false;
                HideButtonsAtEditMode();
                editedVoucherNo = voucherNo_Edit;
                string LastVNo = tvh.GetEditedVoucherVS(resultXEle);
                _viewModel._headerData.LastVNo = LastVNo;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // The edited series is the text before the first space of LastVNo; for example "S
                // 12" gives "S". UpdateMechanism later uses it together with editedVoucherNo.
                string[] lastVS = LastVNo.Split(' ');
                editedVoucherSeries = lastVS[0];
                SetPendingDataForEdit();
                // The quantities are captured after the view model is filled and the pending data
                // is set, so the snapshot holds the voucher as it was loaded.
                oldProductQtyListForEdit = _viewModel.GetInventoryInputProductQtyList();
                // Adds the loaded footer balance to PartyBalance. This must run after the fill, so
                // both values come from the edited voucher.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter valid Voucher No.");
                this.editMode = false;
            }
            return resString;
        }

        /// <summary>
        /// Rebinds the branch, contra account and party combos to the view-model lists after the
        /// view model has been filled from the loaded voucher.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }
        /// <summary>
        /// Collapses the pending orders and pending receipts panels while a loaded voucher is being
        /// edited.
        /// </summary>
        private void HideButtonsAtEditMode()
        {
            spPendingOrders.Visibility = Visibility.Collapsed;
            spPendingReceipts.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Only rows with PendingId &gt; 0 get their pending data restored; all other rows are left
        /// as loaded.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (ProductionFENTAZAPurchaseBodyData data in _viewModel._bodyDataSource)
            {
                if (data.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(data.PendingId, data);
                }
            }
        }
        #endregion //Methods
    }
}
