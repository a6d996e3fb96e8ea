/*
 * Subclasses the grid row control and passes the row data to the base constructor unchanged. It
 * adds no members or behavior of its own, so it acts exactly like RowControl.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Bars;
using GarlaRex.Rules;
using TalleTor;

namespace GarlaRex.ControlFactory
{
   public class DevExpRowControl : RowControl
    {
       public DevExpRowControl(RowData rowData)
           : base(rowData)
        {
            
        }
    }
}
