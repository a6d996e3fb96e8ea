/*
 * Runs a WPF screen where a user looks up products by SKU, PLU or EAN code for a chosen branch,
 * location and storage bin, edits their barcode properties in a panel, collects the edits as grid
 * rows and saves them in one batch. The constructor binds the header, panel and grid to one view
 * model, fills the combo lists, and applies per-role screen defaults from those lists before
 * wiring the cascading branch, location and storage bin handlers. Entering a code fills the panel
 * from the helper's XML result, and Add copies the panel into a new grid row. Saving first
 * generates PLU codes for rows made with New, then validates header, body and barcode conflicts
 * before sending the rows as XML to the insert procedure. The instance counter used for code
 * generation survives failed saves and is cleared only after a successful one.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using PrivoLia;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.FusilEnums;
using System.Xml.Linq;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// User control for Supermarket BarcodeModification operations.
    /// </summary>
    public partial class SMBarcodeModificationUC : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Fusil Menu Item Data
        /// </summary>
        private FusilMenuItemData _fmData;

        /// <summary>
        /// ViewModel for SMBarcodeModificationUC
        /// </summary>
        private SMBarcodeModificationViewModel _viewModel;

        /// <summary>
        /// SM Transaction Helper
        /// </summary>
        private SMTransactionHelper sth;
        /// <summary>
        /// List Helper
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Configuration Helper
        /// </summary>
        private ConfigurationHelper ch;
        /// <summary>
        /// Messagebox Helper
        /// </summary>
        private MSGHelper msh;
        /// <summary>
        /// DataConnection Helper
        /// </summary>
        private DataConnHelper dch;

        /// <summary>
        /// Running instance number passed to PLU code generation. GetBarcodes reads and advances
        /// it, and it is reset to zero only after a successful save. So codes generated by a save
        /// that fails validation keep their numbers, and the next attempt continues from there.
        /// </summary>
        private int barcodeInstNo = 0;

        #region Constructor

        /// <summary>
        /// Create Instance for SMBarcodeModificationUC.
        /// </summary>
        /// <param name="fmData">Fusil Menu Item Data</param>
        public SMBarcodeModificationUC(FusilMenuItemData fmData)
        {
            // Must run first, because the named panels, combo boxes and grid used below are
            // created by it.
            InitializeComponent();

            _fmData = fmData;

            // One view model instance backs the header panel, the properties panels and the grid
            // for the life of this control. Only the properties object inside it is replaced, in
            // ClearBarcodePropertiesPanel.
            _viewModel = new SMBarcodeModificationViewModel();

            sth = new SMTransactionHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            //Assignings the object
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
            // The header binds to its own object, while the calculation, product and description
            // panels share the single properties object, so editing one panel is seen by the
            // others.
            wpHeader.DataContext = _viewModel._headerData;
            spProduct.DataContext = _viewModel._barcodePrpertiesData;
            spDescription.DataContext = _viewModel._barcodePrpertiesData;
            // The grid shows the view model's body collection directly, so adding to or removing
            // from that collection is what changes the visible rows.
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            // Must come before ApplyingScreenConfiguration, which resolves its default branch,
            // location, storage bin and policy against the lists loaded here.
            AssignComboBoxesItemsSource();

            // Defaults are applied before the SelectionChanged handlers below are subscribed. They
            // are therefore matched against the initial full location and storage bin lists, not
            // lists narrowed by branch or location.
            ApplyingScreenConfiguration();

            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            this.Loaded += new RoutedEventHandler(SMBarcodeModificationUC_Loaded);

            comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
            comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
        }
        #endregion
        /// <summary>
        /// Narrows the storage bin list to the bins of the selected location, excluding damaged
        /// bins. It reads the location from the header data rather than from the event arguments.
        /// With no location, the bin combo gets an empty list.
        /// </summary>
        void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null)
            {
                // Only a null location is tested here, unlike the branch handler, which also
                // requires a positive Id.
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            }
            else
            {
                _viewModel.StorageBinList = new List<CommonMstData>();
            }
            // The ItemsSource is reassigned because a new list object is placed on the view model,
            // and the combo would otherwise keep showing the old one.
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>
        /// Cascades the branch choice into the location combo. A null branch or one with Id zero or
        /// less leaves the location combo with an empty list. Changing the location combo's items
        /// can then raise comboLocation_SelectionChanged, which refreshes the bins.
        /// </summary>
        void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }

            comboLocation.ItemsSource = _viewModel.LocationList;
        }

        /// <summary>
        /// To Assign the ItemsSource for Combo Boxes.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            // Branches are limited to the top 50 masters, and the Branch default in
            // ApplyingScreenConfiguration is validated against this same limited list.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchListMstTypeId, MasterType.Branches);
            // Locations and storage bins start as unfiltered master lists; the SelectionChanged
            // handlers replace them with filtered lists once a branch or location is chosen.
            _viewModel.LocationList = lh.GetCommonMstDataList(MstTypeId.LocationListMstTypeId);
            _viewModel.StorageBinList = lh.GetCommonMstDataList(MstTypeId.SectionListMstTypeId);

            comboBranch.ItemsSource = _viewModel.BranchList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;

            _viewModel.BarcodePolicyList = new MstHelper().GetBarcodePolicyList();
            comboBarcodePolicy.ItemsSource = _viewModel.BarcodePolicyList;
        }

        /// <summary>
        /// Window Loaded Event
        /// </summary>
        /// <param name="sender">SMBarcodeModificationUC</param>
        /// <param name="e">Loaded Event Arguments</param>
        void SMBarcodeModificationUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Load Body Row ROW NO
        /// </summary>
        /// <param name="sender">DataGrid</param>
        /// <param name="e">Loading Row Event Arguments</param>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 4 is labelled "5". The binary plus with
            // unary +1 simply adds one.
            e.Row.Header = (e.Row.GetIndex() + +1).ToString();
        }

        /// <summary>
        /// KeyDown Event For DataPicker In Header
        /// </summary>
        /// <param name="sender">Sender Control</param>
        /// <param name="e"> Event  Argument</param>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the next control inside the header panel instead of being
            // handled by the date picker.
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, null);
            }

        }

        #region Form level events

        /// <summary>
        /// To create a new PLU.
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">Routed Event Argument</param>
        private void btnCreateNewPLU_Click(object sender, RoutedEventArgs e)
        {
            // Unlocks the price, quantity and expiry panels so values for a brand new PLU can be
            // typed in.
            spBasicCost.IsEnabled = true;
            spMRP.IsEnabled = true;
            spSalePrice.IsEnabled = true;
            spWSPrice.IsEnabled = true;
            spPLUQty.IsEnabled = true;
            spExpiry.IsEnabled = true;
            spExtraPrice.IsEnabled = true;

            // This flag is copied into the row by btnAdd_Click. There it replaces the need for a
            // scanned barcode, and at save it makes GetBarcodes generate a PLU code for any row
            // whose PLUCode is still empty.
            _viewModel._barcodePrpertiesData.BtnNewClicked = true;
        }

        /// <summary>
        ///  Delete the Already Added Row
        /// </summary>
        /// <param name="sender">Controls</param>
        /// <param name="e">Event Argument</param>
        private void btnDeleteRow_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless a row is selected; DataGridRNo_MouseLeftButtonUp is what
            // turns a row-number click into a full-row selection.
            if (dgBody.SelectedItem != null)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    SMBarcodeModificationData singleRowData = dgBody.SelectedItem as SMBarcodeModificationData;
                    if (singleRowData != null)
                    {
                        // Removal happens only when the user answers "Yes".
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(singleRowData);
                            // Totals are recalculated after removal, then the remaining rows are
                            // renumbered. For example, deleting row 2 of 3 relabels the old row 3
                            // as "2".
                            _viewModel.UpdateSummaryData();
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ClickEvent for btnClearEntry
        /// </summary>
        /// <param name="sender">btnClearEntry</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnClearEntry_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        /// <summary>
        /// ClickEvent for btnCancel
        /// </summary>
        /// <param name="sender">btnCancel</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ClickEvent for btnEdit
        /// </summary>
        /// <param name="sender">btnEdit</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Unlocks the same panels as New but leaves BtnNewClicked unchanged, so no PLU code is
            // generated for the entry at save.
            spBasicCost.IsEnabled = true;
            spMRP.IsEnabled = true;
            spSalePrice.IsEnabled = true;
            spWSPrice.IsEnabled = true;
            spPLUQty.IsEnabled = true;
            spExpiry.IsEnabled = true;
            spExtraPrice.IsEnabled = true;
        }

        /// <summary>
        /// ClickEvent for btnSave
        /// </summary>
        /// <param name="sender">btnSave</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The screen is refreshed only when SaveMechanism reports success; on failure the rows
            // stay so the user can correct them.
            if (SaveMechanism()) RefreshTransaction();
        }

        /// <summary>
        /// Returns true only when generation, all three validations and the insert succeed. Every
        /// failure path returns false and leaves the grid as it is.
        /// </summary>
        private bool SaveMechanism()
        {
            // Codes are generated before validation so that new rows, which may have no barcode
            // yet, pass BodyValidation's "Barcode or PLUCode" test. Generated codes stay on the
            // rows even if a later check fails.
            GetBarcodes();

            // BodyValidation must pass before OnSaveBarcodeValidation, because that method reads
            // item.Product.Id and relies on every row having a product.
            if (ValidTransaction())
            {
                    if (OnSaveBarcodeValidation())
                    {
                        // Row data for the insert comes from the view model. The element built in
                        // OnSaveBarcodeValidation is only used for the conflict check.
                        XElement dataEle = _viewModel.GetSMBarcodesDataXElementRowWiseInput();

                        XElement maxInstNoEle = new XElement("Data");
                        // The MaxInstNoData element is appended only when codes were generated in
                        // this save or an earlier failed one, which means the count is above zero.
                        if (barcodeInstNo > 0)
                        {
                            maxInstNoEle = new XElement("MaxInstNoData", new XAttribute("MaxInstNo", barcodeInstNo));
                            dataEle.Add(maxInstNoEle);
                        }

                        // Runs the insert procedure. An empty or null result string means success;
                        // any other text returns false without a message here.
                        string resultStr = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.InOrUp_SMBarcodeModification.ToString(), dataEle, TransType.Insert.ToString());

                        if (string.IsNullOrEmpty(resultStr))
                        {
                            msh.MessageBox(MessageType.Information, "Barcodes updated successfully.");
                            // The counter is cleared only after a successful insert, so the next
                            // batch starts generation from zero again.
                            barcodeInstNo = 0;
                            return true;
                        }
                        else return false;
                    }
                    else
                    {
                        // Reached when the repetition check or the database conflict check fails.
                        // The dialog is enlarged because it shows two lines of guidance.
                        CustomMessageBox custom = new CustomMessageBox(MessageType.Information, "1. A barcode should not be given as encode OR A encode should not be given as barcode."
                            + Environment.NewLine + "2. Please select barcode policy if you are generating new barcodes.");
                        custom.Width = 500;
                        custom.Height = 150;
                        custom.VerticalContentAlignment = VerticalAlignment.Top;
                        custom.ShowDialog();
                        return false;
                    }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Header checks run first and stop at the first failure, so the user sees body messages
        /// only once branch, location and storage bin are chosen.
        /// </summary>
        private bool ValidTransaction()
        {
            if (HeaderValidation())
            {
                if (BodyValidation())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty or null body returns false with no message. Otherwise every row needs a product
        /// with a positive Id and either a Barcode or a PLUCode. The first row that fails shows a
        /// message and stops the loop.
        /// </summary>
        private bool BodyValidation()
        {
            bool result = false;

            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                foreach (SMBarcodeModificationData item in _viewModel._bodyDataSource)
                {
                    if (item.Product != null && item.Product.Id > 0 && (!string.IsNullOrEmpty(item.Barcode) || !string.IsNullOrEmpty(item.PLUCode)))
                    {
                        result = true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Product And (Barcode or Plucode) should not be empty in the body.");
                        return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Each missing level gives one message naming every field still needed. For example, with
        /// a branch but no location it asks for location and storage bin.
        /// </summary>
        private bool HeaderValidation()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                {
                    if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select storageBin.");
                        return false;
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select location and storageBin.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select branch,location and storageBin.");
                return false;
            }
        }

        /// <summary>
        /// Generates PLU codes for rows flagged by New that have none yet; rows that already have a
        /// code are skipped. This means a retried save does not generate a row's code twice.
        /// </summary>
        private void GetBarcodes()
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                // Generation continues from the counter kept across saves rather than from zero.
                int i = barcodeInstNo;
                foreach (SMBarcodeModificationData item in _viewModel._bodyDataSource)
                {
                    if (item.BtnNewClicked && string.IsNullOrEmpty(item.PLUCode))
                    {
                        // Code generation uses the header's barcode policy, branch, party and
                        // date, plus the row's product and basic cost, with the current instance
                        // number.
                        item.PLUCode = sth.AddingBarcodesAtSavingForSMGoodReceipts(_viewModel._headerData.BarcodePolicyData, _viewModel._headerData.Branch, _viewModel._headerData.Party, _viewModel._headerData.Date, item.Product, item.BasicCost, i);
                        // The helper's own barcodeInstNo after the call becomes the number passed
                        // for the next generated row, so numbers carry from row to row.
                        i = sth.barcodeInstNo;
                    }
                }
                // Stored even when no row needed a code, in which case the value is unchanged.
                barcodeInstNo = i;
            }
        }

        /// <summary>
        /// Checks the batch for barcode and EAN conflicts: first in memory through the view model,
        /// then against the database. Returns true only when the lookup procedure returns exactly
        /// "0". An empty body, a failed repetition check, or any other result (including empty)
        /// gives false.
        /// </summary>
        private bool OnSaveBarcodeValidation()
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                if (_viewModel.BarcodeENcodeRepetationValidation())
                {
                    XElement dataEle = new XElement("Barcode");
                    foreach (SMBarcodeModificationData item in _viewModel._bodyDataSource)
                    {
                        string barcodeOrPluCode = string.Empty;

                        // A PLU code, whether typed or generated, takes priority over the barcode
                        // as the code sent for the row.
                        if (!string.IsNullOrEmpty(item.PLUCode))
                            barcodeOrPluCode = item.PLUCode;
                        else barcodeOrPluCode = item.Barcode;

                        // ExpiryDate is sent in the yyyyMMdd form taken from the row, so the value
                        // does not depend on culture.
                        XElement rowEle = new XElement("BarcodeData", new XAttribute("Barcode", barcodeOrPluCode),
                            new XAttribute("ENCode", item.ENCode),
                            new XAttribute("ProductId", item.Product.Id),
                            new XAttribute("MRP", item.MRP),
                            new XAttribute("SalesRate", item.SalesPrice),
                            new XAttribute("ExpiryDate", item.ExpiryDateAsyyyyMMdd));

                        dataEle.Add(rowEle);
                    }

                    string resultStr = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SelAny_GetBarcodeDetails.ToString(), dataEle, TransType.Update.ToString());

                    if (!string.IsNullOrEmpty(resultStr))
                    {
                        if (resultStr == "0")
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// ClickEvent for btnDelete
        /// </summary>
        /// <param name="sender">btnDelete</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ClickEvent for btnClose
        /// </summary>
        /// <param name="sender">btnClose</param>
        /// <param name="e">RoutedEventArgs</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// To refresh the transaction.
        /// </summary>
        private void RefreshTransaction()
        {
            // Passes this screen's menu item data to the configuration helper to reload the
            // screen. Clear Entry, a successful save and a saved configuration all end here.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// DataGrid.SelectedItem Change For DataGrid Row Header
        /// </summary>
        /// <param name="sender">Sender Control</param>
        /// <param name="e">Event Argument</param>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Forces full-row selection and selects the item of the current cell, so a click on
            // the row number selects the whole row that btnDeleteRow_Click acts on.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SMBarcodeModificationData;
        }

        /// <summary>
        /// To get the PluCode.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts the lookup; other keys reach the text box normally.
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
            }
        }

        #region Barcode Methods

        /// <summary>
        /// To Add Barcode Process.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            // Looks up the typed SKU, PLU or EAN code and fills the properties panel from the
            // result. An empty code shows a message and does nothing else.
            if (!string.IsNullOrEmpty(txtSKUPLUEANCode.Text.ToString()))
            {
                // The lookup needs the storage bin Id, so a bin must be chosen first; only null is
                // checked here.
                if (_viewModel._headerData.StorageBin == null)
                {
                    msh.MessageBox(MessageType.Information, "Please select storageBin.");
                    return;
                }

                XElement mstXEle = sth.BarcodeDataAddedtoBodyByEnteringSerialNoInputScreens(txtSKUPLUEANCode.Text.ToString(), _viewModel._headerData.StorageBin.Id, _fmData.MenuItemId);

                // A result element without attributes means no match. The code box is then cleared
                // so the user can type again.
                if (mstXEle.HasAttributes)
                {
                    FillBarcodePropertiesPanelData(mstXEle);
                    // Focus goes to the EAN box only when the looked-up entry has no EAN code, so
                    // the user can enter one.
                    if(string.IsNullOrEmpty(_viewModel._barcodePrpertiesData.ENCode))
                    txtEANCode.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Barcode does not exist.");
                    txtSKUPLUEANCode.Text = string.Empty;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Barcode should not be empty."); 
            }
        }

        /// <summary>
        /// To fill the Barcode data in panel.
        /// </summary>
        /// <param name="mstXEle">Barcode XElement</param>
        private void FillBarcodePropertiesPanelData(XElement mstXEle)
        {
            // Copies each attribute that is present into the properties object. A missing
            // attribute leaves the property with its previous value. Numeric and date attributes
            // go through Convert, which parses with the current culture and throws on malformed
            // text.
            if (mstXEle != null)
            {
                if (mstXEle.Attribute("MstId") != null) _viewModel._barcodePrpertiesData.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("MstId").Value);
                // When both MstId and ProductId are present, ProductId wins because it is assigned
                // second.
                if (mstXEle.Attribute("ProductId") != null) _viewModel._barcodePrpertiesData.Product = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("ProductId").Value);

                if (mstXEle.Attribute("BaseUnitId") != null) _viewModel._barcodePrpertiesData.Unit = lh.GetMasterDataFromDataBaseUsingMstId(mstXEle.Attribute("BaseUnitId").Value);

                if (mstXEle.Attribute("IsSerialNoProduct") != null) _viewModel._barcodePrpertiesData.IsSerialNoProduct = Convert.ToInt32(mstXEle.Attribute("IsSerialNoProduct").Value);

                if (mstXEle.Attribute("Description") != null)
                {
                    _viewModel._barcodePrpertiesData.Description = mstXEle.Attribute("Description").Value;
                }
                if (mstXEle.Attribute("ENCode") != null)
                {
                    _viewModel._barcodePrpertiesData.ENCode = mstXEle.Attribute("ENCode").Value;
                }
                if (mstXEle.Attribute("BasicCost") != null)
                {
                    _viewModel._barcodePrpertiesData.BasicCost = Convert.ToDecimal(mstXEle.Attribute("BasicCost").Value);
                }
                if (mstXEle.Attribute("Disc1") != null)
                {
                    _viewModel._barcodePrpertiesData.Disc1Percentage = Convert.ToDecimal(mstXEle.Attribute("Disc1").Value);
                }
                if (mstXEle.Attribute("Disc2") != null)
                {
                    _viewModel._barcodePrpertiesData.Disc2Percentage = Convert.ToDecimal(mstXEle.Attribute("Disc2").Value);
                }
                if (mstXEle.Attribute("MRP") != null)
                {
                    _viewModel._barcodePrpertiesData.MRP = Convert.ToDecimal(mstXEle.Attribute("MRP").Value);
                }
                if (mstXEle.Attribute("SDiscRate") != null)
                {
                    _viewModel._barcodePrpertiesData.SalesDiscount = Convert.ToDecimal(mstXEle.Attribute("SDiscRate").Value);
                }
                if (mstXEle.Attribute("SalesRate") != null)
                {
                    _viewModel._barcodePrpertiesData.SalesPrice = Convert.ToDecimal(mstXEle.Attribute("SalesRate").Value);
                }
                if (mstXEle.Attribute("WSPrice") != null)
                {
                    _viewModel._barcodePrpertiesData.WSPrice = Convert.ToDecimal(mstXEle.Attribute("WSPrice").Value);
                }
                if (mstXEle.Attribute("ExtraPrice") != null)
                {
                    _viewModel._barcodePrpertiesData.ExtraPrice = Convert.ToDecimal(mstXEle.Attribute("ExtraPrice").Value);
                }
                if (mstXEle.Attribute("ExpiryDate") != null)
                {
                    _viewModel._barcodePrpertiesData.ExpiryDate = Convert.ToDateTime(mstXEle.Attribute("ExpiryDate").Value);
                }
            }
        }

        /// <summary>
        /// Button btnAdd Click Event
        /// </summary>
        /// <param name="sender">Sender Button</param>
        /// <param name="e">Event Argument</param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Adds the panel as a new row only if there is a barcode or New was clicked, and a
            // product with a positive Id is present. No duplicate check happens here; repeated
            // codes are caught at save by the repetition and database checks.
            if ((!string.IsNullOrEmpty(_viewModel._barcodePrpertiesData.Barcode) || _viewModel._barcodePrpertiesData.BtnNewClicked) && _viewModel._barcodePrpertiesData.Product != null && _viewModel._barcodePrpertiesData.Product.Id > 0)
            {
                // A separate row object is built field by field, so the row does not share the
                // panel's object. Later edits in the panel therefore do not change rows already
                // added.
                SMBarcodeModificationData dataSource = new SMBarcodeModificationData();

                dataSource.Barcode = _viewModel._barcodePrpertiesData.Barcode;
                dataSource.Product = _viewModel._barcodePrpertiesData.Product;
                dataSource.Unit = _viewModel._barcodePrpertiesData.Unit;
                dataSource.IsSerialNoProduct = _viewModel._barcodePrpertiesData.IsSerialNoProduct;
                dataSource.PLUCode = _viewModel._barcodePrpertiesData.PLUCode;
                dataSource.ENCode = _viewModel._barcodePrpertiesData.ENCode;

                dataSource.BasicCost = _viewModel._barcodePrpertiesData.BasicCost;
                dataSource.CostPrice = _viewModel._barcodePrpertiesData.CostPrice;
                dataSource.MRP = _viewModel._barcodePrpertiesData.MRP;
                dataSource.SalesDiscount = _viewModel._barcodePrpertiesData.SalesDiscount;
                dataSource.SalesPrice = _viewModel._barcodePrpertiesData.SalesPrice;
                dataSource.ExpiryDate = _viewModel._barcodePrpertiesData.ExpiryDate;
                dataSource.WSPrice = _viewModel._barcodePrpertiesData.WSPrice;
                dataSource.ExtraPrice = _viewModel._barcodePrpertiesData.ExtraPrice;
                dataSource.Qty = _viewModel._barcodePrpertiesData.Qty;
                dataSource.CPValue = _viewModel._barcodePrpertiesData.CPValue;

                dataSource.Disc1Percentage = _viewModel._barcodePrpertiesData.Disc1Percentage;
                dataSource.Disc2Percentage = _viewModel._barcodePrpertiesData.Disc2Percentage;
                dataSource.CDPercentage = _viewModel._barcodePrpertiesData.CDPercentage;
                dataSource.Disc1 = _viewModel._barcodePrpertiesData.Disc1;
                dataSource.Disc2 = _viewModel._barcodePrpertiesData.Disc2;
                dataSource.CashDisc = _viewModel._barcodePrpertiesData.CashDisc;
                dataSource.Net = _viewModel._barcodePrpertiesData.Net;
                // Carries the New flag into the row so GetBarcodes can generate its PLU code at
                // save.
                dataSource.BtnNewClicked = _viewModel._barcodePrpertiesData.BtnNewClicked;

                _viewModel._bodyDataSource.Add(dataSource);

                _viewModel.UpdateSummaryData();

                // The panel is reset after the summary update, ready for the next code. The price
                // panels unlocked by New or Edit stay enabled.
                ClearBarcodePropertiesPanel();
                txtSKUPLUEANCode.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "(SKU Code or Click Button 'New') and Product should be mandatory.");
            }
        }

        /// <summary>
        /// To Clear the Barcode Properties Panel.
        /// </summary>
        private void ClearBarcodePropertiesPanel()
        {
            // Replaces the properties object rather than resetting its fields. Every DataContext
            // bound to the old instance is set again, or those panels would keep showing the
            // previous entry.
            _viewModel._barcodePrpertiesData = new SMBarcodeModificationData();
            wpCalculation.DataContext = _viewModel._barcodePrpertiesData;
            spProduct.DataContext = spDescription.DataContext = _viewModel._barcodePrpertiesData;
        }


        #endregion Barcode Methods

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// To Config the Screen.
        /// </summary>
        /// <param name="sender">Sender Button</param>
        /// <param name="e">Event Argument</param>
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // The window is opened for this menu item. When it reports a saved configuration, the
            // screen is refreshed so the new defaults take effect.
            SMPOSAndPOSReturnConfigurationWindow _configWindow = new SMPOSAndPOSReturnConfigurationWindow(_fmData.MenuItemId);
            if (_configWindow._configSaved)
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// To Apply the Screen Configuration.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            // Configuration is looked up per menu item and per logged-in user role, so different
            // roles can get different header defaults.
            XElement screenConfigEle = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (screenConfigEle != null)
            {
                if (screenConfigEle.HasElements)
                {
                    // Only "Header" children are used. Each entry's ColumnName picks the header
                    // field, and its DefaultValue holds the master Id to select. "Body" children
                    // are ignored.
                    foreach (XElement e in screenConfigEle.Elements())
                    {
                        if (e.Name.ToString() == "Header")
                        {
                            foreach (XElement dataXele in e.Elements())
                            {
                                if (dataXele.Attribute("ColumnName") != null && dataXele.Attribute("ColumnName").Value == "Branch")
                                {
                                    // The branch is first loaded from the database by Id, then
                                    // matched against BranchList, which holds at most 50 branches.
                                    CommonMstData cmd = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("DefaultValue").Value);
                                    _viewModel._headerData.Branch = lh.ValidateWithGivenIdAndList(cmd, _viewModel.BranchList);
                                }
                                else if (dataXele.Attribute("ColumnName") != null && dataXele.Attribute("ColumnName").Value == "Location")
                                {
                                    // Location and storage bin defaults are resolved only within
                                    // the lists already loaded, which at this point are the
                                    // unfiltered master lists.
                                    _viewModel._headerData.Location = lh.GetCommonMstDataByGivenList(dataXele.Attribute("DefaultValue").Value, _viewModel.LocationList);
                                }
                                else if (dataXele.Attribute("ColumnName") != null && dataXele.Attribute("ColumnName").Value == "Storage Bin")
                                {
                                    _viewModel._headerData.StorageBin = lh.GetCommonMstDataByGivenList(dataXele.Attribute("DefaultValue").Value, _viewModel.StorageBinList);
                                }
                                else if (dataXele.Attribute("ColumnName") != null && dataXele.Attribute("ColumnName").Value == "Barcode Policy")
                                {
                                    // DefaultValue is parsed as a long and compared with each
                                    // policy's base Id. For example, "7" selects the first policy
                                    // whose BaseData.Id is 7. If none matches, the header policy
                                    // is left unchanged.
                                    var result = _viewModel.BarcodePolicyList
                                        .Where(x => x.BaseData.Id.Equals(Convert.ToInt64(dataXele.Attribute("DefaultValue").Value)))
                                        .ToList();

                                    if (result != null)
                                    {
                                        if (result.Count > 0)
                                        {
                                            _viewModel._headerData.BarcodePolicyData = result[0];
                                        }
                                    }
                                }                                
                            }
                        }
                        else if (e.Name.ToString() == "Body")
                        {
                        }
                    }
                }
            }
        }
    }
}
