/*
 * Provides a WPF entry screen for student registration vouchers and answers the toolbar's save,
 * update, view, reprint, delete and manual-voucher commands through ITransaction. Every input
 * panel binds to the view model's single header object, so filling, clearing and validating all
 * work on that one object. Save and update build one XML document from the view model and send it
 * to a stored procedure. Edit, view and reprint fetch a voucher by series and number and refill
 * the form. The shared fields editMode, voucherNo and _voucherSeries decide whether a save inserts
 * or updates and which voucher number gets printed.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StudentRegistrationFormNewUC.xaml
    /// </summary>
    public partial class StudentRegistrationFormNewUC : UserControl, ITransaction
    {
        #region Declarations

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Menu data passed in at construction. It supplies the menu item id, lock days and the
        /// last saved voucher series and number. A successful save overwrites the last series and
        /// number, so later refreshes show the new voucher.
        /// </summary>
        public TalleTor.Constants.LandevelMenuItemData _fmData = null;

        /// <summary>
        /// Voucher number for the current save or print. SaveMechanism sets it from the database
        /// reply, ReprintMechanism and ManuVoucherProcess set it from user input, and
        /// PrintMechanism copies it into the header before printing.
        /// </summary>
        private Int32 voucherNo = 0;
        /// <summary>
        /// Number of the voucher loaded for editing or viewing. UpdateMechanism uses it in its
        /// success message and, in print mode, copies it into voucherNo.
        /// </summary>
        private Int32 editedVoucherNo = 0;
        /// <summary>
        /// Series part of the voucher loaded for editing or viewing. It is split from the VoucherNo
        /// attribute of the database reply.
        /// </summary>
        private string editedVoucherSeries = string.Empty;

        /// <summary>
        /// Voucher series from the last call to VoucherHelper.GetAdvancedVoucherSeries, or from a
        /// manual or reprint entry. It is passed back into that call on the next save and is also
        /// used when printing.
        /// </summary>
        private string _voucherSeries;
        
        /// <summary>
        /// True while a fetched voucher is on screen. In that state GetXElementForSave leaves out
        /// the voucher number element, and save and print run the update path instead of the insert
        /// path.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Read from the screen configuration's SendSMS attribute. When true, a successful save or
        /// update also runs SMSHelper.SMSProcess on the header data.
        /// </summary>
        private bool sendSMS=false;
        private bool sendEmail=false;
        /// <summary>
        /// Created only by the menu-data constructor. Its _headerData is the DataContext of every
        /// bound panel.
        /// </summary>
        public PrivoLia.SRFViewModel _viewModel;

        /// <summary>
        /// These helpers are created in PrepareConstructorObjects. The configuration constructor
        /// leaves all of them null.
        /// </summary>
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private VoucherSeriesNoDisplayHelper vsd;
        private ListHelper lh;
        private MSGHelper msh;
        private TrailVersionHelper tvH;

        #endregion Declarations

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StudentRegistrationFormNewUC"/> class.
        /// </summary>
        /// <param name="fmData">Instance of fmData.</param>
        public StudentRegistrationFormNewUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // InitializeComponent must run before the view model is wired, because
            // PrepareConstructorObjects assigns DataContext to the named panels and combo boxes it
            // creates.
            InitializeComponent();
            _fmData = fmData;
            // The view model has to exist before PrepareConstructorObjects, which binds panels to
            // its header data and fills its lists.
            _viewModel = new PrivoLia.SRFViewModel();
            _viewModel._menuItemId = fmData.MenuItemId;

            PrepareConstructorObjects();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StudentRegistrationFormNewUC"/> class.
        /// </summary>
        public StudentRegistrationFormNewUC(bool forConfiguration)
        {
            // This constructor creates neither the view model nor the helpers. It only tags the
            // labels with master type ids, so none of the transaction methods can run on an
            // instance built this way.
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        #endregion Constructors

        #region Events

      
        /// <summary>
        /// Handles the Loaded event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void StudentRegistrationFormNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to Loaded so that focus and the voucher display are applied once the visual
            // tree exists.
            LoadingProcess();
        }

        #endregion Events

        #region PrepareConstructor
        /// <summary>
        /// Prepares the constructor objects.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            // The order here matters: helpers first, then bindings and lists, then screen
            // configuration. Default values come last because they copy the Branch that
            // configuration may have filled in.
            tvH = new TrailVersionHelper();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            lh = new ListHelper();
            msh = new MSGHelper();

            // All seven panels share one header object, so a change made through any panel is what
            // GetHeaderDataXElement later serializes.
            wpHeader.DataContext = _viewModel._headerData;
            wpApplicant.DataContext = _viewModel._headerData;
            wpAddress.DataContext = _viewModel._headerData;
            wpPreviousEduinfo.DataContext = _viewModel._headerData;
            wpImage.DataContext = _viewModel._headerData;
            wpImage2.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;

            ComboboxItemssources();

            // Shows the menu's last saved voucher as a combined series-and-number string before
            // any transaction is done.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            ApplyingScreenConfiguration();
            // Must follow ApplyingScreenConfiguration so that BranchForConfig captures the
            // configured default branch. SetDefaultValues restores that branch after each clear.
            ApplyDefaultValues();

            // Attached last so that LoadingProcess only runs on a fully prepared control.
            this.Loaded += new RoutedEventHandler(StudentRegistrationFormNewUC_Loaded);
        }
        /// <summary>
        /// Comboboxes the itemssources.
        /// </summary>
        private void ComboboxItemssources()
        {

            // The branch list comes from a separate top-50 query. The other lists are full common
            // master lists keyed by type id.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Branch);
            _viewModel.AcademicYearList = lh.GetCommonMstDataList(MstTypeId.AcademicYear);
            _viewModel.CasteList = lh.GetCommonMstDataList(MstTypeId.Cast);
            _viewModel.ClassList = lh.GetCommonMstDataList(MstTypeId.Class);
            _viewModel.OptionalSubjectsList = GetOptioanlSubjectsList();
            _viewModel.GenderList = lh.GetCommonMstDataList(MstTypeId.Gender);

            // ItemsSource is set straight from the view model lists. The key handlers later search
            // these same list instances.
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCaste.ItemsSource = _viewModel.CasteList;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboOptionalSub.ItemsSource = _viewModel.OptionalSubjectsList;
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboGender.ItemsSource = _viewModel.GenderList;
        }

        /// <summary>
        /// Gets the optional subjects    list.
        /// </summary>
        /// <returns></returns>
        public List<CommonMstData> GetOptioanlSubjectsList()
        {
            // The list is empty when the database reply is null, empty or has no child elements. A
            // null reply never reaches XElement.Parse.
            List<CommonMstData> _list = new List<CommonMstData>();
            CommonMstData _data = new CommonMstData();

            XElement _xele = new XElement("Mst");

            // The request sends an empty Mst element with the MstsForMstName transaction type. The
            // reply is XML whose children each carry an MstId attribute.
            string _dataFromLandevelDB = dch.GetResultFromDataBase(SPName.ProcMstsInfo.ToString(), _xele, TransType.MstsForMstName.ToString());

            if (!string.IsNullOrEmpty(_dataFromLandevelDB))
            {
                XElement _xeleBillItems = XElement.Parse(_dataFromLandevelDB);
                if (_xeleBillItems != null && _xeleBillItems.HasElements)
                {
                    foreach (XElement _xeleBillItem in _xeleBillItems.Elements())
                    {
                        // Each child's MstId is resolved with a separate database lookup, so three
                        // children cost three extra calls. A child without MstId throws a
                        // NullReferenceException from .Value.
                        _data = lh.GetMasterDataFromDataBaseUsingMstId(_xeleBillItem.Attribute("MstId").Value);
                        _list.Add(_data);
                    }
                }
            }

            return _list;
        }

        /// <summary>
        /// Applying default values.
        /// </summary>
        private void ApplyDefaultValues()
        {
            // Remembers the configured branch so a cleared form can go back to it. It has to run
            // after configuration has set Branch.
            _viewModel._headerData.BranchForConfig = _viewModel._headerData.Branch;
            _viewModel._headerData.ByCardForConfig = _viewModel._headerData.ByCard;
        }

        /// <summary>
        /// Settings the Mst_TypeIds to custom labels for configuration.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Only the two labels are tagged. The branch id is written as a literal here, while
            // the academic year uses the enum.
            lblBranch.TypeId = 7;
            lblAcademicYear.TypeId = Convert.ToInt32(MstTypeId.AcademicYear);
        }

        /// <summary>
        /// Sets the Mst_TypeIds to custom combo box for master window open.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            

            // Only branch and academic year are tagged, so only these two combos carry a master
            // type id for opening master windows.
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboAcademicYear.TypeId = Convert.ToInt32(MstTypeId.AcademicYear);
        }

        /// <summary>
        /// Applying screen configuration.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            // Configuration is looked up per menu item and the logged-in user's role, so two roles
            // can see different layouts of the same screen.
            XElement _xeleConfigData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (_xeleConfigData != null && _xeleConfigData.Attribute("SendSMS") != null)
            {
                // The attribute is parsed as an integer before the bool conversion. For example,
                // "1" becomes true and "0" becomes false, while "true" would throw a
                // FormatException here.
                sendSMS = Convert.ToBoolean(Convert.ToInt32(_xeleConfigData.Attribute("SendSMS").Value));
            }
            if (_xeleConfigData != null && _xeleConfigData.Attribute("SendEmail") != null)
            {
                sendEmail = Convert.ToBoolean(Convert.ToInt32(_xeleConfigData.Attribute("SendEmail").Value));
            }

            // Only child elements named Header are applied. Their list is applied to five panels,
            // and wpVoucherDisplay gets top-field settings.
            if (_xeleConfigData != null && _xeleConfigData.HasElements)
            {
                foreach (XElement _xeleHeader in _xeleConfigData.Elements())
                {
                    if (_xeleHeader.Name.ToString() == "Header")
                    {
                        List<XElement> _xeleHeaders = _xeleHeader.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(_xeleHeaders, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(_xeleHeaders, _viewModel._headerData, wpApplicant);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(_xeleHeaders, _viewModel._headerData, wpAddress);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(_xeleHeaders, _viewModel._headerData, wpPreviousEduinfo);
                        ch.GetMasterNameAndConfigValuesAfterConfigurationNew(_xeleHeaders, _viewModel._headerData, wpImage);

                        ch.GetTopFieldsConfiguraion(_xeleHeaders, wpVoucherDisplay);
                    }
                }
            }
            else
            {
                // With no configuration, or configuration without children, only wpHeader gets the
                // empty-list pass. The other panels keep their XAML defaults.
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
            }
        }

        /// <summary>
        /// Loads the process.
        /// </summary>
        private void LoadingProcess()
        {
            // Display mode 0 is used for a fresh screen. Edit, view and reprint use modes 1 and 2
            // for a loaded voucher.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

            ch.ControlFocusApplying(wpHeader);

            ch.TransactionsUCComboBoxFocusAfterMasterCreation();

            // Runs last so that a voucher opened from a report overwrites the fresh-screen state
            // set above.
            ScreenLoadingFromReport();
        }

        /// <summary>
        /// Screens the loading from report.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> _voucherList = new GarlaRex.Helpers.ReportHelper().ScreenLoadingFromReport(_fmData);

            // The report list must hold at least three entries: series at [0], number at [1] and
            // action at [2]. For example, ["A","15","Edit"] loads voucher A/15 for editing. A
            // non-numeric [1] makes Convert.ToInt32 throw, and an unknown action does nothing.
            if (_voucherList != null && _voucherList.Count > 2)
            {
                if (_voucherList[2] == "Edit")
                {
                    EditMechanism(_voucherList[0], Convert.ToInt32(_voucherList[1]));
                }
                else if (_voucherList[2] == "View")
                {
                    ViewMechanism(_voucherList[0], Convert.ToInt32(_voucherList[1]));
                    // View mode also hides save and edit on this control, which the toolbar's own
                    // view path does not do.
                    new GarlaRex.Helpers.ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (_voucherList[2] == "Print")
                {
                    ReprintMechanism(_voucherList[0], Convert.ToInt32(_voucherList[1]));
                }
                else if (_voucherList[2] == "Delete")
                {
                    DeleteMechanism(_voucherList[0], Convert.ToInt32(_voucherList[1]));
                }
            }
        }
        #endregion PrepareConstructor

        #region ITransaction
        /// <summary>
        /// Saves the transaction.
        /// </summary>
        /// <returns>int.</returns>
        public int SaveTransaction()
        {
            // The result is always 1, whether the save or update succeeded or not.
            return SaveTransactionProcess();
        }

        /// <summary>
        /// Edits the transaction.
        /// </summary>
        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        /// <summary>
        /// Prints the design transaction.
        /// </summary>
        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        /// <summary>
        /// Prints the transaction.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }
        /// <summary>
        /// Reprints the transaction.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        /// <summary>
        /// Configures the transaction.
        /// </summary>
        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        /// <summary>
        /// Valids the transaction.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Refreshes the transaction.
        /// </summary>
        public void RefreshTransaction()
        {
            // A refresh goes through the configuration helper with this menu's data. Update,
            // reprint, delete and view all end by calling it.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Clears the transaction.
        /// </summary>
        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
        }

        /// <summary>
        /// Cancels the transaction.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Deletes the transaction.
        /// </summary>
        public int DeleteTransaction()
        {
            // Opens the delete dialog, which may reopen itself. The result is 1 whatever happens.
            DeleteMechanism();
            return 1;
        }
        /// <summary>
        /// Generates the statement of transaction.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            // Produces the statement for the menu item id given here, using this screen's menu
            // data.
            ch.GenerateStatementOfRequiredTransaction(TalleTor.LandevelEnums.MenuItemId.StatementOfSalesOrderNew, _fmData);
            return 1;
        }

        /// <summary>
        /// Imports the transaction.
        /// </summary>
        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Views the transaction.
        /// </summary>
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        /// <summary>
        /// Manuals the voucher transaction.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        /// <summary>
        /// Getting the transaction date.
        /// </summary>
        /// <param name="lockDays"></param>
        /// <returns>Time of the created.</returns>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // The caller gets both the entered date and the menu's lock days, which lets it judge
            // whether the date falls inside the locked period.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion ITransaction

        /// <summary>
        /// Gets the X element for save.
        /// </summary>
        /// <returns>System.Xml.Linq.XElement.</returns>
        private XElement GetXElementForSave()
        {
            XElement _finalXele = new XElement("Trans");

            // The series is recomputed from the date, the branch's series text and the manual
            // voucher flag, with the previous _voucherSeries passed back in. It has to be set
            // before the next line, which builds the voucher element from it. A null Branch throws
            // here, but callers validate Branch first.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // The voucher element reads _viewModel._transId. SaveMechanism sets that id just
            // before calling this method, and the update path sends whatever id is current.
            XElement _voucherNoXele = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement _headerDataXele = _viewModel.GetHeaderDataXElement();
            XElement _studentGeneralInfoData = _viewModel.GetStudentGeneralInfoNewDataXEle();
            XElement _PrepareOtherInfoData = _viewModel.PrepareOtherInfoDataXele();
            XElement _roomReservatioData = _viewModel.GetRoomReservationDataXElement();
            XElement _photoXele = _viewModel.PreparePhotoDataXElement();

            // When editing, the voucher number element is left out, so the stored procedure gets
            // only the data sections. The fetched voucher's identity comes from the view model.
            if (!editMode)
            {
                _finalXele.Add(_voucherNoXele);
            }
            // Children follow a fixed order: voucher element (insert only), header, general info,
            // other info, room reservation, photo.
            _finalXele.Add(_headerDataXele, _studentGeneralInfoData, _PrepareOtherInfoData, _roomReservatioData, _photoXele);

            return _finalXele;
        }

        #region Transactions

        /// <summary>
        /// Saves the transaction process.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int _success = 0;
            if (!editMode)
            {
                // SaveMechanism returns bool, so Convert.ToInt32 maps true to 1 and false to 0.
                _success = Convert.ToInt32(SaveMechanism());
            }
            else
            {
                _success = Convert.ToInt32(UpdateMechanism(false));
                if (_success > 0)
                {
                    // Edit mode ends only after a successful update. A failed update leaves the
                    // fetched voucher on screen for another try.
                    editMode = false;
                }
            }

            if (_success > 0)
            {
                ClearingTheTransactionValues();
                // After clearing, the display goes back to the menu's last voucher, which
                // SaveMechanism has just updated on an insert.
                SetColorToTheLastVoucherNo();
                _viewModel._transId = 0;
            }
            return 1;
        }

        /// <summary>
        /// Saves the mechanism.
        /// </summary>
        public bool SaveMechanism()
        {
            bool _flag = false;
            if (ValidTransaction())
            {
                string _done = string.Empty;

                // The next transaction id is the branch's current id plus 1. For example, 41
                // becomes 42. It has to be set before GetXElementForSave, which reads it.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement _xelesave = GetXElementForSave();

                _done = dch.GetResultFromDataBase(SPName.ProcTransInfo.ToString(), _xelesave, TransType.Save.ToString());

                // The reply is expected to be the new voucher number. A non-numeric or empty reply
                // makes TryParse return false and sets voucherNo to 0, so the failure message
                // below is shown.
                _flag = int.TryParse(_done, out voucherNo);

                if (_flag && voucherNo > 0)
                {
                    // Combines series and number for the message and display. For example, series
                    // "A" with number 42 gives the formatted string that LastVNo holds.
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                    if (sendSMS)
                    {
                        new GarlaRex.Helpers.SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
                    }

                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                    // Writing the series and number back to the menu data makes
                    // SetColorToTheLastVoucherNo and later screens show this voucher as the last
                    // one.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please check the entered values.");
                }
            }
            return _flag;
        }

        /// <summary>
        /// Clearings the transaction values.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            // Clears the view model values first, then both photos, then restores the configured
            // branch. Without that last step the required-branch check would fail on the next
            // save.
            _viewModel.ClearingValues();
            ClearImage();
            ClearImage2();
            SetDefaultValues();
        }

        /// <summary>
        /// Setting default values.
        /// </summary>
        private void SetDefaultValues()
        {
            // BranchForConfig is captured once in ApplyDefaultValues, so every clear resets Branch
            // to that configured value.
            _viewModel._headerData.Branch = _viewModel._headerData.BranchForConfig;
        }
        /// <summary>
        /// Updates the mechanism.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            string _done = string.Empty;
            bool _flag = false;
            if (ValidTransaction())
            {
                XElement _xeleUpdate = GetXElementForSave();
                // The update uses the same XML as a save. Because editMode is true, the voucher
                // number element is left out.
                _done = dch.GetResultFromDataBase(SPName.ProcTransInfo.ToString(), _xeleUpdate, TransType.Update.ToString());

                // For updates, an empty reply means success, which is the opposite of a save,
                // where a voucher number is expected.
                if (string.IsNullOrEmpty(_done))
                {
                    if (printMode)
                    {
                        // In print mode the edited voucher's series and number replace the current
                        // ones, so PrintMechanism prints the voucher that was updated.
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    string _vNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);

                    msh.MessageBox(MessageType.Information, "Transaction '" + _vNo + "' updated successfully.");

                    if (sendSMS)
                    {
                        new GarlaRex.Helpers.SMSHelper().SMSProcess(_fmData, _viewModel._headerData, null);
                    }

                    _flag = true;
                    _viewModel._transId = 0;
                    // The refresh re-invokes this menu through the configuration helper after
                    // every successful update.
                    RefreshTransaction();
                }
            }
            return _flag;
        }

        /// <summary>
        /// Sets the color to the last voucher no.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            // Rebuilds the display from the menu data rather than the form, so it shows the last
            // saved voucher even after the form is cleared.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Edits the transaction process.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow _editTransWindow = new NewEditTransactionWindow(_fmData);
            _editTransWindow.txtVoucherNo.Focus();
            // ShowDialog blocks until the window closes. OKClicked then tells confirm from cancel.
            _editTransWindow.cwin.ShowDialog();

            if (_editTransWindow.cwin.OKClicked)
            {
                if (_editTransWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_editTransWindow.VoucherSeries))
                {
                    EditMechanism(_editTransWindow.VoucherSeries, _editTransWindow.VoucherNo);
                }
                else
                {
                    // Confirming with a zero number or an empty series reopens the dialog. Only
                    // cancel ends the loop.
                    EditTransaction();
                }
            }
        }

        /// <summary>
        /// Edits the mechanism.
        /// </summary>
        /// <param name="editVoucherSeries">The edit voucher series.</param>
        /// <param name="editVoucherNo">The edit voucher no.</param>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            string voucherSeries_Edit = editVoucherSeries;
            int voucherNo_Edit = editVoucherNo;

            DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
        }

        /// <summary>
        /// Does the edit mechanism.
        /// </summary>
        /// <param name="voucherSeries_Edit">The voucher series_ edit.</param>
        /// <param name="voucherNo_Edit">The voucher no_ edit.</param>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                // Request shape: <Voucher><VoucherData MenuItemId VS VN/></Voucher>. The same
                // shape is used for edit, view and reprint, all with TransType.EditVoucher.
                XElement _xeleEdit = new XElement("Voucher", new XElement("VoucherData",
                                 new XAttribute("MenuItemId", _fmData.MenuItemId),
                                 new XAttribute("VS", voucherSeries_Edit),
                                 new XAttribute("VN", voucherNo_Edit)));

                string _dataFromLandevelDB = dch.GetResultFromDataBase(SPName.ProcTransInfo.ToString(), _xeleEdit, TransType.EditVoucher.ToString());

                if (!string.IsNullOrEmpty(_dataFromLandevelDB))
                {
                    // The form is cleared before filling so that values from the previous voucher
                    // cannot stay in fields the reply leaves empty.
                    ClearingTheTransactionValues();

                    XElement _xeleDataFromDB = XElement.Parse(_dataFromLandevelDB);

                    // editMode is set before the fill because the fill receives it, and it also
                    // makes a later save run as an update.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoNew(_xeleDataFromDB, true, editMode);
                    editedVoucherNo = voucherNo_Edit;

                    // The reply must contain a Voucher element with a VoucherNo attribute. If
                    // either is missing, a NullReferenceException is caught below and its message
                    // is shown.
                    string _lastVNo = _xeleDataFromDB.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._headerData.LastVNo = _lastVNo;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    string[] _vsAndVn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_lastVNo);
                    // Only the series part of the split is kept. The number comes from the
                    // requested voucher number.
                    editedVoucherSeries = _vsAndVn[0];
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    editMode = false;
                    // An empty reply reopens the edit dialog, so the user can retry until they
                    // enter a valid voucher or cancel.
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Prints the design transaction process.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper _printDesigner = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.PrintDesign.ToString());

            // Three empty data objects are passed, so the designer opens on a blank layout and not
            // on the current form values.
            _printDesigner.PrintDesignProcess(new StudentRegistrationFormData(), new StudentRegistrationFormData(), new StudentRegistrationFormData(), PrintMode.PrintDesign.ToString());
        }

        /// <summary>
        /// Prints the transaction process.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool _printClicked = false;
            if (!editMode)
            {
                // Print first saves or updates. If that fails validation or the database call,
                // nothing is printed.
                if (SaveMechanism())
                {
                    _printClicked = PrintMechanism(1);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    // The last-voucher display is restored and edit mode ended before printing,
                    // since printing may clear the form.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    _printClicked = PrintMechanism(1);
                }
            }
            return _printClicked;
        }

        /// <summary>
        /// Prints the mechanism.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool _printClicked = false;

            // Copies the shared series and number into the header, because the printout reads them
            // from there. For example, series "A" with number 42 gives VoucherSeriesNo built from
            // both.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper _printQuotation = new NewPrintHelper(_fmData.MenuItemId);
            // The header object is passed both as the main data and as the extra data, with an
            // empty detail list. printVariation is 1 for a normal print and 2 for a reprint.
            _printClicked = _printQuotation.PrintProcess(_viewModel._headerData, new List<StudentRegistrationFormData>(), _viewModel._headerData, true, printVariation);

            if (_printClicked)
            {
                // The form is cleared only when printing was confirmed. A cancelled print leaves
                // the values on screen.
                ClearingTheTransactionValues();
            }

            return _printClicked;
        }

        /// <summary>
        /// Reprints the transaction process.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow _reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            _reprintWindow.txtVoucherSeries.Focus();
            _reprintWindow.cwin.ShowDialog();

            if (_reprintWindow.cwin.OKClicked)
            {
                if (_reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_reprintWindow.VoucherSeries))
                {
                    ReprintMechanism(_reprintWindow.VoucherSeries, _reprintWindow.VoucherNo);
                }
                else
                {
                    // Confirming with an invalid entry reopens the reprint dialog. The result is
                    // always true.
                    ReprintTransaction();
                }
            }
            return true;
        }

        /// <summary>
        /// Reprints the mechanism.
        /// </summary>
        /// <param name="reprintVoucherSeries">The reprint voucher series.</param>
        /// <param name="reprintVoucherNo">The reprint voucher no.</param>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            string voucherSeries_Reprint = reprintVoucherSeries;
            int voucherNo_Reprint = reprintVoucherNo;
            // Set before the reprint because PrintMechanism reads the shared voucherNo field.
            voucherNo = voucherNo_Reprint;

            DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);

            // The screen is refreshed whether or not the reprint succeeded.
            RefreshTransaction();
        }

        /// <summary>
        /// Does the reprint mechanism.
        /// </summary>
        /// <param name="voucherSeries_Reprint">The voucher series_ reprint.</param>
        /// <param name="voucherNo_Reprint">The voucher no_ reprint.</param>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement _xeleEdit = new XElement("Voucher", new XElement("VoucherData",
                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("VS", voucherSeries_Reprint),
                                new XAttribute("VN", voucherNo_Reprint)));

                string _dataFromLandevelDB = dch.GetResultFromDataBase(SPName.ProcTransInfo.ToString(), _xeleEdit, TransType.EditVoucher.ToString());

                if (!string.IsNullOrEmpty(_dataFromLandevelDB))
                {
                    ClearingTheTransactionValues();

                    XElement _xeleDataFromDB = XElement.Parse(_dataFromLandevelDB);

                    string _lastVNo = _xeleDataFromDB.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    string[] _vsAndVn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_lastVNo);
                    // The series is borrowed from the fetched voucher only for printing, and the
                    // menu's last series is put back right after.
                    _voucherSeries = _vsAndVn[0];

                    // The fill passes the current editMode, unlike edit and view, which set it to
                    // true first.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(_xeleDataFromDB, true, editMode);

                    bool printed = PrintMechanism(2);
                    _voucherSeries = _fmData.LastVoucherSeries;

                    return printed;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    // An empty reply reopens the reprint dialog and then falls through to return
                    // false.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Configures the transaction process.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        private bool ConfigureTransactionProcess()
        {
            return new RalbeFen.Helpers.ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Valids the transaction process.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        private bool ValidTransactionProcess()
        {

            // Branch, student name, academic year and group are all required. Null objects and ids
            // of zero or less fail with the same message.
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id <= 0 || string.IsNullOrEmpty(_viewModel._headerData.StudentName) || _viewModel._headerData.Branch.Id <= 0 ||
                _viewModel._headerData.AcademicYear == null || _viewModel._headerData.AcademicYear.Id <= 0 || _viewModel._headerData.Group == null || _viewModel._headerData.Group.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please Enter Required Fields.");
                return false;
            }
            else
            {
                // After the fixed checks pass, the configuration helper runs the required-field
                // checks for fields marked in wpHeader.
                bool _flag = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (_flag)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter Required Fields.");
                    return false;
                }
            }
        }

        /// <summary>
        /// Deletes the mechanism.
        /// </summary>
        private void DeleteMechanism()
        {
            // The dialog gets the current form date as a string together with the menu data.
            NewDeleteTransactionWindow _deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            _deleteWindow.txtVoucherNo.Focus();
            _deleteWindow.cwin.ShowDialog();

            if (_deleteWindow.cwin.OKClicked)
            {
                DeleteMechanism(_deleteWindow.VoucherSeries, _deleteWindow.VoucherNo);
            }
        }

        /// <summary>
        /// Deletes the mechanism.
        /// </summary>
        /// <param name="deleteVoucherSeries">The delete voucher series.</param>
        /// <param name="deleteVoucherNo">The delete voucher no.</param>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            // A zero number or an empty series reopens the dialog, so the two overloads loop until
            // a valid voucher is given or the user cancels.
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                int status = ch.TransactionsDeletionProcess(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.ProcTransInfo.ToString());

                // Status 3 from the deletion helper reopens the dialog. Any other status refreshes
                // the screen.
                if (status == 3)
                {
                    DeleteMechanism();
                }
                else
                {
                    RefreshTransaction();
                }
            }
            else
            {
                DeleteMechanism();
            }
        }

        /// <summary>
        /// Views the transaction process.
        /// </summary>
        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow _viewTransWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            _viewTransWindow.txtVoucherNo.Focus();
            _viewTransWindow.cwin.ShowDialog();

            // Cancelling refreshes the screen. Confirming with an invalid entry simply returns,
            // which differs from edit, where the dialog reopens.
            if (_viewTransWindow.cwin.OKClicked)
            {
                if (_viewTransWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_viewTransWindow.VoucherSeries))
                {
                    ViewMechanism(_viewTransWindow.VoucherSeries, _viewTransWindow.VoucherNo);
                }
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Views the mechanism.
        /// </summary>
        /// <param name="editVoucherSeries">The edit voucher series.</param>
        /// <param name="editVoucherNo">The edit voucher no.</param>
        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            string _mode = DoViewMechanism(editVoucherSeries, editVoucherNo);


            // Runs whether or not the fetch worked and switches the display to mode 2, after
            // DoViewMechanism used mode 1.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);

            if (!string.IsNullOrEmpty(_mode))
            {
                // DoViewMechanism set editMode to true for the fill. Resetting it here means a
                // later save inserts a new voucher.
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
            else
            {
                RefreshTransaction();
            }
        }

        /// <summary>
        /// Does the view mechanism.
        /// </summary>
        /// <param name="voucherSeries_Edit">The voucher series_ edit.</param>
        /// <param name="voucherNo_Edit">The voucher no_ edit.</param>
        private string DoViewMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string _mode = string.Empty;
            try
            {
                XElement _xeleView = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit)));

                // The raw reply is also what this method returns. ViewMechanism reads a non-empty
                // string as success.
                _mode = dch.GetResultFromDataBase(SPName.ProcTransInfo.ToString(), _xeleView, TransType.EditVoucher.ToString());

                if (!string.IsNullOrEmpty(_mode))
                {
                    ClearingTheTransactionValues();

                    XElement _xeleDataFromDB = XElement.Parse(_mode);

                    // editMode is true only for the fill call. ViewMechanism turns it off again
                    // after a successful load.
                    editMode = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoNew(_xeleDataFromDB, true, editMode);
                    editedVoucherNo = voucherNo_Edit;
                    
                    string _lastVNo = _xeleDataFromDB.Element("Voucher").Attribute("VoucherNo").Value.ToString();
                    _viewModel._headerData.LastVNo = _lastVNo;
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                    string[] _vsAndVn = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_lastVNo);
                    editedVoucherSeries = _vsAndVn[0];
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    editMode = false;
                    // An empty reply reopens the view dialog through ViewTransaction before this
                    // call returns.
                    ViewTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return _mode;
        }

        /// <summary>
        /// Manuals the voucher transaction process.
        /// </summary>
        private int ManualVoucherTransactionProcess()
        {
            // A voucher loaded for editing is dropped first, so the manual voucher always starts
            // as a new insert.
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();

            return 1;
        }

        /// <summary>
        /// Manus the voucher process.
        /// </summary>
        private void ManuVoucherProcess()
        {
			 // The series is computed with the manual flag 0 and no previous series, so it is
			 // based only on date and branch.
			 _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData _mvData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);

            if (_mvData.saveClicked || _mvData.printClicked)
            {
                _viewModel._headerData.VoucherNo = _mvData.VoucherNo;
                _voucherSeries = _mvData.VoucherSeries;
                // The number chosen in the dialog becomes the shared voucherNo, which is later
                // sent by GetXElementForSave and used for printing.
                voucherNo = _viewModel._headerData.VoucherNo;
                _viewModel._headerData.VoucherSeries = _mvData.VoucherSeries;
                if (voucherNo > 0)
                {
                    // ManualVoucher 1 makes the series and voucher element builders treat the
                    // number as entered by the user. Only a positive number gets this far.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (_mvData.saveClicked)
                    {
                        int _saveResult = this.SaveTransaction();
                    }
                    else if (_mvData.printClicked)
                    {
                        bool ss = this.PrintTransaction();
                    }
                }
            }
            // Manual flag, number and edit mode are reset on every exit, so the next normal save
            // goes back to numbering from the database.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        #endregion Transactions

        #region CommonComboBoxRelatedEvents
        /// <summary>
        /// Handles the PreviewTextInput event of the comboBranch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is matched against the same BranchList that is the combo's ItemsSource.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }
        /// <summary>
        /// Handles the PreviewKeyDown event of the comboBranch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys are handled by the configuration helper with the branch list and master type.
            // The final argument is 0 here.
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch, 0);
        }
        #endregion

        #region imageProcessing
        /// <summary>
        /// Handles the Click event of the btnImage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            // Only files inside the application's base directory are accepted. The directory is
            // created if it does not exist.
            string filePath = AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo di = new DirectoryInfo(filePath);
            if (!di.Exists) di.Create();
            OpenFileDialog OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.InitialDirectory = @filePath;
            OpenFileDialog.Filter = "PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPG (*.jpg)|*.jpg|TIFF (*.tif)|*.tif";
            // Cancelling leaves FileName empty, so the block below is skipped and the current
            // photo stays.
            OpenFileDialog.ShowDialog();

            if (!string.IsNullOrEmpty(OpenFileDialog.FileName))
            {
                // The old photo is cleared as soon as a file is chosen, so a rejected choice still
                // leaves no photo.
                ClearImage();
                // The check is a plain string prefix test against the base directory, which ends
                // with a separator, so a file in a subfolder of it also passes.
                if (OpenFileDialog.FileName.StartsWith(filePath))
                {
                    if (File.Exists(OpenFileDialog.FileName))
                    {
                        _viewModel._headerData.ImagePath = OpenFileDialog.FileName;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Proper Image.");
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClearImage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            ClearImage();
        }

        /// <summary>
        /// Clears the image.
        /// </summary>
        public void ClearImage()
        {
            // The image is replaced with an empty BitmapImage, and the stored path is emptied for
            // the next save.
            imgPhoto.Source = new BitmapImage();
            _viewModel._headerData.ImagePath = string.Empty;
        }

        /// <summary>
        /// Handles the Click event of the btnImage2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnImage2_Click(object sender, RoutedEventArgs e)
        {
            // Works the same way as btnImage_Click, but fills FatherImagePath for the second
            // image.
            string filePath = AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo di = new DirectoryInfo(filePath);
            if (!di.Exists) di.Create();
            OpenFileDialog OpenFileDialog = new OpenFileDialog();
            OpenFileDialog.InitialDirectory = @filePath;
            OpenFileDialog.Filter = "PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPG (*.jpg)|*.jpg|TIFF (*.tif)|*.tif";
            OpenFileDialog.ShowDialog();

            if (!string.IsNullOrEmpty(OpenFileDialog.FileName))
            {
                ClearImage2();
                if (OpenFileDialog.FileName.StartsWith(filePath))
                {
                    if (File.Exists(OpenFileDialog.FileName))
                    {
                        _viewModel._headerData.FatherImagePath = OpenFileDialog.FileName;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Proper Image.");
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClearImage2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClearImage2_Click(object sender, RoutedEventArgs e)
        {
            ClearImage2();
        }

        /// <summary>
        /// Clears the image2.
        /// </summary>
        public void ClearImage2()
        {
            // The second photo's path is emptied as well, so PreparePhotoDataXElement does not
            // send a stale path.
            img2Photo.Source = new BitmapImage();
            _viewModel._headerData.FatherImagePath = string.Empty;
        }
        #endregion imageProcessing

    }
}
