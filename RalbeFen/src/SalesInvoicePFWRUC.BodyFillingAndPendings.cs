/*
 * Turns pending-order XML into sales invoice body lines and keeps the grid, header and side
 * dialogs of the invoice screen in step with them. BodyFillingValuesForSI groups the XML rows by
 * BeatId into one body line per group, with size-wise quantities, allocation rows and barcode
 * strings under it, and keeps only lines whose balance is positive. Each line is stamped with its
 * pending type, so ClearTheFilledPendingData can later drop exactly the lines of one type.
 * DisableProductColorQtyOrNoofPacksColumns then locks or unlocks cells row by row. The button
 * handlers open modal dialogs for charges, payments, sales history and deletion, and copy results
 * back into _viewModel only when OK is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PrivoLia;
using GarlaRex;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.TreeList;

using TalleTor.Rules;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Helpers;
using ZendaVan;
using GarlaRex.Helpers;
using System.Windows.Media;
using TalleTor;
using Newtonsoft.Json;

namespace RalbeFen
{
    public partial class SalesInvoicePFWRUC : UserControl,ITransaction
    {
        /// <summary>
        /// Each distinct BeatId becomes one body line; elements without a BeatId are ignored.
        /// Line-level values come from the first element of the group, and quantities come from all
        /// of its elements. For example, three elements with BeatId 7 (size 1 Qty 5, size 1 Qty 3,
        /// size 2 Qty 4) give one line with two size entries of 8 and 4, three allocation rows, and
        /// Qty 12. ProductId, UnitId, ColorId, ContraAccountId, CF, Rate, DiscRate, ExecutiveId and
        /// LineInfo are read from the first element without a presence check, so that element must
        /// carry them.
        /// </summary>
        public void BodyFillingValuesForSI(XElement productsXEle, LandevelEnums.PendingType pendingType)
        {
            // Distinct keeps the first-seen order of the beat ids, so body lines are added in the
            // order their groups first appear in the XML.
            List<string> beatIDS = productsXEle.Elements().Where(x => (XAttribute)x.Attribute("BeatId") != null).Select(x => (string)x.Attribute("BeatId").Value).Distinct().ToList();
            if (beatIDS != null && beatIDS.Count > 0)
            {
                foreach (string beatid in beatIDS)
                {
                    List<XElement> bodyList = productsXEle.Elements().Where(x => (XAttribute)x.Attribute("BeatId") != null && x.Attribute("BeatId").Value.Equals(beatid)).ToList();
                    if (bodyList != null && bodyList.Count > 0)
                    {
                        ProductionFENTAZASalesBodyData sisData = new ProductionFENTAZASalesBodyData(_viewModel);

                        // The in-memory ProductList is tried first; the database lookup below runs
                        // only when no cached product has that id.
                        List<CommonMstData> prdlst = _viewModel.ProductList.Where(x => x.Id.Equals(Convert.ToInt64(bodyList[0].Attribute("ProductId").Value))).ToList();
                        if (prdlst != null && prdlst.Count > 0)
                        {
                            sisData.Product = prdlst[0];
                        }
                        else
                        {
                            sisData.Product = lh.GetMasterDataFromDataBaseUsingMstId(bodyList[0].Attribute("ProductId").Value);
                        }
                        sisData.Description = sisData.Product.Description;
                        sisData.ProductGroup = sisData.Product.Group.Name;
                        sisData.Unit = lh.GetCommonMstData(bodyList[0].Attribute("UnitId").Value);
                        sisData.Color = lh.GetCommonMstData(bodyList[0].Attribute("ColorId").Value);
                        sisData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(bodyList[0].Attribute("ContraAccountId").Value);
                        // An Id of 0 means no account was resolved for the given id, so the
                        // header's contra account is used for the line.
                        if (sisData.ContraAccount.Id == 0)
                        {
                            sisData.ContraAccount = _viewModel._headerData.ContraAccount;
                        }

                        // The pending type stored here is the key ClearTheFilledPendingData uses
                        // to remove these lines when the same pending type is filled again.
                        sisData.PendingTypeId = Convert.ToInt32(pendingType);
                        sisData.CF = Convert.ToDecimal(bodyList[0].Attribute("CF").Value);

                        
                        if (bodyList[0].Attribute("IsPacksWiseOrder") != null)
                             sisData.IsPacksWiseOrder = Convert.ToInt64(bodyList[0].Attribute("IsPacksWiseOrder").Value);
                        
                        if (bodyList[0].Attribute("SalesOrderTransId") != null)
                            sisData.SalesOrderTransId = Convert.ToInt64(bodyList[0].Attribute("SalesOrderTransId").Value);
                        // Pending order voucher number, date and reference bill fields are copied
                        // only for way orders; other pending types leave them unset.
                        if (pendingType.Equals(LandevelEnums.PendingType.WayOrder))
                        {
                            
                            if (bodyList[0].Attribute("PendingVNo") != null)
                                sisData.PendingOrderVNo = bodyList[0].Attribute("PendingVNo").Value;
                            if (bodyList[0].Attribute("PendingVNoDate") != null)
                                sisData.PendingOrderDate = bodyList[0].Attribute("PendingVNoDate").Value ;
                            if (bodyList[0].Attribute("RefBillNo") != null)
                                sisData.PendingOrderRefBillNo = bodyList[0].Attribute("RefBillNo").Value;
                            if (bodyList[0].Attribute("RefBillDate") != null)
                                sisData.PendingOrderRefBillDate = bodyList[0].Attribute("RefBillDate").Value;
                        }
                        if (bodyList[0].Attribute("WOVNo") != null)
                            sisData.WOVNo = bodyList[0].Attribute("WOVNo").Value;

                        if (bodyList[0].Attribute("RouteId") != null)
                            sisData.SizeSet = lh.GetCommonMstData(bodyList[0].Attribute("RouteId").Value);
                        /*Getting Pending Balance Qty*/
                        List<long> lstSizes = bodyList.Where(x => (XAttribute)x.Attribute("SizeId") != null).Select(x => Convert.ToInt64(x.Attribute("SizeId").Value)).Distinct().ToList();
                        if (lstSizes != null && lstSizes.Count > 0)
                        {
                            sisData.PendingQty = decimal.Zero;    
                            sisData.PendingBalanceQty = decimal.Zero;   
                            foreach (long size in lstSizes)
                            {
                                List<XElement> subList = bodyList.Where(x => (XAttribute)x.Attribute("SizeId") != null && x.Attribute("SizeId").Value.Equals(size.ToString())).ToList();
                                if (subList != null && subList.Count > 0)
                                {
                                    // Only the first element of each size contributes PendingQty.
                                    // If two allocation rows of size 1 each carry PendingQty 10,
                                    // the line's PendingQty grows by 10, not 20.
                                    if (subList[0].Attribute("PendingQty") != null)
                                    {
                                        sisData.PendingQty = sisData.PendingQty + Convert.ToDecimal(subList[0].Attribute("PendingQty").Value);
                                    }
                                    ProductsSizeWiseQtyData spq = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                    spq.Size = lh.GetCommonMstData(subList[0].Attribute("SizeId").Value);
                                    if (subList[0].Attribute("PendingId") != null)
                                        spq.PendingId = Convert.ToInt64(subList[0].Attribute("PendingId").Value);
                                    if (subList[0].Attribute("PendingQty") != null)
                                        spq.PendingQty = Convert.ToDecimal(subList[0].Attribute("PendingQty").Value);
                                    // The presence check looks only at the first element, but the
                                    // Sum reads Qty from every element of the size, so all of them
                                    // must carry it. Qty 5 and 3 give PendingBalQty 8.
                                    if (subList[0].Attribute("Qty") != null)
                                        spq.PendingBalQty = subList.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));
                                    // A size whose summed Qty is zero or negative gets no entry in
                                    // SizesDataSource, so it adds nothing to the line's quantity.
                                    if (spq.PendingBalQty > decimal.Zero)
                                    {
                                        // Every element of the size becomes one allocation row,
                                        // describing where stock is held (branch, location, bin)
                                        // and its planning and sales-order references.
                                        foreach (XElement dr in subList)
                                        {
                                            ProductionFENTAZAProductsBalancesData _bal = new ProductionFENTAZAProductsBalancesData();
                                            if (dr.Attribute("BranchId") != null)
                                                _bal.Branch = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute("BranchId").Value);
                                            if (dr.Attribute("LocationId") != null)
                                                _bal.Location = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute("LocationId").Value);
                                            if (dr.Attribute("BinId") != null)
                                                _bal.StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute("BinId").Value);
                                            if (dr.Attribute("ProductId") != null)
                                                _bal.Product = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute("ProductId").Value);
                                            if (dr.Attribute("Qty") != null)
                                                _bal.Qty = Convert.ToDecimal(dr.Attribute("Qty").Value);
                                            if (dr.Attribute("ColorId") != null)
                                                _bal.Color = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute("ColorId").Value);
                                            if (dr.Attribute("SizeId") != null)
                                                _bal.Size = lh.GetMasterDataFromDataBaseUsingMstId(dr.Attribute("SizeId").Value);

                                            if (dr.Attribute("PlanningVNo") != null)
                                                _bal.PlanningVNo = dr.Attribute("PlanningVNo").Value;

                                            if (dr.Attribute("SOVNo") != null)
                                                _bal.SOVNo = dr.Attribute("SOVNo").Value;

                                            if (dr.Attribute("PlanningPendingId") != null)
                                                _bal.PlanningPendingId = Convert.ToInt64(dr.Attribute("PlanningPendingId").Value);

                                            if (dr.Attribute("SalesOrderTransId") != null)
                                                _bal.SalesOrderTransId = Convert.ToInt64(dr.Attribute("SalesOrderTransId").Value);

                                            
                                                // The whole quantity of the row starts out
                                                // allocated; AllocatedQty always equals Qty at this
                                                // point.
                                                _bal.AllocatedQty = _bal.Qty;
                                                // Only child elements with a Barcode attribute
                                                // become barcode records. Qty and BalanceQty both
                                                // start at the child's Qty, so every barcode begins
                                                // fully unconsumed.
                                                foreach (XElement qXEle in dr.Elements())
                                                {
                                                    if (qXEle.Attribute("Barcode") != null)
                                                    {
                                                        ProductionFENTAZABarcodesData bod = new ProductionFENTAZABarcodesData();
                                                        bod.Barcode = qXEle.Attribute("Barcode").Value;
                                                        bod.Qty = Convert.ToDecimal(qXEle.Attribute("Qty").Value);
                                                        bod.BalanceQty = Convert.ToDecimal(qXEle.Attribute("Qty").Value);
                                                        _bal.BarcodesDataList.Add(bod);
                                                    }
                                                }
                                                // Joins the barcodes into one comma-separated
                                                // string. A single barcode is stored as is.
                                                // Otherwise every barcode except the one equal to
                                                // the last list entry gets a trailing comma, so X,
                                                // Y, Z becomes "X,Y,Z".
                                                foreach (ProductionFENTAZABarcodesData bd in _bal.BarcodesDataList)
                                                {
                                                    if (_bal.BarcodesDataList != null && _bal.BarcodesDataList.Count == 1)
                                                    {
                                                        _bal.Barcode = bd.Barcode;
                                                    }
                                                    else
                                                    {
                                                        if (!bd.Equals(_bal.BarcodesDataList[_bal.BarcodesDataList.Count - 1]))
                                                            _bal.Barcode = _bal.Barcode + bd.Barcode + ",";
                                                        else
                                                            _bal.Barcode = _bal.Barcode + bd.Barcode;
                                                    }
                                                }
                                                spq.AllocationDataSource.Add(_bal);
                                        }
                                        // The size's quantity is the sum of its allocation rows.
                                        // When every element carries Qty, this equals
                                        // PendingBalQty (8 in the example).
                                        spq.Qty = spq.AllocationDataSource.Sum(x=>x.Qty);
                                        sisData.SizesDataSource.Add(spq);
                                    }
                                }
                            }
                        }

                        // Pack figures are taken from the first element of the group only.
                        if (bodyList[0].Attribute("PendingPacks") != null)
                        {
                            sisData.PendingPacks = Convert.ToDecimal(bodyList[0].Attribute("PendingPacks").Value);
                        }
                        if (bodyList[0].Attribute("PendingBalancePacks") != null)
                        {
                            sisData.PendingBalancePacks = Convert.ToDecimal(bodyList[0].Attribute("PendingBalancePacks").Value);
                            // The number of packs to invoice defaults to the remaining pending
                            // packs.
                            sisData.NoofPacks = Convert.ToDecimal(bodyList[0].Attribute("PendingBalancePacks").Value);
                        }
                        
                        // The line balance is the sum of the size quantities (8 + 4 = 12 in the
                        // example). A positive balance also becomes the invoiced Qty and
                        // QtyInBase.
                        sisData.PendingBalanceQty = sisData.SizesDataSource.Sum(x => x.Qty);
                        if (sisData.PendingBalanceQty > decimal.Zero)
                        {
                            sisData.Qty = sisData.SizesDataSource.Sum(x => x.Qty);
                            sisData.QtyInBase = sisData.SizesDataSource.Sum(x => x.Qty);
                        }

                        sisData.Rate = Convert.ToDecimal(bodyList[0].Attribute("Rate").Value);
                        sisData.DiscRate = Convert.ToDecimal(bodyList[0].Attribute("DiscRate").Value);
                        // Disc, GrossMinusDisc and AssVal are summed over all elements of the
                        // group, skipping those that lack the attribute, while Rate and DiscRate
                        // come from the first element only.
                        sisData.Disc = bodyList.Where(x => (XAttribute)x.Attribute("Disc") != null).Sum(x => Convert.ToDecimal(x.Attribute("Disc").Value));
                        sisData.GrossMinusDisc = bodyList.Where(x => (XAttribute)x.Attribute("GrossMinusDisc") != null).Sum(x => Convert.ToDecimal(x.Attribute("GrossMinusDisc").Value));
                        sisData.AssVal = bodyList.Where(x => (XAttribute)x.Attribute("AssVal") != null).Sum(x => Convert.ToDecimal(x.Attribute("AssVal").Value));
                        if (bodyList[0].Attribute("VATRate") != null)
                        {
                            sisData.VATRate = Convert.ToDecimal(bodyList[0].Attribute("VATRate").Value);
                        }
                        if (bodyList[0].Attribute("CSTRate") != null)
                        {
                            sisData.CSTRate = Convert.ToDecimal(bodyList[0].Attribute("CSTRate").Value);
                        }

                        sisData.Executive = lh.GetCommonMstData(bodyList[0].Attribute("ExecutiveId").Value);
                        sisData.LineInfo = bodyList[0].Attribute("LineInfo").Value;
                        // Lines with no positive balance are dropped after all their lookups are
                        // done, so a group of zero-quantity rows adds nothing to the grid.
                        if(sisData.PendingBalanceQty>decimal.Zero)
                            _viewModel._bodyDataSource.Add(sisData);
                    }

                    
                }
            }
        }


        /// <summary>
        /// Keeps every line whose pending type differs, and assigns a new collection object instead
        /// of removing items from the existing one.
        /// </summary>
        private void ClearTheFilledPendingData(int pendingTypeId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<ProductionFENTAZASalesBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingTypeId.Equals(pendingTypeId)).ToList());
        }

        /// <summary>
        /// Pending references are copied to the header only when the session approval value is 1 or
        /// 2, and always from the first body line. An empty body leaves the header unchanged.
        /// </summary>
        private void SetPendingHeaderFieldsData()
        {
            if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2)
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    _viewModel._headerData.PendingOrderVNo = _viewModel._bodyDataSource[0].PendingOrderVNo;
                    _viewModel._headerData.PendingOrderDate = _viewModel._bodyDataSource[0].PendingOrderDate;
                    _viewModel._headerData.PendingVNo = _viewModel._bodyDataSource[0].PendingVNo;
                    _viewModel._headerData.PendingDate = _viewModel._bodyDataSource[0].PendingDate;
                }
            } 
        }

        /// <summary>
        /// Only enables or disables realized grid cells; no data column is made read-only. When
        /// isPending is set, Product and Color are locked, and a line with IsPacksWiseOrder 1 locks
        /// Qty and unlocks NoofPacks; any other line has NoofPacks cleared and locked and Qty
        /// unlocked. When isPending is not set, only NoofPacks is cleared and locked.
        /// </summary>
        private void DisableProductColorQtyOrNoofPacksColumns(bool isPending)
        {
            foreach (ProductionFENTAZASalesBodyData dr in _viewModel._bodyDataSource)
            {
                int Index = _viewModel._bodyDataSource.IndexOf(dr);
                if (Index < _viewModel._bodyDataSource.Count())
                {
                    // With row virtualization a row off screen may have no container yet. The
                    // layout is updated and the row is scrolled into view before the container is
                    // requested again.
                    var row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(Index);
                    if (row == null)
                    {
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[Index]);
                        row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(Index);
                    }
                    if (row != null)
                    {

                        // The cells presenter lives inside the row's template. If the row has not
                        // been rendered, scrolling to its first column is tried once before giving
                        // up on that row.
                        DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        if (presenter == null)
                        {
                            dgBody.ScrollIntoView(Index, dgBody.Columns[0]);
                            presenter = GetVisualChild<DataGridCellsPresenter>(row);
                        }
                        if (presenter != null)
                        {
                            
                            if (presenter.Items != null)
                            {
                                // l_index collects the columns to disable and g_index the columns
                                // to enable. Both hold column positions found by IndexOf in
                                // dgBody.Columns, which are then used as cell indexes in the
                                // presenter.
                                List<int> l_index = new List<int>();
                                List<int> g_index = new List<int>();
                               
                                if (isPending)
                                {
                                    l_index.Add(dgBody.Columns.IndexOf(dgtmpProduct));
                                    l_index.Add(dgBody.Columns.IndexOf(dgtmpColor));
                                    if (dr.IsPacksWiseOrder == 1)
                                    {
                                        l_index.Add(dgBody.Columns.IndexOf(dgtcQty));
                                        g_index.Add(dgBody.Columns.IndexOf(dgtcNoofPacks));
                                    }
                                    else
                                    {
                                        // NoofPacks is zeroed on the data item itself, so the
                                        // change stays in the body line and does not depend on the
                                        // cell being realized.
                                        dr.NoofPacks = decimal.Zero;
                                        l_index.Add(dgBody.Columns.IndexOf(dgtcNoofPacks));
                                        g_index.Add(dgBody.Columns.IndexOf(dgtcQty));
                                    }
                                }
                                else
                                { 
                                    dr.NoofPacks = decimal.Zero;
                                    l_index.Add(dgBody.Columns.IndexOf(dgtcNoofPacks));
                                }
                                foreach (int ind in l_index)
                                {
                                    DataGridCell child = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(ind);
                                    if (child != null)
                                    {
                                        child.IsEnabled = false;
                                    }
                                }
                                foreach (int ind in g_index)
                                {
                                    DataGridCell child = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(ind);
                                    if (child != null)
                                    {
                                        child.IsEnabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search of the visual tree. Each child is tested, then its whole
        /// subtree is searched before the next sibling, and the first match is returned. If nothing
        /// matches or the parent has no children, default(T), which is null for these reference
        /// types, is returned.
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
        /// Opens the charges and deductions dialog with the header's exchange rate, date and tax
        /// class. Existing entries are handed over as the same collection object. ItemsSource is
        /// set to null first so the grid rebinds to that collection.
        /// </summary>
        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC cduc = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2");

            GarlaRex.ControlFactory.CustomWindow cwin = new GarlaRex.ControlFactory.CustomWindow(cduc, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                cduc._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                cduc.dgBody.ItemsSource = null;
                cduc.dgBody.ItemsSource = cduc._chargesDeductionDataSource;
            }
            cwin.ShowDialog();
            // The dialog's collection is adopted only when it validates. The summary is
            // recalculated on every OK, whether or not validation passed.
            if (cwin.OKClicked)
            {
                if (cduc.Validation())
                {
                    _viewModel._chargesDeductionDataSource = cduc._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }

        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            GetSalesHistoryData();
        }

        /// <summary>
        /// Branch, Party and Location must all be set, and Branch and Party must have positive ids;
        /// Location is only checked for null. When the current cell is not a body line, nothing
        /// happens and no message is shown.
        /// </summary>
        private void GetSalesHistoryData()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null && _viewModel._headerData.Location != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0)
                {
                    var cell = dgBody.CurrentCell;
                    ProductionFENTAZASalesBodyData pdata = dgBody.CurrentCell.Item as ProductionFENTAZASalesBodyData;
                    if (pdata != null)
                    {
                        if (pdata.Product != null && pdata.Product.Id > 0)
                        {

                            // The request is a ReportData element with one Options child carrying
                            // menu item, branch, party account and product ids, passed to the
                            // show-history stored procedure as report view data.
                            XElement xEle = new XElement("ReportData",
                                new XElement("Options", new XAttribute("MenuItemId", _fmData.MenuItemId.ToString()),
                                    new XAttribute("BranchId", _viewModel._headerData.Branch.Id.ToString()), new XAttribute("AccountId", _viewModel._headerData.Party.Id.ToString()), new XAttribute("ProductId", pdata.Product.Id.ToString())
                                    ));
                            string data = dch.GetResultFromDataBase(LandevelEnums.SPName.UspShowHistory.ToString(), xEle, LandevelEnums.TransType.ReportViewData.ToString());
                            // A null or empty result means no history, and a message is shown.
                            // Otherwise the result is parsed as XML and shown in a modal history
                            // window preset with the branch and product.
                            if (!string.IsNullOrEmpty(data))
                            {
                                XElement retEle = XElement.Parse(data);
                                Transactions.PurchaseHistory _history = new Transactions.PurchaseHistory(retEle, this._fmData.MenuItemId, "Sales History");
                                _history._viewModel._headerData.Branch = _viewModel._headerData.Branch;
                                _history._viewModel._headerData.Product = pdata.Product;
                                _history.cwin.ShowDialog();
                            }
                            else
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Confirmation, "There is no History for this Product.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Confirmation, "Please Select Product.");
                        }
                    }

                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Confirmation, "Please Select Branch and Party.");
                }
            }
        }

        /// <summary>
        /// Returns 1 whatever the outcome of the delete dialog and deletion.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Asks for the voucher series and number to delete. Cancelling the window ends the process
        /// without any action.
        /// </summary>
        private void DeleteMechanism()
        {
            GarlaRex.NewDeleteTransactionWindow txtNoWindow = new GarlaRex.NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, this._fmData);
            txtNoWindow.txtVoucherNo.Focus();
            txtNoWindow.cwin.ShowDialog();
            if (txtNoWindow.cwin.OKClicked)
            {
                DeleteMechanism(txtNoWindow.VoucherSeries, txtNoWindow.VoucherNo);
            }
        }

        /// <summary>
        /// A missing series or a number of zero or less reopens the prompt. A valid voucher is
        /// deleted only when no pendings raised from it have been executed. A deletion result of 3
        /// reopens the prompt; any other result refreshes the screen.
        /// </summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, this._fmData.MenuItemId))
                {
                    int pexecutedStatusCount = ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, this._fmData.MenuItemId);
                    if (pexecutedStatusCount == 0)
                    {
                        int val = ch.TransactionsDeletionProcess(this._fmData, deleteVoucherSeries, deleteVoucherNo, LandevelEnums.SPName.UspDeleteProductionFENTAZASalesById.ToString());
                        if (val == 3) { DeleteMechanism(); }
                        else { RefreshTransaction(); }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Confirmation, "Transaction '" + deleteVoucherSeries + " " + deleteVoucherNo.ToString() + "' can not be deleted \n because of pendings executed.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Confirmation, "Transaction '" + deleteVoucherSeries + " " + deleteVoucherNo.ToString() + "' can not be edited. \n because of Pendings executed.");
                }
            }
            else
                DeleteMechanism();
        }

        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Same pattern as charges: existing payments are handed to the dialog as the same
        /// collection, adopted back only if they validate, and the payments summary is recalculated
        /// on every OK.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC pduc = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                pduc._paymentsDataSource = _viewModel._paymentsDataSource;
                pduc.dgBody.ItemsSource = pduc._paymentsDataSource;
            }
            pduc.cwin.ShowDialog();
            if (pduc.cwin.OKClicked)
            {
                if (pduc.Validation())
                {
                    _viewModel._paymentsDataSource = pduc._paymentsDataSource;
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }


        /// <summary>
        /// Delegates to DoBillsAdjustmentProcess; the handler itself adds no checks.
        /// </summary>
        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }
    }
}
