/*
 * Holds the header fields of one voucher-style record as bindable properties, and each setter
 * raises PropertyChanged through one shared helper. That helper does more than notify. After
 * raising the event it swaps a null master-data reference for a new empty object. When FromParty,
 * ToParty or Purchaser is set to an entry with a positive Id, it copies that entry's name and
 * group name and asks the MasterPropertiesHelper for its address, delivery address and
 * registration details. Those lookups write into three parallel sets of flat string properties,
 * chosen by a party code of 1, 2 or 3, and each write raises its own notification in turn.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// Every notifying setter raises PropertyChanged, so a binding or other listener sees each
    /// assignment. Setters never compare old and new values, so assigning the same value again
    /// still raises the event and, for the party properties, repeats the whole lookup cascade.
    /// </summary>
    public class ComissionHeaderData : INotifyPropertyChanged
    {
        /// <summary>
        /// Stores the view model handed to the constructor. Because it is a public field rather
        /// than a property, reading or replacing it raises no notification.
        /// </summary>
        public ComissionViewModel _viewModel;
        /// <summary>
        /// Created once per instance and used by the three SetParty methods to fetch the address,
        /// delivery address and registration records for a party Id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Only stores the view model and creates the lookup helper. Every other field already has
        /// its initializer value before this body runs: empty strings, zero, the current time, or
        /// new master-data objects.
        /// </summary>
        public ComissionHeaderData(ComissionViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }        
        /// <summary>
        /// Its backing field is declared near the end with the other currency field and starts as a
        /// new CommonMstData. Assigning null raises the event with null stored, then
        /// FirePropertyChanges stores a new empty object and raises the event a second time.
        /// </summary>
        public CommonMstData CurrencyForConfiguration
        {
            get { return currencyForConfiguration; }
            set
            {
                currencyForConfiguration = value;
                FirePropertyChanges("CurrencyForConfiguration");
            }
        }
        /// <summary>
        /// Same null handling as CurrencyForConfiguration. A null assignment produces two
        /// notifications: the first while the value is null, the second after the replacement
        /// object is stored.
        /// </summary>
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }        
       
        /// <summary>
        /// Starts empty rather than null, as every string backing field here does, so a reader that
        /// never sets it still gets a usable string.
        /// </summary>
        private string lastVNo = string.Empty;
        /// <summary>
        /// FirePropertyChanges has no special case for this name, so setting it raises the event
        /// and nothing else.
        /// </summary>
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Initialised from the local clock when the instance is created. A header built and left
        /// unedited therefore carries its creation time, including the time of day.
        /// </summary>
        private DateTime date = DateTime.Now;
        /// <summary>
        /// Setting this raises a notification for Date only. The three formatted properties below
        /// are computed on read and get no event of their own.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        /// <summary>
        /// Formats the stored date as a four-digit year, then two-digit month and day, joined by
        /// literal hyphens. A day of 7 appears as 07, and the time of day is dropped.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Same stored date with the day first and the year last; for example, a month of 3 and a
        /// day of 7 give 07-03 followed by the year.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Month-first form of the same value. Like the other two, it is recomputed from the date
        /// field on every read, so it always matches the latest assignment.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Starts as a new CommonMstData, and FirePropertyChanges puts a new one back whenever null
        /// is assigned, so Branch is not null once its setter returns.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Branch gets only the null replacement. Unlike the party properties, choosing a branch
        /// copies nothing into other fields.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// Starts as a new entry. The party lookup runs only on assignment through the setter, so
        /// this initial object triggers no lookup by itself.
        /// </summary>
        private CommonMstData fromParty = new CommonMstData();
        /// <summary>
        /// Assigning here drives a cascade in FirePropertyChanges. When the new value's Id is
        /// positive, the FromParty-prefixed name, group name, primary address, delivery address and
        /// registration fields are all overwritten from master data, and each write raises its own
        /// notification.
        /// </summary>
        public CommonMstData FromParty
        {
            get { return fromParty; }
            set
            {
                fromParty = value;
                FirePropertyChanges("FromParty");
            }
        }
        /// <summary>
        /// Filled from FromParty.Name when a party with a positive Id is assigned. It is also an
        /// ordinary settable property, so a direct edit stands until the next qualifying party
        /// assignment overwrites it.
        /// </summary>
        private string fromPartyName = string.Empty;
        public string FromPartyName
        {
            get { return fromPartyName; }
            set
            {
                fromPartyName = value;
                FirePropertyChanges("FromPartyName");
            }
        }
        /// <summary>
        /// First of fourteen primary address fields for the from party, written by
        /// SetPartyAddressData with party code 1 in order from Address1 to AltEmail. Assigning a
        /// party whose Id is zero or less leaves them holding the previous party's values.
        /// </summary>
        private string fromPartyAddress1 = string.Empty;
        public string FromPartyAddress1
        {
            get { return fromPartyAddress1; }
            set
            {
                fromPartyAddress1 = value;
                FirePropertyChanges("FromPartyAddress1");
            }
        }
        private string fromPartyAddress2 = string.Empty;
        public string FromPartyAddress2
        {
            get { return fromPartyAddress2; }
            set
            {
                fromPartyAddress2 = value;
                FirePropertyChanges("FromPartyAddress2");
            }
        }
        private string fromPartyAddress3 = string.Empty;
        public string FromPartyAddress3
        {
            get { return fromPartyAddress3; }
            set
            {
                fromPartyAddress3 = value;
                FirePropertyChanges("FromPartyAddress3");
            }
        }
        private string fromPartyCity = string.Empty;
        public string FromPartyCity
        {
            get { return fromPartyCity; }
            set
            {
                fromPartyCity = value;
                FirePropertyChanges("FromPartyCity");
            }
        }
        private string fromPartyState = string.Empty;
        public string FromPartyState
        {
            get { return fromPartyState; }
            set
            {
                fromPartyState = value;
                FirePropertyChanges("FromPartyState");
            }
        }
        private string fromPartyCountry = string.Empty;
        public string FromPartyCountry
        {
            get { return fromPartyCountry; }
            set
            {
                fromPartyCountry = value;
                FirePropertyChanges("FromPartyCountry");
            }
        }
        private string fromPartyMobileNo = string.Empty;
        public string FromPartyMobileNo
        {
            get { return fromPartyMobileNo; }
            set
            {
                fromPartyMobileNo = value;
                FirePropertyChanges("FromPartyMobileNo");
            }
        }
        private string fromPartyAltMobileNo = string.Empty;
        public string FromPartyAltMobileNo
        {
            get { return fromPartyAltMobileNo; }
            set
            {
                fromPartyAltMobileNo = value;
                FirePropertyChanges("FromPartyAltMobileNo");
            }
        }
        /// <summary>
        /// Copied from the PIN of the primary address record. Like the phone and email fields, it
        /// is stored as the string the lookup returns, with no formatting applied here.
        /// </summary>
        private string fromPartyPIN = string.Empty;
        public string FromPartyPIN
        {
            get { return fromPartyPIN; }
            set
            {
                fromPartyPIN = value;
                FirePropertyChanges("FromPartyPIN");
            }
        }
        private string fromPartyOfficeNo = string.Empty;
        public string FromPartyOfficeNo
        {
            get { return fromPartyOfficeNo; }
            set
            {
                fromPartyOfficeNo = value;
                FirePropertyChanges("FromPartyOfficeNo");
            }
        }
        private string fromPartyResidenceNo = string.Empty;
        public string FromPartyResidenceNo
        {
            get { return fromPartyResidenceNo; }
            set
            {
                fromPartyResidenceNo = value;
                FirePropertyChanges("FromPartyResidenceNo");
            }
        }
        private string fromPartyContactPerson = string.Empty;
        public string FromPartyContactPerson
        {
            get { return fromPartyContactPerson; }
            set
            {
                fromPartyContactPerson = value;
                FirePropertyChanges("FromPartyContactPerson");
            }
        }
        private string fromPartyEmail = string.Empty;
        public string FromPartyEmail
        {
            get { return fromPartyEmail; }
            set
            {
                fromPartyEmail = value;
                FirePropertyChanges("FromPartyEmail");
            }
        }
        private string fromPartyAltEmail = string.Empty;
        public string FromPartyAltEmail
        {
            get { return fromPartyAltEmail; }
            set
            {
                fromPartyAltEmail = value;
                FirePropertyChanges("FromPartyAltEmail");
            }
        }
        /// <summary>
        /// Start of the fourteen delivery address fields for the from party. They mirror the
        /// primary set name for name, but GetMstDeliveryAddressDataByGivenId fills them, and it
        /// runs after the primary address lookup.
        /// </summary>
        private string fromPartySecAddress1 = string.Empty;
        public string FromPartySecAddress1
        {
            get { return fromPartySecAddress1; }
            set
            {
                fromPartySecAddress1 = value;
                FirePropertyChanges("FromPartySecAddress1");
            }
        }
        private string fromPartySecAddress2 = string.Empty;
        public string FromPartySecAddress2
        {
            get { return fromPartySecAddress2; }
            set
            {
                fromPartySecAddress2 = value;
                FirePropertyChanges("FromPartySecAddress2");
            }
        }
        private string fromPartySecAddress3 = string.Empty;
        public string FromPartySecAddress3
        {
            get { return fromPartySecAddress3; }
            set
            {
                fromPartySecAddress3 = value;
                FirePropertyChanges("FromPartySecAddress3");
            }
        }
        private string fromPartySecCity = string.Empty;
        public string FromPartySecCity
        {
            get { return fromPartySecCity; }
            set
            {
                fromPartySecCity = value;
                FirePropertyChanges("FromPartySecCity");
            }
        }
        private string fromPartySecState = string.Empty;
        public string FromPartySecState
        {
            get { return fromPartySecState; }
            set
            {
                fromPartySecState = value;
                FirePropertyChanges("FromPartySecState");
            }
        }
        private string fromPartySecCountry = string.Empty;
        public string FromPartySecCountry
        {
            get { return fromPartySecCountry; }
            set
            {
                fromPartySecCountry = value;
                FirePropertyChanges("FromPartySecCountry");
            }
        }
        private string fromPartySecMobileNo = string.Empty;
        public string FromPartySecMobileNo
        {
            get { return fromPartySecMobileNo; }
            set
            {
                fromPartySecMobileNo = value;
                FirePropertyChanges("FromPartySecMobileNo");
            }
        }
        private string fromPartySecAltMobileNo = string.Empty;
        public string FromPartySecAltMobileNo
        {
            get { return fromPartySecAltMobileNo; }
            set
            {
                fromPartySecAltMobileNo = value;
                FirePropertyChanges("FromPartySecAltMobileNo");
            }
        }
        private string fromPartySecPIN = string.Empty;
        public string FromPartySecPIN
        {
            get { return fromPartySecPIN; }
            set
            {
                fromPartySecPIN = value;
                FirePropertyChanges("FromPartySecPIN");
            }
        }
        private string fromPartySecOfficeNo = string.Empty;
        public string FromPartySecOfficeNo
        {
            get { return fromPartySecOfficeNo; }
            set
            {
                fromPartySecOfficeNo = value;
                FirePropertyChanges("FromPartySecOfficeNo");
            }
        }
        private string fromPartySecResidenceNo = string.Empty;
        public string FromPartySecResidenceNo
        {
            get { return fromPartySecResidenceNo; }
            set
            {
                fromPartySecResidenceNo = value;
                FirePropertyChanges("FromPartySecResidenceNo");
            }
        }
        private string fromPartySecContactPerson = string.Empty;
        public string FromPartySecContactPerson
        {
            get { return fromPartySecContactPerson; }
            set
            {
                fromPartySecContactPerson = value;
                FirePropertyChanges("FromPartySecContactPerson");
            }
        }
        private string fromPartySecEmail = string.Empty;
        public string FromPartySecEmail
        {
            get { return fromPartySecEmail; }
            set
            {
                fromPartySecEmail = value;
                FirePropertyChanges("FromPartySecEmail");
            }
        }
        private string fromPartySecAltEmail = string.Empty;
        public string FromPartySecAltEmail
        {
            get { return fromPartySecAltEmail; }
            set
            {
                fromPartySecAltEmail = value;
                FirePropertyChanges("FromPartySecAltEmail");
            }
        }
        /// <summary>
        /// First of seven registration fields for the from party, filled last in the party cascade
        /// by SetPartyRegistrationInfoData with party code 1.
        /// </summary>
        private string fromPartyPAN = string.Empty;
        public string FromPartyPAN
        {
            get { return fromPartyPAN; }
            set
            {
                fromPartyPAN = value;
                FirePropertyChanges("FromPartyPAN");
            }
        }
        private string fromPartyTIN = string.Empty;
        public string FromPartyTIN
        {
            get { return fromPartyTIN; }
            set
            {
                fromPartyTIN = value;
                FirePropertyChanges("FromPartyTIN");
            }
        }
        private string fromPartyGST = string.Empty;
        public string FromPartyGST
        {
            get { return fromPartyGST; }
            set
            {
                fromPartyGST = value;
                FirePropertyChanges("FromPartyGST");
            }
        }
        private string fromPartyCST = string.Empty;
        public string FromPartyCST
        {
            get { return fromPartyCST; }
            set
            {
                fromPartyCST = value;
                FirePropertyChanges("FromPartyCST");
            }
        }
        private string fromPartyLicenceNo = string.Empty;
        public string FromPartyLicenceNo
        {
            get { return fromPartyLicenceNo; }
            set
            {
                fromPartyLicenceNo = value;
                FirePropertyChanges("FromPartyLicenceNo");
            }
        }
        private string fromPartyCENo = string.Empty;
        public string FromPartyCENo
        {
            get { return fromPartyCENo; }
            set
            {
                fromPartyCENo = value;
                FirePropertyChanges("FromPartyCENo");
            }
        }
        private string fromPartyCEDivision = string.Empty;
        public string FromPartyCEDivision
        {
            get { return fromPartyCEDivision; }
            set
            {
                fromPartyCEDivision = value;
                FirePropertyChanges("FromPartyCEDivision");
            }
        }
        /// <summary>
        /// Receives FromParty.Group.Name in the cascade, right after the name and before the three
        /// lookups, so the group is already set when the address notifications arrive.
        /// </summary>
        private string fromPartyGroup = string.Empty;
        public string FromPartyGroup
        {
            get { return fromPartyGroup; }
            set
            {
                fromPartyGroup = value;
                FirePropertyChanges("FromPartyGroup");
            }
        }

        /// <summary>
        /// Second party slot. It is handled exactly like FromParty but uses party code 2 in the
        /// lookup methods.
        /// </summary>
        private CommonMstData toParty = new CommonMstData();
        /// <summary>
        /// Setting null stores null, notifies, then stores a new empty CommonMstData and notifies
        /// again. A value with a positive Id starts the same cascade as FromParty but targets the
        /// ToParty-prefixed fields.
        /// </summary>
        public CommonMstData ToParty
        {
            get { return toParty; }
            set
            {
                toParty = value;
                FirePropertyChanges("ToParty");
            }
        }
        /// <summary>
        /// Overwritten from ToParty.Name on each qualifying assignment. It is independent of the
        /// from-party name, so the two parties hold separate values.
        /// </summary>
        private string toPartyName = string.Empty;
        public string ToPartyName
        {
            get { return toPartyName; }
            set
            {
                toPartyName = value;
                FirePropertyChanges("ToPartyName");
            }
        }
        /// <summary>
        /// Primary address set for party code 2: fourteen fields matching the FromParty set one for
        /// one.
        /// </summary>
        private string toPartyAddress1 = string.Empty;
        public string ToPartyAddress1
        {
            get { return toPartyAddress1; }
            set
            {
                toPartyAddress1 = value;
                FirePropertyChanges("ToPartyAddress1");
            }
        }
        private string toPartyAddress2 = string.Empty;
        public string ToPartyAddress2
        {
            get { return toPartyAddress2; }
            set
            {
                toPartyAddress2 = value;
                FirePropertyChanges("ToPartyAddress2");
            }
        }
        private string toPartyAddress3 = string.Empty;
        public string ToPartyAddress3
        {
            get { return toPartyAddress3; }
            set
            {
                toPartyAddress3 = value;
                FirePropertyChanges("ToPartyAddress3");
            }
        }
        private string toPartyCity = string.Empty;
        public string ToPartyCity
        {
            get { return toPartyCity; }
            set
            {
                toPartyCity = value;
                FirePropertyChanges("ToPartyCity");
            }
        }
        private string toPartyState = string.Empty;
        public string ToPartyState
        {
            get { return toPartyState; }
            set
            {
                toPartyState = value;
                FirePropertyChanges("ToPartyState");
            }
        }
        private string toPartyCountry = string.Empty;
        public string ToPartyCountry
        {
            get { return toPartyCountry; }
            set
            {
                toPartyCountry = value;
                FirePropertyChanges("ToPartyCountry");
            }
        }
        private string toPartyMobileNo = string.Empty;
        public string ToPartyMobileNo
        {
            get { return toPartyMobileNo; }
            set
            {
                toPartyMobileNo = value;
                FirePropertyChanges("ToPartyMobileNo");
            }
        }
        private string toPartyAltMobileNo = string.Empty;
        public string ToPartyAltMobileNo
        {
            get { return toPartyAltMobileNo; }
            set
            {
                toPartyAltMobileNo = value;
                FirePropertyChanges("ToPartyAltMobileNo");
            }
        }
        private string toPartyPIN = string.Empty;
        public string ToPartyPIN
        {
            get { return toPartyPIN; }
            set
            {
                toPartyPIN = value;
                FirePropertyChanges("ToPartyPIN");
            }
        }
        private string toPartyOfficeNo = string.Empty;
        public string ToPartyOfficeNo
        {
            get { return toPartyOfficeNo; }
            set
            {
                toPartyOfficeNo = value;
                FirePropertyChanges("ToPartyOfficeNo");
            }
        }
        private string toPartyResidenceNo = string.Empty;
        public string ToPartyResidenceNo
        {
            get { return toPartyResidenceNo; }
            set
            {
                toPartyResidenceNo = value;
                FirePropertyChanges("ToPartyResidenceNo");
            }
        }
        private string toPartyContactPerson = string.Empty;
        public string ToPartyContactPerson
        {
            get { return toPartyContactPerson; }
            set
            {
                toPartyContactPerson = value;
                FirePropertyChanges("ToPartyContactPerson");
            }
        }
        private string toPartyEmail = string.Empty;
        public string ToPartyEmail
        {
            get { return toPartyEmail; }
            set
            {
                toPartyEmail = value;
                FirePropertyChanges("ToPartyEmail");
            }
        }
        private string toPartyAltEmail = string.Empty;
        public string ToPartyAltEmail
        {
            get { return toPartyAltEmail; }
            set
            {
                toPartyAltEmail = value;
                FirePropertyChanges("ToPartyAltEmail");
            }
        }
        /// <summary>
        /// Delivery address set for party code 2, written after the primary set in the cascade.
        /// </summary>
        private string toPartySecAddress1 = string.Empty;
        public string ToPartySecAddress1
        {
            get { return toPartySecAddress1; }
            set
            {
                toPartySecAddress1 = value;
                FirePropertyChanges("ToPartySecAddress1");
            }
        }
        private string toPartySecAddress2 = string.Empty;
        public string ToPartySecAddress2
        {
            get { return toPartySecAddress2; }
            set
            {
                toPartySecAddress2 = value;
                FirePropertyChanges("ToPartySecAddress2");
            }
        }
        private string toPartySecAddress3 = string.Empty;
        public string ToPartySecAddress3
        {
            get { return toPartySecAddress3; }
            set
            {
                toPartySecAddress3 = value;
                FirePropertyChanges("ToPartySecAddress3");
            }
        }
        private string toPartySecCity = string.Empty;
        public string ToPartySecCity
        {
            get { return toPartySecCity; }
            set
            {
                toPartySecCity = value;
                FirePropertyChanges("ToPartySecCity");
            }
        }
        private string toPartySecState = string.Empty;
        public string ToPartySecState
        {
            get { return toPartySecState; }
            set
            {
                toPartySecState = value;
                FirePropertyChanges("ToPartySecState");
            }
        }
        private string toPartySecCountry = string.Empty;
        public string ToPartySecCountry
        {
            get { return toPartySecCountry; }
            set
            {
                toPartySecCountry = value;
                FirePropertyChanges("ToPartySecCountry");
            }
        }
        private string toPartySecMobileNo = string.Empty;
        public string ToPartySecMobileNo
        {
            get { return toPartySecMobileNo; }
            set
            {
                toPartySecMobileNo = value;
                FirePropertyChanges("ToPartySecMobileNo");
            }
        }
        private string toPartySecAltMobileNo = string.Empty;
        public string ToPartySecAltMobileNo
        {
            get { return toPartySecAltMobileNo; }
            set
            {
                toPartySecAltMobileNo = value;
                FirePropertyChanges("ToPartySecAltMobileNo");
            }
        }
        private string toPartySecPIN = string.Empty;
        public string ToPartySecPIN
        {
            get { return toPartySecPIN; }
            set
            {
                toPartySecPIN = value;
                FirePropertyChanges("ToPartySecPIN");
            }
        }
        private string toPartySecOfficeNo = string.Empty;
        public string ToPartySecOfficeNo
        {
            get { return toPartySecOfficeNo; }
            set
            {
                toPartySecOfficeNo = value;
                FirePropertyChanges("ToPartySecOfficeNo");
            }
        }
        private string toPartySecResidenceNo = string.Empty;
        public string ToPartySecResidenceNo
        {
            get { return toPartySecResidenceNo; }
            set
            {
                toPartySecResidenceNo = value;
                FirePropertyChanges("ToPartySecResidenceNo");
            }
        }
        private string toPartySecContactPerson = string.Empty;
        public string ToPartySecContactPerson
        {
            get { return toPartySecContactPerson; }
            set
            {
                toPartySecContactPerson = value;
                FirePropertyChanges("ToPartySecContactPerson");
            }
        }
        private string toPartySecEmail = string.Empty;
        public string ToPartySecEmail
        {
            get { return toPartySecEmail; }
            set
            {
                toPartySecEmail = value;
                FirePropertyChanges("ToPartySecEmail");
            }
        }
        private string toPartySecAltEmail = string.Empty;
        public string ToPartySecAltEmail
        {
            get { return toPartySecAltEmail; }
            set
            {
                toPartySecAltEmail = value;
                FirePropertyChanges("ToPartySecAltEmail");
            }
        }
        /// <summary>
        /// Registration set for party code 2, written last in the ToParty cascade.
        /// </summary>
        private string toPartyPAN = string.Empty;
        public string ToPartyPAN
        {
            get { return toPartyPAN; }
            set
            {
                toPartyPAN = value;
                FirePropertyChanges("ToPartyPAN");
            }
        }
        private string toPartyTIN = string.Empty;
        public string ToPartyTIN
        {
            get { return toPartyTIN; }
            set
            {
                toPartyTIN = value;
                FirePropertyChanges("ToPartyTIN");
            }
        }
        private string toPartyGST = string.Empty;
        public string ToPartyGST
        {
            get { return toPartyGST; }
            set
            {
                toPartyGST = value;
                FirePropertyChanges("ToPartyGST");
            }
        }
        private string toPartyCST = string.Empty;
        public string ToPartyCST
        {
            get { return toPartyCST; }
            set
            {
                toPartyCST = value;
                FirePropertyChanges("ToPartyCST");
            }
        }
        private string toPartyLicenceNo = string.Empty;
        public string ToPartyLicenceNo
        {
            get { return toPartyLicenceNo; }
            set
            {
                toPartyLicenceNo = value;
                FirePropertyChanges("ToPartyLicenceNo");
            }
        }
        private string toPartyCENo = string.Empty;
        public string ToPartyCENo
        {
            get { return toPartyCENo; }
            set
            {
                toPartyCENo = value;
                FirePropertyChanges("ToPartyCENo");
            }
        }
        private string toPartyCEDivision = string.Empty;
        public string ToPartyCEDivision
        {
            get { return toPartyCEDivision; }
            set
            {
                toPartyCEDivision = value;
                FirePropertyChanges("ToPartyCEDivision");
            }
        }
        /// <summary>
        /// Receives ToParty.Group.Name before the lookups run.
        /// </summary>
        private string toPartyGroup = string.Empty;
        public string ToPartyGroup
        {
            get { return toPartyGroup; }
            set
            {
                toPartyGroup = value;
                FirePropertyChanges("ToPartyGroup");
            }
        }

        //Reference Bill
        private string refBillNo = string.Empty;
        /// <summary>
        /// The reference bill fields are plain notifying properties. FirePropertyChanges has no
        /// branch for them, so setting one changes nothing else.
        /// </summary>
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        /// <summary>
        /// Captured from the local clock at construction in a separate call from the main date
        /// field, so the two are not guaranteed to match to the tick.
        /// </summary>
        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// Year-month-day text of the reference bill date, in the same pattern as DateAsyyyyMMdd.
        /// It is computed on each read and has no notification of its own.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Day-first form of the reference bill date. The time of day is dropped.
        /// </summary>
        public string RefBillDateAsddMMyyyy
        {
            get { return refBillDate.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Free text, empty until set, with only the standard notification.
        /// </summary>
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        /// <summary>
        /// Notifying string property with no special handling in FirePropertyChanges.
        /// </summary>
        private string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set
            {
                voucherSeries = value;
                FirePropertyChanges("VoucherSeries");
            }
        }
        /// <summary>
        /// Auto-property with no notification, so assigning it raises no PropertyChanged event. It
        /// starts as null, unlike the string fields around it, which start empty.
        /// </summary>
        public string VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starts at zero and notifies on every assignment, including when the same number is
        /// assigned again.
        /// </summary>
        private int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanges("VoucherNo");
            }
        }

        /// <summary>
        /// Stored as an int and starts at zero. The class itself never reads it; it only stores and
        /// notifies.
        /// </summary>
        private int manualVoucher = 0;
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// Vehicle, Driver, Broker and Waybill are four independent strings with the standard
        /// notify-on-set behaviour and no effect on other fields.
        /// </summary>
        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }
        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }
        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }


        /// <summary>
        /// Third party slot, mapped to party code 3 in all three lookup methods.
        /// </summary>
        private CommonMstData purchaser = new CommonMstData();
        /// <summary>
        /// Behaves like FromParty and ToParty. Null is replaced with a new empty entry after a
        /// first notification, and a positive Id fills the Purchaser-prefixed name, group, address,
        /// delivery address and registration fields.
        /// </summary>
        public CommonMstData Purchaser
        {
            get { return purchaser; }
            set
            {
                purchaser = value;
                FirePropertyChanges("Purchaser");
            }
        }
        /// <summary>
        /// Set from Purchaser.Name in the cascade, before the group name and the lookups.
        /// </summary>
        private string purchaserName = string.Empty;
        public string PurchaserName
        {
            get { return purchaserName; }
            set
            {
                purchaserName = value;
                FirePropertyChanges("PurchaserName");
            }
        }
        /// <summary>
        /// Primary address set for party code 3: fourteen fields, the same layout as the other two
        /// parties.
        /// </summary>
        private string purchaserAddress1 = string.Empty;
        public string PurchaserAddress1
        {
            get { return purchaserAddress1; }
            set
            {
                purchaserAddress1 = value;
                FirePropertyChanges("PurchaserAddress1");
            }
        }
        private string purchaserAddress2 = string.Empty;
        public string PurchaserAddress2
        {
            get { return purchaserAddress2; }
            set
            {
                purchaserAddress2 = value;
                FirePropertyChanges("PurchaserAddress2");
            }
        }
        private string purchaserAddress3 = string.Empty;
        public string PurchaserAddress3
        {
            get { return purchaserAddress3; }
            set
            {
                purchaserAddress3 = value;
                FirePropertyChanges("PurchaserAddress3");
            }
        }
        private string purchaserCity = string.Empty;
        public string PurchaserCity
        {
            get { return purchaserCity; }
            set
            {
                purchaserCity = value;
                FirePropertyChanges("PurchaserCity");
            }
        }
        private string purchaserState = string.Empty;
        public string PurchaserState
        {
            get { return purchaserState; }
            set
            {
                purchaserState = value;
                FirePropertyChanges("PurchaserState");
            }
        }
        private string purchaserCountry = string.Empty;
        public string PurchaserCountry
        {
            get { return purchaserCountry; }
            set
            {
                purchaserCountry = value;
                FirePropertyChanges("PurchaserCountry");
            }
        }
        private string purchaserMobileNo = string.Empty;
        public string PurchaserMobileNo
        {
            get { return purchaserMobileNo; }
            set
            {
                purchaserMobileNo = value;
                FirePropertyChanges("PurchaserMobileNo");
            }
        }
        private string purchaserAltMobileNo = string.Empty;
        public string PurchaserAltMobileNo
        {
            get { return purchaserAltMobileNo; }
            set
            {
                purchaserAltMobileNo = value;
                FirePropertyChanges("PurchaserAltMobileNo");
            }
        }
        private string purchaserPIN = string.Empty;
        public string PurchaserPIN
        {
            get { return purchaserPIN; }
            set
            {
                purchaserPIN = value;
                FirePropertyChanges("PurchaserPIN");
            }
        }
        private string purchaserOfficeNo = string.Empty;
        public string PurchaserOfficeNo
        {
            get { return purchaserOfficeNo; }
            set
            {
                purchaserOfficeNo = value;
                FirePropertyChanges("PurchaserOfficeNo");
            }
        }
        private string purchaserResidenceNo = string.Empty;
        public string PurchaserResidenceNo
        {
            get { return purchaserResidenceNo; }
            set
            {
                purchaserResidenceNo = value;
                FirePropertyChanges("PurchaserResidenceNo");
            }
        }
        private string purchaserContactPerson = string.Empty;
        public string PurchaserContactPerson
        {
            get { return purchaserContactPerson; }
            set
            {
                purchaserContactPerson = value;
                FirePropertyChanges("PurchaserContactPerson");
            }
        }
        private string purchaserEmail = string.Empty;
        public string PurchaserEmail
        {
            get { return purchaserEmail; }
            set
            {
                purchaserEmail = value;
                FirePropertyChanges("PurchaserEmail");
            }
        }
        private string purchaserAltEmail = string.Empty;
        public string PurchaserAltEmail
        {
            get { return purchaserAltEmail; }
            set
            {
                purchaserAltEmail = value;
                FirePropertyChanges("PurchaserAltEmail");
            }
        }
        /// <summary>
        /// Delivery address set for party code 3, written after the primary set.
        /// </summary>
        private string purchaserSecAddress1 = string.Empty;
        public string PurchaserSecAddress1
        {
            get { return purchaserSecAddress1; }
            set
            {
                purchaserSecAddress1 = value;
                FirePropertyChanges("PurchaserSecAddress1");
            }
        }
        private string purchaserSecAddress2 = string.Empty;
        public string PurchaserSecAddress2
        {
            get { return purchaserSecAddress2; }
            set
            {
                purchaserSecAddress2 = value;
                FirePropertyChanges("PurchaserSecAddress2");
            }
        }
        private string purchaserSecAddress3 = string.Empty;
        public string PurchaserSecAddress3
        {
            get { return purchaserSecAddress3; }
            set
            {
                purchaserSecAddress3 = value;
                FirePropertyChanges("PurchaserSecAddress3");
            }
        }
        private string purchaserSecCity = string.Empty;
        public string PurchaserSecCity
        {
            get { return purchaserSecCity; }
            set
            {
                purchaserSecCity = value;
                FirePropertyChanges("PurchaserSecCity");
            }
        }
        private string purchaserSecState = string.Empty;
        public string PurchaserSecState
        {
            get { return purchaserSecState; }
            set
            {
                purchaserSecState = value;
                FirePropertyChanges("PurchaserSecState");
            }
        }
        private string purchaserSecCountry = string.Empty;
        public string PurchaserSecCountry
        {
            get { return purchaserSecCountry; }
            set
            {
                purchaserSecCountry = value;
                FirePropertyChanges("PurchaserSecCountry");
            }
        }
        private string purchaserSecMobileNo = string.Empty;
        public string PurchaserSecMobileNo
        {
            get { return purchaserSecMobileNo; }
            set
            {
                purchaserSecMobileNo = value;
                FirePropertyChanges("PurchaserSecMobileNo");
            }
        }
        private string purchaserSecAltMobileNo = string.Empty;
        public string PurchaserSecAltMobileNo
        {
            get { return purchaserSecAltMobileNo; }
            set
            {
                purchaserSecAltMobileNo = value;
                FirePropertyChanges("PurchaserSecAltMobileNo");
            }
        }
        private string purchaserSecPIN = string.Empty;
        public string PurchaserSecPIN
        {
            get { return purchaserSecPIN; }
            set
            {
                purchaserSecPIN = value;
                FirePropertyChanges("PurchaserSecPIN");
            }
        }
        private string purchaserSecOfficeNo = string.Empty;
        public string PurchaserSecOfficeNo
        {
            get { return purchaserSecOfficeNo; }
            set
            {
                purchaserSecOfficeNo = value;
                FirePropertyChanges("PurchaserSecOfficeNo");
            }
        }
        private string purchaserSecResidenceNo = string.Empty;
        public string PurchaserSecResidenceNo
        {
            get { return purchaserSecResidenceNo; }
            set
            {
                purchaserSecResidenceNo = value;
                FirePropertyChanges("PurchaserSecResidenceNo");
            }
        }
        private string purchaserSecContactPerson = string.Empty;
        public string PurchaserSecContactPerson
        {
            get { return purchaserSecContactPerson; }
            set
            {
                purchaserSecContactPerson = value;
                FirePropertyChanges("PurchaserSecContactPerson");
            }
        }
        private string purchaserSecEmail = string.Empty;
        public string PurchaserSecEmail
        {
            get { return purchaserSecEmail; }
            set
            {
                purchaserSecEmail = value;
                FirePropertyChanges("PurchaserSecEmail");
            }
        }
        private string purchaserSecAltEmail = string.Empty;
        public string PurchaserSecAltEmail
        {
            get { return purchaserSecAltEmail; }
            set
            {
                purchaserSecAltEmail = value;
                FirePropertyChanges("PurchaserSecAltEmail");
            }
        }
        /// <summary>
        /// Registration set for party code 3, written last in the Purchaser cascade.
        /// </summary>
        private string purchaserPAN = string.Empty;
        public string PurchaserPAN
        {
            get { return purchaserPAN; }
            set
            {
                purchaserPAN = value;
                FirePropertyChanges("PurchaserPAN");
            }
        }
        private string purchaserTIN = string.Empty;
        public string PurchaserTIN
        {
            get { return purchaserTIN; }
            set
            {
                purchaserTIN = value;
                FirePropertyChanges("PurchaserTIN");
            }
        }
        private string purchaserGST = string.Empty;
        public string PurchaserGST
        {
            get { return purchaserGST; }
            set
            {
                purchaserGST = value;
                FirePropertyChanges("PurchaserGST");
            }
        }
        private string purchaserCST = string.Empty;
        public string PurchaserCST
        {
            get { return purchaserCST; }
            set
            {
                purchaserCST = value;
                FirePropertyChanges("PurchaserCST");
            }
        }
        private string purchaserLicenceNo = string.Empty;
        public string PurchaserLicenceNo
        {
            get { return purchaserLicenceNo; }
            set
            {
                purchaserLicenceNo = value;
                FirePropertyChanges("PurchaserLicenceNo");
            }
        }
        private string purchaserCENo = string.Empty;
        public string PurchaserCENo
        {
            get { return purchaserCENo; }
            set
            {
                purchaserCENo = value;
                FirePropertyChanges("PurchaserCENo");
            }
        }
        private string purchaserCEDivision = string.Empty;
        public string PurchaserCEDivision
        {
            get { return purchaserCEDivision; }
            set
            {
                purchaserCEDivision = value;
                FirePropertyChanges("PurchaserCEDivision");
            }
        }
        /// <summary>
        /// Receives Purchaser.Group.Name before the lookups run.
        /// </summary>
        private string purchaserGroup = string.Empty;
        public string PurchaserGroup
        {
            get { return purchaserGroup; }
            set
            {
                purchaserGroup = value;
                FirePropertyChanges("PurchaserGroup");
            }
        }


        /// <summary>
        /// The account properties get only the null replacement in FirePropertyChanges. Assigning
        /// one fetches nothing and updates no other field.
        /// </summary>
        private CommonMstData purchaseAccount = new CommonMstData();
        public CommonMstData PurchaseAccount
        {
            get { return purchaseAccount; }
            set
            {
                purchaseAccount = value;
                FirePropertyChanges("PurchaseAccount");
            }
        }
        /// <summary>
        /// The only account typed as PartyMstData. Its null replacement also creates a
        /// PartyMstData, so the field keeps this type.
        /// </summary>
        private PartyMstData incomeAccount = new PartyMstData();
        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanges("IncomeAccount");
            }
        }
        private CommonMstData supplierAccount = new CommonMstData();
        public CommonMstData SupplierAccount
        {
            get { return supplierAccount; }
            set
            {
                supplierAccount = value;
                FirePropertyChanges("SupplierAccount");
            }
        }
        private CommonMstData salesAccount = new CommonMstData();
        public CommonMstData SalesAccount
        {
            get { return salesAccount; }
            set
            {
                salesAccount = value;
                FirePropertyChanges("SalesAccount");
            }
        }

        /// <summary>
        /// Backing fields for the two currency properties declared near the top. Both start as new
        /// CommonMstData, so readers do not see null before a setter runs.
        /// </summary>
        private CommonMstData currency = new CommonMstData();
        private CommonMstData currencyForConfiguration = new CommonMstData();

        //Notification for LR No
        private string lRNo = string.Empty;

        /// <summary>
        /// Notifying string with no effect on other fields.
        /// </summary>
        public string LRNo
        {
            get { return lRNo; }
            set
            {
                lRNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        /// <summary>
        /// Second free-text field, separate from Remarks but handled the same way.
        /// </summary>
        private string remarks1 = string.Empty;
        public string Remarks1
        {
            get { return remarks1; }
            set
            {
                remarks1 = value;
                FirePropertyChanges("Remarks1");
            }
        }

        /// <summary>
        /// Starts with an empty handler, so code outside the class can never make the event null.
        /// Outside code can only add or remove handlers, and removing them all still leaves the
        /// empty one.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Central notifier for every setter. It first raises PropertyChanged, then applies
        /// follow-up logic for specific names. A null master-data reference is replaced through its
        /// own setter, which re-enters this method once more. A party assignment with a positive Id
        /// pulls related data into other properties. Any other name falls through every comparison
        /// and gets only the event.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Because of the empty initial handler this check passes in practice. If it ever
            // failed, the follow-up logic below would be skipped as well, not just the event.
            if (PropertyChanged != null)
            {
                // Guards both the event and the name comparisons. Every caller in the class passes
                // a literal property name.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before any follow-up, so listeners first see the value exactly as
                    // assigned, including null, and only then the notifications caused by
                    // replacement or lookup.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Branch")
                    {
                        // Reads back through the getter, which returns the field the calling
                        // setter just stored.
                        if (Branch == null)
                        {
                            // Assigning through the setter re-enters this method with the same
                            // name. The new object is not null, so that nested call raises the
                            // event and stops, ending the recursion after one level.
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FromParty")
                    {
                        if (FromParty == null)
                        {
                            // The nested call made by this assignment already runs the Id test
                            // against the new object before control returns here.
                            FromParty = new CommonMstData();
                        }
                        // Re-reads the property, so after a null replacement it tests the new
                        // object. The null part is always true at this point, and the Id test
                        // decides. An Id of zero or less leaves every FromParty-derived field
                        // unchanged.
                        if (FromParty != null && FromParty.Id > 0)
                        {
                            // Each of these assignments goes through a setter and comes back into
                            // this method under its own name, where only the event is raised.
                            FromPartyName = FromParty.Name;
                            FromPartyGroup = FromParty.Group.Name;

                            // Party code 1 selects the FromParty field set in all three methods,
                            // run in the order primary address, delivery address, registration.
                            // With 14, 14 and 7 fields, one positive-Id assignment raises 38
                            // events in total: the party itself, name, group and 35 copied fields.
                            SetPartyAddressData(1, FromParty.Id);
                            SetPartyDeliveryAddressData(1, FromParty.Id);
                            SetPartyRegistrationInfoData(1, FromParty.Id);
                        }

                    }
                    else if (propertyName == "ToParty")
                    {
                        if (ToParty == null)
                        {
                            // Null replacement for the second party, with the same single-level
                            // re-entry as FromParty.
                            ToParty = new CommonMstData();
                        }
                        // The Id must be positive for the copy to run. Otherwise the earlier
                        // ToParty values remain.
                        if (ToParty != null && ToParty.Id > 0)
                        {
                            ToPartyName = ToParty.Name;
                            ToPartyGroup = ToParty.Group.Name;

                            // Party code 2 routes all three lookups to the ToParty-prefixed
                            // properties, in the same order as for the first party.
                            SetPartyAddressData(2, ToParty.Id);
                            SetPartyDeliveryAddressData(2, ToParty.Id);
                            SetPartyRegistrationInfoData(2, ToParty.Id);
                        }

                    }
                    else if (propertyName.Equals("Purchaser"))
                    {
                        // Uses Equals instead of ==, but for a non-empty name both perform the
                        // same ordinal string comparison.
                        if (Purchaser == null)
                        {
                            Purchaser = new CommonMstData();
                        }
                        // Same positive-Id rule as the other two parties.
                        if (Purchaser != null && Purchaser.Id > 0)
                        {
                            PurchaserName = Purchaser.Name;
                            PurchaserGroup = Purchaser.Group.Name;

                            // Party code 3 routes the lookups to the Purchaser-prefixed
                            // properties.
                            SetPartyAddressData(3, Purchaser.Id);
                            SetPartyDeliveryAddressData(3, Purchaser.Id);
                            SetPartyRegistrationInfoData(3, Purchaser.Id);
                        }
                    }
                    else if (propertyName == "PurchaseAccount")
                    {
                        if (PurchaseAccount == null)
                        {
                            // The four account properties and two currency properties need only
                            // the null replacement. Each yields two notifications when null is
                            // assigned and one otherwise.
                            PurchaseAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "IncomeAccount")
                    {
                        if (IncomeAccount == null)
                        {
                            // Replaced with a PartyMstData to match the property's type.
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "SupplierAccount")
                    {
                        if (SupplierAccount == null)
                        {
                            SupplierAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CurrencyForConfiguration")
                    {
                        if (CurrencyForConfiguration == null)
                        {
                            // Last branch. Any name not matched above, including all the address
                            // and registration names, ends with only the event raised.
                            CurrencyForConfiguration = new CommonMstData();
                        }
                    }
                }
            }
        }

        //Functions related to Address and Registration Information of Party :: DISPLAY

        private void SetPartyAddressData(int party, long partyId)
        {
            // Maps party code 1, 2 or 3 to the FromParty, ToParty or Purchaser primary address
            // fields. The record is fetched before the code is checked, so any other code still
            // performs the lookup but assigns nothing. Every branch reads fields of the returned
            // record directly.
            AccountAddressData accountAddressData = _mph.GetMstAddressDataByGivenId(partyId);
            // Code 1 copies all fourteen address fields into the FromParty primary set through the
            // notifying setters, one event per field even when a value is unchanged.
            if (party == 1)
            {
                FromPartyAddress1 = accountAddressData.Address1;
                FromPartyAddress2 = accountAddressData.Address2;
                FromPartyAddress3 = accountAddressData.Address3;
                FromPartyCity = accountAddressData.City;
                FromPartyState = accountAddressData.State;
                FromPartyCountry = accountAddressData.Country;
                FromPartyMobileNo = accountAddressData.MobileNo;
                FromPartyAltMobileNo = accountAddressData.AltMobileNo;
                FromPartyPIN = accountAddressData.PIN;
                FromPartyOfficeNo = accountAddressData.OfficeNo;
                FromPartyResidenceNo = accountAddressData.ResidenceNo;
                FromPartyContactPerson = accountAddressData.ContactPerson;
                FromPartyEmail = accountAddressData.Email;
                FromPartyAltEmail = accountAddressData.AltEmail;
            }
            else if (party == 2)
            {
                // Code 2 performs the same fourteen-field copy into the ToParty primary set.
                ToPartyAddress1 = accountAddressData.Address1;
                ToPartyAddress2 = accountAddressData.Address2;
                ToPartyAddress3 = accountAddressData.Address3;
                ToPartyCity = accountAddressData.City;
                ToPartyState = accountAddressData.State;
                ToPartyCountry = accountAddressData.Country;
                ToPartyMobileNo = accountAddressData.MobileNo;
                ToPartyAltMobileNo = accountAddressData.AltMobileNo;
                ToPartyPIN = accountAddressData.PIN;
                ToPartyOfficeNo = accountAddressData.OfficeNo;
                ToPartyResidenceNo = accountAddressData.ResidenceNo;
                ToPartyContactPerson = accountAddressData.ContactPerson;
                ToPartyEmail = accountAddressData.Email;
                ToPartyAltEmail = accountAddressData.AltEmail;
            }
            else if (party == 3)
            {
                // Code 3 performs the same copy into the Purchaser primary set.
                PurchaserAddress1 = accountAddressData.Address1;
                PurchaserAddress2 = accountAddressData.Address2;
                PurchaserAddress3 = accountAddressData.Address3;
                PurchaserCity = accountAddressData.City;
                PurchaserState = accountAddressData.State;
                PurchaserCountry = accountAddressData.Country;
                PurchaserMobileNo = accountAddressData.MobileNo;
                PurchaserAltMobileNo = accountAddressData.AltMobileNo;
                PurchaserPIN = accountAddressData.PIN;
                PurchaserOfficeNo = accountAddressData.OfficeNo;
                PurchaserResidenceNo = accountAddressData.ResidenceNo;
                PurchaserContactPerson = accountAddressData.ContactPerson;
                PurchaserEmail = accountAddressData.Email;
                PurchaserAltEmail = accountAddressData.AltEmail;
            }
        }

        /// <summary>
        /// Same code-to-prefix mapping as SetPartyAddressData, but it fetches the delivery address
        /// record and writes it to the Sec-prefixed fields.
        /// </summary>
        private void SetPartyDeliveryAddressData(int party, long partyId)
        {
            // Returns the same AccountAddressData type as the primary lookup, so both methods read
            // identical field names. Like the primary lookup, it runs before the code is checked.
            AccountAddressData accountAddressData = _mph.GetMstDeliveryAddressDataByGivenId(partyId);
            if (party == 1)
            {
                // Address1 of the delivery record lands in FromPartySecAddress1, leaving the
                // primary FromPartyAddress1 as the previous method set it.
                FromPartySecAddress1 = accountAddressData.Address1;
                FromPartySecAddress2 = accountAddressData.Address2;
                FromPartySecAddress3 = accountAddressData.Address3;
                FromPartySecCity = accountAddressData.City;
                FromPartySecState = accountAddressData.State;
                FromPartySecCountry = accountAddressData.Country;
                FromPartySecMobileNo = accountAddressData.MobileNo;
                FromPartySecAltMobileNo = accountAddressData.AltMobileNo;
                FromPartySecPIN = accountAddressData.PIN;
                FromPartySecOfficeNo = accountAddressData.OfficeNo;
                FromPartySecResidenceNo = accountAddressData.ResidenceNo;
                FromPartySecContactPerson = accountAddressData.ContactPerson;
                FromPartySecEmail = accountAddressData.Email;
                FromPartySecAltEmail = accountAddressData.AltEmail;
            }
            else if (party == 2)
            {
                // Code 2 writes the delivery record into the ToParty Sec fields.
                ToPartySecAddress1 = accountAddressData.Address1;
                ToPartySecAddress2 = accountAddressData.Address2;
                ToPartySecAddress3 = accountAddressData.Address3;
                ToPartySecCity = accountAddressData.City;
                ToPartySecState = accountAddressData.State;
                ToPartySecCountry = accountAddressData.Country;
                ToPartySecMobileNo = accountAddressData.MobileNo;
                ToPartySecAltMobileNo = accountAddressData.AltMobileNo;
                ToPartySecPIN = accountAddressData.PIN;
                ToPartySecOfficeNo = accountAddressData.OfficeNo;
                ToPartySecResidenceNo = accountAddressData.ResidenceNo;
                ToPartySecContactPerson = accountAddressData.ContactPerson;
                ToPartySecEmail = accountAddressData.Email;
                ToPartySecAltEmail = accountAddressData.AltEmail;
            }
            else if (party == 3)
            {
                // Code 3 writes the delivery record into the Purchaser Sec fields.
                PurchaserSecAddress1 = accountAddressData.Address1;
                PurchaserSecAddress2 = accountAddressData.Address2;
                PurchaserSecAddress3 = accountAddressData.Address3;
                PurchaserSecCity = accountAddressData.City;
                PurchaserSecState = accountAddressData.State;
                PurchaserSecCountry = accountAddressData.Country;
                PurchaserSecMobileNo = accountAddressData.MobileNo;
                PurchaserSecAltMobileNo = accountAddressData.AltMobileNo;
                PurchaserSecPIN = accountAddressData.PIN;
                PurchaserSecOfficeNo = accountAddressData.OfficeNo;
                PurchaserSecResidenceNo = accountAddressData.ResidenceNo;
                PurchaserSecContactPerson = accountAddressData.ContactPerson;
                PurchaserSecEmail = accountAddressData.Email;
                PurchaserSecAltEmail = accountAddressData.AltEmail;
            }
        }

        /// <summary>
        /// Copies seven registration values for party code 1, 2 or 3. It runs last in each party
        /// cascade, after both address methods.
        /// </summary>
        private void SetPartyRegistrationInfoData(int party, long partyId)
        {
            // Fetched before the code check, like the address lookups, so an unmatched code still
            // triggers the call.
            AccountRegistrationInfoData accountRegistrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(partyId);
            if (party == 1)
            {
                // FromParty registration values, each raising its own notification.
                FromPartyPAN = accountRegistrationInfoData.PAN;
                FromPartyTIN = accountRegistrationInfoData.TIN;
                FromPartyGST = accountRegistrationInfoData.GST;
                FromPartyCST = accountRegistrationInfoData.CST;
                FromPartyLicenceNo = accountRegistrationInfoData.LicenceNo;
                FromPartyCENo = accountRegistrationInfoData.CENo;
                FromPartyCEDivision = accountRegistrationInfoData.CEDivision;
            }
            else if (party == 2)
            {
                // ToParty registration values, each raising its own notification.
                ToPartyPAN = accountRegistrationInfoData.PAN;
                ToPartyTIN = accountRegistrationInfoData.TIN;
                ToPartyGST = accountRegistrationInfoData.GST;
                ToPartyCST = accountRegistrationInfoData.CST;
                ToPartyLicenceNo = accountRegistrationInfoData.LicenceNo;
                ToPartyCENo = accountRegistrationInfoData.CENo;
                ToPartyCEDivision = accountRegistrationInfoData.CEDivision;
            }
            else if (party == 3)
            {
                // Purchaser registration values, each raising its own notification.
                PurchaserPAN = accountRegistrationInfoData.PAN;
                PurchaserTIN = accountRegistrationInfoData.TIN;
                PurchaserGST = accountRegistrationInfoData.GST;
                PurchaserCST = accountRegistrationInfoData.CST;
                PurchaserLicenceNo = accountRegistrationInfoData.LicenceNo;
                PurchaserCENo = accountRegistrationInfoData.CENo;
                PurchaserCEDivision = accountRegistrationInfoData.CEDivision;
            }
        }
    }
}
