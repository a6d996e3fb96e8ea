/*
 * Turns the purchase voucher's grid rows in _bodyDataSource into a "Products" XElement that holds
 * one "ProductsData" element per written row. Each element carries the row's amounts and taxes,
 * plus header values from _headerData that are repeated on every row. The three builders share the
 * same loop shape and attribute list. They differ in which rows they write, how they assign row
 * numbers, which bin the header supplies and what a few attributes carry. Each builder writes the
 * row number it picks back into the row's RNo, so calling one changes the rows it reads; the first
 * two read _maxRNo only as a starting point and never update it.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

#endregion

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds the Products element for a save and numbers the rows on the way. With editMode
        /// true and LoginUserOptions.EnableRMA on, rows that already have a number keep it and only
        /// unnumbered rows get new ones; in every other case rows are renumbered from 1 in grid
        /// order. BinId comes from the header's StorageBin, and CustomsDutyRate and CustomsDuty
        /// carry LWC and NLC. Date2 and Date3 get the local date at call time, and WarehouseId,
        /// DepartmentId, DivisionId, AddlDuty and UPLUG are always 0.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            // Root that every written row is added to; it is returned even when no row qualifies,
            // so callers get an empty Products element rather than null.
            XElement xEleProductsGrid = new XElement("Products");
            // Counts the rows written so far; it drives both the stop test below and the
            // sequential row number used outside RMA edit mode.
            int iRow = 0;
            // Local copy, so new RMA numbers continue above the highest number already known; the
            // field itself is not changed, so a second call starts from the same value, but rows
            // numbered by the first call then keep their nonzero RNo.
            int iMaxRNo = _maxRNo;
            foreach (PurchaseVouchersBodyData bodyItem in _bodyDataSource)
            {
                // The test compares the written count with Count - 1, so the first Count - 1 items
                // are written and the last item never is: with 4 rows iRow runs 0, 1, 2 and the
                // fourth test, 3 < 3, fails. With 0 or 1 rows the test 0 < -1 or 0 < 0 fails at
                // once and Products stays empty.
                if (iRow < _bodyDataSource.Count - 1)
                {
                    iRow += 1;
                    // In RMA edit mode existing row numbers stay as they are, and only rows whose
                    // RNo is still 0 get a new one. Example: with _maxRNo 5, written rows with RNo
                    // 2, 0, 0 end up as 2, 6, 7.
                    if(editMode && LoginUserOptions.EnableRMA)
                    {
                        if(bodyItem.RNo == 0)
                        {
                            iMaxRNo += 1;
                            bodyItem.RNo = iMaxRNo;
                        }     
                    }else{
                        // Outside RMA edit mode the row's number is overwritten with its position
                        // among written rows (1, 2, 3 and so on), whatever it held before; the row
                        // object keeps this new value after the call.
                        bodyItem.RNo = iRow;
                    }
                    
                    // The EdCessRate and EdCess attributes carry one of two cess pairs from the
                    // row, picked by tax type below.
                    decimal vEDCess = 0;
                    decimal vEDCessRate = 0;
                    // For the CentralTax_PlusState and Integrated tax types, the row's CessRate
                    // and Cess go into the EdCess slots; for any other tax type, its own
                    // EdCessRate and EdCess are sent. The enum is converted to int so it compares
                    // against the numeric taxTypeId.
                    if (bodyItem.taxTypeId.Equals(Convert.ToInt32(TaxType.CentralTax_PlusState)) || bodyItem.taxTypeId.Equals(Convert.ToInt32(TaxType.Integrated)))
                    {
                        vEDCessRate = bodyItem.CessRate;
                        vEDCess = bodyItem.Cess;
                    }
                    else
                    {
                        vEDCessRate = bodyItem.EdCessRate;
                        vEDCess = bodyItem.EdCess;
                    }
                    // Every nested object read here, from Product and ContraAccount to Rack and
                    // the header's Location, Agent, Transporter and StorageBin, must be non-null,
                    // or its .Id access throws. String values such as LineInfo, the narrations and
                    // StyleNo must also be non-null, because XAttribute rejects a null value.
                    // Several attribute names do not match the property they carry: ProjectId
                    // takes IsFQ, AreaId takes Brand.Id and Narration3 takes ConsignmentNo, so
                    // renaming a property does not rename the attribute it fills.
                    XElement xEleProductsData = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", bodyItem.RNo),
                                            new XAttribute("PendingId", bodyItem.PendingId),
                                            new XAttribute("ProductId", bodyItem.Product.Id),
                                            new XAttribute("ContraAccountId", bodyItem.ContraAccount.Id),
                                            new XAttribute("UnitId", bodyItem.Unit.Id),
                                            new XAttribute("Qty", bodyItem.Qty),
                                            new XAttribute("CF", bodyItem.CF),
                                            new XAttribute("FreeUnitId", bodyItem.FreeUnit.Id),
                                            new XAttribute("FreeQty", bodyItem.FreeQty),
                                            new XAttribute("FreeCF", bodyItem.FreeCF),
                                            new XAttribute("MRP", bodyItem.MRP),                              
                                            new XAttribute("MRPAmount", bodyItem.MRPAmount),
                                            new XAttribute("Rate", bodyItem.Rate),
                                            new XAttribute("Gross", bodyItem.Gross),
                                            new XAttribute("DiscRate", bodyItem.DiscRate),
                                            new XAttribute("Disc", bodyItem.Disc),
                                            new XAttribute("AddlDiscRate", bodyItem.AddlDiscRate),
                                            new XAttribute("AddlDisc", bodyItem.AddlDisc),
                                            new XAttribute("GrossMinusDisc", bodyItem.GrossMinusDisc),                                            
                                            new XAttribute("AssVal", bodyItem.AssVal),
                                            new XAttribute("ServiceTaxRate", bodyItem.STRate),
                                            new XAttribute("ServiceTax", bodyItem.ST),
                                            new XAttribute("BEDRate", bodyItem.BEDRate),
                                            new XAttribute("BED", bodyItem.BED),
                                            new XAttribute("EdCessRate", vEDCessRate),
                                            new XAttribute("EdCess", vEDCess),
                                            new XAttribute("SHEdCessRate", bodyItem.SHEdCessRate),
                                            new XAttribute("SHEdCess", bodyItem.SHEdCess),
                                            new XAttribute("CSTRate", bodyItem.CSTRate),
                                            new XAttribute("CST", bodyItem.CST),
                                            new XAttribute("VATRate", bodyItem.VATRate),
                                            new XAttribute("VAT", bodyItem.VAT),
                                            new XAttribute("Net", bodyItem.Net),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                            new XAttribute("ExecutiveId", bodyItem.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", bodyItem.IsFQ),
                                            new XAttribute("ProfitCentreId", bodyItem.ManualBarcode),
                                            new XAttribute("CostCentreId", bodyItem.IsUnique),                                        
                                            new XAttribute("BinId", _headerData.StorageBin.Id),                                       
                                            new XAttribute("AreaId", bodyItem.Brand.Id),
                                            new XAttribute("BeatId", bodyItem.Category.Id),
                                            new XAttribute("RouteId", bodyItem.SubCategory.Id),
                                            new XAttribute("LineInfo", bodyItem.LineInfo),
                                            new XAttribute("SizeId", bodyItem.Size.Id),
                                            new XAttribute("DueDate", bodyItem.DueDateAsString),
                                            new XAttribute("ColorId", bodyItem.Color.Id),
                                            new XAttribute("Narration1", bodyItem.Narration1),
                                            new XAttribute("Narration2", bodyItem.PartNo2),
                                            new XAttribute("Narration3", bodyItem.ConsignmentNo),
                                            new XAttribute("Narration4", bodyItem.Narration4),
                                            new XAttribute("Narration5", bodyItem.Narration5),
                                            new XAttribute("Date1", bodyItem.ExpiryDateAsString),
                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("CustomsDutyRate", bodyItem.LWC),
                                            new XAttribute("CustomsDuty", bodyItem.NLC),
                                            new XAttribute("AddlDutyRate", bodyItem.PAVPQty),
                                            new XAttribute("AddlDuty", 0),                                    
                                            new XAttribute("TypeId", bodyItem.Type.Id),
                                            new XAttribute("SubTypeId", bodyItem.SubType.Id),
                                            new XAttribute("StyleId", bodyItem.Style.Id),
                                            new XAttribute("VariantId", bodyItem.Variant.Id),
                                            new XAttribute("MarginRate", bodyItem.MarginPercentage),
                                            new XAttribute("SDiscRate", bodyItem.SaleDiscPercentage),
                                            new XAttribute("RackId", bodyItem.Rack.Id),
                                            new XAttribute("StyleNo", bodyItem.StyleNo),
                                            new XAttribute("UPLUG", 0)
                                            );
                    // Rows are appended in the order of _bodyDataSource, so outside RMA edit mode
                    // the RNo values rise in grid order.
                    xEleProductsGrid.Add(xEleProductsData);

                }
            }
            // Only the element is returned; the RNo changes made above stay on the rows.
            return xEleProductsGrid;
        }
        //created to support rma of material reciepts ---begins
        public XElement GetProductsDataXElementRowWiseForMaterialReceipts(bool editMode)
        {
            // Follows the editMode builder step for step, with two differences in the output:
            // BinId comes from the header's AcceptedBin rather than StorageBin, and
            // CustomsDutyRate and CustomsDuty are always 0 instead of carrying LWC and NLC. Row
            // selection, RMA numbering and the cess choice are written out again here, so a change
            // to that logic in one builder is not picked up by the other.
            XElement xEleProductsGrid = new XElement("Products");
            // Written-row count and sequential number, as in the builder above.
            int iRow = 0;
            // Starting point for new RMA numbers; _maxRNo is read, not updated.
            int iMaxRNo = _maxRNo;
            foreach (PurchaseVouchersBodyData bodyItem in _bodyDataSource)
            {
                // Same Count - 1 limit: with 3 rows only the first 2 are written, and 0 or 1 rows
                // give an empty Products element.
                if (iRow < _bodyDataSource.Count - 1)
                {
                    iRow += 1;
                    if (editMode && LoginUserOptions.EnableRMA)
                    {
                        // Only rows still at 0 take the next value above _maxRNo; for example,
                        // with _maxRNo 10, two new rows become 11 and 12 while rows that were
                        // already numbered keep their numbers.
                        if (bodyItem.RNo == 0)
                        {
                            iMaxRNo += 1;
                            bodyItem.RNo = iMaxRNo;
                        }
                    }
                    else
                    {
                        // Outside RMA edit mode, numbering restarts at 1 and overwrites any saved
                        // RNo.
                        bodyItem.RNo = iRow;
                    }

                    decimal vEDCess = 0;
                    decimal vEDCessRate = 0;
                    // Same tax-type switch: CentralTax_PlusState and Integrated send Cess and
                    // CessRate in the EdCess attributes, and other types send the EdCess pair.
                    if (bodyItem.taxTypeId.Equals(Convert.ToInt32(TaxType.CentralTax_PlusState)) || bodyItem.taxTypeId.Equals(Convert.ToInt32(TaxType.Integrated)))
                    {
                        vEDCessRate = bodyItem.CessRate;
                        vEDCess = bodyItem.Cess;
                    }
                    else
                    {
                        vEDCessRate = bodyItem.EdCessRate;
                        vEDCess = bodyItem.EdCess;
                    }
                    // The attribute list matches the first builder except for BinId, which comes
                    // from AcceptedBin, and CustomsDutyRate and CustomsDuty, which are fixed at 0.
                    // AddlDutyRate still carries PAVPQty, and the same renamed pairs, such as
                    // CostCentreId taking IsUnique, apply.
                    XElement xEleProductsData = new XElement("ProductsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", bodyItem.RNo),
                                            new XAttribute("PendingId", bodyItem.PendingId),
                                            new XAttribute("ProductId", bodyItem.Product.Id),
                                            new XAttribute("ContraAccountId", bodyItem.ContraAccount.Id),
                                            new XAttribute("UnitId", bodyItem.Unit.Id),
                                            new XAttribute("Qty", bodyItem.Qty),
                                            new XAttribute("CF", bodyItem.CF),
                                            new XAttribute("FreeUnitId", bodyItem.FreeUnit.Id),
                                            new XAttribute("FreeQty", bodyItem.FreeQty),
                                            new XAttribute("FreeCF", bodyItem.FreeCF),
                                            new XAttribute("MRP", bodyItem.MRP),
                                            new XAttribute("MRPAmount", bodyItem.MRPAmount),
                                            new XAttribute("Rate", bodyItem.Rate),
                                            new XAttribute("Gross", bodyItem.Gross),
                                            new XAttribute("DiscRate", bodyItem.DiscRate),
                                            new XAttribute("Disc", bodyItem.Disc),
                                            new XAttribute("AddlDiscRate", bodyItem.AddlDiscRate),
                                            new XAttribute("AddlDisc", bodyItem.AddlDisc),
                                            new XAttribute("GrossMinusDisc", bodyItem.GrossMinusDisc),
                                            new XAttribute("AssVal", bodyItem.AssVal),
                                            new XAttribute("ServiceTaxRate", bodyItem.STRate),
                                            new XAttribute("ServiceTax", bodyItem.ST),
                                            new XAttribute("BEDRate", bodyItem.BEDRate),
                                            new XAttribute("BED", bodyItem.BED),
                                            new XAttribute("EdCessRate", vEDCessRate),
                                            new XAttribute("EdCess", vEDCess),
                                            new XAttribute("SHEdCessRate", bodyItem.SHEdCessRate),
                                            new XAttribute("SHEdCess", bodyItem.SHEdCess),
                                            new XAttribute("CSTRate", bodyItem.CSTRate),
                                            new XAttribute("CST", bodyItem.CST),
                                            new XAttribute("VATRate", bodyItem.VATRate),
                                            new XAttribute("VAT", bodyItem.VAT),
                                            new XAttribute("Net", bodyItem.Net),
                                            new XAttribute("LocationId", _headerData.Location.Id),
                                            new XAttribute("WarehouseId", 0),
                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                            new XAttribute("ExecutiveId", bodyItem.Executive.Id),
                                            new XAttribute("DepartmentId", 0),
                                            new XAttribute("DivisionId", 0),
                                            new XAttribute("ProjectId", bodyItem.IsFQ),
                                            new XAttribute("ProfitCentreId", bodyItem.ManualBarcode),
                                            new XAttribute("CostCentreId", bodyItem.IsUnique),
                                            new XAttribute("BinId", _headerData.AcceptedBin.Id),
                                            new XAttribute("AreaId", bodyItem.Brand.Id),
                                            new XAttribute("BeatId", bodyItem.Category.Id),
                                            new XAttribute("RouteId", bodyItem.SubCategory.Id),
                                            new XAttribute("LineInfo", bodyItem.LineInfo),
                                            new XAttribute("SizeId", bodyItem.Size.Id),
                                            new XAttribute("DueDate", bodyItem.DueDateAsString),
                                            new XAttribute("ColorId", bodyItem.Color.Id),
                                            new XAttribute("Narration1", bodyItem.Narration1),
                                            new XAttribute("Narration2", bodyItem.PartNo2),
                                            new XAttribute("Narration3", bodyItem.ConsignmentNo),
                                            new XAttribute("Narration4", bodyItem.Narration4),
                                            new XAttribute("Narration5", bodyItem.Narration5),
                                            new XAttribute("Date1", bodyItem.ExpiryDateAsString),
                                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                            new XAttribute("CustomsDutyRate", 0),
                                            new XAttribute("CustomsDuty", 0),
                                            new XAttribute("AddlDutyRate", bodyItem.PAVPQty),
                                            new XAttribute("AddlDuty", 0),
                                            new XAttribute("TypeId", bodyItem.Type.Id),
                                            new XAttribute("SubTypeId", bodyItem.SubType.Id),
                                            new XAttribute("StyleId", bodyItem.Style.Id),
                                            new XAttribute("VariantId", bodyItem.Variant.Id),
                                            new XAttribute("MarginRate", bodyItem.MarginPercentage),
                                            new XAttribute("SDiscRate", bodyItem.SaleDiscPercentage),
                                            new XAttribute("RackId", bodyItem.Rack.Id),
                                            new XAttribute("StyleNo", bodyItem.StyleNo),
                                            new XAttribute("UPLUG", 0)
                                            );
                    // Appended in grid order.
                    xEleProductsGrid.Add(xEleProductsData);

                }
            }
            // Returns the collected rows; the RNo values assigned above remain on the rows.
            return xEleProductsGrid;
        }
        //-- ends
        public XElement GetProductsDataXElementRowWise()
        {
            // Builds the same Products element without edit or RMA handling: rows with Qty of 0 or
            // less are left out, and written rows are always renumbered 1, 2, 3 among themselves.
            // Its attributes differ from the other two builders: DivisionId carries NewProduct and
            // ProjectId is 0. CustomsDutyRate and AddlDutyRate carry RatioWithVAT and
            // RatioWithoutVAT, AddlDuty carries SalesRate, and UPLUG carries the row's own UPLUG.
            XElement xEleProductsGrid = new XElement("Products");
            // Counts only written rows, those with positive Qty, so it is both the next row number
            // and the value the stop test compares.
            int iRow = 0;
            foreach (PurchaseVouchersBodyData bodyItem in _bodyDataSource)
            {
                // Because iRow grows only for positive-Qty rows, this test caps the number of
                // written rows at Count - 1 rather than always stopping before the last item.
                // Example with 4 rows of Qty 0, 5, 5, 5: the first is skipped with iRow still 0,
                // and the next three pass 0 < 3, 1 < 3 and 2 < 3, so the last item is written.
                // With Qty 5, 5, 5, 5 the fourth test is 3 < 3 and the last item is left out.
                if (iRow < _bodyDataSource.Count - 1)
                {
                    // Rows with zero or negative quantity produce no element and keep whatever RNo
                    // they held, since the number is assigned only inside this branch.
                    if (bodyItem.Qty > 0)
                    {
                        iRow += 1;
                        // The row keeps this number after the call, and the same value is written
                        // to the RNo attribute below, so the two always agree.
                        bodyItem.RNo = iRow;
                        
                        decimal vEDCess = 0;
                        decimal vEDCessRate = 0;
                        // Same cess choice as the other builders, based on the row's tax type.
                        if (bodyItem.taxTypeId.Equals(Convert.ToInt32(TaxType.CentralTax_PlusState)) || bodyItem.taxTypeId.Equals(Convert.ToInt32(TaxType.Integrated)))
                        {
                            vEDCessRate = bodyItem.CessRate;
                            vEDCess = bodyItem.Cess;
                        }
                        else
                        {
                            vEDCessRate = bodyItem.EdCessRate;
                            vEDCess = bodyItem.EdCess;
                        }
                        // The header's Location, Agent, Transporter and StorageBin ids are
                        // repeated on every row, and Date2 and Date3 take the local date at call
                        // time. As in the other builders, every nested object and every string
                        // value read here must be non-null.
                        XElement xEleProductsData = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", iRow),
                                                new XAttribute("PendingId", bodyItem.PendingId),
                                                new XAttribute("ProductId", bodyItem.Product.Id),
                                                new XAttribute("ContraAccountId", bodyItem.ContraAccount.Id),
                                                new XAttribute("UnitId", bodyItem.Unit.Id),
                                                new XAttribute("Qty", bodyItem.Qty),
                                                new XAttribute("CF", bodyItem.CF),
                                                new XAttribute("FreeUnitId", bodyItem.FreeUnit.Id),
                                                new XAttribute("FreeQty", bodyItem.FreeQty),
                                                new XAttribute("FreeCF", bodyItem.FreeCF),
                                                new XAttribute("MRP", bodyItem.MRP),
                                                new XAttribute("MRPAmount", bodyItem.MRPAmount),
                                                new XAttribute("Rate", bodyItem.Rate),
                                                new XAttribute("Gross", bodyItem.Gross),
                                                new XAttribute("DiscRate", bodyItem.DiscRate),
                                                new XAttribute("Disc", bodyItem.Disc),
                                                new XAttribute("AddlDiscRate", bodyItem.AddlDiscRate),
                                                new XAttribute("AddlDisc", bodyItem.AddlDisc),
                                                new XAttribute("GrossMinusDisc", bodyItem.GrossMinusDisc),
                                                new XAttribute("AssVal", bodyItem.AssVal),
                                                new XAttribute("ServiceTaxRate", bodyItem.STRate),
                                                new XAttribute("ServiceTax", bodyItem.ST),
                                                new XAttribute("BEDRate", bodyItem.BEDRate),
                                                new XAttribute("BED", bodyItem.BED),
                                                new XAttribute("EdCessRate", vEDCessRate),
                                                new XAttribute("EdCess", vEDCess),
                                                new XAttribute("SHEdCessRate", bodyItem.SHEdCessRate),
                                                new XAttribute("SHEdCess", bodyItem.SHEdCess),
                                                new XAttribute("CSTRate", bodyItem.CSTRate),
                                                new XAttribute("CST", bodyItem.CST),
                                                new XAttribute("VATRate", bodyItem.VATRate),
                                                new XAttribute("VAT", bodyItem.VAT),
                                                new XAttribute("Net", bodyItem.Net),
                                                new XAttribute("LocationId", _headerData.Location.Id),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AgentId", _headerData.Agent.Id),
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                new XAttribute("ExecutiveId", bodyItem.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", bodyItem.NewProduct),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", bodyItem.ManualBarcode),
                                                new XAttribute("CostCentreId", bodyItem.IsUnique),
                                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                                new XAttribute("AreaId", bodyItem.Brand.Id),
                                                new XAttribute("BeatId", bodyItem.Category.Id),
                                                new XAttribute("RouteId", bodyItem.SubCategory.Id),
                                                new XAttribute("LineInfo", bodyItem.LineInfo),
                                                new XAttribute("SizeId", bodyItem.Size.Id),
                                                new XAttribute("DueDate", bodyItem.DueDateAsString),
                                                new XAttribute("ColorId", bodyItem.Color.Id),
                                                new XAttribute("Narration1", bodyItem.Narration1),
                                                new XAttribute("Narration2", bodyItem.PartNo2),
                                                new XAttribute("Narration3", bodyItem.ConsignmentNo),
                                                new XAttribute("Narration4", bodyItem.Narration4),
                                                new XAttribute("Narration5", bodyItem.Narration5),
                                                new XAttribute("Date1", bodyItem.ExpiryDateAsString),
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("CustomsDutyRate", bodyItem.RatioWithVAT),
                                                new XAttribute("CustomsDuty", 0),
                                                new XAttribute("AddlDutyRate", bodyItem.RatioWithoutVAT),
                                                new XAttribute("AddlDuty", bodyItem.SalesRate),
                                                new XAttribute("TypeId", bodyItem.Type.Id),
                                                new XAttribute("SubTypeId", bodyItem.SubType.Id),
                                                new XAttribute("StyleId", bodyItem.Style.Id),
                                                new XAttribute("VariantId", bodyItem.Variant.Id),
                                                new XAttribute("MarginRate", bodyItem.MarginPercentage),
                                                new XAttribute("SDiscRate", bodyItem.SaleDiscPercentage),
                                                new XAttribute("RackId", bodyItem.Rack.Id),
                                                new XAttribute("StyleNo", bodyItem.StyleNo),
                                                new XAttribute("UPLUG", bodyItem.UPLUG)
                                                );
                        // Appended only for rows that passed the quantity filter, in grid order.
                        xEleProductsGrid.Add(xEleProductsData);
                    }
                }
            }
            // An empty Products element comes back when no row within the limit has a positive
            // quantity.
            return xEleProductsGrid;
        }
    }
}
