/*
 * Rebuilds the inter-branch voucher grid and header from XML. Each of the three body-fill methods
 * reads the ProductsData children of a products element into new InterBranchBodyData rows,
 * resolves ids into master records, copies quantities, rates and narrations, adds each row to
 * _bodyDataSource, and ends with one call to AddNewRowToTheDataGridWithHeaderMstValues. The first
 * method works out the remaining quantity itself from pending XML and PendingSetoff.xml; the other
 * two take the pending quantities straight from the row attributes. The two edit-mode fillers walk
 * a stored voucher: Header elements go to HeaderFillingValuesAtEditMode, and Products elements go
 * to BodyFillingValuesForStockReceived followed by UpdateFooterData. Body rows read branch,
 * location, storage bin, exchange rate and executive from _headerData, so the header has to be
 * filled before the body.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Builds one body row per ProductsData child. The pending voucher number, transit bin,
        /// from-location and pending quantity come from pendingXele, and the row quantity is set to
        /// what remains after setoffs. When clearingRequired is true the grid is emptied first;
        /// when false the existing rows stay and only the last one is dropped.
        /// </summary>
        public void BodyFillingValuesForPendingsFilling(XElement productsXEle, XElement pendingXele, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Only the trailing row is removed, so earlier rows are kept and the new rows are
                // appended after them. The list must hold at least one row here, because Count - 1
                // would be -1 on an empty list.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Children with any other name are skipped, so the products element can mix
            // ProductsData with other nodes.
            foreach (XElement productsXEleChild in productsXEle.Elements())
            {
                if (productsXEleChild.Name.ToString() == "ProductsData")
                {
                    // Each ProductsData child gets a fresh row object that is handed this view
                    // model.
                    InterBranchBodyData bDataChild = new InterBranchBodyData(this);
                    bDataChild.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsXEleChild.Attribute("ProductId").Value);
                    // transId is used only to match Pending entries below and is not stored on the
                    // row.
                    long transId = Convert.ToInt64(productsXEleChild.Attribute("TransId").Value);
                    bDataChild.RNo = Convert.ToInt32(productsXEleChild.Attribute("RNo").Value);
                    // With no pending data, the row keeps whatever PendingId and PendingQty it
                    // starts with, and the setoff sum below runs against that PendingId.
                    if (pendingXele != null && pendingXele.HasElements)
                    {
                        foreach (XElement pendingXelementChild in pendingXele.Elements())
                        {
                            if (pendingXelementChild.Name.ToString() == "Voucher")
                            {
                                // Every child of a Voucher element overwrites PendingVNo, so the
                                // last one wins. The value is VS and VN joined by one space; for
                                // example, "A" and "7" give "A 7".
                                foreach (XElement pendingRow in pendingXelementChild.Elements())
                                {
                                    bDataChild.PendingVNo = pendingRow.Attribute("VS").Value + " " + pendingRow.Attribute("VN").Value.ToString();
                                }
                            }
                            if (pendingXelementChild.Name.ToString() == "Header")
                            {
                                // Each Header child overwrites TransitBin (from RouteId) and
                                // FromLocation (from LocationId), so with several children the
                                // last one decides both.
                                foreach (XElement hedaerRow in pendingXelementChild.Elements())
                                {
                                    if (hedaerRow.Attribute("RouteId").Value != null)
                                        bDataChild.TransitBin = lh.GetMstNamefromDBifnotexistinLogsession(hedaerRow.Attribute("RouteId").Value);
                                    if (hedaerRow.Attribute("LocationId").Value != null)
                                        bDataChild.FromLocation = lh.GetMstNamefromDBifnotexistinLogsession(hedaerRow.Attribute("LocationId").Value);
                                }
                            }
                            if (pendingXelementChild.Name.ToString() == "Pending")
                            {
                                // The product row is matched to its pending entries by both RNo
                                // and TransId, so two rows with the same RNo from different
                                // transactions are kept apart.
                                List<XElement> list = (from x in pendingXelementChild.Elements()
                                                       where (Convert.ToInt32(x.Attribute("RNo").Value)).Equals(bDataChild.RNo)
                                                       && (Convert.ToInt64(x.Attribute("TransId").Value)).Equals(transId)
                                                       select x).ToList();
                                if (list != null && list.Count > 0)
                                {
                                    // If several Pending entries match, the last one supplies
                                    // PendingId and PendingQty.
                                    foreach (var row in list)
                                    {
                                        bDataChild.PendingId = Convert.ToInt64(row.Attribute("PendingId").Value);
                                        bDataChild.PendingQty = Convert.ToDecimal(row.Attribute("PendingValue").Value);
                                    }
                                }
                            }
                        }
                    }
                    // Adds up PendingSetoffValue over every PendingSetoff.xml entry whose
                    // PendingId equals this row's PendingId. If nothing matches, the LINQ Sum over
                    // an empty sequence gives 0 and the full pending quantity is kept.
                    decimal pendingSetOffValue = (from x in tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", bDataChild.PendingId.ToString())
                                                  select Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value)).Sum();
                    // Example: PendingQty 10 with setoffs of 3 and 2 gives a PendingBalanceQty of
                    // 5.
                    bDataChild.PendingBalanceQty = bDataChild.PendingQty - pendingSetOffValue;
                    bDataChild.Unit = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("UnitId").Value);
                    bDataChild.CF = Convert.ToDecimal(productsXEleChild.Attribute("CF").Value);
                    // The suggested quantity is the whole remaining balance, and the base quantity
                    // scales it by the conversion factor; for example, Qty 5 with CF 12 gives
                    // QtyInBase 60.
                    bDataChild.Qty = bDataChild.PendingBalanceQty;
                    bDataChild.QtyInBase = bDataChild.Qty * bDataChild.CF;
                    // This lookup uses Product.Id, so Product has to be set before this line.
                    MstBaseUnitData mstBaseData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bDataChild.Product.Id);
                    bDataChild.BaseUnit = mstBaseData.BaseUnit;
                    bDataChild.Rate = Convert.ToDecimal(productsXEleChild.Attribute("Rate").Value);
                    bDataChild.Gross = Convert.ToDecimal(productsXEleChild.Attribute("Gross").Value);
                    // Converts gross with the header exchange rate; for example, gross 200 at rate
                    // 0.5 gives 100. The header has to be loaded before this method runs.
                    bDataChild.GrossInCC = bDataChild.Gross * _headerData.ExchangeRate;
                    bDataChild.StorageBin = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("BinId").Value);
                    // Stock balance is queried with the header branch, location and storage bin,
                    // not with the StorageBin the row just read from BinId.
                    bDataChild.Balance = bDataChild.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bDataChild.Product);
                    bDataChild.Executive = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("ExecutiveId").Value);
                    // A resolved executive with Id 0 falls back to the header executive, so every
                    // row ends up with an executive.
                    if (bDataChild.Executive.Id == 0)
                    {
                        bDataChild.Executive = _headerData.Executive;
                    }
                    bDataChild.LineInfo = productsXEleChild.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(bDataChild);
                }
            }
            // Called once after the loop, even when no ProductsData child was found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Variant that fills rows from fully populated product attributes. Pending id, voucher
        /// number, pending quantity and balance come straight from each row with no setoff
        /// calculation, and Qty is not set here. It follows the same clearing rule as the first
        /// method.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsXEleChild in productsXEle.Elements())
            {
                if (productsXEleChild.Name.ToString() == "ProductsData")
                {
                    InterBranchBodyData bDataChild = new InterBranchBodyData(this);
                    bDataChild.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsXEleChild.Attribute("ProductId").Value);
                    // ProductGroup is the name of the product's parent item, so Product must be
                    // resolved first.
                    bDataChild.ProductGroup = lh.GetItemMstData(bDataChild.Product.ParentId).BaseData.Name;
                    bDataChild.RNo = Convert.ToInt32(productsXEleChild.Attribute("RNo").Value);
                    bDataChild.PendingId = Convert.ToInt64(productsXEleChild.Attribute("PendingId").Value);
                    bDataChild.PendingVNo = productsXEleChild.Attribute("PendingVNo").Value;
                    bDataChild.PendingQty = Convert.ToDecimal(productsXEleChild.Attribute("PendingQty").Value);
                    bDataChild.PendingBalanceQty = Convert.ToDecimal(productsXEleChild.Attribute("PendingBalanceQty").Value);
                    // Each optional attribute is applied only when present; otherwise the row
                    // keeps its starting value. The mapping is used as written: AreaId to Brand,
                    // BeatId to Category, RouteId to SubCategory, TypeId to Type, and so on.
                    if (productsXEleChild.Attribute("AreaId") != null)
                        bDataChild.Brand = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("AreaId").Value);
                    if (productsXEleChild.Attribute("BeatId") != null)
                        bDataChild.Category = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("BeatId").Value);
                    if (productsXEleChild.Attribute("RouteId") != null)
                        bDataChild.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("RouteId").Value);
                    if (productsXEleChild.Attribute("TypeId") != null)
                        bDataChild.Type = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("TypeId").Value);
                    if (productsXEleChild.Attribute("SubTypeId") != null)
                        bDataChild.SubType = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("SubTypeId").Value);
                    if (productsXEleChild.Attribute("StyleId") != null)
                        bDataChild.Style = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("StyleId").Value);
                    if (productsXEleChild.Attribute("VariantId") != null)
                        bDataChild.Variant = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("VariantId").Value);
                    if (productsXEleChild.Attribute("MarginRate") != null)
                        bDataChild.MarginPercentage = Convert.ToDecimal(productsXEleChild.Attribute("MarginRate").Value);
                    if (productsXEleChild.Attribute("SDiscRate") != null)
                        bDataChild.SaleDiscPercentage = Convert.ToDecimal(productsXEleChild.Attribute("SDiscRate").Value);
                    if (productsXEleChild.Attribute("ColorId") != null)
                        bDataChild.Color = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("ColorId").Value);
                    if (productsXEleChild.Attribute("SizeId") != null)
                        bDataChild.Size = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("SizeId").Value);
                    if (productsXEleChild.Attribute("RackId") != null)
                        bDataChild.Rack = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("RackId").Value);
                    if (productsXEleChild.Attribute("StyleNo") != null)
                        bDataChild.StyleNo = productsXEleChild.Attribute("StyleNo").Value;
                    if (productsXEleChild.Attribute("UPLUG") != null)
                        bDataChild.UPLUG = Convert.ToInt32(productsXEleChild.Attribute("UPLUG").Value);
                    // Narration3 fills ConsignmentNo and Narration2 fills PartNo2.
                    if (productsXEleChild.Attribute("Narration3") != null)
                        bDataChild.ConsignmentNo = productsXEleChild.Attribute("Narration3").Value;
                    if (productsXEleChild.Attribute("Narration2") != null)
                        bDataChild.PartNo2 = productsXEleChild.Attribute("Narration2").Value;
                    if (productsXEleChild.Attribute("Narration4") != null)
                        bDataChild.Narration4 = productsXEleChild.Attribute("Narration4").Value;
                    if (productsXEleChild.Attribute("Narration5") != null)
                        bDataChild.Narration5 = productsXEleChild.Attribute("Narration5").Value;
                    // MRVNoId on a product row writes the header's IsTBDisable. The last product
                    // row that carries it decides the header value, overriding anything
                    // HeaderFillingValuesAtEditMode set.
                    if (productsXEleChild.Attribute("MRVNoId") != null)
                        _headerData.IsTBDisable = Convert.ToInt32(productsXEleChild.Attribute("MRVNoId").Value);
                    bDataChild.Unit = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("UnitId").Value);
                    bDataChild.CF = Convert.ToDecimal(productsXEleChild.Attribute("CF").Value);
                    MstBaseUnitData mstBaseData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bDataChild.Product.Id);
                    bDataChild.BaseUnit = mstBaseData.BaseUnit;
                    bDataChild.Rate = Convert.ToDecimal(productsXEleChild.Attribute("Rate").Value);
                    if (productsXEleChild.Attribute("MRP") != null)
                        bDataChild.MRP = Convert.ToDecimal(productsXEleChild.Attribute("MRP").Value);
                    // PRate starts equal to Rate and is replaced further down when CustomsDuty is
                    // present. Moving this line after that block would undo the replacement.
                    bDataChild.PRate = bDataChild.Rate;
                    if (productsXEleChild.Attribute("DiscRate") != null)
                        bDataChild.DiscRate = Convert.ToDecimal(productsXEleChild.Attribute("DiscRate").Value);
                    if (productsXEleChild.Attribute("Disc") != null)
                        bDataChild.Disc = Convert.ToDecimal(productsXEleChild.Attribute("Disc").Value);
                    if (productsXEleChild.Attribute("TransitBinId") != null)
                    {
                        bDataChild.TransitBin = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("TransitBinId").Value);
                    }
                    if (productsXEleChild.Attribute("TransferedLocationId") != null)
                        bDataChild.FromLocation = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("TransferedLocationId").Value);
                    bDataChild.Balance = bDataChild.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bDataChild.Product);
                    bDataChild.Executive = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("ExecutiveId").Value);
                    if (bDataChild.Executive.Id == 0)
                    {
                        bDataChild.Executive = _headerData.Executive;
                    }
                    bDataChild.LineInfo = productsXEleChild.Attribute("LineInfo").Value;
                    // The optional pairs map as written: CustomsDuty to PRate, CustomsDutyRate to
                    // RatioWithVAT, AddlDutyRate to RatioWithoutVAT, AddlDuty to SalesRate,
                    // FreeUnitId to CurrencyId, and BEDRate to ExchangeRate.
                    if (productsXEleChild.Attribute("CustomsDuty") != null)
                    {
                        bDataChild.PRate = Convert.ToDecimal(productsXEleChild.Attribute("CustomsDuty").Value);
                    }
                    if (productsXEleChild.Attribute("CustomsDutyRate") != null)
                    {
                        bDataChild.RatioWithVAT = Convert.ToDecimal(productsXEleChild.Attribute("CustomsDutyRate").Value);
                    }
                    if (productsXEleChild.Attribute("AddlDutyRate") != null)
                    {
                        bDataChild.RatioWithoutVAT = Convert.ToDecimal(productsXEleChild.Attribute("AddlDutyRate").Value);
                    }
                    if (productsXEleChild.Attribute("AddlDuty") != null)
                    {
                        bDataChild.SalesRate = Convert.ToDecimal(productsXEleChild.Attribute("AddlDuty").Value);
                    }
                    if (productsXEleChild.Attribute("FreeUnitId") != null)
                    {
                        bDataChild.CurrencyId = Convert.ToInt64(productsXEleChild.Attribute("FreeUnitId").Value);
                    }
                    if (productsXEleChild.Attribute("BEDRate") != null)
                    {
                        bDataChild.ExchangeRate = Convert.ToDecimal(productsXEleChild.Attribute("BEDRate").Value);
                    }
                    if (productsXEleChild.Attribute("Date1") != null)
                    {
                        // Convert.ToDateTime parses with the current culture. ExpiryDateString is
                        // read from ExpiryDateAsddMMyyyy only after ExpiryDate is set, so the two
                        // lines must stay in this order.
                        bDataChild.ExpiryDate = Convert.ToDateTime(productsXEleChild.Attribute("Date1").Value);
                        bDataChild.ExpiryDateString = bDataChild.ExpiryDateAsddMMyyyy;
                    }
                    if (productsXEleChild.Attribute("CostCentreId") != null)
                        bDataChild.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("CostCentreId").Value);
                    // DivisionId, when present, is stored as StrPendingTransId.
                    if (productsXEleChild.Attribute("DivisionId") != null)
                        bDataChild.StrPendingTransId = Convert.ToInt64(productsXEleChild.Attribute("DivisionId").Value);
                    // The colour lookup runs only when the FetchColorIdInStockTransfer option is
                    // on and ValidationForAllBarcodeTypes returns true for the product's
                    // IsSerialNoProduct flag.
                    if (LoginUserOptions.FetchColorIdInStockTransfer)
                    {
                        if (bvh.ValidationForAllBarcodeTypes(mstBaseData.IsSerialNoProduct))
                        {
                            // The request carries the product id, LineInfo as the barcode, the
                            // header storage bin, the row's Category id and PartNo2. Category and
                            // PartNo2 must therefore be filled above this point.
                            XElement wc = new XElement("Barcode", new XElement("BarcodeData",
                                    new XAttribute("ProductId", bDataChild.Product.Id),
                                    new XAttribute("Barcode", bDataChild.LineInfo),
                                    new XAttribute("BinId", _headerData.StorageBin.Id),
                                    new XAttribute("CategoryId", bDataChild.Category.Id),
                                     new XAttribute("PartNo2", bDataChild.PartNo2)));
                            // A null or empty reply leaves Color as it was read from the row
                            // attributes.
                            string barCodeData = dch.GetResultFromDataBase(SPName.FillDataForMultipleTables.ToString(), wc, TransType.GetBarCodeDetails.ToString());
                            if (!string.IsNullOrEmpty(barCodeData))
                            {
                                XElement xd = XElement.Parse(barCodeData);
                                // Each returned element carrying ColorId overwrites Color, so the
                                // last one wins and replaces any ColorId taken from the product
                                // row.
                                foreach (XElement xn in xd.Elements())
                                {
                                    if (xn.Attribute("ColorId") != null)
                                        bDataChild.Color = lh.GetMstNamefromDBifnotexistinLogsession(xn.Attribute("ColorId").Value);
                                }
                            }
                        }
                    }
                    if (productsXEleChild.HasElements)
                    {
                        // Elements().Elements() visits grandchildren, so AccountingBarcodesData is
                        // found only one level below a wrapper child of the product row.
                        foreach (XElement bEle in productsXEleChild.Elements().Elements())
                        {
                            // SchemeQty and SchemeDiscRate are set only when present; if several
                            // such elements exist, the last one wins.
                            if (bEle.Name.ToString() == "AccountingBarcodesData")
                            {
                                if (bEle.Attribute("SchemeQty") != null)
                                    bDataChild.SchemeQty = Convert.ToDecimal(bEle.Attribute("SchemeQty").Value);
                                if (bEle.Attribute("SchemeDiscRate") != null)
                                    bDataChild.SchemeDiscRate = Convert.ToDecimal(bEle.Attribute("SchemeDiscRate").Value);
                            }
                        }
                    }
                    _bodyDataSource.Add(bDataChild);
                }
            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        //For Pending stock Request Voucher 
        public void BodyFillingValuesForPendingsStockRequest(XElement productsXEle, bool clearingRequired, PendingType pendingType)
        {
            // Fills rows from pending stock-request data. pendingType decides whether order
            // reference fields are copied and which attribute feeds StrPendingTransId. The
            // clearing rule is the same as in the other body fills: clear everything, or drop only
            // the last row.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement productsXEleChild in productsXEle.Elements())
            {
                if (productsXEleChild.Name.ToString() == "ProductsData")
                {
                    InterBranchBodyData bDataChild = new InterBranchBodyData(this);
                    bDataChild.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsXEleChild.Attribute("ProductId").Value);
                    // Code is copied from the resolved product, and ProductGroup comes from its
                    // parent item.
                    bDataChild.Code = bDataChild.Product.Code;
                    bDataChild.ProductGroup = (lh.GetItemMstData(bDataChild.Product.ParentId)).BaseData.Name;
                    bDataChild.RNo = Convert.ToInt32(productsXEleChild.Attribute("RNo").Value);
                    // In this method the PendingId attribute goes to ReqPendingId, not PendingId.
                    bDataChild.ReqPendingId = Convert.ToInt64(productsXEleChild.Attribute("PendingId").Value);
                    bDataChild.PendingVNo = productsXEleChild.Attribute("PendingVNo").Value;
                    bDataChild.PendingQty = Convert.ToDecimal(productsXEleChild.Attribute("PendingQty").Value);
                    bDataChild.PendingBalanceQty = Convert.ToDecimal(productsXEleChild.Attribute("PendingBalanceQty").Value);
                    // For OrderToInvoice, the pending voucher number is also copied into
                    // PendingOrderVNo, and the order date, reference bill number and reference
                    // bill date are kept as the raw attribute strings.
                    if (pendingType.Equals(PendingType.OrderToInvoice))
                    {
                        if (productsXEleChild.Attribute("PendingVNo") != null)
                            bDataChild.PendingOrderVNo = productsXEleChild.Attribute("PendingVNo").Value;
                        if (productsXEleChild.Attribute("PendingVNoDate") != null)
                            bDataChild.PendingOrderDate = productsXEleChild.Attribute("PendingVNoDate").Value;
                        if (productsXEleChild.Attribute("RefBillNo") != null)
                            bDataChild.PendingOrderRefBillNo = productsXEleChild.Attribute("RefBillNo").Value;
                        if (productsXEleChild.Attribute("RefBillDate") != null)
                            bDataChild.PendingOrderRefBillDate = productsXEleChild.Attribute("RefBillDate").Value;
                    }
                    if (productsXEleChild.Attribute("ColorId") != null)
                        bDataChild.Color = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("ColorId").Value);
                    if (productsXEleChild.Attribute("SizeId") != null)
                        bDataChild.Size = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("SizeId").Value);
                    if (productsXEleChild.Attribute("RackId") != null)
                        bDataChild.Rack = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("RackId").Value);
                    if (productsXEleChild.Attribute("StyleNo") != null)
                        bDataChild.StyleNo = productsXEleChild.Attribute("StyleNo").Value;
                    // In this method Narration1 feeds PartNo2, whereas the server fill reads
                    // Narration2.
                    if (productsXEleChild.Attribute("Narration1") != null)
                        bDataChild.PartNo2 = productsXEleChild.Attribute("Narration1").Value;
                    if (productsXEleChild.Attribute("Narration4") != null)
                        bDataChild.Narration4 = productsXEleChild.Attribute("Narration4").Value;
                    if (productsXEleChild.Attribute("Narration5") != null)
                        bDataChild.Narration5 = productsXEleChild.Attribute("Narration5").Value;
                    bDataChild.Unit = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("UnitId").Value);
                    bDataChild.CF = Convert.ToDecimal(productsXEleChild.Attribute("CF").Value);
                    MstBaseUnitData mstBaseData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bDataChild.Product.Id);
                    bDataChild.BaseUnit = mstBaseData.BaseUnit;
                    // The suggested quantity is the full pending balance taken from the row.
                    bDataChild.Qty = bDataChild.PendingBalanceQty;
                    bDataChild.Rate = Convert.ToDecimal(productsXEleChild.Attribute("Rate").Value);
                    if (productsXEleChild.Attribute("MRP") != null)
                        bDataChild.MRP = Convert.ToDecimal(productsXEleChild.Attribute("MRP").Value);
                    // PRate mirrors Rate here and has no later override.
                    bDataChild.PRate = bDataChild.Rate;
                    bDataChild.Balance = bDataChild.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bDataChild.Product);
                    bDataChild.Executive = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("ExecutiveId").Value);
                    // An executive with Id 0 falls back to the header executive.
                    if (bDataChild.Executive.Id == 0)
                    {
                        bDataChild.Executive = _headerData.Executive;
                    }
                    bDataChild.LineInfo = productsXEleChild.Attribute("LineInfo").Value;
                    if (productsXEleChild.Attribute("FreeUnitId") != null)
                    {
                        bDataChild.CurrencyId = Convert.ToInt64(productsXEleChild.Attribute("FreeUnitId").Value);
                    }
                    if (productsXEleChild.Attribute("Date1") != null)
                    {
                        bDataChild.ExpiryDate = Convert.ToDateTime(productsXEleChild.Attribute("Date1").Value);
                        bDataChild.ExpiryDateString = bDataChild.ExpiryDateAsddMMyyyy;
                    }
                    if (productsXEleChild.Attribute("CostCentreId") != null)
                        bDataChild.CostCentre = lh.GetMstNamefromDBifnotexistinLogsession(productsXEleChild.Attribute("CostCentreId").Value);
                    // For StkTransfer, StrPendingTransId comes from TransId; for every other type
                    // it comes from DivisionId, and in each case only when that attribute is
                    // present.
                    if (pendingType.Equals(PendingType.StkTransfer))
                    {
                        if (productsXEleChild.Attribute("TransId") != null)
                            bDataChild.StrPendingTransId = Convert.ToInt64(productsXEleChild.Attribute("TransId").Value);
                    }
                    else
                    {
                        if (productsXEleChild.Attribute("DivisionId") != null)
                            bDataChild.StrPendingTransId = Convert.ToInt64(productsXEleChild.Attribute("DivisionId").Value);
                    }
                    _bodyDataSource.Add(bDataChild);
                }
            }
            // Called once after all rows, as in the other body fills.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Walks the top-level children in document order. Header is applied only when
        /// requiredClear is true; Products is filled through BodyFillingValuesForStockReceived and
        /// then the footer is recalculated.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRB(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Starts as an empty Data element and is replaced only when a PendingSetoff child is
            // reached. Products therefore sees the setoff data only if PendingSetoff comes before
            // it in the XML.
            XElement pendingXele = new XElement("Data");
            string accountingCCData = string.Empty;
            foreach (XElement editedHeaderXEleChild in editedDataXEle.Elements())
            {
                if (editedHeaderXEleChild.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        // Because body rows read header values, Header must come before Products
                        // in the XML for those rows to use the edited header.
                        HeaderFillingValuesAtEditMode(editedHeaderXEleChild, editMode);
                    }
                }
                else if (editedHeaderXEleChild.Name.ToString() == "Products")
                {
                    // UpdateFooterData runs right after each Products element, so the footer
                    // reflects the rows just filled.
                    BodyFillingValuesForStockReceived(editedHeaderXEleChild, pendingXele, requiredClear);
                    UpdateFooterData();
                }
                else if (editedHeaderXEleChild.Name.ToString() == "PendingSetoff")
                {
                    pendingXele = editedHeaderXEleChild;
                }
            }
        }
        /// <summary>
        /// Same flow as the plain version, but one level deeper. Each top-level child is a voucher
        /// element with a VoucherNo attribute, and its own children are Header, Products and
        /// PendingSetoff.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSRBServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement pendingXele = new XElement("Data");
            string accountingCCData = string.Empty;

            foreach (XElement editedHeaderXEleChildParent in editedDataXEle.Elements())
            {
                foreach (XElement editedHeaderXEleChild in editedHeaderXEleChildParent.Elements())
                {
                    if (editedHeaderXEleChild.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesAtEditMode(editedHeaderXEleChild, editMode);
                        }
                    }
                    else if (editedHeaderXEleChild.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForStockReceived(editedHeaderXEleChild, pendingXele, requiredClear);
                        UpdateFooterData();
                    }
                    else if (editedHeaderXEleChild.Name.ToString() == "PendingSetoff")
                    {
                        // Stamps the parent's VoucherNo onto the setoff element before keeping it.
                        // The parent must carry VoucherNo, and XElement.Add throws if the setoff
                        // element already has an attribute with that name.
                        editedHeaderXEleChild.Add(new XAttribute("VoucherNo", editedHeaderXEleChildParent.Attribute("VoucherNo").Value));
                        // As in the plain version, only Products elements that come later in
                        // document order receive this setoff element.
                        pendingXele = editedHeaderXEleChild;
                    }
                }
            }
        }
        /// <summary>
        /// Copies one header element's children into _headerData. Every child overwrites all
        /// fields, so when several children exist the last one wins.
        /// </summary>
        public void HeaderFillingValuesAtEditMode(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerXEleChild in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise _transId is reset
                // to 0 and the date becomes now, while every other field is still copied from the
                // stored voucher.
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerXEleChild.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerXEleChild.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // Branch is validated against BranchList, and BranchTransfered (read from
                // TaxTypeId) against ToBranchList, through ValidateWithGivenIdAndList.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("BranchId").Value), BranchList);
                _headerData.BranchTransfered = lh.ValidateWithGivenIdAndList(lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("TaxTypeId").Value), ToBranchList);
                _headerData.Location = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("LocationId").Value);
                if (headerXEleChild.Attribute("DepartmentId") != null)
                    _headerData.ToLocation = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("DepartmentId").Value);
                // WarehouseId is kept as a plain integer in ByLoc, not resolved to a master
                // record.
                if (headerXEleChild.Attribute("WarehouseId") != null)
                    _headerData.ByLoc = Convert.ToInt32(headerXEleChild.Attribute("WarehouseId").Value);
                // StorageBin is replaced only when BinId is present; otherwise the previous bin
                // stays, and the body balance lookups use it.
                if (headerXEleChild.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("BinId").Value);
                }
                if (headerXEleChild.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerXEleChild.Attribute("TransactedUser").Value;
                }
                // ContraAccountId, CurrencyId, ExchangeRateTypeId, ExchangeRate, TaxClassId,
                // PriceListId, ExecutiveId, RefBillNo, RefBillDate and Remarks are read with no
                // presence check. Reading Value on a missing attribute throws, so these attributes
                // must exist.
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("ContraAccountId").Value), ContraAccountList);
                _headerData.Currency = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("ExchangeRateTypeId").Value);
                // This rate is what the first body fill multiplies Gross by to get GrossInCC.
                _headerData.ExchangeRate = Convert.ToDecimal(headerXEleChild.Attribute("ExchangeRate").Value);
                _headerData.TaxClass = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("PriceListId").Value);
                // Body rows whose executive resolves to Id 0 take this executive.
                _headerData.Executive = lh.GetMstNamefromDBifnotexistinLogsession(headerXEleChild.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerXEleChild.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerXEleChild.Attribute("RefBillDate").Value);
                // The header-level MRVNoId sets IsTBDisable, but a later server body fill can
                // overwrite it from a product row.
                if (headerXEleChild.Attribute("MRVNoId") != null)
                {
                    _headerData.IsTBDisable = Convert.ToInt32(headerXEleChild.Attribute("MRVNoId").Value);
                }
                if (headerXEleChild.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = headerXEleChild.Attribute("LRNo").Value;
                }
                if (headerXEleChild.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(headerXEleChild.Attribute("LRDate").Value);
                }
                // Inclusive becomes true when OrderVNoId is above 0 and false when it is 0 or
                // below; for example, "15" gives true and "0" gives false. Without the attribute,
                // the previous value is left unchanged.
                if (headerXEleChild.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headerXEleChild.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
                _headerData.Remarks = headerXEleChild.Attribute("Remarks").Value;
            }
        }
    }
}
