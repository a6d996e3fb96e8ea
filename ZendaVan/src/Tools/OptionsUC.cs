/*
 * Builds a settings screen that lists every value of the OptionsID enum as a row in each of nine
 * body grids, B1 to B9, one per module, then ticks the rows that dbo.Options marks as enabled for
 * that module. The constructor runs a fixed sequence: it takes the layout from OptionsDesign,
 * applies the screen configuration, designs the grids, builds the option list, copies it into each
 * grid and sets Enable from the database. The view model and its _dh helper are shared by every
 * step, and each grid is looked up by its tab address. Every ITransactionControls handler returns
 * 0, and only ButtonProcess does any work, reading an option name for the clicked body row.
 */
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using Dac = TalleTor.Helpers;
using System.Reflection;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Rules;
using FensaLia;
using TalleTor.Helpers;
using System.Runtime.CompilerServices;

namespace ZendaVan.Tools
{
    public  class OptionsUC : UserControl, ITransactionControls, IMenuItem
    {
        /// <summary>
        /// Owns the main grid panel and the _dh helper that finds body grids by address; it is
        /// created once in the constructor and used by every later step.
        /// </summary>
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Holds the screen layout, first the system-defined columns and then the configured
        /// result; every grid lookup receives this same instance, so it must be set before Design
        /// and the filling steps run.
        /// </summary>
        TransFeaturesData _configData;

        /// <summary>
        /// Holds one entry per OptionsID value, built in the constructor and copied by
        /// GeneralFillingProcess into every module grid.
        /// </summary>
        public List<MstType> OptionsList;
        /// <summary>
        /// The order matters: the configuration is applied before MainGridProcess and Design build
        /// the grids, and the grids must exist before any rows are added to them.
        /// </summary>
        public OptionsUC(LandevelMenuItemData fmData)
        {

            FMData = fmData;
            _configData = new OptionsDesign().GetSystemDefinedColumns();

            _viewModel = new TransDynamicViewModel(this, FMData);
            // ApplyScreenConfiguraion returns the layout to use, and it replaces the
            // system-defined one.
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);

            _viewModel.MainGridProcess();
            Design();


            OptionsList = new List<MstType>();
            // The option list must be ready before Namesfillingprocess, which copies it into the
            // B1 to B9 grids; FillingProcess can only tick rows that are already there.
            OptionsList = GetOptionsList();

            Namesfillingprocess();
            FillingProcess();
            // Focus is set from the Loaded event rather than here, after the control has been
            // loaded.
            Loaded += OptionsUC_Loaded;

        }

        /// <summary>
        /// Walks the values in the order Enum.GetValues returns them and pairs each numeric value
        /// with its display text. For example, a member with value 3 and a Description attribute
        /// becomes Id 3, with that description as its Name.
        /// </summary>
        public List<MstType> GetOptionsList()
        {
            List<MstType> rptOption = new List<MstType>();

            foreach (OptionsID value in Enum.GetValues(typeof(OptionsID)))
            {
                // The enum's underlying number becomes the OptionId that TabFillingProcess later
                // compares with TransId values from the database.
                int id = Convert.ToInt32(value);
                string name = GetEnumDescription(value);     

                MstType option = new MstType(id, name);

                rptOption.Add(option);

            }

            return rptOption;



        }

        public void Namesfillingprocess()
        {
            

            // Every module tab, B1 to B9, gets the same option rows so TabFillingProcess can
            // tick them per module.
            GeneralFillingProcess("Options", FTabs.B1.ToString());
            GeneralFillingProcess("Options", FTabs.B2.ToString());
            GeneralFillingProcess("Options", FTabs.B3.ToString());
            GeneralFillingProcess("Options", FTabs.B4.ToString());
            GeneralFillingProcess("Options", FTabs.B5.ToString());
            GeneralFillingProcess("Options", FTabs.B6.ToString());
            GeneralFillingProcess("Options", FTabs.B7.ToString());
            GeneralFillingProcess("Options", FTabs.B8.ToString());
            GeneralFillingProcess("Options", FTabs.B9.ToString());
           



        }

        /// <summary>
        /// Clears the grid's data source first, so a repeated call replaces the rows instead of
        /// duplicating them. Each row gets OptionName for display and OptionId as an extra member,
        /// which TabFillingProcess and ButtonProcess read by name. A null or empty OptionsList
        /// leaves the grid empty.
        /// </summary>
        public void GeneralFillingProcess(string table, string BodyName)
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(BodyName, _configData);
            bfd.dgBody._bodyDataSource.Clear();
            List<MstType> options = OptionsList;

            if(options != null && options.Count > 0)
            {
                for(int i = 0; i < options.Count; i++)
                {
                    TransDynamicData newRow = new TransDynamicData(bfd.dgBody._bodyDict);
                    newRow.AssignKeyValue("OptionName", options[i].Name);
                    newRow.AddMemberToDict("OptionId", options[i].Id);

                    bfd.dgBody._bodyDataSource.Add(newRow);
                }
            }

        }



        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member, or the member
        /// name when there is none. GetField finds no field for a value that is not a single named
        /// member, such as an undefined number, and that case also falls back to ToString.
        /// </summary>
        public string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi != null)
            {
                DescriptionAttribute[] attributes =
                    (DescriptionAttribute[])fi.GetCustomAttributes(
                    typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Length > 0)
                {
                    return attributes[0].Description;
                }
            }

            return value.ToString();

        }


        /// <summary>
        /// Runs once the control has loaded, and passes the configured layout to
        /// ScreenOpenFirstControlGotFocus.
        /// </summary>
        void OptionsUC_Loaded(object sender, RoutedEventArgs e)
        {
            BriroRen.TransHelper.FControlsFocusHelper ff = new BriroRen.TransHelper.FControlsFocusHelper();
            ff.ScreenOpenFirstControlGotFocus(_configData);

        }

        #region ITransactionControls Members

        /// <summary>
        /// The menu entry that opened this screen; it is assigned first in the constructor because
        /// the view model is created from it.
        /// </summary>
        public LandevelMenuItemData FMData {get;set;}

        #endregion

        #region Constructor Process

        /// <summary>
        /// Sets the view model's panel as this control's content, then builds the header and body
        /// from _configData. BodyDesignProcess returns a grid, which is stored back into mainGrid.
        /// </summary>
        void Design()
        {
            Content = _viewModel.mainGridPanel;


            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);

            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #endregion Constructor Process

        #region ITransactionControls Members

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;

        }

        #region ITransactionControls Members



        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {

            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {

            return 0;
        }

        /// <summary>
        /// Handles only controls whose address starts with B, meaning the body grids. The row that
        /// owns the clicked control is found, and its OptionId is used to read a name from
        /// dbo.Options for the General module, which is passed to NarrationShortCutKeyForBodyUC.
        /// Header buttons and clicks with no row do nothing, and 0 is returned in every case.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {

            if (columnData.Address.StartsWith("B"))
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                if (rowData != null)
                {
                   
                    string description = buttondescriptionprocess(rowData.GetStringResultOfMember("OptionId"));
                    NarrationShortCutKeyForBodyUC nsk = new NarrationShortCutKeyForBodyUC(description, "Description", 1);
                }
            }

            return 0;
        }

        /// <summary>
        /// Always queries the General module, whichever tab the clicked button is on.
        /// </summary>
        public string buttondescriptionprocess(string optionid)
        {
            return buttondescProcess(optionid, "General");
        }


        /// <summary>
        /// When optionid is not numeric, TryParse leaves transId at 0, so the query looks for
        /// TransId 0. Single quotes in the module name are doubled so it stays one SQL string
        /// literal, and the method returns what GetResultFromDB gives for the OptionName column.
        /// </summary>
        public string buttondescProcess(string optionid,string module)
        {

            long transId;
            long.TryParse(optionid, out transId);
            string Query = "Select OptionName from dbo.Options where Transid=" + transId + " and Module='" + (module ?? string.Empty).Replace("'", "''") + "'";
            return new Dac.GetDataBaseResultHelper().GetResultFromDB(Query);


        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {

            return 0;
        }

        #endregion


        public int MenuItemClickEvent(object sender)
        {
            return 0;
        }
        #endregion ITransactionControls Members

        #region Define Logic Process

        /// <summary>
        /// Pairs each module name with its tab in a fixed order, from B1 General to B9 Jewellery.
        /// Each module string must match the Module value stored in dbo.Options, and
        /// Namesfillingprocess must already have filled every tab.
        /// </summary>
        void FillingProcess()
        {

            TabFillingProcess("Options", "General", FTabs.B1.ToString());
            TabFillingProcess("Options", "Purchase", FTabs.B2.ToString());
            TabFillingProcess("Options", "Sales", FTabs.B3.ToString());
            TabFillingProcess("Options", "Retail", FTabs.B4.ToString());
            TabFillingProcess("Options", "Hotel", FTabs.B5.ToString());
            TabFillingProcess("Options", "Auto", FTabs.B6.ToString());
            TabFillingProcess("Options", "Super Market", FTabs.B7.ToString());
            TabFillingProcess("Options", "Education Management", FTabs.B8.ToString());

            TabFillingProcess("Options", "Jewellery", FTabs.B9.ToString());

        }
        /// <summary>
        /// Sets Enable to true on the grid row whose OptionId equals a TransId returned for the
        /// module. Rows that are not returned keep their state, and a TransId with no matching row
        /// is skipped. Matching compares strings, so TransId 4 matches the row whose OptionId is
        /// the enum value 4. When several rows share an id, only the first one is ticked.
        /// </summary>
        void TabFillingProcess(string tableName, string module, string BodyName)
        {
           
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(BodyName, _configData);
           

            DataTable dt = GetDataTableByTableName(tableName, module);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)

                    {
                        DataColumn dc = dt.Columns[j];
                        // Only the TransId column is used; the Enable column is already 1 on every
                        // returned row because of the query filter.
                        if (dc.ColumnName.Equals("TransId"))
                        {


                            if (bfd.dgBody._bodyDataSource.Count() > 0)
                            {
                                TransDynamicData[] currentrow = bfd.dgBody._bodyDataSource.Where(x => x.GetStringResultOfMember("OptionId").Equals(dt.Rows[i][dc].ToString())).ToArray();
                                if (currentrow != null && currentrow.Count() > 0)
                                {
                                    currentrow[0].AssignKeyValue("Enable", true);
                                }
                            }
                        }
                    }
                }
            }
        }

            #endregion Define Logic Process


            #region Functions

            /// <summary>
            /// Returns TransId and Enable for every row of the given module that has Enable = 1.
            /// Closing brackets in the table name and single quotes in the module are doubled, so
            /// each stays one identifier or one literal.
            /// </summary>
            DataTable GetDataTableByTableName(string tableName,string module)
        {
            string Query = " select TransId, Enable from dbo.[" + (tableName ?? string.Empty).Replace("]", "]]") + "] where Module='" + (module ?? string.Empty).Replace("'", "''") + "' and Enable = 1 ";
            return new Dac.GetDataBaseResultHelper().GetDataTableByQuery(Query);
        }
      
  
        #endregion Functions

    }
}
