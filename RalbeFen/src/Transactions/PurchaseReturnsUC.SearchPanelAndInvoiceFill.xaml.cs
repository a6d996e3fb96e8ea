/*
 * Code-behind for a purchase returns screen, covering three ways of filling it and two screen
 * modes. A product search dialog adds picked quantities to the body grid. An invoice number fills
 * the header and body from an earlier invoice: ValidInvoiceNo splits the number,
 * DoInvNoFillMechanism fetches the voucher as XML through GetInvoiceNoData, then
 * FillingInvoiceValues sends the Header and Products parts to HeaderFillingValues and
 * BodyFillingValues. Check boxes switch the against-invoice and import modes, and two buttons
 * build an Excel sample file or start an import. All paths read and write the same view model
 * header, the body collection and the editMode flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Rules;
using TalleTor.Constants;
using PrivoLia.TransactionsModel;
using DevExpress.Xpf.Grid;
using TalleTor.FusilEnums;
using DevExpress.Xpf.Printing;
using System.Drawing.Printing;
using GarlaRex.Helpers;
using System.Data;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using GarlaRex.ControlFactory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseReturnsUC.xaml
    /// </summary>
    public partial class PurchaseReturnsUC : UserControl, ITransaction,ITransEInv
    {

        #region  SearchPanel UC
        /// <summary>
        /// Opens the search panel for the selected bin and merges the picked quantities into the
        /// body grid. After each confirmed batch it calls itself again, so the dialog keeps
        /// reopening until the user closes it without OK or picks nothing.
        /// </summary>
        private void Searchpanel()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The panel is scoped to the header's storage bin, price list and date string,
                    // so these header values must be set before the button is used.
                    SearchPanelUC _searchPanelUC = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);

                    // The dialog shows "Add" and "Close" buttons, and OKClicked tells the code
                    // which one ended it.
                    CustomWindow _customWindow = new CustomWindow(_searchPanelUC, "Add", "Close","Search Panel");
                    _customWindow.Width = 1300;
                    _customWindow.Height = 520;
                    _customWindow.ShowDialog();
                    if (_customWindow.OKClicked)
                    {
                        // Only lines where the user entered an issued quantity above zero count.
                        // If there are none, the method ends without reopening the dialog.
                        List<AccountingPOSSearchPanelBodyData> tPOSList = _searchPanelUC._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (tPOSList != null && tPOSList.Count > 0)
                        {
                            // The last row is removed before new rows are appended, and
                            // AddNewRowToTheDataGridWithHeaderMstValues adds a fresh one after the
                            // loop, so the grid ends with a single such trailing row.
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }

                            foreach (AccountingPOSSearchPanelBodyData tempData in tPOSList)
                            {
                                // LineInfo is the merge key. A picked line that already exists in
                                // the body increases that row instead of adding a duplicate.
                                List<PurchaseVouchersBodyData> tProdData = _viewModel._bodyDataSource.Where(x => x.LineInfo.Equals(tempData.LineInfo)).ToList();
                                if (tProdData != null && tProdData.Count == 0)
                                {
                                    PurchaseVouchersBodyData tBodyData = new PurchaseVouchersBodyData(_viewModel);
                                    // The product is reloaded from the database by id rather than
                                    // taken from the search row object.
                                    tBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(tempData.Product.Id.ToString());
                                    tBodyData.ConsignmentNo = tempData.ConsignmentNo;
                                    tBodyData.Brand = tempData.Brand;
                                    tBodyData.Category = tempData.Category;
                                    tBodyData.SubCategory = tempData.SubCategory;
                                    tBodyData.PartNo2 = tempData.PartNo2;
                                    tBodyData.Qty = tempData.QtyIssued;
                                    // For new rows Rate takes the search row's SalesRate, while
                                    // SalesRate takes its SRate.
                                    tBodyData.Rate = tempData.SalesRate;
                                    tBodyData.Size = tempData.Size;
                                    tBodyData.Color = tempData.Color;
                                    tBodyData.Rack = tempData.Rack;
                                    tBodyData.StyleNo = tempData.StyleNo;
                                    tBodyData.UPLUG = tempData.UPLUG;
                                    tBodyData.LineInfo = tempData.LineInfo;
                                    tBodyData.SalesRate = tempData.SRate;
                                    tBodyData.CurrencyId = tempData.CurrencyId;
                                    tBodyData.ExchangeRate = tempData.ExchangeRate;
                                    tBodyData.MRP = tempData.MRP;

                                    // Rows that come without a contra account or executive (Id 0)
                                    // inherit the header's values.
                                    if (tBodyData.ContraAccount.Id == 0)
                                        tBodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                                    if (tBodyData.Executive.Id == 0)
                                        tBodyData.Executive = _viewModel._headerData.Executive;

                                    _viewModel._bodyDataSource.Add(tBodyData);
                                    ExpiryDateEnableProcess(tBodyData);
                                    // Footer totals are recalculated after each added row.
                                    _viewModel.UpdateFooterData();
                                }
                                else
                                {
                                    // The merged quantity may not exceed the available quantity.
                                    // Example: existing Qty 3, issued 2, available 6 gives 5 ≤ 6,
                                    // so Qty becomes 5. With available 4, the message is shown and
                                    // the row stays unchanged.
                                    if (tProdData[0].Qty + tempData.QtyIssued <= tempData.AvailableQty)
                                    {
                                        tProdData[0].Qty = tProdData[0].Qty + tempData.QtyIssued;
                                        // On a merge Rate is overwritten with the search row's
                                        // SRate.
                                        tProdData[0].Rate = tempData.SRate;
                                        ExpiryDateEnableProcess(tProdData[0]);
                                    }
                                    else
                                    {
                                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, "Already Scanned or Qty exceeded.");
                                    }
                                }
                            }
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                            // Clearing the report source before the recursive call keeps the old
                            // results from showing in the next panel.
                            _searchPanelUC.dynamicReport.dgReport.ItemsSource = null;
                            Searchpanel();
                        }
                    }
                }
                else
                {
                    // Without a bin no panel is opened, and focus moves to the bin combo so the
                    // user can pick one.
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the error log. The user sees no message.
                ch.WriteErrorLog(ex.Message);
            }
        }
        #endregion
        #region Invoice Flag

        private void btnInvFill_Click(object sender, RoutedEventArgs e)
        {
            // Fill button handler. All checks and the fill itself run in ValidInvoiceNo.
            ValidInvoiceNo();
        }
        /// <summary>
        /// Validates the header invoice number and starts the fill. An empty or whitespace number
        /// does nothing and shows no message.
        /// </summary>
        private void ValidInvoiceNo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                // vsnd splits the number into a series part (index 0) and a number part (index 1).
                string[] invNo = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);

                string invVs = invNo[0];
                if (!string.IsNullOrEmpty(invVs.ToLower()))
                {
                    // A missing index 1, or a number part that is not a valid Int32, throws inside
                    // this try. The catch then reports "Invalid Voucher Number." instead of
                    // failing.
                    try
                    {
                        string invVn = invNo[1];
                        if (!string.IsNullOrEmpty(invVn))
                        {
                            Int32 invVno = Convert.ToInt32(invNo[1]);
                            DoInvNoFillMechanism(invVs, invVno);
                            // Runs after the header and body have been filled from the invoice.
                            ExpiryDateForScanning();

                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Critical, "Invalid Voucher Series.");
                }
            }
        }
        /// <summary>
        /// Fetches the invoice as an XML string and loads it with clearing on. An empty result
        /// shows a prompt. XML parse errors and errors thrown while filling are shown as a warning
        /// with the exception text.
        /// </summary>
        private void DoInvNoFillMechanism( string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string _InvoiceDataStr = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(_InvoiceDataStr))
                {
                     XElement _voucherDataXele = XElement.Parse(_InvoiceDataStr);

                     // Passing true both overwrites the header and clears the existing body rows
                     // before the invoice rows are added.
                     bool requiredClear = true;
                     FillingInvoiceValues(_voucherDataXele, requiredClear, false);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, ex.Message);
            }
        }
        /// <summary>
        /// Builds a filter of the form Voucher/VoucherData with MenuItemId set to the Sales menu
        /// id, PRMenuItemId set to the Purchase Returns id, plus series VS and number VN. It runs
        /// usp_SelPurchaseVouchers in SelectFill mode and returns the result as a string.
        /// </summary>
        public string GetInvoiceNoData(string vs, int vno)
        {
            XElement filterXEle = new XElement("Voucher",
                                   new XElement("VoucherData",
                                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sales)),
                                       new XAttribute("PRMenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturns)),
                                       new XAttribute("VS", vs),
                                       new XAttribute("VN", vno)));

            return dch.GetResultFromDataBase(SPName.usp_SelPurchaseVouchers.ToString(), filterXEle, TransType.SelectFill.ToString());
        }
        /// <summary>
        /// Walks the parsed voucher two levels deep: each child of the root, then each of its
        /// children, choosing by name. Header elements are applied only when requiredClear is true.
        /// Products elements are always loaded, and the footer is recalculated after each one.
        /// </summary>
        public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement tempMainEle in editedDataXEle.Elements())
            {
                foreach (XElement tempSingleRowElement in tempMainEle.Elements())
                {
                    if (tempSingleRowElement.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(tempSingleRowElement, editMode);
                        }
                    }
                    else if (tempSingleRowElement.Name.ToString() == "Products")
                    {
                        // Every row loaded here is tagged with PendingType.Complete_QtyWise, which
                        // BodyFillingValues stores as its integer value.
                        BodyFillingValues(tempSingleRowElement, requiredClear, PendingType.Complete_QtyWise);
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Copies one invoice header into the view model header. If Header has several child
        /// elements, each overwrites the same fields, so the last one wins. Attributes read without
        /// a null check must be present: if one is missing, the call on its Value throws, and on
        /// the invoice fill path the catch in DoInvNoFillMechanism reports it.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement tempEle in headerXEle.Elements())
            {
                // The source invoice's TransId is kept in MrVNo.
                _viewModel._headerData.MrVNo = tempEle.Attribute("TransId").Value;
                // The return's own date is set to now. The invoice date is kept separately in
                // InvDate.
                _viewModel._headerData.Date = DateTime.Now;
                CommonMstData tBranch = lh.GetMasterDataFromDataBaseUsingMstId(tempEle.Attribute("BranchId").Value);
                // Branch, party and contra account are loaded by id and then passed through
                // ValidateWithGivenIdAndList with the view model's matching list.
                _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(tBranch, _viewModel.BranchList);
                _viewModel._headerData.Location = lh.GetCommonMstData(tempEle.Attribute("LocationId").Value);

                CommonMstData tParty = lh.GetMasterDataFromDataBaseUsingMstId(tempEle.Attribute("AccountId").Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(tParty, _viewModel.PartyList);

                _viewModel._headerData.DueDate = Convert.ToDateTime(tempEle.Attribute("DueDate").Value);
                CommonMstData tContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(tempEle.Attribute("ContraAccountId").Value);
                _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(tContraAccount, _viewModel.ContraAccountList);
                // Bin, tax class and tax type are optional. When absent, the current header values
                // stay.
                if (tempEle.Attribute("BinId") != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstData(tempEle.Attribute("BinId").Value);
                }
                if (tempEle.Attribute("TaxClassId") != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(tempEle.Attribute("TaxClassId").Value);
                }
                if (tempEle.Attribute("TaxTypeId") != null)
                {
                    _viewModel._headerData.TaxType = lh.GetCommonMstData(tempEle.Attribute("TaxTypeId").Value);
                }
                _viewModel._headerData.PriceList = lh.GetCommonMstData(tempEle.Attribute("PriceListId").Value);
                if (tempEle.Attribute("SHEdCessAccountId") != null)
                {
                }

                Int64 tAgentId = Convert.ToInt64(tempEle.Attribute("AgentId").Value);
                // An AgentId of zero or below, or a positive id not present in AgentList,
                // leaves the agent unchanged.
                if (tAgentId > 0)
                {
                    var agent = _viewModel.AgentList.Where(x => x.Id.Equals(tAgentId)).FirstOrDefault();
                    if (agent != null)
                        _viewModel._headerData.Agent = agent;
                }
                _viewModel._headerData.Transporter = lh.GetCommonMstData(tempEle.Attribute("TransporterId").Value);
                _viewModel._headerData.VoucherType = lh.GetCommonMstData(tempEle.Attribute("VoucherTypeId").Value);
                _viewModel._headerData.Executive = lh.GetCommonMstData(tempEle.Attribute("ExecutiveId").Value);
                _viewModel._headerData.RefBillNo = tempEle.Attribute("RefBillNo").Value;
                _viewModel._headerData.RefBillDate = Convert.ToDateTime(tempEle.Attribute("RefBillDate").Value);
                // InvDate and InvRefBillDate are stored as strings via ToShortDateString, so their
                // format follows the current culture.
                _viewModel._headerData.InvDate = Convert.ToDateTime(tempEle.Attribute("Date").Value).ToShortDateString();
                _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(tempEle.Attribute("RefBillDate").Value).ToShortDateString();
                _viewModel._headerData.InvRefBillNo = tempEle.Attribute("RefBillNo").Value;
                if (tempEle.Attribute("LRNo") != null)
                {
                    _viewModel._headerData.LRNo = tempEle.Attribute("LRNo").Value;
                }
                if (tempEle.Attribute("LRDate") != null)
                {
                    _viewModel._headerData.LRDate = Convert.ToDateTime(tempEle.Attribute("LRDate").Value);
                }
                // A positive OrderVNoId sets Inclusive to true. Nothing here sets it back to
                // false, so an earlier true value remains when the id is zero or missing.
                if (tempEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(tempEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _viewModel._headerData.Inclusive = true;
                    }
                }
             
              
                // Broker, waybill, vehicle and driver are copied only when present. Otherwise the
                // current values stay.
                if (tempEle.Attribute("Broker") != null)
                {
                    _viewModel._headerData.Broker = tempEle.Attribute("Broker").Value;
                }
                if (tempEle.Attribute("Waybill") != null)
                {
                    _viewModel._headerData.Waybill = tempEle.Attribute("Waybill").Value;
                }
                if (tempEle.Attribute("Vehicle") != null)
                {
                    _viewModel._headerData.Vehicle = tempEle.Attribute("Vehicle").Value;
                }
                if (tempEle.Attribute("Driver") != null)
                {
                    _viewModel._headerData.Driver = tempEle.Attribute("Driver").Value;
                }


                _viewModel._headerData.Remarks = tempEle.Attribute("Remarks").Value;
                _viewModel._headerData.Currency = lh.GetCommonMstData(tempEle.Attribute("CurrencyId").Value);
                _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(tempEle.Attribute("ExchangeRateTypeId").Value);
                _viewModel._headerData.ExchangeRate = Convert.ToDecimal(tempEle.Attribute("ExchangeRate").Value);
            }
        }

        /// <summary>
        /// Turns each ProductsData child into a body row and appends the trailing entry row at the
        /// end. Stock balances use the header's branch, location and bin ids. Through
        /// FillingInvoiceValues those ids come from the invoice only when the Header element is
        /// handled before Products, because both are processed in document order.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                // Clearing first is how a new invoice fill replaces the rows instead of adding to
                // them.
                _viewModel._bodyDataSource.Clear();
            }

            foreach (XElement elePro in productsXEle.Elements())
            {
                if (elePro.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData tBodyData = new PurchaseVouchersBodyData(_viewModel);
                    tBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(elePro.Attribute("ProductId").Value);

                    tBodyData.Description = tBodyData.Product.Description;
                    tBodyData.ProductGroup = tBodyData.Product.Group.Name;
                    // Balance is looked up per product for the header's branch, location and
                    // storage bin.
                    tBodyData.Balance = tBodyData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                        _viewModel._headerData.Location.Id,_viewModel._headerData.StorageBin.Id, tBodyData.Product);

                    tBodyData.Color = lh.GetCommonMstData(elePro.Attribute("ColorId").Value);
                    tBodyData.Size = lh.GetCommonMstData(elePro.Attribute("SizeId").Value);
                    CommonMstData tContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(elePro.Attribute("ContraAccountId").Value);
                    tBodyData.ContraAccount = lh.ValidateWithGivenIdAndList(tContraAccount, _viewModel.ContraAccountList);
                    // A row whose contra account resolves to Id 0 falls back to the header's
                    // contra account.
                    if (tBodyData.ContraAccount.Id == 0)
                    {
                        tBodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                    }

                    tBodyData.PendingTypeId = Convert.ToInt32(pendingType);

                    if (elePro.Attribute("PendingId") != null)
                    {
                        tBodyData.Reason = lh.GetCommonMstData(elePro.Attribute("PendingId").Value);
                    }

                    // CF is read here because QtyInBase below is derived from it.
                    tBodyData.Unit = lh.GetCommonMstData(elePro.Attribute("UnitId").Value);
                    tBodyData.CF = Convert.ToDecimal(elePro.Attribute("CF").Value);

                    // RNo keeps the row number of the invoice line this return row is against.
                    tBodyData.AgainstRNo = Convert.ToInt64(elePro.Attribute("RNo").Value);
                    if (elePro.Attribute("PendingVNo") != null)
                    {
                        tBodyData.PendingVNo = elePro.Attribute("PendingVNo").Value;
                    }

                    if (elePro.Attribute("PendingVDate") != null)
                    {
                        tBodyData.PendingVDate = Convert.ToDateTime(elePro.Attribute("PendingVDate").Value);
                        tBodyData.PendingVDateAsddMMyyyy = tBodyData.PendingVDate.ToShortDateString();
                    }

                    if (elePro.Attribute("PendingRefBillNo") != null)
                    {
                        tBodyData.PendingRefBillNo = elePro.Attribute("PendingRefBillNo").Value;
                    }

                    if (elePro.Attribute("PendingRefBillDate") != null)
                    {
                        tBodyData.PendingRefBillDate = Convert.ToDateTime(elePro.Attribute("PendingRefBillDate").Value).ToShortDateString();
                    }
                    // PendingQty is the invoiced quantity, and PendingBalanceQty is what is still
                    // returnable after earlier returns.
                    if (elePro.Attribute("Qty") != null)
                    {
                        tBodyData.PendingQty = Convert.ToDecimal(elePro.Attribute("Qty").Value);
                    }

                    if (elePro.Attribute("ReturnQty") != null)
                    {
                        // Example: Qty 10 and ReturnQty 4 give a balance of 6. Without a ReturnQty
                        // attribute, the balance keeps the value the row had when constructed.
                        tBodyData.PendingBalanceQty = tBodyData.PendingQty - Convert.ToDecimal(elePro.Attribute("ReturnQty").Value);
                    }

                    // With a positive balance the row is prefilled to return all of it. Example:
                    // balance 6 and CF 12 give Qty 6 and QtyInBase 72. At zero or below, such as
                    // Qty 10 with ReturnQty 10, Qty is not set, and only the invoiced and returned
                    // amounts are recorded in InvQty and ReturnQty.
                    if (tBodyData.PendingBalanceQty > 0)
                    {
                        tBodyData.Qty = tBodyData.PendingBalanceQty;
                        tBodyData.QtyInBase = tBodyData.PendingBalanceQty * tBodyData.CF;
                    }
                    else
                    {
                        tBodyData.InvQty = Convert.ToDecimal(elePro.Attribute("Qty").Value);
                        if (elePro.Attribute("ReturnQty") != null)
                        {
                            tBodyData.ReturnQty = Convert.ToDecimal(elePro.Attribute("ReturnQty").Value);
                        }
                    }

                    tBodyData.MRP = Convert.ToDecimal(elePro.Attribute("MRP").Value);
                    tBodyData.Rate = Convert.ToDecimal(elePro.Attribute("Rate").Value);
                    tBodyData.DiscRate = Convert.ToDecimal(elePro.Attribute("DiscRate").Value);
                    tBodyData.Disc = Convert.ToDecimal(elePro.Attribute("Disc").Value);
                    // Additional discount rate and amount are optional. The other pricing
                    // attributes above must be present.
                    if (elePro.Attribute("AddlDiscRate") != null)
                        tBodyData.AddlDiscRate = Convert.ToDecimal(elePro.Attribute("AddlDiscRate").Value);
                    if (elePro.Attribute("AddlDisc") != null)
                        tBodyData.AddlDisc = Convert.ToDecimal(elePro.Attribute("AddlDisc").Value);
                    tBodyData.Executive = lh.GetCommonMstData(elePro.Attribute("ExecutiveId").Value);
                    tBodyData.LineInfo = elePro.Attribute("LineInfo").Value;
                 
                    // Barcode details sit two levels below ProductsData, so grandchildren are
                    // scanned. Each attribute present overrides the row value, including the color
                    // and size set earlier from the row attributes. If several
                    // ProductsBarcodesData elements exist, later ones overwrite earlier ones.
                    foreach (XElement tempEle in elePro.Elements().Elements())
                    {
                        if (tempEle.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (tempEle.Attribute("ColorId") != null) tBodyData.Color = lh.GetCommonMstData(tempEle.Attribute("ColorId").Value);
                            if (tempEle.Attribute("SizeId") != null) tBodyData.Size = lh.GetCommonMstData(tempEle.Attribute("SizeId").Value);
                            if (tempEle.Attribute("BrandId") != null) tBodyData.Brand = lh.GetCommonMstData(tempEle.Attribute("BrandId").Value);
                            if (tempEle.Attribute("CategoryId") != null) tBodyData.Category = lh.GetCommonMstData(tempEle.Attribute("CategoryId").Value);
                            if (tempEle.Attribute("SubCategoryId") != null) tBodyData.SubCategory = lh.GetCommonMstData(tempEle.Attribute("SubCategoryId").Value);
                            if (tempEle.Attribute("TypeId") != null) tBodyData.Type = lh.GetCommonMstData(tempEle.Attribute("TypeId").Value);
                            if (tempEle.Attribute("SubTypeId") != null) tBodyData.SubType = lh.GetCommonMstData(tempEle.Attribute("SubTypeId").Value);
                            if (tempEle.Attribute("StyleId") != null) tBodyData.Style = lh.GetCommonMstData(tempEle.Attribute("StyleId").Value);
                            if (tempEle.Attribute("VariantId") != null) tBodyData.Variant = lh.GetCommonMstData(tempEle.Attribute("VariantId").Value);

                            if (tempEle.Attribute("MarginRate") != null) tBodyData.MarginPercentage = Convert.ToDecimal(tempEle.Attribute("MarginRate").Value);
                            if (tempEle.Attribute("SDiscRate") != null) tBodyData.SaleDiscPercentage = Convert.ToDecimal(tempEle.Attribute("SDiscRate").Value);
                            if (tempEle.Attribute("ConsignmentNo") != null) tBodyData.ConsignmentNo = tempEle.Attribute("ConsignmentNo").Value;
                             if (tempEle.Attribute("PartNo2") != null) tBodyData.PartNo2 = tempEle.Attribute("PartNo2").Value;
                              if (tempEle.Attribute("ExpiryDate") != null)
                            {
                                tBodyData.ExpiryDate = Convert.ToDateTime(tempEle.Attribute("ExpiryDate").Value);
                            }
                            if (tempEle.Attribute("PRate") != null)
                            {
                                tBodyData.PRate = Convert.ToDecimal(tempEle.Attribute("PRate").Value);
                            }
                            if (tempEle.Attribute("SalesRate") != null)
                            {
                                // One SalesRate attribute feeds both SalesRate and SRate.
                                tBodyData.SalesRate = Convert.ToDecimal(tempEle.Attribute("SalesRate").Value);
                                tBodyData.SRate = Convert.ToDecimal(tempEle.Attribute("SalesRate").Value);
                            }
                            if (tempEle.Attribute("RatioWithVAT") != null)
                            {
                                tBodyData.RatioWithVAT = Convert.ToDecimal(tempEle.Attribute("RatioWithVAT").Value);
                            }
                            if (tempEle.Attribute("RatioWithoutVAT") != null)
                            {
                                tBodyData.RatioWithoutVAT = Convert.ToDecimal(tempEle.Attribute("RatioWithoutVAT").Value);
                            }
                            if (tempEle.Attribute("CurrencyId") != null)
                            {
                                tBodyData.CurrencyId = Convert.ToInt64(tempEle.Attribute("CurrencyId").Value);
                            }
                            if (tempEle.Attribute("ExchangeRate") != null)
                            {
                                tBodyData.ExchangeRate = Convert.ToDecimal(tempEle.Attribute("ExchangeRate").Value);
                            }
                            if (tempEle.Attribute("RackId") != null) tBodyData.Rack = lh.GetCommonMstData(tempEle.Attribute("RackId").Value);
                             if (tempEle.Attribute("StyleNo") != null) tBodyData.StyleNo = tempEle.Attribute("StyleNo").Value;
                            if (tempEle.Attribute("UPLUG") != null)
                            {
                                tBodyData.UPLUG = Convert.ToInt32(tempEle.Attribute("UPLUG").Value);
                            }

                        }

                    }


                    // ReturnBalance is computed only after the barcode attributes have been
                    // applied to the row, using the same header branch, location and bin ids as
                    // Balance.
                    tBodyData.ReturnBalance = tBodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id,
                        _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, tBodyData.Product);

                    _viewModel._bodyDataSource.Add(tBodyData);
                }
            }
            // A trailing entry row is appended after the invoice rows.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }

        #endregion
        #region Against Inv. No. Configuration Hanlders

        /// <summary>
        /// Switching to against-invoice mode shows the invoice number panel and locks the party and
        /// the row columns. The party is cleared only when not in edit mode, so an edited voucher
        /// keeps its party. Body values are cleared in both cases.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            if (!editMode)
                _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
        }

        /// <summary>
        /// Leaving against-invoice mode resets editMode, unlocks the branch, party and row columns,
        /// hides the invoice panel, and clears the party, the body values and the invoice number.
        /// </summary>
        private void cbAgainstInvNo_Unchecked(object sender, RoutedEventArgs e)
        {
            editMode = false;
            SetColorToTheLastVoucherNo();
            comboBranch.IsReadOnly = false;
            comboBranch.IsEnabled = true;
            spInvNo.Visibility = Visibility.Collapsed;
            comboParty.IsEnabled = true;
            dgtmpProduct.IsReadOnly = false;
            dgComboColor.IsReadOnly = false;
            dgComboSize.IsReadOnly = false;
            dgPurchaseAcc.IsReadOnly = false;
            dgUnit.IsReadOnly = false;
            dgtcDiscRate.IsReadOnly = false;
            dgtcDisc.IsReadOnly = false;
            dgComboExecutive.IsReadOnly = false;
            _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
            _viewModel._headerData.InvNo = string.Empty;
        }

        /// <summary>
        /// Locks the product, alias, color, size, purchase account, unit, discount and executive
        /// columns, so rows filled from an invoice can't have these fields changed in the grid.
        /// </summary>
        private void SetAgainstInvNoConfiguration()
        {
            spInvNo.Visibility = Visibility.Visible;
            comboParty.IsEnabled = false;
            dgtmpProduct.IsReadOnly = true;
            dgtmpProductAlias.IsReadOnly = true;
            dgComboColor.IsReadOnly = true;
            dgComboSize.IsReadOnly = true;
            dgPurchaseAcc.IsReadOnly = true;
            dgUnit.IsReadOnly = true;
            dgtcDiscRate.IsReadOnly = true;
            dgtcDisc.IsReadOnly = true;
            dgComboExecutive.IsReadOnly = true;
        }
        #endregion

        #region Import Flag

        /// <summary>
        /// Does nothing unless the header's Import flag equals 1. Otherwise it clears the body
        /// values and leaves edit mode. It then moves header fields into the body and footer grids,
        /// collapses them in the header, and adjusts the layout to the number of header panels
        /// still visible.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader,dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int i = 0;
                // The foreach casts each child to StackPanel, so every child of wpHeader must be a
                // StackPanel. Example: if 3 of 8 panels stay visible, 3 is passed to the layout
                // adjustment.
                foreach (StackPanel tstPanel in wpHeader.Children)
                {
                    if (tstPanel.Visibility == Visibility.Visible)
                    {
                        i = i + 1;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(i);
                // The sample file and browse buttons become visible only in import mode.
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // The screen is refreshed only when Import is back at 0.
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }
        #endregion

        #region Excel Work
        /// <summary>
        /// Builds an Excel sample file with one tab per grid. It passes the body grid, then the
        /// charges/deductions grid, then the payments grid, in that order.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC _chargesUC = GetChargesDeductionsUC();
            PaymentsUC _paymentsUC = GetPaymentsUC();
            GenerateSampleFile _GSF = new GenerateSampleFile();
            List<DataGrid> _dgList = new List<DataGrid>();
            _dgList.Add(dgBody);
            _dgList.Add(_chargesUC.dgBody);
            _dgList.Add(_paymentsUC.dgBody);
            _GSF.GenerateSampleFileForTransactionsWithTabs(_dgList, "Purchase Returns Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Browse button handler that starts the Excel import.
            ImportFromExcelProcess();
        }

        #endregion
    }
}
