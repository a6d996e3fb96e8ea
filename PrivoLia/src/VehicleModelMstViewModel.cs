/*
 * Turns a vehicle model held in memory into XML for saving. There are two routes: a single model
 * built from BaseData and its row lists, and a batch import built from many master rows. All
 * builders read from one shared VehicleModelMstData. Each row list is seeded with one blank row,
 * and every row builder leaves out the last row of its list. In the import route, master ids and
 * chassis TransIds are numbered separately from the same MStId start, and rates, taxes and colors
 * are linked to their model by trimmed MasterName. ClearingValues resets the single-model fields
 * and lists so the next entry starts from that one-row shape.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Drawing;
using System.Windows;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    /// <summary>
    /// The view model keeps its state in public fields. The builders only read that state;
    /// ClearingValues is the only method shown that changes it.
    /// </summary>
    public class VehicleModelMstViewModel
    {
        /// <summary>
        /// This is the root object that every builder reads from. Its MastersDataSource,
        /// RatesDataSource, TaxesDataSource and ColorsDataSource lists hold the rows that become
        /// child elements.
        /// </summary>
        public VehicleModelMstData _vehicleModelMstData;
        /// <summary>
        /// This is the first row of MastersDataSource, added there by the constructor.
        /// ClearingValues never touches that list, so this field keeps pointing at a row that is in
        /// the list.
        /// </summary>
        public VehicleModelMstData _mastersRowData;
        /// <summary>
        /// This is the seeded first row of RatesDataSource. Once ClearingValues has cleared and
        /// refilled the list, this field still points at the old row object and no longer at a row
        /// in the list.
        /// </summary>
        public ProductRatesData _ratesRowData;
        public ProductTaxesData _taxesRowData;
        /// <summary>
        /// These lookup lists are loaded once in the constructor through ListHelper. Nothing in
        /// this class reloads them.
        /// </summary>
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> TaxRatesList;
        public List<CommonMstData> ColorsList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ChassisPrefixList;
        /// <summary>
        /// This base unit record is looked up once by a fixed id. Its Id becomes BaseUnitId in both
        /// the single-save and the import base unit elements.
        /// </summary>
        private CommonMstData baseUnit;
        public List<MstType> GroupList { get; set; }

        /// <summary>
        /// This helper supplies the lookup lists and the MstData element for a CommonMstData
        /// (GetMasterDataXElement). Both the single-save route and the import route use it.
        /// </summary>
        private ListHelper lh = new ListHelper();

        public VehicleModelMstViewModel()
        {
            _vehicleModelMstData = new VehicleModelMstData();
            _mastersRowData = new VehicleModelMstData();
            _ratesRowData = new ProductRatesData();
            _taxesRowData = new ProductTaxesData();
            GroupList = new List<MstType>();

            // Each list starts with exactly one row. Because every row builder leaves out the last
            // row of its list, a list that holds only this seeded row produces no child elements.
            _vehicleModelMstData.MastersDataSource.Add(_mastersRowData);
            _vehicleModelMstData.RatesDataSource.Add(_ratesRowData);
            _vehicleModelMstData.TaxesDataSource.Add(_taxesRowData);
            _vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());

            // The rates row gets its own price list lookup. The view model loads a second copy of
            // the same list below for its own PriceListList.
            _ratesRowData.PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);

            ChassisPrefixList = lh.GetCommonMstDataList(MstTypeId.Crhf);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            TaxRatesList = lh.GetCommonMstDataList(MstTypeId.TaxRates);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            ColorsList = lh.GetCommonMstDataList(MstTypeId.Color);
            baseUnit = lh.GetCommonMstData("10010100000052");
        }
        /// <summary>
        /// Save Master
        /// </summary>
        /// <returns></returns>
        public XElement SaveVehicleMstDataXElement()
        {
            // Sections are built in a fixed order. Each section element is always added, even when
            // it has no children, so the result is Mst, then the master element, then seven
            // sections: BaseUnit, Color, Rates, Taxes, Vehicle, Preferences and ChassisPrefix.
            XElement mstElement = new XElement("Mst");
            // The master element comes from ListHelper, built from BaseData. Every section below
            // is nested inside this element, not beside it under Mst.
            XElement masterDataElement = lh.GetMasterDataXElement(_vehicleModelMstData.BaseData);
            XElement bascDataElement = PrepareBaseUnitDataXElement();
            masterDataElement.Add(bascDataElement);
            XElement colorDataElement = SaveColorDataXElement();
            masterDataElement.Add(colorDataElement);
            XElement rateDataElement = SaveRatesDataXElement();
            masterDataElement.Add(rateDataElement);
            XElement taxesDataElement = PrepareTaxesDataXElement();
            masterDataElement.Add(taxesDataElement);
            XElement vehicleInfoElement = PrepareVehicleInfoDataXElement();
            masterDataElement.Add(vehicleInfoElement);
            // PreparePreferencesDataXElement reads PriceList.Id with no null check, so PriceList
            // must be set before this line runs.
            XElement preferencesElement = PreparePreferencesDataXElement();
            masterDataElement.Add(preferencesElement);
            XElement chassisElement = GetChassisPrefixXele();
            masterDataElement.Add(chassisElement);
            mstElement.Add(masterDataElement);
            return mstElement;
        }
        /// <summary>
        /// Prepare MstData XElement
        /// </summary>
        /// <returns></returns>
        public XElement SaveMasterDataXElement()
        {
            // This builds a flat MstData element from BaseData alone. Name, Code and Description
            // are trimmed, so all three must be non-null. It differs from the int overload only in
            // taking MstId from BaseData.Id.
            XElement mstData = new XElement("MstData"
                                , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                                , new XAttribute("Name", _vehicleModelMstData.BaseData.Name.Trim())
                                , new XAttribute("TypeId", _vehicleModelMstData.BaseData.TypeId)
                                , new XAttribute("ParentId", _vehicleModelMstData.BaseData.ParentId)
                                , new XAttribute("Code", _vehicleModelMstData.BaseData.Code.Trim())
                                , new XAttribute("Description", _vehicleModelMstData.BaseData.Description.Trim())
                                , new XAttribute("Inactive", _vehicleModelMstData.BaseData.Inactive)
                                , new XAttribute("GroupId", _vehicleModelMstData.BaseData.GroupId));
            return mstData;
        }
        /// <summary>
        /// Prepare BaseUnit XElement
        /// </summary>
        /// <returns></returns>
        public XElement PrepareBaseUnitDataXElement()
        {
            XElement baseUnitElement = new XElement("BaseUnit");

            // When HSN is null or empty, an empty BaseUnit element is returned. The caller still
            // adds it, so the section is present but has no BaseUnitData.
            if (!string.IsNullOrEmpty(_vehicleModelMstData.HSN))
            {
                // MenuItemId and TransId both take BaseData.TypeId. Weight, EDMRate and the two
                // flags are always written as 0, and only BaseUnitId and HSN carry values.
                XElement bascDataElement = new XElement("BaseUnitData"
                , new XAttribute("MenuItemId", _vehicleModelMstData.BaseData.TypeId)
                , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                , new XAttribute("BaseUnitId", baseUnit.Id)
                , new XAttribute("Weight", 0)
                , new XAttribute("EDMRate", 0)
                , new XAttribute("IsNonInventory", 0)
                , new XAttribute("IsSerialNoProduct", 0)
                , new XAttribute("HSN", _vehicleModelMstData.HSN)
                );

                baseUnitElement.Add(bascDataElement);
            }
            return baseUnitElement;
        }
        /// <summary>
        /// Save Rate Grid Data
        /// </summary>
        /// <returns></returns>
        public XElement SaveRatesDataXElement()
        {
            XElement ratesElement = new XElement("Rates");
            // rNo is 1-based, and it is used both as the RNo attribute and for the last-row check.
            int rNo = 0;
            foreach (ProductRatesData rData in _vehicleModelMstData.RatesDataSource)
            {
                rNo = rNo + 1;
                // The last row is left out. For example, with 3 rows, rNo 1 and 2 pass (1<3, 2<3),
                // rNo 3 fails, and two RatesData elements are written with RNo 1 and 2.
                if (rNo < _vehicleModelMstData.RatesDataSource.Count)
                {
                    // EffectiveFrom comes from the row's DateAsyyyyMMdd. UnitId, MaxRate and NLC
                    // are always 0 here, while MinRate comes from the row. PriceList must be set
                    // on every written row, because its Id is read without a check.
                    XElement rateDataElement = new XElement("RatesData"
                                        , new XAttribute("MenuItemId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("PriceListId", rData.PriceList.Id)
                                        , new XAttribute("EffectiveFrom", rData.DateAsyyyyMMdd)
                                        , new XAttribute("Rate", rData.Rate)
                                        , new XAttribute("MRP", rData.MRP)
                                        , new XAttribute("DiscRate", rData.DiscRate)
                                        , new XAttribute("Disc", rData.Disc)
                                        , new XAttribute("UnitId", 0)
                                        , new XAttribute("MinRate", rData.MinRate)
                                        , new XAttribute("MaxRate", 0)
                                        , new XAttribute("NLC", 0)
                                        );
                    ratesElement.Add(rateDataElement);
                }
            }
            return ratesElement;
        }
        /// <summary>
        /// Prepare Color XElement
        /// </summary>
        /// <returns></returns>
        public XElement SaveColorDataXElement()
        {
            // Colors follow the same rule as rates: 1-based RNo, last row left out, and a Color
            // that must be set on each written row.
            XElement colorsElement = new XElement("Color");
            int rNo = 0;
            foreach (VehicleModelColorData cData in _vehicleModelMstData.ColorsDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.ColorsDataSource.Count)
                {
                    XElement colorDataElement = new XElement("ColorData"
                                        , new XAttribute("MenuItemId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("ColorId", cData.Color.Id)
                                        );
                    colorsElement.Add(colorDataElement);
                }
            }
            return colorsElement;
        }
        /// <summary>
        /// This overload takes MstId from the argument instead of BaseData.Id; every other
        /// attribute matches the parameterless version. Name, Code and Description must be non-null
        /// for the same Trim reason.
        /// </summary>
        public XElement SaveMasterDataXElement(int mstId)
        {
            XElement mstData = new XElement("MstData"
                                , new XAttribute("MstId", mstId)
                                , new XAttribute("Name", _vehicleModelMstData.BaseData.Name.Trim())
                                , new XAttribute("TypeId", _vehicleModelMstData.BaseData.TypeId)
                                , new XAttribute("ParentId", _vehicleModelMstData.BaseData.ParentId)
                                , new XAttribute("Code", _vehicleModelMstData.BaseData.Code.Trim())
                                , new XAttribute("Description", _vehicleModelMstData.BaseData.Description.Trim())
                                , new XAttribute("Inactive", _vehicleModelMstData.BaseData.Inactive)
                                , new XAttribute("GroupId", _vehicleModelMstData.BaseData.GroupId));
            return mstData;
        }
        /// <summary>
        /// Prepare Taxes XElement
        /// </summary>
        /// <returns></returns>
        public XElement PrepareTaxesDataXElement()
        {
            // Taxes follow the same last-row rule. TaxClass and TaxRate must both be set on every
            // written row, because their Ids are read directly.
            XElement taxesElement = new XElement("Taxes");
            int rNo = 0;
            foreach (ProductTaxesData taxesData in _vehicleModelMstData.TaxesDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.TaxesDataSource.Count)
                {
                    XElement taxDataElement = new XElement("TaxesData"
                                        , new XAttribute("MenuItemId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                                        , new XAttribute("EffectiveFrom", taxesData.DateAsyyyyMMdd)
                                        , new XAttribute("TaxClassId", taxesData.TaxClass.Id)
                                        , new XAttribute("TaxRateId", taxesData.TaxRate.Id)
                                        );
                    taxesElement.Add(taxDataElement);
                }
            }
            return taxesElement;
        }
        /// <summary>
        /// Save Rates
        /// </summary>
        /// <param name="mstId"></param>
        /// <returns></returns>
        public XElement SaveRatesDataXElement(int mstId)
        {
            // Unlike the parameterless rates builder, this one takes MstId from the argument and
            // stops at UnitId. No MinRate, MaxRate or NLC attributes are written at all.
            XElement ratesElement = new XElement("Rates");
            int rNo = 0;
            foreach (ProductRatesData rData in _vehicleModelMstData.RatesDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.RatesDataSource.Count)
                {
                    XElement rateDataElement = new XElement("RatesData"
                                        , new XAttribute("MenuItemId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                                        , new XAttribute("MstId", mstId)
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("PriceListId", rData.PriceList.Id)
                                        , new XAttribute("EffectiveFrom", rData.DateAsyyyyMMdd)
                                        , new XAttribute("Rate", rData.Rate)
                                        , new XAttribute("MRP", rData.MRP)
                                        , new XAttribute("DiscRate", rData.DiscRate)
                                        , new XAttribute("Disc", rData.Disc)
                                        , new XAttribute("UnitId", 0)
                                        );
                    ratesElement.Add(rateDataElement);
                }
            }
            return ratesElement;
        }
        /// <summary>
        /// Prepare Vehicle Info XElement
        /// </summary>
        /// <returns></returns>
        private XElement PrepareVehicleInfoDataXElement()
        {
            // The Vehicle section always holds exactly one VehicleData child. MenuItemId is the
            // Item type id while TransId is BaseData.TypeId. Model fields go into attributes with
            // other names: UnladenWeight to SubName, BodyType to LocationOfRTA, FrontA to
            // VehicleKey, RearA to Hypothecation, OtherAxle to CubicCapacity and TandemAxle to
            // FuelUsed. The remaining ids are 0.
            XElement vehicleItemDataElement =
                new XElement("Vehicle",
                    new XElement("VehicleData"
                            , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                            , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                            , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                            , new XAttribute("VehicleTypeId", 0)
                            , new XAttribute("EngNo", 0)
                            , new XAttribute("ChassisNo", 0)
                            , new XAttribute("ManufacturerId", 0)
                            , new XAttribute("ModelId", 0)
                            , new XAttribute("CustomerId", 0)
                            , new XAttribute("SubName", _vehicleModelMstData.UnladenWeight)
                            , new XAttribute("ColorId", 0)
                            , new XAttribute("YearOfManufacture", 0)
                            , new XAttribute("LocationOfRTA", _vehicleModelMstData.BodyType)
                            , new XAttribute("VehicleKey", _vehicleModelMstData.FrontA)
                            , new XAttribute("Hypothecation", _vehicleModelMstData.RearA)
                            , new XAttribute("CubicCapacity", _vehicleModelMstData.OtherAxle)
                            , new XAttribute("FuelUsed", _vehicleModelMstData.TandemAxle)
                            , new XAttribute("DateOfRegistration", DateTime.Now.ToString("yyyy-MM-dd"))
                    )
                );

            // DateOfRegistration was set from the local clock when the element was built, so
            // building the same model on another day gives a different value.
            return vehicleItemDataElement;
        }
        public XElement PreparePreferencesDataXElement()
        {
            // The Preferences section always holds one PreferencesData child. Only PriceListId
            // comes from the model; every other account, unit, quantity and rate attribute is
            // fixed at 0.
            XElement vehicleItemDataElement =
                new XElement("Preferences",
                    new XElement("PreferencesData"
                            , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                            , new XAttribute("TransId", _vehicleModelMstData.BaseData.TypeId)
                            , new XAttribute("MstId", _vehicleModelMstData.BaseData.Id)
                            , new XAttribute("PriceListId", _vehicleModelMstData.PriceList.Id)
                            , new XAttribute("AgentId", 0)
                            , new XAttribute("TransporterId", 0)
                            , new XAttribute("ExecutiveId", 0)
                            , new XAttribute("CreditLimit", 0)
                            , new XAttribute("DueDays", 0)
                            , new XAttribute("LeadDays", 0)
                            , new XAttribute("SalesAccountId", 0)
                            , new XAttribute("PurchaseAccountId", 0)
                            , new XAttribute("SalesUnitId", 0)
                            , new XAttribute("PurchaseUnitId", 0)
                            , new XAttribute("SalesQty", 0)
                            , new XAttribute("PurchaseQty", 0)
                            , new XAttribute("SalesRate", 0)
                            , new XAttribute("PurchaseRate", 0)
                            , new XAttribute("MRP", 0)
                            , new XAttribute("CurrencyId", 0)
                    )
                );
            return vehicleItemDataElement;
        }



        #region Importing Data  Xelement
        /// <summary>
        /// Add Masters
        /// </summary>
        /// <returns></returns>
        public XElement GetImportingVehiclModelsData()
        {
            // The import root holds VehicleModel, Rates, Taxes, Color and ChassisPrefix in that
            // order, followed by MstEdited. Rates, taxes and colors name their model by MasterName
            // instead of carrying an id.
            XElement mainxml = new XElement("ImportVehicleModels");

            XElement masterDataElement = GetMstXElement_ImportingDataGrid();
            XElement itemRatesDataElement = GetRatesXElementFromRatesDataGrid();
            XElement itemTaxesDataElement = GetTaxesXElementFromTaxesDataGrid();
            XElement itemColorDataElement = GetColorDataXElementFromColorDataGrid();
            // Chassis TransIds are numbered separately from the master ids. They match only
            // because both methods start from MStId, walk MastersDataSource in the same order and
            // leave out the same last row.
            XElement chassisDataElement = GetChassisPrefixXElement_ImportingDataGrid();

            mainxml.Add(masterDataElement, itemRatesDataElement, itemTaxesDataElement, itemColorDataElement, chassisDataElement);


            // MstEdited lists names that appear in rates, taxes or colors rows but match no master
            // row in this import.
            XElement editedVehicleModelMstData = EditedMasterData();
            mainxml.Add(editedVehicleModelMstData);
            return mainxml;
        }
        /// <summary>
        /// Get Mst
        /// </summary>
        public XElement GetMstXElement_ImportingDataGrid()
        {
            XElement vehicleModelElement = new XElement("VehicleModel");

            int rNo = 0;
            // Ids are handed out one after another from MStId. For example, with MStId 500 and
            // four master rows, the last row is left out and the three written masters get ids
            // 500, 501 and 502.
            long mtrStartIndex = _vehicleModelMstData.MStId;
            foreach (VehicleModelMstData vmData in _vehicleModelMstData.MastersDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.MastersDataSource.Count)
                {
                    CommonMstData mData = new CommonMstData();
                    mData.Id = mtrStartIndex++;
                    mData.Name = vmData.Name.Trim();
                    // Every imported master is typed as Item. ParentId comes from the row's Group,
                    // so Group must be set on each written row.
                    mData.TypeId = Convert.ToInt32(MstTypeId.Item);
                    mData.ParentId = vmData.Group.Id;
                    // Name is trimmed here but Code and Description are passed through untrimmed,
                    // unlike the single-save MstData builders.
                    mData.Code = vmData.Code;
                    mData.Description = vmData.Description;
                    XElement mstDataElement = lh.GetMasterDataXElement(mData);

                    if (!string.IsNullOrEmpty(vmData.HSN))
                    {
                        // In the import route the base unit names its master through MasterName,
                        // not MstId. It is added only for rows with a non-empty HSN.
                        XElement baseUnitDataElement = new XElement("BaseUnitData"
                            , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                            , new XAttribute("TransId", Convert.ToInt32(MstTypeId.Item))
                            , new XAttribute("MasterName", vmData.Name.Trim())
                            , new XAttribute("BaseUnitId", baseUnit.Id)
                            , new XAttribute("IsNonInventory", 0)
                            , new XAttribute("IsSerialNoProduct", 0)
                            , new XAttribute("Weight", 0)
                            , new XAttribute("EDMRate", 0)
                            , new XAttribute("HSN", vmData.HSN)
                            );
                        mstDataElement.Add(baseUnitDataElement);
                    }
                    vehicleModelElement.Add(mstDataElement);
                }
            }
            return vehicleModelElement;
        }

        /// <summary>
        /// Prepare Rates XElement for Rate Data Grid
        /// </summary>
        /// <returns></returns>
        public XElement GetRatesXElementFromRatesDataGrid()
        {
            // Rows name their model by trimmed MasterName. UnitId, MaxRate and NLC come from the
            // row, and EffectiveFrom is formatted yyyy-MM-dd from the row's DateTime. Unit and
            // PriceList must be set on every written row.
            XElement ratesElement = new XElement("Rates");
            int rNo = 0;
            foreach (ProductRatesData rData in _vehicleModelMstData.RatesDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.RatesDataSource.Count)
                {
                    XElement rateDataElement = new XElement("RatesData"
                                        , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                                        , new XAttribute("TransId", Convert.ToInt32(MstTypeId.Item))
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("MasterName", rData.MasterName.Trim())
                                        , new XAttribute("PriceListId", rData.PriceList.Id)
                                        , new XAttribute("EffectiveFrom", rData.EffectiveFrom.ToString("yyyy-MM-dd"))
                                        , new XAttribute("UnitId", rData.Unit.Id)
                                        , new XAttribute("Rate", rData.Rate)
                                        , new XAttribute("MRP", rData.MRP)
                                        , new XAttribute("DiscRate", rData.DiscRate)
                                        , new XAttribute("Disc", rData.Disc)
                                        , new XAttribute("MinRate", rData.MinRate)
                                        , new XAttribute("MaxRate", rData.MaxRate)
                                        , new XAttribute("NLC", rData.NLC)
                                        );
                    ratesElement.Add(rateDataElement);
                }
            }
            return ratesElement;
        }
        /// <summary>
        /// Prepare Taxes XElement for Taxes Data Grid
        /// </summary>
        /// <returns></returns>
        public XElement GetTaxesXElementFromTaxesDataGrid()
        {
            XElement taxesElement = new XElement("Taxes");
            int rNo = 0;
            foreach (ProductTaxesData taxesData in _vehicleModelMstData.TaxesDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.TaxesDataSource.Count)
                {
                    // EffectiveFrom is passed as a DateTime (its Date part). XAttribute writes
                    // that in XML dateTime form with a midnight time, not as the yyyy-MM-dd string
                    // used for import rates.
                    XElement taxDataElement = new XElement("TaxesData"
                                        , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                                        , new XAttribute("TransId", Convert.ToInt32(MstTypeId.Item))
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("MasterName", taxesData.MasterName.Trim())
                                        , new XAttribute("EffectiveFrom", taxesData.EffectiveFrom.Date)
                                        , new XAttribute("TaxClassId", taxesData.TaxClass.Id)
                                        , new XAttribute("TaxRateId", taxesData.TaxRate.Id)
                                        );
                    taxesElement.Add(taxDataElement);
                }
            }
            return taxesElement;
        }
        /// <summary>
        /// Prepare Color XElement for Color Data Grid
        /// </summary>
        /// <returns></returns>
        public XElement GetColorDataXElementFromColorDataGrid()
        {
            // Colors in the import route carry the trimmed MasterName and the Color id. The same
            // last-row rule applies, and Color must be set on each written row.
            XElement colorsElement = new XElement("Color");
            int rNo = 0;
            foreach (VehicleModelColorData cData in _vehicleModelMstData.ColorsDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.ColorsDataSource.Count)
                {
                    XElement colorDataElement = new XElement("ColorData"
                                        , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                                        , new XAttribute("TransId", Convert.ToInt32(MstTypeId.Item))
                                        , new XAttribute("MasterName", cData.MasterName.Trim())
                                        , new XAttribute("RNo", rNo)
                                        , new XAttribute("ColorId", cData.Color.Id)
                                        );
                    colorsElement.Add(colorDataElement);
                }
            }
            return colorsElement;
        }



        /// <summary>
        /// Get Edited Masters Data
        /// </summary>
        /// <returns></returns>
        public XElement EditedMasterData()
        {
            // Take masters {A, B}, rates {A, C}, taxes {C} and colors {D}. The combined list A, C,
            // C, D becomes A, C, D after Distinct, and removing the master names leaves C and D,
            // so two MstEditedData elements are written.
            XElement modelElement = new XElement("MstEdited", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Item)));

            // An exception while building the name lists, such as Trim on a null name, is
            // swallowed. The caller then gets the MstEdited element with only its TypeId attribute
            // and no children.
            try
            {
                // Names are trimmed, made distinct and stripped of blanks. The blank-name filter
                // is what keeps an empty last row out of every list.
                List<string> mtrNameList = _vehicleModelMstData.MastersDataSource.Select(x => x.Name.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();

                List<string> ratesList = _vehicleModelMstData.RatesDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                List<string> taxesList = _vehicleModelMstData.TaxesDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();

                List<string> colorsList = _vehicleModelMstData.ColorsDataSource.Select(x => x.MasterName.Trim()).Distinct().Where(x => !string.IsNullOrEmpty(x)).ToList();
                List<string> finalList = new List<string>();
                finalList.AddRange(ratesList);
                finalList.AddRange(taxesList);
                finalList.AddRange(colorsList);

                List<string> editedList = new List<string>();
                editedList = finalList.Select(x => x).Distinct().ToList();


                // Except compares with default string equality, which is ordinal and
                // case-sensitive. A child row named "abc" therefore does not match a master named
                // "ABC" and is reported.
                List<string> mtrList = editedList.Except(mtrNameList).ToList();
                foreach (string mtrName in mtrList)
                {
                    XElement masterDataElement = new XElement("MstEditedData", new XAttribute("MasterName", mtrName));
                    modelElement.Add(masterDataElement);
                }
            }
            catch
            {
            }
            return modelElement;
        }
        /// <summary>
        /// Prepare Chassis Prefix XElement
        /// </summary>
        /// <returns></returns>
        public XElement GetChassisPrefixXele()
        {
            // A ChassisPrefixData element is written only when a prefix with a positive Id is
            // chosen. Otherwise an empty ChassisPrefix section is returned.
            XElement chassisPrefixElement = new XElement("ChassisPrefix");
                if (_vehicleModelMstData.ChassisPrefix.Id > 0)
                {
                // Here TransId is BaseData.Id, not the BaseData.TypeId that the other single-save
                // sections use. RNo is always 1, and the fee-related attributes are fixed values.
                XElement chassisDataElement = new XElement("ChassisPrefixData"
                          , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                        , new XAttribute("TransId",_vehicleModelMstData.BaseData.Id)
                           , new XAttribute("RNo", 1)
                    , new XAttribute("FeeComponentId", _vehicleModelMstData.ChassisPrefix.Id)
                    , new XAttribute("FeeAccountId", 0)
                    , new XAttribute("IsExaminationFee", 0)
                    , new XAttribute("AmountReceived", 0)
                     , new XAttribute("LineInfo", string.Empty)

                    );
                    chassisPrefixElement.Add(chassisDataElement);
                }
            
            return chassisPrefixElement;
        }

        /// <summary>
        /// This is the import counterpart of GetChassisPrefixXele. It writes one ChassisPrefixData
        /// element per written master row that has a positive prefix Id. TransId is the id
        /// GetMstXElement_ImportingDataGrid gives that same row.
        /// </summary>
        public XElement GetChassisPrefixXElement_ImportingDataGrid()
        {
            XElement chassisPrefixElement = new XElement("ChassisPrefix");
            int rNo = 0;
            long mtrStartIndex = _vehicleModelMstData.MStId;
            foreach (VehicleModelMstData vmData in _vehicleModelMstData.MastersDataSource)
            {
                rNo = rNo + 1;
                if (rNo < _vehicleModelMstData.MastersDataSource.Count)
                {
                    if(vmData.ChassisPrefix.Id > 0)
                    {
                        XElement chassisDataElement = new XElement("ChassisPrefixData"
                          , new XAttribute("MenuItemId", Convert.ToInt32(MstTypeId.Item))
                        , new XAttribute("TransId", mtrStartIndex)
                           , new XAttribute("RNo", 1)
                        , new XAttribute("FeeComponentId", vmData.ChassisPrefix.Id)
                        , new XAttribute("FeeAccountId", 0)
                        , new XAttribute("IsExaminationFee", 0)
                        , new XAttribute("AmountReceived", 0)
                        , new XAttribute("LineInfo", string.Empty)

                        );
                        chassisPrefixElement.Add(chassisDataElement);
                    }                    
                    // The counter moves on for every written row, whether or not it has a prefix,
                    // so it stays in step with the master ids. For example, with MStId 500 where
                    // only the second of three written rows has a prefix, one element is written
                    // with TransId 501.
                    mtrStartIndex = mtrStartIndex +1;
                }
            }
            return chassisPrefixElement;
        }
        /// <summary>
        /// Resets the single-model entry fields and row lists. MastersDataSource and MStId are left
        /// as they are.
        /// </summary>
        public void ClearingValues()
        {
            _vehicleModelMstData.BaseData.Name = string.Empty;
            _vehicleModelMstData.BaseData.Code = string.Empty;
            _vehicleModelMstData.BaseData.Description = string.Empty;


            // After this, PriceList must be chosen again before
            // PreparePreferencesDataXElement is called. ChassisPrefix is left empty.
            _vehicleModelMstData.ChassisPrefix = new CommonMstData();
            _vehicleModelMstData.PriceList = null;

            _vehicleModelMstData.UnladenWeight = 0;
            _vehicleModelMstData.BodyType = string.Empty;
            _vehicleModelMstData.FrontA = string.Empty;
            _vehicleModelMstData.RearA = string.Empty;

            _vehicleModelMstData.OtherAxle = string.Empty;
            _vehicleModelMstData.TandemAxle = string.Empty;
            _vehicleModelMstData.HSN = string.Empty;

            // The lists are cleared and then each refilled with one blank row. This restores the
            // constructor's one-row shape, which every row builder treats as having no rows to
            // write.
            _vehicleModelMstData.RatesDataSource.Clear();
            _vehicleModelMstData.TaxesDataSource.Clear();            
                        
            _vehicleModelMstData.ColorsDataSource.Clear();            
                                   
                        
            // These are new row objects. Unlike the constructor, the new rates row is not given a
            // PriceListList.
            _vehicleModelMstData.RatesDataSource.Add(new ProductRatesData());
            _vehicleModelMstData.TaxesDataSource.Add(new ProductTaxesData());            
                       
            _vehicleModelMstData.ColorsDataSource.Add(new VehicleModelColorData());                        
                       
            _vehicleModelMstData.Import = 0;
        }
        #endregion

    }
}
