/*
 * Describes grid columns and holds the rows and columns of a grid whose rows are
 * FTransDynamicData. It also gives a UserControl base whose event hooks do nothing by default.
 * FIGridColumn carries one column's field, settings, header, width and read-only flag.
 * FIAdvGridData pairs a column collection with a row collection, and both start empty.
 * FBaseIFControls implements IFControls with virtual methods that return 0 or null until a
 * subclass overrides them.
 */
using GarlaRex.Rules;
using GarlaRex.Helpers;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GarlaRex.ControlFactory
{
    public class FIGridColumn
    {
        public string FieldName { get; set; }
        public FISettingsType Settings { get; set; }
        public string Header { get; set; }
        public bool ReadOnly { get; set; }
        public double Width { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// Each virtual hook returns 0 or null here, so a subclass overrides only the events it handles
    /// and the rest act as no-ops.
    /// </summary>
    public class FBaseIFControls : System.Windows.Controls.UserControl, IFControls
    {
        public virtual int DatePickerSelectedDateChanged(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }
        public virtual int TextBoxPreviewKeyDown(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FTransDynamicData rowData, System.Windows.Input.KeyEventArgs e)
        {
            return 0;
        }
        public virtual int LostKeyboardFocus(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 0;
        }
        public virtual int ComboBoxLoadedProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 0;
        }
        public virtual int ComboBoxSelectionChangedProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 0;
        }
        public virtual int ButtonProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 0;
        }
        public virtual int CheckBoxProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 0;
        }
        /// <summary>
        /// Both row hooks return null in the base, so a caller gets no row unless a subclass
        /// overrides them.
        /// </summary>
        public virtual FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg,
                System.Windows.Controls.DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            return null;
        }
        public virtual FTransDynamicData ModifyRowProcess(System.Collections.Generic.List<TalleTor.DataModel.TransColumnPropertiesData> colsList,
                FTransDynamicData rowData, string currentCellValue)
        {
            return null;
        }
        public virtual int ForLocalSelfEventsProcess(object sender, object colData)
        {
            return 0;
        }
        /// <summary>
        /// Not virtual, so a subclass can only hide it with new, and a call through a base
        /// reference always runs this empty body.
        /// </summary>
        public void BillValueCalculation(BFD bfd, string typeOfInterface)
        { }

    }

    public class FIAdvGridData
    {
        /// <summary>
        /// Only the constructor assigns it, so it is never null and callers change columns by
        /// editing this same collection.
        /// </summary>
        public ObservableCollection<FIGridColumn> _gridColumnsList
        {
            get;
            private set;
        }

        /// <summary>
        /// The public setter lets callers replace the row collection, including with null, after
        /// the constructor starts it empty.
        /// </summary>
        public ObservableCollection<FTransDynamicData> _bodyDataSource
        {
            get;
            set;
        }

        public FIAdvGridData()
        {
            _bodyDataSource = new ObservableCollection<FTransDynamicData>();
            _gridColumnsList = new ObservableCollection<FIGridColumn>();
        }
    }
}
