/*
 * Copies the fields of a finance entry header into the body and footer grids so they can be filled
 * in per row when importing. AddHeaderFieldsToBodyWhenImportingForFinance walks the visible
 * label-and-control panels of a header WrapPanel. It reads the binding path of each control and
 * builds a DataGrid column bound to that same path on the row objects. Each combo box, enabled
 * text box and date picker yields one body column and one unbound footer column with the same
 * header. The new columns are then placed in front of the columns each grid already had, in header
 * order. Item lists come from lh, and the party-style cells use the class's factory helpers and
 * the Party_Loaded and Party_PreviewTextInput handlers.
 */
using DevExpress.Xpf.Core;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using System.Windows.Data;
using System.Printing;
using System.IO;
using DevExpress.Xpf.Grid;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Each header panel is expected to hold a label as its first child and the input control
        /// as its second; panels whose Name is listed by GetHeaderFieldsListForFinance are left
        /// out. dgBody and dgFooter are used without null checks, so both must be non-null. If
        /// wpHeader is null, both grids are just rebuilt with their current columns. Each call
        /// prepends a fresh set of columns, so calling it twice on the same grids adds the header
        /// columns twice.
        /// </summary>
        public void AddHeaderFieldsToBodyWhenImportingForFinance(WrapPanel wpHeader, DataGrid dgBody, DataGrid dgFooter)
        {
            // Body columns built from the header, in the order the header panels appear; the
            // existing body columns are appended after them at the end.
            List<DataGridColumn> colsHeader = new List<DataGridColumn>();
            // One footer column is added for every body column built below, with the same header
            // text, so the two lists stay the same length and order.
            List<DataGridColumn> colsFooter = new List<DataGridColumn>();            
            if (wpHeader != null)
            {
                // Only StackPanel children that are currently Visible take part; other child types
                // and hidden or collapsed panels produce no column.
                List<StackPanel> sp = wpHeader.Children.OfType<StackPanel>().Where(x => x.Visibility.Equals(Visibility.Visible)).ToList();
                if (sp != null && sp.Count > 0)
                {
                    int i = 0;
                    foreach (StackPanel st in sp)
                    {
                        // Exact, case-sensitive match on the panel Name; any panel whose name is
                        // in the finance header list is skipped and gets no column in either grid.
                        List<string> spName = GetHeaderFieldsListForFinance().Where(x => x.Equals(st.Name)).ToList();
                        if (spName.Count == 0)
                        {
                            // Panels with fewer than two children have no label and control pair
                            // and are ignored.
                            if (st.Children.Count > 1)
                            {
                                // If the first child is not a TextBlock or the second is not a
                                // UIElement, the as casts yield null and the panel is skipped.
                                var lable = st.Children[0] as System.Windows.Controls.TextBlock;
                                var val = st.Children[1] as System.Windows.UIElement;
                                if (lable != null && val != null)
                                {
                                    // Stays 0 when the label is a plain TextBlock rather than a
                                    // CustomLabel; the value ends up in the Tag or TypeId of the
                                    // generated column or cell.
                                    var typeid = 0;
                                    var lab = lable as CustomLabel;
                                    if (lab != null)
                                    {
                                        typeid = lab.TypeId;
                                    }
                                    i++;
                                    // Only ComboBox, TextBox and DatePicker controls are
                                    // converted; any other control type adds no column to either
                                    // grid.
                                    if (val is System.Windows.Controls.ComboBox)
                                    {
                                        var cmb = val as System.Windows.Controls.ComboBox;
                                        string name = string.Empty;
                                        // The column binds each row to the same property path that
                                        // the header combo binds its SelectedItem to; with no such
                                        // binding, name stays empty.
                                        BindingExpression be1 = cmb.GetBindingExpression(System.Windows.Controls.ComboBox.SelectedItemProperty);
                                        if (be1 != null)
                                        {
                                            name = be1.ParentBinding.Path.Path;
                                        }
                                        
                                        // Reflection on the header's DataContext tells which
                                        // master-data class the property holds, and that decides
                                        // the display path below; GetProperty returns null when no
                                        // public property has that name.
                                        PropertyInfo myPropertyInfo1 = null;
                                        if (!string.IsNullOrEmpty(name))
                                        {
                                            Object cmbObj = cmb.DataContext;
                                            if (cmbObj != null)
                                               myPropertyInfo1= cmbObj.GetType().GetProperty(name);
                                        }
                                        else
                                        {
                                            // With no binding path, the property is looked up
                                            // under the name "Party" instead.
                                            Object cmbObj = cmb.DataContext;
                                            if (cmbObj != null)
                                                myPropertyInfo1 = cmbObj.GetType().GetProperty("Party");
                                        }

                                        // These four account-like paths get a template column that
                                        // shows text when read-only and a combo when editing,
                                        // instead of an EntryDataGridComboBoxColumn.
                                        if (name.Equals("Party") || name.Equals("Account") || name.Equals("ContraAccount") ||  name.Equals("FinancerAccount"))
                                        {
                                            DataGridTemplateColumn dgPartyCol = new DataGridTemplateColumn();
                                            dgPartyCol.Header = lable.Text;
                                            dgPartyCol.Width = 150;
                                            // Read-only visual of the cell; its Text shows the
                                            // display name of the selected object rather than the
                                            // object itself.
                                            System.Windows.FrameworkElementFactory factoryPartyText = GetFrameWorkFactoryForTextBlock();
                                            factoryPartyText.Name = "txt" + name;
                                            if (myPropertyInfo1 != null)
                                            {                                               
                                                Type t1 = myPropertyInfo1.PropertyType;
                                                // Matches the simple type name only. A PartyMstData
                                                // shows BaseData.Name and a CommonMstData shows
                                                // Name. For example, an Account property typed
                                                // CommonMstData gives the path "Account.Name", while
                                                // any other type, or an unknown property, falls back
                                                // to "Account.BaseData.Name".
                                                if (t1.Name.Equals("PartyMstData"))
                                                {
                                                    Binding partyTextBinding = new Binding(name + ".BaseData.Name");
                                                    partyTextBinding.Mode = BindingMode.TwoWay;
                                                    partyTextBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factoryPartyText.SetBinding(System.Windows.Controls.TextBlock.TextProperty, partyTextBinding);
                                                    factoryPartyText.SetValue(System.Windows.Controls.Control.TagProperty, typeid);                                                    
                                                }
                                                else if (t1.Name.Equals("CommonMstData"))
                                                {
                                                    // CommonMstData carries its display text directly in
                                                    // Name, without a BaseData level.
                                                    Binding partyTextBinding = new Binding(name + ".Name");
                                                    partyTextBinding.Mode = BindingMode.TwoWay;
                                                    partyTextBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factoryPartyText.SetBinding(System.Windows.Controls.TextBlock.TextProperty, partyTextBinding);
                                                    factoryPartyText.SetValue(System.Windows.Controls.Control.TagProperty, typeid);                                                    
                                                }
                                                else
                                                {
                                                    // Any other property type uses the same
                                                    // BaseData.Name path as PartyMstData.
                                                    Binding partyTextBinding = new Binding(name + ".BaseData.Name");
                                                    partyTextBinding.Mode = BindingMode.TwoWay;
                                                    partyTextBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factoryPartyText.SetBinding(System.Windows.Controls.TextBlock.TextProperty, partyTextBinding);
                                                    factoryPartyText.SetValue(System.Windows.Controls.Control.TagProperty, typeid);
                                                }

                                            }
                                            else
                                            {
                                                // Without property information, such as when the
                                                // DataContext is null or has no matching property,
                                                // the BaseData.Name path is assumed.
                                                Binding partyTextBinding = new Binding(name + ".BaseData.Name");
                                                partyTextBinding.Mode = BindingMode.TwoWay;
                                                partyTextBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                factoryPartyText.SetBinding(System.Windows.Controls.TextBlock.TextProperty, partyTextBinding);
                                                factoryPartyText.SetValue(System.Windows.Controls.Control.TagProperty, typeid);
                                            }


                                            // Editing visual: its SelectedItem is bound two-way to
                                            // the row's property itself, so a choice writes the
                                            // whole object back to the row, while the text
                                            // template above reads its name.
                                            FrameworkElementFactory factoryPartyCombo = GetFrameWorkFactoryForComboBox();
                                            factoryPartyCombo.Name = "dgcombo" + name;
                                            Binding partyComboBinding = new Binding(name);
                                            partyComboBinding.Mode = BindingMode.TwoWay;
                                            partyComboBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            factoryPartyCombo.SetBinding(System.Windows.Controls.ComboBox.SelectedItemProperty, partyComboBinding);
                                            // DisplayMemberPath follows the same type rules as the
                                            // text binding, so the read-only and editing views
                                            // show the same text for the same object.
                                            if (myPropertyInfo1 != null)
                                            {                                                
                                                Type t1 = myPropertyInfo1.PropertyType;
                                                if (t1.Name.Equals("PartyMstData"))
                                                {                                                    
                                                    factoryPartyCombo.SetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                                else if (t1.Name.Equals("CommonMstData"))
                                                {                                                    
                                                    factoryPartyCombo.SetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty, "Name");
                                                }
                                                else
                                                {                                                    
                                                    factoryPartyCombo.SetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                            }
                                            else
                                            {                                                
                                                factoryPartyCombo.SetValue(System.Windows.Controls.ComboBox.DisplayMemberPathProperty, "BaseData.Name");                                                
                                            }
                                            // The header label's TypeId travels on the combo's
                                            // Tag, where the attached handlers can read it.
                                            factoryPartyCombo.SetValue(System.Windows.Controls.Control.TagProperty, typeid);
                                            // The handlers are attached through the factory, so
                                            // every combo created from this template gets them,
                                            // not just one instance.
                                            factoryPartyCombo.AddHandler(System.Windows.Controls.Control.LoadedEvent, new RoutedEventHandler(Party_Loaded));
                                            factoryPartyCombo.AddHandler(System.Windows.Controls.Control.PreviewTextInputEvent, new TextCompositionEventHandler(Party_PreviewTextInput));
                                            
                                            // Separate templates for display and editing; the grid
                                            // swaps the TextBlock for the combo when the cell
                                            // enters edit mode.
                                            DataTemplate cellTemplateParty = new DataTemplate();
                                            cellTemplateParty.VisualTree = factoryPartyText;
                                            dgPartyCol.CellTemplate = cellTemplateParty;
                                            DataTemplate cellTemplateEditingParty = new DataTemplate();
                                            cellTemplateEditingParty.VisualTree = factoryPartyCombo;
                                            dgPartyCol.CellEditingTemplate = cellTemplateEditingParty;
                                            colsHeader.Add(dgPartyCol);
                                            
                                        }
                                        else
                                        {
                                            // Other combo fields become
                                            // EntryDataGridComboBoxColumns whose item list is
                                            // chosen by the binding path.
                                            EntryDataGridComboBoxColumn comboBox = new EntryDataGridComboBoxColumn();
                                            comboBox.Header = lable.Text;
                                            comboBox.Width = 150;
                                            // Known paths load their list from lh by master type;
                                            // for example "Reason" loads the SaleReturnReason list
                                            // and "Division" the Division list.
                                            if (name.Equals("VoucherType"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.VoucherType);                                                
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("Division"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Division);                                               
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("Reason"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.SaleReturnReason);                                                
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("CostCentre"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.CostCentre);                                               
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("Agent"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Agent);                                              
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("Transporter"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Transporter);                                               
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("Executive"))
                                            {
                                                comboBox.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Executive);                                         
                                                comboBox.TypeId = typeid;
                                            }
                                            else if (name.Equals("Party"))
                                            {
                                                List<PartyMstData> partyMstData = new List<PartyMstData>();
                                                var partyGroup = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
                                                foreach (int item in partyGroup)
                                                {
                                                    partyMstData.AddRange(lh.GetTop50PartyMstDataList(item));
                                                }
                                                comboBox.ItemsSource = partyMstData;                                            
                                                comboBox.TypeId = typeid;
                                            }
                                            else
                                            {
                                                // A path not listed above reuses the header combo's
                                                // own ItemsSource, so body rows offer the same
                                                // choices as the header.
                                                comboBox.ItemsSource = cmb.ItemsSource; 
                                                comboBox.TypeId = typeid;
                                            }
                                           
                                            // The display path is chosen from the element type of
                                            // the header combo's items, not from the list just
                                            // assigned to the column.
                                            var cmbSource = cmb.ItemsSource;
                                            object objCmbSource = null;                                            
                                            if (cmbSource != null)
                                            {
                                                // The loop keeps only the last element. For a list
                                                // of three CommonMstData items, objCmbSource is the
                                                // third and DisplayMemberPath becomes "Name". An
                                                // empty or null source leaves DisplayMemberPath
                                                // unset.
                                                foreach (var obj in cmbSource)
                                                {
                                                    objCmbSource = obj;
                                                }
                                                // Items that are neither PartyMstData nor
                                                // CommonMstData leave DisplayMemberPath unset, so
                                                // the column shows whatever the items render as by
                                                // default.
                                                if (objCmbSource != null)
                                                {
                                                    PartyMstData pmd = objCmbSource as PartyMstData;
                                                    if (pmd != null)
                                                    {
                                                        comboBox.DisplayMemberPath = "BaseData.Name";
                                                    }
                                                    else
                                                    {
                                                        CommonMstData cmd = objCmbSource as CommonMstData;
                                                        if (cmd != null)
                                                        {
                                                            comboBox.DisplayMemberPath = "Name"; 
                                                        }
                                                    }
                                                }
                                            }
                                            
                                            // Two-way with PropertyChanged, so picking an item
                                            // updates the row's property at once rather than
                                            // waiting for the cell to be committed.
                                            Binding binding2 = new Binding(name);
                                            binding2.Mode = BindingMode.TwoWay;
                                            binding2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            comboBox.SelectedItemBinding = binding2;
                                            colsHeader.Add(comboBox);
                                        }
                                        // Every combo field, whichever branch built its body
                                        // column, gets exactly one unbound footer text column.
                                        EntryDataGridTextColumn tb = new EntryDataGridTextColumn();
                                        tb.Header = lable.Text;
                                        tb.Width = 150;
                                        colsFooter.Add(tb);
                                    }
                                    else if (val is System.Windows.Controls.TextBox)
                                    {
                                        var tbp = val as System.Windows.Controls.TextBox;
                                        // A disabled header text box is skipped entirely: no body
                                        // column and no footer column.
                                        if (tbp.IsEnabled)
                                        {
                                            string name = string.Empty;
                                            // name comes from the Text binding's path; a text box
                                            // without a binding yields a column whose binding is
                                            // built from an empty path.
                                            BindingExpression be1 = tbp.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
                                            if (be1 != null)
                                            {
                                                name = be1.ParentBinding.Path.Path;
                                            }
                                            // This body column edits the same property path on
                                            // each row that the header text box edits on its own
                                            // DataContext.
                                            EntryDataGridTextColumn tb = new EntryDataGridTextColumn();
                                            tb.Header = lable.Text;
                                            tb.Width = 150;
                                            Binding binding = new Binding(name);
                                            binding.Mode = BindingMode.TwoWay;
                                            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            tb.Binding = binding;
                                            colsHeader.Add(tb);

                                            // The footer column only carries the header text; it
                                            // has no binding.
                                            EntryDataGridTextColumn tbFooter = new EntryDataGridTextColumn();
                                            tbFooter.Header = lable.Text;
                                            tbFooter.Width = 150;
                                            colsFooter.Add(tbFooter);
                                        }
                                    }
                                    else if (val is System.Windows.Controls.DatePicker)
                                    {
                                        // Date fields use the path of the header picker's
                                        // SelectedDate binding.
                                        var dp = val as System.Windows.Controls.DatePicker;
                                        string name = string.Empty;
                                        BindingExpression be1 = dp.GetBindingExpression(System.Windows.Controls.DatePicker.SelectedDateProperty);
                                        if (be1 != null)
                                        {
                                            name = be1.ParentBinding.Path.Path;
                                        }

                                        // Only a CellTemplate is set, with no CellEditingTemplate,
                                        // so the element from GetFrameWorkFactory is both shown
                                        // and edited in place.
                                        DataGridTemplateColumn dateCol = new DataGridTemplateColumn();
                                        dateCol.Header = lable.Text;

                                        dateCol.Width = 150;
                                        // The SelectedDate of the element made by
                                        // GetFrameWorkFactory is bound two-way to the row's
                                        // property under the same path.
                                        System.Windows.FrameworkElementFactory factoryTextDate = GetFrameWorkFactory();
                                        Binding textBinding = new Binding(name);
                                        textBinding.Mode = BindingMode.TwoWay;
                                        textBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                        factoryTextDate.SetBinding(System.Windows.Controls.DatePicker.SelectedDateProperty, textBinding);
                                        DataTemplate cellTemplate = new DataTemplate();
                                        cellTemplate.VisualTree = factoryTextDate;
                                        dateCol.CellTemplate = cellTemplate;
                                        colsHeader.Add(dateCol);

                                        // Matching footer column for the date field, so the footer
                                        // keeps one column per added body column.
                                        EntryDataGridTextColumn tbFooter = new EntryDataGridTextColumn();
                                        tbFooter.Header = lable.Text;
                                        tbFooter.Width = 150;
                                        colsFooter.Add(tbFooter);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Snapshot of the existing body columns, taken before Clear so they can be re-added
            // after the header columns.
            List<DataGridColumn> currCols = dgBody.Columns.ToList();
            // Builds the final order: header columns first, then the old ones. For example, header
            // columns Party and Date with existing Item and Qty give Party, Date, Item, Qty.
            colsHeader.AddRange(currCols);
            // Clearing first lets the existing columns be re-added in their new place, after the
            // header columns.
            dgBody.Columns.Clear();
            foreach (var dataGridCol in colsHeader)
            {
                dgBody.Columns.Add(dataGridCol);
            }

            // The footer is rebuilt the same way, so its new columns line up in count and order
            // with the ones added to the body.
            List<DataGridColumn> currColsFooter = dgFooter.Columns.ToList();
            colsFooter.AddRange(currColsFooter);
            dgFooter.Columns.Clear();
            foreach (var dataGridCol in colsFooter)
            {
                dgFooter.Columns.Add(dataGridCol);
            }
        }
    }
}
