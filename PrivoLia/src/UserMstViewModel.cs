/*
 * Holds one application user's editable details and the lists of roles and branches to choose
 * from, and turns the user into XML for saving. The constructor loads the role list, which depends
 * on the logged-in user's role and an admin check, and loads the first 50 branch masters through
 * ListHelper. GetUserXElement builds a Mst element whose MstData child comes from ListHelper. It
 * adds credentials, optional voucher series and discount sections, the branch rows, and a
 * MstUserId section when GroupId is zero. The credentials, master and branch builders read
 * UserRole.Id, so UserRole must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class UserMstViewModel
    {
        /// <summary>
        /// This is the shared record that ClearingValues resets and every XML builder reads; the
        /// form fills it in between those calls.
        /// </summary>
        public UserMstData _userData;
        public List<CommonMstData> _userRoleList;
        public List<CommonMstData> _userBranchesList;
        private ListHelper lh = new ListHelper();

        public UserMstViewModel()
        {
            _userData = new UserMstData();
            lh = new ListHelper();
            _userRoleList = GetUserRoleList();
            _userBranchesList = GetUserBranchesList();
            // Starts the branch list with one empty row, and GetBranchesXElementData never writes
            // the last row, so this row is not sent.
            _userData.AppBranchesDataSource.Add(new UserRoleApplicableBranchesData());
        }

        private List<CommonMstData> GetUserRoleList()
        {
            List<CommonMstData> userRoleList = lh.GetCommonMstDataList(MstTypeId.ApplicationUserRole);

            // Users whose role id is not 2 see the Administrators role (id 1) at the top of the
            // list; a role-2 user does not get it.
            if (LoginUserSession._userRoleId != 2)
            {
                CommonMstData dataObj = new CommonMstData(1, "Administrators");
                userRoleList.Insert(0, dataObj);
            }

            // Super Users (id 2) is inserted at index 1, so the list must already hold at least
            // one entry here, either from the database or the Administrators entry added above.
            if(UserValidationHelper.ValidationForAdminUser())
            {
                CommonMstData dataObj = new CommonMstData(2, "Super Users");
                userRoleList.Insert(1, dataObj);
            }

            return userRoleList;
        }

        private List<CommonMstData> GetUserBranchesList()
        {
            return lh.GetTop50MastersFromDataBase(MstTypeId.Branches, MasterType.OtherMasters);
        }

        /// <summary>
        /// Resets the form fields and leaves the branch list as a single empty row, the same state
        /// the constructor sets. UserRole becomes null, so a role must be chosen again before any
        /// builder that reads UserRole.Id runs.
        /// </summary>
        public void ClearingValues()
        {
            _userData.BaseData.Name = string.Empty;
            _userData.Password = string.Empty;
            _userData.UserRole = null;
            _userData.VoucherSeriesText = string.Empty;
            _userData.BaseData.Code = string.Empty;
            _userData.BaseData.Description = string.Empty;
            _userData.UserCodeId = 0;
            _userData.MaxDiscountRate = 0.00M;
            _userData.AppBranchesDataSource.Clear();
            _userData.AppBranchesDataSource.Add(new UserRoleApplicableBranchesData());

        }

        public XElement GetUserXElement()
        {
            XElement mst = new XElement("Mst");

            XElement xmstdata = lh.GetMasterDataXElement(_userData.BaseData);

            XElement xusercredentials = GetUserCredentialsXelementData();
            xmstdata.Add(xusercredentials);

            // The voucher series and discount sections are added only when they carry a value: a
            // null or empty text, or a rate of zero or below, leaves them out entirely.
            if (!string.IsNullOrEmpty(_userData.VoucherSeriesText))
            {
                XElement xmstvoucherseructure = GetMstVoucherSeriesTextXElementData();
                xmstdata.Add(xmstvoucherseructure);
            }

            if (_userData.MaxDiscountRate > 0.00m)
            {
                XElement xmaxdiscountrate = GetMaxDiscountRateXElementData();
                xmstdata.Add(xmaxdiscountrate);
            }

            // The Branches element is always added, even when it holds no rows.
            XElement xbranches = GetBranchesXElementData();
            xmstdata.Add(xbranches);

            // Only records with GroupId 0 get a MstUserId section, keyed by BaseData.TypeId and
            // Id.
            if (this._userData.BaseData.GroupId == 0) { XElement xmstuid = GetMstUserIdXElementData(); xmstdata.Add(xmstuid); }

            mst.Add(xmstdata);

            return mst;

        }

        /// <summary>
        /// MenuItemId and TransId both take BaseData.TypeId here, while the voucher and branch
        /// sections use MstTypeId.ApplicationUser.
        /// </summary>
        private XElement GetMstUserIdXElementData()
        {
            XElement xmstuid = new XElement("MstUserId",new XElement("MstUserIdData",
                                        new XAttribute("MenuItemId",_userData.BaseData.TypeId),
                                        new XAttribute("TransId", _userData.BaseData.TypeId),
                                        new XAttribute("MstId", _userData.BaseData.Id)));
            return xmstuid;
        }

        /// <summary>
        /// Builds a flat MstData element that puts every field in an attribute and uses fixed
        /// values for ParentId, GroupId and Inactive; GetUserXElement does not call it. XAttribute
        /// rejects null values, so Password, VoucherSeriesText, Code and Description must be
        /// non-null, as ClearingValues leaves them.
        /// </summary>
        public XElement GetMasterXElement()
        {
            XElement xmstdata = new XElement("MstData", 
                                    new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                    new XAttribute("TransId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                    new XAttribute("MstId", _userData.BaseData.Id),
                                    new XAttribute("Name", _userData.BaseData.Name),
                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                    new XAttribute("ParentId", 0),
                                    new XAttribute("UserPassword", _userData.Password),
                                    new XAttribute("UserRoleId", _userData.UserRole.Id),
                                    new XAttribute("VoucherSeriesText", _userData.VoucherSeriesText),
                                    new XAttribute("Code", _userData.BaseData.Code),
                                    new XAttribute("Description", _userData.BaseData.Description),
                                    new XAttribute("Inactive", "0"),
                                    new XAttribute("GroupId", 0));
            return xmstdata;
        }

        private XElement GetMaxDiscountRateXElementData()
        {
            XElement xmaxdiscountrate = new XElement("MaxDiscountRate", 
                                new XElement("MaxDiscountRateData",
                                    new XAttribute("MenuItemId", _userData.BaseData.TypeId),
                                    new XAttribute("TransId", _userData.BaseData.TypeId),
                                    new XAttribute("MstId", _userData.BaseData.Id),
                                    new XAttribute("MaxDiscountRate", _userData.MaxDiscountRate)
                                    ));
            return xmaxdiscountrate;
        }

        public XElement GetBranchesXElementData()
        {
            XElement xbranches = new XElement("Branches");
            if (_userData.AppBranchesDataSource.Count > 0)
            {
                int sno = 0;
                foreach (UserRoleApplicableBranchesData item in _userData.AppBranchesDataSource)
                {
                    sno++;
                    // sno counts from 1 and the last row is skipped. With three rows, rows 1 and 2
                    // are written with RNo 1 and 2 and the third is dropped, and a single-row list
                    // yields an empty Branches element. Each written row's Branch must be
                    // non-null, since its Id is read.
                    if (sno < _userData.AppBranchesDataSource.Count)
                    {
                        XElement xbranch = new XElement("BranchesData",
                                                new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                                new XAttribute("TransId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                                new XAttribute("RNo", sno),
                                                new XAttribute("UserId", _userData.BaseData.Id),
                                                new XAttribute("UserRoleId", _userData.UserRole.Id),
                                                new XAttribute("BranchId", item.Branch.Id));
                        xbranches.Add(xbranch);
                    }
                }
            }

            return xbranches;
        }

        /// <summary>
        /// Writes the password exactly as held in _userData, together with the user's Id, Name and
        /// role id.
        /// </summary>
        public XElement GetUserCredentialsXelementData()
        {
            XElement xusercredentials = new XElement("UserCredentials",
                                        new XElement("UserCredentialsData",
                                        new XAttribute("UserId", _userData.BaseData.Id),
                                        new XAttribute("UserName", _userData.BaseData.Name),
                                        new XAttribute("UserPassword", _userData.Password),
                                        new XAttribute("UserRoleId", _userData.UserRole.Id)));
            return xusercredentials;
        }

        public XElement GetMstVoucherSeriesTextXElementData()
        {
            XElement xmstvoucherseructure = new XElement("MstVoucherSeriesText",
                                            new XElement("MstVoucherSeriesTextData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                            new XAttribute("TransId", Convert.ToInt32(MstTypeId.ApplicationUser)),
                                            new XAttribute("MstId", _userData.BaseData.Id),
                                            new XAttribute("VoucherSeriesText", _userData.VoucherSeriesText)));
            return xmstvoucherseructure;
        }
    }
}
