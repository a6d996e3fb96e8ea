/*
 * Holds a grade master tied to one product and serializes it for saving. An Mst element wraps the
 * shared base-data element, which receives a GradeHeader holding one GradeHeaderData element. The
 * constructor also preloads ProductList through the list helper.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.MastersModel
{
    #region View Model Class - GradeMstViewModel
    // View Model Class - GradeMstViewModel
    public class GradeMstViewModel
    {
        #region Main Defines
        // Common For All
        public GradeMstHeaderData _gradeMstHeaderData;
        public List<MstType> GroupList;  // Dummy
        private ListHelper lh;
        #endregion
        
        #region Source Query Defines
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        #endregion

        #region Constructor
        public GradeMstViewModel()
        {
            lh = new ListHelper();
            _gradeMstHeaderData = new GradeMstHeaderData();
            GroupList = new List<MstType>();
            // Replaces the empty list from the field initializer with what
            // ListHelper.GetTop50ItemMstDataList returns for MstTypeId.Product; this query runs on
            // every construction.
            ProductList = lh.GetTop50ItemMstDataList(MstTypeId.Product);
        }
        #endregion

        #region Convert XML Document
        // Saving Converting XML Document
        public XElement GetXElementDataForSave()
        {
            XElement xeDetailMaster = new XElement("Mst");
            // Uses a fresh ListHelper rather than the lh field; only GetMasterDataXElement is
            // called on it.
            XElement xeBaseData = new ListHelper().GetMasterDataXElement(_gradeMstHeaderData.BaseData);
            XElement xGradeMstBodyData = GetGradeHeaderDataXElement();
            xeBaseData.Add(xGradeMstBodyData);
            xeDetailMaster.Add(xeBaseData);

            return xeDetailMaster;
        }
        private XElement GetGradeHeaderDataXElement()
        {
            // MenuItemId and TransId both carry BaseData.TypeId, and ProductId is read through
            // Product.BaseData.Id, so Product and its BaseData must be set when saving.
            XElement xeBomHeader = new XElement("GradeHeader",
                                                    new XElement("GradeHeaderData",
                                                        new XAttribute("MenuItemId", _gradeMstHeaderData.BaseData.TypeId),
                                                        new XAttribute("TransId", _gradeMstHeaderData.BaseData.TypeId),
                                                        new XAttribute("MstId", _gradeMstHeaderData.BaseData.Id),
                                                        new XAttribute("ProductId", _gradeMstHeaderData.Product.BaseData.Id)
                                                        )
                                                );
            return xeBomHeader;
        }
        #endregion

        #region Clear
        // Clear
        public void ClearingValues()
        {
            // Only the text fields are cleared; the selected Product, BaseData.Id and ProductList
            // stay as they are.
            _gradeMstHeaderData.BaseData.Name = string.Empty;
            _gradeMstHeaderData.BaseData.Code = string.Empty;
            _gradeMstHeaderData.BaseData.Description = string.Empty;
        }
        #endregion
    }
    #endregion
}
