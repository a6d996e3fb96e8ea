using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model of the TMS base master screen (TmsBaseMasterUC and the masters built on it): one
    /// entry with its group and address, packed as Mst &gt; MstData &gt; Address for
    /// P_TmsBaseMstData, the shape the screen reads back.
    /// </summary>
    public class TmsBaseMasterViewModel
    {
        public ItemsData _ItemMstData;
        public List<MstType> GroupList;
        ListHelper lh;

        public TmsBaseMasterViewModel()
        {
            _ItemMstData = new ItemsData();
            GroupList = new List<MstType>();
            lh = new ListHelper();
        }

        public XElement PrepareCustomerAccountMstDataXElement(bool addressDataIsValid)
        {
            XElement mstElement = lh.GetMasterDataXElement(_ItemMstData.BaseData);
            if (addressDataIsValid)
            {
                AccountAddressData a = _ItemMstData.AddressData;
                mstElement.Add(new XElement("Address", new XAttribute("MstId", _ItemMstData.BaseData.Id), new XAttribute("Address1", a.Address1.Trim()), new XAttribute("Address2", a.Address2.Trim()), new XAttribute("Address3", a.Address3.Trim()), new XAttribute("City", a.City.Trim()), new XAttribute("State", a.State.Trim()), new XAttribute("Country", a.Country.Trim()), new XAttribute("PIN", a.PIN.Trim()), new XAttribute("MobileNo", a.MobileNo.Trim()), new XAttribute("AltMobileNo", a.AltMobileNo.Trim()), new XAttribute("OfficeNo", a.OfficeNo.Trim()), new XAttribute("ResidenceNo", a.ResidenceNo.Trim()), new XAttribute("ContactPerson", a.ContactPerson.Trim()), new XAttribute("Email", a.Email.Trim()), new XAttribute("AltEmail", a.AltEmail.Trim())));
            }
            return new XElement("Mst", mstElement);
        }

        public bool EnteredAddressDataIsValid(AccountAddressData data)
        {
            return !string.IsNullOrEmpty(data.Address1.Trim()) || !string.IsNullOrEmpty(data.Address2.Trim()) || !string.IsNullOrEmpty(data.Address3.Trim()) || !string.IsNullOrEmpty(data.City.Trim()) || !string.IsNullOrEmpty(data.State.Trim()) || !string.IsNullOrEmpty(data.Country.Trim()) || !string.IsNullOrEmpty(data.PIN.Trim()) || !string.IsNullOrEmpty(data.MobileNo.Trim()) || !string.IsNullOrEmpty(data.AltMobileNo.Trim()) || !string.IsNullOrEmpty(data.OfficeNo.Trim()) || !string.IsNullOrEmpty(data.ResidenceNo.Trim()) || !string.IsNullOrEmpty(data.ContactPerson.Trim()) || !string.IsNullOrEmpty(data.Email.Trim()) || !string.IsNullOrEmpty(data.AltEmail.Trim());
        }

        /// <summary>A copy of the entered address for the tree node's cache.</summary>
        public AccountAddressData MasterAddressDataAddtoList(AccountAddressData data)
        {
            AccountAddressData copy = new AccountAddressData();
            copy.MstId = _ItemMstData.BaseData.Id;
            CopyAddress(data, copy);
            return copy;
        }

        public void EditMasterAddressDataListToControls(AccountAddressData data)
        {
            CopyAddress(data, _ItemMstData.AddressData);
        }

        public void ClearingValues()
        {
            _ItemMstData.BaseData.Name = string.Empty;
            _ItemMstData.BaseData.Code = string.Empty;
            _ItemMstData.BaseData.Description = string.Empty;
            CopyAddress(new AccountAddressData(), _ItemMstData.AddressData);
        }

        void CopyAddress(AccountAddressData from, AccountAddressData to)
        {
            to.Address1 = from.Address1.Trim();
            to.Address2 = from.Address2.Trim();
            to.Address3 = from.Address3.Trim();
            to.City = from.City.Trim();
            to.State = from.State.Trim();
            to.Country = from.Country.Trim();
            to.PIN = from.PIN.Trim();
            to.MobileNo = from.MobileNo.Trim();
            to.AltMobileNo = from.AltMobileNo.Trim();
            to.OfficeNo = from.OfficeNo.Trim();
            to.ResidenceNo = from.ResidenceNo.Trim();
            to.ContactPerson = from.ContactPerson.Trim();
            to.Email = from.Email.Trim();
            to.AltEmail = from.AltEmail.Trim();
        }
    }
}
