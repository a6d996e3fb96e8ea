/*
 * Fills a purchase-return voucher either from rows picked in a search dialog or from an earlier
 * invoice named by a series-and-number string, and switches the screen between free entry,
 * invoice-bound entry and import. The invoice path runs btnInvFill_Click, ValidInvoiceNo,
 * DoInvNoFillMechanism and GetInvoiceNoData, then FillingInvoiceValues, which hands the Header
 * element to HeaderFillingValues and the Products element to BodyFillingValues. Every method reads
 * and writes the shared _viewModel._headerData and _viewModel._bodyDataSource. Body rows read the
 * header's Branch, Location and StorageBin for their balances, so those must be set before the
 * Products element is handled, and elements are handled in document order.
 */
namespace RalbeFen
{
    using PrivoLia.HospitalManagementModel;
    using PrivoLia.TransactionsModel;
    using GarlaRex;
    using GarlaRex.Helpers;
    using GarlaRex.ControlFactory;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using TalleTor.Helpers;
    using TalleTor.FusilEnums;
    using TalleTor.Rules;
    using System.Data;
    using System;
    using System.Xml.Linq;
    using TalleTor.Constants;
    using DevExpress.Xpf.Printing;
    using DevExpress.Xpf.Core;
    using TalleTor;
    using PendingType = TalleTor.LandevelEnums.PendingType;
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// Interaction logic for MedicinesPurchaseReturnsUC.xaml
    /// </summary>
    public partial class MedicinesPurchaseReturnsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Opens the search dialog for the selected bin and merges the chosen items into the grid.
        /// After each accepted selection it calls itself again, so the dialog keeps reopening until
        /// the user closes it without OK or accepts with no item whose QtyIssued is above zero.
        /// </summary>
        private void Searchpanel()
        {
            try
            {

                // A bin is required because the dialog is built from its Id; a missing bin or an
                // Id of 0 shows a message and moves focus to the bin combo instead.
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The dialog is scoped by bin, the header price list and the header date
                    // string, so changing any of these changes what the dialog can offer.
                    SearchPanelUC SearchPanelScreen = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);

                    CustomWindow cw = new CustomWindow(SearchPanelScreen, "Add", "Close", "Search Panel")
                    {
                        Width = 1300,
                        Height = 520

                    };
                    cw.ShowDialog();
                    // Comparing to true also covers a nullable OKClicked, where null counts as not
                    // accepted.
                    if (cw.OKClicked == true)
                    {
                        // Only rows where the user entered an issued quantity above zero are
                        // taken; all other dialog rows are ignored.
                        List<AccountingPOSSearchPanelBodyData> selectedList = SearchPanelScreen._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (selectedList != null && selectedList.Count > 0)
                        {
                            // Drops the last grid row before appending. Both fill paths end by
                            // calling AddNewRowToTheDataGridWithHeaderMstValues, which puts a row
                            // back at the end after the new items.
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }

                            foreach (AccountingPOSSearchPanelBodyData x in selectedList)
                            {
                                // Rows are matched on LineInfo alone, so the same product with a
                                // different LineInfo becomes a separate row rather than a merge.
                                var existingProduct = _viewModel._bodyDataSource.Where(y => y.LineInfo.Equals(x.LineInfo)).ToList();
                                if (existingProduct != null && existingProduct.Count == 0)
                                {
                                    MedicinesPurchaseVouchersBodyData newRow = new MedicinesPurchaseVouchersBodyData(_viewModel);
                                    newRow.Product = lh.GetMasterDataFromDataBaseUsingMstId(x.Product.Id.ToString());
                                    newRow.ConsignmentNo = x.ConsignmentNo;
                                    newRow.Brand = x.Brand;
                                    newRow.Category = x.Category;
                                    newRow.SubCategory = x.SubCategory;
                                    newRow.PartNo2 = x.PartNo2;
                                    newRow.Qty = x.QtyIssued;
                                    // CF must already be set on the new row at this point; with
                                    // Qty 12 and CF 6 the result is 2, and a CF of 0 throws
                                    // DivideByZeroException, which the outer catch logs.
                                    newRow.ConversionQty = newRow.Qty / newRow.CF;
                                    // ConversionRate here is SalesRate multiplied by CF, just as
                                    // the invoice fill in BodyFillingValues sets it to CF times
                                    // Rate.
                                    newRow.ConversionRate = x.SalesRate * newRow.CF;
                                    newRow.Size = x.Size;
                                    newRow.Color = x.Color;
                                    newRow.Rack = x.Rack;
                                    newRow.StyleNo = x.StyleNo;
                                    newRow.UPLUG = x.UPLUG;
                                    newRow.LineInfo = x.LineInfo;
                                    // Unlike ConversionRate, this uses SRate rather than SalesRate
                                    // as the per-unit value before scaling by CF.
                                    newRow.ConversionSalesRate = x.SRate * newRow.CF;
                                    newRow.CurrencyId = x.CurrencyId;
                                    newRow.ExchangeRate = x.ExchangeRate;
                                    newRow.MRP = x.MRP;
                                    // Row-level accounts left at Id 0 fall back to the header's
                                    // contra account and executive, so the header should be chosen
                                    // before searching.
                                    if (newRow.ContraAccount.Id == 0) newRow.ContraAccount = _viewModel._headerData.ContraAccount;
                                    if (newRow.Executive.Id == 0) newRow.Executive = _viewModel._headerData.Executive;

                                    _viewModel._bodyDataSource.Add(newRow);
                                    ExpiryDateEnableProcess(newRow);

                                    // Footer totals are recalculated after each added row, not
                                    // once at the end.
                                    _viewModel.UpdateFooterData();
                                }
                                else
                                {
                                    // A merge is allowed only while the combined quantity stays
                                    // within AvailableQty; for example an existing 3 plus 2 issued
                                    // against 4 available gives 5, which is refused with the
                                    // message.
                                    if ((existingProduct[0].Qty + x.QtyIssued) <= x.AvailableQty)
                                    {
                                        existingProduct[0].Qty = existingProduct[0].Qty + x.QtyIssued;
                                        // Merging also replaces the row's Rate with the dialog's
                                        // SRate, so the latest selection sets the price of the
                                        // whole merged line.
                                        existingProduct[0].Rate = x.SRate;
                                        ExpiryDateEnableProcess(existingProduct[0]);
                                    }
                                    else
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Already Scanned or Qty exceeded.");
                                    }
                                }
                            }
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            // Clears the dialog grid's source before the next dialog is opened by
                            // the call that follows.
                            SearchPanelScreen.dynamicReport.dgReport.ItemsSource = null;
                            Searchpanel();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the error log through ch.WriteErrorLog; the user sees no
                // message.
                ch.WriteErrorLog(ex.Message);
            }
        }   

        private void btnInvFill_Click(object sender, RoutedEventArgs e)
        {
            ValidInvoiceNo();
        }
        /// <summary>
        /// Checks the InvNo text, splits it into series and number, and starts the invoice fill
        /// only when both parts are present and the number parses as an int.
        /// </summary>
        private void ValidInvoiceNo()
        {
            // A blank or whitespace-only InvNo does nothing and shows no message.
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                // Index 0 is taken as the series and index 1 as the number; a split result with
                // fewer than two entries throws inside the try below and shows the invalid number
                // message.
                string[] copyVoucherNoAndSeries = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);
                string voucherSeries_Copy = copyVoucherNoAndSeries[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string copyVoucherNo = copyVoucherNoAndSeries[1];
                        if (!string.IsNullOrEmpty(copyVoucherNo))
                        {
                            // Non-digit text such as "12A" throws FormatException and a value
                            // beyond the int range throws OverflowException; the catch turns both
                            // into "Invalid Voucher Number."
                            int voucherNo_Copy = Convert.ToInt32(copyVoucherNoAndSeries[1]);
                            DoInvNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                            // Runs only when the fill call returns; the catch below also covers
                            // exceptions from this call and reports them as an invalid voucher
                            // number.
                            ExpiryDateForScanning();
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Invalid Voucher Series.");
                }
            }
        }

        

        /// <summary>
        /// Fetches the invoice as an XML string and, when one comes back, fills both header and
        /// body from it with the body cleared first and edit mode off.
        /// </summary>
        private void DoInvNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string editedDataStringFormat = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(editedDataStringFormat))
                {
                    XElement editedDataXEle = XElement.Parse(editedDataStringFormat);
                    bool requiredClear = true;
                    FillingInvoiceValues(editedDataXEle, requiredClear, false);
                }
                else
                {
                    // An empty or null reply is how an unknown series and number shows up here, so
                    // the user is asked for a valid number.
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                // XML parse failures and errors raised while filling are shown to the user with
                // the exception text.
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #region Filling Invoice Values

        /// <summary>
        /// Builds a request of the form Voucher/VoucherData with the two menu ids and the series
        /// and number as attributes, and passes it with the function name and the Handling
        /// transaction type to dch.GetResultFromDataBase, whose string result is returned
        /// unchanged.
        /// </summary>
        public string GetInvoiceNoData(string vs, int vno)
        {
            XElement mstPxEle = new XElement("Voucher", new XElement("VoucherData",
                               new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MedicinesPurchaseInvoiceBetweenBranches)),
                               new XAttribute("PRMenuItemId", Convert.ToInt32(MenuItemId.MedicinesPurchaseReturnsTransaction)),
                               new XAttribute("VS", vs),
                               new XAttribute("VN", vno)
                               ));
           return dch.GetResultFromDataBase(SPName.fnGetMedicinesPurchaseVoucherDataForDirectSales.ToString(), mstPxEle, TransType.Handling.ToString());
        }

        /// <summary>
        /// Walks the grandchildren of the root, so the reply is expected to nest Header and
        /// Products one level below it. Other element names are ignored.
        /// </summary>
        public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement x in editedDataXEle.Elements())
            {
                foreach (XElement y in x.Elements())
                {
                    if (y.Name.ToString() == "Header")
                    {
                        // Clearing is requred or Not
                        if (requiredClear)
                        {
                            HeaderFillingValues(y, editMode);
                        }
                    }
                    else if (y.Name.ToString() == "Products")
                    {
                        // Rows are always tagged with PendingType.Remaining here, and the footer
                        // is recalculated after each Products element.
                        BodyFillingValues(y, requiredClear, PendingType.Remaining);
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Copies one invoice header onto _headerData. Each child element overwrites the whole
        /// header, so with several children the last one wins. Attributes read without a null check
        /// must be present, or .Value throws NullReferenceException; attributes checked for null
        /// are optional and leave the old value when absent.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement y in headerXEle.Elements())
            {
                _viewModel._headerData.MrVNo = y.Attribute("TransId").Value;
                // The voucher date is set to now, not taken from the invoice; the invoice date
                // goes only into InvDate below.
                _viewModel._headerData.Date = DateTime.Now;

                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(y.Attribute("BranchId").Value);
                _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(branch, _viewModel.BranchList);

                // Location is taken straight from lh.GetCommonMstData, without the list check used
                // for Branch, Party and ContraAccount.
                _viewModel._headerData.Location = lh.GetCommonMstData(y.Attribute("LocationId").Value);
                CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(y.Attribute("AccountId").Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);

                _viewModel._headerData.DueDate = Convert.ToDateTime(y.Attribute("DueDate").Value);

                CommonMstData acc = lh.GetMasterDataFromDataBaseUsingMstId(y.Attribute("ContraAccountId").Value);
                _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(acc, _viewModel.ContraAccountList);

                if (y.Attribute("BinId") != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstData(y.Attribute("BinId").Value);
                }

                if (y.Attribute("TaxClassId") != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(y.Attribute("TaxClassId").Value);
                }
                if (y.Attribute("TaxTypeId") != null)
                {
                    _viewModel._headerData.TaxType = lh.GetCommonMstData(y.Attribute("TaxTypeId").Value);
                }
                _viewModel._headerData.PriceList = lh.GetCommonMstData(y.Attribute("PriceListId").Value);

                if (y.Attribute("SHEdCessAccountId") != null)
                {
                }
                // AgentId is required and must parse as a long; 0 or a negative id leaves Agent
                // unchanged.
                long agentId = Convert.ToInt64(y.Attribute("AgentId").Value);
                if (agentId > 0)
                {
                    // If the agent id is not found in AgentList, Agent is left unchanged.
                    var agent = _viewModel.AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _viewModel._headerData.Agent = agent;
                }

                _viewModel._headerData.Transporter = lh.GetCommonMstData(y.Attribute("TransporterId").Value);
                _viewModel._headerData.VoucherType = lh.GetCommonMstData(y.Attribute("VoucherTypeId").Value);
                _viewModel._headerData.Executive = lh.GetCommonMstData(y.Attribute("ExecutiveId").Value);

                _viewModel._headerData.RefBillNo = y.Attribute("RefBillNo").Value;
                _viewModel._headerData.RefBillDate = Convert.ToDateTime(y.Attribute("RefBillDate").Value);

                // These date strings use the current culture's short date format, so the displayed
                // text changes with the machine's regional settings.
                _viewModel._headerData.InvDate = Convert.ToDateTime(y.Attribute("Date").Value).ToShortDateString();
                _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(y.Attribute("RefBillDate").Value).ToShortDateString();
                _viewModel._headerData.InvRefBillNo = y.Attribute("RefBillNo").Value;

                if (y.Attribute("LRNo") != null)
                {
                    _viewModel._headerData.LRNo = y.Attribute("LRNo").Value;
                }

                if (y.Attribute("LRDate") != null)
                {
                    _viewModel._headerData.LRDate = Convert.ToDateTime(y.Attribute("LRDate").Value);
                }

                // Only switches Inclusive on when an order id above zero is present; nothing here
                // switches it off, so an earlier true value stays when the id is 0 or absent.
                if (y.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(y.Attribute("OrderVNoId").Value) > 0)
                    {
                        _viewModel._headerData.Inclusive = true;
                    }
                }

                if (y.Attribute("Broker") != null)
                {
                    _viewModel._headerData.Broker = y.Attribute("Broker").Value;
                }

                if (y.Attribute("Waybill") != null)
                {
                    _viewModel._headerData.Waybill = y.Attribute("Waybill").Value;
                }

                if (y.Attribute("Vehicle") != null)
                {
                    _viewModel._headerData.Vehicle = y.Attribute("Vehicle").Value;
                }

                if (y.Attribute("Driver") != null)
                {
                    _viewModel._headerData.Driver = y.Attribute("Driver").Value;
                }

                _viewModel._headerData.Remarks = y.Attribute("Remarks").Value;

                _viewModel._headerData.Currency = lh.GetCommonMstData(y.Attribute("CurrencyId").Value);
                _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(y.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal parses with the current culture, so the decimal separator in
                // the reply has to match it.
                _viewModel._headerData.ExchangeRate = Convert.ToDecimal(y.Attribute("ExchangeRate").Value);
            }
        }

        /// <summary>
        /// Builds one grid row per ProductsData element. The header's Branch, Location and
        /// StorageBin must already be set, because every row's balance lookups use their Ids. The
        /// method ends by appending one more row through AddNewRowToTheDataGridWithHeaderMstValues.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                // Without clearing, the invoice rows are appended after the rows already in the
                // grid.
                _viewModel._bodyDataSource.Clear();
            }

            foreach (XElement z in productsXEle.Elements())
            {
                if (z.Name.ToString() == "ProductsData")
                {
                    MedicinesPurchaseVouchersBodyData b = new MedicinesPurchaseVouchersBodyData(_viewModel);
                    b.Product = lh.GetMasterDataFromDataBaseUsingMstId(z.Attribute("ProductId").Value);
                    b.Description = b.Product.Description;
                    b.ProductGroup = b.Product.Group.Name;
                    b.Balance = b.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, b.Product);
                    b.Color = lh.GetCommonMstData(z.Attribute("ColorId").Value);
                    b.Size = lh.GetCommonMstData(z.Attribute("SizeId").Value);
                    CommonMstData acc = lh.GetMasterDataFromDataBaseUsingMstId(z.Attribute("ContraAccountId").Value);
                    b.ContraAccount = lh.ValidateWithGivenIdAndList(acc, _viewModel.ContraAccountList);
                    // Rows whose contra account resolves to Id 0 take the header's contra account
                    // instead.
                    if (b.ContraAccount.Id == 0)
                    {
                        b.ContraAccount = _viewModel._headerData.ContraAccount;
                    }
                    b.PendingTypeId = Convert.ToInt32(pendingType);
                    if (z.Attribute("PendingId") != null)
                    {
                        b.Reason = lh.GetCommonMstData(z.Attribute("PendingId").Value);
                    }
                    b.Unit = lh.GetCommonMstData(z.Attribute("UnitId").Value);
                    // CF is set here before any of the rates and quantities that are scaled by it
                    // below, so this order must be kept.
                    b.CF = Convert.ToDecimal(z.Attribute("CF").Value);
                    b.AgainstRNo = Convert.ToInt64(z.Attribute("RNo").Value);//RNo
                    if (z.Attribute("PendingVNo") != null)
                    {
                        b.PendingVNo = z.Attribute("PendingVNo").Value;
                    }
                    if (z.Attribute("PendingVDate") != null)
                    {
                        b.PendingVDate = Convert.ToDateTime(z.Attribute("PendingVDate").Value);
                        b.PendingVDateAsddMMyyyy = b.PendingVDate.ToShortDateString();
                    }
                    if (z.Attribute("PendingRefBillNo") != null)
                    {
                        b.PendingRefBillNo = z.Attribute("PendingRefBillNo").Value;
                    }
                    if (z.Attribute("PendingRefBillDate") != null)
                    {
                        b.PendingRefBillDate = Convert.ToDateTime(z.Attribute("PendingRefBillDate").Value).ToShortDateString();
                    }
                    if (z.Attribute("Qty") != null)
                    {
                        b.PendingQty = Convert.ToDecimal(z.Attribute("Qty").Value);
                    }
                    if (z.Attribute("ReturnQty") != null)
                    {
                        // Remaining quantity is the invoiced quantity less what was already
                        // returned; for example Qty 10 and ReturnQty 4 give 6. When ReturnQty is
                        // absent, PendingBalanceQty keeps whatever value b held before.
                        b.PendingBalanceQty = b.PendingQty - Convert.ToDecimal(z.Attribute("ReturnQty").Value);
                    }
                    // A positive remainder becomes the quantity to return, in both Qty and
                    // QtyInBase.
                    if (b.PendingBalanceQty > 0)
                    {
                        b.Qty = b.PendingBalanceQty;
                        b.QtyInBase = b.PendingBalanceQty;
                    }
                    else
                    {
                        // When nothing remains, for example 10 invoiced and 10 returned, the raw
                        // invoiced and returned amounts are kept instead; Qty is read here without
                        // a null check.
                        b.InvQty = Convert.ToDecimal(z.Attribute("Qty").Value);
                        if (z.Attribute("ReturnQty") != null)
                        {
                            b.ReturnQty = Convert.ToDecimal(z.Attribute("ReturnQty").Value);
                        }
                    }
                    // Qty is overwritten only when InvQty exceeds ReturnQty; in the 10 and 10 case
                    // it keeps its earlier value.
                    if (b.InvQty > b.ReturnQty) b.Qty = b.InvQty - b.ReturnQty;

                    // With Qty 6 and CF 2 this gives 3; a CF of 0 throws DivideByZeroException,
                    // which DoInvNoFillMechanism reports as an error.
                    b.ConversionQty = b.Qty / b.CF;
                    b.MRP = Convert.ToDecimal(z.Attribute("MRP").Value);
                    b.Rate = Convert.ToDecimal(z.Attribute("Rate").Value);
                    // For example CF 2 and Rate 50 give a ConversionRate of 100.
                    b.ConversionRate = b.CF * b.Rate;
                    b.DiscRate = Convert.ToDecimal(z.Attribute("DiscRate").Value);
                    b.Disc = Convert.ToDecimal(z.Attribute("Disc").Value);
                    if (z.Attribute("AddlDiscRate") != null) b.AddlDiscRate = Convert.ToDecimal(z.Attribute("AddlDiscRate").Value);
                    if (z.Attribute("AddlDisc") != null) b.AddlDisc = Convert.ToDecimal(z.Attribute("AddlDisc").Value);
                    b.Executive = lh.GetCommonMstData(z.Attribute("ExecutiveId").Value);
                    b.LineInfo = z.Attribute("LineInfo").Value;

                    // Barcode data sits two levels below ProductsData, and a value found here
                    // replaces the one set earlier, such as the Color and Size from the product
                    // element itself.
                    foreach (XElement x in z.Elements().Elements())
                    {
                        if (x.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (x.Attribute("ColorId") != null) b.Color = lh.GetCommonMstData(x.Attribute("ColorId").Value);
                            if (x.Attribute("SizeId") != null) b.Size = lh.GetCommonMstData(x.Attribute("SizeId").Value);
                            if (x.Attribute("BrandId") != null) b.Brand = lh.GetCommonMstData(x.Attribute("BrandId").Value);
                            if (x.Attribute("CategoryId") != null) b.Category = lh.GetCommonMstData(x.Attribute("CategoryId").Value);
                            if (x.Attribute("SubCategoryId") != null) b.SubCategory = lh.GetCommonMstData(x.Attribute("SubCategoryId").Value);
                            if (x.Attribute("TypeId") != null) b.Type = lh.GetCommonMstData(x.Attribute("TypeId").Value);
                            if (x.Attribute("SubTypeId") != null) b.SubType = lh.GetCommonMstData(x.Attribute("SubTypeId").Value);
                            if (x.Attribute("StyleId") != null) b.Style = lh.GetCommonMstData(x.Attribute("StyleId").Value);
                            if (x.Attribute("VariantId") != null) b.Variant = lh.GetCommonMstData(x.Attribute("VariantId").Value);
                            if (x.Attribute("MarginRate") != null) b.MarginPercentage = Convert.ToDecimal(x.Attribute("MarginRate").Value);
                            if (x.Attribute("SDiscRate") != null) b.SaleDiscPercentage = Convert.ToDecimal(x.Attribute("SDiscRate").Value);
                            if (x.Attribute("ConsignmentNo") != null) b.ConsignmentNo = x.Attribute("ConsignmentNo").Value;
                            if (x.Attribute("PartNo2") != null) b.PartNo2 = x.Attribute("PartNo2").Value;
                            if (x.Attribute("ExpiryDate") != null)
                            {
                                b.ExpiryDate = Convert.ToDateTime(x.Attribute("ExpiryDate").Value);
                            }
                            if (x.Attribute("PRate") != null)
                            {
                                b.PRate = Convert.ToDecimal(x.Attribute("PRate").Value);
                            }
                            // SalesRate and SRate get the same value, and ConversionSalesRate
                            // scales it by the CF set above; with CF 2 and SalesRate 30 it becomes
                            // 60.
                            if (x.Attribute("SalesRate") != null)
                            {
                                b.SalesRate = Convert.ToDecimal(x.Attribute("SalesRate").Value);
                                b.SRate = Convert.ToDecimal(x.Attribute("SalesRate").Value);
                                b.ConversionSalesRate = b.CF * b.SalesRate;
                            }
                            if (x.Attribute("RatioWithVAT") != null)
                            {
                                b.RatioWithVAT = Convert.ToDecimal(x.Attribute("RatioWithVAT").Value);
                            }
                            if (x.Attribute("RatioWithoutVAT") != null)
                            {
                                b.RatioWithoutVAT = Convert.ToDecimal(x.Attribute("RatioWithoutVAT").Value);
                            }
                            if (x.Attribute("CurrencyId") != null)
                            {
                                b.CurrencyId = Convert.ToInt64(x.Attribute("CurrencyId").Value);
                            }
                            if (x.Attribute("ExchangeRate") != null)
                            {
                                b.ExchangeRate = Convert.ToDecimal(x.Attribute("ExchangeRate").Value);
                            }
                            if (x.Attribute("RackId") != null) b.Rack = lh.GetCommonMstData(x.Attribute("RackId").Value);
                            if (x.Attribute("StyleNo") != null) b.StyleNo = x.Attribute("StyleNo").Value;
                            if (x.Attribute("UPLUG") != null) b.UPLUG = Convert.ToInt32(x.Attribute("UPLUG").Value);



                        }
                    }

                    // Called after the barcode values are copied onto b, so any of b's fields this
                    // lookup reads already hold them.
                    b.ReturnBalance = b.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, b.Product);

                    _viewModel._bodyDataSource.Add(b);
                }
            }
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }


        #endregion Filling Invoice Values

        /// <summary>
        /// Switches to invoice-bound entry by making the product, account, unit, discount and
        /// executive columns read-only. Party is cleared unless the screen is in edit mode, so an
        /// edited voucher keeps its party.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            if (!this.editMode)
                _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
        }

        /// <summary>
        /// Leaves invoice-bound entry: edit mode is turned off, the columns locked by
        /// SetAgainstInvNoConfiguration are made editable again except the product alias column,
        /// and Party, the body values and the invoice number are cleared.
        /// </summary>
        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
            this.editMode = false;
            SetColorToTheLastVoucherNo();
            this.comboBranch.IsReadOnly = false;
            this.comboBranch.IsEnabled = true;
            this.spInvNo.Visibility = Visibility.Collapsed;
            this.comboParty.IsEnabled = true;
            this.dgtmpProduct.IsReadOnly = false;
            this.dgComboColor.IsReadOnly = false;
            this.dgComboSize.IsReadOnly = false;
            this.dgPurchaseAcc.IsReadOnly = false;
            this.dgUnit.IsReadOnly = false;
            this.dgtcDiscRate.IsReadOnly = false;
            this.dgtcDisc.IsReadOnly = false;
            this.dgComboExecutive.IsReadOnly = false;
            _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
            _viewModel._headerData.InvNo = string.Empty;
        }

        /// <summary>
        /// Party is disabled here because in this mode it comes from the invoice header filled by
        /// HeaderFillingValues.
        /// </summary>
        private void SetAgainstInvNoConfiguration()
        {
            this.spInvNo.Visibility = Visibility.Visible;
            this.comboParty.IsEnabled = false;
            this.dgtmpProduct.IsReadOnly = true;
            this.dgtmpProductAlias.IsReadOnly = true;
        
            this.dgComboColor.IsReadOnly = true;
            this.dgComboSize.IsReadOnly = true;
            this.dgPurchaseAcc.IsReadOnly = true;
            this.dgUnit.IsReadOnly = true;
            this.dgtcDiscRate.IsReadOnly = true;
            this.dgtcDisc.IsReadOnly = true;
            this.dgComboExecutive.IsReadOnly = true;
        }

        /// <summary>
        /// Acts only when Import is 1. Header fields are moved into the body and collapsed, and the
        /// count of header panels still visible is passed on so the layout can be adjusted.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                this.editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(this.wpHeader, this.dgBody, this.dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(this.wpHeader);
                int count = 0;
                // Every child of wpHeader must be a StackPanel, because the foreach casts each
                // child and any other type throws InvalidCastException.
                foreach (StackPanel sp in this.wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        count++;
                    }
                }
                this.SalesScreenConfigurationAdjustmentProcess(count);

                this.btnGSF.Visibility = Visibility.Visible;
                this.btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Acts only when Import is 0, in which case the whole transaction is refreshed through
        /// RefreshTransaction.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this._viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
          
        }
    }
}
