/*
 * Holds the state of a packaging voucher: a header naming one output product with its Qty and
 * WastageQty, and a body of input product rows with a one-row footer of totals. Rows arrive either
 * from a product list through AddProductsToBodyData or from a saved voucher through
 * FillingValuesForServer, which sends the Header, Products and RoomCheckOut sections to private
 * fillers. For saving, the Get...XElement builders turn the header and the rows into separate XML
 * sections. The products builder numbers the kept rows into RNo, and the stock ledger and
 * valuation builders then read that number, so it must run before them. The two validation methods
 * check the header and the rows, whose master data the builders dereference.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AccPackagingViewModel
    {
        #region PublicClassObjects
        ListHelper lh;
        #endregion

        #region PublicVariables
        /// <summary>
        /// Written as MenuItemId into every element the builders produce.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Starts at 0. HeaderFillingValues sets it from the saved TransId only in edit mode and
        /// resets it to 0 otherwise.
        /// </summary>
        public Int64 _transId;
        #endregion

        #region CommanReflectedVariables

        public AccPackagingHeaderData _headerData;
        public ObservableCollection<AccPackagingBodyData> _bodyDataSource;
        /// <summary>
        /// The same object as the single item of _footerDataSource, so totals set by
        /// UpdateFooterData appear in that collection without adding the row again.
        /// </summary>
        public AccPackagingBodyData _footerData;
        public ObservableCollection<AccPackagingBodyData> _footerDataSource;
        /// <summary>
        /// Passed, with the branch read from a saved header, to ValidateWithGivenIdAndList.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();

      
        #endregion

        #region CommanComboBoxVariables
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> WastageBinList;
        /// <summary>
        /// Passed to ValidateWithGivenIdAndList when the header product is read back from a
        /// RoomCheckOut section.
        /// </summary>
        public List<CommonMstData> ProductList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an empty header and body and a footer row whose constructor receives this view
        /// model. No combo-box lists are loaded here.
        /// </summary>
        public AccPackagingViewModel(int menuItemId)
        {
            lh = new ListHelper();
            _menuItemId = menuItemId;
            _headerData = new AccPackagingHeaderData();
            _bodyDataSource = new ObservableCollection<AccPackagingBodyData>();
            _footerData = new AccPackagingBodyData(this);
            _footerDataSource = new ObservableCollection<AccPackagingBodyData>();
            _footerDataSource.Add(_footerData);
        }

        #endregion

        #region PrivateVoids
        /// <summary>
        /// Storage and wastage bins are both loaded from MstTypeId.Bin, so the two combo boxes
        /// offer the same bins. ProductList is started empty rather than loaded.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            ProductList = new List<CommonMstData>();
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.Bin);
            WastageBinList = lh.GetCommonMstDataList(MstTypeId.Bin);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentre);

        }
        #endregion

        #region showPublicVoids
        /// <summary>
        /// Replaces the body with one row per child element of dataXele, reading the product id,
        /// quantity, codes, rates and expiry date from attributes; an absent attribute leaves the
        /// row's default. ClearingTextFields runs first, so loading products also resets the
        /// header's text fields to empty and its Qty and WastageQty to zero.
        /// </summary>
        public void AddProductsToBodyData(XElement dataXele)
        {
            // A conversion failure on any attribute stops the loop. Rows added before the failure
            // stay, the footer is updated for them, and the error is passed to the caller.
            try
            {
                ClearingTextFields();
                _bodyDataSource.Clear();
                foreach(XElement productEle in dataXele.Elements())
                {
                   
                    AccPackagingBodyData bd = new AccPackagingBodyData(this);
                    if (productEle.Attribute("ProductId") != null) bd.Product = lh.GetMasterDataFromDataBaseUsingMstId(productEle.Attribute("ProductId").Value);
                    // The XML Qty goes into PackagQty, not into Qty.
                    if (productEle.Attribute("Qty") != null)bd.PackagQty = Convert.ToDecimal(productEle.Attribute("Qty").Value);
                    // Only the EANCode assignment is under the if. LineInfo and BarcodeNumber are
                    // copied from EANCode on every row, so without an ENCode attribute they take
                    // whatever EANCode holds by default.
                    if (productEle.Attribute("ENCode") != null) bd.EANCode = productEle.Attribute("ENCode").Value; bd.LineInfo = bd.EANCode; bd.BarcodeNumber = bd.EANCode;
                    // Same shape: PartNo2 is copied from PLUCode on every row, whether or not
                    // PLUCode is present.
                    if (productEle.Attribute("PLUCode") != null) bd.PLUCode = productEle.Attribute("PLUCode").Value; bd.PartNo2 = bd.PLUCode;
                    // Here Barcode fills SKUCode, whereas BodyFillingValues reads a Barcode
                    // attribute into EANCode.
                    if (productEle.Attribute("Barcode") != null) bd.SKUCode=productEle.Attribute("Barcode").Value ;
                    if (productEle.Attribute("ConsignmentNo") != null) bd.ConsignmentNo=productEle.Attribute("ConsignmentNo").Value;
                    if (productEle.Attribute("StyleNo") != null) bd.StyleNo = productEle.Attribute("StyleNo").Value;
                    if (productEle.Attribute("MRP") != null)bd.MRP=Convert.ToDecimal(productEle.Attribute("MRP").Value);
                    if (productEle.Attribute("PRate") != null)bd.PRate=Convert.ToDecimal(productEle.Attribute("PRate").Value);
                    if (productEle.Attribute("SalesRate") != null)bd.SalesRate=Convert.ToDecimal(productEle.Attribute("SalesRate").Value);
                    // Convert.ToDateTime parses with the current culture, so the date text must
                    // match it or the loop stops with a FormatException.
                    if (productEle.Attribute("ExpiryDate") != null) bd.ExpiryDate = Convert.ToDateTime(productEle.Attribute("ExpiryDate").Value);
                   

                    _bodyDataSource.Add(bd);

                }
                UpdateFooterData();
            }
            catch
            {
                UpdateFooterData();
                throw;
            }


        }
        /// <summary>
        /// Sums Qty, FinalQty and PackagQty over all body rows into the footer; an empty body gives
        /// zeros. Example: rows with Qty 3 and 5 give a footer Qty of 8. isFooter is true only
        /// while the three totals are assigned and is false again on return.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.isFooter = true;
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.FinalQty = _bodyDataSource.Sum(x=>x.FinalQty);
            _footerData.PackagQty = _bodyDataSource.Sum(x => x.PackagQty);
           _footerData.isFooter = false;
        }
       

        #endregion

        #region HelperVoids
        /// <summary>
        /// Builds the Header section for saving. Branch, Location, WastageBin, VoucherType,
        /// Executive, CostCentre, Currency and StorageBin are dereferenced for their Id, so each
        /// must be set; header validation checks only some of them. Fields this voucher does not
        /// use go out as 0 or an empty string, and DueDate and LRDate are today's date as
        /// yyyy-MM-dd.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {

            XElement headerXEle = new XElement("Header");
            // WarehouseId carries the wastage bin and BinId the storage bin. HeaderFillingValues
            // maps these two attributes back to the same fields.
            XElement headerDataXele = new XElement("HeaderData",

                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("Date", _headerData.DateAsString),
                   new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("BranchId", _headerData.Branch.Id),
                   new XAttribute("LocationId", _headerData.Location.Id),
                   new XAttribute("WarehouseId", _headerData.WastageBin.Id),
                   new XAttribute("AccountId", 0),
                   new XAttribute("ContraAccountId", 0),
                   new XAttribute("VATAccountId", 0),
                   new XAttribute("RoundoffAccountId", 0),
                   new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                   new XAttribute("ExecutiveId", _headerData.Executive.Id),
                   new XAttribute("DepartmentId", 0),
                   new XAttribute("DivisionId", 0),
                   new XAttribute("ProjectId", 0),
                   new XAttribute("ProfitCentreId", 0),
                   new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                   new XAttribute("AreaId", 0),
                   new XAttribute("BeatId", 0),
                   new XAttribute("RouteId", 0),
                   new XAttribute("TaxTypeId", 0),
                   new XAttribute("PriceListId", 0),
                   new XAttribute("AgentId", 0),
                   new XAttribute("TransporterId", 0),
                   new XAttribute("OrderVNoId", 0),
                   new XAttribute("MRVNoId", 0),
                   new XAttribute("RefBillNo", _headerData.RefBillNo),
                   new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                   new XAttribute("LRNo", string.Empty),
                   new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Remarks", _headerData.Remarks),
                   new XAttribute("CSTAccountId", 0),
                   new XAttribute("TaxClassId", 0),
                   new XAttribute("ServiceTaxAccountId", 0),
                   new XAttribute("BEDAccountId", 0),
                   new XAttribute("EdCessAccountId", 0),
                   new XAttribute("SHEdCessAccountId", 0),
                   new XAttribute("Broker", _headerData.Broker),
                   new XAttribute("Waybill", _headerData.Waybill),
                   new XAttribute("Vehicle", _headerData.Vehicle),
                   new XAttribute("Driver", _headerData.Driver),
                   new XAttribute("CurrencyId", _headerData.Currency.Id),
                   new XAttribute("ExchangeRateTypeId", 0),
                   new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                   new XAttribute("BinId", _headerData.StorageBin.Id),
                   new XAttribute("BRSStatus", string.Empty),
                   new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                   );
            headerXEle.Add(headerDataXele);
            return headerXEle;
        }
        /// <summary>
        /// Writes the output side of the voucher under the RoomCheckOut element names: the header
        /// product id goes out as RoomId, Qty as TotalAmount and WastageQty as Balance.
        /// HeaderFillingValuesForPackaging reads these three attributes back into the same fields,
        /// so renaming one here must be matched there. _headerData.Product must be set.
        /// </summary>
        public XElement GetPackagingHeaderXelelment()
        {
            XElement packgHeaderXele = new XElement("RoomCheckOut");
            XElement packgHeaderDataXele = new XElement("RoomCheckOutData",
                new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RoomId", _headerData.Product.Id),
                    new XAttribute("Name", string.Empty),
                    new XAttribute("CheckInDate", LoginUserSession._defaultDate),
                    new XAttribute("TotalAmount", _headerData.Qty),
                    new XAttribute("Advance", 0.0M),
                    new XAttribute("Payment", 0.0M),
                    new XAttribute("Balance", _headerData.WastageQty),
                    new XAttribute("CheckOutDate", LoginUserSession._defaultDate),
                    new XAttribute("CheckOutTime", LoginUserSession._defaultDate),
                    new XAttribute("ServiceAmount", 0.0M),
                    new XAttribute("Grace", 0));
            packgHeaderXele.Add(packgHeaderDataXele);
            return packgHeaderXele;
        }
        /// <summary>
        /// Emits one ProductsData element for each body row whose product id and Qty are both
        /// positive. Kept rows are numbered from 1, and each number is written back into the row's
        /// RNo. The stock ledger and valuation builders pass bd.RNo without renumbering, so this
        /// method must run before them. Example: rows with Qty 2, 0 and 4 get RNo 1, keep their old
        /// RNo, and get RNo 2.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPackaging()
        {
            XElement packgHeaderXele = new XElement("Products");
            int counter = 0;
            foreach (AccPackagingBodyData bd in _bodyDataSource)
            {
                // Product is dereferenced with no null check, so every row must have one;
                // DoBodyTransactionValidationForPackaging also reads it for each row.
                if (bd.Product.Id > 0 && bd.Qty > 0)
                {
                    counter = counter + 1;
                    bd.RNo = counter;
                    // Money fields derive from the row: MRPAmount is MRP times Qty, and Gross and
                    // AssVal are PRate times Qty, so PRate 12.5 and Qty 4 give 50 for both.
                    // PackagQty goes out in EdCess and FinalQty in SHEdCess, and BodyFillingValues
                    // reads them back from there. Narration2 and Narration3 carry PLUCode and
                    // ConsignmentNo.
                    XElement packgHeaderDataXele = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", bd.RNo),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", bd.Product.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", bd.Unit.Id),
                            new XAttribute("Qty", bd.Qty),
                            new XAttribute("CF", 1),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", bd.MRP),
                            new XAttribute("MRPAmount", bd.MRP * bd.Qty),
                            new XAttribute("Rate", bd.PRate),
                            new XAttribute("Gross", (bd.PRate * bd.Qty)),
                            new XAttribute("DiscRate", 0),
                            new XAttribute("Disc", 0.0),
                            new XAttribute("AddlDiscRate", 0),
                            new XAttribute("AddlDisc", 0.0),
                            new XAttribute("GrossMinusDisc", 0),
                            new XAttribute("AssVal", (bd.PRate * bd.Qty)),
                            new XAttribute("ServiceTaxRate", 0.0),
                            new XAttribute("ServiceTax", 0.0),
                            new XAttribute("BEDRate", 0),
                            new XAttribute("BED", 0.0),
                            new XAttribute("EdCessRate", 0.0),
                            new XAttribute("EdCess", bd.PackagQty),
                            new XAttribute("SHEdCessRate", 0.0),
                            new XAttribute("SHEdCess", bd.FinalQty),
                            new XAttribute("CSTRate", 0.0),
                            new XAttribute("CST", 0.0),
                            new XAttribute("VATRate", 0.0),
                            new XAttribute("VAT", 0.0),
                            new XAttribute("Net", 0),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId",_headerData.StorageBin.Id),
                            new XAttribute("WarehouseId",0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LocationId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("LineInfo", bd.LineInfo),
                            new XAttribute("SizeId", 0),
                            new XAttribute("ColorId", 0),
                            new XAttribute("DueDate", DateTime.Now),
                            new XAttribute("Narration1", bd.Narration),
                            new XAttribute("Narration2", bd.PLUCode),
                            new XAttribute("Narration3", bd.ConsignmentNo),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", bd.ExpiryDateAsyyyyMMdd),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0.0M),
                            new XAttribute("CustomsDuty", 0.0M),
                            new XAttribute("AddlDutyRate", 0.0M),
                            new XAttribute("AddlDuty", 0.0M),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0.0M),
                            new XAttribute("SDiscRate", 0.0M),
                            new XAttribute("RackId", 0),

                            new XAttribute("StyleNo", bd.StyleNo),
                            new XAttribute("UPLUG", 0)

                            );
                    packgHeaderXele.Add(packgHeaderDataXele);
                }
            }
                return packgHeaderXele;
        }

        /// <summary>
        /// Builds one stock ledger entry for each body row kept by the same filter as the products
        /// builder, using the RNo set there. Each row passes its Qty and its value, Qty times
        /// PRate, in the two slots after the product id. Every entry uses the header's storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForPackaging()
        {
            XElement xmInvoce = new XElement("StockLedger");
            int counter = 0;
            foreach (AccPackagingBodyData bd in _bodyDataSource)
            {
                if (bd.Product.Id > 0 && bd.Qty > 0)
                {
                    counter = counter + 1;
                    XElement StockEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                        _transId,
                        bd.RNo,
                        _headerData.DateAsString,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        bd.Product.Id,
                        bd.Qty, bd.Qty * bd.PRate,
                        0.0M, 0.0M, 0, 0,
                        _headerData.StorageBin.Id,
                        0, string.Empty, 0);

                    xmInvoce.Add(StockEle);
                }
            }
            return xmInvoce;
        }
        /// <summary>
        /// Builds ledger entries for the header's output product, or returns an empty StockLedger
        /// element when the product id or Qty is not positive. Unlike the input method, the two
        /// slots after the product id are zero and the header Qty goes in the third. The entry uses
        /// RNo 1 and the storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutPutForPackaging()
        {
            XElement xmInvoce = new XElement("StockLedger");
            if (_headerData.Product.Id > 0 && _headerData.Qty>0)
            {
             
                    XElement StockEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                        _transId,
                        1,
                        _headerData.DateAsString,
                        _headerData.Branch.Id,
                        _headerData.Location.Id,
                        _headerData.Product.Id,                       
                        0.0M,0.0M,_headerData.Qty,0.0M, 0, 0,
                        _headerData.StorageBin.Id,
                        0, string.Empty, 0);

                    xmInvoce.Add(StockEle);
                // Wastage becomes a second entry with the same RNo 1, WastageQty in the same slot,
                // and the wastage bin in place of the storage bin. With WastageQty 0, only the
                // first entry exists.
                if (_headerData.WastageQty > 0)
                {
                    XElement WastageEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId,1,
                         _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, _headerData.Product.Id,0.0M,0.0M,
                         _headerData.WastageQty,0.0M, 0, 0,_headerData.WastageBin.Id,0, string.Empty, 0);

                    xmInvoce.Add(WastageEle);
                }
            }
            return xmInvoce;
        }
        /// <summary>
        /// Values each kept body row at Qty times PRate, and again at that amount times the header
        /// ExchangeRate. Example: Qty 4, PRate 2.5 and ExchangeRate 3 give 10 and 30. RNo comes
        /// from the products builder, as in the ledger.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForPackaging()
        {
            XElement xmInvoce = new XElement("StockValuation");
            int counter = 0;
            foreach (AccPackagingBodyData bd in _bodyDataSource)
            {
                if (bd.Product.Id > 0 && bd.Qty > 0)
                {
                   
                    counter = counter + 1;
                    XElement StockEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, 
                        bd.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, bd.Product.Id, 
                        bd.Qty, bd.Qty * bd.PRate, bd.Qty*bd.PRate* _headerData.ExchangeRate,
                        0.0M, 0.0M, 0.0M,
                        _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    xmInvoce.Add(StockEle);
                }
            }
            return xmInvoce;
        }
        /// <summary>
        /// Builds one barcode entry for each kept body row, passing the counter in both row-number
        /// slots, the row's codes, rates, MRP, expiry date and style number, and the header's
        /// branch, location, storage bin, currency and exchange rate.
        /// </summary>
        public XElement GetPackagingProductsBarcodeDataXElementRowWiseForInput()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xmInvoce = new XElement("AccountingBarcodes");
            int counter = 0;
            foreach (AccPackagingBodyData bd in _bodyDataSource)
            {
                // Rows are filtered as in the products builder, so this counter matches the RNo
                // given there.
                if (!(bd.Product.Id > 0 && bd.Qty > 0)) continue;
                counter = counter + 1;
                XElement xmInv = voucherDataHelper.GetAccountingBarcodesXelementData(
                   _menuItemId, _transId, counter, counter, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                   bd.EANCode, bd.Product.Id, 0, 0, 0, 0, 0, 0.0M,bd.Qty, 0.0M,
                   0.0M, bd.ConsignmentNo, bd.PLUCode, bd.PRate, 0.0M, 0.0M,
                   bd.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, bd.ExpiryDateAsString, bd.MRP, 0, 0, 0, 0,0.0M,0.0M,
                   0,bd.StyleNo,0, 0.0M, 0.0M);
                xmInvoce.Add(xmInv);
            }
            return xmInvoce;
        }
        /// <summary>
        /// Looks up the header product's barcode records through the LANDEVEL_GET_COMMON_DETAILS
        /// procedure and adds one entry for each returned record, carrying the header Qty. When
        /// WastageQty is positive, each record also gets a wastage entry. With no header product,
        /// or an empty result, an empty AccountingBarcodes element is returned.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputForPackagHeader()
        {
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
            XElement xmInvoce = new XElement("AccountingBarcodes");

            if (_headerData.Product.Id > 0)
            {
                // The request names the product master type and the header product's id as MstData
                // attributes.
                XElement xmSales = new XElement("Mst",
                       new XElement("MstData",
                       new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Product)),
                       new XAttribute("MstId", _headerData.Product.Id)
                       ));
                DataConnHelper dh = new DataConnHelper();
                string prodresult = dh.GetResultFromDataBase(SPName.LANDEVEL_GET_COMMON_DETAILS.ToString(), xmSales, TransType.Masters.ToString());

                        if (!string.IsNullOrEmpty(prodresult))
                        {
                            // XElement.Parse throws on text that is not well-formed XML, so such a
                            // result ends the method with an exception.
                            XElement pdataXEle = XElement.Parse(prodresult);
                            if (pdataXEle != null)
                            {
                                foreach (XElement barcodeEle in pdataXEle.Elements())
                                {
                                    // A record that lacks any of the eight attributes read below
                                    // is skipped without error, because each of them is
                                    // dereferenced with no further check.
                                    if (barcodeEle.Attribute("ENCode") != null && barcodeEle.Attribute("PLUCode") != null && barcodeEle.Attribute("SalesRate") != null && barcodeEle.Attribute("ExpiryDate") != null && barcodeEle.Attribute("MRP") != null && barcodeEle.Attribute("PRate") != null && barcodeEle.Attribute("StyleNo") != null && barcodeEle.Attribute("ConsignmentNo") != null)
                                    {
                                        // Both row-number slots are 0 here, and the record's PRate
                                        // fills two slots. The expiry date is re-formatted as
                                        // yyyy-MM-dd, so its text must parse under the current
                                        // culture.
                                        XElement xmInv = voucherDataHelper.GetAccountingBarcodesXelementData(
                                     _menuItemId, _transId, 0, 0, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                     barcodeEle.Attribute("ENCode").Value, _headerData.Product.Id, 0, 0, 0, 0, 0, 0.0M, 0.0M, _headerData.Qty,
                                     Convert.ToDecimal(barcodeEle.Attribute("PRate").Value), barcodeEle.Attribute("ConsignmentNo").Value, barcodeEle.Attribute("PLUCode").Value, Convert.ToDecimal(barcodeEle.Attribute("PRate").Value), 0.0M, 0.0M,
                                     Convert.ToDecimal(barcodeEle.Attribute("SalesRate").Value), _headerData.Currency.Id, _headerData.ExchangeRate, Convert.ToDateTime(barcodeEle.Attribute("ExpiryDate").Value).ToString("yyyy-MM-dd"), Convert.ToDecimal(barcodeEle.Attribute("MRP").Value), 0, 0, 0, 0, 0.0M, 0.0M,
                                     0, barcodeEle.Attribute("StyleNo").Value, 0, 0.0M, 0.0M);
                                        xmInvoce.Add(xmInv);
                                        if (_headerData.WastageQty > 0)
                                        {
                                            // Same record as above, with the wastage bin and
                                            // WastageQty in place of the storage bin and Qty.
                                            XElement wastageEle = voucherDataHelper.GetAccountingBarcodesXelementData(
                                    _menuItemId, _transId, 0, 0, _headerData.Branch.Id, _headerData.Location.Id, _headerData.WastageBin.Id,
                                    barcodeEle.Attribute("ENCode").Value, _headerData.Product.Id, 0, 0, 0, 0, 0, 0.0M, 0.0M, _headerData.WastageQty,
                                    Convert.ToDecimal(barcodeEle.Attribute("PRate").Value), barcodeEle.Attribute("ConsignmentNo").Value, barcodeEle.Attribute("PLUCode").Value, Convert.ToDecimal(barcodeEle.Attribute("PRate").Value), 0.0M, 0.0M,
                                    Convert.ToDecimal(barcodeEle.Attribute("SalesRate").Value), _headerData.Currency.Id, _headerData.ExchangeRate, Convert.ToDateTime(barcodeEle.Attribute("ExpiryDate").Value).ToString("yyyy-MM-dd"), Convert.ToDecimal(barcodeEle.Attribute("MRP").Value), 0, 0, 0, 0, 0.0M, 0.0M,
                                    0, barcodeEle.Attribute("StyleNo").Value, 0, 0.0M, 0.0M);
                                            xmInvoce.Add(wastageEle);
                                        }
                                    }

                                }

                            }
                        }
                    }
                
            
            return xmInvoce;

        }
        #endregion
        #region ValidationVoids
        /// <summary>
        /// Returns true only when the date text is non-empty, Branch, Location and StorageBin are
        /// set with positive ids, and the header product id and Qty are positive. Product is
        /// dereferenced directly, so it must already be assigned; otherwise this throws instead of
        /// returning false.
        /// </summary>
        public bool DoHeaderTransactionValidationForPackageing()
        {
            bool validationStatus=false;
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.Id > 0 && _headerData.Location != null && _headerData.Location.Id > 0 && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0
                &&_headerData.Product.Id>0 && _headerData.Qty > 0)
            {
                validationStatus = true;
                return validationStatus;
            }
            else
                return false;

        }
        /// <summary>
        /// Returns false for an empty body, and false as soon as any row's product id is not
        /// positive; otherwise it returns true. Qty is not checked, so a row with Qty 0 passes here
        /// and is then dropped by the builders, which also require a positive Qty.
        /// </summary>
        public bool DoBodyTransactionValidationForPackaging()
        {
            bool validationStatus = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AccPackagingBodyData bd in _bodyDataSource)
                {
                    if (bd.Product.Id > 0)
                    {
                        validationStatus = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return validationStatus;
            }
            else
                return validationStatus;

        }


        #endregion

        #region ClearingVoids
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
        }
        /// <summary>
        /// Resets the header's free-text fields and both quantities. Branch, location, bins,
        /// currency and the header product are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo= string.Empty;
            _headerData.Broker= string.Empty;
            _headerData.Waybill = string.Empty;
                _headerData.Vehicle = string.Empty;
                _headerData.Driver = string.Empty;
                _headerData.Remarks=string.Empty;
                _headerData.Qty = 0.0M;
                _headerData.WastageQty = 0.0M;
        }
        #endregion

        #region FillValuesVoid
        /// <summary>
        /// Forwards to FillingValuesForServer with the same arguments.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        /// <summary>
        /// Walks two levels below the root and sends each section on by its element name. Sections
        /// with other names are ignored, and repeated sections are each applied in document order.
        /// The Header section is applied only when requiredClear is true; Products is always
        /// applied, with footer totals recomputed right after; RoomCheckOut fills the header
        /// product and quantities.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement transEle in editedDataXEle.Elements())
            {
                foreach (XElement arEle in transEle.Elements())
                {
                    if (arEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(arEle, editMode);
                        }
                    }
                    else if (arEle.Name.ToString() == "Products")
                    {
                        // requiredClear also decides whether the body is cleared or only loses its
                        // last row before the saved rows are appended.
                        BodyFillingValues(arEle, requiredClear);
                        UpdateFooterData();
                    }
                    else if (arEle.Name.ToString() == "RoomCheckOut")
                    {
                        HeaderFillingValuesForPackaging(arEle);
                    }
                }
            }
        }
        /// <summary>
        /// Copies each HeaderData child into the header; with several children, the last one wins.
        /// In edit mode, TransId and Date come from the XML; otherwise _transId is reset to 0 and
        /// the date to now.
        /// </summary>
        void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement hdrEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(hdrEle.Attribute("TransId").Value);
                    _headerData.Date= Convert.ToDateTime(hdrEle.Attribute("Date").Value);

                }
                else
                {
                    _transId = 0;
                    _headerData.Date= DateTime.Now;
                }

                // BranchId, LocationId, CurrencyId, ExchangeRate, VoucherTypeId, ExecutiveId,
                // RefBillNo, RefBillDate and Remarks are read with no null check, so an element
                // missing any of them throws a NullReferenceException.
                CommonMstData branchdata = lh.GetMasterDataFromDataBaseUsingMstId(hdrEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branchdata, BranchList);
                _headerData.Location = lh.GetCommonMstData(hdrEle.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetCommonMstData(hdrEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(hdrEle.Attribute("ExchangeRate").Value);
                // These reverse GetHeaderDataXElement, which writes the storage bin as BinId and
                // the wastage bin as WarehouseId. When either is absent, the current bin is kept.
                if (hdrEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(hdrEle.Attribute("BinId").Value);
                }
                if (hdrEle.Attribute("WarehouseId") != null)
                {
                    _headerData.WastageBin = lh.GetCommonMstData(hdrEle.Attribute("WarehouseId").Value);
                }
                _headerData.VoucherType = lh.GetCommonMstData(hdrEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(hdrEle.Attribute("ExecutiveId").Value);
                if (hdrEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(hdrEle.Attribute("CostCentreId").Value);
                _headerData.RefBillNo= hdrEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(hdrEle.Attribute("RefBillDate").Value);
              
                // Optional text attributes: when one is absent, the header keeps its current
                // value.
                if (hdrEle.Attribute("Broker") != null)
                {
                    _headerData.Broker= hdrEle.Attribute("Broker").Value;
                }
                if (hdrEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = hdrEle.Attribute("Waybill").Value;
                }
                if (hdrEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = hdrEle.Attribute("Vehicle").Value;
                }
                if (hdrEle.Attribute("Driver") != null)
                {
                    _headerData.Driver= hdrEle.Attribute("Driver").Value;
                }
                _headerData.Remarks= hdrEle.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Reverses GetPackagingHeaderXelelment: RoomId becomes the header product, checked against
        /// ProductList; TotalAmount becomes Qty; and Balance becomes WastageQty. Each attribute is
        /// optional, and an absent one leaves the current value.
        /// </summary>
        void HeaderFillingValuesForPackaging(XElement headerXEle)
        {
            foreach (XElement hdrEle in headerXEle.Elements())
            {
                if(hdrEle.Attribute("RoomId")!=null)
                {
                    CommonMstData pro = lh.GetMasterDataFromDataBaseUsingMstId(hdrEle.Attribute("RoomId").Value);
                    _headerData.Product = lh.ValidateWithGivenIdAndList(pro, ProductList);
                }
                if (hdrEle.Attribute("TotalAmount") != null) _headerData.Qty = Convert.ToDecimal(hdrEle.Attribute("TotalAmount").Value);
                if (hdrEle.Attribute("Balance") != null) _headerData.WastageQty = Convert.ToDecimal(hdrEle.Attribute("Balance").Value);
              

            }
        }
        /// <summary>
        /// With clearingRequired the body is emptied; otherwise only its last row is removed before
        /// the saved rows are appended, and an empty body then makes RemoveAt(-1) throw
        /// ArgumentOutOfRangeException. Only children named ProductsData become rows.
        /// </summary>
        void BodyFillingValues(XElement productsXEle,bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement arEle in productsXEle.Elements())
            {
                if (arEle.Name.ToString() == "ProductsData")
                {
                    AccPackagingBodyData bd = new AccPackagingBodyData(this);
                    if (arEle.Attribute("RNo") != null) bd.RNo = Convert.ToInt32(arEle.Attribute("RNo").Value);
                    if (arEle.Attribute("ProductId") != null)
                    {
                        CommonMstData pro = lh.GetMasterDataFromDataBaseUsingMstId(arEle.Attribute("ProductId").Value);
                        bd.Product = pro;
                    }
                    // SKUCode is taken from the row's Code once the product has been set.
                    bd.SKUCode = bd.Code;
                    if (arEle.Attribute("UnitId") != null) bd.Unit = lh.GetCommonMstData(arEle.Attribute("UnitId").Value);
                    // EdCess and SHEdCess hold PackagQty and FinalQty, as written by
                    // GetProductsDataXElementRowWiseForPackaging.
                    if (arEle.Attribute("EdCess") != null) bd.PackagQty = Convert.ToDecimal(arEle.Attribute("EdCess").Value);
                    if (arEle.Attribute("SHEdCess") != null) bd.FinalQty=Convert.ToDecimal(arEle.Attribute("SHEdCess").Value);
                    if (arEle.Attribute("Qty") != null) bd.Qty =Convert.ToDecimal(arEle.Attribute("Qty").Value);
                    if (arEle.Attribute("LineInfo") != null) bd.LineInfo=arEle.Attribute("LineInfo").Value;
                    if (arEle.Attribute("Narration1") != null) bd.Narration=arEle.Attribute("Narration1").Value;
                    // Child elements carry the barcode details. Each child overwrites the same row
                    // fields, so with several children the last one's values remain.
                    if (arEle.HasElements)
                    {
                        foreach (XElement eleBarcode in arEle.Elements())
                        {
                            if (eleBarcode.Attribute("Barcode") != null) bd.EANCode = eleBarcode.Attribute("Barcode").Value; 
                            // BarcodeNumber and PLUCode are copied on every child even when
                            // Barcode or PartNo2 is absent, so they follow the current EANCode and
                            // PartNo2.
                            bd.BarcodeNumber = bd.EANCode;
                            if (eleBarcode.Attribute("PartNo2") != null) bd.PartNo2 = eleBarcode.Attribute("PartNo2").Value;
                            bd.PLUCode = bd.PartNo2;
                            if (eleBarcode.Attribute("ConsignmentNo") != null) bd.ConsignmentNo = eleBarcode.Attribute("ConsignmentNo").Value;
                            if (eleBarcode.Attribute("StyleNo") != null) bd.StyleNo = eleBarcode.Attribute("StyleNo").Value;
                            // Dates and amounts are converted under the current culture; text that
                            // does not parse throws, and the row is not added.
                            if(eleBarcode.Attribute("ExpiryDate")!=null) bd.ExpiryDate = Convert.ToDateTime(eleBarcode.Attribute("ExpiryDate").Value);
                            if (eleBarcode.Attribute("MRP") != null) bd.MRP = Convert.ToDecimal(eleBarcode.Attribute("MRP").Value);
                            if (eleBarcode.Attribute("PRate") != null) bd.PRate = Convert.ToDecimal(eleBarcode.Attribute("PRate").Value);
                            if (eleBarcode.Attribute("SalesRate") != null) bd.SalesRate = Convert.ToDecimal(eleBarcode.Attribute("SalesRate").Value);
                        }
                    }
                   
                    _bodyDataSource.Add(bd);
                }
            }

        }
        #endregion

    }
}
