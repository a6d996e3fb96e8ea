/*
 * A plain value holder for one ledger-posting rule: each string names a column (account, contra
 * account, narration, debit, credit) together with the tab it is read from.
 */
using DevExpress.Data.Filtering;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;

namespace GarlaRex.Helpers
{
    public struct FTransLedgerData
    {//It will use in screen level functionality, added as member variable to TransBodyFeaturesData and TransHeaderFeaturesData

        public string Key;
        public string Date;
        public string BranchId;
        public string AccountId;
        public string AccountIdTabName;
        public string ContraAccountId;
        public string ContraAccountIdTabName;
        public string Narration;
        public string NarrationTabName;
        public string Debit;
        public string DebitTabName;
        public string Credit;
        public string CreditTabName;
        public string TabId;
        public string KeyValidate;

        /// <summary>
        /// The int argument is not read. It exists so that new FTransLedgerData(0) sets every field
        /// to empty, whereas default(FTransLedgerData) leaves them all null.
        /// </summary>
        public FTransLedgerData(int a)
        {
            Key = Date = BranchId = AccountId = AccountIdTabName = ContraAccountId = ContraAccountIdTabName = Narration = NarrationTabName = Debit = DebitTabName = Credit = CreditTabName = TabId = KeyValidate = string.Empty;
        }
    }

}
