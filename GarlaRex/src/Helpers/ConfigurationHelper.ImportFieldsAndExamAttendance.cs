/*
 * Turns the visible label-and-editor fields of an entry form's header panel into data grid
 * columns, so each body row can carry its own copy of a header value. Both methods walk the
 * header's StackPanel children in order, read the binding path of each editor (combo box, enabled
 * text box or date picker), and build a matching body column bound to that same path, plus an
 * unbound footer column with the same header text. Combo fields whose paths are on a fixed list
 * get a template column: a text block when viewing and a combo box when editing. The new columns
 * are placed ahead of the grids' existing columns. The exam-attendance variant uses a different
 * list and skips some text and date fields.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Builds body and footer columns from the header editors and prepends them to dgBody and
        /// dgFooter. dgBody must not be null, because its Columns are read at the end without a
        /// check. dgFooter may be null, in which case only the body changes. Each call adds newly
        /// built columns and removes none, so calling it twice on the same grids leaves two copies
        /// of every header-derived column. branch is only stored in _branch; the columns do not use
        /// it here.
        /// </summary>
        public void AddHeaderFieldsToBodyWhenImportingNew(WrapPanel wpHeader, DataGrid dgBody, DataGrid dgFooter, CommonMstData branch)
        {
            // New columns collect here in header order and are merged with the existing grid
            // columns only after every header field has been handled.
            List<DataGridColumn> bodyColumns = new List<DataGridColumn>();
            List<DataGridColumn> footerColumns = new List<DataGridColumn>();

            if (wpHeader != null)
            {
                // Only direct StackPanel children whose Visibility is Visible are used, so Hidden
                // and Collapsed fields give no column. Other element types inside the WrapPanel
                // are ignored.
                List<StackPanel> headerFields = wpHeader.Children.OfType<StackPanel>().Where(x => x.Visibility.Equals(Visibility.Visible)).ToList();

                if (headerFields != null && headerFields.Count > 0)
                {
                    int j = 0;
                    // _branch is updated only when at least one visible field exists. With an
                    // empty or null header it keeps whatever value it held before.
                    _branch = branch;
                    foreach (var sp in headerFields)
                    {
                        // A panel is skipped when its Name appears in the list that
                        // GetHeaderFieldsList returns, so fields named in that list never become
                        // grid columns.
                        var exisEle = GetHeaderFieldsList().Where(x => x.Equals(sp.Name)).ToList();
                        if (exisEle.Count == 0)
                        {
                            // Each field panel must hold the label TextBlock at index 0 and the
                            // editor at index 1. A panel with fewer than two children, or whose
                            // first child is not a TextBlock, is passed over.
                            if (sp.Children.Count > 1)
                            {
                                TextBlock tb = sp.Children[0] as TextBlock;
                                UIElement uiElement = sp.Children[1];
                                if (tb != null && uiElement != null)
                                {
                                    // labeltypeId becomes the TypeId of a CustomLabel and stays 0
                                    // for a plain TextBlock. It is copied into the Tag of the
                                    // generated cell elements or into the column's TypeId.
                                    int labeltypeId = 0;
                                    CustomLabel labelObj = tb as CustomLabel;
                                    if (labelObj != null)
                                        labeltypeId = labelObj.TypeId;
                                    j++;
                                    if (uiElement is ComboBox)
                                    {
                                        var cb = uiElement as ComboBox;
                                        string bindname = string.Empty;
                                        // The column's binding path is taken from the header
                                        // combo's SelectedItem binding. Each body row item must
                                        // therefore expose a property with the same path as the
                                        // header's DataContext. With no binding, bindname stays
                                        // empty and matches none of the special names below.
                                        BindingExpression exp = cb.GetBindingExpression(Selector.SelectedItemProperty);
                                        if (exp != null)
                                        {
                                            bindname = exp.ParentBinding.Path.Path;
                                        }
                                        // propertyInfo is looked up on the header's DataContext
                                        // type. Type.GetProperty takes a single property name, so
                                        // a dotted path returns null, and so does a null
                                        // DataContext, and the BaseData.Name display path is used
                                        // in that case.
                                        PropertyInfo propertyInfo = null;
                                        if (!string.IsNullOrEmpty(bindname))
                                        {
                                            object classInstance = cb.DataContext;
                                            if (classInstance != null)
                                            {
                                                propertyInfo = classInstance.GetType().GetProperty(bindname);
                                            }
                                        }
                                        else
                                        {
                                            object classInstance = cb.DataContext;
                                            if (classInstance != null)
                                            {
                                                propertyInfo = classInstance.GetType().GetProperty("Party");
                                            }
                                        }
                                        // Combo fields with these exact, case-sensitive paths get
                                        // a template column, which shows text until edited. Every
                                        // other combo path falls to the
                                        // EntryDataGridComboBoxColumn branch below.
                                        if (bindname.Equals("Party") || bindname.Equals("Account") || bindname.Equals("Manufacturer") || bindname.Equals("Class") || bindname.Equals("Section") || bindname.Equals("Exam") || bindname.Equals("Subject") || bindname.Equals("Teacher") || bindname.Equals("ExamType") || bindname.Equals("Student") || bindname.Equals("PenaltyAccount") || bindname.Equals("ChitName"))
                                        {
                                            // The template column shows the selected item's name
                                            // in a TextBlock and swaps in a ComboBox only while
                                            // the cell is being edited.
                                            DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
                                            templateColumn.Header = tb.Text;
                                            templateColumn.Width = 150;

                                            FrameworkElementFactory factory = GetFrameWorkFactoryForTextBlock();
                                            factory.Name = "txt" + bindname;
                                            // The display path depends on the simple name of the
                                            // property's type: PartyMstData and any unrecognised
                                            // type read BaseData.Name, CommonMstData reads Name.
                                            // For example, a Party property typed PartyMstData
                                            // gives the path Party.BaseData.Name.
                                            if (propertyInfo != null)
                                            {
                                                Type val = propertyInfo.PropertyType;
                                                if (val.Name.Equals("PartyMstData"))
                                                {
                                                    Binding bind = new Binding(bindname + ".BaseData.Name");
                                                    bind.Mode = BindingMode.TwoWay;
                                                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factory.SetBinding(TextBlock.TextProperty, bind);
                                                    factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                                }
                                                else if (val.Name.Equals("CommonMstData"))
                                                {
                                                    // CommonMstData has its name directly on the object,
                                                    // so no BaseData step is placed in the path.
                                                    Binding bind = new Binding(bindname + ".Name");
                                                    bind.Mode = BindingMode.TwoWay;
                                                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factory.SetBinding(TextBlock.TextProperty, bind);
                                                    factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                                }
                                                else
                                                {
                                                    Binding bind = new Binding(bindname + ".BaseData.Name");
                                                    bind.Mode = BindingMode.TwoWay;
                                                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factory.SetBinding(TextBlock.TextProperty, bind);
                                                    factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                                }
                                            }
                                            else
                                            {
                                                Binding bind = new Binding(bindname + ".BaseData.Name");
                                                bind.Mode = BindingMode.TwoWay;
                                                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                factory.SetBinding(TextBlock.TextProperty, bind);
                                                factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                            }

                                            // The editing ComboBox binds SelectedItem two-way to
                                            // the same row property, so a choice made in the cell
                                            // is written to the row item at once through
                                            // PropertyChanged.
                                            FrameworkElementFactory factory1 = GetFrameWorkFactoryForComboBox();
                                            factory1.Name = "dgcombo" + bindname;
                                            Binding bind1 = new Binding(bindname);
                                            bind1.Mode = BindingMode.TwoWay;
                                            bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            factory1.SetBinding(Selector.SelectedItemProperty, bind1);
                                            // DisplayMemberPath follows the same type-name rule as
                                            // the text binding above, so the edit combo and the
                                            // read-only text show the same member.
                                            if (propertyInfo != null)
                                            {
                                                Type val = propertyInfo.PropertyType;
                                                if (val.Name.Equals("PartyMstData"))
                                                {
                                                    factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                                else if (val.Name.Equals("CommonMstData"))
                                                {
                                                    factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
                                                }
                                                else
                                                {
                                                    factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                            }
                                            else
                                            {
                                                factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                            }
                                            factory1.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                            // Loading, typed text and key presses in the edit
                                            // combo are routed to the Party_* handlers for every
                                            // path on the list, not just Party. The Tag set above
                                            // carries the label's TypeId to these elements.
                                            factory1.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(Party_LoadedNew));
                                            factory1.AddHandler(TextBoxBase.PreviewTextInputEvent, new TextCompositionEventHandler(Party_PreviewTextInput));
                                            factory1.AddHandler(TextBoxBase.PreviewKeyDownEvent, new KeyEventHandler(Party_PreviewKeyDown));

                                            // CellTemplate renders the TextBlock factory, and
                                            // CellEditingTemplate renders the ComboBox factory
                                            // used while editing.
                                            DataTemplate cellTemplate = new DataTemplate();
                                            cellTemplate.VisualTree = factory;
                                            templateColumn.CellTemplate = cellTemplate;

                                            DataTemplate cellTemplate1 = new DataTemplate();
                                            cellTemplate1.VisualTree = factory1;
                                            templateColumn.CellEditingTemplate = cellTemplate1;

                                            bodyColumns.Add(templateColumn);
                                        }
                                        else
                                        {
                                            // Other combo paths become an
                                            // EntryDataGridComboBoxColumn. Its item list is chosen
                                            // by bindname, and its TypeId always receives the
                                            // label's TypeId.
                                            EntryDataGridComboBoxColumn comboColumn = new EntryDataGridComboBoxColumn();
                                            comboColumn.Header = tb.Text;
                                            comboColumn.Width = 150;
                                            // VoucherType, Agent, Transporter and Executive each
                                            // load a common master list for their MstTypeId
                                            // through lh, and TicketNo loads the ticket numbers
                                            // instead of the header combo's items.
                                            if (bindname.Equals("VoucherType"))
                                            {
                                                comboColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.VoucherType);
                                                comboColumn.TypeId = labeltypeId;
                                            }
                                            else if (bindname.Equals("Agent"))
                                            {
                                                comboColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Agent);
                                                comboColumn.TypeId = labeltypeId;
                                            }
                                            else if (bindname.Equals("Transporter"))
                                            {
                                                comboColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Transporter);
                                                comboColumn.TypeId = labeltypeId;
                                            }
                                            else if (bindname.Equals("Executive"))
                                            {
                                                comboColumn.ItemsSource = lh.GetCommonMstDataList(MstTypeId.Executive);
                                                comboColumn.TypeId = labeltypeId;
                                            }
                                            else if (bindname.Equals("TicketNo"))
                                            {
                                                comboColumn.ItemsSource = lh.GetChitFundsTicketNo();
                                                comboColumn.TypeId = labeltypeId;
                                            }
                                            else if (bindname.Equals("Party"))
                                            {
                                                // The Party list joins the lists returned for each
                                                // type id in PartiesGroupWithCashBankODAccounts, in
                                                // that group's order, into one items source.
                                                List<PartyMstData> pms = new List<PartyMstData>();
                                                foreach (int pmstType in new MstTypeGroup().PartiesGroupWithCashBankODAccounts)
                                                {
                                                    pms.AddRange(lh.GetTop50PartyMstDataList(pmstType));
                                                }
                                                comboColumn.ItemsSource = pms;
                                                comboColumn.TypeId = labeltypeId;
                                            }
                                            else
                                            {
                                                // Any other path reuses the header combo's
                                                // ItemsSource, so body cells offer the same items as
                                                // the header.
                                                comboColumn.ItemsSource = cb.ItemsSource;
                                                comboColumn.TypeId = labeltypeId;
                                            }

                                            // DisplayMemberPath is decided from the last item of
                                            // the header combo's ItemsSource, not from the list
                                            // assigned above. The loop walks the whole sequence
                                            // just to keep the last element. PartyMstData gives
                                            // BaseData.Name, while CommonMstData and MstType give
                                            // Name. A null or empty source, or any other item
                                            // type, leaves DisplayMemberPath unset.
                                            var items = cb.ItemsSource;
                                            object obj = null;
                                            if (items != null)
                                            {
                                                foreach (var item in items)
                                                {
                                                    obj = item;
                                                }
                                                if (obj != null)
                                                {
                                                    PartyMstData pmStDt = obj as PartyMstData;
                                                    if (pmStDt != null)
                                                    {
                                                        comboColumn.DisplayMemberPath = "BaseData.Name";
                                                    }
                                                    else
                                                    {
                                                        CommonMstData cMstDt = obj as CommonMstData;
                                                        if (cMstDt != null)
                                                        {
                                                            comboColumn.DisplayMemberPath = "Name";
                                                        }
                                                        else
                                                        {
                                                            MstType mstTypeDt = obj as MstType;
                                                            if (mstTypeDt != null)
                                                            {
                                                                comboColumn.DisplayMemberPath = "Name";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // The selected item is bound two-way under the
                                            // header's own path, so picking a value in a row sets
                                            // that property on the row item.
                                            Binding bind = new Binding(bindname);
                                            bind.Mode = BindingMode.TwoWay;
                                            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            comboColumn.SelectedItemBinding = bind;

                                            bodyColumns.Add(comboColumn);
                                        }
                                        // Every combo field, on either branch, also adds one
                                        // footer column. This column has the header text and width
                                        // but no binding, and it keeps the footer's column order
                                        // in step with the body.
                                        EntryDataGridTextColumn textColumn = new EntryDataGridTextColumn();
                                        textColumn.Header = tb.Text;
                                        textColumn.Width = 150;
                                        footerColumns.Add(textColumn);
                                    }
                                    else if (uiElement is TextBox)
                                    {
                                        var txt = uiElement as TextBox;
                                        // A disabled header TextBox adds no column to either grid,
                                        // so read-only header values stay out of the rows.
                                        if (txt.IsEnabled)
                                        {
                                            string bindname = string.Empty;
                                            BindingExpression exp = txt.GetBindingExpression(TextBox.TextProperty);
                                            if (exp != null)
                                            {
                                                bindname = exp.ParentBinding.Path.Path;
                                            }

                                            // The body column binds the row property named by the
                                            // header TextBox's Text binding. The second column has
                                            // the same header but no binding and goes to the
                                            // footer, keeping the positions of the two grids
                                            // aligned.
                                            EntryDataGridTextColumn textColumn = new EntryDataGridTextColumn();
                                            textColumn.Header = tb.Text;
                                            textColumn.Width = 150;

                                            Binding bind = new Binding(bindname);
                                            bind.Mode = BindingMode.TwoWay;
                                            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            textColumn.Binding = bind;

                                            EntryDataGridTextColumn txtColum = new EntryDataGridTextColumn();
                                            txtColum.Header = tb.Text;
                                            txtColum.Width = 150;

                                            bodyColumns.Add(textColumn);
                                            footerColumns.Add(txtColum);
                                        }
                                    }
                                    else if (uiElement is DatePicker)
                                    {
                                        var dt = uiElement as DatePicker;
                                        string bindname = string.Empty;
                                        // Date fields bind the row property named by the header
                                        // DatePicker's SelectedDate binding.
                                        BindingExpression exp = dt.GetBindingExpression(DatePicker.SelectedDateProperty);
                                        if (exp != null)
                                        {
                                            bindname = exp.ParentBinding.Path.Path;
                                        }
                                        DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
                                        templateColumn.Header = tb.Text;
                                        templateColumn.Width = 150;

                                        FrameworkElementFactory factory = GetFrameWorkFactory();

                                        Binding bind = new Binding(bindname);
                                        bind.Mode = BindingMode.TwoWay;
                                        bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                        factory.SetBinding(DatePicker.SelectedDateProperty, bind);



                                        // Only a CellTemplate is set and no CellEditingTemplate,
                                        // so WPF uses this same template while the cell is in edit
                                        // mode, and the bound element is edited in place.
                                        DataTemplate cellTemplate = new DataTemplate();
                                        cellTemplate.VisualTree = factory;
                                        templateColumn.CellTemplate = cellTemplate;

                                        EntryDataGridTextColumn textColumn = new EntryDataGridTextColumn();
                                        textColumn.Header = tb.Text;
                                        textColumn.Width = 150;

                                        bodyColumns.Add(templateColumn);
                                        footerColumns.Add(textColumn);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The existing columns are copied before Clear, because clearing would otherwise lose
            // them; they are then re-added after the new ones.
            List<DataGridColumn> bodcol = dgBody.Columns.ToList();

            // New columns come first, then the originals in their old order. For example, header
            // fields Party and Amount with body columns Item and Qty give Party, Amount, Item,
            // Qty.
            bodyColumns.AddRange(bodcol);

            // Clearing and re-adding puts the header-derived columns at the left while keeping the
            // original column objects and their settings.
            dgBody.Columns.Clear();

            foreach (var bodcols in bodyColumns)
            {
                dgBody.Columns.Add(bodcols);
            }

            // The footer is rebuilt the same way only when one is supplied. Its new unbound
            // columns come before its old ones, in the same order as the body's new columns.
            if (dgFooter != null)
            {
                List<DataGridColumn> footerCol = dgFooter.Columns.ToList();

                footerColumns.AddRange(footerCol);

                dgFooter.Columns.Clear();

                foreach (var foot in footerColumns)
                {
                    dgFooter.Columns.Add(foot);
                }
            }
        }

        /// <summary>
        /// Does the same header-to-grid column build for the exam-wise attendance screen, with
        /// three differences. A different list of combo paths gets template columns. Combo paths
        /// not on that list get no body column at all. Text fields bound to RefBillNo or Remarks
        /// and date fields bound to RefBillDate or Date are left out. The same preconditions apply:
        /// dgBody must be non-null, dgFooter may be null, and each call prepends new columns.
        /// </summary>
        public void AddHeaderFieldsForExamWiseAttendance(WrapPanel wpHeader, DataGrid dgBody, DataGrid dgFooter, CommonMstData branch)
        {
            List<DataGridColumn> bodyColumns = new List<DataGridColumn>();
            List<DataGridColumn> footerColumns = new List<DataGridColumn>();

            if (wpHeader != null)
            {
                // As above, only visible StackPanel children of the header become columns, in the
                // order they appear in the panel.
                List<StackPanel> headerFields = wpHeader.Children.OfType<StackPanel>().Where(x => x.Visibility.Equals(Visibility.Visible)).ToList();

                if (headerFields != null && headerFields.Count > 0)
                {
                    int j = 0;
                    // branch is kept in the shared _branch field only when there is at least one
                    // visible field to process.
                    _branch = branch;
                    foreach (var sp in headerFields)
                    {
                        // Panels whose Name appears in the list from GetHeaderFieldsList are
                        // skipped.
                        var exisEle = GetHeaderFieldsList().Where(x => x.Equals(sp.Name)).ToList();
                        if (exisEle.Count == 0)
                        {
                            if (sp.Children.Count > 1)
                            {
                                TextBlock tb = sp.Children[0] as TextBlock;
                                UIElement uiElement = sp.Children[1];
                                if (tb != null && uiElement != null)
                                {
                                    // The label's TypeId, or 0 for a plain TextBlock, is carried
                                    // into the Tag of the generated cell elements.
                                    int labeltypeId = 0;
                                    CustomLabel labelObj = tb as CustomLabel;
                                    if (labelObj != null)
                                        labeltypeId = labelObj.TypeId;
                                    j++;
                                    if (uiElement is ComboBox)
                                    {
                                        var cb = uiElement as ComboBox;
                                        string bindname = string.Empty;
                                        // The row property path is read from the header combo's
                                        // SelectedItem binding. It stays empty when that binding
                                        // is missing.
                                        BindingExpression exp = cb.GetBindingExpression(Selector.SelectedItemProperty);
                                        if (exp != null)
                                        {
                                            bindname = exp.ParentBinding.Path.Path;
                                        }
                                        // The property type found here only chooses between the
                                        // Name and BaseData.Name display paths for the template
                                        // column.
                                        PropertyInfo propertyInfo = null;
                                        if (!string.IsNullOrEmpty(bindname))
                                        {
                                            object classInstance = cb.DataContext;
                                            if (classInstance != null)
                                            {
                                                propertyInfo = classInstance.GetType().GetProperty(bindname);
                                            }
                                        }
                                        else
                                        {
                                            object classInstance = cb.DataContext;
                                            if (classInstance != null)
                                            {
                                                propertyInfo = classInstance.GetType().GetProperty("Party");
                                            }
                                        }
                                        // Only these exact paths become template columns. Unlike
                                        // the import method, this list includes EWStudent and
                                        // ExamDate and leaves out Party, Account and the other
                                        // trading names. No combo column is built for any path
                                        // outside the list.
                                        if (bindname.Equals("Class") || bindname.Equals("Section") || bindname.Equals("Exam") || bindname.Equals("Subject") || bindname.Equals("Teacher") || bindname.Equals("ExamType") || bindname.Equals("EWStudent") || bindname.Equals("ExamDate"))
                                        {
                                            DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
                                            templateColumn.Header = tb.Text;
                                            templateColumn.Width = 150;

                                            // The view-mode TextBlock binds the selected item's
                                            // name. The name comes from Name when the property
                                            // type is CommonMstData, and from BaseData.Name for
                                            // PartyMstData, for any other type, or when no
                                            // property was found.
                                            FrameworkElementFactory factory = GetFrameWorkFactoryForTextBlock();
                                            factory.Name = "txt" + bindname;
                                            if (propertyInfo != null)
                                            {
                                                Type val = propertyInfo.PropertyType;
                                                if (val.Name.Equals("PartyMstData"))
                                                {
                                                    Binding bind = new Binding(bindname + ".BaseData.Name");
                                                    bind.Mode = BindingMode.TwoWay;
                                                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factory.SetBinding(TextBlock.TextProperty, bind);
                                                    factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                                }
                                                else if (val.Name.Equals("CommonMstData"))
                                                {
                                                    Binding bind = new Binding(bindname + ".Name");
                                                    bind.Mode = BindingMode.TwoWay;
                                                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factory.SetBinding(TextBlock.TextProperty, bind);
                                                    factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                                }
                                                else
                                                {
                                                    Binding bind = new Binding(bindname + ".BaseData.Name");
                                                    bind.Mode = BindingMode.TwoWay;
                                                    bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                    factory.SetBinding(TextBlock.TextProperty, bind);
                                                    factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                                }
                                            }
                                            else
                                            {
                                                Binding bind = new Binding(bindname + ".BaseData.Name");
                                                bind.Mode = BindingMode.TwoWay;
                                                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                factory.SetBinding(TextBlock.TextProperty, bind);
                                                factory.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                            }

                                            // The edit-mode ComboBox binds SelectedItem two-way to
                                            // the row property and uses the same display rule as
                                            // the TextBlock, so viewing and editing show the same
                                            // member.
                                            FrameworkElementFactory factory1 = GetFrameWorkFactoryForComboBox();
                                            factory1.Name = "dgcombo" + bindname;
                                            Binding bind1 = new Binding(bindname);
                                            bind1.Mode = BindingMode.TwoWay;
                                            bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            factory1.SetBinding(Selector.SelectedItemProperty, bind1);
                                            if (propertyInfo != null)
                                            {
                                                Type val = propertyInfo.PropertyType;
                                                if (val.Name.Equals("PartyMstData"))
                                                {
                                                    factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                                else if (val.Name.Equals("CommonMstData"))
                                                {
                                                    factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "Name");
                                                }
                                                else
                                                {
                                                    factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                                }
                                            }
                                            else
                                            {
                                                factory1.SetValue(ItemsControl.DisplayMemberPathProperty, "BaseData.Name");
                                            }
                                            factory1.SetValue(FrameworkElement.TagProperty, labeltypeId);
                                            // The same Party_* load, text-input and key handlers
                                            // as the import method are attached to every edit
                                            // combo built here.
                                            factory1.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(Party_LoadedNew));
                                            factory1.AddHandler(TextBoxBase.PreviewTextInputEvent, new TextCompositionEventHandler(Party_PreviewTextInput));
                                            factory1.AddHandler(TextBoxBase.PreviewKeyDownEvent, new KeyEventHandler(Party_PreviewKeyDown));

                                            // The TextBlock factory becomes the normal cell
                                            // content, and the ComboBox factory becomes the
                                            // content shown while the cell is being edited.
                                            DataTemplate cellTemplate = new DataTemplate();
                                            cellTemplate.VisualTree = factory;
                                            templateColumn.CellTemplate = cellTemplate;

                                            DataTemplate cellTemplate1 = new DataTemplate();
                                            cellTemplate1.VisualTree = factory1;
                                            templateColumn.CellEditingTemplate = cellTemplate1;

                                            bodyColumns.Add(templateColumn);
                                        }
                                        // A footer column is added for every combo field, even one
                                        // whose path is not on the list and so got no body column.
                                        // For example, fields Exam (listed) and Grade (not listed)
                                        // add one body column but two footer columns.
                                        EntryDataGridTextColumn textColumn = new EntryDataGridTextColumn();
                                        textColumn.Header = tb.Text;
                                        textColumn.Width = 150;
                                        footerColumns.Add(textColumn);
                                    }
                                    else if (uiElement is TextBox)
                                    {
                                        var txt = uiElement as TextBox;
                                        // A disabled header TextBox adds nothing to either grid.
                                        if (txt.IsEnabled)
                                        {
                                            string bindname = string.Empty;
                                            BindingExpression exp = txt.GetBindingExpression(TextBox.TextProperty);
                                            if (exp != null)
                                            {
                                                bindname = exp.ParentBinding.Path.Path;
                                            }
                                            // RefBillNo and Remarks are excluded here, so those
                                            // header values are not repeated per row. Any other
                                            // path gets a bound body column and an unbound footer
                                            // column with the same header text.
                                            if (!bindname.Equals("RefBillNo") && !bindname.Equals("Remarks"))
                                            {
                                                EntryDataGridTextColumn textColumn = new EntryDataGridTextColumn();
                                                textColumn.Header = tb.Text;
                                                textColumn.Width = 150;

                                                // Each change is pushed into the row item at once
                                                // through PropertyChanged, not only when the cell
                                                // edit is committed.
                                                Binding bind = new Binding(bindname);
                                                bind.Mode = BindingMode.TwoWay;
                                                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                                textColumn.Binding = bind;

                                                EntryDataGridTextColumn txtColum = new EntryDataGridTextColumn();
                                                txtColum.Header = tb.Text;
                                                txtColum.Width = 150;

                                                bodyColumns.Add(textColumn);
                                                footerColumns.Add(txtColum);
                                            }
                                        }
                                    }
                                    else if (uiElement is DatePicker)
                                    {
                                        var dt = uiElement as DatePicker;
                                        string bindname = string.Empty;
                                        // The date field's row property comes from the header
                                        // DatePicker's SelectedDate binding path.
                                        BindingExpression exp = dt.GetBindingExpression(DatePicker.SelectedDateProperty);
                                        if (exp != null)
                                        {
                                            bindname = exp.ParentBinding.Path.Path;
                                        }
                                        // RefBillDate and Date stay header-only. An unbound
                                        // DatePicker has an empty bindname, which matches neither
                                        // name, so it still gets a column.
                                        if (!bindname.Equals("RefBillDate") && !bindname.Equals("Date"))
                                        {
                                            DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
                                            templateColumn.Header = tb.Text;
                                            templateColumn.Width = 150;

                                            FrameworkElementFactory factory = GetFrameWorkFactory();

                                            Binding bind = new Binding(bindname);
                                            bind.Mode = BindingMode.TwoWay;
                                            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                            factory.SetBinding(DatePicker.SelectedDateProperty, bind);



                                            // Only a CellTemplate is provided, so WPF falls back
                                            // to it in edit mode and the date is edited directly
                                            // in the cell.
                                            DataTemplate cellTemplate = new DataTemplate();
                                            cellTemplate.VisualTree = factory;
                                            templateColumn.CellTemplate = cellTemplate;

                                            // The matching footer column is unbound and carries
                                            // only the header text and width, so the footer stays
                                            // aligned with the body for date fields.
                                            EntryDataGridTextColumn textColumn = new EntryDataGridTextColumn();
                                            textColumn.Header = tb.Text;
                                            textColumn.Width = 150;

                                            bodyColumns.Add(templateColumn);
                                            footerColumns.Add(textColumn);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The existing body columns are copied first, because Clear below would remove them
            // before they could be re-added.
            List<DataGridColumn> bodcol = dgBody.Columns.ToList();

            // The header-derived columns go first, followed by the original columns in their
            // original order.
            bodyColumns.AddRange(bodcol);

            dgBody.Columns.Clear();

            foreach (var bodcols in bodyColumns)
            {
                dgBody.Columns.Add(bodcols);
            }

            // The footer is rebuilt only when given, with its new columns in front of the existing
            // ones. Because of the combo rule above, its new-column count can exceed the body's.
            if (dgFooter != null)
            {
                List<DataGridColumn> footerCol = dgFooter.Columns.ToList();

                footerColumns.AddRange(footerCol);

                dgFooter.Columns.Clear();

                foreach (var foot in footerColumns)
                {
                    dgFooter.Columns.Add(foot);
                }
            }
        }
    }
}
