/*
 * Holds a type record and builds the XML that saves it, optionally linked to a product
 * sub-category. The constructor creates the record, an empty group list and the helpers, then
 * loads the selectable sub-categories through the list helper. SubCategoriesMstXElementData takes
 * the helper's master element for the base data and adds a link element only when a sub-category
 * is chosen. It then wraps the result in a Mst root. ClearingValues blanks the text fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class TypeViewModel
    {
        public LocalTypeMstData _typeMstData;

        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// The constructor replaces this empty list with the helper's sub-category list.
        /// </summary>
        public List<PartyMstData> SubCategoryList = new List<PartyMstData>();
        
        #region private
        private ListHelper lh;
        private DataConnHelper dch;

        #endregion

        #region Public

        public TypeViewModel()
        {
            _typeMstData = new LocalTypeMstData();
            GroupList = new List<MstType>();
            lh = new ListHelper();
            dch = new DataConnHelper();
            // This uses lh, so it must run after lh is created above.
            SubCategoryList = lh.GetTotalPartyMstDataList(MstTypeId.ProductSubCategory);
        }

        public XElement SubCategoriesMstXElementData()
        {
            
            XElement Mst = new XElement("Mst");

            XElement master = lh.GetMasterDataXElement(_typeMstData.BaseData);
            // An Id of 0 or less means no sub-category is chosen and no link element is added.
            // SubCategoryData and its BaseData must be non-null.
            if (_typeMstData.SubCategoryData.BaseData.Id > 0)
            {
                XElement SubCat = GetCategoryData();
                master.Add(SubCat);
            }

            Mst.Add(master);
            return Mst;
        }

        private XElement MasterXElementData()
        {

            XElement MstData =
                    new XElement("MstData",
                    new XAttribute("MstId", _typeMstData.BaseData.Id),
                    new XAttribute("Name", _typeMstData.BaseData.Name.Trim()),
                    new XAttribute("TypeId", _typeMstData.BaseData.TypeId),
                    new XAttribute("ParentId", _typeMstData.BaseData.ParentId),
                    new XAttribute("Code", _typeMstData.BaseData.Code.Trim()),
                    new XAttribute("Description", _typeMstData.BaseData.Description.Trim()),
                    new XAttribute("Inactive", _typeMstData.BaseData.Inactive),
                    new XAttribute("GroupId", _typeMstData.BaseData.GroupId));
            return MstData;
        }

        private XElement GetCategoryData()
        {
            // The element names are Category and CategoryData, but the linked Id goes into a
            // SubCategoryId attribute, for example SubCategoryId="7".
            XElement CategoryData = new XElement("Category",
                new XElement("CategoryData",
                new XAttribute("MenuItemId", _typeMstData.BaseData.TypeId),
                new XAttribute("TransId", _typeMstData.BaseData.TypeId),
                new XAttribute("MstId", _typeMstData.BaseData.Id),
                new XAttribute("SubCategoryId", _typeMstData.SubCategoryData.BaseData.Id)));
            return CategoryData;
        }

        public void ClearingValues()
        {
            // SubCategoryData and the Id fields are left unchanged by the reset.
            _typeMstData.BaseData.Name = string.Empty;
            _typeMstData.BaseData.Code = string.Empty;
            _typeMstData.BaseData.Description = string.Empty;
        }
        #endregion

    }

    
}
