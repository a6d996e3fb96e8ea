/*
 * Carries a party's printable details as a bindable object made only of string fields. These cover
 * a primary address and contact block, a second block whose names carry the Sec prefix, and tax
 * and licence identifiers, each starting as string.Empty. Every public property setter stores its
 * value and then calls FirePropertyChanges with its own name, which raises PropertyChanged. The
 * event gets an empty handler at creation, so each notification invokes at least that no-op
 * handler. The parameterless constructor adds nothing to the field initializers.
 */
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// Only strings are held, so entries such as the PIN and phone numbers keep leading zeros,
    /// spaces and punctuation because they are never parsed.
    /// </summary>
    public class PartyDataForPrint : INotifyPropertyChanged
    {
        /// <summary>
        /// All fields start as string.Empty, so printing a new instance yields blank text rather
        /// than null. Setters do not check their input, so null can still be stored.
        /// </summary>
        string partyName = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyCity = string.Empty;
        string partyState = string.Empty;
        string partyCountry = string.Empty;
        string partyPIN = string.Empty;
        string partyMobileNo = string.Empty;
        string partyAltMobileNo = string.Empty;
        string partyOfficeNo = string.Empty;
        string partyResidenceNo = string.Empty;
        string partyContactPerson = string.Empty;
        string partyEmail = string.Empty;
        string partyAltEmail = string.Empty;
        /// <summary>
        /// The Sec-prefixed fields mirror the primary address and contact fields one for one;
        /// nothing copies values between the two blocks.
        /// </summary>
        string partySecAddress1 = string.Empty;
        string partySecAddress2 = string.Empty;
        string partySecAddress3 = string.Empty;
        string partySecCity = string.Empty;
        string partySecState = string.Empty;
        string partySecCountry = string.Empty;
        string partySecPIN = string.Empty;
        string partySecMobileNo = string.Empty;
        string partySecAltMobileNo = string.Empty;
        string partySecOfficeNo = string.Empty;
        string partySecResidenceNo = string.Empty;
        string partySecContactPerson = string.Empty;
        string partySecEmail = string.Empty;
        string partySecAltEmail = string.Empty;
        /// <summary>
        /// Tax and licence identifiers are held as free text with no format or length checks.
        /// </summary>
        string partyPAN = string.Empty;
        string partyTIN = string.Empty;
        string partyGST = string.Empty;
        string partyCST = string.Empty;
        string partyLicenceNo = string.Empty;
        string partyCENo = string.Empty;
        string partyCEDivision = string.Empty;
        string partyGroup = string.Empty;

        #region INotifyPropertyChanged
        /// <summary>
        /// The anonymous empty handler keeps the event non-null from construction. Outside code can
        /// only add or remove handlers, and it cannot name this anonymous delegate to remove it, so
        /// the handler stays attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        /// <summary>
        /// Does no work; every default comes from the field initializers, which run before this
        /// body.
        /// </summary>
        public PartyDataForPrint()
        {
        }




        /// <summary>
        /// Like every property in this class, the setter raises PropertyChanged even when the value
        /// is unchanged, because no comparison is made.
        /// </summary>
        public string PartyName {
            get {
                return this.partyName;
            }
            set {
                this.partyName = value;
                this.FirePropertyChanges("PartyName");
            }
        }

        /// <summary>
        /// The three address lines are independent; nothing joins or trims them.
        /// </summary>
        public string PartyAddress1 {
            get {
                return this.partyAddress1;
            }
            set {
                this.partyAddress1 = value;
                this.FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2 {
            get {
                return this.partyAddress2;
            }
            set {
                this.partyAddress2 = value;
                this.FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyAddress3 {
            get {
                return this.partyAddress3;
            }
            set {
                this.partyAddress3 = value;
                this.FirePropertyChanges("PartyAddress3");
            }
        }

        /// <summary>
        /// City, State and Country are free text, so no lookup or casing is applied.
        /// </summary>
        public string PartyCity {
            get {
                return this.partyCity;
            }
            set {
                this.partyCity = value;
                this.FirePropertyChanges("PartyCity");
            }
        }

        public string PartyState {
            get {
                return this.partyState;
            }
            set {
                this.partyState = value;
                this.FirePropertyChanges("PartyState");
            }
        }

        public string PartyCountry {
            get {
                return this.partyCountry;
            }
            set {
                this.partyCountry = value;
                this.FirePropertyChanges("PartyCountry");
            }
        }

        
        /// <summary>
        /// The mobile and alternate mobile numbers are separate fields; setting one never fills the
        /// other.
        /// </summary>
        public string PartyMobileNo {
            get {
                return this.partyMobileNo;
            }
            set {
                this.partyMobileNo = value;
                this.FirePropertyChanges("PartyMobileNo");
            }
        }

        public string PartyAltMobileNo {
            get {
                return this.partyAltMobileNo;
            }
            set {
                this.partyAltMobileNo = value;
                this.FirePropertyChanges("PartyAltMobileNo");
            }
        }

        /// <summary>
        /// The PIN is a string, so a code such as 011001 keeps its leading zero.
        /// </summary>
        public string PartyPIN {
            get {
                return this.partyPIN;
            }
            set {
                this.partyPIN = value;
                this.FirePropertyChanges("PartyPIN");
            }
        }

        /// <summary>
        /// The office and residence numbers are stored verbatim alongside the mobile numbers.
        /// </summary>
        public string PartyOfficeNo {
            get {
                return this.partyOfficeNo;
            }
            set {
                this.partyOfficeNo = value;
                this.FirePropertyChanges("PartyOfficeNo");
            }
        }

        public string PartyResidenceNo {
            get {
                return this.partyResidenceNo;
            }
            set {
                this.partyResidenceNo = value;
                this.FirePropertyChanges("PartyResidenceNo");
            }
        }

        public string PartyContactPerson {
            get {
                return this.partyContactPerson;
            }
            set {
                this.partyContactPerson = value;
                this.FirePropertyChanges("PartyContactPerson");
            }
        }

        /// <summary>
        /// No email format check is made; any string, including an empty one, is accepted.
        /// </summary>
        public string PartyEmail {
            get {
                return this.partyEmail;
            }
            set {
                this.partyEmail = value;
                this.FirePropertyChanges("PartyEmail");
            }
        }
        public string PartyAltEmail {
            get {
                return this.partyAltEmail;
            }
            set {
                this.partyAltEmail = value;
                this.FirePropertyChanges("PartyAltEmail");
            }
        }

        /// <summary>
        /// The secondary address lines are set independently of PartyAddress1 to PartyAddress3.
        /// </summary>
        public string PartySecAddress1 {
            get {
                return this.partySecAddress1;
            }
            set {
                this.partySecAddress1 = value;
                this.FirePropertyChanges("PartySecAddress1");
            }
        }

        public string PartySecAddress2 {
            get {
                return this.partySecAddress2;
            }
            set {
                this.partySecAddress2 = value;
                this.FirePropertyChanges("PartySecAddress2");
            }
        }

        public string PartySecAddress3 {
            get {
                return this.partySecAddress3;
            }
            set {
                this.partySecAddress3 = value;
                this.FirePropertyChanges("PartySecAddress3");
            }
        }

        public string PartySecCity {
            get {
                return this.partySecCity;
            }
            set {
                this.partySecCity = value;
                this.FirePropertyChanges("PartySecCity");
            }
        }

        public string PartySecState {
            get {
                return this.partySecState;
            }
            set {
                this.partySecState = value;
                this.FirePropertyChanges("PartySecState");
            }
        }

        public string PartySecCountry {
            get {
                return this.partySecCountry;
            }
            set {
                this.partySecCountry = value;
                this.FirePropertyChanges("PartySecCountry");
            }
        }

        /// <summary>
        /// The secondary phone numbers follow the same free-text rules as the primary ones.
        /// </summary>
        public string PartySecMobileNo {
            get {
                return this.partySecMobileNo;
            }
            set {
                this.partySecMobileNo = value;
                this.FirePropertyChanges("PartySecMobileNo");
            }
        }

        public string PartySecAltMobileNo {
            get {
                return this.partySecAltMobileNo;
            }
            set {
                this.partySecAltMobileNo = value;
                this.FirePropertyChanges("PartySecAltMobileNo");
            }
        }

        public string PartySecPIN {
            get {
                return this.partySecPIN;
            }
            set {
                this.partySecPIN = value;
                this.FirePropertyChanges("PartySecPIN");
            }
        }

        public string PartySecOfficeNo {
            get {
                return this.partySecOfficeNo;
            }
            set {
                this.partySecOfficeNo = value;
                this.FirePropertyChanges("PartySecOfficeNo");
            }
        }

        public string PartySecResidenceNo {
            get {
                return this.partySecResidenceNo;
            }
            set {
                this.partySecResidenceNo = value;
                this.FirePropertyChanges("PartySecResidenceNo");
            }
        }

        public string PartySecContactPerson {
            get {
                return this.partySecContactPerson;
            }
            set {
                this.partySecContactPerson = value;
                this.FirePropertyChanges("PartySecContactPerson");
            }
        }

        /// <summary>
        /// Secondary email values are stored as given, like the primary ones.
        /// </summary>
        public string PartySecEmail {
            get {
                return this.partySecEmail;
            }
            set {
                this.partySecEmail = value;
                this.FirePropertyChanges("PartySecEmail");
            }
        }
        public string PartySecAltEmail {
            get {
                return this.partySecAltEmail;
            }
            set {
                this.partySecAltEmail = value;
                this.FirePropertyChanges("PartySecAltEmail");
            }
        }

        /// <summary>
        /// The PAN, TIN, GST and CST values are separate strings, and none is derived from another.
        /// </summary>
        public string PartyPAN {
            get {
                return this.partyPAN;
            }
            set {
                this.partyPAN = value;
                this.FirePropertyChanges("PartyPAN");
            }
        }

        public string PartyTIN {
            get {
                return this.partyTIN;
            }
            set {
                this.partyTIN = value;
                this.FirePropertyChanges("PartyTIN");
            }
        }

        public string PartyGST {
            get {
                return this.partyGST;
            }
            set {
                this.partyGST = value;
                this.FirePropertyChanges("PartyGST");
            }
        }
        public string PartyCST {
            get {
                return this.partyCST;
            }
            set {
                this.partyCST = value;
                this.FirePropertyChanges("PartyCST");
            }
        }

        /// <summary>
        /// The licence and CE fields, like the rest, notify on every assignment.
        /// </summary>
        public string PartyLicenceNo {
            get {
                return this.partyLicenceNo;
            }
            set {
                this.partyLicenceNo = value;
                this.FirePropertyChanges("PartyLicenceNo");
            }
        }

        public string PartyCENo {
            get {
                return this.partyCENo;
            }
            set {
                this.partyCENo = value;
                this.FirePropertyChanges("PartyCENo");
            }
        }

        public string PartyCEDivision {
            get {
                return this.partyCEDivision;
            }
            set {
                this.partyCEDivision = value;
                this.FirePropertyChanges("PartyCEDivision");
            }
        }

        /// <summary>
        /// Raises PropertyChanged with this object as sender and the given name. Each setter passes
        /// a literal equal to its property name, so a rename must also update that literal, or
        /// listeners bound to the new name will not refresh.
        /// </summary>
        void FirePropertyChanges(string propertyName) {
            // Because of the empty handler attached at construction, this check passes unless the
            // event is cleared from inside the class.
            if(this.PropertyChanged != null) {
                // A null or empty name is skipped; raising one would tell binding listeners that
                // every property changed.
                if(!string.IsNullOrEmpty(propertyName)) {
                    // Handlers run synchronously before the setter returns, and an exception from
                    // one propagates out of the setter after the field is already stored.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
