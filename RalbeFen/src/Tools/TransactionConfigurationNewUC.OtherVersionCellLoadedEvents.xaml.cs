/*
 * Sets up the cells of a transaction configuration grid row when they load. Each handler reads the
 * row's TransactionConfigurationBodyData from the control's DataContext and uses its TypeId and
 * ConfigTypeId to enable, disable, check or hide the control. The default-value handler also fills
 * the combo box's ItemsSource, either from the shared allMastersList field or from the record's
 * own CommonMst. It stores the sibling text box in the txtbox field and attaches its LostFocus
 * handler. The mouse-enter handler copies the combo box's SelectedIndex into the shared index
 * field.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfigurationNewUC.xaml
    /// </summary>
    public partial class TransactionConfigurationNewUC : UserControl
    {
        /// <summary>
        /// The combo box and the default-value text box sit in the same StackPanel, so only one of
        /// them is shown. TypeId 0 keeps the text box and collapses the combo box, and any other
        /// TypeId does the reverse.
        /// </summary>
        private void newdgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as ComboBox;
            if (cb != null)
            {
                var sp = cb.Parent as StackPanel;
                if (sp != null)
                {
                    // txtbox is a field, so after several rows load it refers to the text box of
                    // the most recently loaded row. Each run of this handler attaches
                    // txtbox_LostFocus to that text box.
                    txtbox = sp.FindName("newtxtConfig") as CustomTextBox;
                    txtbox.LostFocus += txtbox_LostFocus;
                    var rec = cb.DataContext as TransactionConfigurationBodyData;

                    if (rec != null)
                        if (rec.TypeId == 0)
                        {
                            cb.Visibility = Visibility.Collapsed;

                            // For ConfigTypeId 2, 3, 5, 7, 8 or 9 the text box stays visible but
                            // cannot be edited. For example, ConfigTypeId 4 leaves it editable.
                            if (rec.ConfigTypeId == 2 ||
                                rec.ConfigTypeId == 3 ||
                                rec.ConfigTypeId == 5 ||
                                rec.ConfigTypeId == 7 ||
                                rec.ConfigTypeId == 8 ||
                                rec.ConfigTypeId == 9)
                            {
                                txtbox.IsEnabled = false;
                            }
                        }
                        else
                        {
                            txtbox.Visibility = Visibility.Collapsed;

                            #region Get List of all master

                            // The shared allMastersList is consulted only when TypeId equals the
                            // integer value of MstTypeId.DataType.
                            if (rec.TypeId == Convert.ToInt32(MstTypeId.DataType))
                            {

                                var commonmst = new List<CommonMstData>();
                                if (allMastersList != null && allMastersList.Count > 0)
                                {
                                    // When the record already has a master (Id > 0), the list is
                                    // narrowed to that single item. Otherwise the whole shared
                                    // list is offered.
                                    if (rec.CommonMst.Id > 0)
                                    {
                                        commonmst.Add(rec.CommonMst);
                                        cb.ItemsSource = commonmst;
                                    }
                                    else
                                    {
                                        cb.ItemsSource = allMastersList;
                                    }
                                }
                                else
                                {
                                    // When no masters are loaded, the combo box offers at most the
                                    // record's own master. The list is empty when the master's Id
                                    // is 0 or less. Whatever this list holds is also appended to
                                    // rec.CommonMstList.
                                    if (rec.CommonMst.Id > 0)
                                        commonmst.Add(rec.CommonMst);
                                    cb.ItemsSource = commonmst;
                                    rec.CommonMstList.AddRange(commonmst);

                                    // The combo box is disabled for ConfigTypeId 2, 3, 7 and 8.
                                    // Unlike the text box check above, 5 and 9 are not in this
                                    // set.
                                    if (rec.ConfigTypeId == 2 ||
                                        rec.ConfigTypeId == 3 ||
                                        rec.ConfigTypeId == 7 ||
                                        rec.ConfigTypeId == 8)
                                    {
                                        (sender as CustomComboBox).IsEnabled = false;
                                    }
                                }
                            }
                            else
                            {
                                // Every non-DataType TypeId takes the same single-master path as
                                // the empty-list branch above, with the same list contents,
                                // CommonMstList append and disabling rule.
                                var commonmst = new List<CommonMstData>();
                                if (rec.CommonMst.Id > 0)
                                    commonmst.Add(rec.CommonMst);
                                cb.ItemsSource = commonmst;
                                rec.CommonMstList.AddRange(commonmst);

                                if (rec.ConfigTypeId == 2 ||
                                    rec.ConfigTypeId == 3 ||
                                    rec.ConfigTypeId == 7 ||
                                    rec.ConfigTypeId == 8)
                                {
                                    (sender as CustomComboBox).IsEnabled = false;
                                }
                            }

                            #endregion
                        }
                }
            }
        }

        /// <summary>
        /// The caption text box is disabled only for ConfigTypeId 2. All other types leave it
        /// editable.
        /// </summary>
        private void txtCaption_Loaded(object sender, RoutedEventArgs e)
        {
            var tb = sender as CustomTextBox;
            var config = tb.DataContext as TransactionConfigurationBodyData;
            if (config != null)
            {
                if (config.ConfigTypeId == 2)
                {
                    (sender as CustomTextBox).IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// ConfigTypeId 2 or 8 disables the Hidden box without touching its check state.
        /// ConfigTypeId 6 or 7 sets IsChecked from rec.IsHidden, and any value other than true
        /// unchecks it.
        /// </summary>
        private void cbHidden_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            var rec = cb.DataContext as TransactionConfigurationBodyData;
            if (rec != null)
            {
                if (rec.ConfigTypeId == 2 ||
                    rec.ConfigTypeId == 8)
                {
                    (sender as CheckBox).IsEnabled = false;
                }
                else if (rec.ConfigTypeId == 6 ||
                    rec.ConfigTypeId == 7)
                {
                    if (rec.IsHidden == true)
                        (sender as CheckBox).IsChecked = true;
                    else
                        (sender as CheckBox).IsChecked = false;
                }
            }
        }

        private void cbReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var rec = cb.DataContext as TransactionConfigurationBodyData;
                if (rec != null)
                {
                    if (rec.ConfigTypeId == 3 ||
                        rec.ConfigTypeId == 5 ||
                        rec.ConfigTypeId == 7 ||
                        rec.ConfigTypeId == 8 ||
                        rec.ConfigTypeId == 9)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }
                    // The block above has already disabled the box for ConfigTypeId 3, so this
                    // condition holds for every type-3 row. The effect is that type 3 ends up
                    // disabled and checked.
                    if (rec.ConfigTypeId == 3 && cb.IsEnabled == false)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                    // For ConfigTypeId 6 the box is set enabled no matter what state it was in
                    // before.
                    if (rec.ConfigTypeId == 6)
                    {
                        (sender as CheckBox).IsEnabled = true;
                    }
                }
            }
        }

        private void cbRequired_Loaded(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            if (cb != null)
            {
                var rec = cb.DataContext as TransactionConfigurationBodyData;
                if (rec != null)
                {
                    // For ConfigTypeId 1, 2, 3, 5 and 7 the Required box cannot be changed. The
                    // steps below then force 1 and 2 to checked. Types 3, 5 and 7 keep whatever
                    // check state they already had, for example an unchecked type-3 row stays
                    // unchecked.
                    if (rec.ConfigTypeId == 2 ||
                        rec.ConfigTypeId == 3 ||
                        rec.ConfigTypeId == 1 ||
                        rec.ConfigTypeId == 5 ||
                        rec.ConfigTypeId == 7)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }

                    if (rec.ConfigTypeId == 1 ||
                        rec.ConfigTypeId == 2)
                    {
                        (sender as CheckBox).IsChecked = true;
                    }
                    // ConfigTypeId 8 gets the Required box both disabled and checked.
                    if (rec.ConfigTypeId == 8)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    }
                }
            }

        }


        /// <summary>
        /// Records the selection of the combo box under the mouse in the shared index field. The
        /// value is -1 when nothing is selected.
        /// </summary>
        private void newdgCACBDefaultValue_MouseEnter(object sender, MouseEventArgs e)
        {
            index = (sender as ComboBox).SelectedIndex;
        }
    }
}
