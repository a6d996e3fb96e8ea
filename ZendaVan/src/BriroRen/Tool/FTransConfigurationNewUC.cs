/*
 * Implements an editor for per-transaction, per-user-role screen configuration. The saved header
 * column settings are loaded into the B1 BFD and every body column into the B2 BFD, where the user
 * can edit captions, flags, fonts, colours, default values and group values. The constructor
 * builds the layout and context menus, and GettingConfigurationValuesOfSelectedTransactionNew
 * shows it in a modal window whose Loaded handler fills both grids. Button callbacks route to Get,
 * Save, Save As and Restore Default, each keyed on the Transaction and UserRole header values.
 * Only rows flagged IsRowModified are written back as JSON, and the popup handlers carry the row
 * being edited in fields such as _groupValRowData and _defValRowData.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Serves as the IFControls callback target for its own grids, so grid events come back here.
    /// Only the combo-loaded, button and checkbox callbacks do real work; the rest return 1 or null
    /// without touching any state.
    /// </summary>
    public class FTransConfigurationNewUC : UserControl, IFControls
    {
        /// <summary>
        /// Grid that the header and body layouts are designed into; Design replaces it with the
        /// grid returned by the body design step.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Outer panel built from mainGrid by _oth.MainGridProcess; Design sets it as this
        /// control's Content.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Used to build the outer panel both for the main grid and for every popup grid created by
        /// the default-value and group-value windows.
        /// </summary>
        public LandevelTransProcess _oth;
        private LandevelTransDesigner _dh;
        /// <summary>
        /// Optional source of configuration; when null, Get and Restore Default start from an empty
        /// FTransFeaturesData(0) instead.
        /// </summary>
        private IFConfig _ifusilConfig;
        /// <summary>
        /// Starts at 0 and is set only by UserDefinedMenuItemGeneration, which must run before
        /// GetXElementForSave writes it as UserMenuItemId.
        /// </summary>
        int UMenuItemId = 0;
        /// <summary>
        /// Shared state for the whole control: its _headerData holds Transaction, UserRole,
        /// SendSMS, SendEmail, WindowHeight and WindowWidth, and every B1/B2 BFD lookup is made
        /// through it.
        /// </summary>
        public FTransFeaturesData _configData;
        LandevelDesignerHelper _fdh;
        FIDevExpHelper _dexph;

        /// <summary>
        /// Set to true by every Save button press, even when validation fails, and after any
        /// successful save or Save As.
        /// </summary>
        public bool saveClicked = false;

        /// <summary>
        /// Lookup lists loaded once in the constructor; they serve as combo item sources and are
        /// also matched by Name when stored font and colour values are loaded back into rows.
        /// </summary>
        List<CommonMstData> fontSizesList;
        List<CommonMstData> fontTypesList;
        List<CommonMstData> fontStylesList;
        List<CommonMstData> ColorsList;
        /// <summary>
        /// Database type groups followed by one entry for each FMstTypeId value; used as the
        /// MstTypeGroup combo source in both B1 and B2.
        /// </summary>
        List<CommonMstData> MstTypeGroupsList;
        /// <summary>
        /// One context menu shared by the B1 and B2 grids; both menu handlers read its Tag as the
        /// row the menu was opened on.
        /// </summary>
        ContextMenu defValcontextMenu;
        /// <summary>
        /// User roles offered by the UserRole combo on header fields.
        /// </summary>
        public List<CommonMstData> userrolesList;
        /// <summary>
        /// Passes isSubWindow as false, so the B5 tab is collapsed.
        /// </summary>
        public FTransConfigurationNewUC(LandevelMenuItemData fmData, IFConfig ifusilConfig)
        {
            ConstructorProcess(fmData, ifusilConfig, false);
        }

        public FTransConfigurationNewUC(LandevelMenuItemData fmData, IFConfig ifusilConfig, bool isSubWindow)
        {
            ConstructorProcess(fmData, ifusilConfig, isSubWindow);
        }

        /// <summary>
        /// Order matters here: _configData must carry the system-defined columns before Design lays
        /// them out, and Design runs before the B1/B2/B5 BFDs are fetched and given menus. The
        /// lookup lists are filled before any combo can be loaded.
        /// </summary>
        private void ConstructorProcess(LandevelMenuItemData fmData, IFConfig ifusilConfig, bool isSubWindow)
        {
            // The same menu instance is handed to both B1 and B2, so its Tag must be reset for
            // each row it opens on.
            defValcontextMenu = new ContextMenu();
            defValcontextMenu.Background = System.Windows.Media.Brushes.LightYellow;

            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            _ifusilConfig = ifusilConfig;

            // Starts from an empty feature set and then replaces it with the version that carries
            // the system-defined columns.
            _configData = new FTransFeaturesData(0);
            _configData = new FTransConfingurationNewDesign(this).GetSystemDefinedColumns(_configData);
            mainGridPanel = _oth.MainGridProcess(mainGrid);


            // Each list comes from a fresh helper instance and is cached for the lifetime of the
            // control.
            fontSizesList = new FStaticClass().GetFontSizeList();
            fontTypesList = new FStaticClass().GetFontTypeList();
            fontStylesList = new FStaticClass().GetFontStylesList();
            ColorsList = new FStaticClass().GetColorsList();
            userrolesList = new FConfigHelper().GetUserRolesList();
            MstTypeGroupsList = GetMstTypeGroupList();

            // Layout is built from the column set assembled above.
            Design();
            //** for b1 
            BFD B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // Both grids get the same two menu items, Assign Default Value and Assign Group Value,
            // built by the helpers further down this class.
            _dexph.AddContextMenuToDefaultValue(B1bfd, defValcontextMenu, GetDefValMenuItem(), GetGroupValMenuItem());

            //** for b2 
            BFD B2bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
            _dexph.AddContextMenuToDefaultValue(B2bfd, defValcontextMenu, GetDefValMenuItem(), GetGroupValMenuItem());

            // When this is not a sub window the B5 tab is collapsed; the null check guards layouts
            // that have no tab item for B5.
            if (!isSubWindow)
            {
                BFD B5bfd = _fdh.GetBFD(FTabs.B5.ToString(), _configData);
                if (B5bfd.tabItem != null)
                {
                    B5bfd.tabItem.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Builds the MstTypeGroup lookup from two sources with no de-duplication between them.
        /// Example: a table with 2 distinct rows and an enum with 3 values gives 5 entries, table
        /// rows first, then enum values with their numeric value as Id and their description as
        /// Name.
        /// </summary>
        private List<CommonMstData> GetMstTypeGroupList()
        {
            List<CommonMstData> cmdList = new List<CommonMstData>();
            // select distinct removes duplicate (Id, Name) pairs inside the table only.
            string query = " select distinct MstTypeGroupId, MstTypeGroupName from dbo." + FTables.MstTypeGroups.ToString();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            // A null or empty result still yields the enum entries below.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    CommonMstData cmd = new CommonMstData();
                    cmd.Id = Convert.ToInt32(dt.Rows[i]["MstTypeGroupId"]);
                    cmd.Name = dt.Rows[i]["MstTypeGroupName"].ToString();
                    cmdList.Add(cmd);
                }
            }

            // Enum entries are appended after the database rows, in the order Enum.GetValues
            // returns them.
            foreach (FMstTypeId mstTypeId in Enum.GetValues(typeof(FMstTypeId)))
            {
                int val = Convert.ToInt32(mstTypeId);
                CommonMstData cmd = new CommonMstData(val, LoginUserSession.GetEnumDescription(mstTypeId));
                cmdList.Add(cmd);
            }
            return cmdList;
        }
        /// <summary>
        /// Content is set to the outer panel first, then the header layout and then the body layout
        /// are designed into mainGrid; the grid returned by the body step replaces mainGrid.
        /// </summary>
        private void Design()
        {
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Entry point for editing a given configuration. The incoming data is stored in
        /// _transconfigData and the grids are cleared, and the rows are filled only in Win_Loaded,
        /// after the modal window has loaded. The window is kept in win so SaveProcess can close it
        /// after a successful save; this call blocks until the window closes.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedTransactionNew(FTransFeaturesData transconfigData)
        {
            _transconfigData = transconfigData;
            int transId = Convert.ToInt32(_configData._headerData.GetCMDTValue(FConfigCols.Transaction.ToString()).Id);
            _fdh.BodyClearProcess(_configData);
            // win is assigned only here, so SaveProcess(int) expects the control to have been
            // opened through this method.
            win = new CustomWindow(this, "", "Close", "Transaction Configuration");
            win.Height = 1000;
            win.Width = 1250;
            win.Loaded += Win_Loaded;
            win.ShowDialog();
        }

        /// <summary>
        /// Puts focus on row index 0 of both grids after they have been refilled.
        /// </summary>
        private void AssignFocusToFirstRow(BFD B1bfd, BFD B2bfd)
        {
            _dexph.AssignGridControlRowFocusByIndex(B1bfd, 0);
            _dexph.AssignGridControlRowFocusByIndex(B2bfd, 0);
        }

        /// <summary>
        /// Runs once the dialog has loaded: header columns go into B1, all body columns into B2,
        /// then the first row of each is focused.
        /// </summary>
        public void Win_Loaded(object sender, RoutedEventArgs e)
        {
            BFD B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            AssignHeaderConfigData(_transconfigData, B1bfd);
            BFD B2bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
            AssignBodyConfigData(_transconfigData, B2bfd);
            AssignFocusToFirstRow(B1bfd, B2bfd);
        }

        /// <summary>
        /// Header columns always go into the BFD the caller passes, which is B1 at every call site.
        /// </summary>
        private void AssignHeaderConfigData(FTransFeaturesData transconfigData, BFD bfd)
        {          
            HeadercolsListAssignToBody(transconfigData.HeaderColsList, bfd);
        }

        /// <summary>
        /// Turns each header column into one grid row. Every row starts from a default dictionary
        /// built from the target BFD's body dictionary, so it has all the grid's keys before values
        /// are assigned. Font and colour values are stored as lookup entries, picked by matching
        /// the stored value's text against each entry's Name. Each finished row gets its edit
        /// values set to its loaded values and is then added to the grid source.
        /// </summary>
        private void HeadercolsListAssignToBody(List<TransColumnPropertiesData> headerColsList, BFD bfd)
        {
            for (int i = 0; i < headerColsList.Count(); i++)
            {
                FTransDynamicData configData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                configData.AssignKeyValue(FConfigCols.ColumnName.ToString(), headerColsList[i].ColumnName);
                configData.AssignKeyValue(FConfigCols.Caption.ToString(), headerColsList[i].Caption);
                configData.AssignKeyValue(FConfigCols.Position.ToString(), headerColsList[i].Position);

                // Keeps the raw comma-separated ids under GroupValueIds, while the GroupValue
                // column shows the resolved names; saving writes the ids, not the names.
                configData.AddMemberToDict(FConfigCols.GroupValueIds.ToString(), FDataTypes.OBJECTTYPE.ToString(), headerColsList[i].GroupValue);

                string groupValNames = GetGroupValueNames(headerColsList[i].GroupValue);
                configData.AssignKeyValue(FConfigCols.GroupValue.ToString(), groupValNames);
                // DefaultValue holds the display name and DefaultValueId the id; the save step
                // uses the id when the row has a MstTypeGroup, otherwise the text.
                configData.AssignKeyValue(FConfigCols.DefaultValue.ToString(), headerColsList[i].CommonMst.Name);
                configData.AddMemberToDict(FConfigCols.DefaultValueId.ToString(), FDataTypes.OBJECTTYPE.ToString(), headerColsList[i].CommonMst.Id);
                // The group is copied into a new CommonMstData, so the row does not hold the
                // source column's MstTypeGroup object.
                configData.AssignKeyValue(FConfigCols.MstTypeGroup.ToString(), new CommonMstData() { Id = headerColsList[i].MstTypeGroup.Id, Name = headerColsList[i].MstTypeGroup.Name });
                configData.AssignKeyValue(FConfigCols.IsRequired.ToString(), headerColsList[i].IsRequired);
                configData.AssignKeyValue(FConfigCols.IsHidden.ToString(), headerColsList[i].IsHidden);
                configData.AssignKeyValue(FConfigCols.IsReadOnly.ToString(), headerColsList[i].IsReadOnly);
                configData.AssignKeyValue(FConfigCols.IsLable.ToString(), headerColsList[i].IsLable);

                configData.AssignKeyValue(FConfigCols.Address.ToString(), headerColsList[i].Address);
                configData.AssignKeyValue(FConfigCols.Height.ToString(), headerColsList[i].Height);
                configData.AssignKeyValue(FConfigCols.Width.ToString(), headerColsList[i].Width);

                // First exact, case-sensitive Name match wins. Example: FontSize 12 selects the
                // entry named "12"; with no match the key keeps the default from the template
                // dictionary.
                List<CommonMstData> fontSize = fontSizesList.Where(x => x.Name.Equals(headerColsList[i].FontSize.ToString())).ToList();
                if (fontSize.Count > 0)
                    configData.AssignKeyValue(FConfigCols.FontSize.ToString(), fontSize[0]);

                List<CommonMstData> fontStyle = fontStylesList.Where(x => x.Name.Equals(headerColsList[i].FontWeight.ToString())).ToList();
                if (fontStyle.Count > 0)
                    configData.AssignKeyValue(FConfigCols.FontStyle.ToString(), fontStyle[0]);

                List<CommonMstData> fontType = fontTypesList.Where(x => x.Name.Equals(headerColsList[i].FontFamily.ToString())).ToList();
                if (fontType.Count > 0)
                    configData.AssignKeyValue(FConfigCols.FontType.ToString(), fontType[0]);

                List<CommonMstData> fg = ColorsList.Where(x => x.Name.Equals(headerColsList[i].Foreground.ToString())).ToList();
                if (fg.Count > 0)
                    configData.AssignKeyValue(FConfigCols.Foreground.ToString(), fg[0]);

                List<CommonMstData> bg = ColorsList.Where(x => x.Name.Equals(headerColsList[i].Background.ToString())).ToList();
                if (bg.Count > 0)
                    configData.AssignKeyValue(FConfigCols.Background.ToString(), bg[0]);

                // The source's IsRowModified is carried over, so columns already flagged stay in
                // the next save even if untouched here.
                configData.AddMemberToDict(FConfigCols.IsRowModified.ToString(), FDataTypes.BOOLEANTYPE.ToString(), headerColsList[i].IsRowModified);

                // Must come after all assignments: it makes each key's edit value equal its loaded
                // value, which CheckBoxProcess later compares against.
                AssignEditTValueForRowData(configData);
                _dexph.AddItemsToSource(bfd, configData);
            }
        }

        /// <summary>
        /// Copies every non-null TValue into TEditValue; keys whose value is null keep whatever
        /// edit value they already had.
        /// </summary>
        private void AssignEditTValueForRowData(FTransDynamicData rowData)
        {
            for (int i = 0; i < rowData._MyDict.Count; i++)
            {
                var myDict = rowData._MyDict.ElementAt(i);
                object objVal = myDict.Value.TValue;
                if (objVal != null)
                    myDict.Value.TEditValue = objVal;
            }
        }

        /// <summary>
        /// Flattens the column lists of every entry in BfdList, in list order, into the single grid
        /// passed in. Example: two BFDs with 3 and 4 columns give 7 rows. Body rows carry fewer
        /// fields than header rows: no default value, height, label flag, fonts or colours.
        /// </summary>
        private void AssignBodyConfigData(FTransFeaturesData transconfigData, BFD bfd)
        {
            for (int b = 0; b < transconfigData.BfdList.Count(); b++)
            {
                for (int i = 0; i < transconfigData.BfdList[b].bodyColsList.Count(); i++)
                {
                    FTransDynamicData configData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    configData.AssignKeyValue(FConfigCols.ColumnName.ToString(), transconfigData.BfdList[b].bodyColsList[i].ColumnName);
                    configData.AssignKeyValue(FConfigCols.Caption.ToString(), transconfigData.BfdList[b].bodyColsList[i].Caption);
                    configData.AssignKeyValue(FConfigCols.Position.ToString(), transconfigData.BfdList[b].bodyColsList[i].Position);
                    configData.AddMemberToDict(FConfigCols.GroupValueIds.ToString(), FDataTypes.OBJECTTYPE.ToString(), transconfigData.BfdList[b].bodyColsList[i].GroupValue);

                    string groupValNames = GetGroupValueNames(transconfigData.BfdList[b].bodyColsList[i].GroupValue);
                    configData.AssignKeyValue(FConfigCols.GroupValue.ToString(), groupValNames);
                    configData.AssignKeyValue(FConfigCols.MstTypeGroup.ToString(), new CommonMstData() { Id = transconfigData.BfdList[b].bodyColsList[i].MstTypeGroup.Id, Name = transconfigData.BfdList[b].bodyColsList[i].MstTypeGroup.Name });
                    configData.AssignKeyValue(FConfigCols.IsRequired.ToString(), transconfigData.BfdList[b].bodyColsList[i].IsRequired);
                    configData.AssignKeyValue(FConfigCols.IsHidden.ToString(), transconfigData.BfdList[b].bodyColsList[i].IsHidden);
                    configData.AssignKeyValue(FConfigCols.IsReadOnly.ToString(), transconfigData.BfdList[b].bodyColsList[i].IsReadOnly);

                    configData.AssignKeyValue(FConfigCols.Address.ToString(), transconfigData.BfdList[b].bodyColsList[i].Address);
                    configData.AssignKeyValue(FConfigCols.Width.ToString(), transconfigData.BfdList[b].bodyColsList[i].Width);

                    configData.AddMemberToDict(FConfigCols.IsRowModified.ToString(), FDataTypes.BOOLEANTYPE.ToString(), transconfigData.BfdList[b].bodyColsList[i].IsRowModified);

                    AssignEditTValueForRowData(configData);

                    _dexph.AddItemsToSource(bfd, configData);
                }
            }
        }

        /// <summary>
        /// Resolves a comma-separated id list to a comma-separated name list, one GetMstNameById
        /// call per id. Example: "3,7" gives name(3) + "," + name(7). A null or empty input gives
        /// an empty string, and pieces are not trimmed.
        /// </summary>
        private string GetGroupValueNames(string groupValueIds)
        {
            string valnames = string.Empty;
            if (!string.IsNullOrEmpty(groupValueIds))
            {
                string[] valIds = groupValueIds.Split(',');
                if (valIds != null && valIds.Count() > 0)
                {
                    for (int j = 0; j < valIds.Count(); j++)
                    {
                        string valName = new GetMstListHelper().GetMstNameById(valIds[j]);
                        // The comma is appended only between names, never after the last one.
                        if ((j + 1) < valIds.Count())
                        {
                            valnames = valnames + valName + ",";
                        }
                        else
                            valnames += valName;
                    }
                }
            }
            return valnames;
        }



        #region LandeVelTransInterface Implementation
        /// <summary>
        /// No action is taken when a date changes; returning 1 is all this callback does.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 1;
        }
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            return 1;
        }

        /// <summary>
        /// Lists every master entry of the given type and marks as Selected those whose Id, as
        /// text, equals one of the comma-separated ids in the row's GroupValueIds. Matching is
        /// exact string comparison, so a stored " 7" with a space would not select Id 7.
        /// </summary>
        private List<CommonMstData> GetGroupValuesList(long mstTypeId, FTransDynamicData rowData)
        {
            DataTable dt = new GetMstListHelper().GetAllMstGroupsList(mstTypeId);
            List<CommonMstData> cmdList = new List<CommonMstData>();
            string[] valIds = null;
            string selGroupIds = rowData.GetStringTValue(FConfigCols.GroupValueIds.ToString());
            if (!string.IsNullOrEmpty(selGroupIds))
            {
                valIds = selGroupIds.Split(',');
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                CommonMstData cmd = new CommonMstData();
                cmd.Id = Convert.ToInt64(dt.Rows[i]["MstId"]);
                cmd.Name = dt.Rows[i]["Name"].ToString();
                if (valIds != null && valIds.Contains(cmd.Id.ToString()))
                    cmd.Selected = true;
                cmdList.Add(cmd);
            }
            return cmdList;
        }

        /// <summary>
        /// Fills combo item sources by column Address. Addresses starting with "H" cover the
        /// GroupValue and UserRole combos; B1 covers font, colour and MstTypeGroup; B2 covers only
        /// MstTypeGroup. Other columns are left unchanged and 1 is always returned.
        /// </summary>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // The GroupValue combo uses the row saved by GetGroupValueWindow, not the
                        // rowData argument, because the combo sits in the popup's own header.
                        case "GroupValue":                          
                            // Stays 0 when no group-value row has been opened yet.
                            int typeId = 0;
                            if(_groupValRowData!=null)
                             typeId = Convert.ToInt32(_groupValRowData.GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id);
                            List<CommonMstData> row = GetGroupValuesList(typeId, _groupValRowData);
                            // A sender that is not a ComboBox is silently ignored.
                            ComboBox cb = sender as ComboBox;
                            if (cb != null)
                                cb.ItemsSource = row;                        
                            break;
                        // Every UserRole combo shares the same cached list instance.
                        case "UserRole":                           
                            List<CommonMstData> ur = userrolesList;
                            ComboBox cbur = sender as ComboBox;
                            if (cbur != null)
                                cbur.ItemsSource = ur;                        
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "FontSize":
                            List<CommonMstData> fs = fontSizesList;
                            _dexph.SetItemssourceToList(sender, fs);                            
                            break;
                        case "FontStyle":
                            List<CommonMstData> ft = fontStylesList;
                            _dexph.SetItemssourceToList(sender, ft);                           
                            break;
                        case "FontType":
                            List<CommonMstData> fts = fontTypesList;
                            _dexph.SetItemssourceToList(sender, fts);                          
                            break;
                        case "Foreground":
                            List<CommonMstData> fg = ColorsList;
                            _dexph.SetItemssourceToList(sender, fg);
                            break;
                        case "Background":
                            List<CommonMstData> bg = ColorsList;
                            _dexph.SetItemssourceToList(sender, bg);
                            break;
                        case "MstTypeGroup":
                            List<CommonMstData> mgs = MstTypeGroupsList;
                            _dexph.SetItemssourceToList(sender, mgs);                           
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B2.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "MstTypeGroup":
                            List<CommonMstData> mgs = MstTypeGroupsList;
                            _dexph.SetItemssourceToList(sender, mgs);
                            break;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Selection changes take no action; edits are picked up from the row data when saving.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }
        /// <summary>
        /// Returns null; row edit endings are not handled by this control.
        /// </summary>
        public FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            return null;
        }

        /// <summary>
        /// Returns null; no row modification logic applies here.
        /// </summary>
        public FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            return null;
        }

        /// <summary>
        /// No local events are handled; always returns 1.
        /// </summary>
        public int ForLocalSelfEventsProcess(object sender, object colData)
        {
            return 1;
        }
        /// <summary>
        /// Losing keyboard focus has no effect here.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }

        /// <summary>
        /// Dispatches the header buttons by ColumnName: Save, Get, RestoreDefault and SaveAs.
        /// Buttons outside "H" addresses, or with other names, do nothing.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Save":                            
                            SaveProcess();                           
                            break;
                        case "Get":
                            GetProcess(sender);
                            break;
                        case "RestoreDefault":
                            RestoreDefaultProcess(sender);
                            break;
                        case "SaveAs":
                            SaveAsProcess();
                            break;
                    }
                }
            }

            return 1;
        }
        /// <summary>
        /// Reloads both grids from the restore configuration, but only when a transaction and user
        /// role are selected. The transaction id used to merge user-defined columns comes from the
        /// restored configuration's own header, not from _configData. The grids are cleared before
        /// refilling, SendSMS and SendEmail are reset to false, and the window size comes from the
        /// restored configuration.
        /// </summary>
        private void RestoreDefaultProcess(object sender)
        {
            if (HeaderValidation())
            {
                FTransFeaturesData configData;
                if (_ifusilConfig != null)
                {
                    configData = _ifusilConfig.GetTransConfigRestoreClick(sender);
                }
                else
                {
                    configData = new FTransFeaturesData(0);
                }
                configData = new FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(Convert.ToInt32(configData._headerData.GetCMDTValue(FConfigCols.Transaction.ToString()).Id), configData);
                // Clearing first keeps the restored rows from being appended to the current ones.
                _fdh.BodyClearProcess(_configData);
                var B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);                
                AssignHeaderConfigData(configData, B1bfd);
                var B2bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
                AssignBodyConfigData(configData, B2bfd);
                _configData._headerData.AssignKeyValue(FConfigCols.SendSMS.ToString(), false);
                _configData._headerData.AssignKeyValue(FConfigCols.SendEmail.ToString(), false);
                _configData._headerData.AssignKeyValue(FConfigCols.WindowHeight.ToString(), configData.WindowHeight);
                _configData._headerData.AssignKeyValue(FConfigCols.WindowWidth.ToString(), configData.WindowWidth);
                AssignFocusToFirstRow(B1bfd, B2bfd);
            }
        }

        /// <summary>
        /// Copies the current configuration under a new menu item name. It needs a selected
        /// transaction, opens a name and voucher-series dialog, rejects a name already used by a
        /// type-2 menu item, then creates the menu item through the stored procedure. The
        /// configuration JSON is saved under the id the procedure returns. Each step runs only if
        /// the previous one succeeded, and the grids are cleared only after the final save returns
        /// an empty result.
        /// </summary>
        private void SaveAsProcess()
        {
            int menuItemId = Convert.ToInt32(_configData._headerData.GetCMDTValue(FConfigCols.Transaction.ToString()).Id);
            if (menuItemId > 0)
            {
                // Takes the first type-2 menu item whose id is the selected transaction.
                LandevelMenuItemData fMenu = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(2) && x.MenuItemId.Equals(menuItemId)).ToList()[0];
                SaveAsConfigurationUC cu = new SaveAsConfigurationUC();
                cu.comboPosition.Text = fMenu.MenuItemName;
                CustomWindow cw = new CustomWindow(cu, "OK", "Cancel", "Save As");
                cw.Width = 200;
                cw.Height = 200;
                cw.ShowDialog();
                if (cw.OKClicked)
                {
                    string menuName = cu.txtName.Text;
                    string voucherSeries = cu.txtVoucherSeries.Text;

                    // for checking
                    List<LandevelMenuItemData> trConfigDataList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(2) && x.MenuItemName.Equals(menuName)).ToList();
                    if (trConfigDataList.Count > 0)
                    {
                        new CustomMessageBox(MessageType.INFO, "Given Name Exists Please Select Another Name").ShowDialog();
                        return;
                    }
                    // The new item is given the same parent as the base item, used both as
                    // PositionId and as MenuItemParentId.
                    int positionId = fMenu.MenuItemParentId;
                    // Must run before GetXElementForSave, which reads UMenuItemId.
                    UserDefinedMenuItemGeneration();
                    XElement screenConfig = GetXElementForSave(menuItemId, positionId, menuName, voucherSeries);
                    if (screenConfig != null)
                    {
                        string ownerResult = new DataConnHelper().GetResultFromDataBase(SPName.procGarneVoIU_USER_DEFINED_MENU_ITEMS.ToString(), screenConfig, TransType.SAVE.ToString());
                        if (!string.IsNullOrEmpty(ownerResult))
                        {
                            // The procedure's non-empty result is taken as the new menu item id;
                            // non-numeric text would make Convert.ToInt32 throw.
                            int newMenuItemId = Convert.ToInt32(ownerResult);
                            // save data
                            string inputstr = GetXElementForScreenConfigurationDataNew(newMenuItemId);
                            if (inputstr != null && !string.IsNullOrEmpty(inputstr))
                            {
                                string finalResult = SaveConfigInTransConfiguration(newMenuItemId, inputstr);
                                // An empty result from the save query counts as success.
                                if (string.IsNullOrEmpty(finalResult))
                                {
                                    SaveMsgAndClearProcess();
                                }
                            }
                        }
                    }
                }
            }
            else
                new CustomMessageBox(MessageType.INFO, "Please select Transaction.").ShowDialog();
        }

        /// <summary>
        /// Builds a single Menu/MenuData element whose attributes describe the new menu item.
        /// TransId repeats the base menu item id, and the user role is read from the header at call
        /// time.
        /// </summary>
        private XElement GetXElementForSave(int baseMenuItemId, int positionId, string menuName, string voucherSeries)
        {
            XElement screenConfig =
                        new XElement("Menu",
                        new XElement("MenuData",
                        new XAttribute("UserMenuItemId", UMenuItemId),
                        new XAttribute("BaseMenuItemId", baseMenuItemId),
                        new XAttribute("TransId", baseMenuItemId),
                        new XAttribute("UserMenuItemName", menuName),
                        new XAttribute("PositionId", positionId),
                        new XAttribute("UserRoleId", _configData._headerData.GetCMDTValue(FConfigCols.UserRole.ToString()).Id),
                        new XAttribute("MenuItemParentId", positionId),
                        new XAttribute("DefaultVoucherSeries", voucherSeries)
                        )
                        );
            return screenConfig;
        }

        /// <summary>
        /// The value returned by GetMaxMenuItemId is passed to CheckMenuItemIdExistOrNot, and that
        /// second result is what GetXElementForSave writes.
        /// </summary>
        private void UserDefinedMenuItemGeneration()
        {
            UMenuItemId = new FConfigHelper().GetMaxMenuItemId(UMenuItemId);
            UMenuItemId = new FConfigHelper().CheckMenuItemIdExistOrNot(UMenuItemId);
        }

        /// <summary>
        /// Loads the saved configuration for the selected transaction and user role. The grids are
        /// cleared before validation, so a failed check still leaves them empty. The feature set is
        /// then extended in a fixed order: other tabs' columns for the menu item, then user-defined
        /// columns, then saved values for the (menu item, user role) pair. When saved JSON exists
        /// the header's SMS, email and window size are taken from it; rows are assigned in every
        /// case.
        /// </summary>
        private void GetProcess(object sender)
        {
            int menuItemId = Convert.ToInt32(_configData._headerData.GetCMDTValue(FConfigCols.Transaction.ToString()).Id);
            long userRoleId = _configData._headerData.GetCMDTValue(FConfigCols.UserRole.ToString()).Id;
            LandevelMenuItemData fMenu = new LandevelMenuItemData();
            // When no menu item matches, an empty LandevelMenuItemData is used.
            List<LandevelMenuItemData> transData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList();
            if (transData.Count > 0)
            {
                fMenu = transData[0];
            }
            _fdh.BodyClearProcess(_configData);
            if (HeaderValidation())
            {
                FTransFeaturesData configData;
                if (_ifusilConfig != null)
                {
                    configData = _ifusilConfig.GetTransConfigBtnClick(sender);
                }
                else
                {
                    configData = new FTransFeaturesData(0);
                }
                configData = new FScreenConfigData().GetOtherTabsColumns(fMenu, configData);
                configData = new FApplyScreenConfigHelper().GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
                configData = new FApplyScreenConfigHelper().GetTransConfigurationValues(menuItemId, userRoleId, configData);
                if (!string.IsNullOrEmpty(configData.configJSONFormat))
                {
                    _configData._headerData.AssignKeyValue(FConfigCols.SendSMS.ToString(), Convert.ToInt32(configData.SendSMS));
                    _configData._headerData.AssignKeyValue(FConfigCols.SendEmail.ToString(), Convert.ToInt32(configData.SendEmail));
                    _configData._headerData.AssignKeyValue(FConfigCols.WindowHeight.ToString(), configData.WindowHeight);
                    _configData._headerData.AssignKeyValue(FConfigCols.WindowWidth.ToString(), configData.WindowWidth);

                    // Whatever the parse finds, the same AssignBodyDataSource call follows in both
                    // branches.
                    JArray parsed = JsonConvert.DeserializeObject<JArray>(configData.configJSONFormat);
                    if (parsed != null && parsed.Children().Count() > 0)
                    {
                        AssignBodyDataSource(configData);
                    }
                    else
                    {
                        AssignBodyDataSource(configData);
                    }
                }
                else
                {
                    AssignBodyDataSource(configData);
                }
            }
        }

        /// <summary>
        /// Appends rows without clearing, so callers clear first. Empty or null header or body
        /// lists leave that grid untouched, and focus moves to the first row only of grids that
        /// were filled.
        /// </summary>
        private void AssignBodyDataSource(FTransFeaturesData configData)
        {
            if (configData.HeaderColsList != null && configData.HeaderColsList.Count > 0)
            {
                BFD B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                HeadercolsListAssignToBody(configData.HeaderColsList, B1bfd);
                _dexph.AssignGridControlRowFocusByIndex(B1bfd, 0);
            }
            if (configData.BfdList != null && configData.BfdList.Count() > 0)
            {
                BFD B2bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
                AssignBodyConfigData(configData, B2bfd);
                _dexph.AssignGridControlRowFocusByIndex(B2bfd, 0);
            }
        }

        /// <summary>
        /// Saves only after Validation passes, under the selected transaction's id; saveClicked is
        /// set true either way.
        /// </summary>
        private void SaveProcess()
        {
            if (Validation())
            {
                SaveProcess(Convert.ToInt32(_configData._headerData.GetCMDTValue(FConfigCols.Transaction.ToString()).Id));              
            }
            saveClicked = true;
        }

        /// <summary>
        /// Needs header validation plus at least one row in B1 or B2, counting all rows, not just
        /// modified ones. Example: 0 rows in B1 and 5 in B2 passes.
        /// </summary>
        private bool Validation()
        {
            if (HeaderValidation())
            {
                var B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                var B2bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
                if (_dexph.GetRowsCountOfBody(B1bfd) > 0 || _dexph.GetRowsCountOfBody(B2bfd) > 0)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.INFO, "Body Shold not be empty.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Checks Transaction before UserRole, so only one message shows even if both are missing;
        /// an Id of 0 or less counts as not selected.
        /// </summary>
        private bool HeaderValidation()
        {
            if (_configData._headerData.GetCMDTValue(FConfigCols.Transaction.ToString()).Id > 0)
            {
                if (_configData._headerData.GetCMDTValue(FConfigCols.UserRole.ToString()).Id > 0)
                {
                    return true;
                }
                else
                    new CustomMessageBox(MessageType.INFO, "Please Select User Role.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.INFO, "Please Select Transaction.").ShowDialog();
            return false;
        }

        /// <summary>
        /// Builds the JSON and stores it; on an empty result it shows the success message, clears
        /// the grids, reloads the screen for this menu item with refreshClicked raised for the
        /// duration, and closes win.
        /// </summary>
        private void SaveProcess(int menuItemId)
        {
            string inputstr = GetXElementForScreenConfigurationDataNew(menuItemId);
            if (inputstr != null && !string.IsNullOrEmpty(inputstr))
            {
                string fResult = SaveConfigInTransConfiguration(menuItemId, inputstr);
                if (string.IsNullOrEmpty(fResult))
                {
                    SaveMsgAndClearProcess();
                    // refreshClicked is true only while AssignScreenToContentPanel runs and is
                    // reset right after.
                    LoginUserSession.refreshClicked = true;
                    new MainWindowPanelHelper().AssignScreenToContentPanel(menuItemId);
                    win.Close();
                    LoginUserSession.refreshClicked = false;
                }
            }
        }

        /// <summary>
        /// Sends one batch that deletes the existing row for this (menu item, user role) pair and
        /// inserts the new JSON with 0 in the last column. The JSON sits inside single quotes in
        /// the query, which is why the row builders double every apostrophe in their values.
        /// Callers treat an empty result as success.
        /// </summary>
        private string SaveConfigInTransConfiguration(int menuItemId, string inputstr)
        {
            long userRoleId = _configData._headerData.GetCMDTValue(FConfigCols.UserRole.ToString()).Id;
            string query = "delete from dbo.TransConfiguration Where" +
                            " MenuItemId = " + menuItemId.ToString() + " and UserRoleId = " + userRoleId.ToString() +
                            " Insert into dbo.TransConfiguration values (" + menuItemId.ToString() + "," + userRoleId.ToString() + ",'" + inputstr + "',0)";
            return new GetDataBaseResultHelper().GetResultFromDB(query);
        }

        /// <summary>
        /// Returns a JSON string, not XML, shaped as
        /// {"Header":{...},"BodyData":{"B1":[...]},"NewBodyData":{"B2":[...]}}. Only rows whose
        /// IsRowModified is true are written, and RNo counts those rows from 1. Example: rows 2 and
        /// 7 modified out of 10 get RNo 1 and 2. Header values are read from _configData at call
        /// time.
        /// </summary>
        private string GetXElementForScreenConfigurationDataNew(int menuItemId)
        {
            Dictionary<string, object> headerDict = new Dictionary<string, object>();
            headerDict.Add("MenuItemId", menuItemId);
            headerDict.Add("UserRoleId", _configData._headerData.GetCMDTValue(FConfigCols.UserRole.ToString()).Id);
            headerDict.Add("SendSMS", Convert.ToInt32(_configData._headerData.GetBooleanTValue(FConfigCols.SendSMS.ToString())));
            headerDict.Add("SendEmail", Convert.ToInt32(_configData._headerData.GetBooleanTValue(FConfigCols.SendEmail.ToString())));
            headerDict.Add("WindowHeight", _configData._headerData.GetDoubleTValue(FConfigCols.WindowHeight.ToString()));
            headerDict.Add("WindowWidth", _configData._headerData.GetDoubleTValue(FConfigCols.WindowWidth.ToString()));

            var B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            List<FTransDynamicData> mList = _dexph.GetBodyDataSource(B1bfd).ToList();
            List<Dictionary<string, object>> mDictList = new List<Dictionary<string, object>>();
            // With no modified rows B1 serializes as an empty array.
            if (mList != null)
            {
                List<FTransDynamicData> rowList = mList.Where(x => x.GetBooleanTValue(FConfigCols.IsRowModified.ToString())).ToList();
                if (rowList != null && rowList.Count > 0)
                {
                    for (int i = 0; i < rowList.Count; i++)
                    {
                        string defValue = string.Empty;
                        string defValId = rowList[i].GetStringTValue(FConfigCols.DefaultValueId.ToString());
                        string testValue = rowList[i].GetStringTValue(FConfigCols.DefaultValue.ToString());
                        CommonMstData errCMd = rowList[i].GetCMDTValue(FConfigCols.MstTypeGroup.ToString());

                        // Picks the stored default. When the row has a MstTypeGroup, the id is
                        // stored, and an id of "0" leaves it empty; otherwise the typed text is
                        // stored. Example: group 5 with id "42" stores "42"; no group with text
                        // "Cash" stores "Cash".
                        if (errCMd.Id > 0)
                        {
                            if (!defValId.Equals("0"))
                                defValue = defValId;
                        }
                        else
                            defValue = testValue;
                        Dictionary<string, object> bPListDict = new Dictionary<string, object>();
                        bPListDict.Add("RNo", i + 1);
                        bPListDict.Add("ColumnName", rowList[i].GetStringTValue(FConfigCols.ColumnName.ToString()));

                        bPListDict.Add("Caption", rowList[i].GetStringTValue(FConfigCols.Caption.ToString()));
                        bPListDict.Add("DefaultValue", defValue);
                        bPListDict.Add("GroupValue", rowList[i].GetStringTValue(FConfigCols.GroupValueIds.ToString()));
                        
                        bPListDict.Add("Height", rowList[i].GetDoubleTValue(FConfigCols.Height.ToString()));
                        bPListDict.Add("Width", rowList[i].GetDoubleTValue(FConfigCols.Width.ToString()));
                        bPListDict.Add("IsHidden", rowList[i].GetBooleanTValue(FConfigCols.IsHidden.ToString()));
                        bPListDict.Add("IsReadOnly", rowList[i].GetBooleanTValue(FConfigCols.IsReadOnly.ToString()));
                        bPListDict.Add("IsRequired", rowList[i].GetBooleanTValue(FConfigCols.IsRequired.ToString()));
                        bPListDict.Add("Position", rowList[i].GetIntTValue(FConfigCols.Position.ToString()));

                        // Colours and fonts store the selected entry's Name only when its Id is
                        // above 0; otherwise an empty string, except FontSize, which falls back to
                        // "0".
                        var fg = rowList[i].GetCMDTValue(FConfigCols.Foreground.ToString());
                        bPListDict.Add("Foreground", (fg.Id > 0) ? fg.Name : string.Empty);
                        var bg = rowList[i].GetCMDTValue(FConfigCols.Background.ToString());
                        bPListDict.Add("Background", (bg.Id > 0) ? bg.Name : string.Empty);
                        var fs = rowList[i].GetCMDTValue(FConfigCols.FontSize.ToString());                        
                        bPListDict.Add("FontSize", (fs.Id > 0) ? fs.Name : "0");
                        var ff = rowList[i].GetCMDTValue(FConfigCols.FontType.ToString());
                        bPListDict.Add("FontFamily", (ff.Id > 0) ? ff.Name : string.Empty);
                        var fws = rowList[i].GetCMDTValue(FConfigCols.FontStyle.ToString());
                        bPListDict.Add("FontWeight", (fws.Id > 0) ? fws.Name : string.Empty);

                        bPListDict.Add("Unload", rowList[i].GetBooleanTValue(FConfigCols.Unload.ToString()));

                        bPListDict.Add("Address", rowList[i].GetStringTValue(FConfigCols.Address.ToString()));
                        bPListDict.Add("IsLable", rowList[i].GetBooleanTValue(FConfigCols.IsLable.ToString()));
                        bPListDict.Add("MstTypeGroup", rowList[i].GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id);

                        // Any value whose text contains an apostrophe is replaced by its string
                        // form with each apostrophe doubled. Example: Caption "Cust's" becomes
                        // "Cust''s". A non-string value hit this way is stored as a string.
                        List<KeyValuePair<string, object>> replacedData = bPListDict.Where(x => x.Value.ToString().Contains("'")).ToList();
                        if (replacedData.Count > 0)
                        {
                            foreach (KeyValuePair<string, object> item in replacedData)
                            {
                                bPListDict[item.Key] = item.Value.ToString().Replace("'", "''");
                            }
                        }
                        mDictList.Add(bPListDict);
                    }
                }
            }

            List<Dictionary<string, object>> newBPListDictHeader = new List<Dictionary<string, object>>();
            var B2bfd = _fdh.GetBFD(FTabs.B2.ToString(), _configData);
            List<FTransDynamicData> bblist = _dexph.GetBodyDataSource(B2bfd).ToList();
            if (bblist != null)
            {
                List<FTransDynamicData> rowList = bblist.Where(x => x.GetBooleanTValue(FConfigCols.IsRowModified.ToString())).ToList();
                if (rowList != null && rowList.Count > 0)
                {
                    for (int i = 0; i < rowList.Count; i++)
                    {
                        // B2 rows carry fewer keys than B1 rows: no default value, height, fonts,
                        // colours, address-label flag or row-specific defaults.
                        Dictionary<string, object> bdictbb = new Dictionary<string, object>();
                        bdictbb.Add("RNo", i + 1);
                        bdictbb.Add("ColumnName", rowList[i].GetStringTValue(FConfigCols.ColumnName.ToString()));

                        bdictbb.Add("Caption", rowList[i].GetStringTValue(FConfigCols.Caption.ToString()));
                        bdictbb.Add("GroupValue", rowList[i].GetStringTValue(FConfigCols.GroupValueIds.ToString()));
                        
                        bdictbb.Add("Width", rowList[i].GetDoubleTValue(FConfigCols.Width.ToString()));
                        bdictbb.Add("IsHidden", rowList[i].GetBooleanTValue(FConfigCols.IsHidden.ToString()));
                        bdictbb.Add("IsReadOnly", rowList[i].GetBooleanTValue(FConfigCols.IsReadOnly.ToString()));
                        bdictbb.Add("IsRequired", rowList[i].GetBooleanTValue(FConfigCols.IsRequired.ToString()));
                        bdictbb.Add("Position", rowList[i].GetIntTValue(FConfigCols.Position.ToString()));

                        bdictbb.Add("Address", rowList[i].GetStringTValue(FConfigCols.Address.ToString()));

                        bdictbb.Add("MstTypeGroup", rowList[i].GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id);
                        bdictbb.Add("Unload", rowList[i].GetBooleanTValue(FConfigCols.Unload.ToString()));

                        List<KeyValuePair<string, object>> replacedData = bdictbb.Where(x => x.Value.ToString().Contains("'")).ToList();
                        if (replacedData.Count > 0)
                        {
                            foreach (KeyValuePair<string, object> item in replacedData)
                            {
                                bdictbb[item.Key] = item.Value.ToString().Replace("'", "''");
                            }
                        }
                        newBPListDictHeader.Add(bdictbb);
                    }
                }
            }

            // The three parts are serialized separately and merged into one object; their
            // top-level keys differ, so the merge simply combines them, and Union array handling
            // would only apply to a shared key.
            var jplVal = new { BodyData = new { B1 = mDictList } };
            var jphVal = new { Header = headerDict };
            var jplNewVal = new { NewBodyData = new { B2 = newBPListDictHeader } };

            string headerJson = JsonConvert.SerializeObject(jphVal);
            string bodyJson = JsonConvert.SerializeObject(jplVal);
            string newBodyJson = JsonConvert.SerializeObject(jplNewVal);

            JObject dataJson = JObject.Parse(headerJson);
            JObject data2 = JObject.Parse(bodyJson);
            JObject jNewBodyB = JObject.Parse(newBodyJson);
            dataJson.Merge(data2, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            });
            dataJson.Merge(jNewBodyB, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            });
            // JObject.ToString uses indented formatting, so the stored text contains line breaks.
            return dataJson.ToString();
        }

        /// <summary>
        /// Returns the row's IsRowModified flag unchanged.
        /// </summary>
        private bool CheckRowModiedStatus(FTransDynamicData rowData)
        {
            if (rowData.GetBooleanTValue(FConfigCols.IsRowModified.ToString()))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Shared success path for Save and Save As: message, clear both grids, then set
        /// saveClicked.
        /// </summary>
        private void SaveMsgAndClearProcess()
        {
            new CustomMessageBox(MessageType.INFO, "Configuration saved successfully.").ShowDialog();
            _fdh.BodyClearProcess(_configData);
            saveClicked = true;
        }
        /// <summary>
        /// Marks a row modified when a checkbox differs from its loaded value. The baseline is the
        /// column's edit value, parsed with bool.TryParse and false when missing or unparseable.
        /// Example: IsHidden loaded false and ticked makes true versus false, so the row is
        /// flagged; unticked again, the values match and IsRowModified returns to its own loaded
        /// value.
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                var editVal = rowData.GetValue(columnData.ColumnName);
                bool editBoolVal = false;
                if (editVal != null && editVal.TEditValue != null)
                {                   
                    bool.TryParse(editVal.TEditValue.ToString(), out editBoolVal);
                }               
                bool curVal = rowData.GetBooleanTValue(columnData.ColumnName);
                if (editBoolVal != curVal)
                {
                    rowData.AssignKeyValue(FConfigCols.IsRowModified.ToString(), true);
                }
                else
                {
                   rowData.AssignKeyValue(FConfigCols.IsRowModified.ToString(), rowData.GetEditTValue(FConfigCols.IsRowModified.ToString()));
                }
            }
          return 1;
        }

        /// <summary>
        /// Builds the Assign Group Value menu item; a new instance is made for each grid it is
        /// attached to.
        /// </summary>
        MenuItem GetGroupValMenuItem()
        {
            MenuItem defMenuItem = new MenuItem();
            defMenuItem.Name = "AssignGroupValue";
            defMenuItem.Header = "Assign Group Value";
            defMenuItem.Click += assGVMenuItem_Click;
            return defMenuItem;
        }

        /// <summary>
        /// Opens the group-value popup only for a row, taken from the menu Tag, whose MstTypeGroup
        /// Id is above 0; otherwise nothing happens.
        /// </summary>
        private void assGVMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (defValcontextMenu.Tag != null)
            {
                FTransDynamicData rowData = (defValcontextMenu.Tag as FTransDynamicData);
                int mstTypeId = 0;
                if (rowData != null)
                    mstTypeId = Convert.ToInt32(rowData.GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id);
                if (mstTypeId > 0)
                {
                    GetGroupValueWindow(mstTypeId, rowData);
                }
            }
        }
        /// <summary>
        /// Dialog opened by GettingConfigurationValuesOfSelectedTransactionNew; SaveProcess(int)
        /// closes it.
        /// </summary>
        CustomWindow win;
        /// <summary>
        /// Configuration handed in for display; read by Win_Loaded.
        /// </summary>
        FTransFeaturesData _transconfigData;
        /// <summary>
        /// Row being edited by the group-value popup; set when the popup opens, read by
        /// ComboBoxLoadedProcess and btnOk_Click, and never reset afterwards.
        /// </summary>
        private FTransDynamicData _groupValRowData;
        /// <summary>
        /// Popup feature set whose header holds the GroupValue selection read by btnOk_Click.
        /// </summary>
        FTransFeaturesData gvconfigData;
        /// <summary>
        /// Builds a separate 300x300 popup grid with the group-value columns, using the same design
        /// steps as the main grid. It saves the row first so the GroupValue combo can preselect its
        /// current ids. A fresh window and OK handler are created for each call.
        /// </summary>
        private void GetGroupValueWindow(int mstTypeId, FTransDynamicData rowData)
        {
            _groupValRowData = rowData;
            if (mstTypeId > 0)
            {
                string colName = rowData.GetStringTValue(FConfigCols.ColumnName.ToString());
                CustomGrid gvMazin = new CustomGrid();
                CustomGrid gv = _oth.MainGridProcess(gvMazin);
                gvconfigData = new FTransFeaturesData(0);
                gvconfigData = new FTransConfingurationNewDesign(this).GetGroupValueCols(gvconfigData);
                _dh.GetHeaderDesignProcess(gvconfigData, gvMazin);

                gvMazin = _dh.BodyDesignProcess(gvconfigData, gvMazin);
                CustomWindow gwin = new CustomWindow(gv, "Ok", "Close", "Assign " + colName + " Group Value");
                gwin.Height = 300;
                gwin.Width = 300;
                gwin.btnOk.Click += btnOk_Click;
                gwin.ShowDialog();
            }
        }

        /// <summary>
        /// Writes the popup's selection back to the saved row. It runs only when GroupValue holds a
        /// List&lt;CommonMstData&gt;, and joins names and ids with commas. Example: entries {3,"A"}
        /// and {7,"B"} give "A,B" and "3,7". An empty list stores empty strings and still flags the
        /// row modified.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_groupValRowData != null)
            {
                var editVal = gvconfigData._headerData.GetValue(FConfigCols.GroupValue.ToString());
                if (editVal != null && editVal.TValue != null && editVal.TValue is List<CommonMstData>)
                {
                    string nameStr = string.Empty;
                    string idStr = string.Empty;
                    List<CommonMstData> editListVal = editVal.TValue as List<CommonMstData>;
                    for (int i = 0; i < editListVal.Count; i++)
                    {
                        if ((i + 1) < editListVal.Count)
                        {
                            nameStr = nameStr + editListVal[i].Name + ",";
                            idStr = idStr + editListVal[i].Id.ToString() + ",";
                        }
                        else
                        {
                            nameStr += editListVal[i].Name;
                            idStr += editListVal[i].Id.ToString();
                        }
                    }
                    _groupValRowData.AssignKeyValue(FConfigCols.GroupValue.ToString(), nameStr);
                    // Ids are stored as text, matching what GetGroupValuesList splits on commas.
                    _groupValRowData.AddMemberToDict(FConfigCols.GroupValueIds.ToString(), FDataTypes.OBJECTTYPE.ToString(), idStr);
                    _groupValRowData.AssignKeyValue(FConfigCols.IsRowModified.ToString(), true);
                }
            }
        }
        /// <summary>
        /// Builds the Assign Default Value menu item.
        /// </summary>
        MenuItem GetDefValMenuItem()
        {
            MenuItem defMenuItem = new MenuItem();
            defMenuItem.Name = "AssignDefaultValue";
            defMenuItem.Header = "Assign Default Value";
            defMenuItem.Click += assDVMenuItem_Click;
            return defMenuItem;
        }
        /// <summary>
        /// Opens the default-value popup for a row that has a MstTypeGroup, taken from the menu
        /// Tag. For a BinId row it first copies the LocationId row's default name and id from B1
        /// onto this row under the LocationId key. For StorageBinId or StorageBin rows it copies
        /// the BinId row's default under the BinId key. Only the first matching B1 row is used, and
        /// a missing one skips the copy.
        /// </summary>
        private void assDVMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (defValcontextMenu.Tag != null)
            {
                FTransDynamicData rowData = (defValcontextMenu.Tag as FTransDynamicData);
                int mstTypeId = 0;
                if (rowData != null)
                    mstTypeId = Convert.ToInt32(rowData.GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id);
                if (mstTypeId > 0)
                {
                    string cName = rowData.GetStringTValue(FConfigCols.ColumnName.ToString());
                    BFD B1bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
                    CommonMstData loccmd = new CommonMstData();
                    if (cName.Equals(FCols.BinId.ToString()))
                    {
                        List<FTransDynamicData> bodyList = _dexph.GetBodyDataSource(B1bfd).ToList();
                        if (bodyList != null)
                        {
                            List<FTransDynamicData> locList = bodyList.Where(x => x.GetStringTValue(FConfigCols.ColumnName.ToString()).Equals(FCols.LocationId.ToString())).ToList();
                            if (locList != null && locList.Count > 0)
                            {
                                long _txtlocId = 0;
                                string _txtlocName = locList[0].GetStringTValue(FConfigCols.DefaultValue.ToString());
                                string valueId = locList[0].GetStringTValue(FConfigCols.DefaultValueId.ToString());
                                // An id that does not parse as a number leaves the copied entry's
                                // Id at 0.
                                long.TryParse(valueId, out  _txtlocId);
                                loccmd.Id = _txtlocId;
                                loccmd.Name = _txtlocName;

                                rowData.AddMemberToDict(locList[0].GetStringTValue(FConfigCols.ColumnName.ToString()), FDataTypes.CMDTYPE.ToString(), loccmd);
                            }
                        }
                    }
                    if (cName.Equals(FCols.StorageBinId.ToString()) || cName.Equals(FColumnNames.StorageBin.ToString()))
                    {
                        List<FTransDynamicData> bodyList = _dexph.GetBodyDataSource(B1bfd).ToList();
                        if (bodyList != null)
                        {
                            List<FTransDynamicData> locList = bodyList.Where(x => x.GetStringTValue(FConfigCols.ColumnName.ToString()).Equals(FCols.BinId.ToString())).ToList();
                            if (locList != null && locList.Count > 0)
                            {
                                long _txtlocId = 0;
                                string _txtlocName = locList[0].GetStringTValue(FConfigCols.DefaultValue.ToString());
                                string valueId = locList[0].GetStringTValue(FConfigCols.DefaultValueId.ToString());
                                long.TryParse(valueId, out  _txtlocId);
                                loccmd.Id = _txtlocId;
                                loccmd.Name = _txtlocName;

                                rowData.AddMemberToDict(locList[0].GetStringTValue(FConfigCols.ColumnName.ToString()), FDataTypes.CMDTYPE.ToString(), loccmd);
                            }
                        }
                    }
                    GetDefaultValueWindow(mstTypeId, rowData, rowData.GetStringTValue(FConfigCols.ColumnName.ToString()));
                }
            }
        }
        /// <summary>
        /// Column name of the row being edited; picks the popup header key in both the pre-fill and
        /// the OK handler.
        /// </summary>
        private string _rowColName;
        /// <summary>
        /// Row edited by the default-value popup; written back by DVOKClickProcess and never reset
        /// after the popup closes.
        /// </summary>
        private FTransDynamicData _defValRowData;
        FTransFeaturesData dvconfigData;
        private CustomWindow dvcwin;
        /// <summary>
        /// Builds the default-value popup, whose columns depend on the type group, column name and
        /// the row's GroupValueIds, and pre-fills it with the row's current default. The header key
        /// is LocationId or BinId for those column names and DefaultValue otherwise. Example:
        /// "StorageBinId" maps to DefaultValue. BinId and StorageBinId rows copy their entry under
        /// that key and set the column-named key when the stored id is above 0. Other rows get a
        /// name and id entry when they have a type group, else the plain text.
        /// </summary>
        private void GetDefaultValueWindow(int mstTypeId,  FTransDynamicData rowData,string colName)
        {
            _rowColName = colName;
            _defValRowData = rowData;
            CustomGrid dvMazin = new CustomGrid(); 
            CustomGrid dvc = _oth.MainGridProcess(dvMazin);
            dvconfigData = new FTransFeaturesData(0);
            string groupVal = _defValRowData.GetStringTValue(FConfigCols.GroupValueIds.ToString());
            dvconfigData = new FTransConfingurationNewDesign(this).GetDefaultValueCols(dvconfigData, mstTypeId, colName, groupVal);
            _dh.GetHeaderDesignProcess(dvconfigData, dvMazin);
            dvMazin = _dh.BodyDesignProcess(dvconfigData, dvMazin);

            string defValColName = string.Empty;
            switch (_rowColName)
            {
                case "LocationId":
                    defValColName = FCols.LocationId.ToString();
                    break;
                case "BinId":
                    defValColName = FCols.BinId.ToString();
                    break;
                default:
                    defValColName = FConfigCols.DefaultValue.ToString();
                    break;
            }
            // Bin columns first take the entry already held under the mapped key, then overwrite
            // the column-named key with the stored default when its id is above 0.
            if (_rowColName.Equals(FCols.BinId.ToString()) || _rowColName.Equals(FCols.StorageBinId.ToString()))
            {
                dvconfigData._headerData.AddMemberToDict(defValColName, FDataTypes.CMDTYPE.ToString(), _defValRowData.GetCMDTValue(defValColName));
                CommonMstData loccmd = new CommonMstData();

                long _txtlocId = 0;
                string _txtlocName = _defValRowData.GetStringTValue(FConfigCols.DefaultValue.ToString());
                string valueId = _defValRowData.GetStringTValue(FConfigCols.DefaultValueId.ToString());
                long.TryParse(valueId, out  _txtlocId);
                loccmd.Id = _txtlocId;
                loccmd.Name = _txtlocName;
                // An id of 0, from an empty or unparseable DefaultValueId, leaves the popup field
                // unset.
                if (_txtlocId > 0)
                    dvconfigData._headerData.AssignKeyValue(_rowColName, loccmd);
            }
            else
            {
                if (_defValRowData.GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id>0)
                {
                    CommonMstData loccmd = new CommonMstData();

                    long _txtlocId = 0;
                    string _txtlocName = _defValRowData.GetStringTValue(FConfigCols.DefaultValue.ToString());
                    string valueId = _defValRowData.GetStringTValue(FConfigCols.DefaultValueId.ToString());
                    long.TryParse(valueId, out  _txtlocId);
                    loccmd.Id = _txtlocId;
                    loccmd.Name = _txtlocName;
                    if (_txtlocId > 0)
                        dvconfigData._headerData.AssignKeyValue(FConfigCols.DefaultValue.ToString(), loccmd);
                }
                else
                {
                    // Rows without a type group edit the default as free text.
                    string defVal = _defValRowData.GetStringTValue(FConfigCols.DefaultValue.ToString());
                    dvconfigData._headerData.AssignKeyValue(FConfigCols.DefaultValue.ToString(), defVal);
                }
            }
            // The window and OK handler are new for each call; the OK handler reads from
            // dvconfigData and writes to _defValRowData.
            dvcwin = new CustomWindow(dvc, "Ok", "Close", "Assign " + colName + " Default Value");
            dvcwin.Height = 300;
            dvcwin.Width = 300;
            dvcwin.btnOk.Click += btnDefValuOk_Click;
            dvcwin.ShowDialog();
        }

        /// <summary>
        /// Passes the OK click on to DVOKClickProcess.
        /// </summary>
        private void btnDefValuOk_Click(object sender, RoutedEventArgs e)
        {
            DVOKClickProcess();
        }

        /// <summary>
        /// Copies the popup value back to the row and flags it modified, using the same column-name
        /// to key mapping as the pre-fill. Rows with a type group receive both name and id from the
        /// entry under that key; other rows receive only the text. Nothing happens if no row has
        /// been opened.
        /// </summary>
        private void DVOKClickProcess()
        {
            if (_defValRowData != null)
            {
                string cName = string.Empty;

                switch (_rowColName)
                {
                    case "LocationId":
                        cName = FCols.LocationId.ToString();
                        break;
                    case "BinId":
                        cName = FCols.BinId.ToString();
                        break;
                    default:
                        cName = FConfigCols.DefaultValue.ToString();
                        break;
                }

                if (_defValRowData.GetCMDTValue(FConfigCols.MstTypeGroup.ToString()).Id>0)
                {
                    var dvisVal = dvconfigData._headerData.GetCMDTValue(cName); 
                    _defValRowData.AssignKeyValue(FConfigCols.DefaultValue.ToString(), dvisVal.Name);
                    _defValRowData.AssignKeyValue(FConfigCols.DefaultValueId.ToString(), dvisVal.Id);
                    _defValRowData.AssignKeyValue(FConfigCols.IsRowModified.ToString(), true);
                }
                else
                {
                    string dvVal = dvconfigData._headerData.GetStringTValue(cName);

                    _defValRowData.AssignKeyValue(FConfigCols.DefaultValue.ToString(), dvVal);
                    _defValRowData.AssignKeyValue(FConfigCols.IsRowModified.ToString(), true);
                }
            }
        }
        /// <summary>
        /// Has an empty body; no bill value is calculated for this control.
        /// </summary>
        public void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
        }
        #endregion
    }
}
