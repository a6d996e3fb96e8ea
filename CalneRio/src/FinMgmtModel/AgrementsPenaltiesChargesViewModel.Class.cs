/*
 * Sets up the agreement penalties-and-charges view model. It records the menu item, transaction
 * id, vs value and user id, and creates empty header, summary and grid collections. It also loads
 * the lookup lists that the edit-mode loaders resolve saved ids against. The body grid starts with
 * one blank row, and the XML writer and body validation both treat the grid's last row as that
 * blank entry row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;

namespace CalneRio.FinMgmtModel
{
    public partial class AgrementsPenaltiesChargesViewModel
    {
        #region Class Variables
        private int _menuItemId = 0;
        public long _transId = 0;
        private String _vs;
        private long _userId;
        private ListHelper lh;

        public AgrementsPenaltiesChargesData _headerData;
        public AgreementsPenaltiesChargesBodyData _bodyData;
        public AgreementsPenaltiesChargesBodyData _summaryData;
        public ObservableCollection<AgreementsPenaltiesChargesBodyData> _bodyDataSource;
        public ObservableCollection<AgreementsPenaltiesChargesReceiptsData> _bodyReceiptsDataSource;

        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> VoucherTypeList;
        public List<PartyMstData> AccountList = new List<PartyMstData>();
        public List<CommonMstData> PenaltyList;
        public List<CommonMstData> HirerNameList;
        public List<String> agreementNoList;
        public List<int> InstallmentNoList;

        #endregion Class Variables

        #region Initialization
        public AgrementsPenaltiesChargesViewModel(int menuItemId, long transId, String vs, long userId)
        {
            // Passing Menu Item Id from Main Page.
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;

            // New Instance For The List Helper Class.
            lh = new ListHelper();
            _headerData = new AgrementsPenaltiesChargesData();
            _summaryData = new AgreementsPenaltiesChargesBodyData(); 
            _bodyDataSource = new ObservableCollection<AgreementsPenaltiesChargesBodyData>();
            _bodyReceiptsDataSource = new ObservableCollection<AgreementsPenaltiesChargesReceiptsData>();
            
            // Seeds the grid with one blank row that _bodyData also points to; loading saved rows
            // removes this last row and re-adds a new blank one, keeping the same shape.
            _bodyData = new AgreementsPenaltiesChargesBodyData();
            _bodyDataSource.Add(_bodyData);
            agreementNoList = new List<string>();

            #region Binding List Data to respective variables
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(LandevelEnums.MstTypeId.sgOtherBranches));

            // The executive, voucher type and penalty lists come from the session's cached master
            // data, keeping only entries of the matching type whose GroupId is not 1 and whose
            // Inactive is not 1.
            ExecutiveList = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.sgFiAgreementExecutive)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            VoucherTypeList = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.sgFiAgreementVoucherType)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            PenaltyList = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.sgFiAgreemetPenaltyCharges)) && x.GroupId != 1 && x.Inactive != 1).ToList();

            MstTypeGroup _MstTypeGroup = new MstTypeGroup();
            // AccountList is built by appending, in group order, the top-50 party list for each
            // type id in CashBankODAccountsGroup; nothing removes duplicates between those lists.
            foreach (int typeId in _MstTypeGroup.CashBankODAccountsGroup)
            {
                List<PartyMstData> partyList = lh.GetTop50PartyMstDataList(typeId);
                AccountList.AddRange(partyList);
            }

            InstallmentNoList = new List<int>();

            #endregion Binding List Data to respective variables
        }
        #endregion Initialization
    }
}
