/*
 * Builds XML trees from the voucher's body rows in _bodyDataSource so they can be passed on as one
 * Products or DefineInventoryLevel element. Each method walks the rows in enumeration order and
 * keeps only the rows its own test allows. Each kept row gets a running number that is written
 * both to the XML and back into entry.RNo. Each kept row becomes one child element whose
 * attributes come from the row, from _headerData, and from _menuItemId and _transId. The three
 * product variants differ in which rows they keep, where the cess values, location, bin and due
 * date come from, and which extra fields they carry. Because RNo is overwritten on the shared row
 * objects, calling one method after another leaves the numbering of the last call on the rows.
 */
using TalleTor;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Emits every row except the last. The counter i only grows when a row is taken, so with
        /// Count = 4 rows 1 to 3 pass (0&lt;3, 1&lt;3, 2&lt;3), and at the fourth row 3&lt;3 fails.
        /// With Count = 1, or with an empty source where Count - 1 is -1, no row passes. The result
        /// is then a bare Products element. The skipped row's RNo is left as it was.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPRARS()
       {
           // Root element that collects one ProductsData child per kept row. It is returned even
           // when nothing is added.
           XElement productsXEle = new XElement("Products");
           
               int i = 0;
               foreach (var entry in _bodyDataSource)
               {
                   if (i < _bodyDataSource.Count - 1)
                   {
                       // Incremented before use, so numbering starts at 1 and has no gaps among
                       // the rows that are emitted.
                       i += 1;
                       // Side effect on the row object itself. Callers that read RNo later see
                       // this numbering, not the one from any earlier call.
                       entry.RNo = i;
                       // Both locals start at zero and are always overwritten by one of the two
                       // branches below.
                       decimal CessAmt = new decimal();
                       decimal CessRate = new decimal();

                       // For the two VAT local CST15 tax types the row's CessRate and Cess are
                       // used; for every other tax type its EdCessRate and EdCess are used. Either
                       // way the chosen pair is written under the EdCessRate and EdCess attribute
                       // names. For example, a row with one of those tax types, CessRate 1 and
                       // Cess 2.5 is written as EdCessRate="1" EdCess="2.5".
                       if ((entry.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VATLocalCurrentCST15)) || entry.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VATLocalPreviousCST15))))
                       {
                           CessRate = entry.CessRate;
                           CessAmt = entry.Cess;
                       }
                       else
                       {
                           CessRate = entry.EdCessRate;
                           CessAmt = entry.EdCess;
                       }


                       // Per-row fields include LocationId from the row's TransferedLocation,
                       // BinId from its StorageBin and DueDate from DueDateAsString. AgentId and
                       // TransporterId come from the header, so they are the same on every row.
                       // Free quantity, additional discount, BED, duties and most dimension ids
                       // are written as fixed zeros, and Narration2 to Narration5 as empty
                       // strings. Date1 to Date3 are the local date at the moment each element is
                       // built, formatted as yyyy-MM-dd.
                       XElement productsDataXEle = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i), new XAttribute("PendingId", entry.PendingId), new XAttribute("ProductId", entry.Product.Id), new XAttribute("ContraAccountId", entry.ContraAccount.Id), new XAttribute("UnitId", entry.Unit.Id), new XAttribute("Qty", entry.Qty), new XAttribute("CF", entry.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeQty", 0), new XAttribute("FreeCF", 0),
                           new XAttribute("MRP", entry.MRP)
                           , new XAttribute("MRPAmount", entry.MRPAmount)
                           , new XAttribute("Rate", entry.Rate)
                           , new XAttribute("Gross", entry.Gross), 
                           new XAttribute("DiscRate", entry.DiscRate)
                           , new XAttribute("Disc", entry.Disc)
                           , new XAttribute("AddlDiscRate", 0)
                           , new XAttribute("AddlDisc", 0),
                           new XAttribute("GrossMinusDisc", entry.GrossMinusDisc),
                           new XAttribute("AssVal", entry.AssVal),
                           new XAttribute("ServiceTaxRate", entry.STRate),
                           new XAttribute("ServiceTax", entry.ST),
                           new XAttribute("BEDRate", 0),
                           new XAttribute("BED", 0),
                           new XAttribute("EdCessRate", CessRate),
                           new XAttribute("EdCess", CessAmt),
                           new XAttribute("SHEdCessRate", entry.SHEdCessRate),
                           new XAttribute("SHEdCess", entry.SHEdCess),
                           new XAttribute("CSTRate", entry.CSTRate),
                           new XAttribute("CST", entry.CST),
                           new XAttribute("VATRate", entry.VATRate),
                           new XAttribute("VAT", entry.VAT), 
                           new XAttribute("Net", entry.Net),
                           new XAttribute("LocationId", entry.TransferedLocation.Id),
                           new XAttribute("WarehouseId", 0),
                           new XAttribute("AgentId", _headerData.Agent.Id),
                           new XAttribute("TransporterId", _headerData.Transporter.Id),
                           new XAttribute("ExecutiveId", entry.Executive.Id),
                           new XAttribute("DepartmentId", 0),
                           new XAttribute("DivisionId", 0),
                           new XAttribute("ProjectId", 0),
                           new XAttribute("ProfitCentreId", 0),
                           new XAttribute("CostCentreId", 0),
                           new XAttribute("BinId", entry.StorageBin.Id),
                           new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                           new XAttribute("RouteId", 0),
                           new XAttribute("LineInfo", entry.LineInfo),
                           new XAttribute("SizeId", entry.Size.Id),
                           new XAttribute("DueDate", entry.DueDateAsString),
                           new XAttribute("ColorId", entry.Color.Id),
                           new XAttribute("Narration1", entry.Narration1),
                           new XAttribute("Narration2", string.Empty),
                           new XAttribute("Narration3", string.Empty),
                           new XAttribute("Narration4", string.Empty), 
                           new XAttribute("Narration5", string.Empty),
                           new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("CustomsDutyRate", decimal.Zero), new XAttribute("CustomsDuty", decimal.Zero), new XAttribute("AddlDutyRate", decimal.Zero), new XAttribute("AddlDuty", decimal.Zero), new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", decimal.Zero), new XAttribute("SDiscRate", decimal.Zero), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));

                       // Added in the order the rows were enumerated, so document order matches
                       // RNo order.
                       productsXEle.Add(productsDataXEle);
                   }
               }

           
           // Holds only the rows that passed the count test above.
           return productsXEle;
       }

        /// <summary>
        /// Emits every row. i is raised once per element inside the foreach, so before the
        /// increment it runs from 0 to Count - 1 and the test against Count always holds. The RNo
        /// values therefore run from 1 to Count in enumeration order.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForRSRB()
        {
            XElement productsXEle = new XElement("Products");

            int i = 0;
            foreach (var entry in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i += 1;
                    entry.RNo = i;

                    // Unlike the other two product builders, there is no tax-type switch:
                    // EdCessRate and EdCess always carry the row's own EdCess fields. BinId comes
                    // from the row's TransitBin instead of StorageBin. LocationId still comes from
                    // the row's TransferedLocation.
                    XElement productsDataXEle = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i), new XAttribute("PendingId", entry.PendingId), new XAttribute("ProductId", entry.Product.Id), new XAttribute("ContraAccountId", entry.ContraAccount.Id), new XAttribute("UnitId", entry.Unit.Id), new XAttribute("Qty", entry.Qty), new XAttribute("CF", entry.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeQty", 0), new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", entry.MRP)
                        , new XAttribute("MRPAmount", entry.MRPAmount)
                        , new XAttribute("Rate", entry.Rate)
                        , new XAttribute("Gross", entry.Gross),
                        new XAttribute("DiscRate", entry.DiscRate)
                        , new XAttribute("Disc", entry.Disc)
                        , new XAttribute("AddlDiscRate", 0)
                        , new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", entry.GrossMinusDisc),
                        new XAttribute("AssVal", entry.AssVal),
                        new XAttribute("ServiceTaxRate", entry.STRate),
                        new XAttribute("ServiceTax", entry.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", entry.EdCessRate),
                        new XAttribute("EdCess", entry.EdCess),
                        new XAttribute("SHEdCessRate", entry.SHEdCessRate),
                        new XAttribute("SHEdCess", entry.SHEdCess),
                        new XAttribute("CSTRate", entry.CSTRate),
                        new XAttribute("CST", entry.CST),
                        new XAttribute("VATRate", entry.VATRate),
                        new XAttribute("VAT", entry.VAT),
                        new XAttribute("Net", entry.Net),
                        new XAttribute("LocationId", entry.TransferedLocation.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", entry.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", entry.TransitBin.Id),
                        new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", entry.LineInfo),
                        new XAttribute("SizeId", entry.Size.Id),
                        new XAttribute("DueDate", entry.DueDateAsString),
                        new XAttribute("ColorId", entry.Color.Id),
                        new XAttribute("Narration1", entry.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("CustomsDutyRate", decimal.Zero), new XAttribute("CustomsDuty", decimal.Zero), new XAttribute("AddlDutyRate", decimal.Zero), new XAttribute("AddlDuty", decimal.Zero), new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", decimal.Zero), new XAttribute("SDiscRate", decimal.Zero), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));

                    // An empty source gives a Products element with no children.
                    productsXEle.Add(productsDataXEle);
                }
            }
            return productsXEle;
        }

        /// <summary>
        /// Keeps only rows with a product id above zero and a non-zero quantity, so a negative Qty
        /// is still emitted. RNo counts kept rows only. For example, rows with product ids 5, 0 and
        /// 7, all with Qty 1, get RNo 1 and 2. The middle row keeps whatever RNo it had before.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOC()
        {
            XElement productsXEle = new XElement("Products");

            int i = 0;
            foreach (var entry in _bodyDataSource)
            {
                // Both conditions must hold. A row with a product but Qty 0, or with Qty set but
                // product id 0, is skipped and does not advance i.
                if(entry.Product.Id > 0 && entry.Qty != 0)
                {
                    i += 1;
                    entry.RNo = i;
                    decimal CessAmt = new decimal();
                    decimal CessRate = new decimal();

                    // Same cess choice as in the first builder: the two VAT local CST15 tax types
                    // use CessRate and Cess, and all others use EdCessRate and EdCess.
                    if ((entry.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VATLocalCurrentCST15)) || entry.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.VATLocalPreviousCST15))))
                    {
                        CessRate = entry.CessRate;
                        CessAmt = entry.Cess;
                    }
                    else
                    {
                        CessRate = entry.EdCessRate;
                        CessAmt = entry.EdCess;
                    }


                    // LocationId and BinId here come from the header's Location and StorageBin, so
                    // every row carries the same values. RouteId carries the row's Reason id.
                    // DueDate is taken from PendingVDateAsString rather than DueDateAsString.
                    // Narration4 and Narration5 come from the row instead of being empty.
                    XElement productsDataXEle = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i), new XAttribute("PendingId", entry.PendingId), new XAttribute("ProductId", entry.Product.Id), new XAttribute("ContraAccountId", entry.ContraAccount.Id), new XAttribute("UnitId", entry.Unit.Id), new XAttribute("Qty", entry.Qty), new XAttribute("CF", entry.CF), new XAttribute("FreeUnitId", 0), new XAttribute("FreeQty", 0), new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", entry.MRP)
                        , new XAttribute("MRPAmount", entry.MRPAmount)
                        , new XAttribute("Rate", entry.Rate)
                        , new XAttribute("Gross", entry.Gross),
                        new XAttribute("DiscRate", entry.DiscRate)
                        , new XAttribute("Disc", entry.Disc)
                        , new XAttribute("AddlDiscRate", 0)
                        , new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", entry.GrossMinusDisc),
                        new XAttribute("AssVal", entry.AssVal),
                        new XAttribute("ServiceTaxRate", entry.STRate),
                        new XAttribute("ServiceTax", entry.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", 0),
                        new XAttribute("EdCessRate", CessRate),
                        new XAttribute("EdCess", CessAmt),
                        new XAttribute("SHEdCessRate", entry.SHEdCessRate),
                        new XAttribute("SHEdCess", entry.SHEdCess),
                        new XAttribute("CSTRate", entry.CSTRate),
                        new XAttribute("CST", entry.CST),
                        new XAttribute("VATRate", entry.VATRate),
                        new XAttribute("VAT", entry.VAT),
                        new XAttribute("Net", entry.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", entry.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0), new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", entry.Reason.Id),
                        new XAttribute("LineInfo", entry.LineInfo),
                        new XAttribute("SizeId", entry.Size.Id),
                        new XAttribute("DueDate", entry.PendingVDateAsString),
                        new XAttribute("ColorId", entry.Color.Id),
                        new XAttribute("Narration1", entry.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", entry.Narration4),
                        new XAttribute("Narration5", entry.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("CustomsDutyRate", decimal.Zero), new XAttribute("CustomsDuty", decimal.Zero), new XAttribute("AddlDutyRate", decimal.Zero), new XAttribute("AddlDuty", decimal.Zero), new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0), new XAttribute("MarginRate", decimal.Zero), new XAttribute("SDiscRate", decimal.Zero), new XAttribute("RackId", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("UPLUG", 0));

                    // Rows filtered out above leave no element behind, so the child count equals
                    // the final value of i.
                    productsXEle.Add(productsDataXEle);
                }
            }
            return productsXEle;
        }

        /// <summary>
        /// Builds the inventory-level tree, keeping only rows whose ReOrderLevel is above zero;
        /// rows with zero or a negative level are skipped and keep their old RNo. BranchId and
        /// EffectiveDate come from the header and are the same on every element. Each element
        /// carries the row's min and max levels, average sales per day, the computed and entered
        /// reorder levels, executive and line info.
        /// </summary>
        public XElement GetDefineInventoryLevelDataXElemeny()
        {
            XElement productsXEle = new XElement("DefineInventoryLevel");

            int i = 0;
            foreach (var entry in _bodyDataSource)
            {
                // The only test is on ReOrderLevel. A row with MinLevel or MaxLevel set but
                // ReOrderLevel at zero produces no element.
                if (entry.ReOrderLevel > 0)
                {
                    i += 1;
                    entry.RNo = i;
                    XElement productsDataXEle = new XElement("DefineInventoryLevelData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", i), new XAttribute("BranchId", _headerData.Branch.Id), new XAttribute("ProductId", entry.Product.Id), new XAttribute("EffectiveDate", _headerData.EffectiveFromAsString), new XAttribute("MinLevel", entry.MinLevel),new XAttribute("MaxLevel", entry.MaxLevel),new XAttribute("AvgSalesPerDay", entry.AvgSalesPerDay), new XAttribute("ComputerReOrderLevel", entry.ComputerReOrderLevel), new XAttribute("ReOrderLevel", entry.ReOrderLevel), new XAttribute("ExecutiveId", entry.Executive.Id), new XAttribute("LineInfo",entry.LineInfo));

                    productsXEle.Add(productsDataXEle);
                }
            }
            // A DefineInventoryLevel element with no children when no row has a positive reorder
            // level.
            return productsXEle;
        }
    }
}
