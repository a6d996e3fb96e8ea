/*
 * Validation gates and XML builders for a medicines purchase voucher view model, working over the
 * shared header data, body row collection, footer totals and cost grids. The validators return
 * true only when the current grid state is complete for one voucher flow; several of them report a
 * problem by returning false as soon as a row fails. Most body and cost collections are treated as
 * ending with a trailing entry row. The validators require that row to be blank, and the builders
 * leave it out. Each XML builder stamps _menuItemId and _transId onto the elements it produces.
 */
#region USING DIRECTIVES
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Linq;

#endregion USING DIRECTIVES

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {


        // Methods


        public bool DoBodyTransactionValidationForMaterialReceipts()
        {
            // flag only becomes true once some row passes its checks, so an empty grid, or one
            // where no row is checked, yields false.
            bool flag = false;


            if (this._bodyDataSource.Count > 0)
            {

                // i is the 1-based position of the current row; it separates the data rows from
                // the trailing entry row, which is the last one.
                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData dgRowData in _bodyDataSource)
                {
                    i++;
                    // Every row before the last is a data row. With a single row, that row counts
                    // as the trailing row and matches neither branch, so the method returns false.
                    if (i < _bodyDataSource.Count)
                    {
                        // Rows whose Product is null are skipped without failing and without
                        // setting flag.
                        if (dgRowData.Product != null)
                        {
                            if ((dgRowData.Product.Id > 0) && (dgRowData.Qty != 0))
                            {
                                // The accepted and rejected quantities must add up to the ordered
                                // quantity exactly. For example, Qty 10 with 7 accepted and 3
                                // rejected passes, while 7 and 2 returns false.
                                if ((dgRowData.AcceptedQty + dgRowData.RejectedQty) == dgRowData.Qty)
                                {
                                    // The product's base unit data supplies IsSerialNoProduct,
                                    // which decides whether the barcode/RMA checks below apply to
                                    // this row.
                                    var data = _mph.GetMstBaseUnitDataByGivenId(dgRowData.Product.Id);
                                    //Rows Count Validation

                                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                                    {
                                        // Serial or manual barcode products marked unique need one
                                        // RMA entry per unit. Any other barcode product needs
                                        // exactly one RMA entry for the whole row.
                                        if (bvh.ValidationForSerialAndManualBarcodeTypes(data.IsSerialNoProduct) && dgRowData.IsUnique.Equals(1))
                                        {
                                            // For example, Qty 3 requires exactly 3 entries in
                                            // RMADataSource; 2 or 4 fails the whole voucher.
                                            if ((dgRowData.Qty) == dgRowData.RMADataSource.Count)
                                            {
                                                flag = true;

                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // A non-unique barcode row carries a single RMA entry
                                            // no matter what the quantity is.
                                            if (dgRowData.RMADataSource.Count == 1)
                                            {
                                                flag = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }

                                    // A row that reaches this point has passed all its checks,
                                    // whether or not the RMA block ran.
                                    flag = true;


                                }
                                else return false;
                            }
                            else return false;
                        }
                    }
                    else if (this._bodyDataSource.Count > 1 && i == this._bodyDataSource.Count)
                    {
                        // The trailing row must be blank. Because && binds tighter than ||, it
                        // fails when it holds a product with a positive Id, or when its Qty is
                        // non-zero. A null Product with Qty 0 passes, and so does a product with
                        // Id 0 and Qty 0.
                        if (dgRowData.Product != null && dgRowData.Product.Id > 0 || dgRowData.Qty != 0) { return false; }
                        flag = true;
                    }
                }
            }
            // true means at least one row set flag and no check returned false along the way.
            return flag;
        }

        /// <summary>
        /// Returns true only when DateAsString is non-empty and both Branch and Party are set with
        /// positive Ids.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsString))
            { if (_headerData.Branch != null && _headerData.Party != null) { if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0) { return true; } } }
            return false;
        }
        /// <summary>
        /// Same row walk as the material receipts check: each data row with a product needs a
        /// positive product Id and a non-zero Qty, and the trailing row must be blank. There are no
        /// accepted/rejected or RMA checks here.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()
        {
            bool flag = false;

            if (this._bodyDataSource.Count > 0)
            {

                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData dgRowData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (dgRowData.Product != null)
                        {
                            if ((dgRowData.Product.Id > 0) && (dgRowData.Qty != 0))
                            { flag = true; }
                            else return false;
                        }
                    }
                    else if (this._bodyDataSource.Count > 1 && i == this._bodyDataSource.Count)
                    {
                        // Applies the same blank-trailing-row rule as the material receipts check.
                        if (dgRowData.Product != null && dgRowData.Product.Id > 0 || dgRowData.Qty != 0) { return false; }
                        flag = true;
                    }
                }
            }
            return flag;
        }


        /// <summary>
        /// Each row is checked here, the last one included. Rows with a null Product are skipped,
        /// and any row holding a product needs a positive Id and a non-zero Qty.
        /// </summary>
        public bool DoBodyTransactionValidationForRejectedStockReceivedFromBranches()
        {
            bool flag = false;
            if (this._bodyDataSource.Count > 0)
            {

                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData dgRowData in _bodyDataSource)
                {
                    i++;
                    // i never exceeds the row count, so this condition holds for every row,
                    // including the trailing one.
                    if (i <= _bodyDataSource.Count)
                    {
                        if (dgRowData.Product != null)
                        {
                            if ((dgRowData.Product.Id > 0) && (dgRowData.Qty != 0))
                            { flag = true; }
                            else return false;
                        }
                    }

                }
            }
            return flag;
        }
        /// <summary>
        /// Each row holding a product needs a positive Id and a non-zero Qty, with no special
        /// handling of the last row. true requires at least one such row.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseRequisitionCancellation()
        {
            bool flag = false;

            if (this._bodyDataSource.Count > 0)
            {

                foreach (MedicinesPurchaseVouchersBodyData dgRowData in _bodyDataSource)
                {
                    if (dgRowData.Product != null)
                    {
                        if ((dgRowData.Product.Id > 0) && (dgRowData.Qty != 0))
                        { flag = true; }
                        else return false;
                    }
                }
            }
            return flag;
        }



        public bool DoHeaderTransactionValidationForPurchaseRequisition()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsString))
            {
                // Currency.Id is read directly, so Currency must be non-null whenever Branch is
                // set with a positive Id.
                if (_headerData.Branch != null) { if (_headerData.Branch.Id > 0 && _headerData.Currency.Id > 0) { return true; } }
            }
            return false;

        }

        /// <summary>
        /// Each row holding a product must have a pending voucher date on or before the voucher's
        /// header date.
        /// </summary>
        public bool DoValidationForPendingAndPendingSetOff()
        {
            bool flag = false;
            if (this._bodyDataSource.Count > 0)
            {

                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData dgRowData in _bodyDataSource)
                {
                    i++;
                    if (dgRowData.Product != null)
                    {
                        // Only calendar dates are compared; time of day is dropped. For example,
                        // pending on the 10th with a header date of the 12th passes, while pending
                        // on the 13th returns false.
                        if (dgRowData.PendingVDate.Date <= _headerData.Date.Date)
                        { flag = true; }
                        else return false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns true only when DateAsString is non-empty and both Branch and FromBranch are set
        /// with positive Ids.
        /// </summary>
        public bool DoHeaderTransactionValidationForRejectedStockReceivedFromBranches()
        {
            if (!String.IsNullOrEmpty(_headerData.DateAsString))
            { if (_headerData.Branch != null && _headerData.FromBranch != null) { if (_headerData.Branch.Id > 0 && _headerData.FromBranch.Id > 0) { return true; } } }
            return false;
        }

        /// <summary>
        /// Rows that exceed their pending balance are marked and remembered in cnt instead of
        /// ending the loop, so every such row gets its marker before the method returns false.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseReturn()
        {
            bool flag = false;
            int cnt = 0;

            if (this._bodyDataSource.Count > 0)
            {

                int i = 0;
                foreach (MedicinesPurchaseVouchersBodyData dgRowData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        // Rows lacking a product or contra account, or with ConversionQty 0, are
                        // skipped rather than failed.
                        if (dgRowData.Product != null && dgRowData.ContraAccount != null && dgRowData.ConversionQty != 0)
                        {
                            if ((dgRowData.Product.Id > 0) && (dgRowData.ContraAccount.Id > 0) && dgRowData.Qty != 0 && dgRowData.ConversionQty != 0)
                            {
                                // RMA/barcode consistency failures end validation at once with
                                // false.
                                if (RMABodyValidation(dgRowData))
                                {
                                    // The pending-balance limit applies only to rows linked to a
                                    // pending entry (PendingId > 0). For example,
                                    // PendingBalanceQty 5 with Qty 8 is marked, while Qty 5
                                    // passes.
                                    if (dgRowData.PendingId > 0 && dgRowData.PendingBalanceQty < dgRowData.Qty)
                                    {
                                        dgRowData.ErrorLabel = "*";
                                        dgRowData.ToolTip = "Qty should not be Greater than the Pending Balance Qty";
                                        // cnt keeps the position of the last over-balance row;
                                        // only whether it is non-zero matters after the loop.
                                        cnt = i;

                                    }
                                    else
                                    {
                                        flag = true;

                                    }
                                }
                                else return false;
                            }
                            else return false;
                        }
                    }
                    else if (this._bodyDataSource.Count > 1 && i == this._bodyDataSource.Count)
                    {
                        // Same blank-trailing-row rule as the other body validations.
                        if (dgRowData.Product != null && dgRowData.Product.Id > 0 || dgRowData.Qty != 0) { return false; }
                        flag = true;
                    }
                }


                // Any marked row overrides all passes, so the voucher fails even when other rows
                // set flag.
                if (cnt > 0)
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Shared by the purchase return check. It returns true when RMA tracking does not apply to
        /// the row's product; otherwise it applies the same quantity/RMA-count rule used for
        /// material receipts.
        /// </summary>
        private bool RMABodyValidation(MedicinesPurchaseVouchersBodyData dgRowData)
        {
            bool flag = false;
            // A new MasterPropertiesHelper is created on each call to look up the product's base
            // unit data.
            var data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dgRowData.Product.Id);
            // Unlike the material receipts check, RMA counts are enforced here only when a
            // row-wise barcode option (multiple or single) is also enabled.
            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
            {

                // Unique serial/manual barcode rows need RMADataSource.Count equal to Qty. Any
                // other applicable row needs exactly one entry.
                if (bvh.ValidationForSerialAndManualBarcodeTypes(data.IsSerialNoProduct) && dgRowData.IsUnique.Equals(1))
                {
                    if ((dgRowData.Qty) == dgRowData.RMADataSource.Count)
                    {
                        flag = true;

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
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
                flag = true;
            // Rows outside RMA tracking reach here through the else branch with flag already true.
            return flag;
        }

        /// <summary>
        /// Builds one OtherCostsData element per entered cost, excluding the trailing entry row. An
        /// empty collection still yields an empty OtherCosts element.
        /// </summary>
        public XElement GetOtherCostsXElement()
        {
            var otherCostsDataXElement = new XElement("OtherCosts");
            var i = 0;
            foreach (OtherCostsData otherCostsData in _otherCostsDataSource)
            {
                i = i + 1;
                // With 3 entries, only the first 2 are written, with RNo 1 and 2; RNo is the
                // 1-based grid position.
                if (i < _otherCostsDataSource.Count)
                {
                    // Account and Executive must be non-null, since their Ids are read. The tax
                    // columns and TabId are written as 0; the import costs builder fills these
                    // columns instead.
                    var otherCostDataXElement = new XElement("OtherCostsData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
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
                    otherCostsDataXElement.Add(otherCostDataXElement);
                }
            }
            return otherCostsDataXElement;
        }
        /// <summary>
        /// Same shape and trailing-row exclusion as the other costs builder.
        /// </summary>
        public XElement GetAllocatedCostsXElement()
        {
            var allocatedCostsDataXElement = new XElement("AllocatedCosts");
            var i = 0;
            foreach (AllocatedCostData allocatedCostsData in _allocatedCostsDataSource)
            {
                i = i + 1;
                if (i < _allocatedCostsDataSource.Count)
                {
                    // Allocated costs carry IsVAT and IsBasis from the row, and write ExecutiveId
                    // 0, an empty LineInfo and zero tax columns.
                    var allocatedCostDataXElement = new XElement("AllocatedCostsData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("AccountId", allocatedCostsData.Account.Id),
                    new XAttribute("Amount", allocatedCostsData.Amount),
                    new XAttribute("AmountInCC", allocatedCostsData.AmountInCC),
                    new XAttribute("ExecutiveId", 0),
                    new XAttribute("LineInfo", String.Empty),
                    new XAttribute("IsVAT", allocatedCostsData.IsVAT),
                    new XAttribute("IsBasis", allocatedCostsData.IsBasis),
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
                    allocatedCostsDataXElement.Add(allocatedCostDataXElement);
                }
            }
            return allocatedCostsDataXElement;
        }

        /// <summary>
        /// Same shape and trailing-row exclusion as the other cost builders; only this one carries
        /// tax amounts.
        /// </summary>
        public XElement GetImportCostsXElement()
        {
            var importCostsDataXElement = new XElement("ImportCosts");
            var i = 0;
            foreach (ImportCostData importCostsData in _importCostsDataSource)
            {
                i = i + 1;
                if (i < _importCostsDataSource.Count)
                {
                    // ExecutiveId here holds the row's ContraAccount.Id, the service tax and cess
                    // columns come from STRate/ST and CessRate/Cess, and TabId is 1 instead of 0.
                    var importCostDataXElement = new XElement("ImportCostsData", new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("AccountId", importCostsData.Account.Id),
                    new XAttribute("Amount", importCostsData.Amount),
                    new XAttribute("AmountInCC", importCostsData.AmountInCC),
                    new XAttribute("ExecutiveId", importCostsData.ContraAccount.Id),
                    new XAttribute("LineInfo", String.Empty),
                    new XAttribute("IsVAT", 0),
                    new XAttribute("IsBasis", 0),
                    new XAttribute("ServiceTaxRate", importCostsData.STRate),
                    new XAttribute("ServiceTax", importCostsData.ST),
                    new XAttribute("EdCessRate", importCostsData.CessRate),
                    new XAttribute("EdCess", importCostsData.Cess),
                    new XAttribute("SHEdCessRate", 0),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("VATRate", importCostsData.VATRate),
                    new XAttribute("VAT", importCostsData.VAT),
                    new XAttribute("CSTRate", importCostsData.CSTRate),
                    new XAttribute("CST", importCostsData.CST),
                    new XAttribute("TotalCharges", importCostsData.TotalCharges),
                    new XAttribute("TabId", 1));
                    importCostsDataXElement.Add(importCostDataXElement);
                }
            }
            return importCostsDataXElement;
        }

        /// <summary>
        /// Produces one margin element per body data row through
        /// VoucherDataHelper.GetProductMarginsXelementData, leaving out the trailing entry row.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfPurhaseVouchers()
        {

            VoucherDataHelper vdh = new VoucherDataHelper();
            var ProductWiseDataXElementCollection = new XElement("ProductsMarginDetails");
            var i = 0;
            foreach (MedicinesPurchaseVouchersBodyData bodyData in _bodyDataSource)
            {
                // i is checked before it is incremented, so with 4 rows the first 3 are written
                // and the last is skipped.
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;
                    // The row's own RNo is passed rather than the loop counter. The empty string
                    // and zero arguments are fixed values for every row.
                    var ProductWiseDataXElement = vdh.GetProductMarginsXelementData(_menuItemId, _transId, bodyData.RNo, string.Empty, 0,
                  0, bodyData.PRate, bodyData.SalesRate, bodyData.ProfitPerc,
                   bodyData.SalesRateInCC, bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, 0, 0);
                    ProductWiseDataXElementCollection.Add(ProductWiseDataXElement);
                }
            }
            return ProductWiseDataXElementCollection;
        }

        /// <summary>
        /// Wraps the footer totals in a single SummaryData element under Summary; _footerData and
        /// its RoundoffType must be non-null.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            var bodyDataSourceXElement = new XElement("Summary");
            // EdCess is written as the sum of the footer's EdCess and Cess, AddlDisc is always 0,
            // and AddlVAT takes the allocated costs summary's RatioWithoutVAT.
            var bodyDataXElement = new XElement("SummaryData", new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Qty", _footerData.Qty),
            new XAttribute("QtyInBase", _footerData.QtyInBase),
            new XAttribute("Gross", _footerData.Gross),
            new XAttribute("Disc", _footerData.Disc),
            new XAttribute("AddlDisc", 0),
            new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
            new XAttribute("AssVal", _footerData.AssVal),
            new XAttribute("ServiceTax", _footerData.ST),
            new XAttribute("BED", _allocatedCostsSummaryData.RatioWithVAT), //--BED COlumn Is Added to the Table --20/09/2014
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
            bodyDataSourceXElement.Add(bodyDataXElement);
            return bodyDataSourceXElement;
        }

        /// <summary>
        /// Writes one HeaderData element under Header. Every header object whose Id is read must be
        /// non-null. Because XAttribute rejects null values, string fields such as Remarks, Broker
        /// or RefBillNo must not be null either.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            var headerDataXElement = new XElement("Header");
            // Several attributes are filled from header properties under other names. For example,
            // WarehouseId comes from COTQ, DepartmentId from FCForm and RouteId from
            // TransitBin.Id, while DivisionId, ProjectId, BeatId and OrderVNoId are passed through
            // Convert.ToInt32 first.
            var headerXElement = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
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
            new XAttribute("AreaId", 0),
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
            new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),  //--responsible for BED Account Id in Table --20.09.2014
            new XAttribute("EdCessAccountId", 0),
            new XAttribute("SHEdCessAccountId", 0),
            new XAttribute("Broker", _headerData.Broker),
            new XAttribute("Waybill", _headerData.Waybill),
            new XAttribute("Vehicle", _headerData.Vehicle),
            new XAttribute("Driver", _headerData.Driver),
            new XAttribute("CurrencyId", _headerData.Currency.Id),
            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
            new XAttribute("BinId", _headerData.StorageBin.Id),
            new XAttribute("BRSStatus", String.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                      );
            // The returned Header element holds exactly one HeaderData child.
            headerDataXElement.Add(headerXElement);
            return headerDataXElement;
        }

    }
}
