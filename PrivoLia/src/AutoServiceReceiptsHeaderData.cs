/*
 * Holds the header fields of a vehicle-service document as bindable properties and keeps the view
 * model's body rows in step with them. Most setters store the value and call FirePropertyChanged.
 * That method raises PropertyChanged and then acts on the property name: it replaces a null lookup
 * object with a blank CommonMstData, reloads dependent header fields from master-data helpers, or
 * walks _viewModel._bodyDataSource to reprice rows, refresh tax and stock balance figures, or
 * reassign row executives. Assigning Vehicle fills the vehicle fields and then Customer, which
 * loads balance, credit terms, both addresses and registration numbers. The view model given to
 * the constructor is the state that all body-row cascades share.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Linq;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Every cascade in FirePropertyChanged runs only after the event is raised to at least one
    /// attached handler. An instance nobody has subscribed to just stores values: it does not
    /// replace nulls, load customer or vehicle details, or update body rows.
    /// </summary>
    public class AutoServiceReceiptsHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies _bodyDataSource, the body rows that header changes update. It stays null with
        /// the parameterless constructor. The StorageBin, ContraAccount and Inclusive branches and
        /// the executive reassignment read it directly, so those properties need an instance built
        /// with a view model once a handler is attached.
        /// </summary>
        private AutoServiceReceiptsViewModel _viewModel;

        #region PropertyChanged implementation

        /// <summary>
        /// Event raised when a property on this object is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region PropertyData
        /// <summary>
        /// Plain notifying value; FirePropertyChanged has no branch for it, so setting it triggers
        /// nothing beyond the event.
        /// </summary>
        long jobcardTransId = 0;
        public long JobcardTransId
        {
            get { return jobcardTransId; }
            set
            {
                jobcardTransId = value;
                FirePropertyChanged("JobcardTransId");
            }
        }
        
        /// <summary>
        /// Starts as a blank CommonMstData, but FirePropertyChanged has no branch for Reason, so a
        /// null assigned here stays null.
        /// </summary>
        CommonMstData reason = new CommonMstData();
        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }
        /// <summary>
        /// A change re-runs SetTaxRates and then SetInclFields on each body row whose product has a
        /// positive Id.
        /// </summary>
        bool inclusive = false;
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        /// <summary>
        /// Defaults to the moment of construction. A change re-rates body rows when PriceList.Id is
        /// positive and refreshes row tax rates when TaxClass.Id is positive. It does not move
        /// NextServiceDate, which follows only DaysForNextService.
        /// </summary>
        DateTime date = DateTime.Now;       
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date"); 
            }
        }
        /// <summary>
        /// Computed from date on each read. No PropertyChanged is raised for this or the other date
        /// strings when Date changes, so a bound view shows a new value only when it reads the
        /// property again.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Gives the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Read together with Location when StorageBin changes to look up row balances. Changing
        /// Branch itself only replaces null with a blank record and leaves row balances as they
        /// are.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// Needs a positive Id, as Branch does, for StorageBin changes to look up balances;
        /// otherwise those changes zero every row's Balance.
        /// </summary>
        CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        /// <summary>
        /// A null value is replaced by a blank CommonMstData. That branch also reads
        /// _viewModel._bodyDataSource.Count, so it needs a view model.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        /// <summary>
        /// Null is replaced by a blank CommonMstData, which raises a second VoucherType
        /// notification.
        /// </summary>
        CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        /// <summary>
        /// Setting it refreshes tax rates on rows whose product has a positive Id, even when the
        /// new tax class is blank. A later Date change refreshes them only while TaxClass.Id is
        /// positive.
        /// </summary>
        CommonMstData taxclass = new CommonMstData();
        public CommonMstData TaxClass
        {
            get { return taxclass; }
            set
            {
                taxclass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        /// <summary>
        /// Setting it re-rates rows whose product has a positive Id, whatever the new PriceList.Id.
        /// A Date change re-rates only while PriceList.Id is positive.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// Unlike ServiceExecutive1 to ServiceExecutive5, changing this one only replaces null and
        /// never reassigns body-row executives.
        /// </summary>
        CommonMstData serviceExecutive = new CommonMstData();
        public CommonMstData ServiceExecutive
        {
            get { return serviceExecutive; }
            set
            {
                serviceExecutive = value;
                FirePropertyChanged("ServiceExecutive");
            }
        }
        /// <summary>
        /// When LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement is on, assigning
        /// this sets it as Executive on each body row whose product category Id equals its GroupId.
        /// ServiceExecutive2 to ServiceExecutive5 behave the same.
        /// </summary>
        CommonMstData serviceExecutive1 = new CommonMstData();
        public CommonMstData ServiceExecutive1
        {
            get { return serviceExecutive1; }
            set
            {
                serviceExecutive1 = value;
                FirePropertyChanged("ServiceExecutive1");
            }
        }
        CommonMstData serviceExecutive2 = new CommonMstData();
        public CommonMstData ServiceExecutive2
        {
            get { return serviceExecutive2; }
            set
            {
                serviceExecutive2 = value;
                FirePropertyChanged("ServiceExecutive2");
            }
        }
        CommonMstData serviceExecutive3 = new CommonMstData();
        public CommonMstData ServiceExecutive3
        {
            get { return serviceExecutive3; }
            set
            {
                serviceExecutive3 = value;
                FirePropertyChanged("ServiceExecutive3");
            }
        }
        CommonMstData serviceExecutive4 = new CommonMstData();
        public CommonMstData ServiceExecutive4
        {
            get { return serviceExecutive4; }
            set
            {
                serviceExecutive4 = value;
                FirePropertyChanged("ServiceExecutive4");
            }
        }
        CommonMstData serviceExecutive5 = new CommonMstData();
        public CommonMstData ServiceExecutive5
        {
            get { return serviceExecutive5; }
            set
            {
                serviceExecutive5 = value;
                FirePropertyChanged("ServiceExecutive5");
            }
        }       
        string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        string lastVNo = string.Empty;
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }        
        /// <summary>
        /// Overwritten from the vehicle record whenever a Vehicle change finds one.
        /// </summary>
        CommonMstData vehicleType = new CommonMstData();
        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set
            {
                vehicleType = value;
                FirePropertyChanged("VehicleType");
            }
        }
        /// <summary>
        /// A null assigned to JobcardNo becomes string.Empty once a handler is attached, so readers
        /// can count on a non-null string in that state.
        /// </summary>
        string jobcardNo = string.Empty;

        public string JobcardNo
        {
            get { return jobcardNo; }
            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }

        /// <summary>
        /// Assigning a vehicle looks up its record and fills VehicleType, EngNo, ChassisNo, Model,
        /// Manufacturer and, last, Customer. Assigning Customer starts the customer cascade.
        /// </summary>
        CommonMstData vehicle = new CommonMstData();
        public CommonMstData Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        string regNo = string.Empty;
        public string RegNo
        {
            get { return regNo; }
            set
            {
                regNo = value;
                FirePropertyChanged("RegNo");
            }
        }
        CommonMstData manufacturer = new CommonMstData();
        public CommonMstData Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                FirePropertyChanged("Manufacturer");
            }
        }
        CommonMstData model = new CommonMstData();
        public CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }
        /// <summary>
        /// Like ChassisNo, taken from the vehicle record on a Vehicle change; a failed lookup
        /// leaves the previous value.
        /// </summary>
        string engNo = string.Empty;
        public string EngNo
        {
            get { return engNo; }
            set
            {
                engNo = value;
                FirePropertyChanged("EngNo");
            }
        }
        string chassisNo = string.Empty;
        public string ChassisNo
        {
            get { return chassisNo; }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }
        /// <summary>
        /// Setting this or AvgKmsPerDay recomputes DaysForNextService, which in turn moves
        /// NextServiceDate.
        /// </summary>
        int nextServiceKms = 0;
        public int NextServiceKms
        {
            get { return nextServiceKms; }
            set
            {
                nextServiceKms = value;
                FirePropertyChanged("NextServiceKms");
            }
        }
        /// <summary>
        /// Not used in the next-service calculation; only NextServiceKms and AvgKmsPerDay feed it.
        /// </summary>
        decimal currentKms = 0;
        public decimal CurrentKms
        {
            get { return currentKms; }
            set
            {
                currentKms = value;
                FirePropertyChanged("CurrentKms");
            }
        }
        /// <summary>
        /// Rounded to a whole int before the division. A value that rounds to zero or below leaves
        /// DaysForNextService unchanged.
        /// </summary>
        decimal avgKmsPerDay = 0;
        public decimal AvgKmsPerDay
        {
            get { return avgKmsPerDay; }
            set
            {
                avgKmsPerDay = value;
                FirePropertyChanged("AvgKmsPerDay");
            }
        }
        /// <summary>
        /// Each change sets NextServiceDate to Date plus this many days, using Date as it is at
        /// that moment.
        /// </summary>
        int daysForNextService = 0;
        public int DaysForNextService
        {
            get { return daysForNextService; }
            set
            {
                daysForNextService = value;
                FirePropertyChanged("DaysForNextService");
            }
        }
        CommonMstData serviceType = new CommonMstData();
        public CommonMstData ServiceType
        {
            get { return serviceType; }
            set
            {
                serviceType = value;
                FirePropertyChanged("ServiceType");
            }
        }
        string couponNo = string.Empty;
        public string CouponNo
        {
            get { return couponNo; }
            set
            {
                couponNo = value;
                FirePropertyChanged("CouponNo");
            }
        }
        string mileage = string.Empty;
        public string Mileage
        {
            get { return mileage; }
            set
            {
                mileage = value;
                FirePropertyChanged("Mileage");
            }
        }
        /// <summary>
        /// Null is replaced by a blank CommonMstData.
        /// </summary>
        CommonMstData fuelStatus = new CommonMstData();
        public CommonMstData FuelStatus
        {
            get { return fuelStatus; }
            set
            {
                fuelStatus = value;
                FirePropertyChanged("FuelStatus");
            }
        }        
        string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// Assigning a customer reloads Balance, Code, JbDescription, credit terms, primary and
        /// delivery addresses and registration numbers. Vehicle changes also assign it.
        /// </summary>
        CommonMstData customer = new CommonMstData();
        public CommonMstData Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }
        /// <summary>
        /// Filled from customer.Name only when the customer has a primary address record, because
        /// it is set inside that block.
        /// </summary>
        string partyName = string.Empty;

        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }
        /// <summary>
        /// The Party address and contact fields come from the customer's primary address. When no
        /// such record is found they keep the values of the previously loaded customer.
        /// </summary>
        string partyAddress1 = string.Empty;

        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }
        string partyAddress2 = string.Empty;

        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }
        string partyAddress3 = string.Empty;

        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }
        string partyCity = string.Empty;

        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }
        string partyState = string.Empty;

        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanged("PartyState");
            }
        }
        string partyCountry = string.Empty;

        public string PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanged("PartyCountry");
            }
        }
        string partyPIN = string.Empty;

        public string PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }
        string partyMobileNo = string.Empty;

        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }
        string partyAltMobileNo = string.Empty;

        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanged("PartyAltMobileNo");
            }
        }
        string partyOfficeNo = string.Empty;

        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }
        string partyResidenceNo = string.Empty;

        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }
        string partyContactPerson = string.Empty;

        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }
        string partyEmail = string.Empty;

        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }
        string partyAltEmail = string.Empty;

        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanged("PartyAltEmail");
            }
        }
        /// <summary>
        /// The PartySec fields come from the customer's delivery address through a separate lookup.
        /// They keep earlier values when that lookup finds nothing.
        /// </summary>
        string partySecAddress1 = string.Empty;

        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanged("PartySecAddress1");
            }
        }
        string partySecAddress2 = string.Empty;

        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanged("PartySecAddress2");
            }
        }
        string partySecAddress3 = string.Empty;

        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanged("PartySecAddress3");
            }
        }
        string partySecCity = string.Empty;

        public string PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanged("PartySecCity");
            }
        }
        string partySecState = string.Empty;

        public string PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanged("PartySecState");
            }
        }
        string partySecCountry = string.Empty;

        public string PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanged("PartySecCountry");
            }
        }
        string partySecPIN = string.Empty;

        public string PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanged("PartySecPIN");
            }
        }
        string partySecMobileNo = string.Empty;

        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanged("PartySecMobileNo");
            }
        }
        string partySecAltMobileNo = string.Empty;

        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanged("PartySecAltMobileNo");
            }
        }
        string partySecOfficeNo = string.Empty;

        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanged("PartySecOfficeNo");
            }
        }
        string partySecResidenceNo = string.Empty;

        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanged("PartySecResidenceNo");
            }
        }
        string partySecContactPerson = string.Empty;

        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanged("PartySecContactPerson");
            }
        }
        string partySecEmail = string.Empty;

        public string PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanged("PartySecEmail");
            }
        }
        string partySecAltEmail = string.Empty;

        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanged("PartySecAltEmail");
            }
        }
        /// <summary>
        /// PAN, TIN, GST, CST, licence and CE fields are copied from the registration info lookup
        /// only when it returns a record.
        /// </summary>
        string partyPAN = string.Empty;

        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }
        string partyTIN = string.Empty;

        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }
        string partyGST = string.Empty;

        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }
        string partyCST = string.Empty;

        public string PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }
        string partyLicenceNo = string.Empty;

        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }
        string partyCENo = string.Empty;

        public string PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }
        string partyCEDivision = string.Empty;

        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }

        /// <summary>
        /// Set from customer.Group.Name, so customer.Group must be non-null when an address record
        /// is found.
        /// </summary>
        string partyGroup = string.Empty;
        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }
        /// <summary>
        /// Account balance of the selected customer, fetched again on every Customer change.
        /// </summary>
        decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        string mobileNo = string.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        /// <summary>
        /// Written from customer.Code by both customer loaders; the second write repeats the first.
        /// </summary>
        string code = string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        string jbDescription = string.Empty;
        public string JbDescription
        {
            get { return jbDescription; }
            set
            {
                jbDescription = value;
                FirePropertyChanged("JbDescription");
            }
        }
        /// <summary>
        /// Address, PhoneNo and Email mirror Address1, OfficeNo and Email of the primary address.
        /// </summary>
        string address=string.Empty;
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                FirePropertyChanged("Address");
            }
        }
        string phoneNo = string.Empty;
        public string PhoneNo
        {
            get { return phoneNo; }
            set
            {
                phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }
        string email = string.Empty;
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        /// <summary>
        /// Defaults to the moment of construction; its string forms below are computed on read
        /// without notifications.
        /// </summary>
        DateTime deliveryDate = DateTime.Now;
        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }
        public string DeliveryDateAsyyyyMMdd
        {
            get { return deliveryDate.ToString("yyyy-MM-dd"); }
        }
        public string DeliveryDateAsddMMyyyy
        {
            get { return deliveryDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Blank while nextServiceDate still equals LoginUserSession._defaultDate, its starting
        /// value. A printout therefore shows nothing until a date is set or derived from
        /// DaysForNextService. The other NextServiceDate strings format the default date as is.
        /// </summary>
        public string NextServiceDateForPrinting
        {

            get
            {
                if (nextServiceDate.Equals(LoginUserSession._defaultDate))
                    return string.Empty;
                else
                    return nextServiceDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Text kept apart from DeliveryDate; neither updates the other.
        /// </summary>
        string delDate = string.Empty;
        public string DelDate
        {
            get { return delDate; }
            set
            {
                delDate = value;
                FirePropertyChanged("DelDate");
            }
        }
        string deliveryTime = string.Empty;
        public string DeliveryTime
        {
            get { return deliveryTime; }
            set
            {
                deliveryTime = value;
                FirePropertyChanged("DeliveryTime");
            }
        }
        string claimVno = string.Empty;

        public string ClaimVNo
        {
            get { return claimVno; }
            set
            {
                claimVno = value;
                FirePropertyChanged("ClaimVNo");
            }
        }
        string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        int appointments = 0;
        public int Appointments
        {
            get { return appointments; }
            set
            {
                appointments = value;
                FirePropertyChanged("Appointments");
            }
        }
        /// <summary>
        /// The setter raises no PropertyChanged, so bound views do not see changes and no cascade
        /// runs.
        /// </summary>
        int todayCount = 0;
        public int TodayCount
        {
            get { return todayCount; }
            set
            {
                todayCount = value;
            }
        }
        int appointmentCancel = 0;
        public int AppointmentCancel
        {
            get { return appointmentCancel; }
            set
            {
                appointmentCancel = value;
                FirePropertyChanged("AppointmentCancel");
            }
        }
        long baseTransId = 0;
        public long BaseTransId
        {
            get { return baseTransId; }
            set
            {
                baseTransId = value;
                FirePropertyChanged("BaseTransId");
            }
        }
        /// <summary>
        /// No branch in FirePropertyChanged, so a null assigned here stays null.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }
        /// <summary>
        /// Starts at the session default date. NextServiceDateForPrinting treats that value as "no
        /// date".
        /// </summary>
        DateTime nextServiceDate = LoginUserSession._defaultDate;
        public DateTime NextServiceDate
        {
            get { return nextServiceDate; }
            set
            {
                nextServiceDate = value;
                FirePropertyChanged("NextServiceDate");
            }
        }

        public string NextServiceDateAsyyyyMMdd
        {
            get
            {
                return nextServiceDate.ToString("yyyy-MM-dd");
            }
        }
        public string NextServiceDateAsddMMyyyy
        {
            get
            {
                return nextServiceDate.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Also starts at the session default date, but InsuranceDueDateAsyyyyMMdd formats it
        /// without blanking.
        /// </summary>
        DateTime insuranceDueDate = LoginUserSession._defaultDate;
        public DateTime InsuranceDueDate
        {
            get { return insuranceDueDate; }
            set
            {
                insuranceDueDate = value;
                FirePropertyChanged("InsuranceDueDate");
            }
        }
        public string InsuranceDueDateAsyyyyMMdd
        {
            get
            {
                return insuranceDueDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Reads refBillDate, declared further down. It defaults to construction time, so this is
        /// never blank.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        
        decimal advance = 0;
        public decimal Advance
        {
            get { return advance; }
            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
        }
        
        string group = string.Empty;
        public string Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        decimal partyCreditLimit = 0;
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanged("PartyCreditLimit");
            }
        }
        int partyCreditDays = 0;
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set
            {
                partyCreditDays = value;
                FirePropertyChanged("PartyCreditDays");
            }
        }
        int partyLeadDays = 0;
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set
            {
                partyLeadDays = value;
                FirePropertyChanged("PartyLeadDays");
            }
        }
        decimal partyBalance = 0;
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set
            {
                partyBalance = value;
                FirePropertyChanged("PartyBalance");
            }
        }
        string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }
        string wayBill = string.Empty;
        public string Waybill
        {
            get { return wayBill; }
            set
            {
                wayBill = value;
                FirePropertyChanged("WayBill");
            }
        }
        string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }
        /// <summary>
        /// Null is replaced by a blank CommonMstData.
        /// </summary>
        CommonMstData documentStructure = new CommonMstData();
        public CommonMstData DocumentStructure
        {
            get { return documentStructure; }
            set
            {
                documentStructure = value;
                FirePropertyChanged("DocumentStructure");
            }
        }
        string insuranceType = string.Empty;
        public string InsuranceType
        {
            get { return insuranceType; }
            set
            {
                insuranceType = value;
                FirePropertyChanged("InsuranceType");
            }
        }
        string insuranceCompany = string.Empty;
        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set
            {
                insuranceCompany = value;
                FirePropertyChanged("InsuranceCompany");
            }
        }
        string insurancePolicyNo = string.Empty;
        public string InsurancePolicyNo
        {
            get { return insurancePolicyNo; }
            set
            {
                insurancePolicyNo = value;
                FirePropertyChanged("InsurancePolicyNo");
            }
        }
        string insuranceInfo1 = string.Empty;
        public string InsuranceInfo1
        {
            get { return insuranceInfo1; }
            set
            {
                insuranceInfo1 = value;
                FirePropertyChanged("InsuranceInfo1");
            }
        }
        string insuranceInfo2 = string.Empty;
        public string InsuranceInfo2
        {
            get { return insuranceInfo2; }
            set
            {
                insuranceInfo2 = value;
                FirePropertyChanged("InsuranceInfo2");
            }
        }
        decimal insuranceValue = 0;
        public decimal InsuranceValue
        {
            get { return insuranceValue; }
            set
            {
                insuranceValue = value;
                FirePropertyChanged("InsuranceValue");
            }
        }
        decimal insurancePremium = 0;
        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set
            {
                insurancePremium = value;
                FirePropertyChanged("InsurancePremium");
            }
        }
        decimal estimatedAmount = 0;
        public decimal EstimatedAmount
        {
            get { return estimatedAmount; }
            set
            {
                estimatedAmount = value;
                FirePropertyChanged("EstimatedAmount");
            }
        }
        /// <summary>
        /// Null is replaced by a blank CommonMstData.
        /// </summary>
        CommonMstData cashAccount = new CommonMstData();
        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        /// <summary>
        /// Separate from Customer. It has no cascade, and a null assigned here stays null.
        /// </summary>
        CommonMstData party = new CommonMstData();
        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
         decimal addlDiscRate = 0;
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }
        /// <summary>
        /// No notification is raised, so bound views do not see changes.
        /// </summary>
        string pdate = string.Empty;
        public string Pdate
        {
            get { return pdate; }
            set
            {
                pdate = value;
            }
        }
        /// <summary>
        /// Defaults to the moment of construction and is the source of RefBillDateAsString.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        /// <summary>
        /// Changing it recomputes Balance on every body row for the current Branch, Location and
        /// this bin, or zeroes the balances when Branch or Location lacks a positive Id.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        /// <summary>
        /// Free text, not linked to RefBillDate.
        /// </summary>
        string refBillDates = string.Empty;
        public string RefBillDates
        {
            get { return refBillDates; }
            set
            {
                refBillDates = value;
                FirePropertyChanged("RefBillDates");
            }
        }
        /// <summary>
        /// Auto-properties raise no notifications and get no null replacement; VoucherSeries and
        /// VoucherSeriesNo start as null.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        string appointmentDate = string.Empty;

        public string AppointmentDate
        {
            get { return appointmentDate; }
            set
            {
                appointmentDate = value;
                FirePropertyChanged("AppointmentDate");
            }
        }
        string appointmentTime = string.Empty;

        public string AppointmentTime
        {
            get { return appointmentTime; }
            set
            {
                appointmentTime = value;
                FirePropertyChanged("AppointmentTime");
            }
        }
        /// <summary>
        /// Neither this nor PendingId raises a notification.
        /// </summary>
        int pendingType = 0;
        public int PendingType
        {
            get { return pendingType; }
            set
            {
                pendingType = value;
            }
        }
        long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
            }
        }
        bool select = false;
        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }        
        #endregion

        /// <summary>
        /// Leaves _viewModel null. Setting properties whose branches read the view model directly
        /// then needs either no attached handler or a view model.
        /// </summary>
        public AutoServiceReceiptsHeaderData()
        {
        }
        /// <summary>
        /// The view model's _bodyDataSource becomes the row list that header changes reprice,
        /// re-tax, rebalance or reassign.
        /// </summary>
        public AutoServiceReceiptsHeaderData(AutoServiceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no handler attached, both the event and all the follow-up work below are
            // skipped.
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no branch.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before any replacement, so handlers can briefly see null.
                    // For example, when Branch is set to null, the setter stores null and this
                    // line notifies. The Branch branch then assigns a new CommonMstData, whose
                    // setter re-enters this method and notifies again. The inner pass finds Branch
                    // non-null and stops, so handlers receive two Branch notifications.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only one branch of this else-if chain runs per call. The kilometre check
                    // after the chain is a separate if.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "JobcardNo")
                    {
                        if (JobcardNo == null)
                        {
                            JobcardNo = string.Empty;
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        // The blank replacement comes first so the balance lookup below can read
                        // StorageBin.Id.
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                        // Without body rows there are no balances to update.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Both ids must be positive for a lookup; otherwise each row's Balance
                            // is set to zero.
                            if (Branch != null && Location != null && Branch.Id > 0 && Location.Id > 0)
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    // Select is lazy, so the trailing ToList is what makes this
                                    // lambda run over all rows; without it no Balance would be
                                    // written. The resulting list is discarded.
                                    x.Balance = x.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product);
                                    return x;
                                }
                                 ).ToList();
                            else
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.Balance = 0;
                                    return x;
                                }
                                  ).ToList();
                        }

                    }
                    else if (propertyName == "CashAccount")
                    {
                        // Null is replaced by a blank CommonMstData, which raises a second
                        // CashAccount notification, the same as for Branch.
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DocumentStructure")
                    {
                        if (DocumentStructure == null)
                        {
                            DocumentStructure = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // Null is replaced by a blank CommonMstData; the row-count check that
                        // follows reads _viewModel without a null test.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                            }
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Customer")
                    {
                        // Customer is non-null after this point, so the loaders below always run.
                        // After a null assignment they run once in the nested call for the blank
                        // record and again here.
                        if (Customer == null)
                        {
                            Customer = new CommonMstData();
                        }
                        if (Customer != null)
                        {
                            // Balance and credit terms load first, then addresses and registration
                            // info. Each property they set re-enters this method but matches no
                            // branch, so the chain does not go further.
                            AssigningValuesToCustomerFields();
                            SetPartyAddressAndRegistrationInfo();
                        }

                    }
                    else if (propertyName == "Date")
                    {
                        // On a Date change, rows are re-rated only while a price list with a
                        // positive Id is set, and rows whose product Id is not positive are
                        // skipped.
                        if (PriceList != null && PriceList.Id > 0 && _viewModel != null && _viewModel._bodyDataSource != null)
                        {
                            foreach (var docRow in _viewModel._bodyDataSource)
                            {
                                if (docRow.Product.BaseData.Id > 0)
                                {
                                    docRow.SetRateMRPAndDiscRateByChangeOfProductOrUnit();                                    
                                }
                            }
                        }
                        // Tax rates are likewise refreshed only while TaxClass.Id is positive, and
                        // rows without a product are skipped.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel != null && _viewModel._bodyDataSource != null)
                        {
                            foreach (var docRow in _viewModel._bodyDataSource)
                            {
                                if (docRow.Product != null && docRow.Product.BaseData.Id > 0)
                                {
                                    docRow.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                        // Unlike the Date branch, PriceList.Id is not checked here, so clearing
                        // the price list still re-rates each row that has a product.
                        if (PriceList != null && _viewModel != null &&  _viewModel._bodyDataSource != null)
                        {
                            foreach (var docRow in _viewModel._bodyDataSource)
                            {
                                if (docRow.Product.BaseData.Id > 0)
                                {
                                    docRow.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // TaxClass.Id is not checked either, so a blank tax class still refreshes
                        // every row that has a product.
                        if (TaxClass != null && _viewModel!=null )
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                foreach (var docRow in _viewModel._bodyDataSource)
                                {
                                    if (docRow.Product != null && docRow.Product.BaseData.Id > 0)
                                    {
                                        docRow.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "FuelStatus")
                    {
                        if (FuelStatus == null)
                        {
                            FuelStatus = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ServiceExecutive")
                    {
                        if (ServiceExecutive == null)
                        {
                            ServiceExecutive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ServiceExecutive1")
                    {
                        if (ServiceExecutive1 == null)
                        {
                            ServiceExecutive1 = new CommonMstData();
                        }
                        // The option flag is read at each change. When it is off, rows keep their
                        // executives.
                        if (ServiceExecutive1 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                 UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(ServiceExecutive1);           
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive2")
                    {
                        if (ServiceExecutive2 == null)
                        {
                            ServiceExecutive2 = new CommonMstData();
                        }
                        if (ServiceExecutive2 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(ServiceExecutive2);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive3")
                    {
                        if (ServiceExecutive3 == null)
                        {
                            ServiceExecutive3 = new CommonMstData();
                        }
                        if (ServiceExecutive3 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(ServiceExecutive3);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive4")
                    {
                        if (ServiceExecutive4 == null)
                        {
                            ServiceExecutive4 = new CommonMstData();
                        }
                        if (ServiceExecutive4 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(ServiceExecutive4);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive5")
                    {
                        if (ServiceExecutive5 == null)
                        {
                            ServiceExecutive5 = new CommonMstData();
                        }
                        if (ServiceExecutive5 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(ServiceExecutive5);
                            }
                        }
                    }
                    else if (propertyName == "Vehicle")
                    {
                        if (Vehicle == null)
                        {
                            Vehicle = new CommonMstData();
                        }
                        // The vehicle loader also runs for a blank replacement record, with that
                        // record's Id.
                        if (Vehicle != null)
                        {
                            AssigningValuesToVehicleFields();
                        }
                    }
                    else if (propertyName == "VehicleType")
                    {
                        if (VehicleType == null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Manufacturer")
                    {
                        if (Manufacturer == null)
                        {
                            Manufacturer = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Model")
                    {
                        if (Model == null)
                        {
                            Model = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ServiceType")
                    {
                        if (ServiceType == null)
                        {
                            ServiceType = new CommonMstData();
                        }


                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Reads _viewModel directly. For each row with a product, tax rates are
                        // refreshed before SetInclFields runs.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (var docRow in _viewModel._bodyDataSource)
                            {
                                if (docRow.Product != null && docRow.Product.BaseData.Id > 0)
                                {
                                    docRow.SetTaxRates();
                                    docRow.SetInclFields();
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("DaysForNextService"))
                    {
                        // For example, with DaysForNextService set to 90, NextServiceDate becomes
                        // Date plus 90 days. Its setter re-enters this method, and no branch
                        // matches NextServiceDate, so the chain ends there.
                        NextServiceDate = Date.AddDays(DaysForNextService);
                    }
                    // This if is outside the else-if chain, so it is checked on every call, but
                    // only these two names match it.
                    if (propertyName.Equals("NextServiceKms") || propertyName.Equals("AvgKmsPerDay"))
                    {
                        // Convert.ToInt32 rounds to the nearest whole number and sends halves to
                        // the even one: 40.5 gives 40 and 40.6 gives 41. A value outside the int
                        // range throws OverflowException.
                        int avgKms = Convert.ToInt32(AvgKmsPerDay);
                        if (avgKms > 0)
                        {
                            // Integer division drops the remainder. For example, 5000 km at 41 km
                            // a day gives 121, and setting DaysForNextService then moves
                            // NextServiceDate to Date plus 121 days. A negative NextServiceKms
                            // gives a negative day count.
                            DaysForNextService = NextServiceKms / avgKms;
                        }
                    }
                }
            }

        }       
        /// <summary>
        /// Sets cmd as the Executive of each body row whose product category Id equals cmd.GroupId;
        /// rows in other categories keep theirs. When several numbered executives share a group,
        /// the one assigned last wins for those rows. Each row needs
        /// Product.AttributesData.Category set, and _viewModel must be present.
        /// </summary>
        void UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(CommonMstData cmd)
        {
            int group = cmd.GroupId;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (var row in _viewModel._bodyDataSource)
                {
                    if (row.Product.AttributesData.Category.Id == group)
                    {
                        row.Executive = cmd;
                    }
                }

            }
        }
        /// <summary>
        /// Looks up the vehicle by its Id as text. On a null result nothing changes, so fields from
        /// the previously chosen vehicle stay. Customer is assigned last, so the customer cascade
        /// runs after the other vehicle fields are already set.
        /// </summary>
        void AssigningValuesToVehicleFields()
        {
            VehicleData vdata = new ListHelper().GetVehicleVinfoPropetiesBasedOnVehicleId(Vehicle.Id.ToString());
            if (vdata != null)
            {
                VehicleType = vdata.VehicleType;
                EngNo = vdata.EngNo;
                ChassisNo = vdata.ChassisNo;
                Model = vdata.Model;
                Manufacturer = vdata.Manufacturer;
                Customer = vdata.Customer;                
            }
        }        
        /// <summary>
        /// Balance comes from GetAccountBalanceData. Code and JbDescription are read through the
        /// customer field, the same object as Customer. Credit limit, lead days and due days,
        /// stored as PartyCreditDays, are copied only when preferences are found; otherwise the
        /// earlier values remain.
        /// </summary>
        void AssigningValuesToCustomerFields()
        {
            Balance = new MasterPropertiesHelper().GetAccountBalanceData(Customer.Id);
            Code = customer.Code;
            JbDescription = customer.Description;
            AccountPreferencesData accountPreferencesData = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(Customer.Id);
            if (accountPreferencesData != null)
            {
                PartyCreditLimit = accountPreferencesData.CreditLimit;
                PartyLeadDays = accountPreferencesData.LeadDays;
                PartyCreditDays = accountPreferencesData.DueDays;
            }
        }
        /// <summary>
        /// Runs three separate lookups by Customer.Id: primary address, delivery address and
        /// registration info. Each block is skipped when its lookup returns null, and its fields
        /// then keep what an earlier customer left.
        /// </summary>
        void SetPartyAddressAndRegistrationInfo()
        {
            AccountAddressData custData = new MasterPropertiesHelper().GetMstAddressDataByGivenId(Customer.Id);
            if (custData != null)
            {
                // PhoneNo takes OfficeNo. The mobile number goes to MobileNo and PartyMobileNo.
                Address = custData.Address1;
                PhoneNo = custData.OfficeNo;
                Email = custData.Email;

                Code = customer.Code;
                JbDescription = customer.Description;
                MobileNo = custData.MobileNo;
                // Reads customer.Group.Name, so a customer with an address record but no group
                // makes this line throw NullReferenceException.
                PartyGroup = customer.Group.Name;
                Description = customer.Description;
                PartyName = customer.Name;
                PartyAddress1 = custData.Address1;
                PartyAddress2 = custData.Address2;
                PartyAddress3 = custData.Address3;
                PartyCity = custData.City;
                PartyState = custData.State;
                PartyCountry = custData.Country;
                PartyMobileNo = custData.MobileNo;
                PartyAltMobileNo = custData.AltMobileNo;
                PartyPIN = custData.PIN;
                PartyOfficeNo = custData.OfficeNo;
                PartyResidenceNo = custData.ResidenceNo;
                PartyContactPerson = custData.ContactPerson;
                PartyEmail = custData.Email;
                PartyAltEmail = custData.AltEmail;
            }

            // The second lookup fills only the PartySec fields.
            AccountAddressData deliveryaddressDatanData = new MasterPropertiesHelper().GetMstDeliveryAddressDataByGivenId(Customer.Id);
            if (deliveryaddressDatanData != null)
            {
                PartySecAddress1 = deliveryaddressDatanData.Address1;
                PartySecAddress2 = deliveryaddressDatanData.Address2;
                PartySecAddress3 = deliveryaddressDatanData.Address3;
                PartySecCity = deliveryaddressDatanData.City;
                PartySecState = deliveryaddressDatanData.State;
                PartySecCountry = deliveryaddressDatanData.Country;
                PartySecMobileNo = deliveryaddressDatanData.MobileNo;
                PartySecAltMobileNo = deliveryaddressDatanData.AltMobileNo;
                PartySecPIN = deliveryaddressDatanData.PIN;
                PartySecOfficeNo = deliveryaddressDatanData.OfficeNo;
                PartySecResidenceNo = deliveryaddressDatanData.ResidenceNo;
                PartySecContactPerson = deliveryaddressDatanData.ContactPerson;
                PartySecEmail = deliveryaddressDatanData.Email;
                PartySecAltEmail = deliveryaddressDatanData.AltEmail;
            }
            // The third lookup supplies the tax and licence registration numbers.
            AccountRegistrationInfoData infoData = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Customer.Id);
            if (infoData != null)
            {
                PartyPAN = infoData.PAN;
                PartyTIN = infoData.TIN;
                PartyGST = infoData.GST;
                PartyCST = infoData.CST;
                PartyLicenceNo = infoData.LicenceNo;
                PartyCENo = infoData.CENo;
                PartyCEDivision = infoData.CEDivision;
            }
        }
    }

}
