/*
 * Builds the XML fragments that saving a batch of imported sales rows needs: room check-in
 * records, product lines, pending entries, pending set-offs, per-row party balances and one totals
 * summary. Each builder takes the filtered list of ImportAutoSalesBodyData, emits one child
 * element per row (or one for the whole list in the summary) and stamps it with the shared
 * _menuItemId and _transId, reading branch, location, bin, price list and roundoff type from
 * _headerData and _footerData. Row numbers (RNo) restart at 1 inside each builder. Both pending
 * builders advance the shared _pendingId counter, so the IDs they emit depend on how many IDs
 * earlier calls have already used, and the order of calls decides which rows receive which IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia
{
    public partial class ImportAutoSalesViewModel
    {
        /// <summary>
        /// Builds a RoomCheckIn element with one RoomCheckInData child per row. Only the date,
        /// executive, agent, guest name, address, contact details, coming-from and remarks come
        /// from the row. Branch and price list come from the header, and nearly every other field
        /// is a fixed zero, 0.00 or empty string.
        /// </summary>
        public XElement GetCheckInDataXElement(List<ImportAutoSalesBodyData> filterList)
        {
            // The root is returned even when nothing is added, so callers get an empty RoomCheckIn
            // element rather than null.
            XElement checkinElement = new XElement("RoomCheckIn");

            // Starts at 0 and is incremented before use, so the first row is numbered 1.
            int rNo = 0;
            // A null or empty list skips the loop and yields the bare root element without
            // throwing.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (ImportAutoSalesBodyData checkinData in filterList)
                {
                    rNo += 1;
                    // Writes the sequence number back onto the caller's row object, so the list is
                    // changed as a side effect; the products builder later overwrites it with the
                    // same numbering if the list order is unchanged.
                    checkinData.RNo = rNo;

                    // XAttribute rejects a null value with ArgumentNullException, so a null Name,
                    // LastName, Address1, Address2, City, PIN, Phone, MobileNo, Email, ComingFrom
                    // or Remarks stops the whole build. A null Executive or Agent fails earlier
                    // with NullReferenceException. CheckInDate and EffectiveCheckInDate take
                    // DateTime.Now when the element is built and are written in XML date-time
                    // form, not the yyyy-MM-dd strings the products builder uses.
                    XElement checkin = new XElement("RoomCheckInData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("Date", checkinData.DateAsString),
                                                            new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                            new XAttribute("ExecutiveId", checkinData.Executive.Id),
                                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                            new XAttribute("AgentId", checkinData.Agent.Id),
                                                            new XAttribute("Name", checkinData.Name),
                                                            new XAttribute("LastName", checkinData.LastName),
                                                            new XAttribute("Age", checkinData.Age),
                                                            new XAttribute("GenderId", 0),
                                                            new XAttribute("CompanyId", 0),
                                                            new XAttribute("Address1", checkinData.Address1),
                                                            new XAttribute("Address2", checkinData.Address2),
                                                            new XAttribute("City", checkinData.City),
                                                            new XAttribute("Pin", checkinData.PIN),
                                                            new XAttribute("Phone", checkinData.Phone),
                                                            new XAttribute("Mobile", checkinData.MobileNo),
                                                            new XAttribute("Email", checkinData.Email),
                                                            new XAttribute("ComingFrom", checkinData.ComingFrom),
                                                            new XAttribute("PurposeId", 0),
                                                            new XAttribute("IdProofId", 0),
                                                            new XAttribute("IdProofPath", string.Empty),
                                                            new XAttribute("Gents", 0),
                                                            new XAttribute("Ladies", 0),
                                                            new XAttribute("Children", 0),
                                                            new XAttribute("TotalNumbers", 0),
                                                            new XAttribute("CheckInDate", DateTime.Now),
                                                            new XAttribute("CheckInTime", string.Empty),
                                                            new XAttribute("Days", 0),
                                                            new XAttribute("RoomId", 0),
                                                            new XAttribute("RoomTypeId", 0),
                                                            new XAttribute("SingleOccupancy", 0),
                                                            new XAttribute("RoomRent", 0.00),
                                                            new XAttribute("DiscRate", 0.00),
                                                            new XAttribute("Disc", 0.00),
                                                            new XAttribute("GuestCharge", 0.00),
                                                            new XAttribute("TotalAmount", 0.00),
                                                            new XAttribute("AdvanceAccountId", 0),
                                                            new XAttribute("AdvancePaid", 0.00),
                                                            new XAttribute("Balance", 0.00),
                                                            new XAttribute("ReservationNo", string.Empty),
                                                            new XAttribute("Remarks", checkinData.Remarks),
                                                            new XAttribute("TaxClassId", 0),
                                                            new XAttribute("VATRate", 0.00),
                                                            new XAttribute("VAT", 0.00),
                                                            new XAttribute("STRate", 0.00),
                                                            new XAttribute("ST", 0.00),
                                                            new XAttribute("EffectiveCheckInDate", DateTime.Now),
                                                            new XAttribute("EffectiveCheckInTime", string.Empty),
                                                            new XAttribute("RoomRentPerDay", 0.00),
                                                            new XAttribute("DiscPerDay", 0.00),
                                                            new XAttribute("VATPerDay", 0.00),
                                                            new XAttribute("STPerDay", 0.00),
                                                            new XAttribute("GuestChargePerDay", 0.00),
                                                            new XAttribute("TotalAmountPerDay", 0.00),
                                                            new XAttribute("LuxuryTaxRate", 0.00),
                                                            new XAttribute("LuxuryTaxPerDay", 0.00),
                                                            new XAttribute("LuxuryTax", 0.00),
                                                            new XAttribute("FinalDiscRate", 0.00),
                                                            new XAttribute("FinalDisc", 0.00),
                                                            new XAttribute("FinalDiscPerDay", 0.00),
                                                            new XAttribute("RNo", rNo),
                                                            new XAttribute("EffectiveDays", 0));
                    // Children are appended in list order, which matches their RNo values.
                    checkinElement.Add(checkin);
                }
            }
            // Returned unattached; the caller decides where it goes in the saved document.
            return checkinElement;
        }

        /// <summary>
        /// Used to get the entire body data List in the form of XML - Row wise.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // Builds the Products element, one ProductsData per row, carrying quantities, rates,
            // discounts, taxes and dimension IDs. Several columns are filled from differently
            // named row properties: ProductId from VehicleModel, AreaId from VehicleType,
            // EdCessRate from ActuvalRate, CustomsDuty from Disbursement, AddlDutyRate from
            // CorDisc and AddlDuty from LoyalityBonus.
            XElement productsElement = new XElement("Products");

            // Restarts numbering at 1 for this element, independent of any earlier builder's
            // count.
            int rNo = 0;
            // Null or empty input returns an empty Products element.
            if (filterList != null && filterList.Count > 0)
            {
                foreach (ImportAutoSalesBodyData productData in filterList)
                {
                    rNo += 1;
                    // Same write-back as in the check-in builder; for the same list in the same
                    // order both builders assign identical RNo values.
                    productData.RNo = rNo;

                    // PendingId is copied from the row as it stands and is not generated here,
                    // unlike the pending builders that draw from _pendingId. Any null reference
                    // among VehicleModel, ContraAccount, Unit, Agent, Transporter, Executive,
                    // VehicleType, Size or Color, or a null LineInfo or narration, aborts the
                    // build. DueDate and Date1 to Date3 are all today's date formatted as
                    // yyyy-MM-dd.
                    XElement product = new XElement("ProductsData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", rNo),
                                                            new XAttribute("PendingId", productData.PendingId),
                                                            new XAttribute("ProductId", productData.VehicleModel.Id),
                                                            new XAttribute("ContraAccountId", productData.ContraAccount.BaseData.Id),
                                                            new XAttribute("UnitId", productData.Unit.Id),
                                                            new XAttribute("Qty", productData.Qty),
                                                            new XAttribute("CF", productData.CF),
                                                            new XAttribute("FreeUnitId", 0),
                                                            new XAttribute("FreeCF", 0),
                                                            new XAttribute("FreeQty", 0),
                                                            new XAttribute("MRP", productData.MRP),
                                                            new XAttribute("MRPAmount", 0),
                                                            new XAttribute("Rate", productData.Rate),
                                                            new XAttribute("Gross", productData.Gross),
                                                            new XAttribute("DiscRate", productData.DiscRate),
                                                            new XAttribute("Disc", productData.Disc),
                                                            new XAttribute("AddlDiscRate", 0),
                                                            new XAttribute("AddlDisc", productData.AddlDisc),
                                                            new XAttribute("GrossMinusDisc", productData.GrossMinusDisc),
                                                            new XAttribute("AssVal", productData.AssVal),
                                                            new XAttribute("ServiceTaxRate", 0),
                                                            new XAttribute("ServiceTax", 0),
                                                            new XAttribute("BEDRate", 0),
                                                            new XAttribute("BED", 0.00),
                                                            new XAttribute("EdCessRate", productData.ActuvalRate),
                                                            new XAttribute("EdCess", 0),
                                                            new XAttribute("SHEdCessRate", 0),
                                                            new XAttribute("SHEdCess", 0),
                                                            new XAttribute("CSTRate", productData.CSTRate),
                                                            new XAttribute("CST", productData.CST),
                                                            new XAttribute("VATRate", productData.VATRate),
                                                            new XAttribute("VAT", productData.VAT),
                                                            new XAttribute("Net", productData.Net),
                                                            new XAttribute("LocationId", _headerData.Location.Id),
                                                            new XAttribute("WarehouseId", 0),
                                                            new XAttribute("AgentId", productData.Agent.Id),
                                                            new XAttribute("TransporterId", productData.Transporter.Id),
                                                            new XAttribute("ExecutiveId", productData.Executive.Id),
                                                            new XAttribute("DepartmentId", 0),
                                                            new XAttribute("DivisionId", 0),
                                                            new XAttribute("ProjectId", 0),
                                                            new XAttribute("ProfitCentreId", 0),
                                                            new XAttribute("CostCentreId", 0),
                                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                                            new XAttribute("AreaId", productData.VehicleType.Id),
                                                            new XAttribute("BeatId", 0),
                                                            new XAttribute("RouteId", 0),
                                                            new XAttribute("LineInfo", productData.LineInfo),
                                                            new XAttribute("SizeId", productData.Size.Id),
                                                            new XAttribute("ColorId", productData.Color.Id),
                                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Narration1", productData.Narration),
                                                            new XAttribute("Narration2", productData.Narration2),
                                                            new XAttribute("Narration3", productData.Narration3),
                                                            new XAttribute("Narration4", string.Empty),
                                                            new XAttribute("Narration5", string.Empty),
                                                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("CustomsDutyRate", 0.00),
                                                            new XAttribute("CustomsDuty", productData.Disbursement),
                                                            new XAttribute("AddlDutyRate", productData.CorDisc),
                                                            new XAttribute("AddlDuty", productData.LoyalityBonus),
                                                            new XAttribute("TypeId", 0),
                                                            new XAttribute("SubTypeId", 0),
                                                            new XAttribute("StyleId", 0),
                                                            new XAttribute("VariantId", 0),
                                                            new XAttribute("MarginRate", 0.00),
                                                            new XAttribute("SDiscRate", 0.00),
                                                            new XAttribute("RackId", 0),
                                                            new XAttribute("StyleNo", string.Empty),
                                                            new XAttribute("UPLUG", 0)
                                                            );

                    // Appended in input order, so document order follows RNo.
                    productsElement.Add(product);
                }
            }
            // Returns the element for the caller to place.
            return productsElement;
        }

        /// <summary>
        /// Emits one PendingData per row for the given pending type, with the row's QtyInBase as
        /// the pending value and Product.Id as the item. There is no null check here, so a null
        /// list throws in the foreach. Each row takes the next _pendingId: starting at 10 with
        /// three rows gives IDs 11, 12 and 13, and leaves the counter at 13 for the next builder.
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(LandevelEnums.PendingType pendingType, List<ImportAutoSalesBodyData> filterList)
        {
            // Named Pending, the same root name the balance builder uses, so the two outputs look
            // alike and differ only in their children's content.
            XElement pendingElement = new XElement("Pending");

            // Local row number for this element only; unlike _pendingId it is not shared across
            // calls.
            int rNo = 0;

            foreach (ImportAutoSalesBodyData productData in filterList)
            {
                rNo += 1;
                // Incremented before use and never reset here, so IDs stay unique only while every
                // builder draws from this one counter.
                _pendingId += 1;

                // PendingTypeId is the enum's integer value, so the caller's choice of pendingType
                // is what separates these entries from the SAL balances built later.
                XElement pending = new XElement("PendingData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("PendingId", _pendingId),
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                        new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                        new XAttribute("PendingBaseId", productData.Party.BaseData.Id),
                                                        new XAttribute("PendingItemId", productData.Product.Id),
                                                        new XAttribute("PendingValue", productData.QtyInBase),
                                                        new XAttribute("PendingToBranchId", 0)
                                                        );

                // One entry per input row; rows with zero or negative QtyInBase are still included
                // here.
                pendingElement.Add(pending);
            }
            // Returned even when the list is empty, as an element with no children.
            return pendingElement;
        }


        /// <summary>
        /// Produces set-off entries that reduce existing pending records, one per row that already
        /// points at a pending ID. It reads PendingId from the row and does not touch _pendingId. A
        /// null list throws in the foreach.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // Root is named PendingSetoff; an empty element results when no row qualifies.
            XElement pendingElement = new XElement("PendingSetoff");

            // Counts only emitted entries, not input rows.
            int rNo = 0;

            foreach (ImportAutoSalesBodyData productData in filterList)
            {
                // Rows with no pending link (PendingId of 0 or less) or nothing to set off
                // (QtyInBase of 0 or less) are skipped. For rows (PendingId 5, Qty 2), (0, 3) and
                // (7, 1), only pending 5 and 7 are emitted, numbered RNo 1 and 2.
                if (productData.PendingId > 0 && productData.QtyInBase > 0)
                {
                    // Incremented only inside the filter, so RNo has no gaps even when rows are
                    // skipped.
                    rNo += 1;

                    // The set-off value is the full base quantity of the row, with no partial
                    // split.
                    XElement pending = new XElement("PendingSetoffData",
                                                        new XAttribute("PendingId", productData.PendingId),
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("PendingSetoffValue", productData.QtyInBase));
                    // Appended in input order among the qualifying rows.
                    pendingElement.Add(pending);
                }
            }
            // Returns the set-off element, possibly with no children.
            return pendingElement;
        }

        /// <summary>
        /// Used to get the Summary of the entire body data List in the form of XML.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // Rounds the total Net to a whole number with midpoint values going away from zero: a
            // total of 102.50 becomes 103 and -2.50 becomes -3. An empty list sums to 0, so the
            // rounded total and roundoff are both 0; a null list throws.
            Decimal round = Decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // The roundoff is the rounded total minus the raw total, so 102.50 gives 0.50 and
            // 102.40 gives -0.40. The sum is evaluated a second time here, and Net on the summary
            // line below is summed again.
            Decimal roundoff = round - filterList.Sum(x => x.Net);

            // Wraps a single SummaryData child, unlike the other builders, which emit one child
            // per row.
            XElement summaryElement = new XElement("Summary");

            // Quantity, gross, discount, assessable value, CST, VAT and net are totals of the row
            // fields. AddlDisc, charges, deductions, payment and tax fields other than CST and VAT
            // are fixed zeros. BillValue and Balance both carry the rounded total; with Payment
            // fixed at 0.00 they are always equal. RoundoffTypeId is copied from the footer, while
            // the rounding itself is the fixed mode above.
            XElement values = new XElement("SummaryData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                                            new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                                            new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                                            new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                                                            new XAttribute("AddlDisc", 0.00),
                                                            new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                                                            new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                                                            new XAttribute("ServiceTax", 0),
                                                            new XAttribute("BED", 0.00),
                                                            new XAttribute("EdCess", 0),
                                                            new XAttribute("SHEdCess", 0),
                                                            new XAttribute("CST", filterList.Sum(x => x.CST)),
                                                            new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                                            new XAttribute("AddlVAT", 0.00),
                                                            new XAttribute("Net", filterList.Sum(x => x.Net)),
                                                            new XAttribute("Charges", 0.00),
                                                            new XAttribute("Deductions", 0.00),
                                                            new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                                            new XAttribute("Roundoff", roundoff),
                                                            new XAttribute("BillValue", round),
                                                            new XAttribute("Adjusted", 0.00),
                                                            new XAttribute("Payment", 0.00),
                                                            new XAttribute("Balance", round),
                                                            new XAttribute("BillDiscRate", 0.00),
                                                            new XAttribute("BillDisc", 0.00),
                                                            new XAttribute("TDS", 0.00),
                                                            new XAttribute("OtherCosts", 0.00)
                                                            );
            // The summary holds exactly one data line.
            summaryElement.Add(values);
            // Returned for the caller to add to the save payload.
            return summaryElement;
        }

        /// <summary>
        /// Used to get the pending balance of each non cash and non bank party in the form of XML.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<ImportAutoSalesBodyData> filterList)
        {
            // Builds one SAL pending entry per row whose party is neither cash nor bank, valued at
            // that row's Net. Entries are per row, not merged per party: two rows for the same
            // party give two entries with separate IDs. RNo is fixed at 1 and PendingItemId at 0,
            // so only PendingId tells these entries apart. A null list throws.
            XElement pendingElement = new XElement("Pending");

            foreach (ImportAutoSalesBodyData item in filterList)
            {
                // Cash and bank parties are skipped before the counter moves, so they use up no
                // pending IDs; a null Party or BaseData throws here.
                if (!item.Party.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Cash_1005)) &&
                    !item.Party.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Bank_1006)))
                {
                    // Continues from wherever the earlier pending builder left the shared counter;
                    // if that builder ended at 13, the first balance entry gets 14.
                    _pendingId += 1;

                    // The type is fixed to SAL_2012012 regardless of the pending type passed to
                    // the other builder, and the value is the unrounded row Net, so these values
                    // add up to the raw total rather than the rounded BillValue.
                    XElement pending = new XElement("PendingData",
                                                            new XAttribute("PendingId", _pendingId),
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", 1),
                                                            new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.SAL_2012012)),
                                                            new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                            new XAttribute("PendingBaseId", item.Party.BaseData.Id),
                                                            new XAttribute("PendingItemId", 0),
                                                            new XAttribute("PendingValue", item.Net),
                                                            new XAttribute("PendingToBranchId", 0)
                                                            );

                    // Appended only for qualifying rows, in input order.
                    pendingElement.Add(pending);
                }
            }
            // Returns the element, which has no children when every row's party is cash or bank.
            return pendingElement;
        }
    }
}
