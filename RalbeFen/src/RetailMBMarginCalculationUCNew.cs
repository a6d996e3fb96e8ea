/*
 * Builds a per-unit grid for one retail purchase product, where margins are set, barcodes are
 * scanned and the rows are then posted back to the voucher view model. The constructor copies the
 * view model header's total quantity, size and rate into a local header, and creates one row per
 * unit. Scanning by button or Enter key fills barcodes, either one row per scan or every row at
 * once. The unique-key checkbox switches between per-unit rows and a single merged row. The caller
 * runs the validation methods and then AddingData, which turns every row with quantity into a
 * voucher body line in the view model's product collection.
 */
namespace RalbeFen
{
    using PrivoLia;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using Constants = TalleTor.Constants;
    using TalleTor.DataModel;
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public partial class RetailMBMarginCalculationUCNew : UserControl
    {
        /// <summary>
        /// Shared voucher view model; it supplies the product, attributes and VAT data, and it
        /// receives the finished lines.
        /// </summary>
        public RetailPurchaseVouchersABViewModel _viewModel;
        /// <summary>
        /// Header for this panel only, separate from the view model's header; the rates, barcode
        /// and unique-key flag typed above the grid live here.
        /// </summary>
        public RPVDetailsData _headerData;
        /// <summary>
        /// Set to true only by btnRecalculateMargin_Click, after rates have been applied to the
        /// rows; nothing in this class resets it.
        /// </summary>
        public bool rMarginClick = false;
        /// <summary>
        /// Rows shown in dgBody; chbxUniqueKey_Checked replaces this instance, so it rebinds
        /// ItemsSource afterwards.
        /// </summary>
        public ObservableCollection<RPVDetailsBodyData> _bodyDataSource;
        private RetailHelper rh;
        /// <summary>
        /// Snapshot of the per-unit rows, taken when the rows are merged into one, so that
        /// chbxUniqueKey_Checked can restore them.
        /// </summary>
        private List<RPVDetailsBodyData> bodyDataList;
        private MSGHelper msh;

        public RetailMBMarginCalculationUCNew(RetailPurchaseVouchersABViewModel viewModel)
        {
            // InitializeComponent must run before any named control such as wpHeader or dgBody is
            // used below.
            this.InitializeComponent();
            this._viewModel = viewModel;
            this._headerData = new RPVDetailsData(this._viewModel);
            this._bodyDataSource = new ObservableCollection<RPVDetailsBodyData>();
            this.rh = new RetailHelper(this._viewModel);
            this.msh = new MSGHelper();
            this.wpHeader.DataContext = this._headerData;
            this.dgBody.ItemsSource = this._bodyDataSource;
            // Quantity, size and rate are copied before AddingSizesToBody, because it reads all
            // three from the local header to build the rows.
            this._headerData.TotalQty = this._viewModel._headerData.TotalQty;
            this._headerData.SizeCommonmstData = this._viewModel._headerData.Size;
            this._headerData.Rate = this._viewModel._headerData.Rate;
            this.bodyDataList = new List<RPVDetailsBodyData>();
            this.AddingSizesToBody();
            this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(this.dgBody_LoadingRow);
            if (Constants.LoginUserOptions.EnableSalesRateRoundoffTo5And9InRetail)
            {
                this.spRoundSalesRate.Visibility = Visibility.Visible;
            }
            // For unique-key-on-purchase products, the unique-key option, the barcode entry and
            // the barcode column are shown; for other products they keep their markup visibility.
            if (this._viewModel._headerData.Product.IsSerialNoProduct.Equals((long) Convert.ToInt32(PrivoLia.BarcodeTypeId.UniquekeyEntryOnPurchase)))
            {
                this.spUniqueKey.Visibility = Visibility.Visible;
                this.spBarcode.Visibility = Visibility.Visible;
                this.dgtcBarcode.Visibility = Visibility.Visible;
            }
            // For this barcode type, unique keys are turned off and the checkbox is disabled, and
            // the per-unit rows are collapsed at once into one row that carries the full quantity.
            if (this._viewModel._headerData.Product.IsSerialNoProduct.Equals((long) Convert.ToInt32(PrivoLia.BarcodeTypeId.SaveToETCBarcodeTable)))
            {
                this._headerData.UniqueKey = 0;
                this.spUniqueKey.IsEnabled = false;
                this.UniqueKeyCheckBoxUnchecked();
                this.spUniqueKey.Visibility = Visibility.Visible;
                this.spBarcode.Visibility = Visibility.Visible;
                this.dgtcBarcode.Visibility = Visibility.Visible;
            }
            // This option hides the unique-key panel even when one of the barcode type checks
            // above has just shown it.
            if (Constants.LoginUserOptions.DoNotAllowDuplicateBarcode)
            {
                this.spUniqueKey.Visibility = Visibility.Collapsed;
            }
            if (this._viewModel._menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.RetailPurchase)))
            {
                this.GetRequiredForPurchaseRateColumn();
            }
            this.txtSalesRate.LostFocus += new RoutedEventHandler(this.txtSalesRate_LostFocus);
            this.txtPurchaseRate.LostFocus += new RoutedEventHandler(this.txtPurchaseRate_LostFocus);
            this.txtMRP.LostFocus += new RoutedEventHandler(this.txtMRP_LostFocus);
            this.txtSDiscRate.LostFocus += new RoutedEventHandler(this.txtSDiscRate_LostFocus);
        }

        /// <summary>
        /// In purchase-return mode, leaving any of the four rate boxes pushes the header rates and
        /// margin down to every row; in other modes, rates reach the rows only through the
        /// recalculate button.
        /// </summary>
        private void txtSDiscRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.RetailPurchaseReturn)))
            {
                this.GetSaleRateAssigntoBody();
            }
        }

        private void txtMRP_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.RetailPurchaseReturn)))
            {
                this.GetSaleRateAssigntoBody();
            }
        }

        private void txtPurchaseRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.RetailPurchaseReturn)))
            {
                this.GetSaleRateAssigntoBody();
            }
        }

        private void txtSalesRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._menuItemId.Equals(Convert.ToInt32(LandevelEnums.MenuItemId.RetailPurchaseReturn)))
            {
                this.GetSaleRateAssigntoBody();
            }
        }

        /// <summary>
        /// Appends a CustomRun inline to the purchase rate label; the constructor calls this only
        /// for the retail purchase menu.
        /// </summary>
        private void GetRequiredForPurchaseRateColumn()
        {
            CustomRun item = new CustomRun();
            this.lblPurchaseRate.Inlines.Add(item);
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Adds one row per unit of TotalQty, each with quantity 1 and the header's size and rate.
        /// A fractional total rounds up: for TotalQty 2.5 the loop runs for 0, 1 and 2, giving 3
        /// rows. A total of zero or less gives no rows.
        /// </summary>
        private void AddingSizesToBody()
        {
            int num = 0;
            if (this._headerData.TotalQty > 0M)
            {
                while (num < this._headerData.TotalQty)
                {
                    RPVDetailsBodyData item = new RPVDetailsBodyData {
                        SizeCommonMstData = this._headerData.SizeCommonmstData,
                        Qty = 1M,
                        PurchaseRate = this._headerData.Rate
                    };
                    this._bodyDataSource.Add(item);
                    num++;
                }
            }
        }

        private void txtPurchaseRate_GotFocus(object sender, RoutedEventArgs e)
        {
            // Makes the box editable and selects its whole text, so typing replaces the current
            // rate instead of adding to it.
            TextBox box = sender as TextBox;
            box.IsReadOnly = false;
            box.SelectAll();
        }

        /// <summary>
        /// Does the same as GotFocus for mouse clicks, which take capture when the box already has
        /// focus.
        /// </summary>
        private void txtPurchaseRate_GotMouseCapture(object sender, MouseEventArgs e)
        {
            TextBox box = sender as TextBox;
            box.IsReadOnly = false;
            box.SelectAll();
        }

        /// <summary>
        /// Runs only when the view model's own body collection has entries, then copies the
        /// header's purchase rate, discounts, sales rate and MRP to every row of this grid.
        /// </summary>
        public void GetSaleRateAssigntoBody()
        {
            if (this._viewModel._bodyDataSource.Count > 0)
            {
                foreach (RPVDetailsBodyData data in this._bodyDataSource)
                {
                    data.PurchaseRate = this._headerData.Rate;
                    data.PDiscRate = this._headerData.DiscRate;
                    data.SalesRate = this._headerData.SalesRate;
                    data.SDiscRate = this._headerData.SDiscRate;
                    data.MRP = this._headerData.MRP;
                    // Margin is a percentage of the purchase rate: purchase 80 and sales 100 give
                    // (100 - 80) / 80 * 100 = 25. A zero purchase rate would divide by zero, and a
                    // sales rate of zero or less is skipped; in either case the row keeps its
                    // previous margin.
                    if ((data.PurchaseRate != 0M) && (data.SalesRate > 0M))
                    {
                        data.Margin = ((data.SalesRate - data.PurchaseRate) / data.PurchaseRate) * 100M;
                    }
                }
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Counts rows that already have a barcode. When that count reaches TotalQty there is
            // nothing left to scan.
            List<RPVDetailsBodyData> list = (from x in this._bodyDataSource
                where x.Barcode != string.Empty
                select x).ToList<RPVDetailsBodyData>();
            // Matching lines already posted to the voucher. A barcode used there is rejected, so
            // the same barcode cannot be added twice.
            List<RetailPurchaseVouchersBodyData> list2 = (from x in this._viewModel._retailPurchaseVouchersProductsBodyDataSource
                where x.BarcodeNumber.Equals(this._headerData.BarcodeNumber)
                select x).ToList<RetailPurchaseVouchersBodyData>();
            if (list == null || (decimal) list.Count == this._headerData.TotalQty)
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Info, "All Barcode's Are Scanned");
                this._headerData.BarcodeNumber = string.Empty;
                this.txtBarcodeNo.Focus();
            }
            else if (list2.Count.Equals(0))
            {
                this.AddButtonClickProcess();
            }
            else
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Info, "Barcode Already Scanned");
                this._headerData.BarcodeNumber = string.Empty;
                this.txtBarcodeNo.Focus();
            }
        }

        /// <summary>
        /// With unique keys on, each scan fills only the first row whose barcode is empty; num
        /// stops any later empty row from also being filled. A barcode already present in the grid
        /// is refused. With unique keys off, every row gets the scanned barcode. In all cases the
        /// barcode box is then cleared and refocused for the next scan.
        /// </summary>
        private void AddButtonClickProcess()
        {
            int num = 0;
            if (!string.IsNullOrEmpty(this._headerData.BarcodeNumber.Trim()))
            {
                if (this._headerData.UniqueKey.Equals(1))
                {
                    List<RPVDetailsBodyData> list2 = (from x in this._bodyDataSource
                        where x.Barcode.Equals(this._headerData.BarcodeNumber.Trim())
                        select x).ToList<RPVDetailsBodyData>();
                    if (list2 != null && list2.Count == 0)
                    {
                        foreach (RPVDetailsBodyData data in this._bodyDataSource)
                        {
                            if ((num == 0) && string.IsNullOrEmpty(data.Barcode))
                            {
                                data.Barcode = this._headerData.BarcodeNumber.Trim();
                                num++;
                            }
                        }
                    }
                    else
                    {
                        this.msh.MessageBox(LandevelEnums.MessageType.Info, "Barcode already exists.");
                    }
                }
                else
                {
                    foreach (RPVDetailsBodyData data2 in this._bodyDataSource)
                    {
                        data2.Barcode = this._headerData.BarcodeNumber.Trim();
                    }
                }
            }
            this.dgBody.ItemsSource = this._bodyDataSource;
            this._headerData.BarcodeNumber = string.Empty;
            this.txtBarcodeNo.Focus();
        }

        public void AddingData()
        {
            // Posts the grid to the view model. Rows with a quantity of zero or less are skipped,
            // and each remaining row becomes one voucher line.
            if ((this._bodyDataSource != null) && (this._bodyDataSource.Count > 0))
            {
                foreach (RPVDetailsBodyData data in this._bodyDataSource)
                {
                    if (data.Qty > 0M)
                    {
                        this.AssignValuesToDetailsDataTab(data);
                    }
                }
            }
        }

        /// <summary>
        /// Product attributes, unit and contra account come from the view model header, and VAT
        /// comes from the view model's body data. Size, quantity, rates, margin and barcode come
        /// from the row.
        /// </summary>
        private void AssignValuesToDetailsDataTab(RPVDetailsBodyData data)
        {
            RetailPurchaseVouchersBodyData item = new RetailPurchaseVouchersBodyData(this._viewModel) {
                Product = this._viewModel._headerData.Product,
                Unit = this._viewModel._headerData.Unit,
                Color = this._viewModel._headerData.Color,
                Brand = this._viewModel._headerData.Brand,
                Category = this._viewModel._headerData.Category,
                Type = this._viewModel._headerData.Type,
                Variant = this._viewModel._headerData.Variant,
                Style = this._viewModel._headerData.Style,
                StyleNo = this._viewModel._headerData.StyleNo,
                PartNo2 = this._viewModel._headerData.PartNo2,
                SubCategory = this._viewModel._headerData.SubCategory,
                SubType = this._viewModel._headerData.SubType,
                SizeCommonmstData = data.SizeCommonMstData
            };
            item.Size.BaseData = data.SizeCommonMstData;
            item.Qty = data.Qty;
            item.Rate = data.PurchaseRate;
            item.MRP = data.MRP;
            // The purchase rate text is worked out from the row's purchase rate by RetailHelper.
            item.PurchaseRateText = this.rh.GetPurchaseRateTextByRate(item.Rate);
            item.VATAccountId = this._viewModel._bodyData.VATAccountId;
            item.VATRate = this._viewModel._bodyData.VATRate;
            item.DiscRate = data.PDiscRate;
            item.Margin = data.Margin;
            item.SalesRate = data.SalesRate;
            item.SDiscRate = data.SDiscRate;
            item.BarcodeNumber = data.Barcode;
            item.ContraAccount = this._viewModel._headerData.ContraAccount;
            // This second assignment replaces the row's sales discount set a few lines above, so
            // the line ends up with the header's sales discount.
            item.SDiscRate = this._headerData.SDiscRate;
            this._viewModel._retailPurchaseVouchersProductsBodyDataSource.Add(item);
        }

        /// <summary>
        /// Passes only when the grid has at least one row and the header sales rate is above zero.
        /// </summary>
        public bool SaleRateValidation()
        {
            if (((this._bodyDataSource != null) && (this._bodyDataSource.Count > 0)) && (this._headerData.SalesRate > 0M))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for an empty grid. For barcode types other than Normal, the row quantities
        /// must add up exactly to TotalQty. For Normal products, at least one row must also have a
        /// barcode, and those barcoded rows alone must add up to TotalQty. For example, TotalQty 3
        /// spread over three rows, only two of them barcoded, fails.
        /// </summary>
        public bool QtyValidation(ItemMstData product)
        {
            if ((this._bodyDataSource != null) && (this._bodyDataSource.Count > 0))
            {
                if (!product.IsSerialNoProduct.Equals((long) Convert.ToInt32(PrivoLia.BarcodeTypeId.Normal)))
                {
                    decimal num = this._bodyDataSource.Sum<RPVDetailsBodyData>(x => x.Qty);
                    if ((num == this._headerData.TotalQty) && (this._bodyDataSource.Sum<RPVDetailsBodyData>(x => x.Qty) == this._headerData.TotalQty))
                    {
                        return true;
                    }
                }
                else
                {
                    List<RPVDetailsBodyData> list = (from x in this._bodyDataSource
                        where x.Barcode != string.Empty
                        select x).ToList<RPVDetailsBodyData>();
                    decimal num2 = this._bodyDataSource.Sum<RPVDetailsBodyData>(x => x.Qty);
                    if ((list != null) && (list.Count > 0))
                    {
                        if ((num2 == this._headerData.TotalQty) && (list.Sum<RPVDetailsBodyData>(x => x.Qty) == this._headerData.TotalQty))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false only for unique-key-on-purchase products that still have a row with an
        /// empty barcode; an empty grid, or any other barcode type, returns true.
        /// </summary>
        public bool CheckBarcodeExistorNot(ItemMstData product)
        {
            if ((this._bodyDataSource != null) && (this._bodyDataSource.Count > 0))
            {
                if (product.IsSerialNoProduct.Equals((long) Convert.ToInt32(PrivoLia.BarcodeTypeId.UniquekeyEntryOnPurchase)))
                {
                    List<RPVDetailsBodyData> list = (from x in this._bodyDataSource
                        where x.Barcode == string.Empty
                        select x).ToList<RPVDetailsBodyData>();
                    if ((list != null) && (list.Count > 0))
                    {
                        return false;
                    }
                }
                return true;
            }
            return true;
        }

        public void ClearingValues()
        {
            // Resets the view model's product, size and total quantity so that the next product
            // entry starts empty.
            this._viewModel._headerData.Product = null;
            this._viewModel._headerData.Size = null;
            this._viewModel._headerData.TotalQty = 0M;
        }

        /// <summary>
        /// When both the header purchase rate and sales rate are above zero, the header values and
        /// the margin are applied to every row, so the division below has a non-zero divisor.
        /// Otherwise purchase rate, sales rate, margin and both discounts are zeroed on every row,
        /// and MRP is left as it is.
        /// </summary>
        private void btnRecalculateMargin_Click(object sender, RoutedEventArgs e)
        {
            if ((this._headerData.Rate > 0M) && (this._headerData.SalesRate > 0M))
            {
                this.rMarginClick = true;
                foreach (RPVDetailsBodyData data in this._bodyDataSource)
                {
                    data.PurchaseRate = this._headerData.Rate;
                    data.PDiscRate = this._headerData.DiscRate;
                    data.SalesRate = this._headerData.SalesRate;
                    data.SDiscRate = this._headerData.SDiscRate;
                    data.MRP = this._headerData.MRP;
                    data.Margin = ((data.SalesRate - data.PurchaseRate) / data.PurchaseRate) * 100M;
                }
            }
            else
            {
                foreach (RPVDetailsBodyData data2 in this._bodyDataSource)
                {
                    data2.PurchaseRate = 0M;
                    data2.SalesRate = 0M;
                    data2.Margin = 0M;
                    data2.PDiscRate = 0M;
                    data2.SDiscRate = 0M;
                }
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // The row to delete is the item of the grid's current cell, after the user confirms.
            DataGridCellInfo currentCell = this.dgBody.CurrentCell;
            if (this._bodyDataSource.Count != 0)
            {
                RPVDetailsBodyData data = this.dgBody.CurrentCell.Item as RPVDetailsBodyData;
                if (this.msh.MessageBox(LandevelEnums.MessageType.Info, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    this._bodyDataSource.Remove(data);
                    // The header quantity is set to the number of remaining rows, and the row
                    // headers are renumbered so that they stay sequential after the removal.
                    this._headerData.Qty = this._bodyDataSource.Count;
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgBody, this._bodyDataSource.Count);
                    this.msh.MessageBox(LandevelEnums.MessageType.Info, "Row deleted successfully.");
                }
            }
            this.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// For every row, the sales rate is cut to its whole part and then moved to a nearby value
        /// ending in 5 or 9 by SetSalesRate. For example, 123.45 becomes "123", its last digit is
        /// '3', and the result is 125.
        /// </summary>
        private void btnRoundSalesRate_Click(object sender, RoutedEventArgs e)
        {
            if ((this._bodyDataSource != null) && (this._bodyDataSource.Count > 0))
            {
                foreach (RPVDetailsBodyData data in this._bodyDataSource)
                {
                    string wholePart = string.Empty;
                    // A rate with no '.' in its text is taken whole as it is.
                    string rateText = Convert.ToString(Convert.ToDecimal(data.SalesRate));
                    List<char> points = (from x in rateText
                        where x.Equals('.')
                        select x).ToList<char>();
                    if ((points != null) && (points.Count > 0))
                    {
                        wholePart = rateText.Remove(rateText.IndexOf('.'));
                    }
                    else
                    {
                        wholePart = rateText;
                    }
                    char lastDigit = wholePart.Last<char>();
                    data.SalesRate = this.SetSalesRate(lastDigit, Convert.ToDecimal(wholePart));
                }
            }
        }

        /// <summary>
        /// Maps the last digit to an offset so that the result ends in 5 or 9. Digits 0, 1 and 2
        /// move down to the 9 below (120 becomes 119). Digits 3 and 4 move up to 5, and 6 and 7
        /// move down to 5. Digit 8 moves up to 9, and 5 and 9 stay the same. Any character that is
        /// not a digit returns 0.
        /// </summary>
        private decimal SetSalesRate(char digit, decimal salesRate)
        {
            decimal num = 0M;
            switch (digit)
            {
                case '0':
                    return (salesRate - 1M);

                case '1':
                    return (salesRate - 2M);

                case '2':
                    return (salesRate - 3M);

                case '3':
                    return (salesRate + 2M);

                case '4':
                    return (salesRate + 1M);

                case '5':
                    return (salesRate + 0M);

                case '6':
                    return (salesRate - 1M);

                case '7':
                    return (salesRate - 2M);

                case '8':
                    return (salesRate + 1M);

                case '9':
                    return (salesRate + 0M);
            }
            return num;
        }

        /// <summary>
        /// Restores the per-unit rows saved when they were merged, as a new collection, and then
        /// clears every barcode and sets each quantity back to 1. If no snapshot exists, the
        /// current rows are reset in place.
        /// </summary>
        private void chbxUniqueKey_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.bodyDataList != null) && (this.bodyDataList.Count > 0))
            {
                this._bodyDataSource.Clear();
                this._bodyDataSource = new ObservableCollection<RPVDetailsBodyData>(this.bodyDataList.Cast<RPVDetailsBodyData>());
            }
            foreach (RPVDetailsBodyData data in this._bodyDataSource)
            {
                data.Barcode = string.Empty;
                data.Qty = 1M;
            }
            // The collection instance may have been replaced above, so the grid must be pointed at
            // it again.
            this.dgBody.ItemsSource = this._bodyDataSource;
        }

        private void chbxUniqueKey_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UniqueKeyCheckBoxUnchecked();
        }

        /// <summary>
        /// Saves the current rows to bodyDataList, then shows only the first row, holding the
        /// header barcode and the total of all quantities. That row object is also kept in the
        /// snapshot, so its quantity is reset to 1 when the rows are restored. This needs at least
        /// one row to be present.
        /// </summary>
        private void UniqueKeyCheckBoxUnchecked()
        {
            this.bodyDataList = this._bodyDataSource.ToList<RPVDetailsBodyData>();
            this._bodyDataSource.Clear();
            RPVDetailsBodyData item = this.bodyDataList[0];
            item.Barcode = this._headerData.BarcodeNumber;
            item.Qty = this.bodyDataList.Sum<RPVDetailsBodyData>(x => x.Qty);
            this._bodyDataSource.Add(item);
        }

        /// <summary>
        /// Pressing Enter with text in the barcode box runs the same checks as the Add button: the
        /// grid is full, the barcode was already posted to the voucher, or the barcode is accepted.
        /// </summary>
        private void txtBarcodeNo_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Return) && !string.IsNullOrEmpty(this.txtBarcodeNo.Text))
            {
                List<RPVDetailsBodyData> list = (from x in this._bodyDataSource
                    where x.Barcode != string.Empty
                    select x).ToList<RPVDetailsBodyData>();
                List<RetailPurchaseVouchersBodyData> list2 = (from x in this._viewModel._retailPurchaseVouchersProductsBodyDataSource
                    where x.BarcodeNumber.Equals(this._headerData.BarcodeNumber)
                    select x).ToList<RetailPurchaseVouchersBodyData>();
                if (list != null && (decimal) list.Count != this._headerData.TotalQty)
                {
                    if (list2.Count.Equals(0))
                    {
                        this.AddButtonClickProcess();
                    }
                    else
                    {
                        this.msh.MessageBox(LandevelEnums.MessageType.Info, "Barcode Already Scanned");
                        this._headerData.BarcodeNumber = string.Empty;
                        this.txtBarcodeNo.Focus();
                    }
                }
                else
                {
                    this.msh.MessageBox(LandevelEnums.MessageType.Info, "All Barcode's Are Scanned");
                    this._headerData.BarcodeNumber = string.Empty;
                    this.txtBarcodeNo.Focus();
                }
            }
        }

        private void txtMRP_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void txtMRP_GotMouseCapture(object sender, MouseEventArgs e)
        {
        }
    }
}
