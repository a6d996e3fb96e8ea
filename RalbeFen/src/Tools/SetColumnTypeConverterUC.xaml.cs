/*
 * Shows a modal dialog that edits one column's settings in one of two modes. Formula mode edits
 * formula text or a percentage defined by PerOn and PerBy; type mode edits a type chosen from the
 * ColumnType enum plus a Total flag. The constructor hides panels for the chosen mode, binds a
 * setColumnTypeConverterData object to the header panel, builds the type list, and loads saved
 * values from the XElements. It ends by calling ShowDialog, so callers read _headerData and
 * _cwin.OKClicked afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;

using TalleTor.Constants;
using PrivoLia;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;


namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for SetColumnTypeConverterUC.xaml
    /// </summary> 
    public partial class SetColumnTypeConverterUC : UserControl
    {

        /// <summary>
        /// Window that hosts this control with OK and Cancel buttons; btnOk_Click sets its
        /// OKClicked flag before closing it.
        /// </summary>
        public CustomWindow _cwin = null;

        /// <summary>
        /// Binding source for wpHeader; both modes write their values here, and it carries the
        /// result back to the caller.
        /// </summary>
        public setColumnTypeConverterData _headerData = null;
        /// <summary>
        /// Set once in the constructor; it also decides which element name AssignBodyDataSource
        /// reads.
        /// </summary>
        private Boolean isFormula = false;
        List<MstType> columnTypeList = null;

        public SetColumnTypeConverterUC(Boolean _isFormula, String title, List<XElement> bodyDataXEleList, Boolean isHeader)
        {
            InitializeComponent();

            _cwin = new CustomWindow(this, "Ok", "Cancel", title);

            isFormula = _isFormula;

            // Formula mode never shows the type picker, and the percentage option appears only
            // when editing body data, not a header.
            if (isFormula)
            {
                if(isHeader)
                {
                    spIsPer.Visibility = Visibility.Collapsed;
                }

                spColumnType.Visibility = Visibility.Collapsed;

                _cwin.Width = 580;
                _cwin.Height = 250;
            }
            else
            {
                // Type mode hides both formula panels; a header also loses the Total checkbox.
                spFormula.Visibility = Visibility.Collapsed;
                spIsPer.Visibility = Visibility.Collapsed;
                if (isHeader)
                {
                    lblTotal.Visibility = Visibility.Collapsed;
                    chklTotal.Visibility = Visibility.Collapsed;
                }
                _cwin.Width = 580;
                _cwin.Height = 100;
            }
            
            // This empty list is replaced a few lines below by GetColumnTypeList.
            columnTypeList = new List<MstType>();
            _headerData = new setColumnTypeConverterData();

            wpHeader.DataContext = _headerData;
            // Must run before AssignBodyDataSource, which restores the saved type by looking up
            // its Id in this list.
            columnTypeList = GetColumnTypeList();
            comboColumnType.ItemsSource = columnTypeList;

            AssignBodyDataSource(bodyDataXEleList);

            // Total stays disabled until a type with Id > 0 is loaded or chosen. Once enabled, nothing
            // disables it again.
            chklTotal.IsEnabled = _headerData.BndMemDataType != null && _headerData.BndMemDataType.Id > 0;

            // Subscribed after loading so that restoring a saved type does not go through this
            // handler.
            comboColumnType.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboColumnType_SelectionChanged);

            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += btnOk_Click;
            _cwin.ShowDialog();
        }

        /// <summary>
        /// Checks the bound BndMemDataType rather than the combo's own selection, and only ever
        /// enables Total.
        /// </summary>
        void comboColumnType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.BndMemDataType != null && _headerData.BndMemDataType.Id > 0) 
            {
                chklTotal.IsEnabled = true;
            }
        }
        
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _cwin.OKClicked = true;
            _cwin.Close();
        }

        /// <summary>
        /// Reads only "FormulaData" elements in formula mode and only "BndMemDataTypeData"
        /// otherwise, ignoring any other names. A missing attribute leaves its current value, later
        /// elements overwrite earlier ones, and Convert.ToBoolean throws on text other than "True"
        /// or "False".
        /// </summary>
        private void AssignBodyDataSource(List<XElement> bodyDataXEleList)
        {
            if (bodyDataXEleList != null && bodyDataXEleList.Count > 0)
            {
                foreach (XElement dataXele in bodyDataXEleList)
                {
                    if (isFormula)
                    {
                        if (dataXele.Name == "FormulaData")
                        {
                            if (dataXele.Attribute("Formula") != null)
                                _headerData.Formula = dataXele.Attribute("Formula").Value;
                            if (dataXele.Attribute("IsPer") != null)
                                _headerData.IsPer = Convert.ToBoolean(dataXele.Attribute("IsPer").Value);
                            if (dataXele.Attribute("PerOn") != null)
                                _headerData.PerOn = dataXele.Attribute("PerOn").Value;
                            if (dataXele.Attribute("PerBy") != null)
                                _headerData.PerBy = dataXele.Attribute("PerBy").Value;
                        }                   
                    }
                    else
                    {
                        if (dataXele.Name == "BndMemDataTypeData")
                        {
                            List<MstType> dataList = new List<MstType>();
                            if (dataXele.Attribute("BndMemDataTypeId") != null)
                            {
                                // For BndMemDataTypeId="3", this picks the entry whose Id is 3; if
                                // no entry matches, the type stays unset and Total stays disabled.
                                dataList = columnTypeList.Where(x => x.Id == Convert.ToInt32(dataXele.Attribute("BndMemDataTypeId").Value)).ToList();
                                if (dataList != null && dataList.Count > 0)
                                {
                                    _headerData.BndMemDataType = dataList[0];
                                }
                            }                           
                            if (dataXele.Attribute("Total") != null)
                                _headerData.Total = Convert.ToBoolean(dataXele.Attribute("Total").Value);
                        }
                    }
                }                
            }
            
        }
                
        /// <summary>
        /// Builds one entry for each ColumnType member, using the member's integer value as the Id
        /// and its description as the display text.
        /// </summary>
        public List<MstType> GetColumnTypeList()
        {
            List<MstType> list = new List<MstType>();
            foreach (ColumnType item in Enum.GetValues(typeof(ColumnType)))
            {
                int id = Convert.ToInt32(item);
                MstType data = new MstType(id, LoginUserSession.GetEnumDescription(item));
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// Clears only the formula text; the percentage fields are kept.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _headerData.Formula = String.Empty;
        }

        /// <summary>
        /// Switching to a percentage discards the formula text and swaps the formula panel for the
        /// PerOn and PerBy panels.
        /// </summary>
        private void chklIsper_Checked(object sender, RoutedEventArgs e)
        {
            _headerData.Formula = String.Empty;

            spFormula.Visibility = Visibility.Collapsed;
            spPerOnDetails.Visibility = Visibility.Visible;
            spPerByDetails.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Switching back discards PerOn and PerBy so that a stale percentage is not saved with a
        /// formula.
        /// </summary>
        private void chklIsper_Unchecked(object sender, RoutedEventArgs e)
        {
            _headerData.PerOn = String.Empty;
            _headerData.PerBy = String.Empty;

            spPerOnDetails.Visibility = Visibility.Collapsed;
            spPerByDetails.Visibility = Visibility.Collapsed;
            spFormula.Visibility = Visibility.Visible;
        }
    }
 }
