/*
 * Turns the jobwork grid's rows into XElement fragments for saving, and reads a products XElement
 * back into the list of BOM product rows. Each fragment is a root element holding one child
 * element per kept row. Every child is stamped with the shared _menuItemId and _transId fields, so
 * those must be set before any builder is called. The set-off builders differ mainly in which rows
 * they keep and which quantity they write: Qty, QtyInBase, PendingBalanceQty or a bill adjustment.
 * The two row-wise builders also write RNo back onto the row objects, and the invoice-pending
 * builder advances the shared _pendingId counter.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkViewModel
    {
        #region GetProductsDataXElement  used while saving to database 
        /// <summary>
        /// Writes one ProductsData element for every row of _bodyDataSource except the last,
        /// numbering them from 1 and storing that number back in each row's RNo. The guard compares
        /// the count of rows already written with Count - 1, so with 4 rows the first three are
        /// written as RNo 1, 2, 3 and the fourth is skipped. With 0 or 1 rows the result is an
        /// empty Products element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForAssignStandardRatesToFinishedProducts()
        {
            XElement Products = new XElement("Products");
            int rowIndex = 0;
            foreach (ProductionJobworkBodyData bodyData in _bodyDataSource)
            {
                if (rowIndex < (_bodyDataSource.Count - 1))
                {
                    rowIndex++;
                    bodyData.RNo = rowIndex;

                    // Apart from the ids and RNo, only unit, Qty, CF, Rate, FGCost (as Gross),
                    // AssVal, LineInfo and the row's Select value (as Narration1) come from the
                    // row. The tax, discount and dimension attributes are fixed zeros or empty
                    // strings, and every date attribute takes today's local date as yyyy-MM-dd.
                    XElement ProductsData = new XElement
                        ("ProductsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndex),
                            new XAttribute("PendingId", bodyData.PendingId),
                            new XAttribute("ProductId", bodyData.Product.Id),
                            new XAttribute("ContraAccountId", 0),//No Use
                            new XAttribute("UnitId", bodyData.Unit.Id),
                            new XAttribute("Qty", bodyData.Qty),
                            new XAttribute("CF", bodyData.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("MRP", 0),
                            new XAttribute("MRPAmount", 0),
                            new XAttribute("Rate", bodyData.Rate),
                            new XAttribute("Gross", bodyData.FGCost),
                            new XAttribute("DiscRate", 0),
                            new XAttribute("Disc", 0),
                            new XAttribute("AddlDiscRate", 0),
                            new XAttribute("AddlDisc", 0),
                            new XAttribute("GrossMinusDisc", 0),
                            new XAttribute("AssVal", bodyData.AssVal),
                            new XAttribute("ServiceTaxRate", 0),
                            new XAttribute("ServiceTax", 0),
                            new XAttribute("BEDRate", 0),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCessRate", 0),
                            new XAttribute("EdCess", 0),
                            new XAttribute("SHEdCessRate", 0),
                            new XAttribute("SHEdCess", 0),
                            new XAttribute("CSTRate", 0),
                            new XAttribute("CST", 0),
                            new XAttribute("VATRate", 0),
                            new XAttribute("VAT", 0),
                            new XAttribute("Net", 0),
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
                            new XAttribute("LineInfo", bodyData.LineInfo),
                            new XAttribute("SizeId", 0),
                            new XAttribute("ColorId", 0),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Narration1", bodyData.Select),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", 0),
                            new XAttribute("CustomsDuty", 0),
                            new XAttribute("AddlDutyRate", 0),
                            new XAttribute("AddlDuty", 0),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0),
                            new XAttribute("SDiscRate", 0),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                        );

                    Products.Add(ProductsData);
                }
            }
            return Products;
        } 
        #endregion

        #region GetInvoicePendingBalanceDataXElement  used while saving to database 
        /// <summary>
        /// Uses the same skip-the-last-row rule as the products builder, over
        /// _bodyDataSourceForInvoicePending. With 3 rows, two PendingData elements are written with
        /// RNo 1 and 2, and those numbers are stored back on the rows.
        /// </summary>
        public XElement GetInvoicePendingBalanceDataXElement()
        {
            XElement pendingaddition = new XElement("Pending");
            int rowIndex = 0;
            foreach (ProductionJobworkBodyData item in _bodyDataSourceForInvoicePending)
            {
                if (rowIndex < (_bodyDataSourceForInvoicePending.Count - 1))
                {
                    rowIndex++;
                    item.RNo = rowIndex;
                    // The _pendingId field is incremented before use and is not reset here. If it
                    // holds 10, the two rows get PendingId 11 and 12, and a second call would
                    // continue from 12.
                    _pendingId++;
                    // PendingValue is the row's Qty as entered, not QtyInBase. The pending type is
                    // fixed to InvoiceAgainstJobwork, and the branch comes from the header.
                    XElement PendingData = new XElement
                        ("PendingData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", _pendingId),
                            new XAttribute("RNo", rowIndex),
                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.InvoiceAgainstJobwork)),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", 0),/*BaseId is Not Use for Invoice Against Jobwork*/
                            new XAttribute("PendingItemId", item.Product.Id),
                            new XAttribute("PendingValue", item.Qty),
                            new XAttribute("PendingToBranchId", 0)//used for Interbranch
                        );
                    pendingaddition.Add(PendingData);
                }
            }
            return pendingaddition;
        }
        #endregion

        #region GetPendingSetoffDataXElement  used while saving to database 
        /// <summary>
        /// Writes a set-off for each row of _bodyDataSource that has a PendingId above 0. Rows
        /// without one are skipped and do not consume an RNo, so if rows 1 and 3 are linked and row
        /// 2 is not, they get RNo 1 and 2.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement setoffsData = new XElement("PendingSetoff");
            int rowIndex = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.PendingId > 0)
                {
                    var SetOffQty = default(decimal);
                    // This is this row's own Qty. Two rows of one product with Qty 3 and 4, both
                    // with a PendingId, write set-offs of 3 and 4.
                    SetOffQty = item.Qty;
                    rowIndex++;
                    XElement SetOffData = new XElement
                        ("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndex),
                            new XAttribute("PendingSetoffValue", SetOffQty)
                        );
                    setoffsData.Add(SetOffData);
                }
            }
            return setoffsData;
        }
        #endregion

        #region GetPendingSetoffDataXElementForInvoiceAgainstJobwork  used while saving to database 
        /// <summary>
        /// Two sources go into one PendingSetoff element. First come grid rows with both a
        /// PendingId and a positive QtyInBase, whose set-off value is QtyInBase. Then come bill
        /// adjustments with a positive Adjustments amount.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForInvoiceAgainstJobwork()
        {
            XElement setoffsData = new XElement("PendingSetoff");
            int rowIndex = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.PendingId > 0 && item.QtyInBase > 0)
                {
                    rowIndex++;
                    XElement SetOffData = new XElement
                        ("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndex),
                            new XAttribute("PendingSetoffValue", item.QtyInBase)
                        );
                    setoffsData.Add(SetOffData);
                }
            }

            // The adjustment rows are numbered by their own counter, starting again at 1. Two
            // qualifying grid rows followed by two adjustments therefore give RNo 1, 2, 1, 2
            // within the same element.
            int rowIndextemp = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    rowIndextemp++;
                    XElement SetOffData = new XElement
                        ("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndextemp),
                            new XAttribute("PendingSetoffValue", item.Adjustments)
                        );
                    setoffsData.Add(SetOffData);
                }
            }
            return setoffsData;
        }
        #endregion

        #region GetPendingSetoffDataXElementForMaterialReceiptAgainestProductionOrder  used while saving to database 
        /// <summary>
        /// Uses the same selection as GetPendingSetoffDataXElement: any row with a PendingId above
        /// 0 is set off by its Qty. No check is made on Qty, so a zero or negative value is written
        /// as it stands.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForMaterialReceiptAgainestProductionOrder()
        {
            XElement setoffsData = new XElement("PendingSetoff");
            int rowIndex = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.PendingId > 0)
                {
                    rowIndex++;
                    XElement SetOffData = new XElement
                        ("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndex),
                            new XAttribute("PendingSetoffValue", item.Qty)
                        );
                    setoffsData.Add(SetOffData);
                }
            }
            return setoffsData;
        }
        #endregion

        #region GetAddToCostValuesDataXEle  used while saving to database 
        /// <summary>
        /// Always produces a single AddToCostValuesData row. The charges/deductions split by value
        /// and by quantity comes from _chargesDeductionHeaderData, while both OC columns are
        /// written as 0.
        /// </summary>
        public XElement GetAddToCostValuesDataXEle()
        {
            XElement AddToCosts = new XElement("AddToCostValues");
            XElement AddToCostsData = new XElement
                ("AddToCostValuesData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CDByValue", _chargesDeductionHeaderData.ByValue),
                    new XAttribute("CDByQty", _chargesDeductionHeaderData.ByQty),
                    new XAttribute("OCByValue", 0),
                    new XAttribute("OCByQty", 0)
                );
            AddToCosts.Add(AddToCostsData);
            return AddToCosts;
        }
        #endregion

        #region GetPendingSetoffDataXElementForClosedPo  used while saving to database 
        /// <summary>
        /// Sets off the full remaining PendingBalanceQty rather than an entered quantity. This
        /// applies to every row with a PendingId above 0, first in _bodyDataSource and then in
        /// sampleList.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForClosedPo()
        {
            XElement setoffsData = new XElement("PendingSetoff");
            int rowIndex = 0;
            foreach (var item in _bodyDataSource)
            {
                if (item.PendingId > 0)
                {
                    rowIndex++;
                    XElement SetOffData = new XElement
                        ("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndex),
                            new XAttribute("PendingSetoffValue", item.PendingBalanceQty)
                        );
                    setoffsData.Add(SetOffData);
                }
            }

            // sampleList rows get their own RNo sequence starting at 1. A PendingId that appears
            // in both lists produces two set-off elements.
            int rowIndextemp = 0;
            foreach (ProductionJobworkBodyData item in sampleList)
            {
                if (item.PendingId > 0)
                {
                    rowIndextemp++;
                    XElement SetOffData = new XElement
                        ("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", rowIndextemp),
                            new XAttribute("PendingSetoffValue", item.PendingBalanceQty)
                        );
                    setoffsData.Add(SetOffData);
                }
            }
            return setoffsData;
        }
        #endregion

        #region Convert Database Criteria into ViewModel(Grid)
        /// <summary>
        /// Rebuilds _bodyDataSourceForBOMProducts from the child elements of productsXEle, keeping
        /// only rows with a positive PendingBalanceQty. A null argument just leaves the list empty.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle)
        {
            #region Products
            // Clearing first means each call replaces the list's previous contents instead of
            // appending to them.
            _bodyDataSourceForBOMProducts.Clear();
            if (productsXEle != null)
            {
                foreach (XElement ProductsRow in productsXEle.Elements())
                {
                    // Each row is created bound to this view model, and only attributes present on
                    // the element are copied. An absent attribute leaves whatever value the
                    // constructor set.
                    ProductionJobworkBodyData bodyData = new ProductionJobworkBodyData(this);
                    if (ProductsRow.Attribute("ProductId") != null)
                    {
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(ProductsRow.Attribute("ProductId").Value);
                    }

                    // The grade is fetched through lh, using the grade id that lh links to the
                    // product's id.
                    bodyData.Grade = lh.GetMasterDataFromDataBaseUsingMstId(lh.GetGradeId(bodyData.Product.Id));


                    if (bodyData.Product != null)
                    {
                        MstType ProductGroupData = new MstType();
                        ProductGroupData.Id = bodyData.Product.ParentId;
                        ProductGroupData.Name = bodyData.Product.Group.Name;               
                        List<MstType> list = new List<MstType>();
                        // A group is added to ProductGroupList only when no entry with the same Id
                        // exists yet, so ten products of one group add it once. The row itself
                        // still gets the new MstType built above, not the instance already in the
                        // list.
                        list = ProductGroupList.Where(x => x.Id.Equals(ProductGroupData.Id)).ToList();
                        if (list != null && list.Count == 0)
                        {
                            ProductGroupList.Add(ProductGroupData);
                        }
                        bodyData.ProductsGroupMstType = ProductGroupData;
                    }

                    if (ProductsRow.Attribute("PendingQty") != null)
                    {
                        // Convert.ToDecimal on a string parses with the current culture, so the
                        // decimal separator in the XML must match it.
                        bodyData.PendingQty = Convert.ToDecimal(ProductsRow.Attribute("PendingQty").Value);
                    }

                    if (ProductsRow.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(ProductsRow.Attribute("PendingBalanceQty").Value);
                    }


                    // A ProjectId of 0 or below leaves AgainestTransId untouched. A positive one,
                    // say 42, is copied into it as 42.
                    if (ProductsRow.Attribute("ProjectId") != null && Convert.ToInt64(ProductsRow.Attribute("ProjectId").Value) > 0)
                    {
                        bodyData.AgainestTransId = Convert.ToInt64(ProductsRow.Attribute("ProjectId").Value);
                    }

                    // The test uses the parsed value, so a row whose element lacks
                    // PendingBalanceQty is kept only if the constructor's value is above zero.
                    if ((bodyData.PendingBalanceQty > 0)) _bodyDataSourceForBOMProducts.Add(bodyData);
                }
            }
            #endregion
        }
        #endregion
    }
}
