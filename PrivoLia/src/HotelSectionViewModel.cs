/*
 * Holds the editable state of a hotel section record, its optional service tax, and two grids of
 * user roles and product groups, and turns them into one XML document for saving. The constructor
 * loads the picker lists, seeds each grid with one empty row and loads the price lists.
 * PrepareXelementData writes the master element under a Mst root, nests service tax inside it when
 * the caller passes true, and adds the role and group elements as siblings. Both grid writers skip
 * the last row, and ClearingValues returns to the one-row state.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace PrivoLia
{
   public class HotelSectionViewModel
    {
        public List<MstType> GroupList { get; set; }
        public CommonMstData _baseMstData;
        public HotelSectionServiceTaxData _serviceTaxData;
        public HotelSectionApplicableUserRole userRoleData;
        public HotelSectionProductGroups productGroupsData;
        private ListHelper lh;
        /// <summary>
        /// Role choices for the user-role grid; the list starts with an Administrators entry ahead
        /// of the roles ListHelper returns.
        /// </summary>
        public List<CommonMstData> _userRoleList;
        public List<MstType> _productGroupsList;
        /// <summary>
        /// Constructor
        /// </summary>
        public HotelSectionViewModel()
        {
            lh = new ListHelper();
            _baseMstData = new CommonMstData();
            _serviceTaxData = new HotelSectionServiceTaxData();
            userRoleData = new HotelSectionApplicableUserRole();
            productGroupsData = new HotelSectionProductGroups();
            _userRoleList = GetUserRoleList();
            GroupList = new List<MstType>();
            _productGroupsList = GetProductGroupsList();
            // One empty row per grid; the writers skip the last row, so this row is never saved.
            userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());
            productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());
            ListLoadingProcess();
        }
        /// <summary>
        /// GetUserRoleList
        /// </summary>
        /// <returns></returns>
        List<CommonMstData> GetUserRoleList()
        {
            List<CommonMstData> roleList;
            roleList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.UserRole);
            CommonMstData RoleAdmin = new CommonMstData(1, "Administrators");
            // Inserting at index 0 puts the fixed entry with id 1 first, and the loaded roles
            // follow in the order ListHelper gave them.
            roleList.Insert(0, RoleAdmin);
            return roleList;
        }
        /// <summary>
        /// GetProductGroupsList
        /// </summary>
        /// <returns></returns>
        List<MstType> GetProductGroupsList()
        {
            List<MstType> groupsList;
            groupsList = lh.GetGroupList(LandevelEnums.MstTypeId.HotelSection);
            return groupsList;
        }
        /// <summary>
        /// ListLoadingProcess
        /// </summary>
        public void ListLoadingProcess()
        {
            // Price lists are loaded only when the login session list is not null; otherwise
            // PriceListList keeps its previous value.
            if (LoginUserSession._LoginMstDataList != null)
            {
                _serviceTaxData.PriceListList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceList);
            }
        }
        /// <summary>
        /// ClearingValues
        /// </summary>
        public void ClearingValues()
        {
            _baseMstData.Name = string.Empty;
            _baseMstData.Code = string.Empty;
            _baseMstData.Description = string.Empty;

            // With PriceList null and the rate zero, ValidateServiceTaxData returns false until
            // the user enters one of them again.
            _serviceTaxData.PriceList = null;
            _serviceTaxData.ServiceTaxRate = decimal.Zero;
            _serviceTaxData.ServiceTax = false;

            userRoleData.AppUserRoleDataSource.Clear();
            userRoleData.AppUserRoleDataSource.Add(new HotelSectionApplicableUserRole());

            productGroupsData.ProductGroupsDataSource.Clear();
            productGroupsData.ProductGroupsDataSource.Add(new HotelSectionProductGroups());

        }
        /// <summary>
        /// PrepareXelementData
        /// </summary>
        /// <returns></returns>
        public XElement PrepareXelementData(bool stIsvalid)
        {
            XElement xMain = new XElement("Mst");
            XElement xMstData = lh.GetMasterDataXElement(_baseMstData);
            // stIsvalid decides whether the ServiceTax element is written; when it is true,
            // PriceList must not be null because its Id is read directly.
            if (stIsvalid)
            {
                XElement xServiceTax = new XElement(new XElement("ServiceTax",
                                   new XElement("ServiceTaxData",
                                      new XAttribute("MenuItemId", _baseMstData.TypeId),
                                      new XAttribute("TransId", _baseMstData.TypeId),
                                      new XAttribute("MstId", _baseMstData.Id),
                                      new XAttribute("PriceListId", _serviceTaxData.PriceList.Id),
                                      new XAttribute("ServiceTaxRate", _serviceTaxData.ServiceTaxRate))));
                xMstData.Add(xServiceTax);
            }
            XElement xSameDeviceData = GetUserRoleXElementData();
            XElement xStorageDeviceData = GetProductGroupsXElementData();

            // MstData comes first, then the user-role element, then the product-group element, all
            // as direct children of Mst.
            xMain.Add(xMstData);
            xMain.Add(xSameDeviceData);
            xMain.Add(xStorageDeviceData);

            return xMain;
        }
        /// <summary>
        /// ValidateServiceTaxData
        /// </summary>
        /// <returns></returns>
        public bool ValidateServiceTaxData()
        {
            bool isValid = false;
            // Either a price list with a positive Id or a positive rate is enough: a rate of 5
            // with no price list gives true, while price list Id 0 with rate 0 gives false.
            if ((_serviceTaxData.PriceList != null && _serviceTaxData.PriceList.Id > 0) || _serviceTaxData.ServiceTaxRate > decimal.Zero)
            {
                isValid = true;
            }
            return isValid;
        }
        /// <summary>
        /// GetUserRoleXElementData
        /// </summary>
        /// <returns></returns>
        public XElement GetUserRoleXElementData()
        {
            XElement xMain = new XElement("FeeCollectionOtherFee");
            if (userRoleData.AppUserRoleDataSource.Count > 0)
            {
                // counter is 1-based and becomes RNo; a row is written only while counter is below
                // Count, so 3 rows write RNo 1 and 2, and a single row writes nothing.
                int counter = 0;
                foreach (HotelSectionApplicableUserRole row in userRoleData.AppUserRoleDataSource)
                {
                    counter++;
                    if (counter < userRoleData.AppUserRoleDataSource.Count)
                    {
                        // Each row stores the role Id in FeeComponentId and the section's own Id
                        // in FeeAccountId; MenuItemId and TransId are the integer value of
                        // MstTypeId.HotelSection, and the remaining attributes are fixed zero or
                        // empty values.
                        XElement xUserRoleData = new XElement("FeeCollectionData",
                                              new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MstTypeId.HotelSection)),
                                              new XAttribute("TransId", Convert.ToInt32(LandevelEnums.MstTypeId.HotelSection)),
                                              new XAttribute("RNo", counter),
                                              new XAttribute("FeeComponentId", row.UserRole.Id),
                                              new XAttribute("FeeAccountId", _baseMstData.Id),
                                              new XAttribute("IsExaminationFee", 0),
                                              new XAttribute("AmountReceived", decimal.Zero),
                                              new XAttribute("LineInfo", string.Empty));
                        xMain.Add(xUserRoleData);
                    }
                }
            }
            return xMain;
        }
        /// <summary>
        /// GetProductGroupsXElementData
        /// </summary>
        /// <returns></returns>
        public XElement GetProductGroupsXElementData()
        {
            XElement xMain = new XElement("MstVehicleModelColor");
            if (productGroupsData.ProductGroupsDataSource.Count > 0)
            {
                int counter = 0;
                foreach (HotelSectionProductGroups row in productGroupsData.ProductGroupsDataSource)
                {
                    counter++;
                    // Same last-row rule as the user roles; each written row stores its product
                    // group Id in ColorId and the section Id in MstId, so every written row needs
                    // ProductGroups set.
                    if (counter < productGroupsData.ProductGroupsDataSource.Count)
                    {
                        XElement xProductGroupsData = new XElement("MstVehicleModelColorData",
                                              new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MstTypeId.HotelSection)),
                                              new XAttribute("TransId", Convert.ToInt32(LandevelEnums.MstTypeId.HotelSection)),
                                              new XAttribute("MstId", _baseMstData.Id),
                                              new XAttribute("RNo", counter),
                                              new XAttribute("ColorId", row.ProductGroups.Id));
                        xMain.Add(xProductGroupsData);
                    }
                }
            }
            return xMain;
        }
    }
}
