using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using CommonGroupMasterUC = GarlaRex.Masters.CommonGroupMasterUC;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The student master's fields, constructor and the steps its other pieces call and none
    /// holds, written on the teachers master's pattern (the same education tree items).
    /// </summary>
    public partial class Student : UserControl, IMaster
    {
        private int masterTypeId;
        private StudentViewModel _viewModel;
        private List<EducationManagementTreeViewItem> EducationManagementTreeViewItemList = new List<EducationManagementTreeViewItem>();
        private List<EducationManagementTreeViewItem> _treeList = new List<EducationManagementTreeViewItem>();
        private ConfigurationHelper ch = new ConfigurationHelper();
        private TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        private TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        private MSGHelper msh = new MSGHelper();
        private MstConfigHelper mch = new MstConfigHelper();
        private Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        private List<string> admissionNosList = new List<string>();
        private string admissionNo = string.Empty;
        private long _newlyCreatedMstId;
        private bool editMode = false;
        private string searchText = string.Empty;
        private int searchCount = 0;

        public Student()
        {
            InitializeComponent();
            masterTypeId = Convert.ToInt32(MstTypeId.Students);
            _viewModel = new StudentViewModel();
            _viewModel._studentMstData.BaseData.TypeId = MasterTypeId;

            _viewModel.BranchList = lh.GetCommonMstDataList(MstTypeId.Branch);
            _viewModel.AcademicYearList = lh.GetCommonMstDataList(MstTypeId.AcademicYear);
            _viewModel.ClassList = lh.GetCommonMstDataList(MstTypeId.Class);
            _viewModel.SectionList = lh.GetCommonMstDataList(MstTypeId.SectionName);
            _viewModel.CasteList = lh.GetCommonMstDataList(MstTypeId.Cast);
            _viewModel.GenderList = lh.GetCommonMstDataList(MstTypeId.Gender);
            _viewModel.OptionalSubjectsList = lh.GetCommonMstDataList(MstTypeId.SubjecOptionalsMst);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboSection.ItemsSource = _viewModel.SectionList;
            comboCaste.ItemsSource = _viewModel.CasteList;
            comboGender.ItemsSource = _viewModel.GenderList;

            // The tree list is loaded before the group list, which is taken from it.
            EducationManagementTreeViewItemList = GetEducationManagementTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
            comboGroup.ItemsSource = _viewModel.GroupList;
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, EducationManagementTreeViewItemList);

            AssigningPropertiesDataContext();
            PreviousEducationInfoData();
            OtherActivitesInfoData();
            OptionalSubjectsData();
            ApplyCreateNewMasterData();
            this.Loaded += (sender, e) => txtName.Focus();
        }

        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._studentMstData.BaseData.GroupId = 0;
        }

        private void dgPreviousEducationInfo_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgOtherActivities_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The subject's type name: the subjects master (as the subjects screen loads it) holds
        /// each subject's SubjectTypeId under the subject's element.
        /// </summary>
        private string FillSubjectTypeBasedonSubject(long subjectId)
        {
            XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Education))));
            string result = dch.GetResultFromDataBase(SPName.usp_MstSelect.ToString(), xe, TransType.FetchAllMstList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement subject = XElement.Parse(result).Elements().FirstOrDefault(x => x.Attribute("MstId") != null && x.Attribute("MstId").Value == subjectId.ToString());
                XElement type = subject == null ? null : subject.Elements().Elements().FirstOrDefault(x => x.Attribute("SubjectTypeId") != null);
                if (type != null)
                    return lh.GetCommonMstData(type.Attribute("SubjectTypeId").Value).Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Edits the selected group (editMode) or creates a new one under the selected entry's
        /// group, through the common group window, keeping the tree and the group list in step.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            if (editMode)
            {
                EducationManagementTreeViewItem tvi = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                if (tvi != null)
                {
                    CommonMstData baseData = tvi._studentMstData.BaseData;
                    CommonGroupMasterUC uc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), baseData);
                    if (uc.win.OKClicked && uc.isSaveOrUpdate)
                    {
                        tvi.Header = uc._commonMstData.Name.Trim();
                        baseData.Name = uc._commonMstData.Name.Trim();
                        baseData.Code = uc._commonMstData.Code.Trim();
                        baseData.Description = uc._commonMstData.Description.Trim();
                        baseData.GroupId = uc._commonMstData.GroupId;
                        _viewModel.GroupList.Where(x => x.Id.Equals(baseData.Id)).ToList()[0].Name = baseData.Name;
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
                editMode = false;
            }
            else
            {
                MstType parentGroup = new MstType();
                if (masterTreeView.SelectedItem != null)
                    parentGroup = lh.GetMstTypeDataByGivenList(((EducationManagementTreeViewItem)masterTreeView.SelectedItem)._studentMstData.BaseData.Id, _viewModel.GroupList);
                CommonGroupMasterUC uc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, parentGroup, new CommonMstData());
                if (uc.win.OKClicked && uc.isSaveOrUpdate)
                {
                    EducationManagementTreeViewItem tvi = new EducationManagementTreeViewItem();
                    CommonMstData baseData = tvi._studentMstData.BaseData;
                    baseData.Id = uc._commonMstData.Id;
                    baseData.Name = uc._commonMstData.Name.Trim();
                    baseData.ParentId = uc._commonMstData.ParentId;
                    baseData.Code = uc._commonMstData.Code.Trim();
                    baseData.Description = uc._commonMstData.Description.Trim();
                    baseData.GroupId = uc._commonMstData.GroupId;
                    baseData.TypeId = uc._commonMstData.TypeId;
                    tvi.Header = baseData.Name;
                    tvi.FontWeight = FontWeights.Bold;
                    EducationManagementTreeViewItemList.Add(tvi);
                    TalleTor.Constants.LoginUserSession._LoginMstDataList.Add(baseData);
                    EducationManagementTreeViewItem parentItem = EducationManagementTreeViewItemList.FirstOrDefault(x => x._studentMstData.BaseData.Id.Equals(uc._commonMstData.Group.Id));
                    if (uc._commonMstData.Group.Id > 0 && parentItem != null)
                        parentItem.Items.Add(tvi);
                    else
                        masterTreeView.Items.Add(tvi);
                    _viewModel.GroupList.Add(new MstType { Id = baseData.Id, Name = baseData.Name });
                    comboGroup.ItemsSource = null;
                    comboGroup.ItemsSource = _viewModel.GroupList;
                }
            }
        }

        /// <summary>
        /// Selects the next entry whose name holds the search text (a repeated search moves on to
        /// the next match), opening its parent.
        /// </summary>
        public void SearchTheMaster()
        {
            string text = txtSearch.Text.Trim().ToLower();
            List<EducationManagementTreeViewItem> found = string.IsNullOrEmpty(text) ? new List<EducationManagementTreeViewItem>()
                : EducationManagementTreeViewItemList.Where(x => x._studentMstData.BaseData.Name.ToLower().Contains(text)).ToList();
            if (found.Count == 0)
            {
                msh.MessageBox(MessageType.OK, string.IsNullOrEmpty(text) ? "Enter the Text." : "No matching names were found.");
                return;
            }
            searchCount = searchText == text ? (searchCount + 1) % found.Count : 0;
            searchText = text;
            EducationManagementTreeViewItem item = found[searchCount];
            if (item.Parent is TreeViewItem)
                ((TreeViewItem)item.Parent).IsExpanded = true;
            item.IsSelected = true;
            item.Focus();
            txtSearch.Focus();
        }

        /// <summary>
        /// No template or style element of the view is connected to code.
        /// </summary>
        void IStyleConnector.Connect(int connectionId, object target)
        {
        }
    }
}
