/*
 * Keeps the state behind a production inventory report and turns it into XML: report filter
 * elements, and a Header plus Products pair for a voucher that assigns standard rates to finished
 * products. `_summaryData` is the one totals object. It is summed from row lists and also read for
 * the branch, price list and from-date when the header is built. `_reportDataSource` holds the
 * rows that body validation and `UpdateSummaryData` work on. The callers fill
 * `_summaryData.CBranch`, `CPriceList` and `_transId` before building the header, and pass the
 * same row list to both XML builders so that TransId and RNo line up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.ProductionModels
{
    public class ProductionInventoryReportViewModel
    {
        #region Declarations

        /// <summary>
        /// Single totals object: the column sums from `SummaryData` and `UpdateSummaryData` are
        /// written into its properties, and the header builder reads its CBranch, CPriceList and
        /// FromDateAsyyyyMMdd.
        /// </summary>
        public ProductionInventoryReportData _summaryData;
        /// <summary>
        /// Report rows; `UpdateSummaryData` sums their Gross, and body validation checks them.
        /// </summary>
        public List<ProductionInventoryReportData> _reportDataSource;
        /// <summary>
        /// Always holds the same instance as `_summaryData`, added in the constructor, so totals
        /// written into `_summaryData` can be read through this list too.
        /// </summary>
        public List<ProductionInventoryReportData> _summaryDataSource;
        /// <summary>
        /// PartyList, ComboCheckBoxPartyList and ComboCheckBoxBranchList are not created by the
        /// constructor and stay null until assigned.
        /// </summary>
        public List<PartyMstData> PartyList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> CBranchList;
        public List<CommonMstData> PriceList;
        TalleTor.Helpers.ListHelper lh;
        TrailVersionHelper tvh;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductGroupList;
        public List<CommonMstData> ProductGroupsList;

        /// <summary>
        /// Written as TransId into the header and into every product row, so it must not change
        /// between building the two.
        /// </summary>
        public long _transId;
        #endregion Declarations

        public ProductionInventoryReportViewModel()
        {
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new TrailVersionHelper();

            _summaryData = new ProductionInventoryReportData();
            _reportDataSource = new List<ProductionInventoryReportData>();
            _summaryDataSource = new List<ProductionInventoryReportData>();
            // The list holds the object itself, so the list must not be rebuilt and `_summaryData`
            // must not be replaced, or the two would point at different totals.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<PartyMstData>();
            CBranchList = new List<CommonMstData>();
            PriceList = new List<CommonMstData>();
            ProductGroupsList = new List<CommonMstData>();
            ComboCheckBoxProductGroupList = new List<ReportSelectionCommonMstData>();
        }

		public List<ReportSelectionCommonMstData> GetComboCheckBoxProductGroupList()
		{
            List<ReportSelectionCommonMstData> comboCheckboxLst = new List<ReportSelectionCommonMstData>();

            // Master rows are fetched with the product-group type ids; when the helper returns an
            // empty list, an empty list is returned.
            List<CommonMstData> lst =lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.ProductGroup, LandevelEnums.MasterType.Product);
			foreach (var item in lst)
			{
                // Copies Id, Name, TypeId and GroupId only; any other master fields are dropped.
                ReportSelectionCommonMstData itm = new ReportSelectionCommonMstData(item.Id, item.Name) { TypeId = item.TypeId, GroupId = item.GroupId };
                comboCheckboxLst.Add(itm);
			}
            return comboCheckboxLst;
		}

        /// <summary>
        /// The dates are written as given, with no parsing or reformatting, and UserId is read from
        /// the static login session at call time.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement reportXEle = new XElement("ReportData"
                    , new XElement("Options"
                        , new XAttribute("MenuItemId", menuItemId)
                        , new XAttribute("FromDate", fromDate)
                        , new XAttribute("ToDate", toDate)
                        , new XAttribute("UserId", LoginUserSession._userId)
                        )
                   );
            return reportXEle;
        }

        /// <summary>
        /// Unlike the other overload, no MenuItemId is written; the selected product groups are
        /// added instead as sibling elements after Options.
        /// </summary>
        public XElement GetReportFilterXElement(List<ReportSelectionCommonMstData> list, string fromDate, string toDate)
        {
            XElement mainXEle = new XElement("ReportData"
                   , new XElement("Options"
                       , new XAttribute("FromDate", fromDate)
                       , new XAttribute("ToDate", toDate)
                       , new XAttribute("UserId", LoginUserSession._userId)
                       )
                  );
            // One ProductGroupData child per selected item, in list order; e.g. Ids 3 and 7 give
            // ProductGroup="3" and ProductGroup="7". An empty list leaves only Options.
            foreach (var item in list)
            {
                mainXEle.Add(new XElement("ProductGroupData"
                                        , new XAttribute("ProductGroup", item.Id)
                                        )
                               );
            }

            return mainXEle;
        }

        /// <summary>
        /// Uses a VoucherData root with a PendingVouchersData element, not ReportData/Options, and
        /// adds PendingTypeId beside the dates, menu and user.
        /// </summary>
        public XElement GetPendingReportFilterXElement(int menuItemId, string fromDate, string toDate, int pendingTypeId)
        {
            XElement vNoPendingXEle = new XElement("VoucherData"
                                        , new XElement("PendingVouchersData"
                                        , new XAttribute("FromDate", fromDate)
                                        , new XAttribute("ToDate", toDate)
                                        , new XAttribute("PendingTypeId", pendingTypeId)
                                        , new XAttribute("MenuItemId", menuItemId)
                                        , new XAttribute("UserId", LoginUserSession._userId)
                                        )
                                    );
            return vNoPendingXEle;
        }

        #region GetHeaderDataXElement AssignStandardRatesToInventoryInProduction

        /// <summary>
        /// Preconditions: filterList needs at least one row, because VATAccountId is read from
        /// `filterList[0].FinishedGood.Id`, and `_summaryData.CBranch` and `CPriceList` must be
        /// non-null. Otherwise indexing or member access throws.
        /// </summary>
        public XElement GetHeaderDataXElementForAssignStandardRatesToFinishedProducts(int menuItemId, List<ProductionInventoryReportData> filterList)
        {
            XElement headerXEle = new XElement("Header");
            // Most attributes are fixed zeros or empty strings; only menu, TransId, Date,
            // BranchId, VATAccountId, PriceListId and BRSClearDate carry data. DueDate,
            // RefBillDate and LRDate pass a DateTime, which XAttribute writes in XML date-time
            // form with the time included, not as yyyy-MM-dd.
            XElement headerDataXEle = new XElement("HeaderData"
                , new XAttribute("MenuItemId", menuItemId)
                , new XAttribute("TransId", _transId)
                , new XAttribute("Date", _summaryData.FromDateAsyyyyMMdd)
                , new XAttribute("DueDate", System.DateTime.Now)
                , new XAttribute("BranchId", _summaryData.CBranch.Id)
                , new XAttribute("LocationId", 0)
                , new XAttribute("WarehouseId", 0)
                , new XAttribute("AccountId", 0)
                , new XAttribute("ContraAccountId", 0)
                , new XAttribute("VATAccountId", filterList[0].FinishedGood.Id)
                , new XAttribute("RoundoffAccountId", 0)
                , new XAttribute("TaxTypeId", 0)
                , new XAttribute("PriceListId", _summaryData.CPriceList.Id)
                , new XAttribute("AgentId", 0)
                , new XAttribute("TransporterId", 0)
                , new XAttribute("VoucherTypeId", 0)
                , new XAttribute("ExecutiveId", 0)
                , new XAttribute("DepartmentId", 0)
                , new XAttribute("DivisionId", 0)
                , new XAttribute("ProjectId", 0)
                , new XAttribute("ProfitCentreId", 0)
                , new XAttribute("CostCentreId", 0)
                , new XAttribute("AreaId", 0)
                , new XAttribute("BeatId", 0)
                , new XAttribute("RouteId", 0)
                , new XAttribute("OrderVNoId", 0)
                , new XAttribute("MRVNoId", 0)
                , new XAttribute("RefBillNo", 0)
                , new XAttribute("RefBillDate", System.DateTime.Now)
                , new XAttribute("LRNo", string.Empty)
                , new XAttribute("LRDate", System.DateTime.Now)
                , new XAttribute("Remarks", string.Empty)
                , new XAttribute("CSTAccountId", 0)
                , new XAttribute("TaxClassId", 0)
                , new XAttribute("ServiceTaxAccountId", 0)
                , new XAttribute("BEDAccountId", 0)
                , new XAttribute("EdCessAccountId", 0)
                , new XAttribute("SHEdCessAccountId", 0)
                , new XAttribute("Broker", string.Empty)
                , new XAttribute("Waybill", string.Empty)
                , new XAttribute("Vehicle", string.Empty)
                , new XAttribute("Driver", string.Empty)
                , new XAttribute("CurrencyId", 0)
                , new XAttribute("ExchangeRateTypeId", 0)
                , new XAttribute("ExchangeRate", 0)
                , new XAttribute("BinId", 0)
                , new XAttribute("BRSStatus", string.Empty)
                , new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Returns an empty Products element for an empty list; each row needs a non-null CProduct
        /// with a base unit that resolves.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForAssignStandardRatesToFinishedProducts(int menuItemId, List<ProductionInventoryReportData> filterList)
        {
            XElement productsXEle = new XElement("Products");
            int counter = 0;
            foreach (var item in filterList)
            {
                // Numbering starts at 1 and follows list order, and RNo is written back onto the
                // caller's row objects; e.g. three rows get RNo 1, 2, 3 in both the objects and
                // the XML.
                counter++;
                item.RNo = counter;
                // A new helper and one base-unit lookup per row; UnitId is always the product's
                // base unit, whatever unit the row was entered in.
                MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.CProduct.Id);
                long unitId = baseUnitData.BaseUnit.Id;
                // Rate comes from EditRate, while Qty and Gross come straight from the row;
                // Narration1 carries the Select value as text, and the row date fields are today's
                // date as yyyy-MM-dd strings.
                XElement produtcsDataXEle = new XElement("ProductsData"
                    , new XAttribute("MenuItemId", menuItemId)
                    , new XAttribute("TransId", _transId)
                    , new XAttribute("RNo", counter)
                    , new XAttribute("PendingId", 0)
                    , new XAttribute("ProductId", item.CProduct.Id)
                    , new XAttribute("ContraAccountId", 0)
                    , new XAttribute("UnitId", unitId)
                    , new XAttribute("Qty", item.Qty)
                    , new XAttribute("CF", 0)
                    , new XAttribute("FreeUnitId", 0)
                    , new XAttribute("FreeCF", 0)
                    , new XAttribute("FreeQty", 0)
                    , new XAttribute("MRP", 0)
                    , new XAttribute("MRPAmount", 0)
                    , new XAttribute("Rate", item.EditRate)
                    , new XAttribute("Gross", item.Gross)
                    , new XAttribute("DiscRate", 0)
                    , new XAttribute("Disc", 0)
                    , new XAttribute("AddlDiscRate", 0)
                    , new XAttribute("AddlDisc", 0)
                    , new XAttribute("GrossMinusDisc", 0)
                    , new XAttribute("AssVal", 0)
                    , new XAttribute("ServiceTaxRate", 0)
                    , new XAttribute("ServiceTax", 0)
                    , new XAttribute("BEDRate", 0)
                    , new XAttribute("BED", 0)
                    , new XAttribute("EdCessRate", 0)
                    , new XAttribute("EdCess", 0)
                    , new XAttribute("SHEdCessRate", 0)
                    , new XAttribute("SHEdCess", 0)
                    , new XAttribute("CSTRate", 0)
                    , new XAttribute("CST", 0)
                    , new XAttribute("VATRate", 0)
                    , new XAttribute("VAT", 0)
                    , new XAttribute("Net", 0)
                    , new XAttribute("LocationId", 0)
                    , new XAttribute("WarehouseId", 0)
                    , new XAttribute("AgentId", 0)
                    , new XAttribute("TransporterId", 0)
                    , new XAttribute("ExecutiveId", 0)
                    , new XAttribute("DepartmentId", 0)
                    , new XAttribute("DivisionId", 0)
                    , new XAttribute("ProjectId", 0)
                    , new XAttribute("ProfitCentreId", 0)
                    , new XAttribute("CostCentreId", 0)
                    , new XAttribute("BinId", 0)
                    , new XAttribute("AreaId", 0)
                    , new XAttribute("BeatId", 0)
                    , new XAttribute("RouteId", 0)
                    , new XAttribute("LineInfo", string.Empty)
                    , new XAttribute("SizeId", 0)
                    , new XAttribute("ColorId", 0)
                    , new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("Narration1", item.Select.ToString())
                    , new XAttribute("Narration2", string.Empty)
                    , new XAttribute("Narration3", string.Empty)
                    , new XAttribute("Narration4", string.Empty)
                    , new XAttribute("Narration5", string.Empty)
                    , new XAttribute("Date1", System.DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("CustomsDutyRate", 0)
                    , new XAttribute("CustomsDuty", 0)
                    , new XAttribute("AddlDutyRate", 0)
                    , new XAttribute("AddlDuty", 0)
                    , new XAttribute("TypeId", 0)
                    , new XAttribute("SubTypeId", 0)
                    , new XAttribute("StyleId", 0)
                    , new XAttribute("VariantId", 0)
                    , new XAttribute("MarginRate", 0)
                    , new XAttribute("SDiscRate", 0)
                    , new XAttribute("RackId", 0)
                    , new XAttribute("StyleNo", string.Empty)
                    , new XAttribute("UPLUG", 0)
                );
                productsXEle.Add(produtcsDataXEle);
            }
            return productsXEle;
        }

        #endregion GetHeaderDataXElement AssignStandardRatesToInventoryInProduction

        /// <summary>
        /// Column totals come first, then the formula helper runs with the same list and summary
        /// object; it runs even when bodyXEle is null.
        /// </summary>
        public void SummaryData(List<ProductionInventoryReportData> list, System.Xml.Linq.XElement bodyXEle, System.Xml.Linq.XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Looks two levels below bodyXEle, so only grandchild elements are read as column
                // definitions.
                foreach (XElement bXEle in bodyXEle.Elements().Elements())
                {
                    if (bXEle.Attribute("Total") != null)
                    {


                        // Convert.ToInt32 throws on a non-numeric Total; only the value 1 marks a
                        // column to sum.
                        int total = System.Convert.ToInt32(bXEle.Attribute("Total").Value);

                        if (total == 1)
                        {
                            if (bXEle.Attribute("Binding") != null)
                            {
                                string binding = bXEle.Attribute("Binding").Value;

                                // Binding must name a property of the summary type; unknown names
                                // are skipped, not reported.
                                System.Reflection.PropertyInfo pInfo = _summaryData.GetType().GetProperty(binding);
                                if (pInfo != null)
                                {
                                    // Each row value goes through Convert.ToDecimal, so a null
                                    // value counts as 0, and the bound property must accept a
                                    // decimal. Example: Binding="Gross" over rows of 10.5 and 4
                                    // sets Gross to 14.5; an empty list sets 0.
                                    _summaryData.GetType().GetProperty(binding).SetValue(_summaryData, list.Sum(x => System.Convert.ToDecimal(x.GetType().GetProperty(binding).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }

            }

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);


        }

        /// <summary>
        /// Recomputes only Gross from `_reportDataSource`; the other totals stay at their last
        /// `SummaryData` values.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Gross = _reportDataSource.Sum(x => x.Gross);
        }

        #region DoHeaderValidation BodyValidation AssignStandardRatesToInventoryInProduction

        /// <summary>
        /// True only when a branch is chosen with a positive Id; a null branch or an Id of 0 fails.
        /// </summary>
        public bool DoHeaderValidationForAssignStandardRatesToInventoryInProduction()
        {
            if (_summaryData.CBranch != null)
            {
                if (_summaryData.CBranch.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rows are checked up to but not including the last one. Any checked row with
        /// FinishedGood.Id or Gross not above 0 returns false at once. True needs at least one
        /// checked row, so 0 or 1 rows give false; with 3 rows, passing rows 1 and 2 gives true
        /// whatever row 3 holds.
        /// </summary>
        public bool DoBodyValidationForAssignStandardRatesToInventoryInProduction()
        {
            bool result = false;
            int counter = 0;
            if (_reportDataSource.Count > 0)
            {
                foreach (var item in _reportDataSource)
                {
                    counter++;
                    // counter has already been incremented, so this test is false only for the
                    // final row.
                    if (counter < _reportDataSource.Count)
                    {
                        if (item.FinishedGood.Id > 0 && item.Gross > 0)
                        {
                            result = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return result;
        }

        #endregion DoHeaderValidation BodyValidationAssignStandardRatesToInventoryInProduction
     
    }
}
