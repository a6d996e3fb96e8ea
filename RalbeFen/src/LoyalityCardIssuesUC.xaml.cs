/*
 * Lets an operator pair a chosen party with card numbers, collect the pairs in a grid, and save
 * them all to the database in one call. The header fields bind to _headerData. Add or Enter copies
 * the header pair into _bodyDataSource after the database and the grid are checked for that card
 * number. Save turns every row into XML for one stored-procedure call, then clears the grid and
 * closes the hosting window. The constructor used decides whether the combo lists PartyMstData or
 * CommonMstData items and which lookup helpers its key handlers call.
 */
namespace RalbeFen
{
    using GarlaRex;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Xml.Linq;
    using PrivoLia;
    using ZendaVan;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;


    /// <summary>
    /// Interaction logic for LoyalityCardIssuesUC.xaml
    /// </summary>
    public partial class LoyalityCardIssuesUC : UserControl
    {
        public List<PartyMstData> _partyList;
        public List<CommonMstData> _commonMstPartyList;
        /// <summary>
        /// Compared with MenuItemId.SaleWindowNonTax in the combo handlers to choose which party
        /// groups the lookup offers.
        /// </summary>
        Int32 _menuItemId = 0;
        /// <summary>
        /// Holds the party and card number being entered. Each added row reuses this same Party
        /// object by reference.
        /// </summary>
        public LoyalityCardIssueData _headerData;
        /// <summary>
        /// Rows shown in dgBody. On save, each row's Party id and CardNo become one XML element.
        /// </summary>
        public ObservableCollection<LoyalityCardIssueData> _bodyDataSource;
        public CustomWindow lciwin;
        GarlaRex.MSGHelper msh;
        ConfigurationHelper ch;
        /// <summary>
        /// Only the CommonMstData constructor sets this. When true, the combo handlers search
        /// _commonMstPartyList instead of _partyList.
        /// </summary>
        private bool fromAccouns = false;
        DataConnHelper dch;

        /// <summary>
        /// Creates the hosting 550x400 Save/Cancel window and wires its Save button to btnOk_Click.
        /// _commonMstPartyList stays null with this constructor.
        /// </summary>
        public LoyalityCardIssuesUC(List<PartyMstData> partyList, int menuItemId)
        {
            InitializeComponent();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lciwin = new CustomWindow(this, "Save", "Cancel", "Loyality Card Issues", true);
            lciwin.Width = 550;
            lciwin.Height = 400;
            _menuItemId = menuItemId;
            _partyList = partyList;
            _headerData = new PrivoLia.LoyalityCardIssueData();
            msh = new GarlaRex.MSGHelper();
            _bodyDataSource = new ObservableCollection<LoyalityCardIssueData>();
            wpHeader.DataContext = _headerData;
            dgBody.ItemsSource = _bodyDataSource;
            comboCustomer.ItemsSource = _partyList;
            dgBody.LoadingRow += dgBody_LoadingRow;
            lciwin.btnOk.Click += btnOk_Click;
            this.Loaded += LoyalityCardIssuesUC_Loaded;
        }
        /// <summary>
        /// Differs from the other constructor by showing items through their Name property and
        /// setting fromAccouns. _partyList stays null here.
        /// </summary>
        public LoyalityCardIssuesUC(List<CommonMstData> partyList, int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            comboCustomer.DisplayMemberPath = "Name";
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lciwin = new CustomWindow(this, "Save", "Cancel", "Loyality Card Issues", true);
            lciwin.Width = 550;
            lciwin.Height = 400;
            this.fromAccouns = true;
            _commonMstPartyList = partyList;
            _headerData = new PrivoLia.LoyalityCardIssueData();
            msh = new GarlaRex.MSGHelper();
            _bodyDataSource = new ObservableCollection<LoyalityCardIssueData>();
            wpHeader.DataContext = _headerData;
            dgBody.ItemsSource = _bodyDataSource;
            comboCustomer.ItemsSource = _commonMstPartyList;
            dgBody.LoadingRow += dgBody_LoadingRow;
            lciwin.btnOk.Click += btnOk_Click;
            this.Loaded += LoyalityCardIssuesUC_Loaded;
        }

        private void LoyalityCardIssuesUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(wpHeader);
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // With no rows, only a warning is shown and nothing is sent.
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                XElement xbody = new XElement("LoyalityCard");
                foreach (LoyalityCardIssueData _body in _bodyDataSource)
                {
                    // Two rows give, for example, LoyalityCard with children LoyalityCardData
                    // MstId="5" CardNo="A1" and LoyalityCardData MstId="7" CardNo="B2".
                    XElement xheader = new XElement("LoyalityCardData", new XAttribute("MstId", _body.Party.BaseData.Id), new XAttribute("CardNo", _body.CardNo));
                    xbody.Add(xheader);
                }
                // The returned result is not read, so the success message follows whatever the
                // call returns.
                var result = dch.GetResultFromDataBase(SPName.SP_ADD_LOYALITY_CARD_ISSUES.ToString(), xbody, TransType.LOYALITY_CARD_INSERT.ToString());
                msh.MessageBox(MessageType.Message, "New CardNo's Are Added Successfully");
                _bodyDataSource.Clear();
                lciwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Insert The CardNo's");
            }
        }
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddingCardNoAndCustomerToBodyProcess();
        }

        private void AddingCardNoAndCustomerToBodyProcess()
        {
            // _headerData.Party and its BaseData must be set before this runs. A party id of 0 or
            // an empty card number stops the add.
            if (((_headerData.Party.BaseData.Id > 0) && !string.IsNullOrEmpty(_headerData.CardNo)))
            {
                // The database check runs before the grid check, so every add attempt makes one
                // database call.
                if (!DuplicateMasterExists())
                {
                    if (!CheckDuplicateCardNoExistInBody())
                    {
                        LoyalityCardIssueData _emptyRow = new LoyalityCardIssueData();
                        _emptyRow.Party = _headerData.Party;
                        _emptyRow.CardNo = _headerData.CardNo;
                        _bodyDataSource.Add(_emptyRow);
                        // Only the card number is cleared, so the same party stays selected for
                        // the next card.
                        _headerData.CardNo = string.Empty;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "This Card No Is Added");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Duplicate CardNo's Are Not Allowed");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please Enter The Required Fields");
            }
        }
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DeleteRowProcess();
        }

        private void DeleteRowProcess()
        {
            // Switches the grid to full-row selection before the current row is read.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_bodyDataSource.Count > 0)
            {
                // The row comes from the current cell's item. If that item is not a
                // LoyalityCardIssueData, curCell is null and Remove finds nothing to delete.
                var curCell = dgBody.CurrentCell.Item as LoyalityCardIssueData;
                if (msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _bodyDataSource.Remove(curCell);
                    // Headers are set only as rows load, so the remaining rows are renumbered
                    // after a removal.
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);
                    msh.MessageBox(MessageType.Message, "Row deleted successfully.");
                }
            }
        }

        /// <summary>
        /// Sends the card number with the LOYALITY_CARD_EXISTS transaction type and reads the
        /// result as a count. Only a non-empty result that parses to 0 returns false. For example,
        /// "0" gives false, while "3" or an empty result gives true. A non-numeric result makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private bool DuplicateMasterExists()
        {
            int masterCount = 0;
            XElement xElement = new XElement("Data", new XAttribute("CardNo", _headerData.CardNo));
            var result = dch.GetResultFromDataBase(SPName.SP_ADD_LOYALITY_CARD_ISSUES.ToString(), xElement, TransType.LOYALITY_CARD_EXISTS.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                masterCount = Convert.ToInt32(result);

                if (masterCount == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses string.Equals, which is ordinal and case-sensitive, so "a1" does not match "A1".
        /// </summary>
        private Boolean CheckDuplicateCardNoExistInBody()
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                foreach (LoyalityCardIssueData _body in _bodyDataSource)
                {
                    if (_body.CardNo.Equals(_headerData.CardNo))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void txtCardNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the card-number box adds the pair just as the Add button does.
            if (e.Key == Key.Return)
            {
                AddingCardNoAndCustomerToBodyProcess();
            }
        }

        /// <summary>
        /// When fromAccouns is set, searches the common master list with PartiesGroup. On the
        /// non-tax sale menu, the login option chooses customer accounts only or all parties, in
        /// both cases with cash, bank and OD accounts. Otherwise, plain PartiesGroup is used.
        /// </summary>
        private void comboCustomer_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (fromAccouns)
            {
                ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, (sender as ComboBox), e, _commonMstPartyList, MasterType.SalesInvoiceCashAccount);
            }
            else if (_menuItemId == Convert.ToInt32(MenuItemId.SaleWindowNonTax))
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    ch.PartyComboBox_PreviewTextInput((sender as ComboBox), e, _partyList, string.Empty, new MstTypeGroup().CustomerAccountsWithCashBankODAccounts);
                }
                else
                {
                    ch.PartyComboBox_PreviewTextInput((sender as ComboBox), e, _partyList, string.Empty, new MstTypeGroup().PartiesGroupWithCashBankODAccounts);
                }
            }
            else
                ch.PartyComboBox_PreviewTextInput((sender as ComboBox), e, _partyList, string.Empty, new MstTypeGroup().PartiesGroup);
        }

        /// <summary>
        /// Makes the same three-way group choice as the text-input handler. Every branch passes
        /// MasterType.SalesInvoiceCashAccount and 0.
        /// </summary>
        private void comboCustomer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (fromAccouns)
            {
                ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroup, (sender as ComboBox), e, _commonMstPartyList, MasterType.SalesInvoiceCashAccount, 0);

            }
            else if (_menuItemId == Convert.ToInt32(MenuItemId.SaleWindowNonTax))
            {
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, (sender as ComboBox), e, _partyList, MasterType.SalesInvoiceCashAccount, 0);
                }
                else
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (sender as ComboBox), e, _partyList, MasterType.SalesInvoiceCashAccount, 0);
                }
            }
            else
                ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().PartiesGroup, (sender as ComboBox), e, _partyList, MasterType.SalesInvoiceCashAccount, 0);
        }
    }
}
