/*
 * Grid column that, when constructed, switches its filter popup to a plain value list and shows
 * only values from rows left after filtering rather than every value in the table.
 */
using TalleTor;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Data;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// DevExpress Grid Column
    /// </summary>
    public class FIDevExpGridColumn : GridColumn
    {
        public FIDevExpGridColumn()
        {
            this.FilterPopupMode = DevExpress.Xpf.Grid.FilterPopupMode.List;
            this.ShowAllTableValuesInCheckedFilterPopup = DevExpress.Utils.DefaultBoolean.False;
        }
    }
}
