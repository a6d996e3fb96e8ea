/*
 * Backs a set of data-entry screens that share one header and several row grids. The constructor
 * loads the master lists through ListHelper, and the UI then edits _headerData and the rows in
 * _complaintDataSource and _bodyDataSource. Before saving, one of the Do...Validation methods is
 * checked, and the Get...XElement methods turn the same state into Header, Body, Complaint,
 * StockLedger and other XML fragments. Loading runs the other way: the filling methods read XML,
 * match ids against the master lists and rebuild the collections. Every method works on the same
 * public fields, so _transId and _headerData values set while loading go straight into the next
 * XML build.
 */
using TalleTor;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Windows;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// Holds no private state: every collection, list and id is a public field, so a screen can
    /// bind to it and write to it directly between calls to these methods.
    /// </summary>
    public class AutoPDIViewModel
    {
        #region properties

        /// <summary>
        /// Both the header and the product rows are built with this view model passed in, while
        /// complaint rows use the parameterless constructor, as seen in AddNewRowToDataGrid and
        /// BodyFillingValues.
        /// </summary>
        public AutoPDIHeaderData _headerData;
        public AutoPDIBodyData _complaintData;
        public AutoPDIBodyData _bodyData;
        public AutoPDIBodyData _summaryData;
        /// <summary>
        /// _complaintDataSource feeds the complaint grid and _bodyDataSource the product grid.
        /// _summaryDataSource is rebuilt only by SummaryFilling, as one row per distinct product
        /// with its quantities added up.
        /// </summary>
        public ObservableCollection<AutoPDIBodyData> _complaintDataSource;
        public ObservableCollection<AutoPDIBodyData> _bodyDataSource;
        public ObservableCollection<AutoPDIBodyData> _summaryDataSource;

        #endregion

        #region others

        /// <summary>
        /// The list fields below are the candidate values for the header and row pickers. The
        /// filling methods also look up ids read from XML in them, so a list must hold an entry for
        /// an id to resolve.
        /// </summary>
        public ListHelper lh;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> ComplaintList;
        /// <summary>
        /// ChassisNoList and JobcardList are never assigned in this class. HeaderFillingValues and
        /// HeaderFillingValuesForSPI search them, so they must be set through these public fields
        /// before those methods run.
        /// </summary>
        public List<VehicleChassisData> ChassisNoList;
        public List<CommonMstData> VehicleModelList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> PriceListList;
        public List<PartyMstData> ContraAccountList;
        public List<ItemMstData> ProductList;
        public List<string> JobcardList;
        public List<CommonMstData> IssueTypeList;
        public List<PartyMstData> PartyList;
        /// <summary>
        /// _menuItemId is written into the MenuItemId attribute of almost every generated fragment.
        /// GetFilterXElement and GetJobcardXElementForPDIJCB write fixed MenuItemId constants
        /// instead.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// _transId is 0 for a new voucher. It takes the stored TransId only when a header is
        /// loaded with editMode true, and every generated fragment carries its current value.
        /// </summary>
        public Int64 _transId = 0;

        #endregion

        #region constractor
        public AutoPDIViewModel(int menuItemId)
        {
            // The menu id is stored before anything else because the header and row objects get
            // this instance and may read it.
            _menuItemId = menuItemId;
            _headerData = new AutoPDIHeaderData(this);
            _complaintData = new AutoPDIBodyData();
            _bodyData = new AutoPDIBodyData(this);
            _summaryData = new AutoPDIBodyData(this);
            _complaintDataSource = new ObservableCollection<AutoPDIBodyData>();
            _bodyDataSource = new ObservableCollection<AutoPDIBodyData>();
            // Each grid starts with exactly one row. The product grid holds _bodyData and the
            // complaint grid holds _complaintData, which gives the entry screens a blank row to
            // type into. The summary grid starts empty.
            _bodyDataSource.Add(_bodyData);
            _summaryDataSource = new ObservableCollection<AutoPDIBodyData>();
            _complaintDataSource.Add(_complaintData);

            // lh has to exist before FillMastersDataByLoginSession runs, because every list there
            // is fetched through it.
            lh = new ListHelper();
            FillMastersDataByLoginSession();
        }
        #endregion

        #region filling methods

        private void FillMastersDataByLoginSession()
        {
            // Branches, products and suppliers come from the Top50 lookups, and the rest come from
            // GetCommonMstDataList by master type id. The MstTypeId values are turned into int for
            // the common lists and for the supplier lookup.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.DefaultBranch);
            LocationList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.DefaultLocation));
            ComplaintList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Complaint));
            ExecutiveList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.Manager));
            TaxClassList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.TaxClass));
            PriceListList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.PriceListPurchase));
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.ProductMst);
            // The vehicle model, color and storage bin lists start empty. HeaderFillingValues
            // matches ModelId and ColorId against the first two, so those lookups only find
            // something after outside code has filled these lists.
            VehicleModelList = new List<CommonMstData>();
            ColorList = new List<CommonMstData>();
            // IssueTypeList is built locally rather than fetched, so issue type resolution in the
            // spares filling methods only ever finds Id 1.
            IssueTypeList = GetIssueTypeList();
            PartyList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Supplier));
            StorageBinList = new List<CommonMstData>();
        }

        /// <summary>
        /// Returns a fresh one-entry list with Id 1. The claim XML builders hard-code IssueTypeId 1
        /// to the same value. Any other IssueTypeId read from XML finds no match, so the row keeps
        /// whatever IssueType it already had.
        /// </summary>
        private List<CommonMstData> GetIssueTypeList()
        {
            List<CommonMstData> lst = new List<CommonMstData>();
            CommonMstData data = new CommonMstData(1,"Warranty");
            lst.Add(data);

            return lst;
        }

        /// <summary>
        /// Adding New Row To Items DataGrid
        /// </summary>
        public void AddNewRowToDataGrid()
        {
            // Complaint rows use the parameterless constructor, the same kind of object
            // BodyFillingValues creates, so added rows and loaded rows behave alike in the grid.
            AutoPDIBodyData data = new AutoPDIBodyData();
            _complaintDataSource.Add(data);
        }

        /// <summary>
        /// Checks the header for a generic save: a non-empty date string, a branch whose BaseData
        /// is set with Id above 0, and a location with Id above 0. Branch itself is dereferenced
        /// without a check, so _headerData.Branch must not be null. The &amp;&amp; chain stops at
        /// the first failing test, so later members are not touched once one fails.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                _headerData.Branch.BaseData != null && _headerData.Branch.BaseData.Id > 0
                && _headerData.Location != null && _headerData.Location.Id > 0
               )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same checks as DoHeaderTransactionValidation and also requires a storage
        /// bin, vehicle model and color, each non-null with Id above 0. GetHeaderDataXElement and
        /// GetServiceHeaderDataXElementForPDIJB read all of these.
        /// </summary>
        public bool DoHeaderTransactionValidationPDIJB()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                _headerData.Branch.BaseData != null && _headerData.Branch.BaseData.Id > 0
                && _headerData.Location != null && _headerData.Location.Id > 0
                && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0
                && _headerData.VehicleModel != null && _headerData.VehicleModel.Id > 0
                && _headerData.Color != null && _headerData.Color.Id > 0
               )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requires a date, branch and party but no location. Party.BaseData is read without its
        /// own null check, so a Party object with null BaseData makes this throw instead of
        /// returning false.
        /// </summary>
        public bool DoHeaderTransactionValidationForClaimSent()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                 _headerData.Branch.BaseData != null && _headerData.Branch.BaseData.Id > 0
                  && _headerData.Party != null && _headerData.Party.BaseData.Id > 0
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks rows by position: i counts from 1, and only rows with i below Count are checked,
        /// so the last row is always skipped. With 3 rows, rows 1 and 2 must each have Complaint.Id
        /// above 0, and any checked row with Id 0 returns false at once. With a single row nothing
        /// is checked, so isValid stays false and the method rejects the voucher.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isValid = false;
            if (_complaintDataSource.Count > 0)
            {
                int i = 0;
                foreach (AutoPDIBodyData bodyData in _complaintDataSource)
                {
                    i++;
                    if (i < _complaintDataSource.Count) //to check the transaction - first is only complaint mst, last is only total data
                    {
                        if (bodyData.Complaint.Id > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }


        /// <summary>
        /// Uses the same last-row skip as DoBodyTransactionValidation, but on the product grid.
        /// Every earlier row needs a product id above 0 and Qty above 0. For example, with 2 rows,
        /// only the first is checked, and a grid holding just its starting row fails.
        /// </summary>
        public bool DoBodyTransactionValidationForSparesIssues()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (AutoPDIBodyData pdiJbBodyData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count) //to check the transaction - first is only complaint mst, last is only total data
                    {
                        if (pdiJbBodyData.Product.BaseData.Id > 0 && pdiJbBodyData.Qty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Checks only rows flagged Received and ignores position. Each flagged row needs a product
        /// id above 0 and Qty above 0. If no row is flagged, isValid is never set and the result is
        /// false.
        /// </summary>
        public bool DoBodyTransactionValidationForPDICR()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AutoPDIBodyData data in _bodyDataSource)
                {
                    if (data.Received)
                    {
                        if (data.Product.BaseData.Id > 0 && data.Qty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Mirrors DoBodyTransactionValidationForPDICR but selects rows by the Send flag. At least
        /// one Send row is needed, and every Send row must carry a product and a positive Qty.
        /// </summary>
        public bool DoBodyTransactionValidationForPDICS()
        {
            bool isValid = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AutoPDIBodyData data in _bodyDataSource)
                {
                    if (data.Send)
                    {
                        if (data.Product.BaseData.Id > 0 && data.Qty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Starts as true, so an empty grid passes. Each row must satisfy 0 &lt;= Qty &lt;=
        /// IssuedQty. For example, with IssuedQty 5, Qty 0 and Qty 5 pass, Qty 6 fails, and Qty -1
        /// fails. The first failing row returns false at once.
        /// </summary>
        public bool DoBodyTransactionValidationForSparesReturns()
        {
            bool isValid = true;
            foreach (AutoPDIBodyData pdiJbBodyData in _bodyDataSource)
            {
                 if(pdiJbBodyData.Qty>pdiJbBodyData.IssuedQty || pdiJbBodyData.Qty<0)
                 {
                     return false;
                 }
                 else
                 {
                     isValid =true;
                 }
            }
            return isValid;
        }

        /// <summary>
        /// Adding New Row To Items Data grid
        /// </summary>
        public void AddNewRowToDataGridForProducts()
        {
            // Product rows get this view model, like the rows the product filling methods build,
            // so they can reach the shared master lists and header.
            AutoPDIBodyData data = new AutoPDIBodyData(this);
            _bodyDataSource.Add(data);
        }
        #endregion

        #region xml generations

        /// <summary>
        /// Builds the full header fragment. Most columns are fixed at 0 or empty, and the rest come
        /// from _headerData. Party, PriceList, Executive, TaxClass, Color, VehicleModel, ChassisNo,
        /// StorageBin, Location and JobcardNo are all dereferenced, so each must be non-null before
        /// calling. DueDate, RefBillDate and LRDate repeat the voucher date. DeliveryDate and
        /// DeliveryTime take the clock at build time. The trimmed jobcard number fills both
        /// JobcardNo and ReferenceNo.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // Color.Id is written as ManufacturerId and ChassisNo.Id as ServiceTypeId.
            // HeaderFillingValuesForGetJobcardDataClicked reads those two attributes back into the
            // same members, so the pairing must stay the same on both sides.
            XElement header = new XElement("Header");
            XElement headerData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("ServiceExecutiveId", 0),
                new XAttribute("ServiceExecutiveId1", 0),
                new XAttribute("ServiceExecutiveId2", 0),
                new XAttribute("ServiceExecutiveId3", 0),
                new XAttribute("ServiceExecutiveId4", 0),
                new XAttribute("ServiceExecutiveId5", 0),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate", _headerData.DateAsyyyyMMdd),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", _headerData.DateAsyyyyMMdd),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("JobcardNo", _headerData.JobcardNo.Trim()),
                new XAttribute("VehicleId", 0),
                new XAttribute("VehicleTypeId", 0),
                new XAttribute("ManufacturerId", _headerData.Color.Id),
                new XAttribute("ModelId", _headerData.VehicleModel.Id),
                new XAttribute("EngNo", string.Empty),
                new XAttribute("ChassisNo", _headerData.ChassisNo.Name),
                new XAttribute("ServiceTypeId", _headerData.ChassisNo.Id),
                new XAttribute("CouponNo", 0),
                new XAttribute("NextServiceKms", 0),
                new XAttribute("Mailage", 0),
                new XAttribute("FuelStatus", 0),
                new XAttribute("CustomerId", 0),
                new XAttribute("MobileNo", string.Empty),
                new XAttribute("Address", string.Empty),
                new XAttribute("PhoneNo", string.Empty),
                new XAttribute("Email", string.Empty),
                new XAttribute("DeliveryDate", DateTime.Now),
                new XAttribute("DeliveryTime", DateTime.Now),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("CurrentKms", 0),
                new XAttribute("AvgKmsPerDay", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("ReferenceNo", _headerData.JobcardNo.Trim()),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("Advance", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );
            header.Add(headerData);

            return header;
        }

        /// <summary>
        /// A narrower header for the same voucher. It has the account, price list, tax class and
        /// bin columns but none of the vehicle or delivery columns, which
        /// GetServiceHeaderDataXElementForPDIJB carries separately. ExchangeRate is written as a
        /// decimal 0.00 here and as an int 0 in GetHeaderDataXElement.
        /// </summary>
        public XElement GetHeaderDataXElementForPDIJB()
        {
            XElement header = new XElement("Header");
            XElement headerData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("RefBillDate", _headerData.DateAsyyyyMMdd),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", _headerData.DateAsyyyyMMdd),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", string.Empty),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0.00M),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );
            header.Add(headerData);

            return header;
        }

        /// <summary>
        /// Builds the vehicle and service part of the header under ServiceHeader. It uses the same
        /// Color to ManufacturerId and ChassisNo.Id to ServiceTypeId mapping as
        /// GetHeaderDataXElement. Remarks is written empty here, while the Header fragment carries
        /// _headerData.Remarks. JobcardNo must be non-null because it is trimmed.
        /// </summary>
        public XElement GetServiceHeaderDataXElementForPDIJB()
        {
            XElement header = new XElement("ServiceHeader");
            XElement headerData = new XElement("ServiceHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ServiceExecutiveId", 0),
                new XAttribute("ServiceExecutiveId1", 0),
                new XAttribute("ServiceExecutiveId2", 0),
                new XAttribute("ServiceExecutiveId3", 0),
                new XAttribute("ServiceExecutiveId4", 0),
                new XAttribute("ServiceExecutiveId5", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("JobcardNo", _headerData.JobcardNo.Trim()),
                new XAttribute("VehicleId", 0),
                new XAttribute("VehicleTypeId", 0),
                new XAttribute("ManufacturerId", _headerData.Color.Id),
                new XAttribute("ModelId", _headerData.VehicleModel.Id),
                new XAttribute("EngNo", string.Empty),
                new XAttribute("ChassisNo", _headerData.ChassisNo.Name),
                new XAttribute("ServiceTypeId", _headerData.ChassisNo.Id),
                new XAttribute("CouponNo", string.Empty),
                new XAttribute("NextServiceKms", 0),
                new XAttribute("Mailage", 0),
                new XAttribute("FuelStatus", 0),
                new XAttribute("CustomerId", 0),
                new XAttribute("MobileNo", string.Empty),
                new XAttribute("Address", string.Empty),
                new XAttribute("PhoneNo", string.Empty),
                new XAttribute("Email", string.Empty),
                new XAttribute("DeliveryDate", DateTime.Now),
                new XAttribute("DeliveryTime", DateTime.Now),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("CurrentKms", 0),
                new XAttribute("AvgKmsPerDay", 0),
                new XAttribute("Remarks", string.Empty),
                new XAttribute("Advance", 0)
               );
            header.Add(headerData);

            return header;
        }


        public XElement GetBodyDataXElement()
        {
            // i counts the rows already written and doubles as RNo. Rows are written while i is
            // below Count - 1, so with 4 rows the first three get RNo 1, 2 and 3, and the last is
            // left out. The fragment uses Complaint and ComplaintData, while BodyFillingValues
            // reads Complaints and ComplaintsData.
            XElement bodyData = new XElement("Complaint");
            int i = 0;
            foreach (AutoPDIBodyData data in _complaintDataSource)
            {
                if (i < _complaintDataSource.Count - 1) //last row is always empty in gridview
                {
                    i++;
                    XElement productsData = new XElement("ComplaintData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("ComplaintId", data.Complaint.Id),
                        new XAttribute("LineInfo", data.LineInfo)
                        );
                    bodyData.Add(productsData);
                }
            }

            return bodyData;
        }


        /// <summary>
        /// Pairs the trimmed jobcard number with the voucher date and ids so the jobcard can be
        /// referenced on its own.
        /// </summary>
        public XElement GetRefNoDataXElementForPDIJB()
        {
            XElement referenceNo = new XElement("ReferenceNo");
            XElement referenceNoData = new XElement("ReferenceNoData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("ReferenceNo", _headerData.JobcardNo.Trim())
               );
            referenceNo.Add(referenceNoData);

            return referenceNo;
        }

        /// <summary>
        /// rowwise
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsDataXElementRowWise()
        {
            // Selects rows by content instead of position: a row is written only if its product
            // name is non-empty and its Qty is above 0. RNo counts only the written rows, so rows
            // 1 and 3 of a grid become RNo 1 and 2. Each written row must have ContraAccount,
            // Executive and IssueType set, because their Ids are read. PendingId comes from the
            // header's JobcardTransId, not from the row.
            XElement bodyData = new XElement("Body");
            int i = 0;
            foreach (AutoPDIBodyData data in _bodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.Product.BaseData.Name) && data.Qty > 0)
                {
                    i++;
                    XElement productsData = new XElement("BodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("ProductId", data.Product.BaseData.Id),
                    new XAttribute("ContraAccountId", data.ContraAccount.BaseData.Id),
                    new XAttribute("UnitId", data.Product.BaseUnit.Id),
                    new XAttribute("IssQty", data.IssuedQty),
                    new XAttribute("RetQty", data.ReturnedQty),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("CF", 1),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("SizeId", 0),
                    new XAttribute("ColorId", 0),
                    new XAttribute("MRP", 0),
                    new XAttribute("MRPAmount", 0.00),
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", data.Gross),
                    new XAttribute("DiscRate", data.DiscRate),
                    new XAttribute("Disc", data.Disc),
                    new XAttribute("AddlDiscRate", 0.00),
                    new XAttribute("AddlDisc", 0.00),
                    new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                    new XAttribute("AssVal", data.AssVal),
                    new XAttribute("ServiceTaxRate", data.STRate),
                    new XAttribute("ServiceTax", data.ST),
                    new XAttribute("BEDRate", 0.00),
                    new XAttribute("BED", 0.00),
                    new XAttribute("EdCessRate", data.CessRate),
                    new XAttribute("EdCess", data.Cess),
                    new XAttribute("SHEdCessRate", 0.00),
                    new XAttribute("SHEdCess", 0.00),
                    new XAttribute("CSTRate", data.CSTRate),
                    new XAttribute("CST", data.CST),
                    new XAttribute("VATRate", data.VATRate),
                    new XAttribute("VAT", data.VAT),
                    new XAttribute("Net", data.Net),
                    new XAttribute("LocationId", 0),
                    new XAttribute("WarehouseId", 0),
                    new XAttribute("AgentId", 0),
                    new XAttribute("TransporterId", 0),
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", 0),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", 0),
                    new XAttribute("AreaId", 0),
                    new XAttribute("BeatId", 0),
                    new XAttribute("RouteId", 0),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("PendingId", _headerData.JobcardTransId),
                    new XAttribute("ClaimId", 0),
                    new XAttribute("DueDate", DateTime.Now),
                    new XAttribute("IssueTypeId", data.IssueType.Id),
                    new XAttribute("Narration1", string.Empty),
                    new XAttribute("Narration2", string.Empty),
                    new XAttribute("Narration3", string.Empty),
                    new XAttribute("Narration4", string.Empty),
                    new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now),
                    new XAttribute("Date2", DateTime.Now),
                    new XAttribute("Date3", DateTime.Now),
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
                    new XAttribute("UPLUG", 0)
                    );
                    bodyData.Add(productsData);
                }
            }

            return bodyData;
        }

        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            // j is the row's position, and rows at positions 1 to Count - 1 are visited, so the
            // last row never reaches the ledger. Non-inventory products and zero quantities are
            // skipped but still use up their position. With 4 rows where row 2 is non-inventory,
            // the entries are numbered 1 and 3. Qty and Gross go in the helper's second quantity
            // and value pair, with the first pair set to 0.
            XElement stockLedger = new XElement("StockLedger");
            int j = 0;
            foreach (AutoPDIBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;
                    if (!data.Product.IsNonInventory && data.Qty != 0)
                    {
                        XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Location.Id, data.Product.BaseData.Id, 0.00M, 0.00M, data.Qty, data.Gross, 0, 0, 0, 0, string.Empty, 0);
                        stockLedger.Add(stockLedgerData);
                    }
                }
            }
            return stockLedger;
        }

        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // j is incremented only inside the guard and so never exceeds the number of rows
            // already seen. The guard therefore holds for every row, including the last. Rows with
            // zero Qty are skipped but keep their position number. Qty and Gross go in the first
            // quantity and value pair, the opposite slots from
            // GetStockLedgerDataXElementRowWiseForOutput.
            XElement stockLedger = new XElement("StockLedger");
            int j = 0;
            foreach (AutoPDIBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j++;
                    if (data.Qty != 0)
                    {
                        XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Location.Id, data.Product.BaseData.Id, data.Qty, data.Gross, 0.00M, 0.00M, 0, 0, 0, 0, string.Empty, 0);
                        stockLedger.Add(stockLedgerData);
                    }
                }
            }
            return stockLedger;
        }

        public XElement GetStockLedgerDataXElementRowWiseForInputForPDICR()
        {
            // Works like GetStockLedgerDataXElementRowWiseForInput, but a row must also be flagged
            // Received. Unflagged rows still advance j, so entry numbers match grid positions and
            // not a running count.
            XElement stockLedger = new XElement("StockLedger");
            int j = 0;
            foreach (AutoPDIBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j++;
                    if (data.Qty != 0 && data.Received)
                    {
                        XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Location.Id, data.Product.BaseData.Id, data.Qty, data.Gross, 0.00M, 0.00M, 0, 0, 0, 0, string.Empty, 0);
                        stockLedger.Add(stockLedgerData);
                    }
                }
            }
            return stockLedger;
        }

        public XElement GetFilterXElement()
        {
            // Builds a lookup filter rather than voucher data. It carries the fixed menu ids of
            // the four related screens and the current jobcard number and transaction id.
            // _menuItemId is not used here.
            XElement filter = new XElement("Voucher",
                new XElement("VoucherData",
                   new XAttribute("PDIJBMenuItemId", Convert.ToInt32(MenuItemId.PDIJobCard)),
                   new XAttribute("PDISIMenuItemId", Convert.ToInt32(MenuItemId.PDISparesIssues)),
                   new XAttribute("PDISRMenuItemId", Convert.ToInt32(MenuItemId.PDISparesReturns)),
                   new XAttribute("PDICLSMenuItemId", Convert.ToInt32(MenuItemId.PDISparesClaimsSearch)),
                   new XAttribute("JobcardNo", _headerData.JobcardNo),
                   new XAttribute("JobcardTransId", _headerData.JobcardTransId)
                )
            );
            return filter;
        }

        public XElement GetProductsDataXElementRowWiseForWarrantyClaims()
        {
            // Writes only rows with Send set and Qty above 0, numbered consecutively. PendingId
            // comes from each row's own JobcardTransId, which the claim filling methods load from
            // PendingId. IssueTypeId is fixed at 1, the single entry GetIssueTypeList provides.
            XElement bodyData = new XElement("Body");
            int i = 0;
            foreach (AutoPDIBodyData data in _bodyDataSource)
            {
                if (data.Send)
                {
                    if (data.Qty > 0)
                    {
                        i++;
                        XElement productsData = new XElement("BodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", i),
                            new XAttribute("ProductId", data.Product.BaseData.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", data.Product.BaseUnit.Id),
                            new XAttribute("Qty", data.Qty),
                            new XAttribute("CF", 1),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("SizeId", 0),
                            new XAttribute("ColorId", 0),
                            new XAttribute("MRP", 0),
                            new XAttribute("MRPAmount", 0.00),
                            new XAttribute("Rate", data.Rate),
                            new XAttribute("Gross", data.Gross),
                            new XAttribute("DiscRate", data.DiscRate),
                            new XAttribute("Disc", data.Disc),
                            new XAttribute("AddlDiscRate", 0.00),
                            new XAttribute("AddlDisc", 0.00),
                            new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                            new XAttribute("AssVal", data.AssVal),
                            new XAttribute("ServiceTaxRate", data.STRate),
                            new XAttribute("ServiceTax", data.ST),
                            new XAttribute("BEDRate", 0.00),
                            new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", data.CessRate),
                            new XAttribute("EdCess", data.Cess),
                            new XAttribute("SHEdCessRate", 0.00),
                            new XAttribute("SHEdCess", 0.00),
                            new XAttribute("CSTRate", data.CSTRate),
                            new XAttribute("CST", data.CST),
                            new XAttribute("VATRate", data.VATRate),
                            new XAttribute("VAT", data.VAT),
                            new XAttribute("Net", data.Net),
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
                            new XAttribute("LineInfo", data.LineInfo),
                            new XAttribute("PendingId", data.JobcardTransId),
                            new XAttribute("ClaimId", 0),
                            new XAttribute("IssueTypeId", 1),//warranty
                            new XAttribute("IssQty", data.IssuedQty),
                            new XAttribute("DueDate", DateTime.Now),
                            new XAttribute("RetQty", data.ReturnedQty),
                            new XAttribute("Narration1", string.Empty),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now),
                            new XAttribute("Date2", DateTime.Now),
                            new XAttribute("Date3", DateTime.Now),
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
                            new XAttribute("UPLUG", 0)
                            );
                        bodyData.Add(productsData);
                    }
                }
            }

            return bodyData;
        }

        public XElement GetProductsDataXElementRowWiseForPDIClaimsReceived()
        {
            // Selects rows flagged Received with Qty above 0. IssQty takes ClaimQty and RetQty
            // takes IssuedQty. The claims-received filling methods load PendingQty into IssuedQty,
            // so RetQty ends up carrying the pending quantity that was read in.
            XElement bodyData = new XElement("Body");
            int i = 0;
            foreach (AutoPDIBodyData data in _bodyDataSource)
            {
                if (data.Received)
                {
                    if (data.Qty > 0)
                    {
                        i++;
                        XElement productsData = new XElement("BodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", i),
                            new XAttribute("ProductId", data.Product.BaseData.Id),
                            new XAttribute("ContraAccountId", 0),
                            new XAttribute("UnitId", data.Product.BaseUnit.Id),
                            new XAttribute("Qty", data.Qty),
                            new XAttribute("CF", 1),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("SizeId", 0),
                            new XAttribute("ColorId", 0),
                            new XAttribute("MRP", 0),
                            new XAttribute("MRPAmount", 0.00),
                            new XAttribute("Rate", data.Rate),
                            new XAttribute("Gross", data.Gross),
                            new XAttribute("DiscRate", data.DiscRate),
                            new XAttribute("Disc", data.Disc),
                            new XAttribute("AddlDiscRate", 0.00),
                            new XAttribute("AddlDisc", 0.00),
                            new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                            new XAttribute("AssVal", data.AssVal),
                            new XAttribute("ServiceTaxRate", data.STRate),
                            new XAttribute("ServiceTax", data.ST),
                            new XAttribute("BEDRate", 0.00),
                            new XAttribute("BED", 0.00),
                            new XAttribute("EdCessRate", data.CessRate),
                            new XAttribute("EdCess", data.Cess),
                            new XAttribute("SHEdCessRate", 0.00),
                            new XAttribute("SHEdCess", 0.00),
                            new XAttribute("CSTRate", data.CSTRate),
                            new XAttribute("CST", data.CST),
                            new XAttribute("VATRate", data.VATRate),
                            new XAttribute("VAT", data.VAT),
                            new XAttribute("Net", data.Net),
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
                            new XAttribute("LineInfo", data.LineInfo),
                            new XAttribute("PendingId", data.JobcardTransId),
                            new XAttribute("ClaimId", 0),
                            new XAttribute("IssueTypeId", 1),//warranty
                            new XAttribute("IssQty", data.ClaimQty),
                            new XAttribute("DueDate", DateTime.Now),
                            new XAttribute("RetQty", data.IssuedQty),
                            new XAttribute("Narration1", string.Empty),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", string.Empty),
                            new XAttribute("Narration5", string.Empty),
                            new XAttribute("Date1", DateTime.Now),
                            new XAttribute("Date2", DateTime.Now),
                            new XAttribute("Date3", DateTime.Now),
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
                            new XAttribute("UPLUG", 0)
                            );
                        bodyData.Add(productsData);
                    }
                }
            }

            return bodyData;
        }
        #endregion

        #region copy and edit and delete

        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // The loaded document is walked two levels deep, and each grandchild is sent on by its
            // element name. Names that match no branch are ignored. Sections are handled in
            // document order, and several of them set _transId and _headerData, so when a document
            // holds more than one header section the last one wins.
            foreach (XElement eachXEle in editedDataXEle.Elements())
            {
                foreach (XElement transXEle in eachXEle.Elements())
                {
                    if (transXEle.Name.ToString() == "Header")
                    {
                        // Only the Header section depends on requiredClear. ClaimHeader, SPIHeader
                        // and all product or complaint sections are always applied.
                        if (requiredClear)
                        {
                            HeaderFillingValues(transXEle, editMode);
                        }
                    }
                    else if (transXEle.Name.ToString() == "ClaimHeader")
                    {
                        HeaderFillingValuesForClaimSent(transXEle, editMode);
                    }
                    else if (transXEle.Name.ToString() == "Complaints")
                    {
                        BodyFillingValues(transXEle);
                    }
                    else if (transXEle.Name.ToString() == "SPIHeader")
                    {
                        HeaderFillingValuesForSPI(transXEle, editMode);
                    }
                    else if (transXEle.Name.ToString() == "Products")
                    {
                        DoProductsFillingValuesForSparesIssues(transXEle);
                    }
                    else if (transXEle.Name.ToString() == "SPRProducts")
                    {
                        DoProductsFillingValuesForSparesReturnsEditing(transXEle);
                    }
                    else if (transXEle.Name.ToString() == "ClaimProduct")
                    {
                        DoProductsFillingValuesForClaimsSentForEditing(transXEle);
                    }
                    else if (transXEle.Name.ToString() == "CRProduct")
                    {
                        DoProductsFillingValuesForClaimsRecievedEditing(transXEle, editMode);
                    }
                }
            }
        }

        /// <summary>
        /// Each child element overwrites the header in turn, so with several children the last one
        /// remains. With editMode true the stored TransId and Date are kept. Otherwise _transId
        /// goes back to 0 and the date to now, so the next XML build carries TransId 0 while
        /// reusing the loaded values. Every attribute read here must be present, because Value is
        /// taken without a null check.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);

                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                _headerData.JobcardNo = headerDataXEle.Attribute("JobcardNo").Value;

                // Model and color are matched only within VehicleModelList and ColorList, unlike
                // location and executive, which go through lh.GetCommonMstData.
                _headerData.VehicleModel = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ModelId").Value, VehicleModelList);
                _headerData.Color = lh.GetCommonMstDataByGivenList(headerDataXEle.Attribute("ColorId").Value, ColorList);
                string chassisNo = headerDataXEle.Attribute("ChassisNo").Value;
                // The chassis is picked by exact name from ChassisNoList, taking the first match.
                // If nothing matches, _headerData.ChassisNo keeps its previous object.
                List<VehicleChassisData> list = ChassisNoList.Where(x => x.Name.Equals(chassisNo)).ToList();
                if (list != null && list.Count > 0)
                {
                    _headerData.ChassisNo = list[0];
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;

            }
        }

        /// <summary>
        /// Follows the same editMode rule as HeaderFillingValues but also loads tax class and price
        /// list, and resolves model and color through lh.GetCommonMstData instead of the local
        /// lists. No StorageBin is loaded here.
        /// </summary>
        public void HeaderFillingValuesForSPI(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);

                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.VehicleModel = lh.GetCommonMstData(headerDataXEle.Attribute("ModelId").Value);
                _headerData.Color = lh.GetCommonMstData(headerDataXEle.Attribute("ColorId").Value);
                string jobcardNo = headerDataXEle.Attribute("JobcardNo").Value;
                // If the jobcard text appears in JobcardList, that list entry is used; otherwise
                // the raw attribute text is kept, so an unlisted jobcard still loads.
                if(jobcardNo!=null)
                {
                    List<string> list = JobcardList.Where(x => x.Equals(jobcardNo)).ToList();
                    if (list != null && list.Count > 0)
                    {
                        _headerData.JobcardNo = list[0];
                    }
                    else
                    {
                        _headerData.JobcardNo = jobcardNo;
                    }
                }
                // The chassis object is changed in place instead of replaced. Its Id comes from
                // ChassisTransId, which GetHeaderDataXElement later writes out as ServiceTypeId.
                _headerData.ChassisNo.Name = headerDataXEle.Attribute("ChassisNo").Value;
                _headerData.ChassisNo.Id = Convert.ToInt64(headerDataXEle.Attribute("ChassisTransId").Value);
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }



        /// <summary>
        /// Loads the header of a claim voucher. It applies the same editMode handling for TransId
        /// and Date and adds Party, which is matched only within PartyList. Vehicle, bin and
        /// jobcard fields are left untouched.
        /// </summary>
        public void HeaderFillingValuesForClaimSent(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);

                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                _headerData.Party = lh.GetPartyMstDataByGivenList(headerDataXEle.Attribute("AccountId").Value, PartyList);
                _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
            }
        }

        public void BodyFillingValues(XElement productsXEle)
        {

            // The grid is rebuilt from scratch. Only ComplaintsData children become rows, and a
            // blank row is appended at the end so the last-row skips in
            // DoBodyTransactionValidation and GetBodyDataXElement pass over it.
            _complaintDataSource.Clear();
            foreach (XElement ComplaintDataXEle in productsXEle.Elements())
            {

                if (ComplaintDataXEle.Name.ToString() == "ComplaintsData")
                {
                    AutoPDIBodyData complaint = new AutoPDIBodyData();
                    Int64 complaintId = Convert.ToInt64(ComplaintDataXEle.Attribute("ComplaintId").Value);
                    // A ComplaintId of 0 leaves the complaint unset. A positive id takes the first
                    // match in ComplaintList, and an id missing from that list makes the [0] index
                    // throw ArgumentOutOfRangeException.
                    if (complaintId > 0)
                    {
                        complaint.Complaint = ComplaintList.Where(x => x.Id.Equals(complaintId)).ToList()[0];
                    }
                    complaint.LineInfo = ComplaintDataXEle.Attribute("LineInfo").Value;

                    _complaintDataSource.Add(complaint);
                }
            }
            AutoPDIBodyData bodyData = new AutoPDIBodyData();
            _complaintDataSource.Add(bodyData);
        }

        /// <summary>
        /// Rebuilds the product grid from ProductsData children and then appends one blank row.
        /// </summary>
        public void DoProductsFillingValuesForSparesIssues(XElement productsXEle)
        {

            _bodyDataSource.Clear();
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {

                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    AutoPDIBodyData bodyData = new AutoPDIBodyData(this);
                    bodyData.Product = lh.GetItemMstData(productsDataXEle.Attribute("ProductId").Value);
                    // UpdateValuesByProductChange runs before the stored values are assigned, so
                    // the amounts read from XML overwrite whatever it set, and the saved figures
                    // are what the grid shows.
                    bodyData.UpdateValuesByProductChange();
                    List<CommonMstData> list = IssueTypeList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("IssueTypeId").Value))).ToList();
                    if (list != null && list.Count > 0)
                    {
                        bodyData.IssueType = list[0];
                    }
                    bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    bodyData.Gross = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);

                    bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    bodyData.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                    bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    bodyData.VAT = Convert.ToDecimal(productsDataXEle.Attribute("VAT").Value);

                    // EdCessRate is optional here, and a missing attribute leaves CessRate as the
                    // row already had it. Every other attribute read in this loop is required.
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                        bodyData.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    bodyData.Net = Convert.ToDecimal(productsDataXEle.Attribute("Net").Value);
                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    // The header's JobcardTransId is set from every row, so the last ProductsData
                    // row decides it. GetProductsDataXElementRowWise later writes it as PendingId.
                    _headerData.JobcardTransId = Convert.ToInt64(productsDataXEle.Attribute("JobcardTransId").Value);

                    _bodyDataSource.Add(bodyData);

                }
            }
            AutoPDIBodyData pdiBodyData = new AutoPDIBodyData(this);
            _bodyDataSource.Add(pdiBodyData);
        }

        /// <summary>
        /// Loads the header from jobcard data. BranchId is required and goes through
        /// lh.GetPartyMstData instead of BranchList. Every other attribute is optional and is
        /// applied only if present, so missing ones keep their current header values.
        /// ManufacturerId is read into Color and ServiceTypeId into ChassisNo.Id, matching how the
        /// header builders write them.
        /// </summary>
        public void HeaderFillingValuesForGetJobcardDataClicked(XElement headerXEle, bool editMode)
        {

            foreach (XElement headerDataXEle in headerXEle.Elements())
            {

                _headerData.Branch = lh.GetPartyMstData(headerDataXEle.Attribute("BranchId").Value);
                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                }
                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                }
                if (headerDataXEle.Attribute("ChassisNo") != null)
                {
                    _headerData.ChassisNo.Name = headerDataXEle.Attribute("ChassisNo").Value;
                }
                if (headerDataXEle.Attribute("ServiceTypeId") != null)
                {
                    _headerData.ChassisNo.Id = Convert.ToInt64(headerDataXEle.Attribute("ServiceTypeId").Value);
                }
                if (headerDataXEle.Attribute("ModelId") != null)
                {
                    _headerData.VehicleModel = lh.GetCommonMstData(headerDataXEle.Attribute("ModelId").Value);
                }
                if (headerDataXEle.Attribute("ManufacturerId") != null)
                {
                    _headerData.Color = lh.GetCommonMstData(headerDataXEle.Attribute("ManufacturerId").Value);
                }
                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                }
                if (headerDataXEle.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                }
                if (headerDataXEle.Attribute("JobcardTransId") != null)
                {
                    _headerData.JobcardTransId = Convert.ToInt64(headerDataXEle.Attribute("JobcardTransId").Value);
                }
            }
        }

        /// <summary>
        /// Builds one row per child element regardless of its name, and adds no trailing blank row.
        /// Qty is not loaded, so rows start at the default quantity and the user enters the return
        /// amounts. UpdateQtyRateChange and then UpdateAssValChange are called only after
        /// IssuedQty, ReturnedQty, Rate, DiscRate and VATRate are assigned, so both work from the
        /// loaded inputs.
        /// </summary>
        public void DoProductsFillingValuesForSparesReturns(XElement productsDataXEle)
        {

            _bodyDataSource.Clear();
            foreach (XElement bodyXElement in productsDataXEle.Elements())
            {

                AutoPDIBodyData bodyData = new AutoPDIBodyData(this);
                bodyData.Product = lh.GetItemMstData(bodyXElement.Attribute("ProductId").Value);
                bodyData.Description = bodyData.Product.BaseData.Description;
                List<CommonMstData> list = IssueTypeList.Where(x => x.Id.Equals(Convert.ToInt64(bodyXElement.Attribute("IssueTypeId").Value))).ToList();
                if (list != null && list.Count > 0)
                {
                    bodyData.IssueType = list[0];
                }
                bodyData.IssuedQty = Convert.ToDecimal(bodyXElement.Attribute("IssuedQty").Value);
                bodyData.ReturnedQty = Convert.ToDecimal(bodyXElement.Attribute("ReturnedQty").Value);
                bodyData.Rate = Convert.ToDecimal(bodyXElement.Attribute("Rate").Value);
                bodyData.DiscRate = Convert.ToDecimal(bodyXElement.Attribute("DiscRate").Value);
                bodyData.VATRate = Convert.ToDecimal(bodyXElement.Attribute("VATRate").Value);
                bodyData.UpdateQtyRateChange();
                bodyData.UpdateAssValChange();
                _bodyDataSource.Add(bodyData);

            }
        }

        /// <summary>
        /// Edit-mode version of the returns loader. It copies every saved amount, including Qty,
        /// Gross, Disc, VAT and Net, without recalculating them, and fills the product descriptor
        /// columns from the product master. As in DoProductsFillingValuesForSparesIssues, the
        /// header's JobcardTransId ends up from the last row.
        /// </summary>
        public void DoProductsFillingValuesForSparesReturnsEditing(XElement productsDataXEle)
        {

            _bodyDataSource.Clear();
            foreach (XElement bodyXElement in productsDataXEle.Elements())
            {

                AutoPDIBodyData pdiBodyData = new AutoPDIBodyData(this);
                pdiBodyData.Product = lh.GetItemMstData(bodyXElement.Attribute("ProductId").Value);
                pdiBodyData.Description = pdiBodyData.Product.BaseData.Description;
                // These chains read Group and every AttributesData member, so any product missing
                // one of them throws here.
                pdiBodyData.ProductGroup = pdiBodyData.Product.BaseData.Group.Name;
                pdiBodyData.ProductBrand = pdiBodyData.Product.AttributesData.Brand.Name;
                pdiBodyData.ProductCategory = pdiBodyData.Product.AttributesData.Category.Name;
                pdiBodyData.ProductSubCategroy = pdiBodyData.Product.AttributesData.SubCategory.Name;
                pdiBodyData.ProductType = pdiBodyData.Product.AttributesData.Type.Name;
                pdiBodyData.ProductSubType = pdiBodyData.Product.AttributesData.SubType.Name;
                pdiBodyData.ProductStyle = pdiBodyData.Product.AttributesData.Style.Name;
                pdiBodyData.ProductVariant = pdiBodyData.Product.AttributesData.Variant.Name;
                List<CommonMstData> list = IssueTypeList.Where(x => x.Id.Equals(Convert.ToInt64(bodyXElement.Attribute("IssueTypeId").Value))).ToList();
                if (list != null && list.Count > 0)
                {
                    pdiBodyData.IssueType = list[0];
                }
                pdiBodyData.IssuedQty = Convert.ToDecimal(bodyXElement.Attribute("IssuedQty").Value);
                pdiBodyData.ReturnedQty = Convert.ToDecimal(bodyXElement.Attribute("ReturnedQty").Value);
                pdiBodyData.Qty = Convert.ToDecimal(bodyXElement.Attribute("Qty").Value);
                pdiBodyData.Rate = Convert.ToDecimal(bodyXElement.Attribute("Rate").Value);
                pdiBodyData.Gross = Convert.ToDecimal(bodyXElement.Attribute("Gross").Value);
                pdiBodyData.AssVal = Convert.ToDecimal(bodyXElement.Attribute("AssVal").Value);
                pdiBodyData.Disc = Convert.ToDecimal(bodyXElement.Attribute("Disc").Value);
                pdiBodyData.DiscRate = Convert.ToDecimal(bodyXElement.Attribute("DiscRate").Value);
                pdiBodyData.VATRate = Convert.ToDecimal(bodyXElement.Attribute("VATRate").Value);
                pdiBodyData.VAT = Convert.ToDecimal(bodyXElement.Attribute("VAT").Value);
                if (bodyXElement.Attribute("EdCessRate") != null)
                    pdiBodyData.CessRate = Convert.ToDecimal(bodyXElement.Attribute("EdCessRate").Value);
                pdiBodyData.Net = Convert.ToDecimal(bodyXElement.Attribute("Net").Value);
                _headerData.JobcardTransId = Convert.ToInt64(bodyXElement.Attribute("JobcardTransId").Value);
                pdiBodyData.LineInfo = bodyXElement.Attribute("LineInfo").Value;
                _bodyDataSource.Add(pdiBodyData);

            }
        }


        /// <summary>
        /// With editMode false the grid is cleared first. With editMode true the loaded rows are
        /// appended to the existing ones, so repeated loads accumulate rows. Qty is loaded here but
        /// the Send flag is not, so these rows stay out of claim validation and XML until they are
        /// marked. The summary grid is rebuilt afterwards.
        /// </summary>
        public void DoProductsFillingValuesForClaimsSent(XElement productsDataXEle, bool editMode)
        {
            if (!editMode)
            {
                _bodyDataSource.Clear();
            }
            foreach (XElement bodyXElement in productsDataXEle.Elements())
            {

                AutoPDIBodyData pdiBodyData = new AutoPDIBodyData(this);
                pdiBodyData.Product = lh.GetItemMstData(bodyXElement.Attribute("ProductId").Value);
                pdiBodyData.Qty = Convert.ToDecimal(bodyXElement.Attribute("Qty").Value);
                pdiBodyData.JobcardNo = bodyXElement.Attribute("JobcardNo").Value;
                pdiBodyData.ChassisNo.Name = bodyXElement.Attribute("ChassisNo").Value;
                pdiBodyData.ChassisNo.Id = Convert.ToInt64(bodyXElement.Attribute("ChassisTransId").Value);
                pdiBodyData.Rate = Convert.ToDecimal(bodyXElement.Attribute("Rate").Value);
                pdiBodyData.DiscRate = Convert.ToDecimal(bodyXElement.Attribute("DiscRate").Value);
                pdiBodyData.VATRate = Convert.ToDecimal(bodyXElement.Attribute("VATRate").Value);
                pdiBodyData.JobcardTransId = Convert.ToInt64(bodyXElement.Attribute("PendingId").Value);
                _bodyDataSource.Add(pdiBodyData);

            }
            SummaryFilling(editMode);
        }

        private void SummaryFilling(bool editMode)
        {
            // Makes one summary row per distinct product, with Qty summed over all rows that hold
            // it. For example, rows A 2, B 1, A 3 give A 5 and B 1. Distinct and Equals use
            // ItemMstData's own equality, so whether two lookups of the same product id merge
            // depends on how ItemMstData compares.
            _summaryDataSource.Clear();
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                List<ItemMstData> distinctProducts = _bodyDataSource.Select(x => x.Product).Distinct().ToList();
                foreach (ItemMstData productData in distinctProducts)
                {
                    AutoPDIBodyData summaryData = new AutoPDIBodyData(this);
                    summaryData.Product = productData;
                    summaryData.Qty = _bodyDataSource.Where(x => x.Product.Equals(productData)).Sum(x => x.Qty);
                    _summaryDataSource.Add(summaryData);
                }
            }
        }


        /// <summary>
        /// Always starts from an empty grid and marks every row as Send. This makes the loaded rows
        /// count in DoBodyTransactionValidationForPDICS and appear in
        /// GetProductsDataXElementRowWiseForWarrantyClaims.
        /// </summary>
        public void DoProductsFillingValuesForClaimsSentForEditing(XElement productsDataXEle)
        {

            _bodyDataSource.Clear();
            foreach (XElement bodyXElement in productsDataXEle.Elements())
            {

                AutoPDIBodyData pdiBodyData = new AutoPDIBodyData(this);
                pdiBodyData.Product = lh.GetItemMstData(bodyXElement.Attribute("ProductId").Value);
                pdiBodyData.Qty = Convert.ToDecimal(bodyXElement.Attribute("Qty").Value);
                pdiBodyData.JobcardNo = bodyXElement.Attribute("JobcardNo").Value;
                pdiBodyData.ChassisNo.Name = bodyXElement.Attribute("ChassisNo").Value;
                pdiBodyData.ChassisNo.Id = Convert.ToInt64(bodyXElement.Attribute("ChassisTransId").Value);
                pdiBodyData.Rate = Convert.ToDecimal(bodyXElement.Attribute("Rate").Value);
                pdiBodyData.DiscRate = Convert.ToDecimal(bodyXElement.Attribute("DiscRate").Value);
                pdiBodyData.VATRate = Convert.ToDecimal(bodyXElement.Attribute("VATRate").Value);
                if (bodyXElement.Attribute("EdCessRate") != null)
                    pdiBodyData.CessRate = Convert.ToDecimal(bodyXElement.Attribute("EdCessRate").Value);
                pdiBodyData.JobcardTransId = Convert.ToInt64(bodyXElement.Attribute("PendingId").Value);
                pdiBodyData.Send = true;
                _bodyDataSource.Add(pdiBodyData);

            }
            SummaryFilling(true);
        }


        /// <summary>
        /// Loads pending claims to receive. PendingQty is stored as IssuedQty, and Qty and Received
        /// are left at their defaults, so DoBodyTransactionValidationForPDICR rejects the grid
        /// until rows are flagged. As in DoProductsFillingValuesForClaimsSent, editMode true
        /// appends to the current rows instead of clearing them.
        /// </summary>
        public void DoProductsFillingValuesForClaimsRecieved(XElement productsDataXEle, bool editMode)
        {
            if (!editMode)
            {
                _bodyDataSource.Clear();
            }
            foreach (XElement bodyXElement in productsDataXEle.Elements())
            {

                AutoPDIBodyData pdiBodyData = new AutoPDIBodyData(this);
                pdiBodyData.Product = lh.GetItemMstData(bodyXElement.Attribute("ProductId").Value);
                pdiBodyData.ClaimQty = Convert.ToDecimal(bodyXElement.Attribute("ClaimQty").Value);
                pdiBodyData.IssuedQty = Convert.ToDecimal(bodyXElement.Attribute("PendingQty").Value);
                pdiBodyData.Rate = Convert.ToDecimal(bodyXElement.Attribute("Rate").Value);
                pdiBodyData.DiscRate = Convert.ToDecimal(bodyXElement.Attribute("DiscRate").Value);
                pdiBodyData.VATRate = Convert.ToDecimal(bodyXElement.Attribute("VATRate").Value);
                pdiBodyData.JobcardTransId = Convert.ToInt64(bodyXElement.Attribute("PendingId").Value);
                _bodyDataSource.Add(pdiBodyData);

            }
        }


        /// <summary>
        /// Always clears the grid and loads the saved Qty with every row flagged Received, so a
        /// reloaded voucher passes straight to received validation and XML. Unlike
        /// DoProductsFillingValuesForClaimsRecieved, JobcardTransId is not read here.
        /// </summary>
        public void DoProductsFillingValuesForClaimsRecievedEditing(XElement productsDataXEle, bool editMode)
        {
            _bodyDataSource.Clear();
            foreach (XElement bodyXElement in productsDataXEle.Elements())
            {

                AutoPDIBodyData pdiBodyData = new AutoPDIBodyData(this);
                pdiBodyData.Product = lh.GetItemMstData(bodyXElement.Attribute("ProductId").Value);
                pdiBodyData.ClaimQty = Convert.ToDecimal(bodyXElement.Attribute("ClaimQty").Value);
                pdiBodyData.IssuedQty = Convert.ToDecimal(bodyXElement.Attribute("PendingQty").Value);
                pdiBodyData.Qty = Convert.ToDecimal(bodyXElement.Attribute("Qty").Value);
                pdiBodyData.Rate = Convert.ToDecimal(bodyXElement.Attribute("Rate").Value);
                pdiBodyData.DiscRate = Convert.ToDecimal(bodyXElement.Attribute("DiscRate").Value);
                pdiBodyData.VATRate = Convert.ToDecimal(bodyXElement.Attribute("VATRate").Value);
                if (bodyXElement.Attribute("EdCessRate") != null)
                    pdiBodyData.CessRate = Convert.ToDecimal(bodyXElement.Attribute("EdCessRate").Value);
                pdiBodyData.Received = true;
                _bodyDataSource.Add(pdiBodyData);
            }
        }

        #endregion
        /// <summary>
        /// Returns a single element, not a section wrapper. It is tagged with the fixed jobcard
        /// menu id rather than _menuItemId and holds the untrimmed jobcard number.
        /// </summary>
        public XElement GetJobcardXElementForPDIJCB()
        {
            XElement jobcardData = new XElement("JobcardData",
            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PDIJobCard)),
            new XAttribute("JobcardNo", _headerData.JobcardNo),
            new XAttribute("TransId", _transId));
            return jobcardData;
        }
    }
}
