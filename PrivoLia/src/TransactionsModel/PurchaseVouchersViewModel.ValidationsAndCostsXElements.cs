/*
 * Checks whether the purchase voucher grids and header may be saved, and turns the header, footer,
 * cost grids and row margins into XML elements that each carry MenuItemId and TransId. The body
 * checks walk _bodyDataSource row by row, return false at the first bad row, and return true only
 * when at least one row passed. Most loops treat the last grid row as an empty entry row: they
 * skip it, or require it to stay blank. The XElement builders read _headerData, _footerData,
 * _allocatedCostsSummaryData and the cost data sources, and dereference their nested objects
 * without null checks, so those must be filled first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;


using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

using BrivaVio;

using Newtonsoft.Json;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel 
    {
        #region MaterialReceipt

        /// <summary>
        /// A row other than the last is valid only when it has a product, a non-zero Qty, and
        /// AcceptedQty plus RejectedQty equal to Qty. Rows with a null Product are skipped and do
        /// not count. With one row the loop checks nothing and the result is false. With three
        /// rows, rows 1 and 2 are checked and row 3 must be blank.
        /// </summary>
        public bool DoBodyTransactionValidationForMaterialReceipts()
        {
            // Stays false unless some checked row passes, so a grid with only skipped rows is
            // rejected.
            bool returnStatus = false;

            if (_bodyDataSource.Count > 0)
            {
                int rNo = 0;
                foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    rNo++;

                    // Every row before the last is checked here; the last row goes to the else-if
                    // below.
                    if (rNo < _bodyDataSource.Count)
                    {
                        if (bodyData.Product != null)
                        {
                            if (bodyData.Product.Id > 0 && bodyData.Qty != 0)
                            {
                                // Example: Qty 10 with AcceptedQty 7 and RejectedQty 3 passes;
                                // AcceptedQty 7 and RejectedQty 2 returns false.
                                if ((bodyData.AcceptedQty + bodyData.RejectedQty) == bodyData.Qty)
                                {
                                    MstBaseUnitData baseProduct = _mph.GetMstBaseUnitDataByGivenId(bodyData.Product.Id);

                                    // The RMA rule applies only when RMA is on and the product's
                                    // serial-number setting passes the barcode type check.
                                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(baseProduct.IsSerialNoProduct))
                                    {
                                        // Serial or manual barcodes on a unique row need one RMA
                                        // entry per unit: Qty 4 needs exactly 4 entries.
                                        if (bvh.ValidationForSerialAndManualBarcodeTypes(baseProduct.IsSerialNoProduct) && bodyData.IsUnique.Equals(1))
                                        {
                                            if (bodyData.Qty == bodyData.RMADataSource.Count)
                                            {
                                                returnStatus = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // Any other barcode case needs exactly one RMA entry,
                                            // whatever the quantity.
                                            if (bodyData.RMADataSource.Count == 1)
                                            {
                                                returnStatus = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }

                                    // Reached after the RMA checks pass or are not needed, so the
                                    // row counts as valid either way.
                                    returnStatus = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && (rNo == _bodyDataSource.Count))
                    {
                        // With more than one row, the last one must be blank: a product with a
                        // positive Id or a non-zero Qty there means an unfinished row and fails
                        // the whole grid.
                        if ((bodyData.Product != null && bodyData.Product.Id > 0) || bodyData.Qty != 0)
                        {
                            return false;
                        }
                    }
                }
            }

            return returnStatus;
        }

        #endregion

        #region PurchaseOrder, Proforma, PurchaseVoucher

        /// <summary>
        /// Valid when the date text is non-empty and both branch and party are set with positive
        /// Ids. The null checks come first because the Id checks dereference the same objects.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same row rules as the material receipt check without the quantity split or RMA checks:
        /// each row before the last that has a product needs a positive product Id and a non-zero
        /// Qty, and the last row of a multi-row grid must be blank. A one-row grid returns false.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()
        {
            bool returnStatus = false;

            if (_bodyDataSource.Count > 0)
            {
                int rNo = 0;
                foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    rNo++;

                    if (rNo < _bodyDataSource.Count)
                    {
                        if (bodyData.Product != null)
                        {
                            if (bodyData.Product.Id > 0 && bodyData.Qty != 0)
                            {
                                returnStatus = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && (rNo == _bodyDataSource.Count))
                    {
                        if ((bodyData.Product != null && bodyData.Product.Id > 0) || bodyData.Qty != 0)
                        {
                            return false;
                        }
                    }
                }
            }

            return returnStatus;
        }

        #endregion

        #region Rejected Stock Received From Branches

        public bool DoBodyTransactionValidationForRejectedStockReceivedFromBranches()
        {
            bool returnStatus = false;

            if (_bodyDataSource.Count > 0)
            {
                int rNo = 0;
                foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    rNo++;

                    // The counter never exceeds the row count, so every row is checked here, the
                    // last one included, and no trailing row is required to be blank.
                    if (rNo <= _bodyDataSource.Count)
                    {
                        // A row with no product is skipped, but a grid with only such rows still
                        // returns false.
                        if (bodyData.Product != null)
                        {
                            if (bodyData.Product.Id > 0 && bodyData.Qty != 0)
                            {
                                returnStatus = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return returnStatus;
        }

        #endregion

        #region PurchaseRequisitionCancellation

        /// <summary>
        /// Checks every row with no special treatment of the last one. Rows with a product need a
        /// positive product Id and a non-zero Qty; rows without one are ignored.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseRequisitionCancellation()
        {
            bool returnStatus = false;

            if (_bodyDataSource.Count > 0)
            {
                foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    if (bodyData.Product != null)
                    {
                        if (bodyData.Product.Id > 0 && bodyData.Qty != 0)
                        {
                            returnStatus = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return returnStatus;
        }

        #endregion

        #region PurchaseRequisition

        /// <summary>
        /// Needs a non-empty date text, a branch with a positive Id and a currency with a positive
        /// Id; unlike the other header checks, no party is required.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseRequisition()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Currency.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Pending and Pending Setoff

        /// <summary>
        /// Each row with a product must have a pending voucher date on or before the header date.
        /// Only the date parts are compared, so the same day at a later time still passes. An empty
        /// grid, or one with no products, returns false.
        /// </summary>
        public bool DoValidationForPendingAndPendingSetOff()
        {
            bool returnStatus = false;
            if (_bodyDataSource.Count > 0)
            {
                int rNo = 0;
                foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    rNo++;

                    if (bodyData.Product != null)
                    {
                        // Example: header date 10th and pending date 9th passes; pending date 11th
                        // returns false at once.
                        if (bodyData.PendingVDate.Date <= _headerData.Date.Date)
                        {
                            returnStatus = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return returnStatus;
        }

        #endregion

        #region Rejected Stock Received From Branches

        /// <summary>
        /// Needs a non-empty date text and both the receiving branch and FromBranch set with
        /// positive Ids.
        /// </summary>
        public bool DoHeaderTransactionValidationForRejectedStockReceivedFromBranches()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.FromBranch != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.FromBranch.Id > 0)
                {
                    return true;
                }
            }
            return false; ;
        }

        #endregion

        #region Purchase Return

        /// <summary>
        /// Rows before the last need a product and a contra account with positive Ids, a non-zero
        /// Qty and a passing RMA check. Rows over their pending balance are marked but do not stop
        /// the loop, so every such row gets its marker before the grid is failed.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseReturn()
        {
            bool returnStatus = false;

            if (_bodyDataSource.Count > 0)
            {
                // rNoForBalanceQtyExceed keeps the number of the last row that went over its
                // balance; only whether it is above zero is used afterwards.
                int rNo = 0, rNoForBalanceQtyExceed = 0;
                foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    rNo++;

                    if (rNo < _bodyDataSource.Count)
                    {
                        // A row lacking either a product or a contra account is skipped, not
                        // failed.
                        if (bodyData.Product != null && bodyData.ContraAccount != null)
                        {
                            if (bodyData.Product.Id > 0 && bodyData.ContraAccount.Id > 0 && bodyData.Qty != 0)
                            {
                                if (RMABodyValidation(bodyData))
                                {
                                    // The balance limit applies only to rows linked to a pending
                                    // entry. Example: PendingBalanceQty 5 with Qty 6 is marked;
                                    // Qty 5 passes.
                                    if (bodyData.PendingId > 0 && bodyData.PendingBalanceQty < bodyData.Qty)
                                    {
                                        // ErrorLabel and ToolTip are set on the row object itself,
                                        // so the marker stays on the row after the method returns.
                                        bodyData.ErrorLabel = "*";
                                        bodyData.ToolTip = "Qty should not be Greater than the Pending Balance Qty";

                                        rNoForBalanceQtyExceed = rNo;
                                    }
                                    else
                                    {
                                        returnStatus = true;
                                    }
                                }
                                else return false;
                            }
                            else return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && (rNo == _bodyDataSource.Count))
                    {
                        if ((bodyData.Product != null && bodyData.Product.Id > 0) || bodyData.Qty != 0)
                        {
                            return false;
                        }
                    }
                }

                // Any row over its balance fails the grid, even when other rows passed and set
                // returnStatus to true.
                if (rNoForBalanceQtyExceed > 0)
                {
                    returnStatus = false;
                }

            }

            return returnStatus;
        }

        /// <summary>
        /// A row passes when RMA is off, when neither row-wise barcode option is on, or when the
        /// barcode type check fails for the product. Otherwise it applies the same entry-count rule
        /// as the material receipt check: one entry per unit for unique serial or manual barcode
        /// rows, exactly one entry for the rest.
        /// </summary>
        private bool RMABodyValidation(PurchaseVouchersBodyData dgRowData)
        {
            bool returnStatus = false;

            // Looks up the product's base unit data through a new MasterPropertiesHelper rather
            // than the shared _mph used by the material receipt check.
            MstBaseUnitData baseProduct = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dgRowData.Product.Id);
            //rma
            

            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(baseProduct.IsSerialNoProduct))
            {
                if (bvh.ValidationForSerialAndManualBarcodeTypes(baseProduct.IsSerialNoProduct) && dgRowData.IsUnique.Equals(1))
                {
                    if (dgRowData.Qty == dgRowData.RMADataSource.Count)
                    {
                        returnStatus = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (dgRowData.RMADataSource.Count == 1)
                    {
                        returnStatus = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else returnStatus = true;

            return returnStatus;
        }
        #endregion

        /// <summary>
        /// Builds one OtherCostsData element per row of the other costs grid, leaving out the last
        /// row. RNo counts from 1 in grid order, and the tax and charge attributes are always
        /// written as zero with TabId 0.
        /// </summary>
        public XElement GetOtherCostsXElement()
        {
            XElement bodyXElement = new XElement("OtherCosts");
            int rNo = 0;
            foreach (OtherCostsData otherCostsData in _otherCostsDataSource)
            {
                rNo++;

                // With three rows, rows 1 and 2 are written and row 3 is left out; a one-row grid
                // gives an empty OtherCosts element.
                if (rNo < _otherCostsDataSource.Count)
                {
                    // Account and Executive are dereferenced directly, so every written row needs
                    // both set.
                    XElement bodyRecordXElement = new XElement("OtherCostsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("AccountId", otherCostsData.Account.Id),
                        new XAttribute("Amount", otherCostsData.Amount),
                        new XAttribute("AmountInCC", otherCostsData.AmountInCC),
                        new XAttribute("ExecutiveId", otherCostsData.Executive.Id),
                        new XAttribute("LineInfo", otherCostsData.LineInfo),
                        new XAttribute("IsVAT", 0),
                        new XAttribute("IsBasis", 0),
                        new XAttribute("ServiceTaxRate", 0),
                        new XAttribute("ServiceTax", 0),
                        new XAttribute("EdCessRate", 0),
                        new XAttribute("EdCess", 0),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("VATRate", 0),
                        new XAttribute("VAT", 0),
                        new XAttribute("CSTRate", 0),
                        new XAttribute("CST", 0),
                        new XAttribute("TotalCharges", 0),
                        new XAttribute("TabId", 0));

                    bodyXElement.Add(bodyRecordXElement);
                }
            }
            return bodyXElement;
        }

        /// <summary>
        /// Same layout as the other costs XML, but ExecutiveId is 0 and LineInfo empty, and the
        /// row's IsVAT and IsBasis values are written instead of zeros. The last grid row is left
        /// out.
        /// </summary>
        public XElement GetAllocatedCostsXElement()
        {
            XElement bodyXElement = new XElement("AllocatedCosts");
            int rNo = 0;
            foreach (AllocatedCostData allocatedCostData in _allocatedCostsDataSource)
            {
                rNo++;

                if (rNo < _allocatedCostsDataSource.Count)
                {
                    XElement bodyRecordXElement = new XElement("AllocatedCostsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("AccountId", allocatedCostData.Account.Id),
                        new XAttribute("Amount", allocatedCostData.Amount),
                        new XAttribute("AmountInCC", allocatedCostData.AmountInCC),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("LineInfo", string.Empty),
                        new XAttribute("IsVAT", allocatedCostData.IsVAT),
                        new XAttribute("IsBasis", allocatedCostData.IsBasis),
                        new XAttribute("ServiceTaxRate", 0),
                        new XAttribute("ServiceTax", 0),
                        new XAttribute("EdCessRate", 0),
                        new XAttribute("EdCess", 0),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("VATRate", 0),
                        new XAttribute("VAT", 0),
                        new XAttribute("CSTRate", 0),
                        new XAttribute("CST", 0),
                        new XAttribute("TotalCharges", 0),
                        new XAttribute("TabId", 0));

                    bodyXElement.Add(bodyRecordXElement);
                }
            }
            return bodyXElement;
        }

        /// <summary>
        /// Same layout again for import costs, leaving out the last row. Here ExecutiveId carries
        /// the row's ContraAccount Id, the service tax, cess, VAT and CST rates and amounts and
        /// TotalCharges come from the row, and TabId is 1 rather than 0.
        /// </summary>
        public XElement GetImportCostsXElement()
        {
            XElement bodyXElement = new XElement("ImportCosts");
            int rNo = 0;
            foreach (ImportCostData importCostData in _importCostsDataSource)
            {
                rNo++;

                if (rNo < _importCostsDataSource.Count)
                {
                    XElement bodyRecordXElement = new XElement("ImportCostsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("AccountId", importCostData.Account.Id),
                        new XAttribute("Amount", importCostData.Amount),
                        new XAttribute("AmountInCC", importCostData.AmountInCC),
                        new XAttribute("ExecutiveId", importCostData.ContraAccount.Id),
                        new XAttribute("LineInfo", string.Empty),
                        new XAttribute("IsVAT", 0),
                        new XAttribute("IsBasis", 0),
                        new XAttribute("ServiceTaxRate", importCostData.STRate),
                        new XAttribute("ServiceTax", importCostData.ST),
                        new XAttribute("EdCessRate", importCostData.CessRate),
                        new XAttribute("EdCess", importCostData.Cess),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("VATRate", importCostData.VATRate),
                        new XAttribute("VAT", importCostData.VAT),
                        new XAttribute("CSTRate", importCostData.CSTRate),
                        new XAttribute("CST", importCostData.CST),
                        new XAttribute("TotalCharges", importCostData.TotalCharges),
                        new XAttribute("TabId", 1));

                    bodyXElement.Add(bodyRecordXElement);
                }
            }
            return bodyXElement;
        }

        /// <summary>
        /// Builds one margin element per body row except the last, using VoucherDataHelper to shape
        /// each element from the row's rates and ratios.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXElement = new XElement("ProductsMarginDetails");
            int rNo = 0;
            foreach (PurchaseVouchersBodyData bodyData in _bodyDataSource)
            {
                // rNo is compared before it is raised, so with three rows the values 0 and 1 pass
                // and 2 fails, leaving the last row out. The element uses the row's own RNo, not
                // this counter.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement barcodeRecordXElement = vdh.GetProductMarginsXelementData(_menuItemId, _transId, bodyData.RNo, string.Empty, 0, 0, bodyData.PRate,
                                bodyData.SalesRate, bodyData.ProfitPerc, bodyData.SalesRateInCC, bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, 0, 0);
                    barcodeXElement.Add(barcodeRecordXElement);
                }
            }
            return barcodeXElement;
        }

        /// <summary>
        /// Wraps a single SummaryData element built from the footer totals. Some attributes take
        /// values from differently named sources: BED and AddlVAT take the allocated cost summary's
        /// RatioWithVAT and RatioWithoutVAT, and EdCess is the sum of the footer's EdCess and Cess.
        /// Example: EdCess 4 and Cess 2 are written as 6.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryXElement = new XElement("Summary");

            XElement summaryDataXElement = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", _footerData.Gross),
                new XAttribute("Disc", _footerData.Disc),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                new XAttribute("AssVal", _footerData.AssVal),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", _allocatedCostsSummaryData.RatioWithVAT),
                new XAttribute("EdCess", _footerData.EdCess + _footerData.Cess),
                new XAttribute("SHEdCess", _footerData.SHEdCess),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", _allocatedCostsSummaryData.RatioWithoutVAT),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", _footerData.Charges),
                new XAttribute("Deductions", _footerData.Deductions),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", _footerData.Adjusted),
                new XAttribute("Payment", _footerData.Payments),
                new XAttribute("Balance", _footerData.Balance),
                new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                new XAttribute("BillDisc", _footerData.BillDisc),
                new XAttribute("TDS", _footerData.TDSAmounttoDeduct),
                new XAttribute("OtherCosts", _footerData.OtherCosts));

            summaryXElement.Add(summaryDataXElement);

            return summaryXElement;
        }

        /// <summary>
        /// Wraps a single HeaderData element. Many attributes are filled from header fields whose
        /// names differ from the attribute name; WarehouseId, for example, carries COTQ.
        /// Convert.ToInt32 turns the values it wraps into integers before writing. Every nested
        /// object such as Location, VATAccount, Agent, BarcodePolicyData.BaseData and StorageBin is
        /// dereferenced, so each must be set.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXElement = new XElement("Header");

            XElement headerDataXElement = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsString),
                    new XAttribute("DueDate", _headerData.DueDateAsString),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", _headerData.COTQ),
                    new XAttribute("AccountId", _headerData.Party.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                    new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", _headerData.FCForm),
                    new XAttribute("DivisionId", Convert.ToInt32(_headerData.AMLTSR)),
                    new XAttribute("ProjectId", Convert.ToInt32(_headerData.SMarkUp)),
                    new XAttribute("ProfitCentreId", _headerData.NonInventory),
                    new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                    new XAttribute("AreaId", _headerData.ManualTaxes),
                    new XAttribute("BeatId", Convert.ToInt32(_headerData.IsBSD)),
                    new XAttribute("RouteId", _headerData.TransitBin.Id),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.MrVNo),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                    new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                    new XAttribute("EdCessAccountId", _headerData.TCSAccount.Id),
                    new XAttribute("SHEdCessAccountId", _headerData.IsEWaybill),
                    new XAttribute("Broker", _headerData.Broker),
                    new XAttribute("Waybill", _headerData.Waybill),
                    new XAttribute("Vehicle", _headerData.Vehicle),
                    new XAttribute("Driver", _headerData.Driver),
                    new XAttribute("CurrencyId", _headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("BRSStatus", string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXElement.Add(headerDataXElement);

            return headerXElement;
        }
    }
}
