/*
 * A DraggableLabel whose inner Label takes its height, width, font size, font family, weight and
 * margin from a MyControlProperties object that each instance creates for itself. All bindings are
 * TwoWay with PropertyChanged triggers, so they read from that object and write back to it. The
 * special content value "FormulaOptionIsEnabled" makes the label show the bound Text property; any
 * other string is shown as fixed content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace IxneTor
{
    public class FieldLabel : DraggableLabel
    {
        #region MyProperties

        public MyControlProperties _myProperties;
        public MyControlProperties MyProperties
        {
            get { return _myProperties; }

            // Every binding has its Source set to the object created in the constructor. Assigning
            // a new object here does not move the bindings or the DataContext to it.
            set
            {
                _myProperties = value;                
            }
        }
        #endregion
        
        public FieldLabel(string content)
        {
            _myProperties = new MyControlProperties();
            // Each binding below sets an explicit Source, so none of them depends on this
            // DataContext.
            this.DataContext = MyProperties;
            Binding heightBinding = new Binding("Height");
            heightBinding.Source = MyProperties;
            heightBinding.Mode = BindingMode.TwoWay;
            heightBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // DockPanel.HeightProperty is the inherited FrameworkElement height property, so this
            // binds the label's own Height.
            label.SetBinding(DockPanel.HeightProperty, heightBinding);

            // The label's Width follows DraftWidth, not a property named Width.
            Binding widthBinding = new Binding("DraftWidth");
            widthBinding.Source = MyProperties;
            widthBinding.Mode = BindingMode.TwoWay;
            widthBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            label.SetBinding(DockPanel.WidthProperty, widthBinding);

            Binding fontSizeBinding = new Binding("FontSize");
            fontSizeBinding.Source = MyProperties;
            fontSizeBinding.Mode = BindingMode.TwoWay;
            fontSizeBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            label.SetBinding(Label.FontSizeProperty, fontSizeBinding);

            Binding fontTypeBinding = new Binding("FontType");
            fontTypeBinding.Source = MyProperties;
            fontTypeBinding.Mode = BindingMode.TwoWay;
            fontTypeBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            label.SetBinding(Label.FontFamilyProperty, fontTypeBinding);

            Binding fontStyleBinding = new Binding("FontStyle");
            fontStyleBinding.Source = MyProperties;
            fontStyleBinding.Mode = BindingMode.TwoWay;
            fontStyleBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // The FontStyle value is applied to the label's weight, not its italic style.
            label.SetBinding(Label.FontWeightProperty, fontStyleBinding);

            Binding marginBinding = new Binding("Margin");
            marginBinding.Source = MyProperties;
            marginBinding.Mode = BindingMode.TwoWay;
            marginBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            label.SetBinding(Label.MarginProperty, marginBinding);

            // Every FieldLabel gets the same fixed black 1-unit border, whatever the bound
            // properties hold.
            label.BorderBrush = new SolidColorBrush(Colors.Black);
            label.BorderThickness = new Thickness(1.0);
            // Only this exact string turns on the Text binding; the string itself is never
            // displayed.
            if (content == "FormulaOptionIsEnabled")
            {
                Binding labelContentBinding = new Binding("Text");
                labelContentBinding.Source = MyProperties;
                labelContentBinding.Mode = BindingMode.TwoWay;
                labelContentBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.ContentProperty, labelContentBinding);
                // With a TwoWay binding in place, this local assignment keeps the binding and
                // pushes the empty string back into Text, so the label starts blank.
                label.Content = string.Empty;
            }
            else
            {
                label.Content = content;
            }
            // The base constructor has already run and set ContextMenu, so it is not null here.
            this.ContextMenu.Background = Brushes.LightYellow;
            // Only the label goes into the panel; the groupBox made by the base class is never
            // added.
            this.Children.Add(label);
        }
    }
}
