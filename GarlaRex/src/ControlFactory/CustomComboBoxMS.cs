/*
 * Turns a combo box into a multi-select list: each drop-down item is a check box bound two-way to
 * the item's Selected and Name, and the editable Text holds the checked names joined by '/'. The
 * constructor applies the shared style and the session font, then builds the item template from a
 * CheckBox factory with check and hover handlers attached. The check and uncheck handlers share
 * only Text: checking appends the box's caption unless it is already a segment, and unchecking
 * rebuilds Text from the segments that differ from it. The hover handlers recolour the check box
 * under the mouse.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using GarlaRex.Helpers;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class CustomComboBoxMS : ComboBox
    {
        public CustomComboBoxMS()
        {
            // A new resource dictionary is loaded from the resource library for each instance, and
            // only its ComboBoxStyle entry is used.
            ResourceDictionary MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            Style = (Style)MyStyle["ComboBoxStyle"];
            Height = 25;
            Width = 150;
            // Editable, so the slash-joined names written to Text are shown in the box.
            IsEditable = true;
            FontSize = 12;
            Padding = new Thickness(2, 4, 0, 0);
            string fontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;

            // A session size above 0 replaces the default 12; 0 or less keeps 12.
            if (TalleTor.Constants.LoginUserSession._appFontSize > 0)
            FontSize = TalleTor.Constants.LoginUserSession._appFontSize;
            this.FontFamily = new System.Windows.Media.FontFamily(TalleTor.Constants.LoginUserSession._appFontType);

            // Only the exact string "Bold" switches the weight; any other value leaves it normal.
            if (fontStyle == "Bold")
            {
                FontWeight = FontWeights.Bold;
            }

            FrameworkElementFactory spFactory = GetFrameWorkFactoryForComboBox();
            spFactory.Name = "dgcomboSelected";
            // TwoWay with PropertyChanged, so ticking a box writes Selected back to the item at
            // once rather than on focus loss.
            Binding isBinding = new Binding("Selected");
            isBinding.Mode = BindingMode.TwoWay;
            isBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            spFactory.SetBinding(CheckBox.IsCheckedProperty, isBinding);

            Binding contentBind = new Binding("Name");
            contentBind.Mode = BindingMode.TwoWay;
            contentBind.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            spFactory.SetBinding(CheckBox.IsCheckedProperty, isBinding);
            spFactory.SetBinding(CheckBox.ContentProperty, contentBind);
            // The check box takes the combo box width at construction time, 150, not any width set
            // later.
            spFactory.SetValue(CheckBox.WidthProperty, Width);
            spFactory.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(chbx_checked));
            spFactory.AddHandler(CheckBox.UncheckedEvent, new RoutedEventHandler(chbx_unchecked));
            spFactory.AddHandler(Border.MouseEnterEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseEnter));
            spFactory.AddHandler(Border.MouseLeaveEvent, new System.Windows.Input.MouseEventHandler(chbx_MouseLeave));

            DataTemplate dt = new DataTemplate();
            dt.VisualTree = spFactory;

            // The template is used for every item, so every item appears as a CheckBox and the
            // handlers can cast the sender to CheckBox.
            this.ItemTemplate = dt;
        }
        
        /// <summary>
        /// Appends the caption to Text with a '/' separator unless an existing segment equals it.
        /// For example, Text "A/B" plus a checked "C" gives "A/B/C", while checking "B" leaves
        /// "A/B". With empty Text the caption is written alone, with no leading slash. The match
        /// uses string.Equals(object), so it holds only when Content is a string with the same
        /// characters.
        /// </summary>
        private void chbx_checked(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            bool bAddText=true;
            if (chkBox != null)
            {
                string[] strArr = Text.Split('/');
                foreach (string str in strArr)
                {
                    if (str.Equals(chkBox.Content))
                    {
                        bAddText = false;
                    }

                }
                if (bAddText)
                {
                    if (!string.IsNullOrEmpty(Text))
                    {
                        Text = Text + "/" + chkBox.Content?.ToString();
                    }
                    else
                    {
                        Text = Text + chkBox.Content?.ToString();
                    }
                }
            }
        }

       
        /// <summary>
        /// Rebuilds Text without any segment equal to the caption. For example, "A/B/C" with "B"
        /// unchecked gives "A/C", and "A/B/B" gives "A". Every matching segment is dropped, not
        /// just the first one.
        /// </summary>
        private void chbx_unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            if (chkBox != null)
            {
                string val;
                

                // A null or empty name leaves the text as it is.
                if (!string.IsNullOrEmpty(chkBox.Content?.ToString()))
                {
                    
                    string[] strArr = Text.Split('/');
                    if (strArr != null && strArr.Count() > 0)
                    {
                        // Text is cleared and then rebuilt piece by piece; the empty check below
                        // keeps the first kept segment from getting a leading slash.
                        Text=string.Empty;
                        foreach (string str in strArr)
                        {
                            if (!str.Equals(chkBox.Content.ToString()))
                            {
                                if (!string.IsNullOrEmpty(Text))
                                {
                                    Text = Text + "/" + str;
                                }
                                else {
                                    Text += str;
                                }
                            }
                        }
                    }
                }
                val = chkBox.Content?.ToString();
            }
        }
        /// <summary>
        /// On leave, restores the plain white background and black text.
        /// </summary>
        private void chbx_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            if (chkBox != null)
            {
                chkBox.Background = (System.Windows.Media.Brush)System.Windows.Media.Brushes.White;
                chkBox.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Black; 

            }
        }
        /// <summary>
        /// On enter, highlights the hovered box with light sky blue and yellow text.
        /// </summary>
        private void chbx_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            if (chkBox != null)
            {
                chkBox.Background = (System.Windows.Media.Brush)System.Windows.Media.Brushes.LightSkyBlue;
                chkBox.Foreground = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Yellow;


            }

        }
        /// <summary>
        /// The factory makes a CheckBox, which is the root of the item template.
        /// </summary>
        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }
    }
}
