/*
 * Backs a purchase indent consumption entry screen with a header, a grid of body rows and a footer
 * of quantity totals. The grid is an observable collection that the methods here keep ending in
 * one blank row for new input. Before saving, callers run the header and body validations, then
 * build Header, Products, Summary and Pending XML elements from the current state. To edit a
 * stored voucher, FillingValuesForServer reads its XML back into the header and rows, restores the
 * blank row and recomputes the footer. Both pending builders draw new ids from the shared
 * _pendingId counter, so the order and number of calls decide which ids rows receive.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Every body and footer object gets this instance in its constructor, so rows and footer are
    /// tied to one view model and its lookup lists.
    /// </summary>
    public class PurchaseIndentConsumptionViewModel
    {
        /// <summary>
        /// Written as the MenuItemId attribute on every header, product, summary and pending
        /// element built here.
        /// </summary>
        public int _menuItemId;
        public int _basemenuItemId;
        /// <summary>
        /// Sent as TransId in every XML element. The constructor widens its int argument into this
        /// field. HeaderFillingValues overwrites it with the stored id in edit mode and with 0
        /// otherwise, so a voucher loaded outside edit mode is sent back with TransId 0.
        /// </summary>
        public Int64 _transId;
        /// <summary>
        /// Running counter for new pending ids. Both pending builders add one for each row whose
        /// BodyPendingId is 0, and nothing here resets it, so a second call hands out fresh ids. It
        /// starts at 0, so the first new row gets 1 unless a caller sets the field first.
        /// </summary>
        public Int64 _pendingId;

        DataConnHelper dch;

        public ListHelper lh;
        public TrailVersionHelper tvH;
        VoucherDataHelper vdh;
        MasterPropertiesHelper _mph;

        public PurchaseIndentConsumptionHeaderData _headerData;
        /// <summary>
        /// Points at the blank row made by the constructor. Once the grid is cleared or reloaded,
        /// it no longer refers to a row in _bodyDataSource.
        /// </summary>
        public PurchaseIndentConsumptionbodyData _bodyData;
        public PurchaseIndentConsumptionFooterData _footerData;

        /// <summary>
        /// Grid rows in display order. The last row is the blank input row. The body validation and
        /// the Products and Pending builders treat the last position specially, so any code that
        /// adds rows must keep one blank row at the end.
        /// </summary>
        public ObservableCollection<PurchaseIndentConsumptionbodyData> _bodyDataSource;
        /// <summary>
        /// Holds the single footer object created in the constructor, so a grid can bind to the
        /// totals the same way it binds to rows.
        /// </summary>
        public ObservableCollection<PurchaseIndentConsumptionFooterData> _footerDataSource;
        /// <summary>
        /// Emptied together with the body rows in ClearingAccountsBodyValues.
        /// </summary>
        public List<PurchaseVouchersBodyData> _editedBodyDataList;

        public BarcodesValidationHelper bvh;

        //Common MstValues Lists

        public List<CommonMstData> BranchList = new List<CommonMstData>();

        /// <summary>
        /// These lists are replaced wholesale by FillHeaderMasterDataByLoginSession. BranchList
        /// above is not reloaded there, but HeaderFillingValues matches the stored branch against
        /// it, so it holds whatever a caller assigns.
        /// </summary>
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        /// <summary>
        /// Grows while a saved voucher is loaded: BodyFillingValues adds each product group it
        /// meets, unless an entry with the same Id is already present.
        /// </summary>
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        /// <summary>
        /// Reset to a new empty list by FillHeaderMasterDataByLoginSession; nothing in this class
        /// fills it.
        /// </summary>
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();

        #region "Constructor"
        /// <summary>
        /// Sets up the helpers, then one header, one blank grid row and one footer row, and finally
        /// loads the lookup lists. The view model therefore starts with exactly one row, which is
        /// both the first row and the trailing blank row.
        /// </summary>
        public PurchaseIndentConsumptionViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            vdh = new VoucherDataHelper();
            _mph = new MasterPropertiesHelper();

            // The header, body and footer objects all receive this instance, so they must be
            // created after the helpers they might reach through it.
            _headerData = new PurchaseIndentConsumptionHeaderData(this);
            _bodyData = new PurchaseIndentConsumptionbodyData(this);
            _bodyDataSource = new ObservableCollection<PurchaseIndentConsumptionbodyData>();
            // Seeds the grid with its blank input row. Without it, the "skip the last row" logic
            // in the validators and builders would skip a real row instead.
            _bodyDataSource.Add(_bodyData);

            _footerData = new PurchaseIndentConsumptionFooterData(this);
            _footerDataSource = new ObservableCollection<PurchaseIndentConsumptionFooterData>();
            // One footer object only; UpdateFooterData writes straight into _footerData, which is
            // this same instance.
            _footerDataSource.Add(_footerData);

            ProductGroupList = new List<MstType>();
            _editedBodyDataList = new List<PurchaseVouchersBodyData>();

            // Created last among the helpers; nothing else in the constructor depends on it.
            bvh = new BarcodesValidationHelper();


            // Must stay after lh is created, because the list loading calls lh for every list.
            FillHeaderMasterDataByLoginSession();
        }

        /// <summary>
        /// Replaces each lookup list with the result of lh.GetCommonMstDataList for its MstTypeId,
        /// one call per list. Calling it again discards any earlier contents, including selections
        /// that rows or the header hold only by reference to old list items.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporters);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypes);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brands);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Categories);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategories);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Types);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubTypes);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Styles);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variants);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Sizes);
            
            // ProductList is cleared rather than loaded, so any products shown elsewhere must be
            // supplied by other code.
            ProductList = new List<CommonMstData>();
        }
        #endregion
        #region UpdateFooterData
        /// <summary>
        /// Sums over every row, the trailing blank row included, which adds its own Qty and
        /// QtyInBase. For example, rows with Qty 2 and 3 plus a blank row with Qty 0 give a footer
        /// Qty of 5. Call it before GetSummaryDataXElement, since that element copies these totals.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
        }
        #endregion
        #region "AddNewRowToTheDataGridWithHeaderMstValues"
        /// <summary>
        /// Appends a new row at the end, which becomes the new trailing blank row. No header values
        /// are copied into it here; any defaults come from the row's own constructor.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {

            PurchaseIndentConsumptionbodyData newBodyData = new PurchaseIndentConsumptionbodyData(this);
            _bodyDataSource.Add(newBodyData);
        }
        #endregion
        #region "DoNotAllowDuplicateProducts"
        /// <summary>
        /// Returns false when two or more rows share a product and the duplicate-product option is
        /// on; otherwise it returns true. On the checked path it also renumbers RNo from 1 in grid
        /// order. For example, with products A, B, A: rows get RNo 1, 2, 3; row 1 keeps an empty
        /// ErrorLabel; row 3 is marked "*"; row 2 is cleared; and the result is false.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            bool validated = true;

            // When the option is off, rows are left untouched: no RNo renumbering and no
            // ErrorLabel changes.
            if (LoginUserOptions.DoNotAllowDuplicateProductInPurchase == true)
            {
                int j = 0;
                foreach (var dataRow in _bodyDataSource)
                {
                    j++;
                    // Numbers every row in grid order, the trailing blank row included, before any
                    // other check.
                    dataRow.RNo = j;
                    // Matches rows by Product.Id, so every row, the blank one included, is read
                    // through its Product here.
                    var listWhichIsEqual = _bodyDataSource.Where(x => x.Product.Id.Equals(dataRow.Product.Id)).ToList();
                    if (listWhichIsEqual != null && listWhichIsEqual.Count() > 1)
                    {
                        for (int i = 0; i < listWhichIsEqual.Count(); i++)
                        {
                            // The first occurrence in grid order stays unmarked and every later
                            // copy gets "*". Each row of a duplicate group redoes this marking,
                            // which gives the same result each time.
                            if (i == 0)
                            {
                                listWhichIsEqual[i].ErrorLabel = string.Empty;
                            }
                            else
                            {
                                listWhichIsEqual[i].ErrorLabel = "*";
                            }
                        }

                        // A single duplicate group is enough to fail, but the loop still runs to
                        // the end, so every group gets its markers.
                        validated = false;
                    }
                    else
                    {
                        // Clears a marker left from an earlier run once a row's product is no
                        // longer duplicated.
                        dataRow.ErrorLabel = string.Empty;
                    }
                }

                return validated;
            }
            else
            {
                return validated;
            }
        }
        #endregion
        #region Clearing TextFields and Selectors after saving Or Cancelling
        /// <summary>
        /// Resets the free-text header fields, sets both dates to now and sets VoucherNo and Import
        /// to 0. Branch and Date are left alone. The five lookups become null, so they must be
        /// chosen again before GetHeaderDataXElement, which reads the Id of each.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;

            // These nulls are read through .Id by both header builders and by the Products
            // builders (Agent, Transporter), so saving before reselection fails.
            _headerData.Agent = null;
            _headerData.Transporter = null;
            _headerData.VoucherType = null;
            _headerData.Executive = null;
            _headerData.CostCentre = null;
        }
        /// <summary>
        /// Empties the grid and the edited list, then adds one blank row, which restores the
        /// invariant that the grid ends with a blank input row.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            _editedBodyDataList.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion
        #region DoHeaderTransactionValidation
        /// <summary>
        /// This method is called to Validate the Header Of the Transaction, before saving
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseIndentConsumption()
        {
            // Needs a non-empty DateAsString and a Branch with a positive Id. A missing date, a
            // null branch or a branch Id of 0 or less all give false.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region DoBodyTransactionValidationForAccounts
        /// <summary>
        /// Here we need to do item by item validation from the first row to the n-1 row
        /// Additional Last Row is present to add new row to the grid
        /// 
        /// Case 1 : if the row is not the last row and a product is selected, the product and a non zero qty are required.
        /// Case 2 : if the row is the last row, then if any value is entered in it the validation is false
        ///          else true.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseIndentConsumption()
        {
            // Starts false and becomes true only inside the loop. An empty grid, or a grid whose
            // only row is the blank row, therefore returns false.
            bool validation = false;

            if (_bodyDataSource.Count > 0)
            {
                int rNo = 0;
                foreach (PurchaseIndentConsumptionbodyData bData in _bodyDataSource)
                {

                    rNo = rNo + 1;
                    // Every row except the last is a data row. Rows with a null Product are passed
                    // over and leave the result unchanged.
                    if (rNo < _bodyDataSource.Count)
                    {
                        if (bData.Product != null)
                        {
                            // A data row with a product needs Id > 0 and a non-zero Qty; a
                            // negative Qty passes this test. The first failing row returns false
                            // at once.
                            if (bData.Product.Id > 0 && bData.Qty != 0)
                            {
                                validation = true; 
                            }
                            else
                            {
                                return false;
                            }
                        }

                    }
                    else if (_bodyDataSource.Count > 1 && rNo == _bodyDataSource.Count)
                    {
                        // The trailing blank row must really be blank: no product with Id > 0 and
                        // Qty 0. For example, [product 5 with Qty 2, blank] gives true, while
                        // [product 5 with Qty 2, Qty 1 with no product] gives false.
                        if (((bData.Product != null) && bData.Product.Id > 0) || bData.Qty != 0)
                        {
                            return false;
                        }
                        else
                        {
                            validation = true;
                        }
                    }
                }
            }

            // Reaching here means no row failed; the result is true whenever the grid has at least
            // two rows.
            return validation;
        }

        #endregion

        #region Saving transactions to Server
        #region GetHeaderDataXElement
        /// <summary>
        /// this method is used to get the data of each vouchers and generate XElement as an output of the method.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // Wraps a single HeaderData element. The date values come from the header's string
            // properties, and LRDate is today in yyyy-MM-dd form. Branch, Agent, Transporter,
            // VoucherType, Executive and CostCentre must all be non-null, because their Id is read
            // while the element is built.
            XElement hEle = new XElement("Header");

            // Fields this screen does not track are written as fixed 0 or empty values, so the
            // element keeps the full attribute set of the HeaderData layout.
            XElement headerData = new XElement("HeaderData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Date", _headerData.DateAsString),
                                                new XAttribute("DueDate", _headerData.DueDateAsString),
                                                new XAttribute("BranchId", _headerData.Branch.Id),
                                                new XAttribute("LocationId", 0),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AccountId", 0),
                                                new XAttribute("ContraAccountId", 0),
                                                new XAttribute("VATAccountId", 0),
                                                new XAttribute("RoundoffAccountId", 0),
                                                new XAttribute("TaxTypeId", 0),
                                                new XAttribute("PriceListId", 0),
                                                new XAttribute("AgentId", _headerData.Agent.Id),
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("OrderVNoId", 0),
                                                new XAttribute("MRVNoId", 0),
                                                new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                new XAttribute("LRNo", string.Empty),
                                                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Remarks", _headerData.Remarks),
                                                new XAttribute("CSTAccountId", 0),
                                                new XAttribute("TaxClassId", 0),
                                                new XAttribute("ServiceTaxAccountId", 0),
                                                new XAttribute("BEDAccountId", 0),
                                                new XAttribute("EdCessAccountId", 0),
                                                new XAttribute("SHEdCessAccountId", 0),
                                                new XAttribute("Broker", _headerData.Broker),
                                                new XAttribute("Waybill", _headerData.Waybill),
                                                new XAttribute("Vehicle", _headerData.Vehicle),
                                                new XAttribute("Driver", _headerData.Driver),
                                                new XAttribute("CurrencyId", 0),
                                                new XAttribute("ExchangeRateTypeId", 0.000),
                                                new XAttribute("ExchangeRate", 0),
                                                new XAttribute("BinId", 0),
                                                new XAttribute("BRSStatus", string.Empty),
                                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                );
            // The Header wrapper holds exactly one HeaderData child; HeaderFillingValues loops
            // over the children of Header when this is read back.
            hEle.Add(headerData);

            return hEle;
        }

        #endregion
        #region GetProductsDataXElement
        /// <summary>
        /// Builds one ProductsData element per emitted row and renumbers emitted rows from 1,
        /// writing that number back into each row's RNo. Rows with Qty of 0 or less are left out
        /// and do not use up a number.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsEle = new XElement("Products");
            int rNoCount = 0;
            foreach (PurchaseIndentConsumptionbodyData bData in _bodyDataSource)
            {
                // rNoCount counts emitted rows, not grid positions, so the loop stops emitting
                // once Count - 1 rows have gone out. For example, with three rows where the first
                // two have Qty > 0, rows 1 and 2 are emitted and the blank third row is skipped by
                // this check.
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    // Only positive quantities are saved. A zero or negative row is dropped from
                    // the XML but keeps its old RNo in the grid.
                    if (bData.Qty > 0)
                    {
                        rNoCount = rNoCount + 1;
                        // Keeps the grid's RNo equal to the RNo in the XML, so a row reloaded from
                        // this element returns to the same number.
                        bData.RNo = rNoCount;
                        //Details Generation
                        XElement prodDataEle = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNoCount),
                                                new XAttribute("PendingId", bData.PendingId),
                                                new XAttribute("ProductId", bData.Product.Id),
                                                new XAttribute("ContraAccountId", 0),
                                                new XAttribute("UnitId", bData.Unit.Id),
                                                new XAttribute("Qty", bData.Qty),
                                                new XAttribute("CF", bData.CF),
                                                new XAttribute("FreeUnitId", bData.FreeUnit.Id),
                                                new XAttribute("FreeQty", bData.FreeQty),
                                                new XAttribute("FreeCF", bData.FreeCF),
                                                new XAttribute("MRP", 0.00),
                                                new XAttribute("MRPAmount", 0.00),
                                                new XAttribute("Rate", 0.00),
                                                new XAttribute("Gross", 0.00),
                                                new XAttribute("DiscRate", 0.00),
                                                new XAttribute("Disc", 0.00),
                                                new XAttribute("AddlDiscRate", 0.00),
                                                new XAttribute("AddlDisc", 0.00),
                                                new XAttribute("GrossMinusDisc", 0.00),
                                                new XAttribute("AssVal", 0.00),
                                                new XAttribute("ServiceTaxRate", 0.00),
                                                new XAttribute("ServiceTax", 0.00),
                                                new XAttribute("BEDRate", 0.00),
                                                new XAttribute("BED", 0.00),
                                                new XAttribute("EdCessRate", 0.00),
                                                new XAttribute("EdCess", 0.00),
                                                new XAttribute("SHEdCessRate", 0.00),
                                                new XAttribute("SHEdCess", 0.00),
                                                new XAttribute("CSTRate", 0.00),
                                                new XAttribute("CST", 0.00),
                                                new XAttribute("VATRate", 0.00),
                                                new XAttribute("VAT", 0.00),
                                                new XAttribute("Net", 0.00),
                                                new XAttribute("LocationId", 0),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AgentId", _headerData.Agent.Id),
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                new XAttribute("ExecutiveId", bData.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", bData.ManualBarcode),
                                                new XAttribute("CostCentreId", bData.IsUnique),
                                                new XAttribute("BinId", 0),
                                                new XAttribute("AreaId", bData.Brand.Id),
                                                new XAttribute("BeatId", bData.Category.Id),
                                                new XAttribute("RouteId", bData.SubCategory.Id),
                                                new XAttribute("LineInfo", bData.LineInfo),
                                                new XAttribute("SizeId", bData.Size.Id),
                                                new XAttribute("DueDate", bData.DueDateAsString),
                                                new XAttribute("ColorId", bData.Color.Id),
                                                new XAttribute("Narration1", bData.Narration1),
                                                new XAttribute("Narration2", bData.PartNo2),
                                                new XAttribute("Narration3", bData.ConsignmentNo),
                                                new XAttribute("Narration4", bData.LineInfo),
                                                new XAttribute("Narration5", string.Empty),
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("CustomsDutyRate", 0.00),
                                                new XAttribute("CustomsDuty", 0.00),
                                                new XAttribute("AddlDutyRate", 0.00),
                                                new XAttribute("AddlDuty", 0.00),
                                                new XAttribute("TypeId", bData.Type.Id), 
                                                new XAttribute("SubTypeId", bData.SubType.Id),
                                                new XAttribute("StyleId", bData.Style.Id),
                                                new XAttribute("VariantId", bData.Variant.Id),
                                                new XAttribute("MarginRate", 0.00),
                                                new XAttribute("SDiscRate", 0.00),
                                                new XAttribute("RackId", 0),
                                                new XAttribute("StyleNo", bData.StyleNo),
                                                new XAttribute("UPLUG", 0)
                                                );
                        // Several row fields travel in other attribute slots: ManualBarcode in
                        // ProfitCentreId, IsUnique in CostCentreId, Brand in AreaId, Category in
                        // BeatId, SubCategory in RouteId, PartNo2 in Narration2, ConsignmentNo in
                        // Narration3, and LineInfo in both LineInfo and Narration4.
                        // BodyFillingValues reads them back from the same slots, so the two sides
                        // must change together.
                        productsEle.Add(prodDataEle);
                    }
                }
            }
            // With no qualifying rows, the result is an empty Products element.
            return productsEle;
        }
        #endregion
        #region GetSummaryDataXElement
        /// <summary>
        /// Copies the footer's Qty and QtyInBase and writes every money field as 0. Call
        /// UpdateFooterData first, or the totals may be stale.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {

            XElement summaryEle = new XElement("Summary");

            XElement summaryData = new XElement("SummaryData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Qty", _footerData.Qty),
                                                new XAttribute("QtyInBase", _footerData.QtyInBase),
                                                new XAttribute("Gross", 0.00),
                                                new XAttribute("Disc", 0.00),
                                                new XAttribute("AddlDisc", 0.00),
                                                new XAttribute("GrossMinusDisc", 0.00),
                                                new XAttribute("AssVal", 0.00),
                                                new XAttribute("ServiceTax", 0.00),
                                                new XAttribute("BED", 0.00),
                                                new XAttribute("EdCess", 0.00),
                                                new XAttribute("SHEdCess", 0.00),
                                                new XAttribute("CST", 0.00),
                                                new XAttribute("VAT", 0.00),
                                                new XAttribute("AddlVAT", 0.00),
                                                new XAttribute("Net", 0.00),
                                                new XAttribute("Charges", 0.00),
                                                new XAttribute("Deductions", 0.00),
                                                new XAttribute("RoundoffTypeId", 0.00),
                                                new XAttribute("Roundoff", 0.00),
                                                new XAttribute("BillValue", 0.00),
                                                new XAttribute("Adjusted", 0.00),
                                                new XAttribute("Payment", 0.00),
                                                new XAttribute("Balance", 0),
                                                new XAttribute("BillDiscRate", 0.00),
                                                new XAttribute("BillDisc", 0.00),
                                                new XAttribute("TDS", 0.00),
                                                new XAttribute("OtherCosts", 0.00)
                                                );
            // Like the header, the Summary wrapper holds exactly one data element.
            summaryEle.Add(summaryData);

            return summaryEle;
        }
        #endregion
        #region GetPendingDataXElement
        /// <summary>
        /// Builds one PendingData element for each grid row except the last, whatever its quantity.
        /// Each entry keeps the row's BodyPendingId when it is non-zero; otherwise the entry takes
        /// the next value of _pendingId. For example, with _pendingId at 0 and rows [new, existing
        /// id 7, blank], the entries get ids 1 and 7 with RNo 1 and 2.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            //Setting PendingData
            XElement pendingsEle = new XElement("Pending");
            int rNoCountPend = 0;
            Int64 tempPendingId = 0;
            foreach (PurchaseIndentConsumptionbodyData bData in _bodyDataSource)
            {
                // Unlike the Products builder, this counter rises for every row it passes, so it
                // marks grid positions. Rows with Qty 0 still get pending entries, and their RNo
                // can differ from the Products RNo. With zero or one row, no entry is produced.
                if (rNoCountPend < _bodyDataSource.Count - 1)
                {
                    rNoCountPend = rNoCountPend + 1;
                    if (bData.BodyPendingId == 0)
                    {
                        // Advances the shared counter and keeps the result in the field, so later
                        // calls and the import-save builder continue from this value.
                        _pendingId = _pendingId + 1;
                        tempPendingId = _pendingId;
                    }
                    else
                    {
                        tempPendingId = bData.BodyPendingId;
                    }
                    // PendingValue is the row's QtyInBase, and PendingBranchId comes from the
                    // header branch, so Branch and each row's Product must be non-null here.
                    XElement pendingsData = new XElement("PendingData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("PendingId", tempPendingId),
                                            new XAttribute("RNo", rNoCountPend),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", 0),
                                            new XAttribute("PendingItemId", bData.Product.Id),
                                            new XAttribute("PendingValue", bData.QtyInBase),
                                            new XAttribute("PendingToBranchId", 0)
                                            );

                    // Entries are added in grid order, so RNo 1, 2 and so on follow the rows.
                    pendingsEle.Add(pendingsData);
                }
            }
            return pendingsEle;
        }
        #endregion
        #endregion
        #region Modifications on Edited Records Waiting to be modified on Server
        #region FillValuesOfTheTransactionForTheEditedVoucherNo
        /// <summary>
        /// this method is called to fill the values of the transaction from the given XElement
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Delegates unchanged; the two names lead to the same loading path.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        #endregion

        #region FillingValuesForServer
        /// <summary>
        /// Expects a root whose children each hold Header and/or Products elements, as built by the
        /// save methods. A Header is applied only when requiredClear is true. Each Products element
        /// is loaded into the grid and followed by a footer recomputation, so totals reflect the
        /// rows just read.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            //header data Filling
            foreach (var xElem in editedDataXEle.Elements())
            {
                XElement tempVXEle = new XElement("Data");
                //Header Filling
                foreach (var itemElement in xElem.Elements())
                {
                    if (itemElement.Name.ToString() == "Header")
                    {
                        
                        // Without requiredClear the current header stays as it is. Only rows are
                        // merged in, replacing the blank row.
                        if (requiredClear == true)
                        {
                            HeaderFillingValues(itemElement, editMode);
                        }
                    }
                    //Body Filling
                    else if (itemElement.Name.ToString() == "Products")
                    {
                        // The literal 0 becomes the PendingType argument, so every row loaded this
                        // way gets PendingTypeId 0. The clearing flag is passed through, so a
                        // false value appends to the existing rows.
                        BodyFillingValues(itemElement, tempVXEle, requiredClear,0);
                        // Runs after each Products element, so the footer also covers the blank
                        // row just re-added at the end.
                        UpdateFooterData();
                    }
                }
            }
        }
        #endregion
        #region HeaderFillingValues
        /// <summary>
        /// Loops over every child of Header, normally the single HeaderData element. Each optional
        /// attribute overwrites its header field only when present. Missing optional attributes
        /// leave the previous values in place, which can be stale when requiredClear was false on
        /// an earlier load.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var headerEle in headerXEle.Elements())
            {
                if (editMode == true)
                {
                    // In edit mode TransId and Date are required: a missing attribute makes .Value
                    // throw, and Convert throws on text it cannot parse.
                    _transId = Convert.ToInt64(headerEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerEle.Attribute("Date").Value);
                }
                else
                {
                    // Outside edit mode the stored id and date are dropped, so the XML later built
                    // from this header carries TransId 0 and today's date.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                
                if (headerEle.Attribute("DueDate") != null)
                {
                    _headerData.DueDate = Convert.ToDateTime(headerEle.Attribute("DueDate").Value);
                }
                if (headerEle.Attribute("BranchId") != null)
                {
                    // The branch is first fetched by id, then passed with BranchList to
                    // lh.ValidateWithGivenIdAndList, whose result becomes the header branch.
                    CommonMstData tempBranchData = lh.GetMasterDataFromDataBaseUsingMstId(headerEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(tempBranchData, BranchList);
                }
                
                // These lookups pass only the attribute text to lh.GetCommonMstData, without any
                // of the local lists, unlike the row attributes in BodyFillingValues.
                if (headerEle.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstData(headerEle.Attribute("VoucherTypeId").Value);

                if (headerEle.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetCommonMstData(headerEle.Attribute("ExecutiveId").Value);

                if (headerEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(headerEle.Attribute("CostCentreId").Value);
                
                if (headerEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(headerEle.Attribute("AgentId").Value);
                }

                if (headerEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(headerEle.Attribute("TransporterId").Value);
                }
                
                // Text attributes are copied as they stand; an empty attribute sets the field to
                // an empty string.
                if (headerEle.Attribute("RefBillNo")!= null) 
                {
                    _headerData.RefBillNo = headerEle.Attribute("RefBillNo").Value;
                }

                if (headerEle.Attribute("RefBillDate") != null)
                {
                    // Convert.ToDateTime parses with the current culture. The stored dates come
                    // from the header's string properties, so they must round-trip in that
                    // culture.
                    _headerData.RefBillDate = Convert.ToDateTime(headerEle.Attribute("RefBillDate").Value);
                }
                
                if (headerEle.Attribute("Broker")!= null) 
                {
                    _headerData.Broker = headerEle.Attribute("Broker").Value;
                }

                if (headerEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerEle.Attribute("Waybill").Value;
                }

                if (headerEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerEle.Attribute("Vehicle").Value;
                }

                if (headerEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerEle.Attribute("Driver").Value;
                }

                if (headerEle.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = headerEle.Attribute("Remarks").Value;
                }
            }
        }
        #endregion
        #region BodyFillingValues
        /// <summary>
        /// Either replaces all rows (clearingRequired true) or appends to them after removing the
        /// current trailing blank row. It then adds one row per ProductsData element and finishes
        /// with a new blank row. In the append case the grid must hold at least one row, because
        /// the last one is removed without a check.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            if (clearingRequired == true)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                //removes the empty blank row, for inserting new rows from the vouchersEdit
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            }
            
            // Child elements with other names are ignored; only ProductsData becomes a row.
            foreach (var itemElement in productsXEle.Elements())
            {
                if (itemElement.Name.ToString() == "ProductsData")
                {
                    PurchaseIndentConsumptionbodyData tempBData = new PurchaseIndentConsumptionbodyData(this);

                    //Products
                    tempBData.Product = lh.GetMasterDataFromDataBaseUsingMstId(itemElement.Attribute("ProductId").Value);

                    // The group step runs only when the new row already has a
                    // ProductsGroupMstType. It then replaces that with a group built from the
                    // product's ParentId and Group.Name.
                    if (tempBData.ProductsGroupMstType != null)
                    {
                        MstType mstTypeData = new MstType();
                        mstTypeData.Id = tempBData.Product.ParentId;
                        mstTypeData.Name = tempBData.Product.Group.Name;

                        List<MstType> tempDataList = new List<MstType>();
                        // Keeps ProductGroupList free of repeated ids. For example, two rows whose
                        // products share ParentId 12 add group 12 once, and both rows point to
                        // their own MstType with Id 12.
                        tempDataList = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                        if (tempDataList != null && tempDataList.Count == 0)
                        {
                            ProductGroupList.Add(mstTypeData);
                        }
                        tempBData.ProductsGroupMstType = mstTypeData;
                    }

                    
                    // RNo comes from the XML rather than the load order, so rows keep the numbers
                    // they were saved with.
                    tempBData.RNo = Convert.ToInt32(itemElement.Attribute("RNo").Value);
                    ItemAttributesData tempIAData = _mph.GetMstAttributesDataByGivenId(tempBData.Product.Id);
                    if (itemElement.Attribute("Narration3") != null)
                        tempBData.ConsignmentNo = itemElement.Attribute("Narration3").Value;
                    if (itemElement.Attribute("Narration2") != null)
                        tempBData.PartNo2 = itemElement.Attribute("Narration2").Value;
                    // The slot mapping of the Products builder is reversed here: AreaId to Brand,
                    // BeatId to Category, RouteId to SubCategory, Narration2 to PartNo2 and
                    // Narration3 to ConsignmentNo. Each id is passed to
                    // lh.GetCommonMstDataByGivenList with its matching local list.
                    if (itemElement.Attribute("AreaId") != null)
                        tempBData.Brand = lh.GetCommonMstDataByGivenList(itemElement.Attribute("AreaId").Value, BrandList);
                    if (itemElement.Attribute("BeatId") != null)
                        tempBData.Category = lh.GetCommonMstDataByGivenList(itemElement.Attribute("BeatId").Value, CategoryList);
                    if (itemElement.Attribute("RouteId") != null)
                        tempBData.SubCategory = lh.GetCommonMstDataByGivenList(itemElement.Attribute("RouteId").Value, SubCategoryList);
                    if (itemElement.Attribute("TypeId") != null)
                        tempBData.Type = lh.GetCommonMstDataByGivenList(itemElement.Attribute("TypeId").Value, TypeList);
                    if (itemElement.Attribute("SubTypeId") != null)
                        tempBData.SubType = lh.GetCommonMstDataByGivenList(itemElement.Attribute("SubTypeId").Value, SubTypeList);
                    if (itemElement.Attribute("StyleId") != null)
                        tempBData.Style = lh.GetCommonMstDataByGivenList(itemElement.Attribute("StyleId").Value, StyleList);
                    if (itemElement.Attribute("VariantId") != null)
                        tempBData.Variant = lh.GetCommonMstDataByGivenList(itemElement.Attribute("VariantId").Value, VariantList);
                    if (itemElement.Attribute("ColorId") != null)
                        tempBData.Color = lh.GetCommonMstDataByGivenList(itemElement.Attribute("ColorId").Value, ColorList);
                    if (itemElement.Attribute("SizeId") != null)
                        tempBData.Size = lh.GetCommonMstDataByGivenList(itemElement.Attribute("SizeId").Value, SizeList);
                    if (tempBData.StyleNo != null)
                    {
                        tempBData.StyleNo = itemElement.Attribute("StyleNo").Value;
                    }
                    // Runs only with the RMA option on. Under the garments, footwear or
                    // transaction-level attribute options, Type is fetched again by id through
                    // lh.GetCommonMstData, replacing the value set from TypeList above.
                    if (LoginUserOptions.EnableRMA == true)
                    {
                        if (LoginUserOptions.EnableGarments == true || LoginUserOptions.EnableFootwear == true)
                        {
                            if (itemElement.Attribute("TypeId") != null)
                                tempBData.Type = lh.GetCommonMstData(itemElement.Attribute("TypeId").Value);
                        }
                        else if (LoginUserOptions.EnableTransactionLevelProductAttributes == true)
                        {
                            if (itemElement.Attribute("TypeId") != null)
                                tempBData.Type = lh.GetCommonMstData(itemElement.Attribute("TypeId").Value);
                        }
                        // With RMA on, ProfitCentreId and CostCentreId are required and are read
                        // back as ManualBarcode and IsUnique, matching the slots the Products
                        // builder writes them to.
                        tempBData.ManualBarcode = Convert.ToInt32(itemElement.Attribute("ProfitCentreId").Value);
                        tempBData.IsUnique = Convert.ToInt32(itemElement.Attribute("CostCentreId").Value);
                    }
                    // UnitId is required; a missing attribute throws here.
                    tempBData.Unit = lh.GetCommonMstData(itemElement.Attribute("UnitId").Value);
                    // Every loaded row takes the caller's pending type as its PendingTypeId, not a
                    // value from the XML.
                    tempBData.PendingTypeId = Convert.ToInt32(pendingType);

                    // DueDate is required and parsed in the current culture; a missing or
                    // unparsable value stops the load.
                    tempBData.DueDate = Convert.ToDateTime(itemElement.Attribute("DueDate").Value);
                    // The CF, Qty, QtyInBase and Free* values are optional and keep the row's
                    // defaults when absent. The Products builders here do not write QtyInBase.
                    if (itemElement.Attribute("CF") != null)
                    {
                        tempBData.CF = Convert.ToDecimal(itemElement.Attribute("CF").Value);
                    }

                    if (itemElement.Attribute("Qty") != null)
                    {
                        tempBData.Qty = Convert.ToDecimal(itemElement.Attribute("Qty").Value);
                    }

                    if (itemElement.Attribute("QtyInBase") != null)
                    {
                        tempBData.QtyInBase = Convert.ToDecimal(itemElement.Attribute("QtyInBase").Value);
                    }
                    
                    if (itemElement.Attribute("FreeUnitId") != null)
                    {
                        tempBData.FreeUnit = lh.GetCommonMstData(itemElement.Attribute("FreeUnitId").Value);
                    }

                    if (itemElement.Attribute("FreeCF") != null)
                    {
                        tempBData.FreeCF = Convert.ToDecimal(itemElement.Attribute("FreeCF").Value);
                    }

                    if (itemElement.Attribute("FreeQty") != null)
                    {
                        tempBData.FreeQty = Convert.ToDecimal(itemElement.Attribute("FreeQty").Value);
                    }


                    tempBData.DueDate = Convert.ToDateTime(itemElement.Attribute("DueDate").Value);
                    // ExecutiveId is required. A row executive with Id 0 falls back to the header
                    // executive, so a voucher saved with a header executive but none on its rows
                    // reloads with the header's executive on every row.
                    tempBData.Executive = lh.GetCommonMstData(itemElement.Attribute("ExecutiveId").Value);
                    if (tempBData.Executive.Id == 0)
                    {
                        tempBData.Executive = _headerData.Executive;
                    }

                    if (tempBData.LineInfo != null)
                    {
                        tempBData.LineInfo = itemElement.Attribute("LineInfo").Value;
                    }
                    // Rows are added in XML order, so the grid shows them in the order the
                    // Products element lists them.
                    _bodyDataSource.Add(tempBData);
                }
            }

            // Restores the trailing blank row, which the validators and builders expect to find in
            // the last position.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }


        #endregion
        #endregion
        #region Modifications on Edited Records After modifications on Server
        #region GetHeaderDataXElementForImportSave
        /// <summary>
        /// this method is used to get the data of each vouchers and generate XElement as an output of the method.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(PurchaseIndentConsumptionbodyData data)
        {
            // Produces the same HeaderData element as GetHeaderDataXElement, attribute for
            // attribute. The same non-null requirements apply to Branch, Agent, Transporter,
            // VoucherType, Executive and CostCentre.
            XElement hEle = new XElement("Header");

            XElement headerData = new XElement("HeaderData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("Date", _headerData.DateAsString),
                                                new XAttribute("DueDate", _headerData.DueDateAsString),
                                                new XAttribute("BranchId", _headerData.Branch.Id),
                                                new XAttribute("LocationId", 0),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AccountId", 0),
                                                new XAttribute("ContraAccountId", 0),
                                                new XAttribute("VATAccountId", 0),
                                                new XAttribute("RoundoffAccountId", 0),
                                                new XAttribute("TaxTypeId", 0),
                                                new XAttribute("PriceListId", 0),
                                                new XAttribute("AgentId", _headerData.Agent.Id),
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", 0),
                                                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                                new XAttribute("AreaId", 0),
                                                new XAttribute("BeatId", 0),
                                                new XAttribute("RouteId", 0),
                                                new XAttribute("OrderVNoId", 0),
                                                new XAttribute("MRVNoId", 0),
                                                new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                new XAttribute("LRNo", string.Empty),
                                                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Remarks", _headerData.Remarks),
                                                new XAttribute("CSTAccountId", 0),
                                                new XAttribute("TaxClassId", 0),
                                                new XAttribute("ServiceTaxAccountId", 0),
                                                new XAttribute("BEDAccountId", 0),
                                                new XAttribute("EdCessAccountId", 0),
                                                new XAttribute("SHEdCessAccountId", 0),
                                                new XAttribute("Broker", _headerData.Broker),
                                                new XAttribute("Waybill", _headerData.Waybill),
                                                new XAttribute("Vehicle", _headerData.Vehicle),
                                                new XAttribute("Driver", _headerData.Driver),
                                                new XAttribute("CurrencyId", 0),
                                                new XAttribute("ExchangeRateTypeId", 0.000),
                                                new XAttribute("ExchangeRate", 0),
                                                new XAttribute("BinId", 0),
                                                new XAttribute("BRSStatus", string.Empty),
                                                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                );
            // As in the regular save, Header wraps exactly one HeaderData element.
            hEle.Add(headerData);

            return hEle;
        }

        #endregion
        #region GetProductsDataXElement
        /// <summary>
        /// Follows GetProductsDataXElementRowWise in its row selection, renumbering and write-back
        /// of RNo. It differs in writing SubTypeId, StyleId and VariantId as 0 and StyleNo as
        /// empty, so those row values are not carried by this element.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            XElement productsEle = new XElement("Products");
            int rNoCount = 0;
            foreach (PurchaseIndentConsumptionbodyData bData in _bodyDataSource)
            {
                // Same emitted-row count as the regular builder: after Count - 1 positive-quantity
                // rows, the loop emits nothing more.
                if (rNoCount < _bodyDataSource.Count - 1)
                {
                    if (bData.Qty > 0)
                    {
                        rNoCount = rNoCount + 1;
                        bData.RNo = rNoCount;
                        //Details Generation
                        XElement prodDataEle = new XElement("ProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNoCount),
                                                new XAttribute("PendingId", bData.PendingId),
                                                new XAttribute("ProductId", bData.Product.Id),
                                                new XAttribute("ContraAccountId", 0),
                                                new XAttribute("UnitId", bData.Unit.Id),
                                                new XAttribute("Qty", bData.Qty),
                                                new XAttribute("CF", bData.CF),
                                                new XAttribute("FreeUnitId", bData.FreeUnit.Id),
                                                new XAttribute("FreeQty", bData.FreeQty),
                                                new XAttribute("FreeCF", bData.FreeCF),
                                                new XAttribute("MRP", 0.00),
                                                new XAttribute("MRPAmount", 0.00),
                                                new XAttribute("Rate", 0.00),
                                                new XAttribute("Gross", 0.00),
                                                new XAttribute("DiscRate", 0.00),
                                                new XAttribute("Disc", 0.00),
                                                new XAttribute("AddlDiscRate", 0.00),
                                                new XAttribute("AddlDisc", 0.00),
                                                new XAttribute("GrossMinusDisc", 0.00),
                                                new XAttribute("AssVal", 0.00),
                                                new XAttribute("ServiceTaxRate", 0.00),
                                                new XAttribute("ServiceTax", 0.00),
                                                new XAttribute("BEDRate", 0.00),
                                                new XAttribute("BED", 0.00),
                                                new XAttribute("EdCessRate", 0.00),
                                                new XAttribute("EdCess", 0.00),
                                                new XAttribute("SHEdCessRate", 0.00),
                                                new XAttribute("SHEdCess", 0.00),
                                                new XAttribute("CSTRate", 0.00),
                                                new XAttribute("CST", 0.00),
                                                new XAttribute("VATRate", 0.00),
                                                new XAttribute("VAT", 0.00),
                                                new XAttribute("Net", 0.00),
                                                new XAttribute("LocationId", 0),
                                                new XAttribute("WarehouseId", 0),
                                                new XAttribute("AgentId", _headerData.Agent.Id),
                                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                new XAttribute("ExecutiveId", bData.Executive.Id),
                                                new XAttribute("DepartmentId", 0),
                                                new XAttribute("DivisionId", 0),
                                                new XAttribute("ProjectId", 0),
                                                new XAttribute("ProfitCentreId", bData.ManualBarcode),
                                                new XAttribute("CostCentreId", bData.IsUnique),
                                                new XAttribute("BinId", 0),
                                                new XAttribute("AreaId", bData.Brand.Id),
                                                new XAttribute("BeatId", bData.Category.Id),
                                                new XAttribute("RouteId", bData.SubCategory.Id),
                                                new XAttribute("LineInfo", bData.LineInfo),
                                                new XAttribute("SizeId", bData.Size.Id),
                                                new XAttribute("DueDate", bData.DueDateAsString),
                                                new XAttribute("ColorId", bData.Color.Id),
                                                new XAttribute("Narration1", bData.Narration1),
                                                new XAttribute("Narration2", bData.PartNo2),
                                                new XAttribute("Narration3", bData.ConsignmentNo),
                                                new XAttribute("Narration4", bData.LineInfo),
                                                new XAttribute("Narration5", string.Empty),
                                                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("CustomsDutyRate", 0.00),
                                                new XAttribute("CustomsDuty", 0.00),
                                                new XAttribute("AddlDutyRate", 0.00),
                                                new XAttribute("AddlDuty", 0.00),
                                                new XAttribute("TypeId", bData.Type.Id),
                                                new XAttribute("SubTypeId", 0),
                                                new XAttribute("StyleId", 0),
                                                new XAttribute("VariantId", 0),
                                                new XAttribute("MarginRate", 0.00),
                                                new XAttribute("SDiscRate", 0.00),
                                                new XAttribute("RackId", 0),
                                                new XAttribute("StyleNo", string.Empty),
                                                new XAttribute("UPLUG", 0)
                                                );
                        // Uses the same slot mapping as the regular builder, so BodyFillingValues
                        // reads these elements the same way; SubType, Style and Variant come back
                        // from id 0.
                        productsEle.Add(prodDataEle);
                    }
                }
            }
            return productsEle;
        }
        #endregion

        #region GetPendingDataXElement
        /// <summary>
        /// Yields the same entries as GetPendingDataXElement and draws from the same _pendingId
        /// counter. Calling both for one save gives new rows two different pending ids.
        /// </summary>
        public XElement GetPendingDataXElementForImportSave(PendingType pendingType, List<PurchaseVouchersBodyData> filterList)
        {
            //Setting PendingData
            XElement pendingsEle = new XElement("Pending");
            int rNoCountPend = 0;
            Int64 tempPendingId = 0;
            foreach (PurchaseIndentConsumptionbodyData bData in _bodyDataSource)
            {
                if (rNoCountPend < _bodyDataSource.Count - 1)
                {
                    rNoCountPend = rNoCountPend + 1;
                    // A row with BodyPendingId 0 takes the next counter value, continuing from
                    // wherever any earlier pending build left it.
                    if (bData.BodyPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        tempPendingId = _pendingId;
                    }
                    else
                    {
                        tempPendingId = bData.BodyPendingId;
                    }
                    XElement pendingsData = new XElement("PendingData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("PendingId", tempPendingId),
                                            new XAttribute("RNo", rNoCountPend),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", 0),
                                            new XAttribute("PendingItemId", bData.Product.Id),
                                            new XAttribute("PendingValue", bData.QtyInBase),
                                            new XAttribute("PendingToBranchId", 0)
                                            );

                    pendingsEle.Add(pendingsData);
                }
            }
            return pendingsEle;
        }
        #endregion
        #endregion
    }
}
