/*
 * Backs a material-receipts entry screen built around the dgReceipts grid and the shared Input
 * model. Cell-editor Loaded handlers fill combo boxes from Input lookup collections, choosing tree
 * views or flat values per the form type's settings. Save and RMA both keep only rows with a
 * product and a positive quantity, then fill blank product group 3, rack account and sales account
 * values from form types flagged with CommissionDetails. Save then updates, commits and calls
 * ClearScreen, while RMA passes the rows to a new RMAReceiptUC window. LoadGridLayout derives grid
 * column indexes, DoExcelPrint exports rows to Excel, and the challan, sale order, job order and
 * consignee codes are shared by LoadFromPurchaseChallan and ClearScreen.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen.Masters;
using RalbeFen.Reports;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsUC.xaml
    /// </summary>
    public partial class MaterialReceiptsUC : UserControl, ITransaction
    {
        #region Handlers

        /// <summary>
        /// Marks the expiry date editor as new and takes IsAutoExpiry from the current form type;
        /// the `as` cast makes the handler do nothing when the sender is not a TransDatePicker.
        /// </summary>
        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            TransDatePicker objEditor = sender as TransDatePicker;

            if (objEditor != null)
            {
                objEditor.IsNew = true;
                objEditor.IsAutoExpiry = Input.Types[FormCode].IsExpiryAuto;
            }
        }



        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Units are looked up by the current row's product key when the row Id is above zero;
            // otherwise string.Empty is used as the key.
            WPFHelper.SetComboItems<UnitConversionData>((ComboBox)sender, Input.ProductUnits[objDataGridCell.Row.Id > 0 ? objDataGridCell.Row.Product.ToString() : string.Empty]);
        }

        /// <summary>
        /// Opens an RMA receipt window for the rows currently entered, without saving this receipt.
        /// </summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            // Commits the cell being edited so its value is in Input.solo.Rows before they are
            // filtered.
            dgReceipts.CommitEditing();

            int intRowIds = 0;
            int intVendorId = Input.solo.Vendor.Id;
            int intBranchId = Input.solo.Branch.Id;
            int intVoucherId = 0;
            int intVoucherType = 0;
            // The receipt form code with "R" appended is used both for the alert and as the RMA
            // window's FormCode.
            string strFormCode = MaterialReceiptFormCode + "R";
            var objDetail = new RMAReceiptUC() { FormCode = strFormCode };
            // Rows without a product (Id <= 0) or with zero or negative quantity are not passed
            // on.
            var lstRows = Input.solo.Rows.Where(x => x.Product.Id > 0 && x.Qty > 0).ToList();

            // Unless gstSetting is 51, a blank Place stops the action with an alert before any row
            // values are changed or the window is created.
            if ((int)ModelProperty.Instance.CommonSettings.gstSetting != 51 && string.IsNullOrWhiteSpace(Input.solo.Place))
            {
                this.ShowAlert(strFormCode, 101).For(NotificationType.Information).Queue();
                return;
            }

            // Groups the form types flagged CommissionDetails by distinct (ProductGroup3,
            // PurchaseAccount) pairs, so form types sharing the same pair yield one item.
            foreach (var item in Input.Types.Where(x => x.Value.CommissionDetails).GroupBy(x => new { x.Value.ProductGroup3, x.Value.PurchaseAccount }).Select(x => new { x.Key.ProductGroup3, x.Key.PurchaseAccount, Id = x.Select(y => y.Value.FormCode).FirstOrDefault() }))
            {
                // Each pass writes only to rows whose rack account Id is still zero or below; rows
                // that already have one are left as they are.
                lstRows.Where(x => x.RackAccount.Id <= 0).ForEach(x => x.SetValue(x.FormCode, x.RackAccountPi, item.PurchaseAccount));
                lstRows.Where(x => x.ProductGroup3.Id <= 0).ForEach(x => x.SetValue(x.ProductGroup3Key, x.ProductGroup3Pi, item.ProductGroup3));
            }

            // Row Ids, voucher Id and voucher type are passed as zero, along with the current
            // vendor and branch Ids.
            objDetail.LoadValues(intRowIds, intVendorId, intBranchId, intVoucherId, intVoucherType, lstRows);
            objDetail.Show(false);
        }

        #region Data Binding ItemSource

        private void dgComboBrand_Loaded(object sender, RoutedEventArgs e)
        {
            // The tree-view and flat collections have different types, so one branch is cast to
            // object to let the conditional compile, and the dynamic variable defers SetComboItems
            // overload resolution to run time.
            dynamic objSource = Input.Types[FormCode].ProductSetting.ShowGrid ? Input.ProductBrand.ProductTreeViews : (object)Input.ProductBrand.Values;
            // FNameHy is paired with FTopPcode for the tree columns, and the form's
            // GridAutoComplete setting controls auto-complete.
            WPFHelper.SetComboItems<ProductBrandViews>((ComboBox)sender, objSource, new TreeViewColumns() { { "FNameHy", "FTopPcode" } }, Input.Types[FormCode].ProductSetting.GridAutoComplete);
        }






        private void dgComboVariant_Loaded(object sender, RoutedEventArgs e)
        {
            // Same source choice as the brand combo, using the variant tree views or values.
            dynamic objSource = Input.Types[FormCode].ProductSetting.ShowGrid ? Input.ProductVariant.VariantTreeViews : (object)Input.ProductVariant.Values;
            WPFHelper.SetComboItems<ProductVariantViews>((ComboBox)sender, objSource, new TreeViewColumns() { { "FNameHy", "FTopPcode" } }, Input.Types[FormCode].ProductSetting.GridAutoComplete);
        }

        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            dynamic objSource = Input.Types[FormCode].ProductSetting.ShowGrid ? Input.ProductColor.ColorTreeViews : (object)Input.ProductColor.Values;
            WPFHelper.SetComboItems<ProductColorViews>((ComboBox)sender, objSource, new TreeViewColumns() { { "FNameHy", "FTopPcode" } }, Input.Types[FormCode].ProductSetting.GridAutoComplete);
        }

        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            dynamic objSource = Input.Types[FormCode].ProductSetting.ShowGrid ? Input.ProductSize.SizeTreeViews : (object)Input.ProductSize.Values;
            WPFHelper.SetComboItems<ProductSizeViews>((ComboBox)sender, objSource, new TreeViewColumns() { { "FNameHy", "FTopPcode" } }, Input.Types[FormCode].ProductSetting.GridAutoComplete);
        }

        private void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {
            dynamic objSource = Input.Types[FormCode].ProductSetting.ShowGrid ? Input.ProductRack.RackTreeViews : (object)Input.ProductRack.Values;
            WPFHelper.SetComboItems<ProductRackViews>((ComboBox)sender, objSource, new TreeViewColumns() { { "FNameHy", "FTopPcode" } }, Input.Types[FormCode].ProductSetting.GridAutoComplete);
        }

        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ComboBox objEditor = (ComboBox)sender;

            // Enter pressed while the drop-down is open calls PreviousComboItem with 200, but only
            // when gstSetting is not 51 or IsIndianGSTAccessForms is set.
            if (objEditor.IsDropDownOpen && e.Key == System.Windows.Input.Key.Enter && ((int)ModelProperty.Instance.CommonSettings.gstSetting != 51 || ModelProperty.Instance.CommonSettings.IsIndianGSTAccessForms))
                this.PreviousComboItem<LedgerPurchaseAccountGstDetailsViews>(objEditor, 200);
        }

        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Unlike the product combos, the purchase account combo always uses the flat Values
            // collection whatever ShowGrid is, with FName as the display column.
            WPFHelper.SetComboItems<LedgerPurchaseAccountGstDetailsViews>((ComboBox)sender, Input.LedgerPurchaseAccountGstdetails.Values, new TreeViewColumns() { { "FName", "FTopPcode" } }, Input.Types[FormCode].ProductSetting.GridAutoComplete);
        }
        #endregion Data Binding ItemSource

        #endregion

        string strMobileNo;
        int intPaymentTerms;
        public int intMob;

        private void setDgComboViews()
        {
            // Builds ten view prototypes in this order: brand, four GroupViews, style, variant,
            // color, size, rack.
            lstModels = new List<object>() { new ProductBrandViews(), new GroupViews(), new GroupViews(), new GroupViews(), new GroupViews(), new ProductStyleViews(), new ProductVariantViews(), new ProductColorViews(), new ProductSizeViews(), new ProductRackViews() }; ;
        }


        /// <summary>
        /// Saves the receipt: filters the rows, fills blank accounts, updates, commits and resets
        /// the screen.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            dgReceipts.CommitEditing();

            // The auto summary number is stored only when the form's summary setting is
            // AutoVisible and its button is visible; otherwise UserSerialNo is 0.
            Input.solo.UserSerialNo = Input.Types[FormCode].SummarySettings.AutoVisible && btnAutoTransSummaryNo.Visibility == Visibility.Visible ? Convert.ToInt64(Input.AutoTransSummaryNo) : 0;
            // Replaces the row list itself, so rows without a product or with zero or negative
            // quantity are dropped from the saved record, not just skipped.
            Input.solo.Rows = Input.solo.Rows.Where(x => x.Product.Id > 0 && x.Qty > decimal.Zero).ToList();

            // Copies the vendor's VendorType onto the voucher as VendorAcHead.
            Input.solo.VendorAcHead = Input.solo.Vendor.VendorType;

            // Same grouping as in btnRMA_Click, materialised once so the loop does not re-run the
            // query.
            var lstPurchase = Input.Types.Where(x => x.Value.CommissionDetails).GroupBy(x => new { x.Value.ProductGroup3, x.Value.PurchaseAccount }).Select(x => new { x.Key.ProductGroup3, x.Key.PurchaseAccount, Id = x.Select(y => y.Value.FormCode).FirstOrDefault() }).ToList();

            foreach (var item in lstPurchase)
            {
                Input.solo.Rows.Where(x => x.ProductGroup3.Id <= 0).ForEach(x => x.SetValue(x.ProductGroup3Key, x.ProductGroup3Pi, item.ProductGroup3));
                Input.solo.Rows.Where(x => x.RackAccount.Id <= 0).ForEach(x => x.SetValue(x.FormCode, x.RackAccountPi, item.PurchaseAccount));
            }

            // Groups the commission form types by their sales/sales-return account pair; each
            // group is later matched to a row through the FormCodes it contains.
            var lstSales = Input.Types.Where(x => x.Value.CommissionDetails).GroupBy(x => new { x.Value.SalesAccount, x.Value.SalesReturnAccount });

            // The sales account comes from the group containing a form type with the row's own
            // FormCode; if none matches, FirstOrDefault passes the default value to SetValue.
            Input.solo.Rows.Where(x => x.SalesAccount.Id <= 0 && x.Qty >= decimal.Zero).ForEach(x => x.SetValue(x.FormCode, x.SalesAccountPi, lstSales.Where(y => y.Any(z => z.Value.FormCode == x.FormCode)).Select(y => y.Key.SalesAccount).FirstOrDefault()));
            Input.solo.Rows.Where(x => x.SalesAccount.Id <= 0 && x.Qty < decimal.Zero).ForEach(x => x.SetValue(x.FormCode, x.SalesAccountPi, lstSales.Where(y => y.Any(z => z.Value.FormCode == x.FormCode)).Select(y => y.Key.SalesReturnAccount).FirstOrDefault()));

            // FnUpdate runs before Commit, and ClearScreen comes last because it unlocks the
            // record and resets Input.
            Input.FnUpdate();
            this.Commit();
            ClearScreen();
        }

        private void btnDownloadMaterialReceipts_Click(object sender, RoutedEventArgs e)
        {
            // Export runs only when the grid has rows and the form type enables BarcodeExcel; it
            // reads Input.Rows, skips rows flagged ViewSoldMessage or with no stock, and merges
            // rows sharing every product attribute and code.
            if (dgReceipts.RowCount > 0 && Input.Types[FormCode].BarcodeExcel)
                SearchProcess.BarcodeExcelAction(Input.Rows.Where(x => !x.Product.ViewSoldMessage && x.StockQty > 0).GroupBy(x => new { x.Product.Brand, x.Product.Group1, x.Product.Group2, x.Product.Group3, x.Product.Group4, x.Product.Style, x.Product.Variant, x.Product.Color, x.Product.Size, x.Product.Rack, x.Product.Code }).Select(x => new DataFields.ExcelBarcodeMaster() { BrandNameHy = x.Key.Brand.ValueHy, BrandCode = x.Key.Brand.Code, Category = x.Key.Group1.ValueHy, CatgCode = x.Key.Group1.Code, ProdGroup = x.Key.Group2.ValueHy, ProdGrpCode = x.Key.Group2.Code, ProdLine = x.Key.Group3.ValueHy, ProdLnCode = x.Key.Group3.Code, Design = x.Key.Group4.ValueHy, DesignCode = x.Key.Group4.Code, StyleName = x.Key.Style.ValueHy, StyleCode = x.Key.Style.Code, Variant = x.Key.Variant.ValueHy, VariantCode = x.Key.Variant.Code, ColorName = x.Key.Color.ValueHy, ColorCode = x.Key.Color.Code, Size = x.Key.Size.ValueHy, SizeCode = x.Key.Size.Code, Rack = x.Key.Rack.ValueHy, RackCode = x.Key.Rack.Code, ProdCode = x.Key.Code, SlNo = x.Sum(y => y.StockQty).ToString("#0"), Description = x.Select(y => y.Description).FirstOrDefault() }));
            else
                this.ShowAlert(FormCode, 88).For(NotificationType.Information).Queue();
        }

        /// <summary>
        /// Assigns each grid column index from the one before it, so the order of these assignments
        /// is the column order and changing one index moves every later one.
        /// </summary>
        private void LoadGridLayout(bool IsAdHoc)
        {
            bool IsGrid = Input.Types[FormCode].ProductSetting.ShowGrid;
            intrNo = 0;
            intProductCode = intrNo + 1;
            intProductGroup3 = intProductCode + 1;
            intProductGroup3Alias = intProductGroup3 + 1;

            intProductDescCode = intProductGroup3Alias + 1;
            intBrand = intProductDescCode + 1;
            // Each optional column adds one only when ShowGrid is on and its visibility flag is
            // set; a hidden column shares the next column's index. With ShowGrid off, intBrand
            // through intQty all equal 5.
            intCategory = intBrand + (IsGrid && Input.Types[FormCode].ProductSetting.BrandVisible ? 1 : 0);
            intProductGroup = intCategory + (IsGrid && Input.Types[FormCode].ProductSetting.CategoryVisible ? 1 : 0);
            intType = intProductGroup + (IsGrid && Input.Types[FormCode].ProductSetting.ProductGroupVisible ? 1 : 0);
            intSubType = intType + (IsGrid && Input.Types[FormCode].ProductSetting.TypeVisible ? 1 : 0);

            intStyle = intSubType + (IsGrid && Input.Types[FormCode].ProductSetting.SubTypeVisible ? 1 : 0);
            intVariant = intStyle + (IsGrid && Input.Types[FormCode].ProductSetting.StyleVisible ? 1 : 0);
            intColor = intVariant + (IsGrid && Input.Types[FormCode].ProductSetting.VariantVisible ? 1 : 0);
            intSize = intColor + (IsGrid && Input.Types[FormCode].ProductSetting.ColorVisible ? 1 : 0);
            intRack = intSize + (IsGrid && Input.Types[FormCode].ProductSetting.SizeVisible ? 1 : 0);
            intQty = intRack + (IsGrid && Input.Types[FormCode].ProductSetting.RackVisible ? 1 : 0);

            // The +2 leaves one index after Qty unassigned here. With ShowGrid on and all ten
            // flags set, intQty is 15 and intGrossWeig 17.
            intGrossWeig = intQty + 2;
            intStoneLessWeight = intGrossWeig + 1;
            intNetWeig = intStoneLessWeight + 1;
            intMRP = intNetWeig + 1;
            intDisc = intMRP + 1;
            intDisPer = intDisc + 1;

            intTotMrp = intDisPer + 1;
            intCostPrice = intTotMrp + 1;
            intTotCost = intCostPrice + 1;
            intSalesPrice = intTotCost + 1;
            intTotSale = intSalesPrice + 1;
            intVat = intTotSale + 1;

            intVatAmt = intVat + 1;
            intNetAmt = intVatAmt + 1;
            intKarigar = intNetAmt + 1;
            intProductGroup3Value = intKarigar + 1;
            intProdGrp3KeyValue = intProductGroup3Value + 1;
            intProductCodeValue = intProdGrp3KeyValue + 1;

            intRackNoValue = intProductCodeValue + 1;
            intPurchaseAccValue = intRackNoValue + 1;
            intSalesAccountValue = intPurchaseAccValue + 1;

            // Ad hoc layout inserts intCostPricePer and intDiscAmt after CostPrice, moves
            // intTotCost to follow them, and adds one to intNetAmt and every index after it.
            if (IsAdHoc)
            {
                intCostPricePer = intCostPrice + 1;
                intDiscAmt = intCostPricePer + 1;
                intTotCost = intDiscAmt + 1;

                intNetAmt = intNetAmt + 1;
                intKarigar = intKarigar + 1;
                intProductGroup3Value = intProductGroup3Value + 1;

                intProdGrp3KeyValue = intProdGrp3KeyValue + 1;
                intProductCodeValue = intProductCodeValue + 1;
                intRackNoValue = intRackNoValue + 1;

                intPurchaseAccValue = intPurchaseAccValue + 1;
                intSalesAccountValue = intSalesAccountValue + 1;
            }
            else
            {
                // Otherwise every index from GrossWeig onward moves up by two; with ShowGrid off,
                // intGrossWeig goes from 7 to 9.
                intGrossWeig = intGrossWeig + 2;
                intStoneLessWeight = intStoneLessWeight + 2;
                intNetWeig = intNetWeig + 2;

                intMRP = intMRP + 2;
                intDisc = intDisc + 2;
                intDisPer = intDisPer + 2;

                intTotMrp = intTotMrp + 2;
                intCostPrice = intCostPrice + 2;
                intTotCost = intTotCost + 2;

                intSalesPrice = intSalesPrice + 2;
                intTotSale = intTotSale + 2;
                intVat = intVat + 2;

                intVatAmt = intVatAmt + 2;
                intNetAmt = intNetAmt + 2;
                intKarigar = intKarigar + 2;

                intProductGroup3Value = intProductGroup3Value + 2;
                intProdGrp3KeyValue = intProdGrp3KeyValue + 2;
                intProductCodeValue = intProductCodeValue + 2;

                intRackNoValue = intRackNoValue + 2;
                intPurchaseAccValue = intPurchaseAccValue + 2;
                intSalesAccountValue = intSalesAccountValue + 2;
            }
        }

        /// <summary>
        /// Uses two Excel instances: the first opens strPopupExcelPath when set and supplies a
        /// sheet to copy from, the second gets a new workbook that receives the data.
        /// </summary>
        private void DoExcelPrint()
        {
            try
            {
                Microsoft.Office.Interop.Excel.Application mExcel = null, mOExcel;
                Excel.Worksheet mWorksheet = null, mWsheet;
                Excel.Workbook mWorkbook = null, mWbook;
                object misValue = System.Reflection.Missing.Value;
                mOExcel = new Microsoft.Office.Interop.Excel.Application();

                // With no path set, the first instance is shown instead and its active sheet is
                // read as it is.
                if (!string.IsNullOrWhiteSpace(strPopupExcelPath))
                    mWbook = (Excel.Workbook)(mOExcel.Workbooks.Open(strPopupExcelPath));
                else
                    mOExcel.Visible = true;

                mWsheet = (Excel.Worksheet)mOExcel.ActiveSheet;

                mExcel = new Microsoft.Office.Interop.Excel.Application();

                mWorkbook = (Excel.Workbook)(mExcel.Workbooks.Add(misValue));
                mWorksheet = mWorkbook.ActiveSheet;

                // No visible rows shows an alert and returns before anything is written to the new
                // workbook.
                if (dgReceipts.VisibleRowCount.Equals(0))
                {
                    this.ShowAlert(FormCode, 57).Queue();
                    return;
                }

                // The items source is read as a List of PurchaseVouchersBodyData; the query keeps
                // only rows with a product and a positive quantity.
                var dt = dgReceipts.ItemsSource as List<PurchaseVouchersBodyData>;

                var data = from row in dt
                           where row.Product.Id > 0 && row.Qty > 0
                           select new
                           {
                               ProductCode = row.Product.Code,
                               StyleNo = row.Product.Style.ValueHy,
                               WPGm = row.ProductGroup3.Otherdetails,
                               Variant = row.Product.Variant.ValueHy,
                               Size = row.Product.Size.ValueHy,
                               IntQty = row.Qty,
                               CC = row.Qty,
                               Kda = row.Gstpercentage,
                               SRate = row.MRP,
                               SGms = row.StoneLessWeight,
                               DiaCts = row.NetWeig,
                               NetGms = row.NetWeig,
                               GrossGms = row.GrossWeig,
                               Karigar = row.Karigar.ValueHy,
                               Store = row.Branch.ValueHy,
                               Remarks = row.Description,
                           };

                // Data starts on row 1, so the sheet has no header row.
                int i2 = 1;
                foreach (var rowsData in data)
                {
                    // Column A is set to text format so product codes are kept exactly as written,
                    // e.g. with leading zeros.
                    mWorksheet.Range["A" + i2].NumberFormat = "@";
                    // Fifteen columns, A to O, are written per row in the order of the projection.
                    mWorksheet.Cells[i2, 1] = rowsData.ProductCode;
                    mWorksheet.Cells[i2, 2] = rowsData.StyleNo;
                    mWorksheet.Cells[i2, 3] = rowsData.WPGm;
                    mWorksheet.Cells[i2, 4] = rowsData.Variant;
                    mWorksheet.Cells[i2, 5] = rowsData.Size;
                    mWorksheet.Cells[i2, 6] = rowsData.IntQty;
                    mWorksheet.Cells[i2, 7] = rowsData.CC;
                    mWorksheet.Cells[i2, 8] = rowsData.Kda;
                    mWorksheet.Cells[i2, 9] = rowsData.SRate;
                    mWorksheet.Cells[i2, 10] = rowsData.SGms;
                    mWorksheet.Cells[i2, 11] = rowsData.DiaCts;
                    mWorksheet.Cells[i2, 12] = rowsData.GrossGms;
                    mWorksheet.Cells[i2, 13] = rowsData.Karigar;
                    mWorksheet.Cells[i2, 14] = rowsData.Store;
                    mWorksheet.Cells[i2, 15] = rowsData.Remarks;
                    i2++;
                }

                if (mWsheet != null)
                    mWsheet.get_Range("I:J").Copy(mWorksheet.get_Range("I:Q"));

                // The output instance is made visible only after all rows are written.
                mExcel.Visible = true;
            }
            catch { }
        }

        /// <summary>
        /// Loads the screen from the first nonzero source code, checked in order: challan, sale
        /// order, job order, consignee; with none set it starts a blank entry.
        /// </summary>
        private void LoadFromPurchaseChallan()
        {
            if (intChallanId > 0)
            {
                // Loads the challan's table and marks the record both modified and FromReturn by
                // OR-ing the flag onto the status.
                Input.TableSplit = Input.load.LoadTable(false, 2010, Convert.ToInt32(intChallanId));
                Input.FnLoadControlAction(this.ControlAction);
                Input.Status = TransactionRecordStatus.RecordModified;
                Input.Status |= TransactionRecordStatus.FromReturn;
                DataControlSetFocus(dgReceipts, "Product");
            }
            else if (intSaleOrderCode > 0)
            {
                this.LoadSmallLoad(Convert.ToInt32(2105), Convert.ToInt32(2006), intSaleOrderCode);
            }
            else if (intJobOrderCode > 0)
            {
                this.LoadSmallLoad(Convert.ToInt32(2114), Convert.ToInt32(2063), intJobOrderCode, intChallanId);
            }
            else if (intConsigneeCode > 0)
            {
                // The consignee voucher type is passed as is and, with 55 subtracted, as the
                // second argument.
                this.LoadSmallLoad(Convert.ToInt32(intConsigneeVoucherType), Convert.ToInt32(intConsigneeVoucherType) - 55, intConsigneeCode, intConsigneeAutoNo);
            }
            else
            {
                Input.FnLoadControlAction(this.ControlAction);
                DataControlSetFocus(tbmJewelDetails, Ledger.Fields.fAccountName);
            }

            // Stock is recalculated on every path, then both change flags are reset so the load
            // itself does not count as unsaved user input.
            this.RecalculateStock();

            InputDataChanged = false;
            SplitFocusChanged = false;
        }

        private void ClearScreen()
        {
            // A nonzero intVoucherDamarageCode shuts down the whole application instead of
            // clearing the screen.
            if (intVoucherDamarageCode != 0)
            {
                Application.Current.Shutdown();
                return;
            }

            // Captures the source flags before the codes are zeroed below, because the closing
            // decision needs their values from before the reset.
            bool blLoadFromSO = intSaleOrderCode != 0;
            bool blLoadFromJO = intJobOrderCode != 0;
            bool blLoadFromCSO = intConsigneeCode != 0;
            this.NextSplitId = 0;
            this.CurrentSplitId = 0;
            this.ParentSplitId = 0;
            intSaleOrderCode = 0;
            intJobOrderCode = 0;
            intConsigneeCode = 0;
            intConsigneeAutoNo = 0;
            // True when the mode is anything other than TransactionPayment; then refocusing the
            // account name is allowed.
            bool blTransPayment = Input.solo.Mode != CustomTransactionMode.TransactionPayment;

            Input.ReLoadPcode = -1;
            // Unlocks the current record and loads the fresh table Input returns.
            Input.TableSplit = Input.clear.UnlockRecord(true);
            Input.FnLoadControlAction(this.ControlAction);
            Input.solo.IsAdmin = Input.UserSettings.IsAdmin;
            Input.Status = TransactionRecordStatus.None;
            InputDataChanged = false;
            SplitFocusChanged = false;

            // The screen stays open only when IsAutoCleared is set and no source code was set. A
            // challan on its own goes through CloseAction, while any sale order, job order or
            // consignee source uses Close; for example, intChallanId 5 with a sale order calls
            // this.Close().
            if (!ModelProperty.Instance.CommonSettings.IsAutoCleared || intChallanId != 0 || blLoadFromSO || blLoadFromCSO || blLoadFromJO)
            {
                if (intChallanId != 0 && !blLoadFromSO && !blLoadFromCSO && !blLoadFromJO)
                    CloseAction(this);
                else
                    this.Close();
            }
            else if (blTransPayment)
                DataControlSetFocus(tbmJewelDetails, Ledger.Fields.fAccountName);
        }
    }
}
