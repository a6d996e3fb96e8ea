/*
 * Loads a spreadsheet into a transaction screen and turns its cells into typed values.
 * TransactionImportColumnsPreparation builds a reduced config with one header section "H1" and one
 * body section "B1" from an import definition. TransBrowseAndImportProcess asks for a file, reads
 * it into the B1 grid's DataTable, fills header fields from the table and binds the grid.
 * GetBodyMstDataToSource then turns each table row into a grid data-source entry, converting each
 * column by its DataType. The struct holds no state, so each method creates the helpers it needs
 * and works only on the objects passed in.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LandevelTransactionWindow = GarlaRex.ControlFactory.FusilTransactionWindow;

namespace ZendaVan.BriroRen.Import
{
    public struct ImportBrowseAndSaveProcess
    {
        private void TransactionWindowVisibilityProcess(LandevelMenuItemData FMData)
        {
            // FMData is only tested for null. The button changes apply only when the main window's
            // first LayoutRoot child is a transaction window; otherwise nothing happens.
            if (FMData != null)
            {
                MainWindowPanel mainWindow = new MainWindowPanelHelper().GetMainWindow();
                if (mainWindow != null)
                {
                    if (mainWindow.LayoutRoot.Children.Count > 0)
                    {
                        var transWindow = mainWindow.LayoutRoot.Children[0] as LandevelTransactionWindow;
                        if (transWindow != null)
                        {
                            // Only Import Save and Import Calculation stay visible, so while
                            // imported data is shown the user cannot save, edit, print or import
                            // again through the normal buttons.
                            transWindow.btnSave.Visibility = Visibility.Collapsed;
                            transWindow.btnEdit.Visibility = Visibility.Collapsed;
                            transWindow.btnPrint.Visibility = Visibility.Collapsed;
                            transWindow.btnView.Visibility = Visibility.Collapsed;
                            transWindow.btnManualVoucher.Visibility = Visibility.Collapsed;
                            transWindow.btnImportSave.Visibility = Visibility.Visible;
                            transWindow.btnImport.Visibility = Visibility.Collapsed;
                            transWindow.btnImportCalculation.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }
        public string TransBrowseAndImportProcess(LandevelMenuItemData FMData, TransFeaturesData configData, ImportFeaturesData ifd)
        {
            LandevelImportHelper fiHelper = new LandevelImportHelper();            
            string filePath = fiHelper.ImportFilePath();
            // An empty or null path skips all loading, shows an error box and is returned as is,
            // so callers can test the return value to see whether a file was chosen.
            if (!string.IsNullOrEmpty(filePath))
            {
                DesignerHelper deHelper = new DesignerHelper();
                TransactionWindowVisibilityProcess(FMData);
                TransBodyFeaturesData bfd = deHelper.GetTransBodyFeaturesData("B1", configData);                
                // The file is read into the DataTable of the "B1" body taken from configData, so
                // configData must already contain a B1 body section.
                bfd.dgBody.dt = fiHelper.ReadExcelFile("B1", filePath);
                ImportPropertiesData[] cols = ifd.headerList.Where(x => x.IsHeader).ToArray();

                if (cols != null && cols.Count() > 0)
                {
                    for (int i = 0; i < cols.Count(); i++)
                    {
                        // A column takes part only if it is marked IsHeader in the import
                        // definition, exists among configData's header columns and appears as a
                        // column in the file; only the first match (data[0]) is used.
                        TransColumnPropertiesData[] data = deHelper.GetHeaderColumnsList(configData).Where(x => x.ColumnName.Equals(cols[i].ColumnName)).ToArray();
                        if (data.Count() > 0)
                        {
                            // Header values come from the row at index 1, so a table with only one
                            // row leaves every header field unset.
                            if (bfd.dgBody.dt.Rows.Count > 1)
                            {
                                if (bfd.dgBody.dt.Columns.Contains(cols[i].ColumnName))
                                {
                                    var val = bfd.dgBody.dt.Rows[1][cols[i].ColumnName].ToString();                                    
                                    // The converted value is stored in the matched column's
                                    // CommonMst, not returned.
                                    GetValueByType(val, data[0]);
                                }
                            }
                        }
                    }
                }
                // The grid is bound only after the header values are set, and it shows every row
                // of the table.
                bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
            }
            else
                new CustomMessageBox(MessageType.Error, "Please Select Import File.");

            return filePath;
        }

        public void GetBodyMstDataToSource(TransBodyFeaturesData[] transBfdList, ImportFeaturesData ifd)
        {
            for (int b = 0; b < transBfdList.Count(); b++)
            {
                TransBodyFeaturesData bfd = transBfdList[b];
                // Each DataRow becomes a dictionary keyed by column name, so one table row maps to
                // one data-source entry. This reads dgBody.dt, so it expects the table the browse
                // step loaded.
                IEnumerable<Dictionary<string, object>> result = bfd.dgBody.dt.AsEnumerable().Select(row => bfd.dgBody.dt.Columns.Cast<DataColumn>().ToDictionary(column => column.ColumnName, column => row[column]));
                if (result != null)
                {
                    // The data source is cleared before refilling, so a second call replaces the
                    // rows instead of adding to them.
                    bfd.dgBody._bodyDataSource.Clear();
                    List<Dictionary<string, object>> dictList = result.ToList();
                    if (dictList != null && dictList.Count() > 0)
                    {
                        for (int i = 0; i < dictList.Count(); i++)
                        {
                            // Keys from _bodyDict that the row lacks are added with their
                            // _bodyDict values. Keys already in the row keep the file's value, and
                            // since only missing keys are added, the later ToDictionary cannot hit
                            // a duplicate key.
                            var additionalColumns = bfd.dgBody._bodyDict.Where(kvp => !dictList[i].ContainsKey(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value); 

                            if (additionalColumns != null)
                            {
                                var kvpObject = additionalColumns;
                                if (kvpObject != null && kvpObject.Count > 0)
                                    dictList[i] = dictList[i].Concat(kvpObject).ToDictionary(x => x.Key, x => x.Value);
                            }

                            // dyData starts with the raw values. The two loops below then
                            // overwrite only the import columns that also exist in bodyColsList
                            // with converted values.
                            var dyData = new TransDynamicData(dictList[i]);
                            var bodycols = ifd.headerList.Where(x => x.IsBody).ToArray();
                            if (bodycols.Count() > 0)
                            {
                                for (int k = 0; k < bodycols.Count(); k++)
                                {
                                    TransColumnPropertiesData[] data = bfd.bodyColsList.Where(x => x.ColumnName.Equals(bodycols[k].ColumnName)).ToArray();

                                    if (data.Count() > 0)
                                    {
                                        if (dictList.ElementAt(i).ContainsKey(bodycols[k].ColumnName))
                                        {
                                            dictList.ElementAt(i).TryGetValue(bodycols[k].ColumnName, out object value);
                                            // A DBNull cell gives an empty string through
                                            // ToString. That becomes 0 for numeric types and the
                                            // current time for dates.
                                            dyData.AssignKeyValue(bodycols[k].ColumnName, GetBodyValueByType(value.ToString(), data[0]));
                                        }
                                    }
                                }
                            }

                            // Columns listed in bodyList are converted the same way as the IsBody
                            // entries of headerList, so a column in both lists is converted twice
                            // with the same result.
                            var bodyInBodycols = ifd.bodyList.ToArray();
                            if (bodyInBodycols.Count() > 0)
                            {
                                for (int k = 0; k < bodyInBodycols.Count(); k++)
                                {
                                    TransColumnPropertiesData[] data = bfd.bodyColsList.Where(x => x.ColumnName.Equals(bodyInBodycols[k].ColumnName)).ToArray();

                                    if (data.Count() > 0)
                                    {
                                        if (dictList.ElementAt(i).ContainsKey(bodyInBodycols[k].ColumnName))
                                        {
                                            dictList.ElementAt(i).TryGetValue(bodyInBodycols[k].ColumnName, out object value);
                                            dyData.AssignKeyValue(bodyInBodycols[k].ColumnName, GetBodyValueByType(value.ToString(), data[0]));
                                        }
                                    }
                                }
                            }

                            bfd.dgBody._bodyDataSource.Add(dyData);
                        }
                    }                    
                }
            }
        }

        public TransFeaturesData TransactionImportColumnsPreparation(ImportFeaturesData ifd, TransFeaturesData originalConfig, IMenuItem imenuClick)
        {
            DesignerHelper deHelper = new DesignerHelper();
            // The new config starts empty and copies only DefaultVS from the original, so no other
            // sections or settings of the original screen carry over.
            TransFeaturesData configData = new TransFeaturesData(0);
            configData.DefaultVS = originalConfig.DefaultVS;
            
            TransHeaderFeaturesData header = new TransHeaderFeaturesData(0);
            header.MaxHeaderHeight = 300;
            header.GridLength = 60;
            header.GBName = "Header";
            header.ColumnDefinitions = 1;
            header.address = "H1";

            for (int i = 0; i < ifd.headerList.Count(); i++)
            {
                if (ifd.headerList[i].IsHeader)
                {
                    TransColumnPropertiesData[] data = deHelper.GetHeaderColumnsList(originalConfig).Where(x => x.ColumnName.Equals(ifd.headerList[i].ColumnName)).ToArray();
                    if (data != null && data.Count() > 0)
                    {
                        // Header positions use the column's index in headerList plus one, so
                        // skipped entries leave gaps. For example, header columns at indexes 0 and
                        // 2 get positions 1 and 3.
                        data[0].Position = i + 1;
                        header.headerColsList.Add(data[0]);
                    }
                }
            }
            configData.TransHeaderColsList.Add(header);

            TransBodyFeaturesData body = new TransBodyFeaturesData(0);
            body.DontRequiredDefaultRow = 1;
            body.address = "B1";

            // The only context-menu action on the import grid is "Delete", tied to the B1 address
            // so it acts on that grid.
            CustomMenuItem item = new CustomMenuItem(imenuClick, "Delete");
            item.address = body.address;
            body._menuItemsList.Add(item);

            var defaultbody = deHelper.GetTransBodyFeaturesData("B1", originalConfig);
            // One counter numbers both loops, so bodyList columns always follow the IsBody
            // columns. For headerList [A header, B body, C body] and bodyList [D], B, C and D get
            // positions 1, 2 and 3.
            int position = 0;
            for (int i = 0; i < ifd.headerList.Count(); i++)
            {
                if (ifd.headerList[i].IsBody)
                {
                    // IsBody columns are looked up among the original header columns and moved
                    // into the body grid with a fixed width of 150 and the B1 address.
                    TransColumnPropertiesData[] data = deHelper.GetHeaderColumnsList(originalConfig).Where(x => x.ColumnName.Equals(ifd.headerList[i].ColumnName)).ToArray();
                    if (data != null && data.Count() > 0)
                    {                    
                        data[0].Position = ++position;
                        data[0].Width = 150;
                        data[0].Address = body.address;

                        // Combo columns become read-only "ImportString" columns, so the grid shows
                        // the imported text. GetBodyValueByType later resolves that text to a
                        // master record through GetMstIdByName.
                        if (data[0].DataType.Equals("Combo") || data[0].DataType.Equals("CustomCombo"))
                        {
                            data[0].DataType = "ImportString";
                            data[0].IsReadOnly = true;
                        }
                        body.bodyColsList.Add(data[0]);
                    }
                }
            }

            for (int i = 0; i < ifd.bodyList.Count(); i++)
            {
                // bodyList columns come from the original B1 body columns and keep their own width
                // and address, unlike the IsBody columns above.
                TransColumnPropertiesData[] data = defaultbody.bodyColsList.Where(x => x.ColumnName.Equals(ifd.bodyList[i].ColumnName)).ToArray();
                if (data != null && data.Count() > 0)
                {                    
                    data[0].Position = ++position;

                    if (data[0].DataType.Equals("Combo") || data[0].DataType.Equals("CustomCombo"))
                    {
                        data[0].DataType = "ImportString";
                        data[0].IsReadOnly = true;
                    }

                    body.bodyColsList.Add(data[0]);
                }
            }

            configData.TransBodyColsList.Add(body);
            return configData;
        }

        public void GetValueByType(string value, TransColumnPropertiesData data)
        {
            // Types not listed here leave CommonMst unchanged. Text and numeric results go into
            // CommonMst.Name as strings, while combo types replace CommonMst with the looked-up
            // record.
            switch (data.DataType)
            {
                case "String":
                    {
                        data.CommonMst.Name = value;
                    }
                    break;
                case "Date":
                    {
                        data.CommonMst.Name = GetDataTimeValue(value).ToString();
                    }
                    break;
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    {
                        data.CommonMst.Name = GetDecimalValue(value).ToString();
                    }
                    break;
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                case "ImportString":
                    {
                        // The master type group id from MstTypeGroup is converted to int and
                        // passed to GetMstIdByName as the type filter for the lookup.
                        data.CommonMst = GetMstIdByName(value, Convert.ToInt32(data.MstTypeGroup.Id));
                    }
                    break;
            }
        }

        public object GetBodyValueByType(string value, TransColumnPropertiesData data)
        {
            // The cases match GetValueByType, but here the typed value is returned: a DateTime, a
            // decimal or a CommonMstData. Unknown types give an empty string.
            switch (data.DataType)
            {
                case "String":
                    {
                        return value;
                    }
                case "Date":
                    {
                        return GetDataTimeValue(value);
                    }
                case "Qty":
                case "Amount":
                case "Rate":
                case "Decimal":
                case "Int":
                    {
                        return GetDecimalValue(value);
                    }
                case "Combo":
                case "CustomCombo":
                case "ComboString":
                case "ImportString":
                    {
                        return GetMstIdByName(value, Convert.ToInt32(data.MstTypeGroup.Id));
                    }
                default:
                    return string.Empty;
            }
        }

        public CommonMstData GetMstIdByName(string name, int typeId)
        {
            GetMstListHelper gmHelper = new GetMstListHelper();
            // The group id is expanded into a list of type ids, which is joined with commas, for
            // example ids 3 and 7 give "3,7", and used in the IN clause.
            List<MstType> mstTypes = gmHelper.GetMstTypeIdsList(typeId);
            string typeIds = string.Empty;
            for (int i = 0; i < mstTypes.Count(); i++)
            {
                if (i == 0)
                {
                    typeIds += mstTypes[i].Id.ToString();
                }
                else
                {
                    typeIds += "," + mstTypes[i].Id.ToString();
                }
            }

            // An empty CommonMstData is returned when there are no type ids or no matching name,
            // so callers always get an object and must check its Id.
            CommonMstData cmList = new CommonMstData();

            if (!string.IsNullOrEmpty(typeIds))
            {
                // Single quotes in the name are doubled, as an SQL string literal needs, so a name
                // such as O'Neil still matches.
                string safeName = name == null ? null : name.Replace("'", "''");
                string sql = @"Select MstId from dbo." + FTables.Mst.ToString() + " where Name ='" + safeName + "' and TypeId IN(" + typeIds + ")";
                GetDataBaseResultHelper ghelper = new GetDataBaseResultHelper();
                var id = ghelper.GetResultFromDB(sql);
                // The query result is read as a string, and only a non-empty one is turned into
                // the Id, together with the original, unescaped name.
                if (!string.IsNullOrEmpty(id))
                {
                    cmList.Id = Convert.ToInt64(id);
                    cmList.Name = name;
                    return cmList;
                }
            }
            return cmList;
        }

        private DateTime GetDataTimeValue(string value)
        {
            DateTime result;
            // Text that cannot be parsed becomes the current date and time, so a bad or empty date
            // cell never fails the import.
            if (!DateTime.TryParse(value, out result))
                result = DateTime.Now;
            return result;
        }

        private decimal GetDecimalValue(string value)
        {
            decimal result = 0;
            // TryParse leaves 0 on failure, so "12.5" gives 12.5 while "abc" or an empty cell
            // gives 0.
            decimal.TryParse(value, out result);
            return result;
        }
    }
}
