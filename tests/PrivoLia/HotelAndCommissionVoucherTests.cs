using System;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class HotelAndCommissionVoucherTests
    {
        // Service tax slabs by rent per day: 0 -> 12% and 2500 -> 18% from 1 July 2017, and an
        // older 2500 slab at 15%; one luxury tax slab.
        const string TaxRates = "<Taxes>"
            + "<Tax TaxType='ServiceTax' EffectiveFrom='2017-07-01' FromValue='0' TaxRate='12' TaxAccountId='0' />"
            + "<Tax TaxType='ServiceTax' EffectiveFrom='2016-01-01' FromValue='2500' TaxRate='15' TaxAccountId='70' />"
            + "<Tax TaxType='ServiceTax' EffectiveFrom='2017-07-01' FromValue='2500' TaxRate='18' TaxAccountId='77' />"
            + "<Tax TaxType='LuxuryTax' EffectiveFrom='2010-01-01' FromValue='0' TaxRate='10' TaxAccountId='80' />"
            + "</Taxes>";

        [Fact]
        public void GroupCheckInRoomTakesTheServiceTaxSlabOfItsDiscountedRent()
        {
            var vm = new GroupCheckInViewModel();
            vm._groupCheckInheaderdata.CheckInDate = new DateTime(2018, 3, 1);
            vm._groupCheckInheaderdata.IncomeAccount = new PartyMstData();
            vm._groupCheckInheaderdata.IncomeAccount.BaseData.Id = 5;
            vm._bodyData.TaxesResult = TaxRates;
            var room = new GroupCheckInBodyData(vm);
            room.PropertyChanged += delegate { };

            room.DiscRate = 10m;
            room.RoomRentPerDay = 3000m;

            // 3000 less 10% is 2700: the latest 2500 slab (18%, its own account); no luxury tax
            // after 1 July 2017, so that rate is 0 on the income account.
            Assert.Equal(18m, room.STRate);
            Assert.Equal(77L, room.STAccountId);
            Assert.Equal(0m, room.LuxuryTaxRate);
            Assert.Equal(5L, room.luxuryTaxAccountId);

            room.RoomRentPerDay = 2000m;

            // 1800 after the discount: the 0 slab, which has no account of its own.
            Assert.Equal(12m, room.STRate);
            Assert.Equal(5L, room.STAccountId);
        }

        [Fact]
        public void CommissionRowsReachTheVoucherTotals()
        {
            var vm = new ComissionViewModel();
            var row = new ComissionBodyData(vm);
            vm._bodyDataSource.Add(row);

            row.ComissionPerc = 2.5m;
            row.PricePerQuintel = 2000m;
            row.GrossWeight = 40m;
            row.LessVehicle = 14.5m;

            // Net 25.5 quintals at 2000 is 51000; 2.5% commission is 1275, leaving 49725.
            Assert.Equal(25.5m, vm.TotalNetWeight);
            Assert.Equal(51000m, vm.TotalAmount);
            Assert.Equal(1275m, vm.TotalComission);
            Assert.Equal(49725m, vm.TotalAmountPayable);
        }

        [Fact]
        public void ConHallCheckOutKeepsTheLastDiscountWhenTheTotalChanges()
        {
            var h = new ConHallCheckOutData((ConHallCheckOutViewModel)FormatterServices.GetUninitializedObject(typeof(ConHallCheckOutViewModel)));
            h.AdvancePaid = 2000m;
            h.LastDisc = 200m;

            h.TotalAmount = 5000m;

            Assert.Equal(2800m, h.AmountDue);
            Assert.Equal(2800m, h.Cash);
        }

        [Fact]
        public void ConHallCheckOutCashTakesOnlyWhatTheCardLeavesOfTheDue()
        {
            var h = new ConHallCheckOutData((ConHallCheckOutViewModel)FormatterServices.GetUninitializedObject(typeof(ConHallCheckOutViewModel)));
            h.Card = 500m;

            h.TotalAmount = 3000m;

            Assert.Equal(2500m, h.Cash);
            Assert.Equal(0m, h.Refund);
        }

        [Fact]
        public void RoomReceiptCardThatSettlesThePendingAmountExactlyLeavesNoBalance()
        {
            var r = (RoomReceiptsData)FormatterServices.GetUninitializedObject(typeof(RoomReceiptsData));
            r.PropertyChanged += delegate { };
            var party = new PartyMstData();
            party.BaseData.Id = 9;
            r.Party = party;

            r.PendingAmount = 1000m;
            r.Cash = 400m;
            r.Card = 600m;

            Assert.Equal(0m, r.Balance);
            Assert.Equal(0m, r.Refund);
            Assert.Equal(1000m, r.Payment);
        }

        [Fact]
        public void GroupReservationSavesTheGuestChargePerDayNotTheServiceTax()
        {
            var vm = (RoomGroupReservationViewModel)FormatterServices.GetUninitializedObject(typeof(RoomGroupReservationViewModel));
            vm._headerData = new RoomGroupReservationHeaderData(vm);
            var row = new RoomGroupReservationBodyData(vm) { GuestChargePerDay = 150m, STPerDay = 18m };

            foreach (var saved in new[] { vm.GetRoomReservationDataXElementForDB(row), vm.GetRoomReservationDataXElementForUpdateDB(row) })
            {
                Assert.Equal("150", saved.Elements().First().Attribute("GuestChargePerDay").Value);
                Assert.Equal("18", saved.Elements().First().Attribute("STPerDay").Value);
            }
        }

        [Fact]
        public void ConferenceHallRentFollowsARateChangedAfterTheQuantity()
        {
            var vm = (ConHallCheckOutViewModel)FormatterServices.GetUninitializedObject(typeof(ConHallCheckOutViewModel));
            vm._headerData = new ConHallCheckOutData(vm);
            vm._roomCheckOutDataSource = new System.Collections.ObjectModel.ObservableCollection<ConHallCheckOutBodyData>();
            var line = new ConHallCheckOutBodyData(vm);
            vm._roomCheckOutDataSource.Add(line);
            line.CheckIndays = 2;
            line.Rate = 1000m;
            line.Qty = 3m;

            line.Rate = 1500m;

            Assert.Equal(4500m, line.RoomRentPerDay);
            Assert.Equal(9000m, line.TotalAmount);
        }
    }
}
