/*
 * Holds the header of an imported auto-service voucher as notifying properties for a bound screen.
 * Most setters store the value and pass the property name to FirePropertyChanged. That method
 * raises the event and then, by name, replaces nulls with empty master-data objects and fills
 * dependent fields: branch details from Branch, party details and credit terms from Customer,
 * vehicle fields and price list from Vehicle, line balances from StorageBin, line executives from
 * the service executives, footer amounts from InsuranceCompanyAmount and the next-service date
 * from the kms inputs. Filled fields go through their own setters, so one change can cascade. The
 * view model given to the constructor is shared state: its invoice lines, footer and price lists
 * are read and changed in place.
 */
using System;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using Newtonsoft.Json;
using TalleTor;
using TalleTor.DataModel;


namespace PrivoLia
{
    /// <summary>
    /// Header of an imported auto-service voucher, bound to the screen through
    /// INotifyPropertyChanged. Setting some properties fills others: Branch, Customer, Vehicle,
    /// StorageBin, the service executives, InsuranceCompanyAmount and the next-service inputs.
    /// These fill-ins run only while a PropertyChanged handler is attached.
    /// </summary>
    public class ImportAutoServiceHeaderData : INotifyPropertyChanged
    {

        /// <summary>
        /// Left null by the parameterless constructor. The StorageBin, service-executive, Vehicle
        /// price-list and InsuranceCompanyAmount updates dereference it, so an instance built that
        /// way must not have those set while subscribed.
        /// </summary>
        ImportAutoServiceViewModel _viewModel;
        /// <summary>
        /// Used for the master-data lookups that fill branch, customer and model fields.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Used where only the data is needed; updates that need the view model cannot run on an
        /// instance built this way.
        /// </summary>
        public ImportAutoServiceHeaderData()
        {
            // Both constructors create the helper, so the Branch and Customer fill-ins, which use
            // only this helper, work on either kind of instance.
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Gives access to the invoice lines, the price lists and the footer totals that some
        /// property changes update.
        /// </summary>
        public ImportAutoServiceHeaderData(ImportAutoServiceViewModel viewModel)
        {
            // Field initializers have already run and wrote the backing fields directly, so no
            // change event or dependent update fires while the object is built; the first fill-in
            // comes with the first setter call after a handler is attached.
            _viewModel = viewModel; _mph = new MasterPropertiesHelper();
        }

        #region VoucherSeries
        /// <summary>
        /// These three are plain auto-properties that raise no change event. Nothing in this class
        /// builds VoucherSeriesNo from VoucherSeries and VoucherNo, so each holds only what a
        /// caller stores.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        #endregion

        #region JobcardTransId
        /// <summary>
        /// Zero until a caller sets it; none of the fill-ins in this class write it.
        /// </summary>
        private long jobcardTransId = 0;
        public long JobcardTransId
        {
            get
            {
                return jobcardTransId;
            }

            set
            {
                jobcardTransId = value;
                // The string passed must equal the property name exactly, because bindings and the
                // name tests in FirePropertyChanged compare it as is; this name has no test there,
                // so only the event is raised.
                FirePropertyChanged("JobcardTransId");
            }

        }
        #endregion

        #region Reason
        /// <summary>
        /// Starts as an empty object rather than null, so a binding that reads Reason.Id or
        /// Reason.Name has something to read before a reason is chosen.
        /// </summary>
        private CommonMstData reason = new CommonMstData();
        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }
        #endregion

        #region Inclusive
        private bool inclusive = false;
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                // Stored as given; the name reaches FirePropertyChanged but no other field changes
                // with it.
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        #endregion

        #region LastVNo
        private string lastVNo = string.Empty;
        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        #endregion

        #region ClaimVNo
        /// <summary>
        /// A plain text field with no link to LastVNo or the voucher number fields; its event has
        /// no dependent update.
        /// </summary>
        private string claimVno = string.Empty;
        public string ClaimVNo
        {

            get { return claimVno; }
            set
            {
                claimVno = value;
                FirePropertyChanged("ClaimVNo");
            }
        }
        #endregion

        #region Date
        /// <summary>
        /// Starts at the current date and time. NextServiceDate is counted from this value, time of
        /// day included.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// DateAsString, DateAsyyyyMMdd, DateAsddMMyyyy and DateAsMMddyyyy all read the field on
        /// each get, so they follow this value without holding copies of their own.
        /// </summary>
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
        /// Computed on each read and never announced: when Date changes only "Date" is raised, so a
        /// binding to this string hears nothing unless it rereads for another reason.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                // The hyphens are literal in this custom format, unlike '/', so the separator
                // stays a hyphen under every culture; month and day are padded to two digits.
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                // Day first, then month, then year, padded as in DateAsyyyyMMdd; only the order of
                // the parts differs.
                return date.ToString("dd-MM-yyyy");
            }
        }

        public string DateAsMMddyyyy
        {
            get
            {
                // Month first; for the same date, DateAsddMMyyyy swaps the first two parts, so the
                // two strings read the same only when day and month are equal.
                return date.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Same format as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }
        #endregion
        #region InsuranceDueDate
        /// <summary>
        /// Starts at the session's default date, which stands for a due date that has not been set.
        /// </summary>
        private DateTime insuranceDueDate = LoginUserSession._defaultDate;
        /// <summary>
        /// Like NextServiceDate it starts at the session default, but none of the fill-ins set it,
        /// so it keeps that default until a caller assigns a date.
        /// </summary>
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
                // Unlike NextServiceDateForPrinting, this does not blank the session default, so
                // an unset due date comes out as the text of that default date.
                return insuranceDueDate.ToString("yyyy-MM-dd");
            }
        }
        #endregion
        #region BranchData
        #region Branch
        /// <summary>
        /// Starts empty, so Branch.Id can be read before a branch is chosen; the branch lookups run
        /// only on a later set.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Voucher-wise branch-selected, branch-info will be fetched from branch object 
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                // This event is what sets off the address, registration and bank lookups by
                // Branch.Id; the initializer writes the field alone and so fills nothing.
                FirePropertyChanged("Branch");
            }
        }
        #endregion

        #region BranchAddressInfo
        #region BranchAddress1
        /// <summary>
        /// This and the other branch address fields are overwritten by SetBranchAddressData on each
        /// Branch change while subscribed, so a value set by hand lasts only until the next branch
        /// is picked.
        /// </summary>
        private string branchAddress1 = string.Empty;
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanged("BranchAddress1");
            }
        }
        #endregion

        #region BranchAddress2
        private string branchAddress2 = string.Empty;
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanged("BranchAddress2");
            }
        }
        #endregion

        #region BranchAddress3
        private string branchAddress3 = string.Empty;
        public string BranchAddress3
        {
            get { return branchAddress3; }
            set
            {
                branchAddress3 = value;
                FirePropertyChanged("BranchAddress3");
            }
        }
        #endregion

        #region BranchCity
        private string branchCity = string.Empty;
        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanged("BranchCity");
            }
        }
        #endregion

        #region BranchState
        private string branchState = string.Empty;
        public string BranchState
        {
            get { return branchState; }
            set
            {
                branchState = value;
                FirePropertyChanged("BranchState");
            }
        }
        #endregion

        #region BranchCountry
        private string branchCountry = string.Empty;
        public string BranchCountry
        {
            get { return branchCountry; }
            set
            {
                branchCountry = value;
                FirePropertyChanged("BranchCountry");
            }
        }
        #endregion

        #region BranchMobile
        private string branchMobileNo = string.Empty;
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanged("BranchMobileNo");
            }
        }
        #endregion

        #region BranchAltMobile
        private string branchAltMobileNo = string.Empty;
        public string BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanged("BranchAltMobileNo");
            }
        }
        #endregion

        #region BranchPIN
        private string branchPIN = string.Empty;
        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanged("BranchPIN");
            }
        }
        #endregion

        #region BranchOffice
        private string branchOfficeNo = string.Empty;
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanged("BranchOfficeNo");
            }
        }
        #endregion

        #region BranchResidence
        private string branchResidenceNo = string.Empty;
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanged("BranchResidenceNo");
            }
        }
        #endregion

        #region BranchContactPerson
        private string branchContactPerson = string.Empty;
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanged("BranchContactPerson");
            }
        }
        #endregion

        #region BranchEmail
        private string branchEmail = string.Empty;
        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanged("BranchEmail");
            }
        }
        #endregion

        #region BranchAltEmail
        private string branchAltEmail = string.Empty;
        public string BranchAltEmail
        {
            get { return branchAltEmail; }
            set
            {
                branchAltEmail = value;
                FirePropertyChanged("BranchAltEmail");
            }
        }
        #endregion


        #endregion

        #region BranchRegistartionInfo
        #region BranchPAN
        /// <summary>
        /// The branch registration fields are overwritten from the branch's registration record on
        /// each Branch change, the same way as the address fields.
        /// </summary>
        private string branchPAN = string.Empty;
        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanged("BranchPAN");
            }
        }
        #endregion

        #region BranchTIN
        private string branchTIN = string.Empty;
        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanged("BranchTIN");
            }
        }
        #endregion

        #region BranchGST
        private string branchGST = string.Empty;
        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanged("BranchGST");
            }
        }
        #endregion

        #region BranchCST
        private string branchCST = string.Empty;
        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanged("BranchCST");
            }
        }
        #endregion

        #region BranchLicenceNo
        private string branchLicenceNo = string.Empty;
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanged("BranchLicenceNo");
            }
        }
        #endregion

        #region BranchCENo
        private string branchCENo = string.Empty;
        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanged("BranchCENo");
            }
        }
        #endregion

        #region BranchCEDivision
        private string branchCEDivision = string.Empty;
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanged("BranchCEDivision");
            }
        }
        #endregion


        #endregion

        #region BranchBankInfo
        #region BranchAccountNo1
        /// <summary>
        /// The nine bank fields come from one bank-info record per branch: three accounts, each
        /// with a number, a bank name and details. All of them are overwritten on each Branch
        /// change.
        /// </summary>
        private string branchAccountNo1 = string.Empty;
        public string BranchAccountNo1
        {
            get { return branchAccountNo1; }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanged("BranchAccountNo1");
            }
        }
        #endregion

        #region BranchBankName1
        private string branchBankName1 = string.Empty;
        public string BranchBankName1
        {
            get { return branchBankName1; }
            set
            {
                branchBankName1 = value;
                FirePropertyChanged("BranchBankName1");
            }
        }
        #endregion

        #region BranchDetails1
        private string branchDetails1 = string.Empty;
        public string BranchDetails1
        {
            get { return branchDetails1; }
            set
            {
                branchDetails1 = value;
                FirePropertyChanged("BranchDetails1");
            }
        }
        #endregion



        #region BranchAccountNo2
        private string branchAccountNo2 = string.Empty;
        public string BranchAccountNo2
        {
            get { return branchAccountNo2; }
            set
            {
                branchAccountNo2 = value;
                FirePropertyChanged("BranchAccountNo2");
            }
        }
        #endregion

        #region BranchBankName2
        private string branchBankName2 = string.Empty;
        public string BranchBankName2
        {
            get { return branchBankName2; }
            set
            {
                branchBankName2 = value;
                FirePropertyChanged("BranchBankName2");
            }
        }
        #endregion

        #region BranchDetails2
        private string branchDetails2 = string.Empty;
        public string BranchDetails2
        {
            get { return branchDetails2; }
            set
            {
                branchDetails2 = value;
                FirePropertyChanged("BranchDetails2");
            }
        }
        #endregion



        #region BranchAccountNo3
        private string branchAccountNo3 = string.Empty;
        public string BranchAccountNo3
        {
            get { return branchAccountNo3; }
            set
            {
                branchAccountNo3 = value;
                FirePropertyChanged("BranchAccountNo3");
            }
        }
        #endregion

        #region BranchBankName3
        private string branchBankName3 = string.Empty;
        public string BranchBankName3
        {
            get { return branchBankName3; }
            set
            {
                branchBankName3 = value;
                FirePropertyChanged("BranchBankName3");
            }
        }
        #endregion

        #region BranchDetails3
        private string branchDetails3 = string.Empty;
        public string BranchDetails3
        {
            get { return branchDetails3; }
            set
            {
                branchDetails3 = value;
                FirePropertyChanged("BranchDetails3");
            }
        }
        #endregion


        #endregion
        #endregion
        #region Location
        /// <summary>
        /// Location.Id is one of the four keys of the line balance lookup that a StorageBin change
        /// runs; a Location Id of zero or less sends every line's balance to 0 there.
        /// </summary>
        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        #endregion

        #region ContraAccount
        /// <summary>
        /// While subscribed, FirePropertyChanged replaces a null assigned here with an empty
        /// object, as it does for most master-data properties in this class.
        /// </summary>
        private CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        #endregion

        #region LabourContraAccount
        /// <summary>
        /// Set separately from ContraAccount; neither one fills the other.
        /// </summary>
        private CommonMstData labourContraAccount = new CommonMstData();
        public CommonMstData LabourContraAccount
        {
            get { return labourContraAccount; }
            set
            {
                labourContraAccount = value;
                FirePropertyChanged("LabourContraAccount");
            }
        }
        #endregion

        #region VoucherType
        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        #endregion

        #region Executive
        /// <summary>
        /// This header executive is not used when invoice lines get executives; that step uses
        /// ServiceExecutive through ServiceExecutive5 only.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        #endregion

        #region TaxClass
        /// <summary>
        /// A null assigned while subscribed becomes an empty object; no line or footer value
        /// changes with it.
        /// </summary>
        private CommonMstData taxclass = new CommonMstData();
        public CommonMstData TaxClass
        {
            get { return taxclass; }
            set
            {
                taxclass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        #endregion
        #region Transporter
        private CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }
        #endregion

        #region PriceList
        /// <summary>
        /// Besides direct assignment, the Vehicle fill-in writes this when the model-wise price
        /// list option is on, which overrides a price list chosen before the vehicle.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        #endregion

        #region ServiceExecutive
        /// <summary>
        /// Its own ParentId is never compared; it is only handed to lines that no numbered
        /// executive claims.
        /// </summary>
        private CommonMstData serviceExecutive = new CommonMstData();
        public CommonMstData ServiceExecutive
        {
            get { return serviceExecutive; }
            set
            {
                serviceExecutive = value;
                FirePropertyChanged("ServiceExecutive");
            }
        }
        #endregion
        #region ServiceExecutive1
        /// <summary>
        /// ServiceExecutive1 to ServiceExecutive5 each stand for one product category through their
        /// ParentId, and invoice lines are matched against them by that value.
        /// </summary>
        private CommonMstData serviceExecutive1 = new CommonMstData();
        public CommonMstData ServiceExecutive1
        {
            get { return serviceExecutive1; }
            set
            {
                serviceExecutive1 = value;
                FirePropertyChanged("ServiceExecutive1");
            }
        }
        #endregion
        #region ServiceExecutive2
        private CommonMstData serviceExecutive2 = new CommonMstData();
        public CommonMstData ServiceExecutive2
        {
            get { return serviceExecutive2; }
            set
            {
                serviceExecutive2 = value;
                FirePropertyChanged("ServiceExecutive2");
            }
        }
        #endregion

        #region ServiceExecutive3
        private CommonMstData serviceExecutive3 = new CommonMstData();
        public CommonMstData ServiceExecutive3
        {
            get { return serviceExecutive3; }
            set
            {
                serviceExecutive3 = value;
                FirePropertyChanged("ServiceExecutive3");
            }
        }
        #endregion
        #region ServiceExecutive4
        private CommonMstData serviceExecutive4 = new CommonMstData();
        public CommonMstData ServiceExecutive4
        {
            get { return serviceExecutive4; }
            set
            {
                serviceExecutive4 = value;
                FirePropertyChanged("ServiceExecutive4");
            }
        }
        #endregion
        #region ServiceExecutive5
        private CommonMstData serviceExecutive5 = new CommonMstData();
        public CommonMstData ServiceExecutive5
        {
            get { return serviceExecutive5; }
            set
            {
                serviceExecutive5 = value;
                FirePropertyChanged("ServiceExecutive5");
            }
        }
        #endregion

        #region RefBillNo
        /// <summary>
        /// Free text; nothing in this class checks it against RefBillDate or RefBillDates.
        /// </summary>
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        #endregion
        #region Pdate
        /// <summary>
        /// Unlike most properties here, setting this raises no change event, so bound views are not
        /// told.
        /// </summary>
        private string pdate = string.Empty;
        public string Pdate
        {
            get { return pdate; }
            set
            {
                pdate = value;
            }
        }

        #endregion

        #region RefBillDate
        /// <summary>
        /// Starts at the moment of construction, like Date, but the two are separate fields and
        /// neither follows the other.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        /// <summary>
        /// Same hyphenated year-month-day form as DateAsString. It reads refBillDate on each get
        /// and is never announced on its own.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        #endregion

        #region RefBillDates
        /// <summary>
        /// A text field kept apart from RefBillDate; setting one leaves the other unchanged.
        /// </summary>
        string refBillDates = string.Empty;
        public string RefBillDates
        {
            get
            {
                return refBillDates;
            }
            set
            {
                refBillDates = value;
                FirePropertyChanged("RefBillDates");
            }
        }
        #endregion

        #region JobcardNo
        private string jobcardNo = string.Empty;
        public string JobcardNo
        {
            get { return jobcardNo; }
            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }
        #endregion
        #region Vehicle
        /// <summary>
        /// Each assignment reruns the vehicle lookup and the customer lookups behind it, even when
        /// the same vehicle is assigned again, because the setter does not compare old and new
        /// values.
        /// </summary>
        private CommonMstData vehicle = new CommonMstData();
        public CommonMstData Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        #endregion

        #region RegNo
        /// <summary>
        /// The vehicle lookup does not write RegNo, so it keeps whatever the caller set when a
        /// vehicle is chosen.
        /// </summary>
        private string regNo = string.Empty;
        public string RegNo
        {
            get { return regNo; }
            set
            {
                regNo = value;
                FirePropertyChanged("RegNo");
            }
        }
        #endregion

        #region Manufacturer
        /// <summary>
        /// Overwritten from the vehicle record when Vehicle changes and a record comes back.
        /// </summary>
        private CommonMstData manufacturer = new CommonMstData();
        public CommonMstData Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                FirePropertyChanged("Manufacturer");
            }
        }
        #endregion

        #region Model
        /// <summary>
        /// Model.Id is the key for the model-wise price list, but setting Model directly picks no
        /// price list; only the Vehicle fill-in does that.
        /// </summary>
        private CommonMstData model = new CommonMstData();
        public CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }
        #endregion

        #region VehicleType
        private CommonMstData vehicleType = new CommonMstData();
        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set
            {
                vehicleType = value;
                FirePropertyChanged("VehicleType");
            }
        }
        #endregion

        #region EngNo
        /// <summary>
        /// Engine and chassis numbers are copied from the vehicle record on a Vehicle change and
        /// can be edited freely between changes.
        /// </summary>
        private string engNo = string.Empty;
        public string EngNo
        {
            get { return engNo; }
            set
            {
                engNo = value;
                FirePropertyChanged("EngNo");
            }
        }
        #endregion

        #region ChassisNo
        private string chassisNo = string.Empty;
        public string ChassisNo
        {
            get { return chassisNo; }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }
        #endregion

        #region NextServiceKms
        /// <summary>
        /// Together with AvgKmsPerDay, this sets DaysForNextService: whole kms divided by the
        /// rounded daily rate.
        /// </summary>
        private int nextServiceKms = 0;
        public int NextServiceKms
        {
            get { return nextServiceKms; }
            set
            {
                // With AvgKmsPerDay 45.6, which rounds to 46, setting this to 10000 gives 217
                // days, since 10000 divided by 46 is 217 with 18 left over.
                nextServiceKms = value;
                FirePropertyChanged("NextServiceKms");
            }
        }
        #endregion

        #region CurrentKms
        /// <summary>
        /// CurrentKms takes no part in the next-service calculation, which uses only NextServiceKms
        /// and AvgKmsPerDay.
        /// </summary>
        private decimal currentKms = 0;
        public decimal CurrentKms
        {
            get { return currentKms; }
            set
            {
                currentKms = value;
                FirePropertyChanged("CurrentKms");
            }
        }
        #endregion

        #region AvgKmsPerDay
        /// <summary>
        /// Rounded to a whole number before the division; a rate below 0.5 leaves
        /// DaysForNextService unchanged.
        /// </summary>
        private decimal avgKmsPerDay = 0;
        public decimal AvgKmsPerDay
        {
            get { return avgKmsPerDay; }
            set
            {
                // The division uses the new rate at once: with NextServiceKms 3000, changing this
                // from 40 to 60 moves DaysForNextService from 75 to 50, and NextServiceDate moves
                // with it.
                avgKmsPerDay = value;
                FirePropertyChanged("AvgKmsPerDay");
            }
        }
        #endregion

        #region DaysForNextService
        /// <summary>
        /// Setting this always recomputes NextServiceDate from Date, whether the value comes from
        /// the user or from the kms calculation.
        /// </summary>
        private int daysForNextService = 0;
        public int DaysForNextService
        {
            get { return daysForNextService; }
            set
            {
                // The field is written before the event, so the NextServiceDate step inside
                // FirePropertyChanged reads the new day count from daysForNextService.
                daysForNextService = value;
                FirePropertyChanged("DaysForNextService");
            }
        }
        #endregion

        #region ServiceType
        private CommonMstData serviceType = new CommonMstData();
        public CommonMstData ServiceType
        {
            get { return serviceType; }
            set
            {
                serviceType = value;
                FirePropertyChanged("ServiceType");
            }
        }
        #endregion

        #region CouponNo
        private string couponNo = string.Empty;
        public string CouponNo
        {
            get { return couponNo; }
            set
            {
                couponNo = value;
                FirePropertyChanged("CouponNo");
            }
        }
        #endregion
        #region Mileage
        /// <summary>
        /// Mileage is text and separate from the numeric kms fields; nothing here parses it or
        /// feeds it into the next-service calculation.
        /// </summary>
        private string mileage = string.Empty;
        public string Mileage
        {
            get { return mileage; }
            set
            {
                mileage = value;
                FirePropertyChanged("Mileage");
            }
        }
        #endregion

        #region FuelStatus
        private CommonMstData fuelStatus = new CommonMstData();
        public CommonMstData FuelStatus
        {
            get { return fuelStatus; }
            set
            {
                fuelStatus = value;
                FirePropertyChanged("FuelStatus");
            }
        }
        #endregion
        #region Remarks
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }

        }
        #endregion

        #region VATAccount
        /// <summary>
        /// Typed as PartyMstData, not CommonMstData; its null replacement in FirePropertyChanged
        /// builds the same type. RoundoffAccount below follows the same pattern.
        /// </summary>
        private PartyMstData vatAccount = new PartyMstData();
        public PartyMstData VATAccount
        {
            get { return vatAccount; }
            set
            {
                vatAccount = value;
                FirePropertyChanged("VATAccount");
            }
        }
        #endregion
        #region RoundoffAccount
        private PartyMstData roundoffAccount = new PartyMstData();
        public PartyMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");
            }
        }
        #endregion

        #region Customer
        /// <summary>
        /// Starts empty. The customer fill-in reads Id, Name, Code, Description and Group from this
        /// object.
        /// </summary>
        private CommonMstData customer = new CommonMstData();
        /// <summary>
        /// Voucher wise customer selection, party info will of customer object
        /// </summary>
        public CommonMstData Customer
        {
            get { return customer; }
            set
            {
                // Raising "Customer" runs the preferences, balance, address and registration
                // lookups, even when the same customer is assigned again.
                customer = value;
                FirePropertyChanged("Customer");
            }
        }
        #endregion

        #region PartyName
        /// <summary>
        /// Overwritten on each Customer change, so a name typed here lasts only until the next
        /// customer is picked.
        /// </summary>
        private string partyName = string.Empty;
        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }
        #endregion

        #region PartyAddressInfo

        #region PartyAddress1
        /// <summary>
        /// The party address fields hold the customer's primary address and are overwritten on each
        /// Customer change.
        /// </summary>
        private string partyAddress1 = string.Empty;
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }
        #endregion

        #region PartyAddress2
        private string partyAddress2 = string.Empty;
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }
        #endregion

        #region PartyAddress3
        private string partyAddress3 = string.Empty;
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }
        #endregion

        #region PartyCity
        private string partyCity = string.Empty;
        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }
        #endregion

        #region PartyState
        private string partyState = string.Empty;
        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanged("PartyState");
            }
        }
        #endregion

        #region PartyCountry
        private string partyCountry = string.Empty;
        public string PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanged("PartyCountry");
            }
        }
        #endregion

        #region PartyMobile
        /// <summary>
        /// PartyMobileNo and MobileNo receive the same number from the primary address.
        /// </summary>
        private string partyMobileNo = string.Empty;
        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }
        #endregion

        #region PartyAltMobile
        private string partyAltMobileNo = string.Empty;
        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanged("PartyAltMobileNo");
            }
        }
        #endregion

        #region PartyPIN
        private string partyPIN = string.Empty;
        public string PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }
        #endregion

        #region PartyOffice
        /// <summary>
        /// PartyOfficeNo and PhoneNo receive the same office number from the primary address.
        /// </summary>
        private string partyOfficeNo = string.Empty;
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }
        #endregion

        #region PartyResidence
        private string partyResidenceNo = string.Empty;
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }
        #endregion

        #region PartyContactPerson
        private string partyContactPerson = string.Empty;
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }
        #endregion

        #region PartyEmail
        private string partyEmail = string.Empty;
        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }
        #endregion

        #region PartyAltEmail
        private string partyAltEmail = string.Empty;
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanged("PartyAltEmail");
            }
        }
        #endregion
        #endregion

        #region PartySecondaryAddressInfo

        #region PartySecAddress1
        /// <summary>
        /// The secondary fields come from a separate delivery-address lookup, so they can differ
        /// from the primary party fields; when the delivery record repeats the primary one, both
        /// sets match.
        /// </summary>
        private string partySecAddress1 = string.Empty;
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanged("PartySecAddress1");
            }
        }

        #endregion

        #region PartySecAddress2
        private string partySecAddress2 = string.Empty;
        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanged("PartySecAddress2");
            }
        }
        #endregion

        #region PartySecAddress3
        private string partySecAddress3 = string.Empty;
        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanged("PartySecAddress3");
            }
        }
        #endregion

        #region PartySecCity
        private string partySecCity = string.Empty;
        public string PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanged("PartySecCity");
            }
        }
        #endregion

        #region PartySecState
        private string partySecState = string.Empty;
        public string PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanged("PartySecState");
            }
        }
        #endregion

        #region PartySecCountry
        private string partySecCountry = string.Empty;
        public string PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanged("PartySecCountry");
            }
        }
        #endregion

        #region PartySecMobile
        private string partySecMobileNo = string.Empty;
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanged("PartySecMobileNo");
            }
        }
        #endregion

        #region PartySecAltMobile
        private string partySecAltMobileNo = string.Empty;
        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanged("PartySecAltMobileNo");
            }
        }
        #endregion

        #region PartySecPIN
        private string partySecPIN = string.Empty;
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanged("PartySecPIN");
            }
        }
        #endregion

        #region PartySecOffice
        private string partySecOfficeNo = string.Empty;
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanged("PartySecOfficeNo");
            }
        }
        #endregion

        #region PartySecResidence
        private string partySecResidenceNo = string.Empty;
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanged("PartySecResidenceNo");
            }
        }
        #endregion

        #region PartySecContactPerson
        private string partySecContactPerson = string.Empty;
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanged("PartySecContactPerson");
            }
        }
        #endregion

        #region PartySecEmail
        private string partySecEmail = string.Empty;
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanged("PartySecEmail");
            }
        }
        #endregion

        #region PartySecAltEmail
        private string partySecAltEmail = string.Empty;
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanged("PartySecAltEmail");
            }
        }
        #endregion
        #endregion

        #region PartyRegistrationInfo

        #region PartyPAN
        /// <summary>
        /// The party registration fields are overwritten from the customer's registration record on
        /// each Customer change.
        /// </summary>
        private string partyPAN = string.Empty;
        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }
        #endregion

        #region PartyTIN
        private string partyTIN = string.Empty;
        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }
        #endregion

        #region PartyGST
        private string partyGST = string.Empty;
        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }
        #endregion

        #region PartyCST
        private string partyCST = string.Empty;
        public string PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }
        #endregion

        #region PartyLicenceNo
        private string partyLicenceNo = string.Empty;
        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }
        #endregion

        #region PartyCENo
        private string partyCENo = string.Empty;
        public string PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }
        #endregion

        #region PartyCEDivision
        private string partyCEDivision = string.Empty;
        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }
        #endregion


        #endregion

        #region PartyGroup
        /// <summary>
        /// Holds the name of the customer's group, copied during the customer fill-in.
        /// </summary>
        private string partyGroup = string.Empty;
        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }
        #endregion

        #region Balance
        /// <summary>
        /// Filled from the customer's account balance when Customer changes; PartyBalance gets the
        /// same value.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        #endregion

        #region Address
        /// <summary>
        /// A short contact field shown beside the customer; it and PartyAddress1 get the same text
        /// on a customer change.
        /// </summary>
        private string address = string.Empty;
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                FirePropertyChanged("Address");
            }
        }
        #endregion

        #region MobileNo
        private string mobileNo = string.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        #endregion

        #region Code
        /// <summary>
        /// Takes the customer's Code on each Customer change.
        /// </summary>
        private string code = string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        #endregion
        #region jobdescription
        /// <summary>
        /// Takes the customer's Description on each Customer change; the separate Description
        /// property is left untouched.
        /// </summary>
        private string jbDescription = string.Empty;
        public string JbDescription
        {
            get { return jbDescription; }
            set
            {
                jbDescription = value;
                FirePropertyChanged("JbDescription");
            }
        }
        #endregion
        #region PhoneNo
        private string phoneNo = string.Empty;
        public string PhoneNo
        {
            get { return phoneNo; }
            set
            {
                phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }
        #endregion
        #region Email
        /// <summary>
        /// Email and PartyEmail get the same primary-address email.
        /// </summary>
        private string email = string.Empty;
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        #endregion

        #region DeliveryDate
        /// <summary>
        /// Starts at construction time; none of the fill-ins set it.
        /// </summary>
        private DateTime deliveryDate = DateTime.Now;
        /// <summary>
        /// Voucher wise delivery date
        /// </summary>
        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }

        /// <summary>
        /// Computed from deliveryDate on each read. Only "DeliveryDate" is raised, so bindings to
        /// this string are not told of a change.
        /// </summary>
        public string DeliveryDateAsyyyyMMdd
        {
            get
            {
                return deliveryDate.ToString("yyyy-MM-dd");
            }
        }

        public string DeliveryDateAsddMMyyyy
        {
            get
            {
                return deliveryDate.ToString("dd-MM-yyyy");
            }
        }
        #endregion
        #region Delivery Date
        /// <summary>
        /// Text kept apart from DeliveryDate; neither updates the other.
        /// </summary>
        string delDate = string.Empty;
        public string DelDate
        {
            get
            {
                return delDate;
            }
            set
            {
                delDate = value;
                FirePropertyChanged("DelDate");
            }
        }
        #endregion
        #region Delivery Time
        /// <summary>
        /// Text only; no time of day is copied here from DeliveryDate.
        /// </summary>
        string deliveryTime = string.Empty;
        public string DeliveryTime
        {
            get
            {
                return deliveryTime;
            }
            set
            {
                deliveryTime = value;
                FirePropertyChanged("DeliveryTime");
            }
        }
        #endregion

        #region Barcode
        private string barcode = string.Empty;
        public string Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        #endregion

        #region Appointments
        /// <summary>
        /// Appointments, TodayCount and AppointmentCancel are counters that this class never
        /// changes itself; of the three, only Appointments and AppointmentCancel announce a change.
        /// </summary>
        private int appointments = 0;
        public int Appointments
        {
            get
            {
                return appointments;
            }
            set
            {
                appointments = value;
                FirePropertyChanged("Appointments");
            }
        }
        #endregion

        #region TodayCount
        /// <summary>
        /// Setting this raises no change event.
        /// </summary>
        private int todayCount = 0;
        public int TodayCount
        {
            get
            {
                return todayCount;
            }
            set
            {
                todayCount = value;
            }
        }
        #endregion

        #region AppointmentCancel
        private int appointmentCancel = 0;
        public int AppointmentCancel
        {
            get
            {
                return appointmentCancel;
            }
            set
            {
                appointmentCancel = value;
                FirePropertyChanged("AppointmentCancel");
            }
        }
        #endregion

        #region BaseTransId
        private long baseTransId = 0;
        public long BaseTransId
        {

            get { return baseTransId; }
            set
            {
                baseTransId = value;
                FirePropertyChanged("BaseTransId");
            }
        }
        #endregion
        #region Currency
        /// <summary>
        /// No test in FirePropertyChanged handles "Currency", so unlike most master-data properties
        /// here, a null assigned to it stays null.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }
        #endregion
        #region NextServiceDate
        /// <summary>
        /// The session default date marks a next-service date that has not been set;
        /// NextServiceDateForPrinting treats it as blank.
        /// </summary>
        DateTime nextServiceDate = LoginUserSession._defaultDate;

        /// <summary>
        /// Next-service date with respect to jobcard invoice-date and next-service-days 
        /// </summary>
        public DateTime NextServiceDate
        {
            get
            {
                return nextServiceDate;
            }
            set
            {
                // Callers can write this directly, and the DaysForNextService update writes it
                // too; a direct value lasts until the day count or the kms inputs change again.
                nextServiceDate = value;
                FirePropertyChanged("NextServiceDate");
            }
        }

        /// <summary>
        /// Prints the session default date as an ordinary date; NextServiceDateForPrinting is the
        /// form that shows an unset date as blank.
        /// </summary>
        public string NextServiceDateAsyyyyMMdd
        {
            get
            {
                return nextServiceDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Prints an empty string while the date is still the session default, so that value never
        /// reaches a printout.
        /// </summary>
        public string NextServiceDateForPrinting
        {
            get
            {
                // The comparison is exact: a date that differs from the default only in its time
                // of day still prints.
                if (nextServiceDate == LoginUserSession._defaultDate)
                    return string.Empty;
                else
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

        #endregion

        #region Advance
        /// <summary>
        /// The insurance calculation does not read this header Advance; it takes the advance from
        /// the footer data instead.
        /// </summary>
        private decimal advance = 0;
        public decimal Advance
        {
            get { return advance; }
            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
        }
        #endregion

        #region JobcardHeaderGridViewInfor

        #region Appointment
        /// <summary>
        /// Appointment date and time are text fields, not DateTime, so no format is applied here.
        /// </summary>
        string appointmentDate = string.Empty;
        public string AppointmentDate
        {
            get
            {
                return appointmentDate;
            }
            set
            {
                appointmentDate = value;
                FirePropertyChanged("AppointmentDate");
            }
        }
        #endregion

        #region AppointmentTime
        string appointmentTime = string.Empty;
        public string AppointmentTime
        {
            get
            {
                return appointmentTime;
            }
            set
            {
                appointmentTime = value;
                FirePropertyChanged("AppointmentTime");
            }
        }
        #endregion

        #region InvoicePendingDetail
        /// <summary>
        /// Setting this raises no change event.
        /// </summary>
        int pendingType = 0;
        public int PendingType
        {
            get
            {
                return pendingType;
            }
            set
            {
                pendingType = value;
            }
        }
        #endregion

        #region PendingId
        /// <summary>
        /// Setting this raises no change event.
        /// </summary>
        long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
            }
        }
        #endregion

        #region Select
        /// <summary>
        /// A selection flag that raises its own event and sets off nothing else.
        /// </summary>
        private bool select = false;
        public bool Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        #endregion
        #endregion

        #region FuelDetails
        #region Group
        /// <summary>
        /// A separate text field; the customer fill-in writes the group name to PartyGroup, not
        /// here.
        /// </summary>
        private string group = string.Empty;
        public string Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        #endregion

        #region Description
        /// <summary>
        /// The customer fill-in writes the customer's description to JbDescription, so this field
        /// keeps only what a caller sets.
        /// </summary>
        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        #endregion

        #region PartyCreditLimit
        /// <summary>
        /// Credit limit, credit days and lead days come from the customer's account preferences on
        /// each Customer change.
        /// </summary>
        private decimal partyCreditLimit = 0;
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanged("PartyCreditLimit");
            }
        }
        #endregion

        #region PartyCreditDays
        private int partyCreditDays = 0;
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set
            {
                partyCreditDays = value;
                FirePropertyChanged("PartyCreditDays");
            }
        }
        #endregion

        #region PartyLeadDays
        private int partyLeadDays = 0;
        public int PartyLeadDays
        {
            get
            {
                return partyLeadDays;
            }
            set
            {
                partyLeadDays = value;
                FirePropertyChanged("PartyLeadDays");
            }
        }
        #endregion

        #region PartyBalance
        /// <summary>
        /// Copied from Balance on a customer change.
        /// </summary>
        private decimal partyBalance = 0;
        public decimal PartyBalance
        {
            get
            {
                return partyBalance;
            }
            set
            {
                partyBalance = value;
                FirePropertyChanged("PartyBalance");
            }
        }
        #endregion
        #endregion

        #region ConsigneeInformation
        #region Broker
        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }
        #endregion

        #region Waybill
        private string wayBill = string.Empty;
        public string Waybill
        {
            get { return wayBill; }
            set
            {
                wayBill = value;
                FirePropertyChanged("WayBill");
            }
        }
        #endregion

        #region Driver
        /// <summary>
        /// The same store-then-announce pattern, written on one line.
        /// </summary>
        private string driver = string.Empty;
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanged("Driver"); } }
        #endregion
        #endregion

        #region Insurance
        #region DocumentStructure
        private CommonMstData documentStructure = new CommonMstData();
        public CommonMstData DocumentStructure
        {
            get
            {
                return documentStructure;
            }
            set
            {
                documentStructure = value;
                FirePropertyChanged("DocumentStructure");
            }
        }
        #endregion

        #region InsuranceType
        private string insuranceType = string.Empty;
        public string InsuranceType
        {
            get { return insuranceType; }
            set
            {
                insuranceType = value;
                FirePropertyChanged("InsuranceType");
            }
        }
        #endregion

        #region InsuranceCompany
        /// <summary>
        /// The insurer's name as text; the insurer's account is held apart in
        /// InsuranceCompanyAccount, and neither fills the other.
        /// </summary>
        private string insuranceCompany = string.Empty;
        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set
            {
                insuranceCompany = value;
                FirePropertyChanged("InsuranceCompany");
            }
        }
        #endregion

        #region InsurancePolicyNo
        private string insurancePolicyNo = string.Empty;
        public string InsurancePolicyNo
        {
            get { return insurancePolicyNo; }
            set
            {
                insurancePolicyNo = value;
                FirePropertyChanged("InsurancePolicyNo");
            }
        }
        #endregion

        #region InsuranceInfo1
        private string insuranceInfo1 = string.Empty;
        public string InsuranceInfo1
        {
            get { return insuranceInfo1; }
            set
            {
                insuranceInfo1 = value;
                FirePropertyChanged("InsuranceInfo1");
            }
        }
        #endregion

        #region InsuranceInfo2
        private string insuranceInfo2 = string.Empty;
        public string InsuranceInfo2
        {
            get { return insuranceInfo2; }
            set
            {
                insuranceInfo2 = value;
                FirePropertyChanged("InsuranceInfo2");
            }
        }
        #endregion

        #region InsuranceValue
        /// <summary>
        /// InsuranceValue, InsurancePremium and EstimatedAmount take no part in the footer
        /// calculation, which uses only InsuranceCompanyAmount and the footer figures.
        /// </summary>
        private decimal insuranceValue = 0;
        public decimal InsuranceValue
        {
            get { return insuranceValue; }
            set
            {
                insuranceValue = value;
                FirePropertyChanged("InsuranceValue");
            }
        }
        #endregion

        #region InsurancePremium
        private decimal insurancePremium = 0;
        public decimal InsurancePremium
        {
            get
            {
                return insurancePremium;
            }
            set
            {
                insurancePremium = value;
                FirePropertyChanged("InsurancePremium");
            }
        }
        #endregion

        #region EstimatedAmount
        private decimal estimatedAmount = 0;
        public decimal EstimatedAmount
        {
            get { return estimatedAmount; }
            set
            {
                estimatedAmount = value;
                FirePropertyChanged("EstimatedAmount");
            }
        }
        #endregion

        #region InsuranceCompanyAccount
        private CommonMstData insuranceCompanyAccount = new CommonMstData();
        public CommonMstData InsuranceCompanyAccount
        {
            get { return insuranceCompanyAccount; }
            set
            {
                insuranceCompanyAccount = value;
                FirePropertyChanged("InsuranceCompanyAccount");
            }
        }
        #endregion

        #region InsuranceCompanyAmount
        /// <summary>
        /// Setting this recalculates CustomerAmount and the footer balance, and the refund when
        /// that option is on.
        /// </summary>
        private decimal insuranceCompanyAmount = 0;
        public decimal InsuranceCompanyAmount
        {
            get { return insuranceCompanyAmount; }
            set
            {
                // The field is stored before the event, so the calculation in FirePropertyChanged
                // reads the new amount from insuranceCompanyAmount.
                insuranceCompanyAmount = value;
                FirePropertyChanged("InsuranceCompanyAmount");
            }
        }
        #endregion

        #region CustomerAmount
        /// <summary>
        /// Overwritten each time InsuranceCompanyAmount changes.
        /// </summary>
        private decimal customerAmount = 0;
        public decimal CustomerAmount
        {
            get { return customerAmount; }
            set
            {
                customerAmount = value;
                FirePropertyChanged("CustomerAmount");
            }
        }
        #endregion

        #region CashAccount
        private CommonMstData cashAccount = new CommonMstData();
        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        #endregion
        #endregion

        #region AdditionalDiscRate
        /// <summary>
        /// Stored and announced only; no discount is applied to lines or footer in this class.
        /// </summary>
        private decimal addlDiscRate = 0;
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }
        #endregion

        #region Agent
        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }
        #endregion

        #region Proposal
        #region Division
        private CommonMstData division = new CommonMstData();
        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }

        #endregion

        #region TransactedUser
        private string transactedUser = string.Empty;
        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
        #endregion

        #region CostCentre
        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        #endregion

        #region Vehicles
        /// <summary>
        /// A text field apart from Vehicle; the vehicle lookup does not fill it.
        /// </summary>
        string vehicles = string.Empty;
        public string Vehicles
        {
            get { return vehicles; }
            set
            {
                vehicles = value;
                FirePropertyChanged("Vehicles");
            }
        }
        #endregion

        #region Import
        private int bulkImport = 0;
        public int BulkImport
        {
            get { return bulkImport; }
            set
            {
                bulkImport = value;

                FirePropertyChanged("BulkImport");
            }
        }
        #endregion

        #region StorageBin
        /// <summary>
        /// StorageBin.Id is the third key of the per-line balance lookup, after Branch.Id and
        /// Location.Id.
        /// </summary>
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        #endregion
        #endregion


        /// <summary>
        /// Handlers run before the dependent updates for the same name, and again for every
        /// property those updates set, so one assignment can call a handler many times; a Customer
        /// change calls it for Customer and then for each field the customer fill-in sets.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the named property, then runs the dependent updates for that
        /// name. The updates run only while at least one handler is attached. Before the screen
        /// binds, or with no subscriber, setting Branch, Customer, Vehicle or the insurance amount
        /// fills nothing else in. Setters called from the updates come back through here, so one
        /// change can start a chain, for example Vehicle to Customer to address fields.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the method returns at once. The null-to-default replacement of
            // the master-data properties below is skipped too, so a property set to null stays
            // null until a handler exists.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing; all calls in this class pass a literal
                // property name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event for the property itself goes out before its dependents are filled
                    // in. A handler reading dependent fields at this point still sees the old
                    // values; each dependent raises its own event afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The name tests are exact, case-sensitive string comparisons, so a name that
                    // differs only in case would raise its event but match no update below.
                    if (propertyName == "Branch")
                    {
                        // Setting the property from inside its own notification calls this method
                        // again; the inner call sees the non-null replacement.
                        if (Branch == null)
                            Branch = new CommonMstData();
                        // Address, registration and bank details are all read again by Branch.Id
                        // on every branch change. For a null branch, the replacement object causes
                        // the three lookups to run twice.
                        SetBranchAddressData(_mph.GetMstAddressDataByGivenId(Branch.Id));
                        // The registration and bank lookups read Branch.Id again after the address
                        // setters have run; those setters do not touch Branch, so all three
                        // lookups use the same Id.
                        SetBranchRegistrationInfoData(_mph.GetMstRegistrationInfoDataByGivenId(Branch.Id));
                        SetBranchBankInfoData(_mph.GetMstBankInfoDataByGivenId(Branch.Id));
                    }
                    else if (propertyName == "JobcardNo")
                    {
                        // Keeps JobcardNo as an empty string rather than null.
                        if (JobcardNo == null)
                            JobcardNo = string.Empty;
                    }
                    else if (propertyName == "Division")
                    {
                        // Division, Agent, Transporter and CostCentre get only the null
                        // replacement; nothing else depends on them here.
                        if (Division == null)
                            Division = new CommonMstData();
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                            Agent = new CommonMstData();
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                            Transporter = new CommonMstData();
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                            CostCentre = new CommonMstData();
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                            StorageBin = new CommonMstData();
                        // A change of storage bin refreshes the stock balance on every invoice
                        // line. Changing Branch or Location alone does not. The _viewModel
                        // reference is used without a check, so this needs the view-model
                        // constructor.
                        if (_viewModel._invoiceBodyDataSource != null)
                        {
                            // Lines are touched only when there is at least one; each line changes
                            // through its own Balance setter inside the Select lambda.
                            if (_viewModel._invoiceBodyDataSource.Count > 0)
                            {
                                // Balances are read only when both Branch and Location have a
                                // positive Id; otherwise every line's balance is set to 0. ToList
                                // is what forces the lazy Select to run, and without it no balance
                                // would change. The list it builds is discarded, because the lines
                                // are updated in place.
                                if (Branch != null && Location != null && Branch.Id > 0 && Location.Id > 0)
                                    _viewModel._invoiceBodyDataSource.Select(
                                        x =>
                                        {
                                            // The lookup key is branch, location, storage bin and
                                            // the line's product. StorageBin is never null here,
                                            // because the check above has already replaced a null.
                                            x.Balance = x.GetBalanceByBranchAndLocation(Branch.Id, Location.Id, StorageBin.Id, x.Product);
                                            // Returning the same line object makes the projection
                                            // a pass-through, so the list that ToList builds holds
                                            // the same lines as the source.
                                            return x;
                                        }).ToList();
                                else
                                    _viewModel._invoiceBodyDataSource.Select(x => { x.Balance = 0; return x; }).ToList();
                            }
                        }
                    }
                    else if (propertyName == "LabourContraAccount")
                    {
                        // LabourContraAccount, CashAccount, InsuranceCompanyAccount and
                        // DocumentStructure get only the null replacement here.
                        if (LabourContraAccount == null)
                            LabourContraAccount = new CommonMstData();
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                            CashAccount = new CommonMstData();
                    }
                    else if (propertyName == "InsuranceCompanyAccount")
                    {
                        if (InsuranceCompanyAccount == null)
                            InsuranceCompanyAccount = new CommonMstData();
                    }
                    else if (propertyName == "DocumentStructure")
                    {
                        if (DocumentStructure == null)
                            DocumentStructure = new CommonMstData();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                            ContraAccount = new CommonMstData();
                        if (_viewModel != null && _viewModel._invoiceBodyDataSource != null && _viewModel._invoiceBodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {

                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {



                                }
                            }
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                            VATAccount = new PartyMstData();
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                            RoundoffAccount = new PartyMstData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                            Location = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                            Reason = new CommonMstData();
                    }
                    else if (propertyName == "Customer")
                    {
                        // A null customer is swapped for an empty object. That assignment comes
                        // back through here, so the lookups below run for the replacement and then
                        // again on return.
                        if (Customer == null)
                            Customer = new CommonMstData();
                        if (Customer != null)
                        {
                            // Preferences give the credit limit, due days and lead days copied
                            // below.
                            AccountPreferencesData amt = _mph.GetMstAccountPreferencesDataByGivenId(Customer.Id);
                            // Code, JbDescription and PartyGroup read the backing field customer,
                            // which holds the same object as the Customer property at this point.
                            Code = customer.Code;
                            JbDescription = customer.Description;
                            // Balance must be set before PartyBalance, which copies it; the two
                            // always hold the same figure after a customer change.
                            Balance = _mph.GetAccountBalanceData(Customer.Id);
                            PartyGroup = customer.Group.Name;
                            PartyBalance = Balance;
                            // All three credit terms come from the preferences object read at the
                            // start of this branch, so one lookup serves all of them.
                            PartyCreditLimit = amt.CreditLimit;
                            PartyCreditDays = amt.DueDays;
                            PartyLeadDays = amt.LeadDays;
                            // Primary address, delivery address and registration info are all
                            // keyed by the customer Id. Each setter raises its own change event.
                            SetPartyAddressData(_mph.GetMstAddressDataByGivenId(Customer.Id));
                            // The delivery-address lookup is separate from the primary one, and
                            // its result lands only in the PartySec fields.
                            SetPartyDeliveryAddressData(_mph.GetMstDeliveryAddressDataByGivenId(Customer.Id));
                            SetPartyRegistrationInfoData(_mph.GetMstRegistrationInfoDataByGivenId(Customer.Id));
                        }
                    }
                    else if (propertyName == "Date")
                    {
                    }
                    else if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                            PriceList = new CommonMstData();
                    }
                    else if (propertyName == "TaxClass")
                    {
                        if (TaxClass == null)
                            TaxClass = new CommonMstData();
                        if (TaxClass != null && _viewModel != null)
                        {
                        }
                    }
                    else if (propertyName == "FuelStatus")
                    {
                        if (FuelStatus == null)
                            FuelStatus = new CommonMstData();

                    }
                    else if (propertyName == "ServiceExecutive")
                    {
                        // Any of the six service executives changing reassigns the executive on
                        // every line, but only while the category-wise option is on. A null value
                        // is first replaced by an empty object, so the reassignment runs for the
                        // replacement and once more on return.
                        if (ServiceExecutive == null)
                            ServiceExecutive = new CommonMstData();
                        if (ServiceExecutive != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive1")
                    {
                        // Each numbered executive repeats the ServiceExecutive steps. The update
                        // reads all six fields every time, so after several are set in a row, the
                        // lines reflect the latest values of all six.
                        if (ServiceExecutive1 == null)
                            ServiceExecutive1 = new CommonMstData();
                        if (ServiceExecutive1 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive2")
                    {
                        if (ServiceExecutive2 == null)
                            ServiceExecutive2 = new CommonMstData();
                        if (ServiceExecutive2 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive3")
                    {
                        if (ServiceExecutive3 == null)
                            ServiceExecutive3 = new CommonMstData();
                        if (ServiceExecutive3 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive4")
                    {
                        if (ServiceExecutive4 == null)
                            ServiceExecutive4 = new CommonMstData();
                        if (ServiceExecutive4 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive5")
                    {
                        if (ServiceExecutive5 == null)
                            ServiceExecutive5 = new CommonMstData();
                        if (ServiceExecutive5 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "Vehicle")
                    {
                        // The vehicle fields are refilled on every change of Vehicle, including a
                        // null value that is replaced by an empty object.
                        if (Vehicle == null)
                            Vehicle = new CommonMstData();
                        if (Vehicle != null)
                        {
                            // The vehicle fill-in runs inside this notification, so handlers for
                            // the fields it sets are called before the outer set of Vehicle
                            // returns.
                            AssigningValuesToVehicleFields();
                        }
                    }
                    else if (propertyName == "VehicleType")
                    {
                        // VehicleType, Manufacturer, Model and ServiceType get only the null
                        // replacement; setting them directly fills nothing else.
                        if (VehicleType == null)
                            VehicleType = new CommonMstData();
                    }
                    else if (propertyName == "Manufacturer")
                    {
                        if (Manufacturer == null)
                            Manufacturer = new CommonMstData();
                    }
                    else if (propertyName == "Model")
                    {
                        if (Model == null)
                            Model = new CommonMstData();
                    }
                    else if (propertyName == "ServiceType")
                    {
                        if (ServiceType == null)
                            ServiceType = new CommonMstData();
                    }
                    else if (propertyName == "Inclusive")
                    {

                    }
                    else if (propertyName == "InsuranceCompanyAmount")
                    {
                        // CustomerAmount is the part of the bill the insurer does not cover, and
                        // nothing clamps it. With BillValue 10000 and an insurance amount of 7000
                        // it is 3000; an insurance amount of 12000 gives -2000. It is worked out
                        // only when InsuranceCompanyAmount changes, not when the bill value
                        // changes.
                        CustomerAmount = _viewModel._footerData.BillValue - insuranceCompanyAmount;
                        // This is what is still owed once advance, adjustments, payments and the
                        // insurer's share are taken off. With BillValue 10000, Advance 2000,
                        // Adjusted 500, Payments 1000 and an insurance amount of 7000, it comes to
                        // -500.
                        decimal temp = _viewModel._footerData.BillValue - _viewModel._footerData.Advance - _viewModel._footerData.Adjusted - _viewModel._footerData.Payments - insuranceCompanyAmount;
                        // A negative remainder shows as a zero balance, never as a negative one.
                        // In the example, Balance becomes 0.
                        if (temp > 0)
                            _viewModel._footerData.Balance = temp;
                        else
                            _viewModel._footerData.Balance = 0;
                        // Refund changes only when this option is on; with the option off, any
                        // earlier Refund value is left as it was. In the example the refund is
                        // 500.
                        if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice)
                        {
                            if (temp < 0)
                                _viewModel._footerData.Refund = (-1) * temp;
                            else
                                _viewModel._footerData.Refund = 0;
                        }
                    }
                    else if (propertyName == "DaysForNextService")
                    {
                        // Counts from the voucher Date held at this moment and keeps its time of
                        // day; a Date plus 30 days gives NextServiceDate. A later change to Date
                        // does not recompute this, because the Date branch does nothing. AddDays
                        // throws if the result falls outside the DateTime range.
                        NextServiceDate = date.AddDays((double)daysForNextService);
                    }
                    // This is a separate if, not part of the else-if chain, but only one name can
                    // match per call, so it runs only for these two properties. Setting
                    // DaysForNextService here chains on to NextServiceDate.
                    if (propertyName.Equals("NextServiceKms") || propertyName.Equals("AvgKmsPerDay"))
                    {
                        // Convert.ToInt32 rounds the decimal to the nearest whole number, with
                        // halves going to the even number: 2.5 becomes 2 and 0.4 becomes 0. A
                        // value outside the int range throws OverflowException.
                        int ppd = System.Convert.ToInt32(avgKmsPerDay);
                        // When the rounded rate is zero or negative, DaysForNextService keeps its
                        // previous value. This also avoids dividing by zero.
                        if (ppd > 0)
                        {
                            // Integer division truncates: 5000 kms at 33 kms per day gives 151
                            // days, not 151.5.
                            DaysForNextService = nextServiceKms / ppd;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each invoice line the service executive whose ParentId equals the category of the
        /// line's product. Executives 1 to 5 are checked in that order and the first match wins, so
        /// if two share a ParentId the lower number is used. A line whose category matches none of
        /// them gets ServiceExecutive.
        /// </summary>
        private void UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange()
        {
            // Needs the view-model constructor; _viewModel and its line collection are
            // dereferenced without a null check.
            if (_viewModel._invoiceBodyDataSource.Count > 0)
            {
                // The loop changes each line's Executive but not the collection itself.
                foreach (ImportAutoServiceBodyData x in _viewModel._invoiceBodyDataSource)
                {
                    // Looks up the attributes separately for every line by product Id, so the cost
                    // grows with the number of lines.
                    ItemAttributesData ia = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(x.Product.Id);
                    // A line whose product has no attributes keeps its current executive.
                    if (ia != null)
                    {
                        // The Id > 0 test keeps a category that is not set from matching an
                        // executive whose ParentId is also not set.
                        if (ia.Category.Id == serviceExecutive1.ParentId && ia.Category.Id > 0)
                        {
                            // Example: with ServiceExecutive1.ParentId 7 and
                            // ServiceExecutive3.ParentId 7, a line in category 7 gets
                            // ServiceExecutive1; a line in category 9 that no executive claims
                            // gets ServiceExecutive.
                            x.Executive = serviceExecutive1;
                        }
                        else if (ia.Category.Id == serviceExecutive2.ParentId && ia.Category.Id > 0)
                        {
                            x.Executive = serviceExecutive2;
                        }
                        else if (ia.Category.Id == serviceExecutive3.ParentId && ia.Category.Id > 0)
                        {
                            x.Executive = serviceExecutive3;
                        }
                        else if (ia.Category.Id == serviceExecutive4.ParentId && ia.Category.Id > 0)
                        {
                            x.Executive = serviceExecutive4;
                        }
                        else if (ia.Category.Id == serviceExecutive5.ParentId && ia.Category.Id > 0)
                        {
                            x.Executive = serviceExecutive5;
                        }
                        else
                        {
                            // The fallback covers lines whose category is zero or negative as well
                            // as lines that match nothing.
                            x.Executive = serviceExecutive;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the vehicle's own master data into the header, then, if the option is on, picks
        /// the price list set up for the vehicle's model.
        /// </summary>
        private void AssigningValuesToVehicleFields()
        {
            // The lookup takes the vehicle Id as a string.
            VehicleData v = new ListHelper().GetVehicleVinfoPropetiesBasedOnVehicleId(Vehicle.Id.ToString());
            // When no vehicle data comes back, type, engine, chassis, model, manufacturer and
            // customer all keep their earlier values.
            if (v != null)
            {
                // Each of these setters raises its own event. VehicleType, Model and Manufacturer
                // also pass through their null replacement, so a null in the vehicle record
                // becomes an empty object.
                VehicleType = v.VehicleType;
                EngNo = v.EngNo;
                ChassisNo = v.ChassisNo;
                Model = v.Model;
                Manufacturer = v.Manufacturer;
                // Setting Customer here starts the full customer lookup: balance, credit terms,
                // addresses and registration info. It is set last, after the vehicle fields.
                Customer = v.Customer;
            }
            // Model has already been overwritten from the vehicle above, so the price list follows
            // the selected vehicle's model and not one chosen earlier.
            if (LoginUserOptions.EnableVehicleModelWisePriceList)
            {
                // A model with an Id of zero or less leaves PriceList as it was, so the price list
                // changes only for a model that is set.
                if (Model != null && Model.Id > 0)
                {
                    // The model's preferences are read through the same account-preferences lookup
                    // used for customers, keyed by the model Id.
                    var preferencesData = _mph.GetMstAccountPreferencesDataByGivenId(Model.Id);
                    // Only a price list that is in the view model's PriceListList can be chosen;
                    // matching is by Id. If several share an Id, the first is used.
                    var pl = _viewModel.PriceListList.Where(x => x.Id.Equals(preferencesData.PriceList.Id)).ToList();
                    if (pl != null && pl.Count > 0)
                    {
                        // Example: with the preferences pointing to price list Id 4 and
                        // PriceListList holding Ids 2, 4 and 4, PriceList becomes the first entry
                        // with Id 4.
                        PriceList = pl[0];
                    }
                    else
                    {
                        // Null does not stay: the PriceList branch replaces it with an empty
                        // object, which leaves the price list blank when no match is found.
                        PriceList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Fills both the short contact fields and the full party address from the primary address.
        /// PhoneNo takes the office number, and Address takes only the first address line.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // These four short contact fields repeat values that are also copied to the Party
            // fields below.
            Address = addressData.Address1;
            MobileNo = addressData.MobileNo;
            PhoneNo = addressData.OfficeNo;
            Email = addressData.Email;

            // The party name comes from the Customer object, not from the address record.
            PartyName = Customer.Name;
            PartyAddress1 = addressData.Address1;
            PartyAddress2 = addressData.Address2;
            PartyAddress3 = addressData.Address3;
            PartyCity = addressData.City;
            PartyState = addressData.State;
            PartyCountry = addressData.Country;
            PartyMobileNo = addressData.MobileNo;
            PartyAltMobileNo = addressData.AltMobileNo;
            PartyPIN = addressData.PIN;
            PartyOfficeNo = addressData.OfficeNo;
            PartyResidenceNo = addressData.ResidenceNo;
            PartyContactPerson = addressData.ContactPerson;
            PartyEmail = addressData.Email;
            PartyAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Fills the secondary party fields from the customer's delivery address.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            // FirePropertyChanged has no test for any PartySec name, so each assignment raises one
            // event and sets off nothing more; the order of these lines does not change the
            // result.
            PartySecAddress1 = addressData.Address1;
            PartySecAddress2 = addressData.Address2;
            PartySecAddress3 = addressData.Address3;
            PartySecCity = addressData.City;
            PartySecState = addressData.State;
            PartySecCountry = addressData.Country;
            PartySecMobileNo = addressData.MobileNo;
            PartySecAltMobileNo = addressData.AltMobileNo;
            PartySecPIN = addressData.PIN;
            PartySecOfficeNo = addressData.OfficeNo;
            PartySecResidenceNo = addressData.ResidenceNo;
            PartySecContactPerson = addressData.ContactPerson;
            PartySecEmail = addressData.Email;
            PartySecAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the customer's registration numbers onto the party fields.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // Each registration value maps one to one onto the Party field with the same suffix.
            PartyPAN = registrationInfoData.PAN;
            PartyTIN = registrationInfoData.TIN;
            PartyGST = registrationInfoData.GST;
            PartyCST = registrationInfoData.CST;
            PartyLicenceNo = registrationInfoData.LicenceNo;
            PartyCENo = registrationInfoData.CENo;
            PartyCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Copies the branch's address record onto the branch fields; each setter raises its own
        /// event.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            // None of the Branch field names has its own test in FirePropertyChanged, so each
            // assignment raises one event and nothing else.
            BranchAddress1 = addressData.Address1;
            BranchAddress2 = addressData.Address2;
            BranchAddress3 = addressData.Address3;
            BranchCity = addressData.City;
            BranchState = addressData.State;
            BranchCountry = addressData.Country;
            BranchMobileNo = addressData.MobileNo;
            BranchAltMobileNo = addressData.AltMobileNo;
            BranchPIN = addressData.PIN;
            BranchOfficeNo = addressData.OfficeNo;
            BranchResidenceNo = addressData.ResidenceNo;
            BranchContactPerson = addressData.ContactPerson;
            BranchEmail = addressData.Email;
            BranchAltEmail = addressData.AltEmail;
        }
        /// <summary>
        /// Copies the branch's registration numbers onto the branch fields.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies all three of the branch's bank accounts, with name and details for each.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            // Account numbers are assigned before names and details. A handler watching these
            // fields sees them filled in that order, with the rest still holding the previous
            // branch's values.
            BranchAccountNo1 = bankInfoData.AccountNo1;
            BranchAccountNo2 = bankInfoData.AccountNo2;
            BranchAccountNo3 = bankInfoData.AccountNo3;
            BranchBankName1 = bankInfoData.BankName1;
            BranchBankName2 = bankInfoData.BankName2;
            BranchBankName3 = bankInfoData.BankName3;
            BranchDetails1 = bankInfoData.BranchDetails1;
            BranchDetails2 = bankInfoData.BranchDetails2;
            BranchDetails3 = bankInfoData.BranchDetails3;
        }
    }
}
