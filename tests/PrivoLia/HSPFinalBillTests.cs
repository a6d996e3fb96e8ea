using PrivoLia;
using PrivoLia.HospitalManagementModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
        public void CardBillRecomputedAfterADiscountClearsTheEarlierCash()
        {
            var vm = new HSPFinalBillViewModel();
            vm._summaryData.Net = 2000m;          // bill 2000, settled in cash by default
            vm._headerData.CardChecked = true;
            vm._summaryData.BillDisc = 100m;      // bill recomputed to 1900, now paid by card

            Assert.Equal(1900m, vm._summaryData.Card);
            Assert.Equal(0m, vm._summaryData.Cash);
            Assert.Equal(0m, vm._summaryData.Refund);
        }

        [Fact]
        public void MedicineReturnsLoadedWithoutAViewModelKeepTheirNet()
        {
            var vm = new HSPFinalBillViewModel();
            var returns = new List<HSPFinalBillMedicinesBodyData>();

            vm.FillRows(XElement.Parse("<Pending><PendingData Net='450'/></Pending>"), returns, () => new HSPFinalBillMedicinesBodyData());

            Assert.Equal(450m, returns.Sum(x => x.Net));
        }
    }
}
