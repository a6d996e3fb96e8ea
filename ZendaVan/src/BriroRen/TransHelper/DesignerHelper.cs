/*
 * Builds the WPF controls of a configurable transaction entry screen from lists of column
 * descriptors (TransColumnPropertiesData) and routes their events to one or two callback
 * interfaces. Header columns become label-plus-control stack panels, placed in wrap panels and
 * group boxes. Body columns become DataGrid columns, with an optional footer grid that sums
 * numeric columns. While building, each method adds a default value per column to a shared
 * dictionary. That dictionary is later wrapped in the TransDynamicData that every binding path
 * points to, so controls must be built and defaults added before the data object is created.
 * Clear, delete and carry-forward helpers then reset or copy values in those data objects.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Keeps no screen state beyond the two callback references. Every built control carries its
    /// column descriptor in Tag, and the event handlers read that Tag back to tell the callbacks
    /// which column raised the event.
    /// </summary>
    public class DesignerHelper
    {
        /// <summary>
        /// Set only by the object constructor, when the passed object implements IFTransControls.
        /// With the other constructors it stays null and every handler skips it.
        /// </summary>
        IFTransControls _iTransConftrols;
        /// <summary>
        /// First callback target. Each handler calls it before _iTransConftrols, and when both are
        /// set both receive the same event.
        /// </summary>
        ITransactionControls _interface;
        /// <summary>
        /// Events of the built controls reach only this interface.
        /// </summary>
        public DesignerHelper(ITransactionControls transInterface)
        {
            _interface = transInterface;
            _lh = new ListHelper();
        }
        /// <summary>
        /// With no callback set, the built controls still bind and still fill the dictionaries, but
        /// their events reach no one.
        /// </summary>
        public DesignerHelper()
        {
            _lh = new ListHelper();
        }
        ListHelper _lh;
        /// <summary>
        /// The two as casts are independent. An object implementing both interfaces is stored twice
        /// and receives every event once through each.
        /// </summary>
        public DesignerHelper(object obj)
        {
            _interface = obj as ITransactionControls;
            _lh = new ListHelper();
            _iTransConftrols = obj as IFTransControls;
        }
        //Design for Header Part
        public WrapPanel HeaderVocherDisplayPartDesign(List<TransColumnPropertiesData> columnsList, Dictionary<string, object> headerDict)
        {
            // Hidden columns only get a default in headerDict and no control. Visible columns are
            // sorted by Position and each gets a stack panel in the wrap panel, so positions 3, 1
            // and 2 appear in the order 1, 2, 3. Any exception is swallowed, and the caller
            // receives whatever panel was filled up to that point.
            WrapPanel headerWP = new WrapPanel();
            try
            {
                InvisibleColumnsAddingToDictionary(columnsList, headerDict);
                //Sorting By Position
                TransColumnPropertiesData[] TransHeaderColumnPropertiesDataArray = columnsList.Where(x => !x.IsHidden).OrderBy(x => x.Position).ToArray();
                if (TransHeaderColumnPropertiesDataArray != null && TransHeaderColumnPropertiesDataArray.Count() > 0)
                {
                    for (int i = 0; i < TransHeaderColumnPropertiesDataArray.Count(); i++)
                    {
                        // HeaderColumnAddingProcess both builds the control and adds the column's
                        // default, so after the loop headerDict has a key for every visible column
                        // of a handled type.
                        HeaderColumnAddingProcess(TransHeaderColumnPropertiesDataArray[i], headerWP, headerDict);
                    }
                }
            }
            catch { }
            return headerWP;
        }
        /// <summary>
        /// Adds a default keyed by ColumnName only when the key is missing, so an existing value is
        /// never overwritten, and returns the same dictionary. The default comes from the preset in
        /// CommonMst, read according to DataType.
        /// </summary>
        public Dictionary<string, object> AddDefaultValuesToDict(Dictionary<string, object> dict, TransColumnPropertiesData columnData)
        {
            if (!dict.ContainsKey(columnData.ColumnName))
            {
                switch (columnData.DataType)
                {
                    case "Int":
                        if (columnData.CommonMst != null && !string.IsNullOrEmpty(columnData.CommonMst.Name))
                        {
                            int val = 0;
                            // A name that does not parse leaves val at 0: "12" gives 12, while
                            // "12.5" or "abc" give 0.
                            int.TryParse(columnData.CommonMst.Name, out val);
                            dict.Add(columnData.ColumnName, val);
                        }
                        else
                        {
                            dict.Add(columnData.ColumnName, 0);
                        }
                        break;
                    case "Decimal":
                    case "Amount":
                    case "Rate":
                    case "Qty":
                        if (columnData.CommonMst != null && !string.IsNullOrEmpty(columnData.CommonMst.Name))
                        {
                            decimal val1 = 0m;
                            // Parsing follows the current culture. "12.50" gives 12.50m where the
                            // decimal separator is a dot, and unparsable text gives 0m.
                            decimal.TryParse(columnData.CommonMst.Name, out val1);
                            dict.Add(columnData.ColumnName, val1);
                        }
                        else
                        {
                            dict.Add(columnData.ColumnName, 0m);
                        }
                        break;
                    case "Combo":
                    case "ComboString":
                    case "CustomCombo":
                        // The combo types store the preset master object itself when its Id is
                        // positive, and otherwise a new empty CommonMstData, so the slot never
                        // starts as null.
                        if (columnData.CommonMst != null && columnData.CommonMst.Id > 0)
                        {
                            dict.Add(columnData.ColumnName, columnData.CommonMst);
                        }
                        else
                        {
                            dict.Add(columnData.ColumnName, new CommonMstData());
                        }
                        break;
                    case "Date":
                        // Dates always default to the current time; the preset is not read.
                        dict.Add(columnData.ColumnName, DateTime.Now);
                        break;
                    case "CheckBox":
                        // Only the exact text "1" means checked. "0", "true" or a missing name
                        // give false.
                        if (columnData.CommonMst != null && !string.IsNullOrEmpty(columnData.CommonMst.Name) && columnData.CommonMst.Name.Equals("1"))
                        {
                            dict.Add(columnData.ColumnName, true);
                        }
                        else
                        {
                            dict.Add(columnData.ColumnName, false);
                        }
                        break;
                    default:
                        // Every other DataType, including String, Label and Button, stores the
                        // preset name as text or an empty string.
                        if (columnData.CommonMst != null && !string.IsNullOrEmpty(columnData.CommonMst.Name))
                        {
                            dict.Add(columnData.ColumnName, columnData.CommonMst.Name);
                        }
                        else
                        {
                            dict.Add(columnData.ColumnName, string.Empty);
                        }
                        break;
                }
            }
            return dict;
        }
        /// <summary>
        /// Adds defaults for hidden columns only, in Position order. These columns never get a
        /// control, so this is the only place their keys enter the dictionary.
        /// </summary>
        private void InvisibleColumnsAddingToDictionary(List<TransColumnPropertiesData> columnsList, Dictionary<string, object> dict)
        {
            //HiddenColumns Adding To Dictionary with Default Value
            TransColumnPropertiesData[] TransHeaderColumnPropertiesDataArray = columnsList.Where(x => x.IsHidden).OrderBy(x => x.Position).ToArray();
            if (TransHeaderColumnPropertiesDataArray != null && TransHeaderColumnPropertiesDataArray.Count() > 0)
            {
                for (int i = 0; i < TransHeaderColumnPropertiesDataArray.Count(); i++)
                {
                    AddDefaultValuesToDict(dict, TransHeaderColumnPropertiesDataArray[i]);
                }
            }
        }

        //Design for Header Part
        public CustomGroupBox GetHeaderDesign(TransHeaderFeaturesData hfd, Dictionary<string, object> headerDict)
        {
            // Builds one titled group box per header address: a scroll viewer around a wrap panel
            // of column panels. When headerColsList is null or empty, an empty unnamed group box
            // is returned. Exceptions are swallowed here too, leaving a partly built box.
            CustomGroupBox groubBox = new CustomGroupBox();
            try
            {
                if (hfd.headerColsList != null && hfd.headerColsList.Count > 0)
                {
                    groubBox.Name = hfd.address;
                    groubBox.Header = hfd.GBName;
                    CustomScrollViewer sv = new CustomScrollViewer();
                    // An unknown or empty setting behaves like Auto. Both branches cap the
                    // viewer's MaxWidth with MaxHeaderHeight, the same value used for the vertical
                    // cap below.
                    switch (hfd.HorizontalScrollBarVisibility)
                    {
                        case "Auto":
                            sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                            sv.MaxWidth = hfd.MaxHeaderHeight;
                            break;
                        case "Disabled":
                            sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            break;
                        default:
                            sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                            sv.MaxWidth = hfd.MaxHeaderHeight;
                            break;
                    }

                    // Here the default differs from Auto: scrolling is disabled, but MaxHeight is
                    // still capped. Only "Disabled" leaves the height uncapped.
                    switch (hfd.VerticalScrollBarVisibility)
                    {
                        case "Auto":
                            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            sv.MaxHeight = hfd.MaxHeaderHeight;
                            break;
                        case "Disabled":
                            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            break;
                        default:
                            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            sv.MaxHeight = hfd.MaxHeaderHeight;
                            break;
                    }
                    sv.HorizontalAlignment = HorizontalAlignment.Left;
                    sv.VerticalAlignment = VerticalAlignment.Top;
                    WrapPanel headerWP = new WrapPanel();

                    // headerDict is shared with every other group and with the H0 panel. A key
                    // already added by another group keeps its first value, because every adding
                    // path skips existing keys.
                    InvisibleColumnsAddingToDictionary(hfd.headerColsList, headerDict);
                    //Sorting By Position
                    TransColumnPropertiesData[] TransHeaderColumnPropertiesDataArray = hfd.headerColsList.Where(x => !x.IsHidden).OrderBy(x => x.Position).ToArray();
                    if (TransHeaderColumnPropertiesDataArray != null && TransHeaderColumnPropertiesDataArray.Count() > 0)
                    {
                        for (int i = 0; i < TransHeaderColumnPropertiesDataArray.Count(); i++)
                        {
                            HeaderColumnAddingProcess(TransHeaderColumnPropertiesDataArray[i], headerWP, headerDict);
                        }
                    }
                    sv.Content = headerWP;
                    groubBox.Content = sv;
                }
            }
            catch { }
            return groubBox;
        }
        //To Get Normal label Control
        private FCustomLabel GetCustomLabel(TransColumnPropertiesData data)
        {
            // Returns null when the column asks for no label, and every caller tests for null
            // before adding it. Required columns get an extra CustomRun appended to the label's
            // inlines.
            if (data.DoestRequiredLable) return null;
            FCustomLabel lbl = new FCustomLabel(data);
            if (data.IsRequired)
            {
                CustomRun run = new CustomRun();
                lbl.Inlines.Add(run);
            }
            return lbl;
        }
        private List<CommonMstData> GetMstListByLogin(int typeId)
        {
            // Keeps login masters of the given type that also have GroupId 0.
            return LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(typeId) && x.GroupId.Equals(0)).ToList();
        }
        //Combo for Header and Body
        private CustomComboBox GetComboBox(TransColumnPropertiesData data, Dictionary<string, object> headerDict)
        {
            // Items are fetched only when the column has a positive MstTypeGroup Id and DataType
            // "Combo". In every other case the list stays empty and ItemsSource is assigned only
            // inside that branch.
            CustomComboBox combo = new CustomComboBox();
            List<CommonMstData> comboList = new List<CommonMstData>();
            if (data.MstTypeGroup.Id > 0)
            {
                switch (data.DataType)
                {
                    case "Combo":
                        comboList = GetComboListItems(data);
                        break;
                }
                combo.ItemsSource = comboList;
            }
            // A preset master has to be one of the items for the SelectedItem binding to show it.
            // If the list has an item with the same Id, that list instance goes into the
            // dictionary. If not, the preset is appended and stored. Example: a preset with Id 7
            // and items with Ids 1 to 5 leaves six items, the last being the preset.
            if (data.CommonMst != null && data.CommonMst.Id > 0)
            {
                List<CommonMstData> localList = comboList.Where(x => x.Id.Equals(data.CommonMst.Id)).ToList();
                if (localList != null && localList.Count > 0)
                {
                    AddMemberToDictionary(data, localList[0], headerDict);
                }
                else
                {
                    comboList.Add(data.CommonMst);
                    AddMemberToDictionary(data, data.CommonMst, headerDict);
                }
            }
            else
            {
                AddMemberToDictionary(data, new CommonMstData(), headerDict);
            }
            // Binding SelectedItem means the dictionary slot holds the whole CommonMstData object,
            // not its Id. DisplayMemberPath then shows its Name.
            Binding idBinding = new Binding(data.ColumnName);
            idBinding.Mode = BindingMode.TwoWay;
            idBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            combo.DisplayMemberPath = "Name";
            combo.SetBinding(Selector.SelectedItemProperty, idBinding);
            // Tag carries the descriptor that combo_SelectionChanged passes to the callbacks.
            // Element stores the control back on the descriptor, so GetControlByColumnName can
            // find it by column name.
            combo.Tag = data;
            combo.SelectionChanged += new SelectionChangedEventHandler(combo_SelectionChanged);
            data.Element = combo;
            // A width, height or font size of 0 or less keeps the control's own value.
            combo.Width = data.Width > 0 ? data.Width : combo.Width;
            combo.Height = data.Height > 0 ? data.Height : combo.Height;
            combo.FontSize = data.FontSize > 0 ? data.FontSize : combo.FontSize;
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                // Only "Bold" changes the weight; any other text is ignored.
                switch (data.FontWeight)
                {
                    case "Bold":
                        combo.FontWeight = FontWeights.Bold;
                        break;
                }
            }
            combo.IsEnabled = (data.IsReadOnly ? false : true);
            if (!string.IsNullOrEmpty(data.ToolTip)) combo.ToolTip = data.ToolTip;
            return combo;
        }
        //Custom Textbox
        private TextBox GetCustomTextBox(TransColumnPropertiesData data, TextBox txt)
        {
            // Applies the descriptor's layout to a text box the caller already created and returns
            // that same instance. The caller adds the binding and the Tag.
            txt.Width = data.Width > 0 ? data.Width : txt.Width;
            txt.Height = data.Height > 0 ? data.Height : txt.Height;
            txt.IsReadOnly = data.IsReadOnly ? true : false;
            // NonPostingColumn equal to 1 forces read-only even when IsReadOnly is false.
            if (data.NonPostingColumn.Equals(1)) txt.IsReadOnly = true;
            txt.FontSize = data.FontSize > 0 ? data.FontSize : txt.FontSize;
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                switch (data.FontWeight)
                {
                    case "Bold":
                        txt.FontWeight = FontWeights.Bold;
                        break;
                }
            }
            data.Element = txt;
            if (!string.IsNullOrEmpty(data.ToolTip)) txt.ToolTip = data.ToolTip;
            // Every text box styled here reports focus loss through dgtc_LostKeyboardFocusEvent.
            // That handler reads Tag, which this method does not set, so callers must set it.
            txt.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(dgtc_LostKeyboardFocusEvent);
            return txt;
        }
        /// <summary>
        /// Used for Int and every decimal-like type. The converter is attached before SetBinding
        /// because WPF does not allow a Binding to be changed once it is in use.
        /// </summary>
        private DecimalTextBox GetDecimalTextBox(TransColumnPropertiesData data)
        {
            DecimalTextBox txt = new DecimalTextBox();
            Binding binding = new Binding();
            binding.Path = new System.Windows.PropertyPath(data.ColumnName);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ApplyConverter(data, binding);
            txt.SetBinding(TextBox.TextProperty, binding);
            txt.Width = data.Width > 0 ? data.Width : txt.Width;
            txt.Height = data.Height > 0 ? data.Height : txt.Height;
            txt.IsReadOnly = data.IsReadOnly ? true : false;
            if (data.NonPostingColumn.Equals(1)) txt.IsReadOnly = true;
            txt.FontSize = data.FontSize > 0 ? data.FontSize : txt.FontSize;
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                switch (data.FontWeight)
                {
                    case "Bold":
                        txt.FontWeight = FontWeights.Bold;
                        break;
                }
            }
            data.Element = txt;
            txt.Tag = data;
            if (!string.IsNullOrEmpty(data.ToolTip)) txt.ToolTip = data.ToolTip;
            txt.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(dgtc_LostKeyboardFocusEvent);
            return txt;
        }
        /// <summary>
        /// Label columns add no dictionary key. The width defaults to 80 when Width is not
        /// positive. Element is set even when no label was built, and is then null.
        /// </summary>
        private void GetLableProcess(TransColumnPropertiesData data, StackPanel sp)
        {
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);
            if (lbl != null) lbl.Width = (data.Width > 0 ? data.Width : 80);
            data.Element = lbl;
        }
        /// <summary>
        /// The date slot gets the current time only if the key is missing; the preset in CommonMst
        /// is not read. Date changes go to dp_SelectedDateChanged and focus loss to the shared
        /// focus handler.
        /// </summary>
        private void GetDateProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);
            HeaderDatePicker dtp = new HeaderDatePicker();

            AddMemberToDictionary(data, DateTime.Now, headerDict);
            Binding idBinding = new Binding();
            idBinding.Path = new System.Windows.PropertyPath(data.ColumnName);
            idBinding.Mode = BindingMode.TwoWay;
            idBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dtp.SetBinding(DatePicker.SelectedDateProperty, idBinding);
            dtp.Tag = data;
            dtp.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(dp_SelectedDateChanged);
            dtp.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(dgtc_LostKeyboardFocusEvent);
            if (data.Width > 0) dtp.Width = data.Width;
            if (data.IsReadOnly) dtp.IsEnabled = false;
            sp.Children.Add(dtp);
        }
        private void GetComboProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);

            CustomComboBox combo = GetComboBox(data, headerDict);
            // Return moves focus to the next element unless DisableEnterKey is set.
            if (!data.DisableEnterKey) combo.KeyDown += new KeyEventHandler(txt_KeyDown);
            sp.Children.Add(combo);
        }
        /// <summary>
        /// Items come from the login session list only when the column's MstTypeGroup Id equals the
        /// session type; other columns get an empty list. A preset is matched by Id against the
        /// items as in GetComboBox.
        /// </summary>
        private void GetSessionComboProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);
            FProductsCombo combo = new FProductsCombo();
            combo.Width = data.Width > 0 ? data.Width : combo.Width;
            combo.Height = data.Height > 0 ? data.Height : combo.Height;
            combo.FontSize = data.FontSize > 0 ? data.FontSize : combo.FontSize;
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                switch (data.FontWeight)
                {
                    case "Bold":
                        combo.FontWeight = FontWeights.Bold;
                        break;
                }
            }
            combo.IsEnabled = (data.IsReadOnly ? false : true);
            if (!string.IsNullOrEmpty(data.ToolTip)) combo.ToolTip = data.ToolTip;
            Binding binding = new Binding(data.ColumnName);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // DisplayMemberPath falls back to Name when the descriptor gives none.
            if (!string.IsNullOrEmpty(data.DisplayMemberPath)) combo.DisplayMemberPath = data.DisplayMemberPath; else combo.DisplayMemberPath = "Name";
            combo.SetBinding(Selector.SelectedItemProperty, binding);

            List<CommonMstData> currentList = new List<CommonMstData>();
            if (data.MstTypeGroup.Id.Equals(Convert.ToInt64(MstTypeGroups.SessionType)))
            {
                currentList = LoginUserSession.LoginSessionMstList;
            }
            combo.Tag = data;
            combo.ItemsSource = currentList;
            if (data.CommonMst != null && data.CommonMst.Id > 0)
            {
                List<CommonMstData> localList = currentList.Where(x => x.Id.Equals(data.CommonMst.Id)).ToList();
                if (localList != null && localList.Count > 0)
                {
                    AddMemberToDictionary(data, localList[0], headerDict);
                }
                else
                {
                    currentList.Add(data.CommonMst);
                    AddMemberToDictionary(data, data.CommonMst, headerDict);
                }
            }
            else
            {
                AddMemberToDictionary(data, new CommonMstData(), headerDict);
            }
            combo.SelectionChanged += new SelectionChangedEventHandler(combo_SelectionChanged);
            string str = ConfigurationManager.AppSettings["VehicleType"];
            if (str.Equals("30"))
            {
            }
            sp.Children.Add(combo);
        }
        /// <summary>
        /// Builds a master combo whose items come from LandevelDesignerHelper by the column's
        /// master type. The binding path is BindingMember when set, else ColumnName, the same key
        /// AddMemberToDictionary uses, so the dictionary slot and the binding agree.
        /// </summary>
        private void GetCustomComboProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);
            FCustomComboBox combo = new FCustomComboBox();
            combo.Width = data.Width > 0 ? data.Width : combo.Width;
            combo.Height = data.Height > 0 ? data.Height : combo.Height;
            combo.FontSize = data.FontSize > 0 ? data.FontSize : combo.FontSize;
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                switch (data.FontWeight)
                {
                    case "Bold":
                        combo.FontWeight = FontWeights.Bold;
                        break;
                }
            }
            combo.IsEnabled = (data.IsReadOnly ? false : true);
            if (!string.IsNullOrEmpty(data.ToolTip)) combo.ToolTip = data.ToolTip;
            combo.Tag = data;
            string colName = data.ColumnName;
            if (!string.IsNullOrEmpty(data.BindingMember))
            {
                colName = data.BindingMember;
            }
            Binding binding = new Binding(colName);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            if (!string.IsNullOrEmpty(data.DisplayMemberPath)) combo.DisplayMemberPath = data.DisplayMemberPath; else combo.DisplayMemberPath = "Name";
            combo.SetBinding(Selector.SelectedItemProperty, binding);

            LandevelDesignerHelper _designer = new LandevelDesignerHelper();
            List<CommonMstData> currentList = _designer.GetMstListByLoginMstType(data);
            combo.ItemsSource = currentList;
            // Same preset rule as GetComboBox: a matching Id stores the list's own instance, and a
            // missing one is appended and stored.
            if (data.CommonMst != null && data.CommonMst.Id > 0)
            {
                List<CommonMstData> localList = currentList.Where(x => x.Id.Equals(data.CommonMst.Id)).ToList();
                if (localList != null && localList.Count > 0)
                {
                    AddMemberToDictionary(data, localList[0], headerDict);
                }
                else
                {
                    currentList.Add(data.CommonMst);
                    AddMemberToDictionary(data, data.CommonMst, headerDict);
                }
            }
            else
            {
                AddMemberToDictionary(data, new CommonMstData(), headerDict);
            }
            combo.SelectionChanged += new SelectionChangedEventHandler(combo_SelectionChanged);

            //Masters are loaded on demand depending on the login setting
            bool isSessionType = data.MstTypeGroup.Id.Equals(Convert.ToInt64(MstTypeId.SessionType));
            // The login setting decides which combos reload their masters when loaded and react to
            // typed text. Empty or "F8" means every combo, "22" every combo except session-type
            // columns, "33" only session-type columns, and any other value none. Example: with
            // "33", a non-session column keeps only the list fetched above.
            bool loadOnDemand = false;
            string mstGetting = LoginUserSession.LoginMstGetting;
            if (string.IsNullOrEmpty(mstGetting)) loadOnDemand = true;
            else if (mstGetting.Equals("22")) loadOnDemand = !isSessionType;
            else if (mstGetting.Equals("33")) loadOnDemand = isSessionType;
            else if (mstGetting.Equals("F8")) loadOnDemand = true;
            if (loadOnDemand)
            {
                combo.Loaded += new RoutedEventHandler(dgtc_comboLoadedEvent);
                combo.PreviewTextInput += new TextCompositionEventHandler(combo_PreviewTextInput);
            }
            // Enter handling is added separately from load-on-demand, so a combo can move focus on
            // Return whether or not it reloads.
            if (!data.DisableEnterKey) combo.KeyDown += new KeyEventHandler(txt_KeyDown);
            data.Element = combo;
            sp.Children.Add(combo);
        }
        /// <summary>
        /// Passes typed text to a new ComboBoxEvents instance on every keystroke, so no state is
        /// kept between calls.
        /// </summary>
        private void combo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBoxEvents _events = new ComboBoxEvents();
            _events.combo_PreviewTextInput(sender, e);
        }
        //Comobo CheckBox
        private void GetComboCheckBoxProcess(TransColumnPropertiesData data, StackPanel sp)
        {
            //Lable
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);

            // Unlike the other header types, the combo with check boxes gets no binding, no event
            // handler and no dictionary key here; only its Element is recorded.
            CustomComboWithCheckBoxAdv combo = new CustomComboWithCheckBoxAdv();
            data.Element = combo;
            sp.Children.Add(combo);
        }
        /// <summary>
        /// Int columns also use this decimal text box. The slot gets the parsed preset or 0m, so a
        /// visible Int column holds a decimal, while AddDefaultValuesToDict stores an int for a
        /// hidden one.
        /// </summary>
        private void GetDecimalTextBoxProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            //Lable
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);

            DecimalTextBox txt = GetDecimalTextBox(data);
            if (data.CommonMst != null && !string.IsNullOrEmpty(data.CommonMst.Name))
            {
                decimal val = 0;
                decimal.TryParse(data.CommonMst.Name, out val);
                AddMemberToDictionary(data, val, headerDict);
            }
            else
            {
                AddMemberToDictionary(data, 0m, headerDict);
            }
            sp.Children.Add(txt);
        }
        /// <summary>
        /// Plain text column bound to ColumnName. Only this type forwards PreviewKeyDown to the
        /// callbacks, through txt_PreviewKeyDown, which acts only because Tag is set just before.
        /// </summary>
        private void GetStringProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            //Lable
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);

            CustomTextBox txtDTC = new CustomTextBox();
            // GetCustomTextBox returns the instance it was given, so the cast keeps the same text
            // box.
            txtDTC = GetCustomTextBox(data, txtDTC) as CustomTextBox;
            Binding idBinding = new Binding();
            idBinding.Path = new System.Windows.PropertyPath(data.ColumnName);
            idBinding.Mode = BindingMode.TwoWay;
            idBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            txtDTC.SetBinding(TextBox.TextProperty, idBinding);
            if (data.CommonMst != null && !string.IsNullOrEmpty(data.CommonMst.Name))
            {
                AddMemberToDictionary(data, data.CommonMst.Name, headerDict);
            }
            else
                AddMemberToDictionary(data, string.Empty, headerDict);
            txtDTC.Tag = data;
            txtDTC.PreviewKeyDown += new KeyEventHandler(txt_PreviewKeyDown);
            if (!data.DisableEnterKey) txtDTC.KeyDown += new KeyEventHandler(txt_KeyDown);
            sp.Children.Add(txtDTC);
        }
        /// <summary>
        /// Only Return moves focus, through KeyDownEventsHelper; other keys pass on unchanged.
        /// </summary>
        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                KeyDownEventsHelper _Helper = new KeyDownEventsHelper();
                _Helper.MoveToNextUIElement(e);
            }
        }
        /// <summary>
        /// The text box edits the Name of the CommonMstData stored under the column, through the
        /// path ColumnName.Name; for column "Party" the path is "Party.Name". The slot therefore
        /// holds a master object, the preset or an empty one, never a string.
        /// </summary>
        private void GetComboStringProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            //Lable
            FCustomLabel lbl = GetCustomLabel(data);
            if (lbl != null) sp.Children.Add(lbl);

            CustomTextBox txtDTC = new CustomTextBox();
            txtDTC = GetCustomTextBox(data, txtDTC) as CustomTextBox;
            Binding idBinding = new Binding();
            idBinding.Path = new System.Windows.PropertyPath(data.ColumnName + ".Name");
            idBinding.Mode = BindingMode.TwoWay;
            idBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            txtDTC.SetBinding(TextBox.TextProperty, idBinding);
            if (data.CommonMst != null && !string.IsNullOrEmpty(data.CommonMst.Name))
            {
                AddMemberToDictionary(data, data.CommonMst, headerDict);
            }
            else
                AddMemberToDictionary(data, new CommonMstData(), headerDict);
            txtDTC.Tag = data;
            if (!data.DisableEnterKey) txtDTC.KeyDown += new KeyEventHandler(txt_KeyDown);
            sp.Children.Add(txtDTC);
        }
        /// <summary>
        /// No label is built: the caption becomes the check box content, with the column name used
        /// when Caption is exactly empty. Width starts at 100 and is replaced only by a positive
        /// descriptor width.
        /// </summary>
        private void GetCheckBoxProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            CustomCheckBox chb = new CustomCheckBox();
            chb.Content = data.Caption == string.Empty ? data.ColumnName : data.Caption;
            chb.Name = data.ColumnName;
            chb.Width = 100;
            if (data.CommonMst != null && !string.IsNullOrEmpty(data.CommonMst.Name) && data.CommonMst.Name.Equals("1"))
            {
                AddMemberToDictionary(data, true, headerDict);
            }
            else
                AddMemberToDictionary(data, false, headerDict);
            Binding idBinding = new Binding();
            idBinding.Path = new System.Windows.PropertyPath(data.ColumnName);
            idBinding.Mode = BindingMode.TwoWay;
            idBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            chb.SetBinding(ToggleButton.IsCheckedProperty, idBinding);
            // Checked and Unchecked both go to cb_Click, so the callbacks see every toggle,
            // including one caused by the binding.
            chb.Checked += new RoutedEventHandler(cb_Click);
            chb.Unchecked += new RoutedEventHandler(cb_Click);
            chb.IsEnabled = (data.IsReadOnly ? false : true);
            chb.Width = data.Width > 0 ? data.Width : chb.Width;
            chb.Height = data.Height > 0 ? data.Height : chb.Height;
            chb.FontSize = data.FontSize > 0 ? data.FontSize : chb.FontSize;
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                switch (data.FontWeight)
                {
                    case "Bold":
                        chb.FontWeight = FontWeights.Bold;
                        break;
                }
            }
            data.Element = chb;
            if (!string.IsNullOrEmpty(data.ToolTip)) chb.ToolTip = data.ToolTip;
            chb.Tag = data;
            sp.Children.Add(chb);
        }
        /// <summary>
        /// The button's column gets a placeholder object in the dictionary so its key exists like
        /// any other column. A style is applied only when a resource URI is also given. Clicks go
        /// to btn_Click with the descriptor in Tag.
        /// </summary>
        private void GetButtonProcess(TransColumnPropertiesData data, StackPanel sp, Dictionary<string, object> headerDict)
        {
            CustomButton btn = new CustomButton();
            btn.Content = data.Caption == string.Empty ? data.ColumnName : data.Caption;
            btn.Width = data.Width > 0 ? data.Width : btn.Width;
            btn.Height = data.Height > 0 ? data.Height : btn.Height;
            btn.FontSize = data.FontSize > 0 ? data.FontSize : btn.FontSize;
            if (!string.IsNullOrEmpty(data.FontFamily))
            {
                SetFontFamily(data.FontFamily, btn);
            }
            if (!string.IsNullOrEmpty(data.FontWeight))
            {
                switch (data.FontWeight)
                {
                    case "Bold":
                        btn.FontWeight = FontWeights.Bold;
                        break;
                    case "ExtraBold":
                        btn.FontWeight = FontWeights.ExtraBold;
                        break;
                }
            }
            if (!string.IsNullOrEmpty(data.HorizontalContentAlignment))
            {
                SetHorizontalAlignment(data.HorizontalContentAlignment, btn);
            }
            if (!string.IsNullOrEmpty(data.VerticalContentAlignment))
            {
                SetVerticalContentAlignment(data.VerticalContentAlignment, btn);
            }
            if (!string.IsNullOrEmpty(data.ToolTip)) btn.ToolTip = data.ToolTip;
            if (!headerDict.ContainsKey(data.ColumnName))
            {
                headerDict.Add(data.ColumnName, new object());
            }
            if (!string.IsNullOrEmpty(data.Style))
            {
                AssignStyle(data.Style, data.URIString, btn);
            }
            btn.Tag = data;
            btn.Click += new RoutedEventHandler(btn_Click);
            sp.Children.Add(btn);
        }

        /// <summary>
        /// Loads the resource dictionary from the URI on every call and takes the style by its key.
        /// Without a URI the button is left unchanged.
        /// </summary>
        private void AssignStyle(string styleName, string uriString, Button btn)
        {
            if (!string.IsNullOrEmpty(uriString))
            {
                ResourceDictionary test = new ResourceDictionary();
                test.Source = new Uri(uriString, UriKind.RelativeOrAbsolute);
                btn.Style = (Style)test[styleName];
            }
        }

        /// <summary>
        /// Only three font family names are accepted; any other name leaves the button's font
        /// unchanged.
        /// </summary>
        private void SetFontFamily(string fontFamily, Button btn)
        {
            switch (fontFamily)
            {
                case "Times New Roman":
                    btn.FontFamily = new FontFamily(fontFamily);
                    break;
                case "Verdana":
                    btn.FontFamily = new FontFamily(fontFamily);
                    break;
                case "Wingdings":
                    btn.FontFamily = new FontFamily(fontFamily);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Only Right and Center are applied; any other text keeps the default content alignment.
        /// </summary>
        private void SetHorizontalAlignment(string alignment, Button btn)
        {
            switch (alignment)
            {
                case "Right":
                    btn.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
                case "Center":
                    btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Only Center is recognised.
        /// </summary>
        private void SetVerticalContentAlignment(string alignment, Button btn)
        {
            switch (alignment)
            {
                case "Center":
                    btn.VerticalContentAlignment = VerticalAlignment.Center;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records the wrapper panel as the column's ParentElement, so later code holding the
        /// descriptor reaches the label and the control together.
        /// </summary>
        private void HeaderColumnAddingProcess(TransColumnPropertiesData data, WrapPanel headerWP, Dictionary<string, object> headerDict)
        {
            StackPanel sp = PrepareStackPanel(data, headerDict);
            data.ParentElement = sp;
            headerWP.Children.Add(sp);
        }
        /// <summary>
        /// Public entry that turns one descriptor into a horizontal panel named "sp" plus the
        /// column name, then dispatches on DataType. A dot is not allowed in a WPF element name, so
        /// "Party.Name" becomes "spPartyName". An unknown DataType returns an empty named panel and
        /// adds nothing to the dictionary.
        /// </summary>
        public StackPanel PrepareStackPanel(TransColumnPropertiesData data, Dictionary<string, object> headerDict)
        {
            StackPanel sp = new StackPanel();
            if (data.ColumnName.Contains('.')) sp.Name = "sp" + data.ColumnName.Replace(".", "");
            else sp.Name = "sp" + data.ColumnName;
            sp.Orientation = Orientation.Horizontal;
            sp.Margin = new Thickness(2);
            switch (data.DataType)
            {
                case "Label":
                    GetLableProcess(data, sp);
                    break;
                case "Date":
                    GetDateProcess(data, sp, headerDict);
                    break;
                case "Combo":
                    GetComboProcess(data, sp, headerDict);
                    break;
                case "CustomCombo":
                    GetCustomComboProcess(data, sp, headerDict);
                    break;
                case "SessionCombo":
                    GetSessionComboProcess(data, sp, headerDict);
                    break;
                case "ComboCheckBox":
                    GetComboCheckBoxProcess(data, sp);
                    break;
                case "Int":
                case "Decimal":
                case "Amount":
                case "Rate":
                case "Qty":
                    GetDecimalTextBoxProcess(data, sp, headerDict);
                    break;
                case "String":
                    GetStringProcess(data, sp, headerDict);
                    break;
                case "ComboString"://Mix Of Combo and TextBox
                    GetComboStringProcess(data, sp, headerDict);
                    break;
                case "CheckBox":
                    GetCheckBoxProcess(data, sp, headerDict);
                    break;
                case "Button":
                    GetButtonProcess(data, sp, headerDict);
                    break;
                default:
                    break;
            }
            return sp;
        }
        /// <summary>
        /// Header buttons and grid button columns both use this handler, but it acts only when the
        /// sender is a CustomButton. A Tag that is not a descriptor reaches the callbacks as null.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            CustomButton btn = sender as CustomButton;
            if (btn != null)
            {
                if (_interface != null)
                {
                    _interface.ButtonProcess(sender, btn.Tag as TransColumnPropertiesData);
                }
                if (_iTransConftrols != null)
                {
                    _iTransConftrols.ButtonProcess(sender, btn.Tag as TransColumnPropertiesData);
                }
            }
        }
        //Getting Masters List based on Combo Text
        private List<CommonMstData> GetMastersList(string strText, object tag)
        {
            // Searches masters by typed text through ComboBoxEvents. A tag that is not a
            // descriptor, or a null result, gives an empty list, never null.
            if (tag != null && tag is TransColumnPropertiesData)
            {
                ComboBoxEvents _events = new ComboBoxEvents();
                List<CommonMstData> localList = _events.GetMstListByName(tag as TransColumnPropertiesData, strText);
                if (localList != null)
                {
                    return localList;
                }
            }
            return new List<CommonMstData>();
        }
        /// <summary>
        /// Exceptions from the callbacks are swallowed. If the first callback throws, the second is
        /// not called, and the error never reaches WPF.
        /// </summary>
        private void cb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomCheckBox cb = sender as CustomCheckBox;
                if (cb != null)
                {
                    if (_interface != null)
                    {
                        _interface.CheckBoxProcess(cb, cb.Tag as TransColumnPropertiesData);
                    }
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.CheckBoxProcess(cb, cb.Tag as TransColumnPropertiesData);
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Acts only when the text box has a Tag. The callbacks receive the key event and may mark
        /// it handled.
        /// </summary>
        private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                if (txt != null && txt.Tag != null)
                {
                    if (_interface != null)
                    {
                        _interface.TextBoxPreviewKeyDown(txt, txt.Tag as TransColumnPropertiesData, e);
                    }
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.TextBoxPreviewKeyDown(txt, txt.Tag as TransColumnPropertiesData, e);
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Forwards date changes with the picker's Tag descriptor; exceptions are swallowed as in
        /// cb_Click.
        /// </summary>
        private void dp_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                HeaderDatePicker dp = sender as HeaderDatePicker;
                if (dp != null)
                {
                    if (_interface != null)
                    {
                        _interface.DatePickerSelectedDateChanged(sender, dp.Tag as TransColumnPropertiesData);
                    }
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.DatePickerSelectedDateChanged(sender, dp.Tag as TransColumnPropertiesData);
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Keeps a text copy of a date column under the column name followed by "yyyyMMdd",
        /// formatted with the yyyy-MM-dd pattern. For column "VchDate" the key is
        /// "VchDateyyyyMMdd". Nothing happens when the descriptor is null or the date column is not
        /// in the dictionary.
        /// </summary>
        public void AddDateyyyymmddFromatToDictionary(TransDynamicData headerData, TransColumnPropertiesData columnData)
        {
            if (columnData != null && headerData._MyDict.ContainsKey(columnData.ColumnName))
            {
                if (headerData._MyDict.ContainsKey(columnData.ColumnName + "yyyyMMdd"))
                {
                    headerData._MyDict[columnData.ColumnName + "yyyyMMdd"] = headerData.GetDateTimeResultOfMember(columnData.ColumnName).ToString("yyyy-MM-dd");
                }
                else
                {
                    headerData._MyDict.Add(columnData.ColumnName + "yyyyMMdd", headerData.GetDateTimeResultOfMember(columnData.ColumnName).ToString("yyyy-MM-dd"));
                }
            }
        }
        //To Get MasterList(Combo items) Based on MasterType
        private List<CommonMstData> GetComboListItems(TransColumnPropertiesData colData)
        {
            GetMstListHelper _list = new GetMstListHelper();
            return _list.GetComboBoxesList(colData.MstTypeGroup.Id, colData, 0, 0);
        }
        /// <summary>
        /// The key is BindingMember when set, else ColumnName; ColumnName "Party" with
        /// BindingMember "PartyMst" stores under "PartyMst". The first value added wins: later
        /// calls for an existing key do nothing, so a value added for a hidden column or by another
        /// header group is kept.
        /// </summary>
        private void AddMemberToDictionary(TransColumnPropertiesData data, object value, Dictionary<string, object> headerDict)
        {
            string colName = data.ColumnName;
            if (!string.IsNullOrEmpty(data.BindingMember))
            {
                colName = data.BindingMember;
            }
            if (!headerDict.ContainsKey(colName))
            {
                headerDict.Add(colName, value);
            }
        }
        //Footer Part DataGrid 
        public TransEntryFooterDataGrid GetEntryFooterDataGrid(TransBodyFeaturesData bfd, TransEntryFooterDataGrid dgFooter)
        {
            // Footer columns come from the body's column list, not from a list of their own.
            // Hidden columns only get defaults in the footer data. Visible ones each add one
            // footer column in Position order, so the n-th footer column matches the n-th body
            // column. Exceptions are swallowed and the given grid is returned.
            try
            {
                InvisibleColumnsAddingToDictionary(bfd.bodyColsList, dgFooter._footerData._MyDict);
                //Sorting By Position
                TransColumnPropertiesData[] TransHeaderColumnPropertiesDataArray = bfd.bodyColsList.Where(x => !x.IsHidden).OrderBy(x => x.Position).ToArray();
                if (TransHeaderColumnPropertiesDataArray != null && TransHeaderColumnPropertiesDataArray.Count() > 0)
                {
                    for (int i = 0; i < TransHeaderColumnPropertiesDataArray.Count(); i++)
                    {
                        AddingFooterColumnsToDataGrid(TransHeaderColumnPropertiesDataArray[i], dgFooter._footerData._MyDict, dgFooter);
                    }
                }
            }
            catch { }
            return dgFooter;
        }
        public TransEntryDataGrid GetEntryBodyDataGrid(TransBodyFeaturesData bfd)
        {
            // Fills the grid already held in bfd.dgBody rather than creating one. Context menu
            // items are appended on every call. Tag is set to bfd because dgBody_RowEditEnding
            // casts Tag back to TransBodyFeaturesData.
            try
            {
                if (bfd._menuItemsList != null && bfd._menuItemsList.Count > 0)
                {
                    foreach (CustomMenuItem cmi in bfd._menuItemsList)
                    {
                        bfd.dgBody.bodyContextMenu.Items.Add(cmi);
                    }
                }
                bfd.dgBody.Tag = bfd;
                InvisibleColumnsAddingToDictionary(bfd.bodyColsList, bfd.dgBody._bodyDict);
                //Sorting By Position
                TransColumnPropertiesData[] TransHeaderColumnPropertiesDataArray = bfd.bodyColsList.Where(x => !x.IsHidden).OrderBy(x => x.Position).ToArray();
                if (TransHeaderColumnPropertiesDataArray != null && TransHeaderColumnPropertiesDataArray.Count() > 0)
                {
                    for (int i = 0; i < TransHeaderColumnPropertiesDataArray.Count(); i++)
                    {
                        BodyColumnAddingProcess(TransHeaderColumnPropertiesDataArray[i], bfd.dgBody._bodyDict, bfd.dgBody);
                    }
                }
            }
            catch { }
            return bfd.dgBody;
        }
        /// <summary>
        /// Builds a text column bound to ColumnName and adds an empty string for the column when
        /// its key is missing.
        /// </summary>
        private void GetDataGridStringProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridTextColumn dct = new FDataGridTextColumn(data);
            Binding binding = new Binding();
            binding.Path = new System.Windows.PropertyPath(data.ColumnName);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, string.Empty);
            }
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dct.Binding = binding;
            // ColIndex is read before Add, so it equals the position the column is about to take:
            // with two columns already present the new one gets 2.
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(dct);
        }
        /// <summary>
        /// Text column for String data. The slot gets an empty string if missing, and the column's
        /// binding follows the dictionary key name.
        /// </summary>
        private void GetDataGridStringColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridTextColumn dct = new FDataGridTextColumn(data);
            Binding binding = new Binding();
            binding.Path = new System.Windows.PropertyPath(data.ColumnName);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, string.Empty);
            }
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dct.Binding = binding;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(dct);
        }
        /// <summary>
        /// Used for ComboString and ImportString. The cell shows and edits the Name of the master
        /// stored in the row through the path ColumnName.Name, so the slot starts as an empty
        /// CommonMstData rather than text.
        /// </summary>
        private void GetDataGridComboStringColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridTextColumn dct = new FDataGridTextColumn(data);
            Binding binding = new Binding();
            binding.Path = new System.Windows.PropertyPath(data.ColumnName + ".Name");
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, new CommonMstData());
            }
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dct.Binding = binding;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(dct);
        }
        /// <summary>
        /// Numeric column for Int and every decimal-like type. The slot default here is the integer
        /// 0, while header text boxes and the footer use 0m.
        /// </summary>
        private void GetDataGridAmountColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridDecimalTextColumn dct = FDataGridDecimalTextColumn(data);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, 0);
            }
            data.Element = dct;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(dct);
        }
        /// <summary>
        /// Dropdown column whose items are fetched once, when the column is built, by
        /// LandevelTransHelper. Its selection changes go to combo_SelectionChanged.
        /// </summary>
        private void GetDataGridComboColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridComboBoxColumn cbc = FDataGridComboBoxColumn(data);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, new CommonMstData());
            }
            data.Element = cbc;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(cbc);
        }
        /// <summary>
        /// Besides the selected value, this column keeps a companion list under the column name
        /// plus "ComboCheckBoxList". That list is added only when the main key was also missing.
        /// Loading the cell combo runs dgtc_comboLoadedEvent.
        /// </summary>
        private void GetDataGridComboCheckBoxColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridComboCheckBoxTemplateColumn cbc = new FDataGridComboCheckBoxTemplateColumn(data);
            cbc.comboLoadedEvent += new FDataGridComboCheckBoxTemplateColumn.ComboLoadedEvent(dgtc_comboLoadedEvent);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, new ReportSelectionCommonMstData());
                if (!bodyDict.ContainsKey(data.ColumnName + "ComboCheckBoxList"))
                {
                    bodyDict.Add(data.ColumnName + "ComboCheckBoxList", new List<ReportSelectionCommonMstData>());
                }
            }
            data.Element = cbc;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(cbc);
        }
        /// <summary>
        /// Template combo column. Each loaded cell combo runs ComboLoadedProcess, which refreshes
        /// its items for the current row, and selection changes reach the callbacks through
        /// combo_SelectionChanged.
        /// </summary>
        private void GetDataGridCustomComboColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            DataGridComboBoxTemplateColumn cbc = new DataGridComboBoxTemplateColumn();
            cbc.DataGridComboBoxProcess(data);
            cbc.comboLoadedEvent += new DataGridComboBoxTemplateColumn.ComboLoadedEvent(dgtc_comboLoadedEvent);
            cbc.ComboSelectionChanged += new DataGridComboBoxTemplateColumn.ComboSelectionChangedEventHandler(combo_SelectionChanged);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, new CommonMstData());
            }
            data.Element = cbc;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(cbc);
        }
        /// <summary>
        /// Date cells default to the current time when the key is missing.
        /// </summary>
        private void GetDataGridDateColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            DataGridDateTemplateColumn dt = new DataGridDateTemplateColumn(data);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, DateTime.Now);
            }
            data.Element = dt;
            data.ColIndex = dgBody.Columns.Count();
            dgBody.Columns.Add(dt);
        }
        /// <summary>
        /// Check box cells report clicks to the same cb_Click handler as header check boxes, with
        /// the descriptor as the column data.
        /// </summary>
        private void GetDataGridCheckBoxColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            FDataGridCheckBoxTemplateColumn cbc = new FDataGridCheckBoxTemplateColumn(data);
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, false);
            }
            data.Element = cbc;
            data.ColIndex = dgBody.Columns.Count();
            cbc.ChbxClickEvent += new FDataGridCheckBoxTemplateColumn.CheckBoxRoutedEventHandler(cb_Click);
            dgBody.Columns.Add(cbc);
        }
        /// <summary>
        /// Button cells get a placeholder object as their slot, like header buttons, and their
        /// clicks go to btn_Click.
        /// </summary>
        private void GetDataGridButtonColumnProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            EntryDataGridButtonTemplateColumn dct = new EntryDataGridButtonTemplateColumn(data);
            dct.buttonClickEvent += new EntryDataGridButtonTemplateColumn.ButtonClickEvent(btn_Click);
            data.Element = dct;
            data.ColIndex = dgBody.Columns.Count();
            if (!bodyDict.ContainsKey(data.ColumnName))
            {
                bodyDict.Add(data.ColumnName, new object());
            }
            dgBody.Columns.Add(dct);
        }
        /// <summary>
        /// Dispatches a visible body column on DataType. An unknown type adds no grid column, but
        /// like every handled type it still adds a column with the same name to the grid's
        /// DataTable dt when missing.
        /// </summary>
        private void BodyColumnAddingProcess(TransColumnPropertiesData data, Dictionary<string, object> bodyDict, TransEntryDataGrid dgBody)
        {
            switch (data.DataType)
            {
                case "String":
                    GetDataGridStringColumnProcess(data, bodyDict, dgBody);
                    break;
                case "ComboString"://Mix Of Combo and TextBox
                case "ImportString":
                    GetDataGridComboStringColumnProcess(data, bodyDict, dgBody);
                    break;
                case "Decimal":
                case "Amount":
                case "Rate":
                case "Int":
                case "Qty":
                    GetDataGridAmountColumnProcess(data, bodyDict, dgBody);
                    break;
                case "Combo":
                    GetDataGridComboColumnProcess(data, bodyDict, dgBody);
                    break;
                case "ComboCheckBox":
                    GetDataGridComboCheckBoxColumnProcess(data, bodyDict, dgBody);
                    break;
                case "CustomCombo":
                    GetDataGridCustomComboColumnProcess(data, bodyDict, dgBody);
                    break;
                case "Date":
                    GetDataGridDateColumnProcess(data, bodyDict, dgBody);
                    break;
                case "CheckBox":
                    GetDataGridCheckBoxColumnProcess(data, bodyDict, dgBody);
                    break;
                case "Button":
                    GetDataGridButtonColumnProcess(data, bodyDict, dgBody);
                    break;
            }
            // RowDeleteProcess later removes dt rows by the index of the item in the row
            // collection.
            if (!dgBody.dt.Columns.Contains(data.ColumnName)) dgBody.dt.Columns.Add(data.ColumnName);
        }
        /// <summary>
        /// Lets the column-level loaded events share ComboLoadedProcess.
        /// </summary>
        private void dgtc_comboLoadedEvent(object sender, RoutedEventArgs e)
        {
            ComboLoadedProcess(sender);
        }
        //Numeric Textbox For Datagrid
        private FDataGridDecimalTextColumn FDataGridDecimalTextColumn(TransColumnPropertiesData data)
        {
            // The header is the caption, or the column name when Caption is exactly empty. The
            // width is set only when positive, and focus loss in a cell goes to the shared focus
            // handler.
            FDataGridDecimalTextColumn dct = new FDataGridDecimalTextColumn(data);
            dct.Header = data.Caption == string.Empty ? data.ColumnName : data.Caption;
            if (data.Width > 0) dct.Width = data.Width;
            Binding binding = new Binding(data.ColumnName);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dct.Binding = binding;
            ApplyConverter(data, binding);
            dct.LostKeyboardFocusEvent += new FDataGridDecimalTextColumn.TextBoxKeyboardFocusChangedEventHandler(dgtc_LostKeyboardFocusEvent);
            return dct;
        }
        //Combo For Datagrid
        private FDataGridComboBoxColumn FDataGridComboBoxColumn(TransColumnPropertiesData data)
        {
            // The items are fetched once here and handed to the column, which is also why combos
            // of this column type are not reloaded when a cell loads.
            List<CommonMstData> mstList = new List<CommonMstData>();
            LandevelTransHelper _help = new LandevelTransHelper();
            mstList = _help.GetMastersByTypeIds(data);
            FDataGridComboBoxColumn dgc = new FDataGridComboBoxColumn(data, mstList);
            dgc.selectionChanged += new FDataGridComboBoxColumn.ComboSelectionChangedEvents(combo_SelectionChanged);
            return dgc;
        }
        /// <summary>
        /// Only Decimal, Amount, Rate and Qty values pass through a converter. Int and every other
        /// type are bound without one.
        /// </summary>
        private void ApplyConverter(TransColumnPropertiesData data, System.Windows.Data.Binding binding)
        {
            if (data.DataType.Equals("Decimal") || data.DataType.Equals("Amount"))
            {
                binding.Converter = new AmountConverter();
            }
            else if (data.DataType.Equals("Rate"))
            {
                binding.Converter = new RateConverter();
            }
            else if (data.DataType.Equals("Qty"))
            {
                binding.Converter = new QtyConverter();
            }
        }
        /// <summary>
        /// Forwards focus loss from text boxes, combos and date pickers with the control's Tag as
        /// the descriptor. A Tag that is not a descriptor arrives as null, and any other sender
        /// type is ignored.
        /// </summary>
        private void dgtc_LostKeyboardFocusEvent(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txt = sender as TextBox;
                if (txt != null)
                {
                    if (_interface != null) _interface.LostKeyboardFocus(txt, txt.Tag as TransColumnPropertiesData);
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.LostKeyboardFocus(txt, txt.Tag as TransColumnPropertiesData);
                    }
                }
            }
            else if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    if (_interface != null) _interface.LostKeyboardFocus(cb, cb.Tag as TransColumnPropertiesData);
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.LostKeyboardFocus(cb, cb.Tag as TransColumnPropertiesData);
                    }
                }
            }
            else if (sender is DatePicker)
            {
                DatePicker dp = sender as DatePicker;
                if (dp != null)
                {
                    if (_interface != null) _interface.LostKeyboardFocus(dp, dp.Tag as TransColumnPropertiesData);
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.LostKeyboardFocus(dp, dp.Tag as TransColumnPropertiesData);
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the combo's items before each callback runs. When both callbacks are set,
        /// LoadComboMstList runs twice, once before each. Nothing happens without a callback or
        /// without a descriptor in Tag.
        /// </summary>
        private void ComboLoadedProcess(object sender)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (_interface != null)
                {
                    TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                    if (columnData != null)
                    {
                        LoadComboMstList(cb, columnData);
                        _interface.ComboBoxLoadedProcess(sender, columnData);
                    }
                }
                if (_iTransConftrols != null)
                {
                    TransColumnPropertiesData columnData = cb.Tag as TransColumnPropertiesData;
                    if (columnData != null)
                    {
                        LoadComboMstList(cb, columnData);
                        _iTransConftrols.ComboBoxLoadedProcess(sender, columnData);
                    }
                }
            }
        }

        /// <summary>
        /// Skips the column named "Unit". Otherwise fetches the masters again and makes sure the
        /// row's current master is among the items. A matching Id replaces the row's value with the
        /// list's instance, so the selected item is the list entry. A missing one is appended.
        /// Example: a row holding Id 42 that is not in the fetched list gets 42 as the last item.
        /// ItemsSource is left unchanged when the fetch returns null.
        /// </summary>
        private void LoadComboMstList(ComboBox cb, TransColumnPropertiesData columnData)
        {
            if (!columnData.ColumnName.Equals("Unit"))
            {
                TransDynamicData rowData = cb.DataContext as TransDynamicData;
                LandevelTransHelper _trans = new LandevelTransHelper();
                List<CommonMstData> currentList = _trans.GetMastersByTypeIds(columnData);
                if (currentList != null)
                {
                    if (rowData != null)
                    {
                        CommonMstData Pdata = rowData.GetCommonMstDataResultOfMember(columnData.ColumnName);
                        if (Pdata.Id > 0)
                        {
                            List<CommonMstData> localList = currentList.Where(x => x.Id.Equals(Pdata.Id)).ToList();
                            if (localList != null && localList.Count > 0)
                            {
                                rowData.AssignKeyValue(columnData.ColumnName, localList[0]);
                            }
                            else
                            {
                                currentList.Add(Pdata);
                            }
                        }
                    }
                    cb.ItemsSource = currentList;
                }
            }
        }
        /// <summary>
        /// Shared by header combos and grid combo columns; forwards the combo and its Tag
        /// descriptor to each callback that is set.
        /// </summary>
        private void combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (_interface != null) _interface.ComboBoxSelectionChangedProcess(cb, cb.Tag as TransColumnPropertiesData);
                if (_iTransConftrols != null)
                {
                    _iTransConftrols.ComboBoxSelectionChangedProcess(cb, cb.Tag as TransColumnPropertiesData);
                }
            }
        }
        /// <summary>
        /// Every visible body column gets a footer column, but only Decimal, Int, Amount and Qty
        /// ones are bound and get 0m. Rate and other types leave their footer cell unbound.
        /// </summary>
        private void AddingFooterColumnsToDataGrid(TransColumnPropertiesData data, Dictionary<string, object> bodyfooterDict, TransEntryFooterDataGrid dgFooterBody)
        {
            FDataGridFooterColumn footerColumn = new FDataGridFooterColumn(data);
            if (data.DataType.Equals("Decimal") || data.DataType.Equals("Int") || data.DataType.Equals("Amount") || data.DataType.Equals("Qty"))
            {
                Binding bindingFooter = new Binding();
                bindingFooter.Path = new System.Windows.PropertyPath(data.ColumnName);
                if (!bodyfooterDict.ContainsKey(data.ColumnName))
                {
                    bodyfooterDict.Add(data.ColumnName, 0m);
                }
                bindingFooter.Mode = BindingMode.TwoWay;
                bindingFooter.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                ApplyConverter(data, bindingFooter);
                footerColumn.Binding = bindingFooter;
            }
            dgFooterBody.Columns.Add(footerColumn);
        }
        /// <summary>
        /// Creates one row of the element type of obj by calling that type's constructor with dict,
        /// and returns it in a new list. T must accept that type through a cast. A null obj gives
        /// an empty list. A missing constructor or a failed cast shows the exception message and
        /// also returns an empty list. Example: a List of TransDynamicData yields one
        /// TransDynamicData built from dict.
        /// </summary>
        public List<T> AddDefaultRowToBody<T>(Dictionary<string, object> dict, IEnumerable<object> obj)
        {
            List<T> li = new List<T>();
            T TransactionBodyDataGridRowData = default(T);
            try
            {
                Type type = GetElementTypeOfEnumerable(obj);
                if (type != null)
                {
                    TransactionBodyDataGridRowData = (T)Activator.CreateInstance(type, dict);
                    li.Add(TransactionBodyDataGridRowData);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return li;
        }
        /// <summary>
        /// Reads the element type from the runtime type's IEnumerable&lt;&gt; interface, so a list
        /// of a concrete type passed as IEnumerable&lt;object&gt; still yields that concrete type.
        /// Null gives null.
        /// </summary>
        private static Type GetElementTypeOfEnumerable(IEnumerable<object> o)
        {
            if (o == null)
                return null;
            Type[] paramTypes = o.GetType().GetInterfaces();
            return paramTypes.Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
        }
        //To Generate DataGrid
        public CustomGrid BodyDesignProcess(TransFeaturesData configData, CustomGrid mainGrid)
        {
            // Builds each body section as a scroll viewer around a two-row grid: the entry grid in
            // a star-sized row 0 and, if RequiredFooter is 1, the footer in an auto-sized row 1.
            // With more than one section each viewer goes into its own tab, and the tab control is
            // placed at row 2 of mainGrid. A single section's viewer is placed at row 2 directly,
            // below the header rows 0 and 1 set by GetHeaderDesignProcess.
            if (configData.TransBodyColsList != null && configData.TransBodyColsList.Count() > 0)
            {
                for (int i = 0; i < configData.TransBodyColsList.Count(); i++)
                {
                    TransBodyFeaturesData transBodyFeaturesData = configData.TransBodyColsList[i];
                    CustomScrollViewer customScrool = new CustomScrollViewer();
                    customScrool.Name = transBodyFeaturesData.address + "SV";
                    customScrool.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    customScrool.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    CustomGrid customGrid = new CustomGrid();
                    customGrid.RowDefinitions.Add(new RowDefinition());
                    customGrid.RowDefinitions.Add(new RowDefinition());
                    customGrid.RowDefinitions[0].Height = new GridLength(50.0, GridUnitType.Star);
                    customGrid.RowDefinitions[1].Height = new GridLength(100.0, GridUnitType.Auto);
                    transBodyFeaturesData.dgBody = GetEntryBodyDataGrid(transBodyFeaturesData);
                    // GetEntryBodyDataGrid has already set the grid's Tag to this section, which
                    // the row edit handler depends on.
                    transBodyFeaturesData.dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
                    transBodyFeaturesData.dgBody.SetValue(Grid.RowProperty, 0);
                    // DontRequiredDefaultRow 0 means the grid starts with one empty row built from
                    // the body dictionary filled just above.
                    if (transBodyFeaturesData.DontRequiredDefaultRow == 0)
                    {
                        TransDynamicData td = new TransDynamicData(transBodyFeaturesData.dgBody._bodyDict);
                        transBodyFeaturesData.dgBody._bodyDataSource.Add(td);
                    }
                    transBodyFeaturesData.dgBody.ItemsSource = transBodyFeaturesData.dgBody._bodyDataSource;
                    customGrid.Children.Add(transBodyFeaturesData.dgBody);
                    if (transBodyFeaturesData.RequiredFooter == 1)
                    {
                        transBodyFeaturesData.dgFooter = GetEntryFooterDataGrid(transBodyFeaturesData, transBodyFeaturesData.dgFooter);
                        transBodyFeaturesData.dgFooter.SetValue(Grid.RowProperty, 1);
                        transBodyFeaturesData.dgFooter.ItemsSource = transBodyFeaturesData.dgFooter._footerDataSource;
                        customGrid.Children.Add(transBodyFeaturesData.dgFooter);
                    }
                    customScrool.Content = customGrid;
                    // A count above 1 decides tabs or a direct child. The same test after the loop
                    // adds the tab control once.
                    if (configData.TransBodyColsList.Count > 1)
                    {
                        transBodyFeaturesData.tabItem.Name = transBodyFeaturesData.address + "Tab";
                        transBodyFeaturesData.tabItem.Content = customScrool;
                        transBodyFeaturesData.tabItem.Header = transBodyFeaturesData.TabName;
                        configData.tabControl.Items.Add(transBodyFeaturesData.tabItem);
                    }
                    else
                    {
                        customScrool.SetValue(Grid.RowProperty, 2);
                        mainGrid.Children.Add(customScrool);
                    }
                }
                if (configData.TransBodyColsList.Count > 1)
                {
                    configData.tabControl.SetValue(Grid.RowProperty, 2);
                    mainGrid.Children.Add(configData.tabControl);
                }
            }
            return mainGrid;
        }
        /// <summary>
        /// Tag is cast directly, so any grid raising this event must carry a TransBodyFeaturesData
        /// in Tag, as GetEntryBodyDataGrid sets it.
        /// </summary>
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            TransEntryDataGrid dg = sender as TransEntryDataGrid;
            if (dg != null)
            {
                if (dg.Tag != null)
                {
                    if (_interface != null)
                    {
                        _interface.DataGridRowEditEnding(dg, e, (TransBodyFeaturesData)dg.Tag);
                    }
                    if (_iTransConftrols != null)
                    {
                        _iTransConftrols.DataGridRowEditEnding(dg, e, (TransBodyFeaturesData)dg.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new empty row only when the column list is not empty and TransBasicValidations
        /// accepts the current rows.
        /// </summary>
        public void RowEditEndingProcess(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            if (bfd.bodyColsList != null && bfd.bodyColsList.Count() > 0)
            {
                TransBasicValidations _body = new TransBasicValidations();
                if (_body.BodyFieldsValidation(bfd.bodyColsList, bfd.dgBody._bodyDataSource))
                {
                    AddNewRowToBody(dg, e, bfd);
                }
            }
        }
        /// <summary>
        /// The new row is built from the section's body dictionary, so it starts with the default
        /// values. With DontRequiredDefaultRow set to 1 no row is added, but footer totals and
        /// focus are still updated. When e is null, focus is not moved.
        /// </summary>
        public void AddNewRowToBody(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            TransDynamicData td = new TransDynamicData(bfd.dgBody._bodyDict);
            if (bfd.DontRequiredDefaultRow == 0) bfd.dgBody._bodyDataSource.Add(td);
            if (bfd.RequiredFooter == 1) UpdateSummaryData(bfd);
            if (e != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
        }
        public TransDynamicData GetHeaderDesignProcess(TransFeaturesData configData, CustomGrid mainGrid,
            TransDynamicData headerData)
        {
            // Lays out the header. The section with address "H0" becomes a wrap panel at row 0 of
            // mainGrid, and all other addresses go through GetHeaderDesignByColumnsList into a
            // grid at row 1. With no header sections, the headerData passed in is returned
            // unchanged.
            CustomGrid headerGrid = new CustomGrid();
            Dictionary<string, object> headerDict = new Dictionary<string, object>();
            if (configData.TransHeaderColsList != null && configData.TransHeaderColsList.Count() > 0)
            {
                TransHeaderFeaturesData transHeaderFeaturesData = GetTransHeaderFeaturesData("H0", configData);

                WrapPanel headerWP = HeaderVocherDisplayPartDesign(transHeaderFeaturesData.headerColsList, headerDict);
                // Keyboard navigation mode None keeps the Tab key from moving inside this panel's
                // controls.
                KeyboardNavigation.SetTabNavigation(headerWP, KeyboardNavigationMode.None);
                headerWP.SetValue(Grid.RowProperty, 0);
                mainGrid.Children.Add(headerWP);
                headerGrid = GetHeaderDesignByColumnsList(configData, headerDict, headerGrid);
                headerGrid.SetValue(Grid.RowProperty, 1);
                mainGrid.Children.Add(headerGrid);
                // Both parts share headerDict. It is wrapped into the returned TransDynamicData
                // only after every control has added its default, and then becomes the DataContext
                // that all header binding paths refer to.
                headerData = new TransDynamicData(headerDict);
                headerGrid.DataContext = headerData;
                headerWP.DataContext = headerData;
            }
            return headerData;
        }
        public CustomGrid GetHeaderDesignByColumnsList(TransFeaturesData configData, Dictionary<string, object> headerDict, CustomGrid headerGrid)
        {
            //Grouping by Address
            var v = configData.TransHeaderColsList.Select(y => y.address).Distinct().ToList();
            // Groups are the distinct addresses sorted as strings, so "H10" sorts before "H2".
            // "H0" is skipped because GetHeaderDesignProcess places it separately.
            v = v.OrderBy(x => x).ToList();
            //Grouping All Headers
            if (v != null && v.Count() > 0)
            {
                CustomGrid mainPanel = new CustomGrid();
                mainPanel.RowDefinitions.Add(new RowDefinition());
                mainPanel.RowDefinitions.Add(new RowDefinition());
                // Row 0 sizes to its content, and row 1 takes the remaining height by star.
                mainPanel.CustomRowDefinitions[0].Height = new GridLength(80.0, GridUnitType.Auto);
                mainPanel.CustomRowDefinitions[1].Height = new GridLength(20.0, GridUnitType.Star);
                CustomGrid panelFirstRow = new CustomGrid();
                panelFirstRow.SetValue(Grid.RowProperty, 0);
                CustomGrid panelSecondRow = new CustomGrid();
                panelSecondRow.SetValue(Grid.RowProperty, 1);
                int copyIndex = 0, copyIndexWithoutColDef = 0;
                for (int k = 0; k < v.Count(); k++)
                {
                    if (!v[k].Equals("H0"))
                    {
                        TransHeaderFeaturesData transHeaderFeaturesData = GetTransHeaderFeaturesData(v[k], configData);
                        CustomGroupBox groupBox = GetHeaderDesign(transHeaderFeaturesData, headerDict);
                        // A group with ColumnDefinitions 1 takes the next column of the first row.
                        // Otherwise a group with RowDefinitions 1 takes the next row of the second
                        // row, and any other group also goes to the first row. Example: H1
                        // (columns), H2 (rows) and H3 (neither) get column 0, row 0 and column 1.
                        if (transHeaderFeaturesData.ColumnDefinitions.Equals(1))
                        {
                            panelFirstRow.CustomColumnDefinitions.Add(new ColumnDefinition());
                            // The group's GridLength becomes its star weight: weights 2 and 1 give
                            // the first group two thirds of the width.
                            panelFirstRow.CustomColumnDefinitions[copyIndex].Width = new GridLength(transHeaderFeaturesData.GridLength, GridUnitType.Star);
                            groupBox.SetValue(Grid.ColumnProperty, copyIndex);
                            panelFirstRow.Children.Add(groupBox);
                            copyIndex++;
                        }
                        else if (transHeaderFeaturesData.RowDefinitions.Equals(1))
                        {
                            panelSecondRow.CustomRowDefinitions.Add(new RowDefinition());
                            panelSecondRow.CustomRowDefinitions[copyIndexWithoutColDef].Height = new GridLength(transHeaderFeaturesData.GridLength, GridUnitType.Star);
                            groupBox.SetValue(Grid.RowProperty, copyIndexWithoutColDef);
                            panelSecondRow.Children.Add(groupBox);
                            copyIndexWithoutColDef++;
                        }
                        else
                        {
                            panelFirstRow.CustomColumnDefinitions.Add(new ColumnDefinition());
                            panelFirstRow.CustomColumnDefinitions[copyIndex].Width = new GridLength(transHeaderFeaturesData.GridLength, GridUnitType.Star);
                            groupBox.SetValue(Grid.ColumnProperty, copyIndex);
                            panelFirstRow.Children.Add(groupBox);
                            copyIndex++;
                        }
                    }
                }
                mainPanel.Children.Add(panelFirstRow);
                mainPanel.Children.Add(panelSecondRow);
                headerGrid.Children.Add(mainPanel);
            }
            return headerGrid;
        }
        //get THFD by this address
        public TransHeaderFeaturesData GetTransHeaderFeaturesData(string address, TransFeaturesData configData)
        {
            // Returns the first section with this address, or a new TransHeaderFeaturesData(0)
            // instead of null when none matches.
            List<TransHeaderFeaturesData> localList = configData.TransHeaderColsList.Where(x => x.address.Equals(address)).ToList();
            if (localList != null && localList.Count > 0)
            {
                return localList[0];
            }
            return new TransHeaderFeaturesData(0);
        }
        //Get BFD by this address
        public TransBodyFeaturesData GetTransBodyFeaturesData(string address, TransFeaturesData configData)
        {
            // Same lookup for body sections, with a new TransBodyFeaturesData(0) when none
            // matches.
            List<TransBodyFeaturesData> localList = configData.TransBodyColsList.Where(x => x.address.Equals(address)).ToList();
            if (localList != null && localList.Count > 0)
            {
                return localList[0];
            }
            return new TransBodyFeaturesData(0);
        }
        public void UpdateSummaryData(TransBodyFeaturesData bfd)
        {
            // Recalculates footer totals. For each numeric body column whose key is in the footer
            // data, the footer value becomes the sum over all body rows; rows with Amount 10.5 and
            // 4.5 give a footer Amount of 15.0. Rate is included, but it is summed only if the
            // footer data already has its key, which the footer builder adds only for hidden
            // columns.
            List<TransColumnPropertiesData> footerColumns = bfd.bodyColsList.Where(x => x.DataType.Equals("Decimal") || x.DataType.Equals("Amount")
             || x.DataType.Equals("Int")  ||x.DataType.Equals("Qty") || x.DataType.Equals("Rate")).ToList();
            if (footerColumns != null && footerColumns.Count() > 0)
            {
                for (int i = 0; i < footerColumns.Count(); i++)
                {
                    if (bfd.dgFooter._footerData._MyDict.ContainsKey(footerColumns[i].ColumnName))
                    {
                        bfd.dgFooter._footerData.AssignKeyValue(footerColumns[i].ColumnName, bfd.dgBody._bodyDataSource.Sum(x => Convert.ToDecimal(x.GetDecimalResultOfMember(footerColumns[i].ColumnName))));
                    }
                }
            }
        }
        //For header Clear After saving
        public void HeaderClearProcess(TransFeaturesData configData, TransDynamicData headerData)
        {
            // Resets every header section's values to their presets, then runs the column
            // functions of FunctionCalculationForAllCols over all header columns on the reset
            // data.
            for (int k = 0; k < configData.TransHeaderColsList.Count(); k++)
            {
                ClearHeaderValues(configData.TransHeaderColsList[k].headerColsList, headerData);
            }
            TransactionFunctionalityHelper _tran = new TransactionFunctionalityHelper();
            _tran.FunctionCalculationForAllCols(GetHeaderColumnsList(configData), headerData);
        }
        /// <summary>
        /// Unlike the build step, which adds only missing keys, this overwrites values through
        /// AssignKeyValue, using presets per type as the builders do.
        /// </summary>
        private void ClearHeaderValues(List<TransColumnPropertiesData> headerColumnsList, TransDynamicData headerData)
        {
            for (int i = 0; i < headerColumnsList.Count(); i++)
            {
                switch (headerColumnsList[i].DataType)
                {
                    case "String":
                        if (headerColumnsList[i].CommonMst != null && !string.IsNullOrEmpty(headerColumnsList[i].CommonMst.Name))
                        {
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, headerColumnsList[i].CommonMst.Name);
                        }
                        else
                        {
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, string.Empty);
                        }
                        break;
                    case "ComboString":
                        // A preset master with Id above 0 is restored. Otherwise an empty master
                        // is stored.
                        if (headerColumnsList[i].CommonMst.Id > 0) headerData.AssignKeyValue(headerColumnsList[i].ColumnName, headerColumnsList[i].CommonMst);
                        else headerData.AssignKeyValue(headerColumnsList[i].ColumnName, new CommonMstData());
                        break;
                    case "Combo":
                    case "CustomCombo":
                        // A preset master is restored through FillingOfHeaderCombo, which also
                        // receives the built control from Element. Without a preset the slot
                        // becomes null, not an empty master as on first build.
                        if (headerColumnsList[i].CommonMst.Id > 0)
                        {
                            OtherFunHelper _other = new OtherFunHelper();
                            _other.FillingOfHeaderCombo(headerColumnsList[i].Element, headerData, headerColumnsList[i].CommonMst, headerColumnsList[i].ColumnName, headerColumnsList[i].MstTypeGroup.Id);
                        }
                        else
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, null);
                        break;
                    case "CheckBox":
                        // The ?. check lets a missing preset count as unchecked.
                        if ("1".Equals(headerColumnsList[i].CommonMst?.Name))
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, true);
                        else
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, false);
                        break;
                    case "Date":
                        if (headerData._MyDict.ContainsKey(headerColumnsList[i].ColumnName))
                        {
                            if (LoginUserSession._approval == 1)
                            {

                            }
                            else
                            {
                                headerData.AssignKeyValue(headerColumnsList[i].ColumnName, DateTime.Now);
                            }
                        }
                        break;
                    case "Qty":
                    case "Amount":
                    case "Rate":
                    case "Decimal":
                    case "Int":
                        // Int columns are reset to a decimal here: a preset of "5" gives 5m, and
                        // unparsable text gives 0m.
                        if (!string.IsNullOrEmpty(headerColumnsList[i].CommonMst.Name))
                        {
                            decimal val = 0m;
                            decimal.TryParse(headerColumnsList[i].CommonMst.Name, out val);
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, val);
                        }
                        else
                        {
                            headerData.AssignKeyValue(headerColumnsList[i].ColumnName, 0.0m);
                        }
                        break;
                    // Label, Button and other types are reset to an empty string.
                    default:
                        headerData.AssignKeyValue(headerColumnsList[i].ColumnName, string.Empty);
                        break;
                }
            }
        }
        //For body Clear After saving
        public void BodyClearProcess(TransFeaturesData configData)
        {
            // Each section gets a new row collection rather than removing rows one by one. The
            // grid's ItemsSource must be assigned again because it still points to the old
            // collection. Footer totals are recalculated from the new rows, and focus goes to the
            // first section's grid only.
            for (int i = 0; i < configData.TransBodyColsList.Count(); i++)
            {
                configData.TransBodyColsList[i].dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>();
                if (configData.TransBodyColsList[i].DontRequiredDefaultRow == 0) configData.TransBodyColsList[i].dgBody._bodyDataSource.Add(new TransDynamicData(configData.TransBodyColsList[i].dgBody._bodyDict));
                configData.TransBodyColsList[i].dgBody.ItemsSource = configData.TransBodyColsList[i].dgBody._bodyDataSource;
                if (configData.TransBodyColsList[i].RequiredFooter == 1) UpdateSummaryData(configData.TransBodyColsList[i]);
                if (i == 0)
                {
                    FControlsFocusHelper _help = new FControlsFocusHelper();
                    _help.GotFocusToBodyDataGrid(configData.TransBodyColsList[i].dgBody);
                }
            }
        }
        public TransDynamicData RowDeleteProcess(CustomMenuItem mi, TransFeaturesData configData)
        {
            // Finds the section by the menu item's address and acts only when the grid has a
            // current cell.
            TransBodyFeaturesData bfd = GetTransBodyFeaturesData(mi.address, configData);
            if (bfd.dgBody != null && bfd.dgBody.CurrentCell != null)
            {
                bool flag = false;
                // Deletion is offered when the section has no default row or more than one row
                // remains, so the last row of a section that keeps a default row is never removed.
                if (bfd.DontRequiredDefaultRow == 1) flag = true; else if (bfd.dgBody._bodyDataSource.Count > 1) flag = true;
                if (flag)
                {
                    TransDynamicData TransactionBodyDataGridRowData = bfd.dgBody.CurrentCell.Item as TransDynamicData;
                    CustomMessageBox msg = new CustomMessageBox(MessageType.Ask, "Are you sure, want to delete the Row?", "Yes", "No");
                    msg.ShowDialog();
                    if (msg.OKClicked)
                    {
                        int indx = bfd.dgBody._bodyDataSource.IndexOf(TransactionBodyDataGridRowData);
                        // The DataTable row at the same index is removed first, and only when that
                        // index exists in it, before the item leaves the collection.
                        if (indx >= 0 && bfd.dgBody.dt != null && bfd.dgBody.dt.Rows.Count > 0 && bfd.dgBody.dt.Rows.Count > indx) bfd.dgBody.dt.Rows.Remove(bfd.dgBody.dt.Rows[indx]);
                        bfd.dgBody._bodyDataSource.Remove(TransactionBodyDataGridRowData);
                        // Row headers are renumbered for the new count before totals are
                        // recalculated.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(bfd.dgBody, bfd.dgBody._bodyDataSource.Count);
                        if (bfd.RequiredFooter == 1) UpdateSummaryData(bfd);
                        CustomMessageBox msgOk = new CustomMessageBox(MessageType.Ask, "Row deleted successfully.");
                        msgOk.ShowDialog();
                        bfd.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                        bfd.dgBody.UpdateSummaryData(bfd);
                    }
                    // The row under the current cell is returned whether or not the user
                    // confirmed. When no deletion was offered, an empty TransDynamicData comes
                    // back.
                    return TransactionBodyDataGridRowData;
                }
            }
            return new TransDynamicData(new Dictionary<string, object>());
        }

        //Given Control Data Context as TransactionBodyDataGridRowData
        public TransDynamicData GetRowDataByControls(object sender)
        {
            // Returns the row behind a control inside a grid cell through its DataContext. Other
            // control types, or a DataContext that is not TransDynamicData, give null.
            TransDynamicData TransactionBodyDataGridRowData = null;
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null && cb.DataContext != null)
                {
                    TransactionBodyDataGridRowData = cb.DataContext as TransDynamicData;
                }
            }
            else if (sender is TextBox)
            {
                TextBox txt = sender as TextBox;
                if (txt != null && txt.DataContext != null)
                {
                    TransactionBodyDataGridRowData = txt.DataContext as TransDynamicData;
                }
            }
            else if (sender is Button)
            {
                Button btn = sender as Button;
                if (btn != null && btn.DataContext != null)
                {
                    TransactionBodyDataGridRowData = btn.DataContext as TransDynamicData;
                }
            }
            else if (sender is CheckBox)
            {
                CheckBox cb = sender as CheckBox;
                if (cb != null && cb.DataContext != null)
                {
                    TransactionBodyDataGridRowData = cb.DataContext as TransDynamicData;
                }
            }
            return TransactionBodyDataGridRowData;
        }
        //To Get All columns of Header Design
        public TransColumnPropertiesData[] GetHeaderColumnsList(TransFeaturesData configData)
        {
            // Flattens all header sections into one array, in section order and then column order.
            return configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray();
        }
        //To Get Perticular control by columns List
        public object GetControlByColumnName(TransColumnPropertiesData[] colsList, string columnName)
        {
            // Returns the Element of the first descriptor with this exact column name, or null
            // when colsList is null or nothing matches.
            return colsList?.Where(y => y.ColumnName.Equals(columnName)).ToArray()?.FirstOrDefault()?.Element;
        }
        //To Get Perticuler Column properties data by columns List
        public TransColumnPropertiesData GetColumnPropertiesDataByColumnName(TransColumnPropertiesData[] colsList, string columnName)
        {
            // Returns the descriptor itself, with the same null rules.
            return colsList?.Where(y => y.ColumnName.Equals(columnName)).ToArray()?.FirstOrDefault();
        }
        /// <summary>
        /// Returns every entry of a list stored under the given member, or an empty array when the
        /// member is absent or holds another type. Grid combo-checkbox columns store such a list
        /// under the column name plus "ComboCheckBoxList".
        /// </summary>
        public ReportSelectionCommonMstData[] GetComboCheckBoxList(string columnName, TransDynamicData rowData)
        {
            if (rowData.GetObjectResultOfMember(columnName) != null && rowData.GetObjectResultOfMember(columnName) is List<ReportSelectionCommonMstData>)
            {
                return (rowData.GetObjectResultOfMember(columnName) as List<ReportSelectionCommonMstData>).ToArray();
            }
            return new ReportSelectionCommonMstData[0];
        }
        /// <summary>
        /// Same lookup, keeping only entries whose Selected flag is true. An empty list also gives
        /// an empty array.
        /// </summary>
        public ReportSelectionCommonMstData[] GetSelectedComboCheckBoxList(string columnName, TransDynamicData rowData)
        {
            if (rowData.GetObjectResultOfMember(columnName) != null && rowData.GetObjectResultOfMember(columnName) is List<ReportSelectionCommonMstData>)
            {
                List<ReportSelectionCommonMstData> locaList = rowData.GetObjectResultOfMember(columnName) as List<ReportSelectionCommonMstData>;
                if (locaList != null && locaList.Count() > 0)
                {
                    return locaList.Where(x => x.Selected).ToArray();
                }
            }
            return new ReportSelectionCommonMstData[0];
        }
        /// <summary>
        /// Copies values from myDict into the header data only for keys the header already has;
        /// other keys are ignored. Example: with keys A and Z where the header knows only A, just A
        /// is copied.
        /// </summary>
        public void CarryForwardButtonHeadersFeilds(TransDynamicData headerData, Dictionary<string, object> myDict)
        {
            for (int i = 0; i < myDict.Count(); i++)
            {
                KeyValuePair<string, object> kvpOne = myDict.ElementAt(i);
                if (headerData._MyDict.ContainsKey(kvpOne.Key))
                {
                    headerData.AssignKeyValue(kvpOne.Key, kvpOne.Value);
                }
            }
        }
    }
}
