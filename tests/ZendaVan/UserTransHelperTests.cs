using System;
using System.Data;
using GarlaRex.Helpers;
using Xunit;
using ZendaVan.BriroRen.Helpers;

namespace Tests.ZendaVan
{
    public class UserTransHelperTests
    {
        [Fact]
        public void DesignerRowSetsTheLedgerAndPendingSettingsOfTheSameName()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TabName", typeof(string));
            dt.Columns.Add("AccountId", typeof(string));
            dt.Columns.Add("Debit", typeof(string));
            dt.Columns.Add("Narration", typeof(string));
            dt.Columns.Add("PendingType", typeof(int));
            dt.Rows.Add("B1", "Party", "Net", DBNull.Value, 7);

            FTransLedgerData ledger = new FTransLedgerData(0) { Narration = "kept" };
            ledger = new UserTransHelper().GetCustomFiancialGenerationData(dt.Rows[0], ledger);

            Assert.Equal("Party", ledger.AccountId);
            Assert.Equal("Net", ledger.Debit);
            Assert.Equal("kept", ledger.Narration);

            TransPendingsData pending = new UserTransHelper().GetCustomPendingGenerationData(dt.Rows[0], new TransPendingsData(0));
            Assert.Equal(7, pending.PendingType);
        }
    }
}
