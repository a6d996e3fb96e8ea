using System.Linq;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class StudentViewModelTests
    {
        [Fact]
        public void StudentSaveLeavesOutTheGridsTrailingEntryRows()
        {
            var vm = new StudentViewModel();
            var row = vm._studentMstData.PreviousEduInfoDataSource[0];
            row.Institute = "City School";
            row.Marks = 81;
            vm._studentMstData.PreviousEduInfoDataSource.Add(new PreviousEducationInfoData());
            vm._studentMstData.WebLoginInfoData.LoginName = " ravi ";
            vm._studentMstData.WebLoginInfoData.LoginPassword = "pw";

            var xml = vm.StudentMstXElementData(false, false);

            var prev = xml.Descendants("PreviousEducationData").Single();
            Assert.Equal("City School", (string)prev.Attribute("Institute"));
            Assert.Equal("1", (string)prev.Attribute("RNo"));
            Assert.Empty(xml.Descendants("OtherActivitiesData"));
            Assert.Equal("ravi", (string)xml.Descendants("WebLoginInfoData").Single().Attribute("LoginName"));
        }
    }

    public class PatientsMstViewModelTests
    {
        [Fact]
        public void PatientSaveWritesTheContactSectionOnlyWhenAContactFieldIsEntered()
        {
            var vm = new PatientsMstViewModel();
            Assert.False(vm.EnterdContactInfoIsValid());
            vm._patientsMstData.PatientsContactInfoMstData.City = "Pune";

            var xml = vm.PatientsMstXElementData(false, vm.EnterdContactInfoIsValid());

            Assert.Equal("Pune", (string)xml.Descendants("DoctorsContactInfoData").Single().Attribute("City"));
            Assert.Empty(xml.Descendants("DoctorsPersonalInfo"));
        }
    }

    public class ProductionTaxReportsTests
    {
        [Fact]
        public void PlaLedgerRunsTheDutyBalanceOnAndTheSummaryNetsCreditsAndDebits()
        {
            var vm = new global::PrivoLia.ProductionModels.ProductionProductionTaxReportsViewModel();
            var rows = new System.Collections.Generic.List<global::PrivoLia.ProductionModels.ProductionStockReportsData>
            {
                new global::PrivoLia.ProductionModels.ProductionStockReportsData { BEDCr = 250m },
                new global::PrivoLia.ProductionModels.ProductionStockReportsData { BEDCr = 100m, BEDDr = 40m },
            };

            vm.UpdateBalancesOfTaxesForPLAReport(rows, 0);
            vm.UpdateSummaryDataForPersonalLedgerReport(rows, null);

            Assert.Equal(new[] { 250m, 310m }, rows.Select(r => r.BEDBal));
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.RNo));
            Assert.Equal(350m, vm._summaryData.BEDCr);
            Assert.Equal(310m, vm._summaryData.BEDBal);
        }
    }
}
