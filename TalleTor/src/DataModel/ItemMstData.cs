/*
 * Defines the in-memory model of an item master record and its per-location stock balances.
 * ItemMstData keeps its identity fields (Id, Name, Code, type, parent, description, inactive flag)
 * in one CommonMstData instance and exposes them through forwarding properties, so they are never
 * stored twice. Every other detail is held in a private field behind a plain property: unit,
 * rates, codes, images, preferences, attributes, and the child lists for rates, taxes, units,
 * reorder levels, ingredients, costs, stages, colours and size sets. Each list field starts as an
 * empty list, and each setter replaces the whole reference.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;

namespace TalleTor.DataModel
{
    /// <summary>
    /// One stock balance row, keyed by the combination of MstId, branch, location and storage bin;
    /// ItemMstData holds a list of these in BalanceData.
    /// </summary>
    public class ItemBalanceData
    {
        public long MstId;
        public long BranchId;
        public long LocationId;
        public long StorageBinId;
        /// <summary>
        /// Starts at zero, so a row that is created but never filled reads as an empty balance
        /// rather than a missing one.
        /// </summary>
        public decimal Balance = 0;
    }

    public class ItemMstData : IAutoComplete
    {
        /// <summary>
        /// Starts empty, so an item with no stock rows yields an empty list, not null, unless a
        /// caller assigns null through BalanceData.
        /// </summary>
        List<ItemBalanceData> balanceData = new List<ItemBalanceData>();

        CommonMstData  baseUnit = new CommonMstData();
        decimal weight = 0;
        decimal eDMRate = 0;
        bool   isNonInventory = false;
        /// <summary>
        /// Kept as a long and exposed unchanged by IsSerialNoProduct; no conversion to bool is done
        /// here.
        /// </summary>
        long   isSerialNoProduct = 0;
        MstType groupData = new MstType();
        string imagePath = string.Empty;
        string imagePath2 = string.Empty;
        string imagePath3 = string.Empty;
        string imagePath4 = string.Empty;
        ItemPreferencesData     preferencesData = new ItemPreferencesData();
        ItemAttributesData      attributesData = new ItemAttributesData();
        /// <summary>
        /// Like the other child lists below, this starts empty so callers can add or enumerate at
        /// once; the property setter swaps in the caller's list by reference.
        /// </summary>
        List<ItemRatesData>     ratesDataSource = new List<ItemRatesData>();
        List<ItemTaxesData>     taxesDataSource= new List<ItemTaxesData>();
        List<ItemAlternativeUnitsData> alternativeUnitsDataSource= new List<ItemAlternativeUnitsData>();
        List<ItemReorderData> reorderDataSource= new List<ItemReorderData>();
        List<ItemIngradientsData> ingradientDataSource = new List<ItemIngradientsData>();
	    List<ItemAdhocCostData>	adhocCostDataSource= new List<ItemAdhocCostData>();
        List<ItemStagesData>    stagesDataSource= new List<ItemStagesData>();
        List<VehicleModelColorData> colorDataSource= new List<VehicleModelColorData>(); 
        List<SizeSetMstData>    sizeSetsDataSource= new List<SizeSetMstData>();
        string ean = string.Empty;
        string plu = string.Empty;
        string hSN = string.Empty;
        decimal pRate = 0;
        decimal salesRate = 0;
        decimal mRP = 0;
        string originalEAN = string.Empty;
        string originalPLU = string.Empty;
        string consgmtNo = string.Empty;
        string styleNo = string.Empty;
        /// <summary>
        /// Defaults to the shared LoginUserSession._defaultDate instead of a literal, so code that
        /// tests for an unset expiry must compare against that same value.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        decimal marginPercentage = 0;
        /// <summary>
        /// Creates a fresh CommonMstData because baseData has no field initializer; without it
        /// every forwarding property such as Id or Name would throw a NullReferenceException on
        /// first use.
        /// </summary>
        public ItemMstData()
        {
            baseData = new CommonMstData();
        }
        /// <summary>
        /// Hands id and name to the CommonMstData constructor, so the pair is reachable through Id
        /// and Name rather than through any field of this class.
        /// </summary>
        public ItemMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        public decimal MarginPercentage { get => marginPercentage; set => marginPercentage = value; }
        public string HSN { get => hSN; set => hSN = value; }
        public string OriginalPLU { get => originalPLU; set => originalPLU = value; }
        public string OriginalEAN { get => originalEAN; set => originalEAN = value; }
        public decimal PRate { get => pRate; set => pRate = value; }
        public decimal SalesRate { get => salesRate; set => salesRate = value; }
        public decimal MRP { get => mRP; set => mRP = value; }
        public string EAN { get => ean; set => ean = value; }
        public string PLU { get => plu; set => plu = value; }
        public string ConsgmtNo { get => consgmtNo; set => consgmtNo = value; }
        public string StyleNo { get => styleNo; set => styleNo = value; }
        public DateTime ExpiryDate { get => expiryDate; set => expiryDate = value; }
        public string ImagePath4 { get => imagePath4; set => imagePath4 = value; }
        public string ImagePath3 { get => imagePath3; set => imagePath3 = value; }
        public string ImagePath2 { get => imagePath2; set => imagePath2 = value; }
        public decimal EDMRate { get => eDMRate; set => eDMRate = value; }
        public List<ItemBalanceData> BalanceData { get => balanceData; set => balanceData = value; }
        public CommonMstData BaseUnit { get => baseUnit; set => baseUnit = value; }
        public decimal Weight { get => weight; set => weight = value; }

        /// <summary>
        /// The single store behind Id, Name, TypeId, TypeName, ParentId, Code, Description and
        /// Inactive; only the constructors and the BaseData setter assign it.
        /// </summary>
        CommonMstData baseData;

        /// <summary>
        /// Replacing BaseData changes all forwarded identity fields at once; assigning null makes
        /// every forwarding property throw when read or written.
        /// </summary>
        public CommonMstData BaseData { get => baseData; set => baseData = value; }
        public bool IsNonInventory { get => isNonInventory; set => isNonInventory = value; }
        public long IsSerialNoProduct { get => isSerialNoProduct; set => isSerialNoProduct = value; }
        public MstType GroupData { get => groupData; set => groupData = value; }
        public string ImagePath { get => imagePath; set => imagePath = value; }
        public ItemPreferencesData PreferencesData { get => preferencesData; set => preferencesData = value; }
        public ItemAttributesData AttributesData { get => attributesData; set => attributesData = value; }
        public List<ItemRatesData> RatesDataSource { get => ratesDataSource; set => ratesDataSource = value; }
        public List<ItemTaxesData> TaxesDataSource { get => taxesDataSource; set => taxesDataSource = value; }
        public List<ItemAlternativeUnitsData> AlternativeUnitsDataSource { get => alternativeUnitsDataSource; set => alternativeUnitsDataSource = value; }
        public List<ItemReorderData> ReorderDataSource { get => reorderDataSource; set => reorderDataSource = value; }
        public List<ItemIngradientsData> IngradientDataSource { get => ingradientDataSource; set => ingradientDataSource = value; }
        public List<ItemAdhocCostData> AdhocCostDataSource { get => adhocCostDataSource; set => adhocCostDataSource = value; }
        public List<ItemStagesData> StagesDataSource { get => stagesDataSource; set => stagesDataSource = value; }
        public List<VehicleModelColorData> ColorDataSource { get => colorDataSource; set => colorDataSource = value; }
        public List<SizeSetMstData> SizeSetsDataSource { get => sizeSetsDataSource; set => sizeSetsDataSource = value; }
        /// <summary>
        /// Reads and writes BaseData.Id directly, so two items given the same CommonMstData
        /// instance see each other's id changes.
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

        /// <summary>
        /// Unlike Id and ParentId, which are long, this is an int, matching the type that
        /// CommonMstData.TypeId has here.
        /// </summary>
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

        /// <summary>
        /// Forwarded as an int with no mapping to bool, so callers see whatever numeric flag value
        /// BaseData holds.
        /// </summary>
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
    }
   
}
