/*
 * Builds an editable list of the company-information fields and saves it as screen configuration
 * for the current user role. Each field is found by reading the label/input pairs in the
 * "wpCompanyInfo" panel of a freshly created CompanyInfo control, and the binding path of each
 * input is recorded as the field's column type. One overload also applies captions and hidden
 * flags from supplied XML, while the parameterless overload rebuilds the list from the layout
 * alone and backs the restore-default button. SaveProcess turns the grid rows into XML and passes
 * them to the database helper, with the control hosted in a CustomWindow that offers Save and
 * Cancel.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Interaction logic for ConfigWindowUC.xaml
    /// </summary>
    public partial class ConfigWindowUC : UserControl
    {
        #region Fields
        TransactionConfigurationBodyData _data;

        TransactionConfigurationHeaderData hData;

        /// <summary>
        /// Item source of dgBody, holding one entry per label/input pair; its order decides the RNo
        /// values written on save.
        /// </summary>
        ObservableCollection<TransactionConfigurationBodyData> _dataSource;

        /// <summary>
        /// Hosting window that wraps this control with Save and Cancel buttons and the title
        /// "Configuration"; it is public so callers can show it.
        /// </summary>
        public CustomWindow cwin;

        ConfigurationHelper ch;
        MSGHelper msh;
        DataConnHelper dch;
        #endregion

        #region Cosntructor
        public ConfigWindowUC()
        {
            // InitializeComponent must run first because dgBody, used below, is created from the
            // XAML.
            InitializeComponent();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();  
            msh = default(MSGHelper);

            hData = new TransactionConfigurationHeaderData();
            _data = new TransactionConfigurationBodyData();

            _dataSource = new ObservableCollection<TransactionConfigurationBodyData>();

            cwin = new CustomWindow(this, "Save", "Cancel", "Configuration");
            cwin.Width = 500;
            cwin.Height = 550;

            // Because the source is an ObservableCollection, later Add and Clear calls appear in
            // the grid without reassigning ItemsSource.
            dgBody.ItemsSource = _dataSource;

            dgBody.LoadingRow += dgBody_LoadingRow;
        }
        #endregion

        #region Events
        /// <summary>
        /// Numbers row headers from 1, so the third row shows "3", the same 1-based count used for
        /// RNo when saving.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds one row per StackPanel with at least two children: the first child's text becomes
        /// ColumnName and the second child's binding path becomes ColumnType. Caption and IsHidden
        /// then come from the first XML element whose ColumnName attribute matches. _dataSource is
        /// not cleared here, so calling this again appends a second set of rows.
        /// </summary>
        public void FillingHeaderFields(List<XElement> columnsXEleList)
        {
            CompanyInfo ciUC = new CompanyInfo(true);
            WrapPanel wp_CompanyInfo = ciUC.FindName("wpCompanyInfo") as WrapPanel;

            // If the panel is not found, no rows are added.
            if (wp_CompanyInfo != null)
            {
                List<StackPanel> spList = wp_CompanyInfo.Children.OfType<StackPanel>().ToList();

                foreach (StackPanel sp in spList)
                {
                    TransactionConfigurationBodyData _info = new TransactionConfigurationBodyData();
                    // StackPanels with zero or one child are skipped and produce no row.
                    if (sp.Children.Count > 1)
                    {
                        TextBlock tb = sp.Children[0] as TextBlock;
                        UIElement uie = sp.Children[1];

                        _info.ColumnName = tb.Text;

                        if (tb != null && uie != null)
                        {

                            // For a ComboBox the path comes from its SelectedItem binding; with no
                            // binding, ColumnType is set to an empty string.
                            if (uie is ComboBox)
                            {
                                ComboBox cb = uie as ComboBox;
                                string bindingMemberName = string.Empty;

                                var be = cb.GetBindingExpression(Selector.SelectedItemProperty);
                                if (be != null)
                                {
                                    bindingMemberName = be.ParentBinding.Path.Path;
                                }
                                _info.ColumnType = bindingMemberName;
                            }
                            else if (uie is TextBox)
                            {
                                TextBox tb1 = uie as TextBox;

                                // A disabled TextBox leaves ColumnType unset, but its row is still
                                // added below.
                                if (tb1.IsEnabled == true)
                                {
                                    string bindingMemberName = string.Empty;

                                    var be = tb1.GetBindingExpression(TextBox.TextProperty);
                                    if (be != null)
                                    {
                                        bindingMemberName = be.ParentBinding.Path.Path;
                                    }
                                    _info.ColumnType = bindingMemberName;
                                }
                            }
                            else if (uie is DatePicker)
                            {
                                DatePicker dp = uie as DatePicker;

                                // dp cannot be null here because the is-check passed, so this
                                // branch always runs.
                                if (dp != null)
                                {
                                    string bindingMemberName = string.Empty;

                                    var be = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
                                    if (be != null)
                                    {
                                        bindingMemberName = be.ParentBinding.Path.Path;
                                    }
                                    _info.ColumnType = bindingMemberName;
                                }
                            }

                            List<XElement> columXEleList = new List<XElement>();
                            // Every element in columnsXEleList needs a ColumnName attribute,
                            // because .Value is read directly. The match against the label text is
                            // exact and case-sensitive.
                            columXEleList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals(tb.Text)).ToList();

                            if (columXEleList != null && columXEleList.Count > 0)
                            {
                                _info.Caption = columXEleList[0].Attribute("Caption").Value;
                                // IsHidden is stored as integer text: "1" gives 1 and then true,
                                // "0" gives false, any other integer gives true, and non-numeric
                                // text throws a FormatException.
                                _info.IsHidden = Convert.ToBoolean(Convert.ToInt32(columXEleList[0].Attribute("IsHidden").Value));
                            }
                        }
                        // The row is added whether or not a matching XML element was found;
                        // unmatched rows keep their default caption and hidden flag.
                        _dataSource.Add(_info);
                    }
                }
            }
        }
        /// <summary>
        /// Clears the grid first and rebuilds it from the control layout alone, so no XML captions
        /// or hidden flags are applied. This is the state that the restore-default button returns
        /// to.
        /// </summary>
        public void FillingHeaderFields()
        {
            _dataSource.Clear();

            CompanyInfo ciUC = new CompanyInfo(true);
            WrapPanel wp_CompanyInfo = ciUC.FindName("wpCompanyInfo") as WrapPanel;

            if (wp_CompanyInfo != null)
            {
                List<StackPanel> spList = wp_CompanyInfo.Children.OfType<StackPanel>().ToList();

                foreach (StackPanel sp in spList)
                {
                    TransactionConfigurationBodyData _info = new TransactionConfigurationBodyData();
                    if (sp.Children.Count > 1)
                    {
                        TextBlock tb = sp.Children[0] as TextBlock;
                        UIElement uie = sp.Children[1];

                        _info.ColumnName = tb.Text;

                        if (tb != null && uie != null)
                        {
                            if (uie is ComboBox)
                            {
                                ComboBox cb = uie as ComboBox;
                                string bindingMemberName = string.Empty;

                                var be = cb.GetBindingExpression(Selector.SelectedItemProperty);
                                if (be != null)
                                {
                                    bindingMemberName = be.ParentBinding.Path.Path;
                                }
                                _info.ColumnType = bindingMemberName;
                            }
                            else if (uie is TextBox)
                            {
                                TextBox tb1 = uie as TextBox;

                                if (tb1.IsEnabled == true)
                                {
                                    string bindingMemberName = string.Empty;

                                    var be = tb1.GetBindingExpression(TextBox.TextProperty);
                                    if (be != null)
                                    {
                                        bindingMemberName = be.ParentBinding.Path.Path;
                                    }
                                    _info.ColumnType = bindingMemberName;
                                }
                            }
                            else if (uie is DatePicker)
                            {
                                DatePicker dp = uie as DatePicker;

                                if (dp != null)
                                {
                                    string bindingMemberName = string.Empty;

                                    var be = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
                                    if (be != null)
                                    {
                                        bindingMemberName = be.ParentBinding.Path.Path;
                                    }
                                    _info.ColumnType = bindingMemberName;
                                }
                            }

                           
                        }
                        _dataSource.Add(_info);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the header rows in a TransactionConfiguration root tagged with this screen's menu
        /// id and the logged-in role, then sends it under the save procedure name with the "inUp"
        /// transaction type. A null or empty result counts as success; a non-empty result produces
        /// no message.
        /// </summary>
        public void SaveProcess()
        {
            // Convert.ToInt32 on the enum stores its numeric value rather than its name.
            XElement iXE = new XElement("TransactionConfiguration",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ConfigWindow)),
                                            new XAttribute("UserRoleId", LoginUserSession._userRoleId));

            XElement sXE = GetXElementForScreenConfigurationDataNew();

            iXE.Add(sXE);

            string result = dch.GetResultFromDataBase(SPName.TxnScreenConfigurationXML_Save.ToString(), iXE, TransType.inUp.ToString());

            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Display, "Configuration Saved Successfully");
            }
        }
        /// <summary>
        /// Builds a Header element with one HeaderData child per grid row, numbering RNo from 1 in
        /// collection order, so three rows get RNo 1, 2 and 3. DefaultValue is always empty, and
        /// boolean flags are written as 0 or 1 (true gives "1").
        /// </summary>
        private XElement GetXElementForScreenConfigurationDataNew()
        {
            int RNo = 0;
            XElement headerXEle = new XElement("Header");
           
            foreach (var a in _dataSource)
            {
                RNo = RNo + 1;
                XElement bXE = new XElement("HeaderData",
                                                new XAttribute("RNo", RNo),
                                                new XAttribute("ColumnName", a.ColumnName),
                                                new XAttribute("TypeId", a.TypeId),
                                                new XAttribute("Caption", a.Caption),
                                                new XAttribute("DefaultValue", string.Empty),
                                                new XAttribute("IsHidden", Convert.ToInt32(a.IsHidden)),
                                                new XAttribute("IsReadOnly", Convert.ToInt32(a.IsReadOnly)),
                                                new XAttribute("IsRequired", Convert.ToInt32(a.IsRequired)),
                                                new XAttribute("RNoPosition", Convert.ToInt32(a.RNoPosition)),
                                                new XAttribute("ConfigTypeId", Convert.ToInt32(a.ConfigTypeId))
                                            );
                headerXEle.Add(bXE);
            }

            return headerXEle;
        }

     
        #endregion

        #region Button Events     
        /// <summary>
        /// Discards the grid's current edits and any captions taken from XML by rebuilding the rows
        /// from the layout.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            FillingHeaderFields();
        }
        #endregion
    }
}
