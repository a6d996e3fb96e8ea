using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class HospitalBookingsTests
    {
        static HSPOperationsBookingsViewModel Booking()
        {
            // The constructor loads its lookups from the database; these tests need only the records.
            var vm = (HSPOperationsBookingsViewModel)FormatterServices.GetUninitializedObject(typeof(HSPOperationsBookingsViewModel));
            vm._operationsfooterData = new HSPOperationsBookingsSummaryData();
            return vm;
        }

        [Fact]
        public void OperationsBookingSummaryRecalculatesWithoutASubscriber()
        {
            var summary = new HSPOperationsBookingsSummaryData();
            summary.Net = 1000m;
            Assert.Equal(1000m, summary.BillValue);
            Assert.Equal(1000m, summary.Balance);
            summary.Cash = 600m;
            Assert.Equal(400m, summary.Balance);
            summary.Card = 500m;
            Assert.Equal(100m, summary.Refund);
            Assert.Equal(0m, summary.Balance);
        }

        [Fact]
        public void ADoctorWithoutAFeeClearsThePreviousDoctorsTotal()
        {
            var vm = Booking();
            var header = new HSPOperationsBookingsHeaderData(vm);
            header.PropertyChanged += delegate { };
            vm._operationsfooterData.TotalAmount = 1500m;

            header.Doctor = new CommonMstData();

            Assert.Equal(0m, vm._operationsfooterData.TotalAmount);
        }

        [Fact]
        public void AnInsuredOperationBookingChargesTheBillToTheInsurer()
        {
            var vm = Booking();
            vm._headerData = new HSPOperationsBookingsHeaderData();
            vm._operationsbodyData = new HSPOperationsBookingsBodyData();
            vm._headerData.Branch = new CommonMstData { Id = 1 };
            vm._headerData.PatientAccount = new CommonMstData { Id = 5 };
            vm._headerData.SalesAccount = new CommonMstData { Id = 9 };
            vm._headerData.Insurance = new CommonMstData { Id = 3 };
            vm._headerData.InsuranceAccount = new CommonMstData { Id = 7 };
            vm._operationsfooterData.BillValue = 1000m;

            var rows = vm.GetLedgerDataXElementRowWise().Elements("LedgerData").ToList();

            Assert.DoesNotContain(rows, x => (long)x.Attribute("AccountId") == 5);
            XElement insurer = rows.Single(x => (long)x.Attribute("AccountId") == 7);
            Assert.Equal(1000m, (decimal)insurer.Attribute("Debit"));
            Assert.Equal(0m, (decimal)insurer.Attribute("Credit"));
        }

        [Fact]
        public void AMedicinesRequestHeaderWithoutItsScreenTakesAPriceList()
        {
            var header = new HSPMedicinesRequestHeaderData();
            header.PropertyChanged += delegate { };
            var priceList = new CommonMstData { Id = 3 };

            header.PriceList = priceList;

            Assert.Same(priceList, header.PriceList);
        }

        static XElement PatientAddress(string maritalStatusId)
        {
            var e = new XElement("AddressData", new XAttribute("ContactPerson", maritalStatusId), new XAttribute("State", ""));
            foreach (var name in new[] { "Address1", "Address2", "Address3", "City", "PIN", "Country", "ResidenceNo", "OfficeNo", "MobileNo", "Email", "AltMobileNo", "AltEmail" })
                e.Add(new XAttribute(name, ""));
            return e;
        }

        [Fact]
        public void LoadingASecondPatientLeavesTheFirstPatientsMaritalStatusAsItWas()
        {
            var vm = new HSPPatientsCommonWindowViewModel();
            vm.FillingAdditionalPatientInfoData(PatientAddress("1"));
            MstType first = vm.BasicInfoMstData.MaritalStatus;

            vm.FillingAdditionalPatientInfoData(PatientAddress("2"));

            Assert.Equal(1L, first.Id);
            Assert.Equal(2L, vm.BasicInfoMstData.MaritalStatus.Id);
        }
    }
}
