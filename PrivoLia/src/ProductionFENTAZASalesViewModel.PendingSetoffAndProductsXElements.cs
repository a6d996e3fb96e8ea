/*
 * Builds two XML payloads from the entry's current data: a PendingSetoff list that pairs each
 * PendingId with a set-off value, and a Products list with one priced and taxed record per size.
 * All four methods read the same shared state. That state is the body rows in _bodyDataSource with
 * their nested size, pack and allocation collections, the bill adjustments in
 * _billsAdjustmentsDataSource, the header in _headerData, and the _menuItemId and _transId stamped
 * on every element. The two set-off builders differ in which body quantities they walk, and both
 * append adjustment rows after the body rows. The two product builders compute identical amounts
 * and write RefRowNo and RNo back onto the body rows, so calling either changes the rows it reads.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Xml.Linq;
using System.Data.SqlClient;
using TalleTor;
using BrivaVio;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Emits one PendingSetoffData per size cell with Qty above zero across all body rows, then
        /// one per bill adjustment above zero. An empty source gives a bare PendingSetoff element.
        /// It takes no account of pack-wise allocation;
        /// GetPendingSetoffDataXElementOnPacksWiseOrder is the variant that reads allocated
        /// quantities instead.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement oXElement = new XElement("PendingSetoff");
            Int32 RowNo = 0;
            // RowNoSetoff counts emitted elements, not body rows, and keeps running across body
            // rows. Sizes with Qty 3, 0, 2 in row one and 4 in row two get RNo 1, 2, 3.
            Int32 RowNoSetoff = 0;

            foreach (ProductionFENTAZASalesBodyData oData in _bodyDataSource)
            {
                RowNo++;
                foreach (ProductsSizeWiseQtyData oPSWData in oData.SizesDataSource)
                {
                    // A cell with Qty zero or negative produces no element.
                    if (oPSWData.Qty > 0)
                    {
                        RowNoSetoff++;
                        // The set-off value is in CF units, and the body row's CF applies to every
                        // size in it: Qty 5 with CF 12 gives 60.
                        XElement oXElementData = new XElement("PendingSetoffData",
                                 new XAttribute("PendingId", oPSWData.PendingId), //1
                                 new XAttribute("MenuItemId", _menuItemId), //2
                                 new XAttribute("TransId", _transId), //3
                                 new XAttribute("RNo", RowNoSetoff),
                                 new XAttribute("PendingSetoffValue", oPSWData.Qty * oData.CF)
                        );
                        oXElement.Add(oXElementData);
                    }
                }
            }

            // Adjustment rows number from 1 again on their own counter, so RNo is unique only
            // within each of the two groups, not across the whole PendingSetoff element.
            Int32 BillsAdjustmentsRowNo = 0;
            foreach (BillsAdjustmentsData oBillsAdjustmentsData in _billsAdjustmentsDataSource)
            {
                if (oBillsAdjustmentsData.Adjustments > 0)
                {
                    BillsAdjustmentsRowNo++;
                    // Adjustments is written as is, with no CF scaling, unlike the body quantities
                    // above.
                    XElement oXElementData = new XElement("PendingSetoffData",
                             new XAttribute("PendingId", oBillsAdjustmentsData.PendingId), //1
                             new XAttribute("MenuItemId", _menuItemId), //2
                             new XAttribute("TransId", _transId), //3
                             new XAttribute("RNo", BillsAdjustmentsRowNo),
                             new XAttribute("PendingSetoffValue", oBillsAdjustmentsData.Adjustments)
                    );
                    oXElement.Add(oXElementData);
                }
            }

            return oXElement;
        }

        /// <summary>
        /// Has the same output shape as GetPendingSetoffDataXElement, but the set-off values come
        /// from allocated quantities rather than plain Qty. Body rows whose own Qty is zero or
        /// below are skipped whole, including all their sizes and allocations.
        /// </summary>
        public XElement GetPendingSetoffDataXElementOnPacksWiseOrder()
        {
            XElement oXElement = new XElement("PendingSetoff");
            Int32 RowNo = 0;
            Int32 RowNoSetoff = 0;

            foreach (ProductionFENTAZASalesBodyData oData in _bodyDataSource)
            {
                if (oData.Qty > 0)
                {
                    RowNo++;
                    // Only an IsPacksWiseOrder of exactly 1 takes the pack path; any other value
                    // falls to the per-size balance allocations in the else branch.
                    if (oData.IsPacksWiseOrder == 1)
                    {
                        // Walks packs with AllocatedQty above zero and, inside each, sizes with
                        // AllocatedQty above zero; a size's own Qty is not consulted here. The
                        // value is the size's AllocatedQty times the body row's CF, so 4 times 6
                        // gives 24.
                        foreach (ProductionFENTAZAPacksWiseAllocationData oPWAData in oData.PacksWiseAllocationDataSource)
                        {
                            if (oPWAData.AllocatedQty > 0)
                            {
                                foreach (ProductsSizeWiseQtyData oPSWData in oPWAData.SizesDataSource)
                                {
                                    if (oPSWData.AllocatedQty > 0)
                                    {
                                        RowNoSetoff++;
                                        XElement oXElementData = new XElement("PendingSetoffData",
                                                 new XAttribute("PendingId", oPSWData.PendingId), //1
                                                 new XAttribute("MenuItemId", _menuItemId), //2
                                                 new XAttribute("TransId", _transId), //3
                                                 new XAttribute("RNo", RowNoSetoff),
                                                 new XAttribute("PendingSetoffValue", oPSWData.AllocatedQty * oData.CF)
                                        );
                                        oXElement.Add(oXElementData);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Here a size must have Qty above zero before its AllocationDataSource is
                        // read. One element is written per allocation line, so a size split over
                        // three balances gives three elements.
                        foreach (ProductsSizeWiseQtyData oPSWData in oData.SizesDataSource)
                        {
                            if (oPSWData.Qty > 0)
                            {
                                foreach (ProductionFENTAZAProductsBalancesData oPBData in oPSWData.AllocationDataSource)
                                {
                                    // The filter tests AllocatedQty, and the value written below
                                    // uses the allocation line's AllocatedQty times CF. The PendingId comes
                                    // from the parent size row, so several elements can share one
                                    // PendingId.
                                    if (oPBData.AllocatedQty > 0)
                                    {
                                        RowNoSetoff++;
                                        XElement oXElementData = new XElement("PendingSetoffData",
                                                 new XAttribute("PendingId", oPSWData.PendingId), //1
                                                 new XAttribute("MenuItemId", _menuItemId), //2
                                                 new XAttribute("TransId", _transId), //3
                                                 new XAttribute("RNo", RowNoSetoff),
                                                 new XAttribute("PendingSetoffValue", oPBData.AllocatedQty * oData.CF)
                                        );
                                        oXElement.Add(oXElementData);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Adjustments are appended exactly as in GetPendingSetoffDataXElement, with RNo
            // restarting at 1 and no CF scaling.
            Int32 BillsAdjustmentsRowNo = 0;
            foreach (BillsAdjustmentsData oBillsAdjustmentsData in _billsAdjustmentsDataSource)
            {
                if (oBillsAdjustmentsData.Adjustments > 0)
                {
                    BillsAdjustmentsRowNo++;
                    XElement oXElementData = new XElement("PendingSetoffData",
                             new XAttribute("PendingId", oBillsAdjustmentsData.PendingId), //1
                             new XAttribute("MenuItemId", _menuItemId), //2
                             new XAttribute("TransId", _transId), //3
                             new XAttribute("RNo", BillsAdjustmentsRowNo),
                             new XAttribute("PendingSetoffValue", oBillsAdjustmentsData.Adjustments)
                    );
                    oXElement.Add(oXElementData);
                }
            }

            return oXElement;
        }

        /// <summary>
        /// Builds one ProductsData element per size cell with Qty above zero, pricing each cell on
        /// its own from the body row's rate, discount and tax rates, and writes numbering back onto
        /// the body rows. Every emitted element dereferences Product, ContraAccount, Unit,
        /// FreeUnit, Executive, SizeSet, Color and the size's Size. It also reads the header's
        /// Location, Agent, Transporter, Division and StorageBin, so any of these left null throws
        /// NullReferenceException.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement oXElement = new XElement("Products");
            Int32 RowNo = 0;
            Int32 RefRowNo = 0;
            foreach (ProductionFENTAZASalesBodyData oData in _bodyDataSource)
            {
                // The test lets RefRowNo climb to Count - 1 and then fails for every later row, so
                // only the first Count - 1 body rows are processed and the last is never emitted.
                // With one row or none the result is an empty Products element. Trace with three
                // rows: row one sets RefRowNo 1, row two sets 2, and row three sees 2 < 2 as
                // false.
                if (RefRowNo < _bodyDataSource.Count - 1)
                {
                    RefRowNo++;
                    // RefRowNo is stored on the body row and also written as BeatId, tying each
                    // product element back to its body row.
                    oData.RefRowNo = RefRowNo;
                    foreach (ProductsSizeWiseQtyData oPSWData in oData.SizesDataSource)
                    {
                        if (oPSWData.Qty > 0)
                        {
                            RowNo++;
                            // RNo on the body row ends as the number of its last emitted size; a
                            // row with no size above zero keeps whatever RNo it had before.
                            oData.RNo = RowNo;
                            // Amounts are per size cell, not per body row, and Gross and Disc are
                            // not rounded. Qty 10, Rate 50 and DiscRate 10 give Gross 500, Disc 50
                            // and GrossMinusDisc 450.
                            Decimal Gross = oPSWData.Qty * oData.Rate;
                            Decimal Disc = ((Gross * oData.DiscRate) / 100);
                            Decimal GrossMinusDisc = Gross - Disc;
                            Decimal AssVal = 0;

                            // Only when Inclusive is true are the taxes taken to be inside the
                            // rate and backed out of it. Otherwise the discounted gross is the
                            // assessable value as it stands.
                            if (_headerData.Inclusive != true)
                            {
                                AssVal = GrossMinusDisc;
                            }
                            else
                            {
                                // Divides out VAT and CST together: with VAT 5 and CST 0, 450 *
                                // 100 / 105 gives an unrounded AssVal of 428.5714...
                                AssVal = ((Gross - Disc) * 100) / (100 + oData.VATRate + oData.CSTRate);
                            }

                            // VAT, CST and Net are rounded to two places with Math.Round's default
                            // midpoint-to-even rule, while AssVal keeps full precision. Exclusive,
                            // AssVal 450 at VAT 5 gives VAT 22.50 and Net 472.50. Inclusive,
                            // AssVal 428.5714... gives VAT 21.43 and Net 450.00, so here the
                            // inclusive Net comes back to the discounted gross.
                            Decimal VAT = Math.Round(((AssVal * oData.VATRate) / 100), 2);
                            Decimal CST = Math.Round(((AssVal * oData.CSTRate) / 100), 2);
                            Decimal Net = Math.Round(AssVal + VAT + CST, 2);

                            // Several slots carry values other than their names say.
                            // ProfitCentreId holds the size's PlanningPendingId, AreaId holds
                            // IsPacksWiseOrder, BeatId holds RefRowNo and RouteId holds the
                            // SizeSet id. Qty is the size's unscaled quantity with CF written
                            // beside it, unlike the set-off value, which is already multiplied by
                            // CF. Date1 to Date3 are today's local date as yyyy-MM-dd text, each
                            // from its own DateTime.Now call.
                            XElement oXElementData = new XElement("ProductsData",
                                     new XAttribute("MenuItemId", _menuItemId), //1
                                     new XAttribute("TransId", _transId), //2
                                     new XAttribute("RNo", RowNo), //3
                                     new XAttribute("PendingId", oPSWData.PendingId), //4
                                     new XAttribute("ProductId", oData.Product.Id), //5 ProductId
                                     new XAttribute("ContraAccountId", oData.ContraAccount.Id), //6 ContraAccountId
                                     new XAttribute("UnitId", oData.Unit.Id), //7 UnitId
                                     new XAttribute("Qty", oPSWData.Qty), //8 Quantity
                                     new XAttribute("CF", oData.CF), //9 CF
                                     new XAttribute("FreeUnitId", oData.FreeUnit.Id), //10 FreeUnitId
                                     new XAttribute("FreeCF", oData.FreeCF), //10 FreeCF
                                     new XAttribute("FreeQty", oData.FreeQty), //10 FreeQty
                                     new XAttribute("MRP", 0), //11 MRP
                                     new XAttribute("MRPAmount", 0), //12 MRPAmount
                                     new XAttribute("Rate", oData.Rate), //13 Rate
                                     new XAttribute("Gross", Gross), //14
                                     new XAttribute("DiscRate", oData.DiscRate), //15 DiscRate
                                     new XAttribute("Disc", Disc), //16 Disc
                                     new XAttribute("AddlDiscRate", 0), //17 AddlDiscRate
                                     new XAttribute("AddlDisc", 0), //18 AddlDisc
                                     new XAttribute("GrossMinusDisc", GrossMinusDisc), //19 GrossMinusDisc
                                     new XAttribute("AssVal", AssVal), //20
                                     new XAttribute("ServiceTaxRate", 0), //21 STRate
                                     new XAttribute("ServiceTax", 0), //22 ST
                                     new XAttribute("BEDRate", oData.NoofPacks), //23 No of packs 
                                     new XAttribute("BED", 0), //24
                                     new XAttribute("EdCessRate", 0), //25 EDCessRate
                                     new XAttribute("EdCess", 0), //26 EDCess
                                     new XAttribute("SHEdCessRate", 0), //27 SHEDCessRate
                                     new XAttribute("SHEdCess", 0), //28 SHEDCess
                                     new XAttribute("CSTRate", oData.CSTRate), //29 CSTRate
                                     new XAttribute("CST", CST), //30 CST
                                     new XAttribute("VATRate", oData.VATRate), //31 VATRate
                                     new XAttribute("VAT", VAT), //32 VAT
                                     new XAttribute("Net", Net), //33
                                     new XAttribute("LocationId", _headerData.Location.Id), //34
                                     new XAttribute("WarehouseId", 0), //35 WarehouseId
                                     new XAttribute("AgentId", _headerData.Agent.Id), //36 AgentId
                                     new XAttribute("TransporterId", _headerData.Transporter.Id), //37 TransporterId
                                     new XAttribute("ExecutiveId", oData.Executive.Id), //38 ExecutiveId
                                     new XAttribute("DepartmentId", 0), //39 DepartmentId
                                     new XAttribute("DivisionId", _headerData.Division.Id), //40 DivisionId
                                     new XAttribute("ProjectId", 0), //41 ProjectId
                                     new XAttribute("ProfitCentreId", oPSWData.PlanningPendingId), //42 ProfitCentreId
                                     new XAttribute("CostCentreId", 0), //43 CostCentreId
                                     new XAttribute("BinId", _headerData.StorageBin.Id), //44
                                     new XAttribute("AreaId", oData.IsPacksWiseOrder), //45 AreaId
                                     new XAttribute("BeatId", RefRowNo), //46 BeatId
                                     new XAttribute("RouteId", oData.SizeSet.Id), //47 RouteId
                                     new XAttribute("LineInfo", oData.LineInfo), //48 LineInfo
                                     new XAttribute("SizeId", oPSWData.Size.Id), //49 SizeId
                                     new XAttribute("ColorId", oData.Color.Id), //50 ColorId
                                     new XAttribute("DueDate", oData.DeliveryDate), //51 DueDate
                                     new XAttribute("Narration1", oData.Narration1), //52 Narration1
                                     new XAttribute("Narration2", String.Empty), //53 Narration2
                                     new XAttribute("Narration3", String.Empty), //54 Narration3
                                     new XAttribute("Narration4", String.Empty), //55 Narration4
                                     new XAttribute("Narration5", String.Empty), //56 Narration5
                                     new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), //57 Date1
                                     new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), //58 Date2
                                     new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), //59 Date3
                                     new XAttribute("CustomsDutyRate", 0), //60
                                     new XAttribute("CustomsDuty", 0), //61
                                     new XAttribute("AddlDutyRate", 0), //62
                                     new XAttribute("AddlDuty", 0), //63
                                     new XAttribute("TypeId", 0), //64
                                     new XAttribute("SubTypeId", 0), //65
                                     new XAttribute("StyleId", 0), //66
                                     new XAttribute("VariantId", 0), //67
                                     new XAttribute("MarginRate", 0), //68
                                     new XAttribute("SDiscRate", 0), //69
                                     new XAttribute("RackId", 0), //70
                                     new XAttribute("StyleNo", String.Empty), //71
                                     new XAttribute("UPLUG", 0) //72
                            );
                            oXElement.Add(oXElementData);
                        }
                    }
                }
            }
            return oXElement;
        }

        /// <summary>
        /// Produces the same elements as GetProductsDataXElementRowWise, with the same last-row
        /// exclusion, the same amounts and the same write-back of RefRowNo and RNo. The output
        /// differs only in ProfitCentreId, which is 0 here, and in BED being given as the literal
        /// 0.0000. A change to the pricing or the attribute set has to be made in both methods to
        /// keep their output aligned.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForSI()
        {
            XElement oXElement = new XElement("Products");
            Int32 RowNo = 0;
            Int32 RefRowNo = 0;
            foreach (ProductionFENTAZASalesBodyData oData in _bodyDataSource)
            {
                // Uses the same bound as the other builder, so the final body row is skipped here
                // too.
                if (RefRowNo < _bodyDataSource.Count - 1)
                {
                    RefRowNo++;
                    oData.RefRowNo = RefRowNo;
                    foreach (ProductsSizeWiseQtyData oPSWData in oData.SizesDataSource)
                    {
                        if (oPSWData.Qty > 0)
                        {
                            RowNo++;
                            oData.RNo = RowNo;
                            // The pricing steps match GetProductsDataXElementRowWise line for
                            // line, including which values are rounded and which keep full
                            // precision.
                            Decimal Gross = oPSWData.Qty * oData.Rate;
                            Decimal Disc = ((Gross * oData.DiscRate) / 100);
                            Decimal GrossMinusDisc = Gross - Disc;
                            Decimal AssVal = 0;

                            // Inclusive handling is the same as in the other builder: taxes are
                            // backed out only when Inclusive is true.
                            if (_headerData.Inclusive != true)
                            {
                                AssVal = GrossMinusDisc;
                            }
                            else
                            {
                                AssVal = ((Gross - Disc) * 100) / (100 + oData.VATRate + oData.CSTRate);
                            }

                            Decimal VAT = Math.Round(((AssVal * oData.VATRate) / 100), 2);
                            Decimal CST = Math.Round(((AssVal * oData.CSTRate) / 100), 2);
                            Decimal Net = Math.Round(AssVal + VAT + CST, 2);

                            // ProfitCentreId is fixed at 0 in this variant, so the size's
                            // PlanningPendingId is not carried, while AreaId, BeatId and RouteId
                            // keep the same reused meanings as in the other builder.
                            XElement oXElementData = new XElement("ProductsData",
                                     new XAttribute("MenuItemId", _menuItemId), //1
                                     new XAttribute("TransId", _transId), //2
                                     new XAttribute("RNo", RowNo), //3
                                     new XAttribute("PendingId", oPSWData.PendingId), //4
                                     new XAttribute("ProductId", oData.Product.Id), //5 ProductId
                                     new XAttribute("ContraAccountId", oData.ContraAccount.Id), //6 ContraAccountId
                                     new XAttribute("UnitId", oData.Unit.Id), //7 UnitId
                                     new XAttribute("Qty", oPSWData.Qty), //8 Quantity
                                     new XAttribute("CF", oData.CF), //9 CF
                                     new XAttribute("FreeUnitId", oData.FreeUnit.Id), //10 FreeUnitId
                                     new XAttribute("FreeCF", oData.FreeCF), //10 FreeCF
                                     new XAttribute("FreeQty", oData.FreeQty), //10 FreeQty
                                     new XAttribute("MRP", 0), //11 MRP
                                     new XAttribute("MRPAmount", 0), //12 MRPAmount
                                     new XAttribute("Rate", oData.Rate), //13 Rate
                                     new XAttribute("Gross", Gross), //14
                                     new XAttribute("DiscRate", oData.DiscRate), //15 DiscRate
                                     new XAttribute("Disc", Disc), //16 Disc
                                     new XAttribute("AddlDiscRate", 0), //17 AddlDiscRate
                                     new XAttribute("AddlDisc", 0), //18 AddlDisc
                                     new XAttribute("GrossMinusDisc", GrossMinusDisc), //19 GrossMinusDisc
                                     new XAttribute("AssVal", AssVal), //20
                                     new XAttribute("ServiceTaxRate", 0), //21 STRate
                                     new XAttribute("ServiceTax", 0), //22 ST
                                     new XAttribute("BEDRate", oData.NoofPacks), //23 No of packs 
                                     new XAttribute("BED", 0.0000), //24
                                     new XAttribute("EdCessRate", 0), //25 EDCessRate
                                     new XAttribute("EdCess", 0), //26 EDCess
                                     new XAttribute("SHEdCessRate", 0), //27 SHEDCessRate
                                     new XAttribute("SHEdCess", 0), //28 SHEDCess
                                     new XAttribute("CSTRate", oData.CSTRate), //29 CSTRate
                                     new XAttribute("CST", CST), //30 CST
                                     new XAttribute("VATRate", oData.VATRate), //31 VATRate
                                     new XAttribute("VAT", VAT), //32 VAT
                                     new XAttribute("Net", Net), //33
                                     new XAttribute("LocationId", _headerData.Location.Id), //34
                                     new XAttribute("WarehouseId", 0), //35 WarehouseId
                                     new XAttribute("AgentId", _headerData.Agent.Id), //36 AgentId
                                     new XAttribute("TransporterId", _headerData.Transporter.Id), //37 TransporterId
                                     new XAttribute("ExecutiveId", oData.Executive.Id), //38 ExecutiveId
                                     new XAttribute("DepartmentId", 0), //39 DepartmentId
                                     new XAttribute("DivisionId", _headerData.Division.Id), //40 DivisionId
                                     new XAttribute("ProjectId", 0), //41 ProjectId
                                     new XAttribute("ProfitCentreId", 0), //42 ProfitCentreId
                                     new XAttribute("CostCentreId", 0), //43 CostCentreId
                                     new XAttribute("BinId", _headerData.StorageBin.Id), //44
                                     new XAttribute("AreaId", oData.IsPacksWiseOrder), //45 AreaId
                                     new XAttribute("BeatId", RefRowNo), //46 BeatId
                                     new XAttribute("RouteId", oData.SizeSet.Id), //47 RouteId
                                     new XAttribute("LineInfo", oData.LineInfo), //48 LineInfo
                                     new XAttribute("SizeId", oPSWData.Size.Id), //49 SizeId
                                     new XAttribute("ColorId", oData.Color.Id), //50 ColorId
                                     new XAttribute("DueDate", oData.DeliveryDate), //51 DueDate
                                     new XAttribute("Narration1", oData.Narration1), //52 Narration1
                                     new XAttribute("Narration2", String.Empty), //53 Narration2
                                     new XAttribute("Narration3", String.Empty), //54 Narration3
                                     new XAttribute("Narration4", String.Empty), //55 Narration4
                                     new XAttribute("Narration5", String.Empty), //56 Narration5
                                     new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), //57 Date1
                                     new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), //58 Date2
                                     new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), //59 Date3
                                     new XAttribute("CustomsDutyRate", 0), //60
                                     new XAttribute("CustomsDuty", 0), //61
                                     new XAttribute("AddlDutyRate", 0), //62
                                     new XAttribute("AddlDuty", 0), //63
                                     new XAttribute("TypeId", 0), //64
                                     new XAttribute("SubTypeId", 0), //65
                                     new XAttribute("StyleId", 0), //66
                                     new XAttribute("VariantId", 0), //67
                                     new XAttribute("MarginRate", 0), //68
                                     new XAttribute("SDiscRate", 0), //69
                                     new XAttribute("RackId", 0), //70
                                     new XAttribute("StyleNo", String.Empty), //71
                                     new XAttribute("UPLUG", 0) //72
                            );
                            oXElement.Add(oXElementData);
                        }
                    }
                }
            }
            return oXElement;
        }
    }
}
