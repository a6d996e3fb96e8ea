/*
 * Edits one data-grid column's print properties inside a PrintingCustomWindow. The first
 * constructor shows the full editor and fills its combos. The second shows only the formula name
 * and formula panels. Both copy the column's current width into its _columnPropertiesData and bind
 * that object itself, not a copy, so the panel's bindings write straight into the column. The
 * handlers refresh the band-column choices, switch the DepBinding text box on and off, and open a
 * sub-dialog whose FI column values are copied back only after Ok and a passed validation.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using TalleTor.DataModel;
using TalleTor;
using ValdaVio.Helper;

namespace IxneTor
{
    /// <summary>
    /// Interaction logic for ColumnPropertiesWindowUC.xaml
    /// </summary>
    public partial class ColumnPropertiesWindowUC : UserControl
    {
        /// <summary>
        /// Starts empty, so when no list is passed the band-column combo gets an empty source
        /// rather than null.
        /// </summary>
        List<string> bodyColumns = new List<string>();
        public PrintableBodyColumnPropertiesData _Data;
        public PrintingCustomWindow cwin;

        public ColumnPropertiesWindowUC(PrintableDataGridTextColumn column, List<string> bodyColumnsList,string printMode)
        {

            InitializeComponent();
            if (bodyColumnsList != null)
            {
                // Keeps the caller's list reference rather than copying it.
                this.bodyColumns = bodyColumnsList;
            }
            // Width is written into the properties data before binding so the width field opens on
            // the column's current width.
            column._columnPropertiesData.Width = column.Width.Value;
            _Data = column._columnPropertiesData;
            // For a formula column the name field is relabelled "Formula", and the formula text
            // held in Name becomes the help label's tooltip.
            if(_Data.IsFormula)
            {
                lblName.Text = "Formula";
                lblHelp.ToolTip = _Data.Name;
                lblHelp.Visibility = Visibility.Visible;
                spFormulasName.Visibility = Visibility.Visible;
            }
            spColumns.DataContext = _Data;
            AssignComboBoxItemsSources();
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Column Properties");
            cwin.Height = 550;
            cwin.Width = 350;

        }
        #region combox data
        private void AssignComboBoxItemsSources()
        {
            // Each getter is called once per combo, so the header combos and the row combos each
            // get the result of a separate call.
            CommonPrintPropertiesLists cLists = new CommonPrintPropertiesLists();
            comboFontSize.ItemsSource = cLists.GetFontSizeList();
            comboFontType.ItemsSource = cLists.GetFontTypeList();
            comboFontStyle.ItemsSource = cLists.GetFontStyleList();
            comboColumnAlignment.ItemsSource = cLists.GetAlignmentList();
            comboAlignment.ItemsSource = cLists.GetAlignmentList();
            comboDecimalPlaces.ItemsSource = cLists.GetDecimalPlacesList();
            comboColumnFormat.ItemsSource = cLists.GetColumnFormatsList();
            comboColumnType.ItemsSource = cLists.GetColumnTypeList();
            comboColumnRowsFontSize.ItemsSource = cLists.GetFontSizeList();
            comboColumnRowsFontType.ItemsSource = cLists.GetFontTypeList();
            comboColumnRowsFontStyle.ItemsSource = cLists.GetFontStyleList();
            // Offers the body column names passed to the constructor, or nothing when none were
            // given.
            comboBandColumn.ItemsSource = bodyColumns;
        }

        #endregion

        #region formula column properties
        /// <summary>
        /// Formula-only layout: no combo sources are assigned and bodyColumns stays empty, because
        /// every panel that would use them is collapsed.
        /// </summary>
        public ColumnPropertiesWindowUC(PrintableDataGridTextColumn column)
        {
            InitializeComponent();
            column._columnPropertiesData.Width = column.Width.Value;
            _Data = column._columnPropertiesData;
            spColumns.DataContext = _Data;
            spName.Visibility = Visibility.Collapsed;
            spCaption.Visibility = Visibility.Collapsed;
            spColumnAlignment.Visibility = Visibility.Collapsed;
            spColumnFormat.Visibility = Visibility.Collapsed;
            spAlignment.Visibility = Visibility.Collapsed;
            spColumnRowsFontSize.Visibility = Visibility.Collapsed;
            spColumnRowsFontStyle.Visibility = Visibility.Collapsed;
            spColumnRowsFontType.Visibility = Visibility.Collapsed;
            spColumnType.Visibility = Visibility.Collapsed;
            spColumnWidth.Visibility = Visibility.Collapsed;
            spDecimalPlaces.Visibility = Visibility.Collapsed;
            spFontSize.Visibility = Visibility.Collapsed;
            spFontStyle.Visibility = Visibility.Collapsed;
            spFontType.Visibility = Visibility.Collapsed;
            spHide.Visibility = Visibility.Collapsed;
            spPrintPageTotals.Visibility = Visibility.Collapsed;
            spWordWrap.Visibility = Visibility.Collapsed;
            spPrefix.Visibility = Visibility.Collapsed;
            spSuffix.Visibility = Visibility.Collapsed;
            spBandColumn.Visibility = Visibility.Collapsed;

            // New margins place the two remaining panels at the top of the smaller, 200-high
            // window.
            spFormulaName.Visibility = Visibility.Visible;
            spFormulaName.Margin = new Thickness(20, 25, 10, 10);
            spFormula.Visibility = Visibility.Visible;
            spFormula.Margin = new Thickness(20, 10, 10, 10);
            spULWithBold.Visibility = Visibility.Collapsed;
            spMultiLinePrint.Visibility = Visibility.Collapsed;
            btnFIColumn.Visibility = Visibility.Collapsed;
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Formula");
            cwin.Height = 200;
            cwin.Width = 350;


        }

        #endregion
        #region commons
        /// <summary>
        /// Resets the source on each focus so the combo shows the list that bodyColumns holds at
        /// that moment.
        /// </summary>
        private void comboBandCloumn_GotFocus(object sender, RoutedEventArgs e)
        {
            comboBandColumn.ItemsSource = bodyColumns;
        }
        private void chbxULWithBold_Checked(object sender, RoutedEventArgs e)
        {
            txtDepBinding.IsReadOnly = false;
            txtDepBinding.Focus();
            // An existing dependent binding is shown again only when it is non-empty; otherwise
            // the box keeps its current text.
            if(!string.IsNullOrEmpty(_Data.DepBinding))
                txtDepBinding.Text = _Data.DepBinding;
        }

        private void chbxULWithBold_Unchecked(object sender, RoutedEventArgs e)
        {
            txtDepBinding.IsReadOnly = true;
            // Unchecking clears the stored value as well as locking the box, so a later check
            // starts from an empty DepBinding.
            _Data.DepBinding = string.Empty;
        }
        #region fi columns

        private void btnFIColumn_Click(object sender, RoutedEventArgs e)
        {
            // The sub-dialog's only choice is the current FI data value, which may be null or
            // empty.
            List<string> itemSource = new List<string>();
            itemSource.Add(_Data._fiColumnPropertiesData.Data);
            AddFIColumnsWindow fiColumnUI = new AddFIColumnsWindow(itemSource);
            // With no FI data yet, the sub-dialog is seeded with the column's BodyName instead.
            if(!string.IsNullOrEmpty(_Data._fiColumnPropertiesData.Data))
                fiColumnUI._fiColumnData.Data = _Data._fiColumnPropertiesData.Data;
            else
                fiColumnUI._fiColumnData.Data = _Data.BodyName;
            fiColumnUI._fiColumnData.Member = _Data._fiColumnPropertiesData.Member;
            fiColumnUI._fiColumnData.Query = _Data._fiColumnPropertiesData.Query;
            fiColumnUI._fiColumnData.Title = _Data._fiColumnPropertiesData.Title;
            fiColumnUI.cwin.ShowDialog();
            // Cancel, or Ok with failed validation, leaves all four stored FI fields unchanged.
            if (fiColumnUI.cwin.OKClicked)
            {
                if (new BodyPropertiesHelper().AddFIColumnValidation(fiColumnUI))
                {
                    _Data._fiColumnPropertiesData.Data = fiColumnUI._fiColumnData.Data;
                    _Data._fiColumnPropertiesData.Member = fiColumnUI._fiColumnData.Member;
                    _Data._fiColumnPropertiesData.Query = fiColumnUI._fiColumnData.Query;
                    _Data._fiColumnPropertiesData.Title = fiColumnUI._fiColumnData.Title;
                }
            }
        }
        #endregion
        #endregion

    }
}
