/*
 * Holds the state the scheme screen's handlers share: one InfinitySchemesData each for the header
 * and the three scheme kinds, a row collection for each grid, and the product lists the combos
 * draw from. Each data object and seeded row is built with a reference back to this view model.
 * GetBranchAndCategoryWiselist uses _normalSchemesData's property type to decide whether to reload
 * a row's check-box product list. The GetMastersFromDataBase overloads build that list from an
 * "All" entry plus the rows a stored procedure returns as XML, and isEdit changes how the "All"
 * entry is built.
 */
using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace ZendaVan.InfinitySchemes
{
    public class InfinitySchemesViewModel
    {
        /// <summary>
        /// Turns each returned XML element into a CommonMstData in GetMastersFromDataBase.
        /// </summary>
        ListHelper lh = null;
        /// <summary>
        /// Makes the stored procedure call in GetMastersFromDataBase.
        /// </summary>
        DataConnHelper dch = null;

        #region Public Variables

        public InfinitySchemesData _headerData;
        /// <summary>
        /// Written by the control's product combo handlers, so its Product holds whatever the last
        /// combo to load or change chose; its SchemePropertyType steers
        /// GetBranchAndCategoryWiselist.
        /// </summary>
        public InfinitySchemesData _normalSchemesData;
        public InfinitySchemesData _comboSchemesData;
        public InfinitySchemesData _billSchemesData;

        /// <summary>
        /// Row sources for the normal-scheme grids. The control's handlers add, remove and reset
        /// rows here, and ObservableCollection raises a change notification for each edit.
        /// </summary>
        public ObservableCollection<InfinitySchemesData> _normalSchemesQtyDataSource;
        public ObservableCollection<InfinitySchemesData> _normalSchemesDiscountDataSource;
        public ObservableCollection<InfinitySchemesData> _normalSchemesQtyBaseDataSource;
        public ObservableCollection<InfinitySchemesData> _normalSchemesLMRPDataSource;
        public ObservableCollection<InfinitySchemesData> _normalSchemesFRDataSource;

        public ObservableCollection<InfinitySchemesData> _comboSchemesDataSource;
        public ObservableCollection<InfinitySchemesData> _billSchemesDataSource;

        /// <summary>
        /// These lists start empty. Handlers that read index 0, such as the product combo Loaded
        /// handlers, need them filled first.
        /// </summary>
        public List<CommonMstData> NSQtyProductList;
        public List<CommonMstData> NSQtyFreeProductList;
        public List<CommonMstData> NSDiscountProductList;
        public List<CommonMstData> NSQtyBaseProductList;
        public List<CommonMstData> CSProductList;
        public List<CommonMstData> NSLMRPDProductList;
        public List<CommonMstData> NSLMRPDFreeProductList;
        public List<CommonMstData> NSFRDProductList;
        public List<CommonMstData> _userBranchesList;

        public List<MstType> schemeTypeList = new List<MstType>();
        public List<MstType> schemePropertyTypeList = new List<MstType>();

        /// <summary>
        /// While false, the "All" entry in GetMastersFromDataBase is built with the three-argument
        /// CommonMstData constructor and true.
        /// </summary>
        public bool isEdit = false;

        #endregion

        #region constructors
        /// <summary>
        /// Five of the seven row collections get one blank row, so their grids open with a line to
        /// edit. _normalSchemesLMRPDataSource and _normalSchemesFRDataSource start empty.
        /// </summary>
        public InfinitySchemesViewModel()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();

            _headerData = new InfinitySchemesData(this);
            _normalSchemesData = new InfinitySchemesData(this);
            _comboSchemesData = new InfinitySchemesData(this);
            _billSchemesData = new InfinitySchemesData(this);

            _normalSchemesQtyDataSource = new ObservableCollection<InfinitySchemesData>();
            _normalSchemesDiscountDataSource = new ObservableCollection<InfinitySchemesData>();
            _normalSchemesQtyBaseDataSource = new ObservableCollection<InfinitySchemesData>();
            _normalSchemesLMRPDataSource = new ObservableCollection<InfinitySchemesData>();
            _normalSchemesFRDataSource = new ObservableCollection<InfinitySchemesData>();

            _comboSchemesDataSource = new ObservableCollection<InfinitySchemesData>();
            _billSchemesDataSource = new ObservableCollection<InfinitySchemesData>();

            _normalSchemesQtyDataSource.Add(new InfinitySchemesData(this));
            _normalSchemesDiscountDataSource.Add(new InfinitySchemesData(this));
            _normalSchemesQtyBaseDataSource.Add(new InfinitySchemesData(this));
            _comboSchemesDataSource.Add(new InfinitySchemesData(this));
            _billSchemesDataSource.Add(new InfinitySchemesData(this));

            NSQtyProductList = new List<CommonMstData>();
            NSQtyFreeProductList = new List<CommonMstData>();
            NSDiscountProductList = new List<CommonMstData>();
            NSQtyBaseProductList = new List<CommonMstData>();
            CSProductList = new List<CommonMstData>();
            NSLMRPDProductList = new List<CommonMstData>();
            NSLMRPDFreeProductList = new List<CommonMstData>();
            NSFRDProductList = new List<CommonMstData>();
            _userBranchesList = new List<CommonMstData>();
        }
        #endregion

        #region Get the SP data

        #region GetBranchAndCategoryWiselist
        /// <summary>
        /// Reloads data.ComboCheckBoxProductList only when _normalSchemesData has a property type
        /// whose Id is SpecificProdMultipleQty or EachprodNow3HasCode. Both branches make the same
        /// call with the type Id and the row's product Id, so data and data.Product must be set.
        /// For a missing or other type the row's list is left unchanged.
        /// </summary>
        public void GetBranchAndCategoryWiselist(InfinitySchemesData data)
        {
            if (_normalSchemesData.SchemePropertyType != null && _normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.SpecificProdMultipleQty)))   // Specific Product - Multiple Qty
            {
                data.ComboCheckBoxProductList = GetMastersFromDataBase(MstTypeId.Product, _normalSchemesData.SchemePropertyType.Id, data.Product.Id);
            }
            else if (_normalSchemesData.SchemePropertyType != null && _normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.EachprodNow3HasCode)))   //Each Product - Now 3 Has Code
            {
                data.ComboCheckBoxProductList = GetMastersFromDataBase(MstTypeId.Product, _normalSchemesData.SchemePropertyType.Id, data.Product.Id);
            }
        }
        #endregion

        #region GetMastersFromDataBase
        /// <summary>
        /// Converts the enum to its integer value and hands off to the int overload.
        /// </summary>
        public List<CommonMstData> GetMastersFromDataBase(MstTypeId mstTypeId, long SchemePropertyType, long mstId)
        {
            int menu = Convert.ToInt32(mstTypeId);
            var list = GetMastersFromDataBase(menu, SchemePropertyType, mstId);
            return list;
        }
        #endregion

        #region GetMastersFromDataBase
        /// <summary>
        /// Every list starts with an "All" entry of Id 1, so even an empty query result yields a
        /// one-item list.
        /// </summary>
        public List<CommonMstData> GetMastersFromDataBase(int menu, long SchemePropertyType, long mstId)
        {
            List<CommonMstData> list = new List<CommonMstData>();

            if (!isEdit)
                list.Add(new CommonMstData(1, "All", true));
            else
                list.Add(new CommonMstData(1, "All"));

            string result = string.Empty;

            // The request is one element named Mst carrying TypeId and MstId attributes. For
            // example, the menu value of the Product type and the selected product's Id.
            XElement xml = new XElement("Mst");
            xml.Add(new XAttribute("TypeId", menu), new XAttribute("MstId", mstId));

            // The two property types send the same procedure and XML and differ only in the
            // trans-type string. Any other type sends nothing, result stays empty, and the list
            // holds only "All".
            if (SchemePropertyType.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.SpecificProdMultipleQty)))   // Specific Product - Multiple Qty
            {
                result = this.dch.GetResultFromDataBase(SPName.USP_TransactionMult_Get.ToString(), xml, TransType.ProdmultiCategory.ToString());
            }
            if (SchemePropertyType.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.EachprodNow3HasCode)))  //Each Product - Now 3 Has Code
            {
                result = this.dch.GetResultFromDataBase(SPName.USP_TransactionMult_Get.ToString(), xml, TransType.ProdmultiSingleProduct.ToString());
            }

            // A null or empty result skips parsing. Text that is not well-formed XML makes
            // XElement.Parse throw. A root with no child elements adds nothing.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xElement = XElement.Parse(result);
                if (xElement != null && xElement.HasElements)
                {
                    foreach (XElement xe in xElement.Elements())
                    {
                        // Child elements are appended in document order after "All".
                        CommonMstData data = this.lh.GetCommonMstDataByGivenXElement(xe);
                        list.Add(data);
                    }
                }
            }
            return list;
        }
        #endregion

        #endregion
    }
}
