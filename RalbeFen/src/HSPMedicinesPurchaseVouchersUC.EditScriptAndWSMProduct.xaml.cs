/*
 * Builds the SQL that loads a saved purchase voucher for editing, writes XElements to a daily log
 * file, and runs the product combo box used to add products to the grid. The combo's items and its
 * keystroke handling depend on the LoginUserOptions flags for price-list-wise and party-wise
 * products, and on parent ids read from the first CustomLabel inside spWSMProduct. Once a product
 * is picked, AddProductDatatoDataGridForMproduct calls a stored procedure with that product's id.
 * An empty result goes to AddNewProductToDataGrid, one returned row is added directly, and several
 * rows open a selection panel. The header's MProduct is then cleared so the next entry starts
 * empty.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.HospitalManagementModel;
using PrivoLia.ReportsModel;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
	/// <summary>
	/// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
	/// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl,ITransaction
    {
        /// <summary>
        /// Only builds and returns T-SQL text; nothing is run here. The batch selects the
        /// dbo.Voucher rows matching menuItemId, series and number. For each row it adds one XML
        /// column per related table, each built with FOR XML RAW under its own ROOT name, and wraps
        /// the whole result as Voucher rows under a Trans root. The two ints are formatted straight
        /// into the text. A null series becomes empty, and single quotes are doubled, so O'Neil is
        /// sent as 'O''Neil'. The "--" line comment near the end is closed by the
        /// Environment.NewLine after it, which keeps the FROM clause live.
        /// </summary>
        public string GetSriptsForEdit(int menuItemId, string voucherSeries, int voucherNo)
        {
            // @enableSM and @enableGarments come from dbo.Options and are 0 when no option row
            // exists. When either is 1, a barcode's AvailableQty sums UniqueAccountingBarcodes
            // matched on bin, product, colour, size, MRP, rates, expiry, margin and discount rate;
            // otherwise only barcode, colour and size must match. PendingBalanceQty is the pending
            // line's Qty minus the Qty other transactions with the same MRVNoId and PendingId
            // already took: 10 pending with 4 taken gives 6. Each product row carries two RMAData
            // lists, its own barcodes (RefRowNo = RNo) and the barcodes of the pending rows set
            // off against it. OtherCosts is read three times: all rows, TabId 0 as AllocatedCosts,
            // and TabId 1 as ImportCosts.
            string SqlText = "Begin" + Environment.NewLine +
                                "Declare @enableSM as int" + Environment.NewLine +
                                "Set @enableSM= ISNULL((Select Enable from dbo.Options Where OptionName='EnableSM'),0)" + Environment.NewLine +
                                "Declare @enableGarments as int" + Environment.NewLine +
                                "Set @enableGarments= ISNULL((Select Enable from dbo.Options Where OptionName='EnableGarments'),0)" + Environment.NewLine +
                                "Begin " + Environment.NewLine +
                                "Select dbo.VoucherSeriesNo(v.TransId) as VoucherNo, " + Environment.NewLine +
                                "Cast((Select ISNULL(dbo.GetMstName(v.UserId), '') as TransactedUser,h.*," + Environment.NewLine +
                                "ISNULL((select SUM(ps.PendingSetoffValue) from dbo.PendingSetoff ps where ps.PendingId= p.PendingId),0) PendingSetoffValue" + Environment.NewLine +
                                "From dbo.Header h " + Environment.NewLine +
                                "left join dbo.Pending p on h.TransId = p.TransId and p.MenuItemId = 2090" + Environment.NewLine +
                                "Where h.MenuItemId=v.MenuItemId And h.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('HeaderData'), ROOT('Header')) as XML)," + Environment.NewLine +
                                 "Cast((Select *" + Environment.NewLine +
                                "From dbo.AutoFinanceGuarantor2Info a" + Environment.NewLine +
                                "Where a.MenuItemId=v.MenuItemId And a.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('AutoFinanceGuarantor2InfoData'), ROOT('AutoFinanceGuarantor2Info')) as XML), " + Environment.NewLine +
                                 "Cast((Select *" + Environment.NewLine +
                                "From dbo.StockTransfer s" + Environment.NewLine +
                                "Where s.MenuItemId=v.MenuItemId And s.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('ToLocationHeaderData'), ROOT('ToLocationHeader')) as XML), " + Environment.NewLine +
                                 "Cast((Select *" + Environment.NewLine +
                                "From dbo.MRAcceptedRejectedInfo mr" + Environment.NewLine +
                                "Where mr.MenuItemId=v.MenuItemId And mr.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('AcceptedRejectedInfoData'), ROOT('AcceptedRejectedInfo')) as XML), " + Environment.NewLine +
                                 "Cast((Select p.*,ISNULL(hr.RefBillNo,'') as RefBillNo,ISNULL(CONVERT(NVARCHAR,hr.RefBillDate,105),'') as RefBillDate," + Environment.NewLine +
                                "ISNULL(dbo.VoucherSeriesNo(h.MRVNoId),'') as PendingVNo,ISNULL(h.Date,GETDATE()) as PendingVNoDate,ISNULL(pr.Qty,0) as PendingQty," + Environment.NewLine +
                                "ISNULL(pr.Qty,0)- ISNULL((Select SUM(a.Qty) from dbo.Products a" + Environment.NewLine +
                                "Join dbo.Header b ON a.TransId = b.TransId And a.MenuItemId = b.MenuItemId" + Environment.NewLine +
                                "Where a.MenuItemId = p.MenuItemId and a.TransId != h.TransId" + Environment.NewLine +
                                "And h.MRVNoId =b.MRVNoId And p.PendingId = a.PendingId),0) as PendingBalanceQty," + Environment.NewLine +
                                "ISNULL((select SUM(s.InputQty)-sum(s.OutputQty) from dbo.StockLedger s where s.ProductId = p.ProductId and s.ColorId = p.ColorId and s.SizeId = p.SizeId and s.BinId = p.BinId),0) as AvailableQty," + Environment.NewLine +
                                "Cast((Select *,case when (@enableSM = 1  Or @enableGarments = 1) then ISNULL((select SUM(s.Qty) from dbo.UniqueAccountingBarcodes s where s.Barcode = pb.Barcode AND S.BinId =pb.BinId and s.ProductId = pb.ProductId " + Environment.NewLine +
                                "and s.ColorId = pb.ColorId and s.SizeId = pb.SizeId and s.MRP = pb.MRP and s.PRate = pb.PRate and s.SalesRate = pb.SalesRate and s.ExpiryDate = pb.ExpiryDate" + Environment.NewLine +
                                "and s.MarginRate = pb.MarginRate and s.SDiscRate = pb.SDiscRate),0)" + Environment.NewLine +
                                "else ISNULL((select SUM(s.Qty) from dbo.UniqueAccountingBarcodes s where s.Barcode = pb.Barcode and s.ColorId = pb.ColorId and s.SizeId = pb.SizeId),0)end as AvailableQty From dbo.AccountingBarcodes pb" + Environment.NewLine +
                                "Where pb.MenuItemId=v.MenuItemId And pb.TransId=v.TransId And pb.ProductId=p.ProductId and pb.RefRowNo=p.RNo" + Environment.NewLine +
                                "For XML RAW('RMAData')) as XML)," + Environment.NewLine +
                                 "Cast((Select a.*,case when (@enableSM = 1 Or @enableGarments = 1) then ISNULL((select SUM(s.Qty) from dbo.UniqueAccountingBarcodes s where s.Barcode = a.Barcode AND S.BinId =a.BinId and s.ProductId = a.ProductId " + Environment.NewLine +
                                "and s.ColorId = a.ColorId and s.SizeId = a.SizeId and s.MRP = a.MRP and s.PRate = a.PRate and s.SalesRate = a.SalesRate and s.ExpiryDate = a.ExpiryDate" + Environment.NewLine +
                                "and s.MarginRate = a.MarginRate and s.SDiscRate = a.SDiscRate),0)" + Environment.NewLine +
                                "else ISNULL((select SUM(s.Qty) from dbo.UniqueAccountingBarcodes s where s.Barcode = a.Barcode and s.ColorId = a.ColorId and s.SizeId = a.SizeId),0)end as AvailableQty From dbo.PendingSetoff ps" + Environment.NewLine +
                                "JOIN dbo.Pending b on ps.PendingId = b.PendingId" + Environment.NewLine +
                                "join dbo.AccountingBarcodes a on b.TransId = a.TransId and b.MenuItemId = a.MenuItemId and b.RNo = a.RefRowNo" + Environment.NewLine +
                                "Where ps.MenuItemId=v.MenuItemId And ps.TransId=v.TransId and ps.RNo = p.RNo" + Environment.NewLine +
                                "For XML RAW('RMAData')) as XML)" + Environment.NewLine +
                                "From dbo.Products p " + Environment.NewLine +
                                "join dbo.Header h on p.TransId = h.TransId" + Environment.NewLine +
                                "LEFT JOIN dbo.Products pr on p.PendingId = pr.RNo and h.MRVNoId = pr.TransId" + Environment.NewLine +
                                "left join dbo.Header hr on hr.TransId = pr.TransId" + Environment.NewLine +
                                "Where p.MenuItemId=v.MenuItemId And p.TransId=v.TransId " + Environment.NewLine +
                                "Order By p.RNo " + Environment.NewLine +
                                "For XML RAW('ProductsData'), ROOT('Products')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.Accounts p " + Environment.NewLine +
                                "Where p.MenuItemId=v.MenuItemId And p.TransId=v.TransId " + Environment.NewLine +
                                "Order By p.RNo " + Environment.NewLine +
                                "For XML RAW('AccountsData'), ROOT('Accounts')) as XML)," + Environment.NewLine +
                                "CAST((Select * from dbo.ChargesDeductions cd Where cd.MenuItemId = v.MenuItemId And cd.TransId = v.TransId" + Environment.NewLine +
                                "Order By cd.RNo " + Environment.NewLine +
                                "For XML RAW('ChargesDeductionsData'),Root('ChargesDeductions') ) as XML)," + Environment.NewLine +
                                "CAST((Select * from dbo.Summary sm Where sm.MenuItemId = v.MenuItemId And sm.TransId = v.TransId" + Environment.NewLine +
                                "For XML RAW('SummaryData'),Root('Summary') ) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.BillsAdjustment ba " + Environment.NewLine +
                                "Where ba.MenuItemId=v.MenuItemId And ba.TransId=v.TransId " + Environment.NewLine +
                                "Order By ba.RNo " + Environment.NewLine +
                                "For XML RAW('BillsAdjusmentData'), ROOT('BillsAdjusment')) as XML) ," + Environment.NewLine +
                                "Cast((Select * From dbo.PrefferedVendor pv " + Environment.NewLine +
                                "Where pv.MenuItemId=v.MenuItemId And pv.TransId=v.TransId " + Environment.NewLine +
                                "Order By pv.RNo " + Environment.NewLine +
                                "For XML RAW('VendorData'), ROOT('Vendor')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.DefineInventoryLevelsHeader dil " + Environment.NewLine +
                                "Where dil.MenuItemId=v.MenuItemId And dil.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('DefineInventoryLevelsHeaderData'), ROOT('DefineInventoryLevelsHeader')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.InventoryLevels il " + Environment.NewLine +
                                "Where il.MenuItemId=v.MenuItemId And il.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('InventoryLevelsData'), ROOT('InventoryLevels')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.LineWiseOtherCosts lo " + Environment.NewLine +
                                "Where lo.MenuItemId=v.MenuItemId And lo.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('LineWiseOtherCostsData'), ROOT('LineWiseOtherCosts')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.AddToCostValues ac " + Environment.NewLine +
                                "Where ac.MenuItemId=v.MenuItemId And ac.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('AddToCostValuesData'), ROOT('AddToCostValues')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.OtherCosts oc " + Environment.NewLine +
                                "Where oc.MenuItemId=v.MenuItemId And oc.TransId=v.TransId " + Environment.NewLine +
                                "For XML RAW('OtherCostsData'), ROOT('OtherCosts')) as XML)," + Environment.NewLine +
                                "Cast((Select * From dbo.OtherCosts oc " + Environment.NewLine +
                                "Where oc.MenuItemId=v.MenuItemId And oc.TransId=v.TransId And oc.TabId=0" + Environment.NewLine +
                                "For XML RAW('AllocatedCostsData'), ROOT('AllocatedCosts')) as XML)," + Environment.NewLine +
                                 "Cast((Select * From dbo.ProductMarginDetails p " + Environment.NewLine +
                                "Where p.MenuItemId=v.MenuItemId And p.TransId=v.TransId " + Environment.NewLine +
                                "Order By p.RNo " + Environment.NewLine +
                                "For XML RAW('ProductMarginDetailsData'), ROOT('ProductMarginDetails')) as XML), " + Environment.NewLine +
                                 "Cast((Select * From dbo.OtherCosts oc " + Environment.NewLine +
                                "Where oc.MenuItemId=v.MenuItemId And oc.TransId=v.TransId  And oc.TabId=1" + Environment.NewLine +
                                "For XML RAW('ImportCostsData'), ROOT('ImportCosts')) as XML)," + Environment.NewLine +
                                "Cast((Select vd.DocumentPath1 as DocumentPath1 , vd.DocumentPath2 as DocumentPath2, vd.DocumentPath3 as DocumentPath3 From dbo.VoucherDocuments vd " + Environment.NewLine +
                                "Where vd.MenuItemId=v.MenuItemId And vd.TransId=v.TransId  " + Environment.NewLine +
                                "For XML RAW('VoucherDocumentsData'), ROOT('VoucherDocuments')) as XML)," + Environment.NewLine +
                                "CAST((Select * from dbo.Pending pp" + Environment.NewLine +
                                "Where pp.MenuItemId = v.MenuItemId And pp.TransId = v.TransId" + Environment.NewLine +
                                "For XML RAW('PendingData'), ROOT('Pending')) as XML)" +
                                "--For Maintain Same TransId While Update Also..    " + Environment.NewLine +
                                "From dbo.Voucher v  " + Environment.NewLine +
                                "Where v.MenuItemId=" + menuItemId.ToString() + " " + Environment.NewLine +
                                "And v.VS='" + (voucherSeries ?? string.Empty).Replace("'", "''") + "' " + Environment.NewLine +
                                "And v.VN=" + voucherNo.ToString() + " " + Environment.NewLine +
                                "For XML RAW('Voucher'), ROOT('Trans') " + Environment.NewLine +
                                "End" + Environment.NewLine +
                                "End";

            // The caller is responsible for running this text and parsing the Trans XML it yields.
            return SqlText;
        }
        /// <summary>
        /// Appends the given element with the current time to a daily text file
        /// in the XElementFiles folder, creating the folder if it does not exist.
        /// </summary>
        private string XelementLog(XElement Message)
        {
            // Declared outside the try so the create-new branch can write through it and the
            // shared Flush and Close below can reach it.
            StreamWriter sw = null;
            // Starts empty so the method returns an empty string if Message.ToString() fails.
            string content = string.Empty;

            try
            {
                // ToString formats the element, so a multi-line element spans several lines in the
                // log after its time stamp.
                content = Message.ToString();
                // Time uses 24-hour HH:mm:ss and prefixes each entry, separated from the content
                // by a tab.
                string time = string.Format("{0:HH:mm:ss}", DateTime.Now);
                string path = AppDomain.CurrentDomain.BaseDirectory + "XElementFiles";
                // One file per day: the name is two-digit day, then two-digit month, then the
                // year, so all entries of the same day share a file.
                string filename = path + "\\XelementFile" + DateTime.Now.ToString("dd") + DateTime.Now.ToString("MM") + DateTime.Now.Year.ToString() + ".txt";

                DirectoryInfo dirInfo = new DirectoryInfo(path);
                // The folder is created on first use so the file writes below do not fail on a
                // missing directory.
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                // An existing day file is appended to and closed by the using block.
                if (File.Exists(filename))
                {
                    using (StreamWriter writer = File.AppendText(filename))
                    {
                        writer.WriteLine(time + "\t" + content);
                    }
                }
                else
                {
                    // With append set to true, this constructor creates the file when it is
                    // missing.
                    sw = new StreamWriter(filename, true);
                    sw.WriteLine(time + "\t" + content);
                }

                sw.Flush();
                sw.Close();
            }
            catch
            { }
            // Returns the formatted element whether or not writing succeeded, because every
            // failure is swallowed by the empty catch.
            return content;
        }



        private void comboWSMProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Passes the event, with the sender cast to ComboBox, to
            // ch.ComboMastersPreviewKeyUPForAuto.
            ch.ComboMastersPreviewKeyUPForAuto((sender as ComboBox), e);
        }

        /// <summary>
        /// Chooses the combo's ItemsSource. When parent ids exist, it loads products under those
        /// ids, filtered by price list or party when that flag is on; the price-list flag is
        /// checked first. Without parent ids, the list is stored in _viewModel.WSMProductList and
        /// then used as the source. That is the same list the key handlers pass on when no parent
        /// ids exist. With a flag on, the matching header PriceList or Party must be set, since its
        /// Id is read directly.
        /// </summary>
        private void LoadedForWSMProductComboBox()
        {
            List<CommonMstData> ProductsListForAutoComplete = new List<CommonMstData>();
            // Never null; the list is empty when the panel has no parent ids.
            List<long> pIds = GetParentMIdList();

            if (pIds != null && pIds.Count > 0)
            {
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    ProductsListForAutoComplete = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList((int)MstTypeId.WithOutSerialNoProducts, MasterType.ProductsBasedOnPriceList, "%", _viewModel._headerData.PriceList.Id, pIds);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    ProductsListForAutoComplete = lh.GetProductCommonMasterListInCommonMstDataFormatByParty((int)MstTypeId.WithOutSerialNoProducts, MasterType.ProductsBasedOnParty, "%", _viewModel._headerData.Party.Id, pIds);
                }
                else
                {
                    // The general parent-id lookup takes a list of master type ids, here holding
                    // only WithOutSerialNoProducts.
                    List<int> mstTypeIds = new List<int>();
                    mstTypeIds.Add((int)MstTypeId.WithOutSerialNoProducts);
                    ProductsListForAutoComplete = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIds, MasterType.ProductsByGroupPriceLocation, "%", pIds);
                }
            }
            else
            {
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSMProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    if (pIds != null && pIds.Count > 0)
                    {
                        ProductsListForAutoComplete = lh.GetProductCommonMasterListInCommonMstDataFormatByParty((int)MstTypeId.WithOutSerialNoProducts, MasterType.ProductsBasedOnParty, "%", _viewModel._headerData.Party.Id, pIds);
                    }
                    else
                    {
                        _viewModel.WSMProductList = lh.GetTop50MastersFromDataBaseBasedOnParty(MstTypeId.WithOutSerialNoProducts, MasterType.ProductsBasedOnParty, _viewModel._headerData.Party);
                    }
                }
                else
                    _viewModel.WSMProductList = lh.GetTop50MastersFromDataBase(MstTypeId.WithOutSerialNoProducts, MasterType.Products);

                // Only this branch refreshes WSMProductList; with parent ids, WSMProductList keeps
                // whatever it held before.
                ProductsListForAutoComplete = _viewModel.WSMProductList;
            }

            // Replaces the combo's list on each call.
            comboWSMProduct.ItemsSource = ProductsListForAutoComplete;
        }
        /// <summary>
        /// Chooses which ch call handles a key press from the same flags and parent ids as the
        /// loader. Price-list mode wins when a PriceList is set. Party mode without parent ids
        /// passes ProductList and Party.Id. With parent ids, it filters by party when one is set,
        /// otherwise by parent id alone. In all other cases WSMProductList is used with id 0. The
        /// null checks on pIds always pass, because GetParentMIdList returns a new list.
        /// </summary>
        private void PreviewKeyDownForWSMProductCB(object sender, KeyEventArgs e)
        {
            // Re-read on every key press, so a change to the panel's label takes effect at once.
            List<long> pIds = GetParentMIdList();

            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.WSMProductList, MasterType.ProductsBasedOnPriceList, _viewModel._headerData.PriceList.Id, pIds);
            else if (LoginUserOptions.EnablePartyWiseProducts && (pIds != null && pIds.Count == 0))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.ProductList, MasterType.ProductsBasedOnParty, _viewModel._headerData.Party.Id);
            else if (pIds != null && pIds.Count > 0)
            {
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null)
                    ch.ComboMastersPreviewKeyDownForProductByParty(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.WSMProductList, MasterType.ProductsBasedOnParty, _viewModel._headerData.Party.Id, pIds);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, MasterType.ProductsByParentID, pIds);
            }
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.WSMProductList, MasterType.WithOutSerialNoProducts, 0);
        }

        /// <summary>
        /// Follows the same branch order as PreviewKeyDownForWSMProductCB, but for typed text. In
        /// the party-with-parent-ids branch it passes _viewModel.ProductList where the key-down
        /// handler passes WSMProductList.
        /// </summary>
        private void PreviewTextInputForWSMProdcutCB(object sender, TextCompositionEventArgs e)
        {
            List<long> pIds = GetParentMIdList();

            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.WSMProductList, MasterType.ProductsBasedOnPriceList, _viewModel._headerData.PriceList.Id, pIds);
            else if (LoginUserOptions.EnablePartyWiseProducts && (pIds != null && pIds.Count == 0))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.ProductList, MasterType.ProductsBasedOnParty, _viewModel._headerData.Party.Id);
            else if (pIds != null && pIds.Count > 0)
            {
                // Repeats the parent-id check of the enclosing branch, so only the flag and the
                // Party null test decide here.
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && pIds != null && pIds.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.ProductList, MasterType.ProductsBasedOnParty, _viewModel._headerData.Party.Id, pIds);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, MasterType.ProductsByParentID, pIds);
            }
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.WithOutSerialNoProducts, (sender as ComboBox), e, _viewModel.WSMProductList, MasterType.WithOutSerialNoProducts, 0);
        }
        /// <summary>
        /// Reads the comma-separated GroupId of the first CustomLabel in spWSMProduct and turns it
        /// into longs, so "12,40" gives [12, 40]. Returns an empty list when there is no label or
        /// the GroupId is empty.
        /// </summary>
        private List<long> GetParentMIdList()
        {
            List<long> pIds = new List<long>();
            string pId = string.Empty;

            // Any further CustomLabel children are ignored; only the first one's GroupId is used.
            List<CustomLabel> CheckLables = spWSMProduct.Children.OfType<CustomLabel>().ToList();
            if (CheckLables != null && CheckLables.Count > 0) pId = CheckLables[0].GroupId;

            if (!string.IsNullOrEmpty(pId))
            {
                string[] pids = pId.Split(',');

                if (pids != null && pids.Count() > 0)
                {
                    foreach (var ids in pids)
                    {
                        // Convert.ToInt64 accepts surrounding spaces, so "12, 40" works, but an
                        // empty token as in "12,,40" throws FormatException, which is not caught
                        // here.
                        pIds.Add(Convert.ToInt64(ids));
                    }
                }
            }

            return pIds;
        }
        /// <summary>
        /// Adds the header's chosen product only when it has an Id above zero. In both cases focus
        /// goes back to comboWSMProduct so the next entry lands there.
        /// </summary>
        private void BarcodeProductAddedtoBody()
        {
            if (_viewModel._headerData.MProduct != null && _viewModel._headerData.MProduct.Id > 0)
            {
                AddProductDatatoDataGridForMproduct();
                comboWSMProduct.Focus();
            }
            else
            {
                // Passes the text to msh.MessageBox with MessageType.Message; nothing is added to
                // the grid.
                msh.MessageBox(MessageType.Message, "Please enter the Product.");
                comboWSMProduct.Focus();
            }
        }
        /// <summary>
        /// Requires _headerData.MProduct to be non-null, because its Id is read at once.
        /// </summary>
        public void AddProductDatatoDataGridForMproduct()
        {
            // Resets the panel list each time a product is looked up.
            _mProductpanellist = new List<MedicineSalesMproductPanelBodyData>();
            // The request is <SearchData><Data ProductId="15"/></SearchData> for product id 15.
            var searchDataExportXML = new XElement("SearchData");
            var RowData = new XElement("Data", new XAttribute("ProductId", _viewModel._headerData.MProduct.Id.ToString()));
            searchDataExportXML.Add(RowData);

            String resultXML = string.Empty;
            // Which procedure runs depends on EnablePriceListWiseRatesInRetail; the price-list
            // variant is also sent RetailSales as the transaction type instead of
            // MedicinesPurchaseVouchers.
            if (!LoginUserOptions.EnablePriceListWiseRatesInRetail)
                resultXML = dch.GetResultFromDataBase(SPName.WSM_GetSMProductsByGivenProductId.ToString(), searchDataExportXML, TransType.MedicinesPurchaseVouchers.ToString());
            else
                resultXML = dch.GetResultFromDataBase(SPName.WSM_GetSMProductsByGivenProductIdandPriceListBasedRates.ToString(), searchDataExportXML, TransType.RetailSales.ToString());
            // An empty result goes to AddNewProductToDataGrid, which must run here before MProduct
            // is cleared at the end, since it reads MProduct.Id.
            if (string.IsNullOrEmpty(resultXML))
            {
                AddNewProductToDataGrid();
            }
            else
            {
                List<XElement> xEle = abh.GetXelementListByGivenString(resultXML);
                // A non-empty result that parses to no elements adds nothing.
                if (xEle != null && xEle.Count > 0)
                {
                    if (xEle.Count == 1)
                    {
                        // One returned row is added straight away, and focus moves to txtSerialNo
                        // for the next input.
                        _viewModel.AddSMMBarcodeDatatoDataGrid(xEle[0],editMode); txtSerialNo.Focus();
                    }
                    else
                    {
                        // Several rows open MProductPanelUC so one can be picked; uc.xEle is used
                        // only when OKClicked is set.
                        MProductPanelUC uc = new MProductPanelUC(xEle, _fmData.MenuItemId);

                        if (uc.cwin.OKClicked)
                        {
                            _viewModel.AddSMMBarcodeDatatoDataGrid(uc.xEle,editMode);  txtSerialNo.Focus();
                        }
                    }
                }
            }
            // Cleared on every path, including a cancelled panel, so the next scan or pick starts
            // with no product.
            _viewModel._headerData.MProduct = null;
        }

        //for Mproduct
        public void AddNewProductToDataGrid()
        {
            // The product's base unit is fetched so an existing row is matched by both product and
            // unit.
            MasterPropertiesHelper mph = new MasterPropertiesHelper();
            MstBaseUnitData mbud = mph.GetMstBaseUnitDataByGivenId(_viewModel._headerData.MProduct.Id);

            // Rows with the same product but another unit do not count as matches and are not
            // increased.
            List<MedicinesPurchaseVouchersBodyData> tempData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._headerData.MProduct.Id) && x.Unit.Id.Equals(mbud.BaseUnit.Id)).ToList();

            if (tempData != null && tempData.Count > 0)
            {
                // With QtyPopUp on, QtyUpdationProcess gets the current quantity; otherwise the
                // first matching row goes up by one, so 3 becomes 4.
                if (_viewModel._headerData.QtyPopUp) tempData[0].Qty = QtyUpdationProcess(tempData[0].Qty);
                else tempData[0].Qty = tempData[0].Qty + 1;

                // When the current bin equals EditBinId, the row's PendingRaisedQty is added back
                // to the branch and location balance, so a balance of 8 with 2 raised gives 10.
                // Any other bin uses the plain balance.
                if (_viewModel._headerData.StorageBin.Id == _viewModel._headerData.EditBinId) tempData[0].ReturnBalance = tempData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, tempData[0].Product) + tempData[0].PendingRaisedQty;
                else tempData[0].ReturnBalance = tempData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, tempData[0].Product);

            }
            else
            {
                // _bodyDataSource must not be empty, because its last row is read by index; that
                // row is the one filled when no existing row matches.
                MedicinesPurchaseVouchersBodyData purBody = _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1];
                // The last row is filled only when its Product is not null; otherwise nothing is
                // added.
                if (purBody.Product != null)
                {
                    // Replaces the row's product with the master record loaded by id, passed as a
                    // string.
                    purBody.Product = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.MProduct.Id.ToString());

                    // Passing 0 starts the quantity from zero, unlike the existing-row case, which
                    // starts from the row's own quantity.
                    purBody.Qty = QtyUpdationProcess(0);

                    // Computed after the product is set, because the balance lookup reads
                    // purBody.Product.
                    purBody.ReturnBalance = purBody.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, purBody.Product);

                    // Appends a new row so a fresh last row is ready for the next product.
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                }
            }
        }

    }

}
