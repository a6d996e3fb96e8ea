/*
 * Keeps the purchase screen's footer totals in step with its detail grids, resets the body grid
 * and header fields between entries, totals goods quantities per product for the header storage
 * bin, and builds the XML fragments saved for requisition and order transactions. Each summary
 * method sums one grid collection into a field of _footerData, and the allocated-cost summary also
 * pushes shared ratios down to every body row. The XML builders share _transId and walk
 * _bodyDataSource with the same filter, requisition quantity above zero and the given branch, so
 * the row numbers they emit line up. The product builder writes each row's number back into the
 * row, and the pending builder advances the shared _pendingId counter on every included row.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        #region footer values with summary data

        //Update Charges & Deductions For StockIn
        public void UpdateChargedDeductionsSummary()
        {
            // Enumerable.Sum returns zero for an empty sequence, so clearing the charges grid and
            // calling this again resets all five footer values to zero rather than failing.
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            // TotalCharges is summed from each row's own TotalCharges, not rebuilt here from
            // Charges, VAT and CST, so the footer is only as consistent as the rows are.
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        //Update Other Costs
        public void UpdateOtherCostsSummary()
        {
            // Recomputed in full from the grid on every call, so an added, edited or deleted row
            // is reflected simply by calling this again.
            _footerData.OtherCosts = _otherCostsDataSource.Sum(x => x.Amount);
        }

        //Update Bill Adjustments
        public void UpdateBillsAdjustmentsSummary()
        {
            // Like the other summaries, a full recompute from the adjustments grid, giving zero
            // when that grid is empty.
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }

        //Update Allocated Cost
        public void UpdateAllocatedCostsSummary()
        {
            // The footer total comes from the allocated-costs grid, while the ratios below come
            // from _allocatedCostsSummaryData, so those ratios must already be current before this
            // is called.
            _footerData.AllocatedCosts = _allocatedCostsDataSource.Sum(x => x.Amount);

            // Every body row receives the same pair of ratios; nothing here computes them per row,
            // and rows added later only get them on the next call.
            foreach (var a in _bodyDataSource)
            {
                a.RatioWithVAT = _allocatedCostsSummaryData.RatioWithVAT;
                a.RatioWithoutVAT = _allocatedCostsSummaryData.RatioWithoutVAT;
            }
        }

        //Update Import Cost
        public void UpdateImportCostsSummary()
        {
            _footerData.ICValue = _importCostsDataSource.Sum(x => x.Amount);
        }

        //Update the row values which is based in bill wise based on No of bills
        public void UpdateSummaryValues()
        {
            //Bill Adjustments
            UpdateBillsAdjustmentsSummary();

            //Charged Deductions
            UpdateChargedDeductionsSummary();

            //Payments
            UpdatePaymentsSummary();
        }

        #endregion


        #region others

        //Clearing all the values
        public void ClearingAccountsBodyValues()
        {
            // The body grid is emptied and at once given one fresh row seeded from the header, so
            // the grid is never left without an editable row; footer totals are not recomputed
            // here.
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            // Only these four grids are cleared; other costs, allocated costs and import costs
            // keep their rows.
            _paymentsDataSource.Clear();
        }

        /// <summary>
        /// Creates one blank body row owned by this view model and seeds it with header defaults,
        /// so a new line starts with the header's contra account, executive and location.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            //new ROW
            ProductionFENTAZAPurchaseBodyData data = new ProductionFENTAZAPurchaseBodyData(this);
            // The contra account is looked up again through lh using the header account's id,
            // while Executive and Location are taken directly from the header; a null
            // ContraAccount on the header throws here.
            data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
            data.Executive = _headerData.Executive;
            data.Location = _headerData.Location;
            // Runs before the new row is added to _bodyDataSource, so during this call the grid
            // does not yet contain the blank row.
            GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// Resets the free-text header fields to empty strings and the four dates to the current
        /// time, and zeroes the voucher number and Import, while party, accounts, location, branch
        /// and bin stay as they were for the next entry.
        /// </summary>
        public void ClearingTextFields()
        {
            // Empty strings rather than null matter later, because the XML header builders pass
            // these values straight to XAttribute, which throws on a null value.
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            // DateTime.Now is read separately for each date, so the four values can differ by a
            // few ticks.
            _headerData.Date = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            // Attachments are cleared together with the text fields, so a new entry does not
            // inherit the previous entry's documents.
            DocumentAttachmentClearProcess();
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        #endregion


        #region Goods

        /// <summary>
        /// Totals body quantities per product for the header's storage bin, giving one
        /// ProductBalancesData per product; for example rows of product 5 with qty 3, product 5
        /// with qty 2 and product 7 with qty 4 give two entries, product 5 with 5 and product 7
        /// with 4.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyList()
        {
            List<ProductBalancesData> dataList = new List<ProductBalancesData>();
            foreach (ProductionFENTAZAPurchaseBodyData data in _bodyDataSource)
            {
                // A row counts only with a chosen product, a non-zero quantity and a chosen header
                // bin; a negative quantity passes this test and lowers the product's total.
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    // The bin in this search is always the header's bin, so in practice the
                    // grouping is by product alone; the match compares the stored BaseData id with
                    // the row's product id.
                    List<ProductBalancesData> productBalancesDataList = (from x in dataList
                                                                         where x.Product.BaseData.Id.Equals(data.Product.Id) && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)
                                                                         select x).ToList();

                    // Nothing matched, so this is the first row of the product and a new balance
                    // entry is started.
                    if (productBalancesDataList != null && productBalancesDataList.Count == 0)
                    {
                        ProductBalancesData productBalancesData = new ProductBalancesData();
                        // The new ProductBalancesData must already hold Product and Branch
                        // objects, since their BaseData is set directly; both are reloaded through
                        // lh by id.
                        productBalancesData.Product.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                        productBalancesData.Qty = data.Qty;
                        // Bin and location come from the header, not from the row, so rows with
                        // different locations still fold into one entry per product.
                        productBalancesData.StorageBin = _headerData.StorageBin;
                        productBalancesData.Location = _headerData.Location;
                        productBalancesData.Branch.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Branch.Id.ToString());
                        dataList.Add(productBalancesData);
                    }
                    else
                    {
                        // Entries are added only when no match exists, so the list holds at most
                        // one entry per product and the first match is the only one; its quantity
                        // grows by this row's quantity.
                        productBalancesDataList[0].Qty = productBalancesDataList[0].Qty + data.Qty;
                    }
                }
            }
            // An empty list is returned when no row qualifies, including when the header has no
            // storage bin chosen.
            return dataList;
        }

        #endregion

        #region XML for process savings

        #region StockIn Save

        /// <summary>
        /// Builds the requisition header as a Header element holding one HeaderData element, with
        /// its ids and texts taken from _headerData, the branch from the argument, and unused
        /// dimension ids fixed at zero.
        /// </summary>
        public XElement GetHeaderDataXElementForPRQ(CommonMstData branch)
        {
            XElement result = new XElement("Header");
            // Every referenced header object must be non-null and every string value non-null,
            // since reading .Id on null throws and XAttribute rejects a null value; numbers are
            // written by LINQ to XML in culture-independent form.
            XElement headerData = new XElement("HeaderData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionJobWorkReceiptPurchaseRequisition)),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("Date", _headerData.DateAsString),
                                    new XAttribute("DueDate", _headerData.DueDateAsString),
                                    new XAttribute("BranchId", branch.Id),
                                    new XAttribute("LocationId", _headerData.Location.Id),
                                    new XAttribute("WarehouseId", 0),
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
                                    new XAttribute("DepartmentId", 0),
                                    new XAttribute("DivisionId", 0),
                                    new XAttribute("ProjectId", 0),
                                    new XAttribute("ProfitCentreId", 0),
                                    new XAttribute("CostCentreId", 0),
                                    new XAttribute("AreaId", 0),
                                    new XAttribute("BeatId", 0),
                                    new XAttribute("RouteId", 0),
                                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                    new XAttribute("MRVNoId", 0),
                                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                    new XAttribute("LRNo", _headerData.LRNo),
                                    new XAttribute("LRDate", _headerData.LRDateAsString),
                                    new XAttribute("Remarks", _headerData.Remarks),
                                    new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                    new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                    new XAttribute("BEDAccountId", 0),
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
                                    new XAttribute("BRSStatus", string.Empty),
                                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)

                                  );

            // The wrapper always holds exactly one HeaderData child.
            result.Add(headerData);
            return result;
        }

        /// <summary>
        /// Emits one ProductsData element per body row that has a positive requisition quantity and
        /// belongs to the given branch, so calling it once per branch splits the body into
        /// per-branch transactions.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPRQ(CommonMstData branch)
        {
            XElement result = new XElement("Products");
            // Counts only rows that pass both tests, so numbers are contiguous from 1 within each
            // call.
            int rNo = 0;

            foreach (ProductionFENTAZAPurchaseBodyData data in _bodyDataSource)
            {
                // The quantity written below is RequisitionQty, not the row's Qty, so rows with
                // nothing to requisition are left out entirely.
                if (data.RequisitionQty > 0)
                {
                    if (data.Branch.Id.Equals(branch.Id))
                    {
                        // Example: rows A (qty 2, branch 1), B (qty 0) and C (qty 5, branch 1) for
                        // branch 1 give A number 1 and C number 2, while B and rows of other
                        // branches keep whatever RNo they had.
                        rNo = rNo + 1;
                        // Writing the number back into the row ties the grid row to its emitted
                        // line.
                        data.RNo = rNo;

                        // PendingId comes from the row itself, not from _pendingId; Date1 to Date3
                        // are today's date as year-month-day text, and a null Unit, Size, Color,
                        // Location or Executive on the row throws here.
                        XElement xdata = new XElement("ProductsData",
                                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionJobWorkReceiptPurchaseRequisition)),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("PendingId", data.PendingId),
                                                        new XAttribute("ProductId", data.Product.Id),
                                                        new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                                        new XAttribute("UnitId", data.Unit.Id),
                                                        new XAttribute("Qty", data.RequisitionQty),
                                                        new XAttribute("CF", data.CF),
                                                        new XAttribute("FreeUnitId", 0),
                                                        new XAttribute("FreeQty", 0),
                                                        new XAttribute("FreeCF", 0),
                                                        new XAttribute("MRP", data.MRP),
                                                        new XAttribute("MRPAmount", data.MRPAmount),
                                                        new XAttribute("Rate", data.Rate),
                                                        new XAttribute("Gross", data.Gross),
                                                        new XAttribute("DiscRate", data.DiscRate),
                                                        new XAttribute("Disc", data.Disc),
                                                        new XAttribute("AddlDiscRate", 0.0),			//Not Available
                                                        new XAttribute("AddlDisc", 0.0),				//Not Available
                                                        new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                                                        new XAttribute("AssVal", data.AssVal),
                                                        new XAttribute("ServiceTaxRate", data.STRate),
                                                        new XAttribute("ServiceTax", data.ST),
                                                        new XAttribute("BEDRate", 0.0),					//Not Available
                                                        new XAttribute("BED", 0.0),						//Not Available
                                                        new XAttribute("EdCessRate", data.EdCessRate),
                                                        new XAttribute("EdCess", data.EdCess),
                                                        new XAttribute("SHEdCessRate", data.SHEdCessRate),
                                                        new XAttribute("SHEdCess", data.SHEdCess),
                                                        new XAttribute("CSTRate", data.CSTRate),
                                                        new XAttribute("CST", data.CST),
                                                        new XAttribute("VATRate", data.VATRate),
                                                        new XAttribute("VAT", data.VAT),
                                                        new XAttribute("Net", data.Net),
                                                        new XAttribute("LocationId", data.Location.Id),
                                                        new XAttribute("WarehouseId", 0),
                                                        new XAttribute("AgentId", _headerData.Agent.Id),
                                                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                        new XAttribute("ExecutiveId", data.Executive.Id),
                                                        new XAttribute("DepartmentId", 0),       //Not Available
                                                        new XAttribute("DivisionId", 0),         //Not Available
                                                        new XAttribute("ProjectId", 0),          //Not Available
                                                        new XAttribute("ProfitCentreId", 0),     //Not Available
                                                        new XAttribute("CostCentreId", 0),       //Not Available
                                                        new XAttribute("BinId", 0),
                                                        new XAttribute("AreaId", 0),        //Not Available
                                                        new XAttribute("BeatId", 0),        //Not Available
                                                        new XAttribute("RouteId", 0),       //Not Available
                                                        new XAttribute("LineInfo", data.LineInfo),
                                                        new XAttribute("SizeId", data.Size.Id),
                                                        new XAttribute("DueDate", data.DueDateAsString),
                                                        new XAttribute("ColorId", data.Color.Id),
                                                        new XAttribute("Narration1", string.Empty),
                                                        new XAttribute("Narration2", string.Empty),
                                                        new XAttribute("Narration3", string.Empty),
                                                        new XAttribute("Narration4", string.Empty),
                                                        new XAttribute("Narration5", string.Empty),
                                                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new XAttribute("CustomsDutyRate", 0m),
                                                        new XAttribute("CustomsDuty", 0m),
                                                        new XAttribute("AddlDutyRate", 0m),
                                                        new XAttribute("AddlDuty", 0m),
                                                        new XAttribute("TypeId", 0),
                                                        new XAttribute("SubTypeId", 0),
                                                        new XAttribute("StyleId", 0),
                                                        new XAttribute("VariantId", 0),
                                                        new XAttribute("MarginRate", 0m),
                                                        new XAttribute("SDiscRate", 0m),
                                                        new XAttribute("RackId", 0),
                                                        new XAttribute("StyleNo", string.Empty),
                                                        new XAttribute("UPLUG", 0)
                                        );

                        // Each qualifying row adds one child, so with no qualifying rows the
                        // Products element is returned empty.
                        result.Add(xdata);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Emits one PendingData element per body row, under the same filter and numbering as the
        /// product builder, so for the same branch and unchanged rows the RNo values of the two
        /// fragments match one to one.
        /// </summary>
        public XElement GetPendingDataXElementForPRQ(PendingType pendingType, CommonMstData branch)
        {
            XElement result = new XElement("Pending");
            // Row numbers restart at 1 on each call, whereas the pending ids below keep rising
            // across calls.
            int rNo = 0;

            foreach (ProductionFENTAZAPurchaseBodyData data in _bodyDataSource)
            {
                // Same requisition test as the product builder; if the two filters ever differ,
                // pending and product row numbers stop lining up.
                if (data.RequisitionQty > 0)
                {
                    if (data.Branch.Id.Equals(branch.Id))
                    {
                        // Unlike the product builder, this does not write the number back into the
                        // row.
                        rNo = rNo + 1;
                        // The counter is raised before use, so the first element gets the previous
                        // value plus one, and every call spends ids even when the resulting XML is
                        // not saved.
                        _pendingId = _pendingId + 1;


                        // The pending value is the requisition quantity, based on the header party
                        // and keyed by product, with PendingToBranchId fixed at zero.
                        XElement xdata = new XElement("PendingData",
                                                        new XAttribute("PendingId", _pendingId),
                                                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionJobWorkReceiptPurchaseRequisition)),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RNo", rNo),
                                                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                        new XAttribute("PendingBranchId", branch.Id),
                                                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                                                        new XAttribute("PendingItemId", data.Product.Id),
                                                        new XAttribute("PendingValue", data.RequisitionQty),
                                                        new XAttribute("PendingToBranchId", 0)
                                        );

                        // As with products, no qualifying rows leaves the Pending element empty.
                        result.Add(xdata);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the order header with the same attribute list as the requisition header,
        /// differing in its menu item and in taking the account from the party argument instead of
        /// the header party, so one call per party and branch gives separate order headers.
        /// </summary>
        public XElement GetHeaderDataXElementForPOH(CommonMstData branch, CommonMstData party)
        {
            XElement result = new XElement("Header");
            // The two header builders hold separate attribute lists, so an attribute added to one
            // does not appear in the other; the same null rules for objects and strings apply.
            XElement headerData = new XElement("HeaderData",
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionJobWorkReceiptPurchaseOrderHosiery)),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("Date", _headerData.DateAsString),
                                    new XAttribute("DueDate", _headerData.DueDateAsString),
                                    new XAttribute("BranchId", branch.Id),
                                    new XAttribute("LocationId", _headerData.Location.Id),
                                    new XAttribute("WarehouseId", 0),
                                    new XAttribute("AccountId", party.Id),
                                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                    new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                    new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                                    new XAttribute("AgentId", _headerData.Agent.Id),
                                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                                    new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                    new XAttribute("DepartmentId", 0),
                                    new XAttribute("DivisionId", 0),
                                    new XAttribute("ProjectId", 0),
                                    new XAttribute("ProfitCentreId", 0),
                                    new XAttribute("CostCentreId", 0),
                                    new XAttribute("AreaId", 0),
                                    new XAttribute("BeatId", 0),
                                    new XAttribute("RouteId", 0),
                                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                    new XAttribute("MRVNoId", 0),
                                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                    new XAttribute("LRNo", _headerData.LRNo),
                                    new XAttribute("LRDate", _headerData.LRDateAsString),
                                    new XAttribute("Remarks", _headerData.Remarks),
                                    new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                    new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                    new XAttribute("BEDAccountId", 0),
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
                                    new XAttribute("BRSStatus", string.Empty),
                                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)

                                  );

            // As in the requisition header, the Header wrapper holds one HeaderData child.
            result.Add(headerData);
            return result;
        }

        #endregion

        #endregion
    }
}
