/*
 * Turns the visible fields of an entry header into columns of a body grid and a footer grid, so
 * header values can be set per row. AddHeaderFieldsToBodyWhenImportingForFinanceMJE walks the
 * header's StackPanels in order and reads each field's label and value control. For each field it
 * builds a body column bound to the same path the header control uses, plus an unbound footer
 * column with the same caption. ComboBox fields become either a text-and-combo template column or
 * a combo column fed from master lists, while TextBox and DatePicker fields become text and date
 * columns. The new columns are then placed ahead of each grid's existing columns.
 */
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TalleTor.Constants;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using TalleTor;
using TalleTor.LandevelEnums;
using static TalleTor.Helpers.ListHelper;


namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
       
        /// <summary>
        /// dgBody and dgFooter are used without a null check, so both must be supplied. A null
        /// wpHeader only skips column building, and the grids are then rebuilt with their own
        /// columns unchanged.
        /// </summary>
        public void AddHeaderFieldsToBodyWhenImportingForFinanceMJE(WrapPanel wpHeader, DataGrid dgBody,DataGrid dgFooter)
        {
            // Columns are gathered here and pushed into the grids only at the end, which lets them
            // go in front of the columns the grids already hold.
            var bodyColumns = new List<DataGridColumn>();
            var footerColumns = new List<DataGridColumn>();
            if(wpHeader != null)
            {
                // Only panels whose own Visibility is Visible are used; Hidden and Collapsed
                // panels are skipped. A panel set to Visible inside a hidden parent still counts,
                // because its own property is what is tested.
                var headerControls = wpHeader.Children.OfType<StackPanel>().Where(
                    x => x.Visibility.Equals(Visibility.Visible))
                    .ToList();
                if(headerControls != null && headerControls.Count > 0)
                {
                    int gridindexno = 0;
                    foreach (var sp in headerControls)
                    {
                        // A panel whose Name exactly matches, case-sensitively, an entry in
                        // GetHeaderFieldsListForFinanceMJE is left out of both grids.
                        var spNameControlList = GetHeaderFieldsListForFinanceMJE().Where(x => x.Equals(sp.Name)).ToList();
                        if (spNameControlList.Count == 0)
                        {
                            // A field needs a label and a value control, so panels with fewer than
                            // two children are skipped. Any children after the second are ignored.
                            if (sp.Children.Count > 1)
                            {
                                // The first child must be a TextBlock whose Text becomes the
                                // column caption. Any other first child skips the panel.
                                var hcontrol = sp.Children[0] as TextBlock;
                                var vcontrol = sp.Children[1];
                                if (hcontrol != null && vcontrol != null)
                                {
                                    // The type id stays 0 unless the label is a CustomLabel, and
                                    // it is carried into the Tag or TypeId of the columns built
                                    // below.
                                    int typeid = 0;
                                    var cl = hcontrol as CustomLabel;
                                    if (cl != null)
                                    {
                                        typeid = cl.TypeId;
                                    }
                                    gridindexno = gridindexno + 1;
                                    // Only ComboBox, TextBox and DatePicker value controls produce
                                    // columns. A panel with any other control adds nothing to
                                    // either grid.
                                    if (vcontrol is ComboBox)
                                    {
                                        var headerControl = vcontrol as ComboBox;
                                        string headerControl_SourcePropertyName = string.Empty;
                                        // The column reuses the path of the header combo's
                                        // SelectedItem binding, so a header bound to Division
                                        // yields the string Division. With no such binding, the
                                        // path stays empty.
                                        BindingExpression bndExp = headerControl.GetBindingExpression(Selector.SelectedItemProperty);
                                        if (bndExp != null)
                                        {
                                            headerControl_SourcePropertyName = bndExp.ParentBinding.Path.Path;
                                        }
                                        // The property is looked up on the type of the header
                                        // combo's DataContext, not on the row item type. Its type
                                        // only decides which member the text cell and dropdown
                                        // display.
                                        PropertyInfo properties = null;
                                        if (!string.IsNullOrEmpty(headerControl_SourcePropertyName))
                                        {
                                            var parentBinding = headerControl.DataContext;
                                            if (parentBinding != null)
                                            {
                                                properties = parentBinding.GetType().GetProperty(headerControl_SourcePropertyName);
                                            }
                                        }
                                        else
                                        {
                                            // With no binding path, the property type is read from
                                            // the DataContext's Party property instead.
                                            var parentBinding = headerControl.DataContext;
                                            if (parentBinding != null)
                                            {
                                                properties = parentBinding.GetType().GetProperty("Party");
                                            }

                                        }
                                        // These four paths get a template column with a plain text
                                        // view and a combo editor. The match is exact and
                                        // case-sensitive, so an empty path never takes this
                                        // branch.
                                        if (headerControl_SourcePropertyName.Equals("Party") ||
                                        headerControl_SourcePropertyName.Equals("Account") ||
                                        headerControl_SourcePropertyName.Equals("ContraAccount") ||
                                        headerControl_SourcePropertyName.Equals("FinancerAccount"))
                                        {
                                            // CellTemplate below shows the name as text while the
                                            // cell is not being edited, and CellEditingTemplate
                                            // swaps in a combo only during an edit.
                                            var dataGridPartyColumn = new DataGridTemplateColumn();
                                            dataGridPartyColumn.Header = hcontrol.Text;
                                            dataGridPartyColumn.Width = 150;

                                            FrameworkElementFactory factoryTextBlock = GetFrameWorkFactoryForTextBlock();
                                            // For the Party path the text element is named
                                            // txtParty, and the combo below is named dgcomboParty,
                                            // each within its template.
                                            factoryTextBlock.Name = "txt" + headerControl_SourcePropertyName;
                                            if (properties != null)
                                            {
                                                var pType = properties.PropertyType;
                                                // The property type is compared by its simple name
                                                // only. For example, a CommonMstData property
                                                // Account makes the text bind to Account.Name, while
                                                // PartyMstData, any other type or a missing property
                                                // gives Account.BaseData.Name.
                                                if (pType.Name.Equals("PartyMstData"))
                                                {
                                                    Binding bindingParty = new Binding(headerControl_SourcePropertyName + ".BaseData.Name");
                                                    bindingParty.Mode = BindingMode.TwoWay;
                                                    bindingParty.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factoryTextBlock.SetBinding(TextBlock.TextProperty, bindingParty);
                                                    // The text element's Tag carries the label's type
                                                    // id.
                                                    factoryTextBlock.SetValue(TextBlock.TagProperty, typeid);
                                                }
                                                else if (pType.Name.Equals("CommonMstData"))
                                                {
                                                    Binding bindingCommon = new Binding(headerControl_SourcePropertyName + ".Name");
                                                    bindingCommon.Mode = BindingMode.TwoWay;
                                                    bindingCommon.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factoryTextBlock.SetBinding(TextBlock.TextProperty, bindingCommon);
                                                    factoryTextBlock.SetValue(TextBlock.TagProperty, typeid);
                                                }
                                                else
                                                {
                                                    Binding bindingPartyIfNotFound = new Binding(headerControl_SourcePropertyName + ".BaseData.Name");
                                                    bindingPartyIfNotFound.Mode = BindingMode.TwoWay;
                                                    bindingPartyIfNotFound.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factoryTextBlock.SetBinding(TextBlock.TextProperty, bindingPartyIfNotFound);
                                                    factoryTextBlock.SetValue(TextBlock.TagProperty, typeid);
                                                }
                                            }
                                            else
                                            {
                                                Binding bindingPartyIfNotFound = new Binding(headerControl_SourcePropertyName + ".BaseData.Name");
                                                bindingPartyIfNotFound.Mode = BindingMode.TwoWay;
                                                bindingPartyIfNotFound.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                factoryTextBlock.SetBinding(TextBlock.TextProperty, bindingPartyIfNotFound);
                                                factoryTextBlock.SetValue(TextBlock.TagProperty, typeid);
                                            }

                                            //Party ComboBox
                                            FrameworkElementFactory factory = GetFrameWorkFactoryForComboBox();
                                            factory.Name = "dgcombo" + headerControl_SourcePropertyName;
                                            // SelectedItem binds two-way to the row property
                                            // itself, so picking an entry replaces the row's
                                            // object. The text cell then re-reads the name through
                                            // its nested path when editing ends.
                                            Binding bindingCombo = new Binding(headerControl_SourcePropertyName);
                                            bindingCombo.Mode = BindingMode.TwoWay;
                                            bindingCombo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            factory.SetBinding(Selector.SelectedItemProperty, bindingCombo);

                                            // DisplayMemberPath follows the same type test as the
                                            // text cell, so the dropdown and the read-only cell
                                            // show the same member.
                                            if (properties != null)
                                            {
                                                var pType = properties.PropertyType;
                                                if (pType.Name.Equals("PartyMstData"))
                                                {
                                                    factory.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");

                                                }
                                                else if (pType.Name.Equals("CommonMstData"))
                                                {
                                                    factory.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");

                                                }
                                                else
                                                {
                                                    factory.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");

                                                }
                                            }
                                            else
                                            {
                                                factory.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                            }
                                            // The combo element's Tag also holds the type id, so
                                            // it matches the text element's Tag.
                                            factory.SetValue(TextBlock.TagProperty, typeid);
                                            // These handlers are attached to every combo built
                                            // from this template, which means each time a cell of
                                            // this column enters edit mode.
                                            factory.AddHandler(ComboBox.LoadedEvent, new RoutedEventHandler(Party_Loaded));
                                            factory.AddHandler(TextBlock.PreviewTextInputEvent, new TextCompositionEventHandler(Party_PreviewTextInput));

                                            // Each template gets its own DataTemplate wrapping the
                                            // factory, because the display and editing trees are
                                            // different elements.
                                            DataTemplate cellTemplate = new DataTemplate();
                                            cellTemplate.VisualTree = factoryTextBlock;
                                            dataGridPartyColumn.CellTemplate = cellTemplate;

                                            DataTemplate cellEditingTemplate = new DataTemplate();
                                            cellEditingTemplate.VisualTree = factory;
                                            dataGridPartyColumn.CellEditingTemplate = cellEditingTemplate;
                                            bodyColumns.Add(dataGridPartyColumn);

                                        }
                                        else
                                        {
                                            // All other combo paths become an
                                            // EntryDataGridComboBoxColumn whose list depends on
                                            // the path name. Each branch also copies the type id
                                            // onto the column.
                                            var dataGridPartyColumn = new EntryDataGridComboBoxColumn();
                                            dataGridPartyColumn.Header = hcontrol.Text;
                                            dataGridPartyColumn.Width = 150;

                                            if (headerControl_SourcePropertyName.Equals("VoucherType"))
                                            {
                                                // For the named master types, the list is loaded
                                                // from lh by the matching MstTypeId rather than
                                                // taken from the header combo's items.
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.VoucherType);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("Division"))
                                            {
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Divisions);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("Reason"))
                                            {
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Reasons);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("CostCentre"))
                                            {
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.CostCentres);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("Agent"))
                                            {
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Agents);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("Transporter"))
                                            {
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Transporters);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("Executive"))
                                            {
                                                dataGridPartyColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Executives);
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else if (headerControl_SourcePropertyName.Equals("Party"))
                                            {
                                                var parties = new List<PartyMstData>();
                                                // The party list is built by appending the result
                                                // for each id in PartiesGroupWithCashBankODAccounts,
                                                // in that order.
                                                foreach (int id in new MstTypeGroup().PartiesGroupWithCashBankODAccounts)
                                                {
                                                    parties.AddRange(lh.GetTop50PartyMstDataList(id));
                                                }
                                                dataGridPartyColumn.ItemsSource = parties;
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            else
                                            {
                                                // Any other path shares the header combo's
                                                // ItemsSource object with the column.
                                                dataGridPartyColumn.ItemsSource = headerControl.ItemsSource;
                                                dataGridPartyColumn.TypeId = typeid;

                                            }
                                            // The display member comes from the type of the header
                                            // combo's last item, found by walking the whole
                                            // sequence. For example, items of two CommonMstData
                                            // entries give Name. An empty or null source, or a
                                            // last item of another type, leaves DisplayMemberPath
                                            // as the column already had it.
                                            var hdCCItems = headerControl.ItemsSource;
                                            object res = null;
                                            if (hdCCItems != null)
                                            {
                                                foreach (object item in hdCCItems)
                                                {
                                                    res = item;
                                                }

                                                if (res != null)
                                                {
                                                    var p = res as PartyMstData;
                                                    if (p != null)
                                                    {
                                                        dataGridPartyColumn.DisplayMemberPath = "BaseData.Name";
                                                    }
                                                    else
                                                    {
                                                        var c = res as CommonMstData;
                                                        if (c != null)
                                                        {
                                                            dataGridPartyColumn.DisplayMemberPath = "Name";
                                                        }
                                                    }
                                                }
                                            }
                                            // The selected item binds two-way to the row property
                                            // with the same name as the header's binding path, and
                                            // updates on every change. An empty path binds one-way.
                                            Binding bindingPartyCombo = new Binding(headerControl_SourcePropertyName);
                                            bindingPartyCombo.Mode = string.IsNullOrEmpty(headerControl_SourcePropertyName) ? BindingMode.OneWay : BindingMode.TwoWay;
                                            bindingPartyCombo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            dataGridPartyColumn.SelectedItemBinding = bindingPartyCombo;
                                            bodyColumns.Add(dataGridPartyColumn);

                                        }
                                        // Every combo field, in either branch, also gets a footer
                                        // column with the caption and width only and no binding.
                                        // The footer therefore gains one column for each body
                                        // column added here, in the same order.
                                        var dataGridPartyTextColumn = new EntryDataGridTextColumn();
                                        dataGridPartyTextColumn.Header = hcontrol.Text;
                                        dataGridPartyTextColumn.Width = 150;
                                        footerColumns.Add(dataGridPartyTextColumn);
                                    }
                                    else if (vcontrol is TextBox)
                                    {
                                        var headerControl = vcontrol as TextBox;
                                        // A disabled header text box adds no column to either
                                        // grid.
                                        if (headerControl.IsEnabled)
                                        {
                                            string headerControl_SourcePropertyName = string.Empty;
                                            // The path comes from the text box's Text binding, and
                                            // stays empty if it has none.
                                            BindingExpression bndExp = headerControl.GetBindingExpression(TextBox.TextProperty);
                                            if (bndExp != null)
                                            {
                                                headerControl_SourcePropertyName = bndExp.ParentBinding.Path.Path;
                                            }

                                            var dataGridTextColumn = new EntryDataGridTextColumn();
                                            dataGridTextColumn.Header = hcontrol.Text;
                                            dataGridTextColumn.Width = 150;
                                            Binding bindingText = new Binding(headerControl_SourcePropertyName);
                                            // A two-way WPF binding needs a path, so an empty path
                                            // falls back to one-way. The cell then shows the row
                                            // object itself. PropertyChanged writes each keystroke
                                            // to the row instead of waiting for focus to leave.
                                            bindingText.Mode = string.IsNullOrEmpty(headerControl_SourcePropertyName) ? BindingMode.OneWay : BindingMode.TwoWay;
                                            bindingText.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            dataGridTextColumn.Binding = bindingText;

                                            // The footer column carries the caption only, keeping
                                            // the footer in step with the body column added on the
                                            // next line.
                                            var dataGridTextColumnInFooter = new EntryDataGridTextColumn();
                                            dataGridTextColumnInFooter.Header = hcontrol.Text;
                                            dataGridTextColumnInFooter.Width = 150;

                                            bodyColumns.Add(dataGridTextColumn);
                                            footerColumns.Add(dataGridTextColumnInFooter);
                                        }

                                    }
                                    else if (vcontrol is DatePicker)
                                    {
                                        var headerControl = vcontrol as DatePicker;
                                        string headerControl_SourcePropertyName = string.Empty;
                                        // The date column reuses the path of the header picker's
                                        // SelectedDate binding.
                                        BindingExpression bndExp = headerControl.GetBindingExpression(DatePicker.SelectedDateProperty);
                                        if (bndExp != null)
                                        {
                                            headerControl_SourcePropertyName = bndExp.ParentBinding.Path.Path;
                                        }
                                        var dataGridDateColumn = new DataGridTemplateColumn();
                                        dataGridDateColumn.Header = hcontrol.Text;
                                        dataGridDateColumn.Width = 150;

                                        // The column has only a CellTemplate, so the bound date
                                        // element is shown in every cell whether or not it is
                                        // being edited. Changes reach the row directly through the
                                        // two-way binding.
                                        FrameworkElementFactory factory = GetFrameWorkFactory();
                                        Binding binding = new Binding(headerControl_SourcePropertyName);
                                        binding.Mode = BindingMode.TwoWay;
                                        binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                        factory.SetBinding(DatePicker.SelectedDateProperty, binding);

                                        DataTemplate cellTe = new DataTemplate();
                                        cellTe.VisualTree = factory;
                                        dataGridDateColumn.CellTemplate = cellTe;

                                        // As with the other field kinds, the footer gets an
                                        // unbound text column with the same caption.
                                        var dataGridDateColumnInFooter = new EntryDataGridTextColumn();
                                        dataGridDateColumnInFooter.Header = hcontrol.Text;
                                        dataGridDateColumnInFooter.Width = 150;


                                        bodyColumns.Add(dataGridDateColumn);
                                        footerColumns.Add(dataGridDateColumnInFooter);
                                        
                                    }

                                }
                            }
                        }


                    }
                }
            }
       
            // The existing columns are copied before Clear, which would otherwise lose them. New
            // columns go first and old ones after: a header giving Division and Date over a grid
            // holding Debit and Credit ends as Division, Date, Debit, Credit.
            var columnsInBody = dgBody.Columns.ToList();
            bodyColumns.AddRange(columnsInBody);
            // Clearing and re-adding is what places the new columns in front. Each call puts
            // another set of header columns ahead of whatever the grid holds at that moment.
            dgBody.Columns.Clear();
            foreach (var c in bodyColumns)
            {
                dgBody.Columns.Add(c);
            }

            // The footer grid is rebuilt the same way, with its new caption columns first followed
            // by its previous columns.
            var columnsInFooter = dgFooter.Columns.ToList();
            footerColumns.AddRange(columnsInFooter);
            dgFooter.Columns.Clear();
            foreach (var c in footerColumns)
            {
                dgFooter.Columns.Add(c);
            }

        }
    }
}
