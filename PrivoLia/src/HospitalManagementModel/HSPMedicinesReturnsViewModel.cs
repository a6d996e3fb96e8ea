/*
 * Builds LINQ to XML payloads from this view model's grid rows for a medicines return transaction:
 * one element lists pending set-off amounts, and two variants list product rows. All three methods
 * read the shared fields _bodyDataSource, _menuItemId and _transId. The product builders also read
 * _headerData, and the set-off builder also reads _billsAdjustmentsDataSource. Both product
 * builders write a row number back into each emitted body row's RNo, so whichever of them runs
 * last decides the RNo values seen afterwards. Each method only returns a new detached element and
 * sends nothing itself.
 */
using System;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using System.Data.SqlClient;
using System.Windows;



namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// Returns a "PendingSetoff" element with one "PendingSetoffData" child per qualifying body
        /// row, followed by one child per bill adjustment row with a positive amount. Each child
        /// carries the pending id, the current menu item and transaction ids, a running row number
        /// and the amount being set off. When neither source has a qualifying row, the result is an
        /// empty "PendingSetoff" element rather than null.
        /// </summary>
        public  XElement GetPendingSetoffDataXElement()
        {
            var pendingSetoffDataXElement = new XElement("PendingSetoff");

            // The row number counts only rows actually emitted and starts at 1, so skipped rows
            // leave no gaps in the numbering.
            int setoffCount = 0;

            foreach (var item in _bodyDataSource)
            {
                // A body row qualifies only if it is linked to a pending entry (PendingTypeId
                // above zero), that entry is not one of the two MaterialOutXObo pending types, and
                // it has a positive base-unit quantity. For example, a row with PendingTypeId 3
                // and QtyInBase 0 is skipped.
                if ((item.PendingTypeId > 0)
                                        && (!item.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.MaterialOutXObo)))
                                        && (!item.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.MaterialOutXOboBalanceAverageIssueRate)))
                                        && (item.QtyInBase > 0)
                    )
                {
                    setoffCount += 1;

                    // The set-off value for a body row is its quantity in base units, not the
                    // entered quantity, so the amount does not depend on which unit the row uses.
                    var pendingSetoffDataElement = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", item.PendingId),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", setoffCount),
                                                    new XAttribute("PendingSetoffValue", item.QtyInBase)
                    );
                    pendingSetoffDataXElement.Add(pendingSetoffDataElement);
                }
            }

            // Numbering restarts for the adjustment rows, so RNo is unique only within each group.
            // Two body rows and one adjustment produce RNo 1, 2 and then 1 again.
            setoffCount = 0;
            foreach (var item in _billsAdjustmentsDataSource)
            {
                // Zero or negative adjustments are left out, so only positive amounts are set off.
                if (item.Adjustments > 0)
                {
                    setoffCount += 1;

                    var pendingSetoffDataElement = new XElement("PendingSetoffData",
                                                    new XAttribute("PendingId", item.PendingId),
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("RNo", setoffCount),
                                                    new XAttribute("PendingSetoffValue", item.Adjustments)
                    );
                    pendingSetoffDataXElement.Add(pendingSetoffDataElement);
                }

            }


            // Children appear in source order, with body rows first and adjustment rows after
            // them.
            return pendingSetoffDataXElement;
        }

        /// <summary>
        /// Builds a "Products" element with one "ProductsData" child per body row except the last,
        /// renumbering the emitted rows from 1. Unlike GetProductsDataXElementRowWise, it emits
        /// rows regardless of quantity, and several attributes are filled from different item
        /// properties. Every reference read for an Id must be non-null, since each Id is read
        /// directly. That covers row properties such as Product, Unit and Executive, and the
        /// header's Location, Agent, Transporter and StorageBin.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForProformaSales()
        {
            var productsDataXElement = new XElement("Products");

            int rowNo = 0;
            foreach (var item in _bodyDataSource)
            {

                // rowNo rises on every row here, so this test drops exactly the final row. With 3
                // rows, rows 1 and 2 get rowNo 1 and 2; at the third row rowNo is 2, which is not
                // below 2. With one row or an empty source, nothing is emitted.
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    rowNo += 1;
                  
                    // Writes the row number back into the source row, so the grid's RNo matches
                    // the RNo sent in the XML.
                    item.RNo = rowNo;

                    // The FreeQty attribute takes the row's ExchangeRate when both the RMA option
                    // and the transaction-level product attribute option are on for the logged-in
                    // user. Otherwise it takes the row's own FreeQty.
                    decimal exchangeRate = 0;

                    if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableTransactionLevelProductAttributes)
                        exchangeRate = item.ExchangeRate;
                    else
                        exchangeRate = item.FreeQty;

                    decimal eduCess = 0;
                    decimal eduCessRate = 0;

                    // For the VAT_5 and SOFTECH tax types the EdCess rate and amount come from the
                    // row's Cess values; for every other tax type they come from its EdCess
                    // values. GetProductsDataXElementRowWise uses the same rule.
                    if (item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT_5)) || (item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.SOFTECH))))
                    {
                        eduCessRate = item.CessRate;
                        eduCess = item.Cess;
                    }
                    else
                    {
                        eduCessRate = item.EdCessRate;
                        eduCess = item.EdCess;
                    }

                    // Besides the direct mappings, this variant sends BEDRate as 0 and BED from
                    // PRate, and ProjectId from CurrencyId. Narration2 comes from PartNo2 and
                    // Narration3 from ConsignmentNo. The customs and additional duty attributes
                    // come from RatioWithVAT, SalesRate, AddlCommissionRate and RatioWithoutVAT.
                    // Brand, Category and SubCategory ids are sent as AreaId, BeatId and RouteId.
                    // DueDate, Date2 and Date3 are today's local date as yyyy-MM-dd. The
                    // XAttribute constructor throws ArgumentNullException for a null value, so
                    // string properties such as Narration1 or LineInfo must not be null.
                    var productsDataElement = new XElement("ProductsData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", rowNo),
                                                        new XAttribute("PendingId", item.PendingId),
                                                        new XAttribute("ProductId", item.Product.Id),
                                                        new XAttribute("ContraAccountId", item.ContraAccount.Id),
                                                        new XAttribute("UnitId", item.Unit.Id),
                                                        new XAttribute("Qty", item.Qty),
                                                        new XAttribute("CF", item.CF),
                                                        new XAttribute("FreeUnitId", item.FreeUnit.Id),
                                                        new XAttribute("FreeCF", item.FreeCF),
                                                        new XAttribute("FreeQty", exchangeRate),
                                                        new XAttribute("MRP", item.MRP),
                                                        new XAttribute("MRPAmount", item.MRPAmount),
                                                        new XAttribute("Rate", item.Rate),
                                                        new XAttribute("Gross", item.Gross),
                                                        new XAttribute("DiscRate", item.DiscRate),
                                                        new XAttribute("Disc", item.Disc),
                                                        new XAttribute("AddlDiscRate", item.AddlDiscRate),
                                                        new XAttribute("AddlDisc", item.AddlDisc),
                                                        new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                                                        new XAttribute("AssVal", item.AssVal),
                                                        new XAttribute("ServiceTaxRate", item.STRate),
                                                        new XAttribute("ServiceTax", item.ST),

                                                        new XAttribute("BEDRate", 0m),
                                                        new XAttribute("BED", item.PRate),
                                                         new XAttribute("EdCessRate", eduCessRate),
                                                        new XAttribute("EdCess", eduCess),
                                                        new XAttribute("SHEdCessRate", item.SHEdCessRate),
                                                        new XAttribute("SHEdCess", item.SHEdCess),

                                                        new XAttribute("CSTRate", item.CSTRate),
                                                        new XAttribute("CST", item.CST),

                                                        new XAttribute("VATRate", item.VATRate),
                                                        new XAttribute("VAT", item.VAT),

                                                        new XAttribute("Net", item.Net),

                                                        new XAttribute("LocationId", _headerData.Location.Id),
                                                        new XAttribute("WarehouseId", 0),
                                                        new XAttribute("AgentId", _headerData.Agent.Id),
                                                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                        new XAttribute("ExecutiveId", item.Executive.Id),
                                                        new XAttribute("DepartmentId", 0),
                                                        new XAttribute("DivisionId", 0),
                                                        new XAttribute("ProjectId", item.CurrencyId),
                                                        new XAttribute("ProfitCentreId", 0),
                                                        new XAttribute("CostCentreId", 0),

                                                        new XAttribute("BinId", _headerData.StorageBin.Id),
                                                        new XAttribute("AreaId", item.Brand.Id),
                                                        new XAttribute("BeatId", item.Category.Id),
                                                        new XAttribute("RouteId", item.SubCategory.Id),
                                                        
                                                        new XAttribute("LineInfo", item.LineInfo),

                                                        new XAttribute("SizeId", item.Size.Id),
                                                        new XAttribute("ColorId", item.Color.Id),
                                                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("Narration1", item.Narration1),
                                                        new XAttribute("Narration2", item.PartNo2),
                                                        new XAttribute("Narration3", item.ConsignmentNo),
                                                        new XAttribute("Narration4", item.Narration4),
                                                        new XAttribute("Narration5", item.Narration5),
                                                        new XAttribute("Date1", item.ExpiryDateAsString),
                                                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("CustomsDutyRate", item.RatioWithVAT),
                                                        new XAttribute("CustomsDuty", item.SalesRate),
                                                        new XAttribute("AddlDutyRate", item.AddlCommissionRate),
                                                        new XAttribute("AddlDuty", item.RatioWithoutVAT),
                                                        new XAttribute("TypeId", item.Type.Id),
                                                        new XAttribute("SubTypeId", item.SubType.Id),
                                                        new XAttribute("StyleId", item.Style.Id),
                                                        new XAttribute("VariantId", item.Variant.Id),
                                                        new XAttribute("MarginRate", item.MarginPercentage),
                                                        new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                                        new XAttribute("RackId", item.Rack.Id),
                                                        new XAttribute("StyleNo", item.StyleNo),
                                                        new XAttribute("UPLUG", item.UPLUG)
                    );
                    // Children keep the order of _bodyDataSource, so RNo increases along the
                    // element list.
                    productsDataXElement.Add(productsDataElement);
                }
            }
            // Returns an empty "Products" element when the source has fewer than two rows.
            return productsDataXElement;
        }

        /// <summary>
        /// Builds the same "Products" shape as the proforma variant, but emits only rows with a
        /// positive Qty and maps some attributes differently. BEDRate comes from MinRate with BED
        /// 0, DivisionId from the header, and CostCentreId from IsUnique. Date2 comes from the
        /// row's delivery date, CustomsDutyRate and CustomsDuty from MaxRate and NLC, and AddlDuty
        /// is 0. FreeQty always comes from the row's FreeQty, with no option check.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            var productsDataXElement = new XElement("Products");

            int rowNo = 0;
            foreach (var item in _bodyDataSource)
            {

                // Here rowNo counts only emitted rows, so this test caps the number of emitted
                // rows at Count - 1 rather than skipping a fixed position. With 4 rows whose Qty
                // is 0, 5, 2, 7, the first is skipped by the Qty test and the other three become
                // RNo 1, 2 and 3, since 2 is still below 3. With Qty 5, 2, 7, 9, the first three
                // become RNo 1 to 3, and the fourth is dropped because 3 is not below 3.
                if (rowNo < _bodyDataSource.Count - 1)
                {
                    // Rows with zero or negative quantity are neither emitted nor renumbered, so
                    // their RNo keeps whatever value it had before this call.
                    if (item.Qty > 0)
                    {
                        rowNo += 1;
                        // Only emitted rows are renumbered, so after this call the grid's RNo
                        // values match the XML for those rows only.
                        item.RNo = rowNo;

                        // The cess pair is chosen by tax type with the same rule as the proforma
                        // builder.
                        decimal eduCess = 0;
                        decimal eduCessRate = 0;

                        if (item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VAT_5)) || (item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.SOFTECH))))
                        {
                            eduCessRate = item.CessRate;
                            eduCess = item.Cess;
                        }
                        else
                        {
                            eduCessRate = item.EdCessRate;
                            eduCess = item.EdCess;
                        }

                        // Date2 comes from the row's DeliveryDateAsyyyyMMdd, while DueDate and
                        // Date3 use today's local date as yyyy-MM-dd. As in the proforma variant,
                        // a null string property makes the XAttribute constructor throw, and a
                        // null reference object such as Size or Rack fails when its Id is read.
                        var productsDataElement = new XElement("ProductsData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("RNo", rowNo),
                                                            new XAttribute("PendingId", item.PendingId),
                                                            new XAttribute("ProductId", item.Product.Id),
                                                            new XAttribute("ContraAccountId", item.ContraAccount.Id),
                                                            new XAttribute("UnitId", item.Unit.Id),
                                                            new XAttribute("Qty", item.Qty),
                                                            new XAttribute("CF", item.CF),
                                                            new XAttribute("FreeUnitId", item.FreeUnit.Id),
                                                            new XAttribute("FreeCF", item.FreeCF),
                                                            new XAttribute("FreeQty", item.FreeQty),
                                                            new XAttribute("MRP", item.MRP),
                                                            new XAttribute("MRPAmount", item.MRPAmount),
                                                            new XAttribute("Rate", item.Rate),
                                                            new XAttribute("Gross", item.Gross),
                                                            new XAttribute("DiscRate", item.DiscRate),
                                                            new XAttribute("Disc", item.Disc),
                                                            new XAttribute("AddlDiscRate", item.AddlDiscRate),
                                                            new XAttribute("AddlDisc", item.AddlDisc),
                                                            new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                                                            new XAttribute("AssVal", item.AssVal),
                                                            new XAttribute("ServiceTaxRate", item.STRate),
                                                            new XAttribute("ServiceTax", item.ST),

                                                            new XAttribute("BEDRate", item.MinRate),
                                                            new XAttribute("BED", 0.00),
                                                             new XAttribute("EdCessRate", eduCessRate),
                                                            new XAttribute("EdCess", eduCess),
                                                            new XAttribute("SHEdCessRate", item.SHEdCessRate),
                                                            new XAttribute("SHEdCess", item.SHEdCess),

                                                            new XAttribute("CSTRate", item.CSTRate),
                                                            new XAttribute("CST", item.CST),

                                                            new XAttribute("VATRate", item.VATRate),
                                                            new XAttribute("VAT", item.VAT),

                                                            new XAttribute("Net", item.Net),

                                                            new XAttribute("LocationId", _headerData.Location.Id),
                                                            new XAttribute("WarehouseId", 0),
                                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                            new XAttribute("ExecutiveId", item.Executive.Id),
                                                            new XAttribute("DepartmentId", 0),
                                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                                            new XAttribute("ProjectId", 0),
                                                            new XAttribute("ProfitCentreId", 0),
                                                            new XAttribute("CostCentreId", item.IsUnique),

                                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                                            new XAttribute("AreaId", item.Brand.Id),
                                                            new XAttribute("BeatId", item.Category.Id),
                                                            new XAttribute("RouteId", item.SubCategory.Id),
                                                            
                                                            new XAttribute("LineInfo", item.LineInfo),

                                                            new XAttribute("SizeId", item.Size.Id),
                                                            new XAttribute("ColorId", item.Color.Id),
                                                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("Narration1", item.Narration1),
                                                            new XAttribute("Narration2", item.PartNo2),
                                                            new XAttribute("Narration3", item.ConsignmentNo),
                                                            new XAttribute("Narration4", item.Narration4),
                                                            new XAttribute("Narration5", item.Narration5),
                                                            new XAttribute("Date1", item.ExpiryDateAsString),
                                                            new XAttribute("Date2", item.DeliveryDateAsyyyyMMdd),
                                                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                            new XAttribute("CustomsDutyRate", item.MaxRate),
                                                            new XAttribute("CustomsDuty", item.NLC),
                                                            new XAttribute("AddlDutyRate", item.AddlCommissionRate),
                                                            new XAttribute("AddlDuty", 0m),
                                                            new XAttribute("TypeId", item.Type.Id),
                                                            new XAttribute("SubTypeId", item.SubType.Id),
                                                            new XAttribute("StyleId", item.Style.Id),
                                                            new XAttribute("VariantId", item.Variant.Id),
                                                            new XAttribute("MarginRate", item.MarginPercentage),
                                                            new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                                            new XAttribute("RackId", item.Rack.Id),
                                                            new XAttribute("StyleNo", item.StyleNo),
                                                            new XAttribute("UPLUG", item.UPLUG)
                        );
                        // Children are added in source order, skipping zero-quantity rows and any
                        // rows past the cap.
                        productsDataXElement.Add(productsDataElement);
                    }
                }
            }
            // Returns an empty "Products" element when no row has a positive quantity or the
            // source has fewer than two rows.
            return productsDataXElement;
        }



    }
}
