using System;
using System.Collections.Generic;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using Xunit;

namespace Tests.AlneVel
{
    public class LuggageBookingTests
    {
        static LuggageViewModel NewBooking(CommonMstData bag, CommonMstData proof)
        {
            var vm = new LuggageViewModel(9211, 0);
            vm.BranchList = new List<CommonMstData> { new CommonMstData { Id = 1 } };
            vm.AgentsList = new List<CommonMstData> { proof };
            vm.ItemsList = new List<CommonMstData> { bag };
            return vm;
        }

        [Fact]
        public void SavedBookingReadsBackForEditing()
        {
            var bag = new CommonMstData { Id = 7, Name = "Bag" };
            var proof = new CommonMstData { Id = 3, Name = "Aadhaar" };
            var vm = NewBooking(bag, proof);
            vm.BodyFilling();
            vm._bodyDataSource[0].Qty = 2;
            vm._headerData.RackNo = "R12";
            vm._headerData.CustomerName = "Ravi";
            vm._headerData.MobileNo = "9000000001";
            vm._headerData.Proof = proof;
            vm._headerData.Date = vm._headerData.Bookingdate = new DateTime(2024, 5, 6);
            vm._headerData.BookingTime = "10:30";

            // Qty 2 at the default rate of 15 gives 30; the screen's save checks pass.
            Assert.Equal(2, vm._footerData.Qty);
            Assert.Equal(30m, vm._footerData.Amount);
            Assert.True(vm.DoHeaderTransactionValidation());
            Assert.True(vm.DoBodyTransactionValidation());

            XElement trans = new XElement("Trans", new XElement("TransData",
                vm.GetHeaderDataXElement(9211), vm.GetItemsDataXElementRowWise(9211), vm.GetSummaryDataXElement(9211)));

            var edited = NewBooking(bag, proof);
            edited.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(trans.ToString()), true, false);

            Assert.Equal("R12", edited._headerData.RackNo);
            Assert.Equal("Ravi", edited._headerData.CustomerName);
            Assert.Equal("9000000001", edited._headerData.MobileNo);
            Assert.Equal("10:30", edited._headerData.BookingTime);
            Assert.Same(proof, edited._headerData.Proof);
            Assert.Single(edited._bodyDataSource);
            Assert.Equal(2, edited._bodyDataSource[0].Qty);
            Assert.Equal(30m, edited._footerData.Amount);
            // Not in edit mode: the loaded booking is saved as a new one.
            Assert.Equal(0, edited._transId);
        }
    }
}
