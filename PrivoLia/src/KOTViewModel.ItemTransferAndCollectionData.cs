/*
 * Converts the current KOT order into the XML blocks that are saved, and converts XML result sets
 * back into row lists for the previous-KOT, pending-KOT and pending-bill windows. An item transfer
 * produces a Pendings block and a Products block from the same lines, the ones with a positive
 * CancelQty, so the two blocks pair row for row. The three collection builders differ in which
 * summary object supplies the amounts and which customer fields are filled. The add-item methods
 * either raise the quantity of a matching line in _bodyDataSource or append a new one, and the
 * transfer builders iterate that same list. All of this reads shared fields such as _headerData,
 * _bodyDataSource, _summaryData, _KOTBillCollectionSummaryData, _transId and _menuItemId, which
 * must be loaded before these methods run.
 */
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using BrivaVio;
using System.Windows.Controls;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class KOTViewModel
    {
        #region ITEM TRANSFER

        /// <summary>
        /// Builds the pendings block for an item transfer, with one PendingsData row per moved line.
        /// </summary>
        public XElement GetPendingsDataXElementForItemTransfer(long transId, long pendingId)
        {
            // The element stays empty when no line has a positive CancelQty, and the caller still
            // receives a valid Pendings element.
            XElement xelementPendings = new XElement("Pendings");

            // slNo restarts at zero on every call, so RNo always runs 1, 2, 3 over the rows this
            // call emits.
            int slNo = 0; long baseId = 0;

            // A room order keys its pendings to the room's Id and any other order keys them to the
            // table-transfer base record. The same PendingBaseId is used for every row of the
            // block.
            if (_headerData.IsRoom.Equals(1))
                baseId = _headerData.Room.Id;
            else
                baseId = _headerData.TableTransferNo.BaseData.Id;

            foreach (KOTBodyData data in _bodyDataSource)
            {
                // Only lines with a positive CancelQty produce pending rows, so RNo and PendingId
                // count moved lines only and match the product rows.
                if (data.CancelQty <= 0) continue;
                // pendingId is a by-value parameter, so these increments stay local and the
                // caller's value does not change. With pendingId 100 and lines whose CancelQty is
                // 2, 0 and 1, the rows get RNo 1/PendingId 101 and RNo 2/PendingId 102, and the
                // zero line is skipped.
                slNo = slNo + 1; pendingId = pendingId + 1;

                // PendingValue is the line's CancelQty, the quantity being moved, and not its full
                // Qty. MenuItemId and PendingTypeId both take the integer value of MenuItemId.KOT.
                XElement xelementPendingsData = new XElement("PendingsData",
                                                             new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOT)),
                                                             new XAttribute("TransId", transId),
                                                             new XAttribute("PendingId", pendingId),
                                                             new XAttribute("RNo", slNo),
                                                             new XAttribute("PendingTypeId", Convert.ToInt32(MenuItemId.KOT)),
                                                             new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                             new XAttribute("PendingBaseId", baseId),
                                                             new XAttribute("PendingItemId", data.Product.Id),
                                                             new XAttribute("PendingValue", data.CancelQty),
                                                             new XAttribute("PendingToBranchId", 0)
                                                             );
                xelementPendings.Add(xelementPendingsData);
            }

            return xelementPendings;
        }

        /// <summary>
        /// Emits one ProductsData row for each line that GetPendingsDataXElementForItemTransfer
        /// turns into a pending row, in the same order. Called with the same transId and pendingId,
        /// the RNo and PendingId values of both blocks match one for one.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForForItemTransfer(long transId, long pendingId)
        {
            XElement xelementProducts = new XElement("Products");

            int slNo = 0;

            foreach (KOTBodyData data in _bodyDataSource)
            {
                // This is the same test as the skip in the pendings builder, written as its
                // complement. If only one of the two is changed, the blocks stop lining up.
                if (data.CancelQty > 0)
                {
                    // Both counters advance only for moved lines. With pendingId 100, the first
                    // emitted row carries PendingId 101 and RNo 1, the same as the first pending
                    // row.
                    slNo = slNo + 1; pendingId = pendingId + 1;

                    // Qty is the moved CancelQty, while Rate, Gross, VATRate, VAT and Net are
                    // copied from the line as they stand, with no scaling in this method. AgentId
                    // takes the _transId field and not the transId parameter, TransporterId takes
                    // the line's own PendingId, and CustomsDuty takes NLC. The date attributes
                    // take today's date as yyyy-MM-dd, and most other attributes are fixed zeros
                    // or empty strings.
                    XElement xelementProductsData = new XElement("ProductsData",
                                                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOT)),
                                                                 new XAttribute("TransId", transId),
                                                                 new XAttribute("RNo", slNo),
                                                                 new XAttribute("PendingId", pendingId),
                                                                 new XAttribute("ProductId", data.Product.Id),
                                                                 new XAttribute("ContraAccountId", 0),
                                                                 new XAttribute("UnitId", data.Unit.Id),
                                                                 new XAttribute("CF", data.CF),
                                                                 new XAttribute("Qty", data.CancelQty),
                                                                 new XAttribute("FreeUnitId", 0),
                                                                 new XAttribute("FreeCF", 0),
                                                                 new XAttribute("FreeQty", 0),
                                                                 new XAttribute("MRP", 0),
                                                                 new XAttribute("MRPAmount", 0),
                                                                 new XAttribute("Rate", data.Rate),
                                                                 new XAttribute("Gross", data.Gross),
                                                                 new XAttribute("DiscRate", 0),
                                                                 new XAttribute("Disc", 0),
                                                                 new XAttribute("AddlDiscRate", 0.0),
                                                                 new XAttribute("AddlDisc", 0.0),
                                                                 new XAttribute("GrossMinusDisc", 0),
                                                                 new XAttribute("AssVal", 0),
                                                                 new XAttribute("ServiceTaxRate", 0.0),
                                                                 new XAttribute("ServiceTax", 0.0),
                                                                 new XAttribute("BEDRate", 0.0),
                                                                 new XAttribute("BED", 0.0),
                                                                 new XAttribute("EdCessRate", 0.0),
                                                                 new XAttribute("EdCess", 0.0),
                                                                 new XAttribute("SHEdCessRate", 0.0),
                                                                 new XAttribute("SHEdCess", 0.0),
                                                                 new XAttribute("CSTRate", 0.0),
                                                                 new XAttribute("CST", 0.0),
                                                                 new XAttribute("VATRate", data.VATRate),
                                                                 new XAttribute("VAT", data.VAT),
                                                                 new XAttribute("Net", data.Net),
                                                                 new XAttribute("LocationId", _headerData.Location.Id),
                                                                 new XAttribute("WarehouseId", 0),
                                                                 new XAttribute("AgentId", _transId),
                                                                 new XAttribute("TransporterId", data.PendingId),
                                                                 new XAttribute("ExecutiveId", 0),
                                                                 new XAttribute("DepartmentId", 0),
                                                                 new XAttribute("DivisionId", 0),
                                                                 new XAttribute("ProjectId", 0),
                                                                 new XAttribute("ProfitCentreId", 0),
                                                                 new XAttribute("CostCentreId", 0),
                                                                 new XAttribute("BinId", 0),
                                                                 new XAttribute("AreaId", 0),
                                                                 new XAttribute("BeatId", 0),
                                                                 new XAttribute("RouteId", 0),
                                                                 new XAttribute("LineInfo", data.LineInfo),
                                                                 new XAttribute("SizeId", 0),
                                                                 new XAttribute("ColorId", 0),
                                                                 new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("Narration1", string.Empty),
                                                                 new XAttribute("Narration2", string.Empty),
                                                                 new XAttribute("Narration3", string.Empty),
                                                                 new XAttribute("Narration4", string.Empty),
                                                                 new XAttribute("Narration5", string.Empty),
                                                                 new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                 new XAttribute("CustomsDutyRate", 0.0),
                                                                 new XAttribute("CustomsDuty", data.NLC),
                                                                 new XAttribute("AddlDutyRate", 0.0),
                                                                 new XAttribute("AddlDuty", 0.0),
                                                                 new XAttribute("TypeId", 0),
                                                                 new XAttribute("SubTypeId", 0),
                                                                 new XAttribute("StyleId", 0),
                                                                 new XAttribute("VariantId", 0),
                                                                 new XAttribute("MarginRate", 0.0),
                                                                 new XAttribute("SDiscRate", 0.0),
                                                                 new XAttribute("RackId", 0),
                                                                 new XAttribute("StyleNo", string.Empty),
                                                                 new XAttribute("UPLUG", 0)
                                                                 );
                    xelementProducts.Add(xelementProductsData);
                }
            }

            // Returns an empty Products element when no line has a positive CancelQty.
            return xelementProducts;
        }


        #endregion ITEM TRANSFER

        #region SALES

        #region COLLECTION DATA
        /// <summary>
        /// Builds the collection block for a billed KOT from _KOTBillCollectionSummaryData,
        /// wrapping one CollectionData element in a Collection element.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            decimal creditVoucher = 0;
            // CreditVoucherAmount equals the bill value only when IsCreditBill is exactly 1, and
            // it is 0 for any other value. A credit bill of 450 writes 450, and a cash bill of 450
            // writes 0.
            if (_headerData.IsCreditBill == 1)
                creditVoucher = _KOTBillCollectionSummaryData.BillValue;


            XElement xelementCollection = new XElement("Collection");
            // Cash, Card, Roundoff, Refund, the instrument fields and RedimValue come from the
            // collection summary, and the account ids come from the header. The Email attribute
            // holds the ToString text of AssignBillToRoom, and DOB is today's date rather than a
            // customer value.
            XElement XelementCOllectionData = new XElement("CollectionData",
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                                               new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                                               new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                                               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                                               new XAttribute("Cash", _KOTBillCollectionSummaryData.Cash),
                                                               new XAttribute("Card", _KOTBillCollectionSummaryData.Card),
                                                               new XAttribute("Roundoff", _KOTBillCollectionSummaryData.Roundoff),
                                                               new XAttribute("AfterRoundoff", 0.0),
                                                               new XAttribute("BillDiscount", 0.0),
                                                               new XAttribute("BillValue", _KOTBillCollectionSummaryData.BillValue),
                                                               new XAttribute("Refund", _KOTBillCollectionSummaryData.Refund),
                                                               new XAttribute("BillNo", string.Empty),
                                                               new XAttribute("InstrumentNo", _KOTBillCollectionSummaryData.InstrumentNo),
                                                               new XAttribute("InstrumentDetails", _KOTBillCollectionSummaryData.InstrumentDetails),
                                                               new XAttribute("Customer", _headerData.CustomerName),
                                                               new XAttribute("MobileNo",_headerData.Mobile),
                                                               new XAttribute("Email", _KOTBillCollectionSummaryData.AssignBillToRoom.ToString()),
                                                               new XAttribute("DOB",DateTime.Now.ToString("yyyy-MM-dd")),
                                                               new XAttribute("CreditVoucherAmount", creditVoucher),
                                                               new XAttribute("ExchangeAmount", 0.0),
                                                               new XAttribute("RedimValue", _KOTBillCollectionSummaryData.RedimValue),
                                                               new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                                                               new XAttribute("CouponAccId", 0),
                                                               new XAttribute("CouponsAmount", 0)
                                                               );
            // Each builder returns exactly one CollectionData child inside its Collection element.
            xelementCollection.Add(XelementCOllectionData);
            return xelementCollection;
        }

        /// <summary>
        /// Take-away variant of the collection block. The amounts come from _summaryData instead of
        /// the bill collection summary, and the customer details come from the header.
        /// </summary>
        public XElement GetCollectionDataXElementForTakeAway()
        {
            decimal creditVoucher = 0;
            // Follows the same credit rule as the billed variant but reads BillValue from
            // _summaryData. If the two summaries disagree, the chosen method decides which value
            // is written.
            if (_headerData.IsCreditBill == 1)
                creditVoucher = _summaryData.BillValue;


            XElement xelementCollection = new XElement("Collection");
            // The instrument attributes are written empty here, and MobileNo, Email and DOB come
            // from the header's MobileNo, Email and DOBAsString. The billed variant uses the
            // header's Mobile, the AssignBillToRoom text and today's date instead.
            XElement XelementCOllectionData = new XElement("CollectionData",
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                                               new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                                               new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                                               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                                               new XAttribute("Cash", _summaryData.Cash),
                                                               new XAttribute("Card", _summaryData.Card),
                                                               new XAttribute("Roundoff", _summaryData.Roundoff),
                                                               new XAttribute("AfterRoundoff", 0.0),
                                                               new XAttribute("BillDiscount", 0.0),
                                                               new XAttribute("BillValue", _summaryData.BillValue),
                                                               new XAttribute("Refund", _summaryData.Refund),
                                                               new XAttribute("BillNo", string.Empty),
                                                               new XAttribute("InstrumentNo", string.Empty),
                                                               new XAttribute("InstrumentDetails", string.Empty),
                                                               new XAttribute("Customer", _headerData.CustomerName),
                                                               new XAttribute("MobileNo", _headerData.MobileNo),
                                                               new XAttribute("Email", _headerData.Email),
                                                               new XAttribute("DOB", _headerData.DOBAsString),
                                                               new XAttribute("CreditVoucherAmount", creditVoucher),
                                                               new XAttribute("ExchangeAmount", 0.0),
                                                               new XAttribute("RedimValue", _summaryData.RedimValue),
                                                               new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                                                               new XAttribute("CouponAccId", 0),
                                                               new XAttribute("CouponsAmount", 0)
                                                               );
            xelementCollection.Add(XelementCOllectionData);
            return xelementCollection;
        }

        /// <summary>
        /// Collection-only variant. It writes the amounts collected against the bill with no
        /// roundoff, credit voucher, redemption or customer details.
        /// </summary>
        public XElement GetCollectionDataXElementForCollection()
        {

            XElement xelementCollection = new XElement("Collection");
            // Roundoff, CreditVoucherAmount and RedimValue are fixed at 0.0, and Customer and
            // MobileNo are empty. The LoyalityAccId attribute carries the Room Id from the
            // collection summary instead of the header's loyalty account.
            XElement XelementCOllectionData = new XElement("CollectionData",
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                                               new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                                               new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                                               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                                               new XAttribute("Cash", _KOTBillCollectionSummaryData.Cash),
                                                               new XAttribute("Card", _KOTBillCollectionSummaryData.Card),
                                                               new XAttribute("Roundoff", 0.0),
                                                               new XAttribute("AfterRoundoff", 0.0),
                                                               new XAttribute("BillDiscount", 0.0),
                                                               new XAttribute("BillValue", _KOTBillCollectionSummaryData.BillValue),
                                                               new XAttribute("Refund", _KOTBillCollectionSummaryData.Refund),
                                                               new XAttribute("BillNo", string.Empty),
                                                               new XAttribute("InstrumentNo", _KOTBillCollectionSummaryData.InstrumentNo),
                                                               new XAttribute("InstrumentDetails", _KOTBillCollectionSummaryData.InstrumentDetails),
                                                               new XAttribute("Customer", string.Empty),
                                                               new XAttribute("MobileNo", string.Empty),
                                                               new XAttribute("Email", _KOTBillCollectionSummaryData.AssignBillToRoom.ToString()),
                                                               new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")),
                                                               new XAttribute("CreditVoucherAmount", 0.0),
                                                               new XAttribute("ExchangeAmount", 0.0),
                                                               new XAttribute("RedimValue", 0.0),
                                                               new XAttribute("LoyalityAccId", _KOTBillCollectionSummaryData.Room.Id),
                                                               new XAttribute("CouponAccId",0),
                                                               new XAttribute("CouponsAmount", 0)
                                                               );
            xelementCollection.Add(XelementCOllectionData);
            return xelementCollection;
        }

        #endregion COLLECTION DATA
        #endregion SALES

        /// <summary>
        /// Adds a searched product to the order by merging it into an existing line with the same
        /// product, unit and rate, or by appending a new line.
        /// </summary>
        public void AddItemsDataToBody(KOTProductSearchData data)
        {
            // A line matches only when product id, unit id and rate are all equal. The same
            // product at a different rate or unit therefore becomes a separate line.
            List<KOTBodyData> bodyData = _bodyDataSource.Where(x =>
                                                                    x.Product.Id.Equals(data.Product.Id)
                                                                    && x.Unit.Id.Equals(data.Unit.Id)
                                                                    && x.Rate.Equals(data.Rate)
                                                              ).ToList();

            if (bodyData != null && bodyData.Count() > 0)
            {
                // Only the first match is updated. If the list already holds several matching
                // lines, the others are left unchanged.
                bodyData[0].Qty = (bodyData[0].Qty + data.Qty);
                // QtyInBase is recomputed from the merged quantity. An existing Qty of 2 with CF
                // 12 plus 3 more gives Qty 5 and QtyInBase 60.
                bodyData[0].QtyInBase = bodyData[0].Qty * bodyData[0].CF;
                
            }
            else
            {
                // The new line receives this view model. Its QtyInBase is not set in this method,
                // unlike the merge branch.
                KOTBodyData kotProductData = new KOTBodyData(this);
                kotProductData.Product = data.Product;
                kotProductData.Unit = data.Unit;
                kotProductData.Qty = data.Qty;
                kotProductData.Rate = data.Rate;
                // The service-charge and discount rates are copied from _summaryData when the line
                // is added. Later changes to the summary rates do not reach lines added before
                // them through this method.
                kotProductData.ServiceChargeRate = _summaryData.ServiceChargeRate;
                kotProductData.DiscRate = _summaryData.DiscRate;

                _bodyDataSource.Add(kotProductData);
            }
        }
        /// <summary>
        /// Item-transfer variant of adding a product. It merges only into lines that do not yet
        /// carry transfer identifiers.
        /// </summary>
        public void AddItemsDataToBodyForItemTransfer(KOTProductSearchData data)
        {
            // A line merges only when its ItemTransId and ItemPendingId are both 0 and its
            // product, unit and rate match. A line carrying either id is never merged into, so a
            // new line is appended instead.
            List<KOTBodyData> bodyData = _bodyDataSource.Where(x => x.ItemTransId.Equals(0)
                                                  && x.ItemPendingId.Equals(0)
                                                  && x.Product.Id.Equals(data.Product.Id)
                                                  && x.Unit.Id.Equals(data.Unit.Id)
                                                  && x.Rate.Equals(data.Rate)
                                            ).ToList();

            if (bodyData != null && bodyData.Count() > 0)
            {
                bodyData[0].Qty = (bodyData[0].Qty + data.Qty);
                bodyData[0].QtyInBase = bodyData[0].Qty * bodyData[0].CF;
            }
            else
            {
                // Unlike AddItemsDataToBody, no service-charge or discount rate is copied onto the
                // new line.
                KOTBodyData kotProductData = new KOTBodyData(this);
                kotProductData.Product = data.Product;
                kotProductData.Unit = data.Unit;
                kotProductData.Qty = data.Qty;
                kotProductData.Rate = data.Rate;
                _bodyDataSource.Add(kotProductData);
            }
        }

        /// <summary>
        /// Builds one PreviousKOTWindowData row for each child element of the given XML, in
        /// document order, and resolves ids to display names.
        /// </summary>
        public List<PreviousKOTWindowData> PreviousKOTList(XElement XElement)
        {
            List<PreviousKOTWindowData> PreviousKOTWindowDatalist = new List<PreviousKOTWindowData>();
            PreviousKOTWindowData previousKOTWindowData;
            foreach (XElement xE in XElement.Elements())
            {
                previousKOTWindowData = new PreviousKOTWindowData();
                // WaiterId, ProductId and UnitId are optional. When one is missing, the matching
                // field keeps its default value.
                if (xE.Attribute("WaiterId") != null)
                {
                    previousKOTWindowData.Waiter = lh.GetCommonMstData(xE.Attribute("WaiterId").Value).Name;
                }
                // KOTNo, Qty and Gross are read without a null check. If an element lacks one of
                // them, Attribute returns null and reading Value throws, which stops the whole
                // list.
                previousKOTWindowData.KOTNo = xE.Attribute("KOTNo").Value;
                if (xE.Attribute("ProductId") != null)
                {
                    previousKOTWindowData.Product = lh.GetProductMstItemMstDataById(xE.Attribute("ProductId").Value).BaseData.Name;
                }
                if (xE.Attribute("UnitId") != null)
                {
                    previousKOTWindowData.Unit = lh.GetCommonMstData(xE.Attribute("UnitId").Value).Name;
                }

                // Convert.ToDecimal parses the text with the current culture's number format.
                // Amount is filled from the Gross attribute.
                previousKOTWindowData.Qty = Convert.ToDecimal(xE.Attribute("Qty").Value);
                previousKOTWindowData.Amount = Convert.ToDecimal(xE.Attribute("Gross").Value);
                PreviousKOTWindowDatalist.Add(previousKOTWindowData);
            }
            return PreviousKOTWindowDatalist;
        }

        /// <summary>
        /// Builds PendingKOTWindowData rows, regrouped so that the rows of the same KOTNo sit next
        /// to each other.
        /// </summary>
        public List<PendingKOTWindowData> PendingKOTList(XElement XElement)
        {
            List<PendingKOTWindowData> PendingKOTWindowDataList = new List<PendingKOTWindowData>();
            // Every child element must have a KOTNo attribute or this line throws. Duplicate KOT
            // numbers collapse into one entry for the grouping pass.
            List<string> KOTNoID = XElement.Elements().Select(x => x.Attribute("KOTNo").Value).Distinct().ToList();
            List<XElement> XELEMENTList;
            PendingKOTWindowData pendingKOTWindowData;
            foreach (string KOTNo in KOTNoID)
            {
                // Re-scans all elements for each distinct KOT number. Input KOT numbers A, B, A
                // therefore come out as the two A rows together and then B, at a cost of the
                // number of KOTs times the number of elements.
                XELEMENTList = XElement.Elements().Where(x => x.Attribute("KOTNo").Value.Equals(KOTNo)).ToList();
                if (XELEMENTList != null && XELEMENTList.Count > 0)
                {
                    foreach (XElement xE in XELEMENTList)
                    {
                        pendingKOTWindowData = new PendingKOTWindowData();
                        pendingKOTWindowData.KOTNo = xE.Attribute("KOTNo").Value;
                        if (xE.Attribute("TableNoId") != null)
                        {
                            // TableNo stores the whole master record returned by GetCommonMstData,
                            // while the waiter and the bill list's table number store only its
                            // Name.
                            pendingKOTWindowData.TableNo = lh.GetCommonMstData(xE.Attribute("TableNoId").Value);
                        }
                        if (xE.Attribute("WaiterId") != null)
                        {
                            pendingKOTWindowData.Waiter = lh.GetCommonMstData(xE.Attribute("WaiterId").Value).Name;
                        }
                        // Product is taken directly as text from a Product attribute, with no
                        // master lookup by id as in PreviousKOTList.
                        if (xE.Attribute("Product") != null)
                        {
                            pendingKOTWindowData.Product = xE.Attribute("Product").Value;
                        }
                        if (xE.Attribute("Qty") != null)
                        {
                            pendingKOTWindowData.Qty = Convert.ToDecimal(xE.Attribute("Qty").Value);
                        }
                        // Qty is optional here, but Gross is required. An element without Gross
                        // throws.
                        pendingKOTWindowData.Amount = Convert.ToDecimal(xE.Attribute("Gross").Value);
                        PendingKOTWindowDataList.Add(pendingKOTWindowData);
                    }
                }
            }
            return PendingKOTWindowDataList;
        }

        /// <summary>
        /// Builds one PendingBillsWindowData row for each child element, in document order.
        /// </summary>
        public List<PendingBillsWindowData> PendingBillsList(XElement XElement)
        {
            List<PendingBillsWindowData> PendingBillsWindowDataList = new List<PendingBillsWindowData>();

            PendingBillsWindowData pendingBillsWindowData;
            foreach (XElement xE in XElement.Elements())
            {
                pendingBillsWindowData = new PendingBillsWindowData();
                // BillNo and PendingValue are required. A missing one makes Value throw on a null
                // attribute, while TableNoId and WaiterId may be absent.
                pendingBillsWindowData.BillNo = xE.Attribute("BillNo").Value;
                if (xE.Attribute("TableNoId") != null)
                {
                    pendingBillsWindowData.TableNo = lh.GetCommonMstData(xE.Attribute("TableNoId").Value).Name;
                }
                if (xE.Attribute("WaiterId") != null)
                {
                    pendingBillsWindowData.Waiter = lh.GetCommonMstData(xE.Attribute("WaiterId").Value).Name;
                }
                // The bill value shown is the PendingValue attribute, parsed with the current
                // culture.
                pendingBillsWindowData.BillValue = Convert.ToDecimal(xE.Attribute("PendingValue").Value);
                PendingBillsWindowDataList.Add(pendingBillsWindowData);
            }
            return PendingBillsWindowDataList;
        }
    }
}
