/*
 * Runs the header and grid events of a stock transfer to a branch, working on the shared
 * _viewModel: its _headerData holds the header selections and its _bodyDataSource holds the grid
 * rows. Body rows can come from three sources: rows read from a worksheet in an Excel file, a
 * copied voucher looked up by series and number, or a text file whose non-empty lines are each
 * passed to BarcodeAddingProcess. Header selections cascade. A branch change reloads locations, a
 * location change reloads storage bins and transit bins, and each of these steps, like a bin or
 * product change, re-queries every row's unit cost. Currency, exchange rate type and date changes
 * recompute the header exchange rate and notify each filled row's Rate. The grid numbers its rows,
 * deletes rows with Delete after a confirmation, and adds a new row only when every existing row
 * has a product and a quantity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using System.Data;
using System.Reflection;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.Helpers;
using PrivoLia;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using Microsoft.Office.Interop.Excel;
using System.IO;
using GarlaRex.ControlFactory;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for Stock_TransferToBranchUC.xaml
    /// </summary>
    public partial class StockTransferToBranchUC : UserControl, ITransaction
    {
        #region Import From Excell........................................
        /// <summary>
        /// Asks for a file, opens it with Excel interop, and looks for the worksheet whose name
        /// equals dgBody.Name. It passes that sheet's used range to FillingValuesToBody. Any
        /// exception, from opening the file or from filling the rows, is caught here and shown as
        /// an error message.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty path, such as from a cancelled dialog, means Excel is never started.
                string strFilePath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(strFilePath))
                {
                    Microsoft.Office.Interop.Excel.Application ExcelApp = new Microsoft.Office.Interop.Excel.Application();
                    // Missing.Value is given for every optional parameter of Workbooks.Open, so
                    // Excel applies its own defaults for each of them.
                    Microsoft.Office.Interop.Excel.Workbook ExcelWorkbook = ExcelApp.Workbooks.Open(strFilePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    // Counts down once for each non-matching sheet, so Excel is still closed after
                    // the last sheet when no name matches. Example: with three sheets and none
                    // matching, the counter goes 2, 1, 0, and the third sheet triggers the close.
                    int sheetsLeft = ExcelWorkbook.Worksheets.Count;
                    foreach (Microsoft.Office.Interop.Excel.Worksheet WSheet in ExcelWorkbook.Worksheets)
                    {
                        // Only a worksheet whose name matches the grid's Name (dgBody) is
                        // imported. Worksheets are walked in order; the workbook is closed and
                        // Excel quit once the matching sheet is read, or after the last sheet.
                        if (WSheet.Name == dgBody.Name.ToString())
                        {
                            // The same worksheet is fetched again by name from Sheets before its
                            // range is read.
                            Microsoft.Office.Interop.Excel.Worksheet NwSheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelWorkbook.Sheets[dgBody.Name.ToString()];
                            // UsedRange spans from the first used cell to the last, so empty rows
                            // and columns outside that block are not read.
                            Microsoft.Office.Interop.Excel.Range Range = NwSheet.UsedRange;
                            FillingValuesToBody(Range, strFilePath, WSheet.Name);
                        }
                        // On the matching sheet the left operand is true, so the || skips the
                        // decrement and the loop ends there.
                        if (WSheet.Name == dgBody.Name.ToString() || --sheetsLeft == 0)
                        {
                            // Excel is closed and quit only on this branch. If an exception is
                            // thrown, the Excel process is left running.
                            ExcelWorkbook.Close(true, Missing.Value, Missing.Value);
                            ExcelApp.Quit();
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
        }

        /// <summary>
        /// To Get The Selected Sheet Name To Fill The DataGrid
        /// </summary>
        /// <param name="range"></param>
        /// <param name="fileName"></param>
        /// <param name="sheetName"></param>
        public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            // Clearing first means that, if the file yields no usable rows, the grid ends up
            // holding only the blank row added below.
            _viewModel._bodyDataSource.Clear();
            List<InterBranchBodyData> bodyDataListFromExcel = new List<InterBranchBodyData>();
            // The view model is wrapped in a one-element object array. It is passed to the helper
            // together with a fresh InterBranchBodyData, the header branch, the sales accounts
            // group and the Accounts type id. The returned items are cast with Cast, which throws
            // if any item is not an InterBranchBodyData.
            object[] obj = new object[1];
            obj[0] = _viewModel;
            bodyDataListFromExcel = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new InterBranchBodyData(_viewModel), obj, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().SalesAccountsGroup, Convert.ToInt32(MstTypeId.Accounts)).Cast<InterBranchBodyData>().ToList();
            if (bodyDataListFromExcel != null && bodyDataListFromExcel.Count > 0)
            {
                // Keeps only rows with a product Id above zero and a positive Qty. For example,
                // five imported rows of which one has Qty 0 and one has product Id 0 leave three.
                // This assigns a new collection instance, so the grid has to be rebound below.
                _viewModel._bodyDataSource = new ObservableCollection<InterBranchBodyData>(bodyDataListFromExcel.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList());
            }
            // A trailing empty row is appended so the user can keep typing entries after the
            // imported rows.
            _viewModel._bodyDataSource.Add(new InterBranchBodyData(_viewModel));
            // ItemsSource is set to null before it is reassigned, so the grid rebinds to the new
            // collection instance.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            // Footer totals are recomputed from the rows that were just loaded.
            _viewModel.UpdateFooterData();
        }
        #endregion Import From Excell...............................................................


        #region Copy Voucher..........................................................

        /// <summary>
        /// Resetting editMode makes DoCopyVNoFillMechanism ask before replacing rows that are
        /// already entered.
        /// </summary>
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            editMode = false;
            ValidCopyVNo();
        }

        /// <summary>
        /// Validates for the Copy VNo
        /// </summary>
        private void ValidCopyVNo()
        {
            // A blank copy voucher box does nothing and shows no message.
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // Element 0 of the split is used as the voucher series and element 1 as the
                // voucher number.
                string[] data_Copy = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries_Copy = data_Copy[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    // A non-numeric number makes Convert.ToInt32 throw, and the bare catch reports
                    // "Invalid Voucher Number." The same catch also receives anything rethrown by
                    // DoCopyVNoFillMechanism, so database or parsing errors show that same
                    // message.
                    try
                    {
                        string vNo = data_Copy[1];
                        if (!string.IsNullOrEmpty(vNo))
                        {
                            int voucherNo_Copy = Convert.ToInt32(data_Copy[1]);
                            // The validation request is a Data element carrying MenuItemId, VS
                            // (series) and VN (number) attributes.
                            XElement xele = new XElement("Data", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("VS", data_Copy[0]), new XAttribute("VN", data_Copy[1]));
                            string result = dch.GetResultFromDataBase(SPName.GetCopyVoucherValidation.ToString(), xele, TransType.ASTPVoucher.ToString());
                            // Only a result of 1 allows the copy, and any other number is reported
                            // as already processed. A non-numeric result throws and ends in the
                            // catch below.
                            int resultCheck = Convert.ToInt32(result);
                            if (resultCheck == 1)
                            {
                                DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                                // After a copy from any menu other than NewTransfer, the branch,
                                // location and storage bin combos are locked, so the copied header
                                // values cannot be changed.
                                if (_viewModel._copyVoucherMenu != Convert.ToInt32(MenuItemId.NewTransfer))
                                {
                                    comboBranch.IsEnabled = false;
                                    comboLocation.IsEnabled = false;
                                    comboStorageBin.IsEnabled = false;
                                }
                            }
                            else
                            {
                                // The message text is rebuilt from the upper-cased series and the
                                // parsed number, and the box is then cleared for a new entry.
                                string vchNoStr = vsd.GetVoucherSeriesNoWithCharacter(data_Copy[0].ToUpper(), Convert.ToInt32(data_Copy[1]));
                                msh.MessageBox(MessageType.Information, "'" + vchNoStr + "' Already Processed.");
                                txtCopyVNo.Clear();
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Fetches the copy data for the voucher and fills the form through the view model. When
        /// rows are already entered and editMode is off, the user decides whether they are cleared,
        /// and that answer is passed on as canProceed. In edit mode there is no prompt and editMode
        /// is switched off. Exceptions are rethrown to the caller.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // _copyVNoNo is set to 0 before the fill.
                // DoCopyVNoFillMechanismForBarcodeAttributes reads it after
                // FillValuesOfTheTransactionForCopyVNo has run.
                _viewModel._copyVNoNo = 0;

                string StrSTP = ch.GetCopyVNoDataforSTB(voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(StrSTP))
                {
                    XElement xeleSTP = XElement.Parse(StrSTP);
                    bool canProceed = true;
                    // A count of one is just the blank entry row, so the question is only asked
                    // when real rows exist.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                            {
                                canProceed = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    // The fill runs even when the user answers No. canProceed tells the view model
                    // what the answer was.
                    _viewModel.FillValuesOfTheTransactionForCopyVNo(xeleSTP, canProceed,false);
                    // Barcode attributes are copied only when the stock-based copy option is
                    // switched on for the logged-in user.
                    if (TalleTor.Constants.LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        DoCopyVNoFillMechanismForBarcodeAttributes(xeleSTP);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                }
            }
            catch (Exception e)
            {
                throw e; ;
            }
        }

        /// <summary>
        /// Requests barcode attribute data by _copyVNoNo and hands both that XML and the copied
        /// voucher's XML to the view model. Errors here are shown directly and not rethrown, so a
        /// failure leaves the main copy already applied.
        /// </summary>
        private void DoCopyVNoFillMechanismForBarcodeAttributes(XElement xele)
        {
            try
            {
                string result = ch.GetCopyVNoDataForBarcodeAttributes(_viewModel._copyVNoNo);
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xele1 = XElement.Parse(result);
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(xele1, xele);
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
        }

        /// <summary>
        /// The to-location list follows the to-branch. With no to-branch selected, an empty list
        /// clears the to-location combo.
        /// </summary>
        private void comboToBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.ToBranch != null && _viewModel._headerData.ToBranch.Id > 0)
            {
                _viewModel.ToLocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.ToBranch.Id);
            }
            else
            {
                _viewModel.ToLocationList = new List<CommonMstData>();
            }
            comboToLocation.ItemsSource = _viewModel.ToLocationList;
        }

        /// <summary>
        /// Choosing an executive in the header copies it onto every body row, the blank entry row
        /// included. Clearing the header executive changes no rows and only rebinds the grid's
        /// executive combo to the full list.
        /// </summary>
        private void comboExecutive_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Executive != null && _viewModel._headerData.Executive.Id > 0)
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    item.Executive = _viewModel._headerData.Executive;
                }
            }
            else
            {
                dgComboExecutive.ItemsSource = null;
                dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            }
        }
        #endregion Copy Voucher......................................................
        #region Header Events...............................................

        /// <summary>
        /// Unit cost is looked up per branch, location and bin, so changing the bin re-queries
        /// every row.
        /// </summary>
        private void comboStorageBin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetUnitCostOfTheProduct();
        }

        /// <summary>
        /// For each row that has a product, sends the header branch, location and storage bin and
        /// the product id, then reads UnitCost from the first child element of the reply. Rows
        /// without a product get 0. A row whose reply is empty or has no child elements keeps its
        /// previous cost. Example: three rows with the third blank make two queries, and the third
        /// row's cost is set to 0.
        /// </summary>
        private void GetUnitCostOfTheProduct()
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.Product != null && item.Product.Id > 0)
                {
                    XElement xele1 = new XElement("BranchData", new XAttribute("BranchId", _viewModel._headerData.Branch.Id), new XAttribute("LocationId", _viewModel._headerData.Location.Id), new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id), new XAttribute("ProductId", item.Product.Id));
                    string result = dch.GetResultFromDataBase(SPName.BranchWithLocationWithUnitCost.ToString(), xele1, TransType.IBAChart.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xele = XElement.Parse(result);
                        List<XElement> xeleLst = xele.Elements().ToList();
                        if (xeleLst != null && xeleLst.Count > 0)
                        {
                            // Only the first returned element is read; any further elements are
                            // ignored.
                            item.UnitCost = Convert.ToDecimal(xeleLst[0].Attribute("UnitCost").Value);
                        }
                    }
                }
                else
                {
                    item.UnitCost = 0;
                }
            }
        }

        /// <summary>
        /// A new location invalidates the bin lists, so both are reloaded before the costs are
        /// re-queried.
        /// </summary>
        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetStorageBinsList();
            TransitBinsList();
            GetUnitCostOfTheProduct();
        }

        /// <summary>
        /// Filling the combos sources respectively
        /// </summary>
        private void GetStorageBinsList()
        {
            // The branch and location ids only gate this call; the bins are fetched by location id
            // alone.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                _viewModel.StorageBinList = ch.GetStorageBinsListToARequiredBranchAndLocation(_viewModel._headerData.Location.Id);
            }
            else
            {
                // Without a branch or location, an empty list clears the storage bin combo.
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// Builds the transit bin list from the MstId attribute of each child element in the reply.
        /// When the branch or location is missing, nothing is assigned, so TransitBinList and
        /// comboTransitBin keep their previous contents.
        /// </summary>
        private void TransitBinsList()
        {
            List<CommonMstData> transitBinList = new List<CommonMstData>();
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0)
            {
                // The request nests a LocationData element carrying LocationId inside a Location
                // element.
                XElement xele1 = new XElement("Location", new XElement("LocationData", new XAttribute("LocationId", _viewModel._headerData.Location.Id)));

                string result = dch.GetResultFromDataBase(SPName.GetTransitStorageBinsOfLocation.ToString(), xele1, TransType.LASI.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    List<XElement> xeleLst = XElement.Parse(result).Elements().ToList();
                    foreach (XElement xele in xeleLst)
                    {
                        CommonMstData commonData = new CommonMstData();
                        commonData = lh.GetCommonMstData(xele.Attribute("MstId").Value);
                        transitBinList.Add(commonData);
                    }
                    // Bins are added in the order their elements appear in the reply.
                    _viewModel.TransitBinList = transitBinList;
                }
                else
                {
                    _viewModel.TransitBinList = new List<CommonMstData>();
                }
                comboTransitBin.ItemsSource = _viewModel.TransitBinList;
            }
        }

        /// <summary>
        /// Selection changed event For Branch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads locations for the chosen branch, or uses an empty list when there is none.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);

            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();

            }
            // Contra accounts are reloaded per branch only when the branch-wise financial accounts
            // option is enabled; otherwise the existing list stays bound.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Accounts, MasterType.Master, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
            comboLocation.ItemsSource = _viewModel.LocationList;
            // The bins, transit bins and costs are then refreshed from the header values current
            // at this point.
            GetStorageBinsList();
            TransitBinsList();
            GetUnitCostOfTheProduct();
        }

        /// <summary>
        /// Both the rate type and currency handlers share one recompute path.
        /// </summary>
        private void comboExchangeRateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }

        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }

        /// <summary>
        /// The rate is fetched only when both the exchange rate type and the currency have Id &gt;
        /// 0, and it uses the header date. In every other case ExchangeRate becomes 1; for example,
        /// picking a type with no currency gives 1. Afterwards, each row with a product and a
        /// positive Qty raises a Rate change notification.
        /// </summary>
        private void GetExchangeRateProcess()
        {
            if (_viewModel._headerData.ExchangeRateType != null && _viewModel._headerData.ExchangeRateType.Id > 0)
            {
                if (_viewModel._headerData.Currency != null && _viewModel._headerData.Currency.Id > 0)
                {
                    _viewModel._headerData.ExchangeRate = ch.GetExchangeRate(_viewModel._headerData.Currency.Id, _viewModel._headerData.ExchangeRateType.Id, _viewModel._headerData.Date);

                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (var item in _viewModel._bodyDataSource)
                        {
                            // Rows without a product or with zero quantity are skipped and raise
                            // no notification.
                            if (item.Product.Id > 0)
                            {
                                if (item.Qty > 0)
                                {
                                    // Raises the change notification so anything bound to the
                                    // row's Rate is refreshed after the header exchange rate
                                    // changes.
                                    item.FirePropertyChanged("Rate");
                                }
                            }
                        }
                    }
                }
                else
                {
                    _viewModel._headerData.ExchangeRate = 1;
                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (var item in _viewModel._bodyDataSource)
                        {
                            if (item.Product.Id > 0)
                            {
                                if (item.Qty > 0)
                                {
                                    item.FirePropertyChanged("Rate");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _viewModel._headerData.ExchangeRate = 1;
                if (_viewModel._bodyDataSource != null)
                {
                    foreach (var item in _viewModel._bodyDataSource)
                    {
                        if (item.Product.Id > 0)
                        {
                            if (item.Qty > 0)
                            {
                                item.FirePropertyChanged("Rate");
                            }
                        }
                    }
                }
            }

        }
        #endregion Header Events............................................


        #region Header PreviewTextInput.....................................

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed-text lookup on the branch combo searches the BranchList with the
            // Voucher_Compound master type.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Voucher_Compound);
        }

        private void comboToBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The to-branch uses its own list and the Voucher_Compound_Pair type, so it is
            // searched separately from the source branch.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.ToBranchList, MasterType.Voucher_Compound_Pair);
        }

        private void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Contra account search is scoped by the currently selected header branch.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.Accounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }

        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key-down lookup passes the sales accounts group, where the text-input handler
            // passes MstTypeId.Accounts.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Master, _viewModel._headerData.Branch);
        }


        #endregion Header PreviewTextInput.....................................

        #region Header PreviewKeyDown.....................................

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The trailing 0 is passed unchanged to the helper; the to-branch handler below passes
            // the same value.
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Voucher_Compound, 0);
        }

        private void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboToBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.ToBranchList, MasterType.Voucher_Compound_Pair, 0);
        }
        #endregion Header PreviewKeyDown........................................

        #region Coumn Events..............................................

        private void comboCostCentre_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Cost centre cells search CostCenterList with the Master type.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.CostCentre, sender as ComboBox, e, _viewModel.CostCenterList, MasterType.Master, 0);
        }

        private void comboCostCentre_KeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.CostCentre, sender as ComboBox, e, _viewModel.CostCenterList, MasterType.Master, 0);
        }
        #endregion Coumn Events..........................................

        private void dpDate_LostFocus(object sender, RoutedEventArgs e)
        {
            // The exchange rate depends on the header date, so leaving the date box recomputes it.
            GetExchangeRateProcess();
        }

        /// <summary>
        /// Runs its logic only while constructorOpen is true and
        /// ProductComboBox.accoountWindowOpened is false. It focuses the cell's combo and, when the
        /// row has no cost centre yet, fetches a starting list of cost centres. For a row that
        /// already has one, an empty list is passed instead. The combo, the row's current cost
        /// centre and both lists then go to the shared helper.
        /// </summary>
        private void comboCostCentre_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            if (cbo != null)
            {
                if (constructorOpen && ProductComboBox.accoountWindowOpened == false)
                {
                    cbo.Focus();
                    // A combo whose DataContext is not an InterBranchBodyData gets focus but is
                    // not filled.
                    InterBranchBodyData item = cbo.DataContext as InterBranchBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> lst = new List<CommonMstData>();
                        if (item.CostCentre.Id == 0)
                        {
                            lst = lh.GetTop50MastersFromDataBase(MstTypeId.CostCentre, MasterType.Master);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbo, item.CostCentre, _viewModel.CostCenterList, lst);
                    }
                }
            }
        }

        #region Main Events...................................................
        #region Barcode Generation....................................
        /// <summary>
        /// Requires branch, location and storage bin ids above zero; otherwise it asks for a bin
        /// and moves focus to the branch combo. When more than the blank row exists, the user may
        /// clear the body first. Answering No keeps the existing rows, and the file's lines are
        /// added to them.
        /// </summary>
        private void btnBBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch.Id >0 && _viewModel._headerData.Location.Id>0 && _viewModel._headerData.StorageBin.Id>0)
            {
                string filePath = OpenDialogMethod();
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 1)
                    {
                        if (msh.MessageBox(MessageType.Information, "Do you want to clear the body data?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Clear();
                            // After clearing, the blank entry row is put back so the grid still
                            // has a row to type into.
                            _viewModel._bodyDataSource.Add(new InterBranchBodyData(_viewModel));
                        }
                    }
                    Dictionary<string, int> firstLevelList = GetIntegrationHelperData(filePath);
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select Bin.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Uses a Windows Forms dialog with an all-files filter. A cancelled dialog returns an
        /// empty string, which the caller treats as no file.
        /// </summary>
        private string OpenDialogMethod()
        {
            string strFilePath = string.Empty;
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Getting the Inegration Instance
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public Dictionary<string, int> GetIntegrationHelperData(string fileName)
        {
            Dictionary<string, int> FirstLevelFileInformation = new Dictionary<string, int>();
            try
            {
                // A missing file or empty name only shows a message; nothing is read.
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    StreamReader StreamReader = new StreamReader(fileName);
                    string strLine = string.Empty; ;
                    using (StreamReader)
                    {
                        // Lines are handled one at a time, in file order, until ReadLine returns
                        // null at end of file.
                        while ((strLine = StreamReader.ReadLine()) != null)
                        {
                            // Empty lines are skipped. An exception from any line stops the
                            // reading, so later lines are not processed, and the message is shown
                            // by the catch below.
                            if (!string.IsNullOrEmpty(strLine))
                            {
                                BarcodeAddingProcess(strLine);
                            }
                        }
                    }
                    StreamReader.Close();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "file Not Exists.");
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(MessageType.Error, e.Message);
            }
            return FirstLevelFileInformation;
        }
        #endregion Barcode Generation.................................
        #endregion Main Events...............................................

        /// <summary>
        /// In full-row selection, Delete asks for confirmation, removes the current row, renumbers
        /// the row headers and recomputes the footer. When only one row remains, the confirmation
        /// is skipped and nothing is removed. In either branch the selection returns to cell mode
        /// afterwards. In cell mode the key goes to the helper for its last-cell behaviour.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var currentCell = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        InterBranchBodyData bodyData = dgBody.CurrentCell.Item as InterBranchBodyData;
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(bodyData);
                            // Headers are set only as rows load, so after a removal they are
                            // refreshed from the new row count.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                    // Switching back to cell selection keeps the next Delete from removing another
                    // row without selecting it first.
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    InterBranchBodyData body = dgBody.CurrentCell.Item as InterBranchBodyData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Recomputes the footer after every row edit. A new row, pre-filled with the header's
        /// master values, is appended only when CanAddNewRow passes. Focus moves to its first cell
        /// only when event args were supplied, so the method can also be called with null.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                _viewModel.UpdateFooterData();
                if (CanAddNewRow())
                {

                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                    if (e != null)
                        DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
            catch (Exception e1)
            {
                msh.MessageBox(MessageType.Error, e1.Message);
            }
        }

        /// <summary>
        /// Returns false at the first row that has a product Id of 0 or a Qty of 0, and true
        /// otherwise, including for an empty collection. Example: rows (product 5, qty 2) and (0,
        /// 0) give false, so no extra row is added while the blank row is still unfilled.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool canProceed = true;
            foreach (InterBranchBodyData _body in _viewModel._bodyDataSource)
            {
                if (_body.Product.Id == 0 || _body.Qty == 0)
                {
                    return false;
                }
            }
            return canProceed;
        }

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            if (cbo != null)
            {
                // Same gate as the cost centre combo: focus and list filling happen only while
                // constructorOpen is set and the account window flag is false.
                if (constructorOpen && ProductComboBox.accoountWindowOpened == false)
                {
                    cbo.Focus();
                    InterBranchBodyData item = cbo.DataContext as InterBranchBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> lst = new List<CommonMstData>();
                        if (item.Product.Id == 0)
                        {
                            // When DNIP is 1 the starting product list is fetched with the Ledger
                            // type, otherwise with Master; the key-down handler follows the same
                            // rule.
                            if (_viewModel._headerData.DNIP == 1) lst = lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Ledger);
                            else lst = lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Master);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbo, item.Product, _viewModel.ProductList, lst);
                    }
                }
                // The KeyUp handler is attached outside the gate above, so every loaded product
                // combo gets it.
                cbo.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing a product re-queries the unit cost of every row, not only the edited one.
            GetUnitCostOfTheProduct();
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The lookup type follows DNIP, matching the list chosen when the combo loaded.
            if (_viewModel._headerData.DNIP == 1) ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, _viewModel.ProductList, MasterType.Ledger, 0);
            else ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, _viewModel.ProductList, MasterType.Master, 0);
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit cells load their list through the shared helper, which receives only the
            // sender.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up on the product combo goes to the same auto-lookup helper as the contra
            // account combo.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
