/*
 * Builds XElement fragments from the body rows and header fields of this view model. It produces
 * product rows for BOM material returns and for finished goods, new pending-balance entries,
 * pending set-offs against earlier entries, and one add-to-cost charge record. Each method returns
 * a new root element with one child per qualifying row, and every child carries the same
 * _menuItemId and _transId. The product and pending-balance builders write only the first Count -
 * 1 rows of their list and overwrite RNo on those rows. The set-off builders instead filter on
 * PendingId and number only the rows they emit. The pending-balance builder also advances the
 * shared _pendingId field, so each call hands out fresh ids.
 */
using TalleTor;
using TalleTor.DataModel;
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkInViewModel
    {
        /// <summary>
        /// Emits one BOMProductsData child per row of _bodyDataSourceForBOMProducts, except the
        /// last row of the list. Qty comes from NewQty, the Lost figure is written as FreeQty,
        /// AgainestTransId goes into ProjectId and the row's Grade id into SizeId. PendingId is
        /// written as 0. Most tax, discount and dimension attributes are written as fixed zeros or
        /// empty strings. Product, Unit and Grade must be set on each emitted row, because their Id
        /// is read directly.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForBOMProductsForMaterialReturn()
        {
            XElement Products = new XElement("BOMProducts");
            // Counts the rows written so far, which is also the RNo stamped on the current row; it
            // starts at 0, so the first emitted row gets RNo 1.
            int _rowNo = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSourceForBOMProducts)
            {
                // The guard compares the count already written with Count - 1, so the final item
                // is never emitted. With 4 rows, rows 1 to 3 are written and the fourth fails the
                // check because 3 < 3 is false. An empty list or a list of one row yields an empty
                // BOMProducts element.
                if (_rowNo < _bodyDataSourceForBOMProducts.Count - 1)
                {
                    _rowNo = _rowNo + 1;
                    // Writes the new sequence number back onto the source row, so the in-memory
                    // row and the emitted XML share the same RNo.
                    item.RNo = _rowNo;
                    // DueDate and Date1 to Date3 are all today's local date, formatted as
                    // yyyy-MM-dd at the moment the element is built.
                    XElement ele = new XElement("BOMProductsData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("RNo", _rowNo),
                                      new XAttribute("PendingId", 0),
                                      new XAttribute("ProductId", item.Product.Id),
                                      new XAttribute("ContraAccountId", 0),
                                      new XAttribute("UnitId", item.Unit.Id),
                                      new XAttribute("Qty", item.NewQty),
                                      new XAttribute("CF", item.CF),
                                      new XAttribute("FreeUnitId", 0),
                                      new XAttribute("FreeCF", 0),
                                      new XAttribute("FreeQty", item.Lost),
                                      new XAttribute("MRP", 0.00M),
                                      new XAttribute("MRPAmount", 0.00M),
                                      new XAttribute("Rate", item.Rate),
                                      new XAttribute("Gross", item.Gross),
                   new XAttribute("DiscRate", 0.00M),
                   new XAttribute("Disc", 0.00M),
                   new XAttribute("AddlDiscRate", 0.00M),
                   new XAttribute("AddlDisc", 0.00M),
                   new XAttribute("GrossMinusDisc", 0.00M),
                   new XAttribute("AssVal", item.AssVal),
                   new XAttribute("ServiceTaxRate", 0.00M),
                   new XAttribute("ServiceTax", 0.00M),
                   new XAttribute("BEDRate", 0.00M),
                   new XAttribute("BED", 0.00M),
                   new XAttribute("EdCessRate", 0.00M),
                   new XAttribute("EdCess", 0.00M),
                   new XAttribute("SHEdCessRate", 0.00M),
                   new XAttribute("SHEdCess", 0.00M),
                   new XAttribute("CSTRate", 0.00M),
                   new XAttribute("CST", 0.00M),
                   new XAttribute("VATRate", 0.00M),
                   new XAttribute("VAT", 0.00M),
                   new XAttribute("Net", 0.00M),
                   new XAttribute("LocationId", 0),
                   new XAttribute("WarehouseId", 0),
                                      new XAttribute("AgentId", 0),
                   new XAttribute("TransporterId", 0),
                   new XAttribute("ExecutiveId", 0),
                   new XAttribute("DepartmentId", 0),
                   new XAttribute("DivisionId", 0),
                   new XAttribute("ProjectId", item.AgainestTransId),
                   new XAttribute("ProfitCentreId", 0),
                   new XAttribute("CostCentreId", 0),
                   new XAttribute("BinId", 0),
                   new XAttribute("AreaId", 0),
                   new XAttribute("BeatId", 0),
                   new XAttribute("RouteId", 0),
                   new XAttribute("LineInfo", item.LineInfo),
                   new XAttribute("SizeId", item.Grade.Id),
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
                   new XAttribute("CustomsDutyRate", 0.00M),
                   new XAttribute("CustomsDuty", 0.00M),
                   new XAttribute("AddlDutyRate", 0.00M),
                   new XAttribute("AddlDuty", 0.00M),
                   new XAttribute("TypeId", 0),
                   new XAttribute("SubTypeId", 0),
                   new XAttribute("StyleId", 0),
                   new XAttribute("VariantId", 0),
                   new XAttribute("MarginRate", 0.00M),
                   new XAttribute("SDiscRate", 0.00M),
                   new XAttribute("RackId", 0),
                   new XAttribute("StyleNo", string.Empty),
                   new XAttribute("UPLUG", 0));
                    Products.Add(ele);
                }
            }
            // The returned root is empty when no row passed the guard; callers get an element,
            // never null.
            return Products;
        }

        /// <summary>
        /// Same shape and Count - 1 rule as the BOM builder, but it walks _bodyDataSource and names
        /// the elements Products and ProductsData. It carries the row's own PendingId and Qty,
        /// writes FGCost as Gross, and puts the row's Select value into Narration1. FreeQty and
        /// SizeId are fixed at 0 here. Rate and AssVal are taken from the row unchanged, so any
        /// rate assignment must already be on the rows before this is called.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForAssignStandardRatesToFinishedProducts()
        {
            XElement Products = new XElement("Products");
            int _rowNo = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSource)
            {
                // As in the BOM builder, the last row of _bodyDataSource is skipped. For example,
                // 3 rows give RNo 1 and 2 only.
                if (_rowNo < _bodyDataSource.Count - 1)
                {
                    _rowNo = _rowNo + 1;
                    // Renumbers the source row in place. Calling this after another builder that
                    // renumbers the same list replaces that numbering with this sequence.
                    item.RNo =  _rowNo;
                    XElement ele = new XElement("ProductsData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("RNo", _rowNo),
                                      new XAttribute("PendingId", item.PendingId),
                                      new XAttribute("ProductId", item.Product.Id),
                                      new XAttribute("ContraAccountId", 0),
                                      new XAttribute("UnitId", item.Unit.Id),
                                      new XAttribute("Qty", item.Qty),
                                      new XAttribute("CF", item.CF),
                                      new XAttribute("FreeUnitId", 0),
                                      new XAttribute("FreeCF", 0),
                                      new XAttribute("FreeQty", 0),
                                      new XAttribute("MRP", 0.00M),
                                      new XAttribute("MRPAmount", 0.00M),
                                      new XAttribute("Rate", item.Rate),
                                      new XAttribute("Gross", item.FGCost),
                   new XAttribute("DiscRate", 0.00M),
                   new XAttribute("Disc", 0.00M),
                   new XAttribute("AddlDiscRate", 0.00M),
                   new XAttribute("AddlDisc", 0.00M),
                   new XAttribute("GrossMinusDisc", 0.00M),
                   new XAttribute("AssVal", item.AssVal),
                   new XAttribute("ServiceTaxRate", 0.00M),
                   new XAttribute("ServiceTax", 0.00M),
                   new XAttribute("BEDRate", 0.00M),
                   new XAttribute("BED", 0.00M),
                   new XAttribute("EdCessRate", 0.00M),
                   new XAttribute("EdCess", 0.00M),
                   new XAttribute("SHEdCessRate", 0.00M),
                   new XAttribute("SHEdCess", 0.00M),
                   new XAttribute("CSTRate", 0.00M),
                   new XAttribute("CST", 0.00M),
                   new XAttribute("VATRate", 0.00M),
                   new XAttribute("VAT", 0.00M),
                   new XAttribute("Net", 0.00M),
                   new XAttribute("LocationId", 0),
                   new XAttribute("WarehouseId", 0),
                                      new XAttribute("AgentId", 0),
                   new XAttribute("TransporterId", 0),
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
                                      new XAttribute("LineInfo", item.LineInfo),
                                      new XAttribute("SizeId",0),
                   new XAttribute("ColorId", 0),
                   new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Narration1", item.Select),
                   new XAttribute("Narration2", string.Empty),
                   new XAttribute("Narration3", string.Empty),
                   new XAttribute("Narration4", string.Empty),
                   new XAttribute("Narration5", string.Empty),
                   new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("CustomsDutyRate", 0.00M),
                   new XAttribute("CustomsDuty", 0.00M),
                   new XAttribute("AddlDutyRate", 0.00M),
                   new XAttribute("AddlDuty", 0.00M),
                   new XAttribute("TypeId", 0),
                   new XAttribute("SubTypeId", 0),
                   new XAttribute("StyleId", 0),
                   new XAttribute("VariantId", 0),
                   new XAttribute("MarginRate", 0.00M),
                   new XAttribute("SDiscRate", 0.00M),
                   new XAttribute("RackId", 0),
                   new XAttribute("StyleNo", string.Empty),
                   new XAttribute("UPLUG", 0));
                    Products.Add(ele);
                }
            }
            return Products;
        }

        /// <summary>
        /// Creates a new pending entry for each row of _bodyDataSourceForInvoicePending except the
        /// last. Each entry records the row's Qty as the open value against the product id, with
        /// the header branch and a fixed pending type. PendingBaseId and PendingToBranchId are
        /// written as 0.
        /// </summary>
        public XElement GetInvoicePendingBalanceDataXElement()
        {
            XElement Pending = new XElement("Pending");
            int _rowNo = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSourceForInvoicePending)
            {
                // Same Count - 1 guard as the product builders, so a list of one row produces no
                // pending entries.
                if (_rowNo < _bodyDataSourceForInvoicePending.Count - 1)
                {
                    _rowNo = _rowNo + 1;
                    item.RNo = _rowNo;
                    // _pendingId is a field, not a local, so numbering continues from its value
                    // before the call. If it starts at 10 and two rows qualify, the entries get 11
                    // and 12, and a second call would continue from 12.
                    _pendingId = _pendingId + 1;
                    // PendingTypeId is the integer value of
                    // PendingType.Jobwork_In_Production_Order for every entry, and PendingBranchId
                    // requires _headerData.Branch to be set.
                    XElement ele = new XElement("PendingData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("PendingId",_pendingId),
                                      new XAttribute("RNo", _rowNo),
                                      new XAttribute("PendingTypeId", (int)PendingType.Jobwork_In_Production_Order),
                                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                      new XAttribute("PendingBaseId",0),
                                      new XAttribute("PendingItemId", item.Product.Id),
                                      new XAttribute("PendingValue", item.Qty),
                                      new XAttribute("PendingToBranchId",0));
                    Pending.Add(ele);
                }
            }
            return Pending;
        }
        /// <summary>
        /// Settles earlier pending entries: only rows of _bodyDataSource with a positive PendingId
        /// produce a PendingSetoffData child. Unlike the product builders, the last row is not
        /// excluded here, and RNo on the source rows is left unchanged.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement PendingSetoff = new XElement("PendingSetoff");
            int _rowNo = 0;
            decimal _qty;
            foreach (ProductionJobworkInBodyData item in _bodyDataSource)
            {
                // A PendingId of 0 or below marks a row not raised against a pending entry; such
                // rows are skipped and do not consume an RNo. Rows with PendingId 5, 0 and 9 emit
                // RNo 1 and 2.
                if (item.PendingId>0)
                {
                    // Every row settles its own pending entry with its own quantity. For example,
                    // two rows of product 7 with Qty 4 and 6 and PendingId 12 and 13 emit a
                    // settlement of 4 against 12 and one of 6 against 13.
                    _qty = item.Qty;
                    _rowNo = _rowNo + 1;
                    XElement ele = new XElement("PendingSetoffData",
                                  new XAttribute("PendingId", item.PendingId),
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("TransId", _transId),
                                  new XAttribute("RNo", _rowNo),
                                  new XAttribute("PendingSetoffValue", _qty));
                    PendingSetoff.Add(ele);
                }
            }
            return PendingSetoff;
        }
        /// <summary>
        /// Variant of the set-off that uses QtyInBase as the settled value and also drops rows
        /// whose QtyInBase is zero or negative. A row with PendingId 8 and QtyInBase 0 writes
        /// nothing, so no zero-value settlement is emitted.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForJWIN()
        {
            XElement PendingSetoff = new XElement("PendingSetoff");
            int _rowNo = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSource)
            {
                // Both conditions must hold; RNo advances only for rows that pass, so emitted rows
                // are numbered 1, 2, 3 without gaps.
                if (item.PendingId > 0 && item.QtyInBase>0)
                {
                    _rowNo = _rowNo + 1;
                    XElement ele = new XElement("PendingSetoffData",
                                  new XAttribute("PendingId", item.PendingId),
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("TransId", _transId),
                                  new XAttribute("RNo", _rowNo),
                                  new XAttribute("PendingSetoffValue", item.QtyInBase));
                    PendingSetoff.Add(ele);
                }
            }
            return PendingSetoff;
        }
        /// <summary>
        /// Settles each row that has a positive PendingId with the row's Qty, the same filtering
        /// and numbering as GetPendingSetoffDataXElement.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForMaterialReceiptAgainestProductionOrder()
        {
           XElement PendingSetoff = new XElement("PendingSetoff");
            int _rowNo = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSource)
            {
                if (item.PendingId > 0)
                {
                    _rowNo = _rowNo + 1;
                    XElement ele = new XElement("PendingSetoffData",
                                  new XAttribute("PendingId", item.PendingId),
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("TransId", _transId),
                                  new XAttribute("RNo", _rowNo),
                                  new XAttribute("PendingSetoffValue", item.Qty));
                    PendingSetoff.Add(ele);
                }
            }
            return PendingSetoff;
        }
        /// <summary>
        /// Always returns exactly one AddToCostValuesData child. The charges and deductions split
        /// by value and by quantity comes from _chargesDeductionHeaderData, which must be non-null.
        /// The OCByValue and OCByQty attributes are fixed at 0.
        /// </summary>
        public XElement GetAddToCostValuesDataXEle()
        {
            XElement AddToCostValues = new XElement("AddToCostValues");
            XElement ele = new XElement("AddToCostValuesData",
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("TransId", _transId),
                                  new XAttribute("CDByValue", _chargesDeductionHeaderData.ByValue),
                                  new XAttribute("CDByQty", _chargesDeductionHeaderData.ByQty),
                                  new XAttribute("OCByValue", 0),
                                  new XAttribute("OCByQty", 0));
            AddToCostValues.Add(ele);

            return AddToCostValues;
        }

        /// <summary>
        /// Writes set-offs for the full remaining balance rather than a received quantity: each row
        /// with a positive PendingId settles its PendingBalanceQty. It does this first for
        /// _bodyDataSource and then for sampleList, appending both groups under one PendingSetoff
        /// root.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForClosedPo()
        {
            XElement PendingSetoff = new XElement("PendingSetoff");
            int _rowNo = 0;
            foreach (ProductionJobworkInBodyData item in _bodyDataSource)
            {
                // A row with PendingBalanceQty 0 still qualifies when its PendingId is positive,
                // and is written with a set-off value of 0.
                if (item.PendingId > 0)
                {
                    _rowNo = _rowNo + 1;
                    XElement ele = new XElement("PendingSetoffData",
                                  new XAttribute("PendingId", item.PendingId),
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("TransId", _transId),
                                  new XAttribute("RNo", _rowNo),
                                  new XAttribute("PendingSetoffValue", item.PendingBalanceQty));
                    PendingSetoff.Add(ele);
                }
            }
            // The second group has its own counter that starts again at 1. Two qualifying body
            // rows followed by one sampleList row therefore emit RNo 1, 2 and then 1.
            int _rowNo2= 0;
            // sampleList must be non-null before this runs; an empty list adds nothing after the
            // body rows.
            foreach (ProductionJobworkInBodyData item in sampleList)
            {
                if (item.PendingId > 0)
                {
                    _rowNo2 = _rowNo2 + 1;
                    XElement ele = new XElement("PendingSetoffData",
                                  new XAttribute("PendingId", item.PendingId),
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("TransId", _transId),
                                  new XAttribute("RNo", _rowNo2),
                                  new XAttribute("PendingSetoffValue", item.PendingBalanceQty));
                    PendingSetoff.Add(ele);
                }
            }

            // The body-row set-offs always come before the sampleList set-offs in the returned
            // element.
            return PendingSetoff;
        }      
    }
}
