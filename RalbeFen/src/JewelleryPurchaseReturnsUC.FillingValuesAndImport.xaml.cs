/*
 * Loads a saved jewellery purchase-return voucher from XML into the screen's view model and
 * handles the screen's own UI events. HeaderFillingValues copies header attributes into
 * `_viewModel._headerData`. BodyFillingValues then builds one body line per product element,
 * adding barcode details and stone rows. It reads the header's Branch, Location, StorageBin and
 * ContraAccount, so the header must be filled first. The event handlers switch the screen between
 * free entry, against-invoice and import modes using the shared `editMode` field. They also pick a
 * tax class when the party changes, and keep the body grid's rows, footer and trailing blank row
 * in step.
 */
#region USING NAMESPACES
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Xml.Linq;
using TalleTor.FusilEnums;
using System.IO;
using TalleTor.DataModel;
using ValdaVio;
using System.Windows.Media;
using System.ComponentModel;
using System.Text.RegularExpressions;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseReturnsUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseReturnsUC : UserControl,ITransaction
    {
        #region HEADER DATA FILLING VALUES

        /// <summary>
        /// Every child element of `headerXEle` is treated as one header record, so with several
        /// children the last one's values win. Attributes read without a null check must be present
        /// or `.Value` throws NullReferenceException: TransId, BranchId, LocationId, AccountId,
        /// DueDate, ContraAccountId, PriceListId, AgentId, TransporterId, VoucherTypeId,
        /// ExecutiveId, RefBillNo, RefBillDate, Remarks, CurrencyId, ExchangeRateTypeId and
        /// ExchangeRate. Attributes that are checked first leave the matching header property
        /// unchanged when absent.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            //**************************************************
            //param1 -> Header Xml for data fill
            //param2 -> if its Edit Mode call HeaderChanges()
            //**************************************************
            foreach (XElement headerElement in headerXEle.Elements())
            {
                _viewModel._headerData.MrVNo = headerElement.Attribute("TransId").Value;
                // The voucher date is not read from the XML; a loaded voucher always takes the
                // current date and time.
                _viewModel._headerData.Date = DateTime.Now;
                CommonMstData Branch = lh.GetMasterDataFromDataBaseUsingMstId(headerElement.Attribute("BranchId").Value);
                // The record fetched by BranchId goes through ValidateWithGivenIdAndList against
                // BranchList before it is stored. Party and ContraAccount below follow the same
                // two-step pattern with their own lists.
                _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(Branch, _viewModel.BranchList);
                _viewModel._headerData.Location = lh.GetCommonMstData((headerElement.Attribute("LocationId").Value));
                CommonMstData partyList = lh.GetMasterDataFromDataBaseUsingMstId(headerElement.Attribute("AccountId").Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(partyList, _viewModel.PartyList);
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read. The same applies to RefBillDate, LRDate and the body dates.
                _viewModel._headerData.DueDate = Convert.ToDateTime(headerElement.Attribute("DueDate").Value);
                CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerElement.Attribute("ContraAccountId").Value);
                _viewModel._headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);
                // BinId is optional here, yet BodyFillingValues reads `StorageBin.Id`, so
                // StorageBin must be non-null by the time the body is filled.
                if (headerElement.Attribute("BinId") != null)
                {
                    _viewModel._headerData.StorageBin = lh.GetCommonMstData(headerElement.Attribute("BinId").Value);
                }
                if (headerElement.Attribute("TaxClassId") != null)
                {
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(headerElement.Attribute("TaxClassId").Value);
                }
                if (headerElement.Attribute("TaxTypeId") != null)
                {

                }
                // PriceListId has no null check, unlike TaxClassId and BinId above, so it is
                // required.
                _viewModel._headerData.PriceList =lh.GetCommonMstData(headerElement.Attribute("PriceListId").Value);
                if (headerElement.Attribute("SHEdCessAccountId") != null)
                {

                }
                // Agent
                long agentId = Convert.ToInt64(headerElement.Attribute("AgentId").Value);
                // An agent id of 0 or below means no agent. A positive id is looked up in
                // AgentList, and the first match is used; with no match Agent is unchanged.
                if (agentId > 0)
                {
                    var agent = _viewModel.AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _viewModel._headerData.Agent = agent;
                }
                // Transporter, VoucherType and Executive are all required attributes, read without
                // a list check.
                _viewModel._headerData.Transporter = lh.GetCommonMstData((headerElement.Attribute("TransporterId").Value));
                _viewModel._headerData.VoucherType = lh.GetCommonMstData((headerElement.Attribute("VoucherTypeId").Value));
                _viewModel._headerData.Executive = lh.GetCommonMstData(headerElement.Attribute("ExecutiveId").Value);
                _viewModel._headerData.RefBillNo = headerElement.Attribute("RefBillNo").Value;
                _viewModel._headerData.RefBillDate = Convert.ToDateTime(headerElement.Attribute("RefBillDate").Value);
                if (headerElement.Attribute("LRNo") != null)
                {
                    _viewModel._headerData.LRNo = headerElement.Attribute("LRNo").Value;
                }
                if (headerElement.Attribute("LRDate") != null)
                {
                    _viewModel._headerData.LRDate = Convert.ToDateTime(headerElement.Attribute("LRDate").Value);
                }
                // Inclusive is only ever set to true here. An absent OrderVNoId, or one of 0 or
                // below, leaves its earlier value untouched. For example, OrderVNoId "12" sets it
                // true, while "0" changes nothing.
                if (headerElement.Attribute("OrderVNoId") != null)
                {
                    // Convert.ToInt64 throws FormatException if the attribute is present but not a
                    // whole number.
                    if (Convert.ToInt64(headerElement.Attribute("OrderVNoId").Value) > 0)
                    {
                        _viewModel._headerData.Inclusive = true;
                    }
                }
                // Broker, Waybill, Vehicle and Driver are optional text fields, copied as-is when
                // present.
                if (headerElement.Attribute("Broker") != null)
                {
                    _viewModel._headerData.Broker = headerElement.Attribute("Broker").Value;
                }
                if (headerElement.Attribute("Waybill") != null)
                {
                    _viewModel._headerData.Waybill = headerElement.Attribute("Waybill").Value;
                }
                if (headerElement.Attribute("Vehicle") != null)
                {
                    _viewModel._headerData.Vehicle = headerElement.Attribute("Vehicle").Value;
                }
                if (headerElement.Attribute("Driver") != null)
                {
                    _viewModel._headerData.Driver = headerElement.Attribute("Driver").Value;
                }
                _viewModel._headerData.Remarks = headerElement.Attribute("Remarks").Value;
                _viewModel._headerData.Currency = lh.GetCommonMstData(headerElement.Attribute("CurrencyId").Value);
                _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(headerElement.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal uses the current culture's decimal separator.
                _viewModel._headerData.ExchangeRate = Convert.ToDecimal(headerElement.Attribute("ExchangeRate").Value);
            }
        }

        #endregion HEADER DATA FILLING VALUES

        #region BODY DATA FILLING VALUES

        /// <summary>
        /// Each `ProductsData` child becomes one JewelleryOpeningStockBodyData line, appended to
        /// `_bodyDataSource`. The header's Branch, Location and StorageBin must already be set,
        /// because their Ids feed both balance lookups. `pendingType` is stored on every line as an
        /// int.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            //****************************************************************
            //param1 -> Invoice Xml for data fill
            //param2 -> if we want to clear data before entering new data
            //param3 -> if we are taking data by partial pending data pull
            //****************************************************************
            if (ClearingRequired)
            {
                // When `ClearingRequired` is false, the new lines are appended after the existing
                // ones instead of replacing them.
                _viewModel._bodyDataSource.Clear();
            }
            foreach (XElement productsElement in productsXEle.Elements())
            {
                // Child elements with any other name are skipped.
                if (productsElement.Name.ToString() == "ProductsData")
                {
                    JewelleryOpeningStockBodyData bd = new JewelleryOpeningStockBodyData(_viewModel);
                    bd.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsElement.Attribute("ProductId").Value);
                    // Description and ProductGroup come from the product record, not from the XML,
                    // so the product must have a non-null Group.
                    bd.Description = bd.Product.Description;
                    bd.ProductGroup = bd.Product.Group.Name;
                    // Balance is worked out from the header's branch, location and bin for this
                    // product, before the line's own attributes are applied.
                    bd.Balance = bd.GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bd.Product);
                    // Color and Size set here can be replaced further down by a
                    // `ProductsBarcodesData` grandchild that carries ColorId or SizeId.
                    bd.Color = lh.GetCommonMstData(productsElement.Attribute("ColorId").Value);
                    bd.Size = lh.GetCommonMstData(productsElement.Attribute("SizeId").Value);
                    CommonMstData account = lh.GetMasterDataFromDataBaseUsingMstId(productsElement.Attribute("ContraAccountId").Value);
                    bd.ContraAccount = lh.ValidateWithGivenIdAndList(account, _viewModel.ContraAccountList);
                    // A line whose ContraAccountId fails validation (Id 0) falls back to the
                    // header's contra account, which HeaderFillingValues must already have set.
                    if (bd.ContraAccount.Id == 0)
                    {
                        bd.ContraAccount = _viewModel._headerData.ContraAccount;
                    }
                    bd.PendingTypeId = Convert.ToInt32(pendingType);
                    if (productsElement.Attribute("PendingId") != null)
                    {

                    }
                    bd.Unit = lh.GetCommonMstData(productsElement.Attribute("UnitId").Value);
                    bd.CF = Convert.ToDecimal(productsElement.Attribute("CF").Value);
                    // RNo is required and is kept as the row number this line is returned against.
                    bd.AgainstRNo = Convert.ToInt64(productsElement.Attribute("RNo").Value);
                    if (productsElement.Attribute("PendingVNo")!=null)
                    {
                        bd.PendingVNo = productsElement.Attribute("PendingVNo").Value;
                    }
                    if (productsElement.Attribute("PendingVDate") != null)
                    {
                        bd.PendingVDate = Convert.ToDateTime(productsElement.Attribute("PendingVDate").Value);
                        // The text form uses the current culture's short date pattern.
                        bd.PendingVDateAsddMMyyyy = bd.PendingVDate.ToShortDateString();
                    }
                    if (productsElement.Attribute("PendingRefBillNo") != null)
                    {
                        bd.PendingRefBillNo = productsElement.Attribute("PendingRefBillNo").Value;
                    }
                    if (productsElement.Attribute("PendingRefBillDate") != null)
                    {
                        bd.PendingRefBillDate = Convert.ToDateTime(productsElement.Attribute("PendingRefBillDate").Value).ToShortDateString();
                    }
                    //qty & ReturnQty
                    if (productsElement.Attribute("Qty") != null)
                    {
                        // Qty is optional for PendingQty, but the else branch below reads Qty
                        // without a check.
                        bd.PendingQty = Convert.ToDecimal(productsElement.Attribute("Qty").Value);
                    }
                    if (productsElement.Attribute("ReturnQty") != null)
                    {
                        // The remaining quantity is the invoiced Qty minus what was already
                        // returned. For example, Qty 10 and ReturnQty 4 leave 6, and that 6
                        // becomes the line's Qty, and 6 times CF its QtyInBase. If ReturnQty is
                        // missing, PendingBalanceQty is not set here.
                        bd.PendingBalanceQty = bd.PendingQty - Convert.ToDecimal(productsElement.Attribute("ReturnQty").Value);
                    }
                    // When nothing is left to return, Qty and QtyInBase are not set here. Instead
                    // the invoiced and returned quantities are kept for display. For example, Qty
                    // 5 and ReturnQty 5 give a balance of 0, so InvQty is 5 and ReturnQty is 5.
                    if (bd.PendingBalanceQty > 0)
                    {
                        bd.Qty = bd.PendingBalanceQty;
                        bd.QtyInBase = bd.PendingBalanceQty * bd.CF;
                    }
                    else
                    {
                        bd.InvQty = Convert.ToDecimal(productsElement.Attribute("Qty").Value);
                        if (productsElement.Attribute("ReturnQty") != null)
                        {
                            bd.ReturnQty = Convert.ToDecimal(productsElement.Attribute("ReturnQty").Value);
                        }
                    }
                    // The XML attribute names differ from the properties they fill: MRP fills
                    // RawWeight, MRPAmount fills GrossWeight, Rate fills Gold, Gross fills
                    // GoldAmount and GrossMinusDisc fills WastageAmount. These five have no null
                    // check and are required. The optional ones that follow map the same way, one
                    // attribute to one property.
                    bd.RawWeight = Convert.ToDecimal(productsElement.Attribute("MRP").Value);
                    bd.GrossWeight = Convert.ToDecimal(productsElement.Attribute("MRPAmount").Value);
                    if (productsElement.Attribute("BEDRate") != null)
                    {
                        bd.MakingCharges = Convert.ToDecimal(productsElement.Attribute("BEDRate").Value);
                    }
                    if (productsElement.Attribute("CustomsDutyRate") != null)
                    {
                        bd.GrossPlusWstWeight = Convert.ToDecimal(productsElement.Attribute("CustomsDutyRate").Value);
                    }
                    if (productsElement.Attribute("AddlDutyRate") != null)
                    {
                        bd.GivenPercentage = Convert.ToDecimal(productsElement.Attribute("AddlDutyRate").Value);
                    }
                    if (productsElement.Attribute("SDiscRate") != null)
                    {
                        bd.ActualWeight = Convert.ToDecimal(productsElement.Attribute("SDiscRate").Value);
                    }
                    if (productsElement.Attribute("CustomsDuty") != null)
                    {
                        bd.TotalWeight = Convert.ToDecimal(productsElement.Attribute("CustomsDuty").Value);
                    }
                    bd.Gold = Convert.ToDecimal(productsElement.Attribute("Rate").Value);
                    bd.GoldAmount = Convert.ToDecimal(productsElement.Attribute("Gross").Value);
                    if (productsElement.Attribute("AddlDiscRate") != null)
                      bd.WastagePercentage = Convert.ToDecimal(productsElement.Attribute("AddlDiscRate").Value); 
                    if (productsElement.Attribute("AddlDisc") != null)
                      bd.WastageGrams = Convert.ToDecimal(productsElement.Attribute("AddlDisc").Value); 
                    bd.WastageAmount = Convert.ToDecimal(productsElement.Attribute("GrossMinusDisc").Value);
                    if (productsElement.Attribute("MarginRate") != null)
                      bd.AmountPlusWastageAmount = Convert.ToDecimal(productsElement.Attribute("MarginRate").Value); 
                    if (productsElement.Attribute("FreeQty") != null)
                      bd.StoneCarat = Convert.ToDecimal(productsElement.Attribute("FreeQty").Value); 
                    if (productsElement.Attribute("FreeCF") != null)
                      bd.StoneCF = Convert.ToDecimal(productsElement.Attribute("FreeCF").Value); 
                    if (productsElement.Attribute("SHEdCessRate") != null)
                      bd.StonesCharges = Convert.ToDecimal(productsElement.Attribute("SHEdCessRate").Value);
                    if (productsElement.Attribute("SHEdCess") != null)
                      bd.StonesWeight = Convert.ToDecimal(productsElement.Attribute("SHEdCess").Value);
                    // ExecutiveId and LineInfo are required per line.
                    bd.Executive = lh.GetCommonMstData(productsElement.Attribute("ExecutiveId").Value);
                    bd.LineInfo = productsElement.Attribute("LineInfo").Value;
                    // This walks grandchildren of the product element, two levels down. Barcode
                    // data therefore sits inside an intermediate child element, unlike StoneData,
                    // which is read from direct children below. With several barcode
                    // grandchildren, each attribute takes the value of the last element that
                    // carries it.
                    foreach (XElement productChildElement in productsElement.Elements().Elements())
                    {
                        if (productChildElement.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (productChildElement.Attribute("ColorId") != null)
                                bd.Color = lh.GetCommonMstData(productChildElement.Attribute("ColorId").Value);
                            if (productChildElement.Attribute("SizeId") != null)
                                bd.Size = lh.GetCommonMstData(productChildElement.Attribute("SizeId").Value);
                            if (productChildElement.Attribute("BrandId") != null)
                                bd.Brand = lh.GetCommonMstData(productChildElement.Attribute("BrandId").Value); 
                            if (productChildElement.Attribute("CategoryId") != null)
                                bd.Category = lh.GetCommonMstData(productChildElement.Attribute("CategoryId").Value);
                            if (productChildElement.Attribute("SubCategoryId") != null)
                                bd.SubCategory = lh.GetCommonMstData(productChildElement.Attribute("SubCategoryId").Value);
                            if (productChildElement.Attribute("TypeId") != null)
                                bd.Type = lh.GetCommonMstData(productChildElement.Attribute("TypeId").Value);
                            if (productChildElement.Attribute("SubTypeId") != null)
                                bd.SubType = lh.GetCommonMstData(productChildElement.Attribute("SubTypeId").Value); 
                            if (productChildElement.Attribute("StyleId") != null)
                                bd.Style = lh.GetCommonMstData(productChildElement.Attribute("StyleId").Value);
                            if (productChildElement.Attribute("VariantId") != null)
                                bd.Variant = lh.GetCommonMstData(productChildElement.Attribute("VariantId").Value); 
                            if (productChildElement.Attribute("MarginRate") != null)
                                bd.MarginPercentage = Convert.ToDecimal(productChildElement.Attribute("MarginRate").Value);
                            if (productChildElement.Attribute("SDiscRate") != null)
                                bd.SaleDiscPercentage = Convert.ToDecimal(productChildElement.Attribute("SDiscRate").Value);
                            if (productChildElement.Attribute("ConsignmentNo") != null)
                                bd.ConsignmentNo = productChildElement.Attribute("ConsignmentNo").Value;
                            if (productChildElement.Attribute("PartNo2") != null)
                                bd.PartNo2 = productChildElement.Attribute("PartNo2").Value;
                            if (productChildElement.Attribute("ExpiryDate") != null)
                            {
                                bd.ExpiryDate = Convert.ToDateTime(productChildElement.Attribute("ExpiryDate").Value);
                            }
                            if (productChildElement.Attribute("PRate") != null)
                            {
                                bd.PRate = Convert.ToDecimal(productChildElement.Attribute("PRate").Value);
                            }
                            if (productChildElement.Attribute("SalesRate") != null)
                            {
                                bd.SalesRate = Convert.ToDecimal(productChildElement.Attribute("SalesRate").Value);
                                // SalesRate fills both SalesRate and SRate with the same value.
                                bd.SRate = Convert.ToDecimal(productChildElement.Attribute("SalesRate").Value);
                            }
                            if (productChildElement.Attribute("RatioWithVAT") != null)
                            {
                                bd.RatioWithVAT = Convert.ToDecimal(productChildElement.Attribute("RatioWithVAT").Value);
                            }
                            if (productChildElement.Attribute("RatioWithoutVAT") != null)
                            {
                                bd.RatioWithoutVAT = Convert.ToDecimal(productChildElement.Attribute("RatioWithoutVAT").Value);
                            }
                            if (productChildElement.Attribute("CurrencyId") != null)
                            {
                                bd.CurrencyId = Convert.ToInt64(productChildElement.Attribute("CurrencyId").Value);
                            }
                            if (productChildElement.Attribute("ExchangeRate") != null)
                            {
                                bd.ExchangeRate = Convert.ToDecimal(productChildElement.Attribute("ExchangeRate").Value);
                            }
                            // RackId is the last optional barcode attribute; any other attributes
                            // on the element are ignored.
                            if (productChildElement.Attribute("RackId") != null)
                                bd.Rack = lh.GetCommonMstData(productChildElement.Attribute("RackId").Value);
                        }
                    }
                        // This block runs once per product line, after the grandchild loop.
                        if (productsElement.HasElements)
                        {
                            // The stone list is rebuilt from scratch, but only when the product
                            // element has children. A product with no children keeps whatever
                            // StonesDataSource the constructor gave it.
                            bd.StonesDataSource.Clear();
                            foreach (XElement stoneChildElement in productsElement.Elements())
                            {
                                if (stoneChildElement.Name.ToString() == "StoneData")
                                {
                                    StoneDeatilsData sd = new StoneDeatilsData();
                                    // Item, NetWeight, CurrentRate, Weight, EligibleAmount and
                                    // AmountGiven are all required on every StoneData element.
                                    // They map to Stone, StoneCarat, StoneCF, StoneWeight,
                                    // StoneCharge and TotalValue.
                                    sd.Stone = lh.GetMasterDataFromDataBaseUsingMstId(stoneChildElement.Attribute("Item").Value);
                                    sd.StoneCarat = Convert.ToDecimal(stoneChildElement.Attribute("NetWeight").Value);
                                    sd.StoneCF = Convert.ToDecimal(stoneChildElement.Attribute("CurrentRate").Value);
                                    sd.StoneWeight = Convert.ToDecimal(stoneChildElement.Attribute("Weight").Value);
                                    sd.StoneCharge = Convert.ToDecimal(stoneChildElement.Attribute("EligibleAmount").Value);
                                    sd.TotalValue = Convert.ToDecimal(stoneChildElement.Attribute("AmountGiven").Value);
                                    // Adding Data to Collection
                                    bd.StonesDataSource.Add(sd);
                                }
                            }
                            // One empty StoneDeatilsData is appended after the loaded stones, but
                            // only when at least one stone was read. For example, two StoneData
                            // elements give three entries, and zero give none.
                            if (bd.StonesDataSource != null && bd.StonesDataSource.Count > 0)
                            {
                                bd.StonesDataSource.Add(new StoneDeatilsData());
                            }
                        }
                    // ReturnBalance uses the same header ids as Balance, but calls the
                    // barcode-product balance method.
                    bd.ReturnBalance = bd.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bd.Product);
                    _viewModel._bodyDataSource.Add(bd);
                }
            }
            // This runs once per call, after all lines, even when the XML held no products. The
            // grid therefore always ends with a new row carrying the header's master values.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }

        #endregion BODY DATA FILLING VALUES

        #region PLACES WHERE... CODE NEEDED FOR SPECIFIC UC...

        /// <summary>
        /// The party is cleared only outside edit mode. This lets a voucher being loaded for
        /// editing keep its party while the against-invoice layout is applied. The body account
        /// values are cleared in both cases.
        /// </summary>
        private void cbAgainstInvNo_Checked(object sender, RoutedEventArgs e)
        {
            SetAgainstInvNoConfiguration();
            if (!editMode)
                _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
        }

        /// <summary>
        /// Unchecking always leaves edit mode and restores free entry: the branch and party become
        /// editable again, the invoice-number panel hides and the locked body columns reopen.
        /// Party, body account values and InvNo are then cleared.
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
            dgComboExecutive.IsReadOnly = false;
            _viewModel._headerData.Party = null;
            ClearingAccountsBodyValues();
            _viewModel._headerData.InvNo = string.Empty;
        }

        /// <summary>
        /// In against-invoice mode the party comes from the invoice, so the party combo is
        /// disabled. The product, alias, colour, size, account, unit and executive columns become
        /// read-only, leaving the other columns editable.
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
            dgComboExecutive.IsReadOnly = true;
        }

        /// <summary>
        /// This does nothing unless the header's Import value is exactly 1. The header fields are
        /// added to the body and collapsed before the visible panels are counted. The count passed
        /// on therefore covers only the header panels still shown.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingAccountsBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);
                int count = 0;
                // Every child of `wpHeader` is cast to StackPanel. Any child of another type would
                // throw InvalidCastException.
                foreach (var sp in wpHeader.Children)
                {
                    if (((StackPanel)sp).Visibility == Visibility.Visible)
                    {
                        count++;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(count);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The transaction is refreshed only when Import is exactly 0. Any other value leaves the
        /// imported layout in place.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// The sample file is built from three grids in a fixed order: the body, then the
        /// charges/deductions body, then the payments body.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC chargesDeductionsUC = GetChargesDeductionsUC();
            PaymentsUC paymentsUC = GetPaymentsUC();
            GenerateSampleFile generateSampleFile = new GenerateSampleFile();
            List<DataGrid> dataGridsList = new List<DataGrid>();
            dataGridsList.Add(dgBody);
            dataGridsList.Add(chargesDeductionsUC.dgBody);
            dataGridsList.Add(paymentsUC.dgBody);
            generateSampleFile.GenerateSampleFileForTransactionsWithTabs(dataGridsList, "Purchase Returns Sample File");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// Pending data is cleared on every party change, before the tax-class logic. With
        /// party-wise tax classes on and a party Id above 0, the tax class follows the party's
        /// account preferences. If that class is found in TaxClassList, the first match is used.
        /// Otherwise TaxClassForConfiguration is used. With no party, a party Id of 0, or the
        /// option off, TaxClass is left as it was.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Clearing when we are changing BranchOrParty
            ClearingThePendingDataByChangingBranchOrParty();
            if (LoginUserOptions.EnableMasterAlias)
            {
                if (!isPartyAlias)
                {
                }
            }
            if (LoginUserOptions.EnablePartyWiseTaxClassesInPurchase)
            {
                //Generally we are going to Get the Tax Class By using Party.So Getting TaxClass List.. 
                //And assigning TaxClass Value
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    AccountPreferencesData accountPreferencesdata = mph.GetMstAccountPreferencesDataByGivenId(_viewModel._headerData.Party.Id);
                    if (accountPreferencesdata != null && accountPreferencesdata.TaxClass != null && accountPreferencesdata.TaxClass.Id > 0)
                    {
                        //inventoryTaxClassesDetails
                        List<CommonMstData> inventoryTaxClassesDetails = _viewModel.TaxClassList.Where(x => x.Id.Equals(accountPreferencesdata.TaxClass.Id)).ToList<CommonMstData>();
                        if (inventoryTaxClassesDetails != null && inventoryTaxClassesDetails.Count > 0)
                        {
                            _viewModel._headerData.TaxClass = inventoryTaxClassesDetails[0];
                        }
                        else
                        {
                            _viewModel._headerData.TaxClass = null;
                            _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                        }
                    }
                    else
                    {
                        _viewModel._headerData.TaxClass = null;
                        _viewModel._headerData.TaxClass = _viewModel._headerData.TaxClassForConfiguration;
                    }
                }
            }
        }

        #endregion PLACES WHERE... CODE NEEDED FOR SPECIFIC UC...

        #region DATAGRID EVENTLS

        /// <summary>
        /// Only the Delete key is handled. With a full row selected, a row is removed only after
        /// the user confirms. The last remaining row is never deleted, because the count must
        /// exceed 1. After a deletion the row headers are renumbered and the footer totals are
        /// recomputed. Every path, including other keys, ends with SelectionUnit set back to
        /// CellOrRowHeader.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var dg = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // CurrentCell.Item is cast with `as`, so a placeholder item that is not a
                        // body line yields null, and Remove does nothing.
                        JewelleryOpeningStockBodyData bd = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                        bool result = msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                        if (result)
                        {
                            _viewModel._bodyDataSource.Remove(bd);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    // Outside full-row selection, Delete is passed to the tab-behaviour helper and
                    // no row is removed.
                    JewelleryOpeningStockBodyData bd = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1", the second "2" and so on.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Footer totals are updated first, so CanAddNewRow and the duplicate check see the edited
        /// row's values. A new row is added only when CanAddNewRow allows it. Focus moves to the
        /// new row only when event args are supplied, so the method also works with a null `e`. Any
        /// exception is shown as an error message instead of being rethrown.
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
                // The duplicate-product check runs after any new row is added, on every row edit.
                _viewModel.DoNotAllowDuplicateProducts();
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        #endregion

    }
}
