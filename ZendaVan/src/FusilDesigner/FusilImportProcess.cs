/*
 * Builds an import setup for a transaction screen, loads a chosen file into the body grid, and
 * saves the imported rows as one transaction per distinct key. TransactionImportColumnsPreparation
 * makes a new config from an existing one: one header group H1 and one body group B1, built from
 * the column flags in ImportFeaturesData. TransBrowseAndImportProcess reads the file into the B1
 * grid's DataTable, fills the header columns from its second row, and switches the main window's
 * buttons to import mode. GetBodyMstDataToSource turns each table row into a typed
 * FTransDynamicData record. ImportSaveProcess or TransImportSaveProcess then groups those records
 * by the voucher-criteria columns and saves each group, so the steps are expected in that order
 * and share the B1 grid's dt and _bodyDataSource.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.FusilDesigner
{
    /// <summary>
    /// Its only state is the designer helper field, so each copy of the struct carries its own copy
    /// of that field.
    /// </summary>
    public struct FusilImportProcess
    {
        /// <summary>
        /// Finds a BFD by address within a config and adds typed members to a value dictionary, for
        /// every method below.
        /// </summary>
        private FusilDesignerHelper _fdh;
        /// <summary>
        /// The control is built with the menu item id and config, then disposed as soon as the
        /// empty using block ends, so any work it does happens in its constructor or its Dispose.
        /// </summary>
        public void ImportColumnsProcess(FusilMenuItemData fmData, FTransFeaturesData configData)
        {
            using (new FusilTransImportColumnsUC(fmData.MenuItemId, configData))
            {
            }
        }

        /// <summary>
        /// Returns a fresh config instead of changing originalConfig's lists, though the column
        /// entries it finds there get a new position, address, width and, for body columns, data
        /// type before they are added.
        /// </summary>
        public FTransFeaturesData TransactionImportColumnsPreparation(ImportFeaturesData ifd, FTransFeaturesData originalConfig, IFContextMenu imenuClick)
        {
            ////////////Import Config Data////////////
            FTransFeaturesData configData = new FTransFeaturesData();
            // The import config keeps the original's DefaultVS value.
            configData.DefaultVS = originalConfig.DefaultVS;

            //Header
            HFD h1 = new HFD();
            // Fixed layout values for the single header group; its address H1 is also stamped on
            // each header column below.
            h1.MaxHeaderHeight = 300.00;
            h1.GridLength = 60.00;
            h1.GBName = "Header";
            h1.RowDefinitions = 0;
            h1.ColumnDefinitions = 0;
            h1.address = "H1";

            // A header column's position is its index in the full headerList plus one, not its
            // rank among header entries. For headerList [A header, B body, C header], A gets 1 and
            // C gets 3.
            for (int i = 0; i < ifd.headerList.Count(); i++)
            {
                if (ifd.headerList[i].IsHeader)
                {
                    // Names are matched with exact, case-sensitive string equality, and only the
                    // first match is used; an entry with no matching column is skipped.
                    var arr = originalConfig.HeaderColsList.Where(x => x.ColumnName.Equals(ifd.headerList[i].ColumnName)).ToArray();
                    if (arr != null && arr.Count() > 0)
                    {
                        arr[0].Position = (i + 1);
                        arr[0].Address = "H1";
                        // TextBox columns get width 235 and CustomCombo columns get 230; any other
                        // type keeps its existing width.
                        if (arr[0].DataType.Equals(FDataTypes.TextBox.ToString()))
                            arr[0].Width = 235;
                        else if (arr[0].DataType.Equals(FDataTypes.CustomCombo.ToString()))
                            arr[0].Width = 230;

                        configData.HeaderColsList.Add(arr[0]);
                    }
                }
            }
            // Only one header group is added, after all header columns are placed.
            configData.HfdList.Add(h1);

            //Body
            BFD transBfd = new BFD();
            {
                transBfd.DontRequiredDefaultRow = 1;
                transBfd.address = "B1";
                // The Delete menu item is tied to the caller's click handler and carries the
                // body's address B1.
                CustomMenuItem cmRemove = new CustomMenuItem(imenuClick, "Delete");
                cmRemove.address = transBfd.address;
                transBfd._menuItemsList = new CustomMenuItem[] { cmRemove };


                // The original B1 body supplies the columns for bodyList entries, while IsBody
                // entries in headerList are taken from originalConfig's header columns.
                BFD bfd = _fdh.GetBFD("B1", originalConfig);
                // One counter numbers both loops, so body positions run on without gaps. Two
                // matched IsBody header entries get 1 and 2, then three matched bodyList entries
                // get 3, 4 and 5; unmatched entries use no number.
                int headerCount = 0;
                for (int i = 0; i < ifd.headerList.Count(); i++)
                {
                    if (ifd.headerList[i].IsBody)
                    {
                        var arr = originalConfig.HeaderColsList.Where(x => x.ColumnName.Equals(ifd.headerList[i].ColumnName)).ToArray();
                        if (arr != null && arr.Count() > 0)
                        {
                            // Header columns moved into the body all get width 150 and the B1
                            // address.
                            arr[0].Position = ++headerCount;
                            arr[0].Width = 150;
                            arr[0].Address = transBfd.address;

                            // Combo, CustomCombo and Text columns are retyped as ImportString and
                            // made read-only; other types keep their type and stay editable.
                            if (arr[0].DataType.Equals("Combo") || arr[0].DataType.Equals("CustomCombo") || arr[0].DataType.Equals(FDataTypes.Text.ToString()))
                            {
                                arr[0].DataType = "ImportString";
                                arr[0].IsReadOnly = true;
                            }
                            transBfd.bodyColsList.Add(arr[0]);
                        }
                    }
                }
                // Columns taken from the original body keep their own width; only position,
                // address and, for the three listed types, data type change.
                for (int i = 0; i < ifd.bodyList.Count(); i++)
                {
                    var arr = bfd.bodyColsList.Where(x => x.ColumnName.Equals(ifd.bodyList[i].ColumnName)).ToArray();
                    if (arr != null && arr.Count() > 0)
                    {
                        arr[0].Position = ++headerCount;
                        arr[0].Address = transBfd.address;

                        if (arr[0].DataType.Equals("Combo") || arr[0].DataType.Equals("CustomCombo") || arr[0].DataType.Equals(FDataTypes.Text.ToString()))
                        {
                            arr[0].DataType = "ImportString";
                            arr[0].IsReadOnly = true;
                        }

                        transBfd.bodyColsList.Add(arr[0]);
                    }
                }
            }
            // The returned config has exactly one header group and one body group.
            configData.BfdList.Add(transBfd);
            return configData;
        }

        /// <summary>
        /// Selecting and Reading Browse File Data before Import.
        /// </summary>
        /// <param name="FMData"></param>
        /// <param name="configData"></param>
        /// <param name="ifd"></param>
        /// <returns></returns>
        public string TransBrowseAndImportProcess(FusilMenuItemData FMData, FTransFeaturesData configData, ImportFeaturesData ifd)
        {
            #region Table Postings.
            // The reassignment replaces only the local parameter; the caller's own reference to
            // the config is not changed by it.
            if (FMData.UserTransaction)
            {
                FApplyScreenConfigHelper fashh = new FApplyScreenConfigHelper();
                configData = fashh.AssignTablePostings(FMData.MenuItemId, configData);
            }
            #endregion

            #region Browse.
            FusilImportHelper fih = new FusilImportHelper();
            // A null or empty path skips all reading. The path is returned either way, so the
            // caller can tell whether a file was chosen.
            string filePath = fih.ImportFilePath();
            if (!string.IsNullOrEmpty(filePath))
            {
                // The button switch happens before the file is read.
                TransactionWindowVisibilityProcess(FMData);
                BFD bfd = _fdh.GetBFD("B1", configData);
                // This DataTable on the B1 grid is what GetBodyMstDataToSource and the save
                // methods later read and group.
                bfd.dgBody.dt = fih.ReadExcelFile("B1", filePath);

                // assign values in the second row to the header columns.
                var cols = ifd.headerList.Where(x => x.IsHeader).ToArray();
                // Header values come from row index 1, the table's second row. A column is set
                // only if it is a header column in configData and also a column of the file.
                if (cols != null && cols.Count() > 0)
                {
                    for (int i = 0; i < cols.Count(); i++)
                    {
                        var arr = configData.HeaderColsList.Where(x => x.ColumnName.Equals(cols[i].ColumnName)).ToArray();
                        if (arr.Count() > 0)
                        {
                            // With fewer than two rows, no header column receives a value.
                            if (bfd.dgBody.dt.Rows.Count > 1)
                            {
                                if (bfd.dgBody.dt.Columns.Contains(cols[i].ColumnName))
                                {
                                    // A DBNull cell becomes an empty string through ToString.
                                    // GetValueByType then applies the text to the matched header
                                    // column definition.
                                    string cellValue = bfd.dgBody.dt.Rows[1][cols[i].ColumnName].ToString();
                                    ImportBrowseAndSaveProcess import = new ImportBrowseAndSaveProcess();
                                    import.GetValueByType(cellValue, arr[0]);
                                }
                            }
                        }
                    }
                }

                // The grid is bound to the table's default view only after the header values are
                // set.
                bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
            }
            else
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Information, "Please Select Import File.");
            }
            #endregion Browse.
            // A non-empty return means the grid now holds the file's data.
            return filePath;
        }

        /// <summary>
        /// Restricting some Main Transactions Buttons.
        /// </summary>
        /// <param name="FMData"></param>
        private void TransactionWindowVisibilityProcess(FusilMenuItemData FMData)
        {
            // Buttons change only when FMData is set and the main window's first layout child is
            // an FTransWindow; otherwise nothing happens.
            if (FMData != null)
            {
                GarlaRex.MainWindowPanel mainWindow = new GarlaRex.Helpers.MainWindowPanelHelper().GetMainWindow();
                if (mainWindow != null)
                {
                    if (mainWindow.LayoutRoot.Children.Count > 0)
                    {
                        FTransWindow tran = mainWindow.LayoutRoot.Children[0] as FTransWindow;
                        if (tran != null)
                        {
                            // Normal save, edit, print, view, manual voucher and import buttons
                            // are hidden, and only import-save and import-calculation are shown.
                            tran.btnSave.Visibility = Visibility.Collapsed;
                            tran.btnEdit.Visibility = Visibility.Collapsed;
                            tran.btnPrint.Visibility = Visibility.Collapsed;
                            tran.btnView.Visibility = Visibility.Collapsed;
                            tran.btnManualVoucher.Visibility = Visibility.Collapsed;

                            tran.btnImportSave.Visibility = Visibility.Visible;
                            tran.btnImport.Visibility = Visibility.Collapsed;
                            tran.btnImportCalculation.Visibility = Visibility.Visible;
                        }
                    }
                }
            }

        }

        #region ImportSave.
        /// <summary>
        /// Rebuilds each body's _bodyDataSource from its raw DataTable. Each row becomes a
        /// column-to-value map, gaps are filled from the grid's _bodyDict, and only columns defined
        /// in bodyColsList end up in the record, with converted values.
        /// </summary>
        public void GetBodyMstDataToSource(BFD[] transBfdList, ImportFeaturesData ifd)
        {
            for (int bInd = 0; bInd < transBfdList.Count(); bInd++)
            {
                // For each table row, a dictionary maps every column name to a new
                // FTransValuesData wrapping the raw cell value.
                BFD bfd = transBfdList[bInd];
                //Grabbing of bodydata.
                var dictionaryList = bfd.dgBody.dt.AsEnumerable().Select(row => bfd.dgBody.dt.Columns.Cast<DataColumn>().ToDictionary(column => column.ColumnName, column => new FTransValuesData { TValue = row[column] })).ToList();

                // ToList never returns null, so the source is always cleared here; an empty table
                // leaves it empty.
                if (dictionaryList != null)
                {
                    bfd.dgBody._bodyDataSource.Clear();
                    if (dictionaryList != null && dictionaryList.Count() > 0)
                    {
                        //Loop through bodydata and add columns to dictionarylist for import body.
                        for (int i = 0; i < dictionaryList.Count(); i++)
                        {
                            ////ColNames Not in Dictionary.
                            var colNotExitedInDictList = bfd.dgBody._bodyDict.Where(kvp => !dictionaryList[i].ContainsKey(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                            // Keys from _bodyDict that the row lacks are appended with _bodyDict's
                            // values. For a row with A and B and a _bodyDict with B and C, only C
                            // is added, so no duplicate key reaches ToDictionary.
                            if (colNotExitedInDictList != null)
                            {
                                var colsNotInDictDict = colNotExitedInDictList;
                                if (colsNotInDictDict != null && colsNotInDictDict.Count > 0)
                                    dictionaryList[i] = dictionaryList[i].Concat(colsNotInDictDict).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                            }

                            //Assign DataType to Controls, generate Dictionary, assign to dictionarylist and create DynamicData.
                            Dictionary<string, FTransValuesData> fTransDict = new Dictionary<string, FTransValuesData>();

                            #region Body Dictionary.

                            // First pass: headerList entries flagged IsBody, each matched against
                            // this body's column definitions.
                            var bodycols = ifd.headerList.Where(x => x.IsBody).ToArray();
                            if (bodycols.Count() > 0)
                            {
                                for (int k = 0; k < bodycols.Count(); k++)
                                {
                                    var arr = bfd.bodyColsList.Where(x => x.ColumnName.Equals(bodycols[k].ColumnName)).ToArray();
                                    if (arr.Count() > 0)
                                    {
                                        // Only columns present in the row with a non-null value
                                        // are converted; a DBNull cell is not null and still
                                        // passes.
                                        if (dictionaryList.ElementAt(i).ContainsKey(bodycols[k].ColumnName))
                                        {
                                            FTransValuesData value;
                                            dictionaryList.ElementAt(i).TryGetValue(bodycols[k].ColumnName, out value);
                                            if (value != null && value.TValue != null)
                                            {
                                                // The column definition's DataType and MstTypeGroup
                                                // are set on the value before GetValueByType
                                                // converts it, since that call receives the value
                                                // object itself.
                                                value.DataType = arr[0].DataType;
                                                value.MstTypeGroup = Convert.ToInt32(arr[0].MstTypeGroup.Id);
                                                value.TValue = new GetValuesOfDict().GetValueByType(value, value.TValue);
                                                // Columns without a definition in bodyColsList never
                                                // reach fTransDict, even when the row holds them.
                                                _fdh.AddMemberToDict(bodycols[k].ColumnName, value.DataType, value.TValue, fTransDict);
                                            }
                                        }
                                    }
                                }
                            }

                            // Second pass: the same conversion for bodyList entries, added to the
                            // same dictionary after the first pass.
                            var bodyInBodycols = ifd.bodyList.ToArray();
                            if (bodyInBodycols.Count() > 0)
                            {
                                for (int k = 0; k < bodyInBodycols.Count(); k++)
                                {
                                    var arr = bfd.bodyColsList.Where(x => x.ColumnName.Equals(bodyInBodycols[k].ColumnName)).ToArray();
                                    if (arr.Count() > 0)
                                    {
                                        if (dictionaryList.ElementAt(i).ContainsKey(bodyInBodycols[k].ColumnName))
                                        {
                                            FTransValuesData value;
                                            dictionaryList.ElementAt(i).TryGetValue(bodyInBodycols[k].ColumnName, out value);
                                            if (value != null && value.TValue != null)
                                            {
                                                value.DataType = arr[0].DataType;
                                                value.MstTypeGroup = Convert.ToInt32(arr[0].MstTypeGroup.Id);
                                                value.TValue = new GetValuesOfDict().GetValueByType(value, value.TValue);
                                                _fdh.AddMemberToDict(bodyInBodycols[k].ColumnName, value.DataType, value.TValue, fTransDict);
                                            }
                                        }
                                    }
                                }

                            }
                            #endregion Body Dictionary.

                            //DynamicData
                            bfd.dgBody._bodyDataSource.Add(new FTransDynamicData(fTransDict));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Import and Save button Process.
        /// </summary>
        /// <param name="baseTrans"></param>
        /// <param name="configData"></param>
        /// <param name="ifd"></param>
        public void ImportSaveProcess(FusilBaseTrans baseTrans, FTransFeaturesData configData, ImportFeaturesData ifd)
        {
            // Nothing is saved, and no message is shown, when header validation fails or the grid
            // has no records.
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), configData);
            FusilTransValidationHelper fth = new FusilTransValidationHelper();
            if (fth.HeaderValidation(configData, configData._headerData))
            {
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    // GetUniqueDt keeps one row per distinct combination of the criteria columns.
                    // With criterion Party and rows A, B, A, dtt holds A and B, giving two
                    // vouchers; the first has rows 1 and 3.
                    string[] voucherCriteria = ifd.voucharCriteriaList.Select(x => x.ColumnName).ToArray();
                    DataTable dtt = GetUniqueDt(bfd.dgBody.dt, voucherCriteria);

                    // The full record list is captured before the loop because _bodyDataSource is
                    // replaced for each voucher; every voucher filters from this full list.
                    List<FTransDynamicData> ftDynList = bfd.dgBody._bodyDataSource.ToList();
                    string result = string.Empty;
                    for (int row = 0; row < dtt.Rows.Count; row++)
                    {
                        #region Creating ColumnWise Vouchers.
                        FTransDynamicData[] ftTransDynList = null;
                        // Each criterion narrows the previous result, comparing the record's value
                        // as a string with the distinct row's value. With no criteria, the list
                        // stays null and no voucher is saved.
                        for (int col = 0; col < voucherCriteria.Count(); col++)
                        {
                            string val = dtt.Rows[row][voucherCriteria[col]].ToString();
                            if (ftTransDynList != null)
                                ftTransDynList = ftTransDynList.Where(x => x.GetValueForImport(voucherCriteria[col]).ToString().Equals(val)).ToArray();
                            else
                                ftTransDynList = ftDynList.Where(x => x.GetValueForImport(voucherCriteria[col]).ToString().Equals(val)).ToArray();
                        }
                        #endregion.

                        // The grid's source is replaced with only this voucher's records before
                        // the summary and save run.
                        if (ftTransDynList != null && ftTransDynList.Count() > 0)
                        {
                            //Assign the Bodydata.
                            bfd.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(ftTransDynList);

                            //Move bodycols to headercols if its header.
                            var headerInBodyList = ifd.headerList.Where(x => x.IsBody).ToArray();
                            // IsBody header entries move their column definition from the body
                            // list to the header list, and take the header value from the
                            // voucher's first record. On a later voucher the definition has
                            // already moved, so dataType stays empty but the value is still set.
                            if (headerInBodyList.Count() > 0)
                            {
                                for (int i = 0; i < headerInBodyList.Count(); i++)
                                {
                                    string dataType = string.Empty;
                                    var arr = bfd.bodyColsList.Where(x => x.ColumnName.Equals(headerInBodyList[i].ColumnName)).ToArray();
                                    if (arr.Count() > 0)
                                    {
                                        dataType = arr[0].DataType;
                                        // The definition is added only when the header list
                                        // already has entries, and removed only when the body list
                                        // is non-empty.
                                        if (configData.HeaderColsList.Count() > 0)
                                            configData.HeaderColsList.Add(arr[0]);
                                        if (bfd.bodyColsList.Count() > 0)
                                            bfd.bodyColsList.Remove(arr[0]);
                                    }
                                    configData._headerData.AddMemberToDict(headerInBodyList[i].ColumnName, dataType, ftTransDynList[0].GetTValue(headerInBodyList[i].ColumnName));
                                }
                            }

                            //Summary Calculation and TransactionSave Process.
                            baseTrans.ImportCalculateSummaryValues(ftTransDynList.ToList());
                            // The first non-empty result is kept, so any failed voucher stops the
                            // success message.
                            string saveResult = baseTrans.SavingTransaction();
                            if (string.IsNullOrEmpty(result))
                                result = saveResult;
                        }
                    }

                    // The message, series refresh and screen refresh run only when every save
                    // returned an empty result.
                    if (string.IsNullOrEmpty(result))
                    {
                        // Runs once after all vouchers. If no voucher matched any records, result
                        // is still empty and the success message still shows.
                        CustomMessageBox msg = new CustomMessageBox(MessageType.Information, "Transactions Saved successfully.");
                        msg.ShowDialog();
                        // The voucher series number is fetched only when both baseTrans and its
                        // FMData are set; the refresh runs after it in either case.
                        if (baseTrans != null && baseTrans.FMData != null)
                        {
                            TransHelpers th = new TransHelpers();
                            th.GetLastVoucherSeriesNo(baseTrans.FMData);
                        }
                        baseTrans.RefreshTransaction();
                    }
                }
            }
        }


        /// <summary>
        /// Does nothing unless result is empty. The series number is fetched when FMData is set,
        /// and the screen refresh runs only if the caller asks for it.
        /// </summary>
        private void ClearValuesAfterImportSave(string result, FusilBaseTrans baseTrans, bool refreshTransaction)
        {
            if (string.IsNullOrEmpty(result))
            {
                CustomMessageBox msg = new CustomMessageBox(MessageType.Information, "Transactions Saved successfully.");
                msg.ShowDialog();
                if (baseTrans != null && baseTrans.FMData != null)
                {
                    TransHelpers th = new TransHelpers();
                    th.GetLastVoucherSeriesNo(baseTrans.FMData);
                }
                if (refreshTransaction) { baseTrans.RefreshTransaction(); }
            }
        }

        /// <summary>
        /// Returns 1 only when TransImportSaveProcess gives an empty string: validation passed, the
        /// grid had records, and every save returned empty. Returns 0 for null, meaning validation
        /// failed or there were no records, and for any save message.
        /// </summary>
        public int ImportSaveProcess(FusilBaseTrans baseTrans, FTransFeaturesData configData, ImportFeaturesData ifd, bool refreshTransaction)
        {

            string result = TransImportSaveProcess(baseTrans, configData, ifd);
            // Null and a non-empty message both fall through to 0 without the success message.
            if (result != null)
            {
                if (string.IsNullOrEmpty(result))
                {
                    ClearValuesAfterImportSave(result, baseTrans, refreshTransaction);
                    return 1;
                }
            }
            return 0;

        }

        /// <summary>
        /// Uses the same per-voucher grouping and save as the void ImportSaveProcess, but reports
        /// the outcome instead of showing it. Null means no save was attempted.
        /// </summary>
        public string TransImportSaveProcess(FusilBaseTrans baseTrans, FTransFeaturesData configData, ImportFeaturesData ifd)
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), configData);
            FusilTransValidationHelper fth = new FusilTransValidationHelper();
            if (fth.HeaderValidation(configData, configData._headerData))
            {
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    string[] voucherCriteria = ifd.voucharCriteriaList.Select(x => x.ColumnName).ToArray();
                    DataTable dtt = GetUniqueDt(bfd.dgBody.dt, voucherCriteria);

                    List<FTransDynamicData> ftDynList = bfd.dgBody._bodyDataSource.ToList();
                    string result = string.Empty;
                    // One pass per distinct criteria combination in dtt.
                    for (int row = 0; row < dtt.Rows.Count; row++)
                    {
                        #region Creating ColumnWise Vouchers.
                        FTransDynamicData[] ftTransDynList = null;
                        for (int col = 0; col < voucherCriteria.Count(); col++)
                        {
                            string val = dtt.Rows[row][voucherCriteria[col]].ToString();
                            if (ftTransDynList != null)
                                ftTransDynList = ftTransDynList.Where(x => x.GetValueForImport(voucherCriteria[col]).ToString().Equals(val)).ToArray();
                            else
                                ftTransDynList = ftDynList.Where(x => x.GetValueForImport(voucherCriteria[col]).ToString().Equals(val)).ToArray();
                        }
                        #endregion.

                        // A voucher whose filter matched no records is skipped without a save
                        // call.
                        if (ftTransDynList != null && ftTransDynList.Count() > 0)
                        {
                            //Assign the Bodydata.
                            bfd.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(ftTransDynList);

                            //Move bodycols to headercols if its header.
                            var headerInBodyList = ifd.headerList.Where(x => x.IsBody).ToArray();
                            if (headerInBodyList.Count() > 0)
                            {
                                for (int i = 0; i < headerInBodyList.Count(); i++)
                                {
                                    string dataType = string.Empty;
                                    var arr = bfd.bodyColsList.Where(x => x.ColumnName.Equals(headerInBodyList[i].ColumnName)).ToArray();
                                    if (arr.Count() > 0)
                                    {
                                        dataType = arr[0].DataType;
                                        if (configData.HeaderColsList.Count() > 0)
                                            configData.HeaderColsList.Add(arr[0]);
                                        if (bfd.bodyColsList.Count() > 0)
                                            bfd.bodyColsList.Remove(arr[0]);
                                    }
                                    // ftTransDynList has at least one record here, so its first
                                    // record supplies each moved header value.
                                    configData._headerData.AddMemberToDict(headerInBodyList[i].ColumnName, dataType, ftTransDynList[0].GetTValue(headerInBodyList[i].ColumnName));
                                }
                            }

                            //Summary Calculation and TransactionSave Process.
                            baseTrans.ImportCalculateSummaryValues(ftTransDynList.ToList());
                            // The first non-empty result is kept, so the returned value reports
                            // any failed voucher.
                            string saveResult = baseTrans.SavingTransaction();
                            if (string.IsNullOrEmpty(result))
                                result = saveResult;
                        }
                    }
                    // Empty when every save returned empty, including when no voucher matched;
                    // otherwise it is the first non-empty save result.
                    return result;

                }
            }
            // Header validation failed or the grid had no records.
            return null;
        }
        #endregion ImportSave.

        /// <summary>
        /// Returns a new table holding only the named columns, with duplicate rows removed. The
        /// rows come through dt's DefaultView, so any RowFilter set on that view limits them.
        /// </summary>
        public DataTable GetUniqueDt(DataTable dt, string[] columns)
        {
            DataTable dt1 = new DataTable();
            dt1 = dt.DefaultView.ToTable(true, columns);
            return dt1;
        }
    }
}
