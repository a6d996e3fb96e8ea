/*
 * Loads pending order vouchers into the invoice body through two flows that share the view model's
 * body rows, the sizeAndQtysList map and the ordersDataFilled flag. DoPendingProcess checks
 * branch, party and currency, asks the MasterData procedure for pending vouchers, lets the user
 * pick vouchers in a modal window, then fills the body from the returned product XML and
 * recomputes pack-wise quantities with ReassignSizeWiseQtysOnPacksWiseOrder.
 * DoPendingsProcessWhileReallocation checks storage bin, party and currency, clears the body,
 * loads products for each picked order row, and then rebuilds the pack allocation of pack-wise
 * rows. The two public collection methods send an XML request through dch and map each returned
 * element's attributes into PendingsData items.
 */
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Media;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using GarlaRex;
using ValdaVio;
using FenlaTra;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesInvoicePFWRUC.xaml
    /// </summary>
    public partial class SalesInvoicePFWRUC : UserControl, ITransaction
    {
        /// <summary>
        /// Function to Create All PENDING TYPE OF Integer VALUES
        /// </summary>
        void DoPendingProcess(PendingType pendingType, int menuItemId)
        {
            // The checks are nested in the order branch, party, currency, and each id must be
            // positive. The first one that fails shows a message, focuses its combo box and ends
            // the method without querying anything.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();

                        // The request is a PendingsData root holding one Data child. That child
                        // carries all filters: menu item, branch, party as AccountId, currency,
                        // pending type and the header date in yyyyMMdd form.
                        XElement xeleForPendingsDataCollection = new XElement("PendingsData");
                        XElement requesXEle = new XElement("Data",
                            new XAttribute("MenuItemId", menuItemId),
                            new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                            new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                            new XAttribute("CurrencyId", _viewModel._headerData.Currency.Id),
                            new XAttribute("PendingTypeId", ((PendingType)pendingType).ToLong()),
                            new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));
                        xeleForPendingsDataCollection.Add(requesXEle);
                        // Returns an empty collection, never null, when the procedure returns
                        // nothing, so the Count test below decides between showing the window and
                        // showing the no-pendings message.
                        ObservableCollection<PendingsData> pendingsCollection = GetPendingsDataCollectionForMaterialReceipts(xeleForPendingsDataCollection, SPName.MasterData, TransType.PendingPOVouchers);
                        if (pendingsCollection.Count > 0)
                        {
                            Transactions.PendingsWindow pendingsWindow = new Transactions.PendingsWindow(pendingsCollection, pendingType.ToString(), true);
                            // ShowDialog blocks until the window closes, so SelectedVouchersList
                            // is read only after the user has finished choosing. If the user
                            // closes the window with nothing selected, the method ends silently.
                            pendingsWindow.cwin.ShowDialog();
                            if (pendingsWindow.SelectedVouchersList.Count > 0)
                            {
                                // The second request lists one VoucherData child per selected
                                // voucher number under a root that repeats the menu item and
                                // pending type. This lets the procedure return the products of all
                                // chosen vouchers in one call.
                                XElement xeleForProductsXElementByGivenPendingsXElement = new XElement("PendingVouchersData",
                                    new XAttribute("MenuItemId", menuItemId),
                                new XAttribute("PendingTypeId", ((PendingType)pendingType).ToLong()));
                                foreach (var voucherItem in pendingsWindow.SelectedVouchersList)
                                {
                                    XElement voucherItemXele = new XElement("VoucherData",
                                    new XAttribute("VoucherNo", voucherItem));
                                    xeleForProductsXElementByGivenPendingsXElement.Add(voucherItemXele);
                                }
                                XElement prodctsXEle = ph.GetProductsXElementByGivenPendingsXElement(xeleForProductsXElementByGivenPendingsXElement, SPName.MasterData, TransType.ProductsDataOnPurchasePendings);
                                if (prodctsXEle != null)
                                {
                                    // The body is filled first, then pack-wise quantities are
                                    // recomputed, and only then is the grid rebound and the footer
                                    // updated, so the grid and footer see the recomputed row
                                    // quantities.
                                    _viewModel.BodyFillingValuesForMRFromProduction(prodctsXEle, true, pendingType,true);
                                    ReassignSizeWiseQtysOnPacksWiseOrder();
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                                    _viewModel.UpdateFooterData();
                                    // This flow clears ordersDataFilled after loading orders. The
                                    // reallocation flow sets it to true.
                                    if (pendingType == PendingType.Orders)
                                    {
                                        this.ordersDataFilled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + this._viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// For each body row flagged as a pack-wise order, works out how many whole packs the
        /// pending balance can still supply across all sizes and sets the size quantities to match.
        /// Every row, pack-wise or not, then has its Qty reset to the sum of its size rows.
        /// </summary>
        private void ReassignSizeWiseQtysOnPacksWiseOrder()
        {
            foreach (var packWiseItem in this._viewModel._bodyDataSource)
            {
                if (packWiseItem.IsPacksWiseOrder == 1)
                {
                    // Collects one whole-pack count per size. The smallest count is the number of
                    // complete packs that every size can cover.
                    List<decimal> noOfPacksList = new List<decimal>();
                    // Only distinct positive size ids take part in the pack count. Size rows with
                    // an id of zero or less are skipped here but still count in the final Qty sum.
                    List<long> sizeIdsList = packWiseItem.SizesDataSource.Where(x => x.Size.Id > 0).Select(x => x.Size.Id).Distinct().ToList();
                    if (sizeIdsList != null && sizeIdsList.Count > 0)
                    {
                        foreach (var sizeId in sizeIdsList)
                        {
                            List<ProductsSizeWiseQtyData> sizeWiseQtyDataList = packWiseItem.SizesDataSource.Where(x => x.Size.Id.Equals(sizeId)).ToList();
                            if (sizeWiseQtyDataList != null && sizeWiseQtyDataList.Count > 0)
                            {
                                decimal sumOfPendingQty = sizeWiseQtyDataList.Sum(x => x.PendingBalQty);
                                // Reset for each size. If PendingPacks is zero or negative, this
                                // value stays zero, every SizesQtyPerPack for the size becomes
                                // zero, and the size adds no pack count.
                                decimal totalSizeQtyPerPack = Decimal.Zero;
                                foreach (var sizewiseQtyItem in sizeWiseQtyDataList)
                                {
                                    if (packWiseItem.PendingPacks > Decimal.Zero)
                                        totalSizeQtyPerPack = sizewiseQtyItem.OriginalOrderPendingQty / packWiseItem.PendingPacks;
                                    sizewiseQtyItem.SizesQtyPerPack = totalSizeQtyPerPack;
                                }
                                if (totalSizeQtyPerPack > Decimal.Zero)
                                {
                                    // Rounds down so only complete packs count. With a pending
                                    // balance of 5 and 2 per pack, Floor(2.5) gives 2 packs.
                                    decimal noOfPacks = Math.Floor(sumOfPendingQty / totalSizeQtyPerPack);
                                    noOfPacksList.Add(noOfPacks);
                                }
                            }
                        }
                        if (noOfPacksList != null && noOfPacksList.Count > 0)
                        {
                            // Sorting ascending puts the smallest pack count at index 0. Both
                            // branches below use that value for PendingBalancePacks and NoofPacks.
                            noOfPacksList = noOfPacksList.OrderBy(x => x).ToList();
                            // When exactly one size produced a pack count, every size row is given
                            // its full pending balance, with no cap per pack.
                            if (noOfPacksList.Count == 1)
                            {
                                packWiseItem.PendingBalancePacks = Convert.ToDecimal(noOfPacksList[0]);
                                packWiseItem.NoofPacks = Convert.ToInt32(Convert.ToDecimal(noOfPacksList[0]));
                                foreach (var sizewiseQtyItem in packWiseItem.SizesDataSource)
                                {
                                    sizewiseQtyItem.Qty = sizewiseQtyItem.PendingBalQty;
                                }
                            }
                            else
                            {
                                packWiseItem.PendingBalancePacks = Convert.ToDecimal(noOfPacksList[0]);
                                packWiseItem.NoofPacks = Convert.ToInt32(Convert.ToDecimal(noOfPacksList[0]));
                                // With several sizes, each size is capped at SizesQtyPerPack times
                                // NoofPacks. Example with 2 packs: size 1 at 2 per pack has a
                                // balance of 5, so 5 exceeds 4 and Qty becomes 4; size 2 at 3 per
                                // pack has a balance of 12, so Qty becomes 6. The row's Qty is
                                // then 10.
                                foreach (var sizeId in sizeIdsList)
                                {
                                    List<ProductsSizeWiseQtyData> sizeWiseQtyDataList = packWiseItem.SizesDataSource.Where(x => x.Size.Id.Equals(sizeId)).ToList();
                                    if (sizeWiseQtyDataList != null && sizeWiseQtyDataList.Count > 0)
                                    {
                                        // Within one size, rows are filled in order with their
                                        // full balance while it fits under the remaining cap,
                                        // tracked by tempSumOfQtys. The first row that would go
                                        // over gets only the remainder and sets check. Every later
                                        // row of that size gets zero.
                                        bool check = false;
                                        decimal tempSumOfQtys = Decimal.Zero;
                                        foreach (var sizewiseQtyItem in sizeWiseQtyDataList)
                                        {
                                            if (check)
                                            {
                                                sizewiseQtyItem.Qty = Decimal.Zero;
                                            }
                                            else
                                            {
                                                if (sizewiseQtyItem.PendingBalQty > (sizewiseQtyItem.SizesQtyPerPack * packWiseItem.NoofPacks) - (tempSumOfQtys))
                                                {
                                                    sizewiseQtyItem.Qty = (sizewiseQtyItem.SizesQtyPerPack * packWiseItem.NoofPacks) - (tempSumOfQtys);
                                                    check = true;
                                                }
                                                else
                                                {
                                                    sizewiseQtyItem.Qty = sizewiseQtyItem.PendingBalQty;
                                                    tempSumOfQtys += sizewiseQtyItem.Qty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This runs for every body row, including rows that are not pack-wise, so row Qty
                // always equals the sum of its size quantities after this method.
                packWiseItem.Qty = packWiseItem.SizesDataSource.Sum(x => x.Qty);
            }
        }

        /// <summary>
        /// Rebuilds sizeAndQtysList for one voucher. It sends one PendingsData child per pending id
        /// to the VoucherTransactions procedure and keeps the size and quantity pairs it returns.
        /// </summary>
        void GetSizeAndQtysList(String voucherNo, List<long> pendingIdsList)
        {
            // The map is cleared first, so after the call it holds only this voucher's result, or
            // nothing when the procedure returns an empty string.
            this.sizeAndQtysList.Clear();
            XElement xeleForSizeWiseQtysPerPendingVouchers = new XElement("PendingVouchersData",
                                new XAttribute("VoucherNo", voucherNo),
                                new XAttribute("MenuItemId", ((MenuItemId)MenuItemId.ProductionFENTAZASale).ToInt32()));
            foreach (var pendingId in pendingIdsList)
            {
                XElement pendingsDataXEle = new XElement("PendingsData",
                        new XAttribute("PendingId", pendingId));
                xeleForSizeWiseQtysPerPendingVouchers.Add(pendingsDataXEle);
            }
            String result = dch.GetResultFromDataBase(SPName.VoucherTransactions.ToString(), xeleForSizeWiseQtysPerPendingVouchers, TransType.SizeWiseQtysPerPendingVouchers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // XElement.Parse throws on text that is not well-formed XML, so a malformed result
                // stops the method with an exception.
                XElement xeleForSizeWiseQtys = XElement.Parse(result);
                if (xeleForSizeWiseQtys != null)
                {
                    foreach (var sizesWiseQtysItem in xeleForSizeWiseQtys.Elements())
                    {
                        // Elements missing SizeId or Qty are skipped. Convert.ToInt64 and
                        // Convert.ToDecimal throw FormatException on non-numeric values.
                        if (sizesWiseQtysItem.Attribute("SizeId") != null && sizesWiseQtysItem.Attribute("Qty") != null)
                        {
                            // When a SizeId repeats, the first quantity returned is kept and later
                            // ones are ignored.
                            if (!this.sizeAndQtysList.ContainsKey(Convert.ToInt64(sizesWiseQtysItem.Attribute("SizeId").Value)))
                            {
                                this.sizeAndQtysList.Add(Convert.ToInt64(sizesWiseQtysItem.Attribute("SizeId").Value), Convert.ToDecimal(sizesWiseQtysItem.Attribute("Qty").Value));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to Create All PENDING TYPE OF Integer VALUES
        /// </summary>
        void DoPendingsProcessWhileReallocation(PendingType pendingType, int menuItemId)
        {
            // Uses the same guard pattern as DoPendingProcess, but checks the storage bin instead
            // of the branch. The branch id is still sent in the request without being checked.
            if (_viewModel._headerData.StorageBin.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        // The request names both the sale menu item (MenuItemId) and the
                        // production sale menu item (SIMenuItemId), and always asks for the Orders
                        // pending type, whatever pendingType is passed in.
                        XElement xeleForPendingsDataCollection = new XElement("PendingVouchersData",
                            new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                            new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                            new XAttribute("MenuItemId", ((MenuItemId)MenuItemId.ProductionFENTAZASale).ToInt32()),
                            new XAttribute("PartyId", _viewModel._headerData.Party.Id),
                            new XAttribute("CurrencyId", _viewModel._headerData.Currency.Id),
                            new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                            new XAttribute("SIMenuItemId", ((MenuItemId)MenuItemId.ProductionSale).ToInt32()),
                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Orders)));
                        ObservableCollection<ProductionFENTAZAPendingData> pendingsCollection = GetPendingsDataCollection(xeleForPendingsDataCollection, SPName.ProductionFENTAZATransactions, TransType.SalesPackWiseOrdersForAllocation);
                        if (pendingsCollection.Count > 0)
                        {
                            ProductionFENTAZAPendingWindow productionPendingWindow = new ProductionFENTAZAPendingWindow(pendingsCollection,"Pending Window");
                            // The grid columns and window width are set before ShowDialog, because
                            // the modal window is shown with whatever layout it has at that point.
                            productionPendingWindow.dgtcDate.Visibility = Visibility.Visible;
                            productionPendingWindow.dgtcBalanceQty.Visibility = Visibility.Visible;
                            productionPendingWindow.dgtcQty.Visibility = Visibility.Visible;
                            productionPendingWindow.dgtcProduct.Visibility = Visibility.Visible;
                            productionPendingWindow.dgtcSizeSet.Visibility = Visibility.Visible;
                            productionPendingWindow.dgtcColor.Visibility = Visibility.Visible;
                            productionPendingWindow.dgtcCustomer.Visibility = Visibility.Visible;
                            productionPendingWindow.cwin.Width = 1050;
                            productionPendingWindow.cwin.ShowDialog();
                            if (productionPendingWindow.SelectedVouchersList.Count > 0)
                            {
                                // Existing body rows are removed only after the user has picked at
                                // least one row, so cancelling the window leaves the current
                                // invoice body as it was.
                                this._viewModel._bodyDataSource.Clear();
                                XElement xeleForPendingVouchersDataCollection = new XElement("Data");
                                // Each selected entry is one voucher, product and colour
                                // combination, and each makes its own procedure call. If one
                                // returns no products, a message is shown for that voucher and the
                                // loop goes on with the rest.
                                foreach (var pendingItem in productionPendingWindow.SelectedVouchersList)
                                {
                                    XElement xeleForProductsXElementByGivenPendingsXElement = new XElement("PendingVouchersData",
                                    new XAttribute("VoucherNo", pendingItem.VoucherNo),
                                    new XAttribute("ProductId", pendingItem.Product.Id),
                                    new XAttribute("ColorId", pendingItem.Color.Id),
                                    new XAttribute("SIMenuItemId", ((MenuItemId)MenuItemId.ProductionSale).ToInt32()),
                                    new XAttribute("PPMenuItemId", ((MenuItemId)MenuItemId.ProductionPlanning).ToInt32()),
                                    new XAttribute("MenuItemId", ((MenuItemId)MenuItemId.ProductionFENTAZASale).ToInt32()),
                                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Orders)));
                                    var prsXEle = ph.GetProductsXElementByGivenPendingsXElement(xeleForProductsXElementByGivenPendingsXElement, SPName.ProductionFENTAZATransactions, TransType.ProductionFENTAZAProductsSO);
                                    if (prsXEle != null)
                                    {
                                        // Each product XML is also kept under the Data root, so
                                        // the allocation step below can look rows up again after
                                        // the body has been filled.
                                        xeleForPendingVouchersDataCollection.Add(prsXEle);
                                        BodyFillingValuesForSI(prsXEle, pendingType);
                                        // The grid is rebound and the footer updated after every
                                        // voucher, so partial results show even if a later voucher
                                        // has no work orders.
                                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                                        _viewModel.UpdateFooterData();
                                        if (pendingType == PendingType.Orders)
                                        {
                                            this.ordersDataFilled = true;
                                        }
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "No work orders are allocated to the order " + pendingItem.VoucherNo + ".");
                                    }
                                }

                                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                {
                                    foreach (var item in this._viewModel._bodyDataSource)
                                    {
                                        if (item.IsPacksWiseOrder == 1)
                                        {
                                            // Every size row with a positive PendingId contributes
                                            // one id, and that list drives the per-voucher size
                                            // lookup just below.
                                            List<long> pendingIdsList = item.SizesDataSource.Where(x => x.PendingId > 0).Select(x => x.PendingId).ToList();
                                            if (pendingIdsList != null && pendingIdsList.Count > 0)
                                            {
                                                GetSizeAndQtysList(item.PendingOrderVNo, pendingIdsList);
                                                // Elements().Elements() searches the children of
                                                // each stored product XML. A node matches when its
                                                // ProductId, ColorId and SalesOrderTransId
                                                // attributes equal the body row's values, compared
                                                // as strings.
                                                var prdItem = xeleForPendingVouchersDataCollection.Elements().Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ProductId").Value.Equals(item.Product.Id.ToString())
                                                    && x.Attribute("ColorId") != null && x.Attribute("ColorId").Value.Equals(item.Color.Id.ToString())
                                                    && x.Attribute("SalesOrderTransId") != null && x.Attribute("SalesOrderTransId").Value.Equals(item.SalesOrderTransId.ToString())).ToList();
                                                if (prdItem != null && prdItem.Count > 0)
                                                {
                                                    item.PacksWiseAllocationDataSource.Clear();
                                                    item.PacksWiseAllocationDataSource = SetOriginalBodyDataSource(prdItem);
                                                    // The row's pending packs become the total
                                                    // AllocatedQty of the rebuilt allocation rows, and
                                                    // NoofPacks is set to the same figure.
                                                    item.PendingBalancePacks = item.PacksWiseAllocationDataSource.Sum(x => x.AllocatedQty);
                                                    item.NoofPacks = item.PendingBalancePacks;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Called once after all selected rows are processed, including
                                // when none of them produced products.
                                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "No work orders are allocated to the order .");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + this._viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the StorageBin.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Builds a PendingsData request with party, branch, currency and date attributes, plus one
        /// Data child for the base menu item and one for every menu item whose BaseMenuItemId
        /// equals it. The request goes to MasterData with the PendingPOVouchers transaction type.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollection(long partyId, long branchId, int menuItemId, long currencyId, string dateAsString)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            XElement xeleForPendingsDataCollection = new XElement("PendingsData",
                            new XAttribute("AccountId", partyId),
                            new XAttribute("BranchId", branchId),
                            new XAttribute("CurrencyId", currencyId),
                            new XAttribute("Date", dateAsString));
            XElement xeleForPPIds = new XElement("Data",
                            new XAttribute("MenuItemId", menuItemId));
            xeleForPendingsDataCollection.Add(xeleForPPIds);
            // Reads from the logged-in session's menu item list. For example, a base id with two
            // derived items produces three Data children in total.
            List<LandevelMenuItemData> localmenuitemDataLists = LoginUserSession._LandevelMenuItemDataList.Where(x => x.BaseMenuItemId.Equals(menuItemId)).ToList();
            if (localmenuitemDataLists != null && localmenuitemDataLists.Count > 0)
            {
                foreach (var item in localmenuitemDataLists)
                {
                    XElement xeleForMenuItems = new XElement("Data",
                            new XAttribute("MenuItemId", item.MenuItemId));
                    xeleForPendingsDataCollection.Add(xeleForMenuItems);
                }

            }
            // Both public methods map the result the same way: each top-level element becomes one
            // PendingsData item. Attributes that are missing leave that property at its default.
            String result = dch.GetResultFromDataBase(SPName.MasterData.ToString(), xeleForPendingsDataCollection, TransType.PendingPOVouchers.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement pendingsData = XElement.Parse(result);
                foreach (XElement pendingItem in pendingsData.Elements())
                {
                    PendingsData pendingsDataResult = new PendingsData();
                    if (pendingItem.Attribute("VoucherNo") != null) pendingsDataResult.VoucherNo = pendingItem.Attribute("VoucherNo").Value;
                    if (pendingItem.Attribute("Date") != null) pendingsDataResult.Date = pendingItem.Attribute("Date").Value;
                    if (pendingItem.Attribute("RefBillNo") != null) pendingsDataResult.RefBillNo = pendingItem.Attribute("RefBillNo").Value;
                    if (pendingItem.Attribute("RefBillDate") != null) pendingsDataResult.RefBillDate = pendingItem.Attribute("RefBillDate").Value;

                    pendingsCollection.Add(pendingsDataResult);
                }
            }

            // An empty or null result gives an empty collection rather than null.
            return pendingsCollection;
        }

        /// <summary>
        /// Sends a request that the caller has already built to whichever procedure and transaction
        /// type is passed in. It maps the result into PendingsData exactly as the parameter-based
        /// overload does.
        /// </summary>
        public ObservableCollection<PendingsData> GetPendingsDataCollectionForMaterialReceipts(XElement inputXEle, SPName spname, TransType trasType)
        {
            ObservableCollection<PendingsData> pendingsCollection = new ObservableCollection<PendingsData>();
            String result = dch.GetResultFromDataBase(spname.ToString(), inputXEle, trasType.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // Throws if the result is not well-formed XML. Only the root's direct children are
                // read, so nested elements are ignored.
                XElement pendingsData = XElement.Parse(result);
                foreach (XElement pendingItem in pendingsData.Elements())
                {
                    PendingsData pendingsDataResult = new PendingsData();
                    if (pendingItem.Attribute("VoucherNo") != null) pendingsDataResult.VoucherNo = pendingItem.Attribute("VoucherNo").Value;
                    if (pendingItem.Attribute("Date") != null) pendingsDataResult.Date = pendingItem.Attribute("Date").Value;
                    if (pendingItem.Attribute("RefBillNo") != null) pendingsDataResult.RefBillNo = pendingItem.Attribute("RefBillNo").Value;
                    if (pendingItem.Attribute("RefBillDate") != null) pendingsDataResult.RefBillDate = pendingItem.Attribute("RefBillDate").Value;

                    pendingsCollection.Add(pendingsDataResult);
                }

            }
            return pendingsCollection;
        }
    }
}
