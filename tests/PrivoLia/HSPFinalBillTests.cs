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
    }
}
