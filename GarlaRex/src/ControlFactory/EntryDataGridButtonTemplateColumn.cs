/*
 * Builds a template column with one CustomButton in each cell, using column metadata. Each button
 * shows the column header as its caption, carries the metadata in Tag and passes its clicks to
 * buttonClickEvent. Only a CellTemplate is set, so the cell never swaps to an editing control.
 */
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using ValdaVio;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridButtonTemplateColumn : DataGridTemplateColumn
    {
        public delegate void ButtonClickEvent(object sender, RoutedEventArgs e);
        public event ButtonClickEvent buttonClickEvent;
        public EntryDataGridButtonTemplateColumn(TransColumnPropertiesData data)
        {
            // Caption "" gives the header ColumnName; a null Caption leaves the header null, and
            // so leaves the button's caption empty.
            Header = (data.Caption == string.Empty ? data.ColumnName : data.Caption);

            if (data.Width > 0)
                this.Width = data.Width;

            FrameworkElementFactory btnCcy = GetFrameWorkFactory();
            // Content takes the header value fixed at this point, so every row's button shows the
            // same caption, and a later change to Header does not reach buttons built from this
            // template.
            btnCcy.SetValue(Button.ContentProperty, this.Header);
            // A click subscriber can read the column's metadata from the sender's Tag.
            btnCcy.SetValue(Button.TagProperty, data);
            btnCcy.SetValue(Button.NameProperty, data.ColumnName);
            // A null or empty ToolTip sets no tooltip at all.
            if (!string.IsNullOrEmpty(data.ToolTip))
                btnCcy.SetValue(Button.ToolTipProperty, data.ToolTip);
            btnCcy.AddHandler(Button.ClickEvent, new RoutedEventHandler(btn_Click));
            DataTemplate dt1 = new DataTemplate();
            dt1.VisualTree = btnCcy;
            CellTemplate = dt1; 
        }

        /// <summary>
        /// Takes the same steps as the transaction constructor, here for master-screen metadata;
        /// keep the two in step.
        /// </summary>
        public EntryDataGridButtonTemplateColumn(FMstColumnPropertiesData data)
        {
            Header = (data.Caption == string.Empty ? data.ColumnName : data.Caption);

            if (data.Width > 0)
                this.Width = data.Width;

            FrameworkElementFactory btnCcy = GetFrameWorkFactory();
            btnCcy.SetValue(Button.ContentProperty, this.Header);
            btnCcy.SetValue(Button.TagProperty, data);
            btnCcy.SetValue(Button.NameProperty, data.ColumnName);
            if (!string.IsNullOrEmpty(data.ToolTip))
                btnCcy.SetValue(Button.ToolTipProperty, data.ToolTip);
            btnCcy.AddHandler(Button.ClickEvent, new RoutedEventHandler(btn_Click));
            DataTemplate dt1 = new DataTemplate();
            dt1.VisualTree = btnCcy;
            CellTemplate = dt1;           
        }

        /// <summary>
        /// The click is forwarded only when the sender is a CustomButton and something has
        /// subscribed.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                CustomButton buttonSender = sender as CustomButton;
                if (buttonSender != null)
                {
                    if (buttonClickEvent != null)
                        buttonClickEvent(sender, e);
                }
            }
        }

        private FrameworkElementFactory GetFrameWorkFactory()
        {
            return new FrameworkElementFactory(typeof(CustomButton));
        }
    }
}
