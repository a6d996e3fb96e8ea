/*
 * Supports a hospital medicines sales screen. It checks stock expiry for a sale, resets body and
 * header state after a transaction, and turns the header and product rows into XML so a
 * transaction can be held. It also checks that a transaction is complete enough to save and loads
 * a held transaction back from XML. The methods share the view model's `_headerData`,
 * `_bodyDataSource` and `_transId`. The body grid keeps one blank entry row at the end:
 * `ClearBody` adds it, and the product export and body check both rely on it being there.
 */
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Returns true when the stock item in xEle may be sold. It returns false only when all
        /// three hold: the DoNotAllowExpiryStockForSales option is on,
        /// bvh.ValidationForAllBarcodeTypes accepts the product's IsSerialNoProduct flag, and the
        /// expiry date falls before the server date. When the option is on, the ExpiryDate and
        /// ProductId attributes are read and converted without checks, so both must be present and
        /// parseable.
        /// </summary>
        bool DoNotAllowExpiryStock(XElement xEle)
        {
            // Starts as true so that with the option off, or for products the barcode check
            // rejects, every item passes.
            bool retVal=true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime expiryDate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                DateTime serverDateTime = lh.GetServerDate();
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                var mstBaseData = mph.GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));
                // The product's master base-unit data is looked up by ProductId only to get
                // IsSerialNoProduct, which decides whether the expiry rule applies at all.
                if (bvh.ValidationForAllBarcodeTypes(mstBaseData.IsSerialNoProduct))
                {
                    // Only the date parts are compared. Stock expiring on the server's current day
                    // still passes, while stock that expired the day before gives false.
                    if (expiryDate.Date < serverDateTime.Date)
                    {
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Empties all the grids of the current voucher: body, bill adjustments, charges and
        /// deductions, payments and copy-voucher rows.
        /// </summary>
        public void ClearBody()
        {
            // Right after clearing, a fresh row is added with header master values. This keeps the
            // one trailing blank row that GetProductsDataXElementRowWiseForHoldTransaction skips
            // and BodyValidation ignores.
            _bodyDataSource.Clear();
            //one new row should be created after clicking new button--started
            AddNewRowToTheDataGridWithHeaderMstValues();
            //one new row should be created after clicking new button--ended
            
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _paymentsDataSource.Clear();
            _copyVNoDataSource.Clear();
        }
        /// <summary>
        /// Resets the free-text header fields to empty, numeric flags and ids to 0, and
        /// RefBillDate, LRDate and DueDate to the local machine's current time. It leaves Party,
        /// Branch, Location and the other master selections unchanged. It also resets the
        /// AutoAdjust flag on the bill-adjustment header and runs the document attachment clear
        /// process.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.RefBillDate = System.DateTime.Now;
            _headerData.LRDate = System.DateTime.Now;
            _headerData.DueDate = System.DateTime.Now;
            
            _billsAdjustmentsHeaderData.AutoAdjust = 0;

            //Fresh load of the Last Document Attachmed Clear Process--Started
            DocumentAttachmentClearProcess();
            //Fresh load of the Last Document Attachmed Clear Process--Ended
            
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.NonInventory = 0;
            _headerData.COTQ = 0;
            _headerData.CopyVNoTransId = 0;
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.FMIR = 0;
        }
        /// <summary>
        /// Builds a `Header` element that wraps one `HeaderData` element, used when holding the
        /// transaction. Amounts such as Cash, Card, Roundoff and BillValue, and most account ids,
        /// are written as fixed zeros, so a held transaction keeps only the selections and text
        /// fields. Some attributes carry unrelated values: AreaId holds CopyVNoTransId and
        /// SHEdCessAccountId holds DiscStructure.Id. Code reading the held header has to map these
        /// names back the same way.
        /// </summary>
        public XElement GetHeaderDataXElementForHoldTransaction()
        {
            XElement XHeader = new XElement("Header");
            long VoucherTypeId = 0;
            // The voucher type comes from BaseData when its Id is positive, otherwise from
            // OutBaseData. For example, BaseData.Id 0 and OutBaseData.Id 7 writes VoucherTypeId 7.
            if (_headerData.BaseData.Id > 0)
            {
                VoucherTypeId = _headerData.BaseData.Id;
            }
            else
            {
                VoucherTypeId = _headerData.OutBaseData.Id;
            }
            // DueDate is written as today's local date in yyyy-MM-dd form, not taken from
            // _headerData.DueDate. BRSClearDate takes the session default date.
            XElement intXHeader = new XElement("HeaderData",
            new XAttribute("MenuItemId",
            Convert.ToInt32(MenuItemId.SalesFromHSP)),
            new XAttribute("TransId", _transId),
            new XAttribute("Date", _headerData.DateAsString),
            new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", _headerData.Branch.Id),
            new XAttribute("LocationId", _headerData.Location.Id),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AccountId", _headerData.Party.Id),
            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("CashAccountId", 0),
            new XAttribute("CardAccountId", 0),
            new XAttribute("Cash", 0.0m),
            new XAttribute("Card", 0.0m),
            new XAttribute("Roundoff", 0.0m),
            new XAttribute("AfterRoundoff", 0.0m),
            new XAttribute("BillDiscount", 0.0m),
            new XAttribute("BillValue", 0.0m),
            new XAttribute("Refund", 0.0m),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", _headerData.PriceList.Id),
            new XAttribute("AgentId", _headerData.Agent.Id),
            new XAttribute("TransporterId", _headerData.Transporter.Id),

            new XAttribute("VoucherTypeId", VoucherTypeId),
            new XAttribute("ExecutiveId", _headerData.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", _headerData.Division.Id),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("AreaId", _headerData.CopyVNoTransId),
            new XAttribute("BeatId", 0.0m),
            new XAttribute("RouteId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", _headerData.RefBillNo),
            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
            new XAttribute("LRNo", _headerData.LRNo),
            new XAttribute("LRDate", _headerData.LRDateAsString),
            new XAttribute("Customer", _headerData.Customer),
            new XAttribute("MobileNo", _headerData.MobileNo),
            new XAttribute("Email", _headerData.Email),
            new XAttribute("DOB", string.Empty),
            new XAttribute("Remarks", _headerData.Remarks),
            new XAttribute("BillNo", string.Empty),
            new XAttribute("InstrumentNo", 0),
            new XAttribute("InstrumentDetails", 0),
            new XAttribute("CSTAccountId", 0),
            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
            new XAttribute("ServiceTaxAccountId", 0),
            new XAttribute("BEDAccountId", 0),
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
            new XAttribute("Broker", _headerData.Broker),
            new XAttribute("Waybill", _headerData.Waybill),
            new XAttribute("Vehicle", _headerData.Vehicle),
            new XAttribute("Driver", _headerData.Driver),
            new XAttribute("LoyalityAccId", 0),
            new XAttribute("CurrencyId", _headerData.Currency.Id),
            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
            new XAttribute("BinId", _headerData.StorageBin.Id),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            XHeader.Add(intXHeader);
            return XHeader;
        }
        /// <summary>
        /// Builds a `Products` element with one `ProductsData` child per body row, except the last
        /// row, which is assumed to be the blank entry row. Like the header, several attributes
        /// carry other row fields. BEDRate and BED hold MinRate and BillDisc, and ProjectId holds
        /// IsFQ. AreaId, BeatId and RouteId repeat the brand, category and subcategory ids.
        /// Narration2 and Narration3 hold PartNo2 and ConsignmentNo, and Date1 holds the expiry
        /// date. CustomsDutyRate, CustomsDuty, AddlDutyRate and AddlDuty hold MaxRate, NLC,
        /// AddlCommissionRate and PAVPQty.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        {
            XElement xProductsHistory = new XElement("Products");
            // rowNo is 1-based and counts every row, exported or not.
            int rowNo = 0;
            foreach (HSPMedicinesSalesBodyData data in _bodyDataSource)
            {
                // The row count check drops only the final row, whatever it holds. With 3 rows,
                // rows 1 and 2 are exported with RNo 1 and 2, and row 3 is skipped. With 0 or 1
                // rows the element comes back empty.
                rowNo = rowNo + 1;
                //The last (empty) row is not exported
                if (rowNo < _bodyDataSource.Count)
                {
                    // Renumbers the body row itself as a side effect, so RNo and RefRowNo in the
                    // XML always match the row's position.
                    data.RNo = rowNo;
                    XElement xProductHistory = new XElement("ProductsData",
                    new XAttribute("MenuItemId",
                    Convert.ToInt32(MenuItemId.SalesFromHSP)),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rowNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("ContraAccountId", data.ContraAccount.Id),
                    new XAttribute("UnitId", data.Unit.Id),
                    new XAttribute("CF", data.CF),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", data.MRP),
                    new XAttribute("MRPAmount", data.MRPAmount),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", data.Gross),
                    new XAttribute("DiscRate", data.DiscRate),
                    new XAttribute("Disc", data.Disc),
                    new XAttribute("AddlDiscRate", data.AddlDiscRate),
                    new XAttribute("AddlDisc", data.AddlDisc),
                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                    new XAttribute("AssVal", data.AssVal),
                    new XAttribute("ServiceTaxRate", data.STRate),
                    new XAttribute("ServiceTax", data.ST),
                    new XAttribute("BEDRate", data.MinRate),
                    new XAttribute("BED", data.BillDisc),
                    new XAttribute("EdCessRate", data.CessRate),
                    new XAttribute("EdCess", data.Cess),
                    new XAttribute("SHEdCessRate", 0d),
                    new XAttribute("SHEdCess", 0d),
                    new XAttribute("CSTRate", data.CSTRate),
                    new XAttribute("CST", data.CST),
                    new XAttribute("VATRate", data.VATRate),
                    new XAttribute("VAT", data.VAT),
                    new XAttribute("Net", data.Net),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", data.IsFQ),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id),

                    new XAttribute("AreaId", data.Brand.Id),
                    new XAttribute("BeatId", data.Category.Id),
                    new XAttribute("RouteId", data.SubCategory.Id),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("Barcode", data.SKUCode),
                    new XAttribute("BatchId", 0),
                    new XAttribute("SizeId", data.Size.Id),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("BrandId", data.Brand.Id),
                    new XAttribute("CategoryId", data.Category.Id),
                    new XAttribute("SubCategoryId", data.SubCategory.Id),
                    new XAttribute("RefRowNo", data.RNo),
                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", data.Narration1),
                    new XAttribute("Narration2", data.PartNo2),
                    new XAttribute("Narration3", data.ConsignmentNo),
                    new XAttribute("Narration4", data.Narration4),
                    new XAttribute("Narration5", data.Narration5),
                    new XAttribute("Date1", data.ExpiryDateAsString),
                    new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),

                    new XAttribute("CustomsDutyRate", data.MaxRate),
                    new XAttribute("CustomsDuty", data.NLC),
                    new XAttribute("AddlDutyRate", data.AddlCommissionRate),
                    new XAttribute("AddlDuty", data.PAVPQty),
                    new XAttribute("PartNo2", string.Empty),
                    new XAttribute("TypeId", data.Type.Id),
                    new XAttribute("SubTypeId", data.SubType.Id),
                    new XAttribute("StyleId", data.Style.Id),
                    new XAttribute("VariantId", data.Variant.Id),
                    new XAttribute("MarginRate", data.MarginPercentage),
                    new XAttribute("SDiscRate", data.SaleDiscPercentage),
                    new XAttribute("RackId", data.Rack.Id),
                    new XAttribute("StyleNo", data.StyleNo),
                    new XAttribute("UPLUG", data.UPLUG));
                    xProductsHistory.Add(xProductHistory);
                }
            }
            return xProductsHistory;
        }

        /// <summary>
        /// Returns true only when the header date string is non-empty, Branch, Location and
        /// StorageBin are not null, and Branch, Location, StorageBin and Party all have positive
        /// ids. The null checks come first, so the Id reads on those three cannot fail on a null.
        /// </summary>
        public bool TransactionValidForSaveInAccountingPOS()
        {
            if(!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch!=null && _headerData.Location != null&&  _headerData.StorageBin!=null)
            {
                if (_headerData.Branch.Id>0 && _headerData.Location.Id>0 && _headerData.StorageBin.Id>0 && _headerData.Party.Id>0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Walks the user-defined list of required header fields and returns false at the first one
        /// that is empty. Text fields fail on null or empty. Price List and Tax Class fail when
        /// their Id is 0. An empty list returns true.
        /// </summary>
        public bool DoUserDefinedRequiredValidation()
        {
            if (_userDefinedRequiredList.Count > 0)
            {
                foreach (string userDefinedRequiredData in _userDefinedRequiredList)
                {
                    // Entries are matched by exact display text such as "Mobile No" and "Ref Bill
                    // Date". A name with no case here falls to default and is never checked.
                    switch (userDefinedRequiredData)
                    {
                        case "Customer":
                            if (string.IsNullOrEmpty(_headerData.Customer))
                            {
                                return false;
                            }
                            break;
                        case "Mobile No":
                            if (string.IsNullOrEmpty(_headerData.MobileNo))
                            {
                                return false;
                            }
                            break;
                        case "Email":
                            if (string.IsNullOrEmpty(_headerData.Email))
                            {
                                return false;
                            }
                            break;
                        case "Ref Bill No":
                            if (string.IsNullOrEmpty(_headerData.RefBillNo))
                            {
                                return false;
                            }
                            break;
                        case "Ref Bill Date":
                            if (_headerData.RefBillDate == null)
                            {
                                return false;
                            }
                            break;
                        case "Remarks":
                            if (string.IsNullOrEmpty(_headerData.Remarks))
                            {
                                return false;
                            }
                            break;
                        case "Price List":
                            if (_headerData.PriceList.Id == 0)
                            {
                                return false;
                            }
                            break;
                        case "Tax Class":
                            if (_headerData.TaxClass.Id == 0)
                            {
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true when at least one body row has a positive product id and a positive
        /// quantity. The loop does not stop early, but any one such row sets the result. The
        /// trailing blank row never qualifies, so a grid holding only that row returns false, as
        /// does an empty grid.
        /// </summary>
        public bool BodyValidation()
        {
            bool retVal = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (HSPMedicinesSalesBodyData data in _bodyDataSource)
                {
                    if (data.Product.Id > 0 && data.Qty > 0)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Loads a held or edited transaction from XML. It goes two levels down, taking each child
        /// of the root and then that child's children, and sends each by name to the matching
        /// filler. Elements with any other name are ignored. They are handled in document order, so
        /// a header is applied before products only if it comes first in the XML.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoforhold(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement _xElement in editedDataXEle.Elements())
            {
                foreach (XElement xEle in _xElement.Elements())
                {
                    if (xEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(xEle, editMode);
                    }
                    else if (xEle.Name.ToString() == "Products")
                    {
                        // The summary is recalculated right after the product rows are filled so
                        // the totals match the loaded lines.
                        BodyFillingValues(xEle, editMode);
                        UpdateSummaryData();
                    }
                    else if (xEle.Name.ToString() == "ProductBarcodes")
                    {
                        ProductBarcodesFillingValues(xEle);
                        // The summary is recalculated again after barcodes, since barcode data
                        // filled here can change the rows the totals come from.
                        UpdateSummaryData();
                    }
                    else if (xEle.Name.ToString() == "Pendings")
                    {
                        // Pending ids are restored only when editMode is true. Outside edit mode a
                        // `Pendings` element is read and skipped.
                        if (editMode)
                        {
                            //For Edit Mode only
                            FillingPendingIdForEdit(xEle);
                        }
                    }
                }
            }
        }
    }
}
