/*
 * Loads a saved inter-branch voucher from XML into the view model's header (_headerData, _transId,
 * isBSD, pvTransId) and its row collection _bodyDataSource.
 * FillValuesOfTheTransactionForTheEditedVoucherNoForSTB walks the voucher's sections. It sends
 * Header to HeaderFillingValuesAtEditModeForSTB and sends Products, with whatever Pending section
 * it has already seen, to BodyFillingValuesForStockTransfer, then refreshes the footer.
 * BodyFillingValuesForStockReceived builds rows the same way for a received voucher, with its
 * pending-setoff element supplied by the caller. Both row builders read the exchange rate, branch,
 * location, storage bin and executive from _headerData, so the header has to be filled before rows
 * are built.
 */
using System;
using System.Windows;
using System.Xml.Linq;
using System.Linq;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Windows.Controls;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Turns each ProductsData child of productsXEle into an InterBranchBodyData row and
        /// appends it to _bodyDataSource; children with any other name are ignored. Master
        /// references are resolved by id through lh.GetMstNamefromDBifnotexistinLogsession. Numbers
        /// are parsed with Convert, which uses the current culture. Optional attributes are read
        /// only when present. ProductId, RNo, Qty, UnitId, CF, Rate, Gross, BinId, LocationId,
        /// ExecutiveId and LineInfo are read without a null check and must exist on every product
        /// element.
        /// </summary>
        public void BodyFillingValuesForStockReceived(XElement productsXEle, XElement pendingSetoffXele, bool clearingRequired)
        {
            // With clearingRequired true the grid is rebuilt from scratch. Otherwise the current
            // last row is dropped and the new rows are appended, which needs the collection to
            // hold at least one row.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Rows are added in the element order of the XML, so the grid order follows the
            // document.
            foreach (XElement x in productsXEle.Elements())
            {
                if (x.Name.ToString() == "ProductsData")
                {
                    InterBranchBodyData bodyData = new InterBranchBodyData(this);
                    bodyData.Product = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ProductId").Value);
                    bodyData.RNo = Convert.ToInt32(x.Attribute("RNo").Value);
                    bodyData.Qty = Convert.ToDecimal(x.Attribute("Qty").Value);
                    MstBaseUnitData baseUnitData;
                    // The setoff element supplies one VoucherNo shared by every row and a
                    // PendingId per row, matched on RNo; if it is null or has no children, neither
                    // value is set.
                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        bodyData.PendingVNo = pendingSetoffXele.Attribute("VoucherNo").Value;
                        // Every child of the setoff element must carry a parseable RNo attribute,
                        // because the filter converts it for each child and not only for the
                        // matching ones.
                        var pendingSetOffXEleFilteringList = pendingSetoffXele.Elements().Where(p => Convert.ToInt32(p.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();
                        if (pendingSetOffXEleFilteringList != null && pendingSetOffXEleFilteringList.Count > 0)
                        {
                            // When several setoff children share this row's RNo, the loop leaves
                            // the PendingId of the last one; for example, children (RNo 2,
                            // PendingId 10) and (RNo 2, PendingId 11) give PendingId 11.
                            foreach (XElement xele in pendingSetOffXEleFilteringList)
                            {
                                bodyData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                            }
                        }
                    }
                    // Needs Product resolved just above; the group name is taken from the item
                    // master found by the product's ParentId.
                    bodyData.ProductGroup = lh.GetItemMstData(bodyData.Product.ParentId).BaseData.Name;
                    if (x.Attribute("SizeId") != null)
                        bodyData.Grade = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("SizeId").Value);
                    if (x.Attribute("AreaId") != null)
                        bodyData.Brand = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("AreaId").Value);
                    if (x.Attribute("BeatId") != null)
                        bodyData.Category = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("BeatId").Value);
                    if (x.Attribute("RouteId") != null)
                        bodyData.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("RouteId").Value);
                    if (x.Attribute("TypeId") != null)
                        bodyData.Type = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("TypeId").Value);
                    if (x.Attribute("SubTypeId") != null)
                        bodyData.SubType = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("SubTypeId").Value);
                    if (x.Attribute("StyleId") != null)
                        bodyData.Style = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("StyleId").Value);
                    if (x.Attribute("VariantId") != null)
                        bodyData.Variant = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("VariantId").Value);
                    if (x.Attribute("MarginRate") != null)
                        bodyData.MarginPercentage = Convert.ToDecimal(x.Attribute("MarginRate").Value);
                    if (x.Attribute("SDiscRate") != null)
                        bodyData.SaleDiscPercentage = Convert.ToDecimal(x.Attribute("SDiscRate").Value);
                    if (x.Attribute("ColorId") != null)
                        bodyData.Color = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ColorId").Value);
                    if (x.Attribute("SizeId") != null)
                        bodyData.Size = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("SizeId").Value);
                    if (x.Attribute("RackId") != null)
                        bodyData.Rack = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("RackId").Value);
                    if (x.Attribute("StyleNo") != null)
                        bodyData.StyleNo = x.Attribute("StyleNo").Value;
                    if (x.Attribute("UPLUG") != null)
                        bodyData.UPLUG = Convert.ToInt32(x.Attribute("UPLUG").Value);
                    if (x.Attribute("Narration3") != null)
                        bodyData.ConsignmentNo = x.Attribute("Narration3").Value;
                    if (x.Attribute("Narration2") != null)
                        bodyData.PartNo2 = x.Attribute("Narration2").Value;
                    if (x.Attribute("Narration4") != null)
                        bodyData.Narration4 = x.Attribute("Narration4").Value;
                    if (x.Attribute("Narration5") != null)
                        bodyData.Narration5 = x.Attribute("Narration5").Value;
                    bodyData.Unit = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(x.Attribute("CF").Value);
                    // QtyInBase is the entered quantity scaled by the unit's conversion factor,
                    // for example Qty 5 with CF 12 gives 60.
                    bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                    // BaseUnit comes from the product's base-unit master record, looked up by
                    // Product.Id, and not from the XML.
                    baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    bodyData.BaseUnit = baseUnitData.BaseUnit;
                    bodyData.Rate = Convert.ToDecimal(x.Attribute("Rate").Value);
                    // PRate starts equal to Rate and changes only if an AccountingBarcodesData
                    // element below carries its own PRate.
                    bodyData.PRate = bodyData.Rate;
                    bodyData.Gross = Convert.ToDecimal(x.Attribute("Gross").Value);
                    // GrossInCC scales the line gross by the header exchange rate, for example
                    // Gross 1000 at ExchangeRate 1.5 gives 1500; whatever rate _headerData holds
                    // at call time is used.
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;
                    bodyData.TransitBin = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("BinId").Value);
                    // TransitBin and FromLocation come from the line's BinId and LocationId, not
                    // from the header.
                    bodyData.FromLocation = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("LocationId").Value);
                    if (x.Attribute("Narration1") != null)
                        bodyData.Narration1 = x.Attribute("Narration1").Value;
                    // Stock balance is looked up for the header's branch, location and storage
                    // bin, so those three header values must be set before this method runs.
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ExecutiveId").Value);
                    // A resolved executive with Id 0 is replaced by the header's executive, so the
                    // row inherits the header value.
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    if (x.Attribute("CostCentreId") != null)
                        bodyData.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("CostCentreId").Value);
                    if (x.Attribute("DivisionId") != null)
                        bodyData.StrPendingTransId = Convert.ToInt64(x.Attribute("DivisionId").Value);
                    // Barcode details sit two levels below the product element. Only grandchildren
                    // named AccountingBarcodesData are read, and when there are several, each
                    // later one overwrites the values an earlier one set.
                    foreach (var bc in x.Elements().Elements())
                    {
                        if (bc.Name.ToString() == "AccountingBarcodesData")
                        {
                            if (bc.Attribute("PRate") != null)
                                bodyData.PRate = Convert.ToDecimal(bc.Attribute("PRate").Value);
                            if (bc.Attribute("MRP") != null)
                                bodyData.MRP = Convert.ToDecimal(bc.Attribute("MRP").Value);
                            if (bc.Attribute("RatioWithVAT") != null)
                                bodyData.RatioWithVAT = Convert.ToDecimal(bc.Attribute("RatioWithVAT").Value);
                            if (bc.Attribute("RatioWithoutVAT") != null)
                                bodyData.RatioWithoutVAT = Convert.ToDecimal(bc.Attribute("RatioWithoutVAT").Value);
                            if (bc.Attribute("SalesRate") != null)
                            {
                                bodyData.SalesRate = Convert.ToDecimal(bc.Attribute("SalesRate").Value);
                            }
                            if (bc.Attribute("CurrencyId") != null)
                            {
                                bodyData.CurrencyId = Convert.ToInt64(bc.Attribute("CurrencyId").Value);
                            }
                            if (bc.Attribute("ExchangeRate") != null)
                            {
                                bodyData.ExchangeRate = Convert.ToDecimal(bc.Attribute("ExchangeRate").Value);
                            }
                            if (bc.Attribute("SchemeQty") != null)
                                bodyData.SchemeQty = Convert.ToDecimal(bc.Attribute("SchemeQty").Value);
                            if (bc.Attribute("SchemeDiscRate") != null)
                                bodyData.SchemeDiscRate = Convert.ToDecimal(bc.Attribute("SchemeDiscRate").Value);
                        }
                    }
                    // Date1 carries the expiry date; ExpiryDateString is copied from
                    // ExpiryDateAsddMMyyyy right after the date is assigned.
                    if (x.Attribute("Date1") != null)
                    {
                        bodyData.ExpiryDate = Convert.ToDateTime(x.Attribute("Date1").Value);
                        bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                    }
                    bodyData.LineInfo = x.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(bodyData);
                }
            }
            // Called once after all rows are added, whether the collection was cleared or trimmed
            // above.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Reads the edited voucher two levels deep. Each child of editedDataXEle is a container,
        /// and its children named Header, Products or Pending are dispatched; other names are
        /// ignored. The fill methods called here write into shared view-model state, so their order
        /// follows the document order of the sections.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Starts as an empty element, so when no Pending section comes before Products the
            // body builder sees no children and leaves PendingId unset.
            XElement pendingXEle = new XElement("Data");
            foreach (var xelem in editedDataXEle.Elements())
            {
                foreach (var xEle in xelem.Elements())
                {
                    switch (xEle.Name.ToString())
                    {
                        case "Header":
                            // The header is reloaded only when the grid is being rebuilt. In
                            // append mode the existing header values stay and drive the new rows'
                            // gross conversion, balance and executive fallback.
                            if (requiredClear)
                            {
                                HeaderFillingValuesAtEditModeForSTB(xEle, editMode);
                            }
                            break;
                        case "Products":
                            // Products are filled with the pending element as it stands at this
                            // point, so a Pending section that comes later in document order is
                            // not applied to these rows. The footer is recomputed right after each
                            // Products section.
                            BodyFillingValuesForStockTransfer(xEle, pendingXEle, requiredClear);
                            UpdateFooterData();
                            break;
                        case "Pending":
                            pendingXEle = xEle;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the header attributes into _headerData, _transId, isBSD and pvTransId. Every
        /// child of headerXEle is processed and writes the same fields, so with several children
        /// the last one wins.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTB(XElement headerXEle, bool editMode)
        {
            foreach (var x in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise _transId becomes 0
                // and the date becomes the current time instead of the stored values.
                if (editMode)
                {
                    _transId = Convert.ToInt64(x.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(x.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // Branch and ToBranch are resolved by id and then passed through
                // lh.ValidateWithGivenIdAndList with BranchList and ToBranchList. The destination
                // branch id is read from the TaxTypeId attribute.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("BranchId").Value), BranchList);
                _headerData.ToBranch = lh.ValidateWithGivenIdAndList(lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Location = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("LocationId").Value);
                if (x.Attribute("AccountId") != null)
                {
                    // The account is fetched with lh.GetMasterDataFromDataBaseUsingMstId, not the
                    // session lookup used for most references here, and is then checked against
                    // PartyList.
                    _headerData.Account = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("AccountId").Value), PartyList);
                }
                if (x.Attribute("DepartmentId") != null)
                    _headerData.ToLocation = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("DepartmentId").Value);
                if (x.Attribute("WarehouseId") != null)
                    _headerData.ByLoc = Convert.ToInt32(x.Attribute("WarehouseId").Value);
                if (x.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("BinId").Value);
                    // EditBinId keeps the id of the bin loaded from the XML, alongside StorageBin
                    // itself; without a BinId attribute both keep their earlier values.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (x.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = x.Attribute("TransactedUser").Value;
                }
                // ContraAccountId, CurrencyId, ExchangeRateTypeId, ExchangeRate, TaxClassId,
                // PriceListId, ExecutiveId, RefBillNo, RefBillDate and Remarks are read without a
                // null check and must be present.
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("ContraAccountId").Value), ContraAccountList);
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ExchangeRateTypeId").Value);
                // Both row builders multiply each line's Gross by this rate to get GrossInCC.
                _headerData.ExchangeRate = Convert.ToDecimal(x.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("PriceListId").Value);
                // This executive is the fallback the row builders use for lines whose own
                // executive resolves to Id 0.
                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = x.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(x.Attribute("RefBillDate").Value);
                if (x.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("RouteId").Value);
                }
                if (x.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(x.Attribute("MRVNoId").Value);
                }
                if (x.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = x.Attribute("LRNo").Value;
                }
                if (x.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(x.Attribute("LRDate").Value);
                }
                if (x.Attribute("OrderVNoId") != null)
                {
                    // Inclusive is true only for a positive OrderVNoId, so "17" gives true while
                    // "0" or a negative value gives false; without the attribute the previous
                    // value stays.
                    if (Convert.ToInt64(x.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                if (x.Attribute("ServiceTaxAccountId") != null)
                    _headerData.GetBarcodePurchaseRate = Convert.ToInt32(x.Attribute("ServiceTaxAccountId").Value);
                _headerData.Remarks = x.Attribute("Remarks").Value;
                // isBSD and pvTransId keep their previous values when BeatId or ProjectId is
                // absent.
                if (x.Attribute("BeatId") != null)
                    isBSD = Convert.ToInt32(x.Attribute("BeatId").Value);
                if (x.Attribute("ProjectId") != null)
                    pvTransId = Convert.ToInt64(x.Attribute("ProjectId").Value);
            }
        }

        /// <summary>
        /// Builds stock-transfer rows from ProductsData children much like
        /// BodyFillingValuesForStockReceived. It resolves the product with
        /// lh.GetMasterDataFromDataBaseUsingMstId and takes Code, Description and the group name
        /// straight from it. Narration2 and Narration3 are read without a null check here, as are
        /// ProductId, RNo, Qty, UnitId, CF, Rate, Gross, ExecutiveId and LineInfo.
        /// </summary>
        public void BodyFillingValuesForStockTransfer(XElement productsXEle, XElement pendingXele, bool clearingRequired)
        {
            // Same clear-or-drop-last rule as the received variant; without clearing, the
            // collection must not be empty.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement x in productsXEle.Elements())
            {
                if (x.Name.ToString() == "ProductsData")
                {
                    InterBranchBodyData bodyData = new InterBranchBodyData(this);
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(x.Attribute("ProductId").Value);
                    bodyData.Code = bodyData.Product.Code;
                    bodyData.Description = bodyData.Product.Description;
                    // Product.Group must be filled in by the lookup, because its Name is read
                    // directly.
                    bodyData.ProductGroup = bodyData.Product.Group.Name;
                    bodyData.RNo = Convert.ToInt32(x.Attribute("RNo").Value);
                    MstBaseUnitData baseUnitData;
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        // Every pending child needs a parseable RNo. When several children match,
                        // the last PendingId stays, as in the received variant.
                        var pendingXEleFilteringList = pendingXele.Elements().Where(p => Convert.ToInt32(p.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();
                        if (pendingXEleFilteringList != null && pendingXEleFilteringList.Count > 0)
                        {
                            foreach (XElement xele in pendingXEleFilteringList)
                            {
                                bodyData.PendingId = Convert.ToInt64(xele.Attribute("PendingId").Value);
                            }
                        }
                    }
                    bodyData.ConsignmentNo = x.Attribute("Narration3").Value;
                    bodyData.PartNo2 = x.Attribute("Narration2").Value;
                    if (x.Attribute("Narration4") != null)
                        bodyData.Narration4 = x.Attribute("Narration4").Value;
                    if (x.Attribute("Narration1") != null)
                        bodyData.Narration1 = x.Attribute("Narration1").Value;
                    if (x.Attribute("Narration5") != null)
                        bodyData.Narration5 = x.Attribute("Narration5").Value;
                    bodyData.Qty = Convert.ToDecimal(x.Attribute("Qty").Value);
                    bodyData.Unit = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(x.Attribute("CF").Value);
                    // Same conversion as the received variant, for example Qty 2 with CF 6 gives
                    // QtyInBase 12.
                    bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                    baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                    bodyData.BaseUnit = baseUnitData.BaseUnit;
                    bodyData.Rate = Convert.ToDecimal(x.Attribute("Rate").Value);
                    bodyData.Gross = Convert.ToDecimal(x.Attribute("Gross").Value);
                    // Uses _headerData.ExchangeRate, so the header must already hold this
                    // voucher's rate for the converted gross to match it.
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;
                    // Discount values are restored only when the header's GetBarcodePurchaseRate
                    // is 1. Otherwise DiscRate and Disc keep whatever InterBranchBodyData starts
                    // with.
                    if (_headerData.GetBarcodePurchaseRate == 1)
                    {
                        if (x.Attribute("DiscRate") != null)
                            bodyData.DiscRate = Convert.ToDecimal(x.Attribute("DiscRate").Value);
                        if (x.Attribute("Disc") != null)
                            bodyData.Disc = Convert.ToDecimal(x.Attribute("Disc").Value);
                    }
                    if (x.Attribute("VATRate") != null)
                        bodyData.VATRate = Convert.ToDecimal(x.Attribute("VATRate").Value);
                    // The line's own PendingId attribute goes to ReqPendingId. It is separate from
                    // PendingId, which comes from the pending section matched by RNo.
                    if (x.Attribute("PendingId") != null)
                        bodyData.ReqPendingId = Convert.ToInt64(x.Attribute("PendingId").Value);
                    if (x.Attribute("AreaId") != null)
                        bodyData.Brand = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("AreaId").Value);
                    if (x.Attribute("BeatId") != null)
                        bodyData.Category = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("BeatId").Value);
                    if (x.Attribute("RouteId") != null)
                        bodyData.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("RouteId").Value);
                    if (x.Attribute("TypeId") != null)
                        bodyData.Type = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("TypeId").Value);
                    if (x.Attribute("SubTypeId") != null)
                        bodyData.SubType = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("SubTypeId").Value);
                    if (x.Attribute("StyleId") != null)
                        bodyData.Style = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("StyleId").Value);
                    if (x.Attribute("VariantId") != null)
                        bodyData.Variant = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("VariantId").Value);
                    if (x.Attribute("MarginRate") != null)
                        bodyData.MarginPercentage = Convert.ToDecimal(x.Attribute("MarginRate").Value);
                    if (x.Attribute("SDiscRate") != null)
                        bodyData.SaleDiscPercentage = Convert.ToDecimal(x.Attribute("SDiscRate").Value);
                    if (x.Attribute("SizeId") != null)
                        bodyData.Grade = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("SizeId").Value);
                    if (x.Attribute("ColorId") != null)
                        bodyData.Color = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ColorId").Value);
                    if (x.Attribute("SizeId") != null)
                        bodyData.Size = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("SizeId").Value);
                    // Balance uses the header's branch, location and storage bin, which
                    // HeaderFillingValuesAtEditModeForSTB sets when the header is reloaded.
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("ExecutiveId").Value);
                    // Falls back to the header executive when the line's executive resolves to Id
                    // 0.
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }
                    bodyData.LineInfo = x.Attribute("LineInfo").Value;
                    if (x.Attribute("CostCentreId") != null)
                    {
                        CommonMstData mstData = lh.GetMstNamefromDBifnotexistinLogsession(x.Attribute("CostCentreId").Value);
                        // The cost centre is resolved by id and then passed through
                        // lh.ValidateWithGivenIdAndList with CostCenterList, whereas the received
                        // variant assigns the lookup result directly.
                        bodyData.CostCentre = lh.ValidateWithGivenIdAndList(mstData, CostCenterList);
                    }
                    if (x.Attribute("DivisionId") != null)
                        bodyData.StrPendingTransId = Convert.ToInt64(x.Attribute("DivisionId").Value);
                    if (x.Name.ToString() == "ProductsData")
                    {
                        // Colour, size, rack, style, brand, category, price and scheme details
                        // from the product's grandchildren are read only when the login option
                        // EnableRMA is on. Each attribute present there overrides the value set
                        // from the product element above, and later grandchildren overwrite
                        // earlier ones.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (x.HasElements)
                            {
                                foreach (XElement xele in x.Elements().Elements())
                                {
                                    if (xele.Attribute("ColorId") != null)
                                        bodyData.Color = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ColorId").Value);
                                    if (xele.Attribute("SizeId") != null)
                                        bodyData.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                                    if (xele.Attribute("RackId") != null)
                                        bodyData.Rack = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RackId").Value);
                                    if (xele.Attribute("StyleNo") != null)
                                        bodyData.StyleNo = xele.Attribute("StyleNo").Value;
                                    if (xele.Attribute("UPLUG") != null)
                                        bodyData.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
                                    if (xele.Attribute("BrandId") != null)
                                        bodyData.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BrandId").Value);
                                    if (xele.Attribute("CategoryId") != null)
                                        bodyData.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CategoryId").Value);
                                    if (xele.Attribute("SubCategoryId") != null)
                                        bodyData.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubCategoryId").Value);
                                    if (xele.Attribute("ConsignmentNo") != null)
                                        bodyData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                                    if (xele.Attribute("PartNo2") != null)
                                        bodyData.PartNo2 = xele.Attribute("PartNo2").Value;
                                    if (xele.Attribute("PRate") != null)
                                    {
                                        bodyData.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                                    }
                                    if (xele.Attribute("SalesRate") != null)
                                    {
                                        bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                    }
                                    if (xele.Attribute("RatioWithVAT") != null)
                                    {
                                        bodyData.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                                    }
                                    if (xele.Attribute("RatioWithoutVAT") != null)
                                    {
                                        bodyData.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (xele.Attribute("CurrencyId") != null)
                                    {
                                        bodyData.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                                    }
                                    if (xele.Attribute("ExchangeRate") != null)
                                    {
                                        bodyData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                                    }
                                    if (x.Attribute("BEDRate") != null)
                                    {
                                        bodyData.ExchangeRate = Convert.ToDecimal(x.Attribute("BEDRate").Value);
                                    }
                                    if (xele.Attribute("MRP") != null)
                                    {
                                        bodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                                    }
                                    if (xele.Attribute("SchemeQty") != null)
                                        bodyData.SchemeQty = Convert.ToDecimal(xele.Attribute("SchemeQty").Value);
                                    if (xele.Attribute("SchemeDiscRate") != null)
                                        bodyData.SchemeDiscRate = Convert.ToDecimal(xele.Attribute("SchemeDiscRate").Value);
                                }
                            }
                        }
                    }
                    // The expiry date and its string copy are set only when Date1 is present;
                    // otherwise they keep the row's initial values.
                    if (x.Attribute("Date1") != null)
                    {
                        bodyData.ExpiryDate = Convert.ToDateTime(x.Attribute("Date1").Value);
                        bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                    }
                    // PendingRaisedQty starts equal to the quantity loaded for the line.
                    bodyData.PendingRaisedQty = bodyData.Qty;
                    _bodyDataSource.Add(bodyData);
                }
            }
            // Called once after all transfer rows are added, matching the received variant.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Passes the element and both flags unchanged to FillingValuesForServerStockTransfer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForFundsTransfer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerStockTransfer(editedDataXEle, requiredClear, editMode);
        }
    }
}
