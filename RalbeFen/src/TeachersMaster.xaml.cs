/*
 * Edits the records of one master type in a WPF screen. A tree of masters sits beside a form, and
 * the form has header panels plus five row grids for qualifications, experience, documents,
 * classes and subjects. Masters arrive from the database as XML and are parsed into tree items
 * kept in teachersMstTreeViewItemList, and the tree is rebuilt from that list by ParentId. The
 * form is bound to _viewModel._teachersMstData, and editMode decides whether a save inserts or
 * updates. Insert, update, rename, move and inactivation each send an XML request and then patch
 * the in-memory list and tree rather than reloading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.IO;
using TalleTor.Helpers;
using TalleTor.Constants;
using PrivoLia;
using GarlaRex;
using Microsoft.Win32;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Masters;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Constants = TalleTor.Constants;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TeachersMaster.xaml
    /// </summary>
    public partial class TeachersMaster : UserControl, IMaster
    {
        /// <summary>
        /// Master type sent in every fetch and save request, stamped on new records and used to
        /// pick the role's screen configuration. The parameterless constructor takes it from the
        /// teachers enum value; the int constructor takes it from the caller.
        /// </summary>
        private int masterTypeId;

        /// <summary>
        /// Holds the record the form shows. Its row collections were handed to the grids directly
        /// as ItemsSource, and its sub-objects became panel DataContexts, so code here clears,
        /// refills or overwrites them in place. Putting a new collection or sub-object on the view
        /// model would leave the grid or panel showing the old one.
        /// </summary>
        private TeachersMasterViewModel _viewModel;

        /// <summary>
        /// Every master of this type loaded at construction, inactive ones included, plus those
        /// created or reactivated since. The tree is rebuilt from this list, and lookups by id for
        /// groups, parents, renames, moves and searches all go through it. Each successful database
        /// change therefore has to be mirrored here as well as in the tree.
        /// </summary>
        private List<EducationManagementTreeViewItem> teachersMstTreeViewItemList;

        TrailVersionHelper tvh;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        /// <summary>
        /// Message boxes in this control are shown through msh.MessageBox. The overload with Yes
        /// and No texts returns a bool, and that bool gates row deletes and inactivation.
        /// </summary>
        MSGHelper msh;
        MstConfigHelper mch;

        /// <summary>
        /// Trimmed text of the previous successful search. SearchTheMaster compares the new text
        /// with it to decide whether to step to the next match or start again at the first.
        /// </summary>
        private string searchText = string.Empty;

        /// <summary>
        /// Index into the current list of matches for the remembered search text; reset to 0 when
        /// the text changes or when it would run past the last match.
        /// </summary>
        private int searchCount = 0;

        /// <summary>
        /// Required body fields collected from the role's Body configuration.
        /// ApplyingScreenConfiguration fills it by reference, and
        /// UserRequiredMultiRowMasterValidation reads it on every save. It stays empty when no
        /// configuration comes back, and then the body check receives an empty dictionary.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();

        /// <summary>
        /// Set by EditMasterProcess and cleared by saves, refreshes and new-record actions. It
        /// selects update over insert in SaveMechanism, is passed to the duplicate-name check, and
        /// chooses edit or create in GroupCreationORUpdationProcess.
        /// </summary>
        private bool editMode = false;

        /// <summary>
        /// Number of flagged subject and class rows from the latest row scan. They are only
        /// recomputed when a row edit ends in those grids, and CheckInvalidPropertiesData reads
        /// them on save, so an edit that has not been committed does not affect them.
        /// </summary>
        int subjectsErrorCount = 0;
        int classesErrorCount = 0;

        /// <summary>
        /// Builds the screen for the teachers master type. The master list is fetched first, and
        /// the group list and tree are derived from it. Bindings and grid handlers follow, and the
        /// role's screen configuration comes last, once the panels and grids hold their data.
        /// </summary>
        public TeachersMaster()
        {
            // The named controls used by every later step only exist after InitializeComponent has
            // run, so it has to come first.
            InitializeComponent();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            mch = new MstConfigHelper();

            // The enum member is converted to its int value, the form in which every request and
            // configuration lookup expects the type.
            masterTypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TeachersMst);
            _viewModel = new TeachersMasterViewModel();
            // masterTypeId is assigned first because the MasterTypeId property reads it.
            _viewModel._teachersMstData.BaseData.TypeId = MasterTypeId;
            teachersMstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            // The tree list must be loaded before GetGroupList, which filters it for groups.
            teachersMstTreeViewItemList = GetTeachersMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, teachersMstTreeViewItemList);
            AssigningPropertiesDataContext();
            TeacherQualificationInfoData();
            TeacherExperienceInfoData();
            TeacherDocumentsData();
            SubjectsData();
            ClassesInfoData();
            // Leaves the form in create-master mode, with GroupId 0 and the group marked
            // mandatory. A first save without opening a record therefore creates an ordinary
            // master.
            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration(masterTypeId);

            // Focus is given in Loaded rather than in the constructor because the name box cannot
            // take keyboard focus before the control is part of a shown visual tree.
            this.Loaded += TeachersMaster_Loaded;
        }

        /// <summary>
        /// Runs the same sequence as the parameterless constructor, but the master type comes from
        /// the caller. That value then drives the list fetch, the TypeId stamped on the record and
        /// the screen configuration that is applied.
        /// </summary>
        public TeachersMaster(int mstTypeId)
        {
            InitializeComponent();
            masterTypeId = mstTypeId;
            tvh = new TrailVersionHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            mch = new MstConfigHelper();

            _viewModel = new TeachersMasterViewModel();
            _viewModel._teachersMstData.BaseData.TypeId = MasterTypeId;
            teachersMstTreeViewItemList = new List<EducationManagementTreeViewItem>();

            teachersMstTreeViewItemList = GetTeachersMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();

            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, teachersMstTreeViewItemList);
            AssigningPropertiesDataContext();
            TeacherQualificationInfoData();
            TeacherExperienceInfoData();
            TeacherDocumentsData();
            SubjectsData();
            ClassesInfoData();
            ApplyCreateNewMasterData();
            ApplyingScreenConfiguration(masterTypeId);

            this.Loaded += TeachersMaster_Loaded;
        }

        /// <summary>
        /// Runs each time the control is loaded into a visual tree, so the name box gets focus
        /// whenever the screen is shown.
        /// </summary>
        private void TeachersMaster_Loaded(object sender, RoutedEventArgs e)
        {
            txtName.Focus();
        }

        /// <summary>
        /// Switches the form to create-master mode. GroupId 0 marks an ordinary master, and
        /// EnteredDataIsValid only accepts that with a group chosen, which the asterisk signals to
        /// the user. Called on construction, after every clear and when a new master is started.
        /// </summary>
        public void ApplyCreateNewMasterData()
        {
            lblGroupMandatory.Text = "*";
            lblMessage.Text = "Create New Master";
            _viewModel._teachersMstData.BaseData.GroupId = 0;
        }

        /// <summary>
        /// This configuration-only constructor loads no data. Tag holds, in this order, the header
        /// panels, the body grids and the tabs. Code reading Tag depends on that order.
        /// </summary>
        public TeachersMaster(bool forConfiguration)
        {
            InitializeComponent();

            // Tag receives one list holding three lists, so a reader tells the header panels, body
            // grids and tabs apart by position alone.
            List<object> FinalConfigList = new List<object>();

            List<WrapPanel> headerList = new List<WrapPanel>();
            headerList.Add(wpMaster);
            headerList.Add(wpGeneralInfo);
            headerList.Add(wpGeneralInfo1);
            headerList.Add(wpBank);
            headerList.Add(wpImage);
            headerList.Add(wpSignature);

            List<DataGrid> bodyList = new List<DataGrid>();
            bodyList.Add(dgQualification);
            bodyList.Add(dgExperience);
            bodyList.Add(dgRequiredDocumentsBody);
            bodyList.Add(dgClasses);
            bodyList.Add(dgSubjects);

            List<TabItem> tabList = TabsList();

            FinalConfigList.Add(headerList);
            FinalConfigList.Add(bodyList);
            FinalConfigList.Add(tabList);

            Tag = FinalConfigList;
        }
        /// <summary>
        /// Builds exactly the same Tag list as the single-argument configuration constructor, in
        /// the same order. Like it, it loads no data and creates no view model or helpers, so only
        /// Tag is usable on an instance built this way.
        /// </summary>
        public TeachersMaster(bool forConfiguration, int mstTypeId)
        {
            InitializeComponent();

            List<object> FinalConfigList = new List<object>();

            List<WrapPanel> headerList = new List<WrapPanel>();
            headerList.Add(wpMaster);
            headerList.Add(wpGeneralInfo);
            headerList.Add(wpGeneralInfo1);
            headerList.Add(wpBank);
            headerList.Add(wpImage);
            headerList.Add(wpSignature);

            List<DataGrid> bodyList = new List<DataGrid>();
            bodyList.Add(dgQualification);
            bodyList.Add(dgExperience);
            bodyList.Add(dgRequiredDocumentsBody);
            bodyList.Add(dgClasses);
            bodyList.Add(dgSubjects);

            List<TabItem> tabList = TabsList();

            FinalConfigList.Add(headerList);
            FinalConfigList.Add(bodyList);
            FinalConfigList.Add(tabList);

            Tag = FinalConfigList;
        }

       

        /// <summary>
        /// Returns the tabs in a fixed order. The configuration Tag and ApplyTabsConfiguration both
        /// take their tab list from here, so a new tab must be added here to be covered by either.
        /// </summary>
        private List<TabItem> TabsList()
        {
            List<TabItem> tabList = new List<TabItem>();
            tabList.Add(generalInfoTabItem);
            tabList.Add(QualificationTabItem);
            tabList.Add(ExperienceTabItem);
            tabList.Add(bankInfoTabItem);
            tabList.Add(imageTabItem);
            tabList.Add(signatureTabItem);
            tabList.Add(requiredDocumentsTabItem);
            tabList.Add(classesTabItem);
            tabList.Add(subjectsTabItem);

            return tabList;
        }

        /// <summary>
        /// applying the screen configuration
        /// </summary>
        /// <param name="masterTypeId">master type id</param>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            // The configuration is fetched per master type and per logged-in user role. With a
            // null or empty document, every field and tab keeps its XAML state.
            XElement screenConfigDoc = mch.GetScreenConfigurationData(masterTypeId, Constants.LoginUserSession._userRoleId);
            if (screenConfigDoc != null)
            {
                if (screenConfigDoc.HasElements)
                {
                    // Each child of the configuration root names one section. Header, Body and
                    // Tabs are handled in whatever order they appear, and any other element name
                    // is ignored.
                    foreach (var secItem in screenConfigDoc.Elements())
                    {
                        if (secItem.Name.ToString() == "Header")
                        {
                            // The same header field list is offered to every header panel together
                            // with the data object behind that panel. Each panel's fields are thus
                            // configured against the object it displays.
                            List<XElement> configList = secItem.Elements().ToList();

                            mch.GetMasterConfiguration(configList, _viewModel._teachersMstData, wpMaster);
                            mch.GetMasterConfiguration(configList, _viewModel._teachersMstData.TeacherGenInfo, wpGeneralInfo);
                            mch.GetMasterConfiguration(configList, _viewModel._teachersMstData.TeacherGenInfo, wpGeneralInfo1);
                            mch.GetMasterConfiguration(configList, _viewModel._teachersMstData.BankDetails, wpBank);
                            mch.GetMasterConfiguration(configList, _viewModel._teachersMstData.ImagePath, wpImage);
                            mch.GetMasterConfiguration(configList, _viewModel._teachersMstData.ImagePath, wpSignature);

                            // Counts only the header fields left visible after the role's
                            // configuration has been applied. The loop casts every child to
                            // StackPanel.
                            int wpMasterVisibleColumns = 0;
                            foreach (StackPanel item in wpMaster.Children)
                            {
                                if (item.Visibility == Visibility.Visible)
                                {
                                    wpMasterVisibleColumns++;
                                }
                            }
                            MasterScreenConfigurationAdjustmentProcess(wpMasterVisibleColumns);

                        }
                        else if (secItem.Name.ToString() == "Body")
                        {
                            // The body configuration fills userRequiredBodyDict, which the
                            // required-field check on save reads later.
                            mch.ApplyingMasterBodyConfiguration(dgQualification,null,wpCustomRunBinding, secItem,ref userRequiredBodyDict);
                            mch.ApplyingMasterBodyConfiguration(dgExperience,null, wpCustomRunBinding, secItem,ref userRequiredBodyDict);
                            mch.ApplyingMasterBodyConfiguration(dgRequiredDocumentsBody,null, wpCustomRunBinding, secItem, ref userRequiredBodyDict);
                            mch.ApplyingMasterBodyConfiguration(dgClasses, null, wpCustomRunBinding, secItem, ref userRequiredBodyDict);
                            mch.ApplyingMasterBodyConfiguration(dgSubjects, null, wpCustomRunBinding, secItem, ref userRequiredBodyDict);
                        }
                        else if (secItem.Name.ToString() == "Tabs")
                        {
                            mch.ApplyTabsConfiguration(secItem, TabsList(), propertiesTabControl);
                        }


                    }
                }
            }
        }

        /// <summary>
        /// adjusting the master panel height by the visible column count
        /// </summary>
        /// <param name="visibleColumnCount">visible column count</param>
        private void MasterScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            // 6 to 16 visible header fields get a 180 maximum height and 5 or fewer get 150. 17 or
            // more keep whatever height was set before.
            if (visibleColumnCount > 5 && visibleColumnCount < 17)
            {
                wpMaster.MaxHeight = 180;
            }
            if (visibleColumnCount < 6)
            {
                wpMaster.MaxHeight = 150;
            }
        }

        /// <summary>
        /// Fetches all masters of this type in one request and turns each reply element into a tree
        /// item. A failure in the call, in the XML parse or from a missing attribute in one element
        /// shows the message and returns the items parsed before it. A bad element therefore cuts
        /// the list short at that point rather than being skipped on its own.
        /// </summary>
        private List<EducationManagementTreeViewItem> GetTeachersMstTreeViewItemList()
        {
            List<EducationManagementTreeViewItem> assemblyTreeViewItemList = new List<EducationManagementTreeViewItem>();
            try
            {
                // Request shape: a Mst root holding one MstData element whose TypeId attribute is
                // this master type.
                XElement xEle = new XElement("Mst",
                                            new XElement("MstData",
                                                new XAttribute("TypeId", MasterTypeId)));

                string assemblyListString = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CommonMst.ToString(), xEle, LandevelEnums.TransType.Master_FetchList.ToString());

                // An empty or null reply yields an empty list. The tree loader then leaves the
                // tree untouched, and GetGroupList returns no groups.
                if (!string.IsNullOrEmpty(assemblyListString))
                {
                    // Each direct child of the reply root is one master. Its attributes and nested
                    // sections are read by GetTeachersMstTreeViewItem, in document order.
                    XElement assemblyXEle = XElement.Parse(assemblyListString);
                    foreach (XElement item in assemblyXEle.Elements())
                    {
                        EducationManagementTreeViewItem tvi = GetTeachersMstTreeViewItem(item, MasterTypeId);

                        assemblyTreeViewItemList.Add(tvi);
                    }
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
            return assemblyTreeViewItemList;
        }

        /// <summary>
        /// Maps one master element onto a new tree item. MstId, Name, ParentId, Code, Description,
        /// Inactive and GroupId are required, because reading Value of a missing attribute throws;
        /// RoleId is optional. Nested sections are recognised by element name, and an absent
        /// section leaves the item's default for that part in place.
        /// </summary>
        public EducationManagementTreeViewItem GetTeachersMstTreeViewItem(XElement mstXEle, int mstTypeId)
        {
            EducationManagementTreeViewItem studentMasterTreeViewItemList = new EducationManagementTreeViewItem();
            studentMasterTreeViewItemList._teachersMstData.BaseData.Id = Convert.ToInt64(mstXEle.Attribute("MstId").Value);
            studentMasterTreeViewItemList._teachersMstData.BaseData.Name = mstXEle.Attribute("Name").Value;
            studentMasterTreeViewItemList.Header = mstXEle.Attribute("Name").Value;
            studentMasterTreeViewItemList._teachersMstData.BaseData.TypeId = mstTypeId;
            studentMasterTreeViewItemList._teachersMstData.BaseData.ParentId = Convert.ToInt64(mstXEle.Attribute("ParentId").Value); ;
            studentMasterTreeViewItemList._teachersMstData.BaseData.Code = mstXEle.Attribute("Code").Value;
            studentMasterTreeViewItemList._teachersMstData.BaseData.Description = mstXEle.Attribute("Description").Value;
            studentMasterTreeViewItemList._teachersMstData.BaseData.Inactive = Convert.ToInt32(mstXEle.Attribute("Inactive").Value);
            studentMasterTreeViewItemList._teachersMstData.BaseData.GroupId = Convert.ToInt32(mstXEle.Attribute("GroupId").Value);
            if (mstXEle.Attribute("RoleId") != null)
                studentMasterTreeViewItemList._teachersMstData.BaseData.RoleId = Convert.ToInt32(mstXEle.Attribute("RoleId").Value);

            if (mstXEle.HasElements)
            {
                foreach (XElement item in mstXEle.Elements())
                {
                    // General info and address can sit in either of two containers. The general
                    // info element creates a fresh info object, so it must come before the address
                    // element. An address read first would be lost when that fresh object replaces
                    // the one holding it.
                    if (item.Name.ToString() == "TeachersGeneralInfo" || item.Name.ToString() == "TeachersAddress")
                    {
                        foreach (XElement childItem in item.Elements())
                        {
                            if (childItem.Name.ToString() == "TeachersGeneralInfoData")
                            {
                                studentMasterTreeViewItemList._teachersMstData.TeacherGenInfo = GetStudentGeneralInfoData(childItem);
                            }
                            else if (childItem.Name.ToString() == "TeachersAddressData")
                            {
                                // Address fields are merged into the info object already on the
                                // item, not into a new one.
                                studentMasterTreeViewItemList._teachersMstData.TeacherGenInfo = GetStudentAddressData(childItem, studentMasterTreeViewItemList._teachersMstData.TeacherGenInfo);
                            }
                        }
                    }
                    else if (item.Name.ToString() == "BankInfo")
                    {
                        foreach (XElement childItem in item.Elements())
                        {
                            if (childItem.Name.ToString() == "BankInfoData")
                            {
                                studentMasterTreeViewItemList._teachersMstData.BankDetails = GetStudentBankDetails(childItem);
                            }
                        }

                    }
                    else if (item.Name.ToString() == "TeachersQualification")
                    {
                        studentMasterTreeViewItemList._teachersMstData.TeachersQualificationDataSource = GetTeachersQualificationDataList(item);
                    }
                    else if (item.Name.ToString() == "TeachersExperience")
                    {
                        studentMasterTreeViewItemList._teachersMstData.TeachersExperienceDataSource = GetTeachersExperienceDataList(item);
                    }
                    else if (item.Name.ToString() == "RequiredDocuments")
                    {
                        studentMasterTreeViewItemList._teachersMstData.TeachersDocumentsDataSource = GetTeachersDocumentsList(item);
                    }
                    else if (item.Name.ToString() == "Photo")
                    {
                        foreach (XElement photo in item.Elements())
                        {
                            // The stored photo path is relative to the application base directory
                            // and is made absolute here. The browse handler below only accepts
                            // files inside that directory. If several Photo children exist, the
                            // last one wins.
                            studentMasterTreeViewItemList._teachersMstData.ImagePath = System.AppDomain.CurrentDomain.BaseDirectory + photo.Attribute("PhotoPath").Value;
                        }
                    }
                    else if (item.Name.ToString() == "Signature")
                    {
                        foreach (XElement photo in item.Elements())
                        {
                            studentMasterTreeViewItemList._teachersMstData.SignaturePath = System.AppDomain.CurrentDomain.BaseDirectory + photo.Attribute("SignaturePath").Value;
                        }
                    }
                    else if (item.Name.ToString() == "Classes")
                    {
                        // Class rows come from the Classes section. None of these row lists gets a
                        // trailing blank row here; EditMasterProcess appends one when the record
                        // is opened for editing.
                        studentMasterTreeViewItemList._teachersMstData.ClassesDataSource = GetPreviousEducationDataList(item);
                       
                    }
                    else if (item.Name.ToString() == "Subjects")
                    {
                        studentMasterTreeViewItemList._teachersMstData.SubjectsDataSource = GetSubjectDataList(item);
                       
                    }
                }
            }
            return studentMasterTreeViewItemList;
        }

        /// <summary>
        /// Turns each child element of the Classes section into one class row, in document order.
        /// An empty section gives an empty collection.
        /// </summary>
        public ObservableCollection<PreviousEducationInfoData> GetPreviousEducationDataList(XElement stdXEle)
        {
            ObservableCollection<PreviousEducationInfoData> prevInfoData = new ObservableCollection<PreviousEducationInfoData>();
            foreach (XElement xEle in stdXEle.Elements())
            {
                PreviousEducationInfoData studentData = new PreviousEducationInfoData();
                // The class id is read from the StateId attribute.
                studentData.Class = lh.GetCommonMstData(xEle.Attribute("StateId").Value);
                prevInfoData.Add(studentData);
            }
            return prevInfoData;
        }
        /// <summary>
        /// One subject row per child element, carrying the subject found for SubjectId and the
        /// Description text. Both attributes are required, since a missing one throws.
        /// </summary>
        public ObservableCollection<SubjectData> GetSubjectDataList(XElement dataXEle)
        {
            ObservableCollection<SubjectData> subjectDataSource = new ObservableCollection<SubjectData>();
            foreach (XElement subData in dataXEle.Elements())
            {
                SubjectData gpData = new SubjectData();
                gpData.Subject = lh.GetCommonMstData(subData.Attribute("SubjectId").Value);
                gpData.Description = subData.Attribute("Description").Value;
                subjectDataSource.Add(gpData);
            }
            return subjectDataSource;
        }

        /// <summary>
        /// Reads one general info element into a new object. The Convert calls throw on text that
        /// is not a date or a number, for example an empty Height. That exception travels back to
        /// the catch in GetTeachersMstTreeViewItemList and ends the load. DOJ is not read here; the
        /// address element supplies it.
        /// </summary>
        public StudentGeneralInfoData GetStudentGeneralInfoData(XElement stdXEle)
        {
            StudentGeneralInfoData data = new StudentGeneralInfoData();

            data.DOB = Convert.ToDateTime(stdXEle.Attribute("DOB").Value);
            data.Age = Convert.ToInt32(stdXEle.Attribute("Age").Value);
            // The gender id must exist in the session's master list; indexing [0] throws when it
            // is missing. Caste, academic year and document type are looked up the same way.
            data.Gender = Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(stdXEle.Attribute("Gender").Value))).ToList()[0];
            data.Father = stdXEle.Attribute("Father").Value;
            data.Guardian = stdXEle.Attribute("Guardian").Value;
            data.Mother = stdXEle.Attribute("Mother").Value;
            data.Profession = stdXEle.Attribute("Profession").Value;
            data.BloodGroup = stdXEle.Attribute("BloodGroup").Value;
            data.IdentityMark1 = stdXEle.Attribute("IdentityMark1").Value;
            data.IdentityMark2 = stdXEle.Attribute("IdentityMark2").Value;
            data.Document1 = stdXEle.Attribute("Document1").Value;
            data.Document2 = stdXEle.Attribute("Document2").Value;
            data.Height = Convert.ToDecimal(stdXEle.Attribute("Height").Value);
            data.Weight = Convert.ToDecimal(stdXEle.Attribute("Weight").Value);
            data.MotherTongue = stdXEle.Attribute("MotherTongue").Value;
            data.Sibblings = stdXEle.Attribute("Sibblings").Value;
            data.Nationality = stdXEle.Attribute("Nationality").Value;
            data.Caste = Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(stdXEle.Attribute("Caste").Value))).ToList()[0];
            return data;
        }

        /// <summary>
        /// Fills the address fields of the info object passed in and returns that same object, so
        /// the general info values set before stay on it.
        /// </summary>
        public StudentGeneralInfoData GetStudentAddressData(XElement stdXEle, StudentGeneralInfoData data)
        {
            // The date of joining is read from the OfficeNo attribute. It is only parsed when
            // non-empty, so an empty value keeps the default DOJ.
            if (!string.IsNullOrEmpty(stdXEle.Attribute("OfficeNo").Value))
            {
                data.DOJ = Convert.ToDateTime(stdXEle.Attribute("OfficeNo").Value);
            }
            data.Address1 = stdXEle.Attribute("Address1").Value;
            data.Address2 = stdXEle.Attribute("Address2").Value;
            data.City = stdXEle.Attribute("City").Value;
            data.PIN = stdXEle.Attribute("PIN").Value;
            data.MobileNo = stdXEle.Attribute("MobileNo").Value;
            data.Email = stdXEle.Attribute("Email").Value;
            data.Address3 = stdXEle.Attribute("Address3").Value;
            data.State = stdXEle.Attribute("State").Value;
            data.Country = stdXEle.Attribute("Country").Value;
            return data;
        }

        /// <summary>
        /// The reply's Branch attribute fills BankBranch. All four attributes are required.
        /// </summary>
        public BankDetailsData GetStudentBankDetails(XElement xele)
        {
            BankDetailsData data = new BankDetailsData();
            data.BankName = xele.Attribute("BankName").Value;
            data.AccountNo = xele.Attribute("AccountNo").Value;
            data.BankBranch = xele.Attribute("Branch").Value;
            data.IFSCCode = xele.Attribute("IFSCCode").Value;
            return data;
        }

        /// <summary>
        /// One qualification row per child element. Marks must parse as a decimal, and the academic
        /// year id has to exist in the session master list.
        /// </summary>
        public ObservableCollection<TeachersMasterQualificationData> GetTeachersQualificationDataList(XElement stdXEle)
        {
            ObservableCollection<TeachersMasterQualificationData> teachersMstQualificationDataSource = new ObservableCollection<TeachersMasterQualificationData>();
            TeachersMasterQualificationData data;
            foreach (XElement dataXEle in stdXEle.Elements())
            {
                data = new TeachersMasterQualificationData();
                data.Qualification = dataXEle.Attribute("Qualification").Value;
                data.Institute = dataXEle.Attribute("Institute").Value;
                data.University = dataXEle.Attribute("University").Value;
                data.AcademicYear = Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("AcademicYearId").Value))).ToList()[0];
                data.Marks = Convert.ToDecimal(dataXEle.Attribute("Marks").Value);
                teachersMstQualificationDataSource.Add(data);
            }
            return teachersMstQualificationDataSource;
        }

        /// <summary>
        /// One experience row per child element. Experience must parse as a decimal, so an empty
        /// value throws and stops the whole load.
        /// </summary>
        public ObservableCollection<TeachersMasterExperienceData> GetTeachersExperienceDataList(XElement stdXEle)
        {
            ObservableCollection<TeachersMasterExperienceData> studentExperienceDataSource = new ObservableCollection<TeachersMasterExperienceData>();
            foreach (XElement dataXEle in stdXEle.Elements())
            {
                TeachersMasterExperienceData data = new TeachersMasterExperienceData();
                data.WorkedAt = dataXEle.Attribute("WorkedAt").Value;
                data.Designation = dataXEle.Attribute("Designation").Value;
                data.Experience = Convert.ToDecimal(dataXEle.Attribute("Experience").Value);
                studentExperienceDataSource.Add(data);
            }
            return studentExperienceDataSource;
        }

        /// <summary>
        /// The Details attribute of each document row is stored as the row's file path, the same
        /// property btnAttach_Click writes to.
        /// </summary>
        public ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> GetTeachersDocumentsList(XElement stdXEle)
        {
            ObservableCollection<StudentAdmissionRequiredDocumentsBodyData> dataSource = new ObservableCollection<StudentAdmissionRequiredDocumentsBodyData>();
            StudentAdmissionRequiredDocumentsBodyData data;
            foreach (XElement ReqXele in stdXEle.Elements())
            {
                if (ReqXele.Name.ToString() == "RequiredDocumentsData")
                {
                    data = new StudentAdmissionRequiredDocumentsBodyData();
                    // Only RequiredDocumentsData children become rows; any other element name is
                    // ignored.
                    data.DocumentType = Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(ReqXele.Attribute("DocumentTypeId").Value))).ToList()[0];
                    data.ImagePath = ReqXele.Attribute("Details").Value;
                    dataSource.Add(data);
                }
            }
            return dataSource;
        }

        /// <summary>
        /// Builds a new list on each call. Code that changes groups later either rebuilds the list
        /// with this method or adds and removes entries itself, and then resets the combo's
        /// ItemsSource.
        /// </summary>
        private List<MstType> GetGroupList()
        {
            List<MstType> mstList = new List<MstType>();
            // Groups are the active loaded items whose GroupId is 1. The combo lists them by id
            // and name.
            List<EducationManagementTreeViewItem> mst = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.GroupId == 1 && x._teachersMstData.BaseData.Inactive == 0).ToList();
            foreach (EducationManagementTreeViewItem viewItem in mst)
            {
                MstType data = new MstType();
                data.Id = viewItem._teachersMstData.BaseData.Id;
                data.Name = viewItem._teachersMstData.BaseData.Name;
                mstList.Add(data);
            }
            return mstList;
        }
        /// <summary>
        /// Fetches the lookup lists for five master types in one request and splits the combined
        /// result by TypeId. The combos get their item lists here, and each panel and grid is
        /// pointed at its part of the bound record. This must run after GetGroupList, whose result
        /// it hands to comboGroup.
        /// </summary>
        public void AssigningPropertiesDataContext()
        {
            List<CommonMstData> commonMstList = new List<CommonMstData>();
            XElement xEle = new XElement("Mst",
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYearMst))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CasteMst))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GenderMst))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DocuTypeMst))),
                                        new XElement("MstData", new XAttribute("TypeId", Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StdClassMst))));
            commonMstList = ch.GetMastersListUsingDifferntMasterTypeIds(xEle);
            _viewModel.AcademicYearList = commonMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.AcademicYearMst))).ToList();
            _viewModel.CasteList = commonMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.CasteMst))).ToList();
            _viewModel.GenderList = commonMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GenderMst))).ToList();
            _viewModel.DocumentsList = commonMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.DocuTypeMst))).ToList();

            // These ItemsSource values are assigned directly, not bound. A later replacement of
            // one of these lists on the view model is only seen after the combo is reset, which is
            // what the code does for comboGroup.
            dgComboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboGender.ItemsSource = _viewModel.GenderList;
            comboCaste.ItemsSource = _viewModel.CasteList;
            comboGroup.ItemsSource = _viewModel.GroupList;

            // Each header panel takes a sub-object of the record as its DataContext. Replacing
            // that sub-object later would not reach the panel, which is why EditMasterProcess
            // copies field values into it instead.
            wpMaster.DataContext = _viewModel._teachersMstData;
            wpGeneralInfo.DataContext = _viewModel._teachersMstData.TeacherGenInfo;
            wpGeneralInfo1.DataContext = _viewModel._teachersMstData.TeacherGenInfo;
            wpImage.DataContext = _viewModel._teachersMstData.ImagePath;
            wpSignature.DataContext = _viewModel._teachersMstData.SignaturePath;
            wpBank.DataContext = _viewModel._teachersMstData.BankDetails;
            dgQualification.ItemsSource = _viewModel._teachersMstData.TeachersQualificationDataSource;
            dgExperience.ItemsSource = _viewModel._teachersMstData.TeachersExperienceDataSource;
            dgRequiredDocumentsBody.ItemsSource = _viewModel._teachersMstData.TeachersDocumentsDataSource;
            dgClasses.ItemsSource = _viewModel._teachersMstData.ClassesDataSource;
            dgSubjects.ItemsSource = _viewModel._teachersMstData.SubjectsDataSource;
           
        }
        /// <summary>
        /// loading mst treeview by mstlist mechanism
        /// </summary>
        /// <param name="treeView">treeview</param>
        /// <param name="mstTreeViewList">mst treeview list</param>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            // An empty or null list returns without touching the tree, so a refresh with nothing
            // loaded keeps whatever items the tree already shows.
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewList);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the list: roots first, then their descendants recursively.
        /// Each level's children are found by scanning the full list, so the cost grows with the
        /// square of the list size. An exception is shown, not rethrown, and leaves a partly built
        /// tree.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<EducationManagementTreeViewItem> mstTreeViewList)
        {
            try
            {
                // The same item objects are reattached on every rebuild, and a TreeViewItem can
                // belong to only one items collection at a time, so the root collection is emptied
                // first.
                treeView.Items.Clear();

                // Only items with ParentId 0 are roots. An inactive root is skipped together with
                // its whole subtree, because children are only attached under roots that are
                // added.
                List<EducationManagementTreeViewItem> parentItemList = mstTreeViewList.Where(x => x._teachersMstData.BaseData.ParentId.Equals(0)).ToList();
                foreach (EducationManagementTreeViewItem parentItem in parentItemList)
                {
                    //using master parent id = 0. Category item id get from the MstTreeViewItem mst.
                    if (parentItem._teachersMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);
                        // Children are all items whose ParentId equals this root's id, inactive
                        // ones included; the child method filters out the inactive ones.
                        List<EducationManagementTreeViewItem> childList = mstTreeViewList.Where(x => x._teachersMstData.BaseData.ParentId.Equals(parentItem._teachersMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }

                        // Bold marks groups (non-zero GroupId) and normal weight marks ordinary
                        // masters. The same convention is used when items are added after saving.
                        if (parentItem._teachersMstData.BaseData.GroupId == 0)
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
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
        }

        /// <summary>
        /// Attaches the active children to parentItem and recurses into each with the full list, so
        /// nesting of any depth is built. An inactive child is skipped with its whole subtree.
        /// Example: A is a root, B has ParentId A, C has ParentId B, and B is inactive; the tree
        /// shows only A.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(EducationManagementTreeViewItem parentItem, List<EducationManagementTreeViewItem> childList, List<EducationManagementTreeViewItem> list)
        {
            try
            {
                // Clearing first keeps a reload from duplicating children, since the same item
                // objects are reattached on every refresh.
                parentItem.Items.Clear();
                foreach (EducationManagementTreeViewItem item in childList)
                {
                    //get the subcategory items by parentId
                    if (item._teachersMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);
                        // Grandchildren are found by scanning the full list again for items whose
                        // ParentId equals this child's id.
                        List<EducationManagementTreeViewItem> childrensList = list.Where(x => x._teachersMstData.BaseData.ParentId.Equals(item._teachersMstData.BaseData.Id)).ToList();
                        // This tests the list being iterated, which is non-empty inside the loop,
                        // so the recursion always runs. With an empty childrensList the call just
                        // clears the item's children.
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childrensList, list);
                        }

                        // Same weight convention as for roots: bold for items with a non-zero
                        // GroupId, normal otherwise.
                        if (item._teachersMstData.BaseData.GroupId == 0)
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
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
        }

        /// <summary>
        /// Read by the requests and by the TypeId stamped on records. Setting it after construction
        /// neither refetches the list nor reapplies the screen configuration.
        /// </summary>
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// Numbers the qualification rows and grows the grid by one blank row once the last row is
        /// complete.
        /// </summary>
        private void TeacherQualificationInfoData()
        {
            dgQualification.LoadingRow += dgQualification_LoadingRow;
            dgQualification.RowEditEnding += dgQualification_RowEditEnding;
        }

        

        /// <summary>
        /// Only the last row is examined, so ending an edit on an earlier row never adds a row.
        /// </summary>
        private void dgQualification_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A new blank row is added only once the last qualification row has a qualification,
            // institute, university and an academic year with an id above zero.
            if (CanAddNewRowForTeacherQualificationInfo())
            {
                _viewModel._teachersMstData.TeachersQualificationDataSource.Add(new TeachersMasterQualificationData());
            }
        }
        private bool CanAddNewRowForTeacherQualificationInfo()
        {
            if (_viewModel._teachersMstData.TeachersQualificationDataSource.Count > 0)
            {
                // The last row is the blank entry row kept at the bottom of the grid, and it is
                // the row checked for completeness.
                TeachersMasterQualificationData data = _viewModel._teachersMstData.TeachersQualificationDataSource[_viewModel._teachersMstData.TeachersQualificationDataSource.Count - 1];
                if (!string.IsNullOrEmpty(data.Institute) && !string.IsNullOrEmpty(data.Qualification) && !string.IsNullOrEmpty(data.University))
                {
                    // An AcademicYear left null on the last row throws here.
                    if (data.AcademicYear.Id > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void dgQualification_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based row numbers set as rows load; the other grids do the same.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same pattern as the qualification grid: row numbers on load, plus a new blank row when
        /// the last row is complete.
        /// </summary>
        private void TeacherExperienceInfoData()
        {
            dgExperience.LoadingRow += dgExperience_LoadingRow;
            dgExperience.RowEditEnding += dgExperience_RowEditEnding;

        }

        /// <summary>
        /// Only the last row is checked, so committing an edit to an earlier row adds nothing.
        /// </summary>
        private void dgExperience_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForTeachersExperienceInfo())
            {
                _viewModel._teachersMstData.TeachersExperienceDataSource.Add(new TeachersMasterExperienceData());
            }
        }

        private bool CanAddNewRowForTeachersExperienceInfo()
        {
            if (_viewModel._teachersMstData.TeachersExperienceDataSource.Count > 0)
            {
                TeachersMasterExperienceData data = _viewModel._teachersMstData.TeachersExperienceDataSource[_viewModel._teachersMstData.TeachersExperienceDataSource.Count - 1];
                // Experience must be above zero, so a value of 0 years does not open a new row.
                if (!string.IsNullOrEmpty(data.WorkedAt) && !string.IsNullOrEmpty(data.Designation) && data.Experience > 0)
                {
                   
                    return true;
                }
            }
            return false;
        }

        private void dgExperience_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Subjects get duplicate and missing-value checks on row commit, a Delete key path and row
        /// numbering.
        /// </summary>
        private void SubjectsData()
        {
            dgSubjects.RowEditEnding += dgSubjects_RowEditEnding;
            dgSubjects.PreviewKeyDown += dgSubjects_PreviewKeyDown;
            dgSubjects.LoadingRow += dgSubjects_LoadingRow;
        }

        private void dgSubjects_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Delete only acts while the grid is in full-row selection; in cell mode the key reaches
        /// the grid as usual. Any other key first goes to the shared last-cell tab routine, and
        /// then the grid is put back into cell selection.
        /// </summary>
        private void dgSubjects_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgSubjects.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteOptionalSubjectsDataGridRowData();
                    
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgSubjects, e);

                //while deleting row giving Error Save the changes,goal is to get rid of it

                dgSubjects.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            }
        }

        /// <summary>
        /// Removes the row of the current cell after a Yes answer. The grid is in full-row
        /// selection for the duration. It goes back to cell selection and regains focus afterwards,
        /// whether or not a row was deleted.
        /// </summary>
        private void DeleteOptionalSubjectsDataGridRowData()
        {
            DataGridCellInfo dataGridCell = dgSubjects.CurrentCell;
            // Full-row selection is used while deleting and restored afterwards. Other keys switch
            // the grid back to cell selection in the key handler.
            dgSubjects.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._teachersMstData.SubjectsDataSource.Count > 0)
            {
                SubjectData selectedSubject = dgSubjects.CurrentCell.Item as SubjectData;
                // Nothing is removed unless the confirmation returns true.
                if (msh.MessageBox(LandevelEnums.MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    // A lone row is replaced with a blank one, so the grid never ends up with no
                    // entry row.
                    if (_viewModel._teachersMstData.SubjectsDataSource.Count == 1)
                    {
                        _viewModel._teachersMstData.SubjectsDataSource.Remove(selectedSubject);
                        _viewModel._teachersMstData.SubjectsDataSource.Add(new SubjectData());
                    }
                    else
                    {
                        _viewModel._teachersMstData.SubjectsDataSource.Remove(selectedSubject);
                        // Row headers are renumbered after removal because each header is set
                        // once, when its row loads.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgSubjects, _viewModel._teachersMstData.SubjectsDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Row Deleted Successfully");
                }
            }
            dgSubjects.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgSubjects.Focus();
        }

        /// <summary>
        /// Every row commit rescans all subject rows, so fixing one duplicate also clears the
        /// markers on the rows it clashed with.
        /// </summary>
        private void dgSubjects_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A false result means the final row holds a valid, unique subject. A fresh empty
            // SubjectData is appended so there is always a blank entry row at the bottom.
            if (!CanAddNewRowForOptionalSubjects())
            {
                _viewModel._teachersMstData.SubjectsDataSource.Add(new SubjectData());

                // The focus helper needs the event args. When e is null the blank row is still
                // added, but focus stays where it was.
                if (e != null)
                {
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dgSubjects, e);
                }
            }
        }

        /// <summary>
        /// Scans every subject row, sets each row's error marker and tooltip, and recounts
        /// subjectsErrorCount from zero. The return value is whatever the last row examined leaves
        /// in canAdd. A last row holding a unique subject with an id above zero returns false, and
        /// the caller reads that as "append a new blank row". Example: rows [A, B, A, blank] flag
        /// only the third row as a duplicate. The trailing blank has its marker cleared, so
        /// subjectsErrorCount ends at 1.
        /// </summary>
        private bool CanAddNewRowForOptionalSubjects()
        {
            subjectsErrorCount = 0;
            bool canAdd = true;
            int count = 0;
           
            
            foreach (SubjectData subjectData in _viewModel._teachersMstData.SubjectsDataSource)
            {
                // Each row's subject is compared with every row, itself included, so the filtered
                // list is never empty and a unique subject gives a count of 1. Subject must be
                // non-null on every row, the appended blank row included, because its Id is read
                // here.
                List<SubjectData> filteredList = _viewModel._teachersMstData.SubjectsDataSource.Where(x => x.Subject.Id.Equals(subjectData.Subject.Id)).ToList();

                if (subjectData.Subject.Id > 0 && filteredList.Count <= 1)
                {
                    canAdd = false;
                    subjectData.ErrorLabel = "";
                    subjectData.ToolTip = "";
                }
                else if (subjectData.Subject.Id <= 0)
                {
                    canAdd = true;
                    subjectData.ErrorLabel = "*";
                    subjectData.ToolTip = "Please Enter Subject";
                }
                else if (filteredList.Count > 1)
                {
                    // Finds this row's 1-based position among the rows that share its subject id.
                    // The first occurrence stays unflagged and every later occurrence is marked as
                    // a duplicate. Example: three rows share a subject, so positions 2 and 3 get
                    // "*".
                    int reselectedIndex = 0;
                    int index = 0;
                    foreach (SubjectData item in filteredList)
                    {
                        index++;
                        if (item == subjectData)
                        {
                            reselectedIndex = index;
                        }
                    }
                    if (reselectedIndex > 1)
                    {
                        canAdd = true;
                        subjectData.ErrorLabel = "*";
                        subjectData.ToolTip = "Same subject already exists";
                    }
                    else
                    {
                        canAdd = false;
                        subjectData.ErrorLabel = "";
                        subjectData.ToolTip = "";
                    }
                }
                else if (subjectData.Subject.Id <= 0)
                {
                    canAdd = true;
                    subjectData.ErrorLabel = "*";
                    subjectData.ToolTip = "Please Enter Subject";
                }
                else
                {
                    canAdd = true;
                }
                count++;
                // On the last row, an empty subject name has its marker cleared. This happens
                // before the error count below, so the trailing blank entry row never counts as an
                // error.
                if (count == _viewModel._teachersMstData.SubjectsDataSource.Count)
                {
                    SubjectData lastItem = _viewModel._teachersMstData.SubjectsDataSource[_viewModel._teachersMstData.SubjectsDataSource.Count - 1];
                    if (string.IsNullOrEmpty(lastItem.Subject.Name))
                    {
                        lastItem.ErrorLabel = "";
                        lastItem.ToolTip = "";
                    }
                }

                if (subjectData.ErrorLabel == "*")
                {
                    subjectsErrorCount++;
                }
            }

            return canAdd;
        }

        private bool CheckInvalidPropertiesData()
        {
            // Relies on the counters set by the last run of the subject and class row checks.
            // Subjects are reported before classes when both have errors.
            if (subjectsErrorCount <= 0 && classesErrorCount <= 0)
            {
                return true;
            }
            else if (subjectsErrorCount > 0)
            {
                msh.MessageBox(LandevelEnums.MessageType.OK, "Errors in Subjects, Please Correct the Errors");
                return false;
            }
            else if (classesErrorCount > 0)
            {
                msh.MessageBox(LandevelEnums.MessageType.OK, "Errors in Classes, Please Correct the Errors");
                return false;
            }

            return false;
        }

        
        /// <summary>
        /// Classes get the same duplicate and missing-value checks, Delete key path and row
        /// numbering as subjects.
        /// </summary>
        private void ClassesInfoData()
        {
            dgClasses.RowEditEnding += dgClasses_RowEditEnding;
            dgClasses.PreviewKeyDown += dgClasses_PreviewKeyDown;
            dgClasses.LoadingRow += dgClasses_LoadingRow;
           
            
        }

        private void dgClasses_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A false result means the last class row is a valid unique class, so a new blank row
            // is appended. Focus then moves to its first cell when event args are present.
            if (!CanAddNewRowForPreviousEducationInfo())
            {
                _viewModel._teachersMstData.ClassesDataSource.Add(new PreviousEducationInfoData());

                if (e != null)
                {
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dgClasses, e);
                }
            }
        }

        /// <summary>
        /// Same rules as the subject check, applied to classes, and it resets classesErrorCount.
        /// Here the "missing" branch tests for an id below zero. A lone row whose class id is
        /// exactly zero reaches the final else, which sets canAdd to true and leaves that row's
        /// marker as it was.
        /// </summary>
        private bool CanAddNewRowForPreviousEducationInfo()
        {
            bool canAdd = true;
            int count = 0;
            classesErrorCount = 0;
            foreach (PreviousEducationInfoData subjectData in _viewModel._teachersMstData.ClassesDataSource)
            {
                // Rows are grouped by class id exactly as the subject scan groups them by subject
                // id. Every row, blank ones included, needs a non-null Class for this lookup.
                List<PreviousEducationInfoData> filteredList = _viewModel._teachersMstData.ClassesDataSource.Where(x => x.Class.Id.Equals(subjectData.Class.Id)).ToList();

                if (subjectData.Class.Id > 0 && filteredList.Count <= 1)
                {
                    canAdd = false;
                    subjectData.ErrorLabel = "";
                    subjectData.ToolTip = "";
                }
                else if (subjectData.Class.Id < 0)
                {
                    canAdd = true;
                    subjectData.ErrorLabel = "*";
                    subjectData.ToolTip = "Please Enter Class";
                }
                else if (filteredList.Count > 1)
                {
                    int reselectedIndex = 0;
                    int index = 0;
                    foreach (PreviousEducationInfoData item in filteredList)
                    {
                        index++;
                        if (item == subjectData)
                        {
                            reselectedIndex = index;
                        }
                    }
                    if (reselectedIndex > 1)
                    {
                        canAdd = true;
                        subjectData.ErrorLabel = "*";
                        subjectData.ToolTip = "Class Already Exists";
                    }
                    else
                    {
                        canAdd = false;
                        subjectData.ErrorLabel = "";
                        subjectData.ToolTip = "";
                    }
                }
                else if (subjectData.Class.Id < 0)
                {
                    canAdd = true;
                    subjectData.ErrorLabel = "*";
                    subjectData.ToolTip = "Please Enter Class";
                }
                else
                {
                    canAdd = true;
                }
                count++;
                if (count == _viewModel._teachersMstData.ClassesDataSource.Count)
                {
                    PreviousEducationInfoData lastItem = _viewModel._teachersMstData.ClassesDataSource[_viewModel._teachersMstData.ClassesDataSource.Count - 1];
                    // The trailing row with an empty class name has its marker cleared before the
                    // count below, so the blank entry row never adds to classesErrorCount.
                    if (string.IsNullOrEmpty(lastItem.Class.Name))
                    {
                        lastItem.ErrorLabel = "";
                        lastItem.ToolTip = "";
                    }
                }

                if (subjectData.ErrorLabel == "*")
                {
                    classesErrorCount++;
                }
            }

            return canAdd;
        }

       

        private void dgClasses_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Mirrors dgSubjects_PreviewKeyDown for the class grid: Delete only in full-row selection,
        /// other keys through the tab helper followed by a return to cell selection.
        /// </summary>
        private void dgClasses_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgClasses.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeletePreEduInfoDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgClasses, e);

                //while deleting row giving Error Save the changes,goal is to get rid of it

                dgClasses.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

            }
        }

        /// <summary>
        /// Context-menu delete; unlike the Delete key it does not need the grid to be in full-row
        /// selection first.
        /// </summary>
        private void PreEduDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeletePreEduInfoDataGridRowData();
        }

        /// <summary>
        /// Same steps as the subject delete: confirm, remove the current cell's row, keep at least
        /// one blank row, renumber the headers and restore cell selection and focus.
        /// </summary>
        private void DeletePreEduInfoDataGridRowData()
        {
            DataGridCellInfo dataGridCell = dgClasses.CurrentCell;
            dgClasses.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._teachersMstData.ClassesDataSource.Count > 0)
            {
                PreviousEducationInfoData selectedSubject = dgClasses.CurrentCell.Item as PreviousEducationInfoData;
                if (msh.MessageBox(LandevelEnums.MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._teachersMstData.ClassesDataSource.Count == 1)
                    {
                        _viewModel._teachersMstData.ClassesDataSource.Remove(selectedSubject);
                        _viewModel._teachersMstData.ClassesDataSource.Add(new PreviousEducationInfoData());
                    }
                    else
                    {
                        _viewModel._teachersMstData.ClassesDataSource.Remove(selectedSubject);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgClasses, _viewModel._teachersMstData.ClassesDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Row Deleted Successfully");
                }
            }
            dgClasses.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgClasses.Focus();
        }
        /// <summary>
        /// Document rows are numbered as they load, and a new blank row is added once the last row
        /// has a document type.
        /// </summary>
        private void TeacherDocumentsData()
        {
            dgRequiredDocumentsBody.LoadingRow += dgRequiredDocumentsBody_LoadingRow;
            dgRequiredDocumentsBody.RowEditEnding += dgRequiredDocumentsBody_RowEditEnding;
        }

        /// <summary>
        /// Only the last row is checked, as in the other grids, so editing an earlier document row
        /// adds nothing.
        /// </summary>
        private void dgRequiredDocumentsBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRowForTeachersDocumentsInfo())
            {
                _viewModel._teachersMstData.TeachersDocumentsDataSource.Add(new StudentAdmissionRequiredDocumentsBodyData());
            }
        }
        
        private bool CanAddNewRowForTeachersDocumentsInfo()
        {
            if (_viewModel._teachersMstData.TeachersDocumentsDataSource.Count > 0)
            {
                StudentAdmissionRequiredDocumentsBodyData data = _viewModel._teachersMstData.TeachersDocumentsDataSource[_viewModel._teachersMstData.TeachersDocumentsDataSource.Count - 1];

                // A document row counts as filled once its document type has an id; the attached
                // file is not required.
                if (data.DocumentType.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        private void dgRequiredDocumentsBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void QualificationDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteQualificationDataGridRowData();
        }

        /// <summary>
        /// Qualification delete, with the same sequence as the other grids: a confirmed delete of
        /// the only row swaps it for an empty one, and any other delete renumbers the remaining
        /// headers.
        /// </summary>
        private void DeleteQualificationDataGridRowData()
        {
            DataGridCellInfo dataGridCell = dgQualification.CurrentCell;
            dgQualification.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._teachersMstData.TeachersQualificationDataSource.Count > 0)
            {
                TeachersMasterQualificationData selectedSubject = dgQualification.CurrentCell.Item as TeachersMasterQualificationData;
                if (msh.MessageBox(LandevelEnums.MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._teachersMstData.TeachersQualificationDataSource.Count == 1)
                    {
                        _viewModel._teachersMstData.TeachersQualificationDataSource.Remove(selectedSubject);
                        _viewModel._teachersMstData.TeachersQualificationDataSource.Add(new TeachersMasterQualificationData());
                    }
                    else
                    {
                        _viewModel._teachersMstData.TeachersQualificationDataSource.Remove(selectedSubject);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgQualification, _viewModel._teachersMstData.TeachersQualificationDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Row Deleted Successfully");
                }
            }
            dgQualification.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgQualification.Focus();

        }

        private void ExperienceDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteExperienceGridRowData();
        }

        /// <summary>
        /// Experience delete: confirm, remove the current cell's row, keep one blank row, renumber
        /// the headers and return to cell selection with focus on the grid.
        /// </summary>
        private void DeleteExperienceGridRowData()
        {
            DataGridCellInfo dataGridCell = dgExperience.CurrentCell;
            dgExperience.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._teachersMstData.TeachersExperienceDataSource.Count > 0)
            {
                TeachersMasterExperienceData selectedSubject = dgExperience.CurrentCell.Item as TeachersMasterExperienceData;
                if (msh.MessageBox(LandevelEnums.MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._teachersMstData.TeachersExperienceDataSource.Count == 1)
                    {
                        _viewModel._teachersMstData.TeachersExperienceDataSource.Remove(selectedSubject);
                        _viewModel._teachersMstData.TeachersExperienceDataSource.Add(new TeachersMasterExperienceData());
                    }
                    else
                    {
                        _viewModel._teachersMstData.TeachersExperienceDataSource.Remove(selectedSubject);
  
                         DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgExperience, _viewModel._teachersMstData.TeachersExperienceDataSource.Count);

                    }
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Row Deleted Successfully");
                }
            }
            dgExperience.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgExperience.Focus();
        }

        /// <summary>
        /// Public save entry. The result is whatever SaveMechanism returns, and a subclass may
        /// override that method.
        /// </summary>
        public int SaveMaster()
        {
            return SaveMechanism();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure. The order is name,
        /// group and duplicate name; role-required header fields, then body fields; the subject and
        /// class error counters; then class and subject ids on every row but the last. Only when
        /// all pass is the record inserted or updated.
        /// </summary>
        public virtual int SaveMechanism()
        {
            if (EnteredDataIsValid())
            {
                if (UserRequiredMasterValidation())
                {
                    
                    if (CheckInvalidPropertiesData())
                    {
                        if (ValidateClassesData() && ValidateSubjectsData())
                        {
                            // editMode is cleared before the update runs. A failed update
                            // therefore leaves the screen in create mode for the next save.
                            if (!editMode)
                            {
                                SaveProcessForTheNewlyCreatedMst();
                            }
                            else
                            {
                                editMode = false;
                                UpdateProcessForTheEditedMst();
                            }
                        }
                    }

                }
            }
            // Returns 1 whether or not anything was saved; the outcome is reported to the user
            // through message boxes only.
            return 1;
        }

        /// <summary>
        /// Hands each header panel to the configuration helper's required-field check in turn. The
        /// first panel that fails stops the check and the method returns false.
        /// </summary>
        private bool UserRequiredSingleRowMasterValidation()
        {
            List<Object> headerObjectList = new List<Object>();
            headerObjectList.Add(wpMaster);
            headerObjectList.Add(wpGeneralInfo);
            headerObjectList.Add(wpGeneralInfo1);
            headerObjectList.Add(wpBank);
            headerObjectList.Add(wpImage);
            headerObjectList.Add(wpSignature);

            foreach (Object sp in headerObjectList)
            {
                if (!mch.DoUserRequiredHeaderValidation(sp))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Header fields are checked before body rows, and both must pass for the save to go on.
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

      

        private bool UserRequiredMultiRowMasterValidation()
        {
            // All five grids are checked in order, and the first one missing a required field
            // stops the chain.
            if (mch.DoUserRequiredBodyValidationMst(_viewModel._teachersMstData.TeachersQualificationDataSource, userRequiredBodyDict)
                                                        && mch.DoUserRequiredBodyValidationMst(_viewModel._teachersMstData.TeachersExperienceDataSource, userRequiredBodyDict)
                                                        && mch.DoUserRequiredBodyValidationMst(_viewModel._teachersMstData.TeachersDocumentsDataSource, userRequiredBodyDict)
                                                        && mch.DoUserRequiredBodyValidationMst(_viewModel._teachersMstData.ClassesDataSource, userRequiredBodyDict)
                                                        && mch.DoUserRequiredBodyValidationMst(_viewModel._teachersMstData.SubjectsDataSource, userRequiredBodyDict))
            {
                return true;
            }
            else
            {
                // One message covers all five grids and does not say which grid failed.
                msh.MessageBox(LandevelEnums.MessageType.OK, "Please enter the required fields in Body.");
                return false;
            }
        }

        /// <summary>
        /// Checks the name, the group rule and the duplicate name for the form's record. It returns
        /// true only from the two branches that find no duplicate. Every other path, including an
        /// exception, ends in false.
        /// </summary>
        private bool EnteredDataIsValid()
        {
            try
            {
                // A null name throws on Trim. The catch below shows the message and returns false.
                if (!string.IsNullOrEmpty(_viewModel._teachersMstData.BaseData.Name.Trim()))
                {
                    // GroupId 0 is an ordinary master and must have a group selected. GroupId 1 is
                    // a group and needs no parent. Any other value falls through and the save is
                    // refused.
                    if (_viewModel._teachersMstData.BaseData.GroupId == 0)
                    {
                        if (_viewModel._teachersMstData.GroupData.Id > 0)
                        {
                            // A duplicate name puts focus back on the name box and refuses the
                            // save.
                            if (MasterExists())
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
                            msh.MessageBox(LandevelEnums.MessageType.OK, "Select Group");
                            comboGroup.Focus();
                            return false;
                        }

                    }
                    else if (_viewModel._teachersMstData.BaseData.GroupId == 1)
                    {
                        if (MasterExists())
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
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Name Should not be Empty.");
                    txtName.Focus();
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }

            return false;
        }

        private bool MasterExists()
        {
            MstHelper mh = new MstHelper();
            // Passes edit mode and the record's id along with the name and type to the duplicate
            // check.
            return mh.DuplicateMasterExists(_viewModel._teachersMstData.BaseData.Name, _viewModel._teachersMstData.BaseData.TypeId, editMode, _viewModel._teachersMstData.BaseData.Id);
        }

        /// <summary>
        /// Inserts the form's record as a new master. When the database replies with a positive id,
        /// it adds a matching item to the in-memory list and the tree. The item takes the trimmed
        /// name, code and description, so Code and Description must be non-null here.
        /// </summary>
        protected virtual void SaveProcessForTheNewlyCreatedMst()
        {
            long masterParentId = Convert.ToInt64(0);

            // With a group chosen, the new master is filed under that group. Without one, ParentId
            // stays 0 and the master becomes a root item.
            if (_viewModel._teachersMstData.GroupData.Id > 0)
            {
                masterParentId = _viewModel._teachersMstData.GroupData.Id;
            }

            // BaseData.Id, TypeId and ParentId are set before the XML is built, so the request
            // carries all three.
            _viewModel._teachersMstData.BaseData.Id = ch.GetMasterId();
            _viewModel._teachersMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._teachersMstData.BaseData.ParentId = masterParentId;

            // The view model's check on the general info decides both whether that info is built
            // into the request XML and whether the tree item receives it.
            bool stdInfoDataIsValid = _viewModel.EnteredStudentDataIsValid();

            XElement xEle = _viewModel.TeachersMstXElementData(stdInfoDataIsValid);

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CommonMst.ToString(), xEle, LandevelEnums.TransType.Diamond_MstInsert.ToString());
            Int64 affectedRow;
            // The result is read as a row id. A value above zero is the new master id. Zero
            // triggers a fetch of the id. Anything unparsable or negative is reported as invalid
            // input.
            bool parseResult = Int64.TryParse(result, out affectedRow);
            if (parseResult && affectedRow > 0)
            {
                // The tree item is built from the form's values rather than fetched again, so it
                // reflects what was sent and not necessarily what the database stored.
                EducationManagementTreeViewItem studentMstTreeItem = new EducationManagementTreeViewItem();
                studentMstTreeItem._teachersMstData.BaseData.Id = affectedRow;
                studentMstTreeItem._teachersMstData.BaseData.Name = _viewModel._teachersMstData.BaseData.Name.Trim();
                studentMstTreeItem.Header = _viewModel._teachersMstData.BaseData.Name.Trim();
                studentMstTreeItem._teachersMstData.BaseData.TypeId = _viewModel._teachersMstData.BaseData.TypeId;
                studentMstTreeItem._teachersMstData.BaseData.ParentId = _viewModel._teachersMstData.BaseData.ParentId;
                studentMstTreeItem._teachersMstData.BaseData.Code = _viewModel._teachersMstData.BaseData.Code.Trim();
                studentMstTreeItem._teachersMstData.BaseData.Description = _viewModel._teachersMstData.BaseData.Description.Trim();
                studentMstTreeItem._teachersMstData.BaseData.GroupId = _viewModel._teachersMstData.BaseData.GroupId;
                studentMstTreeItem._teachersMstData.BaseData.RoleId = _viewModel._teachersMstData.BaseData.RoleId;
                studentMstTreeItem._teachersMstData.ImagePath = _viewModel._teachersMstData.ImagePath;
                studentMstTreeItem._teachersMstData.SignaturePath = _viewModel._teachersMstData.SignaturePath;
                if (stdInfoDataIsValid)
                {
                    studentMstTreeItem._teachersMstData.TeacherGenInfo = _viewModel.GetStudentGeneralInfoAndAddressData();
                }
                // Bank details are copied onto the item without any validity check, whereas the
                // update path swaps them for an empty object when the view model rejects them.
                studentMstTreeItem._teachersMstData.BankDetails = _viewModel.GetBankDetailsData();
                if (_viewModel._teachersMstData.TeachersQualificationDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (TeachersMasterQualificationData item in _viewModel._teachersMstData.TeachersQualificationDataSource)
                    {
                        count++;
                        // Copies every row except the last, because the last row is always the
                        // blank entry row the grids keep. Example: 3 rows in the grid, so 2 are
                        // copied to the tree item.
                        if (count < _viewModel._teachersMstData.TeachersQualificationDataSource.Count)
                        {
                            // Rows are added by reference, so the tree item shares these row
                            // objects with the form's collections. EditMasterProcess copies them
                            // into new objects when the record is opened again.
                            studentMstTreeItem._teachersMstData.TeachersQualificationDataSource.Add(item);
                        }
                    }
                }
                if (_viewModel._teachersMstData.TeachersExperienceDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (TeachersMasterExperienceData item in _viewModel._teachersMstData.TeachersExperienceDataSource)
                    {
                        count++;
                        if (count < _viewModel._teachersMstData.TeachersExperienceDataSource.Count)
                        {
                            studentMstTreeItem._teachersMstData.TeachersExperienceDataSource.Add(item);
                        }
                    }
                }
                if (_viewModel._teachersMstData.SubjectsDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (SubjectData item in _viewModel._teachersMstData.SubjectsDataSource)
                    {
                        count++;
                        if (count < _viewModel._teachersMstData.SubjectsDataSource.Count)
                        {
                            studentMstTreeItem._teachersMstData.SubjectsDataSource.Add(item);
                        }
                    }
                }
                if (_viewModel._teachersMstData.ClassesDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (PreviousEducationInfoData item in _viewModel._teachersMstData.ClassesDataSource)
                    {
                        count++;
                        if (count < _viewModel._teachersMstData.ClassesDataSource.Count)
                        {
                            studentMstTreeItem._teachersMstData.ClassesDataSource.Add(item);
                        }
                    }
                }
                if (_viewModel._teachersMstData.TeachersDocumentsDataSource.Count > 0)
                {
                    int count = 0;
                    foreach (StudentAdmissionRequiredDocumentsBodyData item in _viewModel._teachersMstData.TeachersDocumentsDataSource)
                    {
                        count++;
                        if (count < _viewModel._teachersMstData.TeachersDocumentsDataSource.Count)
                        {
                            studentMstTreeItem._teachersMstData.TeachersDocumentsDataSource.Add(item);
                        }
                    }
                }
                // The item joins the master list before any lookup, so searches, moves and the
                // group lookup below can see it at once.
                teachersMstTreeViewItemList.Add(studentMstTreeItem);

                if (_viewModel._teachersMstData.GroupData.Id > 0)
                {
                    // The chosen group must already be in teachersMstTreeViewItemList; indexing
                    // [0] throws when it is not.
                    EducationManagementTreeViewItem group = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(_viewModel._teachersMstData.GroupData.Id)).ToList()[0];
                    group.Items.Add(studentMstTreeItem);
                    // A new group must also go into GroupList. That way it appears in the group
                    // combo and later masters can be filed under it.
                    if (studentMstTreeItem._teachersMstData.BaseData.GroupId == 1)
                    {
                        studentMstTreeItem.FontWeight = FontWeights.Bold;
                        MstType groupData = new MstType();
                        groupData.Id = affectedRow;
                        groupData.Name = studentMstTreeItem._teachersMstData.BaseData.Name;
                        _viewModel.GroupList.Add(groupData);
                        // GroupList is a plain List, so the combo is detached and reattached to
                        // make it show the changed contents. The same pattern is used wherever
                        // GroupList changes.
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    else
                    {
                        studentMstTreeItem.FontWeight = FontWeights.Normal;
                    }
                }
                else
                {
                    studentMstTreeItem.FontWeight = FontWeights.Normal;
                    // Without a group, the new master is added as a root at the end of the tree.
                    masterTreeView.Items.Add(studentMstTreeItem);
                }

                msh.MessageBox(LandevelEnums.MessageType.OK, "Master Created Successfully.");
                // The item is deselected before the form returns to create mode, so no tree item
                // stays selected after the save.
                studentMstTreeItem.IsSelected = false;
                ClearAllControls();
            }
            else if (parseResult && affectedRow == 0)
            {
                // Each returned element overwrites affectedRow, so the last MstId in the reply
                // wins. Nothing is added to the tree on this path.
                string message = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Master.ToString(), xEle, LandevelEnums.TransType.Master_FetchIdAfterInsert.ToString());
                if (!string.IsNullOrEmpty(message))
                {
                    XElement msgXEle = XElement.Parse(message);
                    foreach (XElement item in msgXEle.Elements())
                    {
                        affectedRow = Convert.ToInt32(item.Attribute("MstId").Value);
                    }
                }

            }
            else
            {
                // An unparsable or negative reply leaves the tree and the list unchanged.
                msh.MessageBox(LandevelEnums.MessageType.OK, "Enter Data Is Invalid.");
                txtName.Focus();
            }

        }

        /// <summary>
        /// Saves the edited record. On an empty reply it rewrites the matching tree item in place:
        /// its values, its rows, and its position when the parent changed. The item is found by id
        /// in the master list; if it is absent, indexing [0] throws and the catch shows the
        /// message.
        /// </summary>
        private void UpdateProcessForTheEditedMst()
        {
            try
            {
                EducationManagementTreeViewItem TreeItem = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(_viewModel._teachersMstData.BaseData.Id)).ToList()[0];
                // Groups (GroupId 1) keep their existing parent; ordinary masters take the group
                // chosen in the combo as their parent.
                if (TreeItem._teachersMstData.BaseData.GroupId != 1)
                {
                    // For an ordinary master the chosen group becomes its parent, so changing the
                    // group in the combo before saving moves the master.
                    _viewModel._teachersMstData.BaseData.ParentId = _viewModel._teachersMstData.GroupData.Id;
                }
                else
                {
                    _viewModel._teachersMstData.BaseData.ParentId = TreeItem._teachersMstData.BaseData.ParentId;
                }
               
                bool stdInfoDataIsValid = _viewModel.EnteredStudentDataIsValid();
                // Bank validity only affects what the tree item keeps, because the request builder
                // receives only the general info result.
                bool bankInfoDataIsValid = _viewModel.EnteredBanktDataIsValid();

                XElement xEle = _viewModel.TeachersMstXElementData(stdInfoDataIsValid);

                string updatedResultStatus = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.CommonMst.ToString(), xEle, LandevelEnums.TransType.Diamond_MstUpdate.ToString());
                // An empty reply means the update succeeded. Any text leaves the tree untouched
                // and only returns focus to the name box.
                if (string.IsNullOrEmpty(updatedResultStatus))
                {
                    TreeItem.Header = _viewModel._teachersMstData.BaseData.Name.Trim();
                    TreeItem._teachersMstData.BaseData.Name = _viewModel._teachersMstData.BaseData.Name.Trim();
                    TreeItem._teachersMstData.BaseData.Code = _viewModel._teachersMstData.BaseData.Code.Trim();
                    TreeItem._teachersMstData.BaseData.Description = _viewModel._teachersMstData.BaseData.Description.Trim();
                    TreeItem._teachersMstData.BaseData.GroupId = _viewModel._teachersMstData.BaseData.GroupId;
                    TreeItem._teachersMstData.BaseData.RoleId = _viewModel._teachersMstData.BaseData.RoleId;
                    TreeItem._teachersMstData.ImagePath = _viewModel._teachersMstData.ImagePath;
                    TreeItem._teachersMstData.SignaturePath = _viewModel._teachersMstData.SignaturePath;
                    // The tree item's row collections are emptied and then refilled from the
                    // edited rows below, minus the trailing blank row.
                    TreeItem._teachersMstData.TeachersDocumentsDataSource.Clear();
                    TreeItem._teachersMstData.TeachersExperienceDataSource.Clear();
                    TreeItem._teachersMstData.TeachersQualificationDataSource.Clear();
                    TreeItem._teachersMstData.ClassesDataSource.Clear();
                    TreeItem._teachersMstData.SubjectsDataSource.Clear();
                    // TreeItem still holds the old ParentId at this point; it is only overwritten
                    // further down. That ordering is what lets this comparison detect a move.
                    if (TreeItem._teachersMstData.BaseData.ParentId != _viewModel._teachersMstData.BaseData.ParentId)
                    {
                        // Removes the item from its old parent's children, or from the tree root
                        // when the old parent is not in the list.
                        List<EducationManagementTreeViewItem> parentItem = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(TreeItem._teachersMstData.BaseData.ParentId)).ToList();
                        if (parentItem.Count > 0)
                        {
                            // The old parent's node is found through the list by the item's old
                            // ParentId.
                            parentItem[0].Items.Remove(TreeItem);
                        }
                        else
                        {
                            masterTreeView.Items.Remove(TreeItem);
                        }
                        List<EducationManagementTreeViewItem> newParentItem = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(_viewModel._teachersMstData.BaseData.ParentId)).ToList();
                        // The new parent is looked up by the ParentId computed at the start of
                        // this method.
                        if (newParentItem.Count > 0)
                        {
                            newParentItem[0].Items.Add(TreeItem);
                        }
                        else
                        {
                            // When the new parent is not in the list, the item goes back to the
                            // root only if its BaseData.Group id is 0.
                            if (_viewModel._teachersMstData.BaseData.Group.Id == 0)
                            {
                                masterTreeView.Items.Add(TreeItem);
                            }
                        }
                    }
                    if(TreeItem._teachersMstData.BaseData.GroupId != 1)
                    {
                        TreeItem._teachersMstData.BaseData.ParentId = _viewModel._teachersMstData.GroupData.Id;
                    }
                   
                    // Rows are refilled from the form, skipping the trailing blank row as the
                    // insert path does, and are shared by reference with the form's collections.
                    if (_viewModel._teachersMstData.TeachersQualificationDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (TeachersMasterQualificationData item in _viewModel._teachersMstData.TeachersQualificationDataSource)
                        {
                            count++;
                            if (count < _viewModel._teachersMstData.TeachersQualificationDataSource.Count)
                            {
                                TreeItem._teachersMstData.TeachersQualificationDataSource.Add(item);
                            }
                        }
                    }
                    if (_viewModel._teachersMstData.ClassesDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (PreviousEducationInfoData item in _viewModel._teachersMstData.ClassesDataSource)
                        {
                            count++;
                            if (count < _viewModel._teachersMstData.ClassesDataSource.Count)
                            {
                                TreeItem._teachersMstData.ClassesDataSource.Add(item);
                            }
                        }
                    }
                    if (_viewModel._teachersMstData.SubjectsDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (SubjectData item in _viewModel._teachersMstData.SubjectsDataSource)
                        {
                            count++;
                            if (count < _viewModel._teachersMstData.SubjectsDataSource.Count)
                            {
                                TreeItem._teachersMstData.SubjectsDataSource.Add(item);
                            }
                        }
                    }
                    if (_viewModel._teachersMstData.TeachersExperienceDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (TeachersMasterExperienceData item in _viewModel._teachersMstData.TeachersExperienceDataSource)
                        {
                            count++;
                            if (count < _viewModel._teachersMstData.TeachersExperienceDataSource.Count)
                            {
                                TreeItem._teachersMstData.TeachersExperienceDataSource.Add(item);
                            }
                        }
                    }
                    if (_viewModel._teachersMstData.TeachersDocumentsDataSource.Count > 0)
                    {
                        int count = 0;
                        foreach (StudentAdmissionRequiredDocumentsBodyData item in _viewModel._teachersMstData.TeachersDocumentsDataSource)
                        {
                            count++;
                            if (count < _viewModel._teachersMstData.TeachersDocumentsDataSource.Count)
                            {
                                TreeItem._teachersMstData.TeachersDocumentsDataSource.Add(item);
                            }
                        }
                    }

                    // When the general info fails the view model's check, the tree item gets an
                    // empty info object rather than the partially entered values. Bank details
                    // follow the same rule.
                    if (stdInfoDataIsValid)
                    {
                        TreeItem._teachersMstData.TeacherGenInfo = _viewModel.GetStudentGeneralInfoAndAddressData();
                    }
                    else
                    {
                        TreeItem._teachersMstData.TeacherGenInfo = new StudentGeneralInfoData();
                    }
                    if (bankInfoDataIsValid)
                    {
                        TreeItem._teachersMstData.BankDetails = _viewModel.GetBankDetailsData();
                    }
                    else
                    {
                        TreeItem._teachersMstData.BankDetails = new BankDetailsData();
                    }
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Master Updated Successfully.");
                    editMode = false;
                    TreeItem.IsSelected = false;
                    ClearAllControls();
                }
                else
                {
                    txtName.Focus();
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
        }

        /// <summary>
        /// Blocks the save when any subject row before the last has id 0. Duplicates are not
        /// checked here; they are caught through subjectsErrorCount. Example: rows [a set subject,
        /// an unset subject, blank] stop at the second row with "Invalid Subjects".
        /// </summary>
        private bool ValidateSubjectsData()
        {
            if (_viewModel._teachersMstData.SubjectsDataSource.Count > 1)
            {
                int count = 0;
                foreach (SubjectData item in _viewModel._teachersMstData.SubjectsDataSource)
                {
                    count++;
                    // The last row is skipped because it is the blank entry row; an id of 0 in any
                    // earlier row blocks the save. A grid with only one row is always accepted.
                    if (count != _viewModel._teachersMstData.SubjectsDataSource.Count)
                    {
                        if (item.Subject.Id == 0)
                        {
                            msh.MessageBox(LandevelEnums.MessageType.OK, "Invalid Subjects");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Class counterpart of ValidateSubjectsData: an unset class id on any row before the
        /// trailing blank row blocks the save.
        /// </summary>
        private bool ValidateClassesData()
        {
            if (_viewModel._teachersMstData.ClassesDataSource.Count > 1)
            {
                int count = 0;
                foreach (PreviousEducationInfoData item in _viewModel._teachersMstData.ClassesDataSource)
                {
                    count++;
                    // Same rule as for subjects: only rows before the trailing blank row must
                    // carry a class id.
                    if (count != _viewModel._teachersMstData.ClassesDataSource.Count)
                    {
                        if (item.Class.Id == 0)
                        {
                            msh.MessageBox(LandevelEnums.MessageType.OK, "Invalid Class");
                            return false;
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Public entry for listing inactive masters and reactivating those the user picks.
        /// </summary>
        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Clears the form, fetches this type's inactive masters and shows them in a modal window.
        /// The chosen masters are reactivated in the database. Only on an empty reply are their
        /// in-memory flags reset and the tree and group combo rebuilt.
        /// </summary>
        private void ShowInactiveMastersProcess()
        {
            try
            {

                RefreshProcess();
                XElement xEle = new XElement("Mst",
                                            new XElement("MstData",
                                                        new XAttribute("TypeId", MasterTypeId)));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Master.ToString(), xEle, LandevelEnums.TransType.GetInactiveMastersList.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    // The window receives the raw reply and the type id. The user's choice comes
                    // back through its inactiveClicked flag and its item list.
                    ShowInactiveMastersWindow win = new ShowInactiveMastersWindow(resultXEle, MasterTypeId);
                    win.cwin.ShowDialog();

                    // inactiveClicked means the user chose masters to reactivate. Closing with OK
                    // but without that choice reopens the window by calling this method again.
                    if (win.inactiveClicked)
                    {
                        List<BaseMstTreeViewItem> inactiveMasterList = win.BaseMstTreeViewItemList;
                        if (inactiveMasterList != null && inactiveMasterList.Count > 0)
                        {
                            MstTreeHelper mh = new MstTreeHelper();
                            XElement mstsXEle = mh.GetXElementByBaseMstTreeViewItemList(inactiveMasterList);

                            string eqpResult = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Master.ToString(), mstsXEle, LandevelEnums.TransType.ShowInactiveMastersListForInactiveTrueMst.ToString());

                            if (string.IsNullOrEmpty(eqpResult))
                            {
                                foreach (BaseMstTreeViewItem item in inactiveMasterList)
                                {
                                    // Each reactivated master must be in the loaded list, because
                                    // indexing [0] throws otherwise and the catch then shows the
                                    // message.
                                    List<EducationManagementTreeViewItem> updateMst = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(item.BaseData.Id)).ToList();
                                    // Only the in-memory flag is reset here, followed by a full
                                    // tree reload so that reactivated items and their subtrees
                                    // reappear.
                                    updateMst[0]._teachersMstData.BaseData.Inactive = 0;
                                }
                                // Reactivated groups return to GroupList as well, because
                                // GetGroupList keeps only items whose Inactive is 0.
                                LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, teachersMstTreeViewItemList);
                                _viewModel.GroupList = GetGroupList();
                                comboGroup.ItemsSource = null;
                                comboGroup.ItemsSource = _viewModel.GroupList;
                            }
                        }

                    }
                    else
                    {
                        if (win.cwin.OKClicked)
                        {
                            ShowInactiveMasters();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.OK, "There is no Inactive Masters");
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
        }

        /// <summary>
        /// Editing from the context menu and editing by double-click share one path.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }

        /// <summary>
        /// Loads the selected ordinary master into the form in edit mode, or opens the group dialog
        /// when a group is selected. Nothing happens without a selection. An error during the copy
        /// is shown and leaves editMode set.
        /// </summary>
        private void EditMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                try
                {
                    // The form is cleared before editMode is set, so no values from the previous
                    // record remain.
                    ClearAndFocus();
                    editMode = true;

                    // The error counters are reset because the copied rows have not been checked
                    // yet. Without this, a leftover count from an earlier record would block the
                    // save.
                    subjectsErrorCount = 0;
                    classesErrorCount = 0;

                    EducationManagementTreeViewItem selectedItem = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                    // Only ordinary masters (GroupId 0) are loaded into the form; groups are
                    // edited through the group dialog instead.
                    if (selectedItem._teachersMstData.BaseData.GroupId == 0)
                    {
                        lblGroupMandatory.Text = "*";
                        comboGroup.IsEnabled = true;
                        lblMessage.Text = "Edit Master";

                        Int64 editedMstId = selectedItem._teachersMstData.BaseData.Id;
                        // ParentId is not copied; UpdateProcessForTheEditedMst works it out again
                        // from the group combo when the record is saved.
                        _viewModel._teachersMstData.BaseData.Id = selectedItem._teachersMstData.BaseData.Id;
                        _viewModel._teachersMstData.BaseData.TypeId = selectedItem._teachersMstData.BaseData.TypeId;
                        _viewModel._teachersMstData.BaseData.Name = selectedItem._teachersMstData.BaseData.Name;
                        _viewModel._teachersMstData.BaseData.Code = selectedItem._teachersMstData.BaseData.Code;
                        _viewModel._teachersMstData.BaseData.Description = selectedItem._teachersMstData.BaseData.Description;
                        // GroupData is not assigned in this method. The update takes the new
                        // parent from GroupData.Id, so the group shown in the combo at save time
                        // decides where the master ends up.
                        _viewModel._teachersMstData.BaseData.GroupId = selectedItem._teachersMstData.BaseData.GroupId;

                        // An empty or missing image file clears the photo and its path instead of
                        // failing; the signature below follows the same rule.
                        if (!string.IsNullOrEmpty(selectedItem._teachersMstData.ImagePath))
                        {
                            _viewModel._teachersMstData.ImagePath = selectedItem._teachersMstData.ImagePath;
                            if (File.Exists(_viewModel._teachersMstData.ImagePath))
                            {
                                // new Uri needs an absolute path. That holds here, since loaded
                                // paths are prefixed with the base directory and picked ones are
                                // full file names.
                                BitmapImage logo = new BitmapImage(new Uri(_viewModel._teachersMstData.ImagePath));
                                imgPhoto.Source = logo;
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
                        if (!string.IsNullOrEmpty(selectedItem._teachersMstData.SignaturePath))
                        {
                            _viewModel._teachersMstData.SignaturePath = selectedItem._teachersMstData.SignaturePath;
                            if (File.Exists(_viewModel._teachersMstData.SignaturePath))
                            {
                                BitmapImage logo = new BitmapImage(new Uri(_viewModel._teachersMstData.SignaturePath));
                                signaturePhoto.Source = logo;
                            }
                            else
                            {
                                ClearSignature();
                            }
                        }
                        else
                        {
                            ClearSignature();
                        }
                        
                        // The form's collections are emptied and refilled rather than replaced,
                        // because the grids hold these exact collection objects.
                        _viewModel._teachersMstData.TeachersQualificationDataSource.Clear();
                        _viewModel._teachersMstData.TeachersExperienceDataSource.Clear();
                        _viewModel._teachersMstData.TeachersDocumentsDataSource.Clear();
                        _viewModel._teachersMstData.ClassesDataSource.Clear();
                        _viewModel._teachersMstData.SubjectsDataSource.Clear();
                        if(selectedItem._teachersMstData.ClassesDataSource.Count >0)
                        {
                            foreach(PreviousEducationInfoData classData in selectedItem._teachersMstData.ClassesDataSource)
                            {
                                // Rows are copied into new objects so grid edits do not change the
                                // tree item until an update succeeds.
                                PreviousEducationInfoData data = new PreviousEducationInfoData();
                                data.Class = classData.Class;
                                _viewModel._teachersMstData.ClassesDataSource.Add(data);
                            }
                            // A blank row is appended after the copied rows, and also when there
                            // were none, so each grid always ends with an empty entry row.
                            _viewModel._teachersMstData.ClassesDataSource.Add(new PreviousEducationInfoData());
                        }
                        else
                        {
                            _viewModel._teachersMstData.ClassesDataSource.Add(new PreviousEducationInfoData());
                        }
                        if (selectedItem._teachersMstData.SubjectsDataSource.Count > 0)
                        {
                            foreach(SubjectData subjectData in selectedItem._teachersMstData.SubjectsDataSource)
                            {
                                SubjectData data = new SubjectData();
                                data.Subject = subjectData.Subject;
                                data.Description = subjectData.Description;
                                _viewModel._teachersMstData.SubjectsDataSource.Add(data);
                            }
                            
                            _viewModel._teachersMstData.SubjectsDataSource.Add(new SubjectData());
                        }
                        else
                        {
                            _viewModel._teachersMstData.SubjectsDataSource.Add(new SubjectData());
                        }
                        if (selectedItem._teachersMstData.TeachersQualificationDataSource.Count > 0)
                        {
                            foreach(TeachersMasterQualificationData qualificationInfoData in selectedItem._teachersMstData.TeachersQualificationDataSource)
                            {
                                TeachersMasterQualificationData data = new TeachersMasterQualificationData();
                                data.AcademicYear = qualificationInfoData.AcademicYear;
                                data.University = qualificationInfoData.University;
                                data.Qualification = qualificationInfoData.Qualification;
                                data.Institute = qualificationInfoData.Institute;
                                data.Marks = qualificationInfoData.Marks;
                                _viewModel._teachersMstData.TeachersQualificationDataSource.Add(data);
                            }
                            _viewModel._teachersMstData.TeachersQualificationDataSource.Add(new TeachersMasterQualificationData());
                        }
                        else
                        {
                            _viewModel._teachersMstData.TeachersQualificationDataSource.Add(new TeachersMasterQualificationData());
                        }
                        if (selectedItem._teachersMstData.TeachersExperienceDataSource.Count > 0)
                        {
                            foreach(TeachersMasterExperienceData experienceInfoData in selectedItem._teachersMstData.TeachersExperienceDataSource)
                            {
                                TeachersMasterExperienceData data = new TeachersMasterExperienceData();
                                data.WorkedAt = experienceInfoData.WorkedAt;
                                data.Designation = experienceInfoData.Designation;
                                data.Experience = experienceInfoData.Experience;
                                _viewModel._teachersMstData.TeachersExperienceDataSource.Add(data);
                            }
                            _viewModel._teachersMstData.TeachersExperienceDataSource.Add(new TeachersMasterExperienceData());
                        }
                        else
                        {
                            _viewModel._teachersMstData.TeachersExperienceDataSource.Add(new TeachersMasterExperienceData());
                        }
                        if (selectedItem._teachersMstData.TeachersDocumentsDataSource.Count > 0)
                        {
                            foreach(StudentAdmissionRequiredDocumentsBodyData documentsData in selectedItem._teachersMstData.TeachersDocumentsDataSource)
                            {
                                StudentAdmissionRequiredDocumentsBodyData data = new StudentAdmissionRequiredDocumentsBodyData();
                                data.DocumentType = documentsData.DocumentType;
                                data.ImagePath = documentsData.ImagePath;
                                _viewModel._teachersMstData.TeachersDocumentsDataSource.Add(data);
                            }
                            _viewModel._teachersMstData.TeachersDocumentsDataSource.Add(new StudentAdmissionRequiredDocumentsBodyData());
                        }
                        else
                        {
                            _viewModel._teachersMstData.TeachersDocumentsDataSource.Add(new StudentAdmissionRequiredDocumentsBodyData());
                        }
                        // The bound general info object is kept and overwritten field by field,
                        // because wpGeneralInfo and wpGeneralInfo1 hold it as their DataContext. A
                        // field not listed here keeps whatever the form held before.
                        _viewModel._teachersMstData.TeacherGenInfo.Address1 = selectedItem._teachersMstData.TeacherGenInfo.Address1;
                        _viewModel._teachersMstData.TeacherGenInfo.Address2 = selectedItem._teachersMstData.TeacherGenInfo.Address2;
                        _viewModel._teachersMstData.TeacherGenInfo.Address3 = selectedItem._teachersMstData.TeacherGenInfo.Address3;
                        _viewModel._teachersMstData.TeacherGenInfo.Age = selectedItem._teachersMstData.TeacherGenInfo.Age;
                        _viewModel._teachersMstData.TeacherGenInfo.BloodGroup = selectedItem._teachersMstData.TeacherGenInfo.BloodGroup;
                        _viewModel._teachersMstData.TeacherGenInfo.Caste = selectedItem._teachersMstData.TeacherGenInfo.Caste;
                        _viewModel._teachersMstData.TeacherGenInfo.City = selectedItem._teachersMstData.TeacherGenInfo.City;
                        _viewModel._teachersMstData.TeacherGenInfo.Country = selectedItem._teachersMstData.TeacherGenInfo.Country;
                        _viewModel._teachersMstData.TeacherGenInfo.DOB = selectedItem._teachersMstData.TeacherGenInfo.DOB;
                        _viewModel._teachersMstData.TeacherGenInfo.DOJ = selectedItem._teachersMstData.TeacherGenInfo.DOJ;
                        _viewModel._teachersMstData.TeacherGenInfo.Document1 = selectedItem._teachersMstData.TeacherGenInfo.Document1;
                        _viewModel._teachersMstData.TeacherGenInfo.Document2 = selectedItem._teachersMstData.TeacherGenInfo.Document2;
                        _viewModel._teachersMstData.TeacherGenInfo.Email = selectedItem._teachersMstData.TeacherGenInfo.Email;
                        _viewModel._teachersMstData.TeacherGenInfo.Father = selectedItem._teachersMstData.TeacherGenInfo.Father;
                        _viewModel._teachersMstData.TeacherGenInfo.Gender = selectedItem._teachersMstData.TeacherGenInfo.Gender;
                        _viewModel._teachersMstData.TeacherGenInfo.Guardian = selectedItem._teachersMstData.TeacherGenInfo.Guardian;
                        _viewModel._teachersMstData.TeacherGenInfo.Height = selectedItem._teachersMstData.TeacherGenInfo.Height;
                        _viewModel._teachersMstData.TeacherGenInfo.IdentityMark1 = selectedItem._teachersMstData.TeacherGenInfo.IdentityMark1;
                        _viewModel._teachersMstData.TeacherGenInfo.IdentityMark2 = selectedItem._teachersMstData.TeacherGenInfo.IdentityMark2;
                        _viewModel._teachersMstData.TeacherGenInfo.MobileNo = selectedItem._teachersMstData.TeacherGenInfo.MobileNo;
                        _viewModel._teachersMstData.TeacherGenInfo.Mother = selectedItem._teachersMstData.TeacherGenInfo.Mother;
                        _viewModel._teachersMstData.TeacherGenInfo.MotherTongue = selectedItem._teachersMstData.TeacherGenInfo.MotherTongue;
                        _viewModel._teachersMstData.TeacherGenInfo.Nationality = selectedItem._teachersMstData.TeacherGenInfo.Nationality;
                        _viewModel._teachersMstData.TeacherGenInfo.PIN = selectedItem._teachersMstData.TeacherGenInfo.PIN;
                        _viewModel._teachersMstData.TeacherGenInfo.Profession = selectedItem._teachersMstData.TeacherGenInfo.Profession;
                        _viewModel._teachersMstData.TeacherGenInfo.Sibblings = selectedItem._teachersMstData.TeacherGenInfo.Sibblings;
                        _viewModel._teachersMstData.TeacherGenInfo.State = selectedItem._teachersMstData.TeacherGenInfo.State;
                        _viewModel._teachersMstData.TeacherGenInfo.Weight = selectedItem._teachersMstData.TeacherGenInfo.Weight;
                        // Bank fields are copied into the object that wpBank is bound to, for the
                        // same reason.
                        _viewModel._teachersMstData.BankDetails.BankName = selectedItem._teachersMstData.BankDetails.BankName;
                        _viewModel._teachersMstData.BankDetails.AccountNo = selectedItem._teachersMstData.BankDetails.AccountNo;
                        _viewModel._teachersMstData.BankDetails.BankBranch = selectedItem._teachersMstData.BankDetails.BankBranch;
                        _viewModel._teachersMstData.BankDetails.IFSCCode = selectedItem._teachersMstData.BankDetails.IFSCCode;

                    }
                    else
                    {
                        // A selected group opens the group dialog while editMode is true, so the
                        // dialog starts in edit mode for that group.
                        GroupCreationORUpdationProcess();
                    }
                }
                catch (Exception er)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
                }
            }
        }

        /// <summary>
        /// Context-menu rename, handled by RenameProcess.
        /// </summary>
        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RenameProcess();
        }

        /// <summary>
        /// Renames the selected master through a modal window and resets the form first. Nothing
        /// changes when the duplicate check reports a match. An empty database reply updates the
        /// tree header, the list item and, for a group, the group combo.
        /// </summary>
        private void RenameProcess()
        {
            try
            {
                if (masterTreeView.SelectedItem != null)
                {
                    RefreshProcess();

                    EducationManagementTreeViewItem renamebleItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                    RenameMastersWindow win = new RenameMastersWindow();

                    Int64 renamebleMstId = renamebleItem._teachersMstData.BaseData.Id;

                    // The current name is taken from the item's Header, which this code keeps
                    // equal to BaseData.Name.
                    string currentName = ((EducationManagementTreeViewItem)masterTreeView.SelectedItem).Header.ToString();
                    win.txtCurrentName.Text = currentName.Trim();

                    win.cwin.ShowDialog();

                    // A rename is sent to the database only when no other master of this type has
                    // the new name. An empty reply from the database is treated as success.
                    if (win.renameClicked)
                    {
                        MstHelper mh = new MstHelper();
                        if (!mh.DuplicateMasterExists(win.NewName, renamebleItem._teachersMstData.BaseData.TypeId, true, renamebleItem._teachersMstData.BaseData.Id))
                        {
                            string name = RenameDataProcess(renamebleMstId, win.NewName);
                            if (string.IsNullOrEmpty(name))
                            {
                                renamebleItem.Header = win.NewName;
                                renamebleItem._teachersMstData.BaseData.Name = win.NewName;
                                // A renamed group must also be renamed in GroupList so the group
                                // combo shows the new name.
                                if(renamebleItem._teachersMstData.BaseData.GroupId == 1)
                                {
                                    // The group must be in GroupList, because indexing [0] throws
                                    // otherwise and the catch then shows the message.
                                    _viewModel.GroupList.Where(x => x.Id.Equals(renamebleItem._teachersMstData.BaseData.Id)).ToList()[0].Name = win.NewName;
                                    comboGroup.ItemsSource = null;
                                    comboGroup.ItemsSource = _viewModel.GroupList;
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        // Closing with OK but no rename reopens the rename window by calling this
                        // method again.
                        if (win.cwin.OKClicked)
                        {
                            RenameProcess();
                        }
                    }
                    renamebleItem.IsSelected = false;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Please Select the Master");
                }
            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }

        }

        /// <summary>
        /// Sends the rename request with MstId and the new name and returns the raw reply.
        /// RenameProcess treats an empty reply as success.
        /// </summary>
        private string RenameDataProcess(Int64 mstId, string newName)
        {
            XElement rEle = new XElement("Mst",
                                        new XElement("MstData",
                                                new XAttribute("MstId", mstId),
                                                new XAttribute("Name", newName)));

            return dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Master.ToString(), rEle, LandevelEnums.TransType.MstRenameUpdate.ToString());
        }

        /// <summary>
        /// Marks the selected master inactive in the database. On an empty reply it sets the local
        /// Inactive flag, drops a group from GroupList and removes the item from the tree. The item
        /// stays in teachersMstTreeViewItemList, so ShowInactiveMasters can bring it back.
        /// </summary>
        private void InactivationProcess(EducationManagementTreeViewItem selectedItem)
        {
            try
            {
                Int64 mstId = selectedItem._teachersMstData.BaseData.Id;
                XElement xEle = new XElement("Mst",
                                            new XElement("MstData",
                                                new XAttribute("MstId", mstId)));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Master.ToString(), xEle, LandevelEnums.TransType.MstInactiveTrueUpdate.ToString());

                // An empty reply from the database means success. Only then are the local flag,
                // group list and tree updated.
                if (string.IsNullOrEmpty(result))
                {
                    selectedItem._teachersMstData.BaseData.Inactive = 1;
                    if(selectedItem._teachersMstData.BaseData.GroupId == 1)
                    {
                        // Indexing [0] assumes the group is present in GroupList.
                        _viewModel.GroupList.Remove(_viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._teachersMstData.BaseData.Id)).ToList()[0]);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                    // Items with a parent are removed through their visual parent in the tree;
                    // root items are removed from the tree itself.
                    if (selectedItem._teachersMstData.BaseData.ParentId > 0)
                    {
                        // For a nested item the visual Parent is the parent tree item, and the
                        // cast relies on that.
                        EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)selectedItem.Parent;
                        item.Items.Remove(selectedItem);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(selectedItem);
                    }

                }
            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
        }

        private void moveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MoveMasterProcess();
        }

        /// <summary>
        /// Offers the selected master a list of possible new parents in a modal window and moves it
        /// on confirmation. Candidates are every root item and the groups nested under root groups.
        /// The item itself and its current parent are removed from the choices.
        /// </summary>
        private void MoveMasterProcess()
        {
            if (masterTreeView.SelectedItem != null)
            {
                RefreshProcess();

                // This entry's id 0 stands for "no parent". Picking it moves the master to the
                // tree root.
                BaseMstTreeViewItem noneParentItem = new BaseMstTreeViewItem(0, "Add this Master as a direct Parent");
                List<BaseMstTreeViewItem> newParentMstTreeItemList = new List<BaseMstTreeViewItem>();

                EducationManagementTreeViewItem moveMasterItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                Int64 moveMasterItemId = moveMasterItem._teachersMstData.BaseData.Id;

                // Holds the current parent's name and stays empty for a root item.
                // MovingMasterToTheNewSelectedParent uses that emptiness to tell that the item
                // sits at the root.
                string category = string.Empty;

                // Root groups contribute their nested subgroups (through the helper) and then
                // themselves. Every root item, group or not, is offered as a possible parent.
                foreach (EducationManagementTreeViewItem item in masterTreeView.Items)
                {
                    if (item._teachersMstData.BaseData.GroupId == 1)
                    {
                        if (item.HasItems)
                        {
                            AddingMstTreeItemToMstTreeItemList(item, newParentMstTreeItemList);

                        }
                    }
                    // The candidate shares the master's BaseData object rather than a copy, so the
                    // window sees the live id and name.
                    BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                    mstTreeItem.BaseData = item._teachersMstData.BaseData;
                    newParentMstTreeItemList.Add(mstTreeItem);

                }
                // A master that already has a parent is offered the root option only if it is a
                // group. Its current parent is removed from the choices, since moving there would
                // change nothing.
                if (moveMasterItem._teachersMstData.BaseData.ParentId > 0)
                {
                    if (moveMasterItem._teachersMstData.BaseData.GroupId == 1)
                    {
                        newParentMstTreeItemList.Add(noneParentItem);
                    }
                    category = ((EducationManagementTreeViewItem)((EducationManagementTreeViewItem)moveMasterItem).Parent)._teachersMstData.BaseData.Name;
                    EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)((EducationManagementTreeViewItem)moveMasterItem).Parent;
                    List<BaseMstTreeViewItem> obj = newParentMstTreeItemList.Where(x => x.BaseData.Id.Equals(parentItem._teachersMstData.BaseData.Id)).ToList();
                    if (obj.Count > 0)
                    {
                        newParentMstTreeItemList.Remove(obj[0]);
                    }

                }

                // The item is removed from its own list of possible parents.
                List<BaseMstTreeViewItem> sameMasterObj = newParentMstTreeItemList.Where(x => x.BaseData.Id.Equals(moveMasterItem._teachersMstData.BaseData.Id)).ToList();
                if (sameMasterObj.Count > 0)
                {
                    newParentMstTreeItemList.Remove(sameMasterObj[0]);
                }

                MoveMastersWindow win = new MoveMastersWindow(newParentMstTreeItemList);
                win.txtMasterName.Text = moveMasterItem._teachersMstData.BaseData.Name;
                win.txtCurrentParent.Text = category;
                win.cwin.ShowDialog();
                if (win.MoveMasterClicked)
                {
                    BaseMstTreeViewItem newParentItem = win.NewParentBaseMstTreeItem;

                    // The chosen parent's tree item is looked up by id in the master list.
                    List<EducationManagementTreeViewItem> obj = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(newParentItem.BaseData.Id)).ToList();
                    // When the chosen parent is not in the loaded list, this default item with id
                    // 0 is passed, which moves the master to the root.
                    EducationManagementTreeViewItem forNewParentItemReadOnly = new EducationManagementTreeViewItem();
                    if (obj.Count > 0)
                    {
                        forNewParentItemReadOnly = obj[0];
                    }
                    // Both branches make the same call. The root entry carries id 0, which no
                    // loaded master has.
                    if (newParentItem.BaseData.Name == noneParentItem.BaseData.Name)
                    {
                        
                        MovingMasterToTheNewSelectedParent(moveMasterItemId,category, forNewParentItemReadOnly);
                    }
                    else
                    {
                        MovingMasterToTheNewSelectedParent(moveMasterItemId, category, forNewParentItemReadOnly);
                    }
                }
                else
                {
                    // Closing with OK but without a move reopens the move window.
                    if (win.cwin.OKClicked)
                    {
                        MoveMasterProcess();
                    }
                }
                moveMasterItem.IsSelected = false;
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.OK, "Please Select the Master");
            }
        }

        /// <summary>
        /// Adds every nested group under item to the candidate list, depth first, so deeper groups
        /// are listed before the group that contains them. Ordinary masters are not offered as
        /// parents at this level.
        /// </summary>
        private void AddingMstTreeItemToMstTreeItemList(EducationManagementTreeViewItem item, List<BaseMstTreeViewItem> mstTreeItemList)
        {
            // The item being moved is read from the current selection on each recursive call.
            EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
            if (item.HasItems)
            {
                foreach (EducationManagementTreeViewItem subItem in item.Items)
                {
                    if (subItem._teachersMstData.BaseData.GroupId == 1)
                    {
                        // Skips subgroups whose direct parent is the item being moved, so it
                        // cannot be placed under its own child group.
                        if (subItem._teachersMstData.BaseData.ParentId != selectedItem._teachersMstData.BaseData.Id)
                        {
                            AddingMstTreeItemToMstTreeItemList(subItem, mstTreeItemList);
                            BaseMstTreeViewItem mstTreeItem = new BaseMstTreeViewItem(0, string.Empty);
                            mstTreeItem.BaseData = subItem._teachersMstData.BaseData;
                            mstTreeItemList.Add(mstTreeItem);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Sends the new parent id for mstId. On an empty reply it detaches the selected tree item
        /// from its old place, sets ParentId in the list and attaches the item under the new
        /// parent, or at the root for id 0. A non-empty reply changes nothing locally.
        /// </summary>
        private void MovingMasterToTheNewSelectedParent(Int64 mstId,string oldParentName, EducationManagementTreeViewItem newParentTreeItem)
        {
            try
            {
                XElement changedMstParenXEle = new XElement("Mst",
                                                        new XElement("MstData",
                                                                new XAttribute("MstId", mstId),
                                                                new XAttribute("ParentId", newParentTreeItem._teachersMstData.BaseData.Id)));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.Master.ToString(), changedMstParenXEle, LandevelEnums.TransType.MstParentUpdate.ToString());

                if (string.IsNullOrEmpty(result))
                {
                    EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // An empty old parent name means the item currently sits at the tree root.
                    if (!string.IsNullOrEmpty(oldParentName))
                    {
                        EducationManagementTreeViewItem parentItem = (EducationManagementTreeViewItem)item.Parent;
                        parentItem.Items.Remove(item);
                    }
                    else
                    {
                        masterTreeView.Items.Remove(item);
                    }
                    // The list entry is found by mstId and must exist, because indexing [0] throws
                    // otherwise and the catch shows the message.
                    teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(mstId)).ToList()[0]._teachersMstData.BaseData.ParentId = newParentTreeItem._teachersMstData.BaseData.Id;
                    // A non-zero id attaches the item under the new parent's node; id 0 puts it
                    // back at the root.
                    if (newParentTreeItem._teachersMstData.BaseData.Id != 0)
                    {
                        teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(mstId)).ToList()[0]._teachersMstData.BaseData.ParentId = newParentTreeItem._teachersMstData.BaseData.Id;
                        newParentTreeItem.Items.Add(item);
                    }
                    else
                    {
                        teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(mstId)).ToList()[0]._teachersMstData.BaseData.ParentId = newParentTreeItem._teachersMstData.BaseData.Id;
                        masterTreeView.Items.Add(item);
                    }
                }

            }
            catch (Exception er)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, er.Message);
            }
        }

        /// <summary>
        /// Inactivation needs a selected item without children and a Yes answer.
        /// </summary>
        private void inactiveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // Only items without children can be inactivated, which keeps the tree from
                // holding children under an inactive item.
                if (!selectedItem.HasItems)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.OK, "Are you sure Inactive the Master?", "Yes", "No"))
                    {
                        // The form is reset before the request so no open edit of this master
                        // stays on screen.
                        RefreshProcess();
                        InactivationProcess(selectedItem);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Do not Inactive the Master,Because Child Masters are there");
                }

            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.OK, "Please Select the Master");
            }
        }

        /// <summary>
        /// Rebuilds the tree from the in-memory list; nothing is fetched again from the database.
        /// </summary>
        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, teachersMstTreeViewItemList);
        }

        /// <summary>
        /// Right-click shows the context menu configured for a group or for an ordinary master, and
        /// hides all its items when nothing is selected.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;

                EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;

                if (item._teachersMstData.BaseData.GroupId == 1)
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
                // need to set all ContextMenuItem Visibility to Collapse

                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        /// <summary>
        /// A left click fills GroupData from the clicked item's parent, so an edit opened next
        /// shows the current group in the combo.
        /// </summary>
        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // The combo is cleared first, so a click on an item whose parent is not a known
                // group leaves no group selected.
                comboGroup.SelectedIndex = -1;
                if (selectedItem._teachersMstData.BaseData.GroupId == 1)
                {
                    // The parent is matched in GroupList by ParentId. A root item finds no match,
                    // so GroupData keeps its previous value.
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem._teachersMstData.BaseData.ParentId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._teachersMstData.GroupData = groupList[0];
                    }
                }
                else
                {
                    long groupId = selectedItem._teachersMstData.BaseData.ParentId;
                    List<MstType> groupList = _viewModel.GroupList.Where(x => x.Id.Equals(groupId)).ToList();
                    if (groupList.Count > 0)
                    {
                        _viewModel._teachersMstData.GroupData = groupList[0];
                    }
                }
            }
        }

        /// <summary>
        /// Runs the master configuration helper for this control's master type.
        /// </summary>
        public bool SaveConfiguration()
        {
            new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);
            // Returns false after the configuration helper has run.
            return false;
        }

        private void newGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Resets the form and switches it to create-group mode, where GroupId is 1 and no group is
        /// mandatory.
        /// </summary>
        public void CreateNewGroup()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewGroupData();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                // Only the combo's text is set to the selected item's name; the bound GroupData is
                // left unchanged.
                comboGroup.Text = selectedItem._teachersMstData.BaseData.Name;
            }
        }


        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CreateNewMaster();
        }
        /// <summary>
        /// Resets the form for a new ordinary master and leaves edit mode.
        /// </summary>
        public void CreateNewMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = selectedItem._teachersMstData.BaseData.Name;
            }
        }

        /// <summary>
        /// Called after a successful insert or update. It resets the form values, empties
        /// GroupData, returns to create-master mode and clears the search text.
        /// </summary>
        public void ClearAllControls()
        {
            ClearAndFocus();
            // The group selection is dropped and the form returns to create-master mode.
            _viewModel._teachersMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        /// <summary>
        /// Resets the view model's values, focuses the name box and re-enables the group combo.
        /// </summary>
        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            txtName.Focus();
            comboGroup.IsEnabled = true;
        }

        /// <summary>
        /// Public counterpart of the refresh menu item: resets the form and rebuilds the tree from
        /// the in-memory list.
        /// </summary>
        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, teachersMstTreeViewItemList);
        }

        /// <summary>
        /// Deselects the tree item before opening the group dialog, so
        /// GroupCreationORUpdationProcess finds no selection and offers no default parent.
        /// RefreshProcess has already cleared editMode, so the dialog creates a group rather than
        /// editing one.
        /// </summary>
        public void CreateGroup()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Resets the form to create-master mode; the tree list is not reloaded here.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            editMode = false;
            _viewModel._teachersMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        

       /// <summary>
       /// GroupId 1 marks the record as a group, and the empty label drops the group requirement
       /// that EnteredDataIsValid applies to ordinary masters.
       /// </summary>
       public void ApplyCreateNewGroupData()
        {
            lblGroupMandatory.Text = string.Empty;
            lblMessage.Text = "Create New Group";
            _viewModel._teachersMstData.BaseData.GroupId = 1;
        }

        /// <summary>
        /// Like CreateGroup, but for an ordinary master, with any tree selection cleared.
        /// </summary>
        public void CreateMaster()
        {
            RefreshProcess();
            if (masterTreeView.SelectedItem != null)
            {
                EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                selectedItem.IsSelected = false;
            }
            ApplyCreateNewMasterData();
        }

        

        /// <summary>
        /// Stores the picked file's full path on the document row of the current cell. No folder
        /// restriction applies here, unlike for the photo and signature. A cancelled dialog leaves
        /// FileName empty, so nothing changes.
        /// </summary>
        private void btnAttach_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.ShowDialog();
            if (!string.IsNullOrEmpty(op.FileName))
            {

                // The path goes to the row holding the current cell, which is expected to be the
                // row whose Attach button was clicked.
                StudentAdmissionRequiredDocumentsBodyData data = dgRequiredDocumentsBody.CurrentCell.Item as StudentAdmissionRequiredDocumentsBodyData;
                if (data != null)
                {
                    data.ImagePath = op.FileName;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a photo from the application's base directory. The dialog's result is
        /// not checked; an empty FileName covers a cancel.
        /// </summary>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            // The directory is created if it is absent, so the dialog can start there.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
                di.Create();
            OpenFileDialog op = new OpenFileDialog();
            op.InitialDirectory = path;
            op.ShowDialog();
            if (!string.IsNullOrEmpty(op.FileName))
            {
                // The previous image and path are cleared before validation, so a rejected file
                // leaves the photo empty rather than unchanged.
                ClearImage();
                // Files outside the application base directory are rejected, which keeps the
                // stored path expressible relative to that directory.
                if (op.FileName.StartsWith(path))
                {
                    if (File.Exists(op.FileName))
                    {
                        _viewModel._teachersMstData.ImagePath = op.FileName;
                        BitmapImage logo = new BitmapImage(new Uri(op.FileName));
                        imgPhoto.Source = logo;
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.OK, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Please Select Proper Image.");
                }
            }
        }
        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }

        /// <summary>
        /// Shows an empty image and empties the stored path. Used by the clear button, before a new
        /// pick, and when an edited record has no usable photo.
        /// </summary>
        public void ClearImage()
        {
            imgPhoto.Source = new BitmapImage();
            _viewModel._teachersMstData.ImagePath = string.Empty;
        }

        /// <summary>
        /// Signature counterpart of btnImage_Click, with the same base-directory rule and the same
        /// order of clearing before the check.
        /// </summary>
        private void btnSignature_Click(object sender, RoutedEventArgs e)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
                di.Create();
            OpenFileDialog op = new OpenFileDialog();
            op.InitialDirectory = path;
            op.ShowDialog();
            if (!string.IsNullOrEmpty(op.FileName))
            {
                ClearSignature();
                if (op.FileName.StartsWith(path))
                {
                    if (File.Exists(op.FileName))
                    {
                        _viewModel._teachersMstData.SignaturePath = op.FileName;
                        BitmapImage logo = new BitmapImage(new Uri(op.FileName));
                        signaturePhoto.Source = logo;
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.OK, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Please Select Proper Image.");
                }
            }
        }

        private void btnClearSignature_Click(object sender, RoutedEventArgs e)
        {
            ClearSignature();
        }

        /// <summary>
        /// Signature counterpart of ClearImage: empties both the shown image and the stored path.
        /// </summary>
        public void ClearSignature()
        {
            signaturePhoto.Source = new BitmapImage();
            _viewModel._teachersMstData.SignaturePath = string.Empty;
        }

        /// <summary>
        /// Edits the selected group in a dialog when editMode is set, or creates a new group
        /// otherwise. In both cases the tree item, GroupList and the group combo change only when
        /// the dialog closes with OK and reports a save or update.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {

            if (editMode)
            {
                EducationManagementTreeViewItem tvi = masterTreeView.SelectedItem as EducationManagementTreeViewItem;
                if (tvi != null)
                {

                    // For an edit, the dialog receives the group list, edit mode, an empty parent
                    // and the item's BaseData.
                    CommonGroupMasterUC uc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), tvi._teachersMstData.BaseData);
                    if (uc.win.OKClicked)
                    {
                        if (uc.isSaveOrUpdate)
                        {
                            tvi.Header = uc._commonMstData.Name.Trim();
                            tvi._teachersMstData.BaseData.Name = uc._commonMstData.Name.Trim();
                            tvi._teachersMstData.BaseData.Code = uc._commonMstData.Code.Trim();
                            tvi._teachersMstData.BaseData.Description = uc._commonMstData.Description.Trim();
                            tvi._teachersMstData.BaseData.TypeId = uc._commonMstData.TypeId;
                            tvi._teachersMstData.BaseData.RoleId = uc._commonMstData.RoleId;
                            if(tvi._teachersMstData.BaseData.GroupId != 1)
                            {
                                tvi._teachersMstData.BaseData.Group = uc._commonMstData.Group;
                            }
                            tvi._teachersMstData.BaseData.GroupId = uc._commonMstData.GroupId;
                            // Indexing [0] assumes the edited group is present in GroupList.
                            _viewModel.GroupList.Where(x => x.Id.Equals(tvi._teachersMstData.BaseData.Id)).ToList()[0].Name = tvi._teachersMstData.BaseData.Name;
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }
                    }
                }
                // editMode is cleared whenever the edit branch ends, whatever the dialog returned.
                editMode = false;
            }
            else
            {
                CommonMstData data = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem item = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    // The selected tree item is offered as the default parent group for the new
                    // group.
                    data.Group = new ListHelper().GetMstTypeDataByGivenList(item._teachersMstData.BaseData.Id, _viewModel.GroupList);
                }


                // The dialog receives the default parent found above, which stays at its default
                // when nothing is selected.
                CommonGroupMasterUC uc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, data.Group, new CommonMstData());
                if (uc.win.OKClicked)
                {
                    if (uc.isSaveOrUpdate)
                    {
                        EducationManagementTreeViewItem tvi = new EducationManagementTreeViewItem();
                        tvi._teachersMstData.BaseData.Id = uc._commonMstData.Id;
                        tvi._teachersMstData.BaseData.Name = uc._commonMstData.Name.Trim();
                        tvi.Header = uc._commonMstData.Name.Trim();
                        tvi._teachersMstData.BaseData.ParentId = uc._commonMstData.ParentId; 
                        tvi._teachersMstData.BaseData.Code = uc._commonMstData.Code.Trim();
                        tvi._teachersMstData.BaseData.Description = uc._commonMstData.Description.Trim();
                        tvi._teachersMstData.BaseData.GroupId = uc._commonMstData.GroupId;
                        tvi._teachersMstData.BaseData.TypeId = uc._commonMstData.TypeId;
                        tvi._teachersMstData.BaseData.RoleId = uc._commonMstData.RoleId;
                        // The new group joins the master list, so it can be found by id for moves,
                        // searches and later as a parent.
                        teachersMstTreeViewItemList.Add(tvi);
                        // The new group is added to the session master list as well, so later id
                        // lookups against that list can find it.
                        Constants.LoginUserSession._LoginMstDataList.Add(tvi._teachersMstData.BaseData);
                        tvi.FontWeight = FontWeights.Bold;
                        // A group created with a parent group is nested under that parent's node;
                        // otherwise it is placed at the root.
                        if (uc._commonMstData.Group.Id > 0)
                        {
                            // The parent group's node is looked up in the master list. If it is
                            // not found, the new item is not placed in the tree.
                            List<EducationManagementTreeViewItem> parentGroup = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(uc._commonMstData.Group.Id)).ToList();
                            if (parentGroup != null && parentGroup.Count > 0)
                            {
                                EducationManagementTreeViewItem newMstGroup = parentGroup[0];
                                if (newMstGroup != null)
                                {
                                    newMstGroup.Items.Add(tvi);
                                }
                            }
                        }
                        else
                        {
                            masterTreeView.Items.Add(tvi);
                        }
                        // GroupList gets the new group, so it can be chosen for masters straight
                        // away.
                        MstType groupData = new MstType();
                        groupData.Id = uc._commonMstData.Id;
                        groupData.Name = uc._commonMstData.Name;
                        _viewModel.GroupList.Add(groupData);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;
                    }
                }
            }
        }


        /// <summary>
        /// Sets the subject combo's items when the editing combo loads, and focuses it so typing
        /// goes straight to it.
        /// </summary>
        private void dgComboSubject_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                SubjectData context = cb.DataContext as SubjectData;
                // The combo's item list is set only when its row is a SubjectData.
                if (context != null)
                {
                    cb.ItemsSource = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.SubjecOptionalsMst);
                }
            }
        }



        private void comboSubject_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

     

        private void dgComboSubject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Context-menu delete for subjects, using the same method as the Delete key.
        /// </summary>
        private void OptionalSubjectsDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteOptionalSubjectsDataGridRowData();
           
        }

        /// <summary>
        /// Inline copy of DeletePreEduInfoDataGridRowData for the class context menu: confirm,
        /// remove the current cell's row, keep one blank row, renumber and restore cell selection
        /// and focus.
        /// </summary>
        private void ClassDeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dataGridCell = dgClasses.CurrentCell;
            dgClasses.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._teachersMstData.ClassesDataSource.Count > 0)
            {
                PreviousEducationInfoData selectedSubject = dgClasses.CurrentCell.Item as PreviousEducationInfoData;
                if (msh.MessageBox(LandevelEnums.MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    if (_viewModel._teachersMstData.ClassesDataSource.Count == 1)
                    {
                        _viewModel._teachersMstData.ClassesDataSource.Remove(selectedSubject);
                        _viewModel._teachersMstData.ClassesDataSource.Add(new PreviousEducationInfoData());
                    }
                    else
                    {
                        _viewModel._teachersMstData.ClassesDataSource.Remove(selectedSubject);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgClasses, _viewModel._teachersMstData.ClassesDataSource.Count);
                    }
                    msh.MessageBox(LandevelEnums.MessageType.OK, "Row Deleted Successfully");
                }
            }
            dgClasses.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgClasses.Focus();
        }

        /// <summary>
        /// Class counterpart of dgComboSubject_Loaded; it sets the combo's items from the class
        /// master type.
        /// </summary>
        private void dgComboClasses_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                PreviousEducationInfoData context = cb.DataContext as PreviousEducationInfoData;
                if (context != null)
                {
                    cb.ItemsSource = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.StdClassMst);
                }
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTheMaster();
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button.
        /// </summary>
        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
        }

        /// <summary>
        /// Pressing search repeatedly with the same text steps through the matches in list order
        /// and wraps to the first after the last. Example: 3 matches give indexes 0, 1, 2, 0. New
        /// text restarts at the first match.
        /// </summary>
        public void SearchTheMaster()
        {
            if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
            {
                // Matching is a case-insensitive substring test over the whole master list,
                // inactive masters included, taken in list order.
                List<EducationManagementTreeViewItem> filteredMstItems = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();
                if (filteredMstItems.Count > 0)
                {
                    // Repeating the same text advances to the next match, and any other text
                    // starts again from the first.
                    if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
                    {
                        searchCount++;
                    }
                    else
                    {
                        searchCount = 0;
                    }

                    // Resets before indexing, so searchCount never reaches filteredMstItems.Count.
                    if (searchCount >= filteredMstItems.Count)
                    {
                        searchCount = 0;
                    }
                    SelectTheSearchItem(filteredMstItems[searchCount]);

                    // The trimmed text is only remembered after a match was found.
                    searchText = txtSearch.Text.Trim();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.OK, "No matching names were found.");
                    if (masterTreeView.SelectedItem != null)
                    {
                        EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                        selectedItem.IsSelected = false;
                    }
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.OK, "Enter the Text.");
                if (masterTreeView.SelectedItem != null)
                {
                    EducationManagementTreeViewItem selectedItem = (EducationManagementTreeViewItem)masterTreeView.SelectedItem;
                    selectedItem.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Selects the match and expands its ancestors so it becomes visible in the tree.
        /// </summary>
        public void SelectTheSearchItem(EducationManagementTreeViewItem searchItem)
        {
            searchItem.IsSelected = true;
            SelectedItemParent(searchItem, true);
            searchItem.Focus();
            // Focus goes back to the search box so that pressing Enter again moves to the next
            // match.
            txtSearch.Focus();
        }

        /// <summary>
        /// Expands the matched item's direct parent with its subtree, then walks up through the
        /// ancestors. isParent is false after the first level, so higher ancestors are expanded
        /// one level, and the item shows.
        /// </summary>
        public void SelectedItemParent(EducationManagementTreeViewItem item, bool isParent)
        {
            // The parent is found in the master list by ParentId. A root item finds none, and the
            // walk stops. Example: C under B under A; the first call expands B's subtree, and the
            // next sets A.IsExpanded.
            var parentList = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(item._teachersMstData.BaseData.ParentId)).ToList();

            if (parentList.Count > 0)
            {
                // The grandparent lookup only decides whether to recurse one level higher.
                List<EducationManagementTreeViewItem> list = teachersMstTreeViewItemList.Where(x => x._teachersMstData.BaseData.Id.Equals(parentList[0]._teachersMstData.BaseData.ParentId)).ToList();
                if (isParent && parentList[0].HasItems)
                {
                    parentList[0].ExpandSubtree();
                }
                else
                {
                    parentList[0].IsExpanded = true;
                }
                if (list.Count > 0)
                {
                    isParent = false;
                    SelectedItemParent(parentList[0], isParent);
                }
            }

        }
    }
}
