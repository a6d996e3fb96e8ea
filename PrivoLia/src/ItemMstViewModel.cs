/*
 * Manages the state of an item master form and turns it into XML payloads. The constructor loads
 * the lookup lists through a ListHelper, then seeds each editable grid except stages with one
 * blank row, and the grid builders other than stages write every row but the last.
 * PrepareProductMstDataXElement assembles the full save payload from the section builders, using
 * two validity flags the caller gets from EnteredPreferencesDataIsValid and
 * EnteredAttributesDataIsValid. ClearingValues resets the same data object in place and reseeds
 * the grids, so the next payload starts from a blank form. Two smaller builders produce a code
 * auto-generation request and an EAN/PLU generation payload.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using System.Drawing;
using System.Windows.Controls;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// One instance serves one form. The lookup lists are filled at construction, and the same
    /// _itemMstData object is then edited, serialized and reset for each product entered. Every
    /// builder reads the form fields when it is called, so a payload reflects the values held at
    /// that moment, including BaseData.Id and the session options.
    /// </summary>
    public class ItemMstViewModel
    {
        /// <summary>
        /// The ListHelper created in the constructor. Every loaded lookup goes through it, so it
        /// has to exist before GettingAllDataList runs. Calling GettingAllDataList before this
        /// field is assigned would throw a NullReferenceException.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// The form's live data. Every builder reads from this object. ClearingValues resets its
        /// fields and grids in place instead of replacing it, so other code holding this reference
        /// sees the reset values.
        /// </summary>
        public LocalItemMstData _itemMstData;
        public LocalItemMstData _searchPanelData;

        /// <summary>
        /// Seed rows for the grids, added once by the constructor. ClearingValues adds fresh
        /// instances instead of these, so after a clear these fields no longer refer to any row in
        /// the grids.
        /// </summary>
        ProductRatesData _ratesData;
        ProductTaxesData _taxesData;
        ProductAlternativeUnitsData _alternativeUnitsData;
        ProductReorderData _reorderData;
        ItemIngradientsData _ingradientsData;
        ItemAdhocCostData _adhocCostData;
        /// <summary>
        /// The public seed object for stages. It is never added to StagesDataSource. ClearingValues
        /// zeroes its three Header fields, which are the only writes this class makes to it after
        /// construction.
        /// </summary>
        public ItemStagesData _stagesData;

        /// <summary>
        /// Created empty by the constructor and not filled by GettingAllDataList.
        /// </summary>
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> BaseUnitList;
        public List<PartyMstData> SalesAccountList;
        public List<PartyMstData> PurchaseAccountList;
        /// <summary>
        /// This initializer is overwritten when the constructor calls GettingAllDataList. The same
        /// holds for StagesList, PrefrenceLocationsList, VoucherTypeList, SizeSetsList and
        /// ColorsList, so their initial empty lists only exist until that call.
        /// </summary>
        public List<PartyMstData> VendorList = new List<PartyMstData>();

        public List<CommonMstData> PriceListList;
        public List<CommonMstData> UnitList;
        public List<CommonMstData> BrandList;
        public List<CommonMstData> CategoryList;
        public List<CommonMstData> SubCategoryList;
        public List<CommonMstData> TypeList;
        public List<CommonMstData> SubTypeList;
        public List<CommonMstData> StyleList;
        public List<CommonMstData> VariantList;
        public List<CommonMstData> AlternativeUnitList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxRateList;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> IngradientList;
        public List<CommonMstData> AdhocCostList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> StagesList = new List<CommonMstData>();

        public List<CommonMstData> PrefrenceLocationsList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();

        /// <summary>
        /// Built in code from the BarcodeTypeId enum rather than through the ListHelper. Each entry
        /// pairs the enum's integer with its description.
        /// </summary>
        public List<ItemMstData> IsSerialNoProductList;

        public List<CommonMstData> SizeSetsList = new List<CommonMstData>();
        public List<CommonMstData> ColorsList = new List<CommonMstData>();

        /// <summary>
        /// GettingAllDataList does not assign this list, so it stays as this empty list unless
        /// outside code replaces or fills it.
        /// </summary>
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        /// <summary>
        /// The grid seed rows are the field instances such as _ratesData. They are added after the
        /// lookups load, so each grid starts with exactly the one blank row that the Prepare
        /// methods skip.
        /// </summary>
        public ItemMstViewModel()
        {
            // Both data objects are created before the lookups load and before the grids are
            // seeded, because the seeding below adds rows to this object's data sources.
            _itemMstData = new LocalItemMstData();
            _searchPanelData = new LocalItemMstData();

            // Kept in fields so that these same objects can be added as the first grid rows
            // further down.
            _ratesData = new ProductRatesData();
            _taxesData = new ProductTaxesData();
            _alternativeUnitsData = new ProductAlternativeUnitsData();
            _reorderData = new ProductReorderData();
            _ingradientsData = new ItemIngradientsData();
            _adhocCostData = new ItemAdhocCostData();
            _stagesData = new ItemStagesData();

            GroupList = new List<MstType>();

            // Must come before GettingAllDataList, which calls into it for every loaded lookup.
            lh = new ListHelper();

            // Runs once per instance here. Calling it again later refreshes every lookup and
            // replaces the list objects, including the ones that started with an initializer.
            GettingAllDataList();

            // Each Add leaves its grid with Count 1. In the matching builder, i becomes 1 on that
            // row and the test 1 < 1 fails, so the section is written with no rows.
            _itemMstData.RatesDataSource.Add(_ratesData);
            _itemMstData.TaxesDataSource.Add(_taxesData);
            _itemMstData.AlternativeUnitsDataSource.Add(_alternativeUnitsData);
            _itemMstData.ReorderDataSource.Add(_reorderData);
            _itemMstData.IngradientDataSource.Add(_ingradientsData);
            _itemMstData.AdhocCostDataSource.Add(_adhocCostData);

            // For New Color
            _itemMstData.ColorsDataSource.Add(new VehicleModelColorData());

            // For New Size Sets
            _itemMstData.SizeSetsDataSource.Add(new SizeSetMstData());
        }

        /// <summary>
        /// Unit data is fetched three times into three separate lists, one each for base, general
        /// and alternative units. Accounts, vendors and products are limited to the top 50 entries.
        /// Branch, location, ingredient and ad hoc cost lists start empty here.
        /// </summary>
        public void GettingAllDataList()
        {
            // Each line assigns a new list object. Anything that kept a reference to the previous
            // list still sees the old contents after a reload.
            BaseUnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            // Sales accounts come from the AccountLedger type and purchase accounts from
            // SundryCreditors. PreparePreferencesDataXElement reads a chosen account's BaseData.Id
            // rather than a plain Id.
            SalesAccountList = lh.GetTop50PartyMstDataList(MstTypeId.AccountLedger);
            PurchaseAccountList = lh.GetTop50PartyMstDataList(MstTypeId.SundryCreditors);
            // Vendors are keyed by a group rather than a single type, taken from the PartiesGroup
            // of a newly created MstTypeGroup.
            VendorList = lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variant);
            AlternativeUnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            TaxRateList = lh.GetCommonMstDataList(MstTypeId.TaxRate);
            // No method in this class fills BranchList, LocationList, IngradientList or
            // AdhocCostList after this point.
            BranchList = new List<PartyMstData>();
            LocationList = new List<CommonMstData>();
            // Voucher types come from the FormViewName type. Preference locations come from the
            // Location type into PrefrenceLocationsList, not into LocationList, which stays empty.
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.FormViewName);
            PrefrenceLocationsList = lh.GetCommonMstDataList(MstTypeId.Location);
            // Size sets and colours are loaded from the SizeSet and Colour types, and stages from
            // ProcessStage just below.
            SizeSetsList = lh.GetCommonMstDataList(MstTypeId.SizeSet);
            ColorsList = lh.GetCommonMstDataList(MstTypeId.Colour);
            IngradientList = new List<CommonMstData>();
            AdhocCostList = new List<CommonMstData>();

            StagesList = lh.GetCommonMstDataList(MstTypeId.ProcessStage);

            // The barcode options depend on LoginUserOptions.EnableSM as it stands during this
            // call, not at save time. A later change to that option takes effect here only after
            // another call to GettingAllDataList.
            IsSerialNoProductList = GetIsSerialNoProductList();

            // For Product List
            ProductList =  lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Both);
        }

        #region Preparing Data
        /// <summary>
        /// Builds the full save payload as Mst &gt; MstData, with one child element per section.
        /// Base unit, alias, preferences, attributes, photos and EAN/PLU are added only when they
        /// hold data. The grid sections are always added, even when empty.
        /// </summary>
        public XElement PrepareProductMstDataXElement(bool preferencesDataIsValid, bool attributesDataIsValid)
        {
            // The outer Mst element. The element from GetMasterDataXElement is added to it as its
            // only child at the end.
            XElement root = new XElement("Mst");

            // Every section below is appended to this element, and the Add order fixes the child
            // order in the XML: base unit, alias, the seven grid sections, preferences,
            // attributes, up to four photos, colours, size sets, then the EAN/PLU records.
            XElement masterData = lh.GetMasterDataXElement(_itemMstData.BaseData);

            // A null or zero base unit leaves the BaseUnit element out entirely.
            if (_itemMstData.BaseUnit != null && _itemMstData.BaseUnit.Id > 0)
            {
                // PrepareBaseUnitDataXElement reads BaseUnit.Id again, so the test above is what
                // keeps a null BaseUnit away from it.
                XElement baseUnit = PrepareBaseUnitDataXElement();

                masterData.Add(baseUnit);
            }

            // Only IsNullOrEmpty is tested, so an alias made of spaces still produces an Alias
            // element.
            if (!string.IsNullOrEmpty(_itemMstData.Alias))
            {
                XElement alias = PrepareAliasDataXElement();

                masterData.Add(alias);
            }

            // Rates, taxes, alternative units, ingredients, reorder and ad hoc cost each drop
            // their last row, while stages writes all of its rows.
            XElement rates = PrepareRatesDataXElement();
            masterData.Add(rates);

            XElement taxes = PrepareTaxesDataXElement();
            masterData.Add(taxes);

            XElement altUnits = PrepareAlternativeUnitsDataXElement();
            masterData.Add(altUnits);

            XElement ingradients = PrepareIngradientsDataXElement();
            masterData.Add(ingradients);

            XElement reorder = PrepareReorderDataXElement();
            masterData.Add(reorder);

            XElement adhocCost = PrepareAdhocCostDataXElement();
            masterData.Add(adhocCost);

            XElement stages = PrepareStagesDataXElement();
            masterData.Add(stages);            
           

            // The caller decides validity, normally via EnteredPreferencesDataIsValid, so this
            // flag must reflect the current field values.
            if (preferencesDataIsValid)
            {
                XElement preferences = PreparePreferencesDataXElement();

                masterData.Add(preferences);
            }

            // The attributes flag works like the preferences flag. A false value leaves the
            // Attributes element out, however the attribute fields are set.
            if (attributesDataIsValid)
            {
                XElement attributes = PrepareAttributesDataXElement();

                masterData.Add(attributes);
            }

            // Each slot is tested here and again inside its builder, so any Photo element added
            // here holds exactly one PhotoData. Slots are independent: with ImagePath empty and
            // ImagePath3 set, slot 3 is still sent with TransId 3.
            if (!string.IsNullOrEmpty(_itemMstData.ImagePath))
            {
                XElement photo = PreparePhotoDataXElement();

                masterData.Add(photo);
            }
            if (!string.IsNullOrEmpty(_itemMstData.ImagePath2))
            {
                XElement photo2 = PreparePhoto2DataXElement();

                masterData.Add(photo2);
            }
            if (!string.IsNullOrEmpty(_itemMstData.ImagePath3))
            {
                XElement photo3 = PreparePhoto3DataXElement();

                masterData.Add(photo3);
            }
            if (!string.IsNullOrEmpty(_itemMstData.ImagePath4))
            {
                XElement photo4 = PreparePhoto4DataXElement();

                masterData.Add(photo4);
            }
            // Colours and size sets are added in every case. With only the blank seed rows, the
            // payload still holds an empty Color element and an empty SizeSet element.
            XElement colors = SaveColorDataXElement();

            masterData.Add(colors);

            XElement sizeSets = SaveSizeSetDataXElement();

            masterData.Add(sizeSets);

            // PLU And EAN Will be Grab From RoomReservation Cart Control 
            if (!string.IsNullOrEmpty(_itemMstData.PLU) || !string.IsNullOrEmpty(_itemMstData.EAN))
            {
                // Either code alone is enough to send the record, and the other one is written as
                // it stands.
                XElement roomReservation = GetRoomReservationDataXElement();

                masterData.Add(roomReservation);

                // This is nested inside the EAN/PLU test, so turning on EnableItemWiseRateInSM
                // adds nothing while both codes are empty.
                if (LoginUserOptions.EnableItemWiseRateInSM)
                {
                    XElement smMultiRates = GetSMMultiRatesDataXElement();

                    masterData.Add(smMultiRates);
                }
            }

            root.Add(masterData);

            return root;
        }

        /// <summary>
        /// Writes one ColorData per colour row except the last. The grid always keeps one blank
        /// new-entry row at the end, so 3 rows give RNo 1 and 2 and the third is left out.
        /// </summary>
        public XElement SaveColorDataXElement()
        {
            // The section element for the colour grid. It is returned even when no row qualifies.
            XElement ColorDetails = new XElement("Color");

            // i counts every row, including the blank one, and is raised before the test. The last
            // row therefore compares equal to Count and is the one skipped.
            int i = 0;

            foreach (VehicleModelColorData Color in _itemMstData.ColorsDataSource)
            {
                // RNo is 1-based and counts grid position, so it has no gaps among the rows
                // written.
                i += 1;
                // An empty grid never enters the loop. With only the seed row, Count and i are
                // both 1, so nothing is written.
                if (i < _itemMstData.ColorsDataSource.Count)
                {
                    // Inside the loop, Color names the row variable and hides the System.Drawing
                    // type, so Color.Color is the row's own Color property. MenuItemId and TransId
                    // both carry BaseData.TypeId.
                    XElement ColorData = new XElement("ColorData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("RNo", i),
                                    new XAttribute("ColorId", Color.Color.Id));
                    ColorDetails.Add(ColorData);
                }

            }

            return ColorDetails;

        }

        /// <summary>
        /// Same rule as colours: the trailing blank row is never written, and Sequence is always
        /// sent as 0.
        /// </summary>
        private XElement SaveSizeSetDataXElement()
        {
            // Private, unlike the other section builders, and within this class called only from
            // PrepareProductMstDataXElement.
            XElement SizeSetDetails = new XElement("SizeSet");

            int i = 0;

            foreach (SizeSetMstData SizeSet in _itemMstData.SizeSetsDataSource)
            {
                i += 1;
                // Example: rows [set A, set B, blank] give Count 3. Set A gets RNo 1 and set B
                // gets RNo 2, while the third row fails the test at i = 3.
                if (i < _itemMstData.SizeSetsDataSource.Count)
                {
                    XElement SizeSetData = new XElement("SizeSetData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("RNo", i),
                                    new XAttribute("SizeId", SizeSet.SizeSet.Id),
                                    new XAttribute("Sequence", 0)
                                    );
                    SizeSetDetails.Add(SizeSetData);
                }

            }

            return SizeSetDetails;

        }

        /// <summary>
        /// PrepareProductMstDataXElement calls this only when Alias is non-empty. Unlike the other
        /// sections, it sends no MenuItemId or TransId. It carries MstId, TypeId and RoleId from
        /// BaseData, with the alias text as Code.
        /// </summary>
        public XElement PrepareAliasDataXElement()
        {
            XElement alias = new XElement("Alias", new XElement("AliasData", new XAttribute("MstId", _itemMstData.BaseData.Id), new XAttribute("TypeId", _itemMstData.BaseData.TypeId),
                                                                        new XAttribute("RoleId", _itemMstData.BaseData.RoleId), new XAttribute("Code", _itemMstData.Alias)));
            return alias;
        }

        /// <summary>
        /// Every row except the last becomes a RatesData element. The last row is the blank row
        /// seeded by the constructor and by ClearingValues. With only that row present, an empty
        /// Rates element is still added to the payload.
        /// </summary>
        public XElement PrepareRatesDataXElement()
        {
            // Example: rows [retail rate, wholesale rate, blank] give Count 3. RNo 1 and 2 are
            // written, and the blank third row is skipped when i reaches 3.
            XElement rates = new XElement("Rates");

            int i = 0;

            foreach (ProductRatesData data in _itemMstData.RatesDataSource)
            {
                i += 1;
                if (i < _itemMstData.RatesDataSource.Count)
                {
                    // EffectiveFrom takes the row's DateAsyyyyMMdd value rather than a DateTime,
                    // so its text comes from that property and not from XAttribute's own date
                    // formatting. XAttribute throws ArgumentNullException for a null value, so a
                    // null among these values stops the whole build.
                    XElement ratesData = new XElement("RatesData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("RNo", i),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("PriceListId", data.PriceList.Id),
                                    new XAttribute("EffectiveFrom", data.DateAsyyyyMMdd),
                                    new XAttribute("UnitId", data.Unit.Id),
                                    new XAttribute("Rate", data.Rate),
                                    new XAttribute("MinRate", data.MinRate),
                                    new XAttribute("MaxRate", data.MaxRate),
                                    new XAttribute("NLC", data.NLC),
                                    new XAttribute("MRP", data.MRP),
                                    new XAttribute("DiscRate", data.DiscRate),
                                    new XAttribute("Disc",data.Disc));
                    rates.Add(ratesData);
                }
            } 

            return rates;
        }

        /// <summary>
        /// Writes all rows except the trailing blank one. An empty Taxes element is still sent when
        /// only that row exists.
        /// </summary>
        public XElement PrepareTaxesDataXElement()
        {
            // Example: rows [tax row A, blank] give a single TaxesData with RNo 1.
            XElement taxes = new XElement("Taxes");

            int i = 0;

            foreach (ProductTaxesData data in _itemMstData.TaxesDataSource)
            {
                i += 1;
                if (i < _itemMstData.TaxesDataSource.Count)
                {
                    // The tax class and the tax rate are written as two separate Ids from the row,
                    // together with the row's effective date. The pairing is whatever the row
                    // holds.
                    XElement taxesData = new XElement("TaxesData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("RNo", i),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("EffectiveFrom", data.DateAsyyyyMMdd),
                                    new XAttribute("TaxClassId", data.TaxClass.Id),
                                    new XAttribute("TaxRateId", data.TaxRate.Id));
                    taxes.Add(taxesData);
                }
            }

            return taxes;
        }

        /// <summary>
        /// Writes all rows except the trailing blank one. Each row carries its conversion factor
        /// and barcode for the alternative unit.
        /// </summary>
        public XElement PrepareAlternativeUnitsDataXElement()
        {
            // With only the seed row, an empty AlternativeUnits element is still returned and
            // added.
            XElement altUnits = new XElement("AlternativeUnits");

            int i = 0;

            foreach (ProductAlternativeUnitsData data in _itemMstData.AlternativeUnitsDataSource)
            {
                i += 1;
                if (i < _itemMstData.AlternativeUnitsDataSource.Count)
                {
                    // Each row's AlternativeUnit.Id, ConversionFactor and Barcode are written
                    // unchanged. No conversion is computed here; the factor is sent as entered.
                    XElement altUnitsData = new XElement("AlternativeUnitsData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("RNo", i),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("AlternativeUnitId", data.AlternativeUnit.Id),
                                    new XAttribute("ConversionFactor", data.ConversionFactor),
                                    new XAttribute("Barcode", data.Barcode));
                    altUnits.Add(altUnitsData);
                }
            }

            return altUnits;
        }

        /// <summary>
        /// The "Production FENTAZA" module changes only what goes into the Percentage attribute. With
        /// the module, it carries IsSWR; without it, it carries Percentage. Every other attribute
        /// is the same in both branches.
        /// </summary>
        public XElement PrepareIngradientsDataXElement()
        {
            string _selectedModule = string.Empty;

            // _selectedModule is set only when the session's module list contains that exact
            // string. Otherwise it stays empty and the else branch runs.
            List<string> _selectedFENTAZAModule = LoginUserSession._AppConfigModulesList.Where(x => x.Equals("Production FENTAZA")).ToList();

            if (_selectedFENTAZAModule != null && _selectedFENTAZAModule.Count > 0)
            {
                // Copies the matched string into _selectedModule. With several matches the last
                // one wins, and they are all the same string.
                foreach (var Module in _selectedFENTAZAModule)
                {
                    if (Module == "Production FENTAZA")
                    {
                        _selectedModule = Module;
                    }
                }

            }

            // The section element shared by both branches. Only one of the two loops fills it.
            XElement ingradients = new XElement("Ingradients");

            // Declared once before the branch. Only one branch runs, so RNo starts at 1 in either
            // case.
            int i = 0;

            // Both branches skip the trailing blank grid row, as the other grids do.
            if (_selectedModule == "Production FENTAZA")
            {
                // Module branch: the Percentage attribute receives data.IsSWR as text, and the
                // row's own Percentage value is not sent.
                foreach (ItemIngradientsData data in _itemMstData.IngradientDataSource)
                {
                    i += 1;
                    if (i < _itemMstData.IngradientDataSource.Count)
                    {
                        // CategoryId and StageId come from the row's BOMCategory and BomStages
                        // entries. They belong to each ingredient row and are separate from the
                        // product-level Stages section.
                        XElement ingradientsData = new XElement("IngradientsData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                        new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                        new XAttribute("RNo", i),
                                        new XAttribute("MstId", _itemMstData.BaseData.Id),
                                        new XAttribute("RawMaterialId", data.Ingradient.Id),
                                        new XAttribute("Qty", data.Qty),
                                        new XAttribute("Percentage", data.IsSWR),
                                        new XAttribute("IsMasterBatch", data.IsMasterBatch),
                                        new XAttribute("CategoryId", data.BOMCategory.Id),
                                        new XAttribute("StageId", data.BomStages.Id));
                        ingradients.Add(ingradientsData);
                    }

                }
            }
            else
            {
                // Default branch: Percentage receives data.Percentage, and IsSWR is not sent.
                foreach (ItemIngradientsData data in _itemMstData.IngradientDataSource)
                {
                    i += 1;
                    if (i < _itemMstData.IngradientDataSource.Count)
                    {
                        XElement ingradientsData = new XElement("IngradientsData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                          new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                          new XAttribute("RNo", i),
                                          new XAttribute("MstId", _itemMstData.BaseData.Id),
                                          new XAttribute("RawMaterialId", data.Ingradient.Id),
                                          new XAttribute("Qty", data.Qty),
                                          new XAttribute("Percentage", data.Percentage),
                                          new XAttribute("IsMasterBatch", data.IsMasterBatch),
                                          new XAttribute("CategoryId", data.BOMCategory.Id),
                                          new XAttribute("StageId", data.BomStages.Id));
                        ingradients.Add(ingradientsData);
                    }

                }
            }
           

            return ingradients;
        }

        /// <summary>
        /// Writes all rows except the trailing blank one.
        /// </summary>
        public XElement PrepareAdhocCostDataXElement()
        {
            // Example: three cost rows plus the blank give Count 4, so RNo runs from 1 to 3.
            XElement adhocCost = new XElement("AdhocCost");

            int i = 0;

            foreach (ItemAdhocCostData data in _itemMstData.AdhocCostDataSource)
            {
                i += 1;
                if (i < _itemMstData.AdhocCostDataSource.Count)
                {
                    // ComponentId is the row's Component.Id. WeightLoss, StackHeight, Cost and
                    // CalcOnUnit are copied as the row holds them, with no calculation here.
                    XElement adhocCostData = new XElement("AdhocCostData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("RNo", i),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("ComponentId", data.Component.Id),
                                    new XAttribute("WeightLoss", data.WeightLoss),
                                    new XAttribute("StackHeight", data.StackHeight),
                                    new XAttribute("Cost", data.Cost),
                                    new XAttribute("CalcOnUnit", data.CalcOnUnit));
                    adhocCost.Add(adhocCostData);
                }
            }

            return adhocCost;
        }

        /// <summary>
        /// Unlike the other grids, every stage row is written. StagesDataSource is never given a
        /// blank row, neither here nor in ClearingValues. Adding a blank row would make this write
        /// an empty stage.
        /// </summary>
        public XElement PrepareStagesDataXElement()
        {
            // Example: two stage rows give RNo 1 and 2 with nothing skipped. With no rows, the
            // Stages element is empty.
            XElement stages = new XElement("Stages");

            int i = 0;

            foreach (ItemStagesData data in _itemMstData.StagesDataSource)
            {
                i += 1;
                // Sequence and Index come from the row and do not depend on RNo, so a stage's grid
                // position and its stored Sequence can differ.
                XElement stagesData = new XElement("StagesData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                new XAttribute("RNo", i),
                                new XAttribute("MstId", _itemMstData.BaseData.Id),
                                new XAttribute("StageId", data.Stages.Id),
                                new XAttribute("Sequence", data.Sequence),
                                new XAttribute("Index", data.Index));
                stages.Add(stagesData);
            }
            return stages;
        }

        /// <summary>
        /// Writes all rows except the trailing blank one. BranchId comes from the party's BaseData,
        /// while LocationId comes from a plain Id.
        /// </summary>
        public XElement PrepareReorderDataXElement()
        {
            // Example: one reorder row plus the blank gives a single ReorderData with RNo 1.
            XElement reorder = new XElement("Reorder");

            int i = 0;

            foreach (ProductReorderData data in _itemMstData.ReorderDataSource)
            {
                i += 1;
                if (i < _itemMstData.ReorderDataSource.Count)
                {
                    // Branch rows expose their Id through BaseData, as the party entries do
                    // elsewhere in this class, while Location exposes Id directly. ReorderLevel,
                    // MinLevel and MaxLevel are sent as entered.
                    XElement reOrderData = new XElement("ReorderData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                    new XAttribute("RNo", i),
                                    new XAttribute("MstId", _itemMstData.BaseData.Id),
                                    new XAttribute("BranchId", data.Branch.BaseData.Id),
                                    new XAttribute("LocationId", data.Location.Id),
                                    new XAttribute("ReorderLevel", data.ReorderLevel),
                                    new XAttribute("MinLevel", data.MinLevel),
                                    new XAttribute("MaxLevel", data.MaxLevel));
                    reorder.Add(reOrderData);
                }
            }

            return reorder;
        }

        /// <summary>
        /// Several attributes carry values other than their names suggest. PriceListId holds
        /// IsPacksWiseOrder, AgentId holds the preference Location, TransporterId holds the Vendor,
        /// and ExecutiveId holds the VoucherType. CreditLimit, DueDays and CurrencyId are always 0.
        /// </summary>
        public XElement PreparePreferencesDataXElement()
        {
            // All values come from PreferencesData at call time. SalesRate, PurchaseRate and MRP
            // are written here even though the validity check ignores them. With that check as the
            // caller's flag, rates entered alone do not cause this element to be built.
            XElement preferences = new XElement("Preferences", new XElement("PreferencesData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                                                        new XAttribute("TransId", _itemMstData.BaseData.TypeId), new XAttribute("MstId", _itemMstData.BaseData.Id), new XAttribute("PriceListId", _itemMstData.PreferencesData.IsPacksWiseOrder),//PriceList
                                                                        new XAttribute("AgentId", _itemMstData.PreferencesData.Location.Id),
                                                                        new XAttribute("TransporterId", _itemMstData.PreferencesData.Vendor.BaseData.Id),//Transporter
                                                                        new XAttribute("ExecutiveId", _itemMstData.PreferencesData.VoucherType.Id),//Executive
                                                                        new XAttribute("CreditLimit", 0),
                                                                        new XAttribute("DueDays", 0),
                                                                        new XAttribute("LeadDays", _itemMstData.PreferencesData.LeadDays),
                                                                        new XAttribute("SalesAccountId", _itemMstData.PreferencesData.SalesAccount.BaseData.Id),
                                                                        new XAttribute("PurchaseAccountId", _itemMstData.PreferencesData.PurchaseAccount.BaseData.Id),
                                                                        new XAttribute("SalesUnitId", _itemMstData.PreferencesData.SalesUnit.Id),
                                                                        new XAttribute("PurchaseUnitId", _itemMstData.PreferencesData.PurchaseUnit.Id),
                                                                        new XAttribute("SalesQty", _itemMstData.PreferencesData.SalesQty),
                                                                        new XAttribute("PurchaseQty", _itemMstData.PreferencesData.PurchaseQty),
                                                                        new XAttribute("SalesRate", _itemMstData.PreferencesData.SalesRate),
                                                                        new XAttribute("PurchaseRate", _itemMstData.PreferencesData.PurchaseRate),
                                                                        new XAttribute("MRP", _itemMstData.PreferencesData.MRP),
                                                                        new XAttribute("CurrencyId", 0)));
            return preferences;
        }

        /// <summary>
        /// Built only when the caller's attributes flag is true. Each attribute is the selected
        /// entry's Id, so each of the seven selections must be an object for this to run, even an
        /// unselected one with Id 0.
        /// </summary>
        public XElement PrepareAttributesDataXElement()
        {
            XElement attributes = new XElement("Attributes", new XElement("AttributesData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                                                        new XAttribute("TransId", _itemMstData.BaseData.TypeId), new XAttribute("MstId", _itemMstData.BaseData.Id),
                                                                        new XAttribute("BrandId", _itemMstData.AttributesData.Brand.Id),
                                                                        new XAttribute("CategoryId", _itemMstData.AttributesData.Category.Id),
                                                                        new XAttribute("SubCategoryId", _itemMstData.AttributesData.SubCategory.Id),
                                                                        new XAttribute("TypeId", _itemMstData.AttributesData.Type.Id),
                                                                        new XAttribute("SubTypeId", _itemMstData.AttributesData.SubType.Id),
                                                                        new XAttribute("StyleId", _itemMstData.AttributesData.Style.Id),
                                                                        new XAttribute("VariantId", _itemMstData.AttributesData.Variant.Id)));
            return attributes;
        }

        /// <summary>
        /// Built only when BaseUnit is set with a positive Id. IsNonInventory goes through
        /// Convert.ToInt32 and is sent as 1 or 0, while IsSerialNoProduct and HSN are written as
        /// they stand.
        /// </summary>
        public XElement PrepareBaseUnitDataXElement()
        {
            XElement baseUnit = new XElement("BaseUnit", new XElement("BaseUnitData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                                                        new XAttribute("TransId", _itemMstData.BaseData.TypeId), new XAttribute("MstId", _itemMstData.BaseData.Id),
                                                                        new XAttribute("BaseUnitId", _itemMstData.BaseUnit.Id),
                                                                        new XAttribute("Weight", _itemMstData.Weight),
                                                                        new XAttribute("EDMRate", _itemMstData.EDMRate),
                                                                        new XAttribute("IsNonInventory", Convert.ToInt32(_itemMstData.IsNonInventory)),
                                                                        new XAttribute("IsSerialNoProduct", _itemMstData.IsSerialNoProduct),
                                                                        new XAttribute("HSN", _itemMstData.HSN)));

            return baseUnit;
        }

        /// <summary>
        /// TransId 1 to 4 marks which of the four photo slots the path belongs to. Each slot is
        /// emitted as its own Photo element.
        /// </summary>
        public XElement PreparePhotoDataXElement()
        {
            // uri is assigned only inside the test. When ImagePath is empty, the Photo element
            // comes back with no child.
            string uri = string.Empty;

            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(_itemMstData.ImagePath))
            {
                XElement photoData;

                // The stored path is made relative to the application folder by cutting off the
                // base directory's length. For example, with base "C:\App\" and image
                // "C:\App\Images\a.jpg", it stores "Images\a.jpg". This assumes the image path
                // starts with the base directory.
                string startupPath = AppDomain.CurrentDomain.BaseDirectory;

                // Only the base directory's length is used, not its text. String.Remove throws
                // ArgumentOutOfRangeException when the path is shorter than that length.
                uri = _itemMstData.ImagePath.Remove(0, startupPath.Length);

                // Photo is sent as an empty string, so only the relative path is carried, in
                // PhotoPath.
                photoData = new XElement("PhotoData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                        new XAttribute("TransId", 1),
                                        new XAttribute("MstId", _itemMstData.BaseData.Id),
                                        new XAttribute("PhotoPath", uri),
                                        new XAttribute("Photo", ""));

                photo.Add(photoData);
            }

            return photo;
        }

        /// <summary>
        /// Same as PreparePhotoDataXElement, for slot 2.
        /// </summary>
        public XElement PreparePhoto2DataXElement()
        {
            // uri stays empty when ImagePath2 is empty, and the element is then returned with no
            // child.
            string uri = string.Empty;

            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(_itemMstData.ImagePath2))
            {
                XElement photoData;

                string startupPath = AppDomain.CurrentDomain.BaseDirectory;

                // Example: a base directory of C:\App\ is 7 characters long, so an ImagePath2 of
                // C:\App\b.png becomes b.png.
                uri = _itemMstData.ImagePath2.Remove(0, startupPath.Length);

                // TransId 2 ties this PhotoData to slot 2. The other attributes match slot 1.
                photoData = new XElement("PhotoData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                        new XAttribute("TransId", 2),
                                        new XAttribute("MstId", _itemMstData.BaseData.Id),
                                        new XAttribute("PhotoPath", uri),
                                        new XAttribute("Photo", ""));

                photo.Add(photoData);
            }

            return photo;
        }
        /// <summary>
        /// Same as PreparePhotoDataXElement, for slot 3.
        /// </summary>
        public XElement PreparePhoto3DataXElement()
        {
            // As in the other slots, an empty ImagePath3 gives a Photo element with no child.
            string uri = string.Empty;

            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(_itemMstData.ImagePath3))
            {
                XElement photoData;

                string startupPath = AppDomain.CurrentDomain.BaseDirectory;

                // The same base-directory trimming applies here, with the same
                // ArgumentOutOfRangeException for a path shorter than the base directory.
                uri = _itemMstData.ImagePath3.Remove(0, startupPath.Length);

                photoData = new XElement("PhotoData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                        new XAttribute("TransId", 3),
                                        new XAttribute("MstId", _itemMstData.BaseData.Id),
                                        new XAttribute("PhotoPath", uri),
                                        new XAttribute("Photo", ""));

                photo.Add(photoData);
            }

            return photo;
        }

        /// <summary>
        /// Same as PreparePhotoDataXElement, for slot 4.
        /// </summary>
        public XElement PreparePhoto4DataXElement()
        {
            // Slot 4 follows slot 1 step by step. An empty path gives an empty Photo element, and
            // a set path is trimmed by the base directory's length.
            string uri = string.Empty;

            XElement photo = new XElement("Photo");

            if (!string.IsNullOrEmpty(_itemMstData.ImagePath4))
            {
                XElement photoData;

                string startupPath = AppDomain.CurrentDomain.BaseDirectory;

                // Trims ImagePath4 by the base directory's length, as the other slots do.
                uri = _itemMstData.ImagePath4.Remove(0, startupPath.Length);

                photoData = new XElement("PhotoData", new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                        new XAttribute("TransId", 4),
                                        new XAttribute("MstId", _itemMstData.BaseData.Id),
                                        new XAttribute("PhotoPath", uri),
                                        new XAttribute("Photo", ""));

                photo.Add(photoData);
            }

            return photo;
        }

        /// <summary>
        /// The EAN and PLU details travel in a RoomReservation-shaped record. Name holds the EAN,
        /// Pin the PLU, Address1 the consignment number and Address2 the style number. RoomRent
        /// holds the purchase rate, DiscRate the margin percentage, ReservationDate the expiry
        /// date, VATRate the MRP and VAT the sales rate. BranchId carries the product's own Id.
        /// Every other field is a fixed empty value.
        /// </summary>
        public XElement GetRoomReservationDataXElement()
        {
            XElement roomReservation = new XElement("RoomReservation");

            // Date is DateTime.Now when the payload is built, and XAttribute writes DateTime
            // values in XML schema date-time form. PrepareProductMstDataXElement calls this only
            // when EAN or PLU is present. ConsgmtNo and StyleNo are sent whether or not they are
            // set.
            XElement roomReservationData = new XElement("RoomReservationData",
                                                            new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                                            new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                                            new XAttribute("Date", DateTime.Now),
                                                            new XAttribute("BranchId", _itemMstData.BaseData.Id),
                                                            new XAttribute("ExecutiveId", 0),
                                                            new XAttribute("PriceListId", 0),
                                                            new XAttribute("AgentId", 0),
                                                            new XAttribute("Name", _itemMstData.EAN),
                                                            new XAttribute("LastName", string.Empty),
                                                            new XAttribute("Age", 0),
                                                            new XAttribute("GenderId", 0),
                                                            new XAttribute("CompanyId", 0),
                                                            new XAttribute("Address1", _itemMstData.ConsgmtNo),
                                                            new XAttribute("Address2", _itemMstData.StyleNo),
                                                            new XAttribute("City", string.Empty),
                                                            new XAttribute("Pin", _itemMstData.PLU),
                                                            new XAttribute("Phone", string.Empty),
                                                            new XAttribute("Mobile", string.Empty),
                                                            new XAttribute("Email", string.Empty),
                                                            new XAttribute("ComingFrom", string.Empty),
                                                            new XAttribute("PurposeId", 0),
                                                            new XAttribute("Gents", 0),
                                                            new XAttribute("Ladies", 0),
                                                            new XAttribute("Children", 0),
                                                            new XAttribute("TotalNumbers", 0),
                                                            new XAttribute("Days", 0),
                                                            new XAttribute("RoomId", 0),
                                                            new XAttribute("RoomTypeId", 0),
                                                            new XAttribute("SingleOccupancy", 0),
                                                            new XAttribute("RoomRent", _itemMstData.PRate),
                                                            new XAttribute("DiscRate", _itemMstData.MarginPercentage),
                                                            new XAttribute("Disc", 0.0),
                                                            new XAttribute("GuestCharge", 0.0),
                                                            new XAttribute("TotalAmount", 0.0),
                                                            new XAttribute("ReservationDate", _itemMstData.ExpiryDateAsyyyyMMdd),
                                                            new XAttribute("ReservationTime", 0),
                                                            new XAttribute("AdvanceAccountId", 0),
                                                            new XAttribute("AdvancePaid", 0.0),
                                                            new XAttribute("Balance",0.0),
                                                            new XAttribute("Remarks",string.Empty),
                                                            new XAttribute("TaxClassId",0),
                                                            new XAttribute("VATRate",_itemMstData.MRP),
                                                            new XAttribute("VAT",_itemMstData.SalesRate),
                                                            new XAttribute("STRate",0),
                                                            new XAttribute("ST",0)
                                                            );

            roomReservation.Add(roomReservationData);

            return roomReservation;
        }

        /// <summary>
        /// Sent only when EAN or PLU is present and item-wise rates are enabled. Date is the local
        /// time at build.
        /// </summary>
        public XElement GetSMMultiRatesDataXElement()
        {
            // The section element holding one SMMultiRatesData record. It is added only inside the
            // EAN/PLU test of the save payload.
            XElement SMMultiRates = new XElement("SMMultiRates");

            // UserId comes from LoginUserSession and Code from BaseData.Code, so the record
            // carries the product code as it stands at build time.
            XElement SMMultiRatesData = new XElement("SMMultiRatesData",
                                                            new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                                            new XAttribute("TransId", _itemMstData.BaseData.TypeId),
                                                            new XAttribute("UpdatedDate", DateTime.Now),
                                                            new XAttribute("UserId", LoginUserSession._userId),
                                                            new XAttribute("ProductId", _itemMstData.BaseData.Id),//Product Id Saving When Item_mstData Id Saved in Database ,After Assigning
                                                            new XAttribute("Code", _itemMstData.BaseData.Code),
                                                            new XAttribute("EAN", _itemMstData.EAN),
                                                            new XAttribute("PLU", _itemMstData.PLU),
                                                            new XAttribute("PRate", _itemMstData.PRate),
                                                            new XAttribute("MRP", _itemMstData.MRP),
                                                            new XAttribute("SRate", _itemMstData.SalesRate)
              );

            SMMultiRates.Add(SMMultiRatesData);

            return SMMultiRates;
        }
        #endregion

        #region Preparing MasterList
        /// <summary>
        /// The returned object shares the account, vendor and unit objects with the current form
        /// rather than copying them.
        /// </summary>
        public ItemPreferencesData MasterPreferencesDataAddtoList()
        {
            // Location, VoucherType and IsPacksWiseOrder are not copied, so the returned object
            // keeps whatever new ItemPreferencesData() gives them. MstId takes the current
            // BaseData.Id.
            ItemPreferencesData preferencesData = new ItemPreferencesData();
            preferencesData.MstId = _itemMstData.BaseData.Id;
            preferencesData.SalesAccount = _itemMstData.PreferencesData.SalesAccount;
            preferencesData.PurchaseAccount = _itemMstData.PreferencesData.PurchaseAccount;
            preferencesData.Vendor = _itemMstData.PreferencesData.Vendor;
            preferencesData.LeadDays = _itemMstData.PreferencesData.LeadDays;
            preferencesData.SalesUnit = _itemMstData.PreferencesData.SalesUnit;
            preferencesData.PurchaseUnit = _itemMstData.PreferencesData.PurchaseUnit;
            preferencesData.SalesQty = _itemMstData.PreferencesData.SalesQty;
            preferencesData.PurchaseQty = _itemMstData.PreferencesData.PurchaseQty;
            preferencesData.SalesRate = _itemMstData.PreferencesData.SalesRate;
            preferencesData.PurchaseRate = _itemMstData.PreferencesData.PurchaseRate;
            preferencesData.MRP = _itemMstData.PreferencesData.MRP;
            return preferencesData;
        }

        /// <summary>
        /// Builds a new ItemAttributesData from the current BaseData.Id and the seven attribute
        /// selections on the form, with no validity check.
        /// </summary>
        public ItemAttributesData MasterAttributesDataAddtoList()
        {
            ItemAttributesData attributesData = new ItemAttributesData();
            attributesData.MstId = _itemMstData.BaseData.Id;
            attributesData.Brand = _itemMstData.AttributesData.Brand;
            attributesData.Category = _itemMstData.AttributesData.Category;
            attributesData.SubCategory = _itemMstData.AttributesData.SubCategory;
            attributesData.Type = _itemMstData.AttributesData.Type;
            attributesData.SubType = _itemMstData.AttributesData.SubType;
            attributesData.Style = _itemMstData.AttributesData.Style;
            attributesData.Variant = _itemMstData.AttributesData.Variant;
            return attributesData;
        }
        #endregion

        /// <summary>
        /// Returns true if any one preference field is non-zero. This gates whether the Preferences
        /// element is sent. SalesRate, PurchaseRate and MRP are not considered.
        /// </summary>
        public bool EnteredPreferencesDataIsValid()
        {
            // The test short-circuits on the first positive value. With only LeadDays 5 entered,
            // the first three checks fail and the fourth returns true. Each member is dereferenced
            // until one passes, so each earlier member must be an object for the later ones to be
            // reached.
            if (_itemMstData.PreferencesData.SalesAccount.BaseData.Id > 0 ||
                _itemMstData.PreferencesData.PurchaseAccount.BaseData.Id > 0 ||
                _itemMstData.PreferencesData.Vendor.BaseData.Id > 0 ||
                _itemMstData.PreferencesData.LeadDays > 0 ||
                _itemMstData.PreferencesData.SalesUnit.Id > 0 ||
                _itemMstData.PreferencesData.PurchaseUnit.Id > 0 ||
                _itemMstData.PreferencesData.VoucherType.Id > 0 ||
                _itemMstData.PreferencesData.SalesQty > 0 ||
                _itemMstData.PreferencesData.PurchaseQty > 0 ||
                _itemMstData.PreferencesData.Location.Id > 0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns true if any one attribute has a positive Id.
        /// </summary>
        public bool EnteredAttributesDataIsValid()
        {
            // Example: with only Style chosen, at Id 7, the sixth check gives true. With all seven
            // at Id 0 the result is false, and the Attributes element is then left out.
            if (_itemMstData.AttributesData.Brand.Id > 0 ||
                _itemMstData.AttributesData.Category.Id > 0 ||
                _itemMstData.AttributesData.SubCategory.Id > 0 ||
                _itemMstData.AttributesData.Type.Id > 0 ||
                _itemMstData.AttributesData.SubType.Id > 0 ||
                _itemMstData.AttributesData.Style.Id > 0 ||
                _itemMstData.AttributesData.Variant.Id > 0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Resets the form for a new product. Each grid is cleared and reseeded with one blank row,
        /// because the Prepare methods always drop the last row. Stages are cleared without a seed
        /// row to match PrepareStagesDataXElement.
        /// </summary>
        public void ClearingValues()
        {
            // BaseData.Id, TypeId and RoleId are not changed here, so the next payload carries
            // whatever Id the form holds unless other code sets it.
            _itemMstData.BaseData.Name = string.Empty;
            // A null BaseUnit makes PrepareProductMstDataXElement leave out the BaseUnit element.
            _itemMstData.BaseUnit = null;
            _itemMstData.Weight = 0;
            _itemMstData.EDMRate = 0;
            _itemMstData.HSN = string.Empty; // Added For HSN
            _itemMstData.IsNonInventory = false;
            _itemMstData.SerialNoType = null;
            _itemMstData.Alias = string.Empty;
            _itemMstData.BaseData.Code = string.Empty;
            _itemMstData.BaseData.Description = string.Empty;
            _itemMstData.PLU = string.Empty;
            _itemMstData.EAN = string.Empty;
            _itemMstData.ConsgmtNo = string.Empty;
            _itemMstData.StyleNo = string.Empty;
            // The expiry resets to the session's default date. That is what ReservationDate
            // carries after a reset, once a code is entered again.
            _itemMstData.ExpiryDate = LoginUserSession._defaultDate;
            // Empty image paths keep all four Photo elements out of the next payload.
            _itemMstData.ImagePath = string.Empty;
            _itemMstData.ImagePath2 = string.Empty;
            _itemMstData.ImagePath3 = string.Empty;
            _itemMstData.ImagePath4 = string.Empty;
            // PLU and EAN were emptied above, so the RoomReservation and SMMultiRates records stay
            // out of the next payload until a code is entered again.
            _itemMstData.PRate = 0;
            _itemMstData.SalesRate = 0;
            _itemMstData.MRP = 0;
            _itemMstData.MarginPercentage = 0;
            //---Preferences---
            _itemMstData.PreferencesData.SalesAccount = null;
            _itemMstData.PreferencesData.PurchaseAccount = null;
            _itemMstData.PreferencesData.Location = null;
            _itemMstData.PreferencesData.VoucherType = null;
            _itemMstData.PreferencesData.Vendor = null;
            _itemMstData.PreferencesData.SalesUnit = null;
            _itemMstData.PreferencesData.PurchaseUnit = null;
            _itemMstData.PreferencesData.SalesQty = 0;
            _itemMstData.PreferencesData.PurchaseQty = 0;
            _itemMstData.PreferencesData.SalesRate = 0;
            _itemMstData.PreferencesData.PurchaseRate = 0;
            _itemMstData.PreferencesData.MRP = 0;
            _itemMstData.PreferencesData.LeadDays = 0;
            // IsPacksWiseOrder is the value sent as PriceListId, so it resets to 0 here.
            _itemMstData.PreferencesData.IsPacksWiseOrder = 0;

            // The Header fields are reset on the _stagesData field, while HeaderTotalIndex is
            // reset through _itemMstData.StagesData.
            _stagesData.HeaderSequence = 0;
            _stagesData.HeaderIndex = 0;
            _stagesData.HeaderSubIndex = 0;
            _itemMstData.StagesData.HeaderTotalIndex = string.Empty;
            //---Attributes---
            _itemMstData.AttributesData.Brand = null;
            _itemMstData.AttributesData.Category = null;
            _itemMstData.AttributesData.SubCategory = null;
            _itemMstData.AttributesData.Type = null;
            _itemMstData.AttributesData.SubType = null;
            _itemMstData.AttributesData.Style = null;
            _itemMstData.AttributesData.Variant = null;
            //---Rates---
            _itemMstData.RatesDataSource.Clear();
            _itemMstData.RatesDataSource.Add(new ProductRatesData());
            //---Taxes---
            _itemMstData.TaxesDataSource.Clear();
            _itemMstData.TaxesDataSource.Add(new ProductTaxesData());
            //---Alternative Units---
            _itemMstData.AlternativeUnitsDataSource.Clear();
            _itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
            //---Reorder---
            _itemMstData.ReorderDataSource.Clear();
            _itemMstData.ReorderDataSource.Add(new ProductReorderData());
            //---Ingradients---
            _itemMstData.IngradientDataSource.Clear();
            _itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
            //---AdhocCost---
            _itemMstData.AdhocCostDataSource.Clear();
            _itemMstData.AdhocCostDataSource.Add(new ItemAdhocCostData());

            // Stages end with Count 0, so the next Stages element is empty.
            _itemMstData.StagesDataSource.Clear();

            // For Clearing Color
            _itemMstData.ColorsDataSource.Clear();
            // The colour and size-set grids get a fresh blank row too, because their builders also
            // drop the last row.
            _itemMstData.ColorsDataSource.Add(new VehicleModelColorData());

            // For Clearing Size Sets 
            _itemMstData.SizeSetsDataSource.Clear();
            _itemMstData.SizeSetsDataSource.Add(new SizeSetMstData());
        }

        /// <summary>
        /// With SM enabled, only the four EMI/Internal barcode types are offered. Otherwise every
        /// BarcodeTypeId except EMIEAN is offered. The value is the enum's integer and the text is
        /// its description.
        /// </summary>
        private List<ItemMstData> GetIsSerialNoProductList()
        {
            List<ItemMstData> _list = new List<ItemMstData>();

            // The SM branch lists its four values by hand in the order written. A new
            // BarcodeTypeId value therefore shows up only in the other branch unless it is added
            // here.
            if (LoginUserOptions.EnableSM)
            {
                // EMIEAN appears only in this branch; the other branch leaves it out.
                _list.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.Internal), LoginUserSession.GetEnumDescription(BarcodeTypeId.Internal)));
                _list.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.EMI), LoginUserSession.GetEnumDescription(BarcodeTypeId.EMI)));
                _list.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.EMIWithOldPrice), LoginUserSession.GetEnumDescription(BarcodeTypeId.EMIWithOldPrice)));
                _list.Add(new ItemMstData(Convert.ToInt32(BarcodeTypeId.EMIEAN), LoginUserSession.GetEnumDescription(BarcodeTypeId.EMIEAN)));
            }
            else
            {
                // Enum.GetValues returns the constants in ascending order of their underlying
                // values, treated as unsigned. The list follows that order, not the declaration
                // order.
                foreach (BarcodeTypeId _BarcodeEnum in Enum.GetValues(typeof(BarcodeTypeId)))
                {
                    int _enumValue = Convert.ToInt32(_BarcodeEnum);

                    // The test compares integers, so any enum name that shares EMIEAN's value is
                    // skipped as well.
                    if (_enumValue != Convert.ToInt32(BarcodeTypeId.EMIEAN))
                    {
                        // Each entry uses the ItemMstData constructor that takes an integer and a
                        // text, the same form as in the SM branch.
                        ItemMstData _masterData = new ItemMstData(_enumValue, LoginUserSession.GetEnumDescription(_BarcodeEnum));

                        _list.Add(_masterData);
                    }

                }
            }
            return _list;
        }

        /// <summary>
        /// The code series number is carried in ChitNameId. TransId is always 0.
        /// </summary>
        public XElement GetMaxCodeXElement(int codeInstNo)
        {
            // Returned bare, with no Mst or MstData wrapper. ChitName is always an empty string,
            // and MenuItemId comes from BaseData.TypeId.
            XElement MaxCodeAutoGenerationData = new XElement("CodeAutoGenerationData",
                                                         new XAttribute("MenuItemId", _itemMstData.BaseData.TypeId),
                                                         new XAttribute("TransId", 0),
                                                        new XAttribute("ChitName", string.Empty),
                                                        new XAttribute("ChitNameId", codeInstNo));

            return MaxCodeAutoGenerationData;
        }

        /// <summary>
        /// A minimal payload for EAN/PLU generation. It holds only the RoomReservation record,
        /// wrapped in Mst &gt; MstData.
        /// </summary>
        public XElement PrepareProductMstDataXElementForEANPLUGeneration()
        {
            // MstData is created here directly rather than through GetMasterDataXElement, so it
            // has no attributes and no other sections.
            XElement root = new XElement("Mst");

            // Unlike the full save, this includes the RoomReservation record whether or not EAN or
            // PLU is set.
            XElement roomReservation = GetRoomReservationDataXElementForEANPLUGeneration();

            XElement msData = new XElement("MstData");

            msData.Add(roomReservation);

            root.Add(msData);
            return root;
        }

        /// <summary>
        /// Matches GetRoomReservationDataXElement except for two points. MenuItemId and TransId are
        /// fixed to the Product type rather than taken from BaseData. Age is sent as an empty
        /// string instead of 0.
        /// </summary>
        public XElement GetRoomReservationDataXElementForEANPLUGeneration()
        {
            XElement roomReservation = new XElement("RoomReservation");

            // Date is DateTime.Now at build, and BranchId still takes BaseData.Id, as in the save
            // payload.
            XElement roomReservationData = new XElement("RoomReservationData",
                                                            new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Product)),
                                                            new XAttribute("TransId", Convert.ToInt32(MstTypeId.Product)),
                                                            new XAttribute("Date", DateTime.Now),
                                                            new XAttribute("BranchId", _itemMstData.BaseData.Id),
                                                            new XAttribute("ExecutiveId", 0),
                                                            new XAttribute("PriceListId", 0),
                                                            new XAttribute("AgentId", 0),
                                                            new XAttribute("Name", _itemMstData.EAN),
                                                            new XAttribute("LastName", string.Empty),
                                                            new XAttribute("Age", string.Empty),
                                                            new XAttribute("GenderId", 0),
                                                            new XAttribute("CompanyId", 0),
                                                            new XAttribute("Address1", _itemMstData.ConsgmtNo),
                                                            new XAttribute("Address2", _itemMstData.StyleNo),
                                                            new XAttribute("City", string.Empty),
                                                            new XAttribute("Pin", _itemMstData.PLU),
                                                            new XAttribute("Phone", string.Empty),
                                                            new XAttribute("Mobile", string.Empty),
                                                            new XAttribute("Email", string.Empty),
                                                            new XAttribute("ComingFrom", string.Empty),
                                                            new XAttribute("PurposeId", 0),
                                                            new XAttribute("Gents", 0),
                                                            new XAttribute("Ladies", 0),
                                                            new XAttribute("Children", 0),
                                                            new XAttribute("TotalNumbers", 0),
                                                            new XAttribute("Days", 0),
                                                            new XAttribute("RoomId", 0),
                                                            new XAttribute("RoomTypeId", 0),
                                                            new XAttribute("SingleOccupancy", 0),
                                                            new XAttribute("RoomRent", _itemMstData.PRate),
                                                            new XAttribute("DiscRate", _itemMstData.MarginPercentage),
                                                            new XAttribute("Disc", 0.0),
                                                            new XAttribute("GuestCharge", 0.0),
                                                            new XAttribute("TotalAmount", 0.0),
                                                            new XAttribute("ReservationDate", _itemMstData.ExpiryDateAsyyyyMMdd),
                                                            new XAttribute("ReservationTime", 0),
                                                            new XAttribute("AdvanceAccountId", 0),
                                                            new XAttribute("AdvancePaid", 0.0),
                                                            new XAttribute("Balance", 0.0),
                                                            new XAttribute("Remarks", string.Empty),
                                                            new XAttribute("TaxClassId", 0),
                                                            new XAttribute("VATRate", _itemMstData.MRP),
                                                            new XAttribute("VAT", _itemMstData.SalesRate),
                                                            new XAttribute("STRate", 0),
                                                            new XAttribute("ST", 0)
                                                            );

            roomReservation.Add(roomReservationData);

            return roomReservation;
        }
    }
}
