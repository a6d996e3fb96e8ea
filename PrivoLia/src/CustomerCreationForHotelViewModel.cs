/*
 * Holds the data and lookup lists for a hotel customer form and turns the form data into an XML
 * tree for saving. The constructor fills the gender list through ListHelper and the marital status
 * list with fixed text, while the account and group lists start empty.
 * PrepareCustomerMstDataXElement builds the root element and calls the address and CRM builders.
 * All three builders read the shared _customerCreationForHotelData, so it must be filled before
 * any of them is called.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Linq;

namespace PrivoLia
{
    public class CustomerCreationForHotelViewModel
    {
        #region FIELDS
        #region PUBLIC FIELDS
        /// <summary>
        /// The single data object every Prepare method reads, so changes to it show up in the next
        /// XML build.
        /// </summary>
        public CustomerCreationForHotelData _customerCreationForHotelData;

        /// <summary>
        /// Created empty by the constructor and not filled anywhere in this class.
        /// </summary>
        public List<PartyMstData> CustomerAccountList;

        public List<MstType> CustomerGroupList;

        /// <summary>
        /// Loaded once at construction from the gender master type through ListHelper.
        /// </summary>
        public List<CommonMstData> GenderList;

        public List<string> MartialStatusList;
        #endregion PUBLIC FIELDS

        #region PRIVATE FIELDS
        /// <summary>
        /// Used both for the gender lookup and to build the master data element.
        /// </summary>
        private ListHelper lh;
        #endregion PRIVATE FIELDS
        #endregion FIELDS

        #region CONSTRUCTOR
        public CustomerCreationForHotelViewModel()
        {
            _customerCreationForHotelData = new CustomerCreationForHotelData();
            // Must be created before the GenderList line uses it, or the constructor would throw a
            // NullReferenceException.
            lh = new ListHelper();
            CustomerAccountList = new List<PartyMstData>();
            CustomerGroupList = new List<MstType>();
            GenderList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.GenderMst);
            MartialStatusList = GetMartialStatusList();
        }

        /// <summary>
        /// Returns a new list each call holding "Married" then "UnMarried", in that order.
        /// </summary>
        private List<string> GetMartialStatusList()
        {
            List<string> items = new List<string>();
            items.Add("Married");
            items.Add("UnMarried");
            return items;
        }
        #endregion CONSTRUCTOR

        #region CUSTOMIZED CODE
        /// <summary>
        /// Produces Mst, then the master data element, which holds the Address and CustomerCRMInfo
        /// elements after its own content.
        /// </summary>
        public XElement PrepareCustomerMstDataXElement()
        {
            XElement xml_mst = new XElement("Mst");

            //Master Data
            XElement xml_master_data = lh.GetMasterDataXElement(_customerCreationForHotelData.BaseData);

            //Addresss
            XElement xml_address_data = PrepareAddressDataXElement();
            // The address goes inside the master data element, not directly under Mst.
            xml_master_data.Add(xml_address_data);

            //Customer CRM Info
            XElement xml_customer_crm_info = PrepareCustomerCRMInfoDataXElement();
            // Appended after the address, so CustomerCRMInfo always follows Address among the
            // added children.
            xml_master_data.Add(xml_customer_crm_info);

            xml_mst.Add(xml_master_data);
            return xml_mst;
        }

        /// <summary>
        /// MenuItemId and TransId both take BaseData.TypeId, and MstId takes BaseData.Id, as in the
        /// address element.
        /// </summary>
        public XElement PrepareCustomerCRMInfoDataXElement()
        {
            string dob = string.Empty;
            string marriageAnniversary = string.Empty;
            string wifeOrHusbandDOB = string.Empty;
            string child1DOB = string.Empty;
            string child2DOB = string.Empty;

            // A date is written as its yyyyMMdd text unless it still holds the unset placeholder
            // LoginUserSession._defaultDate, in which case the attribute is an empty string.
            if (_customerCreationForHotelData.DOB != LoginUserSession._defaultDate) dob = _customerCreationForHotelData.DOBAsyyyyMMdd;
            if (_customerCreationForHotelData.MarriageAnniversary != LoginUserSession._defaultDate) marriageAnniversary = _customerCreationForHotelData.MarriageAnniversaryAsyyyyMMdd;
            if (_customerCreationForHotelData.WifeOrHusbandDOB != LoginUserSession._defaultDate) wifeOrHusbandDOB = _customerCreationForHotelData.WifeOrHusbandDOBAsyyyyMMdd;
            if (_customerCreationForHotelData.Child1DOB != LoginUserSession._defaultDate) child1DOB = _customerCreationForHotelData.Child1DOBAsyyyyMMdd;
            if (_customerCreationForHotelData.Child2DOB != LoginUserSession._defaultDate) child2DOB = _customerCreationForHotelData.Child2DOBAsyyyyMMdd;

            // MartialStatus and WifeOrHusband are written as stored, with no trimming, unlike the
            // address fields.
            XElement xml_customer_crm_info = new XElement("CustomerCRMInfo",
                 new XElement("CustomerCRMInfoData",
                   new XAttribute("MenuItemId", _customerCreationForHotelData.BaseData.TypeId),
                    new XAttribute("TransId", _customerCreationForHotelData.BaseData.TypeId),
                    new XAttribute("MstId", _customerCreationForHotelData.BaseData.Id),
                    new XAttribute("DOB", dob),
                    new XAttribute("MartialStatus", _customerCreationForHotelData.MartialStatus),
                    new XAttribute("MarriageAnniversary", marriageAnniversary),
                    new XAttribute("WifeOrHusband", _customerCreationForHotelData.WifeOrHusband),
                    new XAttribute("WifeOrHusbandDOB", wifeOrHusbandDOB),
                    new XAttribute("Child1DOB", child1DOB),
                    new XAttribute("Child2DOB", child2DOB)
                    )
                    );
            // Returns CustomerCRMInfo with exactly one CustomerCRMInfoData child, so callers can
            // append it whole.
            return xml_customer_crm_info;
        }

        /// <summary>
        /// Every text field must be non-null, since Trim is called on each one. A null field throws
        /// a NullReferenceException before any element is built.
        /// </summary>
        public XElement PrepareAddressDataXElement()
        {
            // Uses the same MenuItemId, TransId and MstId values as the CRM element. Trimming
            // turns " Pune " into "Pune" and an all-space field into an empty attribute.
            XElement xml_address = new XElement("Address",
           new XElement("AddressData",
               new XAttribute("MenuItemId", _customerCreationForHotelData.BaseData.TypeId),
               new XAttribute("TransId", _customerCreationForHotelData.BaseData.TypeId),
               new XAttribute("MstId", _customerCreationForHotelData.BaseData.Id),
               new XAttribute("Address1", _customerCreationForHotelData.Address1.Trim()),
              new XAttribute("Address2", _customerCreationForHotelData.Address2.Trim()),
               new XAttribute("Address3", _customerCreationForHotelData.Address3.Trim()),
               new XAttribute("City", _customerCreationForHotelData.City.Trim()),
               new XAttribute("State", _customerCreationForHotelData.State.Trim()),
               new XAttribute("Country", _customerCreationForHotelData.Country.Trim()),
               new XAttribute("PIN", _customerCreationForHotelData.PIN.Trim()),
               new XAttribute("MobileNo", _customerCreationForHotelData.MobileNo.Trim()),
               new XAttribute("AltMobileNo", _customerCreationForHotelData.AltMobileNo.Trim()),
               new XAttribute("OfficeNo", _customerCreationForHotelData.OfficeNo.Trim()),
               new XAttribute("ResidenceNo", _customerCreationForHotelData.ResidenceNo.Trim()),
               new XAttribute("ContactPerson", _customerCreationForHotelData.ContactPerson.Trim()),
                 new XAttribute("Email", _customerCreationForHotelData.Email.Trim()),
               new XAttribute("AltEmail", _customerCreationForHotelData.AltEmail.Trim())
                )
                );
            // Returns Address with exactly one AddressData child, mirroring the CRM element's
            // shape.
            return xml_address;
        }
        #endregion CUSTOMIZED CODE
    }
}
