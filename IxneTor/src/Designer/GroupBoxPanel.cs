using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;

namespace IxneTor
{
    /// <summary>
    /// A group box on the design canvas with the title and field labels placed in it. Its size and
    /// margin are bound two-way to MyProperties, like the labels; _groupBoxList is the list of
    /// MyProperties, so moving the box through its properties moves the labels of each listed box.
    /// </summary>
    public class GroupBoxPanel : DraggableLabel
    {
        public MyControlProperties MyProperties;
        public List<FieldLabel> _fieldLablesList = new List<FieldLabel>();
        public List<TitleLabel> _listTitles = new List<TitleLabel>();

        public List<GroupBoxPanel> _groupBoxList
        {
            get { return MyProperties._groupBoxList; }
        }

        public GroupBoxPanel()
        {
            MyProperties = new MyControlProperties();
            this.DataContext = MyProperties;
            Bind(GroupBox.HeightProperty, "Height");
            Bind(GroupBox.WidthProperty, "DraftWidth");
            Bind(GroupBox.MarginProperty, "Margin");
            this.Children.Add(groupBox);
        }

        private void Bind(System.Windows.DependencyProperty property, string path)
        {
            Binding binding = new Binding(path);
            binding.Source = MyProperties;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            groupBox.SetBinding(property, binding);
        }
    }
}
