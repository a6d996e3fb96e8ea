/*
 * Gives the DevExpress chart control a local subclass that adds no behavior.
 */
using DevExpress.Xpf.Charts;

namespace GarlaRex.ControlFactory
{
    public class DevExpChart : ChartControl
    {
        public DevExpChart()
        {
        }       
    }
}
