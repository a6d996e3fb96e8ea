/*
 * Serializes the voucher's line rows in _bodyDataSource into a "Products" XElement, with one
 * "ProductsData" child per written row. Each child holds per-row quantities, amounts and tax
 * figures, plus header-level ids taken from _headerData. All three builders share one loop shape:
 * a counter caps the rows written at one fewer than the collection size, each written row gets its
 * RNo set on the row object itself, and a tax-type check picks which cess pair fills the EdCess
 * slots. The editMode builders can keep existing row numbers and continue new ones from _maxRNo,
 * while the parameterless one writes only rows with positive quantity and renumbers them from 1.
 * The builders differ in which bin id and which row properties fill several generic attribute
 * slots, and only the first reshapes expiry dates.
 */
using System;
using System.Xml.Linq;
using TalleTor.Constants;
using System.Xml.XPath;
using Newtonsoft.Json;
using TalleTor;
using System.Windows;
using System.Windows.Threading;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds the row XML for the voucher. As a side effect it rewrites each written row's RNo
        /// and ExpiryDate, so code reading those properties afterwards sees the values that went
        /// into the XML.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            XElement productsXMLData = new XElement("Products");
            // rNo counts visited rows and doubles as the sequential row number whenever existing
            // numbers are not kept.
            int rNo = 0;
            // New numbers in RMA edit mode continue after _maxRNo: with _maxRNo at 7, the first
            // two unnumbered rows become 8 and 9.
            int localRNo = _maxRNo;
            foreach (var pData in _bodyDataSource)
            {
                // rNo is incremented once per visited row, so this guard writes only the first
                // Count - 1 rows. With three rows, rNo goes 0 to 1, then 1 to 2, then 2 < 2 fails
                // and the third row is left out.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // In edit mode with RMA enabled, rows already carrying an RNo keep it. Only
                    // rows with RNo 0 receive a number. In every other case rows are renumbered 1,
                    // 2, 3 in collection order, overwriting any previous number.
                    if (editMode && TalleTor.Constants.LoginUserOptions.EnableRMA)
                    {
                        if (pData.RNo == 0)
                        {
                            // localRNo is shared across the loop, so each unnumbered row gets the
                            // next value and no two of them collide.
                            localRNo++;
                            pData.RNo = localRNo;
                        }
                    }
                    else
                    {
                        pData.RNo = rNo;
                    }
                    decimal cess = 0;
                    decimal cessRate = 0;
                    // TNTax and TNTaxMAT rows take their cess from CessRate and Cess; every other
                    // tax type uses EdCessRate and EdCess. The chosen pair is written to the
                    // EdCessRate and EdCess attributes below.
                    if (pData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TNTax)) || pData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TNTaxMAT)))
                    {
                        cessRate = pData.CessRate;
                        cess = pData.Cess;
                    }
                    else
                    {
                        cessRate = pData.EdCessRate;
                        cess = pData.EdCess;
                    }

                    // The expiry is reduced to month and year and then parsed back, which drops
                    // the day. Convert.ToDateTime reads this string using the current culture.
                    string s = pData.ExpiryDate.ToString("MM-yyyy");
                    DateTime dtExpiryDate = Convert.ToDateTime(s);
                    // A row whose month-year string is exactly "01-1800" is pinned to the parsed
                    // "01-01-1800" instead of being moved to the end of its month.
                    if (s == "01-1800")
                    {
                        pData.ExpiryDate = Convert.ToDateTime("01-01-1800");
                    }
                    else
                    {
                        // Other expiries move to the last day of their month: take the first of
                        // the month, add one month, then subtract one day. A day-12 expiry in a
                        // 31-day month becomes day 31, and February lands on day 28 or 29 by the
                        // calendar.
                        var newDate = new DateTime(dtExpiryDate.Year, dtExpiryDate.Month, 1);
                        pData.ExpiryDate = newDate.AddMonths(1).AddDays(-1);
                    }
                    // Several slots carry row values under unrelated attribute names: ProjectId
                    // holds IsFQ, ProfitCentreId holds ManualBarcode, CostCentreId holds IsUnique,
                    // AreaId, BeatId and RouteId hold the brand, category and subcategory ids,
                    // Narration2 holds PartNo2, Narration3 holds ConsignmentNo, CustomsDuty holds
                    // NLC and AddlDutyRate holds PAVPQty. LocationId, AgentId, TransporterId and
                    // BinId come from the header, so every row repeats them.
                    XElement productsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", pData.RNo),
                        new XAttribute("PendingId", pData.PendingId),
                        new XAttribute("ProductId", pData.Product.Id),
                        new XAttribute("ContraAccountId", pData.ContraAccount.Id),
                        new XAttribute("UnitId", pData.Unit.Id),
                        new XAttribute("Qty", pData.Qty),
                        new XAttribute("CF", pData.CF),
                        new XAttribute("FreeUnitId", pData.FreeUnit.Id),
                        new XAttribute("FreeQty", pData.FreeQty),
                        new XAttribute("FreeCF", pData.FreeCF),
                        new XAttribute("MRP", pData.MRP),
                        new XAttribute("MRPAmount", pData.MRPAmount),
                        new XAttribute("Rate", pData.Rate),
                        new XAttribute("Gross", pData.Gross),
                        new XAttribute("DiscRate", pData.DiscRate),
                        new XAttribute("Disc", pData.Disc),
                        new XAttribute("AddlDiscRate", pData.AddlDiscRate),
                        new XAttribute("AddlDisc", pData.AddlDisc),
                        new XAttribute("GrossMinusDisc", pData.GrossMinusDisc),
                        new XAttribute("AssVal", pData.AssVal),
                        new XAttribute("ServiceTaxRate", pData.STRate),
                        new XAttribute("ServiceTax", pData.ST),
                        new XAttribute("BEDRate", pData.BEDRate),
                        new XAttribute("BED", pData.BED),
                        new XAttribute("EdCessRate", cessRate),
                        new XAttribute("EdCess", cess),
                        new XAttribute("SHEdCessRate", pData.SHEdCessRate),
                        new XAttribute("SHEdCess", pData.SHEdCess),
                        new XAttribute("CSTRate", pData.CSTRate),
                        new XAttribute("CST", pData.CST),
                        new XAttribute("VATRate", pData.VATRate),
                        new XAttribute("VAT", pData.VAT),
                        new XAttribute("Net", pData.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", pData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", pData.IsFQ),
                        new XAttribute("ProfitCentreId", pData.ManualBarcode),
                        new XAttribute("CostCentreId", pData.IsUnique),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", pData.Brand.Id),
                        new XAttribute("BeatId", pData.Category.Id),
                        new XAttribute("RouteId", pData.SubCategory.Id),
                        new XAttribute("LineInfo", pData.LineInfo),
                        new XAttribute("SizeId", pData.Size.Id),
                        new XAttribute("DueDate", pData.DueDateAsString),
                        new XAttribute("ColorId", pData.Color.Id),
                        new XAttribute("Narration1", pData.Narration1),
                        new XAttribute("Narration2", pData.PartNo2),
                        new XAttribute("Narration3", pData.ConsignmentNo),
                        new XAttribute("Narration4", pData.Narration4),
                        new XAttribute("Narration5", pData.Narration5),
                        new XAttribute("Date1", pData.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.00M),
                        new XAttribute("CustomsDuty", pData.NLC),
                        new XAttribute("AddlDutyRate", pData.PAVPQty),
                        new XAttribute("AddlDuty", 0.00M),
                        new XAttribute("TypeId", pData.Type.Id),
                        new XAttribute("SubTypeId", pData.SubType.Id),
                        new XAttribute("StyleId", pData.Style.Id),
                        new XAttribute("VariantId", pData.Variant.Id),
                        new XAttribute("MarginRate", pData.MarginPercentage),
                        new XAttribute("SDiscRate", pData.SaleDiscPercentage),
                        new XAttribute("RackId", pData.Rack.Id),
                        new XAttribute("StyleNo", pData.StyleNo),
                        new XAttribute("UPLUG", 0)
                        );
                    // Children are appended in collection order, so outside RMA edit mode the RNo
                    // attributes run 1, 2, 3 down the element.
                    productsXMLData.Add(productsData);
                }
            }
            // With zero or one row in the source, no row passes the guard and an empty Products
            // element is returned.
            return productsXMLData;
        }

        /// <summary>
        /// Performs the same serialization as the editMode builder above, with three differences:
        /// the expiry date is left untouched, BinId comes from the header's AcceptedBin instead of
        /// StorageBin, and CustomsDuty is written as zero instead of NLC. Row numbering and the RMA
        /// edit-mode rules are identical.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForMaterialReceipts(bool editMode)
        {
            XElement productsXMLData = new XElement("Products");
            int rNo = 0;
            int localRNo = _maxRNo;
            foreach (var pData in _bodyDataSource)
            {
                // The same Count - 1 cap applies here, so the last row in the collection is never
                // written.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // In RMA edit mode, existing numbers are kept and only RNo 0 rows continue
                    // from _maxRNo; otherwise rows are renumbered from 1.
                    if (editMode && LoginUserOptions.EnableRMA)
                    {
                        if (pData.RNo == 0)
                        {
                            localRNo++;
                            pData.RNo = localRNo;
                        }
                    }
                    else
                    {
                        pData.RNo = rNo;
                    }
                    decimal cess = 0;
                    decimal cessRate = 0;
                    // The same cess selection applies: TNTax and TNTaxMAT use CessRate and Cess,
                    // all other tax types use EdCessRate and EdCess.
                    if (pData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TNTax)) || pData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TNTaxMAT)))
                    {
                        cessRate = pData.CessRate;
                        cess = pData.Cess;
                    }
                    else
                    {
                        cessRate = pData.EdCessRate;
                        cess = pData.EdCess;
                    }
                    // Date1 takes ExpiryDateAsString as it stands, because this builder does not
                    // normalize the expiry first.
                    XElement productsData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", pData.RNo),
                        new XAttribute("PendingId", pData.PendingId),
                        new XAttribute("ProductId", pData.Product.Id),
                        new XAttribute("ContraAccountId", pData.ContraAccount.Id),
                        new XAttribute("UnitId", pData.Unit.Id),
                        new XAttribute("Qty", pData.Qty),
                        new XAttribute("CF", pData.CF),
                        new XAttribute("FreeUnitId", pData.FreeUnit.Id),
                        new XAttribute("FreeQty", pData.FreeQty),
                        new XAttribute("FreeCF", pData.FreeCF),
                        new XAttribute("MRP", pData.MRP),
                        new XAttribute("MRPAmount", pData.MRPAmount),
                        new XAttribute("Rate", pData.Rate),
                        new XAttribute("Gross", pData.Gross),
                        new XAttribute("DiscRate", pData.DiscRate),
                        new XAttribute("Disc", pData.Disc),
                        new XAttribute("AddlDiscRate", pData.AddlDiscRate),
                        new XAttribute("AddlDisc", pData.AddlDisc),
                        new XAttribute("GrossMinusDisc", pData.GrossMinusDisc),
                        new XAttribute("AssVal", pData.AssVal),
                        new XAttribute("ServiceTaxRate", pData.STRate),
                        new XAttribute("ServiceTax", pData.ST),
                        new XAttribute("BEDRate", pData.BEDRate),
                        new XAttribute("BED", pData.BED),
                        new XAttribute("EdCessRate", cessRate),
                        new XAttribute("EdCess", cess),
                        new XAttribute("SHEdCessRate", pData.SHEdCessRate),
                        new XAttribute("SHEdCess", pData.SHEdCess),
                        new XAttribute("CSTRate", pData.CSTRate),
                        new XAttribute("CST", pData.CST),
                        new XAttribute("VATRate", pData.VATRate),
                        new XAttribute("VAT", pData.VAT),
                        new XAttribute("Net", pData.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", pData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", pData.IsFQ),
                        new XAttribute("ProfitCentreId", pData.ManualBarcode),
                        new XAttribute("CostCentreId", pData.IsUnique),
                        new XAttribute("BinId", _headerData.AcceptedBin.Id),
                        new XAttribute("AreaId", pData.Brand.Id),
                        new XAttribute("BeatId", pData.Category.Id),
                        new XAttribute("RouteId", pData.SubCategory.Id),
                        new XAttribute("LineInfo", pData.LineInfo),
                        new XAttribute("SizeId", pData.Size.Id),
                        new XAttribute("DueDate", pData.DueDateAsString),
                        new XAttribute("ColorId", pData.Color.Id),
                        new XAttribute("Narration1", pData.Narration1),
                        new XAttribute("Narration2", pData.PartNo2),
                        new XAttribute("Narration3", pData.ConsignmentNo),
                        new XAttribute("Narration4", pData.Narration4),
                        new XAttribute("Narration5", pData.Narration5),
                        new XAttribute("Date1", pData.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0.00M),
                        new XAttribute("CustomsDuty", 0.00M),
                        new XAttribute("AddlDutyRate", pData.PAVPQty),
                        new XAttribute("AddlDuty", 0.00M),
                        new XAttribute("TypeId", pData.Type.Id),
                        new XAttribute("SubTypeId", pData.SubType.Id),
                        new XAttribute("StyleId", pData.Style.Id),
                        new XAttribute("VariantId", pData.Variant.Id),
                        new XAttribute("MarginRate", pData.MarginPercentage),
                        new XAttribute("SDiscRate", pData.SaleDiscPercentage),
                        new XAttribute("RackId", pData.Rack.Id),
                        new XAttribute("StyleNo", pData.StyleNo),
                        new XAttribute("UPLUG", 0)
                        );
                    // Rows are appended in the order they appear in _bodyDataSource.
                    productsXMLData.Add(productsData);
                }
            }
            // An empty Products element comes back when the source holds fewer than two rows.
            return productsXMLData;
        }

        /// <summary>
        /// Writes only rows with positive Qty and numbers them 1, 2, 3 among those rows, ignoring
        /// any existing RNo and _maxRNo. Unlike the editMode builders, it never keeps previously
        /// assigned row numbers.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsXMLData = new XElement("Products");
            int rNo = 0;
            foreach (var pData in _bodyDataSource)
            {
                // rNo only grows for rows that are written, so this guard caps the output at Count
                // - 1 rows rather than always dropping the last row. With quantities 0, 5, 5, the
                // first row is skipped, the second becomes RNo 1, and the third passes at 1 < 2
                // and becomes RNo 2.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    // Rows with zero or negative quantity are skipped without consuming a row
                    // number, so the written numbers have no gaps.
                    if (pData.Qty > 0)
                    {
                        rNo++;
                        // The number is stored back on the row and is also written directly as the
                        // RNo attribute below.
                        pData.RNo = rNo;
                      
                        decimal cess = 0;
                        decimal cessRate = 0;
                        // TNTax and TNTaxMAT rows use CessRate and Cess; all other tax types fall
                        // back to EdCessRate and EdCess.
                        if (pData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TNTax)) || pData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.TNTaxMAT)))
                        {
                            cessRate = pData.CessRate;
                            cess = pData.Cess;
                        }
                        else
                        {
                            cessRate = pData.EdCessRate;
                            cess = pData.EdCess;
                        }
                        // This layout differs from the editMode builders in several slots.
                        // DivisionId carries NewProduct, ProjectId is zero, CustomsDutyRate and
                        // AddlDutyRate carry RatioWithVAT and RatioWithoutVAT, AddlDuty carries
                        // SalesRate, and UPLUG takes the row's own value. BinId comes from
                        // StorageBin, as in the first builder.
                        XElement productsData = new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rNo),
                            new XAttribute("PendingId", pData.PendingId),
                            new XAttribute("ProductId", pData.Product.Id),
                            new XAttribute("ContraAccountId", pData.ContraAccount.Id),
                            new XAttribute("UnitId", pData.Unit.Id),
                            new XAttribute("Qty", pData.Qty),
                            new XAttribute("CF", pData.CF),
                            new XAttribute("FreeUnitId", pData.FreeUnit.Id),
                            new XAttribute("FreeQty", pData.FreeQty),
                            new XAttribute("FreeCF", pData.FreeCF),
                            new XAttribute("MRP", pData.MRP),
                            new XAttribute("MRPAmount", pData.MRPAmount),
                            new XAttribute("Rate", pData.Rate),
                            new XAttribute("Gross", pData.Gross),
                            new XAttribute("DiscRate", pData.DiscRate),
                            new XAttribute("Disc", pData.Disc),
                            new XAttribute("AddlDiscRate", pData.AddlDiscRate),
                            new XAttribute("AddlDisc", pData.AddlDisc),
                            new XAttribute("GrossMinusDisc", pData.GrossMinusDisc),
                            new XAttribute("AssVal", pData.AssVal),
                            new XAttribute("ServiceTaxRate", pData.STRate),
                            new XAttribute("ServiceTax", pData.ST),
                            new XAttribute("BEDRate", pData.BEDRate),
                            new XAttribute("BED", pData.BED),
                            new XAttribute("EdCessRate", cessRate),
                            new XAttribute("EdCess", cess),
                            new XAttribute("SHEdCessRate", pData.SHEdCessRate),
                            new XAttribute("SHEdCess", pData.SHEdCess),
                            new XAttribute("CSTRate", pData.CSTRate),
                            new XAttribute("CST", pData.CST),
                            new XAttribute("VATRate", pData.VATRate),
                            new XAttribute("VAT", pData.VAT),
                            new XAttribute("Net", pData.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", pData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", pData.NewProduct),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", pData.ManualBarcode),
                            new XAttribute("CostCentreId", pData.IsUnique),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", pData.Brand.Id),
                            new XAttribute("BeatId", pData.Category.Id),
                            new XAttribute("RouteId", pData.SubCategory.Id),
                            new XAttribute("LineInfo", pData.LineInfo),
                            new XAttribute("SizeId", pData.Size.Id),
                            new XAttribute("DueDate", pData.DueDateAsString),
                            new XAttribute("ColorId", pData.Color.Id),
                            new XAttribute("Narration1", pData.Narration1),
                            new XAttribute("Narration2", pData.PartNo2),
                            new XAttribute("Narration3", pData.ConsignmentNo),
                            new XAttribute("Narration4", pData.Narration4),
                            new XAttribute("Narration5", pData.Narration5),
                            new XAttribute("Date1", pData.ExpiryDateAsString),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", pData.RatioWithVAT),
                            new XAttribute("CustomsDuty", 0.00M),
                            new XAttribute("AddlDutyRate", pData.RatioWithoutVAT),
                            new XAttribute("AddlDuty", pData.SalesRate),
                            new XAttribute("TypeId", pData.Type.Id),
                            new XAttribute("SubTypeId", pData.SubType.Id),
                            new XAttribute("StyleId", pData.Style.Id),
                            new XAttribute("VariantId", pData.Variant.Id),
                            new XAttribute("MarginRate", pData.MarginPercentage),
                            new XAttribute("SDiscRate", pData.SaleDiscPercentage),
                            new XAttribute("RackId", pData.Rack.Id),
                            new XAttribute("StyleNo", pData.StyleNo),
                            new XAttribute("UPLUG", pData.UPLUG)
                            );
                        // Only rows that passed both the count guard and the quantity check reach
                        // this point.
                        productsXMLData.Add(productsData);
                    }
                }
            }
            // If every row has a non-positive quantity, or the source holds at most one row, the
            // returned Products element has no children.
            return productsXMLData;
        }
    }
}
