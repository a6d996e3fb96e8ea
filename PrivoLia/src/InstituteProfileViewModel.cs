/*
 * Holds one institute's profile and its list of period rows for an edit screen, and turns them
 * into XML elements for saving. The constructor gives the period list one starting row. The
 * address serializer and the clearing method both work on the same InstituteInfo object. The
 * period serializer walks the period list and drops rows whose name is empty. ClearingValues sets
 * the lookup objects to null, so they must be filled in again before the address XML is built.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    public class InstituteProfileViewModel
    {
        /// <summary>
        /// Profile root shared by both serializers and the clearing method; both serializers read
        /// it at call time.
        /// </summary>
        public LocalInstituteProfileData _instMstData;
        /// <summary>
        /// This row object is also the first entry in InstitutePeriodsDataSource, so an edit made
        /// through this field is seen by SaveInstitutePeriodsXEle.
        /// </summary>
        public InstitutePeriodsData _institutePeriodsData;
        public List<CommonMstData> InstituteTypeList;
        public List<CommonMstData> InstituteMediumList;
        public List<CommonMstData> CityList;
        public List<CommonMstData> AreaList;
        public List<CommonMstData> StateList;
        public List<MstType> GroupList;

        public InstituteProfileViewModel()
        {
            _instMstData = new LocalInstituteProfileData();
            _institutePeriodsData = new InstitutePeriodsData();
            // The period list starts with one row; it stays out of the XML until its PeriodName is
            // set to a non-empty string.
            _instMstData.InstitutePeriodsDataSource.Add(_institutePeriodsData);
            GroupList = new List<MstType>();
        }

        public void ClearingValues()
        {
            // Only the profile fields are reset; the period rows and the lookup lists keep their
            // contents.
            InstituteInfoClearing();
        }
        public XElement GetInstituteAddressDataXEle()
        {
            // Every value becomes an attribute of a single InstituteProfileData child. The type,
            // medium, state, city and area Ids are read through their objects, so those objects
            // must not be null here, as they are just after ClearingValues. XAttribute also throws
            // on a null value.
            XElement xele = new XElement("InstituteProfile",
                    new XElement("InstituteProfileData",
                            new XAttribute("InstituteName", _instMstData.InstituteInfo.InstituteName),
                            new XAttribute("InstituteTypeId", _instMstData.InstituteInfo.InstituteType.Id),
                            new XAttribute("InstituteMediumId", _instMstData.InstituteInfo.InstituteMedium.Id),
                            new XAttribute("Code", _instMstData.InstituteInfo.Code),
                            new XAttribute("Address1", _instMstData.InstituteInfo.Address1),
                            new XAttribute("Address2", _instMstData.InstituteInfo.Address2),
                            new XAttribute("StateId", _instMstData.InstituteInfo.State.Id),
                            new XAttribute("CityId", _instMstData.InstituteInfo.City.Id),
                            new XAttribute("AreaId", _instMstData.InstituteInfo.Area.Id),
                            new XAttribute("Pincode", _instMstData.InstituteInfo.PINCode),
                            new XAttribute("PhoneNo", _instMstData.InstituteInfo.PhoneNumber),
                            new XAttribute("MobileNo", _instMstData.InstituteInfo.MobileNumber),
                            new XAttribute("Fax", _instMstData.InstituteInfo.FAX),
                            new XAttribute("Email", _instMstData.InstituteInfo.EMail),
                            new XAttribute("Website", _instMstData.InstituteInfo.Website),
                            new XAttribute("RegistrationNo", _instMstData.InstituteInfo.RegistrationNumber),
                            new XAttribute("RegistrationDate", _instMstData.InstituteInfo.RegistrationDateAsString),
                            new XAttribute("PanNo", _instMstData.InstituteInfo.PANNumber),
                            new XAttribute("Logo", _instMstData.InstituteInfo.ImagePath)));
            return xele;
        }

        public XElement SaveInstitutePeriodsXEle()
        {
            XElement xele = new XElement("InstitutePeriods");
            // Counts every row, including skipped ones, so RNo is the row's 1-based position in
            // the list: rows "A", "", "B" produce RNo 1 and 3.
            int rcnt = 0;
            foreach (var instData in _instMstData.InstitutePeriodsDataSource)
            {
                rcnt++;
                // Compares only against String.Empty, so blank rows added for editing are not
                // written out.
                if (instData.PeriodName != String.Empty)
                {
                    // MenuItemId and TransId both take the same BaseData.TypeId value.
                    XElement R = new XElement("InstitutePeriodsData",
                                        new XAttribute("MenuItemId", _instMstData.BaseData.TypeId),
                                        new XAttribute("TransId", _instMstData.BaseData.TypeId),
                                        new XAttribute("RNo", rcnt),
                                        new XAttribute("PeriodName", instData.PeriodName),
                                        new XAttribute("FromTime", instData.FromTime),
                                        new XAttribute("ToTime", instData.ToTime),
                                        new XAttribute("Sequence", instData.Sequence),
                                        new XAttribute("BreakPeriod", instData.IsBreakPeriod));
                    xele.Add(R);
                }
            }

            return xele;
        }

        void InstituteInfoClearing()
        {
            _instMstData.InstituteInfo.InstituteName = String.Empty;
            // The lookup fields are set to null rather than to an empty object, which is why the
            // address serializer needs them reassigned first.
            _instMstData.InstituteInfo.InstituteMedium = null;
            _instMstData.InstituteInfo.InstituteType = null;
            _instMstData.InstituteInfo.Code = String.Empty;
            _instMstData.InstituteInfo.Address1 = String.Empty;
            _instMstData.InstituteInfo.Address2 = String.Empty;
            _instMstData.InstituteInfo.State = null;
            _instMstData.InstituteInfo.City = null;
            _instMstData.InstituteInfo.Area = null;
            _instMstData.InstituteInfo.PINCode = String.Empty;
            _instMstData.InstituteInfo.PhoneNumber = String.Empty;
            _instMstData.InstituteInfo.MobileNumber = String.Empty;
            _instMstData.InstituteInfo.EMail = String.Empty;
            _instMstData.InstituteInfo.FAX = String.Empty;
            _instMstData.InstituteInfo.Website = String.Empty;
            _instMstData.InstituteInfo.RegistrationNumber = String.Empty;
            // The date is reset to the current time rather than to an empty value, so a cleared
            // profile still has a date to show.
            _instMstData.InstituteInfo.RegistrationDate = DateTime.Now;
            _instMstData.InstituteInfo.PANNumber = String.Empty;
            _instMstData.InstituteInfo.ImagePath = String.Empty;
        }
    }
}
