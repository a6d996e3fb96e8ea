/*
 * Pivot grid field whose constructor gives each instance its own new
 * DevExpReportConfigurationData, exposed through the public data field.
 */
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using DevExpress.Xpf.PivotGrid;

namespace GarlaRex.ControlFactory
{
    public class DevExpPivotGridField : PivotGridField
    {
        public DevExpReportConfigurationData data;

        public DevExpPivotGridField()
        {
            data = new DevExpReportConfigurationData();
        }
    }
}
