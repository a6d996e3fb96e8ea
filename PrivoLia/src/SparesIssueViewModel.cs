/*
 * Backs a spares issue and spares return screen tied to a service jobcard. It keeps a header
 * record, a grid of body rows and a one-row footer of totals, and fills the master lists used for
 * selection. It checks entries and turns the state into XElement sections for saving. Saved
 * vouchers come back as XML and are spread into the same header and rows, after which
 * UpdateSummaryData refreshes the footer. On the issue side the grid keeps a blank entry row at
 * its end that several loops stop before, while the returns loaders add no such row and the
 * returns loops walk every row.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace PrivoLia
{
    public class SparesIssueViewModel
    {
        #region DataFields
        /// <summary>
        /// Menu item that this screen instance runs as. It is written as MenuItemId into each built
        /// section and, together with _baseMenuItemId, decides whether ServiceHeaderFillingValues
        /// copies the reference bill fields.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// Transaction id written into the built XML. HeaderFillingValue sets it from the loaded
        /// TransId in edit mode and resets it to 0 otherwise, so a voucher loaded outside edit mode
        /// is later emitted with TransId 0.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Header, body rows and footer are each constructed with a reference to this view model
        /// and are read and written by almost every method below.
        /// </summary>
        public AutoServiceSparesHeaderData _headerData;
        public AutoServiceSparesBodyData _bodyData;
        public AutoServiceSparesSummaryData _footerData;
        /// <summary>
        /// Running counter for PendingId values. GetPendingDataXElement adds one per emitted row
        /// and never resets it, so a second call on the same instance continues on from the first:
        /// for example 1 and 2 on the first call, then 3 and 4 on the next.
        /// </summary>
        public long _pendingId = 0;
        public bool checking = false;
        /// <summary>
        /// Base menu item resolved from _menuItemId in the constructor through ListHelper.
        /// ServiceHeaderFillingValues tests both ids, so a screen whose base is a jobcard booking,
        /// proforma jobcard or credit note is handled like that base screen.
        /// </summary>
        public int _baseMenuItemId = 0;

        /// <summary>
        /// Grid rows. On the issue side the last element is a blank entry row: the constructor adds
        /// one, and DoProductsFillingValuesForSparesIssues and AddRMADatatoDataGrid append a fresh
        /// one. Loops that stop at Count - 1 leave it out.
        /// </summary>
        public ObservableCollection<AutoServiceSparesBodyData> _bodyDataSource;
        /// <summary>
        /// Footer source holding the single summary row whose totals UpdateSummaryData recomputes
        /// from all grid rows.
        /// </summary>
        public ObservableCollection<AutoServiceSparesSummaryData> _footerDataSource;
        
        /// <summary>
        /// Selection lists used to turn ids read from XML into CommonMstData objects. Branch, tax
        /// class, price list, voucher type, executive, service executive and claim lists are loaded
        /// in FillHeaderDataByLoginSession. The others start empty there, so lookups against them
        /// only match entries placed in them afterwards.
        /// </summary>
        public List<CommonMstData> BranchList;

        public List<CommonMstData> LocationList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// The only list given a value at its declaration. FillHeaderDataByLoginSession does not
        /// replace it.
        /// </summary>
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> ServiceTypeList;
        public List<CommonMstData> ServiceExecutiveList;
        public List<CommonMstData> IssueTypeList;
        public List<CommonMstData> ClaimList;
        public List<CommonMstData> VehicleList;
        public List<CommonMstData> ProductList;
        /// <summary>
        /// Jobcard numbers offered for selection. ServiceHeaderFillingValues appends any loaded
        /// number not yet present, so the header value is always one of its entries.
        /// </summary>
        public List<String> JobcardList;
        public List<CommonMstData> StorageBinList;
        /// <summary>
        /// ListHelper used for every master lookup. It is created first in the constructor because
        /// the base menu id and the master lists depend on it.
        /// </summary>
        ListHelper lh;
        #endregion DataFields

        #region Constructor
        /// <summary>
        /// Order matters here. ListHelper must exist before the base menu id is resolved, and the
        /// header, body and footer objects are created before the master lists are loaded. The grid
        /// starts with exactly one blank row and the footer with its one summary row.
        /// </summary>
        public SparesIssueViewModel(int menuItemId)
        {
            lh = new ListHelper();

            _menuItemId = menuItemId;
            _baseMenuItemId = lh.GetBaseMenuItemId(_menuItemId);

            _headerData = new AutoServiceSparesHeaderData(this);
            _bodyData = new AutoServiceSparesBodyData(this);

            _bodyDataSource = new ObservableCollection<AutoServiceSparesBodyData>();
            JobcardList = new List<string>();
            // This first row is the trailing entry row that the issue-side loops skip.
            _bodyDataSource.Add(_bodyData);

            _footerData = new AutoServiceSparesSummaryData(this);
            _footerDataSource = new ObservableCollection<AutoServiceSparesSummaryData>();
            _footerDataSource.Add(_footerData);

            // Master lists are filled last, once the header object already exists.
            FillHeaderDataByLoginSession();
        }

        /// <summary>
        /// Assigns a fresh list to each list field, either one returned by ListHelper or a new
        /// empty one. Calling it again replaces every list, so entries added since the last call,
        /// such as locations, storage bins or vehicles, are dropped. BranchList comes from
        /// GetTop50MastersFromDataBase with the branch and group types rather than from
        /// GetCommonMstDataList.
        /// </summary>
        public void FillHeaderDataByLoginSession()
        {
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchType, MasterType.GroupType);
            LocationList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassType);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceListType);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.ExecutiveType);
            ProductList = new List<CommonMstData>();
            ServiceExecutiveList = lh.GetCommonMstDataList(MstTypeId.PropertiesExecutiveType);
            ClaimList = lh.GetCommonMstDataList(MstTypeId.ClaimType);
            VehicleList = new List<CommonMstData>();
            IssueTypeList = new List<CommonMstData>();
            ServiceTypeList = new List<CommonMstData>();
        }

        #endregion Constructor

        #region Validating DataSource
        /// <summary>
        /// Full issue-header check used before saving an issue. Date text, branch id, vehicle name,
        /// location id, a non-blank jobcard number and a storage bin with id above zero must all be
        /// present. Branch, Vehicle, Location and JobcardNo are read directly, so they must be
        /// non-null; only StorageBin is null-checked. Example: every field set but bin id 0 gives
        /// false.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd)
                && _headerData.Branch.Id > 0
                && !string.IsNullOrEmpty(_headerData.Vehicle.Name)
                && _headerData.Location.Id > 0
                && !string.IsNullOrEmpty(_headerData.JobcardNo.Trim()))
            {
                    // The bin test is nested, so it is reached only after the other header fields
                    // pass.
                    if (_headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
                        result = true;
            }

            return result;
        }
        /// <summary>
        /// Lighter check for spares requests: the same date, branch, vehicle name and jobcard tests
        /// as DoHeaderTransactionValidation, but without location or storage bin. A header with no
        /// bin chosen still passes.
        /// </summary>
        public bool DoHeaderTransactionValidationForSparesRequest()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd)
                && _headerData.Branch.Id > 0
                && !string.IsNullOrEmpty(_headerData.Vehicle.Name)
                && !string.IsNullOrEmpty(_headerData.JobcardNo.Trim()))
            {
                result = true;
            }


            return result;
        }
        /// <summary>
        /// Returns rows whose stock would go negative or fall short, as product name and
        /// description pairs. An empty list means none were found, or both negative-stock options
        /// are off. EditedQty, the quantity the row held when loaded, is added back to Balance, and
        /// a row is reported when that sum is below zero or below Qty. Example: Balance 1,
        /// EditedQty 4, Qty 6 gives 5 &lt; 6, so it is reported; Qty 5 passes.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> result = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int i = 0;
                foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
                {
                    i++;
                    // i runs from 1, so i < Count excludes only the last row, the blank entry row.
                    if (i < _bodyDataSource.Count)
                    {
                        // PendingTypeId is compared through Equals with the integer value of
                        // PendingSPRSPI. Rows of any other type use the EditedQty they already
                        // hold.
                        if (!bodyData.PendingTypeId.Equals(Convert.ToInt32(PendingType.PendingSPRSPI)))
                        {
                            if ((bodyData.Balance + bodyData.EditedQty) < 0 || (bodyData.Balance + bodyData.EditedQty) < bodyData.Qty)
                            {
                                NegativeBalancesData negativeBalancesData = new NegativeBalancesData();
                                negativeBalancesData.Product = bodyData.Product.Name;
                                negativeBalancesData.Description = bodyData.Product.Description;
                                result.Add(negativeBalancesData);
                            }

                        }
                        else
                        {
                            // Rows of the SPR-SPI pending type take EditedQty from what is already
                            // issued net of returns, overwriting the loaded value. Example:
                            // IssuedQty 5 and ReturnedQty 2 give EditedQty 3, so with Balance 0
                            // any Qty up to 3 passes.
                            bodyData.EditedQty = bodyData.IssuedQty - bodyData.ReturnedQty;

                            if ((bodyData.Balance + bodyData.EditedQty) < 0 || (bodyData.Balance + bodyData.EditedQty) < bodyData.Qty)
                            {
                                NegativeBalancesData negativeBalancesData = new NegativeBalancesData();
                                negativeBalancesData.Product = bodyData.Product.Name;
                                negativeBalancesData.Description = bodyData.Product.Description;
                                result.Add(negativeBalancesData);
                            }

                        }
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Estimation header check: date text, a non-empty branch name and a vehicle id above zero.
        /// Branch and Vehicle must be non-null because they are read without checks.
        /// </summary>
        public bool DoHeaderTransactionValidationForServiceEstimation()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd)
                && !string.IsNullOrEmpty(_headerData.Branch.Name)
                && _headerData.Vehicle.Id > 0)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// True only when the grid has at least one row besides the trailing one, and every such
        /// row has a product with id above zero and Qty above zero. The first failing row returns
        /// false at once. A grid holding just the blank row returns false. Example: with three
        /// rows, the first two are checked and the third is ignored.
        /// </summary>
        public bool DoBodyTransactionValidationForSparesIssues()
        {
            bool result = false;
            int serialNo = 0;
            if (_bodyDataSource.Count > 1)
            {
                foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
                {
                    serialNo++;
                    // serialNo <= Count - 1 holds for every row except the last.
                    if (serialNo <= _bodyDataSource.Count - 1)
                    {
                        if (bodyData.Product != null && bodyData.Product.Id > 0 && bodyData.Qty > 0)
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
        /// <summary>
        /// Every row is checked here, blank ones included. Each Qty must lie between 0 and
        /// IssuedQty - ReturnedQty, and the sum of all Qty must be above zero. Example: IssuedQty
        /// 5, ReturnedQty 2 and Qty 4 give 4 &gt; 3, so false; Qty 3 passes. A row with every
        /// quantity at 0 passes its own test, so it can only fail the total.
        /// </summary>
        public bool DoBodyTransactionValidationForSparesReturns()
        {
            bool result = true;
            // An empty grid sums to 0 and returns false at once.
            decimal totalQty = _bodyDataSource.Sum(x => x.Qty);

            if (totalQty > 0)
            {
                foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
                {
                    if (bodyData.Qty > (bodyData.IssuedQty - bodyData.ReturnedQty) || bodyData.Qty < 0)
                        return false;
                    else
                        result = true;
                }
            }
            else
                return false;

            return result;
        }
        #endregion Validating DataSource


        #region DataAccess
        /// <summary>
        /// Builds a single VoucherData request carrying the header date, jobcard number, branch id
        /// and JobcardTransId, plus the fixed menu item ids of the related jobcard, spares,
        /// estimation, invoice, warranty claim and proforma transaction kinds.
        /// CloseJobCardOnProforma is written as an integer through Convert.ToInt32. Branch must be
        /// non-null.
        /// </summary>
        public XElement GetFilterXElement()
        {
            XElement XEle = new XElement("Voucher",
                new XElement("VoucherData",
                                new XAttribute("Date", this._headerData.DateAsyyyyMMdd),
                                new XAttribute("JCBMenuItemId",Convert.ToInt32(MenuItemId.JobcardBookingType)),
                                new XAttribute("JBCancelMenuItemId",Convert.ToInt32(MenuItemId.JobCardCancelType)),
                                new XAttribute("SparesRequestMenuItemId",Convert.ToInt32(MenuItemId.SparesRequestType)),
                                new XAttribute("SparesIssuesMenuItemId",Convert.ToInt32(MenuItemId.SparesIssueType)),
                                new XAttribute("ICEMenuItemId",Convert.ToInt32(MenuItemId.InternalCostEstimationType)),
                                new XAttribute("SparesReturnsMenuItemId",Convert.ToInt32(MenuItemId.SparesReturnType)),
                                new XAttribute("JobcardInvoiceMenuItemId",Convert.ToInt32(MenuItemId.JobcardInvoiceType)),
                                new XAttribute("WCMenuItemId", Convert.ToInt32(MenuItemId.WarrantyClaimType)),
                                new XAttribute("JobcardNo",this._headerData.JobcardNo),
                                new XAttribute("BranchId", this._headerData.Branch.Id),
                                new XAttribute("JobcardTransId", this._headerData.JobcardTransId),
                                new XAttribute("CloseJobCardOnProforma", Convert.ToInt32(LoginUserOptions.CloseJobCardOnProforma)),
                                new XAttribute("PJIMenuItemId", Convert.ToInt32(MenuItemId.ProformaJobCardInvoice))
                )
            );
            return XEle;
        }
        
      
        /// <summary>
        /// Same Header/HeaderData layout as GetHeaderDataXElement, except that RefBillNo and
        /// RefBillDate come from the header instead of an empty string and today's date. Branch,
        /// Location, Customer, VoucherType, Executive, PriceList, TaxClass, Currency and StorageBin
        /// are read through Id, so each must be non-null. The remaining account and dimension ids
        /// are written as 0, and ExchangeRate as 1.
        /// </summary>
        public XElement GetHeaderDataXElementWC()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                                                  new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", _transId),
                                                  new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                  new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                  new XAttribute("BranchId", _headerData.Branch.Id),
                                                  new XAttribute("LocationId", _headerData.Location.Id),
                                                  new XAttribute("AccountId", _headerData.Customer.Id), //For Purchase Transaction
                                                  new XAttribute("ContraAccountId", 0),
                                                  new XAttribute("VATAccountId", 0),
                                                  new XAttribute("RoundoffAccountId", 0),
                                                  new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), //For Invoice Mode
                                                  new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                  new XAttribute("DepartmentId", 0),
                                                  new XAttribute("DivisionId", 0),
                                                  new XAttribute("ProjectId", 0),
                                                  new XAttribute("ProfitCentreId", 0),
                                                  new XAttribute("CostCentreId", 0),
                                                  new XAttribute("WarehouseId", 0),
                                                  new XAttribute("AreaId", 0),
                                                  new XAttribute("BeatId", 0),
                                                  new XAttribute("RouteId", 0),
                                                  new XAttribute("TaxTypeId", 0),
                                                  new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                  new XAttribute("AgentId", 0),
                                                  new XAttribute("TransporterId", 0),
                                                  new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                  new XAttribute("MRVNoId", 0),
                                                  new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                  new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                  new XAttribute("LRNo", string.Empty),
                                                  new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                                  new XAttribute("CurrencyId", _headerData.Currency.Id),
                                                  new XAttribute("ExchangeRateTypeId", 0),
                                                  new XAttribute("ExchangeRate", 1),
                                                  new XAttribute("BinId", _headerData.StorageBin.Id),
                                                  new XAttribute("BRSStatus", string.Empty),
                                                  new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                              );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        /// <summary>
        /// Header section for the issue voucher: one HeaderData element under Header with menu id,
        /// _transId, the header date and the selected master ids. OrderVNoId holds
        /// Convert.ToInt32(Inclusive), 1 or 0, which HeaderFillingValue reads back as Inclusive
        /// when the value is above 0. DueDate, RefBillDate and LRDate are today in yyyy-MM-dd form,
        /// and BRSClearDate comes from LoginUserSession._defaultDate.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
                                                  new XAttribute("MenuItemId", _menuItemId),
                                                  new XAttribute("TransId", _transId),
                                                  new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                  new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                  new XAttribute("BranchId", _headerData.Branch.Id),
                                                  new XAttribute("LocationId", _headerData.Location.Id),
                                                  new XAttribute("AccountId", _headerData.Customer.Id), //For Purchase Transaction
                                                  new XAttribute("ContraAccountId", 0),
                                                  new XAttribute("VATAccountId", 0),
                                                  new XAttribute("RoundoffAccountId", 0),
                                                  new XAttribute("VoucherTypeId", _headerData.VoucherType.Id), //For Invoice Mode
                                                  new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                  new XAttribute("DepartmentId", 0),
                                                  new XAttribute("DivisionId", 0),
                                                  new XAttribute("ProjectId", 0),
                                                  new XAttribute("ProfitCentreId", 0),
                                                  new XAttribute("CostCentreId", 0),
                                                  new XAttribute("WarehouseId", 0),
                                                  new XAttribute("AreaId", 0),
                                                  new XAttribute("BeatId", 0),
                                                  new XAttribute("RouteId", 0),
                                                  new XAttribute("TaxTypeId", 0),
                                                  new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                  new XAttribute("AgentId", 0),
                                                  new XAttribute("TransporterId", 0),
                                                  new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                  new XAttribute("MRVNoId", 0),
                                                  new XAttribute("RefBillNo", string.Empty),
                                                  new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                  new XAttribute("LRNo", string.Empty),
                                                  new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                                                  new XAttribute("CurrencyId", _headerData.Currency.Id),
                                                  new XAttribute("ExchangeRateTypeId", 0),
                                                  new XAttribute("ExchangeRate", 1),
                                                  new XAttribute("BinId", _headerData.StorageBin.Id),
                                                  new XAttribute("BRSStatus", string.Empty),
                                                  new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                              );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }
        
        /// <summary>
        /// Service header for the issue. Only menu id, _transId, date and the ServiceExecutive id
        /// carry header values, and the jobcard transaction id is written into the TaxClassId
        /// attribute. Every other field is 0, empty or today's date. ServiceExecutive must be
        /// non-null. ServiceHeaderFillingValues reads these same attribute names back when a
        /// voucher is loaded.
        /// </summary>
        public XElement GetServiceHeaderDataXElement()
        {
            XElement XEle = new XElement("ServiceHeader");
            XElement XElChild = new XElement("ServiceHeaderData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                    new XAttribute("BranchId", 0),
                                                    new XAttribute("ExecutiveId", 0),
                                                    new XAttribute("PriceListId", 0),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", 0),
                                                    new XAttribute("VoucherTypeId", 0),


                                                    new XAttribute("ServiceExecutiveId", _headerData.ServiceExecutive.Id),
                                                    new XAttribute("ServiceExecutiveId1", 0),
                                                    new XAttribute("ServiceExecutiveId2", 0),
                                                    new XAttribute("ServiceExecutiveId3", 0),
                                                    new XAttribute("ServiceExecutiveId4", 0),
                                                    new XAttribute("ServiceExecutiveId5", 0),

                                                    new XAttribute("RefBillNo", string.Empty),
                                                    new XAttribute("JobcardNo", string.Empty),
                                                    new XAttribute("VehicleId", 0),
                                                    new XAttribute("VehicleTypeId", 0),
                                                    new XAttribute("ManufacturerId", 0),
                                                    new XAttribute("ModelId", 0),
                                                    new XAttribute("EngNo", string.Empty),
                                                    new XAttribute("ChassisNo", string.Empty),
                                                    new XAttribute("ServiceTypeId", 0),
                                                    new XAttribute("CouponNo", string.Empty),
                                                    new XAttribute("NextServiceKms", 0),
                                                    new XAttribute("Mailage", 0),
                                                    new XAttribute("FuelStatus", 0),
                                                    new XAttribute("CustomerId", 0),
                                                    new XAttribute("MobileNo", string.Empty),
                                                    new XAttribute("Address", string.Empty),
                                                    new XAttribute("PhoneNo", string.Empty),
                                                    new XAttribute("Email", string.Empty),
                                                    new XAttribute("DeliveryDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("DeliveryTime", string.Empty),
                                                    new XAttribute("TaxClassId", _headerData.JobcardTransId),
                                                    new XAttribute("CurrentKms", 0),
                                                    new XAttribute("AvgKmsPerDay", 0),
                                                    new XAttribute("Remarks", string.Empty),
                                                    new XAttribute("Advance", 0)
                                            );
            XEle.Add(XElChild);
            return XEle;
        }
        /// <summary>
        /// Estimation variant of GetServiceHeaderDataXElement. It also writes JobcardNo and
        /// Vehicle.Id, and TaxClassId is 0 rather than the jobcard transaction id, so Vehicle must
        /// be non-null as well.
        /// </summary>
        public XElement GetServiceHeaderDataXElementForServiceEstimation()
        {
            XElement XEle = new XElement("ServiceHeader");
            XElement XElChild = new XElement("ServiceHeaderData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                    new XAttribute("BranchId", 0),
                                                    new XAttribute("ExecutiveId", 0),
                                                    new XAttribute("PriceListId", 0),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", 0),
                                                    new XAttribute("VoucherTypeId", 0),


                                                    new XAttribute("ServiceExecutiveId", _headerData.ServiceExecutive.Id),
                                                    new XAttribute("ServiceExecutiveId1", 0),
                                                    new XAttribute("ServiceExecutiveId2", 0),
                                                    new XAttribute("ServiceExecutiveId3", 0),
                                                    new XAttribute("ServiceExecutiveId4", 0),
                                                    new XAttribute("ServiceExecutiveId5", 0),

                                                    new XAttribute("RefBillNo", string.Empty),
                                                    new XAttribute("JobcardNo", _headerData.JobcardNo),
                                                    new XAttribute("VehicleId", _headerData.Vehicle.Id),
                                                    new XAttribute("VehicleTypeId", 0),
                                                    new XAttribute("ManufacturerId", 0),
                                                    new XAttribute("ModelId", 0),
                                                    new XAttribute("EngNo", string.Empty),
                                                    new XAttribute("ChassisNo", string.Empty),
                                                    new XAttribute("ServiceTypeId", 0),
                                                    new XAttribute("CouponNo", string.Empty),
                                                    new XAttribute("NextServiceKms", 0),
                                                    new XAttribute("Mailage", 0),
                                                    new XAttribute("FuelStatus", 0),
                                                    new XAttribute("CustomerId", 0),
                                                    new XAttribute("MobileNo", string.Empty),
                                                    new XAttribute("Address", string.Empty),
                                                    new XAttribute("PhoneNo", string.Empty),
                                                    new XAttribute("Email", string.Empty),
                                                    new XAttribute("DeliveryDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("DeliveryTime", string.Empty),
                                                    new XAttribute("TaxClassId", 0),
                                                    new XAttribute("CurrentKms", 0),
                                                    new XAttribute("AvgKmsPerDay", 0),
                                                    new XAttribute("Remarks", string.Empty),
                                                    new XAttribute("Advance", 0)
                                            );
            XEle.Add(XElChild);
            return XEle;
        }
        /// <summary>
        /// Emits one BodyData element per qualifying grid row with its quantities, rate, discount,
        /// tax rates and amounts. BinId comes from the header storage bin rather than the row. The
        /// three DateN attributes take the current time in the XML date-time format that XAttribute
        /// applies to DateTime. Included rows need Unit, Executive, Claim and IssueType set, since
        /// their Id is read.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement XEle = new XElement("Body");

            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                // The filter drops the blank entry row and zero-quantity lines. Every row's
                // Product must be non-null, because Name is read before the filter can skip the
                // row.
                if (!string.IsNullOrEmpty(bodyData.Product.Name) && bodyData.Qty > 0)
                {
                    serialNo++;
                    // Rows are renumbered from 1 in emitted order, and the number is stored back
                    // on the row, so the row objects change as a side effect. Example: rows A (Qty
                    // 2), B (Qty 0) and C (Qty 1) get RNo 1 for A and 2 for C.
                    bodyData.RNo = serialNo;
                    XElement XElChild = new XElement("BodyData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                   new XAttribute("RNo", serialNo),

                                                   new XAttribute("ProductId", bodyData.Product.Id),
                                                   new XAttribute("ContraAccountId", 0),
                                                   new XAttribute("UnitId", bodyData.Unit.Id),
                                                   new XAttribute("IssQty", bodyData.IssuedQty),
                                                   new XAttribute("RetQty", 0),
                                                   new XAttribute("Qty", bodyData.Qty),
                                                   new XAttribute("CF", 1),
                                                   new XAttribute("FreeUnitId", 0),
                                                   new XAttribute("FreeCF", 0),
                                                   new XAttribute("FreeQty", 0),
                                                   new XAttribute("SizeId", 0),
                                                   new XAttribute("ColorId", 0),
                                                   new XAttribute("MRP", 0),
                                                   new XAttribute("MRPAmount", 0),
                                                   new XAttribute("Rate", bodyData.Rate),
                                                   new XAttribute("Gross", bodyData.Gross),
                                                   new XAttribute("DiscRate", bodyData.DiscRate),
                                                   new XAttribute("Disc", bodyData.Disc),
                                                   new XAttribute("AddlDiscRate", 0),
                                                   new XAttribute("AddlDisc", 0),
                                                   new XAttribute("GrossMinusDisc", bodyData.GrossMinusDisc),
                                                   new XAttribute("AssVal", bodyData.AssVal),


                                                   new XAttribute("ServiceTaxRate", bodyData.STRate),
                                                   new XAttribute("ServiceTax", bodyData.ST),
                                                   new XAttribute("BEDRate", 0),
                                                   new XAttribute("BED", 0),
                                                   new XAttribute("EdCessRate", bodyData.CessRate),
                                                   new XAttribute("EdCess", bodyData.Cess),
                                                   new XAttribute("SHEdCessRate", 0),
                                                   new XAttribute("SHEdCess", 0),
                                                   new XAttribute("CSTRate", bodyData.CSTRate),
                                                   new XAttribute("CST", bodyData.CST),
                                                   new XAttribute("VATRate", bodyData.VATRate),
                                                   new XAttribute("VAT", bodyData.VAT),


                                                   new XAttribute("Net", bodyData.Net),
                                                   new XAttribute("LocationId", 0),
                                                   new XAttribute("WarehouseId", 0),
                                                   new XAttribute("AgentId", 0),
                                                   new XAttribute("TransporterId", 0),
                                                   new XAttribute("ExecutiveId", bodyData.Executive.Id),
                                                   new XAttribute("DepartmentId", 0),
                                                   new XAttribute("DivisionId", 0),
                                                   new XAttribute("ProjectId", 0),
                                                   new XAttribute("ProfitCentreId", 0),
                                                   new XAttribute("CostCentreId", 0),
                                                   new XAttribute("BinId", _headerData.StorageBin.Id),
                                                   new XAttribute("AreaId", 0),
                                                   new XAttribute("BeatId", 0),
                                                   new XAttribute("RouteId", 0),
                                                   new XAttribute("LineInfo", bodyData.LineInfo),
                                                   new XAttribute("PendingId", bodyData.PendingId),
                                                   new XAttribute("ClaimId", bodyData.Claim.Id),
                                                   new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                   new XAttribute("IssueTypeId", bodyData.IssueType.Id),
                                                   new XAttribute("Narration1", string.Empty),
                                                   new XAttribute("Narration2", string.Empty),
                                                   new XAttribute("Narration3", string.Empty),
                                                   new XAttribute("Narration4", string.Empty),
                                                   new XAttribute("Narration5", string.Empty),
                                                   new XAttribute("Date1", DateTime.Now),
                                                   new XAttribute("Date2", DateTime.Now),
                                                   new XAttribute("Date3", DateTime.Now),
                                                   new XAttribute("CustomsDutyRate", 0.0000m),
                                                   new XAttribute("CustomsDuty", 0.0000m),
                                                   new XAttribute("AddlDutyRate", 0.0000m),
                                                   new XAttribute("AddlDuty", 0.0000m),
                                                   new XAttribute("TypeId", 0),
                                                   new XAttribute("SubTypeId", 0),
                                                   new XAttribute("StyleId", 0),
                                                   new XAttribute("VariantId", 0),
                                                   new XAttribute("MarginRate", 0.0000m),
                                                   new XAttribute("SDiscRate", 0.0000m),
                                                   new XAttribute("RackId", 0),
                                                   new XAttribute("StyleNo", string.Empty),
                                                   new XAttribute("UPLUG", 0)
                                                );
                    XEle.Add(XElChild);
                }
            }
            return XEle;
        }
        /// <summary>
        /// Companion to GetProductsDataXElementRowWise, using the same row filter and the same
        /// numbering from 1. Each SparesIssueTypeInfoData RNo therefore matches the BodyData
        /// element for the same line, as long as the grid is unchanged between the two calls. It
        /// carries only the issue type, claim and issued quantity, with RetQty fixed at 0.
        /// </summary>
        public XElement GetSparesIssueTypeInfoDataXElementRowWise()
        {
            XElement XEle = new XElement("SparesIssueTypeInfo");

            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                if (!string.IsNullOrEmpty(bodyData.Product.Name) && bodyData.Qty > 0)
                {
                    serialNo++;
                    bodyData.RNo = serialNo;
                    XElement XElChild = new XElement("SparesIssueTypeInfoData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                   new XAttribute("RNo", serialNo),

                                                   new XAttribute("IssueTypeId", bodyData.IssueType.Id),
                                                   new XAttribute("ClaimId", bodyData.Claim.Id),
                                                   new XAttribute("IssQty", bodyData.IssuedQty),
                                                   new XAttribute("RetQty", 0)

                                                );
                    XEle.Add(XElChild);

                }
            }
            return XEle;
        }
        /// <summary>
        /// One PendingData element for each of the first Count - 1 rows, whatever their Qty. Each
        /// takes the next _pendingId and uses JobcardTransId as PendingBaseId and Qty as
        /// PendingValue. Example: _pendingId 10 and three rows give PendingIds 11 and 12 with RNo 1
        /// and 2.
        /// </summary>
        public XElement GetPendingDataXElement(PendingType pendingType)
        {
            XElement pendingXEle = new XElement("Pending");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                // serialNo only grows inside this branch, so the test admits exactly the first
                // Count - 1 rows and leaves out the last.
                if (serialNo < _bodyDataSource.Count - 1)
                {
                    serialNo++;
                    _pendingId = _pendingId + 1;


                    XElement pendingDataXEle = new XElement("PendingData",
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                   new XAttribute("TransId", _transId),
                                                   new XAttribute("PendingId", _pendingId),
                                                   new XAttribute("RNo", serialNo),
                                                   new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                   new XAttribute("PendingBaseId", _headerData.JobcardTransId),
                                                   new XAttribute("PendingItemId", bodyData.Product.Id),
                                                   new XAttribute("PendingValue", bodyData.Qty),
                                                   new XAttribute("PendingToBranchId", 0)
                                                );
                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Setoff lines for rows loaded against a pending entry of the SPI-SPR type. A row needs
        /// PendingId above zero and PendingType equal to that type's integer value. Qty is the
        /// amount set off. RNo counts only the emitted rows, so it can differ from the row's grid
        /// position.
        /// </summary>
        public XElement GetPendingSetoffDataXElementSPI()
        {
            XElement pendingXEle = new XElement("PendingSetoff");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.PendingId > 0 && bodyData.PendingType.Equals(Convert.ToInt32(PendingType.PendingSPISPR)))
                {
                    serialNo++;
                    XElement pendingDataXEle = new XElement("PendingSetoffData",
                                                   new XAttribute("PendingId", bodyData.PendingId),
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                   new XAttribute("TransId", _transId),
                                                   new XAttribute("RNo", serialNo),
                                                   new XAttribute("PendingSetoffValue", bodyData.Qty)
                                                );
                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }

        /// <summary>
        /// Returns variant of the setoff builder. Every row with PendingId above zero is set off by
        /// its Qty, with no pending type test, so a loaded row is emitted even when its Qty is 0.
        /// </summary>
        public XElement GetPendingSetoffDataXElementSPReturn()
        {
            XElement pendingXEle = new XElement("PendingSetoff");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.PendingId > 0)
                {
                    serialNo++;
                    XElement pendingDataXEle = new XElement("PendingSetoffData",
                                                   new XAttribute("PendingId", bodyData.PendingId),
                                                   new XAttribute("MenuItemId", _menuItemId),
                                                   new XAttribute("TransId", _transId),
                                                   new XAttribute("RNo", serialNo),
                                                   new XAttribute("PendingSetoffValue", bodyData.Qty)
                                               );
                    pendingXEle.Add(pendingDataXEle);
                }
            }

            return pendingXEle;
        }
        

        /// <summary>
        /// Stock valuation entries for an issue, written only for the quantity above the row's net
        /// issued amount. A row is used when Qty is non-zero and exceeds IssuedQty - ReturnedQty,
        /// and the quantity passed is Qty - IssuedQty + ReturnedQty. Example: Qty 5, IssuedQty 3
        /// and ReturnedQty 1 give 3; Qty 2 on the same row gives nothing. The full row Gross is
        /// passed for both amount arguments.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSparesIssues()
        {
            XElement voucherXEle = new XElement("StockValuation");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                // The serial number advances for every row examined, including rows skipped below,
                // so entries can have gaps such as 1 and 3. The last row is excluded.
                if (serialNo < _bodyDataSource.Count - 1)
                {
                    serialNo++;
                    if (bodyData.Qty != 0)
                    {
                        if (bodyData.Qty > bodyData.IssuedQty - bodyData.ReturnedQty)
                        {
                            // In the issue builders the quantity and value follow three zero
                            // arguments, while the returns builders pass them right after the
                            // product id. The date here is DateAsString, whereas the ledger
                            // builders use DateAsyyyyMMdd.
                            XElement svXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, serialNo, _headerData.DateAsString,
                                                                                _headerData.StorageBin.Id,
                                                                                bodyData.Product.Id,
                                                                                0,
                                                                                0,
                                                                                0,
                                                                                (bodyData.Qty - bodyData.IssuedQty + bodyData.ReturnedQty),
                                                                                bodyData.Gross,
                                                                                bodyData.Gross,
                                                                                _headerData.Currency.Id,
                                                                                1,
                                                                                0);
                            voucherXEle.Add(svXEle);
                        }

                    }

                }
            }
            return voucherXEle;
        }
        /// <summary>
        /// Stock ledger counterpart of GetStockValuationDataXElementRowWiseForSparesIssues, with
        /// the same row selection, serial numbering and quantity Qty - IssuedQty + ReturnedQty,
        /// plus branch and location ids from the header. For the same grid, both produce entries
        /// with matching serial numbers.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement voucherXEle = new XElement("StockLedger");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                if (serialNo < _bodyDataSource.Count - 1)
                {
                    serialNo++;
                    if (bodyData.Qty != 0)
                    {
                        if (bodyData.Qty > bodyData.IssuedQty - bodyData.ReturnedQty)
                        {
                            XElement slXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, serialNo, _headerData.DateAsyyyyMMdd,
                                                                             _headerData.Branch.Id,
                                                                             _headerData.Location.Id,
                                                                             bodyData.Product.Id,
                                                                             0,
                                                                             0,
                                                                             (bodyData.Qty - bodyData.IssuedQty + bodyData.ReturnedQty),
                                                                             bodyData.Gross,
                                                                             0,
                                                                             0,
                                                                             _headerData.StorageBin.Id,
                                                                             0,
                                                                             string.Empty, 0);
                            voucherXEle.Add(slXEle);
                        }

                    }

                }
            }
            return voucherXEle;
        }

        /// <summary>
        /// Returns variant. The test serialNo &lt; Count admits every row, and any row with
        /// non-zero Qty is written with its full Qty and Gross, not just the part above the net
        /// issued amount. Example: Qty 2 on any row gives one entry of 2. Serial numbers still
        /// advance on skipped rows.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSparesReturns()
        {
            XElement voucherXEle = new XElement("StockValuation");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                if (serialNo < _bodyDataSource.Count)
                {
                    serialNo++;
                    if (bodyData.Qty != 0)
                    {
                        XElement svXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, serialNo, _headerData.DateAsString,
                                                                                _headerData.StorageBin.Id,
                                                                                bodyData.Product.Id,
                                                                                bodyData.Qty,
                                                                                bodyData.Gross,
                                                                                bodyData.Gross,
                                                                                0,
                                                                                0,
                                                                                0,
                                                                                _headerData.Currency.Id,
                                                                                1,
                                                                                0);
                        voucherXEle.Add(svXEle);
                    }

                }
            }
            return voucherXEle;
        }
        /// <summary>
        /// Ledger counterpart of the returns valuation builder, with the same every-row loop and
        /// non-zero Qty filter. Qty and Gross follow the product id directly, and branch, location
        /// and bin come from the header.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement voucherXEle = new XElement("StockLedger");
            int serialNo = 0;
            foreach (AutoServiceSparesBodyData bodyData in _bodyDataSource)
            {
                if (serialNo < _bodyDataSource.Count)
                {
                    serialNo++;
                    if (bodyData.Qty != 0)
                    {
                        XElement svXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, serialNo, _headerData.DateAsyyyyMMdd,
                                                                        _headerData.Branch.Id,
                                                                        _headerData.Location.Id,
                                                                        bodyData.Product.Id,
                                                                        bodyData.Qty,
                                                                        bodyData.Gross,
                                                                        0,
                                                                        0,
                                                                        0,
                                                                        0,
                                                                        _headerData.StorageBin.Id,
                                                                        0,
                                                                        string.Empty, 0);
                        voucherXEle.Add(svXEle);
                    }

                }
            }
            return voucherXEle;
        }
        #endregion DataAccess

        #region DataFilling
        /// <summary>
        /// Copies a jobcard's header values into this screen for each child element. Branch and
        /// vehicle are looked up by id and checked against BranchList and VehicleList. Tax class,
        /// price list, executive and voucher type change only when the lookup returns an entry with
        /// id above zero, so an unknown id keeps the current choice. ServiceType and
        /// ServiceExecutive are overwritten with whatever the lookup returns.
        /// </summary>
        public void HeaderFillingValuesForGetJobcardDataClicked(XElement headerXEle, bool editMode)
        {

            foreach (XElement mainHeaderXEle in headerXEle.Elements())
            {

                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(mainHeaderXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                if (mainHeaderXEle.Attribute("TaxClassId") != null)
                {
                    CommonMstData taxClass = lh.GetCommonMstDataByGivenList(mainHeaderXEle.Attribute("TaxClassId").Value, TaxClassList);
                    if (taxClass != null && taxClass.Id > 0)
                    {
                        _headerData.TaxClass = taxClass;
                    }
                }

                if (mainHeaderXEle.Attribute("PriceListId") != null)
                {
                    CommonMstData priceList = lh.GetCommonMstDataByGivenList(mainHeaderXEle.Attribute("PriceListId").Value, PriceListList);
                    if (priceList != null && priceList.Id > 0)
                    {
                        _headerData.PriceList = priceList;
                    }
                }
                // BranchId, RefBillNo, TransId, CouponNo, ServiceTypeId, ServiceExecutiveId,
                // ExecutiveId, VoucherTypeId, Mailage, Remarks, DeliveryDate and DeliveryTime are
                // read without null checks, so the element must carry each of them or a
                // NullReferenceException follows.
                _headerData.RefBillNo = mainHeaderXEle.Attribute("RefBillNo").Value;
                if (mainHeaderXEle.Attribute("RefBillDate") != null)
                    _headerData.RefBillDates = Convert.ToDateTime(mainHeaderXEle.Attribute("RefBillDate").Value).ToShortDateString();
                // The jobcard's own TransId becomes JobcardTransId, which the filter request and
                // the pending and service header builders then use.
                _headerData.JobcardTransId = Convert.ToInt64(mainHeaderXEle.Attribute("TransId").Value);


                if (mainHeaderXEle.Attribute("VehicleId") != null)
                {
                    CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(mainHeaderXEle.Attribute("VehicleId").Value);
                    _headerData.Vehicle = lh.ValidateWithGivenIdAndList(mstData, VehicleList);
                }
                _headerData.CouponNo = mainHeaderXEle.Attribute("CouponNo").Value;
                _headerData.ServiceType = lh.GetCommonMstDataByGivenList(mainHeaderXEle.Attribute("ServiceTypeId").Value, ServiceTypeList);
                _headerData.ServiceExecutive = lh.GetCommonMstDataByGivenList(mainHeaderXEle.Attribute("ServiceExecutiveId").Value, ServiceExecutiveList);

                CommonMstData executive = lh.GetCommonMstDataByGivenList(mainHeaderXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                if (executive != null && executive.Id > 0)
                {
                    _headerData.Executive = executive;
                }
                CommonMstData voucherType = lh.GetCommonMstDataByGivenList(mainHeaderXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                if (voucherType != null && voucherType.Id > 0)
                {
                    _headerData.VoucherType = voucherType;
                }
                _headerData.Mileage = mainHeaderXEle.Attribute("Mailage").Value;
                _headerData.Remarks = mainHeaderXEle.Attribute("Remarks").Value;
                // DelDate keeps the long date text of the parsed delivery date. A value
                // Convert.ToDateTime cannot parse throws a FormatException.
                _headerData.DeliveryDate = Convert.ToDateTime(mainHeaderXEle.Attribute("DeliveryDate").Value);
                _headerData.DelDate = _headerData.DeliveryDate.ToLongDateString();
                _headerData.DeliveryTime = mainHeaderXEle.Attribute("DeliveryTime").Value;
            }
        }
        /// <summary>
        /// Sets JobcardTransId from each child's JobcardTransId attribute; with several children
        /// the last one wins.
        /// </summary>
        public void HeaderJobcardTransIdFilling(XElement headerXEle, bool editMode)
        {
            foreach (XElement mainHeaderXEle in headerXEle.Elements())
            {
                _headerData.JobcardTransId = Convert.ToInt64(mainHeaderXEle.Attribute("JobcardTransId").Value);
            }
        }
        /// <summary>
        /// Rebuilds an issue voucher from saved XML made of record elements holding ServiceHeader,
        /// Header and Products sections, handled in document order. Other section names are
        /// ignored. A positive PendingId on a record is copied to the header. Because the products
        /// loader appends a blank row carrying the header executive, a Header section placed before
        /// Products gives that row the loaded executive.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement mainxEle in editedDataXEle.Elements())
            {
                if (mainxEle.Attribute("PendingId") != null && Convert.ToInt64(mainxEle.Attribute("PendingId").Value) > 0)
                    _headerData.PendingId = Convert.ToInt64(mainxEle.Attribute("PendingId").Value);
                foreach (XElement xEle in mainxEle.Elements())
                {
                    if (xEle.Name.ToString() == "ServiceHeader")
                    {
                        ServiceHeaderFillingValues(xEle, editMode);
                    }
                    else if (xEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValue(xEle, editMode);
                    }
                        else if (xEle.Name.ToString() == "Products")
                    {
                        DoProductsFillingValuesForSparesIssues(xEle);
                    }
                }
            }
            // Footer totals are refreshed once, after every section has been applied to the grid.
            UpdateSummaryData();
        }

        /// <summary>
        /// Returns counterpart that handles ServiceHeader and Header the same way and takes
        /// products from SPRProducts. It reads no PendingId into the header and does not call
        /// UpdateSummaryData, so the footer keeps its earlier totals until that is called.
        /// </summary>
        public void FillValuesOfTheSPRTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement mainxEle in editedDataXEle.Elements())
            {
                foreach (XElement xEle in mainxEle.Elements())
                {

                    if (xEle.Name.ToString() == "ServiceHeader")
                    {
                        ServiceHeaderFillingValues(xEle, editMode);
                    }
                    else if (xEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValue(xEle, editMode);
                    }
                    else if (xEle.Name.ToString() == "SPRProducts")
                    {
                        DoProductsFillingValuesForSparesReturnsEditing(xEle);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the accounting header from each HeaderData child. In edit mode the saved TransId
        /// and Date are kept; otherwise _transId becomes 0 and the date today, so the builders
        /// later emit TransId 0. TaxClass, PriceList and Location are always replaced by the lookup
        /// result, whereas StorageBin, RefBillDate, RefBillNo and Inclusive change only when their
        /// attribute is present.
        /// </summary>
        public void HeaderFillingValue(XElement headerXEle, bool editMode)
        {

            CommonMstData voucherType = null;
            CommonMstData executive = null;
            foreach (XElement xEle in headerXEle.Elements())
            {

                if (editMode)
                {
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);

                _headerData.TaxClass = lh.GetCommonMstDataByGivenList(xEle.Attribute("TaxClassId").Value, TaxClassList);
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(xEle.Attribute("PriceListId").Value, PriceListList);
                // Location is matched against LocationList, which FillHeaderDataByLoginSession
                // leaves empty, so the result depends on entries added to that list before this
                // call.
                _headerData.Location = lh.GetCommonMstDataByGivenList(xEle.Attribute("LocationId").Value, LocationList);

                if (xEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                }

                if (xEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(xEle.Attribute("BinId").Value, StorageBinList);
                }
                if (xEle.Attribute("RefBillDate") != null)
                {
                    _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                    _headerData.RefBillDates = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value).ToShortDateString();
                }

                if (xEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                }

                // Reverses the OrderVNoId encoding used by the header builders: any value above
                // zero means Inclusive, and 0 or less means not inclusive.
                if (xEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(xEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {

                        _headerData.Inclusive = false;

                    }
                }


                // ExecutiveId, VoucherTypeId and Remarks are required. For the two ids, the first
                // list entry with the same id is taken, and an id of 0 or one not in the list
                // leaves the current selection. A non-numeric value makes Convert.ToInt64 throw.
                long executiveId = Convert.ToInt64(xEle.Attribute("ExecutiveId").Value);

                if (executiveId > 0)
                {
                    List<CommonMstData> lst = ExecutiveList.Where(x => x.Id.Equals(executiveId)).ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        _headerData.Executive = lst[0];
                    }
                }

                long voucherTypeId = Convert.ToInt64(xEle.Attribute("VoucherTypeId").Value);

                if (voucherTypeId > 0)
                {
                    List<CommonMstData> lst = VoucherTypeList.Where(x => x.Id.Equals(voucherTypeId)).ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        _headerData.VoucherType = lst[0];
                    }
                }

                _headerData.Remarks = xEle.Attribute("Remarks").Value;
            }
        }
        /// <summary>
        /// Fills the service-related header fields, applying each attribute only when present.
        /// ServiceExecutiveId2 is read as BaseTransId. A ServiceExecutive is set only for an id
        /// above zero that is found in ServiceExecutiveList.
        /// </summary>
        public void ServiceHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Attribute("TransactedUser") != null) _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                if (xEle.Attribute("ServiceExecutiveId2") != null) _headerData.BaseTransId = Convert.ToInt64(xEle.Attribute("ServiceExecutiveId2").Value);
                // A jobcard number not yet in JobcardList is appended before being selected, so
                // the header value always matches a list entry; a number already present is taken
                // from the list instead. Example: list [A] with loaded B gives list [A, B] and
                // header B.
                if (xEle.Attribute("JobcardNo") != null)
                {
                    string jobcardNo = xEle.Attribute("JobcardNo").Value;
                    if (jobcardNo != null)
                    {
                        List<string> lst = JobcardList.Where(x => x.Equals(jobcardNo)).ToList();
                        if (lst != null && lst.Count > 0)
                        {
                            _headerData.JobcardNo = lst[0];
                        }
                        else
                        {
                            JobcardList.Add(jobcardNo);
                            _headerData.JobcardNo = jobcardNo;
                        }
                    }
                }
                if (xEle.Attribute("VehicleId") != null)
                {
                    CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("VehicleId").Value);
                    _headerData.Vehicle = lh.ValidateWithGivenIdAndList(mstData, VehicleList);
                }
                if (xEle.Attribute("CouponNo") != null) _headerData.CouponNo = xEle.Attribute("CouponNo").Value;
                if (xEle.Attribute("ServiceExecutiveId") != null)
                {
                    long serviceExecutiveId = Convert.ToInt64(xEle.Attribute("ServiceExecutiveId").Value);

                    if (serviceExecutiveId > 0)
                    {
                        List<CommonMstData> lst = ServiceExecutiveList.Where(x => x.Id.Equals(serviceExecutiveId)).ToList();
                        if (lst != null && lst.Count > 0)
                        {
                            _headerData.ServiceExecutive = lst[0];
                        }
                    }
                }
                if (xEle.Attribute("Mailage") != null) _headerData.Mileage = xEle.Attribute("Mailage").Value;
                if (xEle.Attribute("DeliveryDate") != null) _headerData.DeliveryDate = Convert.ToDateTime(xEle.Attribute("DeliveryDate").Value);
                // DelDate is rebuilt for every element, from the newly read DeliveryDate or, when
                // that attribute is absent, from the date the header already held.
                _headerData.DelDate = _headerData.DeliveryDate.ToLongDateString();
                if (xEle.Attribute("DeliveryTime") != null) _headerData.DeliveryTime = xEle.Attribute("DeliveryTime").Value;
                // RefBillNo is copied only when neither the menu item nor its base is a jobcard
                // booking, proforma jobcard or credit note, while RefBillDate is held back only
                // for jobcard booking. A proforma jobcard screen therefore takes the reference
                // date but keeps its own reference number.
                if (xEle.Attribute("RefBillNo") != null)
                {
                    if (_menuItemId != Convert.ToInt32(MenuItemId.JobcardBookingType) && _menuItemId != Convert.ToInt32(MenuItemId.ProformaJobcardType) && _menuItemId != Convert.ToInt32(MenuItemId.CreditNote) && _baseMenuItemId != Convert.ToInt32(MenuItemId.JobcardBookingType) && _baseMenuItemId != Convert.ToInt32(MenuItemId.ProformaJobcardType) && _baseMenuItemId != Convert.ToInt32(MenuItemId.CreditNote)) _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                }
                if (xEle.Attribute("RefBillDate") != null)
                {
                    if (_menuItemId != Convert.ToInt32(MenuItemId.JobcardBookingType) && _baseMenuItemId != Convert.ToInt32(MenuItemId.JobcardBookingType)) _headerData.RefBillDates = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value).ToShortDateString();
                }
            }
        }

        /// <summary>
        /// Replaces the grid with one row per ProductsData child and then appends the blank entry
        /// row with the header executive. IssueTypeId and ClaimId above zero must exist in
        /// IssueTypeList and ClaimList, because taking element [0] of an empty match throws
        /// ArgumentOutOfRangeException. Optional quantities and tax rates keep the new row's
        /// initial values when absent; ProductId, ClaimId, Qty, Rate, Gross, DiscRate, Disc, Net
        /// and LineInfo are required.
        /// </summary>
        public void DoProductsFillingValuesForSparesIssues(XElement productsXEle)
        {
            // Clearing also drops the existing blank row, which is why a new one is appended at
            // the end.
            _bodyDataSource.Clear();

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    AutoServiceSparesBodyData serviceBodyData = new AutoServiceSparesBodyData(this);


                    serviceBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);

                    if (productsDataXEle.Attribute("IssueTypeId") != null)
                    {
                        long issueTypeId = Convert.ToInt64(productsDataXEle.Attribute("IssueTypeId").Value);
                        if (issueTypeId > 0)
                        {
                            serviceBodyData.IssueType = IssueTypeList.Where(x => x.Id.Equals(issueTypeId)).ToList()[0];
                        }
                    }
                    long claimId = Convert.ToInt64(productsDataXEle.Attribute("ClaimId").Value);
                    if (claimId > 0)
                    {
                        serviceBodyData.Claim = ClaimList.Where(x => x.Id.Equals(claimId)).ToList()[0];
                    }
                    if (productsDataXEle.Attribute("IssuedQty") != null)
                    {
                        serviceBodyData.IssuedQty = Convert.ToDecimal(productsDataXEle.Attribute("IssuedQty").Value);
                    }
                    if (productsDataXEle.Attribute("ReturnedQty") != null)
                    {
                        serviceBodyData.ReturnedQty = Convert.ToDecimal(productsDataXEle.Attribute("ReturnedQty").Value);
                    }
                    serviceBodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    // EditedQty starts equal to the saved Qty, so
                    // DoNotAllowNegativeStockValidation adds the loaded quantity back to Balance
                    // while the voucher is edited.
                    serviceBodyData.EditedQty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    serviceBodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    serviceBodyData.Gross = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);
                    serviceBodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    serviceBodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    {
                        serviceBodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                    }
                    if (productsDataXEle.Attribute("VATRate") != null)
                    {
                        serviceBodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    }
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    {
                        serviceBodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                    }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        serviceBodyData.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }
                    serviceBodyData.Net = Convert.ToDecimal(productsDataXEle.Attribute("Net").Value);

                    if (productsDataXEle.Attribute("PendingId") != null)
                        serviceBodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    serviceBodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;


                    _bodyDataSource.Add(serviceBodyData);
                }
            }
            // Appended after the loop, so the new row takes whatever executive the header holds at
            // this point.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Replaces the grid with one row per child element, whatever its name, and appends no
        /// trailing blank row, matching the returns builders and validation that walk every row.
        /// Every attribute read here is required, including IssueTypeId, ClaimId, IssuedQty,
        /// ReturnedQty, PendingId and VAT, and a missing one raises NullReferenceException.
        /// PendingId is kept so GetPendingSetoffDataXElementSPReturn can set off the loaded rows.
        /// </summary>
        public void DoProductsFillingValuesForSparesReturnsEditing(XElement productsDataXEle)
        {
            _bodyDataSource.Clear();


            foreach (XElement bodyDataXEle in productsDataXEle.Elements())
            {
                AutoServiceSparesBodyData serviceBodyData = new AutoServiceSparesBodyData(this);

                serviceBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(bodyDataXEle.Attribute("ProductId").Value);
                long issueTypeId = Convert.ToInt64(bodyDataXEle.Attribute("IssueTypeId").Value);
                if (issueTypeId > 0)
                {
                    serviceBodyData.IssueType = IssueTypeList.Where(x => x.Id.Equals(issueTypeId)).ToList()[0];
                }

                long claimId = Convert.ToInt64(bodyDataXEle.Attribute("ClaimId").Value);
                if (claimId > 0)
                {
                    serviceBodyData.Claim = ClaimList.Where(x => x.Id.Equals(claimId)).ToList()[0];
                }

                serviceBodyData.IssuedQty = Convert.ToDecimal(bodyDataXEle.Attribute("IssuedQty").Value);
                serviceBodyData.ReturnedQty = Convert.ToDecimal(bodyDataXEle.Attribute("ReturnedQty").Value);
                serviceBodyData.Qty = Convert.ToDecimal(bodyDataXEle.Attribute("Qty").Value);
                serviceBodyData.Rate = Convert.ToDecimal(bodyDataXEle.Attribute("Rate").Value);

                serviceBodyData.PendingId = Convert.ToInt64(bodyDataXEle.Attribute("PendingId").Value);
                serviceBodyData.Gross = Convert.ToDecimal(bodyDataXEle.Attribute("Gross").Value);
                serviceBodyData.DiscRate = Convert.ToDecimal(bodyDataXEle.Attribute("DiscRate").Value);
                serviceBodyData.Disc = Convert.ToDecimal(bodyDataXEle.Attribute("Disc").Value);
                serviceBodyData.VATRate = Convert.ToDecimal(bodyDataXEle.Attribute("VATRate").Value);
                serviceBodyData.VAT = Convert.ToDecimal(bodyDataXEle.Attribute("VAT").Value);
                serviceBodyData.Net = Convert.ToDecimal(bodyDataXEle.Attribute("Net").Value);

                serviceBodyData.LineInfo = bodyDataXEle.Attribute("LineInfo").Value;
                _bodyDataSource.Add(serviceBodyData);

            }
        }
        /// <summary>
        /// Appends a blank row without copying the header executive, unlike
        /// AddNewRowToTheDataGridWithHeaderMstValues.
        /// </summary>
        public void AddNewRowToDataGridForProducts()
        {
            AutoServiceSparesBodyData bodyData = new AutoServiceSparesBodyData(this);
            _bodyDataSource.Add(bodyData);
        }


        /// <summary>
        /// Sums each quantity and amount over all grid rows into the footer, the trailing blank row
        /// included, so that row contributes its initial values. An empty grid gives zero totals.
        /// Example: two lines with Net 100 and 50 plus a blank row whose Net is 0 give footer Net
        /// 150.
        /// </summary>
        public void UpdateSummaryData()
        {
            _footerData.IssuedQty = _bodyDataSource.Sum(x => x.IssuedQty);
            _footerData.ReturnedQty = _bodyDataSource.Sum(x => x.ReturnedQty);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _footerData.InclDisc = _bodyDataSource.Sum(x => x.InclDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// Resets header fields for a new entry, but JobcardNo survives when automatic jobcard
        /// numbering is on. Branch, Location, StorageBin, Vehicle and the other masters become
        /// null, so they must be set again before calling the validation methods or XML builders,
        /// which read their Id or Name directly.
        /// </summary>
        public void ClearHeader()
        {
            if (!LoginUserOptions.EnableAutoJobcardNumber)
            {
                _headerData.JobcardNo = null;
            }
            _headerData.Customer = null;
            _headerData.Branch = null;
            _headerData.Location = null;
            _headerData.StorageBin = null;
            _headerData.Executive = null;
            _headerData.VoucherType = null;
            _headerData.Remarks = string.Empty;
            _headerData.TaxClass = null;
            _headerData.PriceList = null;
            _headerData.RefBillNo = string.Empty;
            // RefBillDate and DeliveryDate are reset to the current time rather than null, while
            // DelDate becomes empty.
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Vehicle = null;
            _headerData.ChassisNo = string.Empty;
            _headerData.EngNo = string.Empty;
            _headerData.CouponNo = string.Empty;
            _headerData.Mileage = string.Empty;
            _headerData.DeliveryDate = DateTime.Now;
            _headerData.DelDate = string.Empty;
            _headerData.DeliveryTime = string.Empty;
            _headerData.TransactedUser = string.Empty;
        }

        /// <summary>
        /// Appends the blank entry row with the header executive preselected, so a new line
        /// defaults to the voucher's executive.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            AutoServiceSparesBodyData bodyData = new AutoServiceSparesBodyData(this);
            bodyData.Executive = _headerData.Executive;
            _bodyDataSource.Add(bodyData);
        }

        /// <summary>
        /// Looks up the jobcard booking transaction id for the header jobcard number through the
        /// GetMenuItemTransIdBasedOnJobcardNo procedure. Nothing changes for an empty number or an
        /// empty result. A result that is not a whole number sets JobcardTransId to 0. Example:
        /// "245" sets 245, while "x" sets 0.
        /// </summary>
        public void GetJobcardTransIdBasedOnJobcardNo()
        {
            if (!string.IsNullOrEmpty(_headerData.JobcardNo))
            {
                XElement jcXEle = new XElement("JobcardData",
                                    new XAttribute("JobcardNo", _headerData.JobcardNo),
                                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobcardBookingType)));
                string jcTransId = new DataConnHelper().GetResultFromDataBase(SPName.GetMenuItemTransIdBasedOnJobcardNo.ToString(), jcXEle, TransType.SelectSP.ToString());

                if (!string.IsNullOrEmpty(jcTransId))
                {
                    long result = 0;
                    bool transResult = long.TryParse(jcTransId, out result);
                    if (transResult)
                        _headerData.JobcardTransId = result;
                    else
                        _headerData.JobcardTransId = 0;
                }
            }
        }
        #endregion DataFilling

        #region DataManupulation
        /// <summary>
        /// Handles a scanned barcode by filling the trailing blank row, or by adding to a row that
        /// already matches the same product, unit and barcode. Any exception is shown in an error
        /// message, and a failed scan leaves the grid as it was at the point of failure.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // The last row is taken as the entry row for the scan. An empty grid makes this
                // index -1, which throws and ends in the error message.
                AutoServiceSparesBodyData autoServiceBodyData = _bodyDataSource[_bodyDataSource.Count - 1];
                if (autoServiceBodyData != null)
                {
                    CommonMstData product = new CommonMstData();
                    CommonMstData unit = new CommonMstData();
                    decimal qty = 0;
                    // The barcode is stored on the entry row before matching, so that row also
                    // takes part in the duplicate search below.
                    if (xele.Attribute("Barcode") != null)
                        autoServiceBodyData.LineInfo = xele.Attribute("Barcode").Value;
                    if (xele.Attribute("ProductId") != null)
                        product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                    if (product.Id > 0)
                    {


                        // The base unit and the serial-number kind come from the product's master
                        // properties.
                        MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                        // unit is a fresh CommonMstData, so the product's base unit is used unless
                        // that new object already has a non-zero Id.
                        if (unit.Id == 0)
                            unit = mstBaseUnitData.BaseUnit;

                        List<AutoServiceSparesBodyData> dataList = new List<AutoServiceSparesBodyData>();
                        // The Barcode attribute is read again here without a null check. If it is
                        // absent, the access throws and the exception is shown in a message.
                        dataList = _bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();
                        if (dataList != null && dataList.Count > 0)
                        {

                            // qty stays 0, so the Qty test holds for any matched row with
                            // non-negative Qty. For a product whose kind is neither IMEI nor
                            // serial number, this shows the warning and leaves the row alone. For
                            // IMEI or serial-number products, the matched row's Qty rises by 1 and
                            // the barcode field is cleared. Example: a plain product already on a
                            // row with Qty 1 warns.
                            if (!mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.ProductImei)) && !mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.ProductSerialNo)) && dataList[0].Qty >= qty)
                            {
                                BrivaVio.DataLibCustomMessageBox msg = new DataLibCustomMessageBox(BrivaVio.MessageType.Warning, "Already scanned or Qty exceeded.");
                                msg.ShowDialog();
                            }
                            else
                            {
                                dataList[0].Qty = dataList[0].Qty + 1;
                                _headerData.Barcode = string.Empty;
                            }
                        }
                        else
                        {
                            // With no matching row, the entry row becomes the product line with
                            // Qty 1, its unit replaced only when the Id is above zero. A new blank
                            // row is then appended to take the next scan.
                            autoServiceBodyData.Product = product;
                            if (unit.Id > 0)
                                autoServiceBodyData.Unit = unit;
                            autoServiceBodyData.Qty = 1;
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.Barcode = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including lookup errors and a missing Barcode, is shown in an error
                // message box and not rethrown. Changes made before the failure, such as LineInfo
                // on the entry row, remain.
                BrivaVio.DataLibCustomMessageBox msg = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                msg.ShowDialog();
            }
        }
        #endregion DataManupulation
    }
}
