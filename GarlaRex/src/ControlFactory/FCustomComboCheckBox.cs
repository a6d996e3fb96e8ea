/*
 * Combo box whose items render as check boxes: each box's checked state is bound two-way to the
 * item's Selected property, and its label to Name. Checking or unchecking any box gathers the
 * checked items from the list held by the combo in the Tag's column data. It stores them on that
 * combo's row data under the column name. The combo's own selection is cleared on each change, so
 * the check boxes alone carry the user's choice. Hovering over a box recolors it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using GarlaRex.Rules;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class FCustomComboCheckBox : ComboBox
    {
        public CustomTextBox comboSelectedText;
        public FCustomComboCheckBox(string bindingName)
        {
            ResourceDictionary rd = new ResourceDictionary();
            rd.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            Style style = (Style)rd["ComboBoxStyle"];
            this.Style = style;
            this.Height = 25;
            this.Width = 150;
            this.IsEditable = true;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            string fontStyle = LoginUserSession._appFontStyle;
            this.FontSize = LoginUserSession._appFontSize;
            this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            if (fontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            FrameworkElementFactory spFactoryMenu = GetFrameWorkFactoryForComboBox();
            // The PropertyChanged trigger writes each toggle back to the item's Selected as soon
            // as IsChecked changes, without waiting for focus to leave.
            Binding myBinding = new Binding("Selected");
            myBinding.Mode = BindingMode.TwoWay;
            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            spFactoryMenu.SetBinding(CheckBox.IsCheckedProperty, myBinding);

            //Text Specific Binding
            Binding textBinding = new Binding("Name");
            textBinding.Mode = BindingMode.TwoWay;
            textBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            spFactoryMenu.SetBinding(CheckBox.IsCheckedProperty, myBinding);
            spFactoryMenu.SetBinding(CheckBox.ContentProperty, textBinding);
            // Each check box takes the width the combo has at this point, 150.
            spFactoryMenu.SetValue(CheckBox.WidthProperty, Width);
            spFactoryMenu.AddHandler(CheckBox.MouseEnterEvent, new MouseEventHandler(chbx_MouseEnter));
            spFactoryMenu.AddHandler(CheckBox.MouseLeaveEvent, new MouseEventHandler(chbx_MouseLeave));
            spFactoryMenu.AddHandler(CheckBox.CheckedEvent, new RoutedEventHandler(chbx_Checked));
            spFactoryMenu.AddHandler(CheckBox.UncheckedEvent, new RoutedEventHandler(chbx_Unchecked));
            // The factory becomes the visual tree of a DataTemplate, so one check box is built per
            // item.
            DataTemplate dt = new DataTemplate();
            dt.VisualTree = spFactoryMenu;
            this.ItemTemplate = dt;
            this.SelectionChanged += CustomComboWithCheckBoxAdv_SelectionChanged;
        }

        void chbx_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckboxClickProcess(sender);
        }

        void chbx_Checked(object sender, RoutedEventArgs e)
        {
            CheckboxClickProcess(sender);
        }

        /// <summary>
        /// The checks run in order. Tag must hold TransColumnPropertiesData, and its Element must
        /// be a ComboBox. That combo's DataContext must be an FTransDynamicData, and its
        /// ItemsSource a non-empty List&lt;CommonMstData&gt;. If any check fails, nothing is
        /// stored.
        /// </summary>
        private void CheckboxClickProcess(object sender)
        {
            CheckBox currentCheckBox = sender as CheckBox;
            if (currentCheckBox != null)
            {
                TransColumnPropertiesData currentColumnData = this.Tag as TransColumnPropertiesData;
                if (currentColumnData != null)
                {
                    if (currentColumnData.Element != null && currentColumnData.Element is ComboBox)
                    {
                        ComboBox currentCheckBoxInTheCombo = currentColumnData.Element as ComboBox;
                        if (currentCheckBoxInTheCombo != null)
                        {
                            FTransDynamicData currentRowData = currentCheckBoxInTheCombo.DataContext as FTransDynamicData;
                            if (currentRowData != null)
                            {
                                if (currentCheckBoxInTheCombo.ItemsSource != null)
                                {
                                    List<CommonMstData> lstComboSource = currentCheckBoxInTheCombo.ItemsSource as List<CommonMstData>;
                                    if (lstComboSource != null && lstComboSource.Count() > 0)
                                    {
                                        List<CommonMstData> lstSelectedItems = lstComboSource.Where(x => x.Selected.Equals(true)).ToList();
                                        if (lstSelectedItems != null && lstSelectedItems.Count() > 0)
                                        {
                                            // Only the first checked item in list order is tested.
                                            // With items All, A, B and All checked, the whole
                                            // three-item list is stored. With only A and B
                                            // checked, just [A, B] is stored.
                                            if (lstSelectedItems[0].Name.Equals("All"))
                                            {
                                                currentRowData.AssignKeyValue(currentColumnData.ColumnName, lstComboSource);
                                            }
                                            else
                                            {
                                                currentRowData.AssignKeyValue(currentColumnData.ColumnName, lstSelectedItems);
                                            }
                                        }
                                        else
                                        {
                                            // With no box checked, an empty list is stored,
                                            // replacing the earlier choice.
                                            currentRowData.AssignKeyValue(currentColumnData.ColumnName, lstSelectedItems);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CustomComboWithCheckBoxAdv_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FCustomComboCheckBox comboCheckbox = sender as FCustomComboCheckBox;
            if (comboCheckbox != null)
            {
                // Resetting SelectedItem keeps a clicked row from becoming the combo's selection.
                // Setting it to null raises SelectionChanged once more, which then finds nothing
                // left to change.
                comboCheckbox.SelectedItem = null;
            }
        }

        private void chbx_MouseLeave(object sender, MouseEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                chbx.Background = Brushes.White;
                chbx.Foreground = Brushes.Black;

            }
        }

        private void chbx_MouseEnter(object sender, MouseEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                // Hover colors. MouseLeave sets white background and black text rather than
                // restoring any earlier colors.
                chbx.Background = Brushes.LightSkyBlue;
                chbx.Foreground = Brushes.Yellow;
            }
        }

        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            return new FrameworkElementFactory(typeof(CheckBox));
        }
    }
}
