/*
 * Builds grid columns from the field panels of a header WrapPanel. Each visible StackPanel whose
 * Name is not in GetHeaderFieldsList becomes one body column and one footer column. Each panel is
 * read as a label in its first child and an input control in its second. The input's binding path
 * becomes the column's binding path, so body rows are bound by the same property names that the
 * header controls use. Combo boxes become template or combo columns, enabled text boxes become
 * decimal or text columns, and date pickers become template columns; the factory helpers at the
 * end supply the cell templates. The new columns are then placed ahead of the columns each grid
 * already had.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        #region --Methods--

        /// <summary>
        /// Add the model fields to the dataGrid
        /// </summary>
        public void AddHeaderFieldsToBodyWhenImporting(WrapPanel wpHeader, DataGrid dgBody, DataGrid dgFooter)
        {
            // Columns are collected here in panel order and merged into the grids only at the end.
            // If wpHeader is null or has no qualifying panels, both lists stay empty and the grids
            // keep their existing columns in the same order. dgBody and dgFooter are dereferenced
            // in every case, so both must be non-null.
            var columnListInBody = new List<DataGridColumn>();
            var columnListInFooter = new List<DataGridColumn>();

            if (wpHeader != null)
            {
                // Only visible StackPanel children count. Other element types and collapsed or
                // hidden panels yield no column, and the WrapPanel's child order sets the order of
                // the new columns.
                var listStackPanels = wpHeader.Children.OfType<StackPanel>().Where(x => x.Visibility.Equals(Visibility.Visible)).ToList();

                if (listStackPanels != null && listStackPanels.Count > 0)
                {
                    foreach (var item in listStackPanels)
                    {
                        var sp = item;
                        // Panels whose Name equals an entry of GetHeaderFieldsList are skipped.
                        // Any other panel is turned into columns.
                        var columnInfo = GetHeaderFieldsList().Where(x => x.Equals(sp.Name)).ToList();

                        if (columnInfo.Count == 0)
                        {
                            // A panel needs at least two children: the label at index 0 and the
                            // input control at index 1. Any further children are ignored.
                            if (sp.Children.Count > 1)
                            {
                                var textBlock = sp.Children[0] as TextBlock;
                                var children = sp.Children[1];

                                if (textBlock != null && children != null)
                                {
                                    // The label's TypeId is passed on to the generated cells and
                                    // columns. When the label is a plain TextBlock rather than a
                                    // CustomLabel, typeId stays 0.
                                    var typeId = 0;
                                    var label = textBlock as CustomLabel;
                                    if (label != null)
                                        typeId = label.TypeId;

                                    if (children is ComboBox)
                                    {
                                        var comboBox = children as ComboBox;
                                        var path = string.Empty;
                                        // The property path comes from the combo's SelectedItem
                                        // binding. Without such a binding, path stays empty and no
                                        // branch below matches a named field.
                                        var expersion = comboBox.GetBindingExpression(Selector.SelectedItemProperty);
                                        if (expersion != null)
                                        {
                                            path = expersion.ParentBinding.Path.Path;
                                        }

                                        // pInfo is used only to read the property's type name,
                                        // which picks the member that is shown as text. A null
                                        // DataContext, or a path that names no property on it,
                                        // leaves pInfo null, and the display member then falls
                                        // back to BaseData.Name.
                                        PropertyInfo pInfo = null;
                                        if (!string.IsNullOrEmpty(path))
                                        {
                                            if (comboBox.DataContext != null)
                                                pInfo = comboBox.DataContext.GetType().GetProperty(path);
                                        }
                                        else
                                        {
                                            // With no binding path, the Party property of the data
                                            // context is looked up instead. The empty path still
                                            // fails the name checks that follow, so such a combo
                                            // goes to the combo-column branch.
                                            if (comboBox.DataContext != null)
                                                pInfo = comboBox.DataContext.GetType().GetProperty("Party");
                                        }

                                        // These four reference fields get a template column: a
                                        // TextBlock displays the name and a BodyCustomComboBox
                                        // edits the value. Every other combo becomes an
                                        // EntryDataGridComboBoxColumn.
                                        if (path.Equals("Party") || path.Equals("Account") || path.Equals("FinancerAccount") || path.Equals("IBAccount"))
                                        {
                                            var column = new DataGridTemplateColumn();
                                            column.Header = textBlock.Text;
                                            column.Width = 150;

                                            //Get template for the dataGrid
                                            var txtTemplate = GetFrameWorkFactoryForTextBlock();

                                            //Set the name to the textblock
                                            txtTemplate.Name = "txt" + path;

                                            //Here the binding property of textblock is created
                                            if (pInfo != null)
                                            {
                                                // The text binding points at the name inside the
                                                // bound object, and the choice depends on the
                                                // property's declared type. For example, path
                                                // Account with type CommonMstData gives
                                                // Account.Name, while type PartyMstData or any other
                                                // type gives Account.BaseData.Name.
                                                Type subClassType = pInfo.PropertyType;
                                                if (subClassType.Name.Equals("PartyMstData"))
                                                {
                                                    var txtBinding = new Binding(path + ".BaseData.Name");
                                                    txtBinding.Mode = BindingMode.TwoWay;
                                                    txtBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    txtTemplate.SetBinding(TextBlock.TextProperty, txtBinding);
                                                    // The label's typeId is stored in the TextBlock's
                                                    // Tag so that each generated display cell carries
                                                    // it.
                                                    txtTemplate.SetValue(FrameworkElement.TagProperty, typeId);
                                                }
                                                else if (subClassType.Name.Equals("CommonMstData"))
                                                {
                                                    var txtBinding = new Binding(path + ".Name");
                                                    txtBinding.Mode = BindingMode.TwoWay;
                                                    txtBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    txtTemplate.SetBinding(TextBlock.TextProperty, txtBinding);
                                                    txtTemplate.SetValue(FrameworkElement.TagProperty, typeId);
                                                }
                                                else
                                                {
                                                    var txtBinding = new Binding(path + ".BaseData.Name");
                                                    txtBinding.Mode = BindingMode.TwoWay;
                                                    txtBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    txtTemplate.SetBinding(TextBlock.TextProperty, txtBinding);
                                                    txtTemplate.SetValue(FrameworkElement.TagProperty, typeId);
                                                }
                                            }
                                            else
                                            {
                                                // Without property metadata, the cell assumes the
                                                // BaseData.Name shape, matching the fallback used
                                                // for the combo's display member below.
                                                var txtBinding = new Binding(path + ".BaseData.Name");
                                                txtBinding.Mode = BindingMode.TwoWay;
                                                txtBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                txtTemplate.SetBinding(TextBlock.TextProperty, txtBinding);
                                                txtTemplate.SetValue(FrameworkElement.TagProperty, typeId);
                                            }

                                            // Get template for the combobox
                                            var cmbTemplate = GetFrameWorkFactoryForComboBox();

                                            //set the combobox name
                                            cmbTemplate.Name = "dgcombo" + path;

                                            //Bind property into cmbTemplate
                                            var cmbBinding = new Binding(path);
                                            // The edit combo binds SelectedItem to the whole
                                            // object at path, not to its name. Picking an entry
                                            // therefore replaces the row's object, and the display
                                            // TextBlock then shows that object's name.
                                            cmbBinding.Mode = BindingMode.TwoWay;
                                            cmbBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            cmbTemplate.SetBinding(Selector.SelectedItemProperty, cmbBinding);

                                            //Set the property for cmbTemplate outside the binding
                                            if (pInfo != null)
                                            {
                                                Type subClassType = pInfo.PropertyType;
                                                if (subClassType.Name.Equals("PartyMstData"))
                                                {
                                                    // DisplayMemberPath follows the same type rule as
                                                    // the text binding above, so the combo text and the
                                                    // display cell show the same member.
                                                    cmbTemplate.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                                else if (subClassType.Name.Equals("CommonMstData"))
                                                {
                                                    cmbTemplate.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
                                                }
                                                else
                                                {
                                                    cmbTemplate.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                            }
                                            else
                                            {
                                                cmbTemplate.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                            }
                                            // The Tag carries typeId on every edit combo created
                                            // from this factory.
                                            cmbTemplate.SetValue(FrameworkElement.TagProperty, typeId);

                                            //Preview events
                                            cmbTemplate.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(Party_Loaded));
                                            // Handlers added to a FrameworkElementFactory are
                                            // attached to every combo that the template creates,
                                            // so each edited cell gets its own Loaded,
                                            // PreviewTextInput and PreviewKeyDown wiring.
                                            cmbTemplate.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(Party_PreviewTextInput));
                                            cmbTemplate.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(Party_PreviewKeyDown));

                                            //Set template for the DataTemplateColumn
                                            DataTemplate cd = new DataTemplate();
                                            // The factory is the template's visual tree. The grid
                                            // builds a new TextBlock or combo from it for each
                                            // cell, so the bindings above resolve against each
                                            // row's own item.
                                            cd.VisualTree = txtTemplate;
                                            column.CellTemplate = cd;

                                            //Set the optional template edit template
                                            DataTemplate et = new DataTemplate();
                                            et.VisualTree = cmbTemplate;
                                            column.CellEditingTemplate = et;
                                            columnListInBody.Add(column);
                                        }
                                        else
                                        {

                                            // For the remaining combo fields, the column's item
                                            // list is chosen by path from lh, keyed by an
                                            // MstTypeId value. Any path not named here reuses the
                                            // header combo's ItemsSource.
                                            var column = new EntryDataGridComboBoxColumn();
                                            column.Header = textBlock.Text;
                                            column.Width = 150;

                                            if (path.Equals("VoucherType"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.VoucherType);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("VehicleGroup"))
                                            {
                                                column.ItemsSource = lh.GetGroupList(MstTypeId.GroupType_Vehicle);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("CustomerGroup"))
                                            {
                                                column.ItemsSource = lh.GetGroupList(MstTypeId.GroupType_Customer);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("Division"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Division);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("Reason"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Reason);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("CostCentre"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.CostCentre);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("Agent"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Agent);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("Transporter"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Transporter);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("Executive"))
                                            {
                                                column.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Executive);
                                                column.TypeId = typeId;
                                            }
                                            else if (path.Equals("Party"))
                                            {
                                                var prtyList = new List<PartyMstData>();
                                                var mstGrp = new MstTypeGroup();
                                                var grpWithAccntsList = mstGrp.PartiesGroupWithCashBankODAccounts;
                                                foreach (var itm in grpWithAccntsList)
                                                {
                                                    prtyList.AddRange(lh.GetTop50PartyMstDataList(itm));
                                                }
                                                column.ItemsSource = prtyList;
                                                column.TypeId = typeId;
                                            }
                                            else
                                            {
                                                column.ItemsSource = comboBox.ItemsSource;
                                                column.TypeId = typeId;
                                            }

                                            // The display member is chosen from the runtime type
                                            // of the last item in the header combo's ItemsSource,
                                            // not from the column's own list. PartyMstData gives
                                            // BaseData.Name; CommonMstData and MstType give Name.
                                            // An empty or null source, or a last item of another
                                            // type, sets no DisplayMemberPath at all.
                                            var ics = comboBox.ItemsSource;

                                            object o = null;

                                            if (ics != null)
                                            {
                                                // The loop walks the whole sequence and keeps only
                                                // the final element, because a non-generic
                                                // enumerable offers no direct access to a last item.
                                                foreach (var itm in ics)
                                                {
                                                    o = itm;
                                                }

                                                if (o != null)
                                                {
                                                    var partyMstData = o as PartyMstData;
                                                    if (partyMstData != null)
                                                    {
                                                        column.DisplayMemberPath = "BaseData.Name";
                                                    }
                                                    else
                                                    {
                                                        var commonMstData = o as CommonMstData;
                                                        if (commonMstData != null)
                                                        {
                                                            column.DisplayMemberPath = "Name";
                                                        }
                                                        else
                                                        {
                                                            var MstType = o as MstType;
                                                            if (MstType != null)
                                                            {
                                                                column.DisplayMemberPath = "Name";
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // SelectedItemBinding ties the row's property at path
                                            // to the chosen object. It is two-way, so a choice in
                                            // the cell writes straight back to the row.
                                            var selectedItemBinding = new Binding(path);
                                            selectedItemBinding.Mode = BindingMode.TwoWay;
                                            selectedItemBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                                            column.SelectedItemBinding = selectedItemBinding;

                                            columnListInBody.Add(column);
                                        }
                                        //FOOTER columns
                                        var columnFooter = new EntryDataGridTextColumn();
                                        columnFooter.Header = textBlock.Text;
                                        columnFooter.Width = 150;

                                        columnListInFooter.Add(columnFooter);
                                    }
                                    else if (children is TextBox)
                                    {
                                        var txtBox = children as TextBox;

                                        // A disabled text box produces no column in either grid,
                                        // so a read-only header field is left out of both grids.
                                        if (txtBox.IsEnabled)
                                        {
                                            var path = string.Empty;
                                            var expersion = txtBox.GetBindingExpression(TextBox.TextProperty);
                                            if (expersion != null)
                                            {
                                                path = expersion.ParentBinding.Path.Path;
                                            }

                                            // The two amount fields get a decimal column whose
                                            // binding passes through AmountConverter. Every other
                                            // enabled text box gets a plain text column bound to
                                            // the same path.
                                            if (path.Equals("FinancerAmount") || path.Equals("CustomerAmount"))
                                            {
                                                //BODY columns

                                                var column = new EntryDataGridDecimalColumn();
                                                column.Header = textBlock.Text;
                                                column.Width = 150;

                                                var binding = new Binding(path);
                                                binding.Mode = BindingMode.TwoWay;
                                                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                binding.Converter = new AmountConverter();
                                                column.Binding = binding;

                                                columnListInBody.Add(column);
                                            }
                                            else
                                            {
                                                //BODY columns
                                                var column = new EntryDataGridTextColumn();
                                                column.Header = textBlock.Text;
                                                column.Width = 150;

                                                var binding = new Binding(path);
                                                binding.Mode = BindingMode.TwoWay;
                                                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                column.Binding = binding;

                                                columnListInBody.Add(column);
                                            }

                                            //FOOTER columns

                                            var columnFooter = new EntryDataGridTextColumn();
                                            columnFooter.Header = textBlock.Text;
                                            columnFooter.Width = 150;

                                            columnListInFooter.Add(columnFooter);
                                        }
                                    }
                                    else if (children is DatePicker)
                                    {
                                        var dp = children as DatePicker;
                                        var path = string.Empty;
                                        // The date field's path comes from its SelectedDate
                                        // binding; with no binding, the path stays empty.
                                        var expersion = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
                                        if (expersion != null)
                                        {
                                            path = expersion.ParentBinding.Path.Path;
                                        }

                                        //BODY columns
                                        var column = new DataGridTemplateColumn();
                                        column.Header = textBlock.Text;
                                        column.Width = 150;

                                        //Get template for the dataGrid
                                        var dpTemplate = this.GetFrameWorkFactory();

                                        //Here the binding property of the datepicker is created
                                        var dpBinding = new Binding(path);
                                        dpBinding.Mode = BindingMode.TwoWay;
                                        dpBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                        dpTemplate.SetBinding(DatePicker.SelectedDateProperty, dpBinding);

                                        //Set template for the DataTemplateColumn
                                        DataTemplate cd = new DataTemplate();
                                        cd.VisualTree = dpTemplate;
                                        column.CellTemplate = cd;

                                        //optional template is not needed because the ColumnTemplate itself is editable
                                        //if you are using the default template, there will be an issue with the POINTER

                                        columnListInBody.Add(column);

                                        //FOOTER columns
                                        var columnFooter = new EntryDataGridTextColumn();
                                        columnFooter.Header = textBlock.Text;
                                        columnFooter.Width = 150;

                                        columnListInFooter.Add(columnFooter);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The new columns go in front and the grid's previous columns follow. For example, a
            // body holding [Item, Qty] with header fields Party and Date ends up as [Party, Date,
            // Item, Qty].
            var existingColumnsInBody = dgBody.Columns.ToList();
            columnListInBody.AddRange(existingColumnsInBody);

            // The grid is cleared before the merged list is added back. Each existing column is
            // therefore added once, in its new position, rather than appearing twice.
            dgBody.Columns.Clear();

            foreach (var col in columnListInBody)
            {
                dgBody.Columns.Add(col);
            }

            // The footer is rebuilt the same way, so its new unbound columns come first, ahead of
            // the footer's earlier columns.
            var existingColumnsInFooter = dgFooter.Columns.ToList();
            columnListInFooter.AddRange(existingColumnsInFooter);

            dgFooter.Columns.Clear();

            foreach (var col in columnListInFooter)
            {
                dgFooter.Columns.Add(col);
            }
        }
        #endregion --End Of Methods--

        // Cell templates of the grids that the configuration builds: a text block to show the
        // value, and the combo or date picker to edit it (as the template columns of ControlFactory).
        private FrameworkElementFactory GetFrameWorkFactoryForTextBlock()
        {
            // Builds the display cell of the reference-field template column. Its Text binding and
            // Tag are set by the caller.
            return new FrameworkElementFactory(typeof(TextBlock));
        }

        private FrameworkElementFactory GetFrameWorkFactoryForComboBox()
        {
            // Builds the edit cell of the reference-field template column. The caller sets its
            // name, SelectedItem binding, DisplayMemberPath, Tag and preview handlers.
            return new FrameworkElementFactory(typeof(BodyCustomComboBox));
        }

        private FrameworkElementFactory GetFrameWorkFactory()
        {
            // Builds the DatePicker that serves as the date column's only cell template. It shows
            // the date and edits it in place, since that column has no separate editing template.
            return new FrameworkElementFactory(typeof(DatePicker));
        }
    }
}
