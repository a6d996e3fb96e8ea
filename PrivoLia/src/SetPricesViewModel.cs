/*
 * Holds the state for a bulk price-setting screen: a header of price-list, brand, category and
 * rate-modifier settings, plus an observable list of per-product rows. The constructor loads the
 * master-data lookup lists through ListHelper. Three XML builders walk the rows, skip any row
 * without a product id above zero, renumber the rest from 1 into RNo, and emit header, rate and
 * product-master elements that share those RNo values.
 * FillValuesOfTheTransactionForTheEditedVoucherNo reads XML with the same attribute names back,
 * pairing each rate row with its header element by RNo. Two validation methods check the header
 * and the rows before saving.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace PrivoLia
{
    public class SetPricesViewModel
    {
        #region '============================ Data Member Declaration ============================'
        /// <summary>
        /// Header settings shared by every row: each builder copies them into its elements, and
        /// FillingValues overwrites them from the first saved header element.
        /// </summary>
        public SetPricesHeaderData _headerData;
        /// <summary>
        /// Grid rows; every builder rewrites RNo on the rows it emits, and FillingValues adds
        /// loaded rows after any rows already present.
        /// </summary>
        public ObservableCollection<SetPricesBodyData> _bodyDataSource;

        /// <summary>
        /// Lookup lists: these initial empty lists are replaced by
        /// FillHeaderMasterDataByLoginSession during construction, so they are populated as soon as
        /// the model exists.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> PriceList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();

        /// <summary>
        /// Resolves master-data lists and turns ids read from XML back into data objects.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Written into every emitted element; FillingValues sets it from each saved row in edit
        /// mode and to 0 otherwise, so after a load it holds the last row's value.
        /// </summary>
        public long _transId;

        #endregion

        #region '============================ Angular method area ============================'
        #region '=========== Constructore ============'
        public SetPricesViewModel()
        {
            _headerData = new SetPricesHeaderData();
            _bodyDataSource = new ObservableCollection<SetPricesBodyData>();
            lh = new ListHelper();

            FillHeaderMasterDataByLoginSession();
        }
        #endregion

        #region '=========== FillHeaderMasterDataByLoginSession ============'
        public void FillHeaderMasterDataByLoginSession()
        {
            // Branches come from party master data, while the other lists below come from common
            // master data or groups.
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Category);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            ProductGroupList = lh.GetGroupList(MstTypeId.ProductGroup);
        }
        #endregion

        #region '=========== GetHeaderDataXElement / GetBodyDataXElement ============'
        /// <summary>
        /// Builds one SetPricesHeaderData element per valid row, repeating the header settings in
        /// each and adding that row's current rates. For rows [product 5, null product, product 9],
        /// elements get RNo 1 and 2; the null row gets none and keeps its old RNo.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement ele = new XElement("SetPricesHeader");
            int rNo = 0;
            foreach (SetPricesBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Product != null && bodyData.Product.BaseData.Id > 0)
                {
                    rNo += 1;
                    // Writing RNo back onto the row keeps the grid and XML aligned; the other
                    // builders number the same way, so their RNo values match while the rows stay
                    // unchanged between calls.
                    bodyData.RNo = rNo;

                    // Modifiers are stored by the Name of each type object rather than an id;
                    // FillingValues restores them by setting Name.
                    XElement transEle = new XElement("SetPricesHeaderData",
                                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SetAndBulkPriceUpdation)),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("Date", _headerData.DateAsString),
                                                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("EffectiveDate", _headerData.WithEffectiveDateAsString),
                                                new XAttribute("OldPriceListId", _headerData.BasePriceList.Id),
                                                new XAttribute("NewPriceListId", _headerData.NewPriceList.Id),
                                                new XAttribute("BrandId", _headerData.Brand.Id),
                                                new XAttribute("CategoryId", _headerData.Category.Id),
                                                new XAttribute("UnitRateModifier", _headerData.UnitRateType.Name),
                                                new XAttribute("UnitRateValue", _headerData.UnitRateValue),
                                                new XAttribute("MRPModifier", _headerData.MRPType.Name),
                                                new XAttribute("MRPValue", _headerData.MRPValue),
                                                new XAttribute("DiscRateModifier", _headerData.DiscRateModifierType.Name),
                                                new XAttribute("DiscRateValue", _headerData.DiscRateValue),
                                                new XAttribute("CurrentUnitRate", bodyData.CurrentUnitRate),
                                                new XAttribute("CurrentDiscRate", bodyData.CurrentDiscRate),
                                                new XAttribute("CurrentMRP", bodyData.CurrentMRP)
                                                );
                    
                    ele.Add(transEle);
                }
            }
            return ele;
        }

        /// <summary>
        /// Builds one RatesData element per valid row carrying the new rate, MRP and discount under
        /// the new price list; Disc, MinRate, MaxRate and NLC are always written as zero.
        /// </summary>
        public XElement GetBodyDataXElement()
        {
            XElement ele = new XElement("Rates");
            int rNo = 0;
            foreach (SetPricesBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Product != null && bodyData.Product.BaseData.Id > 0)
                {
                    rNo += 1;
                    bodyData.RNo = rNo;

                    // Only the New values go here; the Current values travel in the header
                    // elements and are matched back by RNo.
                    XElement transEle = new XElement("RatesData",
                                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SetAndBulkPriceUpdation)),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                               new XAttribute("MstId", bodyData.Product.BaseData.Id),
                                                new XAttribute("EffectiveFrom", _headerData.WithEffectiveDateAsString),
                                                new XAttribute("PriceListId", _headerData.NewPriceList.Id),
                                                new XAttribute("Rate", bodyData.NewUnitRate),
                                                new XAttribute("MRP", bodyData.NewMRP),
                                                new XAttribute("DiscRate", bodyData.NewDiscRate),
                                                new XAttribute("Disc", decimal.Zero),
                                                new XAttribute("UnitId", bodyData.Unit.Id),
                                                new XAttribute("MinRate", decimal.Zero),
                                                new XAttribute("MaxRate", decimal.Zero),
                                                new XAttribute("NLC", decimal.Zero)
                                                );
                    ele.Add(transEle);
                }
            }
            return ele;
        }

        /// <summary>
        /// Builds one EditMstData element per valid row from the product's own master fields,
        /// numbered like the other builders.
        /// </summary>
        public XElement GetEditmstDataXElement()
        {
            XElement ele = new XElement("EditMst");
            int rNo = 0;
            foreach (SetPricesBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Product != null && bodyData.Product.BaseData.Id > 0)
                {
                    rNo += 1;
                    bodyData.RNo = rNo;

					// Name, Code and Description are trimmed, so each must be non-null or Trim
					// throws NullReferenceException.
					XElement transEle = new XElement("EditMstData",
								  new XAttribute("MstId", bodyData.Product.BaseData.Id),
								  new XAttribute("Name", bodyData.Product.BaseData.Name.Trim()),
								  new XAttribute("TypeId", bodyData.Product.BaseData.TypeId),
								  new XAttribute("ParentId", bodyData.Product.BaseData.ParentId),
								  new XAttribute("Code", bodyData.Product.BaseData.Code.Trim()),
								  new XAttribute("Description", bodyData.Product.BaseData.Description.Trim()),
								  new XAttribute("Inactive", bodyData.Product.BaseData.Inactive),
								  new XAttribute("GroupId", bodyData.Product.BaseData.GroupId)
								 );
					ele.Add(transEle);
				}
            }
            return ele;
        }
        #endregion

        #region '=========== / FillValuesOfTheTransactionForTheEditedVoucherNo ============'
        /// <summary>
        /// Expects a root whose children each hold a Header element and a Rates element. Header
        /// must come first in document order, because headerXEle is only set when it is met; it
        /// resets for each outer child. When requiredClear is false nothing is loaded.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement headXEle in editedDataXEle.Elements())
            {
                XElement headerXEle = null;
                foreach (XElement XEle in headXEle.Elements())
                {
                    if (XEle.Name.ToString() == "Header")
                    {
                        headerXEle = XEle;
                        continue;
                    }
                    else if (XEle.Name.ToString() == "Rates")
                    {
                        if (requiredClear)
                            FillingValues(XEle, editMode, headerXEle);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the header from the first header element, then adds one row per rate element,
        /// taking each row's current rates from the header element with the same RNo.
        /// </summary>
        private void FillingValues(XElement XEle, bool editMode, XElement headerXEle)
        {
            if (headerXEle != null && headerXEle.HasElements)
            {
                var valueList = (from x in headerXEle.Elements() select x).ToList();
                _headerData.WithEffective = Convert.ToDateTime(valueList[0].Attribute("EffectiveDate").Value);
                _headerData.BasePriceList = lh.GetCommonMstData(valueList[0].Attribute("OldPriceListId").Value);
                _headerData.NewPriceList = lh.GetCommonMstData(valueList[0].Attribute("NewPriceListId").Value);
                _headerData.Brand = lh.GetCommonMstData(valueList[0].Attribute("BrandId").Value);
                _headerData.Category = lh.GetCommonMstData(valueList[0].Attribute("CategoryId").Value);
                // The modifier type objects are changed in place by Name, so UnitRateType,
                // DiscRateModifierType and MRPType must already be non-null.
                _headerData.UnitRateType.Name = valueList[0].Attribute("UnitRateModifier").Value;
                // Convert.ToDateTime uses the current culture, so the saved text must match it.
                // Decimals are read in invariant format, as they are written.
                _headerData.UnitRateValue = Convert.ToDecimal(valueList[0].Attribute("UnitRateValue").Value, CultureInfo.InvariantCulture);
                _headerData.DiscRateModifierType.Name = valueList[0].Attribute("DiscRateModifier").Value;
                _headerData.DiscRateValue = Convert.ToDecimal(valueList[0].Attribute("DiscRateValue").Value, CultureInfo.InvariantCulture);
                _headerData.MRPType.Name = valueList[0].Attribute("MRPModifier").Value;
                _headerData.MRPValue = Convert.ToDecimal(valueList[0].Attribute("MRPValue").Value, CultureInfo.InvariantCulture);
            }

            foreach (XElement dataXEle in XEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                var cModel = new SetPricesBodyData();

                // The product is resolved by MstId and its AttributesData is read right away, so
                // the lookup must return an object for every saved id.
                cModel.Product = lh.GetItemMstData(dataXEle.Attribute("MstId").Value);
                cModel.ProductBrand = cModel.Product.AttributesData.Brand;
                cModel.ProductCategory = cModel.Product.AttributesData.Category;
                cModel.Unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                cModel.NewUnitRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value, CultureInfo.InvariantCulture);
                cModel.NewDiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value, CultureInfo.InvariantCulture);
                cModel.NewMRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value, CultureInfo.InvariantCulture);

                if (headerXEle != null && headerXEle.HasElements)
                {
                    // Pairs by exact string equality of RNo: a rate row with RNo "3" takes its
                    // current rates from the header element with RNo "3"; with no match, the
                    // current values keep their defaults.
                    var valueList = (from x in headerXEle.Elements() where x.Attribute("RNo").Value.Equals(dataXEle.Attribute("RNo").Value) select x).ToList();
                    if (valueList != null && valueList.Count > 0)
                    {
                        cModel.CurrentUnitRate = Convert.ToDecimal(valueList[0].Attribute("CurrentUnitRate").Value, CultureInfo.InvariantCulture);
                        cModel.CurrentMRP = Convert.ToDecimal(valueList[0].Attribute("CurrentMRP").Value, CultureInfo.InvariantCulture);
                        cModel.CurrentDiscRate = Convert.ToDecimal(valueList[0].Attribute("CurrentDiscRate").Value, CultureInfo.InvariantCulture);
                    }
                }
                _bodyDataSource.Add(cModel);
            }
        }

        #endregion

        #region '=========== DoTransactionValidation ============'
        /// <summary>
        /// Returns true only when the effective date string is non-empty and the new price list has
        /// an id above zero; branch, brand, category and modifiers are not checked.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!String.IsNullOrEmpty(_headerData.WithEffectiveDateAsString) && _headerData.NewPriceList != null)
            {
                if (_headerData.NewPriceList.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rows with a null Product are skipped. Any row with a product whose id or new unit rate
        /// is not above zero fails the whole check at once. Returns true only if at least one row
        /// passes: [valid, null] gives true; [null] or no rows gives false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool valid = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (SetPricesBodyData bodyData in _bodyDataSource)
                {
                    count++;
                    if (count > _bodyDataSource.Count)
                        break;

                    if (bodyData.Product != null)
                    {
                        if (bodyData.Product.BaseData.Id > 0 && bodyData.NewUnitRate > 0)
                        {
                            valid = true;
                        }
                        else
                            return false;
                    }
                }
            }
            return valid;
        }

        #endregion

        #endregion
    }
}
