using System.Linq;
using RalbeFen;
using Xunit;

namespace Tests.RalbeFen
{
    public class EInvoiceGenerationDesignTests
    {
        // The screen's ButtonProcess (DynamicUserReports, EInvoiceGenerationUC) is a WPF UserControl,
        // which Mono cannot load; so the option list the design builds goes through the two rules
        // the screen applies to each button: ReportDesignerHelper's caption (ColumnName when Caption
        // is empty) and ButtonProcess's row-button test (TabName starting with "B"), after which the
        // ColumnName picks the case.
        [Fact]
        public void TheOptionButtonsReachTheirCasesUnderTheirCaptions()
        {
            var buttons = new EInvoiceGenerationDesign().GetReportOptionsList().Where(x => x.DataType == "Button").ToList();

            Assert.Equal(new[] { "Get", "Clear", "Update Date", "Get Auth Token" },
                buttons.Select(x => x.Caption == string.Empty ? x.ColumnName : x.Caption));
            Assert.Equal(new[] { "View", "Clear", "UpdateDate", "GetAuthToken" },
                buttons.Where(x => !x.TabName.StartsWith("B")).Select(x => x.ColumnName));
        }
    }
}
