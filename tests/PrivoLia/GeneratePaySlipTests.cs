using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.PayRollModel;
using System.Collections.Generic;
using System.Xml.Linq;
using Xunit;

namespace Tests.PrivoLia
{
    public class GeneratePaySlipTests
    {
        [Fact]
        public void NetSalaryTakesDeductionsLoansAndAdvancesOffTheEarningsAndTheFooterAddsTheRows()
        {
            // The constructor loads the master lists from the database; the salary work needs only
            // the rows and the footer.
            var vm = (GeneratePaySlipViewModelNew)FormatterServices.GetUninitializedObject(typeof(GeneratePaySlipViewModelNew));
            vm._bodyDataSource = new ObservableCollection<GeneratePaySlipBodyData>();
            vm._footerData = new GeneratePaySlipFooterData();

            var row = new GeneratePaySlipBodyData(vm);
            row.PayStructureComponentsDataSource.Add(new PayStructureComponentsData { Earnings = 50000m });
            row.GeneratePaySilpDeductionsDataSource.Add(new PayStructureComponentsData { DeductionAmount = 6000m });
            row.EmplrPayStructureComponentsDataSource.Add(new PayStructureComponentsData { EmplrEarnings = 1500m });
            row.EmpPayStructureComponentsDataSource.Add(new PayStructureComponentsData { EmpEarnings = 500m });
            row._loansDataSource.Add(new PayRollLoansBodyData { LoanAmountPerMonth = 2000m, AdvanceAmountPerMonth = 1000m });
            row.GrossSalary = 50000m;
            vm._bodyDataSource.Add(row);

            // As each loaded employee row: its footer totals first, which CTC then reads.
            vm.UpdateFooterData(row);
            vm.UpdateNetSalary(row);

            Assert.Equal(50000m, row.NetEarnings);
            Assert.Equal(2000m, row.LoanAmountPerMonth);
            Assert.Equal(1000m, row.AdvanceAmountPerMonth);
            Assert.Equal(41000m, row.NetSalary);
            Assert.Equal(52000m, row.CTC);

            var second = new GeneratePaySlipBodyData(vm);
            second.PayStructureComponentsDataSource.Add(new PayStructureComponentsData { Earnings = 20000m });
            second.GrossSalary = 20000m;
            vm._bodyDataSource.Add(second);
            vm.UpdateNetSalary(second);

            vm.UpdateBodyFooterData();

            Assert.Equal(61000m, vm._footerData.NetSalary);
            Assert.Equal(72000m, vm._footerData.CTC);
            Assert.Equal(70000m, vm._footerData.GrossSalary);
            Assert.Equal(2000m, vm._footerData.LoanAmount);
        }

        [Fact]
        public void AFixedEmployeeComponentEarnsItsAmount()
        {
            var vm = (GeneratePaySlipViewModelNew)FormatterServices.GetUninitializedObject(typeof(GeneratePaySlipViewModelNew));
            vm.lh = new ListHelper();
            vm.PayComponentList = new List<CommonMstData> { new CommonMstData { Id = 7 } };
            var row = new GeneratePaySlipBodyData(vm);

            vm.EmpEarningsBodyFilling(XElement.Parse("<PayStructure IsOverTimeAttendance='0' BasisId='1' PayComponentId='7' Amount='1200'/>"), row);

            Assert.Equal(1200m, row.EmpPayStructureComponentsDataSource[0].EmpEarnings);
        }
    }
}
