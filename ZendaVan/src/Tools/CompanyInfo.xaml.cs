/*
 * A WPF user control that edits a company's settings: company details, print design, email
 * configuration, bank details and a grid of period-locking date ranges. The constructor binds each
 * panel to a part of one CompanyInfoViewModel, loads the saved values through a select stored
 * procedure in GetData, and then applies role-based screen configuration to the company panel.
 * Adding a lock period first checks it against the accounting year and then appends it to the
 * grid's collection. Saving turns the view model and the password box value into XML and sends it
 * to a save procedure. The configuration button reuses the header column list that
 * ApplyingScreenConfiguration captured.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using ZendaVan.DataModel;
using ZendaVan.Tools;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using System.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using System.Windows;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Interaction logic for Company Info
    /// </summary>
    public partial class CompanyInfo : UserControl
    {
        /// <summary>
        /// Holds every bound object, so an edit in one panel shows wherever the same object is
        /// bound.
        /// </summary>
        public CompanyInfoViewModel _viewModel;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        int _menuItemId;
        /// <summary>
        /// Holds the Header column elements from the screen configuration and is handed to the
        /// configuration window.
        /// </summary>
        List<XElement> columnsXEleList;
        #region Public Constractors
        public CompanyInfo()
        {
            InitializeComponent();
            _viewModel = new CompanyInfoViewModel(Convert.ToInt32(MenuItemId.CompanyInfo));
            _menuItemId = Convert.ToInt32(MenuItemId.CompanyInfo);
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();

            // wpCompanyInfo and wpPrintDesign share _companyInfoData, so both panels show and edit
            // the same fields.
            wpDates.DataContext = _viewModel._periodLockingData;
            wpCompanyInfo.DataContext = _viewModel._companyInfoData;
            wpPrintDesign.DataContext = _viewModel._companyInfoData;
            wpEmailConfiguration.DataContext = _viewModel._mailData;
            spBankInfo.DataContext = _viewModel._bankInfoData;
            dgBody.ItemsSource = _viewModel._periodLockingDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            comboCompanyCurrency.ItemsSource = new ListHelper().GetCommonMstDataList(MstTypeId.Currency);
            comboStkValuation.ItemsSource = _viewModel.StkValuationList;
            comboState.ItemsSource = _viewModel.StatesList;
            comboVoucherCharacter.ItemsSource = _viewModel.VoucherCharacterlist;
            // GetData runs after the combo sources are set because it may default VoucherCharacter
            // to the first VoucherCharacterlist entry. The column list is created before
            // ApplyingScreenConfiguration, which may replace it.
            GetData();
            columnsXEleList = new List<XElement>();
            ApplyingScreenConfiguration();
        }
        /// <summary>
        /// Only builds the visual tree: no view model, helpers, bindings or data load are set up.
        /// </summary>
        public CompanyInfo(Boolean configuration)
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows 1-based row numbers, so the row at index 0 gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The password is read straight from the PasswordBox because its Password property
            // cannot be data-bound in WPF.
            XElement xdata = _viewModel.CompanyInfoXElementData(txtPassword.Password);
            string result = dch.GetResultFromDataBase(SPName.FensaLia_LandevelGSP_Save_CompanyInfo.ToString(), xdata, TransType.Insert.ToString());
            // An empty result counts as success, and then the period-locking grid is emptied. A
            // non-empty result shows nothing here.
            if (String.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Company Info Saved Successfully");
                _viewModel._periodLockingDataSource.Clear();
            }
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Sends an empty CompanyInfo element as a select. Each child of the returned XML fills the
        /// company data, and a child with nested elements also fills the period-locking and mail
        /// data, whose password is then copied into the PasswordBox.
        /// </summary>
        private void GetData()
        {
            XElement xData = new XElement("CompanyInfo");
            string result = dch.GetResultFromDataBase(SPName.FensaLia_LandevelGSP_Get_CompanyInfo.ToString(), xData, TransType.Select.ToString());
            if (String.IsNullOrEmpty(result) == false)
            {
                XElement xResult = XElement.Parse(result);
                foreach (XElement xCompanyInfo in xResult.Elements())
                {
                    _viewModel.SetCompanyInfoData(xCompanyInfo);

                    if (xCompanyInfo.HasElements)
                    {
                        _viewModel.SetPeriodLockingData(xCompanyInfo);
                        txtPassword.Password = _viewModel._mailData.Password;
                    }
                }
            }
            // An Id of 0 means no voucher character was loaded, so the first list entry becomes
            // the default.
            if (_viewModel._companyInfoData.VoucherCharacter.Id == 0)
            {
                _viewModel._companyInfoData.VoucherCharacter = _viewModel.VoucherCharacterlist[0];
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearAndFocus();
        }
        private void ClearAndFocus()
        {
            _viewModel.ClearFields();
        }
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // The row that is removed is the item of the current cell, not the selected rows. The
            // row headers are renumbered afterwards because LoadingRow does not fire again for
            // rows that are already loaded.
            if (_viewModel._periodLockingDataSource.Count > 0)
            {
                PeriodLockingData PeriodLockingDatas = dgBody.CurrentCell.Item as PeriodLockingData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._periodLockingDataSource.Remove(PeriodLockingDatas);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._periodLockingDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            // Runs whether or not a row was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Both dates must fall inclusively inside the accounting year. For example, with a
            // year of 1 Apr to 31 Mar, the range 10 May to 20 May passes, while 25 Mar to 5 Apr
            // fails on ToDate.
            if (_viewModel._periodLockingData.FromDate >= _viewModel._companyInfoData.AccountingYearFromDate && _viewModel._periodLockingData.FromDate <= _viewModel._companyInfoData.AccountingYearToDate &&
                _viewModel._periodLockingData.ToDate >= _viewModel._companyInfoData.AccountingYearFromDate && _viewModel._periodLockingData.ToDate <= _viewModel._companyInfoData.AccountingYearToDate)
            {
                // The From date must be strictly earlier than the To date, so a single-day range
                // such as 10 May to 10 May is rejected.
                if (!_viewModel._periodLockingData.FromDateAsString.Equals(_viewModel._periodLockingData.ToDate) && ((_viewModel._periodLockingData.FromDate < _viewModel._periodLockingData.ToDate)))
                {
                    // Only an exact match on the From and To pair counts as a duplicate, so 1 May
                    // to 31 May and 15 May to 15 Jun can both be added.
                    List<PeriodLockingData> Acccheck = _viewModel._periodLockingDataSource.Where(x => x.FromDate.Equals(_viewModel._periodLockingData.FromDate) && x.ToDate.Equals(_viewModel._periodLockingData.ToDate)).ToList();

                    if (Acccheck != null && Acccheck.Count == 0)
                    {
                        // A new object is added instead of the bound input object, so later edits
                        // in the date fields do not change rows already in the grid.
                        PeriodLockingData PeriodLocking = new PeriodLockingData();
                        PeriodLocking.FromDate = _viewModel._periodLockingData.FromDate;
                        PeriodLocking.ToDate = _viewModel._periodLockingData.ToDate;
                        PeriodLocking.FromDateStr = _viewModel._periodLockingData.FromDateAsString;
                        PeriodLocking.ToDateStr = _viewModel._periodLockingData.ToDateAsString;
                        PeriodLocking.PeriodLock = _viewModel._periodLockingData.PeriodLock;
                        _viewModel._periodLockingDataSource.Add(PeriodLocking);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "From Date, To Date already added, Please enter valid From Date, To Date");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Valid From Date, To Date.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Valid From Date, To Date.");
            }
        }

        private void btnPrintDesign_Click(object sender, RoutedEventArgs e)
        {
            NewPrintDesignHelper pph = new NewPrintDesignHelper(Convert.ToInt32(MenuItemId.CompanyInfo),PrintMode.Print.ToString());
            pph.PrintDesignProcess(null, null, null, PrintMode.Print.ToString());
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // A cancelled dialog leaves FileName empty, and then the image path keeps its earlier
            // value.
            openFileDialog.ShowDialog();
            if(String.IsNullOrEmpty(openFileDialog.FileName) == false)
            {
                _viewModel._companyInfoData.ImagePath = openFileDialog.FileName;
            }
        }
        #endregion

        /// <summary>
        /// Opens the column configuration dialog. On OK, it saves the settings and asks
        /// ConfigurationHelper to refresh this screen's menu item.
        /// </summary>
        private void btnConfiguration_Click(object sender, RoutedEventArgs e)
        {
            ConfigWindowUC ConfigWindowSample = new ConfigWindowUC();

            ConfigWindowSample.FillingHeaderFields(columnsXEleList);
            ConfigWindowSample.cwin.ShowDialog();

            if (ConfigWindowSample.cwin.OKClicked)
            {
                ConfigWindowSample.SaveProcess();
                LandevelMenuItemData NamePair = new LandevelMenuItemData();
                NamePair.MenuItemId = _menuItemId;
                NamePair.MenuItemName = "Company Info";
                ch.NewMenuCallingWhenRefreshTransaction(NamePair);
            }
        }
        void ApplyingScreenConfiguration()
        {
            // Loads the configuration for this menu item and the logged-in user's role. Only the
            // Header element is used.
            XElement xElement = ch.GetScreenConfigurationData(_menuItemId, LoginUserSession._userRoleId);

            if (xElement != null && xElement.HasElements)
            {
                foreach (XElement xEle in xElement.Elements())
                {
                    if ((xEle.Name.ToString()) == "Header")
                    {
                        columnsXEleList = xEle.Elements().ToList();
                        // Applies the configured header fields to the company data and the
                        // wpCompanyInfo panel.
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(columnsXEleList, _viewModel._companyInfoData, wpCompanyInfo);
                    }
                }
            }
        }

        private void btnNote_Click(object sender, RoutedEventArgs e)
        {
            // Shows fixed SMTP host and port hints for filling in the email configuration.
            msh.MessageBox(MessageType.Information, "Yahoo SMTP Id is 'smtp.mail.yahoo.com' and Port No is '587'.\nGmail SMTP Id is 'smtp.gmail.com' and Port No is '587'. \nHotMail SMTP Id is 'smtp.live.com' and Port No is '587'. \n");
        }
    }
}
