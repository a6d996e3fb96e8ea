/*
 * Edits academic-year master records in WPF, shown as a tree of groups and plain masters beside a
 * form with name, code, description, year dates, base days and a grid of terms. On construction it
 * loads every record of this master type from the database as XML into a flat list of tree items,
 * builds the group combo list from the active groups, and nests the active items into the tree by
 * ParentId. Save, update, rename, move, inactivate and restore each send an XML request through
 * the data-connection helper and, when the reply means success, change the flat list, the tree
 * nodes and the group combo in place instead of reloading. The editMode flag is set by the edit
 * path and cleared by the save, refresh and create paths, and it decides whether a save inserts or
 * updates. Search walks the flat list by name and expands the ancestors of the match it selects.
 */
#region << USING >>
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen
{
    public partial class AcademicYearUC : UserControl, IMaster
    {
        #region << FIELDS >>
        /// <summary>
        /// Type id sent with the load request and stamped on new records. The constructor sets it
        /// from ACADEMIC_YEAR and MasterTypeId exposes it.
        /// </summary>
        private int masterTypeId;
        /// <summary>
        /// Holds the form's bound record, the group combo list and the academic periods list. The
        /// save, edit, clear and group paths all read and write through it.
        /// </summary>
        private AcademicYearViewModel _viewModel;
        /// <summary>
        /// Last search text used, stored trimmed. It is compared, ignoring case, with the next
        /// search to decide whether to step on to the next match or start again at the first.
        /// </summary>
        private string searchText = string.Empty;
        /// <summary>
        /// Index into the current list of search matches. It is reset to 0 for new text or once it
        /// reaches the match count.
        /// </summary>
        private int searchCount = 0;
        /// <summary>
        /// When false, the next SaveMechanism inserts a new record. When true, it updates the
        /// record that EditMasterProcess loaded into the form.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Flat cache of every loaded record, active and inactive, plus those created since the
        /// load. The tree shows these same objects, so a change to an item here shows on its tree
        /// node, and parent, search and move lookups all run against this list.
        /// </summary>
        private List<EducationManagementTreeViewItem> eduMngtMstTreeViewItemList = new List<EducationManagementTreeViewItem>();

        private TrailVersionHelper tvh;
        /// <summary>
        /// Configuration helper used here for the inactive-menu validation, the academic periods
        /// list and new master Ids.
        /// </summary>
        private ConfigurationHelper ch;
        /// <summary>
        /// List helper that resolves a term's academic period Id against AcademicPeriodsList while
        /// the terms are being parsed.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Message helper used for the warnings, errors, confirmations and success notices of this
        /// control.
        /// </summary>
        private MSGHelper msh;
        /// <summary>
        /// Sends an XML request together with a procedure name and a transaction type, and returns
        /// the reply as a string that each caller reads in its own way.
        /// </summary>
        private DataConnHelper dch;
        #endregion

        #region << PROPERTIES >>
        /// <summary>
        /// Plain accessor for masterTypeId. The load request and new records read the value through
        /// this property.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }
        #endregion

        #region << CLASS CONSTRUCTOR >>
        public AcademicYearUC()
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            // The inactive menu item is passed to the configuration helper before any data is
            // loaded.
            ch.ValidationForInactiveMaster(inactiveMenuItem);
            // The enum value is converted to its integer. That integer is the TypeId sent in the
            // load request and written onto new records.
            masterTypeId = Convert.ToInt32(MstTypeId.ACADEMIC_YEAR);
            // The view model must exist before ApplyComboBoxesItemSources writes the periods list
            // into it.
            _viewModel = new AcademicYearViewModel();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            // The order matters. The periods list is needed to parse terms, and the tree list is
            // needed to build GroupList.
            ApplyComboBoxesItemSources();
            eduMngtMstTreeViewItemList = GetEduMngtMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            // The combo is bound to the same GroupList object. Later changes to that list are made
            // visible by resetting ItemsSource.
            comboGroup.ItemsSource = _viewModel.GroupList;
            // Builds tree nodes from the list just loaded. An empty list leaves the tree as it is.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
            // Binding happens after GroupList is set and before the create-mode defaults are
            // written, so those defaults go into the bound record.
            AssigningPropertiesDataContext();
            // Starts the form in create mode with GroupId 0, so the first save is treated as a
            // plain master that needs a group selected.
            ApplyCreateNewMasterData();
            GotFocusForTextFields();
            // Focus is moved to the name box once the control has been loaded.
            Loaded += AcademicYearUC_Loaded;
        }

        /// <summary>
        /// Puts the cursor in the name box when the control finishes loading.
        /// </summary>
        private void AcademicYearUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        /// <summary>
        /// Hooks the focus handler for the base-days box. The constructor calls this once, so the
        /// handler is attached only once.
        /// </summary>
        private void GotFocusForTextFields()
        {
            dpBaseDays.GotFocus += dpBaseDays_GotFocus;
        }

        /// <summary>
        /// Selects all of the base-days text when the box gets focus, so typing replaces the value
        /// instead of adding to it.
        /// </summary>
        void dpBaseDays_GotFocus(object sender, RoutedEventArgs e)
        {
            dpBaseDays.SelectAll();
        }

        /// <summary>
        /// To Apply ItemSourceLists for ComboBoxes
        /// </summary>

        private void ApplyComboBoxesItemSources()
        {
            // Loads the academic periods once. GetAcademicYearsTermsDataList looks up each term's
            // period in this list while the tree is being built.
            _viewModel.AcademicPeriodsList = ch.GetMastersListUsingMasterTypeId(MstTypeId.ACADEMIC_PERIODS);
        }

        /// <summary>
        /// Resets the labels to create mode and sets GroupId to 0. EnteredDataIsValid then treats
        /// the record as a plain master, which must have a group selected.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._academicYearMstData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// Asks the database for all records of MasterTypeId with the get-all transaction and turns
        /// each child element of the reply into a tree item. An empty reply gives an empty list. A
        /// parse or conversion error is shown, and the items read before the error are still
        /// returned.
        /// </summary>
        private List<EducationManagementTreeViewItem> GetEduMngtMstTreeViewItemList()
        {
            List<EducationManagementTreeViewItem> list = new List<EducationManagementTreeViewItem>();
            try
            {
                // The request is a Mst element holding one MstData element whose TypeId attribute
                // names the master type.
                XElement XEleToSend = new XElement("Mst",
                                       new XElement("MstData",
                                       new XAttribute("TypeId", MasterTypeId)
                                                    )
                                                );
                // The procedure name and the transaction type are passed as the names of their
                // enum values, through ToString.
                string receivedXml = dch.GetResultFromDataBase(SPName.UI_GET_XML_DATA.ToString(), XEleToSend, TransType.ACADEMIC_YEAR_MST_GET_ALL_RECORDS.ToString());
                if (!string.IsNullOrEmpty(receivedXml))
                {
                    XElement XEleFromString = XElement.Parse(receivedXml);
                    // Each direct child of the reply's root element is one record. Its nested
                    // elements are read by GetAcademicYearMstTreeViewItem.
                    foreach (XElement mstXEle in XEleFromString.Elements())
                    {
                        EducationManagementTreeViewItem item = GetAcademicYearMstTreeViewItem(mstXEle, MasterTypeId);
                        list.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
            return list;
        }

        /// <summary>
        /// Builds one tree item from a record element. The MstId, Name, ParentId, Code,
        /// Description, Inactive and GroupId attributes must all be present, or reading Value
        /// throws and the caller's catch ends the load. Child elements named AcademicYearHeader and
        /// Periods fill in the header dates and the terms, and other children are ignored.
        /// </summary>
        public EducationManagementTreeViewItem GetAcademicYearMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            EducationManagementTreeViewItem ayMstTreeViewItem = new EducationManagementTreeViewItem();
            // Convert.ToInt64 parses the attribute text. Non-numeric text throws and stops the
            // whole load through the caller's catch.
            ayMstTreeViewItem.AcademicYearMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            ayMstTreeViewItem.AcademicYearMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            // The node header and BaseData.Name are kept the same. Rename, edit and save all
            // update both.
            ayMstTreeViewItem.Header = (string)mstXEle.Attribute("Name").Value;
            ayMstTreeViewItem.AcademicYearMstData.BaseData.TypeId = mstTypeId;
            // ParentId links the record to its group. The tree build treats 0 as a root and
            // matches other values against the Ids in the flat list.
            ayMstTreeViewItem.AcademicYearMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value);
            ayMstTreeViewItem.AcademicYearMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            ayMstTreeViewItem.AcademicYearMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            // Only 0 counts as active. InactivationProcess writes 1, and any value other than 0
            // keeps the entry out of the tree and the group list.
            ayMstTreeViewItem.AcademicYearMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            ayMstTreeViewItem.AcademicYearMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            // RoleId is the only optional attribute. When it is missing, the value the new item
            // starts with is kept.
            if (mstXEle.Attribute("RoleId") != null)
                ayMstTreeViewItem.AcademicYearMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);
            if (mstXEle.HasElements)
            {
                foreach (var childXEle in mstXEle.Elements())
                {
                    // Element names are compared exactly, so a child with different letter case is
                    // ignored.
                    if (childXEle.Name.ToString() == "AcademicYearHeader")
                    {
                        // When there are several header elements, the last one wins.
                        foreach (XElement dataXEle in childXEle.Elements())
                        {
                            ayMstTreeViewItem.AcademicYearMstData.AcademicYearHeaderData = GetAcademicYearHeaderData(dataXEle);
                        }
                    }
                    else if (childXEle.Name.ToString() == "Periods")
                    {
                        ayMstTreeViewItem.AcademicYearMstData.AcademicYearTermsDataSource = GetAcademicYearsTermsDataList(childXEle);
                    }
                }
            }

            return ayMstTreeViewItem;
        }

        /// <summary>
        /// Reads StartDate, EndDate and BaseDays from one header element. Each attribute must exist
        /// and convert, or the exception goes to the caller.
        /// </summary>
        public AcademicPeriodsData GetAcademicYearHeaderData(XElement XEle)
        {
            AcademicPeriodsData acYearHeaderData = new AcademicPeriodsData();
            // Convert.ToDateTime parses with the current culture, so the service's date text must
            // be in a form that culture can read.
            acYearHeaderData.StartDate = Convert.ToDateTime(XEle.Attribute("StartDate").Value);
            acYearHeaderData.EndDate = Convert.ToDateTime(XEle.Attribute("EndDate").Value);
            acYearHeaderData.BaseDays = Convert.ToInt32(XEle.Attribute("BaseDays").Value);
            return acYearHeaderData;
        }

        /// <summary>
        /// Turns each child of a Periods element into a term row in reply order. Dates are kept as
        /// the raw attribute strings here, and EditMasterProcess reformats them before they reach
        /// the grid.
        /// </summary>
        public ObservableCollection<AcademicYearTermsData> GetAcademicYearsTermsDataList(XElement dataXEle)
        {
            ObservableCollection<AcademicYearTermsData> acTermsDataList = new ObservableCollection<AcademicYearTermsData>();
            foreach (XElement mstXEle in dataXEle.Elements())
            {
                AcademicYearTermsData ayTerms = new AcademicYearTermsData();
                // The period is looked up in AcademicPeriodsList, so ApplyComboBoxesItemSources
                // must run before the tree is loaded.
                ayTerms.AcademicPeriod = lh.GetCommonMstDataByGivenList(mstXEle.Attribute("AcademicPeriodId").Value, _viewModel.AcademicPeriodsList);
                ayTerms.StartDate = mstXEle.Attribute("StartDate").Value;
                ayTerms.EndDate = mstXEle.Attribute("EndDate").Value;
                // BaseDays must be integer text, or Convert.ToInt32 throws and the load stops
                // through the caller's catch.
                ayTerms.BaseDays = Convert.ToInt32(mstXEle.Attribute("BaseDays").Value);
                ayTerms.Description = mstXEle.Attribute("Description").Value;
                acTermsDataList.Add(ayTerms);
            }
            return acTermsDataList;
        }

        /// <summary>
        /// Builds the combo list from the flat list, keeping only active groups reduced to Id and
        /// Name, in flat-list order. For example, active groups with Ids 5 and 9 plus an inactive
        /// group 7 give a two-entry list, 5 then 9.
        /// </summary>
        private List<PrivoLia.MstType> GetGroupList()
        {
            List<PrivoLia.MstType> groupList = new List<PrivoLia.MstType>();
            // GroupId 1 marks an entry as a group and 0 marks a plain master. The whole control
            // branches on these two values.
            var groups = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.GroupId == 1 && x.AcademicYearMstData.BaseData.Inactive == 0).ToList();
            foreach (EducationManagementTreeViewItem treeItem in groups)
            {
                PrivoLia.MstType type = new PrivoLia.MstType();
                type.Id = treeItem.AcademicYearMstData.BaseData.Id;
                type.Name = treeItem.AcademicYearMstData.BaseData.Name;
                groupList.Add(type);
            }
            return groupList;
        }

        /// <summary>
        /// Binds the outer panel to the record and the year panel to the record's header object.
        /// The year panel keeps that object reference, so the header fields are changed in place
        /// elsewhere rather than replaced.
        /// </summary>
        public void AssigningPropertiesDataContext()
        {
            wpMaster.DataContext = _viewModel._academicYearMstData;
            wpAcademicYear.DataContext = _viewModel._academicYearMstData.AcademicYearHeaderData;
        }

        /// <summary>
        /// Rebuilds the tree only when the flat list has entries, so with an empty list the
        /// existing nodes stay as they are.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView)
        {
            if (eduMngtMstTreeViewItemList != null && eduMngtMstTreeViewItemList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView);
            }
        }

        /// <summary>
        /// Clears the tree, adds each active root node and nests its descendants. An error is shown
        /// and leaves the tree partly built.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView)
        {
            try
            {
                // Clearing first lets Refresh and a restore run this again without adding the
                // roots twice.
                treeView.Items.Clear();
                // ParentId 0 means a root entry. Inactive roots are skipped, and their whole
                // subtree with them.
                var parentList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (EducationManagementTreeViewItem parentItem in parentList)
                {
                    if (parentItem.AcademicYearMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are found by matching ParentId to the root's Id. An entry whose
                        // ParentId points to a record that is missing from the list is never
                        // shown.
                        var childList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.ParentId.Equals(parentItem.AcademicYearMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count() > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList);
                        }
                        // Groups are shown bold and plain masters normal. The same rule is applied
                        // wherever an item is added to the tree.
                        if (parentItem.AcademicYearMstData.BaseData.GroupId == 0)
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
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }

        }

        /// <summary>
        /// Replaces a node's children with the active entries of childList and walks down through
        /// the flat list. Inactive children are not added, and neither are their subtrees.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList)
        {
            try
            {
                // Items are cleared before they are added again so that a repeated load does not
                // put duplicates under the same parent.
                parentItem.Items.Clear();
                foreach (EducationManagementTreeViewItem item in childList)
                {
                    // An inactive child is skipped before recursion, so an active grandchild under
                    // it is not shown either.
                    if (item.AcademicYearMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // Nesting has no fixed depth. Each active child pulls its own children
                        // from the flat list.
                        var grandList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.ParentId.Equals(item.AcademicYearMstData.BaseData.Id)).ToList();
                        // This tests childList, not grandList, and childList is already known to
                        // be non-empty. So the recursion always runs, and an empty grandList just
                        // clears the item's children.
                        if (childList != null && childList.Count() > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, grandList);
                        }
                        if (item.AcademicYearMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
        }

        private void dgTerms_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A new blank row is only added once the last row has an academic period chosen, so at
            // most one empty row sits at the end.
            if (CanAddNewRow())
            {
                // The new blank row becomes the grid's entry row, which both save paths leave out
                // when they copy the terms.
                _viewModel._academicYearMstData.AcademicYearTermsDataSource.Add(new AcademicYearTermsData());
            }
        }

        private bool CanAddNewRow()
        {
            bool canAdd = false;
            // Returns false when the list is empty, so no row is added until one exists.
            if (_viewModel._academicYearMstData.AcademicYearTermsDataSource.Count > 0)
            {
                // Reads the row at index Count - 1. With rows [term A, blank], that is the blank
                // row, its period has not been chosen, and no further row is added.
                AcademicYearTermsData acTermData = (_viewModel._academicYearMstData.AcademicYearTermsDataSource[_viewModel._academicYearMstData.AcademicYearTermsDataSource.Count - 1]);
                // A null period or a period Id of 0 counts as not chosen.
                if (acTermData.AcademicPeriod != null && acTermData.AcademicPeriod.Id > 0)
                {
                    canAdd = true;
                }
            }
            return canAdd;
        }

        private void dgTerms_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region << METHODS >>
        /// <summary>
        /// Implements the IMaster save member by delegating to SaveMechanism and returning its
        /// value.
        /// </summary>
        public int SaveMaster()
        {
            return SaveMechanism();
        }

        #region Controller Of Save And Update
        /// <summary>
        /// Runs validation, then inserts when editMode is false or updates when it is true. Invalid
        /// data shows its own message or moves focus, and nothing is sent.
        /// </summary>
        public virtual int SaveMechanism()
        {
            if (EnteredDataIsValid() == true)
            {
                // editMode is true only after EditMasterProcess has loaded a plain master and no
                // reset has run since.
                if (editMode == false)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    // editMode is reset before the update runs, so a failed update still leaves
                    // the form in create mode for the next save.
                    editMode = false;
                    UpdateProcessForTheEditedMst();
                }
            }
            // The result is always 1, whether the data was valid or not and whether the save
            // worked or not.
            return 1;
        }

        /// <summary>
        /// Returns true only when the trimmed name is not empty, the GroupId is 0 or 1, and the
        /// duplicate check finds no other record with the name. A plain master also needs a
        /// selected group. Each failure moves focus to the field to correct, and some also show a
        /// warning.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // Name must not be null, or Trim throws, and the exception is reported by the
                // catch below.
                if (!string.IsNullOrEmpty(_viewModel._academicYearMstData.BaseData.Name.Trim()))
                {
                    // A plain master must have a group selected. A group (GroupId 1) only has to
                    // pass the duplicate-name check.
                    if (_viewModel._academicYearMstData.BaseData.GroupId == 0)
                    {
                        // A selected group is recognised by an Id above 0. An empty combo
                        // selection leaves this at 0 or below.
                        if (_viewModel._academicYearMstData.GroupData.Id > 0)
                        {
                            if (MasterExists() == true)
                            {
                                txtName.Focus();
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // The warning is shown and focus goes to the combo, so the user can
                            // pick the parent group and save again.
                            msh.MessageBox(MessageType.WARNING, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }

                    }
                    else if (_viewModel._academicYearMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists() == true)
                        {
                            txtName.Focus();
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                }
                else
                {
                    // A blank or whitespace-only name gets a warning and focus returns to the name
                    // box. Execution then falls through to the final return false.
                    msh.MessageBox(MessageType.WARNING, "Name Should not be Empty.");
                    txtName.Focus();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
            // Any other GroupId value, an empty name, or an exception all end here as invalid.
            return false;
        }

        private bool MasterExists()
        {
            // editMode and Id are passed so that an edit does not count the edited record itself
            // as a duplicate.
            return new MstHelper().DuplicateMasterExists(_viewModel._academicYearMstData.BaseData.Name, _viewModel._academicYearMstData.BaseData.TypeId, editMode, _viewModel._academicYearMstData.BaseData.Id);

        }
        #endregion

        #region Save Master
        /// <summary>
        ///To Save Master
        /// </summary>
        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            // Without a selected group the new record is saved at the root with ParentId 0.
            // Otherwise the group's Id becomes its parent.
            long parentId = 0;
            if (_viewModel._academicYearMstData.GroupData.Id > 0)
            {
                parentId = _viewModel._academicYearMstData.GroupData.Id;
            }

            // A new Id is fetched before the XML is built, so the outgoing payload already carries
            // it.
            _viewModel._academicYearMstData.BaseData.Id = ch.GetMasterId();
            // ParentId and TypeId are written onto the bound record before the XML is built, so
            // both go out in the save request.
            _viewModel._academicYearMstData.BaseData.ParentId = parentId;
            _viewModel._academicYearMstData.BaseData.TypeId = MasterTypeId;
            // The view model turns the whole bound record into the outgoing XML, including its
            // header data and its terms.
            XElement XEleToSend = _viewModel.AcademicYearMstXElementData();
            string receivedXml = dch.GetResultFromDataBase
                                (SPName.UI_GET_XML_DATA.ToString(),
                                XEleToSend, TransType.ACADEMIC_YEAR_MST_SAVE.ToString());
            long lastInsertedMstId;
            // The service answers with the new Id as text. A value above 0 means success, 0 leads
            // to the master check below, and non-numeric text means failure.
            bool checkId =  long.TryParse(receivedXml, out lastInsertedMstId);

            if (checkId && lastInsertedMstId > 0)
            {
                // On success a new tree item is built from trimmed form values instead of reusing
                // the bound record, so the node keeps its values after ClearAllControls resets the
                // form below.
                EducationManagementTreeViewItem item = new EducationManagementTreeViewItem();
                item.AcademicYearMstData.BaseData.Id = lastInsertedMstId;
                // Name, Code and Description are trimmed here. A null Code or Description throws,
                // and this method has no catch, so the exception goes out through SaveMechanism to
                // the SaveMaster caller.
                item.AcademicYearMstData.BaseData.Name = _viewModel._academicYearMstData.BaseData.Name.Trim();
                item.Header = (string)_viewModel._academicYearMstData.BaseData.Name.Trim();
                item.AcademicYearMstData.BaseData.TypeId = MasterTypeId;
                item.AcademicYearMstData.BaseData.ParentId = parentId;
                item.AcademicYearMstData.BaseData.Code = _viewModel._academicYearMstData.BaseData.Code.Trim();
                item.AcademicYearMstData.BaseData.Description = _viewModel._academicYearMstData.BaseData.Description.Trim();
                item.AcademicYearMstData.BaseData.GroupId = _viewModel._academicYearMstData.BaseData.GroupId;
                item.AcademicYearMstData.BaseData.RoleId = _viewModel._academicYearMstData.BaseData.RoleId;
                item.AcademicYearMstData.AcademicYearHeaderData.StartDate = _viewModel._academicYearMstData.AcademicYearHeaderData.StartDate;
                item.AcademicYearMstData.AcademicYearHeaderData.EndDate = _viewModel._academicYearMstData.AcademicYearHeaderData.EndDate;
                item.AcademicYearMstData.AcademicYearHeaderData.BaseDays = _viewModel._academicYearMstData.AcademicYearHeaderData.BaseDays;
                // When the grid has rows, every row but the last is copied onto the new item. With
                // a single row, nothing is copied.
                if (_viewModel._academicYearMstData.AcademicYearTermsDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (AcademicYearTermsData dataItem in _viewModel._academicYearMstData.AcademicYearTermsDataSource)
                    {
                        count++;
                        // The last row of the terms list is always the blank row kept open for
                        // typing (see EditMasterProcess and dgTerms_RowEditEnding), so it is
                        // skipped. With three rows, rows 1 and 2 are copied and row 3 is left out.
                        if (count < _viewModel._academicYearMstData.AcademicYearTermsDataSource.Count)
                        {
                            item.AcademicYearMstData.AcademicYearTermsDataSource.Add(dataItem);
                        }

                    }
                }
                // The item is added to the flat list first, so later searches, parent lookups and
                // moves can find it by Id.
                eduMngtMstTreeViewItemList.Add(item);
                if (_viewModel._academicYearMstData.GroupData.Id > 0)
                {
                    // The selected group must be in the flat list, or indexing the empty result
                    // throws. The new node is placed under that group's node.
                    EducationManagementTreeViewItem parentItem = eduMngtMstTreeViewItemList.
                                        Where(x => x.AcademicYearMstData.BaseData.Id.Equals(_viewModel._academicYearMstData.GroupData.Id)).ToList()[0];
                    parentItem.Items.Add(item);
                    // A record saved with GroupId 1 is shown bold and added to the combo list, so
                    // it can be chosen as a parent right away.
                    if (item.AcademicYearMstData.BaseData.GroupId == 1)
                    {
                        item.FontWeight = FontWeights.Bold;
                        MstType type = new MstType();
                        type.Id = lastInsertedMstId;
                        type.Name = item.AcademicYearMstData.BaseData.Name;
                        // A new group is also added to the combo list. The ItemsSource is reset so
                        // the combo shows the change.
                        _viewModel.GroupList.Add(type);
                        // GroupList is a plain List and raises no change notices, so ItemsSource
                        // is cleared and set again to make the combo read the added entry.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        item.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    item.FontWeight = FontWeights.Normal;
                    // Without a group the node is added to the tree root in normal weight.
                    masterTreeView.Items.Add(item);
                }
                msh.MessageBox(MessageType.WARNING, "Master Created Successfully.");
                // The new node is deselected, and the form then returns to create mode for the
                // next entry.
                item.IsSelected = false;
                ClearAllControls();
            }
            else if (checkId && lastInsertedMstId == 0)
            {
                // A reply of 0 means the save inserted nothing. The master-check transaction is
                // then sent with the same payload, and its reply decides whether to warn that the
                // master exists.
                receivedXml = dch.GetResultFromDataBase(SPName.MST.ToString(), XEleToSend, TransType.MST_CHECK_MAST.ToString());
                if (!string.IsNullOrEmpty(receivedXml))
                {
                    // The check reply is parsed as XML. Malformed text throws here, and with no
                    // catch in this method the exception reaches the SaveMaster caller.
                    XElement XEleFromString = XElement.Parse(receivedXml);
                    foreach (var mstXEle in XEleFromString.Elements())
                    {
                        // Each element overwrites the Id, so the last one counts. A reply with no
                        // elements leaves the Id at 0 and no message appears.
                        lastInsertedMstId = Convert.ToInt32(mstXEle.Attribute("MstId").Value);
                    }
                    if (lastInsertedMstId > 0)
                    {
                        msh.MessageBox(MessageType.Information, "Master Already Exists.");
                    }
                }
            }
            else
            {
                // A non-numeric reply only returns focus to the name box. Nothing is added to the
                // tree or the flat list.
                txtName.Focus();
            }
        }

        /// <summary>
        ///To Update Master
        /// <summary>
        private void UpdateProcessForTheEditedMst()
        {
            // Sends the edited record as an update. On an empty reply it copies the trimmed form
            // values onto the cached item, moves the node if its parent changed, and rebuilds its
            // terms. Any exception, including a record missing from the cache, is shown as an
            // error.
            try
            {
                // The edited record must be in the flat list, or the indexer throws and the catch
                // reports it.
                EducationManagementTreeViewItem editItem = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                   .Equals(_viewModel._academicYearMstData.BaseData.Id)).ToList()[0];

                // A plain master takes its parent from the combo. A group keeps its current
                // parent, since groups are only re-parented through Move.
                if (editItem.AcademicYearMstData.BaseData.GroupId != 1)
                {
                    _viewModel._academicYearMstData.BaseData.ParentId = _viewModel._academicYearMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._academicYearMstData.BaseData.ParentId = editItem.AcademicYearMstData.BaseData.ParentId;
                }
                // ParentId is set above before the XML is built, so the update request carries the
                // new parent.
                XElement XEleToSend = _viewModel.AcademicYearMstXElementData();
                string receivedXml = dch.GetResultFromDataBase
                                    (SPName.UI_GET_XML_DATA.ToString(),
                                    XEleToSend, TransType.ACADEMIC_YEAR_MST_UPDATE.ToString());

                // For update, an empty reply means success. Any text returned counts as a failure.
                if (string.IsNullOrEmpty(receivedXml))
                {
                    editItem.Header = (string)_viewModel._academicYearMstData.BaseData.Name.Trim();
                    editItem.AcademicYearMstData.BaseData.Name = _viewModel._academicYearMstData.BaseData.Name.Trim();
                    editItem.AcademicYearMstData.BaseData.Code = _viewModel._academicYearMstData.BaseData.Code.Trim();
                    editItem.AcademicYearMstData.BaseData.Description = _viewModel._academicYearMstData.BaseData.Description.Trim();
                    editItem.AcademicYearMstData.AcademicYearHeaderData.StartDate = _viewModel._academicYearMstData.AcademicYearHeaderData.StartDate;
                    editItem.AcademicYearMstData.AcademicYearHeaderData.EndDate = _viewModel._academicYearMstData.AcademicYearHeaderData.EndDate;
                    editItem.AcademicYearMstData.AcademicYearHeaderData.BaseDays = _viewModel._academicYearMstData.AcademicYearHeaderData.BaseDays;
                    // The stored terms are cleared and then refilled from the form below, without
                    // the blank trailing row.
                    editItem.AcademicYearMstData.AcademicYearTermsDataSource.Clear();
                    editItem.AcademicYearMstData.BaseData.RoleId = _viewModel._academicYearMstData.BaseData.RoleId;
                    // This compares the old ParentId on the tree item with the new one before
                    // overwriting it, to know whether the node has to move.
                    if (editItem.AcademicYearMstData.BaseData.ParentId != _viewModel._academicYearMstData.BaseData.ParentId)
                    {
                        // The old parent is looked up by the cached item's ParentId, which has not
                        // been changed yet. If no such record is in the list, the node is taken to
                        // sit at the tree root.
                        List<EducationManagementTreeViewItem> previousParentList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                                                                   .Equals(editItem.AcademicYearMstData.BaseData.ParentId)).ToList();
                        if (previousParentList.Count > 0)
                        {
                            // The node is detached from its old parent first, because a WPF item
                            // can have only one logical parent and adding it elsewhere while
                            // attached would throw.
                            previousParentList[0].Items.Remove(editItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(editItem);
                        }
                        // The new parent is looked up in the flat list by the Id just taken from
                        // the combo.
                        List<EducationManagementTreeViewItem> newParentList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                                                .Equals(_viewModel._academicYearMstData.BaseData.ParentId)).ToList();
                        if (newParentList.Count > 0)
                        {
                            // The moved node is added under the new parent's node and keeps its
                            // own child nodes.
                            newParentList[0].Items.Add(editItem);
                        }
                        else if (_viewModel._academicYearMstData.BaseData.Group.Id == 0)
                        {
                            masterTreeView.Items.Add(editItem);
                        }
                    }
                    // For a plain master the cached ParentId is set to the selected group's Id, so
                    // the flat list matches the node's new place for later searches, moves and
                    // rebuilds.
                    if (editItem.AcademicYearMstData.BaseData.GroupId != 1)
                    {
                        editItem.AcademicYearMstData.BaseData.ParentId = _viewModel._academicYearMstData.GroupData.Id;
                    }
                    // Terms are copied only when the grid has rows. With one row, which is the
                    // blank entry row, the cached item ends up with no terms.
                    if (_viewModel._academicYearMstData.AcademicYearTermsDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (AcademicYearTermsData dataItem in _viewModel._academicYearMstData.AcademicYearTermsDataSource)
                        {
                            count++;
                            // The trailing blank entry row is left out in the same way as on save.
                            // With four rows, only the first three are copied back onto the tree
                            // item.
                            if (count < _viewModel._academicYearMstData.AcademicYearTermsDataSource.Count)
                            {
                                editItem.AcademicYearMstData.AcademicYearTermsDataSource.Add(dataItem);
                            }
                        }
                    }

                    // editMode was already cleared in SaveMechanism. It is cleared again here
                    // together with the selection before the form returns to create mode.
                    msh.MessageBox(MessageType.WARNING, "Master Updated Successfully.");
                    editMode = false;
                    editItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    // A non-empty reply leaves the cached item and the tree unchanged and returns
                    // focus to the name box.
                    txtName.Focus();
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
        }
        #endregion

        #region Edit Master
        /// <summary>
        /// To Launch Edit Master 
        /// </summary>

        private void masterTreeView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Double-clicking a node follows the same edit path as the Edit menu item.
            EditMasterProcess();
        }
        /// <summary>
        /// Loads the selected node for editing. It clears the form and sets editMode, then either
        /// copies a plain master into the bound record or hands a group to the group dialog.
        /// Nothing happens when no node is selected.
        /// </summary>
        private void EditMasterProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    ClearAndFocus();
                    // editMode is set before the kind of node is checked, so a group also reaches
                    // the group dialog in edit mode.
                    editMode = true;
                    EducationManagementTreeViewItem item = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                    // Only plain masters are edited in the form. Groups open the group dialog
                    // instead.
                    if (item.AcademicYearMstData.BaseData.GroupId == 0)
                    {
                        // The combo stays enabled, so saving with a different group selected moves
                        // the master under that group.
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";
                        // Id and TypeId are copied so that both the later update and the duplicate
                        // check refer to this record.
                        _viewModel._academicYearMstData.BaseData.Id = item.AcademicYearMstData.BaseData.Id;
                        _viewModel._academicYearMstData.BaseData.TypeId = item.AcademicYearMstData.BaseData.TypeId;
                        _viewModel._academicYearMstData.BaseData.Name = item.AcademicYearMstData.BaseData.Name;
                        _viewModel._academicYearMstData.BaseData.Code = item.AcademicYearMstData.BaseData.Code;
                        _viewModel._academicYearMstData.BaseData.Description = item.AcademicYearMstData.BaseData.Description;
                        _viewModel._academicYearMstData.BaseData.GroupId = item.AcademicYearMstData.BaseData.GroupId;
                        // Old rows are cleared before the copy, so terms from a previously edited
                        // record do not remain.
                        _viewModel._academicYearMstData.AcademicYearTermsDataSource.Clear();
                        if (item.AcademicYearMstData.AcademicYearTermsDataSource.Count > 0)
                        {

                            foreach (AcademicYearTermsData dataItem in item.AcademicYearMstData.AcademicYearTermsDataSource)
                            {
                                // Each term is copied into a new row object, so edits in the grid
                                // leave the cached item's terms as they were until an update
                                // succeeds.
                                AcademicYearTermsData data = new AcademicYearTermsData();
                                data.AcademicPeriod = dataItem.AcademicPeriod;
                                // Term dates are stored as strings, so they are parsed and
                                // reformatted to the short date form of the current culture before
                                // they go to the grid.
                                data.StartDate = Convert.ToDateTime(dataItem.StartDate).ToShortDateString();
                                data.EndDate = Convert.ToDateTime(dataItem.EndDate).ToShortDateString();
                                data.BaseDays = dataItem.BaseDays;
                                data.Description = dataItem.Description;
                                // Rows keep the cached order, so row numbers in the grid match the
                                // stored sequence.
                                _viewModel._academicYearMstData.AcademicYearTermsDataSource.Add(data);
                            }
                            // A blank row is always appended after the copied terms so the grid
                            // has a row to type into. Both save paths count on this and drop the
                            // last row.
                            _viewModel._academicYearMstData.AcademicYearTermsDataSource.Add(new AcademicYearTermsData());

                        }
                        else
                        {
                            // A record with no terms still gets one blank row, so the grid has an
                            // entry row and the rule that saves drop the last row still holds.
                            _viewModel._academicYearMstData.AcademicYearTermsDataSource.Add(new AcademicYearTermsData());
                        }
                        // The header is copied field by field, keeping the header object that
                        // AssigningPropertiesDataContext bound to the year panel.
                        _viewModel._academicYearMstData.AcademicYearHeaderData.StartDate = item.AcademicYearMstData.AcademicYearHeaderData.StartDate;
                        _viewModel._academicYearMstData.AcademicYearHeaderData.EndDate = item.AcademicYearMstData.AcademicYearHeaderData.EndDate;
                        _viewModel._academicYearMstData.AcademicYearHeaderData.BaseDays = item.AcademicYearMstData.AcademicYearHeaderData.BaseDays;
                    }
                    else
                    {
                        // For a group, editMode is still true here, so the group dialog opens in
                        // edit mode, and that method resets the flag afterwards.
                        GroupCreationORUpdationProcess();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
        }

        /// <summary>
        /// To Handle Clicking Event Of The Edit MenuItem
        /// <summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same edit path as double-clicking a node.
            EditMasterProcess();
        }
        #endregion

        #region Show Inactive Masters
        /// <summary>
        /// To Show InActive Masters
        /// </summary>
        public void ShowInactiveMasters()
        {
            // Public entry to the restore dialog. ShowInactiveMastersProcess also calls it again
            // when the user presses OK without restoring anything.
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Asks the database for inactive records of this type and shows them in a dialog. If the
        /// user restores a selection, it sends the removal transaction and, on an empty reply,
        /// marks those items active and rebuilds the tree and the group combo.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {
                // The form is reset first so no edit in progress survives while the tree is
                // rebuilt.
                RefreshProcess();
                // Same request shape as the initial load: a single TypeId attribute under Mst and
                // MstData.
                XElement XEleToSend = new XElement("Mst",
                                       new XElement("MstData",
                                       new XAttribute("TypeId", MasterTypeId)
                                       )
                                       );
                string receivedXml = dch.GetResultFromDataBase(SPName.MST.ToString(), XEleToSend, TransType.MST_SHOW_INACTIVE_MASTERS.ToString());
                // An empty reply is taken to mean that there are no inactive records.
                if (!string.IsNullOrEmpty(receivedXml))
                {
                    XElement XEleFromString = XElement.Parse(receivedXml);
                    // The dialog gets the parsed reply and the type id. Its inactiveClicked flag
                    // and item list report which entries to restore.
                    ShowInactiveMastersWindow win = new ShowInactiveMastersWindow(XEleFromString, MasterTypeId);
                    // The dialog is shown modally, so its flags are read only after it closes.
                    win.cwin.ShowDialog();
                    if (win.inactiveClicked == true)
                    {
                        List<BaseMstTreeViewItem> removableBaseItemList = win.BaseMstTreeViewItemList;
                        // A restore with nothing chosen sends no request and leaves the tree
                        // unchanged.
                        if (removableBaseItemList != null && removableBaseItemList.Count > 0)
                        {
                            // The chosen items are combined into a single XML request by the tree
                            // helper.
                            XElement removalXEle = new MstTreeHelper().GetXElementByBaseMstTreeViewItemList(removableBaseItemList);
                            string receivedInactiveXml = dch.GetResultFromDataBase(SPName.MST.ToString(), removalXEle, TransType.MST_INACTIVE_MASTERS_REMOVAL.ToString());
                            // An empty reply from the removal transaction means success. Any text
                            // returned leaves the flat list and the tree unchanged.
                            if (string.IsNullOrEmpty(receivedInactiveXml))
                            {
                                foreach (BaseMstTreeViewItem item in removableBaseItemList)
                                {
                                    // The restored entries are marked active in the flat list so
                                    // that the rebuild below shows them again. Each Id must exist
                                    // in the list, or the indexer throws.
                                    eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList()[0].AcademicYearMstData.BaseData.Inactive = 0;
                                }
                                // The tree is rebuilt from the flat list and the group list is
                                // recomputed, so a restored group shows again both as a node and
                                // in the combo.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }
                    }
                    else
                    {
                        if (win.cwin.OKClicked == true)
                        {
                            // Choosing OK without restoring anything opens the window again by
                            // recursion.
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.WARNING, "There is no Inactive Masters");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
        }
        #endregion

        #region Create New Master
        /// <summary>
        /// To Handle Clicking Event Of The Master MenuItem
        /// </summary>
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The New menu item uses the same create-mode reset as the NewMaster menu item.
            CreateNewMaster();
        }
        #endregion

        #region Move Master
        /// <summary>
        /// To Shift Master To Another Group
        /// </summary>
        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Opens the move dialog for the selected node.
            MoveMasterProcess();
        }
        /// <summary>
        /// Builds a list of possible destinations from the tree, shows the move dialog and moves
        /// the selected node when the user confirms. The form is reset first, and a warning is
        /// shown when nothing is selected.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();
                // This is the entry with Id 0 offered so a group can be moved to the root. It is
                // only added when the item being moved is a nested group.
                BaseMstTreeViewItem mainParentItem = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                // Destination entries are collected here in the order the tree walk below finds
                // them.
                List<BaseMstTreeViewItem> mstTreeItemList = new List<BaseMstTreeViewItem>();
                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                Int64 mstId = moveMasterItem.AcademicYearMstData.BaseData.Id;
                // Stays empty for a root item. MovingMasterToTheNewSelectedParent uses the empty
                // name to remove the node from the tree root instead of from a parent.
                string oldParentName = string.Empty;
                // The destination list holds every root item plus nested groups, but not the
                // current parent and not the item itself.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    // For a root group with children, its nested groups are added before the root
                    // itself, so each group comes after its subgroups in the dialog list.
                    if (item.AcademicYearMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, mstTreeItemList);
                        }
                    }
                    // The entry is created with Id 0 and an empty name, then its BaseData is set
                    // to the root's own data, so it carries that record's Id and name.
                    BaseMstTreeViewItem mstTItem = new BaseMstTreeViewItem(0, string.Empty);
                    mstTItem.BaseData = item.AcademicYearMstData.BaseData;
                    mstTreeItemList.Add(mstTItem);
                }
                // Only an item with a parent has a current parent name to show and a parent to
                // drop from the choices. For a root item, the list keeps all roots except the item
                // itself.
                if (moveMasterItem.AcademicYearMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem.AcademicYearMstData.BaseData.GroupId == 1)
                    {
                        mstTreeItemList.Add(mainParentItem);
                    }
                    // The node's containing tree item supplies the current parent's name for the
                    // dialog.
                    oldParentName = ((EducationManagementTreeViewItem)moveMasterItem.Parent).AcademicYearMstData.BaseData.Name;
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)moveMasterItem.Parent;
                    // The current parent is removed from the choices, since moving the item there
                    // would change nothing.
                    var destinationParentList = mstTreeItemList.Where(x => x.BaseData.Id
                                                                       .Equals(parentItem.AcademicYearMstData.BaseData.Id)).ToList();
                    if (destinationParentList.Count > 0)
                    {
                        mstTreeItemList.Remove(destinationParentList[0]);
                    }
                }

                // Removes the moved item from the choices if it is a root or a listed group.
                var destinationList = mstTreeItemList.Where(x => x.BaseData.Id
                                                                       .Equals(moveMasterItem.AcademicYearMstData.BaseData.Id)).ToList();
                if (destinationList.Count > 0)
                {
                    mstTreeItemList.Remove(destinationList[0]);
                }
                MoveMastersWindow win = new MoveMastersWindow(mstTreeItemList);
                // The dialog shows the item's name and its current parent name, which is empty for
                // a root item.
                win.txtMasterName.Text = moveMasterItem.AcademicYearMstData.BaseData.Name;
                win.txtCurrentParent.Text = oldParentName;
                win.cwin.ShowDialog();
                // MoveMasterClicked reports a confirmed move, and NewParentBaseMstTreeItem holds
                // the chosen destination.
                if (win.MoveMasterClicked == true)
                {
                    // The chosen destination is resolved to its cached tree item. When nothing
                    // matches, as for the root entry with Id 0, a new empty item is passed
                    // instead, and MovingMasterToTheNewSelectedParent treats an Id of 0 as the
                    // root.
                    BaseMstTreeViewItem newParentItem = win.NewParentBaseMstTreeItem;
                    List<EducationManagementTreeViewItem> newParentList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                                     .Equals(newParentItem.BaseData.Id)).ToList();
                    EducationManagementTreeViewItem newParentItemMst = new EducationManagementTreeViewItem();
                    if (newParentList.Count > 0)
                    {
                        newParentItemMst = newParentList[0];
                    }
                    if (newParentItem.BaseData.Name == mainParentItem.BaseData.Name)
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParentItemMst);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(mstId, oldParentName, newParentItemMst);
                    }
                }
                else
                {
                    if (win.cwin.OKClicked == true)
                    {
                        // Choosing OK without moving reopens the dialog by recursion.
                        MoveMasterProcess();
                    }
                }
                // The moved node is deselected once the dialog has closed, whatever the outcome.
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(MessageType.WARNING, "Please Select the Master");
            }
        }
        /// <summary>
        /// Adds the group descendants of item to the destination list, children before their
        /// parents. Plain masters are not offered as destinations.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // The selected node is read again on each call, so it must stay selected while the
            // list is built.
            EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem item1 in item.Items)
                {
                    // Only groups are walked. A plain master's subtree is not searched for groups.
                    if (item1.AcademicYearMstData.BaseData.GroupId == 1)
                    {
                        // Groups nested directly under the selected item are left out, and so are
                        // their subgroups, so an item cannot be moved under its own child.
                        if (item1.AcademicYearMstData.BaseData.ParentId != selectedItem.AcademicYearMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(item1, mstTreeItemList);
                            BaseMstTreeViewItem mstTItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTItem.BaseData = item1.AcademicYearMstData.BaseData;
                            mstTreeItemList.Add(mstTItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends the move request with the item's Id and the new parent Id. On an empty reply it
        /// detaches the selected node from its old place, updates the cached ParentId and attaches
        /// the node under the new parent or at the root.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(Int64 mstId, string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                // The request carries only the two Ids, and a ParentId of 0 asks for a move to the
                // root.
                XElement XEleToSend = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("ParentId", newParentTreeItem.AcademicYearMstData.BaseData.Id)
                                                    )
                                                );
                string receivedXml = dch.GetResultFromDataBase(SPName.MST.ToString(), XEleToSend, TransType.MST_MOVE_MASTER_TO_ANOTHER_GROUP.ToString());
                // Any text in the reply leaves the tree and the flat list unchanged.
                if (string.IsNullOrEmpty(receivedXml))
                {
                    // This acts on the current selection again. The selection must still be the
                    // moved item when this runs.
                    EducationManagementTreeViewItem tempItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // An empty old parent name means the item was at the root, so it is removed
                    // from the tree's own items.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        // The node is removed from its old parent before it is added anywhere
                        // else, because a WPF item can have only one logical parent.
                        EducationManagementTreeViewItem previousParentItem = (EducationManagementTreeViewItem)tempItem.Parent;
                        previousParentItem.Items.Remove(tempItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(tempItem);
                    }
                    eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                    .Equals(mstId)).ToList()[0].AcademicYearMstData.BaseData.ParentId = newParentTreeItem.AcademicYearMstData.BaseData.Id;
                    // An Id other than 0 puts the node under the chosen parent's node. An Id of 0
                    // puts it at the tree root.
                    if (newParentTreeItem.AcademicYearMstData.BaseData.Id != 0)
                    {
                        eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                    .Equals(mstId)).ToList()[0].AcademicYearMstData.BaseData.ParentId = newParentTreeItem.AcademicYearMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(tempItem);
                    }
                    else
                    {
                        eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                    .Equals(mstId)).ToList()[0].AcademicYearMstData.BaseData.ParentId = newParentTreeItem.AcademicYearMstData.BaseData.Id;
                        masterTreeView.Items.Add(tempItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }

        }
        #endregion

        #region Rename Master
        /// <summary>
        /// To Rename Master
        /// </summary>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Opens the rename dialog for the selected node.
            RenameProcess();
        }
        /// <summary>
        /// Shows the rename dialog for the selected node and checks the new name for duplicates
        /// within the type, leaving out the node's own record. It then sends the rename and, on an
        /// empty reply, updates the header, the cached name and, for a group, its combo entry.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    // Leaves edit mode and clears the form before the dialog opens.
                    RefreshProcess();
                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    RenameMastersWindow win = new RenameMastersWindow();
                    Int64 mstId = renamebleItem.AcademicYearMstData.BaseData.Id;
                    // The current name is read from the tree Header, not from BaseData.
                    string oldName = ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    // The dialog shows the current name trimmed. The header itself is not changed
                    // unless the rename succeeds.
                    win.txtCurrentName.Text = oldName.Trim();
                    win.cwin.ShowDialog();
                    if (win.renameClicked == true)
                    {
                        // editMode true and the record's own Id are passed, so the unchanged name
                        // of this same record does not count as a duplicate.
                        if (!new MstHelper().DuplicateMasterExists(win.NewName, renamebleItem.AcademicYearMstData.BaseData.TypeId, true, renamebleItem.AcademicYearMstData.BaseData.Id))
                        {
                            string oldMstName = RenameDataProcess(mstId, win.NewName);
                            // An empty reply from the rename call means success. Any returned text
                            // is taken to mean the name is already in use.
                            if (string.IsNullOrEmpty(oldMstName))
                            {
                                // Header and cached name are set together, in keeping with the
                                // rule that the two stay the same.
                                renamebleItem.Header = (string)win.NewName;
                                renamebleItem.AcademicYearMstData.BaseData.Name = win.NewName;
                                if (renamebleItem.AcademicYearMstData.BaseData.GroupId == 1)
                                {
                                    // A renamed group is updated in the combo list as well. It
                                    // must be present there, or the indexer throws.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem.AcademicYearMstData.BaseData.Id)).ToList()[0].Name = win.NewName;
                                    // The combo is rebound so it shows the new group name.
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.WARNING, "Already Master exists  with this Name");
                            }

                        }
                    }
                    else
                    {
                        if (win.cwin.OKClicked == true)
                        {
                            // Pressing OK without a rename reopens the dialog by recursion, as the
                            // move and restore dialogs do.
                            RenameProcess();
                        }
                    }
                    // The node is deselected after the dialog, whether or not the rename went
                    // ahead.
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(MessageType.WARNING, "Please Select the Master");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }

        }
        /// <summary>
        /// Sends the rename request and returns the reply text. On an exception the error is shown
        /// and an empty string is returned.
        /// </summary>
        private string RenameDataProcess(Int64 mstId, string newName)
        {
            try
            {
                XElement XEleToSend = new XElement("Mst",
                                            new XElement("MstData",
                                            new XAttribute("MstId", mstId),
                                            new XAttribute("Name", newName)
                                                    )
                                                );
                return dch.GetResultFromDataBase(SPName.MST.ToString(), XEleToSend, TransType.MST_RENAME.ToString());
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
            return string.Empty;
        }
        #endregion

        #region InActive Master
        /// <summary>
        /// To InActive Master
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation and inactivates the selected node if it has no child nodes.
            // The check counts visual children only, and inactive children are never in the tree,
            // so only active children block it.
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // Only leaf items can be made inactive. An item that has children is refused.
                if (selectedItem.HasItems == false)
                {
                    // Proceeds only when the confirmation returns true. Otherwise the tree and the
                    // form are left as they are.
                    if (msh.MessageBox(MessageType.WARNING, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.WARNING, "Do not Inactive the Master,Because Child Masters are there");
                }
            }
            else
            {
                msh.MessageBox(MessageType.WARNING, "Please Select the Master");
            }
        }
        /// <summary>
        /// Sends the inactivation request for the node's Id. On an empty reply it flags the cached
        /// record inactive, removes a group from the combo list and removes the node from its
        /// parent or from the root.
        /// </summary>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                Int64 mstId = selectedItem.AcademicYearMstData.BaseData.Id;
                XElement XEleToSend = new XElement("Mst",
                                        new XElement("MstData",
                                        new XAttribute("MstId", mstId)
                                                )
                                            );

                string receivedXml = dch.GetResultFromDataBase(SPName.MST.ToString(), XEleToSend, TransType.MST_INACTIVATION.ToString());
                if (string.IsNullOrEmpty(receivedXml))
                {
                    // The item stays in the flat list, marked inactive, so restoring it can show
                    // it again without reloading.
                    selectedItem.AcademicYearMstData.BaseData.Inactive = 1;
                    if (selectedItem.AcademicYearMstData.BaseData.GroupId == 1)
                    {
                        // A group being inactivated must be in GroupList, or indexing the empty
                        // match throws and the catch reports the error.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AcademicYearMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // Where the node is removed from depends on ParentId: under its parent when it
                    // is above 0, otherwise at the root.
                    if (selectedItem.AcademicYearMstData.BaseData.ParentId > 0)
                    {
                        // The node's containing tree item is its parent in the tree, so the node
                        // is removed from that item's children.
                        EducationManagementTreeViewItem inactiveItem = (EducationManagementTreeViewItem)selectedItem.Parent;
                        inactiveItem.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.ERROR, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// To Clear All InputControls
        /// </summary>
        public void ClearAllControls()
        {
            // Full reset after a save or update. It clears the values, the group selection, the
            // labels and the search box, and leaves editMode as it is.
            ClearAndFocus();
            // GroupData is cleared so the combo has no selection left over from the previous
            // record.
            _viewModel._academicYearMstData.GroupData = null;
            ApplyCreateNewMasterData();
            // Clearing the search box also means the next search starts again at the first match.
            txtSearch.Text = string.Empty;
        }
        /// <summary>
        /// Clears the bound values through the view model, focuses the name box and enables the
        /// group combo again. It does not change editMode, GroupData or the search text.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }
        /// <summary>
        /// Shared reset that most menu actions run before they open a dialog or rebuild the tree.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            // Unlike ClearAndFocus, this also leaves edit mode, so the next save creates a new
            // record.
            editMode = false;
            _viewModel._academicYearMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// To Refresh Masters Which Are Newly Created And Updated
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            // This rebuilds the tree only from the cached list. It does not load from the database
            // again.
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        /// <summary>
        /// Resets the form and drops any selection, so the group dialog, opened in create mode,
        /// gets no preselected parent.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Puts the form into create mode without clearing the group selection or the search text.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // The selected item's name is put into the combo text as the suggested group.
                comboGroup.Text = item.AcademicYearMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Unlike CreateGroup, this keeps the selection, so the group dialog opens with the
        /// selected node offered as the parent group.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = item.AcademicYearMstData.BaseData.Name;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Like CreateGroup, but it ends in the plain-master form. The selection is dropped, so no
        /// group is suggested.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                item.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }
        #endregion

        #region << EVENTS >>
        /// <summary>To Show Context Menu configuration By Mouse Right Button Up</summary> 
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The context menu is set up for the kind of node selected, with one set of items for
            // a group and another for a plain master. With nothing selected, the helper collapses
            // the menu items.
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = System.Windows.Visibility.Visible;
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                if (selectedItem.AcademicYearMstData.BaseData.GroupId == 1)
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        /// <summary>To Show Ancestors In Combobox</summary> 
        private void masterTreeView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A left click fills the combo with the selected node's parent group, found in
            // GroupList by ParentId.
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // The selection is cleared before the lookup, so a node whose parent is not a
                // listed group, such as a root with ParentId 0, leaves the combo blank.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.AcademicYearMstData.BaseData.GroupId == 1)
                {
                    List<MstType> parentGroupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.AcademicYearMstData.BaseData.ParentId)).ToList();
                    if (parentGroupList.Count > 0)
                    {
                        _viewModel._academicYearMstData.GroupData = parentGroupList[0];
                    }
                }
                else
                {
                    Int64 parentId = selectedItem.AcademicYearMstData.BaseData.ParentId;
                    List<MstType> parentGroupList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (parentGroupList.Count > 0)
                    {
                        _viewModel._academicYearMstData.GroupData = parentGroupList[0];
                    }
                }
            }
        }

        /// <summary>To Handle Clicking Event Of The NewGroup MenuItem</summary>  
        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>To Handle Clicking Event Of The Refresh MenuItem</summary> 
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Same as Refresh: resets the form and rebuilds the tree from the cached list without
            // reloading.
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView);
        }

        /// <summary>To Handle Clicking Event Of The NewMaster MenuItem</summary> 
        private void newMasterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        #endregion

        #region Group creation
        public bool SaveConfiguration()
        {
            return true;
        }

        /// <summary>
        /// Opens the common group dialog for the current type. In edit mode it edits the selected
        /// group and copies the dialog's saved values back onto the node and the combo list.
        /// Otherwise it creates a group and adds it to the flat list, the tree and the combo list.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            // editMode is only true here when this is called from EditMasterProcess on a group.
            if (editMode == true)
            {
                EducationManagementTreeViewItem item = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                if (item != null)
                {
                    // The group list, the edit flag, an empty parent and the node's own record are
                    // passed in. The dialog returns its result in _commonMstData.
                    CommonGroupMasterUC win = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.AcademicYearMstData.BaseData);
                    // OKClicked and isSaveOrUpdate must both be true before any change is copied
                    // back.
                    if (win.win.OKClicked == true)
                    {
                        if (win.isSaveOrUpdate == true)
                        {
                            // Header and cached name are updated together from the dialog's
                            // trimmed name.
                            item.Header = (string)win._commonMstData.Name.Trim();
                            item.AcademicYearMstData.BaseData.Name = win._commonMstData.Name.Trim();
                            item.AcademicYearMstData.BaseData.Code = win._commonMstData.Code.Trim();
                            item.AcademicYearMstData.BaseData.Description = win._commonMstData.Description.Trim();
                            item.AcademicYearMstData.BaseData.TypeId = win._commonMstData.TypeId;
                            item.AcademicYearMstData.BaseData.RoleId = win._commonMstData.RoleId;
                            if (item.AcademicYearMstData.BaseData.GroupId != 1)
                            {
                                item.AcademicYearMstData.BaseData.Group = win._commonMstData.Group;
                            }
                            // The cached GroupId takes the dialog's value, which controls whether
                            // the node is treated as a group from now on.
                            item.AcademicYearMstData.BaseData.GroupId = win._commonMstData.GroupId;
                            // The edited group must be in GroupList, or the indexer throws.
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.AcademicYearMstData.BaseData.Id)).ToList()[0].Name = item.AcademicYearMstData.BaseData.Name;
                            // The combo is rebound so the renamed group shows in the list.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // Edit mode is reset whether or not the dialog saved anything.
                editMode = false;
            }
            else
            {
                CommonMstData commonDta = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // With a node selected, the group in GroupList that matches its Id is offered
                    // as the new group's parent.
                    commonDta.Group = new ListHelper().GetMstTypeDataByGivenList(item.AcademicYearMstData.BaseData.Id, _viewModel.GroupList);
                }

                CommonGroupMasterUC win = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, commonDta.Group, new CommonMstData());
                if (win.win.OKClicked == true)
                {
                    if (win.isSaveOrUpdate == true)
                    {
                        EducationManagementTreeViewItem item = new EducationManagementTreeViewItem();
                        // The Id is taken from the dialog's record and is not fetched here.
                        item.AcademicYearMstData.BaseData.Id = win._commonMstData.Id;
                        item.AcademicYearMstData.BaseData.Name = win._commonMstData.Name.Trim();
                        item.Header = (string)win._commonMstData.Name.Trim();
                        item.AcademicYearMstData.BaseData.ParentId = win._commonMstData.ParentId;
                        item.AcademicYearMstData.BaseData.Code = win._commonMstData.Code.Trim();
                        item.AcademicYearMstData.BaseData.Description = win._commonMstData.Description.Trim();
                        item.AcademicYearMstData.BaseData.GroupId = win._commonMstData.GroupId;
                        item.AcademicYearMstData.BaseData.TypeId = win._commonMstData.TypeId;
                        item.AcademicYearMstData.BaseData.RoleId = win._commonMstData.RoleId;
                        // Added to the flat list before it is placed, so searches and later parent
                        // lookups can find it.
                        eduMngtMstTreeViewItemList.Add(item);
                        item.FontWeight = FontWeights.Bold;
                        // A new group whose parent Id is above 0 is nested only if that parent is
                        // loaded. Otherwise it is added to the list but not shown in the tree.
                        if (win._commonMstData.Group.Id > 0)
                        {
                            List<EducationManagementTreeViewItem> parentItemList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                                           .Equals(win._commonMstData.Group.Id)).ToList();
                            if (parentItemList != null && parentItemList.Count > 0)
                            {
                                EducationManagementTreeViewItem parentItem = parentItemList[0];
                                // The new group node is added under the parent group's node and
                                // shown bold.
                                parentItem.Items.Add(item);
                            }
                        }
                        else
                        {
                            // A new group with no parent goes to the tree root.
                            masterTreeView.Items.Add(item);
                        }
                        MstType type = new MstType();
                        type.Id = win._commonMstData.Id;
                        type.Name = win._commonMstData.Name;
                        // The new group joins the combo list, and the combo is rebound so it can
                        // be picked as a parent at once.
                        _viewModel.GroupList.Add(type);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }
        #endregion

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }
        /// <summary>
        /// Pressing Enter in the search box runs the same search as the button.
        /// </summary>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }
        /// <summary>
        /// Finds names in the flat list that contain the search text, ignoring case, and selects
        /// one match per call, taking matches in flat-list order. Blank text and no matches each
        /// show a warning and clear the current selection.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Names are lower-cased and compared with the trimmed, lower-cased search text, so
                // "term" finds "Spring Term".
                List<EducationManagementTreeViewItem> items = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Name
                                                                          .ToLower()
                                                                          .Contains(txtSearch.Text.ToLower().Trim()))
                                                                          .ToList();
                if (items.Count > 0)
                {
                    // Searching the same text again moves on to the next match. New text starts
                    // again at the first match. With three matches the order is 0, 1, 2, 0.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }
                    // The counter wraps when the number of matches has dropped since the last
                    // search.
                    if (searchCount >= items.Count)
                    {
                        searchCount = 0;
                    }
                    // The match at the current counter is selected and its ancestors are expanded.
                    SelectTheSearchItem(items[searchCount]);
                    // The text is stored trimmed, so "term " and "term" count as the same search.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(MessageType.WARNING, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                        item.IsSelected = false;
                    }
                }
            }
            else
            {
                // Blank text shows a warning and clears the current selection.
                msh.MessageBox(MessageType.WARNING, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    item.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Marks the match selected and expands its ancestors so it is visible. It then focuses the
        /// node and gives focus back to the search box, so Enter steps to the next match.
        /// </summary>
        public void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem, true);
            searchItem.Focus();
            txtSearch.Focus();
        }
        /// <summary>
        /// Climbs from item through its ancestors by ParentId lookups in the flat list and expands
        /// each one. For a match under group G under root R, the first call expands G's whole
        /// subtree, the call from G expands R one level, and the climb stops because R's parent is
        /// not in the list.
        /// </summary>
        public void SelectedItemParent(EducationManagementTreeViewItem item, bool isParent)
        {
            List<EducationManagementTreeViewItem> parentList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                              .Equals(item.AcademicYearMstData.BaseData.ParentId)).ToList();
            if (parentList.Count > 0)
            {
                // The grandparent lookup only decides whether the climb goes on past this parent.
                var grandList = eduMngtMstTreeViewItemList.Where(x => x.AcademicYearMstData.BaseData.Id
                                                              .Equals(parentList[0].AcademicYearMstData.BaseData.ParentId)).ToList();
                // Only the direct parent has its whole subtree expanded. Higher ancestors are
                // expanded one level, so the found item is shown.
                if (isParent == true && parentList[0].HasItems == true)
                {
                    parentList[0].ExpandSubtree();
                }
                else
                {
                    parentList[0].IsExpanded = true;
                }
                // The climb stops at the first ancestor whose parent is not in the list, such as a
                // root.
                if (grandList.Count > 0)
                {
                    isParent = false;
                    SelectedItemParent(parentList[0], isParent);
                }
            }
        }
    }
}
