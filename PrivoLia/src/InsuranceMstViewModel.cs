/*
 * Edits an insurance master. The constructor fills the type choices from the InsuranceType enum
 * and the account choices from ListHelper's top-50 lookup for the accounts group.
 * GetXElementForSave builds Mst, then the master element, then one InsuranceData row made from the
 * selected type and account.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class InsuranceMstViewModel
    {
        public InsuranceMstData _insuranceData;
        public List<MstType> InsuranceTypeList;
        public List<MstType> GroupList;
        public List<CommonMstData> InsuranceAccountList;
        private readonly ListHelper lh;
        public InsuranceMstViewModel()
        {
            _insuranceData = new InsuranceMstData();
            InsuranceTypeList = new List<MstType>();
            InsuranceAccountList = new List<CommonMstData>();
            lh = new ListHelper();
            // Replaces the empty list created above with the enum-built one; the account list on
            // the next line is replaced the same way from the lookup.
            InsuranceTypeList = GetInsuranceTypeList();
            InsuranceAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.BaseMaster);
        }
        public List<MstType> GetInsuranceTypeList()
        {
            var insuranceTypeList = new List<MstType>();
            // Each enum value becomes one MstType. Its id is the underlying integer from
            // Convert.ToInt32, and its text comes from LoginUserSession.GetEnumDescription. The
            // list order follows Enum.GetValues, which returns values sorted by value.
            var descriptions = Enum.GetValues(typeof(InsuranceType));
            foreach (var iType in descriptions)
            {
                var id = Convert.ToInt32(iType);
                var description = LoginUserSession.GetEnumDescription((Enum)iType);
                var insuranceType = new MstType(id, description);
                insuranceTypeList.Add(insuranceType);
            }
            return insuranceTypeList;
        }

        public XElement GetXElementForSave()
        {
            var mst = new XElement("Mst");
            var mstdata = lh.GetMasterDataXElement(_insuranceData.BaseData);
            var insuranceData = GetInsuranceXElement();
            mstdata.Add(insuranceData);
            mst.Add(mstdata);
            return mst;
        }
        private XElement GetInsuranceXElement()
        {
            // Writes one fixed row with RNo 1. Here TransId is the master's Id rather than its
            // TypeId, DoctorId carries the insurance type id and PatientId the account id, so both
            // selections must be non-null. The medicine fields are zero or empty.
            var el = new XElement("InsuranceData",
                                new XAttribute("MenuItemId", _insuranceData.BaseData.TypeId),
                                new XAttribute("TransId", _insuranceData.BaseData.Id),
                                new XAttribute("RNo", 1),
                                new XAttribute("DoctorId", _insuranceData.InsuranceType.Id),
                                new XAttribute("PatientId", _insuranceData.InsuranceAccount.Id),
                                new XAttribute("MedicineId", 0),
                                new XAttribute("Qty", 0),
                                new XAttribute("MedicineDetails", string.Empty));
            return el;
        }

        /// <summary>
        /// The selected insurance type and account are left as they were.
        /// </summary>
        public void ClearingValues()
        {
            _insuranceData.BaseData.Name = string.Empty;
            _insuranceData.BaseData.Code = string.Empty;
            _insuranceData.BaseData.Description = string.Empty;
        }
    }
}
