/*
 * Rebuilds the retail POS grid from a copied voucher's XML. Each "ProductsData" row becomes a
 * RetailPOSBodyData with attributes mapped onto properties, and some duty and rate attributes are
 * read into different properties depending on the RMA options and the row's menu item. Each
 * finished row is added to _bodyDataSource and then folded into _mCPVNObodyDataSource, which keeps
 * one Qty and Net total per TransId. Rows read header values (Branch, Location, StorageBin,
 * SalesAccount) from _headerData, so the header must be filled first. Customer details and the
 * barcode-attribute copy path are handled by separate entry points here.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.ComponentModel;
using System.Windows.Media;
using PrivoLia.TransactionsModel;



namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        //Filling the voucher details when copying vouchers
        public void BodyFillingValuesForCopyVNO(XElement productsXEle)
        {
            // Only direct children are visited, and elements with any other name are skipped
            // without error.
            foreach (XElement rowXElement in productsXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // isSchemeApply stays false while properties are assigned one by one. It is
                    // set true only after the row is complete, just before the row is added.
                    RetailPOSBodyData data = new RetailPOSBodyData(this);
                    data.isSchemeApply = false;
                    // TransId and VoucherNo are optional here, but TransId later decides which
                    // summary entry this row is merged into.
                    if (rowXElement.Attribute("TransId") != null)
                        data.TransId = Convert.ToInt64(rowXElement.Attribute("TransId").Value);
                    if (rowXElement.Attribute("VoucherNo") != null)
                        data.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                    // ProductId is required. Unlike the attributes guarded by a null check, a
                    // missing ProductId makes .Value throw.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    // Used when RMA and transaction-level product attributes are both enabled and
                    // IsValidMenu accepts the row's MenuItemId for SalesRMA. In that case the
                    // stored duty columns are read as exchange rate, currency id, rates and VAT
                    // ratios.
                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes && rowXElement.Attribute("MenuItemId") != null && new VoucherDataHelper().IsValidMenu((int)MenuItemId.SalesRMA, Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value)))
                    {
                        if (rowXElement.Attribute("FreeQty") != null)
                            data.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("FreeQty").Value);
                        if (rowXElement.Attribute("ProjectId") != null)
                            data.Currency.Id = Convert.ToInt64(rowXElement.Attribute("ProjectId").Value);
                        if (rowXElement.Attribute("BED") != null)
                            data.PRate = Convert.ToDecimal(rowXElement.Attribute("BED").Value);
                        if (rowXElement.Attribute("CustomsDuty") != null)
                            data.SalesRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        if (rowXElement.Attribute("CustomsDutyRate") != null)
                            data.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        if (rowXElement.Attribute("AddlDuty") != null)
                            data.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                    }
                    else if (LoginUserOptions.EnableRMA && rowXElement.Attribute("MenuItemId") != null && Convert.ToInt32(rowXElement.Attribute("MenuItemId").Value) == Convert.ToInt32(MenuItemId.RmaReceiptMachine))
                    {
                        // The RmaReceiptMachine case maps the same columns differently. Here
                        // CustomsDuty goes to PRate rather than SalesRate, AddlDuty goes to
                        // SalesRate, and Currency is looked up as a master record from FreeUnitId.
                        if (rowXElement.Attribute("CustomsDuty") != null)
                            data.PRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                        if (rowXElement.Attribute("CustomsDutyRate") != null)
                            data.RatioWithVAT = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        if (rowXElement.Attribute("AddlDutyRate") != null)
                            data.RatioWithoutVAT = Convert.ToDecimal(rowXElement.Attribute("AddlDutyRate").Value);
                        if (rowXElement.Attribute("AddlDuty") != null)
                            data.SalesRate = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value);
                        if (rowXElement.Attribute("FreeUnitId") != null)
                            data.Currency = lh.GetCommonMstData(rowXElement.Attribute("FreeUnitId").Value);
                        if (rowXElement.Attribute("BEDRate") != null)
                            data.ExchangeRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    }
                    else
                    {
                        // Ordinary rows reuse only the two customs columns, reading them as
                        // MaxRate and NLC.
                        if (rowXElement.Attribute("CustomsDutyRate") != null)
                            data.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                        if (rowXElement.Attribute("CustomsDuty") != null)
                            data.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                    }
                    if (rowXElement.Attribute("UnitId") != null)
                        data.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    // RNo is required and must parse as an integer.
                    data.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    // The description comes from the product master loaded above, not from the
                    // XML.
                    data.Description = data.Product.Description;
                    // Only a positive ExecutiveId is matched against the already loaded
                    // ExecutiveList. If nothing matches, Executive is left as the constructor set
                    // it.
                    if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                    {
                        List<CommonMstData> dt = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (dt != null && dt.Count > 0)
                            data.Executive = dt[0];
                    }
                    // ContraAccountId is required. If the lookup returns Id 0, the header's sales
                    // account is used instead.
                    data.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    if (data.SalesAccount.Id == 0)
                        data.SalesAccount = _headerData.SalesAccount;
                    data.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    // Uses whatever CF holds once Product and Unit are assigned. For example, Qty
                    // 3 with CF 12 gives QtyInBase 36.
                    data.QtyInBase = data.Qty * data.CF;
                    if (rowXElement.Attribute("MRP") != null)
                        data.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    // BEDRate always feeds MinRate. In the RmaReceiptMachine branch the same
                    // attribute has already set ExchangeRate.
                    if (rowXElement.Attribute("BEDRate") != null)
                        data.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    if (rowXElement.Attribute("Date1") != null)
                    {
                        // ExpiryDate must be set before ExpiryDateAsddMMyyyy is read, because the
                        // display string is taken from it.
                        data.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                        data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                    }
                    // These five amounts are required and are copied as stored, not recalculated
                    // here.
                    data.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    data.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                    data.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    data.GrossMinusDisc = Convert.ToDecimal(rowXElement.Attribute("GrossMinusDisc").Value);
                    // LineInfo is read twice: once into LineInfo here, and again below into
                    // Barcode.
                    if (rowXElement.Attribute("LineInfo") != null)
                        data.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                    if (rowXElement.Attribute("Narration1") != null)
                        data.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                    // Narration3 and Narration2 are stored as ConsignmentNo and PartNo2, while
                    // Narration1, 4 and 5 keep their own names.
                    if (rowXElement.Attribute("Narration3") != null)
                        data.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                    if (rowXElement.Attribute("Narration2") != null)
                        data.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                    if (rowXElement.Attribute("Narration4") != null)
                        data.Narration4 = rowXElement.Attribute("Narration4").Value;
                    if (rowXElement.Attribute("Narration5") != null)
                        data.Narration5 = rowXElement.Attribute("Narration5").Value;
                    // These five ids are required. AreaId fills Brand, BeatId fills Category and
                    // RouteId fills SubCategory.
                    data.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    data.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value);
                    data.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    data.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value);
                    data.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value);
                    if (rowXElement.Attribute("TypeId") != null)
                        data.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value);
                    if (rowXElement.Attribute("SubTypeId") != null)
                        data.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value);
                    if (rowXElement.Attribute("StyleId") != null)
                        data.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value);
                    if (rowXElement.Attribute("VariantId") != null)
                        data.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value);
                    if (rowXElement.Attribute("MarginRate") != null)
                        data.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                    if (rowXElement.Attribute("SDiscRate") != null)
                        data.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);

                    if (rowXElement.Attribute("LineInfo") != null)
                        data.Barcode = rowXElement.Attribute("LineInfo").Value; 

                    if (rowXElement.Attribute("RackId") != null)
                        data.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);
                    if (rowXElement.Attribute("StyleNo") != null)
                        data.StyleNo = rowXElement.Attribute("StyleNo").Value;
                    if (rowXElement.Attribute("UPLUG") != null)
                        data.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);
                    // Stock balance is computed for the product at the header's branch, location
                    // and storage bin ids.
                    data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.isSchemeApply = true;
                    // The row is added to the grid before it is summarised, so the summary reads
                    // its final Qty and Net.
                    _bodyDataSource.Add(data);
                    FillingForMultipleCopyVoucherDetails(data);
                }
            }
        }
        /// <summary>
        /// Keeps one summary entry per copied voucher, keyed by TransId. For example, rows with
        /// TransId 7 of Qty 2, Net 100 and Qty 1, Net 40 end up as one entry with Qty 3, Net 140.
        /// </summary>
        private void FillingForMultipleCopyVoucherDetails(RetailPOSBodyData data)
        {
            if (_mCPVNObodyDataSource != null && _mCPVNObodyDataSource.Count > 0)
            {
                // Entries are created only when no entry with that TransId exists, so this path
                // never makes two entries for the same TransId.
                List<AccountingPOSMCPVNOBodyData> dt = _mCPVNObodyDataSource.Where(x => x.TransId.Equals(data.TransId)).ToList();
                if (dt != null && dt.Count > 0)
                {
                    // Net is taken from the body row's own Net property, because the XML values
                    // are never assigned to it here.
                    dt[0].Qty += data.Qty;
                    dt[0].Net += data.Net;
                }
                else
                {
                    // This TransId is not yet in the non-empty summary list, so a new entry is
                    // started.
                    FillingCopyVouchersDetailedData(data);
                }
            }
            else
            {
                // With an empty list, the first row of any voucher always starts a new entry.
                FillingCopyVouchersDetailedData(data);
            }
        }
        private void FillingCopyVouchersDetailedData(RetailPOSBodyData data)
        {
            // The new entry starts with the first row's Qty and Net, and later rows of the same
            // TransId are added to it.
            AccountingPOSMCPVNOBodyData multiData = new AccountingPOSMCPVNOBodyData();
            multiData.TransId = data.TransId;
            // VoucherNo is taken from the first row seen for the voucher.
            multiData.VoucherNo = data.VoucherNo;
            multiData.Qty = data.Qty;
            multiData.Net = data.Net;
            _mCPVNObodyDataSource.Add(multiData);
        }

        //Collection values filling process for the Customer details
        private void CollectionValuesFillingProcessForCustomerDetails(XElement headerXEle)
        {
            // Every child element is checked, so when several carry Customer or MobileNo, the last
            // one read wins.
            foreach (XElement aHeaderXEle in headerXEle.Elements())
            {
                if (aHeaderXEle.Attribute("Customer") != null)
                    _headerData.Customer = aHeaderXEle.Attribute("Customer").Value;
                if (aHeaderXEle.Attribute("MobileNo") != null)
                    _headerData.MobileNo = aHeaderXEle.Attribute("MobileNo").Value;
            }
        }

        //Body filling values for the Barcode attributes
        public void FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(XElement editedDataXEle, XElement xele)
        {
            // The summary is refreshed only after all barcode-attribute rows are filled, so totals
            // include every copied row.
            BodyFillingValuesForBarcodeAttributes(editedDataXEle, xele);
            UpdateSummaryData();
        }
    }
}
