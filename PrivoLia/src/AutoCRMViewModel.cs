/*
 * Holds the state behind one CRM voucher screen: master lookup lists loaded at construction, a
 * transaction id, and one mutable header data object that the screen edits. When saving, the
 * builder methods flatten that header object into small XML trees (Header, Customer,
 * ServiceHeader), using a generic voucher header layout in which several slots such as RouteId,
 * LRNo, Broker, AreaId and BeatId carry CRM fields. When loading a stored voucher, the fill
 * methods walk its XML and write the attribute values back into the same header object, resolving
 * ids against the loaded lists. Each slot a fill method reads must match the field its paired
 * builder wrote there, so changes must be made to both sides together.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using TalleTor.DataModel;

namespace PrivoLia
{
    public class AutoCRMViewModel
    {
        private int _menuItemId;
        /// <summary>
        /// Transaction id written as TransId by every builder; it stays 0 for a new voucher, is
        /// taken from the XML by the header fill methods only in edit mode, and is reset to 0 when
        /// they load without edit mode.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Branches come back as PartyMstData, whose id sits under BaseData, unlike the
        /// CommonMstData lists below; every builder reads Branch.BaseData.Id.
        /// </summary>
        public List<PartyMstData> BranchList;
        public List<CommonMstData> LocationList;
        /// <summary>
        /// AssignList reassigns this list and ColorList during construction, so the lists used at
        /// run time are those from the helper.
        /// </summary>
        public List<CommonMstData> VehicleModelList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> ReasonList;
        public List<CommonMstData> EnquiryLevelList;
        /// <summary>
        /// VehicleList and JobCardNosList start empty, and nothing in this class adds to them.
        /// </summary>
        public List<VehicleMstData> VehicleList;
        public List<string> JobCardNosList;
        /// <summary>
        /// The single header object shared by all builders and fill methods; the constructor
        /// creates it, ClearingValues resets its fields in place, and fill methods overwrite them,
        /// so outside code holding this reference always sees the current values.
        /// </summary>
        public AutoCustomerCRMData _headerData;
        private ListHelper lh;


        /// <summary>
        /// menuItemId is stored and stamped as the MenuItemId attribute in every XML element built
        /// here; _headerData and lh must exist before AssignList runs, because AssignList calls lh
        /// and the fill methods later look ids up in the lists it loads.
        /// </summary>
        public AutoCRMViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new AutoCustomerCRMData();
            lh = new ListHelper();
            AssignList();
        }

        /// <summary>
        /// Loads every lookup list once; the fill methods resolve ids only against these lists, so
        /// an id that is not in the matching list cannot be matched by them.
        /// </summary>
        private void AssignList()
        {
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.PT_Branch);
            LocationList = lh.GetCommonMstDataList(MstTypeId.PT_Location);            
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.PT_VoucherType);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.PT_Executive);
            VehicleModelList = lh.GetCommonMstDataList(MstTypeId.PT_VehicleModel);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Color);
            ReasonList = lh.GetCommonMstDataList(MstTypeId.PT_Reason);
            EnquiryLevelList = lh.GetCommonMstDataList(MstTypeId.PT_EnquiryLevels);
            VehicleList = new List<VehicleMstData>();
            JobCardNosList = new List<string>();
        }

        /// <summary>
        /// Builds a Header element holding one HeaderData child for the service CRM voucher;
        /// account, tax and dimension slots are fixed at 0 and ExchangeRate at 1, while reused
        /// slots carry CRM data: DueDate holds the insurance expiry date, RouteId the Reason id,
        /// LRNo the feedback text and Broker the QC remarks.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // Branch, Location, Customer, VoucherType, Executive, Reason and Currency must all be
            // non-null, or reading their Id throws NullReferenceException, and the string fields
            // must be non-null because XAttribute rejects a null value with ArgumentNullException.
            var headerXEle = new XElement("Header");
            // LRDate is stamped with the current local time each time this is called, so the value
            // the stored voucher keeps depends on when the element is built; HeaderFillingValues
            // never reads LRDate back.
            var headerDataXEle = new XElement("HeaderData", 
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.InsuranceExpiryDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("AccountId", _headerData.Customer.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.Reason.Id),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.FeedBack),
                new XAttribute("LRDate", DateTime.Now),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.QCRemarks),
                new XAttribute("Waybill", ""),
                new XAttribute("Vehicle", ""),
                new XAttribute("Driver", ""),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", ""),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
            );
            // The two-level Header/HeaderData shape is what HeaderFillingValues expects, because
            // it iterates the children of the Header element and reads each child's attributes.
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Builds a Customer element with one CustomerData child holding the customer and vehicle
        /// insurance details; CustomerFillingValues reads the same attribute names back, turning
        /// the dates back into DateTime and the year into int.
        /// </summary>
        public XElement GetAutoCustomerDataXElement()
        {
            // Name, Address, MobileNo, MakeOfTheCar, VehicleNo and InsuranceCompanyName must be
            // non-null, since a null XAttribute value throws; ClearingValues sets them to empty
            // strings.
            var customerXEle = new XElement("Customer");
            var customerDataXEle = new XElement("CustomerData",
                new XAttribute("MenuItemId", _menuItemId), 
                new XAttribute("TransId", _transId),
                new XAttribute("Name", _headerData.Name),
                new XAttribute("Address", _headerData.Address),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("MakeOfTheCar", _headerData.MakeOfTheCar),
                new XAttribute("YearOfManufacture", _headerData.YearOfManufacture),
                new XAttribute("DateOfPurchase", _headerData.DateOfPurchaseAsyyyyMMdd),
                new XAttribute("VehicleNo", _headerData.VehicleNo),
                new XAttribute("InsuranceCompanyName", _headerData.InsuranceCompanyName),
                new XAttribute("InsurancePolicyDate", _headerData.InsurancePolicyDateAsyyyyMMdd),
                new XAttribute("InsuranceExpiryDate", _headerData.InsuranceExpiryDateAsyyyyMMdd)
            );
            customerXEle.Add(customerDataXEle);
            return customerXEle;
        }

        /// <summary>
        /// Builds a ServiceHeader element for a job card: ServiceExecutiveId1 carries the Reason
        /// id, DeliveryDate is today formatted as yyyy-MM-dd, and most service counters are 0.
        /// Vehicle and Model must be non-null. Neither fill method handles a ServiceHeader element,
        /// so none of these values are read back here.
        /// </summary>
        public XElement GetServiceHeaderDataXElement()
        {
            var ServiceHeaderXEle = new XElement("ServiceHeader");
            var ServiceHeaderDataXEle = new XElement("ServiceHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ServiceExecutiveId", 0),
                new XAttribute("ServiceExecutiveId1", _headerData.Reason.Id),
                new XAttribute("ServiceExecutiveId2", 0),
                new XAttribute("ServiceExecutiveId3", 0),
                new XAttribute("ServiceExecutiveId4", 0),
                new XAttribute("ServiceExecutiveId5", 0),
                new XAttribute("RefBillNo", string.Empty),
                new XAttribute("JobcardNo", _headerData.JobcardNo),
                new XAttribute("VehicleId", _headerData.Vehicle.BaseData.Id),
                new XAttribute("VehicleTypeId", 0),
                new XAttribute("ManufacturerId", 0),
                new XAttribute("ModelId", _headerData.Model.Id),
                new XAttribute("EngNo", _headerData.EngNo),
                new XAttribute("ChassisNo", _headerData.ChassisNo),
                new XAttribute("ServiceTypeId",0),
                new XAttribute("CouponNo",string.Empty),
                new XAttribute("NextServiceKms", 0),
                new XAttribute("Mailage",0),
                new XAttribute("FuelStatus",0),
                new XAttribute("CustomerId",_headerData.Customer.Id),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("Address", _headerData.Address),
                new XAttribute("PhoneNo",_headerData.PhoneNo),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("DeliveryDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("DeliveryTime", string.Empty),
                new XAttribute("TaxClassId", 0),
                new XAttribute("CurrentKms", 0),
                new XAttribute("AvgKmsPerDay", 0),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("Advance",0)
            );
            ServiceHeaderXEle.Add(ServiceHeaderDataXEle);
            return ServiceHeaderXEle;
        }

        /// <summary>
        /// Sales enquiry variant of the Header element: LocationId and AccountId are 0, so Location
        /// and Customer are not needed, while DueDate carries NextFollowupDate, AreaId the vehicle
        /// model, BeatId the colour, AgentId the enquiry level, and Broker, Waybill, Vehicle,
        /// Driver, BRSStatus and LRNo carry CustomerName, MobileNo, Email, Address1, Address2 and
        /// Address3. HeaderFillingValuesForSalesEnquiry reads these same slots back.
        /// </summary>
        public XElement GetHeaderDataXElementForSalesEnquiry()
        {
            var headerXEle = new XElement("Header");
            var headerDataXEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.NextFollowupDate.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", _headerData.VehicleModel.Id),
                new XAttribute("BeatId", _headerData.Color.Id),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", _headerData.EnquiryLevel.Id),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.Address3),
                new XAttribute("LRDate", DateTime.Now),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.CustomerName),
                new XAttribute("Waybill", _headerData.MobileNo),
                new XAttribute("Vehicle", _headerData.Email),
                new XAttribute("Driver", _headerData.Address1),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", _headerData.Address2),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
            );
            headerXEle.Add(headerDataXEle);
            return headerXEle;
        }

        /// <summary>
        /// Resets the typed-in fields before a new entry: strings become empty, the three
        /// insurance/purchase dates become LoginUserSession._defaultDate, and Date and
        /// NextFollowupDate become now.
        /// </summary>
        public void ClearingValues()
        {
            _headerData.Date = DateTime.Now;
            _headerData.Name = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.InsuranceCompanyName = string.Empty;
            _headerData.MakeOfTheCar = string.Empty;
            _headerData.Address = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.VehicleNo = string.Empty;
            _headerData.YearOfManufacture = 0;
            _headerData.InsuranceExpiryDate = LoginUserSession._defaultDate;
            _headerData.InsurancePolicyDate = LoginUserSession._defaultDate;
            _headerData.DateOfPurchase = LoginUserSession._defaultDate;
            // Model and Customer are replaced with new empty objects rather than null, so the
            // builders that read their Id still get a value after a reset.
            _headerData.Model = new CommonMstData();
            _headerData.EngNo = string.Empty;
            _headerData.ChassisNo = string.Empty;
            _headerData.Customer = new CommonMstData();
            _headerData.Email = string.Empty;
            _headerData.PhoneNo = string.Empty;
            _headerData.FeedBack = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.QCRemarks = string.Empty;
            _headerData.NextFollowupDate = DateTime.Now;
        }

        /// <summary>
        /// Expects a root element whose grandchildren are the sections. For example, root &gt; row
        /// &gt; Header &gt; HeaderData reaches Header, because Elements().Elements() skips the
        /// root's direct children. Header and Customer sections are dispatched by name and any
        /// other name is ignored. editMode is passed through to both section handlers.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedVoucherNoDataXEle, bool editMode)
        {
            foreach (var typeXEle in editedVoucherNoDataXEle.Elements().Elements())
            {
                if (typeXEle.Name.ToString() == "Header")
                {
                    HeaderFillingValues(typeXEle, editMode);
                }
                else if (typeXEle.Name.ToString() == "Customer")
                {
                    CustomerFillingValues(typeXEle, editMode);
                }
            }
        }

        /// <summary>
        /// Overwrites the customer fields from each child element, so if several children exist,
        /// the last one wins. Every attribute is required: a missing one makes Attribute(...)
        /// return null and reading .Value throws NullReferenceException, and a non-numeric year or
        /// an unparsable date throws FormatException.
        /// </summary>
        private void CustomerFillingValues(XElement dataXele, bool editMode)
        {
            foreach (var dataXEle in dataXele.Elements())
            {
                _headerData.Name = dataXEle.Attribute("Name").Value;
                _headerData.MobileNo = dataXEle.Attribute("MobileNo").Value;
                _headerData.VehicleNo = dataXEle.Attribute("VehicleNo").Value;
                _headerData.Address = dataXEle.Attribute("Address").Value;
                _headerData.MakeOfTheCar = dataXEle.Attribute("MakeOfTheCar").Value;
                _headerData.InsuranceCompanyName = dataXEle.Attribute("InsuranceCompanyName").Value;
                // YearOfManufacture and the three dates are parsed with Convert, which uses the
                // current culture, so the stored text must be readable in that culture.
                _headerData.YearOfManufacture = Convert.ToInt32(dataXEle.Attribute("YearOfManufacture").Value);                
                _headerData.DateOfPurchase = Convert.ToDateTime(dataXEle.Attribute("DateOfPurchase").Value);
                _headerData.InsurancePolicyDate = Convert.ToDateTime(dataXEle.Attribute("InsurancePolicyDate").Value);
                _headerData.InsuranceExpiryDate = Convert.ToDateTime(dataXEle.Attribute("InsuranceExpiryDate").Value);
            }
        }

        /// <summary>
        /// Reads each HeaderData child into the header object, resolving ids into master records
        /// through the loaded lists.
        /// </summary>
        private void HeaderFillingValues(XElement dataXele, bool editMode)
        {
            foreach (var dataXEle in dataXele.Elements())
            {
                // In edit mode the stored TransId and Date are kept, so the loaded voucher keeps
                // its identity. Otherwise the id becomes 0 and the date becomes now, so the loaded
                // content is treated as a new transaction.
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // RefBillDate and RefBillNo are optional; when either is absent, the current value
                // of that field is left as it was.
                if (dataXEle.Attribute("RefBillDate") != null)
                {
                    _headerData.RefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                }
                if (dataXEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                }
                // BranchId, LocationId, ExecutiveId, VoucherTypeId, RouteId, LRNo, Broker and
                // Remarks are required: a missing one throws NullReferenceException on .Value.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.Location = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("LocationId").Value, LocationList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.VoucherType = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                // RouteId holds the Reason id and is resolved against ReasonList, mirroring how
                // GetHeaderDataXElement wrote it.
                _headerData.Reason = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("RouteId").Value, ReasonList);
                // LRNo and Broker hold the feedback and QC remarks text, matching the slots
                // GetHeaderDataXElement writes them to.
                _headerData.FeedBack = dataXEle.Attribute("LRNo").Value;
                _headerData.QCRemarks = dataXEle.Attribute("Broker").Value;
                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// Same root &gt; row &gt; section nesting as the service version, but only Header sections
        /// are read, because the sales enquiry builder produces no Customer section.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForSalesEnquiry(XElement editedVoucherNoDataXEle, bool editMode)
        {
            foreach (var typeXEle in editedVoucherNoDataXEle.Elements().Elements())
            {
                if (typeXEle.Name.ToString() == "Header")
                {
                    HeaderFillingValuesForSalesEnquiry(typeXEle, editMode);
                }
            }
        }

        /// <summary>
        /// Reverse of GetHeaderDataXElementForSalesEnquiry: each reused slot is read back into the
        /// field it was written from.
        /// </summary>
        private void HeaderFillingValuesForSalesEnquiry(XElement dataXele, bool editMode)
        {
            foreach (var dataXEle in dataXele.Elements())
            {
                // Only in edit mode are TransId, Date and the follow-up date taken from the XML.
                // Without edit mode, NextFollowupDate keeps whatever it held before this call.
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                    _headerData.NextFollowupDate = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (dataXEle.Attribute("RefBillDate") != null)
                {
                    _headerData.RefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                }
                if (dataXEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                }
                // BranchId, AreaId, ExecutiveId and BeatId are required here. AreaId resolves
                // against VehicleModelList and BeatId against ColorList, the reverse of how the
                // builder stored VehicleModel and Color.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(dataXEle.Attribute("BranchId").Value, BranchList);
                _headerData.VehicleModel = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("AreaId").Value, VehicleModelList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Color = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("BeatId").Value, ColorList);
                // From here on every attribute is optional. An absent one leaves the current field
                // value untouched, so calling ClearingValues first keeps values from a previous
                // voucher from lingering.
                if (dataXEle.Attribute("Broker") != null)
                {
                    _headerData.CustomerName = dataXEle.Attribute("Broker").Value;
                }
                if (dataXEle.Attribute("Waybill") != null)
                {
                    _headerData.MobileNo = dataXEle.Attribute("Waybill").Value;
                }
                if (dataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Email = dataXEle.Attribute("Vehicle").Value;
                }
                if (dataXEle.Attribute("Driver") != null)
                {
                    _headerData.Address1 = dataXEle.Attribute("Driver").Value;
                }
                if (dataXEle.Attribute("BRSStatus") != null)
                {
                    _headerData.Address2 = dataXEle.Attribute("BRSStatus").Value;
                }
                if (dataXEle.Attribute("LRNo") != null)
                {
                    _headerData.Address3 = dataXEle.Attribute("LRNo").Value;
                }
                if (dataXEle.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
                }
                // AgentId holds the enquiry level id and is resolved against EnquiryLevelList,
                // mirroring the builder's use of that slot.
                if (dataXEle.Attribute("AgentId") != null)
                {
                    _headerData.EnquiryLevel = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("AgentId").Value, EnquiryLevelList);
                }
            }
        }
    }
}
