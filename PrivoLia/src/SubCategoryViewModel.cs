/*
 * Holds a sub-category record and builds the XML that saves it, optionally linked to a parent
 * product category. The constructor creates the record and an empty group list, then loads the
 * selectable categories through the list helper. SubCategoriesMstXElementData takes the helper's
 * master element for the record's base data. It adds a Category element only when a category has
 * been chosen, then wraps everything in a Mst root. ClearingValues blanks the text fields of the
 * same record.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class SubCategoryViewModel
    {
        public LocalSubCategoriesMstData _subCategoriesMstData;

        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// The empty list set here is replaced in the constructor by the helper's category list.
        /// </summary>
        public List<PartyMstData> CategoryList = new List<PartyMstData>();
        
        #region private
        private ListHelper lh;

        #endregion

        #region Public

        public SubCategoryViewModel()
        {
            _subCategoriesMstData = new LocalSubCategoriesMstData();
            GroupList = new List<MstType>();
            // The helper must exist before the next line uses it to load the categories.
            lh = new ListHelper();
            CategoryList = lh.GetTotalPartyMstDataList(MstTypeId.ProductCategory);
        }

        public XElement SubCategoriesMstXElementData()
        {
            XElement Mst = new XElement("Mst");

            XElement master = lh.GetMasterDataXElement(_subCategoriesMstData.BaseData);
            // An Id of 0 or less counts as no category chosen and the Category element is left
            // out; with Id 5 it is written as CategoryId="5". CategoryData and its BaseData must
            // be non-null.
            if (_subCategoriesMstData.CategoryData.BaseData.Id > 0)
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
                    new XAttribute("MstId", _subCategoriesMstData.BaseData.Id),
                    new XAttribute("Name", _subCategoriesMstData.BaseData.Name.Trim()),
                    new XAttribute("TypeId", _subCategoriesMstData.BaseData.TypeId),
                    new XAttribute("ParentId", _subCategoriesMstData.BaseData.ParentId),
                    new XAttribute("Code", _subCategoriesMstData.BaseData.Code.Trim()),
                    new XAttribute("Description", _subCategoriesMstData.BaseData.Description.Trim()),
                    new XAttribute("Inactive", _subCategoriesMstData.BaseData.Inactive),
                    new XAttribute("GroupId", _subCategoriesMstData.BaseData.GroupId));
            return MstData;
        }

        private XElement GetCategoryData()
        {
            // This produces Category > CategoryData, with MenuItemId and TransId both set from
            // BaseData.TypeId.
            XElement CategoryData =new XElement("Category",
                new XElement("CategoryData",
                new XAttribute("MenuItemId", _subCategoriesMstData.BaseData.TypeId),
                new XAttribute("TransId", _subCategoriesMstData.BaseData.TypeId),
                new XAttribute("MstId", _subCategoriesMstData.BaseData.Id),
                new XAttribute("CategoryId", _subCategoriesMstData.CategoryData.BaseData.Id)));
            return CategoryData;
        }

        public void ClearingValues()
        {
            // CategoryData is not cleared, so the previously chosen category still applies to the
            // next save.
            _subCategoriesMstData.BaseData.Name = string.Empty;
            _subCategoriesMstData.BaseData.Code = string.Empty;
            _subCategoriesMstData.BaseData.Description = string.Empty;
        }
        #endregion

    }

    
}
