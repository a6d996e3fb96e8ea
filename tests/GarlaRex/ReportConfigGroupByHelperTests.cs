using System.Collections.Generic;
using System.Linq;
using GarlaRex.Helpers;
using Xunit;

namespace Tests.GarlaRex
{
    public class ReportConfigGroupByHelperTests
    {
        public class ReportRow
        {
            public string Name { get; set; }
            public string City { get; set; }
        }

        static string[] Names(string condition)
        {
            var rows = new List<object>
            {
                new ReportRow { Name = "Anil", City = "Pune" },
                new ReportRow { Name = "Bala", City = "Delhi" },
                new ReportRow { Name = "Chitra", City = "Pune" },
                new ReportRow { Name = "Dev", City = "Mumbai" },
            };
            int end;
            return new ReportConfigGroupByHelper().GetAdvanceFilterList(condition, rows, 0, out end)
                .Select(x => ((ReportRow)x).Name).ToArray();
        }

        [Fact]
        public void AGroupEndsAtItsClosingBracketAndDoesNotContainDropsMatches()
        {
            // City has pune and (Name starts with a), or City has delhi.
            Assert.Equal(new[] { "Anil", "Bala" }, Names(
                "BindingMember=City Criteria=Contains Value=pune Operator=And Operator=( BindingMember=Name Criteria=Startswith Value=a Operator=) Operator=Or BindingMember=City Criteria=Contains Value=delhi"));
            // (City has pune or City has delhi) and Name does not contain "chi".
            Assert.Equal(new[] { "Anil", "Bala" }, Names(
                "Operator=( BindingMember=City Criteria=Contains Value=pune Operator=Or BindingMember=City Criteria=Contains Value=delhi Operator=) Operator=And BindingMember=Name Criteria=Doesn'tcontains Value=CHI"));
        }
    }
}
