/*
 * Turns the voucher's body rows, header and footer into XML fragments, each a root element holding
 * one child element of attributes per emitted record. The three product builders walk the same
 * _bodyDataSource collection and differ in which rows they keep and where the cess, location, bin,
 * route, due date and narration values come from. Every row builder, including the inventory-level
 * one, writes its running row number back into each kept row's RNo. The RNo left on the rows
 * therefore reflects whichever builder ran last. The TCS builder reads only the footer and header
 * and emits at most one child.
 */
using System;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using TalleTor;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {

        /// <summary>
        /// Builds the product list from every body row except the last. Rows are numbered from 1 in
        /// collection order, and each kept row gets a ProductsData child whose tax, location and
        /// bin values come from the row itself, while agent and transporter come from the header.
        /// Every row it reads must have non-null Product, ContraAccount, Unit, TransferedLocation,
        /// Executive, StorageBin, Size and Color, and _headerData must have Agent and Transporter,
        /// since each Id is read without a check.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPRARS()
        {
            // The root name is "Products" in all three product builders, so callers receive the
            // same shape whichever variant produced it.
            XElement xe = new XElement("Products");
            // rowcount is both the 1-based row number written out and the count of rows already
            // kept, which the guard below compares against.
            int rowcount = 0;
            foreach (var _itrBodyDataSource in _bodyDataSource)
            {
                // Because rowcount only grows when this test passes, the guard keeps the first
                // Count - 1 rows and drops the final one. With 4 rows, rowcount reaches 3 after
                // the third, 3 < 3 fails, and the fourth row gets no element and keeps its
                // previous RNo. An empty or single-row collection yields an empty Products
                // element.
                if (rowcount < _bodyDataSource.Count - 1)
                {
                    rowcount++;

                    // Writing the number back onto the row changes the shared body collection, so
                    // each kept row's RNo matches the RNo attribute of its element.
                    _itrBodyDataSource.RNo = rowcount;

                    decimal _cessAmount = 0;
                    decimal _cessRate = 0;

                    // For GST and GSTNonAdmitted rows, the row's CessRate and Cess are sent in the
                    // EdCess slots; any other tax type sends the row's own EdCessRate and EdCess.
                    // The EdCessRate and EdCess attributes thus carry whichever cess applies to
                    // the row's tax type.
                    if (_itrBodyDataSource.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GST)) || _itrBodyDataSource.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GSTNonAdmitted)))
                    {
                        _cessRate = _itrBodyDataSource.CessRate;
                        _cessAmount = _itrBodyDataSource.Cess;
                    }
                    else
                    {
                        _cessRate = _itrBodyDataSource.EdCessRate;
                        _cessAmount = _itrBodyDataSource.EdCess;
                    }

                    // The attribute names and order match across the three product builders, and
                    // many slots are fixed at zero or empty. Date1 to Date3 are the current local
                    // date at call time in yyyy-MM-dd form, not a voucher date. Numeric values go
                    // through XAttribute's XML conversion, which is culture-invariant, so decimals
                    // appear with a dot regardless of UI culture.
                    XElement xchild =
                        new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowcount),
                            new XAttribute("PendingId", _itrBodyDataSource.PendingId),
                            new XAttribute("ProductId", _itrBodyDataSource.Product.Id),
                            new XAttribute("ContraAccountId", _itrBodyDataSource.ContraAccount.Id),
                            new XAttribute("UnitId", _itrBodyDataSource.Unit.Id),
                            new XAttribute("Qty", _itrBodyDataSource.Qty),
                            new XAttribute("CF", _itrBodyDataSource.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", _itrBodyDataSource.MRP),
                            new XAttribute("MRPAmount", _itrBodyDataSource.MRPAmount),
                            new XAttribute("Rate", _itrBodyDataSource.Rate),
                            new XAttribute("Gross", _itrBodyDataSource.Gross),
                            new XAttribute("DiscRate", _itrBodyDataSource.DiscRate),
                            new XAttribute("Disc", _itrBodyDataSource.Disc),
                            new XAttribute("AddlDiscRate", 0.00),
                            new XAttribute("AddlDisc", 0.00),
                            new XAttribute("GrossMinusDisc", _itrBodyDataSource.GrossMinusDisc),
                            new XAttribute("AssVal", _itrBodyDataSource.AssVal),
                            new XAttribute("ServiceTaxRate", _itrBodyDataSource.STRate),
                            new XAttribute("ServiceTax", _itrBodyDataSource.ST),
                            new XAttribute("BEDRate", 0.00),
                            new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", _cessRate),
                            new XAttribute("EdCess", _cessAmount),
                            new XAttribute("SHEdCessRate", _itrBodyDataSource.SHEdCessRate),
                            new XAttribute("SHEdCess", _itrBodyDataSource.SHEdCess),
                            new XAttribute("CSTRate", _itrBodyDataSource.CSTRate),
                            new XAttribute("CST", _itrBodyDataSource.CST),
                            new XAttribute("VATRate", _itrBodyDataSource.VATRate),
                            new XAttribute("VAT", _itrBodyDataSource.VAT),
                            new XAttribute("Net", _itrBodyDataSource.Net),
                            new XAttribute("LocationId", _itrBodyDataSource.TransferedLocation.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", _itrBodyDataSource.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _itrBodyDataSource.StorageBin.Id),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", _itrBodyDataSource.LineInfo),
                            new XAttribute("SizeId", _itrBodyDataSource.Size.Id),
                            new XAttribute("DueDate", _itrBodyDataSource.DueDateAsString),
                            new XAttribute("ColorId", _itrBodyDataSource.Color.Id),
                            new XAttribute("Narration1", _itrBodyDataSource.Narration1),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0M),
                            new XAttribute("CustomsDuty", 0M),
                            new XAttribute("AddlDutyRate", 0M),
                            new XAttribute("AddlDuty", 0M),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0M),
                            new XAttribute("SDiscRate", 0M),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                            );

                    // Children are appended in collection order, so the XML order matches the RNo
                    // sequence.
                    xe.Add(xchild);
                }
            }

            // The result is never null; when no row is kept the caller gets an empty Products
            // element.
            return xe;
        }

        /// <summary>
        /// Uses the same layout as the first builder, with three differences. Every row is kept,
        /// the EdCess attributes always take the row's EdCessRate and EdCess with no tax-type
        /// switch, and BinId comes from the row's TransitBin instead of its StorageBin.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForRSRB()
        {
            XElement xe = new XElement("Products");
            int rowcount = 0;
            foreach (var _itrBodyDataSource in _bodyDataSource)
            {
                // At most Count rows are visited and rowcount starts at 0, so this test holds on
                // every pass and all rows are emitted. With 4 rows the numbers run 1 to 4. Unlike
                // the first builder, nothing is dropped, and an empty collection gives an empty
                // Products element.
                if (rowcount < _bodyDataSource.Count)
                {
                    rowcount++;

                    // After this call every row's RNo equals its 1-based position in the
                    // collection, because each row is both kept and renumbered.
                    _itrBodyDataSource.RNo = rowcount;

                    // Location still comes from the row's TransferedLocation and DueDate from
                    // DueDateAsString, as in the first builder. Agent and transporter come from
                    // the header, so all children share them.
                    XElement xchild =
                        new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowcount),
                            new XAttribute("PendingId", _itrBodyDataSource.PendingId),
                            new XAttribute("ProductId", _itrBodyDataSource.Product.Id),
                            new XAttribute("ContraAccountId", _itrBodyDataSource.ContraAccount.Id),
                            new XAttribute("UnitId", _itrBodyDataSource.Unit.Id),
                            new XAttribute("Qty", _itrBodyDataSource.Qty),
                            new XAttribute("CF", _itrBodyDataSource.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", _itrBodyDataSource.MRP),
                            new XAttribute("MRPAmount", _itrBodyDataSource.MRPAmount),
                            new XAttribute("Rate", _itrBodyDataSource.Rate),
                            new XAttribute("Gross", _itrBodyDataSource.Gross),
                            new XAttribute("DiscRate", _itrBodyDataSource.DiscRate),
                            new XAttribute("Disc", _itrBodyDataSource.Disc),
                            new XAttribute("AddlDiscRate", 0.00),
                            new XAttribute("AddlDisc", 0.00),
                            new XAttribute("GrossMinusDisc", _itrBodyDataSource.GrossMinusDisc),
                            new XAttribute("AssVal", _itrBodyDataSource.AssVal),
                            new XAttribute("ServiceTaxRate", _itrBodyDataSource.STRate),
                            new XAttribute("ServiceTax", _itrBodyDataSource.ST),
                            new XAttribute("BEDRate", 0.00),
                            new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", _itrBodyDataSource.EdCessRate),
                            new XAttribute("EdCess", _itrBodyDataSource.EdCess),
                            new XAttribute("SHEdCessRate", _itrBodyDataSource.SHEdCessRate),
                            new XAttribute("SHEdCess", _itrBodyDataSource.SHEdCess),
                            new XAttribute("CSTRate", _itrBodyDataSource.CSTRate),
                            new XAttribute("CST", _itrBodyDataSource.CST),
                            new XAttribute("VATRate", _itrBodyDataSource.VATRate),
                            new XAttribute("VAT", _itrBodyDataSource.VAT),
                            new XAttribute("Net", _itrBodyDataSource.Net),
                            new XAttribute("LocationId", _itrBodyDataSource.TransferedLocation.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", _itrBodyDataSource.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _itrBodyDataSource.TransitBin.Id),// BIN = TRANSIT BIN
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", _itrBodyDataSource.LineInfo),
                            new XAttribute("SizeId", _itrBodyDataSource.Size.Id),
                            new XAttribute("DueDate", _itrBodyDataSource.DueDateAsString),
                            new XAttribute("ColorId", _itrBodyDataSource.Color.Id),
                            new XAttribute("Narration1", _itrBodyDataSource.Narration1),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0M),
                            new XAttribute("CustomsDuty", 0M),
                            new XAttribute("AddlDutyRate", 0M),
                            new XAttribute("AddlDuty", 0M),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0M),
                            new XAttribute("SDiscRate", 0M),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                            );

                    xe.Add(xchild);
                }
            }

            return xe;
        }

        /// <summary>
        /// Keeps only rows that name a product and have a non-zero quantity, and numbers them
        /// densely so skipped rows leave no gaps. Location and bin are taken from the header for
        /// all rows, and the row's reason id goes out in the RouteId slot. DueDate uses the row's
        /// PendingVDateAsString, and Narration4 and Narration5 carry the row's values instead of
        /// empty strings.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPOC()
        {
            XElement xe = new XElement("Products");
            int rowcount = 0;
            foreach (var _itrBodyDataSource in _bodyDataSource)
            {
                // Qty != 0 lets negative quantities through; only an exact zero, or a Product.Id
                // of 0 or below, excludes the row. Example: rows (product 7, qty 5), (product 0,
                // qty 3), (product 9, qty 0) and (product 4, qty -2) produce two children with RNo
                // 1 and 2. The middle two rows keep whatever RNo they had before.
                if (_itrBodyDataSource.Product.Id > 0 && _itrBodyDataSource.Qty != 0)
                {
                    // rowcount is incremented only for kept rows, which keeps the numbering
                    // contiguous.
                    rowcount++;

                    _itrBodyDataSource.RNo = rowcount;

                    decimal _cessAmount = 0;
                    decimal _cessRate = 0;

                    // This is the same cess selection as in the first builder: GST and
                    // GSTNonAdmitted rows send CessRate and Cess in the EdCess slots, and all
                    // other tax types send EdCessRate and EdCess.
                    if(_itrBodyDataSource.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GST)) || _itrBodyDataSource.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.GSTNonAdmitted)))
                    {
                        _cessRate = _itrBodyDataSource.CessRate;
                        _cessAmount = _itrBodyDataSource.Cess;
                    }
                    else
                    {
                        _cessRate = _itrBodyDataSource.EdCessRate;
                        _cessAmount = _itrBodyDataSource.EdCess;
                    }

                    // Unlike the other two builders, header values fill LocationId and BinId.
                    // Every child in this output therefore shares the header's location and
                    // storage bin, whatever each row holds, while ExecutiveId, Size and Color
                    // still come from the row.
                    XElement xchild =
                        new XElement("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowcount),
                            new XAttribute("PendingId", _itrBodyDataSource.PendingId),
                            new XAttribute("ProductId", _itrBodyDataSource.Product.Id),
                            new XAttribute("ContraAccountId", _itrBodyDataSource.ContraAccount.Id),
                            new XAttribute("UnitId", _itrBodyDataSource.Unit.Id),
                            new XAttribute("Qty", _itrBodyDataSource.Qty),
                            new XAttribute("CF", _itrBodyDataSource.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", _itrBodyDataSource.MRP),
                            new XAttribute("MRPAmount", _itrBodyDataSource.MRPAmount),
                            new XAttribute("Rate", _itrBodyDataSource.Rate),
                            new XAttribute("Gross", _itrBodyDataSource.Gross),
                            new XAttribute("DiscRate", _itrBodyDataSource.DiscRate),
                            new XAttribute("Disc", _itrBodyDataSource.Disc),
                            new XAttribute("AddlDiscRate", 0.00),
                            new XAttribute("AddlDisc", 0.00),
                            new XAttribute("GrossMinusDisc", _itrBodyDataSource.GrossMinusDisc),
                            new XAttribute("AssVal", _itrBodyDataSource.AssVal),
                            new XAttribute("ServiceTaxRate", _itrBodyDataSource.STRate),
                            new XAttribute("ServiceTax", _itrBodyDataSource.ST),
                            new XAttribute("BEDRate", 0.00),
                            new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", _cessRate),
                            new XAttribute("EdCess", _cessAmount),
                            new XAttribute("SHEdCessRate", _itrBodyDataSource.SHEdCessRate),
                            new XAttribute("SHEdCess", _itrBodyDataSource.SHEdCess),
                            new XAttribute("CSTRate", _itrBodyDataSource.CSTRate),
                            new XAttribute("CST", _itrBodyDataSource.CST),
                            new XAttribute("VATRate", _itrBodyDataSource.VATRate),
                            new XAttribute("VAT", _itrBodyDataSource.VAT),
                            new XAttribute("Net", _itrBodyDataSource.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                            new XAttribute("ExecutiveId", _itrBodyDataSource.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", _itrBodyDataSource.Reason.Id),//REASON
                            new XAttribute("LineInfo", _itrBodyDataSource.LineInfo),
                            new XAttribute("SizeId", _itrBodyDataSource.Size.Id),
                            new XAttribute("DueDate", _itrBodyDataSource.PendingVDateAsString),
                            new XAttribute("ColorId", _itrBodyDataSource.Color.Id),
                            new XAttribute("Narration1", _itrBodyDataSource.Narration1),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", _itrBodyDataSource.Narration4),
                            new XAttribute("Narration5", _itrBodyDataSource.Narration5),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0M),
                            new XAttribute("CustomsDuty", 0M),
                            new XAttribute("AddlDutyRate", 0M),
                            new XAttribute("AddlDuty", 0M),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0M),
                            new XAttribute("SDiscRate", 0M),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                            );

                    xe.Add(xchild);
                }
            }

            return xe;
        }

        /// <summary>
        /// Produces a TCS element with at most one TCSData child built from the footer's TCS amount
        /// and dated with the header date in yyyy-MM-dd form. RNo, agreement, installment number,
        /// principal, interest and LineInfo are fixed at zero.
        /// </summary>
        public XElement GetTCSDataXElement()
        {
            XElement xe = new XElement("TCS");

            // A zero or negative TCSAmount yields an empty TCS element, not null, so callers
            // always get a root element back.
            if(_footerData.TCSAmount > 0)
            {
                // The whole TCS amount goes into InstallmentAmount. With TCSAmount 150.75 the
                // child carries InstallmentAmount="150.75", with PrincipalAmount and
                // InterestAmount of 0.
                XElement xchild =
                    new XElement("TCSData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 0),
                        new XAttribute("AgreementNo", 0),
                        new XAttribute("InstallmentNo", 0),
                        new XAttribute("Date", _headerData.Date.ToString("yyyy-MM-dd")),
                        new XAttribute("PrincipalAmount", 0),
                        new XAttribute("InterestAmount", 0),
                        new XAttribute("InstallmentAmount", _footerData.TCSAmount),
                        new XAttribute("LineInfo", 0)
                        );

                xe.Add(xchild);
            }

            // The returned element holds either no child or exactly one.
            return xe;
        }

        /// <summary>
        /// Builds reorder-level records for body rows with a positive ReOrderLevel. Each record is
        /// stamped with the header's branch and effective date plus the row's min, max, average
        /// sales per day, computed and chosen reorder levels. Each kept row must have non-null
        /// Product and Executive, and the header must have a Branch.
        /// </summary>
        public XElement GetDefineInventoryLevelDataXElemeny()
        {
            XElement xe = new XElement("DefineInventoryLevel");

            int rowcount = 0;
            foreach (var _itrBodyDataSource in _bodyDataSource)
            {
                // Rows with a ReOrderLevel of 0 or below are skipped, so only rows whose reorder
                // level is set produce a record. No product-id or quantity test is applied here.
                if(_itrBodyDataSource.ReOrderLevel > 0)
                {
                    rowcount++;

                    // This reuses the RNo field that the product builders write. Calling this
                    // after a product builder renumbers the qualifying rows in reorder-level
                    // order: if products 1 and 3 have a reorder level, they end up with RNo 1 and
                    // 2, and product 2 keeps 2. Code that reads a row's RNo after serialisation
                    // depends on which builder ran last.
                    _itrBodyDataSource.RNo = rowcount;

                    // Both ComputerReOrderLevel and ReOrderLevel are sent, so the record keeps the
                    // row's computed value beside the level that qualified the row.
                    XElement xchild =
                        new XElement("DefineInventoryLevelData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowcount),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("ProductId", _itrBodyDataSource.Product.Id),
                            new XAttribute("EffectiveDate", _headerData.EffectiveFromAsString),
                            new XAttribute("MinLevel", _itrBodyDataSource.MinLevel),
                            new XAttribute("MaxLevel", _itrBodyDataSource.MaxLevel),
                            new XAttribute("AvgSalesPerDay", _itrBodyDataSource.AvgSalesPerDay),
                            new XAttribute("ComputerReOrderLevel", _itrBodyDataSource.ComputerReOrderLevel),
                            new XAttribute("ReOrderLevel", _itrBodyDataSource.ReOrderLevel),
                            new XAttribute("ExecutiveId", _itrBodyDataSource.Executive.Id),
                            new XAttribute("LineInfo", _itrBodyDataSource.LineInfo)
                            );

                    xe.Add(xchild);
                }
            }

            // When no row qualifies, an empty DefineInventoryLevel element is returned rather than
            // null.
            return xe;
        }
    }
}
