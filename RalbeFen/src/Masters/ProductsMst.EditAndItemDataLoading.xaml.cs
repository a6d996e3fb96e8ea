/*
 * Loads one saved product master or product group into the edit form when the user edits the
 * selected tree item. EditMasterProcess is the entry point: it resets the error counters and form,
 * picks master or group mode from the tree item's GroupId, and fetches the record as XML by its
 * id. It then copies the root attributes into _viewModel._itemMstData and hands each child section
 * to a Get... method that fills the matching collection or sub-object. Every reader writes into
 * the same shared _itemMstData and the view-model lookup lists, so those lists must already be
 * populated before this runs. Afterwards a transaction check may lock some unit controls, and
 * product rates are always verified.
 */
using System;
using System.Linq;

namespace RalbeFen.Masters
{
    public partial class ProductsMst : System.Windows.Controls.UserControl, TalleTor.Rules.IMaster
    {
        /// <summary>
        /// Runs nothing but the rate verification at the end when no tree item is selected.
        /// Exceptions raised while loading are caught and shown as an error message, so a failure
        /// part-way leaves _itemMstData and the controls partly filled.
        /// </summary>
        private void EditMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                try
                {
                    // editMode is set before ClearAndFocus so the reset runs with the form already
                    // in edit state; the four counters are then zeroed so error counts from the
                    // previous entry do not carry over.
                    editMode = true;
                    ClearAndFocus();
                    ratesErrorCount = 0;
                    taxesErrorCount = 0;
                    alternativeUnitsErrorCount = 0;
                    reorderErrorCount = 0;
                    // The as-cast yields null for any other item type, and treeIt is dereferenced
                    // on the next line without a check, so the selected item must be this tree
                    // item type.
                    GarlaRex.ControlFactory.LandevelMastersTreeViewItem treeIt = masterTreeView.SelectedItem as GarlaRex.ControlFactory.LandevelMastersTreeViewItem;
                    // A GroupId of 0 puts the form in master mode with the group field marked
                    // mandatory; any other value puts it in group mode. In both modes the group
                    // combo is disabled and HideMembers is called.
                    if (treeIt.BaseData.GroupId == 0)
                    {
                        isMaster = true;
                        lblGroupMandatory.Text = "*";
                        lblMessage.Text = "Edit Master";
                        comboGroup.IsEnabled = false;
                        HideMembers();
                    }
                    else
                    {
                        isMaster = false;
                        lblGroupMandatory.Text = string.Empty;
                        lblMessage.Text = "Edit Group";
                        comboGroup.IsEnabled = false;
                        // Group mode pre-sets GroupId to 1. The full load below replaces it with
                        // the stored GroupId, but the attribute-only load does not read GroupId,
                        // so there the 1 stays.
                        _viewModel._itemMstData.BaseData.GroupId = 1;
                        HideMembers();
                    }
                    long mstId = treeIt.BaseData.Id;
                    // Three outcomes follow: a root with child elements gets the full load, a root
                    // with no children gets only its base attributes (and only if MstId is
                    // present), and a null root loads nothing while the transaction check and rate
                    // verification still run.
                    System.Xml.Linq.XElement rootNode = GetSelectedItemDataFromDataBase(mstId);
                    if (rootNode != null && rootNode.HasElements)
                    {
                        // MstId, TypeId, Name, Code, Description, ParentId and GroupId are
                        // required here; a missing one makes .Value throw a
                        // NullReferenceException, which the outer catch reports. RoleId is the
                        // only optional root attribute.
                        _viewModel._itemMstData.BaseData.Id = System.Convert.ToInt64(rootNode.Attribute("MstId").Value);
                        _viewModel._itemMstData.BaseData.TypeId = System.Convert.ToInt32(rootNode.Attribute("TypeId").Value);
                        _viewModel._itemMstData.BaseData.Name = rootNode.Attribute("Name").Value;
                        _viewModel._itemMstData.BaseData.Code = rootNode.Attribute("Code").Value;
                        _viewModel._itemMstData.BaseData.Description = rootNode.Attribute("Description").Value;
                        _viewModel._itemMstData.BaseData.ParentId = System.Convert.ToInt64(rootNode.Attribute("ParentId").Value);
                        _viewModel._itemMstData.BaseData.GroupId = System.Convert.ToInt16(rootNode.Attribute("GroupId").Value);
                        if (rootNode.Attribute("RoleId") != null)
                            _viewModel._itemMstData.BaseData.RoleId = System.Convert.ToInt32(rootNode.Attribute("RoleId").Value);
                        // The parent record is looked up from the ParentId string. An Id of 0 or
                        // less on the result is treated as no parent, so the group list and combo
                        // are left untouched.
                        PrivoLia.ItemMstData parentData = lh.GetProductMstItemMstDataById(rootNode.Attribute("ParentId").Value);
                        if (parentData.BaseData.Id > 0)
                        {
                            // Adds the parent to GroupList only when no entry with that Id exists,
                            // so editing several items under the same parent adds it once.
                            // Example: parent Id 12 not in the list gets appended; a second item
                            // under parent 12 finds one match and adds nothing.
                            System.Collections.Generic.List<PrivoLia.MstType> currentEntryGroup = _viewModel.GroupList.Where(x => x.Id.Equals(parentData.BaseData.Id)).ToList();
                            if (currentEntryGroup != null && currentEntryGroup.Count == 0)
                            {
                                PrivoLia.MstType mstTypeData = new PrivoLia.MstType(parentData.BaseData.Id, parentData.BaseData.Name);
                                _viewModel.GroupList.Add(mstTypeData);
                            }
                            // ItemsSource is cleared and then reassigned to the same list so the
                            // combo rebuilds its items and shows a parent that may have just been
                            // appended.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                        // GroupData is resolved against GroupList after the parent may have been
                        // added, so the group combo can show the parent even when it was missing
                        // from the original list.
                        _viewModel._itemMstData.GroupData = lh.GetMstTypeDataByGivenList(_viewModel._itemMstData.BaseData.ParentId, _viewModel.GroupList);
                        // Each child section is routed by element name, and names not listed are
                        // ignored. Collection-backed sections are cleared before they are filled,
                        // so loading a second item does not add rows to the first one's grids.
                        // Preferences, Attributes, BaseUnit and Photo write into existing objects
                        // and are not cleared.
                        foreach (System.Xml.Linq.XElement element in rootNode.Elements())
                        {
                            if (element.Name.ToString() == "Rates")
                            {
                                _viewModel._itemMstData.RatesDataSource.Clear();
                                GetItemRatesData(element);
                            }
                            else if (element.Name.ToString() == "Taxes")
                            {
                                _viewModel._itemMstData.TaxesDataSource.Clear();
                                GetItemTaxesData(element);
                            }
                            else if (element.Name.ToString() == "BaseUnit")
                            {
                                GetItemBaseUnitId(element);
                            }
                            else if (element.Name.ToString() == "Alias")
                            {
                                // When Alias has several children, each one overwrites Alias, so
                                // the Code of the last child is kept.
                                foreach (System.Xml.Linq.XElement xele1 in element.Elements())
                                {
                                    _viewModel._itemMstData.Alias = xele1.Attribute("Code").Value;
                                }
                            }
                            else if (element.Name.ToString() == "AlternativeUnits")
                            {
                                _viewModel._itemMstData.AlternativeUnitsDataSource.Clear();
                                GetItemAlternativeUnitsData(element);
                            }
                            else if (element.Name.ToString() == "Preferences")
                            {
                                GetItemPreferencesData(element);
                            }
                            else if (element.Name.ToString() == "Attributes")
                            {
                                GetItemAttributesData(element);
                            }
                            else if (element.Name.ToString() == "Photo")
                            {
                                GetImagePathData(element);
                            }
                            // This second chain is checked for every element, including ones
                            // already matched above; none of its names overlap with the first
                            // chain, so each element is handled by at most one branch.
                            if (element.Name.ToString() == "Reorder")
                            {
                                _viewModel._itemMstData.ReorderDataSource.Clear();
                                GetReOrderData(element);
                            }
                            else if (element.Name.ToString() == "Ingradients")
                            {
                                _viewModel._itemMstData.IngradientDataSource.Clear();
                                GetIngredientsData(element);
                            }
                            else if (element.Name.ToString() == "AdhocCost")
                            {
                                _viewModel._itemMstData.AdhocCostDataSource.Clear();
                                GetAdhocCostData(element);
                            }
                            else if (element.Name.ToString() == "Stages")
                            {
                                _viewModel._itemMstData.StagesDataSource.Clear();
                                GetStagesData(element);
                            }
                            else if (element.Name.ToString() == "Colors")
                            {
                                _viewModel._itemMstData.ColorsDataSource.Clear();
                                GetColorsData(element);
                            }
                            else if (element.Name.ToString() == "SizeSets")
                            {
                                _viewModel._itemMstData.SizeSetsDataSource.Clear();
                                GetSizeSetsData(element);
                            }
                            else if (element.Name.ToString() == "RoomReservation")
                            {
                                GetRoomReservationData(element);
                            }
                        }
                    }
                    else if (rootNode != null)
                    {
                        // A root with no child sections still gets its identity, name, code,
                        // description and parent loaded, along with the same parent and group
                        // handling as the full load. GroupId and RoleId are not read on this path.
                        if (rootNode.Attribute("MstId") != null)
                        {
                            _viewModel._itemMstData.BaseData.Id = System.Convert.ToInt64(rootNode.Attribute("MstId").Value);
                            _viewModel._itemMstData.BaseData.TypeId = System.Convert.ToInt32(rootNode.Attribute("TypeId").Value);
                            _viewModel._itemMstData.BaseData.Name = rootNode.Attribute("Name").Value;
                            _viewModel._itemMstData.BaseData.Code = rootNode.Attribute("Code").Value;
                            _viewModel._itemMstData.BaseData.Description = rootNode.Attribute("Description").Value;
                            _viewModel._itemMstData.BaseData.ParentId = System.Convert.ToInt64(rootNode.Attribute("ParentId").Value);
                            PrivoLia.ItemMstData parentData = lh.GetProductMstItemMstDataById(rootNode.Attribute("ParentId").Value);
                            if (parentData.BaseData.Id > 0)
                            {
                                System.Collections.Generic.List<PrivoLia.MstType> currentEntryGroup = _viewModel.GroupList.Where(x => x.Id.Equals(parentData.BaseData.Id)).ToList();
                                if (currentEntryGroup != null && currentEntryGroup.Count == 0)
                                {
                                    PrivoLia.MstType mstTypeData = new PrivoLia.MstType(parentData.BaseData.Id, parentData.BaseData.Name);
                                    _viewModel.GroupList.Add(mstTypeData);
                                }
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                            _viewModel._itemMstData.GroupData = lh.GetMstTypeDataByGivenList(_viewModel._itemMstData.BaseData.ParentId, _viewModel.GroupList);
                        }
                    }
                    // The transaction check uses the Id and TypeId just loaded; when rootNode was
                    // null these are whatever values _itemMstData already held.
                    GarlaRex.Helpers.MstHelper mstHelper = new GarlaRex.Helpers.MstHelper();
                    string isTransact = mstHelper.ProductIsTransact(_viewModel._itemMstData.BaseData.Id, _viewModel._itemMstData.BaseData.TypeId);
                    // When the check returns the string "1", the base unit combo is disabled. The
                    // non-inventory checkbox and serial-number combo are disabled too, unless
                    // EnableScrapFunctionalityInProduction is on. Nothing in this method
                    // re-enables these controls.
                    if (isTransact == "1")
                    {
                        comboBaseUnit.IsEnabled = false;
                        if (!TalleTor.Constants.LoginUserOptions.EnableScrapFunctionalityInProduction)
                        {
                            cbIsNonInventory.IsEnabled = false;
                            comboIsSerialNoProduct.IsEnabled = false;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Typical causes are a missing required attribute (NullReferenceException from
                    // .Value) or a value that does not parse as the target number or date type
                    // under the current culture.
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
                }
            }
            // Runs outside the selection check and the try block, so rates are verified even when
            // nothing was selected or loading failed. An exception thrown here is not caught by
            // this method.
            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseLCFunctionalityInJI)
            {
                VerifytheProductRatesForAutoWhenLCFunctionalityInJIEnabled();
            }
            else
            {
                VerifytheProductRates();
            }
        }

        /// <summary>
        /// Turns each child of the Rates element into one ProductRatesData row and appends it to
        /// RatesDataSource, then adds one empty row at the end. With no children the grid source
        /// ends up holding only that empty row.
        /// </summary>
        private void GetItemRatesData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement rateDataImportNode = xele;
            foreach (System.Xml.Linq.XElement rateXEle in rateDataImportNode.Elements())
            {
                PrivoLia.ProductRatesData rateData = new PrivoLia.ProductRatesData();
                // MstId, PriceListId, EffectiveFrom, UnitId, Rate, MRP, DiscRate and Disc are
                // required. Decimals and the date are parsed with Convert, which uses the current
                // culture, so the stored text must match it.
                rateData.MstId = System.Convert.ToInt64(rateXEle.Attribute("MstId").Value);
                System.Collections.Generic.List<PrivoLia.CommonMstData> masterData = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
                // PriceList is taken from the session's cached master list by Id, keeping the
                // first match. When no entry has that Id, PriceList keeps its default value and no
                // error is raised.
                masterData = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(System.Convert.ToInt64(rateXEle.Attribute("PriceListId").Value))).ToList();
                if (masterData != null && masterData.Count > 0) rateData.PriceList = masterData[0];
                rateData.EffectiveFrom = System.Convert.ToDateTime(rateXEle.Attribute("EffectiveFrom").Value);
                masterData = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
                // Unit is resolved the same way as PriceList, by Id from the session master list.
                masterData = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(System.Convert.ToInt64(rateXEle.Attribute("UnitId").Value))).ToList();
                if (masterData != null && masterData.Count > 0) rateData.Unit = masterData[0];
                rateData.Rate = System.Convert.ToDecimal(rateXEle.Attribute("Rate").Value);
                // MinRate, MaxRate and NLC are optional. When one is absent, the row keeps the
                // default value set by the ProductRatesData constructor.
                if (rateXEle.Attribute("MinRate") != null)
                {
                    rateData.MinRate = System.Convert.ToDecimal(rateXEle.Attribute("MinRate").Value);
                }
                if (rateXEle.Attribute("MaxRate") != null)
                {
                    rateData.MaxRate = System.Convert.ToDecimal(rateXEle.Attribute("MaxRate").Value);
                }
                if (rateXEle.Attribute("NLC") != null)
                {
                    rateData.NLC = System.Convert.ToDecimal(rateXEle.Attribute("NLC").Value);
                }
                rateData.MRP = System.Convert.ToDecimal(rateXEle.Attribute("MRP").Value);
                rateData.DiscRate = System.Convert.ToDecimal(rateXEle.Attribute("DiscRate").Value);
                rateData.Disc = System.Convert.ToDecimal(rateXEle.Attribute("Disc").Value);
                _viewModel._itemMstData.RatesDataSource.Add(rateData);
            }
            // Added after the loop, so the empty row is always last, after every loaded rate.
            _viewModel._itemMstData.RatesDataSource.Add(new PrivoLia.ProductRatesData());
        }

        /// <summary>
        /// Builds one ProductTaxesData row per child of the Taxes element and appends a trailing
        /// empty row. Every attribute here is required.
        /// </summary>
        private void GetItemTaxesData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement taxDataImportNode = xele;
            foreach (System.Xml.Linq.XElement taxXEle in taxDataImportNode.Elements())
            {
                PrivoLia.ProductTaxesData taxData = new PrivoLia.ProductTaxesData();
                taxData.MstId = System.Convert.ToInt64(taxXEle.Attribute("MstId").Value);
                taxData.EffectiveFrom = System.Convert.ToDateTime(taxXEle.Attribute("EffectiveFrom").Value);
                // Tax class and tax rate are both resolved from their id strings through
                // lh.GetCommonMstData rather than from the session master list.
                taxData.TaxClass = lh.GetCommonMstData(taxXEle.Attribute("TaxClassId").Value);
                taxData.TaxRate = lh.GetCommonMstData(taxXEle.Attribute("TaxRateId").Value);
                _viewModel._itemMstData.TaxesDataSource.Add(taxData);
            }
            _viewModel._itemMstData.TaxesDataSource.Add(new PrivoLia.ProductTaxesData());
        }

        /// <summary>
        /// Reads the base-unit section into scalar fields of _itemMstData. Each child overwrites
        /// the same fields, so with several children the last one wins.
        /// </summary>
        private void GetItemBaseUnitId(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement baseUnitDataImportNode = xele;
            foreach (System.Xml.Linq.XElement baseUnitXEle in baseUnitDataImportNode.Elements())
            {
                // The base unit record is fetched by id and then matched against BaseUnitList, so
                // the value assigned is tied to the list the base-unit combo is bound to.
                PrivoLia.CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(baseUnitXEle.Attribute("BaseUnitId").Value);
                _viewModel._itemMstData.BaseUnit = lh.ValidateWithGivenIdAndList(mstData, _viewModel.BaseUnitList);
                // IsNonInventory is stored as an integer string: "0" becomes false and any other
                // integer becomes true, so both "1" and "2" give true.
                _viewModel._itemMstData.IsNonInventory = System.Convert.ToBoolean(System.Convert.ToInt32(baseUnitXEle.Attribute("IsNonInventory").Value));
                _viewModel._itemMstData.IsSerialNoProduct = System.Convert.ToInt64(baseUnitXEle.Attribute("IsSerialNoProduct").Value);
                _viewModel._itemMstData.Weight = System.Convert.ToDecimal(baseUnitXEle.Attribute("Weight").Value);
                // EDMRate and HSN are optional. When absent they are not reset, so a value left
                // from a previously loaded item stays in place.
                if (baseUnitXEle.Attribute("EDMRate") != null)
                {
                    _viewModel._itemMstData.EDMRate = System.Convert.ToDecimal(baseUnitXEle.Attribute("EDMRate").Value);
                }
                if (baseUnitXEle.Attribute("HSN") != null)
                {
                    _viewModel._itemMstData.HSN = baseUnitXEle.Attribute("HSN").Value;
                }
                System.Collections.Generic.List<PrivoLia.ItemMstData> bases = new System.Collections.Generic.List<PrivoLia.ItemMstData>();
                // With the scrap option on, the serial-number type is first looked up in
                // IsSerialNoProductList. If it is not there and the id is positive, it is fetched
                // through lh.GetItemMstData, and in both cases the combo text is set to its name.
                // Example: id 7 missing from the list is fetched directly, while id 0 missing from
                // the list leaves SerialNoType unchanged.
                if (TalleTor.Constants.LoginUserOptions.EnableScrapFunctionalityInProduction)
                {
                    bases = _viewModel.IsSerialNoProductList.Where(x => x.Id.Equals(_viewModel._itemMstData.IsSerialNoProduct)).ToList();
                    if (bases != null && bases.Count > 0)
                    {
                        _viewModel._itemMstData.SerialNoType = bases[0];
                        comboIsSerialNoProduct.Text = _viewModel._itemMstData.SerialNoType.Name;
                    }
                    else if (_viewModel._itemMstData.IsSerialNoProduct > 0)
                    {
                        _viewModel._itemMstData.SerialNoType = lh.GetItemMstData(_viewModel._itemMstData.IsSerialNoProduct);
                        comboIsSerialNoProduct.Text = _viewModel._itemMstData.SerialNoType.Name;
                    }
                }
                else
                {
                    // With the scrap option off, only a match in IsSerialNoProductList is used.
                    // The combo text is not set here, and SerialNoType is left as it was when no
                    // match is found.
                    bases = _viewModel.IsSerialNoProductList.Where(x => x.Id.Equals(_viewModel._itemMstData.IsSerialNoProduct)).ToList();
                    if (bases != null && bases.Count > 0)
                    {
                        _viewModel._itemMstData.SerialNoType = bases[0];
                    }
                }
            }
        }

        /// <summary>
        /// Builds one ProductAlternativeUnitsData row per child and ends the collection with an
        /// empty row, in the same way the rate and tax readers do.
        /// </summary>
        private void GetItemAlternativeUnitsData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement alternativeUnitsImportNode = xele;
            foreach (System.Xml.Linq.XElement alternativeUnitsXEle in alternativeUnitsImportNode.Elements())
            {
                PrivoLia.ProductAlternativeUnitsData alternativeUnitData = new PrivoLia.ProductAlternativeUnitsData();
                alternativeUnitData.MstId = System.Convert.ToInt64(alternativeUnitsXEle.Attribute("MstId").Value);
                System.Collections.Generic.List<PrivoLia.CommonMstData> data = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
                // The alternative unit is resolved by Id from the session master list; when no
                // entry matches, AlternativeUnit keeps its default value. MstId, AlternativeUnitId
                // and ConversionFactor are required, while Barcode is optional.
                data = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(System.Convert.ToInt64(alternativeUnitsXEle.Attribute("AlternativeUnitId").Value))).ToList();
                if (data != null && data.Count > 0) alternativeUnitData.AlternativeUnit = data[0];
                alternativeUnitData.ConversionFactor = System.Convert.ToDecimal(alternativeUnitsXEle.Attribute("ConversionFactor").Value);
                if (alternativeUnitsXEle.Attribute("Barcode") != null)
                {
                    alternativeUnitData.Barcode = alternativeUnitsXEle.Attribute("Barcode").Value;
                }
                _viewModel._itemMstData.AlternativeUnitsDataSource.Add(alternativeUnitData);
            }
            _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new PrivoLia.ProductAlternativeUnitsData());
        }

        /// <summary>
        /// Fills the existing PreferencesData object in place rather than replacing it. Each child
        /// overwrites every field, and when the Preferences section is missing the previous item's
        /// preferences remain.
        /// </summary>
        private void GetItemPreferencesData(System.Xml.Linq.XElement xele)
        {
            PrivoLia.ItemPreferencesData papData = new PrivoLia.ItemPreferencesData();
            System.Xml.Linq.XElement preferencesImportNode = xele;
            foreach (System.Xml.Linq.XElement pdXEle in preferencesImportNode.Elements())
            {
                _viewModel._itemMstData.PreferencesData.MstId = System.Convert.ToInt64(pdXEle.Attribute("MstId").Value);
                // The account and vendor ids are matched against their own view-model lists so
                // each result lines up with the list its combo uses; the unit, location and
                // voucher-type ids go through lh.GetCommonMstData.
                _viewModel._itemMstData.PreferencesData.SalesAccount = lh.GetPartyMstDataByGivenList(pdXEle.Attribute("SalesAccountId").Value, _viewModel.SalesAccountList);
                _viewModel._itemMstData.PreferencesData.PurchaseAccount = lh.GetPartyMstDataByGivenList(pdXEle.Attribute("PurchaseAccountId").Value, _viewModel.PurchaseAccountList);
                // The attribute-to-property pairings are fixed here: TransporterId fills Vendor,
                // AgentId fills Location and ExecutiveId fills VoucherType, so changing either
                // side of the XML mapping must keep these pairs in step.
                _viewModel._itemMstData.PreferencesData.Vendor = lh.GetPartyMstDataByGivenList(pdXEle.Attribute("TransporterId").Value, _viewModel.VendorList);
                _viewModel._itemMstData.PreferencesData.SalesUnit = lh.GetCommonMstData(pdXEle.Attribute("SalesUnitId").Value);
                _viewModel._itemMstData.PreferencesData.PurchaseUnit = lh.GetCommonMstData(pdXEle.Attribute("PurchaseUnitId").Value);
                _viewModel._itemMstData.PreferencesData.SalesQty = System.Convert.ToDecimal(pdXEle.Attribute("SalesQty").Value);
                _viewModel._itemMstData.PreferencesData.PurchaseQty = System.Convert.ToDecimal(pdXEle.Attribute("PurchaseQty").Value);
                _viewModel._itemMstData.PreferencesData.SalesRate = System.Convert.ToDecimal(pdXEle.Attribute("SalesRate").Value);
                _viewModel._itemMstData.PreferencesData.PurchaseRate = System.Convert.ToDecimal(pdXEle.Attribute("PurchaseRate").Value);
                _viewModel._itemMstData.PreferencesData.MRP = System.Convert.ToDecimal(pdXEle.Attribute("MRP").Value);
                _viewModel._itemMstData.PreferencesData.LeadDays = System.Convert.ToInt32(pdXEle.Attribute("LeadDays").Value);
                _viewModel._itemMstData.PreferencesData.Location = lh.GetCommonMstData(pdXEle.Attribute("AgentId").Value);
                _viewModel._itemMstData.PreferencesData.VoucherType = lh.GetCommonMstData(pdXEle.Attribute("ExecutiveId").Value);
                // IsPacksWiseOrder is derived from PriceListId: "5" gives 1, while "0", a negative
                // value or a missing attribute gives 0.
                if (pdXEle.Attribute("PriceListId") != null && System.Convert.ToInt64(pdXEle.Attribute("PriceListId").Value) > 0)
                    _viewModel._itemMstData.PreferencesData.IsPacksWiseOrder = 1;
                else
                    _viewModel._itemMstData.PreferencesData.IsPacksWiseOrder = 0;
            }
        }

        /// <summary>
        /// Writes the seven classification fields of the existing AttributesData object, each
        /// resolved from its id string through lh.GetCommonMstData. As with preferences, the last
        /// child wins and a missing section leaves the old values.
        /// </summary>
        private void GetItemAttributesData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement AttributesImportNode = xele;
            foreach (System.Xml.Linq.XElement attrXEle in AttributesImportNode.Elements())
            {
                _viewModel._itemMstData.AttributesData.MstId = System.Convert.ToInt64(attrXEle.Attribute("MstId").Value);
                _viewModel._itemMstData.AttributesData.Brand = lh.GetCommonMstData(attrXEle.Attribute("BrandId").Value);
                _viewModel._itemMstData.AttributesData.Category = lh.GetCommonMstData(attrXEle.Attribute("CategoryId").Value);
                _viewModel._itemMstData.AttributesData.SubCategory = lh.GetCommonMstData(attrXEle.Attribute("SubCategoryId").Value);
                _viewModel._itemMstData.AttributesData.Type = lh.GetCommonMstData(attrXEle.Attribute("TypeId").Value);
                _viewModel._itemMstData.AttributesData.SubType = lh.GetCommonMstData(attrXEle.Attribute("SubTypeId").Value);
                _viewModel._itemMstData.AttributesData.Style = lh.GetCommonMstData(attrXEle.Attribute("StyleId").Value);
                _viewModel._itemMstData.AttributesData.Variant = lh.GetCommonMstData(attrXEle.Attribute("VariantId").Value);
            }
        }

        /// <summary>
        /// Loads up to four product photos, one per child. TransId picks the slot: 1 to 4 map to
        /// ImagePath to ImagePath4 and to imgPhoto to imgPhoto4. A missing TransId becomes 0, and 0
        /// or any value above 4 matches no slot, so that child is skipped.
        /// </summary>
        private void GetImagePathData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement ImageNode = xele;
            foreach (System.Xml.Linq.XElement iXEle in ImageNode.Elements())
            {
                long transId = 0;
                if (iXEle.Attribute("TransId") != null)
                    transId = System.Convert.ToInt64(iXEle.Attribute("TransId").Value);
                // The stored PhotoPath is appended directly to the application base directory, so
                // it must be relative to that directory and begin without a leading separator. The
                // base directory check and creation run again for every child.
                string strRelativePath = AppDomain.CurrentDomain.BaseDirectory;
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(strRelativePath);
                if (!di.Exists)
                    di.Create();
                // When the file exists it is loaded into the slot's image control; otherwise the
                // slot is cleared through its ClearImage method. Slots with no child element are
                // not touched here.
                if (transId == 1)
                {
                    _viewModel._itemMstData.ImagePath = strRelativePath + iXEle.Attribute("PhotoPath").Value;
                    if (System.IO.File.Exists(_viewModel._itemMstData.ImagePath))
                    {
                        System.Windows.Media.Imaging.BitmapImage src = new System.Windows.Media.Imaging.BitmapImage(new Uri(_viewModel._itemMstData.ImagePath));
                        imgPhoto.Source = src;
                    }
                    else
                    {
                        ClearImage();
                    }
                }
                if (transId == 2)
                {
                    _viewModel._itemMstData.ImagePath2 = strRelativePath + iXEle.Attribute("PhotoPath").Value;
                    if (System.IO.File.Exists(_viewModel._itemMstData.ImagePath2))
                    {
                        System.Windows.Media.Imaging.BitmapImage src = new System.Windows.Media.Imaging.BitmapImage(new Uri(_viewModel._itemMstData.ImagePath2));
                        imgPhoto2.Source = src;
                    }
                    else
                    {
                        ClearImage2();
                    }
                }
                if (transId == 3)
                {
                    _viewModel._itemMstData.ImagePath3 = strRelativePath + iXEle.Attribute("PhotoPath").Value;
                    if (System.IO.File.Exists(_viewModel._itemMstData.ImagePath3))
                    {
                        System.Windows.Media.Imaging.BitmapImage src = new System.Windows.Media.Imaging.BitmapImage(new Uri(_viewModel._itemMstData.ImagePath3));
                        imgPhoto3.Source = src;
                    }
                    else
                    {
                        ClearImage3();
                    }
                }
                if (transId == 4)
                {
                    _viewModel._itemMstData.ImagePath4 = strRelativePath + iXEle.Attribute("PhotoPath").Value;
                    if (System.IO.File.Exists(_viewModel._itemMstData.ImagePath4))
                    {
                        System.Windows.Media.Imaging.BitmapImage src = new System.Windows.Media.Imaging.BitmapImage(new Uri(_viewModel._itemMstData.ImagePath4));
                        imgPhoto4.Source = src;
                    }
                    else
                    {
                        ClearImage4();
                    }
                }
            }
        }

        /// <summary>
        /// Builds one ProductReorderData row per child of the Reorder element, with all five
        /// attributes required, and appends a trailing empty row.
        /// </summary>
        private void GetReOrderData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement exportNode = xele;
            foreach (System.Xml.Linq.XElement exportXEle in exportNode.Elements())
            {
                PrivoLia.ProductReorderData reOrder = new PrivoLia.ProductReorderData();
                // BranchId and LocationId are parsed to long before lookup, unlike the other
                // readers that pass id strings. The branch is resolved as party master data and
                // the location as common master data.
                reOrder.Branch = lh.GetPartyMstData(System.Convert.ToInt64(exportXEle.Attribute("BranchId").Value));
                reOrder.Location = lh.GetCommonMstData(System.Convert.ToInt64(exportXEle.Attribute("LocationId").Value));
                reOrder.ReorderLevel = System.Convert.ToDecimal(exportXEle.Attribute("ReorderLevel").Value);
                reOrder.MinLevel = System.Convert.ToDecimal(exportXEle.Attribute("MinLevel").Value);
                reOrder.MaxLevel = System.Convert.ToDecimal(exportXEle.Attribute("MaxLevel").Value);
                _viewModel._itemMstData.ReorderDataSource.Add(reOrder);
            }
            _viewModel._itemMstData.ReorderDataSource.Add(new PrivoLia.ProductReorderData());
        }

        /// <summary>
        /// Builds one ItemIngradientsData row per ingredient child and appends a trailing empty
        /// row. Every attribute is optional and an absent one leaves the constructor default, but
        /// the raw material is needed for the unit lookup that follows.
        /// </summary>
        private void GetIngredientsData(System.Xml.Linq.XElement xele)
        {
            System.Xml.Linq.XElement exportNode = xele;
            foreach (System.Xml.Linq.XElement exportXEle in exportNode.Elements())
            {
                PrivoLia.ItemIngradientsData ingradient = new PrivoLia.ItemIngradientsData();
                if (exportXEle.Attribute("MstId") != null)
                    ingradient.MstId = System.Convert.ToInt64(exportXEle.Attribute("MstId").Value);
                if (exportXEle.Attribute("RawMaterialId") != null)
                    ingradient.Ingradient = lh.GetMasterDataFromDataBaseUsingMstId(exportXEle.Attribute("RawMaterialId").Value);
                // The raw unit is taken from the ingredient's own base-unit record, looked up by
                // the ingredient Id, not from the XML. A new helper instance is created for each
                // row.
                PrivoLia.MstBaseUnitData baseUnit = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ingradient.Ingradient.Id);
                ingradient.RawUnit = baseUnit.BaseUnit;
                if (exportXEle.Attribute("Qty") != null)
                    ingradient.Qty = System.Convert.ToDecimal(exportXEle.Attribute("Qty").Value);
                // When isSWR is "Production FENTAZA", the Percentage attribute is converted to a whole
                // number and stored in IsSWR instead of Percentage. Convert.ToInt32 rounds half to
                // even, so "2.5" becomes 2 and "3.5" becomes 4.
                if (isSWR == "Production FENTAZA")
                {
                    if (exportXEle.Attribute("Percentage") != null)
                        ingradient.IsSWR = System.Convert.ToInt32(System.Convert.ToDecimal(exportXEle.Attribute("Percentage").Value));
                }
                else
                {
                    // In every other mode Percentage keeps its decimal value unchanged, for
                    // example "2.5" stays 2.5.
                    if (exportXEle.Attribute("Percentage") != null)
                        ingradient.Percentage = System.Convert.ToDecimal(exportXEle.Attribute("Percentage").Value);
                }
                // IsMasterBatch is parsed as an integer, while CategoryId and StageId are resolved
                // through lh.GetCommonMstData into the BOM category and stage.
                if (exportXEle.Attribute("IsMasterBatch") != null)
                    ingradient.IsMasterBatch = System.Convert.ToInt32(exportXEle.Attribute("IsMasterBatch").Value);
                if (exportXEle.Attribute("CategoryId") != null)
                    ingradient.BOMCategory = lh.GetCommonMstData(exportXEle.Attribute("CategoryId").Value);
                if (exportXEle.Attribute("StageId") != null)
                    ingradient.BomStages = lh.GetCommonMstData(exportXEle.Attribute("StageId").Value);
                _viewModel._itemMstData.IngradientDataSource.Add(ingradient);
            }
            // The trailing empty row is added even when the Ingradients element has no children.
            _viewModel._itemMstData.IngradientDataSource.Add(new PrivoLia.ItemIngradientsData());
        }
    }
}
