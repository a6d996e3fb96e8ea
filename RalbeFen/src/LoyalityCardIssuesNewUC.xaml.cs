namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using PrivoLia;
    using PrivoLia.MastersModel;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using TalleTor.LandevelEnums;
    using ListHelper = TalleTor.Helpers.ListHelper;
    using DataConnHelper = TalleTor.Helpers.DataConnHelper;
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// Issues a loyalty card to one customer from a sales screen: the card number and the
    /// customer's contact details are saved through LoyalityCardIssueViewModel (card and
    /// customer info in one Trans element). The callers pre-fill _headerData and read it back
    /// when lciwin was closed with Save.
    /// </summary>
    public partial class LoyalityCardIssuesNewUC : UserControl
    {
        public LoyalityCardIssueViewModel _viewModel;
        public LoyalityCardIssueData _headerData;
        public CustomWindow lciwin;
        MSGHelper msh = new MSGHelper();

        public LoyalityCardIssuesNewUC(List<PartyMstData> partyList, int menuItemId, long branchId, CommonMstData party)
        {
            InitializeComponent();
            ListHelper lh = new ListHelper();
            _viewModel = new LoyalityCardIssueViewModel();
            _viewModel._menuItemId = menuItemId;
            _viewModel.masterTypeId = menuItemId;
            _viewModel._branchId = branchId;
            _headerData = _viewModel._headerData;
            _headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(branchId.ToString());
            _headerData.HeaderBranch = _headerData.Branch;
            if (party != null && party.Id > 0)
            {
                _headerData.Party = lh.GetPartyMstDataByGivenList(party.Id, partyList);
            }
            comboCustomer.ItemsSource = partyList;
            wpHeader.DataContext = _headerData;
            lciwin = new CustomWindow(this, "Save", "Cancel", "Loyality Card Issue", true);
            lciwin.Width = 450;
            lciwin.Height = 520;
            lciwin.btnOk.Click += btnOk_Click;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_headerData.Party == null || _headerData.Party.BaseData.Id <= 0 || string.IsNullOrEmpty(_headerData.CardNo))
            {
                msh.MessageBox(MessageType.Warning, "Please select the customer and enter the card no.");
                return;
            }
            if (_viewModel.DuplicateMasterExists())
            {
                msh.MessageBox(MessageType.Warning, "Card No already exists.");
                return;
            }
            new DataConnHelper().GetResultFromDataBase(SPName.SP_ADD_LOYALITY_CARD_ISSUES.ToString(), _viewModel.GetXElementForSave(), TransType.CreateLoyalityCardNos.ToString());
            msh.MessageBox(MessageType.Message, "Card issued successfully.");
            lciwin.OKClicked = true;
            lciwin.Close();
        }
    }
}
