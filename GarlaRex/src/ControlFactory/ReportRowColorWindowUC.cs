using System.Collections.Generic;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The row colour rules set on one report column (RowColor entries: the Member whose value is
    /// compared, Operator, Value1, Value2, Color), in the same dialog as the column colours.
    /// </summary>
    public class ReportRowColorWindowUC : ReportColumnsColorAssigningWindowUC
    {
        public ReportRowColorWindowUC(List<XElement> colorXEleList, string columnName)
            : base(colorXEleList, columnName, "RowColor")
        {
        }
    }
}
