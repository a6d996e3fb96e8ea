/*
 * Turns a ComboBox into a multi-select list. Each item is drawn as a CheckBox bound to the item's
 * "Selected" and "Name" properties, and the editable text box shows the checked names joined by
 * commas. The constructor applies a shared style and the logged-in session's font settings. It
 * then builds the item template from a FrameworkElementFactory whose Checked and Unchecked
 * handlers add the item's name to `Text` or remove it. `Text` is the only state those two handlers
 * share, and hover handlers recolor the check box under the mouse.
 */
using TalleTor.Constants;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomComboCheckBox : ComboBox
    {
        public CustomComboCheckBox()
        {
            // The style comes from a ResourceDictionary that each instance builds for itself, so
            // every combo created loads the dictionary again.
            var dic = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute)
            };
            this.Style = (Style)dic["ComboBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            this.IsEditable = true;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            var fontStyle = LoginUserSession._appFontStyle;

            this.FontSize = (double)LoginUserSession._appFontSize;
            this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);

            // Only the exact string "Bold" changes the weight; any other value, including "bold",
            // keeps the style's default.
            if (fontStyle == "Bold")
            {
                this.FontWeight = System.Windows.FontWeights.Bold;
            }

            // The factory describes the visual that WPF creates for each item, so every binding,
            // value and handler set on it applies to every generated check box.
            var fac = GetFrameWorkFactoryForComboBox();
            fac.Name = "dgcomboSelected";
            // The path resolves against each item's DataContext; TwoWay with PropertyChanged
            // writes a click back to the item's Selected property at once.
            var binding = new System.Windows.Data.Binding("Selected");
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            fac.SetBinding(CheckBox.IsCheckedProperty, binding);
            var namebinding = new System.Windows.Data.Binding("Name");
            namebinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            namebinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            fac.SetBinding(CheckBox.IsCheckedProperty, binding);
            fac.SetBinding(CheckBox.ContentProperty, namebinding);
            // This copies the width as it is now (150), so later changes to the combo's Width do
            // not resize the check boxes.
            fac.SetValue(CheckBox.WidthProperty, this.Width);
            // Handlers attached through the factory route from every generated check box to this
            // instance's methods, with the check box as sender.
            fac.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(chbx_checked));
            fac.AddHandler(CheckBox.UncheckedEvent, new RoutedEventHandler(chbx_unchecked));
            fac.AddHandler(CheckBox.MouseEnterEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseEnter));
            fac.AddHandler(CheckBox.MouseLeaveEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseLeave));
            var template = new DataTemplate();
            template.VisualTree = fac;
            this.ItemTemplate = template;
        }

        /// <summary>
        /// Appends the checked item's name unless it already appears among the comma-separated
        /// parts. For example, with Text "A,B", checking "C" gives "A,B,C" and checking "B" leaves
        /// it unchanged. With empty Text the name is written without a leading comma.
        /// </summary>
        private void chbx_checked(object sender, RoutedEventArgs e)
        {
            var dr = sender as CheckBox;
            if (dr != null && !this.Text.Split(',').Contains(Convert.ToString(dr.Content)))
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    this.Text = this.Text + "," + dr.Content;
                }
                else
                {
                    this.Text = this.Text + dr.Content;
                }
            }
        }

        /// <summary>
        /// Rebuilds `Text` from its comma-separated parts and leaves out every part equal to the
        /// unchecked item's name. For example, "A,B,C" minus "B" gives "A,C", and a name listed
        /// twice is removed in both places.
        /// </summary>
        private void chbx_unchecked(object sender, RoutedEventArgs e)
        {
            var dr = sender as CheckBox;
            if (dr != null)
            {
                // An item whose content converts to an empty string leaves `Text` unchanged.
                if (!String.IsNullOrEmpty(Convert.ToString(dr.Content)))
                {
                    var textSplit = this.Text.Split(',');
                    if (textSplit != null && textSplit.Count() > 0)
                    {
                        // `Text` is cleared first so the loop can test it for emptiness to decide
                        // whether a comma is needed before the next kept part.
                        this.Text = string.Empty;
                        foreach (var text in textSplit)
                        {
                            if (!text.Equals(dr.Content.ToString()))
                            {
                                if (!string.IsNullOrEmpty(this.Text))
                                {
                                    this.Text = this.Text + "," + text;
                                }
                                else
                                {
                                    this.Text += text;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores white on black no matter what colors the check box had before the mouse
        /// entered.
        /// </summary>
        private void chbx_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var chb = sender as System.Windows.Controls.CheckBox;

            if (chb != null)
            {
                chb.Background = Brushes.White;
                chb.Foreground = Brushes.Black;
            }
        }

        /// <summary>
        /// Highlights the check box under the mouse; the MouseLeave handler undoes this.
        /// </summary>
        private void chbx_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var chb = sender as System.Windows.Controls.CheckBox;
            if (chb != null)
            {
                chb.Background = Brushes.LightSkyBlue;
                chb.Foreground = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Supplies the CheckBox factory used as the item template's visual tree.
        /// </summary>
        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }

    }
}
