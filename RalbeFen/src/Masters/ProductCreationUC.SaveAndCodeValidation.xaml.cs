/*
 * Loads a stored product master into the form's view model for editing, sends edited masters back
 * to the database, and checks product code, EAN and PLU values for clashes before a new master is
 * saved. EditMasterProcess copies a record fetched through lh into _viewModel._itemMstData, fills
 * each grid and sets editMode. That flag decides whether SaveProcess saves, and it goes into every
 * lookup request. SaveProcess runs its checks in a fixed order, generating a code first so the
 * later checks see it. Each lookup sends a Mst element with MstData Barcode children and treats
 * the reply "0" as free.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Transactions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductCreationUC.xaml
    /// </summary>
    public partial class ProductCreationUC : UserControl
    {
        /// <summary>
        /// main parameter is to edit the master through the Id.
        /// </summary>
        /// <param name="mstId"></param>
        public void EditMasterProcess(long mstId)
        {
            // Ids of zero or below are ignored, and nothing is cleared or shown for them.
            if (mstId > 0)
            {
                try
                {
                    // A null result or a record whose Id is 0 means there is nothing to edit, and
                    // the form is left exactly as it was.
                    ItemMstData product = lh.GetItemMstData(mstId);
                    if (product != null && product.BaseData.Id > 0)
                    {
                        // The form is cleared before edit mode is switched on, and the four grid
                        // error counters are reset so counts from an earlier entry do not carry
                        // over to this record.
                        ClearAndFocus();
                        editMode = true;
                        EditModeEnablingFields();
                        ratesErrorCount = 0;
                        taxesErrorCount = 0;
                        alternativeUnitsErrorCount = 0;
                        reorderErrorCount = 0;

                        // Values are copied only when GroupId is 0; for any other GroupId the form
                        // stays cleared but in edit mode. Fields are copied one by one into the
                        // existing view-model object rather than replacing it, so bindings to that
                        // object keep working.
                        if (product.BaseData.GroupId == 0)
                        {
                            comboGroup.IsEnabled = true;
                            long productId = product.BaseData.Id;
                            _viewModel._itemMstData.BaseData.Id = product.BaseData.Id;
                            _viewModel._itemMstData.BaseData.TypeId = product.BaseData.TypeId;
                            _viewModel._itemMstData.BaseData.Name = product.BaseData.Name;
                            _viewModel._itemMstData.BaseData.Code = product.BaseData.Code;
                            _viewModel._itemMstData.Weight = product.Weight;
                            _viewModel._itemMstData.BaseData.Description = product.BaseData.Description;
                            _viewModel._itemMstData.BaseData.GroupId = product.BaseData.GroupId;
                            _viewModel._itemMstData.BaseData.ParentId = product.BaseData.ParentId;

                            // The group shown in comboGroup comes from the product's ParentId, the
                            // same value UpdateProcessForTheEditedMst later writes back from
                            // GroupData.Id.
                            _viewModel._itemMstData.GroupData.Id = product.BaseData.ParentId;
                            _viewModel._itemMstData.GroupData.Name = product.BaseData.Group.Name;
                            comboGroup.Text = _viewModel._itemMstData.GroupData.Name;

                            _viewModel._itemMstData.EDMRate = product.EDMRate;
                            _viewModel._itemMstData.IsNonInventory = product.IsNonInventory;
                            _viewModel._itemMstData.BaseUnit = product.BaseUnit;
                            _viewModel._itemMstData.EAN = product.EAN;
                            _viewModel._itemMstData.PLU = product.PLU;
                            _viewModel._itemMstData.HSN = product.HSN;
                            _viewModel._itemMstData.ConsgmtNo = product.ConsgmtNo;
                            _viewModel._itemMstData.StyleNo = product.StyleNo;
                            _viewModel._itemMstData.ExpiryDate = product.ExpiryDate;
                            _viewModel._itemMstData.MRP = product.MRP;
                            _viewModel._itemMstData.PRate = product.PRate;
                            _viewModel._itemMstData.SalesRate = product.SalesRate;
                            _viewModel._itemMstData.MarginPercentage = product.MarginPercentage;

                            List<ItemMstData> fgList = new List<ItemMstData>();
                            // With the scrap option on, the stored IsSerialNoProduct value is
                            // first matched by Id against finishedGoodList. If nothing matches
                            // there, IsSerialNoProductList is searched instead.
                            if (LoginUserOptions.EnableScrapFunctionalityInProduction)
                            {
                                fgList = finishedGoodList.Where(x => x.Id.Equals(product.IsSerialNoProduct)).ToList();
                                if (fgList != null && fgList.Count > 0)
                                {
                                    ItemMstData sobj = fgList[0];
                                    // The matched finished good is fetched again through lh by its
                                    // Id, so SerialNoType holds the result of that call rather
                                    // than the list entry itself.
                                    _viewModel._itemMstData.SerialNoType = lh.GetItemMstData(sobj.Id);
                                    comboIsSerialNoProduct.Text = _viewModel._itemMstData.SerialNoType.Name;
                                }
                                else
                                {
                                    fgList = _viewModel.IsSerialNoProductList.Where(x => x.Id.Equals(product.IsSerialNoProduct)).ToList();
                                    if (fgList != null && fgList.Count > 0)
                                    {
                                        _viewModel._itemMstData.SerialNoType = fgList[0];
                                        comboIsSerialNoProduct.Text = _viewModel._itemMstData.SerialNoType.Name;
                                    }
                                }
                            }
                            else
                            {
                                // Without the scrap option only IsSerialNoProductList is searched.
                                // Only this branch also writes the matched Id back into
                                // IsSerialNoProduct. With no match, the serial type and the combo
                                // text are left untouched.
                                List<ItemMstData> sobj = _viewModel.IsSerialNoProductList.Where(x => x.Id.Equals(product.IsSerialNoProduct)).ToList();
                                if (sobj != null && sobj.Count > 0)
                                {
                                    _viewModel._itemMstData.SerialNoType = sobj[0];
                                    _viewModel._itemMstData.IsSerialNoProduct = sobj[0].Id;
                                    comboIsSerialNoProduct.Text = _viewModel._itemMstData.SerialNoType.Name;
                                }
                            }



                            // All four image slots follow the same rule. The stored path is kept
                            // in the view model even when the file is missing, but a bitmap is
                            // built only if File.Exists finds the file. Otherwise, or when no path
                            // is stored, the slot's image is cleared.
                            if (!string.IsNullOrEmpty(product.ImagePath))
                            {
                                _viewModel._itemMstData.ImagePath = string.Empty;
                                _viewModel._itemMstData.ImagePath = product.ImagePath;
                                if (File.Exists(_viewModel._itemMstData.ImagePath))
                                {
                                    // new Uri with a single string needs an absolute path; a
                                    // relative stored path throws here, and the catch at the end
                                    // reports it and stops the rest of the load.
                                    BitmapImage bitmap = new BitmapImage(new Uri(_viewModel._itemMstData.ImagePath));
                                    imgPhoto.Source = bitmap;
                                }
                                else
                                {
                                    ClearImage();
                                }
                            }
                            else
                            {
                                ClearImage();
                            }
                            if (!string.IsNullOrEmpty(product.ImagePath2))
                            {
                                _viewModel._itemMstData.ImagePath2 = string.Empty;
                                _viewModel._itemMstData.ImagePath2 = product.ImagePath2;
                                if (File.Exists(_viewModel._itemMstData.ImagePath2))
                                {
                                    BitmapImage bitmap = new BitmapImage(new Uri(_viewModel._itemMstData.ImagePath2));
                                    imgPhoto2.Source = bitmap;
                                }
                                else
                                {
                                    ClearImage2();
                                }
                            }
                            else
                            {
                                ClearImage2();
                            }

                            if (!string.IsNullOrEmpty(product.ImagePath3))
                            {
                                _viewModel._itemMstData.ImagePath3 = string.Empty;
                                _viewModel._itemMstData.ImagePath3 = product.ImagePath3;
                                if (File.Exists(_viewModel._itemMstData.ImagePath3))
                                {
                                    BitmapImage bitmap = new BitmapImage(new Uri(_viewModel._itemMstData.ImagePath3));
                                    imgPhoto3.Source = bitmap;
                                }
                                else
                                {
                                    ClearImage3();
                                }
                            }
                            else
                            {
                                ClearImage3();
                            }

                            if (!string.IsNullOrEmpty(product.ImagePath4))
                            {
                                _viewModel._itemMstData.ImagePath4 = string.Empty;
                                _viewModel._itemMstData.ImagePath4 = product.ImagePath4;
                                if (File.Exists(_viewModel._itemMstData.ImagePath4))
                                {
                                    BitmapImage bitmap = new BitmapImage(new Uri(_viewModel._itemMstData.ImagePath4));
                                    imgPhoto4.Source = bitmap;
                                }
                                else
                                {
                                    ClearImage4();
                                }
                            }
                            else
                            {
                                ClearImage4();
                            }

                            // ProductIsTransact is asked about this Id and TypeId. A reply of "1"
                            // disables the base unit, non-inventory and serial-type controls for
                            // this edit. btnNew_Click re-enables only the serial-type combo.
                            MstHelper objh = new MstHelper();
                            string result = objh.ProductIsTransact(product.BaseData.Id, product.BaseData.TypeId);
                            if (result == "1")
                            {
                                comboBaseUnit.IsEnabled = false;
                                cbIsNonInventory.IsEnabled = false;
                                comboIsSerialNoProduct.IsEnabled = false;
                            }

                            // All child grids are emptied before refilling, so rows from an
                            // earlier load are not mixed with this record's rows.
                            _viewModel._itemMstData.RatesDataSource.Clear();
                            _viewModel._itemMstData.TaxesDataSource.Clear();
                            _viewModel._itemMstData.AlternativeUnitsDataSource.Clear();
                            _viewModel._itemMstData.ReorderDataSource.Clear();
                            _viewModel._itemMstData.ColorsDataSource.Clear();
                            _viewModel._itemMstData.StagesDataSource.Clear();
                            _viewModel._itemMstData.SizeSetsDataSource.Clear();
                            // Rates are rebuilt as new ProductRatesData rows, copied field by
                            // field, and one blank row is always appended for entry. For example,
                            // two stored rates give three grid rows, and no stored rates give a
                            // single blank row.
                            if (product.RatesDataSource.Count > 0)
                            {
                                foreach (ItemRatesData objrs in product.RatesDataSource)
                                {
                                    ProductRatesData objrsd = new ProductRatesData();
                                    {
                                        objrsd.EffectiveFrom = objrs.EffectiveFrom;
                                        objrsd.PriceList = objrs.PriceList;
                                        objrsd.Unit = objrs.Unit;
                                        objrsd.MRP = objrs.MRP;
                                        objrsd.MinRate = objrs.MinRate;
                                        objrsd.MaxRate = objrs.MaxRate;
                                        objrsd.NLC = objrs.NLC;
                                        objrsd.Rate = objrs.Rate;
                                        objrsd.DiscRate = objrs.DiscRate;
                                        objrsd.Disc = objrs.Disc;
                                    }
                                    _viewModel._itemMstData.RatesDataSource.Add(objrsd);
                                }
                                _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                            }
                            else
                            {
                                _viewModel._itemMstData.RatesDataSource.Add(new ProductRatesData());
                            }

                            // Colour entries are added as the same objects the fetched product
                            // holds, not as copies, and again get one trailing blank row.
                            if (product.ColorDataSource.Count > 0)
                            {
                                foreach (VehicleModelColorData objcs in product.ColorDataSource)
                                {
                                    _viewModel._itemMstData.ColorsDataSource.Add(objcs);
                                }
                                _viewModel._itemMstData.ColorsDataSource.Add(new VehicleModelColorData());
                            }
                            else
                            {
                                _viewModel._itemMstData.ColorsDataSource.Add(new VehicleModelColorData());
                            }

                            // Stages are added as the fetched objects without a trailing blank
                            // row, unlike the other grids. With no stored stages, this grid stays
                            // empty.
                            if (product.StagesDataSource.Count > 0)
                            {
                                foreach (ItemStagesData objss in product.StagesDataSource)
                                {
                                    _viewModel._itemMstData.StagesDataSource.Add(objss);
                                }
                            }

                            // Size sets are added as the fetched objects, followed by one blank
                            // row, whether or not any were stored.
                            if (product.SizeSetsDataSource.Count > 0)
                            {
                                foreach (SizeSetMstData objszs in product.SizeSetsDataSource)
                                {
                                    _viewModel._itemMstData.SizeSetsDataSource.Add(objszs);
                                }
                                _viewModel._itemMstData.SizeSetsDataSource.Add(new SizeSetMstData());
                            }
                            else
                            {
                                _viewModel._itemMstData.SizeSetsDataSource.Add(new SizeSetMstData());
                            }

                            // Each tax row is rebuilt with the source's TaxRates copied into
                            // TaxRate, then a blank row is appended.
                            if (product.TaxesDataSource.Count > 0)
                            {
                                foreach (ItemTaxesData objts in product.TaxesDataSource)
                                {
                                    ProductTaxesData objtsd = new ProductTaxesData();
                                    {
                                        objtsd.EffectiveFrom = objts.EffectiveFrom;
                                        objtsd.TaxClass = objts.TaxClass;
                                        objtsd.TaxRate = objts.TaxRates;
                                    }
                                    _viewModel._itemMstData.TaxesDataSource.Add(objtsd);
                                }
                                _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                            }
                            else
                            {
                                _viewModel._itemMstData.TaxesDataSource.Add(new ProductTaxesData());
                            }

                            // Only alternative unit, conversion factor and barcode are copied into
                            // each new ProductAlternativeUnitsData row.
                            if (product.AlternativeUnitsDataSource.Count > 0)
                            {
                                foreach (ItemAlternativeUnitsData objaus in product.AlternativeUnitsDataSource)
                                {
                                    ProductAlternativeUnitsData objausd = new ProductAlternativeUnitsData();
                                    {
                                        objausd.AlternativeUnit = objaus.AlternativeUnit;
                                        objausd.ConversionFactor = objaus.ConversionFactor;
                                        objausd.Barcode = objaus.Barcode;
                                    }
                                    _viewModel._itemMstData.AlternativeUnitsDataSource.Add(objausd);
                                }
                                _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                            }
                            else
                            {
                                _viewModel._itemMstData.AlternativeUnitsDataSource.Add(new ProductAlternativeUnitsData());
                            }

                            // Each reorder branch is resolved through GetPartyMstDataByGivenList,
                            // using the stored branch Id against _viewModel.BranchList. The other
                            // reorder levels are copied directly.
                            if (product.ReorderDataSource.Count > 0)
                            {
                                foreach (ItemReorderData objrs in product.ReorderDataSource)
                                {
                                    ProductReorderData objrsd = new ProductReorderData();
                                    {
                                        objrsd.Location = objrs.Location;
                                        // This reads objrs.Branch.BaseData.Id, so a stored reorder
                                        // row without branch data throws, and the catch below ends
                                        // the load.
                                        objrsd.Branch = lh.GetPartyMstDataByGivenList(objrs.Branch.BaseData.Id, _viewModel.BranchList);
                                        objrsd.ReorderLevel = objrs.ReorderLevel;
                                        objrsd.MinLevel = objrs.MinLevel;
                                        objrsd.MaxLevel = objrs.MaxLevel;
                                    }
                                    _viewModel._itemMstData.ReorderDataSource.Add(objrsd);
                                }
                                _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                            }
                            else
                            {
                                _viewModel._itemMstData.ReorderDataSource.Add(new ProductReorderData());
                            }

                            // Preferences and attributes are copied member by member into the view
                            // model's existing PreferencesData and AttributesData objects, which
                            // are kept rather than replaced.
                            _viewModel._itemMstData.PreferencesData.SalesAccount = product.PreferencesData.SalesAccount;
                            _viewModel._itemMstData.PreferencesData.PurchaseAccount = product.PreferencesData.PurchaseAccount;
                            _viewModel._itemMstData.PreferencesData.Vendor = product.PreferencesData.Vendor;
                            _viewModel._itemMstData.PreferencesData.LeadDays = product.PreferencesData.LeadDays;

                            _viewModel._itemMstData.PreferencesData.SalesUnit = product.PreferencesData.SalesUnit;
                            _viewModel._itemMstData.PreferencesData.PurchaseUnit = product.PreferencesData.PurchaseUnit;
                            _viewModel._itemMstData.PreferencesData.VoucherType = product.PreferencesData.VoucherType;
                            _viewModel._itemMstData.PreferencesData.SalesQty = product.PreferencesData.SalesQty;
                            _viewModel._itemMstData.PreferencesData.PurchaseQty = product.PreferencesData.PurchaseQty;
                            _viewModel._itemMstData.PreferencesData.SalesRate = product.PreferencesData.SalesRate;
                            _viewModel._itemMstData.PreferencesData.PurchaseRate = product.PreferencesData.PurchaseRate;
                            _viewModel._itemMstData.PreferencesData.MRP = product.PreferencesData.MRP;
                            _viewModel._itemMstData.PreferencesData.SizeSets = product.PreferencesData.SizeSets;
                            _viewModel._itemMstData.PreferencesData.Location = product.PreferencesData.Location;
                            _viewModel._itemMstData.PreferencesData.IsPacksWiseOrder = product.PreferencesData.IsPacksWiseOrder;

                            _viewModel._itemMstData.AttributesData.Brand = product.AttributesData.Brand;
                            _viewModel._itemMstData.AttributesData.Category = product.AttributesData.Category;
                            _viewModel._itemMstData.AttributesData.SubCategory = product.AttributesData.SubCategory;
                            _viewModel._itemMstData.AttributesData.Type = product.AttributesData.Type;
                            _viewModel._itemMstData.AttributesData.SubType = product.AttributesData.SubType;
                            _viewModel._itemMstData.AttributesData.Style = product.AttributesData.Style;
                            _viewModel._itemMstData.AttributesData.Variant = product.AttributesData.Variant;

                            // The three combo texts are read from the copied account and vendor
                            // objects. A null one raises an exception here, which the catch below
                            // reports, leaving the later grids unfilled.
                            comboSalesAccount.Text = _viewModel._itemMstData.PreferencesData.SalesAccount.BaseData.Name;
                            comboPurchaseAccount.Text = _viewModel._itemMstData.PreferencesData.PurchaseAccount.BaseData.Name;
                            comboVendor.Text = _viewModel._itemMstData.PreferencesData.Vendor.BaseData.Name;

                            // Ingredient rows are the fetched objects themselves. Their
                            // BOMCategory and BomStages are replaced in place by fresh
                            // GetCommonMstData lookups on the stored Ids, and then a blank row is
                            // appended.
                            _viewModel._itemMstData.IngradientDataSource.Clear();
                            if (product.IngradientDataSource.Count > 0)
                            {
                                foreach (ItemIngradientsData objibs in product.IngradientDataSource)
                                {
                                    // Both lookups read .Id from the stored category and stage, so
                                    // each ingredient row must carry both objects.
                                    objibs.BOMCategory = lh.GetCommonMstData(objibs.BOMCategory.Id);
                                    objibs.BomStages = lh.GetCommonMstData(objibs.BomStages.Id);
                                    _viewModel._itemMstData.IngradientDataSource.Add(objibs);
                                }
                                _viewModel._itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
                            }
                            else
                            {
                                _viewModel._itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
                            }

                            // Adhoc cost rows are added as they are, followed by the usual single
                            // blank row.
                            _viewModel._itemMstData.AdhocCostDataSource.Clear();
                            if (product.AdhocCostDataSource.Count > 0)
                            {
                                foreach (ItemAdhocCostData objaobjs in product.AdhocCostDataSource)
                                {
                                    _viewModel._itemMstData.AdhocCostDataSource.Add(objaobjs);
                                }
                                _viewModel._itemMstData.AdhocCostDataSource.Add(new ItemAdhocCostData());
                            }
                            else
                            {
                                _viewModel._itemMstData.AdhocCostDataSource.Add(new ItemAdhocCostData());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the load part-way and is shown as an error message.
                    // Whatever was already copied stays in the view model, and editMode stays
                    // true.
                    msh.MessageBox(MessageType.Error, ex.Message);
                }
            }
        }
        /// <summary>
        /// from this function only editing can be done, but for that user should select the master in the parent window. And the main part for editing, 
        /// first we have to display the available data in the display area and then only editing can be done.
        /// so it is made as a function.
        /// </summary>
        private int UpdateProcessForTheEditedMst()
        {
            // Returns 1 only when the database reply is empty. It returns 0 on any error reply or
            // on an exception caught below.
            int count = 0;
            // BarcodeValidation runs outside the try block, so an exception from it is not handled
            // here and would prevent the update.
            BarcodeValidation();
            try
            {
                // For any GroupId other than 1, the parent is taken from the selected group's Id.
                // For GroupId 1, ParentId keeps the value it already has.
                if (_viewModel._itemMstData.BaseData.GroupId != 1)
                {
                    _viewModel._itemMstData.BaseData.ParentId = _viewModel._itemMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._itemMstData.BaseData.ParentId = _viewModel._itemMstData.BaseData.ParentId;
                }
                // The results of the preference and attribute checks are passed into the XML
                // builder together with the rest of the master data.
                bool isPrefPresent = _viewModel.EnteredPreferencesDataIsValid();
                bool isAttrPresent = _viewModel.EnteredAttributesDataIsValid();
                XElement productMstData = _viewModel.PrepareProductMstDataXElement(isPrefPresent, isAttrPresent);
                // A null or empty reply from ProductMstProc, run with the Update transaction type,
                // means success. Any other text counts as failure.
                String errorMessage = dch.GetResultFromDataBase(SPName.ProductMstProc.ToString(), productMstData, TransType.Update.ToString());
                if (string.IsNullOrEmpty(errorMessage))
                {
                    // After success the optional window cwin is closed, Id is reset to 0, the
                    // controls are cleared, and edit mode is switched off.
                    msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                    OKClicked = true;
                    if (cwin != null) cwin.Close();
                    _viewModel._itemMstData.BaseData.Id = 0;
                    ClearAllControls();
                    editMode = false;
                    count = 1;
                }
                else
                {
                    // On failure the reply text is not displayed by this method. The form keeps
                    // its data and edit mode, and focus moves to the name box.
                    txtName.Focus();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return count;
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {

        }

        #region BUTTONS

        /// <summary>
        /// Leaves edit mode, re-enables the serial-type combo that loading a transacted product
        /// disabled, hides Update, and clears every control.
        /// </summary>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            editMode = false;
            comboIsSerialNoProduct.IsEnabled = true;
            btnUpdate.Visibility = Visibility.Collapsed;
            ClearAllControls();
        }

        /// <summary>
        /// A click saves only while the Update button is collapsed. While Update is visible, the
        /// click does nothing.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (btnUpdate.Visibility == Visibility.Collapsed)
            {
                SaveProcess();
            }
        }

        /// <summary>
        /// The click goes through UpdateProcess rather than calling UpdateProcessForTheEditedMst
        /// directly.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpdateProcess();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion
        /// <summary>
        /// ItemsSource is set to null before the same ProductList is assigned again. Assigning the
        /// same reference alone would not make the combo rebuild its items.
        /// </summary>
        private void Clear()
        {
            comboProduct.ItemsSource = null;
            // The product selected in _masterCreationData is replaced by an empty CommonMstData
            // before the list is rebound.
            _masterCreationData.Product = new PrivoLia.CommonMstData();
            comboProduct.ItemsSource = _viewModel.ProductList;
            ClearBody();
        }
        /// <summary>
        /// Returns the form to new-entry state: edit mode off, controls cleared, Update hidden, New
        /// and Save shown, and the stored name emptied.
        /// </summary>
        private void ClearBody()
        {
            editMode = false;
            ClearAllControls();
            btnUpdate.Visibility = Visibility.Collapsed;
            btnNew.Visibility = Visibility.Visible;
            btnSave.Visibility = Visibility.Visible;
            _masterCreationData.Name = string.Empty;
        }
        /// <summary>
        /// here user required master validation function called.
        /// then only server validation will be there.
        /// Because of if the server validation function called firstly, then user required master data convertions are not working properly.
        /// </summary>
        public void SaveProcess()
        {
            // Each check runs only if the previous one returned true. The first failing check ends
            // the chain, and nothing is saved.
            if (EnteredDataIsValid())
            {
                // Code generation runs before the code checks, so a generated code is what
                // UserRequiredMasterValidation, CodeValidation and ValidationForCodeandPLU
                // examine.
                CodeAutoGeneration();
                if (UserRequiredMasterValidation())
                {
                    if (CodeValidation())
                    {
                        if (ValidationForCodeandPLU())
                        {
                            // In edit mode every check still runs, but nothing is saved from here.
                            // Only a new master goes on to server validation and
                            // SaveProcessForTheNewlyCreatedMst.
                            if (!editMode)
                            {
                                if (tvh.GetServerValidation())
                                {
                                    SaveProcessForTheNewlyCreatedMst();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CodeAutoGeneration()
        {
            // A code is generated only when the option is on and the code field is null or empty.
            // A typed code is kept exactly as entered.
            if (LoginUserOptions.EnableAutoGenerationOfProductCode)
            {
                if (string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Code))
                {
                    // GetProductMaxCode supplies the starting candidate in codeInstNo.
                    // CheckProductCodeExistOrNot then moves forward from that number until the
                    // database reports one as free, and writes it into BaseData.Code.
                    codeInstNo = mph.GetProductMaxCode(masterTypeId, codeInstNo);
                    CheckProductCodeExistOrNot();
                }
            }
        }
        /// <summary>
        /// Probes codeInstNo through CheckEANorCODEProcess, adding one and calling itself again on
        /// each clash, and returns the final candidate, which is also left in codeInstNo. Example:
        /// start at 100, the reply for 100 is not "0", so 101 is tried. The reply is "0" but EAN is
        /// "101", so 102 is tried. The reply is "0" and 102 differs from the EAN, so Code becomes
        /// "102".
        /// </summary>
        public int CheckProductCodeExistOrNot()
        {
            //CheckingEANorCODEProcess to make sure that EAN code is same for Code, if its same, iterate the loop once again
            XElement MstId = new XElement("Mst",
                                new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id),
                                new XAttribute("EditMode", Convert.ToInt32(editMode))
                          );
            // The request is a Mst element carrying the master Id and EditMode as 1 or 0, with the
            // candidate as the Barcode of a single MstData child.
            XElement barcode = new XElement("MstData",
                                          new XAttribute("Barcode", codeInstNo
                                ));
            MstId.Add(barcode);
            String errorMessage = new DataConnHelper().GetResultFromDataBase(SPName.CheckEANorCODEProcess.ToString(), MstId, TransType.Select.ToString());
            // An empty reply ends the probe without setting BaseData.Code. A reply of "0" means
            // the number is free; any other text means it is taken.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                if (errorMessage == "0")
                {
                    // A free number equal to the product's own EAN is skipped as well, because
                    // ValidationForCodeandPLU rejects a code that equals the EAN.
                    if (codeInstNo.ToString() == _viewModel._itemMstData.EAN)
                    {
                        // The recursive call already advances codeInstNo, and its return value is
                        // assigned back to it. Each consecutive taken number adds one more level
                        // of recursion.
                        codeInstNo++;
                        codeInstNo = CheckProductCodeExistOrNot();
                    }
                    else
                        _viewModel._itemMstData.BaseData.Code = codeInstNo.ToString();
                }
                else
                {
                    codeInstNo++;
                    codeInstNo = CheckProductCodeExistOrNot();
                }
            }
            return codeInstNo;
        }
        /// <summary>
        /// Returns false only when the database reports a clash or when Code equals EAN. An empty
        /// database reply counts as passing.
        /// </summary>
        public bool ValidationForCodeandPLU()
        {
            // When EnableSM is on and the serial type is Sequential, Additional or 0, code and EAN
            // are checked. Otherwise only a non-empty PLU is checked.
            if (LoginUserOptions.EnableSM && (_viewModel._itemMstData.IsSerialNoProduct == (int)BarcodeTypeId.Sequential ||
                _viewModel._itemMstData.IsSerialNoProduct == (int)BarcodeTypeId.Additional ||
                _viewModel._itemMstData.IsSerialNoProduct == 0))
            {
                XElement MstId1 = new XElement("Mst");
                if (!string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Code))
                {
                    // Code and EAN go as up to two MstData children in one CheckEANorCODE call, so
                    // a clash on either value produces the combined message.
                    if (_viewModel._itemMstData.BaseData.Code != _viewModel._itemMstData.EAN)
                    {
                        MstId1 = new XElement("Mst",
                                new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id),
                                new XAttribute("EditMode", Convert.ToInt32(editMode))
                          );
                        XElement barcode = new XElement("MstData",
                                                      new XAttribute("Barcode", _viewModel._itemMstData.BaseData.Code
                                            ));
                        MstId1.Add(barcode);
                        if (!string.IsNullOrEmpty(_viewModel._itemMstData.EAN))
                        {
                            XElement barcode1 = new XElement("MstData",
                                                          new XAttribute("Barcode", _viewModel._itemMstData.EAN
                                                ));
                            MstId1.Add(barcode1);
                        }
                        String errorMessage1 = new DataConnHelper().GetResultFromDataBase(SPName.CheckEANorCODE.ToString(), MstId1, TransType.Select.ToString());
                        // An empty reply skips both returns here and falls through to the final
                        // return true.
                        if (!string.IsNullOrEmpty(errorMessage1))
                        {
                            if (errorMessage1 == "0")
                                return true;
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Already Code or EAN code exist.");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // An identical Code and EAN are rejected before any database call is made.
                        msh.MessageBox(MessageType.Information, "Code and EAN code should not be the same.");
                        return false;
                    }
                }
                else
                {
                    // With no code, only the EAN is sent. If the EAN is empty too, the Mst element
                    // is sent with no MstData child at all.
                    MstId1 = new XElement("Mst",
                                new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id),
                                new XAttribute("EditMode", Convert.ToInt32(editMode))
                          );
                    if (!string.IsNullOrEmpty(_viewModel._itemMstData.EAN))
                    {
                        XElement barcode1 = new XElement("MstData",
                                                      new XAttribute("Barcode", _viewModel._itemMstData.EAN
                                            ));
                        MstId1.Add(barcode1);
                    }
                    String errorMessage2 = new DataConnHelper().GetResultFromDataBase(SPName.CheckEANorCODE.ToString(), MstId1, TransType.Select.ToString());
                    if (!string.IsNullOrEmpty(errorMessage2))
                    {
                        if (errorMessage2 == "0")
                            return true;
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Already EAN code exist.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                // An empty PLU passes without any lookup.
                if (!string.IsNullOrEmpty(_viewModel._itemMstData.PLU))
                {
                    if (ValidationForPLUCode())
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
            return true;
        }
        //check PLU is exist or not
        public bool ValidationForPLUCode()
        {
            XElement MstId = new XElement("Mst");
            MstId = new XElement("Mst",
                        new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id),
                        new XAttribute("EditMode", Convert.ToInt32(editMode))
                  );
            // The PLU is the only Barcode sent. It uses the same CheckEANorCODE procedure and
            // reply rule as the code and EAN checks: "0" or an empty reply passes, and any other
            // text shows the message and fails.
            XElement barcode = new XElement("MstData",
                                          new XAttribute("Barcode", _viewModel._itemMstData.PLU
                                ));
            MstId.Add(barcode);
            String errorMessage = new DataConnHelper().GetResultFromDataBase(SPName.CheckEANorCODE.ToString(), MstId, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(errorMessage))
            {
                if (errorMessage == "0")
                    return true;
                else
                {
                    msh.MessageBox(MessageType.Information, "Already PLU code exist.");
                    return false;
                }
            }
            else
                return true;
        }
    }
}
