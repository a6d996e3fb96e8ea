/*
 * Runs the product master screen, a WPF user control, across three areas. It binds the child grids
 * (alternative units, reorder, ingredients, adhoc cost, stages) to the view model's collections
 * and numbers their rows. It builds a lazily loaded tree of groups and items from XML returned by
 * the SP_MstServerData stored procedure. It also runs the save path, which chains input checks,
 * user-required field checks and code/barcode checks, then server validation, before saving or
 * updating. The tree methods share three fields: gorupconfigList (configured group ids),
 * productMstTreeViewItemList (items loaded from the database) and _treeList (items already placed
 * in the tree). A child item with Id 0 marks a node whose children have not been fetched yet;
 * expanding that node replaces it with real children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using RalbeFen.Helpers;
using System.Windows.Documents;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.ComponentModel;
using GarlaRex.ControlFactory;
using RalbeFen.Reports;
using GarlaRex.Helpers;
using TalleTor.Constants;
using DevExpress.Xpf.Bars;
using System.Text.RegularExpressions;
using System.Windows.Media.Effects;
using FensaLia;
using Constants = TalleTor.Constants;


namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for ProductsMst.xaml
    /// </summary>
    public partial class ProductsMst : UserControl, IMaster, IComponentConnector, IStyleConnector
    {
        #region Data Sources
        /// <summary>
        /// Points the alternative-units grid at the view model collection and attaches its edit,
        /// key and row-number handlers; handlers are added with +=, so each call adds one more
        /// subscription to each event.
        /// </summary>
        private void AlternativeUnitsData()
        {
            dgAlternativeUnits.ItemsSource = _viewModel._itemMstData.AlternativeUnitsDataSource;
            dgAlternativeUnits.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgAlternativeUnits_RowEditEnding);
            dgAlternativeUnits.PreviewKeyDown += new KeyEventHandler(dgAlternativeUnits_PreviewKeyDown);
            dgAlternativeUnits.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgAlternativeUnits_LoadingRow);
        }

        /// <summary>
        /// Same binding pattern as the alternative-units grid, applied to the reorder grid and its
        /// own handlers.
        /// </summary>
        private void ReorderData()
        {
            dgReorder.ItemsSource = _viewModel._itemMstData.ReorderDataSource;
            dgReorder.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgReorder_RowEditEnding);
            dgReorder.PreviewKeyDown += new KeyEventHandler(dgReorder_PreviewKeyDown);
            dgReorder.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReorder_LoadingRow);
        }

        /// <summary>
        /// Same binding pattern for the ingredients grid, bound to IngradientDataSource.
        /// </summary>
        private void IngradientsData()
        {
            dgIngradients.ItemsSource = _viewModel._itemMstData.IngradientDataSource;
            dgIngradients.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgIngradients_RowEditEnding);
            dgIngradients.PreviewKeyDown += new KeyEventHandler(dgIngradients_PreviewKeyDown);
            dgIngradients.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgIngradients_LoadingRow);
        }

        /// <summary>
        /// Same binding pattern for the adhoc cost grid, bound to AdhocCostDataSource.
        /// </summary>
        private void AdhocCostData()
        {
            dgAdhocCost.ItemsSource = _viewModel._itemMstData.AdhocCostDataSource;
            dgAdhocCost.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgAdhocCost_RowEditEnding);
            dgAdhocCost.PreviewKeyDown += new KeyEventHandler(dgAdhocCost_PreviewKeyDown);
            dgAdhocCost.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgAdhocCost_LoadingRow);
        }

        /// <summary>
        /// Binds the stages grid; unlike the other grids it gets no RowEditEnding handler, only key
        /// handling and row numbering.
        /// </summary>
        private void StagesData()
        {
            dgStages.ItemsSource = _viewModel._itemMstData.StagesDataSource;
            dgStages.PreviewKeyDown += new KeyEventHandler(dgStages_PreviewKeyDown);
            dgStages.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgStages_LoadingRow);
        }
        #endregion

        #region Data row header
        /// <summary>
        /// Shows a one-based row number in the header: the row at index 0 shows "1", index 4 shows
        /// "5". LoadingRow fires as each row container is loaded, so the number is set whenever a
        /// row is realized.
        /// </summary>
        private void dgStages_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        
        /// <summary>
        /// Delete removes rows only while the grid is in FullRow selection mode. Any other key is
        /// first passed to the helper for Tab behaviour on the last cell, then the selection unit
        /// is reset to CellOrRowHeader. So Delete deletes a row only if FullRow selection is in
        /// effect at the moment the key arrives.
        /// </summary>
        private void dgStages_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgStages.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteStagesDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgStages, e);

                dgStages.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }
        /// <summary>
        /// Same one-based row numbering, applied to the rates grid.
        /// </summary>
        private void dgRates_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based row numbering, applied to the taxes grid.
        /// </summary>
        private void dgTaxes_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based row numbering, applied to the alternative-units grid.
        /// </summary>
        private void dgAlternativeUnits_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Same one-based row numbering, applied to the reorder grid.
        /// </summary>
        private void dgReorder_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion


        #region Loading GroupView and List-Views
        /// <summary>
        /// Fetches the top level of the master tree and turns each child element of the result's
        /// root into a tree item. The request is &lt;Mst&gt;&lt;MstData
        /// TypeId=.../&gt;&lt;/Mst&gt;, plus one GroupData element per configured group. For
        /// example, groups [5, 9] add &lt;GroupData MstId="5"/&gt; and &lt;GroupData
        /// MstId="9"/&gt;. Configured groups use the GetLazyLoadingGroupsNItemsForMstTVI
        /// transaction; otherwise GetLazyLoadingTvItemsNGroupsForMstTVI is used and no GroupData is
        /// sent.
        /// </summary>
        private List<LandevelMastersTreeViewItem> GetMstTreeViewItemList()
        {
            List<LandevelMastersTreeViewItem> tvItemList = new List<LandevelMastersTreeViewItem>();
            try
            {
                var mstDataList = new XElement("Mst",
                                               new XElement("MstData",
                                                            new XAttribute("TypeId", MasterTypeId)));
                string resultXml = string.Empty;
                var mstHelper =  new MstHelper();
                // Stores the configured group ids in a field. AddingMstTreeViewItemsToTreeView and
                // GetItemChidrenFromDBAndAddingToTreeView both read the value stored here to
                // decide how to filter.
                gorupconfigList = mstHelper.GetGroupDefaultValue(ConfigureDataXEle);
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {
                   
                    foreach (long group in gorupconfigList)
                {
                    mstDataList.Add(new XElement("GroupData",
                                                  new XAttribute("MstId", group)));
                }
               
                    resultXml = dch.GetResultFromDataBase(SPName.SP_MstServerData.ToString(), mstDataList,
                                                          TransType.GetLazyLoadingGroupsNItemsForMstTVI.ToString());
                }
                else
                {
                    resultXml = dch.GetResultFromDataBase(SPName.SP_MstServerData.ToString(), mstDataList,
                                                          TransType.GetLazyLoadingTvItemsNGroupsForMstTVI.ToString());
                }

                // A null or empty result skips parsing, so the method returns an empty list.
                if (!string.IsNullOrEmpty(resultXml))
                {
                    XElement xElement = XElement.Parse(resultXml);
                    foreach (XElement xEle in xElement.Elements())
                    {
                        var mst = new MstTreeBindingHelper().GetLandevelMastersTreeViewItem(xEle, MasterTypeId);
                        tvItemList.Add(mst);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is reported as an info message, and the list is still returned with
                // whatever items were built before the exception.
                msh.MessageBox(MessageType.Info, ex.Message);
            }

            return tvItemList;
        }
        #endregion

        #region MasterTreeView events
        /// <summary>
        /// Lazily loads children when a node is expanded. It does nothing while fromSearchBtn is
        /// set. e.Source is taken as the expanded item, and children are fetched only if at least
        /// one current child has Id 0, i.e. the placeholder. Once real children replace the
        /// placeholder, expanding the node again does not query the database.
        /// </summary>
        private void masterTreeView_Expanded(object sender, RoutedEventArgs e)
        {
            if (!fromSearchBtn)
            {
                var selItem = e.Source as LandevelMastersTreeViewItem;
                if (selItem != null)
                {
                    if ((selItem).Items != null && (selItem).Items.Count > 0)
                    {
                        bool visible = false;
                        foreach (LandevelMastersTreeViewItem item in selItem.Items)
                        {
                            // The loop does not stop early; one placeholder anywhere among the
                            // children is enough to trigger loading.
                            if (item != null && item.BaseData.Id == 0)
                            {
                                visible = true;
                            }

                        }
                        if (visible)
                        {
                            GetItemChidrenFromDBAndAddingToTreeView(selItem);
                        }
                    }
                }
            }
        }

        #endregion

        #region Adding Items to TreeView

        /// <summary>
        /// Loads one node's children from the database. The request is MstData with MstId set to
        /// the node's Id and TypeId set to MstTypeId.Item as an int, using the
        /// GetLazyLoadingItemsOfGroupForMstTVI transaction. Each kept child is added both to
        /// productMstTreeViewItemList and to the list that replaces the node's children. If the
        /// result is empty, nothing changes and the placeholder stays under the node.
        /// </summary>
        private void GetItemChidrenFromDBAndAddingToTreeView(LandevelMastersTreeViewItem item)
        {
            var mstDataList = new XElement("MstData",
                                           new XAttribute("MstId", item.BaseData.Id),
                                           new XAttribute("TypeId",
                                                          Convert.ToInt32(MstTypeId.Item)));
            var resultXml = dch.GetResultFromDataBase(SPName.SP_MstServerData.ToString(), mstDataList,
                                                      TransType.GetLazyLoadingItemsOfGroupForMstTVI.ToString());
            if (!string.IsNullOrEmpty(resultXml))
            {
                var itemList = new List<LandevelMastersTreeViewItem>();
                XElement rootElement = XElement.Parse(resultXml);
                foreach (XElement childEle in rootElement.Elements())
                {
                    // When groups are configured, only elements whose GroupId attribute is exactly
                    // "0" are kept. Elements with a missing, empty or other GroupId are dropped.
                    // Without group configuration every element is kept.
                    if (gorupconfigList!=null &&  gorupconfigList.Count>0)
                    {
                        if ((childEle.Attribute("GroupId") != null) && (!string.IsNullOrEmpty(childEle.Attribute("GroupId").Value)))
                        {
                            if ((childEle.Attribute("GroupId").Value).Equals("0"))
                            {
                                var itemsTreeViewItems = new MstTreeBindingHelper().GetLandevelMastersTreeViewItem(childEle, MasterTypeId);
                                productMstTreeViewItemList.Add(itemsTreeViewItems);
                                itemList.Add(itemsTreeViewItems);
                            }
                        }
                        
                    }
                    else
                    {
                var itemsTreeViewItems = new MstTreeBindingHelper().GetLandevelMastersTreeViewItem(childEle, MasterTypeId);
               productMstTreeViewItemList.Add(itemsTreeViewItems);
                itemList.Add(itemsTreeViewItems);
                    }

                }
                // The parent's existing children, including the Id 0 placeholder, are cleared
                // before the new list is added.
                AddingChildItemsToParentTreeViewItem(item, itemList);
            }
        }

        /// <summary>
        /// Resets _treeList and then rebuilds the tree roots from productMstTreeViewItemList. When
        /// that list is null or empty, the TreeView is not cleared, because the clearing happens
        /// inside AddingMstTreeViewItemsToTreeView.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, bool fromConstructor)
        {
                _treeList.Clear();
                if (productMstTreeViewItemList != null && productMstTreeViewItemList.Count > 0)
                {
                    AddingMstTreeViewItemsToTreeView(treeView, fromConstructor);
                }
        }

        /// <summary>
        /// Rebuilds the root level of the tree. With configured groups, roots are the loaded items
        /// whose Id matches a configured id, in the configured order. Otherwise roots are the items
        /// with ParentId 0. An item is skipped if it is inactive (Inactive not 0) or its Id is
        /// already in _treeList, so a repeated Id appears once.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, bool fromConstructor)
        {
            try
            {
                treeView.Items.Clear();
                List<LandevelMastersTreeViewItem> parentList = new List<LandevelMastersTreeViewItem>();
                if (gorupconfigList != null && gorupconfigList.Count > 0)
                {

                    foreach (long parentItem in gorupconfigList)
                    {
                        // A configured id that matches several loaded items adds all of them; an
                        // id with no match adds nothing.
                        parentList.AddRange(productMstTreeViewItemList.Where(x => x.BaseData.Id.Equals(parentItem)).ToList());
                    }

                }
                else
                    parentList = productMstTreeViewItemList.Where(x => x.BaseData.ParentId.Equals(0)).ToList();

                foreach (LandevelMastersTreeViewItem parentItem in parentList)
                {
                    // The duplicate check relies on _treeList being cleared by
                    // LoadingMstTreeViewByMstTreeViewItemListMechanism; a direct call keeps
                    // earlier entries, and matching roots are then skipped.
                    if (parentItem.BaseData.Inactive == 0 && !_treeList.Any(x => x.BaseData.Id == parentItem.BaseData.Id))
                    {
                        treeView.Items.Add(parentItem);
                        _treeList.Add(parentItem);

                        if (fromConstructor)
                        {
                            if (parentItem.ChildCount > 0)
                            {
                                // A blank item with Id 0 gives the node an expander arrow, and
                                // masterTreeView_Expanded recognises that Id as the signal to
                                // fetch real children. It is added only on the constructor path
                                // and only when ChildCount is above zero.
                                var mstItemsItem = new LandevelMastersTreeViewItem(0, " ");
                                parentItem.Items.Add(mstItemsItem);
                            }
                        }
                        // Items with GroupId 0 are drawn in normal weight and any other GroupId in
                        // bold, e.g. GroupId 1 gives a bold node.
                        if (parentItem.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Info, ex.Message);
            }
        }

        /// <summary>
        /// Replaces a node's children with the given list. Each child is recorded in _treeList
        /// without a duplicate check. A child that is not expanded and has a positive ChildCount
        /// gets its own Id 0 placeholder, so it can be loaded on its first expand.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(LandevelMastersTreeViewItem parentItem, List<LandevelMastersTreeViewItem> childList)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (LandevelMastersTreeViewItem child in childList)
                {
                    // The check reads the parent's Inactive flag, so for an inactive parent the
                    // Clear above leaves it with no children at all.
                    if (parentItem.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(child);
                        _treeList.Add(child);
                        if (!child.IsExpanded)
                        {
                            if (child.ChildCount > 0)
                            {
                                var mstItemsItem = new LandevelMastersTreeViewItem(0, " ");
                                child.Items.Add(mstItemsItem);
                            }
                        }
                        if (child.BaseData.GroupId == 0)
                        {
                            child.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            child.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Info, ex.Message);
            }
        }

        #endregion


        #region IMaster

        /// <summary>
        /// Master type id sent as the TypeId attribute in the tree requests and passed on to
        /// MstTreeBindingHelper.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set
            {
                masterTypeId = value;
            }
        }

        /// <summary>
        /// Runs the save path. For a product (isMaster), the steps are: input checks, code
        /// generation, user-required fields, CodeValidation, ValidationForCodeandPLU, then server
        /// validation. For a group, only EnteredValidGroupData and server validation run. editMode
        /// then chooses between the new-record and update paths, and their result is returned.
        /// </summary>
        public int SaveMaster()
        {
            if (isMaster)
            {
                if ( EnteredDataIsValid())
                {
                    // Called between input validation and the code checks, so any change it makes
                    // to the record is in place when CodeValidation reads BaseData.Code.
                    CodeAutoGeneration();

                    if (UserRequiredMasterValidation())
                    {
                        if (CodeValidation())
                        {
                            if (ValidationForCodeandPLU())
                            {
                                if (!editMode)
                                {
                                    if(tvh.GetServerValidation())
                                    {
                                        return SaveProcessForTheNewlyCreatedMst();
                                    }
                                 
                                }
                                else
                                {
                                    if (tvh.GetServerValidation())
                                    {
                                        return UpdateProcessForTheEditedMst();
                                    }                             
                                }
                            }
                        }  
                    }
                }
            }
            else
            {
                if ( EnteredValidGroupData())
                {
                    if (!editMode)
                    {
                        if(tvh.GetServerValidation())
                        {
                        return SaveProcessForTheNewlyCreatedMst();
                        }
                    }
                    else
                    {
                        if (tvh.GetServerValidation())
                        {
                            return UpdateProcessForTheEditedMst();
                        }
                    }
                }
            }
            // Any failed check falls through to here, so 0 means nothing was saved or updated.
            return 0;
        }

        /// <summary>
        /// Checks that the product code and barcodes are not already used. The checks run only when
        /// the product's serial-number type is Rfid or MultiPack, or auto-generation of codes is
        /// on; otherwise the method returns true at once. A blank code shows a message and fails.
        /// </summary>
        public bool CodeValidation()
        {
            var saveOrDeleteDataList = new XElement("Mst");
       
            if (!((_viewModel._itemMstData.IsSerialNoProduct != Convert.ToInt64(BarcodeTypeId.Rfid))
                && (_viewModel._itemMstData.IsSerialNoProduct != Convert.ToInt64(BarcodeTypeId.MultiPack)))
                 || ((Constants.LoginUserOptions.EnableAutoGenerationOfProductCode)))
            {
                if (!string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Code))
                {
                    if (validationForBarcode())
                    {
                        // Request shape: <Mst MstId EditMode><MstData Barcode=code/>...</Mst>,
                        // where EditMode is 1 when editing and 0 for a new record.
                        saveOrDeleteDataList = new XElement("Mst",
                                        new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id),
                                        new XAttribute("EditMode", Convert.ToInt32(editMode)));
                        var mstDataEle = new XElement("MstData",
                                                      new XAttribute("Barcode", _viewModel._itemMstData.BaseData.Code));
                        saveOrDeleteDataList.Add(mstDataEle);

                        if (_viewModel._itemMstData.IsSerialNoProduct.Equals
                                (Convert.ToInt32(BarcodeTypeId.MultiPack)))
                        {
                            // The counter skips the last entry: with 3 alternative-unit rows, only
                            // rows 1 and 2 add their barcodes.
                            int i = 0;
                            foreach (var vwItemAltUnitObj in _viewModel._itemMstData.AlternativeUnitsDataSource)
                            {

                                i++;
                                if (i < _viewModel._itemMstData.AlternativeUnitsDataSource.Count)
                                {

                                    var mstDataEles = new XElement("MstData",
                                                                   new XAttribute("Barcode",
                                                                                  vwItemAltUnitObj.Barcode));
                                    saveOrDeleteDataList.Add(mstDataEles);
                                }
                            }
                        }
                        var resultXml = string.Empty;
                        // The auto-generation option chooses the stored procedure: SP_Master when
                        // it is on, SP_MstServerData when it is off; both use the same transaction
                        // type.
                        if(Constants.LoginUserOptions.EnableAutoGenerationOfProductCode)
                         resultXml = dch.GetResultFromDataBase(SPName.SP_Master.ToString(), saveOrDeleteDataList,
                                                  TransType.ValidateMasterCodeAndBarcode.ToString());
                        else
                        resultXml = dch.GetResultFromDataBase(SPName.SP_MstServerData.ToString(), saveOrDeleteDataList,
                                                  TransType.ValidateMasterCodeAndBarcode.ToString());

                        // A result of "0" means no clash. Any other non-empty result shows the
                        // duplicate message and fails. An empty result leaves this branch without
                        // returning, so the method ends at the final return true.
                        if (!string.IsNullOrEmpty(resultXml))
                        {
                            if (resultXml == "0")
                                return true;
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Already code or barcode exist.");
                                return false;
                            }

                        }
                    }

                    else
                    {
                        return false;
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the code.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks alternative-unit barcodes against the product code when there is more than one
        /// row; the last entry is never checked. Each checked row needs a barcode. The row for the
        /// base unit must use the product code, and every other row must differ from it. Example:
        /// code "A1", base unit Id 3; rows (3, "A1") and (5, "B2") pass, but (5, "A1") fails. Rows
        /// are compared only with the code, not with each other.
        /// </summary>
        public bool validationForBarcode()
        {
            bool isValidBarcode = true;
            if (_viewModel._itemMstData.AlternativeUnitsDataSource.Count > 1)
            {
                int i = 0;
                foreach (var vwItemAltUnitObj in _viewModel._itemMstData.AlternativeUnitsDataSource)
                {

                    i++;
                    if (i < _viewModel._itemMstData.AlternativeUnitsDataSource.Count)
                    {
                        if (!string.IsNullOrEmpty(vwItemAltUnitObj.Barcode))
                        {
                            if (_viewModel._itemMstData.BaseUnit.Id == vwItemAltUnitObj.AlternativeUnit.Id)
                            {//base unit should be save with product code only.
                                if (vwItemAltUnitObj.Barcode == _viewModel._itemMstData.BaseData.Code)
                                {
                                    isValidBarcode = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information,"Barcode should be same as code when have baseUnit in the alternate unit.");
                                    return false;
                                }
                            }
                            else
                            {
                                if (vwItemAltUnitObj.Barcode == _viewModel._itemMstData.BaseData.Code)
                                {
                                    msh.MessageBox(MessageType.Information, "Different Alternative Units should have different Barcodes.");
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please enter the barcode.");
                            return false;
                        }
                        
                    }
                }
            }
            return isValidBarcode;
        }

        /// <summary>
        /// Validates a product before saving. Name must be non-blank and BaseUnit Id above zero,
        /// then BaseData.GroupId picks the branch. 0 requires a selected group and runs the full
        /// chain. 1 runs a shorter chain without the ingredient and adhoc cost checks. Any other
        /// GroupId returns false with no message. A null Name makes Trim throw, which is caught and
        /// shown as a message.
        /// </summary>
        private bool EnteredDataIsValid()                                                   // Input Validations
        {
            try
            {
                if (!string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name.Trim()) && _viewModel._itemMstData.BaseUnit.Id > 0)
                {
                    if (_viewModel._itemMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._itemMstData.GroupData.Id > 0)
                        {
                            if (MasterExists())
                            {
                                txtName.Focus();
                                return false;
                            }
                            if (Constants.LoginUserOptions.EnableMasterAlias)
                            {
                                if (MasterAliasExists())
                                {
                                    txtAlias.Focus();
                                    return false;
                                }
                            }

                            if (CheckInvalidPropertiesData())
                            {
                                // The && chain stops at the first failing validator; the
                                // ingredient and adhoc cost validators show their own messages
                                // before returning false.
                                if (ValidateSalesUnitData() && ValidatePurchaseUnitData() && ValidateRatesData()
                                    && ValidateIngradientsData() && ValidateAdhocCostData())
                                {
                                    txtName.Focus();
                                    if (Constants.LoginUserOptions.EnableScrapFunctionalityInProduction)
                                    {
                                        // With the scrap option on, a non-inventory product must
                                        // have a serial-number type; it fails only when that type
                                        // has both a blank name and an Id that is not positive.
                                        if (_viewModel._itemMstData.IsNonInventory)
                                        {
                                            if (String.IsNullOrEmpty(_viewModel._itemMstData.SerialNoType.Name.Trim()) && !(_viewModel._itemMstData.SerialNoType.Id > 0))
                                            {
                                                msh.MessageBox(MessageType.Information, "Please Select Finished Good");
                                                comboIsSerialNoProduct.Focus();
                                                return false;
                                            }
                                        }
                                    }

                                    if (Constants.LoginUserOptions.DoNotCreateProductMasterWithoutRatesAndTaxes)
                                    {
                                        // A collection with exactly one entry counts as no rates
                                        // or taxes entered and is rejected; counts of 0 or 2 and
                                        // above pass this check.
                                        if (_viewModel._itemMstData.RatesDataSource.Count == 1 || _viewModel._itemMstData.TaxesDataSource.Count == 1)
                                        {
                                            msh.MessageBox(MessageType.Information, "Please Select Rates and Taxes.");
                                            return false;
                                        }
                                     }
                                    return true;

                            }
                        }
                    }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }
                }
                    else if (_viewModel._itemMstData.BaseData.GroupId == 1)
                {
                    // Group records repeat the duplicate-name and alias checks but skip the
                    // ingredient, adhoc cost, scrap and rates/taxes checks.
                    if (MasterExists())
                        {
                            txtName.Focus();
                            return false;
                        }
                        if (Constants.LoginUserOptions.EnableMasterAlias)
                        {
                            if (MasterAliasExists())
                            {
                                txtAlias.Focus();
                                return false;
                            }
                        }
                        if (CheckInvalidPropertiesData())
                        {
                            if (ValidateSalesUnitData() && ValidatePurchaseUnitData() && ValidateRatesData())
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // Picks the message: both fields missing gives the combined message, otherwise
                    // the one that is missing is named and focused.
                    if (String.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name.Trim()) && !(_viewModel._itemMstData.BaseUnit.Id > 0))
                    {
                        msh.MessageBox(MessageType.Information, "Name and BaseUnit should not be Empty");
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name.Trim()))
                        {
                            msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                            txtName.Focus();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Base Unit Should not be Empty.");
                            comboBaseUnit.Focus();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Info, ex.Message);
            }
            return false;
        }

        #region UserRequiredMasterValidation

        /// <summary>
        /// Checks user-required fields in the master, preferences and attributes panels in that
        /// order, stopping at the first panel that fails.
        /// </summary>
        private bool UserRequiredSingleRowMasterValidation()//only for single row.
        {
            List<object> userRequiredHeaderList = new List<object>()
            {
                wpMaster,
                wpPreferences,
                wpAttributes
            };
            foreach (var item in userRequiredHeaderList)
            {
                if (!mch.DoUserRequiredHeaderValidation(item)) return false;
            }
            return true;
        }

        /// <summary>
        /// The multi-row check runs only after the header panels pass, so at most one failing area
        /// is reported per save.
        /// </summary>
        private bool UserRequiredMasterValidation()
        {
            if (UserRequiredSingleRowMasterValidation())
            {
                if (UserRequiredMultiRowMasterValidation())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks each grid collection against userRequiredBodyDict. The &amp;&amp; chain stops at
        /// the first failing collection, and one general message is shown whichever collection
        /// failed.
        /// </summary>
        private bool UserRequiredMultiRowMasterValidation()
        {
            if  (mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.RatesDataSource, userRequiredBodyDict) &&
                mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.TaxesDataSource, userRequiredBodyDict) &&
                mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.AlternativeUnitsDataSource, userRequiredBodyDict)
                && mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.ReorderDataSource, userRequiredBodyDict)
                && mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.IngradientDataSource, userRequiredBodyDict)
                && mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.AdhocCostDataSource, userRequiredBodyDict)
                && mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.ColorsDataSource, userRequiredBodyDict)
                && mch.DoUserRequiredBodyValidationMst(_viewModel._itemMstData.SizeSetsDataSource, userRequiredBodyDict))
            {
                return true;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                return false;
            }
        }

        #endregion

 

        /// <summary>
        /// Validates ingredient rows, skipping the last entry. A row fails if its ingredient is
        /// null or has Id below 1, or if Qty and Percentage are both zero. For example, Qty 0 with
        /// Percentage 5 passes, and Qty 0 with Percentage 0 fails. A row may not name the product
        /// being saved. Message wording depends on the EnableSM option.
        /// </summary>
        private bool ValidateIngradientsData()
        {
            if (_viewModel._itemMstData.IngradientDataSource != null && _viewModel._itemMstData.IngradientDataSource.Count > 0)
            {
                int i = 0;
                foreach (var ingradientsData in _viewModel._itemMstData.IngradientDataSource)
                {
                    i++;
                    if (i < _viewModel._itemMstData.IngradientDataSource.Count)
                    {
                        if (((ingradientsData.Ingradient != null && ingradientsData.Ingradient.Id < 1) || (ingradientsData.Qty == decimal.Zero && ingradientsData.Percentage == decimal.Zero)) || ingradientsData.Ingradient == null )
                        {
                            if(Constants.LoginUserOptions.EnableSM)
                            {
                                msh.MessageBox(MessageType.Information, "Please Enter Values In Package Item Tab");
                                return false;
                            }
                            msh.MessageBox(MessageType.Information, "Please Enter Values In Ingredients Tab");
                            return false;
                        }
                        if (ingradientsData.Ingradient != null && ingradientsData.Ingradient.Id == _viewModel._itemMstData.BaseData.Id)
                        {
                            if (Constants.LoginUserOptions.EnableSM)
                            {
                                msh.MessageBox(MessageType.Information, "It is Not Valid To Enter The Product You Are Saving As Package Item");
                                return false;
                            }
                            msh.MessageBox(MessageType.Information, "It is Not Valid To Enter The Product You Are Saving As Ingredient");
                            return false;
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Validates a group record. Name must be non-blank and not a duplicate for this TypeId,
        /// where editMode and Id are passed so the record being edited can be told apart. The same
        /// property, unit, rate, ingredient and adhoc cost chain as the product path then runs.
        /// Exceptions are shown and the method returns false.
        /// </summary>
        private bool EnteredValidGroupData()                                                   // Input Validations
        {
            try
            {
                if (!String.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name.Trim()))
                {
                    if(new MstHelper().DuplicateMasterExists(_viewModel._itemMstData.BaseData.Name, _viewModel._itemMstData.BaseData.TypeId, editMode, _viewModel._itemMstData.BaseData.Id))
                    {
                        txtName.Focus();
                        return false;
                    }
                    if (CheckInvalidPropertiesData())
                    {
                        if (ValidateSalesUnitData() && ValidatePurchaseUnitData() && ValidateRatesData() && ValidateIngradientsData() && ValidateAdhocCostData())
                        {
                            txtName.Focus();
                            return true;
                        }
                    }

 
                }
                else
                {
                    if (String.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Name.Trim()))
                    {
                        msh.MessageBox(MessageType.Information, "Name Should not be Empty.");
                        txtName.Focus();
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Info, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Validates adhoc cost rows, skipping the last entry. A row fails if its component is null
        /// or has Id below 1, or if either WeightLoss or StackHeight is zero. For example,
        /// WeightLoss 2 with StackHeight 0 fails. Unlike the ingredient check, one zero is enough
        /// to fail. A row may not use the product being saved as its component.
        /// </summary>
        private bool ValidateAdhocCostData()
        {
            if (_viewModel._itemMstData.AdhocCostDataSource != null && _viewModel._itemMstData.AdhocCostDataSource.Count > 0)
            {
                int i = 0;
                foreach (var adhocCostData in _viewModel._itemMstData.AdhocCostDataSource)
                {
                    i++;
                    if (i < _viewModel._itemMstData.AdhocCostDataSource.Count)
                    {
                        if (((adhocCostData.Component != null && adhocCostData.Component.Id < 1) || (adhocCostData.WeightLoss == decimal.Zero || adhocCostData.StackHeight == decimal.Zero)) || adhocCostData.Component == null)
                        {
                            msh.MessageBox(MessageType.Information, "Please enter values in Component tab");
                            return false;
                        }
                        if (adhocCostData.Component != null && adhocCostData.Component.Id == _viewModel._itemMstData.BaseData.Id)
                        {
                            msh.MessageBox(MessageType.Information, "It is not valid to enter the product you are saving as Component");
                            return false;
                        }
                    }


                }

            }
            return true;
        }

        #endregion

       
        
    }

   
}
