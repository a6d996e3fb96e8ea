/*
 * A WPF user control that implements ITransaction for a notice board voucher, whose header is a
 * date and four narration lines. Saving, updating and printing build a Trans XElement in
 * GetXElementForSave and send it to the TP_InsertTransactionData stored procedure with a
 * TransType. Editing, viewing and reprinting send a VoucherRead request and fill the header back
 * from the returned XML. The fields editMode, voucherNo, _voucherSeries, editedVoucherNo,
 * editedVoucherSeries and _viewModel._transId carry state between these paths. EditProcess must
 * succeed before a save becomes an update, because it sets editMode, the edited voucher and the
 * TransId that the update sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using PrivoLia;
using TalleTor;
using TalleTor.Rules;
using RalbeFen.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using GarlaRex;
using GarlaRex.Helpers;
using ValdaVio;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    public partial class NoticeBoardPrintingUC : UserControl, ITransaction
    {
        #region Private Veriables
        /// <summary>
        /// Menu item data: supplies MenuItemId and LockDays, plus the last voucher series and
        /// number. SaveMechanism overwrites those two after a successful insert so that later
        /// displays show the newest voucher.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// True from a successful EditProcess read until the next successful update. While true,
        /// SaveTransaction and PrintTransaction take the update path and GetXElementForSave leaves
        /// out the voucher element.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Set from the parsed stored-procedure result on insert, from the dialog on reprint, or
        /// from editedVoucherNo on an update made for printing. PrintMechanism reads it.
        /// </summary>
        int voucherNo;
        /// <summary>
        /// Passed back into GetAdvancedVoucherSeries as its last argument on every save, and read
        /// by PrintMechanism to label the print.
        /// </summary>
        string _voucherSeries;
        /// <summary>
        /// The voucher being edited, set by EditProcess. UpdateMechanism hands it to the
        /// edit-insertion step and, in print mode, copies it into voucherNo.
        /// </summary>
        int editedVoucherNo;
        string editedVoucherSeries;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        NoticeBoardViewModel _viewModel;
        DataConnHelper dch;
        /// <summary>
        /// Joins a series and number into one display string, splits such a string back apart, and
        /// refreshes the last-voucher display.
        /// </summary>
        GarlaRex.VoucherSeriesNoDisplayHelper vsd;
        #endregion

        #region UC Constructer Section
        /// <summary>
        /// Creates the view model before binding, so both header panels share one header data
        /// object. Screen configuration runs after LastVNo is set, and the display call waits for
        /// the Loaded event.
        /// </summary>
        public NoticeBoardPrintingUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            vsd = new GarlaRex.VoucherSeriesNoDisplayHelper();
            _viewModel = new NoticeBoardViewModel(fmData.MenuItemId);
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // The combined last-voucher string comes from the menu data, so it is shown even
            // before anything is saved here.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            ApplyingScreenConfiguration();
            this.Loaded += NoticeBoardPrintingUC_Loaded;
        }
        /// <summary>
        /// Runs only InitializeComponent. The helpers and view model stay unset, so this instance
        /// provides only the visual tree.
        /// </summary>
        public NoticeBoardPrintingUC(bool forConfiguration)
        {
            this.InitializeComponent();
        }
        private void NoticeBoardPrintingUC_Loaded(object sender, RoutedEventArgs e)
        {
            
            // Pushes the LastVNo string built in the constructor into the voucher display.
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
        }

        /// <summary>
        /// Applying the the screen config by using "HowtoShow" attribute usage
        /// Regarding this it may be role based screen
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
           // The configuration is looked up per menu item and per role of the logged-in user. A
           // null or childless result falls through to the default setup in the else branch.
           XElement configXml = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (configXml != null && configXml.HasElements)
            {
                foreach (XElement xEle in configXml.Elements())
                {
                    // Only children named "Header" are applied; any other child element is
                    // skipped.
                    if (xEle.Name.ToString() == "Header")
                    {
                        List<XElement> xEleList = new List<XElement>();
                        xEleList = xEle.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xEleList, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(xEleList, wpVoucherDisplay);
                        // Counts the header panels left visible after configuration. The foreach
                        // casts every child to StackPanel, so a child of another type throws
                        // InvalidCastException.
                        int count = 0;
                        foreach (StackPanel wp in wpHeader.Children)
                        {
                            if (wp.Visibility == Visibility.Visible)
                            {
                                count = count + 1;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(count);
                    }
                }
            }
            else
            {
                // With no configuration, the helper still gets an empty list so header fields
                // receive their default setup.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
            }
        }

        /// <summary>
        /// Picks a MaxHeight band: 17–20 visible fields gives 180, 13–16 gives 150, 12 or fewer
        /// gives 700. The bands don't overlap, so at most one applies, and 21 or more leaves
        /// MaxHeight unchanged. For example, 14 visible fields gives 150.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 700;
            }
        }
        #endregion

        #region ITransaction interface Members.

        /// <summary>
        /// The ITransaction members below delegate to the private process methods or to the
        /// configuration helper.
        /// </summary>
        public int TransID { get; set; }
        public string TransName { get; set; }
        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }
        public void EditTransaction()
        {
            EditTransactionProcess();
        }
        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }
        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }
        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        /// <summary>
        /// Refresh and clear both pass the menu data to the configuration helper rather than
        /// resetting fields locally.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }
        /// <summary>
        /// Cancel, Import and ManualVoucher do no work and return 1.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Returns 1 whatever happened in the delete dialog.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.NoticeBoardPrinting, _fmData);
            return 1;
        }
        public int ImportTransaction()
        {
            return 1;
        }
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }
        public int ManualVoucherTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Returns the header date and the menu's lock days; the caller does the comparison.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion ITransaction interface Members.
        
        #region GettingXElement Methods
        /// <summary>
        /// Builds a Trans root element and recalculates the series from the menu id and header date
        /// on every call. In edit mode only the header element is added. For a new voucher the
        /// voucher element comes first, then the header.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId,_viewModel._headerData.Date,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,0,_voucherSeries);
            // The voucher element takes the edited number, the edit flag and the current transId
            // alongside the new series and number.
            XElement voucherXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId,_voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId);
            XElement headerXEle = _viewModel.GetHeaderDataXElement();
            if (editMode)
            {
                trans.Add(headerXEle);
            }
            else
            {
                trans.Add(voucherXEle, headerXEle);
            }
            return trans;
        }
        #endregion GettingXElement Methods        

        #region Save, Update & Edit Methodes

        /// <summary>
        /// Convert.ToInt32 turns the bool result into 1 or 0. On success the header is cleared and
        /// the last-voucher display is refreshed. The method returns 1 either way.
        /// </summary>
        private int SaveTransactionProcess()
        {
            int result = 0;
            if (!editMode)
            {
                result = Convert.ToInt32(SaveMechanism(false));
            }
            else
            {
                result = Convert.ToInt32(UpdateMechanism(false));
                if (result > 0)
                {
                    // Leaves edit mode only after a successful update, so a failed update can be
                    // retried as an update.
                    editMode = false;
                }
            }
            if (result > 0)
            {
                ClearingTheTransactionValues();
                // Overrides the local DateTime.Now set by ClearingTheTransactionValues with the
                // server date.
                _viewModel._headerData.Date = lh.GetServerDate();
                SetColorToTheLastVoucherNo();
            }
            return 1;
        }

        /// <summary>
        /// Done with SP coding (PrintConfiguration)
        /// </summary>
        /// <returns></returns>
        private bool SaveMechanism(bool printMode)
        {
            // Validates the header first; invalid input returns false with no message from here.
            bool isSaved = false;
            bool isValid = ValidTransaction();
            if (isValid)
            {
                _viewModel.BranchList = ch.GetBranchesListBranchWise();
                PartyMstData branch = new PartyMstData();
                // Searches the branch list by the exact name "Default Branch". If several match,
                // the last one wins.
                foreach (PartyMstData item in _viewModel.BranchList)
                {
                    // find the branch is Default branch
                    if (item.BaseData.Name == "Default Branch")
                    {
                        branch.BaseData.Id = item.BaseData.Id;
                    }
                }

                // The new transId is one more than the value returned for that branch, and it must
                // be set before GetXElementForSave reads it.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(branch.BaseData.Id) + 1;
                XElement saveTransXEle = GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.TP_InsertTransactionData.ToString(), saveTransXEle, LandevelEnums.TransType.VoucherSave.ToString());
                // isSaved only says the result parsed as an integer. "57" gives isSaved true,
                // voucherNo 57 and a success message. "0" gives isSaved true with no message.
                // Non-numeric text gives false, voucherNo 0 and an error message.
                isSaved =Int32.TryParse(result,out voucherNo);
                if (isSaved && voucherNo > 0)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(LandevelEnums.MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                    // Updating the menu data lets SetColorToTheLastVoucherNo show this new voucher
                    // afterwards.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (isSaved && voucherNo <= 0)
                {

                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.");
                }
            }
            return isSaved;
        }
        /// <summary>
        /// Rebuilds LastVNo from the menu's last series and number. After an edit, the display
        /// therefore returns to the newest saved voucher rather than the edited one.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
        }

        /// <summary>
        /// Records the edit through VoucherEditInsertionProcess first, then sends the header-only
        /// Trans element with VoucherUpdate. A null or empty result counts as success; any other
        /// text leaves isSaved false with no message.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool isSaved = false;
            bool isValid = ValidTransaction();
            if (isValid)
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, LandevelEnums.SPName.TP_InsertEditTransactionData.ToString());
                XElement updateTransXEle = GetXElementForSave();
                string vNo = dch.GetResultFromDataBase(LandevelEnums.SPName.TP_InsertTransactionData.ToString(), updateTransXEle, LandevelEnums.TransType.VoucherUpdate.ToString());
                if (string.IsNullOrEmpty(vNo))
                {
                    // In print mode the edited series and number are copied in, so PrintMechanism
                    // labels the print with the voucher that was updated.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    isSaved = true;
                    // Resets transId after the update so it is not reused by the next insert.
                    _viewModel._transId = 0;
                    string vSeries = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, editedVoucherNo);
                    msh.MessageBox(LandevelEnums.MessageType.Success, "Transaction '" + vSeries + "' updated successfully.");
                }
            }
            else
            {
            }

            return isSaved;
        }
        #endregion Save, Update & Edit Methodes

        #region Edit & FillvalueXEle&Filling

        private void EditTransactionProcess()
        {
           // A dialog asks for the voucher. Cancel does nothing, and OK with a zero number or
           // empty series reopens the dialog recursively.
           NewEditTransactionWindow editTrans = new NewEditTransactionWindow(_fmData);
            editTrans.txtVoucherNo.Focus();
            editTrans.cwin.ShowDialog();
            if (editTrans.cwin.OKClicked)
            {
                if (editTrans.VoucherNo > 0 && !string.IsNullOrEmpty(editTrans.VoucherSeries))
                {
                    string voucherSeries_Edit = editTrans.VoucherSeries;
                    int voucherNo_Edit = editTrans.VoucherNo;
                    DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                }
                else
                {
                    EditTransaction();
                }
            }
        }

        /// <summary>
        /// Loads the chosen voucher through EditProcess. An empty result clears edit mode and
        /// reopens the edit dialog.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string TransData = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (!string.IsNullOrEmpty(TransData))
                {
                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, e.Message);
            }
        }

        /// <summary>
        /// Reads the voucher with a VoucherRead request carrying the menu id, series (VS) and
        /// number (VN). On failure it shows a message and returns whatever TransData held, which is
        /// non-empty if the read worked but parsing failed.
        /// </summary>
        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string TransData = string.Empty;
            try
            {
                XElement VouXele = new XElement("Voucher",
                            new XElement("VoucherData",
                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("VS", voucherSeries_Edit),
                                new XAttribute("VN", voucherNo_Edit)));
                TransData = dch.GetResultFromDataBase(LandevelEnums.SPName.TP_InsertTransactionData.ToString(), VouXele, LandevelEnums.TransType.VoucherRead.ToString());

                if (!string.IsNullOrEmpty(TransData))
                {
                    XElement tempXele = XElement.Parse(TransData);
                    // editMode is set before filling so HeaderFillingValues takes the TransId from
                    // the response, which the later update needs.
                    editMode = true;
                    FillValuesOfTheTransactionForTheEditedVoucherNo(tempXele, true, editMode);
                    editedVoucherNo = voucherNo_Edit;
                    // The HeaderData element's VoucherNo attribute holds the combined
                    // series-and-number string. It is shown as-is and then split, and element 0 is
                    // kept as the edited series.
                    string vNo = tempXele.Element("HeaderData").Attribute("VoucherNo").Value.ToString();
                    _viewModel._headerData.LastVNo = vNo;
                     vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                    string[] result = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vNo);
                    editedVoucherSeries = result[0];
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Success, "Please enter valid Voucher No.");
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, e.Message);
            }
            return TransData;
        }

        /// <summary>
        /// Only HeaderData children are read, and within each one only its NoticeBoardData element.
        /// When requiredClear is false, nothing is filled.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement item in editedDataXEle.Elements())
            {
                if (item.Name.ToString() == "HeaderData")
                {
                    XElement headerXEle = item.Element("NoticeBoardData");
                    if (requiredClear)
                    {
                        HeaderFillingValues(headerXEle, editMode);
                    }
                }
            }
        }

        /// <summary>
        /// While editing proper edit id value should assigned for updation where we are filling
        /// </summary>
        /// <param name="headerXEle"></param>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // This parameter hides the field of the same name. Outside edit mode transId becomes
            // 0, so a later save inserts instead of updating.
            if (editMode)
            {
                _viewModel._transId = Convert.ToInt64(headerXEle.Attribute("TransId").Value);
            }
            else
            {
                _viewModel._transId = 0;
            }
            // The Date, Narration1–4 and, in edit mode, TransId attributes must all be present. A
            // missing one throws NullReferenceException on .Value.
            _viewModel._headerData.Date = Convert.ToDateTime(headerXEle.Attribute("Date").Value);
            _viewModel._headerData.Narration1 = headerXEle.Attribute("Narration1").Value;
            _viewModel._headerData.Narration2 = headerXEle.Attribute("Narration2").Value;
            _viewModel._headerData.Narration3= headerXEle.Attribute("Narration3").Value;
            _viewModel._headerData.Narration4 = headerXEle.Attribute("Narration4").Value;
        }
        #endregion Edit & FillvalueXEle&Filling

        #region Print
        /// <summary>
        ///  Sending three objects similar values - for the statndard xaml file we can use only one object 
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            // Three separate NoticeBoardData objects are built from the same view model for the
            // design helper.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_fmData.MenuItemId,PrintMode.PrintDesign.ToString());
            npdh.PrintDesignProcess(new NoticeBoardData(_viewModel), new NoticeBoardData(_viewModel), new NoticeBoardData(_viewModel),PrintMode.PrintDesign.ToString());
        }
        /// <summary>
        /// Saves or updates with printMode true, and prints only if that returned true. A failed
        /// save therefore prints nothing.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool isPrinted = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(SaveMechanism(true)))
                {
                    isPrinted = PrintMechanism();
                }
            }
            else
            {
                if (Convert.ToBoolean(UpdateMechanism(true)))
                {
                    // The display is reset and edit mode cleared before printing, so the next save
                    // creates a new voucher.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    isPrinted = PrintMechanism();
                }

            }
            return isPrinted;
        }

        /// <summary>
        ///  Sending three objects similar values - for the statndard xaml file we can use only one object 
        /// </summary>
        private bool PrintMechanism()
        {
            // Copies the current series and number into the header and builds their combined
            // string. It then prints a single-item list with the header passed as both first and
            // third argument.
            bool isPrinted = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            List<NoticeBoardData> _attachementViewModel = new List<NoticeBoardData>();
                NoticeBoardData nbData = new NoticeBoardData(_viewModel);
                _attachementViewModel.Add(nbData);
            isPrinted = nph.PrintProcess( _viewModel._headerData, _attachementViewModel, _viewModel._headerData, true);
            if (isPrinted)
            {
                // Only a successful print clears the header and resets the last-voucher display.
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
            }

            return isPrinted;
        }
        #endregion Print

        #region Reprint

        /// <summary>
        /// Valid input sets voucherNo and _voucherSeries before the read so PrintMechanism has
        /// them. RefreshTransaction follows whatever the print result. Invalid input reopens the
        /// dialog. Always returns true.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprint = new ReprintWindow(_fmData.MenuItemId);
            reprint.txtVoucherSeries.Focus();
            reprint.cwin.ShowDialog();
            if (reprint.cwin.OKClicked)
            {
                if (reprint.VoucherNo > 0 && !string.IsNullOrEmpty(reprint.VoucherSeries))
                {
                    string voucherSeries_Reprint = reprint.VoucherSeries;
                    int voucherNo_Reprint = reprint.VoucherNo;
                    voucherNo = voucherNo_Reprint;
                    _voucherSeries = voucherSeries_Reprint;
                    DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                    RefreshTransaction();
                }
                else
                {
                    ReprintTransaction();
                }
            }
            return true;
        }

        /// <summary>
        /// TP_InsertTransactionData- 5 - Sale Read
        /// </summary>
        /// <param name="voucherSeries_Reprint"></param>
        /// <param name="voucherNo_Reprint"></param>
        /// <returns></returns>
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement request = new XElement("Voucher",
                            new XElement("VoucherData",
                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("VS", voucherSeries_Reprint),
                                new XAttribute("VN", voucherNo_Reprint)));

                // The same VoucherRead request that EditProcess sends.
                string TransData = dch.GetResultFromDataBase(LandevelEnums.SPName.TP_InsertTransactionData.ToString(), request, LandevelEnums.TransType.VoucherRead.ToString());
                if (!string.IsNullOrEmpty(TransData))
                {
                    // The header is cleared before filling so no values from a previous entry
                    // remain.
                    ClearingTheTransactionValues();
                    XElement tempXele = XElement.Parse(TransData);
                    string vNo = tempXele.Element("HeaderData").Attribute("VoucherNo").Value.ToString();
                    // The series is split out of the stored combined number. It is replaced by the
                    // menu's last voucher series after printing, so PrintMechanism gets the
                    // voucher's own series.
                    string[] result = vsd.GetVoucherSeriesAndVoucherNoBySpliting(vNo);
                    _voucherSeries = result[0];
                    // Passes the current editMode field; outside edit mode this sets transId to 0.
                    FillValuesOfTheTransactionForTheEditedVoucherNo(tempXele, true, editMode);
                    bool printed = PrintMechanism();
                    _voucherSeries = _fmData.LastVoucherSeries;
                    return printed;
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Success, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception e)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, e.Message);
            }            
            // Reached when the read returns nothing or an exception is caught.
            return false;
        }
        #endregion Reprint

        #region Others
        /// <summary>
        /// Resets the date to local time and empties the four narrations. transId and the voucher
        /// fields are left unchanged.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            _viewModel._headerData.Date = DateTime.Now;          
          
            // / Narrartion /
            _viewModel._headerData.Narration1 = string.Empty;
            _viewModel._headerData.Narration2 = string.Empty;
            _viewModel._headerData.Narration3 = string.Empty;
            _viewModel._headerData.Narration4 = string.Empty;            
        }

        /// <summary>
        /// Hands the menu data and this control to the configuration helper and returns its result.
        /// </summary>
        private bool ConfigureTransactionProcess()
        {
            ConfigHelperForTrans cfht = new ConfigHelperForTrans();
            return cfht.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        private bool ValidTransactionProcess()
        {
            // Validation is done by the configuration helper over the fields in wpHeader.
            bool valid = ch.DoUserRequiredHeaderValidation(wpHeader);
            if (valid==true)
            {
                return true;
            }
            else
                return false;
        }

        private void DeleteMechanism()
        {
            // The dialog receives the header date as a string. Cancel does nothing, and OK with a
            // zero number or empty series reopens it.
            NewDeleteTransactionWindow delete = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString,_fmData);
            delete.txtVoucherNo.Focus();
            delete.cwin.ShowDialog();
            if (delete.cwin.OKClicked)
            {
                if (delete.VoucherNo > 0 && !string.IsNullOrEmpty(delete.VoucherSeries))
                {
                    int result = ch.TransactionsDeletionProcessForAccounting(_fmData, delete.VoucherSeries, delete.VoucherNo, LandevelEnums.SPName.TP_InsertTransactionData.ToString());
                    // A result of 3 reopens the delete dialog. Every other result refreshes the
                    // screen.
                    if (result == 3) // System date different..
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
        }
        private void ViewTransactionProcess()
        {
           // OK loads the voucher for viewing; cancel refreshes the screen.
           NewEditTransactionWindow view = new NewEditTransactionWindow(_fmData,"View Transaction");
            view.txtVoucherNo.Focus();
            view.cwin.ShowDialog();
            if (view.cwin.OKClicked)
            {
                ViewMechanism(view.VoucherSeries, view.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void ViewMechanism(string editVoucherSeries, int editVoucherNo)
        {
            // A zero number or empty series does nothing here.
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                // Loads the voucher through EditProcess, which sets editMode to true.
                string TransData = EditProcess(editVoucherSeries, editVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(TransData))
                {
                    // editMode is cleared again so that viewing never turns the next save into an
                    // update, and the session flag records that a view happened.
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                {
                    RefreshTransaction();
                }
            }
        }
        #endregion Others
        #region TextBox Focus All Selection
        /// <summary>
        /// Selecting all text on focus makes typing replace the existing narration instead of
        /// adding to it.
        /// </summary>
        private void txtNarration1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNarration1.SelectAll();
        }

        private void txtNarration2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNarration2.SelectAll();
        }

        private void txtNarration3_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNarration3.SelectAll();
        }

        private void txtNarration4_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNarration4.SelectAll();
        }    
        #endregion TextBox Focus All Selection
    }
}
