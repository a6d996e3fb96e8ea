/*
 * Lets a user design the popup that a button action opens. Two entry forms build header and body
 * column rows into grids, and a third editable grid holds per-tab properties. Each form is bound
 * to one working object. The Add handlers check it, copy its values into a new row, then reset the
 * form, so grid rows never share the working object. PrepareDesign turns the grids into
 * Data_Settings fragments and merges them into one JSON document. GetDict pairs that JSON with the
 * chosen button action id, and btnSave_Click inserts the pair and clears the header and body grids
 * on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using GarlaRex.Helpers;
using Newtonsoft.Json;

using TalleTor.LandevelEnums;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using ZendaVan.BriroRen.TransHelper;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Interaction logic for LandevelPopupButtonActionUC.xaml
    /// </summary>
    public partial class LandevelPopupButtonActionUC : UserControl
    {
        /// <summary>
        /// Bound to the wpheader panel; its Column.Id becomes the ButtonActionId written by
        /// GetDict.
        /// </summary>
        UserAssigningColumnsData _headerData;
        /// <summary>
        /// Supplies the popup button names and the body and header tab name lists at construction.
        /// </summary>
        UserTransHelper _th;

        /// <summary>
        /// Items for comboPopupButton, loaded by the PopupButtonNames master type.
        /// </summary>
        private List<FToolMstData> popupButtonList;
        /// <summary>
        /// One list instance shared by the body and header data-type combos.
        /// </summary>
        private List<String> dataTypeList;
        private List<MstType> mstTypeGroupList;
        private List<MstType> PopupButtonList;

        private EditPopupButtnoData _editPopupButtonData;
        /// <summary>
        /// Working object bound to the body entry form; reset after each successful add, so rows
        /// must be copies of it.
        /// </summary>
        private LandevelButtonPopupData bodyDesignData;
        /// <summary>
        /// Rows shown in dgBodyDesign and serialized as Body_Design.
        /// </summary>
        private ObservableCollection<LandevelButtonPopupData> bodyDesignDataList;

        /// <summary>
        /// Working object bound to the header entry form; reset after each successful add.
        /// </summary>
        private LandevelButtonPopupData headerDesignData;
        /// <summary>
        /// Rows shown in dgHeaderDesign.
        /// </summary>
        private ObservableCollection<LandevelButtonPopupData> headerDesignDataList;

        /// <summary>
        /// Rows of the properties grid; the last row is kept as a blank placeholder that
        /// PrepareDesign skips.
        /// </summary>
        private ObservableCollection<LandevelButtonPopupBodyDesignPropertiesData> propertiesDesignList;

        private List<String> bodyTabNamesList;
        private List<String> headerTabNamesList;
        /// <summary>
        /// Formats the design string for posting in GetDict and builds the insert statement in
        /// btnSave_Click.
        /// </summary>
        private PrepareQueryHelper _pqh;
        


        public LandevelPopupButtonActionUC()
        {
            InitializeComponent();

            // Each grid gets its own collection and each form its own working object; the Add
            // handlers depend on these being separate instances.
            headerDesignDataList = new ObservableCollection<LandevelButtonPopupData>();
            dgHeaderDesign.ItemsSource = headerDesignDataList;
            headerDesignData = new LandevelButtonPopupData();
            this.wpHeaderDesign.DataContext = headerDesignData;

            bodyDesignDataList = new ObservableCollection<LandevelButtonPopupData>();
            dgBodyDesign.ItemsSource = bodyDesignDataList;
            bodyDesignData = new LandevelButtonPopupData();
            this.wpBodyDesign.DataContext = bodyDesignData;

            _headerData = new UserAssigningColumnsData();
            _th = new UserTransHelper();
            popupButtonList = _th.GetFToolMstList((int)FToolMstTypes.PopupButtonNames);
            this.comboPopupButton.ItemsSource = popupButtonList;
            this.wpheader.DataContext = _headerData;


            bodyTabNamesList = _th.GetBodyTabNamesList();
            this.comboTabName.ItemsSource = bodyTabNamesList;

            headerTabNamesList = _th.GetHeaderTabNamesList();
            this.comboHeaderTabName.ItemsSource = headerTabNamesList;

            // Every enum value becomes a choice except Button, ValidationColumn and WarningColumn,
            // so those types cannot be picked for a popup column.
            dataTypeList = new List<string>();
            foreach (LandevelTransDataTypes dataType in Enum.GetValues(typeof(LandevelTransDataTypes)))
            {
                if (!dataType.ToString().Equals(LandevelTransDataTypes.Button.ToString()) && !dataType.ToString().Equals(LandevelTransDataTypes.ValidationColumn.ToString()) && !dataType.ToString().Equals(LandevelTransDataTypes.WarningColumn.ToString()))
                {
                    dataTypeList.Add(dataType.ToString());
                }
            }
            this.comboDataType.ItemsSource = dataTypeList;
            this.comboHeaderDataType.ItemsSource = dataTypeList;

            mstTypeGroupList = GetMstTypeGroupList();
            this.comboMstTypeGroup.ItemsSource = mstTypeGroupList;

            // Handlers are attached before the grid gets its items, so the seeded row is numbered
            // and its first edit can append the next row.
            dgPropertiesDesign.LoadingRow += dgPropertiesDesign_LoadingRow;
            dgPropertiesDesign.RowEditEnding += dgPropertiesDesign_RowEditEnding;
            propertiesDesignList = new ObservableCollection<LandevelButtonPopupBodyDesignPropertiesData>();
            // Seed one blank row to type into; the RowEditEnding handler appends the next one.
            propertiesDesignList.Add(new LandevelButtonPopupBodyDesignPropertiesData());
            dgPropertiesDesign.ItemsSource = propertiesDesignList;
            // The tab-name column of the properties grid offers the same body tab list as
            // comboTabName.
            dgcomboTabName.ItemsSource = bodyTabNamesList;
        }

        /// <summary>
        /// Row headers are 1-based, so the row at index 0 shows "1".
        /// </summary>
        private void dgPropertiesDesign_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Appends a new blank row only when every existing row has a TabName; while any row lacks
        /// one, the grid does not grow.
        /// </summary>
        private void dgPropertiesDesign_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (BodyDesignProperitesTabRowEditValidation())
            {
                propertiesDesignList.Add(new LandevelButtonPopupBodyDesignPropertiesData());
                if (e != null)
                {
                    // Moves focus to the first cell of the new row; skipped when there are no
                    // event arguments to work from.
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dgPropertiesDesign, e);
                }
            }
        }

        /// <summary>
        /// Returns true only when the list is non-empty and every row has a non-empty TabName, and
        /// returns false at the first row without one. Example: rows with TabName "A", "B" and
        /// empty give false. An empty list also gives false.
        /// </summary>
        private Boolean BodyDesignProperitesTabRowEditValidation()
        {
            Boolean isValid = false;

            if (propertiesDesignList != null && propertiesDesignList.Count() > 0)
            {
                Int32 gridIndex = 0;
                foreach (LandevelButtonPopupBodyDesignPropertiesData detail in propertiesDesignList)
                {
                    if (gridIndex <= propertiesDesignList.Count() - 1)
                    {
                        if (!String.IsNullOrEmpty(detail.TabName))
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    gridIndex++;
                }
            }

            return isValid;

        }

        /// <summary>
        /// Reads distinct group id and name pairs for comboMstTypeGroup; a null or empty table
        /// yields an empty list.
        /// </summary>
        private List<MstType> GetMstTypeGroupList()
        {
            List<MstType> mstGroupList = new List<MstType>();

            String query = " select distinct MstTypeGroupId, MstTypeGroupName from dbo." + FTables.MstTypeGroups.ToString();

            GetDataBaseResultHelper gh = new GetDataBaseResultHelper();

            DataTable dt = gh.GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (Int32 r = 0; r < dt.Rows.Count; r++)
                {
                    MstType m = new MstType();
                    // Each id is converted to Int32 and then widened to Int64.
                    m.Id = (Int64)Convert.ToInt32(dt.Rows[r]["MstTypeGroupId"]);
                    m.Name = dt.Rows[r]["MstTypeGroupName"].ToString();

                    mstGroupList.Add(m);

                }
            }

            return mstGroupList;
        }

        /// <summary>
        /// Pairs the selected button action id with the design JSON, keyed by the column names
        /// passed to the insert query.
        /// </summary>
        private Dictionary<String, Object> GetDict()
        {
            String details = this.PrepareDesign();

            Dictionary<String, Object> values2 = new Dictionary<String, Object>();
            values2.Add("ButtonActionId", _headerData.Column.Id);
            values2.Add("Design", this._pqh.GetStringValueForPosting(details));

            return values2;


        }
        /// <summary>
        /// Inserts one design row for the selected button action. An empty result string from
        /// ExecuteQueryFromDB counts as success. Any other result leaves the form and grids
        /// unchanged and shows no message.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<String, Object> values2 = GetDict();



            String query = _pqh.PrepareInsertQuery(FTables.LandevelButtonActionDesign.ToString(), values2);

            String saveResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);

            if (String.IsNullOrEmpty(saveResult))
            {
                new CustomMessageBox(MessageType.Information, "Design saved Successfully.").ShowDialog();
                // Clearing after success empties the header and body grids; the properties grid
                // keeps its rows.
                ClearProcess();
            }
            
        }

    
        /// <summary>
        /// Preparing Design Json.
        /// </summary>
        /// <returns></returns>
        private String PrepareDesign()
        {
            // Nothing is added to designData, so its JSON is {"Data_Settings":{}} and serves as
            // the base that the other fragments are merged into.
            Dictionary<String, Object> designData = new Dictionary<String, Object>();

            List<Dictionary<String, Object>> propertiesDesign = new List<Dictionary<String, Object>>();

            // Stops one short of Count to leave out the trailing placeholder row. Example: two
            // filled rows plus the blank one give Count 3, and indexes 0 and 1 are written. With
            // only the seeded row, nothing is written.
            for (Int32 i = 0; i < propertiesDesignList.Count - 1; i++)
            {
                Dictionary<String, Object> p = new Dictionary<String, Object>();
                p.Add("TabName", propertiesDesignList[i].TabName);
                p.Add("DonotRequiredDefaultRow", propertiesDesignList[i].DonotRequiredDefaultRow);
                p.Add("RequiredFooter", propertiesDesignList[i].RequiredFooter);
                p.Add("TabItemName", propertiesDesignList[i].TabItemName);

                propertiesDesign.Add(p);
            }

            // Each fragment is wrapped under the same Data_Settings key so the merge below nests
            // them together.
            var propertiesDesignDataSettings = new { Data_Settings = new { Properties_Design = propertiesDesign } };

            var headerDesignList = new List<Dictionary<String, Object>>();

            var bodyDesignList = new List<Dictionary<String, Object>>();

            for (Int32 i = 0; i < bodyDesignDataList.Count; i++)
            {
                Dictionary<String, Object> f = new Dictionary<String, Object>();
                f.Add("ColumnName", bodyDesignDataList[i].ColumnName);
                f.Add("Caption", bodyDesignDataList[i].Caption);
                f.Add("Height", bodyDesignDataList[i].Height);
                f.Add("Width", bodyDesignDataList[i].Width);
                f.Add("IsReadOnly", bodyDesignDataList[i].IsReadOnly);
                f.Add("IsRequired", bodyDesignDataList[i].IsRequired);
                f.Add("Position", bodyDesignDataList[i].Position);
                f.Add("TabName", bodyDesignDataList[i].TabName);
                f.Add("DataType", bodyDesignDataList[i].DataType);
                // A combo group is stored by its Id alone, or null when the row has none.
                f.Add("MstTypeGroup", bodyDesignDataList[i].MstTypeGroup != null ? (Object)bodyDesignDataList[i].MstTypeGroup.Id : null);

                bodyDesignList.Add(f);
            }

            
            var headerDesignDataSettings = new { Data_Settings = new { Header_Design = headerDesignList } };
            var designDataSettings = new { Data_Settings = designData };
            var bodyDesignDataSettings = new { Data_Settings = new {Body_Design = bodyDesignList}};

            // Each anonymous object is serialized and parsed back into a JObject, which lets
            // JObject.Merge combine them.
            var designJsonString = JsonConvert.SerializeObject(designDataSettings);
            var headerJsonString = JsonConvert.SerializeObject(headerDesignDataSettings);
            var bodyJsonString = JsonConvert.SerializeObject(bodyDesignDataSettings);
            var propertiesJsonString = JsonConvert.SerializeObject(propertiesDesignDataSettings);

            JObject designObject = JObject.Parse(designJsonString);
            JObject headerObject = JObject.Parse(headerJsonString);
            JObject bodyObject = JObject.Parse(bodyJsonString);
            JObject propertiesObject = JObject.Parse(propertiesJsonString);

            // Merging objects that share the Data_Settings key adds their properties side by side.
            // The result looks like
            // {"Data_Settings":{"Header_Design":[...],"Body_Design":[...],"Properties_Design":[...]}}.
            // Union array handling only matters if two fragments carry the same array key.
            var settings = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Union };
            designObject.Merge(headerObject, settings);
            designObject.Merge(bodyObject, settings);
            designObject.Merge(propertiesObject, settings);

            // JToken.ToString without arguments produces indented JSON, and that text is what gets
            // posted.
            return designObject.ToString();
        }

        /// <summary>
        /// Reads the data type from the bound working object. The master type group panel is shown
        /// only for Combo and CustomCombo, and nothing happens while the type is null.
        /// </summary>
        private void comboDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bodyDesignData.DataType != null)
            {
                if (bodyDesignData.DataType.Equals(LandevelTransDataTypes.Combo.ToString()) || bodyDesignData.DataType.Equals(LandevelTransDataTypes.CustomCombo.ToString()))
                {
                    spMstTypeGroup.Visibility = Visibility.Visible;

                }
                else
                {
                    spMstTypeGroup.Visibility = Visibility.Collapsed;
                    // Dropping the group keeps a value chosen for an earlier combo type from being
                    // saved with a non-combo row.
                    bodyDesignData.MstTypeGroup = null;
                }
            }
        }

        private void comboHeaderDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (headerDesignData.DataType != null)
            {
                // Same rule as the body form, applied to the header working object and its panel.
                if (headerDesignData.DataType.Equals(LandevelTransDataTypes.Combo.ToString()) || headerDesignData.DataType.Equals(LandevelTransDataTypes.CustomCombo.ToString()))
                {
                    spHeaderMstTypeGroup.Visibility = Visibility.Visible;

                }
                else
                {
                    spHeaderMstTypeGroup.Visibility = Visibility.Collapsed;
                    headerDesignData.MstTypeGroup = null;
                }
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearProcess();
        }

        /// <summary>
        /// Resets both entry forms and empties both column grids; the properties grid is left as it
        /// is.
        /// </summary>
        public void ClearProcess()
        {
            HeaderDesignHeaderClearProcess();
            BodyDesignHeaderClearProcess();

            bodyDesignDataList.Clear();
            headerDesignDataList.Clear();

        }



        private void btnHeaderAdd_Click(object sender, RoutedEventArgs e)
        {
            HeaderAddButtonClickProcess();
        }

        /// <summary>
        /// The working object is copied field by field so that resetting the form afterwards leaves
        /// the added row intact.
        /// </summary>
        private void HeaderAddButtonClickProcess()
        {
            if (HeaderDataValidation())
            {
                LandevelButtonPopupData header = new LandevelButtonPopupData();
                header.ColumnName = headerDesignData.ColumnName;
                header.Caption = headerDesignData.Caption;
                header.DataType = headerDesignData.DataType;
                header.Position = headerDesignData.Position;
                header.Height = headerDesignData.Height;
                header.Width = headerDesignData.Width;
                header.IsReadOnly = headerDesignData.IsReadOnly;
                header.IsRequired = headerDesignData.IsRequired;
                header.MstTypeGroup = headerDesignData.MstTypeGroup;
                header.TabName = headerDesignData.TabName;

                headerDesignDataList.Add(header);
                HeaderDesignHeaderClearProcess();
            }
        }

        /// <summary>
        /// Checks run in order: column name, then data type, then a duplicate name, then the master
        /// type for Combo. The first failure shows its message and returns false.
        /// </summary>
        private Boolean HeaderDataValidation()
        {
            if (!String.IsNullOrEmpty(headerDesignData.ColumnName))
            {
                if (!String.IsNullOrEmpty(headerDesignData.DataType))
                {
                    if (ColumnNameValidationForHeaderDesign())
                    {
                        // Only LandevelDataTypes.Combo triggers the master type check; CustomCombo
                        // rows pass without it.
                        if (headerDesignData.DataType.Equals(LandevelDataTypes.Combo.ToString()))
                        {
                            if (ValidateMstType())
                            {
                                return true;
                            }
                            else
                            {
                                new CustomMessageBox(MessageType.Information, "Please Enter Mst Type.").ShowDialog();
                                return false;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "Column Name Already Exists.").ShowDialog();
                        return false;
                    }

                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please Enter Data Type.").ShowDialog();
                    return false;

                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Enter Column Name.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Returns true when the grid is empty or no row has the same ColumnName. The comparison is
        /// case-sensitive, so "Qty" and "qty" count as different names.
        /// </summary>
        private Boolean ColumnNameValidationForHeaderDesign()
        {
            if (headerDesignDataList != null && headerDesignDataList.Count() > 0)
            {
                var filteredList = headerDesignDataList.Where(x => x.ColumnName.Equals(headerDesignData.ColumnName)).ToList();

                if (filteredList != null && filteredList.Count() == 0)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }


            return false;
        }

        private void btnHeaderClear_Click(object sender, RoutedEventArgs e)
        {
            HeaderDesignHeaderClearProcess();
        }

        /// <summary>
        /// Restores the form defaults: empty name and caption, no type, group or tab, position 0,
        /// width 100, height 25, and both flags 0.
        /// </summary>
        private void HeaderDesignHeaderClearProcess()
        {
            headerDesignData.ColumnName = String.Empty;
            headerDesignData.DataType = null;
            headerDesignData.Position = 0;
            headerDesignData.Width = 100;
            headerDesignData.Height = 25;
            headerDesignData.IsReadOnly = 0;
            headerDesignData.IsRequired = 0;
            headerDesignData.Caption = String.Empty;
            headerDesignData.MstTypeGroup = null;
            headerDesignData.TabName = null;
        }


        private void btnBodyAdd_Click(object sender, RoutedEventArgs e)
        {
            BodyAddButtonClickProcess();
        }

        /// <summary>
        /// Same copy-then-reset flow as the header add. The copied MstTypeGroup is the same object
        /// reference, so an Id set on it by ValidateMstType is carried into the row.
        /// </summary>
        private void BodyAddButtonClickProcess()
        {
            if (BodyDataValidation())
            {
                LandevelButtonPopupData body = new LandevelButtonPopupData();
                body.ColumnName = bodyDesignData.ColumnName;
                body.Caption = bodyDesignData.Caption;
                body.DataType = bodyDesignData.DataType;
                body.Position = bodyDesignData.Position;
                body.IsReadOnly = bodyDesignData.IsReadOnly;
                body.IsRequired = bodyDesignData.IsRequired;
                body.Width = bodyDesignData.Width;
                body.MstTypeGroup = bodyDesignData.MstTypeGroup;
                body.TabName = bodyDesignData.TabName;

                bodyDesignDataList.Add(body);
                BodyDesignHeaderClearProcess();
            }
        }

        /// <summary>
        /// Same check order and messages as HeaderDataValidation, applied to the body working
        /// object and grid.
        /// </summary>
        private Boolean BodyDataValidation()
        {
            if (!String.IsNullOrEmpty(bodyDesignData.ColumnName))
            {
                if (!String.IsNullOrEmpty(bodyDesignData.DataType))
                {
                    if (ColumnNameValidationForBodyDesign())
                    {

                        if (bodyDesignData.DataType.Equals(LandevelDataTypes.Combo.ToString()))
                        {
                            if (ValidateMstType())
                            {
                                return true;
                            }
                            else
                            {
                                new CustomMessageBox(MessageType.Information, "Please Enter Mst Type.").ShowDialog();
                                return false;
                            }

                        }
                        else
                        {
                            return true;
                        }

                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "Column Name Already Exists.").ShowDialog();
                        return false;
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please Enter Data Type.").ShowDialog();
                    return false;

                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Enter Column Name.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Same duplicate rule as for the header grid: case-sensitive and exact, with an empty grid
        /// always passing.
        /// </summary>
        private Boolean ColumnNameValidationForBodyDesign()
        {
            if (bodyDesignDataList != null && bodyDesignDataList.Count() > 0)
            {
                var filteredList = bodyDesignDataList.Where(x => x.ColumnName.Equals(bodyDesignData.ColumnName)).ToList();

                if (filteredList != null && filteredList.Count() == 0)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }


            return false;
        }

        private void btnBodyClear_Click(object sender, RoutedEventArgs e)
        {
            BodyDesignHeaderClearProcess();
        }

        /// <summary>
        /// Restores the body form defaults: empty name and caption, no type, group or tab, position
        /// 0, width 100, and both flags 0.
        /// </summary>
        private void BodyDesignHeaderClearProcess()
        {
            bodyDesignData.ColumnName = String.Empty;
            bodyDesignData.DataType = null;
            bodyDesignData.Position = 0;
            bodyDesignData.Width = 100;
            bodyDesignData.IsReadOnly = 0;
            bodyDesignData.IsRequired = 0;
            bodyDesignData.Caption = String.Empty;
            bodyDesignData.MstTypeGroup = null;
            bodyDesignData.TabName = null;
        }

        /// <summary>
        /// Fails when no group is selected. Otherwise it looks up a MstType row whose TypeName
        /// equals the group name and writes its TypeId into the group's Id, overwriting the value
        /// loaded from MstTypeGroups.
        /// </summary>
        private Boolean ValidateMstType()
        {
            if (bodyDesignData.MstTypeGroup == null)
            {
                return false;
            }

            // Single quotes are doubled inside the literal, so a name such as Cust's is sent as
            // 'Cust''s'. FOR XML RAW('Mst'), ROOT('MstType') returns one Mst element per row under
            // a MstType root.
            String query = "select * from dbo.MstType Where TypeName = '" + (bodyDesignData.MstTypeGroup.Name ?? String.Empty).Replace("'", "''") + "' for xml raw('Mst'),Root('MstType')";

            String result = new GetDataBaseResultHelper().GetResultFromDB(query);

            if (!String.IsNullOrEmpty(result))
            {
                XElement rootElement = XElement.Parse(result);

                // Only the first returned element is used, and its TypeId is read from that
                // element.
                foreach (XElement mElement in rootElement.Elements())
                {
                    bodyDesignData.MstTypeGroup.Id = Convert.ToInt64(mElement.Attribute("TypeId").Value);
                    return true;
                }
            }
            else
            {
                // When no MstType row matches, the group name is looked up in MstTypeGroups
                // instead.
                return CheckMstInMstTypeGroup();
            }
            

            // Reached when the XML comes back with a root but no elements.
            return false;
        }

        /// <summary>
        /// Looks the group name up in MstTypeGroups and writes the first MstTypeGroupId found into
        /// the group's Id. It returns false when there is no result or no element carries that
        /// attribute.
        /// </summary>
        private Boolean CheckMstInMstTypeGroup()
        {
            String query = "Select distinct MstTypeGroupId as MstTypeGroupId from dbo.MstTypeGroups where MstTypeGroupName = '" + (bodyDesignData.MstTypeGroup.Name ?? String.Empty).Replace("'", "''") + "' for xml raw('Mst'),Root('MstType')";

            String result = new GetDataBaseResultHelper().GetResultFromDB(query);

            if (!String.IsNullOrEmpty(result))
            {
                XElement rootElement = XElement.Parse(result);

                foreach (XElement mElement in rootElement.Elements())
                {

                    if (mElement.Attribute("MstTypeGroupId") != null)
                    {
                        bodyDesignData.MstTypeGroup.Id = Convert.ToInt64(mElement.Attribute("MstTypeGroupId").Value);
                        return true;
                    }

                }
            }
            return false;
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
        }

        private void miHeaderDelete_Click(object sender, RoutedEventArgs e)
        {
            HeaderDesignRowDeleteProcess();
        }

        private void HeaderDesignRowDeleteProcess()
        {
            // The cast yields null when the current cell is not on a data row, and then nothing is
            // deleted.
            var headerDesignDataListItem = dgHeaderDesign.CurrentCell.Item as LandevelButtonPopupData;

            if (headerDesignDataListItem != null)
            {
                CustomMessageBox confirm = new CustomMessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                confirm.ShowDialog();
                if (confirm.OKClicked)
                {
                    headerDesignDataList.Remove(headerDesignDataListItem);
                    // Renumbers the row headers after the removal, passing the new row count.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgHeaderDesign, headerDesignDataList.Count);

                    new CustomMessageBox(MessageType.Information, "Row deleted successfully.").ShowDialog();
                }
            }
            // The selection unit is set after every attempt, whether or not a row was removed.
            dgHeaderDesign.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;

        }

        private void miBodyDelete_Click(object sender, RoutedEventArgs e)
        {
            BodyDesignRowDeleteProcess();
        }

        private void BodyDesignRowDeleteProcess()
        {
            // Same confirm, remove and renumber flow as the header delete, applied to the body
            // grid.
            var bodyDesignDataListItem = dgBodyDesign.CurrentCell.Item as LandevelButtonPopupData;

            if (bodyDesignDataListItem != null)
            {
                CustomMessageBox confirm = new CustomMessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                confirm.ShowDialog();
                if (confirm.OKClicked)
                {
                    bodyDesignDataList.Remove(bodyDesignDataListItem);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBodyDesign, bodyDesignDataList.Count);

                    new CustomMessageBox(MessageType.Information, "Row deleted successfully.").ShowDialog();
                }
            }
            dgBodyDesign.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
        }


    }
}
