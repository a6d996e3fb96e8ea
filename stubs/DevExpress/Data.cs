// Stand-in for DevExpress.Data and DevExpress.Data.Filtering (data and summary types shared by the
// DevExpress controls), with the members that this program calls.
using System;

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom }

    /// <summary>How a column gets its values: Bound from the row's field, the others from the screen.</summary>
    public enum UnboundColumnType { Bound, String, Integer }

    public abstract class SummaryItemBase : System.Windows.DependencyObject
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class CustomSummaryEventArgs : EventArgs
    {
        public object Item { get; set; }
        public int RowHandle { get; set; }
        public object FieldValue { get; set; }
        public object TotalValue { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
    }

    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.Data.Filtering
{
    public enum FilterCondition { StartsWith, Contains }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }
}
