/*
 * Declares an empty DevExpress grid row content subclass that adds no behavior.
 */
using DevExpress.Xpf.Grid;
namespace GarlaRex.ControlFactory
{
    public class DevExpressGridRowContent : GridRowContent
    {
        public DevExpressGridRowContent()
        {
           
        }

    }
}
