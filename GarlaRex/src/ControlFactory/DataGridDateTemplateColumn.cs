/*
 * Builds a DataGrid template column for a date field from column metadata, doing all the work in
 * the constructor. Both the display and the editing template are made of TransDatePicker controls,
 * and each binds its SelectedDate two-way to the row property named by ColumnName. When an editing
 * picker loads, it takes keyboard focus and then raises dpLoadedEvent. Subscribers attach after
 * construction, which is in time, because the event fires only later, when a cell is edited.
 */
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GarlaRex.ControlFactory
{
    public class DataGridDateTemplateColumn : DataGridTemplateColumn
    {
        public delegate void DPLoadedEvent(object sender, RoutedEventArgs e);
        public event DPLoadedEvent dpLoadedEvent;
        /// <summary>
        /// The templates are complete as soon as the constructor returns; no separate setup call
        /// follows.
        /// </summary>
        public DataGridDateTemplateColumn(TransColumnPropertiesData data)
        {
            DataGridDateProcess(data);
        }
        public DataGridDateTemplateColumn(FMstColumnPropertiesData data)
        {
            DataGridDateProcess(data);
        }
        private void DataGridDateProcess(TransColumnPropertiesData data)
        {
            // The header falls back to ColumnName only for an empty Caption; a null Caption leaves
            // the header null.
            Header = (data.Caption==string.Empty ? data.ColumnName : data.Caption);

            if(data.Width>0)
            this.Width = data.Width;
            
            // Despite its name, this factory method returns a TransDatePicker, which is why
            // SelectedDateProperty is the target of this binding.
            FrameworkElementFactory SP = GetFrameWorkFactoryForTextBlock();
            SP.Name = data.ColumnName;
            Binding objDPtextBlock = new Binding(data.ColumnName);
            objDPtextBlock.Mode = BindingMode.TwoWay;
            objDPtextBlock.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            SP.SetBinding(DatePicker.SelectedDateProperty, objDPtextBlock);

            FrameworkElementFactory dp = GetFrameWorkFactoryForDate();
            dp.Name = data.ColumnName;
            // With UpdateSourceTrigger set to PropertyChanged, each date the user picks is written
            // to the row at once rather than when the cell loses focus.
            Binding objDPTrans = new Binding(data.ColumnName);
            objDPTrans.Mode = BindingMode.TwoWay;
            objDPTrans.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dp.SetBinding(DatePicker.SelectedDateProperty, objDPTrans);

            // Tag carries the metadata, so a dpLoadedEvent subscriber can read the column's
            // settings from the sender.
            dp.SetValue(DatePicker.TagProperty, data);
            dp.SetValue(DatePicker.IsEnabledProperty, true);
            // Only the editing picker gets the Loaded handler, so display pickers never take
            // focus.
            dp.AddHandler(DatePicker.LoadedEvent, new RoutedEventHandler(dp_Loaded));
            DataTemplate dt1 = new DataTemplate();
            dt1.VisualTree = SP;
            CellTemplate = dt1;

            DataTemplate dt2 = new DataTemplate();
            dt2.VisualTree = dp;
            CellEditingTemplate = dt2;
        }
        /// <summary>
        /// Takes the same steps as the transaction overload, here for master-screen metadata; keep
        /// the two in step.
        /// </summary>
        private void DataGridDateProcess(FMstColumnPropertiesData data)
        {
            Header = (data.Caption == string.Empty ? data.ColumnName : data.Caption);

            if (data.Width > 0)
                this.Width = data.Width;
            
            FrameworkElementFactory SP = GetFrameWorkFactoryForTextBlock();
            SP.Name = data.ColumnName;
            Binding objDPtextBlock = new Binding(data.ColumnName);
            objDPtextBlock.Mode = BindingMode.TwoWay;
            objDPtextBlock.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            SP.SetBinding(DatePicker.SelectedDateProperty, objDPtextBlock);

            FrameworkElementFactory dp = GetFrameWorkFactoryForDate();
            dp.Name = data.ColumnName;
            Binding objDPFMst = new Binding(data.ColumnName);
            objDPFMst.Mode = BindingMode.TwoWay;
            objDPFMst.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dp.SetBinding(DatePicker.SelectedDateProperty, objDPFMst);

            dp.SetValue(DatePicker.TagProperty, data);
            dp.SetValue(DatePicker.IsEnabledProperty, true);
            dp.AddHandler(DatePicker.LoadedEvent, new RoutedEventHandler(dp_Loaded));
            DataTemplate dt1 = new DataTemplate();
            dt1.VisualTree = SP; 
            CellTemplate = dt1;

            DataTemplate dt2 = new DataTemplate();
            dt2.VisualTree = dp; 
            CellEditingTemplate = dt2;
        }

        public FrameworkElementFactory GetFrameWorkFactoryForTextBlock()
        {
            return new FrameworkElementFactory(typeof(TransDatePicker));
        }
        public FrameworkElementFactory GetFrameWorkFactoryForDate()
        {
            return new FrameworkElementFactory(typeof(TransDatePicker));
        }

        /// <summary>
        /// Focusing the picker as it loads sends typing straight into the date once the cell enters
        /// edit mode, without a second click. The event is raised after Focus, so subscribers see
        /// the picker already focused.
        /// </summary>
        private void dp_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                TransDatePicker dateTemp = sender as TransDatePicker;
                if (dateTemp != null)
                {
                    dateTemp.Focus();
                    if (dpLoadedEvent != null)
                        dpLoadedEvent(sender, e);
                }
            }
        }
    }
}
