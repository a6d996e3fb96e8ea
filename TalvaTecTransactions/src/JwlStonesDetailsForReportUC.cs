/*
 * Shows stone details for one report row in a popup whose OK button is hidden. The constructor
 * builds the stones column configuration, applies the role's saved configuration and lays out the
 * body grid. It then runs a stored query whose @@#-delimited placeholders are filled from the
 * report row, adding one body row per result row. If no rows result, the window is closed instead
 * of shown. Saving a new sub-window configuration closes the popup and reopens it with the same
 * row, and the Delete context menu item removes rows through the designer.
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
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace TalvaTec.Transactions
{
    public class JwlStonesDetailsForReportUC : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        object _rowData;
        public CustomGrid mainGridPanel;
        FIDevExpHelper _dexph;

        /// <summary>
        /// rowData is read as a DynamicReportDataObject when the placeholder values are filled in.
        /// </summary>
        public JwlStonesDetailsForReportUC(object rowData)
        {
            _rowData = rowData;
            _dh = new LandevelTransDesigner(this); mainGrid = new CustomGrid();
            var designer = new JwlStonesDetailsDesign(this);
            _configData = designer.GetSystemDefinedColumns(true);
            _configData.screenFunctionalityList = designer.Functionality(_configData);
            // Saved configuration for the Stones_Details tab and the current user's role overrides
            // the system-defined columns before any layout happens.
            _configData = new ZendaVan.LandevelDesigner.FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.Stones_Details, LoginUserSession._userRoleId, _configData);
            mainGridPanel = new LandevelTransProcess().MainGridProcess(mainGrid);
            Design();
            var blankBody = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            var dataOjb = _dexph.GetBodyDataSource(blankBody);
            // When the blank body holds exactly one row, that row's StonesQty starts at 1.
            if (dataOjb.Count == 1)
                dataOjb[0].AssignKeyValue(JwlColNames.StonesQty.ToString(), 1);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Stones Details", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            GetExistingDataForReport(rowData);
            cwin.btnOk.Visibility = Visibility.Collapsed;
            // If the B1 body has no rows after the report data is loaded, the window is closed
            // without ever being shown. Otherwise ShowDialog blocks until the user closes it.
            if (blankBody.dgBody._bodyDataSource == null || blankBody.dgBody._bodyDataSource.Count() == 0) cwin.Close();
            else cwin.ShowDialog();
        }

        /// <summary>
        /// For every body tab of existConfigData that has rows, copies those rows into the tab with
        /// the same address in the current configuration. The rows are wrapped in a new
        /// ObservableCollection, bound to the grid, and the summaries are refreshed. Tabs without
        /// rows are left alone.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        var bodyData = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        bodyData.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        bodyData.dgBody.ItemsSource = bodyData.dgBody._bodyDataSource;
                        bodyData.dgBody.UpdateSummaryData(bodyData);
                    }
                }
            }
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Acts only on a CustomMenuItem whose Header equals "Delete", returning what
        /// RowDeleteProcess removed. A null sender, another sender type or any other header returns
        /// null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                var fmenuItemSender = sender as CustomMenuItem;
                if (fmenuItemSender != null)
                {
                    if (fmenuItemSender.Header.Equals("Delete"))
                    {
                        var deletedValues = _dh.RowDeleteProcess(fmenuItemSender, _configData, this);
                        return deletedValues;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Placeholders in the stored query are marked as @@#Name@@#. Splitting on the marker
        /// yields both literal fragments and names, so only fragments that still appear wrapped in
        /// markers are replaced. Example: "where No = '@@#VoucherNo@@#'" splits into "where No =
        /// '", "VoucherNo" and "'", and only VoucherNo is replaced with the row's value.
        /// </summary>
        private void GetExistingDataForReport(object rowData)
        {
            string query = new GetLandevelQueiresHelper().GetLandevelQueriesData(CYRARELQueriesEnum.StonesDetailsForReport.ToString(), (int)FOtherTabs.Stones_Details);

            string[] strArr = Regex.Split(query, "@@#");
            if (strArr != null && strArr.Count() > 0)
            {
                foreach (var s in strArr)
                {
                    if (query.Contains(@"@@#" + s + "@@#"))
                    {
                        var value = GetValueByType(s, rowData as DynamicReportDataObject);
                        // A null value becomes an empty string. Single quotes are doubled so the
                        // value stays inside its single-quoted literal in the query.
                        value = (value ?? string.Empty).Replace("'", "''");
                        // The check for the next fragment runs against this already substituted
                        // and trimmed query.
                        query = query.Replace(@"@@#" + s + "@@#", value).Trim();
                    }
                }
                DataTable dataTable = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    var bfd = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), _configData);
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // Every result row starts from the B1 tab's default column dictionary, so
                        // columns the query does not return keep their defaults.
                        var source = new GarlaRex.Helpers.FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd));
                        var valObj = new GarlaRex.Rules.FTransDynamicData(source);

                        // IntCol1 is added as a TextBox member with value 0 before the query
                        // columns are copied in by column name.
                        valObj.AddMemberToDict(FCols.IntCol1.ToString(), FDataTypes.TextBox.ToString(), 0);
                        for (int j = 0; j < dataTable.Columns.Count; j++)
                        {
                            DataColumn col = dataTable.Columns[j];

                            valObj.AssignKeyValue(col.ColumnName, dataTable.Rows[i][col]);
                        }
                        _dexph.AddItemsToSource(bfd, valObj);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the report row's member named str as a string.
        /// </summary>
        private string GetValueByType(string str, DynamicReportDataObject obj)
        {
            string result = string.Empty;
            return obj.GetStringResultOfMember(str);
        }
        private void Design()
        {
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            // A zero height or width means unset and becomes 400 or 750 respectively.
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 750;
            return configdata;
        }

        /// <summary>
        /// When AssignSubWindowConfiguration reports success, the popup closes and a new instance
        /// is built with the same row, so the layout and the data load run again.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.Stones_Details, _configData, this))
            {

                cwin.Close();
                new JwlStonesDetailsForReportUC(_rowData);
            }

        }

        /// <summary>
        /// Both configuration handlers rebuild the stones columns with the same true argument the
        /// constructor uses. Only the restore handler also applies the default size.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new JwlStonesDetailsDesign().GetSystemDefinedColumns(true);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData fTransConfigFeaturesData = new JwlStonesDetailsDesign().GetSystemDefinedColumns(true);
            fTransConfigFeaturesData = SetWindowHeightWidth(fTransConfigFeaturesData);
            return fTransConfigFeaturesData;
        }
    }
}
