/*
 * Empty subclass of GridSummaryItem that behaves exactly like its base.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class DevExpGridSummaryItem : GridSummaryItem
    {
    }
}
