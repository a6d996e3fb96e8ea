/*
 * Holds the editing state for a schemes-and-offers screen: one header record and one record for
 * each scheme family (normal, combo, bill), observable row collections for the grids, and product
 * lists for each normal-scheme kind. Every SchemesAndOffersData made here gets a back-reference to
 * this view model. GetBranchAndCategoryWiselist reads the property type chosen on
 * _normalSchemesData and fills a row's product choices through GetMastersFromDataBase. That method
 * sends a Mst XML request through DataConnHelper and turns each returned child element into a
 * CommonMstData, after a leading All entry. isEdit should be set before loading, because it
 * decides how that All entry is built.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia.SchemesAndOffers
{
    public class SchemesAndOffersViewModel
    {
        ListHelper lh;
        DataConnHelper dch;
        public SchemesAndOffersData _headerData;
        public SchemesAndOffersData _normalSchemesData;
        public SchemesAndOffersData _comboSchemesData;
        public SchemesAndOffersData _billSchemesData;

        /// <summary>
        /// Grid row sources; the constructor seeds five of these seven collections with one empty
        /// row, while the LMRP and FR sources start empty.
        /// </summary>
        public ObservableCollection<SchemesAndOffersData> _normalSchemesQtyDataSource;
        public ObservableCollection<SchemesAndOffersData> _normalSchemesDiscountDataSource;
        public ObservableCollection<SchemesAndOffersData> _normalSchemesQtyBaseDataSource;
        public ObservableCollection<SchemesAndOffersData> _normalSchemesLMRPDataSource;
        public ObservableCollection<SchemesAndOffersData> _normalSchemesFRDataSource;
        public ObservableCollection<SchemesAndOffersData> _comboSchemesDataSource;
        public ObservableCollection<SchemesAndOffersData> _billSchemesDataSource;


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
        /// Read by GetMastersFromDataBase: when false, the leading All entry is created with a
        /// third constructor argument of true.
        /// </summary>
        public Boolean isEdit = false; 

        public SchemesAndOffersViewModel()
        {
            lh = new ListHelper();
            dch = new DataConnHelper();
            _headerData = new SchemesAndOffersData(this);
            _normalSchemesData = new SchemesAndOffersData(this);
            _comboSchemesData = new SchemesAndOffersData(this);
            _billSchemesData = new SchemesAndOffersData(this);

            _normalSchemesQtyDataSource = new ObservableCollection<SchemesAndOffersData>();
            _normalSchemesDiscountDataSource = new ObservableCollection<SchemesAndOffersData>();
            _normalSchemesQtyBaseDataSource = new ObservableCollection<SchemesAndOffersData>();
            _normalSchemesLMRPDataSource = new ObservableCollection<SchemesAndOffersData>();
            _normalSchemesFRDataSource = new ObservableCollection<SchemesAndOffersData>();
            _comboSchemesDataSource = new ObservableCollection<SchemesAndOffersData>();
            _billSchemesDataSource = new ObservableCollection<SchemesAndOffersData>();


            _normalSchemesQtyDataSource.Add(new SchemesAndOffersData(this));
            _normalSchemesDiscountDataSource.Add(new SchemesAndOffersData(this));
            _normalSchemesQtyBaseDataSource.Add(new SchemesAndOffersData(this));
            _comboSchemesDataSource.Add(new SchemesAndOffersData(this));
            _billSchemesDataSource.Add(new SchemesAndOffersData(this));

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

        /// <summary>
        /// Both recognised property types, Category and Brand, issue the same lookup using the id
        /// of the row's product, so data.Product must be set. Any other or missing property type
        /// leaves ComboCheckBoxProductList unchanged.
        /// </summary>
        public void GetBranchAndCategoryWiselist(SchemesAndOffersData data)
        {
            if (_normalSchemesData.SchemePropertyType != null && _normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Category)))
            {
                data.ComboCheckBoxProductList = GetMastersFromDataBase(MstTypeId.MenuCategoryTypeId, _normalSchemesData.SchemePropertyType.Id, data.Product.Id);
            }
            else if (_normalSchemesData.SchemePropertyType != null && _normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Brand)))
            {
                data.ComboCheckBoxProductList = GetMastersFromDataBase(MstTypeId.MenuCategoryTypeId, _normalSchemesData.SchemePropertyType.Id, data.Product.Id);
            }

        }


        /// <summary>
        /// Converts the enum to its integer value and delegates to the Int32 overload.
        /// </summary>
        public List<CommonMstData> GetMastersFromDataBase(MstTypeId mstTypeId, long SchemePropertyType, long mstId)
        {
            Int32 menu = Convert.ToInt32(mstTypeId);
            return GetMastersFromDataBase(menu, SchemePropertyType, mstId);
        }


        public List<CommonMstData> GetMastersFromDataBase(Int32 menu, long SchemePropertyType, long mstId)
        {
            // The result always starts with an All entry with id 1, so a failed or empty lookup
            // still returns a one-item list.
            List<CommonMstData> mstDataList = new List<CommonMstData>();
            if (!isEdit)
                mstDataList.Add(new CommonMstData(1, "All", true));
            else
                mstDataList.Add(new CommonMstData(1, "All"));
            String resbackSerialize = string.Empty;
            XElement xe = new XElement("Mst");
            // The request looks like <Mst TypeId="menu" MstId="mstId"/>; the same element is sent
            // for both property types.
            xe.Add(new XAttribute("TypeId", menu), new XAttribute("MstId", mstId));
            // Brand and Category use the same stored procedure but pass different TransType names;
            // any other property type makes no call, so resbackSerialize stays empty and only All
            // is returned.
            if (SchemePropertyType.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Brand)))
            {
                resbackSerialize = dch.GetResultFromDataBase(SPName.GetReportMasterDetailsById.ToString(), xe, TransType.SchemesAndOffers.ToString());
            }
            if (SchemePropertyType.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Category)))
            {
                resbackSerialize = dch.GetResultFromDataBase(SPName.GetReportMasterDetailsById.ToString(), xe, TransType.TMSSchemesAndOffers.ToString());
            }
            if (!string.IsNullOrEmpty(resbackSerialize))
            {
                // Only the direct children of the returned root become entries, in document order,
                // each appended after All.
                var d = XElement.Parse(resbackSerialize);
                if (d != null && d.HasElements)
                {
                    foreach (XElement item in d.Elements())
                    {
                        CommonMstData cmnMst = lh.GetCommonMstDataByGivenXElement(item);
                        mstDataList.Add(cmnMst);
                    }
                }
            }
            return mstDataList;
        }

    }
}
