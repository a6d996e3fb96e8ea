/*
 * Configures a DataGridComboBoxColumn whose editing combo box can be typed into and opens its
 * drop-down, with a width that starts at 150 inside a 100 to 300 range. The constructor also
 * builds a CheckBox element factory. The check box's check state binds two-way to the row item's
 * "Selected" and its content to "Name", and hover handlers recolour it while the pointer is over
 * it. The remaining members are configuration values, defaulting to 0, true or an empty string,
 * which the class itself only stores and returns.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Data;
using System.Windows.Input;


namespace GarlaRex.ControlFactory
{
    public class EntryDataGridComboCheckBoxColumn : DataGridComboBoxColumn
    {
        private int rNoPosition = 0;
        private bool isConfigable = true;
        private int configTypeId = 0;
        private int typeId = 0;
        private int comboTypeId = 0;
        private string groupId = string.Empty;
        private string typeIds = string.Empty;
        public EntryDataGridComboCheckBoxColumn()
        {
            // Applied to the editing ComboBox: IsEditable lets the user type into it, and
            // IsDropDownOpen set to true opens the list as soon as a cell enters edit mode.
            Style _St = new Style(typeof(ComboBox));
            _St.Setters.Add(new Setter(ComboBox.IsEditableProperty, true));
            _St.Setters.Add(new Setter(ComboBox.IsDropDownOpenProperty, true));

            EditingElementStyle = _St;
            // The starting width of 150 lies inside the 100 to 300 bounds, so the column can be
            // resized only within that range.
            this.MinWidth = 100;
            this.Width = 150;
            this.MaxWidth = 300;


            FrameworkElementFactory cmbo = GetFrameWorkFactoryForComboBox();
            cmbo.Name = "dgcomboSelected";
            // PropertyChanged makes each tick or untick write to the item's Selected at once
            // instead of waiting for focus to leave.
            Binding bn = new Binding("Selected");
            bn.Mode = BindingMode.TwoWay;
            bn.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cmbo.SetBinding(ToggleButton.IsCheckedProperty, bn);

            // Content comes from the item's Name; chbx_unchecked reads that content back as text.
            Binding bn1 = new Binding("Name");
            bn1.Mode = BindingMode.TwoWay;
            bn1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cmbo.SetBinding(ToggleButton.IsCheckedProperty, bn);
            cmbo.SetBinding(ContentControl.ContentProperty, bn1);
            // Handlers are registered on the factory, so each CheckBox it creates gets its own
            // subscriptions.
            cmbo.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(chbx_checked));
            cmbo.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(chbx_unchecked));
            // Enter and leave work as a pair: enter sets yellow text on sky blue, and leave sets
            // black on white.
            cmbo.AddHandler(UIElement.MouseEnterEvent, new MouseEventHandler(chbx_MouseEnter));
            cmbo.AddHandler(UIElement.MouseLeaveEvent, new MouseEventHandler(chbx_MouseLeave));

            DataTemplate dt1 = new DataTemplate();
            dt1.VisualTree = cmbo;
       

        }

        

        private void chbx_checked(object sender, RoutedEventArgs e)
        {
            CheckBox cBox = sender as CheckBox;
            if (cBox != null)
            {
            }
            
        }
        private void chbx_unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cBox = sender as CheckBox;
            if (cBox != null)
            {
                // A null or empty name is passed over.
                if (!string.IsNullOrEmpty(cBox.Content?.ToString()))
                {
                }
                string data = cBox.Content?.ToString();
            }

        }
        /// <summary>
        /// Restores fixed colours rather than the earlier ones, so any background set elsewhere on
        /// the check box is replaced after the first hover.
        /// </summary>
        private void chbx_MouseLeave(object sender, MouseEventArgs e)
        {
            CheckBox cBox = sender as CheckBox;
            if (cBox != null)
            {
                cBox.Background = Brushes.White;
                cBox.Foreground = Brushes.Black;
            }
        }

        private void chbx_MouseEnter(object sender, MouseEventArgs e)
        {
            CheckBox cBox = sender as CheckBox;
            if (cBox != null)
            {
                cBox.Background = Brushes.LightSkyBlue;
                cBox.Foreground = Brushes.Yellow;
            }


        }


        /// <summary>
        /// Returns a new factory for CheckBox with nothing set on it; the constructor adds its
        /// name, bindings and handlers.
        /// </summary>
        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            FrameworkElementFactory cmbo = new FrameworkElementFactory(typeof(CheckBox));


            return cmbo;
        }

        public bool IsConfigurable
        {
            get { return isConfigable; }
            set { isConfigable = value; }
        }


        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }


        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }

        public int TypeId
        {
            get { return  typeId; }
            set { typeId = value; }
        }



        public int ComboTypeId
        {
            get { return  comboTypeId; }
            set { comboTypeId = value; }
        }

        /// <summary>
        /// GroupId and TypeIds default to an empty string, not null.
        /// </summary>
        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }


        public string TypeIds
        {
            get { return typeIds; }
            set { typeIds = value; }
        }





       
    }
}
