/*
 * Sets up the editor controls in each row of the transaction configuration grids and writes edits
 * back to the row. Every handler reads the row's TransactionConfigurationBodyData from the
 * control's DataContext and uses its TypeId and ConfigTypeId. A TypeId of 0 shows a free text box;
 * any other TypeId shows a master picker whose item list is filled here. The Loaded handlers
 * subscribe the LostFocus handlers, which store either the typed text or the picked item into the
 * row's CommonMst. They share the autoBox, txtbox and index fields with the rest of the class;
 * btnClear_Click resets the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using IxneTor;
using GarlaRex.ControlFactory;

namespace GarlaRex.ControlFactory
{
   /// <summary>
   /// Interaction logic for TransactionConfiguration.xaml
   /// </summary>
   public partial class TransactionConfiguration : UserControl
   {
      /// <summary>
      /// Runs per row as its template loads. It stores the row's controls in the autoBox and txtbox
      /// fields, and the LostFocus handlers work out their row from their sender.
      /// </summary>
      private void dgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
      {
        // A sender that is not a MyAutocompleteBox is skipped, so the handler does nothing for
        // other controls.
        autoBox = sender as MyAutocompleteBox;

        if (autoBox != null)
        {
          // Subscribed here rather than in XAML because the inner text box is only reachable once
          // the autocomplete box exists.
          autoBox.txtMainTextBox.LostFocus += new RoutedEventHandler(txtMainTextBox_LostFocus);
          StackPanel sp = autoBox.Parent as StackPanel;
          if (sp != null)
          {
            // The free text box is a sibling in the same StackPanel and is looked up by name
            // within that panel.
            txtbox = sp.FindName("txtConfig") as TextBox;
            txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);
            TransactionConfigurationBodyData sd = autoBox.DataContext as TransactionConfigurationBodyData;
            if (sd != null)
            {
              // The current master's name is shown before the branch below, so sd.CommonMst has to
              // be set when the row loads.
              autoBox.txtMainTextBox.Text = sd.CommonMst.Name;

              // TypeId 0 marks a free text row: the picker is hidden and the text box stays
              // visible; any other TypeId does the opposite.
              if (sd.TypeId == 0)
              {
                autoBox.Visibility = System.Windows.Visibility.Collapsed;
              }
              else
              {
                txtbox.Visibility = System.Windows.Visibility.Collapsed;

                // The four named master types are tested before the numeric range test at the
                // GstRegType branch, so they take their group lists even if their value is below
                // GstRegType.
                if (sd.TypeId == ((int)LandevelEnums.CommonMstType.Accounts))
                {
                  List<int> mstTypeIds = new MstTypeGroup().AccountsGroup;
                  List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                  lstCommonMstData.Add(new CommonMstData());
                  // The list comes from lh for the whole Accounts group of master type ids, not
                  // for the row's single TypeId.
                  lstCommonMstData = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, LandevelEnums.MasterType.Transaction);
                  autoBox.ListBoxSource = lstCommonMstData;
                  // In the group branches the fetched items are appended to the row's existing
                  // CommonMstList, whereas the last two branches replace that list.
                  sd.CommonMstList.AddRange(lstCommonMstData);
                }
                else if (sd.TypeId == ((int)LandevelEnums.CommonMstType.Parties))
                {
                  List<int> mstTypeIds = new MstTypeGroup().PartiesGroup;
                  List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                  lstCommonMstData.Add(new CommonMstData());
                  lstCommonMstData = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, LandevelEnums.MasterType.Transaction);
                  autoBox.ListBoxSource = lstCommonMstData;
                  sd.CommonMstList.AddRange(lstCommonMstData);
                }
                else if (sd.TypeId == ((int)LandevelEnums.CommonMstType.NonParties_Accounts))
                {
                  List<int> mstTypeIds = new MstTypeGroup().NonPartiesAccountsGroup;
                  List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                  lstCommonMstData.Add(new CommonMstData());
                  // Same pattern as the Accounts branch, using the NonPartiesAccountsGroup type
                  // ids.
                  lstCommonMstData = lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, LandevelEnums.MasterType.Transaction);
                  autoBox.ListBoxSource = lstCommonMstData;
                  sd.CommonMstList.AddRange(lstCommonMstData);
                }
                else if (sd.TypeId == ((int)LandevelEnums.CommonMstType.Tax_Accounts))
                {
                  List<int> mstTypeIds = new MstTypeGroup().TaxAccountsGroup;
                  List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                  lstCommonMstData.Add(new CommonMstData());
                  // Same pattern as the Accounts branch, using the TaxAccountsGroup type ids.
                  lstCommonMstData = lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup, LandevelEnums.MasterType.Transaction);
                  autoBox.ListBoxSource = lstCommonMstData;
                  sd.CommonMstList.AddRange(lstCommonMstData);
                }
                else if (sd.TypeId < Convert.ToInt32(LandevelEnums.MstTypeId.GstRegType))
                {
                  List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                  lstCommonMstData.Add(new CommonMstData());
                  // Any other TypeId below the GstRegType value is fetched from lh by that single
                  // type id.
                  lstCommonMstData = lh.GetTop50MastersFromDataBase(sd.TypeId, LandevelEnums.MasterType.Transaction);
                  autoBox.ListBoxSource = lstCommonMstData;
                  sd.CommonMstList = lstCommonMstData;
                }
                else
                {
                  List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                  lstCommonMstData.Add(new CommonMstData());
                  // Remaining types come from the session's cached master list rather than from
                  // lh. Items must match the TypeId and be excluded when Inactive is 1 or GroupId
                  // is 1. With three matches, the picker shows four entries, a blank one first.
                  lstCommonMstData.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(sd.TypeId) && x.Inactive != 1 && x.GroupId != 1).ToList());
                  autoBox.ListBoxSource = lstCommonMstData;
                  sd.CommonMstList = lstCommonMstData;
                }
              }
            }
          }
        }
      }

      private void txtbox_LostFocus(object sender, RoutedEventArgs e)
      {
        // This local shadows the txtbox field, so the row is always taken from the control that
        // lost focus.
        TextBox txtbox = (TextBox)sender;
        TransactionConfigurationBodyData sd = txtbox.DataContext as TransactionConfigurationBodyData;
        if (sd != null)
        {
          // Typed text has no master record, so a new CommonMstData with Id and TypeId -1 replaces
          // the row's CommonMst on every focus loss, even if the text is unchanged.
          CommonMstData dummyCommonMst = new CommonMstData();
          dummyCommonMst.Name = txtbox.Text;
          dummyCommonMst.Id = -1;
          dummyCommonMst.TypeId = -1;
          sd.CommonMst = dummyCommonMst;
        }
      }

      private void txtMainTextBox_LostFocus(object sender, RoutedEventArgs e)
      {
        // The sender is the inner text box, so the handler walks up the visual tree to reach the
        // autocomplete box and its row.
        MyAutocompleteBox autoBox = GarlaRex.Helpers.DataGridHelper.TryFindParent<MyAutocompleteBox>(sender as DependencyObject);
        if (autoBox == null)
          return;
        TransactionConfigurationBodyData sd = autoBox.DataContext as TransactionConfigurationBodyData;
        if (sd != null)
        {
          // Only an item picked in the drop-down list is stored; if nothing is selected,
          // sd.CommonMst keeps its previous value and typed text alone is not saved.
          CommonMstData dummyCommonMst = (CommonMstData)autoBox._dropDownListBox.SelectedItem;
          if (dummyCommonMst != null)
          {
            sd.CommonMst = dummyCommonMst;
          }
        }

      }

      /// <summary>
      /// Resets the screen: selector texts, both notification flags on hData, both data sources,
      /// and the grids' ItemsSource.
      /// </summary>
      private void btnClear_Click(object sender, RoutedEventArgs e)
      {
        comboModule.Text = null;
        comboTransaction.Text = null;
        comboUserRole.Text = null;
        hData.SendSMS = 0;
        hData.SendEmail = 0;
        screenConfigHeaderDataSource.Clear();
        screenConfigBodyDataSource.Clear();
        dgHeaderConfig.ItemsSource = null;
        dgBodyConfig.ItemsSource = null;
      }

      /// <summary>
      /// ComboBox version of the row setup. Unlike dgCACBDefaultValue_Loaded, it loads no master
      /// list here.
      /// </summary>
      private void newdgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
      {
        ComboBox comboBox = sender as ComboBox;

        if (comboBox != null)
        {
          StackPanel sp = comboBox.Parent as StackPanel;
          if (sp != null)
          {
            // Looks for the sibling named newtxtConfig and shares txtbox_LostFocus with the other
            // template, so typed text is saved the same way.
            txtbox = sp.FindName("newtxtConfig") as CustomTextBox;
            txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);
            TransactionConfigurationBodyData sd = comboBox.DataContext as TransactionConfigurationBodyData;
            if (sd != null)
            {
              if (sd.TypeId == 0)
              {
                comboBox.Visibility = System.Windows.Visibility.Collapsed;
                // On free text rows, these eight config types keep their text fixed by disabling
                // the text box.
                if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserRole) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_SalesmanCaption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_StaffReference) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_Designation) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ReferenceTransactionTypeName) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ExportCaseValue))
                {
                  txtbox.IsEnabled = false;
                }
              }
              else
              {
                txtbox.Visibility = System.Windows.Visibility.Collapsed;

                List<CommonMstData> lstCommonMstData = new List<CommonMstData>();
                // The combo starts with at most the row's current master. A free text placeholder
                // has Id -1 and an unset record may have Id 0; both give an empty list.
                if (sd.CommonMst.Id > 0)
                  lstCommonMstData.Add(sd.CommonMst);

                comboBox.ItemsSource = lstCommonMstData;
                // The same list instance is set on the combo and the row, so items added to one
                // show in the other.
                sd.CommonMstList = lstCommonMstData;

                // Only five of the config types disabled at the free text step also lock the
                // combo; CA_Caption, CA_Designation and ExportCaseValue rows with a picker stay
                // editable.
                if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserRole) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_SalesmanCaption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_StaffReference) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ReferenceTransactionTypeName))
                {
                  (sender as CustomComboBox).IsEnabled = false;
                }
              }
            }
          }
        }
      }

      /// <summary>
      /// Only Caption rows lock their caption text box; all other types are left as the template
      /// sets them.
      /// </summary>
      private void txtCaption_Loaded(object sender, RoutedEventArgs e)
      {
        CustomTextBox text = sender as CustomTextBox;
        TransactionConfigurationBodyData sd = text.DataContext as TransactionConfigurationBodyData;
        if (sd != null)
        {
          if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.Caption))
          {
            (sender as CustomTextBox).IsEnabled = false;
          }
        }
      }

      /// <summary>
      /// Caption and CA_StaffReference rows lock the Hidden box without changing its checked state.
      /// Three other types get IsChecked set from sd.IsHidden, and all remaining types are left to
      /// the template.
      /// </summary>
      private void cbHidden_Loaded(object sender, RoutedEventArgs e)
      {
        CheckBox box = sender as CheckBox;
        TransactionConfigurationBodyData sd = box.DataContext as TransactionConfigurationBodyData;
        if (sd != null)
        {
          if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_StaffReference))
          {
            (sender as CheckBox).IsEnabled = false;
          }
          else if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ReadOnly) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_SalesmanCaption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ReferenceTransactionTypeName))
          {
            if (sd.IsHidden)
              (sender as CheckBox).IsChecked = true;
            else
              (sender as CheckBox).IsChecked = false;
          }
        }
      }

      private void cbReadOnly_Loaded(object sender, RoutedEventArgs e)
      {
        CheckBox box = sender as CheckBox;
        if (box != null)
        {
          TransactionConfigurationBodyData sd = box.DataContext as TransactionConfigurationBodyData;
          if (sd != null)
          {
            // Seven config types lock the ReadOnly box.
            if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserRole) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_SalesmanCaption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_StaffReference) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_Designation) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ReferenceTransactionTypeName) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.ExportCaseValue))
            {
              (sender as CheckBox).IsEnabled = false;
            }

            // UserRole is in the list above, so its box is already disabled when this runs. Every
            // UserRole row therefore ends disabled and checked.
            if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserRole) && !box.IsEnabled)
            {
              (sender as CheckBox).IsEnabled = false;
              (sender as CheckBox).IsChecked = true;
            }
          }
        }
      }

      /// <summary>
      /// Required box rules: Caption and UserUom end disabled and checked, and CA_StaffReference is
      /// disabled and checked by the last block. UserRole, CA_Caption and CA_SalesmanCaption are
      /// disabled with their checked state left to the template.
      /// </summary>
      private void cbRequired_Loaded(object sender, RoutedEventArgs e)
      {
        CheckBox box = sender as CheckBox;
        if (box != null)
        {
          TransactionConfigurationBodyData sd = box.DataContext as TransactionConfigurationBodyData;
          if (sd != null)
          {
            if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserRole) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserUom) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_Caption) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_SalesmanCaption))
            {
              (sender as CheckBox).IsEnabled = false;
            }

            // Both types here were disabled by the block above, so they are forced checked and
            // cannot be unchecked.
            if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.UserUom) || sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.Caption))
            {
              (sender as CheckBox).IsChecked = true;
            }

            if (sd.ConfigTypeId == Convert.ToInt32(LandevelEnums.TransactionConfigType.CA_StaffReference))
            {
              (sender as CheckBox).IsEnabled = false;
              (sender as CheckBox).IsChecked = true;
            }
          }
        }
      }

      /// <summary>
      /// Records the combo's selection index in the shared index field when the pointer enters; it
      /// is -1 when nothing is selected.
      /// </summary>
      private void newdgCACBDefaultValue_MouseEnter(object sender, MouseEventArgs e)
      {
        index = (sender as ComboBox).SelectedIndex;
      }
   }
}
