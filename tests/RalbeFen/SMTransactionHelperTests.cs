using System;
using RalbeFen;
using Xunit;

namespace Tests.RalbeFen
{
    public class SMTransactionHelperTests
    {
        [Fact]
        public void NewPLUCodesOfOneSaveStartAtTheFloorAndFollowTheLastOneGiven()
        {
            // The barcode modification screen's save: the first new row passes 0, each next row
            // the number the helper kept. Without a reply from the database the numbering starts
            // after 50000000.
            var sth = new SMTransactionHelper();
            int instNo = 0;
            Assert.Equal("50000001", sth.AddingBarcodesAtSavingForSMGoodReceipts(null, null, null, DateTime.Today, null, 10m, instNo));
            instNo = sth.barcodeInstNo;
            Assert.Equal("50000002", sth.AddingBarcodesAtSavingForSMGoodReceipts(null, null, null, DateTime.Today, null, 12m, instNo));
            Assert.Equal(50000002, sth.barcodeInstNo);
        }
    }
}
