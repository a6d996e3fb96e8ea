using PrivoLia;
using PrivoLia.HospitalManagementModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class HSPFinalBillTests
    {
        [Fact]
        public void RoomChargesLessThePatientsReceiptsAreTheBillToPay()
        {
            var vm = new HSPFinalBillViewModel();
            vm._summaryData.PropertyChanged += delegate { };

            var receipt = new HSPPatientReceiptsBodyData(vm) { Amount = 1000m };
            vm._patientReceiptsbodyDataSource.Add(receipt);

            var room = new HSPFinalBillRoomChargesData(vm);
            room.PropertyChanged += delegate { };
            vm._roomChargesBodyDatasource.Add(room);
            room.Amount = 1500m;
            room.Days = 2;

            // 2 days at 1500 is 3000; 1000 was received, so 2000 is billed, in cash by default.
            Assert.Equal(3000m, vm._summaryData.RoomCharges);
            Assert.Equal(3000m, vm._summaryData.FinalBillAmount);
            Assert.Equal(1000m, vm._summaryData.PaidAmount);
            Assert.Equal(2000m, vm._summaryData.Net);
            Assert.Equal(2000m, vm._summaryData.BillValue);
            Assert.Equal(2000m, vm._summaryData.Cash);
        }

        [Fact]
        public void PendingRowsAreReadByAttributeNameAndASavedBillReadsBack()
        {
            var vm = new HSPFinalBillViewModel();
            vm._summaryData.PropertyChanged += delegate { };
            var pending = System.Xml.Linq.XElement.Parse(
                "<Pending><PendingData VoucherNo='INV1' Net='500' FinalNet='450' RNo='1'/><PendingData VoucherNo='INV2' Net='300' FinalNet='300' RNo='1'/></Pending>");

            vm.FillRows(pending, vm._InvestigationsbodyDataSource, () => new HSPFinalBillInvestigationsBodyData(vm));
            vm.UpdateInvestigationsFooterData();

            Assert.Equal(2, vm._InvestigationsbodyDataSource.Count);
            Assert.Equal("INV2", vm._InvestigationsbodyDataSource[1].VoucherNo);
            Assert.Equal(800m, vm._InvestigationsfooterData.Net);
            Assert.Equal(750m, vm._summaryData.Investigations);
            Assert.Equal(750m, vm._summaryData.FinalBillAmount);

            var saved = vm.GetXElementForSave(376, 7, "FB", 12);
            var readBack = new HSPFinalBillViewModel();
            readBack._summaryData.PropertyChanged += delegate { };
            readBack.HeaderFillingValues(saved);

            Assert.Equal("FB", readBack._headerData.VoucherSeries);
            Assert.Equal(12, readBack._headerData.VoucherNo);
            Assert.Equal(750m, readBack._summaryData.Investigations);
            Assert.Equal(750m, readBack._summaryData.FinalBillAmount);
        }
    }
}
