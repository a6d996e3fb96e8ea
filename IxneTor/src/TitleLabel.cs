/*
 * Builds a draggable title label whose inner label shows and edits a MyControlProperties object.
 * Height, width, font, margin, text and alignment are bound two-way with PropertyChanged triggers,
 * so a change on either side reaches the other at once. The constructor creates the properties
 * object before any binding, since every binding uses it as Source. It adds the label to Children
 * only after the label is fully set up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using Microsoft.Win32;
using System.Printing;

namespace IxneTor
{
    public class TitleLabel : DraggableLabel
        {
            /// <summary>
            /// Replacing MyProperties after construction leaves the bindings on the first instance,
            /// because each binding's Source was fixed in the constructor; DataContext is not
            /// updated either.
            /// </summary>
            public MyControlProperties _myProperties;
            public MyControlProperties MyProperties
            {
                get { return _myProperties; }
                set { _myProperties = value; }
            }

            public TitleLabel()
            {
                _myProperties = new MyControlProperties();
                // Every binding below sets Source explicitly, so none of them depends on this
                // DataContext.
                DataContext = MyProperties;
                Binding bind3 = new Binding("Height");
                bind3.Source = MyProperties;
                bind3.Mode = BindingMode.TwoWay;
                bind3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.HeightProperty, bind3);

                // Width comes from DraftWidth, not from a property named Width.
                Binding bind4 = new Binding("DraftWidth");
                bind4.Source = MyProperties;
                bind4.Mode = BindingMode.TwoWay;
                bind4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.WidthProperty, bind4);

                Binding bind2 = new Binding("FontSize");
                bind2.Source = MyProperties;
                bind2.Mode = BindingMode.TwoWay;
                bind2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.FontSizeProperty, bind2);

                Binding bind5 = new Binding("FontType");
                bind5.Source = MyProperties;
                bind5.Mode = BindingMode.TwoWay;
                bind5.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.FontFamilyProperty, bind5);

                // FontStyle on the properties object drives the label's FontWeight, not its
                // FontStyle, so its values are applied as a weight.
                Binding bind6 = new Binding("FontStyle");
                bind6.Source = MyProperties;
                bind6.Mode = BindingMode.TwoWay;
                bind6.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.FontWeightProperty, bind6);

                Binding bind7 = new Binding("DecimalPlaces");
                bind7.Source = MyProperties;
                bind7.Mode = BindingMode.TwoWay;
                bind7.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Selector.SelectedItemProperty, bind7);

                Binding bind8 = new Binding("Margin");
                bind8.Source = MyProperties;
                bind8.Mode = BindingMode.TwoWay;
                bind8.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.MarginProperty, bind8);

                Binding bind9 = new Binding("Text");
                bind9.Source = MyProperties;
                bind9.Mode = BindingMode.TwoWay;
                bind9.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.ContentProperty, bind9);

                Binding bind10 = new Binding("Alignment");
                bind10.Source = MyProperties;
                bind10.Mode = BindingMode.TwoWay;
                bind10.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                label.SetBinding(Label.HorizontalContentAlignmentProperty, bind10);

                label.BorderBrush = new SolidColorBrush(Colors.Black);
                label.BorderThickness = new Thickness(1);
                // Because this assignment comes after the bindings, the empty content flows back
                // through the two-way Text binding, so MyProperties.Text starts empty too.
                label.Content = string.Empty;
                Children.Add(label);
            }
        }
}
