/*
 * Presents a dialog for editing a printable grid's body settings: fonts, sizes, sub-totals grouped
 * by chosen key columns, and page totals. The constructor hosts the control in a
 * PrintingCustomWindow and fills the font combos. It copies each setting from the grid's
 * _propertiesData into a fresh PrintableBodyPropertiesData, then builds three checkbox sets: value
 * columns in a list box, and key and page-total columns in combo boxes. Checkbox events keep each
 * selection as text: keys and page totals as comma-separated names in _data, and values as
 * bracketed names joined by '#' in txtValues. Option checkboxes enable, disable or clear dependent
 * options, and Ok closes the window only when no column is both a key and a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ValdaVio.Helper;

namespace IxneTor
{
    /// <summary>
    /// Interaction logic for BodyPropertiesWindowsUC.xaml
    /// </summary>
    public partial class BodyPropertiesWindowsUC : UserControl
    {
        /// <summary>
        /// Settings being edited; a separate object filled from the grid's _propertiesData, so this
        /// control never writes to the grid's own object.
        /// </summary>
        public PrintableBodyPropertiesData _data;
        /// <summary>
        /// Reassigned for each value column built, so after construction it refers to the last
        /// checkbox added to valuesList.
        /// </summary>
        public CheckBox chbx;
        /// <summary>
        /// Key column names in the order their boxes were checked; the source of the comma text
        /// stored in _data.Key.
        /// </summary>
        List<string> listofSelectedKeys = new List<string>();
        /// <summary>
        /// Page-total column names in check order; the source of the comma text stored in
        /// _data.PageTotalValues.
        /// </summary>
        List<string> listofSelectedPageTotals = new List<string>();
        /// <summary>
        /// Set to true in this code only when Ok passes the key/value overlap check; otherwise it
        /// stays false.
        /// </summary>
        public bool OkClicked { get; private set; }
        List<string> _allColumnsList = new List<string>();
        public PrintingCustomWindow cwin;
        /// <summary>
        /// Order matters here: valuesList must be filled before SetSubTotals ticks its boxes, and
        /// the key and page-total combos are built last, after _data.Key and _data.PageTotalValues
        /// hold the stored text they read.
        /// </summary>
        public BodyPropertiesWindowsUC(List<string> numericColList,List<string> allColumnsList, PrintableDataGrid pdg)
        {
            InitializeComponent();
            _data = new PrintableBodyPropertiesData();
            // Hosts this control in a window with Ok and Cancel buttons; only Ok gets a handler in
            // this code.
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Body Properties", true);
            cwin.Height = 665; cwin.Width = 750;
            cwin.btnOk.Click += new System.Windows.RoutedEventHandler(btnOk_Click);
            wpFonts.DataContext = _data;
            _allColumnsList = allColumnsList;
            // The value checkboxes are built from every column in allColumnsList, not from
            // numericColList.
            GetNumericValuesList(_allColumnsList);
            CommonPrintPropertiesLists ptud = new CommonPrintPropertiesLists();
            comboFontSize.ItemsSource = ptud.GetFontSizeList();
            comboFontType.ItemsSource = ptud.GetFontTypeList();
            comboFontStyle.ItemsSource = ptud.GetFontStyleList();
            comboSubtotalsFontSize.ItemsSource = ptud.GetFontSizeList();
            comboSubtotalsFontType.ItemsSource = ptud.GetFontTypeList();
            comboSubtotalsFontStyle.ItemsSource = ptud.GetFontStyleList();
            comboPagetotalsFontSize.ItemsSource = ptud.GetFontSizeList();
            comboPagetotalsFontType.ItemsSource = ptud.GetFontTypeList();
            comboPagetotalsFontStyle.ItemsSource = ptud.GetFontStyleList();
            // Settings are copied one at a time into the new _data, so edits made in the dialog
            // change this copy rather than pdg._propertiesData.
            _data.BodyName = pdg._propertiesData.BodyName;
            _data.FontSize = pdg._propertiesData.FontSize;
            _data.FontType = pdg._propertiesData.FontType;
            _data.FontStyle = pdg._propertiesData.FontStyle;
            _data.RequiredBandColumns = pdg._propertiesData.RequiredBandColumns;
            _data.RowMargin = pdg._propertiesData.RowMargin;
            _data.PrintPageTotals = pdg._propertiesData.PrintPageTotals;
            _data.BroughtForward = pdg._propertiesData.BroughtForward;
            _data.BroughtForwardText = pdg._propertiesData.BroughtForwardText;
            _data.CarriedOver = pdg._propertiesData.CarriedOver;
            _data.PageTotalValues = pdg._propertiesData.PageTotalValues;
            _data.PageTotalsFontSize = pdg._propertiesData.PageTotalsFontSize;
            _data.PageTotalsFontType = pdg._propertiesData.PageTotalsFontType;
            _data.PageTotalsFontStyle = pdg._propertiesData.PageTotalsFontStyle;
            _data.Height = pdg._propertiesData.Height;
            _data.ColumnHeaderHeight = pdg._propertiesData.ColumnHeaderHeight;
            _data.Position = pdg._propertiesData.Position;
            _data.RowHeight = pdg._propertiesData.RowHeight;
            _data.GroupSimilarProducts = pdg._propertiesData.GroupSimilarProducts;
            _data.RequiredGroupTitles = pdg._propertiesData.RequiredGroupTitles;
            _data.DoNotPrintBodyHeader = pdg._propertiesData.DoNotPrintBodyHeader;
            _data.ProductTypeWisePrinting = pdg._propertiesData.ProductTypeWisePrinting;
            _data.DoNotPrintHeaderBorderLines = pdg._propertiesData.DoNotPrintHeaderBorderLines;
            _data.DoNotPrintBodyBorderLines = pdg._propertiesData.DoNotPrintBodyBorderLines;
            _data.PrintBorderLinesForEveryRow = pdg._propertiesData.PrintBorderLinesForEveryRow;
            _data.GroupWiseSubTotals = pdg._propertiesData.GroupWiseSubTotals;
            _data.SubTotal = pdg._propertiesData.SubTotal;
            _data.MultiplePrinters = pdg._propertiesData.MultiplePrinters;
            _data.PrintOnlySubTotals = pdg._propertiesData.PrintOnlySubTotals;
            _data.ProductVariantWisePrinting = pdg._propertiesData.ProductVariantWisePrinting;
            // Copies the sub-total settings and ticks the stored value columns; it returns the
            // same object it was given.
            _data = SetSubTotals(_data, pdg);
            GotFocusForTextFields();
            SetComboKeyItemsSource();
            SetComboPageTotalValuesItemSource(numericColList);
        }

        /// <summary>
        /// Select-all on focus lets typing replace the old number instead of being inserted into
        /// it.
        /// </summary>
        private void GotFocusForTextFields()
        {
            txtHeight.GotFocus += new System.Windows.RoutedEventHandler(txtHeight_GotFocus);
            txtTop.GotFocus += new System.Windows.RoutedEventHandler(txtTop_GotFocus);
            txtLeft.GotFocus += new System.Windows.RoutedEventHandler(txtLeft_GotFocus);
            txtColumnHeaderHeight.GotFocus += new System.Windows.RoutedEventHandler(txtColumnHeaderHeight_GotFocus);
            txtRowHeight.GotFocus += new System.Windows.RoutedEventHandler(txtRowHeight_GotFocus);
        }

        private void txtRowHeight_GotFocus(object sender, RoutedEventArgs e)
        {
            txtRowHeight.SelectAll();
        }

        private void txtColumnHeaderHeight_GotFocus(object sender, RoutedEventArgs e)
        {
            txtColumnHeaderHeight.SelectAll();
        }

        private void txtLeft_GotFocus(object sender, RoutedEventArgs e)
        {
            txtLeft.SelectAll();
        }

        private void txtTop_GotFocus(object sender, RoutedEventArgs e)
        {
            txtTop.SelectAll();
        }

        private void txtHeight_GotFocus(object sender, RoutedEventArgs e)
        {
            txtHeight.SelectAll();
        }

        private void SetComboKeyItemsSource()
        {
            // Key is stored as comma-separated column names, for example "Item,Batch".
            string[] checkedDelList = _data.Key.Split(',');
            keycblist = new List<CheckBox>();
            foreach (string col in _allColumnsList)
            {
                CheckBox cb = new CheckBox();
                // Handlers are attached before IsChecked is set, so ticking a stored key fires
                // cb_Checked, which seeds listofSelectedKeys and rewrites _data.Key in column-list
                // order. Stored "B,A" with columns A,B becomes "A,B". If no column matches, no
                // handler fires and _data.Key keeps its stored text.
                cb.Checked += cb_Checked;
                cb.Unchecked += cb_Unchecked;
                cb.MouseLeave += cb_MouseLeave;
                cb.MouseEnter += cb_MouseEnter;
                cb.Content = col;
                if (checkedDelList != null && checkedDelList.Count() > 0)
                {
                    // A case-sensitive exact match against each stored name decides the initial
                    // tick.
                    List<string> storedValues = checkedDelList.Where(x => x.Equals(col)).ToList();
                    if (storedValues != null && storedValues.Count > 0)
                    {
                        cb.IsChecked = true;
                    }
                }
                keycblist.Add(cb);
            }
            comboKey.ItemsSource = keycblist;
        }
        List<CheckBox> keycblist;
        /// <summary>
        /// Hover highlight: the blue background appears only for a checked box, and yellow text
        /// appears for any box.
        /// </summary>
        private void cb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb.IsChecked == true)
            {
                cb.Background = Brushes.LightSkyBlue;
            }
            cb.Foreground = Brushes.Yellow;
        }

        /// <summary>
        /// Resets both colours whatever the state, so a checked box loses its blue background once
        /// the pointer leaves.
        /// </summary>
        private void cb_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            cb.Background = Brushes.White;
            cb.Foreground = Brushes.Black;
        }

        private void cb_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb.IsChecked == false)
            {
                cb.Background = Brushes.White;
            }
            if (cb is CheckBox)
            {
                string colname = cb.Content.ToString();

                // Remove drops the first matching name; the comma text is rebuilt from the names
                // left and pushed to both _data.Key and the combo's displayed text.
                listofSelectedKeys.Remove(colname);
                string selectedDels = SelectedKeysAddtoList();
                _data.Key = selectedDels;
                comboKey.Text = selectedDels;
            }
        }

        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb is CheckBox && cb.IsChecked == true)
            {
                cb.Background = Brushes.LightSkyBlue;
            }
            if (cb is CheckBox)
            {
                string colname = cb.Content.ToString();

                // Checked fires only on a change to true, so each tick adds the name once; the
                // rebuilt text keeps the tick order.
                listofSelectedKeys.Add(colname);
                string selectedDels = SelectedKeysAddtoList();
                _data.Key = selectedDels;
                comboKey.Text = selectedDels;
            }
        }

        /// <summary>
        /// Returns the selected keys as a single comma-separated text
        /// </summary>
        /// <returns></returns>
        public string SelectedKeysAddtoList()
        {
            // Joins in list order: ["A","B","C"] gives "A,B,C", one name gives just that name, and
            // an empty list gives string.Empty.
            string selectedKeysAsText = string.Empty;
            if (listofSelectedKeys.Count > 0)
            {
                int i = 0;
                foreach (string colname in listofSelectedKeys)
                {
                    i++;
                    if (i == 1)
                    {
                        selectedKeysAsText = colname;
                    }
                    else
                        selectedKeysAsText = selectedKeysAsText + "," + colname;
                }
            }
            return selectedKeysAsText;
        }

        public string SelectedPageTotalsAddtoList()
        {
            // Same joining as SelectedKeysAddtoList, applied to the page-total selection.
            string selectedAsText = string.Empty;
            if (listofSelectedPageTotals.Count > 0)
            {
                int i = 0;
                foreach (string colname in listofSelectedPageTotals)
                {
                    i++;
                    if (i == 1)
                    {
                        selectedAsText = colname;
                    }
                    else
                        selectedAsText = selectedAsText + "," + colname;
                }
            }
            return selectedAsText;
        }


        private void comboKey_LostFocus(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Builds one checkbox per numeric column for the page-total combo, pre-ticking names found
        /// in _data.PageTotalValues.
        /// </summary>
        private void SetComboPageTotalValuesItemSource(List<string> numericColList)
        {
            string[] checkedtoShow = _data.PageTotalValues.Split(',');
            List<CheckBox> showcblist = new List<CheckBox>();
            foreach (string col in numericColList)
            {
                CheckBox cb = new CheckBox();
                // As with the key combo, the handlers are attached first, so each pre-ticked box
                // rewrites _data.PageTotalValues from listofSelectedPageTotals in column order.
                cb.Checked += pageTotalscb_Checked;
                cb.Unchecked += pageTotalscb_Unchecked;
                cb.MouseLeave += pageTotalscb_MouseLeave;
                cb.MouseEnter += pageTotalscb_MouseEnter;
                cb.Content = col;
                if (checkedtoShow != null && checkedtoShow.Count() > 0)
                {
                    List<string> storedValues = checkedtoShow.Where(x => x.Equals(col)).ToList();
                    if (storedValues != null && storedValues.Count > 0)
                    {
                        cb.IsChecked = true;
                    }
                }
                showcblist.Add(cb);
            }
            comboPageTotalValues.ItemsSource = showcblist;
        }
        private void pageTotalscb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb.IsChecked == true)
            {
                cb.Background = Brushes.LightSkyBlue;
            }
            cb.Foreground = Brushes.Yellow;
        }

        private void pageTotalscb_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            cb.Background = Brushes.White;
            cb.Foreground = Brushes.Black;
        }

        private void pageTotalscb_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb.IsChecked == false)
            {
                cb.Background = Brushes.White;
            }
            if (cb is CheckBox)
            {
                string colname = cb.Content.ToString();

                // Removing the name and rebuilding keeps _data.PageTotalValues and the combo text
                // equal to the remaining ticked columns.
                listofSelectedPageTotals.Remove(colname);
                string selectedDels = SelectedPageTotalsAddtoList();
                _data.PageTotalValues = selectedDels;
                comboPageTotalValues.Text = selectedDels;
            }
        }

        private void pageTotalscb_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb is CheckBox && cb.IsChecked == true)
            {
                cb.Background = Brushes.LightSkyBlue;
            }
            if (cb is CheckBox)
            {
                string colname = cb.Content.ToString();

                // Appends the newly ticked column, so the stored text lists page totals in tick
                // order.
                listofSelectedPageTotals.Add(colname);
                string selectedDels = SelectedPageTotalsAddtoList();
                _data.PageTotalValues = selectedDels;
                comboPageTotalValues.Text = selectedDels;
            }
        }
        /// <summary>
        /// Copies Key, Values and the sub-total fonts from the grid, then ticks each value column
        /// named in Values. It must run after GetNumericValuesList has filled valuesList.
        /// </summary>
        PrintableBodyPropertiesData SetSubTotals(PrintableBodyPropertiesData _data, PrintableDataGrid pdg)
        {
            _data.Key = pdg._propertiesData.Key;
            _data.Values = pdg._propertiesData.Values;
            _data.SubTotalsFontSize = pdg._propertiesData.SubTotalsFontSize;
            _data.SubTotalsFontType = pdg._propertiesData.SubTotalsFontType;
            _data.SubTotalsFontStyle = pdg._propertiesData.SubTotalsFontStyle;

            // Values is stored as bracketed names joined by '#', for example "(Qty)#(Rate)", which
            // splits into "(Qty)" and "(Rate)".
            string[] checkedDelList = _data.Values.Split('#');
            // Cleared first because each box ticked below fires chbx_Checked, which appends to
            // txtValues; the text is therefore rebuilt from the boxes that match.
            txtValues.Text = string.Empty;
            foreach (string value in checkedDelList)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Strips the brackets. For "(Qty)" (length 5), Remove(0,1) gives "Qty)", and
                    // index 5-2=3 is then the closing bracket, leaving "Qty".
                    string nvalue = value.Remove(0, 1).Remove(value.Length - 2, 1);
                    foreach (ListBoxItem item in valuesList.Items)
                    {
                        // Rows are matched by the Tag that GetNumericValuesList set to the column
                        // name.
                        if ((string)item.Tag == nvalue)
                        {
                            CheckBox cb = item.Content as CheckBox;
                            cb.IsChecked = true;
                        }
                    }
                }
            }
            return _data;
        }
        /// <summary>
        /// Adds one ListBoxItem per column, each holding a CheckBox. Both carry the column name as
        /// Tag, which chbx_Checked, chbx_Unchecked and SetSubTotals use to pair boxes with rows.
        /// </summary>
        void GetNumericValuesList(List<string> numericColList)
        {
            foreach (string index in numericColList)
            {
                ListBoxItem lstitem = new ListBoxItem();
                chbx = new CheckBox();
                chbx.Checked += chbx_Checked;
                chbx.Unchecked += chbx_Unchecked;
                chbx.Tag = index;
                chbx.Content = index;
                lstitem.Content = chbx;
                lstitem.Tag = index;
                valuesList.Items.Add(lstitem);
            }
        }
        /// <summary>
        /// Appends the ticked column to txtValues as "(name)", preceded by '#' unless the text is
        /// empty. Ticking Qty and then Rate gives "(Qty)#(Rate)".
        /// </summary>
        private void chbx_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            foreach (ListBoxItem item in valuesList.Items)
            {
                // Checkbox and list item share the column name as Tag, which is how a box is
                // matched to its row.
                if ((string)cb.Tag == (string)item.Tag)
                {
                    if (string.IsNullOrEmpty(txtValues.Text))
                    {
                        txtValues.Text = txtValues.Text + "(" + (string)cb.Tag + ")";
                    }
                    else
                    {
                        txtValues.Text = txtValues.Text + "#(" + (string)cb.Tag + ")";
                    }

                }
            }
        }
        /// <summary>
        /// Removes the unticked column from txtValues while keeping the separators well formed.
        /// From "(Qty)#(Rate)", unticking Qty matches "(Qty)#" and leaves "(Rate)". Unticking Rate
        /// instead matches the trailing "#(Rate)" and leaves "(Qty)". A lone "(Qty)" falls to the
        /// last branch and leaves empty text.
        /// </summary>
        private void chbx_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            foreach (ListBoxItem item in valuesList.Items)
            {
                if ((string)cb.Tag == (string)item.Tag)
                {
                    // Covers a first or middle entry, where the name is followed by a separator.
                    if (txtValues.Text.Contains("(" + (string)cb.Tag + ")#"))
                    {
                        txtValues.Text = txtValues.Text.Replace("(" + (string)cb.Tag + ")#", string.Empty);

                    }
                    else if (txtValues.Text.EndsWith("#(" + (string)cb.Tag + ")"))
                    {
                        txtValues.Text = txtValues.Text.Replace("#(" + (string)cb.Tag + ")", string.Empty);
                    }
                    else
                    {
                        txtValues.Text = txtValues.Text.Replace("(" + (string)cb.Tag + ")", string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the window with OkClicked set only when the overlap check passes; otherwise the
        /// message is shown and the window stays open for correction.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            bool duplicateKeysValues = MessageForDuplicateKeysValues();
            if(duplicateKeysValues)
            {
                OkClicked = true;
                cwin.Close();
            }            
        }

        /// <summary>
        /// Returns true when closing may go ahead, whether there is no overlap or nothing to
        /// compare, and false after reporting columns chosen as both key and value.
        /// </summary>
        private bool MessageForDuplicateKeysValues()
        {
            bool duplicateKeysValues = false;
            if (_data != null && !string.IsNullOrEmpty(_data.Key) && !string.IsNullOrEmpty(_data.Values))
            {
                string columnname = string.Empty;
                List<string> keysList = new List<string>();
                List<string> valuesList = new List<string>();
                string[] checkedDelList = _data.Key.Split(',');
                foreach (string itemi in checkedDelList)
                {
                    keysList.Add(itemi);
                }
                string[] checkedDelList1 = _data.Values.Split('#');
                foreach (string value in checkedDelList1)
                {
                    // Each '#'-separated piece is expected to be bracketed; the same stripping as
                    // in SetSubTotals turns "(Qty)" into "Qty".
                    string nvalue = value.Remove(0, 1).Remove(value.Length - 2, 1);
                    valuesList.Add(nvalue);
                }
                if (keysList != null && keysList.Count > 0 && valuesList != null && valuesList.Count > 0)
                {
                    // Keeps the keys, in key order, that also appear among the values. Key
                    // "Item,Qty" with Values "(Qty)#(Rate)" gives ["Qty"].
                    List<string> duplikeyslist = keysList.Where(y => valuesList.Any(z => z == y)).ToList();

                    if (duplikeyslist != null && duplikeyslist.Count > 0)
                    {
                        // Joins the overlapping names with commas and no trailing comma; j counts
                        // positions so that the last name gets no separator.
                        int j = 0;
                        foreach (string itemn in duplikeyslist)
                        {
                            j++;
                            if (j < duplikeyslist.Count)
                            {
                                columnname = columnname + itemn + ",";
                            }
                            else
                            {
                                columnname = columnname + itemn;
                            }
                        }

                    }
                }
                if (!string.IsNullOrEmpty(columnname))
                {
                    // For the example above, the message names "(Qty)" and the method returns
                    // false.
                    MessageBox.Show("Column(s) (" + columnname + ") should not be given in key and values");
                    duplicateKeysValues = false;
                }
                else
                {
                    duplicateKeysValues = true;
                }
            }
            else
            {
                duplicateKeysValues = true;
            }
            return duplicateKeysValues;
        }
        private void valuesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// When group-wise sub-totals reads 1, plain sub-totals are switched off and every key box
        /// is unticked, so the two modes are not both active.
        /// </summary>
        private void chbxGroupWiseSubTotals_Click(object sender, RoutedEventArgs e)
        {
            if (_data.GroupWiseSubTotals == 1)
            {
                _data.SubTotal = 0;
                foreach (CheckBox item in keycblist)
                {
                    // Each untick fires cb_Unchecked, which also rewrites Key; clearing
                    // comboKey.Text and _data.Key here leaves both empty once the loop ends.
                    item.IsChecked = false;
                    comboKey.Text = string.Empty;
                    _data.Key = string.Empty;
                }
            }
        }

        /// <summary>
        /// Turning on plain sub-totals clears group-wise sub-totals and enables the
        /// print-only-sub-totals option.
        /// </summary>
        private void chbxSubTotals_Checked(object sender, RoutedEventArgs e)
        {
            _data.GroupWiseSubTotals = 0;
            chbxPrintOnlySubTotals.IsEnabled = true;
        }

        /// <summary>
        /// Print-only sub-totals depends on sub-totals, so its value is reset to 0 and the box is
        /// disabled.
        /// </summary>
        private void chbxSubTotals_Unchecked(object sender, RoutedEventArgs e)
        {
            _data.PrintOnlySubTotals = 0;
            chbxPrintOnlySubTotals.IsEnabled = false;
        }

        private void chbxRequiredGroupTitles_Click(object sender, RoutedEventArgs e)
        {

        }

        private void chbxGroupSimilarProducts_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Shows the brought-forward, carried-over, value and font rows for page totals, and keeps
        /// the window at the same 665 by 750 size set in the constructor.
        /// </summary>
        private void chbxPrintPageTotals_Checked(object sender, RoutedEventArgs e)
        {
            // cwin is assigned only after InitializeComponent, so this guard covers a call that
            // arrives before the window exists.
            if(cwin != null)
            {
                cwin.Height = 665;
                cwin.Width = 750;
            }
            spBroughtForward.Visibility = System.Windows.Visibility.Visible;
            spBroughtForwardText.Visibility = System.Windows.Visibility.Visible;
             spCarriedOver.Visibility = System.Windows.Visibility.Visible;
             spPageTotalValues.Visibility = System.Windows.Visibility.Visible;
             spPageTotalsFontSize.Visibility = System.Windows.Visibility.Visible;
             spPageTotalsFontType.Visibility = System.Windows.Visibility.Visible;
             spPageTotalsFontStyle.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Hides the same page-total rows that the Checked handler shows; the stored values in
        /// _data are left as they are.
        /// </summary>
        private void chbxPrintPageTotals_Unchecked(object sender, RoutedEventArgs e)
        {
            if (cwin != null)
            {
                cwin.Height = 665;
                cwin.Width = 750;
            }
            spBroughtForward.Visibility = System.Windows.Visibility.Collapsed;
            spBroughtForwardText.Visibility = System.Windows.Visibility.Collapsed;
            spCarriedOver.Visibility = System.Windows.Visibility.Collapsed;
            spPageTotalValues.Visibility = System.Windows.Visibility.Collapsed;
            spPageTotalsFontSize.Visibility = System.Windows.Visibility.Collapsed;
            spPageTotalsFontType.Visibility = System.Windows.Visibility.Collapsed;
            spPageTotalsFontStyle.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void comboSubtotalsFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Multiple printers is offered only while product-type-wise printing is on.
        /// </summary>
        private void chbxProductTypeWisePrinting_Checked(object sender, RoutedEventArgs e)
        {
            chbxMultiplePrinters.IsEnabled = true;
        }

        /// <summary>
        /// Clears MultiplePrinters and disables it, so the setting cannot remain on without
        /// product-type-wise printing.
        /// </summary>
        private void chbxProductTypeWisePrinting_Unchecked(object sender, RoutedEventArgs e)
        {
            _data.MultiplePrinters = 0;
            chbxMultiplePrinters.IsEnabled = false;
        }
    }
}
