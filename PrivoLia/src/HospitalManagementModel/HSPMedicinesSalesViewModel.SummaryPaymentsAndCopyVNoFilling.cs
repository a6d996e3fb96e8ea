/*
 * Loads a saved medicines-sale voucher from XML into the view model's collections and footer:
 * exchange lines, summary totals, payment rows, bill adjustments, attachment paths, copy-voucher
 * links and pending ids. Each filler walks the child elements it is given and converts attributes
 * with Convert, so a required attribute that is absent throws NullReferenceException and a
 * non-numeric value throws FormatException; optional attributes are null-checked first. The
 * exchange, payments and bills-adjustment fillers clear their collection before adding, while the
 * summary, attachment and copy-voucher fillers write over or append to what is already there. The
 * rest serve barcode entry: quantity rules, a stock lookup, and a scan handler that either merges
 * into a matching line or fills the blank last row and appends a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;
using System.Data;
using System.IO;
using BrivaVio;
using System.Windows;
using TalleTor.DataModel;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        public void ExchangeProductsDataFilling(XElement XEle)
        {
            // Cleared first so that loading a voucher twice does not duplicate its exchange lines.
            _exchangebodyDataSource.Clear();
            foreach (XElement xele in XEle.Elements())
            {
                HSPMedicinesSalesExchangeBodyData data = new HSPMedicinesSalesExchangeBodyData();
                // Taken from the header rather than the element, so the header must be loaded
                // before this runs.
                data.Inclusive = Convert.ToInt32(_headerData.Inclusive);
                if (xele.Attribute("BillDate") != null)
                    data.BillDate = xele.Attribute("BillDate").Value;
                if (xele.Attribute("ExchangeVoucherNo") != null)
                    data.VoucherNo = xele.Attribute("ExchangeVoucherNo").Value;
                // The element's VoucherNo becomes the numeric TransId. A value that does not parse
                // as a long leaves TransId at whatever the new object holds.
                if (xele.Attribute("VoucherNo") != null)
                {
                    long transId = 0;
                    if (Int64.TryParse(xele.Attribute("VoucherNo").Value, out transId))
                    {
                        data.TransId = transId;
                    }
                }
                // From here on most attributes are read without a null check, so each of them must
                // be present in every element.
                data.Barcode = xele.Attribute("Barcode").Value;
                data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                data.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                // Description is copied from the product just looked up, so the product lookup has
                // to come first.
                data.Description = data.Product.Description;
                data.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);
                data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                // CF is the divisor for IssuedQty and Qty below. A CF of zero makes those decimal
                // divisions throw DivideByZeroException.
                data.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                if (xele.Attribute("IssuedQty") != null)
                    data.IssuedQty = Convert.ToDecimal(xele.Attribute("IssuedQty").Value) / data.CF;
                if (xele.Attribute("ReturnedQty") != null)
                    data.ReturnedQty = Convert.ToDecimal(xele.Attribute("ReturnedQty").Value);
                data.Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                // Exchange lines keep quantity without sign, so a stored Qty of -5 is loaded as 5.
                if (data.Qty < 0)
                {
                    data.Qty = -(data.Qty);
                }
                // ConversionQty divides by CF and ConversionRate multiplies by it, so their
                // product equals Qty times Rate. With Qty 12, CF 6 and Rate 2.5 this gives 2 and
                // 15, and 2 × 15 = 30 = 12 × 2.5.
                data.ConversionQty = data.Qty / data.CF;
                data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                data.ConversionRate = data.CF * data.Rate;
                // Keeps the quantity as loaded, after the sign was dropped, so later edits can be
                // compared with it.
                data.PreviousQty = data.Qty;
                data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                // Convert.ToDateTime parses with the current culture, so the stored date text must
                // match it.
                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                data.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                data.Brand = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("BrandId").Value);
                data.Category = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("CategoryId").Value);
                data.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SubCategoryId").Value);
                if (xele.Attribute("TypeId") != null) data.Type =
                    lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("TypeId").Value);
                if (xele.Attribute("SubTypeId") != null)
                data.SubType =
                    lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("SubTypeId").Value);
                if (xele.Attribute("StyleId") != null)
                data.Style =
                    lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("StyleId").Value);
                if (xele.Attribute("VariantId") != null)
                data.Variant =
                    lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("VariantId").Value);
                if (xele.Attribute("MarginRate") != null)
                    data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                if (xele.Attribute("SDiscRate") != null)
                    data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                data.PartNo2 = xele.Attribute("PartNo2").Value;
                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                data.Gross = Convert.ToDecimal(xele.Attribute("Gross").Value);
                data.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
                data.Disc = Convert.ToDecimal(xele.Attribute("Disc").Value);
                data.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
                data.CSTRate = Convert.ToDecimal(xele.Attribute("CSTRate").Value);
                if (xele.Attribute("CessRate") != null)
                    data.CessRate = Convert.ToDecimal(xele.Attribute("CessRate").Value);
                if (xele.Attribute("ServiceTaxRate") != null)
                    data.STRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
                if (xele.Attribute("RackId") != null)
                    data.Rack = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("RackId").Value);
                if (xele.Attribute("StyleNo") != null)
                    data.StyleNo = xele.Attribute("StyleNo").Value;
                if (xele.Attribute("UPLUG") != null)
                    data.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                // Qty is already non-negative here, so this test only skips zero-quantity lines,
                // which keep the default BillDiscAfterNet.
                if (data.Qty > 0)
                {
                    if (xele.Attribute("GrossMinusDisc") != null)
                        data.BillDiscAfterNet = Convert.ToDecimal(xele.Attribute("GrossMinusDisc").Value);
                }
                data.AssVal = Convert.ToDecimal(xele.Attribute("AssVal").Value);
                _exchangebodyDataSource.Add(data);
            }
        }

        /// <summary>
        /// Copies footer totals from any SummaryData child. Nothing is reset first: optional
        /// attributes that are absent keep their previous footer values, and if several SummaryData
        /// elements exist, later ones overwrite earlier ones.
        /// </summary>
        public void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    // Charges, Deductions and RoundoffTypeId are required. The others below are
                    // optional.
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // Finds the round-off type whose Id equals the stored id. With no match,
                    // RoundoffType is left as it was.
                    List<MstType> roundoffType = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (roundoffType != null && roundoffType.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffType[0];
                    }
                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }
                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                    if (dataXEle.Attribute("Adjusted") != null)
                    {
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    }
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }
                    if (dataXEle.Attribute("OtherCosts") != null)
                    {
                        // The stored OtherCosts value is what fills TotalBillDisc.
                        _footerData.TotalBillDisc = Convert.ToDecimal(dataXEle.Attribute("OtherCosts").Value);
                    }
                    if (dataXEle.Attribute("Balance") != null)
                    {
                        _footerData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the payment rows. Stored AccountsData rows are loaded only for a non-cash bill
        /// (IsCashBill 0) or when isAuth is set. Otherwise only the blank row is added.
        /// </summary>
        public void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            if (_headerData.IsCashBill == 0 || isAuth)
            {
                foreach (XElement accountsXEle in headerXEle.Elements())
                {
                    if (accountsXEle.Name.ToString() == "AccountsData")
                    {
                        // Each row is built with the header's ExchangeRate, so the header must be
                        // filled first.
                        PaymentsData pData = new PaymentsData(_headerData.ExchangeRate);
                        pData.Account = lh.GetMasterDataFromDataBaseUsingMstId(accountsXEle.Attribute("ContraAccountId").Value);
                        pData.Amount = Convert.ToDecimal(accountsXEle.Attribute("Amount").Value);
                        pData.AmountInCC = Convert.ToDecimal(accountsXEle.Attribute("AmountInCC").Value);
                        pData.InstrumentType = accountsXEle.Attribute("InstrumentType").Value;
                        pData.InstrumentNo = accountsXEle.Attribute("InstrumentNo").Value;
                        pData.InstrumentDate = Convert.ToDateTime(accountsXEle.Attribute("InstrumentDate").Value);
                        pData.InstrumentDetails = accountsXEle.Attribute("InstrumentDetails").Value;
                        pData.Executive = lh.GetCommonMstData(accountsXEle.Attribute("ExecutiveId").Value);
                        pData.LineInfo = accountsXEle.Attribute("LineInfo").Value;
                        _paymentsDataSource.Add(pData);
                    }
                }
            }

            // A blank row is appended in every case, so the list holds at least one row after this
            // call, and loaded rows are always followed by an empty one for entry.
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }

        /// <summary>
        /// Rebuilds adjustment rows from children named exactly "BillsAdjusmentData", spelled as it
        /// stands. Children with any other name are skipped.
        /// </summary>
        public void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            _billsAdjustmentsDataSource.Clear();
            foreach (XElement xele in billsAdjustmentsXEle.Elements())
            {
                if (xele.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel rather than a shared
                    // one.
                    BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    data.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                    data.Date = xele.Attribute("Date").Value;
                    data.VoucherNo = xele.Attribute("VoucherNo").Value;
                    data.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
                    if (xele.Attribute("RefBillDate") != null)
                        data.RefBillDate = xele.Attribute("RefBillDate").Value;
                    if (xele.Attribute("RefBillNo") != null)
                        data.RefBillNo = xele.Attribute("RefBillNo").Value;
                    data.PendingRaised = Convert.ToDecimal(xele.Attribute("PendingRaised").Value);
                    data.Balance = Convert.ToDecimal(xele.Attribute("Balance").Value);
                    // The stored AmountAdjust attribute fills Adjustments.
                    data.Adjustments = Convert.ToDecimal(xele.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Sets up to three attachment paths on the shared _documentAttachmentsData. Each child
        /// overwrites the previous one's values, and an empty attribute leaves the earlier path in
        /// place. The three DocumentPath attributes must exist, because .Value is read before the
        /// emptiness test.
        /// </summary>
        public void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xele in XEle.Elements())
            {
                // Full paths are built by plain concatenation onto the application's base
                // directory.
                String path = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo folder = new DirectoryInfo(path);

                if (!folder.Exists)
                    folder.Create();

                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = xele.Attribute("DocumentPath1").Value;
                    // DocPath keeps a short name. When the text contains "Documents\", the first
                    // 10 characters, which is the length of that prefix, are removed from the
                    // start. For example, "Documents\scan.pdf" becomes "scan.pdf".
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    // DocumentPath uses the raw attribute, prefix included. For
                    // "Documents\scan.pdf" this gives the base directory followed by
                    // "Documents\scan.pdf".
                    _documentAttachmentsData.DocumentPath1 = path + xele.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = xele.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = path + xele.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = xele.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = path + xele.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Appends one copy-voucher row per child without clearing _copyVNoDataSource first, so
        /// calling this twice doubles the rows. Every attribute is optional, and a child with none
        /// still adds a default row.
        /// </summary>
        public void CopyVNoFillingValues(XElement dataXEle)
        {
            foreach (XElement xele in dataXEle.Elements())
            {
                MultipleCopyVNoBodyData data = new MultipleCopyVNoBodyData();
                
                if (xele.Attribute("ChitName") != null)
                    data.CopyVoucher = xele.Attribute("ChitName").Value;
                
                if (xele.Attribute("ChitNameId")!=null)
                    data.TransId = Convert.ToInt64(xele.Attribute("ChitNameId").Value);


                if (xele.Attribute("Date")!=null)
                {
                    data.VoucherDate = Convert.ToDateTime(xele.Attribute("Date").Value);
                }

                _copyVNoDataSource.Add(data);
            }
        }

        /// <summary>
        /// Picks the pending ids a voucher needs for editing. A null or childless element changes
        /// nothing.
        /// </summary>
        public void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement pendingXEle in pendingsXEle.Elements())
                {
                    // PendingTypeId is parsed for each comparison. GoodsPending and
                    // GoodsPendingNonUrd both feed FooterPendingId, PendingForEInvoice feeds
                    // FooterPendingIdForAuth, and other types are ignored. If several children
                    // match, the last one wins.
                    if (Convert.ToInt32(PendingType.GoodsPending).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)) || Convert.ToInt32(PendingType.GoodsPendingNonUrd).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)))
                    {
                        _footerData.FooterPendingId = Convert.ToInt64(pendingXEle.Attribute("PendingId").Value);
                    }
                    else if (Convert.ToInt32(PendingType.PendingForEInvoice).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)))
                    {
                        _footerData.FooterPendingIdForAuth = Convert.ToInt64(pendingXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }
        /// <summary>
        /// Returns qty unless isUnique is exactly 1. In that case the product's base-unit data
        /// decides: qty is kept when bvh accepts its IsSerialNoProduct value, and 1 is returned
        /// otherwise. For example, isUnique 1, qty 5 and a rejected value give 1.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                // product must be non-null, and the lookup must return data, because
                // IsSerialNoProduct is read without a check.
                MstBaseUnitData data = mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(data.IsSerialNoProduct)) return qty;
                else return 1;
            }
            else
            {
                return qty;
            }
        }

        /// <summary>
        /// Asks the database for stock of one barcode in the header's storage bin. Only
        /// data.Product is used from the row, and both it and _headerData.StorageBin must be set.
        /// </summary>
        public decimal GetBarcodeAvlQty(HSPMedicinesSalesBodyData data, String barcodeStr)
        {
            decimal _availableQty = 0;
            XElement barcodeXE = new XElement("BarcodeData", new XAttribute("BinId", _headerData.StorageBin.Id),
                                               new XAttribute("ProductId", data.Product.Id),
                                               new XAttribute("Barcode", barcodeStr));
            // Runs GetBarcodeSKUExpiryDateQty under the Storage transaction type and receives the
            // quantity as text.
            String result = dch.GetResultFromDataBase(SPName.GetBarcodeSKUExpiryDateQty.ToString(), barcodeXE, TransType.Storage.ToString());
            // An empty result and a non-numeric result both return zero, so callers cannot tell
            // "no stock" from "no answer".
            if (!string.IsNullOrEmpty(result))
            {
                if (decimal.TryParse(result, out _availableQty))
                {
                    return _availableQty;
                }
                else return decimal.Zero;
            }
            else return _availableQty;
        }

        /// <summary>
        /// The new row starts with the header's contra account and executive, so these defaults
        /// follow whatever the header holds at the moment of the call.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            HSPMedicinesSalesBodyData bData = new HSPMedicinesSalesBodyData(this);
            bData.ContraAccount = _headerData.ContraAccount;
            bData.Executive = _headerData.Executive;
            _bodyDataSource.Add(bData);
        }

        /// <summary>
        /// Adds one scanned unit to the sale. The grid always keeps a blank last row. That row is
        /// filled for a new barcode, or left alone when the scan merges into an existing line.
        /// Every exception is shown in an error message, and a bad scan leaves the grid as it was,
        /// up to the point where it failed.
        /// </summary>
        public void AddSMBarcodeDatatoDataGrid(XElement xele, Boolean editMode)
        {
            try
            {
                // The last row is the blank entry row kept by
                // AddNewRowToTheDataGridWithHeaderMstValues. An empty grid throws here, and the
                // catch reports it.
                HSPMedicinesSalesBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    // When this check returns false, the scan is refused with the expiry message
                    // in the else branch and the grid is not touched.
                    if (DoNotAllowExpiryStockForSMProducts(xele))
                    {
                        CommonMstData product = new CommonMstData();
                        CommonMstData unit = new CommonMstData();
                        // Without a ProductId the product stays a fresh CommonMstData, and the Id
                        // test below decides whether anything is added.
                        if (xele.Attribute("ProductId") != null) product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        // The unit always comes from the product's base unit, not from the scan.
                        // With no base-unit data it stays a fresh CommonMstData.
                        MstBaseUnitData bData = mph.GetMstBaseUnitDataByGivenId(product.Id);
                        if (bData != null)
                        {
                            unit = bData.BaseUnit;
                        }
                        if (product != null && product.Id > 0)
                        {
                            List<HSPMedicinesSalesBodyData> _rows = new List<HSPMedicinesSalesBodyData>();
                            // A scan merges only into a line with the same product, unit, SKU, EAN
                            // and PLU codes (compared case-insensitively), rate, MRP, sales rate,
                            // discount rate and expiry day. Barcode, ENCode, PLUCode, SalesRate,
                            // MRP, SDiscRate and ExpiryDate are read here without null checks, so
                            // a scan lacking one of them ends in the catch.
                            _rows = (_bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.SKUCode.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower()) && x.EANCode.ToLower().Equals(xele.Attribute("ENCode").Value.ToLower()) && x.PLUCode.ToLower().Equals(xele.Attribute("PLUCode").Value.ToLower()) && x.Rate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) && Convert.ToDecimal(xele.Attribute("MRP").Value).Equals(x.MRP) && Convert.ToDecimal(xele.Attribute("SalesRate").Value).Equals(x.SalesRate) && Convert.ToDecimal(xele.Attribute("SDiscRate").Value).Equals(x.DiscRate) && Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date.Equals(x.ExpiryDate.Date))).ToList();
                            if (_rows != null && _rows.Count > 0)
                            {
                                // A merge is allowed when the raised quantity stays within
                                // AvailableQty or negative stock is permitted. With Qty 4 and
                                // AvailableQty 5 it rises to 5, and a further scan is refused
                                // while DoNotAllowNegativeStock is set.
                                if (_rows[0].Qty + 1 <= _rows[0].AvailableQty || !LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    _rows[0].Qty = _rows[0].Qty + 1;
                                    // The blank row's discount is added to the matched line, while
                                    // the blank row itself stays unchanged.
                                    _rows[0].Disc = _rows[0].Disc + data.Disc;
                                    // A matched line with a zero rate takes the rate held by the
                                    // blank row.
                                    if (_rows[0].Rate.Equals(0)) _rows[0].Rate = data.Rate;
                                    // Clears the serial number only after a successful merge. A
                                    // refused merge leaves it as it was.
                                    _headerData.SerialNo = string.Empty;
                                }
                                else
                                {
                                    DataLibCustomMessageBox dlcmb = new DataLibCustomMessageBox(MessageType.Error, "Qty should be less than or equal to available Qty.");
                                    dlcmb.ShowDialog();
                                }
                                // Returns in both the merge and the refusal case, so the blank row
                                // stays blank and no new row is appended.
                                return;
                            }
                            else
                            {
                                if (xele.Attribute("Barcode") != null)
                                {
                                    // The scanned barcode becomes both LineInfo and SKUCode, which
                                    // is what later scans are matched against.
                                    data.LineInfo = xele.Attribute("Barcode").Value;
                                    data.SKUCode = data.LineInfo;
                                }
                                data.Product = product;
                                data.Unit = unit;
                                // Storing AvailQty on the line is what lets later merges of the
                                // same barcode be checked against stock.
                                if (xele.Attribute("AvailQty") != null) data.AvailableQty = Convert.ToDecimal(xele.Attribute("AvailQty").Value);
                                // A new line always starts at one unit, and further scans add to
                                // it through the merge path.
                                data.Qty = 1;
                                if (xele.Attribute("ENCode") != null)
                                    data.EANCode = xele.Attribute("ENCode").Value;
                                if (xele.Attribute("PLUCode") != null)
                                    data.PLUCode = xele.Attribute("PLUCode").Value;
                                if (xele.Attribute("SalesRate") != null)
                                {
                                    // Rate and SalesRate start equal, because the merge test
                                    // compares both with the scanned SalesRate.
                                    data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    data.SalesRate = data.Rate;
                                }
                                if (xele.Attribute("MRP") != null)
                                    data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                if (xele.Attribute("SDiscRate") != null)
                                {
                                    data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                                    // DiscRate mirrors SDiscRate so that the merge test's discount
                                    // comparison matches on the next scan.
                                    data.DiscRate = data.SaleDiscPercentage;
                                }
                                if (xele.Attribute("ExpiryDate") != null)
                                {
                                    data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                    // ExpiryDateString is taken from ExpiryDateAsddMMyyyy, so it
                                    // must be set after ExpiryDate.
                                    data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                }
                                // Appending a fresh blank row after filling the current one keeps
                                // a blank entry row last for the next scan.
                                AddNewRowToTheDataGridWithHeaderMstValues();
                                _headerData.SerialNo = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        DataLibCustomMessageBox dlcmb = new DataLibCustomMessageBox(MessageType.Error, "Expired products should not be allowed.");
                        dlcmb.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the scan, including a missing attribute or a bad number, ends
                // here, and only its message is shown.
                DataLibCustomMessageBox dlcmb = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                dlcmb.ShowDialog();
            }
        }
    }
}
