/*
 * Empty subclass of PivotGridControl that adds no members.
 */
using TalleTor.DataModel;
using DevExpress.Xpf.PivotGrid;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class DevExpPivotGrid : PivotGridControl
    {        
    }
}
