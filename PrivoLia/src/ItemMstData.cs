/*
 * Aggregates the data for one item: a CommonMstData base record, a base unit, rates and prices,
 * image paths, preferences, attributes and several child lists. It is a plain holder with no
 * change notification, and every setter stores the reference it is given without copying. Id,
 * Name, Code and the other properties at the end read and write straight through to BaseData, so
 * they share state with whatever CommonMstData instance BaseData holds at the time.
 */
using System;
using System.Collections.Generic;
using BrivaVio;

namespace PrivoLia
{
    #region ItemMstData
    public class ItemMstData : IAutoComplete
    {
        #region --ItemMstData--

        public CommonMstData BaseData { get { return baseData; } set { baseData = value; } }

        /// <summary>
        /// Holds ItemBalanceData rows, the class defined at the end of this file, and starts as an
        /// empty list.
        /// </summary>
        public List<ItemBalanceData> BalanceData { get { return balanceData; } set { balanceData = value; } }

        public CommonMstData BaseUnit { get { return baseUnit; } set { baseUnit = value; } }

        public decimal Weight { get { return weight; } set { weight = value; } }

        public bool IsNonInventory { get { return isNonInventory; } set { isNonInventory = value; } }

        /// <summary>
        /// Starts at 0. The property exposes the raw Int64 with no range check.
        /// </summary>
        public Int64 IsSerialNoProduct { get { return isSerialNoProduct; } set { isSerialNoProduct = value; } }

        public MstType GroupData { get { return groupData; } set { groupData = value; } }

        public string ImagePath { get { return imagePath; } set { imagePath = value; } }
        public String ImagePath2 { get { return imagePath2; } set { imagePath2 = value; } }
        public String ImagePath3 { get { return imagePath3; } set { imagePath3 = value; } }
        public String ImagePath4 { get { return imagePath4; } set { imagePath4 = value; } }

        public ItemPreferencesData PreferencesData { get { return preferencesData; } set { preferencesData = value; } }

        /// <summary>
        /// Starts as a new ItemAttributesData, whose constructor creates its seven classification
        /// objects, so constructing an item also builds those.
        /// </summary>
        public ItemAttributesData AttributesData { get { return attributesData; } set { attributesData = value; } }

        public List<ItemRatesData> RatesDataSource { get { return ratesDataSource; } set { ratesDataSource = value; } }
        public List<ItemTaxesData> TaxesDataSource { get { return taxesDataSource; } set { taxesDataSource = value; } }
        public List<ItemAlternativeUnitsData> AlternativeUnitsDataSource { get { return alternativeUnitsDataSource; } set { alternativeUnitsDataSource = value; } }
        public List<ItemReorderData> ReorderDataSource { get { return reorderDataSource; } set { reorderDataSource = value; } }
        public List<ItemIngradientsData> IngradientDataSource { get { return ingradientDataSource; } set { ingradientDataSource = value; } }
        public List<ItemAdhocCostData> AdhocCostDataSource { get { return adhocCostDataSource; } set { adhocCostDataSource = value; } }
        public List<ItemStagesData> StagesDataSource { get { return stagesDataSource; } set { stagesDataSource = value; } }
        public List<VehicleModelColorData> ColorDataSource { get { return colorDataSource; } set { colorDataSource = value; } }
        public List<SizeSetMstData> SizeSetsDataSource { get { return sizeSetsDataSource; } set { sizeSetsDataSource = value; } }

        /// <summary>
        /// Each list and nested object starts as a new empty instance, so a fresh item returns no
        /// null for them unless a caller assigns null.
        /// </summary>
        List<ItemBalanceData> balanceData = new List<ItemBalanceData>();
        CommonMstData baseUnit = new CommonMstData();
        decimal weight = 0;

        bool isNonInventory = false;
        Int64 isSerialNoProduct = 0;
        MstType groupData = new MstType();
        string imagePath = string.Empty;
        string imagePath2 = string.Empty;
        string imagePath3 = string.Empty;
        string imagePath4 = string.Empty;

        ItemPreferencesData preferencesData = new ItemPreferencesData();
        ItemAttributesData attributesData = new ItemAttributesData();

        List<ItemRatesData> ratesDataSource = new List<ItemRatesData>();
        List<ItemTaxesData> taxesDataSource = new List<ItemTaxesData>();
        List<ItemAlternativeUnitsData> alternativeUnitsDataSource = new List<ItemAlternativeUnitsData>();
        List<ItemReorderData> reorderDataSource = new List<ItemReorderData>();
        List<ItemIngradientsData> ingradientDataSource = new List<ItemIngradientsData>();
        List<ItemAdhocCostData> adhocCostDataSource = new List<ItemAdhocCostData>();
        List<ItemStagesData> stagesDataSource = new List<ItemStagesData>();
        List<VehicleModelColorData> colorDataSource = new List<VehicleModelColorData>();
        List<SizeSetMstData> sizeSetsDataSource = new List<SizeSetMstData>();

        string ean = string.Empty;
        string plu = string.Empty;
        string hSN = string.Empty;

        decimal pRate = 0;
        decimal salesRate = 0;
        decimal mRP = 0;
        /// <summary>
        /// Like the other rate and price properties, EDMRate is a bare decimal that starts at 0,
        /// with no validation or rounding.
        /// </summary>
        public decimal EDMRate { get { return eDMRate; } set { eDMRate = value; } }
        decimal eDMRate = 0;
        string originalEAN = string.Empty;
        string originalPLU = string.Empty;
        string consgmtNo = string.Empty;
        string styleNo = string.Empty;
        /// <summary>
        /// Evaluated for each new instance before the constructor body runs, converting
        /// LoginUserSession._defaultDate as it stands at that moment. If that value cannot be
        /// converted, the constructor throws. Because DateTime is a value type, later changes to
        /// _defaultDate do not alter items already created.
        /// </summary>
        DateTime expiryDate = Convert.ToDateTime(LoginUserSession._defaultDate);
        decimal marginPercentage = 0;

        public decimal MarginPercentage { get { return marginPercentage; } set { marginPercentage = value; } }
        public string HSN { get { return hSN; } set { hSN = value; } }
        public string OriginalPLU { get { return originalPLU; } set { originalPLU = value; } }
        public string OriginalEAN { get { return originalEAN; } set { originalEAN = value; } }
        public decimal PRate { get { return pRate; } set { pRate = value; } }
        public decimal SalesRate { get { return salesRate; } set { salesRate = value; } }
        public decimal MRP { get { return mRP; } set { mRP = value; } }
        public string EAN { get { return ean; } set { ean = value; } }
        public string PLU { get { return plu; } set { plu = value; } }
        public string ConsgmtNo { get { return consgmtNo; } set { consgmtNo = value; } }
        public string StyleNo { get { return styleNo; } set { styleNo = value; } }
        public DateTime ExpiryDate { get { return expiryDate; } set { expiryDate = value; } }
        #endregion

        #region Declarations
        /// <summary>
        /// Has no initializer. Both constructors assign it, and the pass-through properties below
        /// depend on that because they dereference it.
        /// </summary>
        CommonMstData baseData;
        #endregion

        #region --Public Properties--
        public ItemMstData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Builds the base record from id and name through the CommonMstData constructor. Every
        /// other field still comes from its initializer.
        /// </summary>
        public ItemMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        /// <summary>
        /// Each of the eight pass-through properties reads and writes BaseData directly. If
        /// BaseData has been set to null, both get and set throw NullReferenceException. Replacing
        /// BaseData with another object changes what all eight return at once.
        /// </summary>
        public long Id
        {
            get
            {
                return this.BaseData.Id;
            }
            set
            {
                this.BaseData.Id = value;
            }
        }
        public string Name
        {
            get
            {
                return this.BaseData.Name;
            }
            set
            {
                this.BaseData.Name = value;
            }
        }
        public int TypeId
        {
            get
            {
                return this.BaseData.TypeId;
            }
            set
            {
                this.BaseData.TypeId = value;
            }
        }
        public string TypeName
        {
            get
            {
                return this.BaseData.TypeName;
            }
            set
            {
                this.BaseData.TypeName = value;
            }
        }
        public long ParentId
        {
            get
            {
                return this.BaseData.ParentId;
            }
            set
            {
                this.BaseData.ParentId = value;
            }
        }
        public string Code
        {
            get
            {
                return this.BaseData.Code;
            }
            set
            {
                this.BaseData.Code = value;
            }
        }
        public string Description
        {
            get
            {
                return this.BaseData.Description;
            }
            set
            {
                this.BaseData.Description = value;
            }
        }
        public int Inactive
        {
            get
            {
                return this.BaseData.Inactive;
            }
            set
            {
                this.BaseData.Inactive = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// A record of public fields pairing four Int64 ids with a decimal Balance. All five start at
    /// 0.
    /// </summary>
    public class ItemBalanceData
    {
        public Int64 MstId;
        public Int64 BranchId;
        public Int64 LocationId;
        public Int64 StorageBinId;
        public decimal Balance = 0;
    }
    #endregion
}
