/*
 * Fills a medicines sales-return screen from an earlier sales voucher, either against an invoice
 * number or by copying another voucher. The invoice path reads the series and number from the
 * header's InvNo, asks the database for that voucher's XML through GetInvoiceNoData, and hands the
 * parsed tree to FillingInvoiceValues. That method passes Header, Products and Collections
 * elements to three fillers, which write into the shared _viewModel header data and body rows.
 * BodyFillingValues reads Branch, Location, StorageBin, ContraAccount and FillBalance from the
 * header data, so the Header element has to be filled before the Products element. The branch and
 * party-alias handlers reload the lists that those header lookups are checked against.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.TransactionsModel;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using System.Windows.Markup;
using GarlaRex;
using PrivoLia.HospitalManagementModel;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
using ConstantsClass = PrivoLia.XmlConstantsAndUtilities;

namespace RalbeFen
{
    public partial class HSPMedicinesNewReturnsUC : UserControl, ITransaction, HSPPatientCommonProperties, IComponentConnector, IStyleConnector
    {
        #region Against Inv No Configuration

        /// <summary>
        /// Switches the grid into against-invoice mode: it shows five columns and panels for
        /// invoice and return quantities, disables the party combo, and makes nine product, pricing
        /// and executive columns read-only, so those values can come only from the filled invoice.
        /// Nothing here turns the mode back off.
        /// </summary>
        private void SetAgainstInvNoConfiguration()
        {
            spInvNo.Visibility = Visibility.Visible;
            dgtcInvQty.Visibility = Visibility.Visible;
            dgtcFtrInvQty.Visibility = Visibility.Visible;
            dgtcReturnQty.Visibility = Visibility.Visible;
            dgtcFtrReturnQty.Visibility = Visibility.Visible;
            comboParty.IsEnabled = false;
            dgtmpProduct.IsReadOnly = true;
            dgtmpProductAlias.IsReadOnly = true;
            dgComboColor.IsReadOnly = true;
            dgComboSize.IsReadOnly = true;
            dgSalesAcc.IsReadOnly = true;
            dgUnit.IsReadOnly = true;
            dgtcDiscRate.IsReadOnly = true;
            dgtcDisc.IsReadOnly = true;
            dgComboExecutive.IsReadOnly = true;
        }

        /// <summary>
        /// Click handler for the invoice fill button; all validation and error reporting happen in
        /// ValidInvoiceNo.
        /// </summary>
        private void btnInvFill_Click(object sender, RoutedEventArgs e)
        {
            ValidInvoiceNo();
        }

        /// <summary>
        /// Checks the header's InvNo and, if it passes, fills the screen from that invoice and then
        /// calls ExpiryDateForScanning. An empty or whitespace-only InvNo does nothing and shows no
        /// message.
        /// </summary>
        private void ValidInvoiceNo()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.InvNo.Trim()))
            {
                // The result of vsd.GetVoucherSeriesAndVoucherNoBySpliting is used as an array:
                // index 0 is the series and index 1 is the number.
                string[] vnoArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo.Trim());
                string voucherSeries = vnoArray[0];
                // Only an empty series is rejected here. Lower-casing does not change whether the
                // string is empty.
                if (!string.IsNullOrEmpty(voucherSeries.ToLower()))
                {
                    // The try covers reading index 1, converting it and filling. A result with
                    // fewer than two entries, a non-numeric number, or an exception from
                    // ExpiryDateForScanning all end in the same "Invalid Voucher Number." warning.
                    try
                    {
                        string voucherNoword = vnoArray[1];

                        if (!string.IsNullOrEmpty(voucherNoword))
                        {
                            // Convert.ToInt32 accepts "007" as 7. Text such as "12A", or a value
                            // above int.MaxValue, throws and reaches the catch below.
                            int voucherNo = Convert.ToInt32(vnoArray[1]);
                            DoInvNoFillMechanism(voucherSeries, voucherNo);
                            ExpiryDateForScanning();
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
        /// Fetches the voucher XML, parses it, and fills the header, body and collections, always
        /// clearing the current rows first. Any exception from fetching, parsing or filling is
        /// caught here and its message is shown as an error. This also covers a required attribute
        /// that is missing or cannot be converted in the fillers.
        /// </summary>
        private void DoInvNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string xmlString = GetInvoiceNoData(voucherSeries_Copy, voucherNo_Copy);
                // An empty result means no voucher matched the series and number, so nothing is
                // parsed and the user is asked for a valid number.
                if (!string.IsNullOrEmpty(xmlString))
                {
                    XElement editedDataXEle = XElement.Parse(xmlString);
                    // The invoice path never asks before clearing; the copy path below can keep
                    // the existing rows instead.
                    bool requiredClear = true;
                    FillingInvoiceValues(editedDataXEle,requiredClear,false);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);                
            }
        }

        /// <summary>
        /// Builds a request with a single VoucherData element and passes it to
        /// dch.GetResultFromDataBase with the stored procedure name. The string that comes back is
        /// returned unchanged. For series "A" and number 12, VS="A" and VN="12" are sent together
        /// with the sales and sales-return menu item ids, both converted to int.
        /// </summary>
        public string GetInvoiceNoData(string vs, int vno)
        {
            string resultXMLString = string.Empty;
            XElement requestXML =
                    new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HospitalMedicineSales)),
                            new XAttribute("SRMenuItemId", Convert.ToInt32(MenuItemId.HospitalMedicineSalesReturnNew)),
                            new XAttribute("VS", vs),
                            new XAttribute("VN", vno)
                        )
                    );
            resultXMLString = dch.GetResultFromDataBase(SPName.uspGetMedicinesSalesDataByVsVnAndMenuItemId.ToString(), requestXML, TransType.GetData.ToString());
            return resultXMLString;
        }

        /// <summary>
        /// Walks two levels below the root and dispatches each grandchild by name. The elements are
        /// handled in document order, so the header must come before the products for
        /// BodyFillingValues to see the filled branch, location and bin. editMode is passed only to
        /// the header and collections fillers.
        /// </summary>
        public void FillingInvoiceValues(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement headerCollectionsXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in headerCollectionsXEle.Elements())
                {
                    if (headerXEle.Name.ToString() == ConstantsClass.Header)
                    {
                        // The header and the patient lookup run only when clearing. The patient
                        // lookup uses BaseData.Id, which HeaderFillingValues sets from
                        // VoucherTypeId just before, so the two calls must stay in this order.
                        if (requiredClear)
                        {
                            HeaderFillingValues(headerXEle, editMode);
                            patientsSearchWin.GettingPatientsDataUsingMstId(_viewModel._headerData.BaseData.Id);
                        }
                    }
                    else if (headerXEle.Name.ToString() == ConstantsClass.Products)
                    {
                        // Every products row is marked NotHavingPendingStatus. Footer totals are
                        // recalculated after each Products element, so they include the rows just
                        // added.
                        this.BodyFillingValues(headerXEle, requiredClear, PendingType.NotHavingPendingStatus);
                        _viewModel.UpdateFooterData();
                    }
                    // This is a separate if rather than an else-if. A Collections element is still
                    // handled regardless of the checks above.
                    if (headerXEle.Name.ToString() == ConstantsClass.Collections)
                    {
                        CollectionsFillingValues(headerXEle, editMode);
                    }

                }

            }

        }

        /// <summary>
        /// Copies one voucher's header attributes into _viewModel._headerData. Each child element
        /// overwrites the same fields, so if there are several, the last one wins. Attributes read
        /// without a null check are required: a missing one throws, and the exception is reported
        /// by the caller's catch.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement haderXEle in headerXEle.Elements())
            {
                _viewModel._headerData.MrVNo = haderXEle.Attribute(ConstantsClass.TransId).Value;
                // The return is dated now. The invoice's own date goes to InvDate as a short date
                // string further down.
                _viewModel._headerData.Date = DateTime.Now;

                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(haderXEle.Attribute(ConstantsClass.BranchId).Value);
                // Branch, party and contra account are looked up by id and then checked against
                // the lists currently loaded in the view model, so the result depends on which
                // lists the branch handler loaded.
                _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(branch, _viewModel.BranchList);

                _viewModel._headerData.Location = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.LocationId).Value);

                CommonMstData partyAccount = lh.GetMasterDataFromDataBaseUsingMstId(haderXEle.Attribute(ConstantsClass.AccountId).Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(partyAccount, _viewModel.PartyList);
                _viewModel._headerData.DueDate = Convert.ToDateTime(haderXEle.Attribute(ConstantsClass.DueDate).Value);

                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(haderXEle.Attribute(ConstantsClass.ContraAccountId).Value);
                _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);

                if (haderXEle.Attribute(ConstantsClass.BinId) != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.BinId).Value);
                }
                if (haderXEle.Attribute(ConstantsClass.TaxClassId) != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.TaxClassId).Value);
                }
                if (haderXEle.Attribute(ConstantsClass.TaxTypeId) != null)
                {
                    _viewModel._headerData.TaxType = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.TaxTypeId).Value);
                }
                _viewModel._headerData.PriceList = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.PriceListId).Value);
                if (haderXEle.Attribute(ConstantsClass.SHEdCessAccountId) != null)
                {
                    _viewModel._headerData.DiscStructure = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.SHEdCessAccountId).Value);
                }
                // An agent id of 0 or below leaves Agent as it was.
                long agentId = Convert.ToInt64(haderXEle.Attribute(ConstantsClass.AgentId).Value);

                

                if (agentId > 0)
                {
                    // A positive agent id not in AgentList leaves Agent unchanged.
                    var agent = _viewModel.AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _viewModel._headerData.Agent = agent;
                }
                _viewModel._headerData.Transporter = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.TransporterId).Value);
                // BaseData.Id is taken from the VoucherTypeId attribute. FillingInvoiceValues
                // passes this value to the patient lookup right after this method returns.
                _viewModel._headerData.BaseData.Id = Convert.ToInt64(haderXEle.Attribute(ConstantsClass.VoucherTypeId).Value);
                _viewModel._headerData.Executive = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.ExecutiveId).Value);
                _viewModel._headerData.RefBillNo = haderXEle.Attribute(ConstantsClass.RefBillNo).Value;
                _viewModel._headerData.RefBillDate = Convert.ToDateTime(haderXEle.Attribute(ConstantsClass.RefBillDate).Value);
                // InvDate and InvRefBillDate are stored as short date strings in the current
                // culture, while RefBillDate keeps the full DateTime.
                _viewModel._headerData.InvDate = Convert.ToDateTime(haderXEle.Attribute(ConstantsClass.Date).Value).ToShortDateString();
                _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(haderXEle.Attribute(ConstantsClass.RefBillDate).Value).ToShortDateString();
                _viewModel._headerData.InvRefBillNo = haderXEle.Attribute(ConstantsClass.RefBillNo).Value;
                if (haderXEle.Attribute(ConstantsClass.BeatId) != null)
                {
                    // When present, the BeatId attribute is stored as the in-patient transaction
                    // id.
                    _viewModel._headerData.InPatientTransId = Convert.ToInt64(haderXEle.Attribute(ConstantsClass.BeatId).Value);
                }
                if (haderXEle.Attribute(ConstantsClass.LRNo) != null)
                {
                    _viewModel._headerData.LRNo = haderXEle.Attribute(ConstantsClass.LRNo).Value;
                }
                if (haderXEle.Attribute(ConstantsClass.LRDate) != null)
                {
                    _viewModel._headerData.LRDate = Convert.ToDateTime(haderXEle.Attribute(ConstantsClass.LRDate).Value);
                }
                if (haderXEle.Attribute(ConstantsClass.OrderVNoId) != null)
                {
                    // Inclusive is only ever set to true here, when the order id is above 0. A 0
                    // or missing id leaves the previous value.
                    if (Convert.ToInt64(haderXEle.Attribute(ConstantsClass.OrderVNoId).Value) > 0)
                    {
                        _viewModel._headerData.Inclusive = true;
                    }
                }
                if (haderXEle.Attribute(ConstantsClass.Broker) != null)
                {
                    _viewModel._headerData.Broker = haderXEle.Attribute(ConstantsClass.Broker).Value;
                }
                if (haderXEle.Attribute(ConstantsClass.Waybill) != null)
                {
                    _viewModel._headerData.Waybill = haderXEle.Attribute(ConstantsClass.Waybill).Value;
                }
                if (haderXEle.Attribute(ConstantsClass.Vehicle) != null)
                {
                    _viewModel._headerData.Vehicle = haderXEle.Attribute(ConstantsClass.Vehicle).Value;
                }
                if (haderXEle.Attribute(ConstantsClass.Driver) != null)
                {
                    _viewModel._headerData.Driver = haderXEle.Attribute(ConstantsClass.Driver).Value;
                }
                _viewModel._headerData.Remarks = haderXEle.Attribute(ConstantsClass.Remarks).Value;

                _viewModel._headerData.Currency = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.CurrencyId).Value);
                _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(haderXEle.Attribute(ConstantsClass.ExchangeRateTypeId).Value);
                // The exchange rate is required and parsed with Convert.ToDecimal in the current
                // culture.
                _viewModel._headerData.ExchangeRate = Convert.ToDecimal(haderXEle.Attribute(ConstantsClass.ExchangeRate).Value);
            }
        }

        /// <summary>
        /// Turns each ProductsData child into a body row, appends it to _bodyDataSource, and then
        /// appends one more row through AddNewRowToTheDataGridWithHeaderMstValues. That extra row
        /// is added even when no products were found. Without ClearingRequired, the new rows are
        /// added after the existing ones.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
            }
            foreach (XElement productXEle in productsXEle.Elements())
            {
                if (productXEle.Name.ToString() == ConstantsClass.ProductsData)
                {
                    HSPMedicinesReturnsNewBodyData newBodyData = new HSPMedicinesReturnsNewBodyData(_viewModel);
                    newBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productXEle.Attribute(ConstantsClass.ProductId).Value);
                    newBodyData.Description = newBodyData.Product.Description;
                    // The product's Group is dereferenced without a check, so the lookup must
                    // return a product whose group is set.
                    newBodyData.ProductGroup = newBodyData.Product.Group.Name;
                    if (productXEle.Attribute(ConstantsClass.CostCentreId) != null)
                    newBodyData.IsUnique = Convert.ToInt32(productXEle.Attribute(ConstantsClass.CostCentreId).Value);
                    // The balance is read for the header's branch, location and storage bin, so
                    // all three must already be filled from the Header element.
                    newBodyData.Balance = newBodyData.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, newBodyData.Product);
                    newBodyData.Color = lh.GetCommonMstData(productXEle.Attribute(ConstantsClass.ColorId).Value);
                    newBodyData.Size = lh.GetCommonMstData(productXEle.Attribute(ConstantsClass.SizeId).Value);

                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productXEle.Attribute(ConstantsClass.ContraAccountId).Value);
                    newBodyData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);
                    // A row contra account that fails the list check (Id 0) falls back to the
                    // header's contra account.
                    if(newBodyData.ContraAccount.Id==0)
                    {
                        newBodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                    }
                    newBodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    if (productXEle.Attribute(ConstantsClass.PendingId) != null)
                    {
                        newBodyData.Reason = lh.GetCommonMstData(productXEle.Attribute(ConstantsClass.PendingId).Value);
                    }

                    newBodyData.Unit = lh.GetCommonMstData(productXEle.Attribute(ConstantsClass.UnitId).Value);
                    newBodyData.CF = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.CF).Value);
                    newBodyData.AgainstRNo = Convert.ToInt64(productXEle.Attribute(ConstantsClass.RNo).Value);
                    // When the row reports a pending balance, it seeds the conversion and base
                    // quantities. Otherwise InvQty comes from the invoice's Qty attribute.
                    if (newBodyData.PendingBalanceQty > 0)
                    {
                        newBodyData.ConversionQty = newBodyData.PendingBalanceQty;
                        newBodyData.QtyInBase = newBodyData.PendingBalanceQty;
                    }
                    else
                    {
                        newBodyData.InvQty = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.Qty).Value);
                    }
                    if (productXEle.Attribute(ConstantsClass.ReturnQty) != null)
                    {
                        newBodyData.ReturnQty = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.ReturnQty).Value);
                    }
                    // ConversionQty ends up as the remaining invoice quantity in conversion units,
                    // but only when FillBalance is 1 and something is left. For example, InvQty
                    // 10, ReturnQty 4 and CF 2 give (10 − 4) / 2 = 3. In every other case it is 0.
                    // With CF 0 on the first branch, the decimal division throws
                    // DivideByZeroException.
                    if (newBodyData.InvQty > newBodyData.ReturnQty && _viewModel._headerData.FillBalance == 1)
                        newBodyData.ConversionQty = (newBodyData.InvQty - newBodyData.ReturnQty) / newBodyData.CF;
                    else
                        newBodyData.ConversionQty = 0;
                    
                    newBodyData.MRP = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.MRP).Value);
                    newBodyData.Rate = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.Rate).Value);
                    // The rate per conversion unit is CF times the base rate; for example, CF 2
                    // and Rate 15 give a ConversionRate of 30.
                    newBodyData.ConversionRate = newBodyData.CF * newBodyData.Rate;
                    newBodyData.DiscRate = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.DiscRate).Value);
                    newBodyData.Disc = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.Disc).Value);
                    if (productXEle.Attribute(ConstantsClass.AddlDiscRate) != null)
                        newBodyData.AddlDiscRate = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.AddlDiscRate).Value);
                    if (productXEle.Attribute(ConstantsClass.AddlDisc) != null)
                        newBodyData.AddlDisc = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.AddlDisc).Value);
                    newBodyData.Executive = lh.GetCommonMstData(productXEle.Attribute(ConstantsClass.ExecutiveId).Value);
                    newBodyData.LineInfo = productXEle.Attribute(ConstantsClass.LineInfo).Value;
                    // The expiry date from the product's Date1 attribute can be overridden by a
                    // barcode ExpiryDate below. ExpiryDateString is refreshed each time the date
                    // is set.
                    if (productXEle.Attribute(ConstantsClass.Date1) != null)
                    {
                        newBodyData.ExpiryDate = Convert.ToDateTime(productXEle.Attribute(ConstantsClass.Date1).Value);
                        newBodyData.ExpiryDateString = newBodyData.ExpiryDateAsddMMyyyy;
                    }
                    // This loop looks at the grandchildren of the product element, not its direct
                    // children, and acts only on ProductsBarcodesData elements. Any attribute
                    // present there overwrites the value set from the product element, such as
                    // Color and Size.
                    foreach (XElement productBarcodeXEle in productXEle.Elements().Elements())
                    {
                        if (productBarcodeXEle.Name.ToString() == ConstantsClass.ProductsBarcodesData)
                        {
                            if (productBarcodeXEle.Attribute(ConstantsClass.ColorId) != null) newBodyData.Color = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.ColorId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.SizeId) != null) newBodyData.Size = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.SizeId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.BrandId) != null) newBodyData.Brand = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.BrandId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.CategoryId) != null) newBodyData.Category = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.CategoryId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.SubCategoryId) != null) newBodyData.SubCategory = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.SubCategoryId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.TypeId) != null) newBodyData.Type = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.TypeId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.SubTypeId) != null) newBodyData.SubType = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.SubTypeId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.StyleId) != null) newBodyData.Style = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.StyleId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.VariantId) != null) newBodyData.Variant = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.VariantId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.MarginRate) != null) newBodyData.MarginPercentage = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.MarginRate).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.SDiscRate) != null) newBodyData.SaleDiscPercentage = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.SDiscRate).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.ConsignmentNo) != null) newBodyData.ConsignmentNo = productBarcodeXEle.Attribute(ConstantsClass.ConsignmentNo).Value;
                            if (productBarcodeXEle.Attribute(ConstantsClass.PartNo2) != null) newBodyData.PartNo2 = productBarcodeXEle.Attribute(ConstantsClass.PartNo2).Value;
                            if (productBarcodeXEle.Attribute(ConstantsClass.ExpiryDate) != null)
                            {
                                newBodyData.ExpiryDate = Convert.ToDateTime(productBarcodeXEle.Attribute(ConstantsClass.ExpiryDate).Value);
                                newBodyData.ExpiryDateString = newBodyData.ExpiryDateAsddMMyyyy;
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.PRate) != null)
                            {
                                newBodyData.PRate = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.PRate).Value);
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.SalesRate) != null)
                            {
                                // The same SalesRate attribute fills both SalesRate and SRate.
                                newBodyData.SalesRate = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.SalesRate).Value);
                                newBodyData.SRate = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.SalesRate).Value);
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.RatioWithVAT) != null)
                            {
                                newBodyData.RatioWithVAT = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.RatioWithVAT).Value);
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.RatioWithoutVAT) != null)
                            {
                                newBodyData.RatioWithoutVAT = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.RatioWithoutVAT).Value);
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.CurrencyId) != null)
                            {
                                newBodyData.CurrencyId = Convert.ToInt64(productBarcodeXEle.Attribute(ConstantsClass.CurrencyId).Value);
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.ExchangeRate) != null)
                            {
                                newBodyData.ExchangeRate = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.ExchangeRate).Value);
                            }
                            if (productBarcodeXEle.Attribute(ConstantsClass.RackId) != null)
                                newBodyData.Rack = lh.GetCommonMstData(productBarcodeXEle.Attribute(ConstantsClass.RackId).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.StyleNo) != null)
                                newBodyData.StyleNo = productBarcodeXEle.Attribute(ConstantsClass.StyleNo).Value;
                            if (productBarcodeXEle.Attribute(ConstantsClass.UPLUG) != null)
                                newBodyData.UPLUG = Convert.ToInt32(productBarcodeXEle.Attribute(ConstantsClass.UPLUG).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.SchemeQty) != null)
                                newBodyData.SchemeQty = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.SchemeQty).Value);
                            if (productBarcodeXEle.Attribute(ConstantsClass.SchemeDiscRate) != null)
                                newBodyData.BSchemeDiscRate = Convert.ToDecimal(productBarcodeXEle.Attribute(ConstantsClass.SchemeDiscRate).Value);
                        }
                    }

                    // When present, the BED attribute fills BillDisc.
                    if (productXEle.Attribute(ConstantsClass.BED) != null)
                        newBodyData.BillDisc = Convert.ToDecimal(productXEle.Attribute(ConstantsClass.BED).Value);

                    // The return balance is computed after the barcode attributes are applied,
                    // using the header's storage bin and the row's product.
                    newBodyData.ReturnBalance = newBodyData.GetBarcodeProductReturnBalanceByBranchAndLocation(_viewModel._headerData.StorageBin.Id, newBodyData.Product);
                    

                    
                    _viewModel._bodyDataSource.Add(newBodyData);
                }
            }
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

        }

        /// <summary>
        /// Copies Customer and MobileNo into the header data when present. Missing attributes leave
        /// the old values, and when there are several child elements, the last one wins. editMode
        /// is not used here.
        /// </summary>
        public void CollectionsFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement haderXEle in headerXEle.Elements())
            {
                if (haderXEle.Attribute(ConstantsClass.Customer) != null)
                {
                    _viewModel._headerData.Customer = haderXEle.Attribute(ConstantsClass.Customer).Value;
                }
                if (haderXEle.Attribute(ConstantsClass.MobileNo) != null)
                {
                    _viewModel._headerData.MobileNo = haderXEle.Attribute(ConstantsClass.MobileNo).Value;
                }
            }

        }

        #endregion

        /// <summary>
        /// Click handler for the copy fill button; it runs the same series and number checks as the
        /// invoice path, but on txtCopyVNo.
        /// </summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            ValidCopyVNo();
        }

        /// <summary>
        /// Same checks as ValidInvoiceNo, using the text in txtCopyVNo. An empty box does nothing,
        /// a bad number shows "Invalid Voucher Number.", and an empty series shows "Invalid Voucher
        /// Series.".
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] vnoArray = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
                string voucherSeries = vnoArray[0];
                if (!string.IsNullOrEmpty(voucherSeries.ToLower()))
                {
                    try
                    {
                        string voucherNoword = vnoArray[1];

                        if (!string.IsNullOrEmpty(voucherNoword))
                        {
                            // "007" becomes 7; non-numeric or out-of-range text throws into the
                            // catch below.
                            int voucherNo = Convert.ToInt32(vnoArray[1]);
                            DoCopyVNoFillMechanism(voucherSeries, voucherNo);
                            ExpiryDateForScanning();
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
        /// Fetches the voucher to copy for this form's menu item and decides whether the current
        /// rows are cleared before FillValuesOfTheTransactionForTheEditedVoucherNo fills from it.
        /// Exceptions are shown as an error message.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string xmlString = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(xmlString))
                {
                    XElement editedDataXEle = XElement.Parse(xmlString);
                    bool requiredClear = true;
                    // The prompt appears only with more than one row, so a grid holding just its
                    // single row is cleared without asking.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            // Answering No keeps the existing rows and passes requiredClear as
                            // false.
                            if (!msh.MessageBox(MessageType.Warning, "Do you want to clear the data?", "Yes", "No"))
                            {
                                requiredClear = false;
                            }
                        }
                        else
                        {
                            // In edit mode there is no prompt: the rows are cleared and the
                            // editMode field is reset to false, so the next copy fill will ask.
                            editMode = false;
                        }
                    }
                    FillValuesOfTheTransactionForTheEditedVoucherNo(editedDataXEle, requiredClear,false);
                }
                else
                {
                    MessageBox.Show("Please enter valid Voucher No", "Message", MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #region Party Alias

        /// <summary>
        /// Runs only when master aliases are enabled and isParty is false. isPartyAlias stays true
        /// only for the span of the call, so code that runs during it can tell that the party
        /// change came from the alias combo.
        /// </summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TalleTor.Constants.LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(this.comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }

        #endregion

        #region Branch

        /// <summary>
        /// Reloads the lists that depend on the selected branch. A null branch or an Id of 0 or
        /// below gives an empty location list. The combo's ItemsSource is set again because
        /// LocationList is replaced with a new list each time.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            this.comboLocation.ItemsSource = _viewModel.LocationList;

            this.GetStorageBinsList();

            // Party and contra account lists follow the branch only when
            // EnableBranchWiseFinancialAccounts is set; otherwise both lists stay as they were.
            // ShowOnlyCustomersInSales chooses between the customer group and the wider parties
            // group, and both include cash, bank and OD accounts.
            if (TalleTor.Constants.LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                if (TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                else
                    _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);

                this.comboParty.ItemsSource = _viewModel.PartyList;
                // The contra account list holds purchase-listed accounts for the selected branch.
                // The header and body fillers check contra accounts against this list.
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PurchaseListedAccount, MasterType.Account, _viewModel._headerData.Branch);
                this.comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        #endregion
    }
}
