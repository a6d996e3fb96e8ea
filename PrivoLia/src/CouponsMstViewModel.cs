/*
 * Holds the edit state for a coupon master and turns it into save XML. The constructor loads the
 * header accounts that can be picked as the coupon account. GetXElementForSave wraps the base
 * master element, with one CouponsData child appended, inside a Mst element.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class CouponsMstViewModel
    {
        public CouponsMstData _couponsData;
        public List<MstType> GroupList;
        public List<CommonMstData> CouponsAccountList;

        ListHelper lh = new ListHelper();

        public CouponsMstViewModel()
        {
            _couponsData = new CouponsMstData();
            FillHeaderMasterDataByLoginSession();
        }
        private void FillHeaderMasterDataByLoginSession()
        {
            CouponsAccountList = new List<CommonMstData>();
            CouponsAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Header);
        }
        public XElement GetXElementForSave()
        {
            //Master Xelement
            XElement mstDataXelement = new XElement("Mst");

            XElement baseMstXelement = lh.GetMasterDataXElement(_couponsData.BaseData);
            XElement coupounsXelement = GetCouponsXElement();
            baseMstXelement.Add(coupounsXelement);

            mstDataXelement.Add(baseMstXelement);

            return mstDataXelement;
        }

        XElement GetCouponsXElement()
        {
            // There is always exactly one row, with RNo 1: the chosen coupon account's Id goes out
            // as DoctorId, and the patient, medicine, quantity and details attributes carry fixed
            // zero or empty values; TransId here is the record's Id, not its TypeId.
            XElement xele = new XElement("CouponsData",
                  new XAttribute("MenuItemId", _couponsData.BaseData.TypeId),
                   new XAttribute("TransId", _couponsData.BaseData.Id),
                  new XAttribute("RNo", 1),

                  new XAttribute("DoctorId", _couponsData.CouponAccount.Id),
                  new XAttribute("PatientId", 0),
                  new XAttribute("MedicineId", 0),
                  new XAttribute("Qty", 0m),
                  new XAttribute("MedicineDetails", string.Empty)

                );
            return xele;
        }

        public void ClearingValues()
        {
            // Only the text fields are reset; the selected coupon account stays.
            _couponsData.BaseData.Name = string.Empty;
            _couponsData.BaseData.Code = string.Empty;
            _couponsData.BaseData.Description = string.Empty;
        }
    }
}
