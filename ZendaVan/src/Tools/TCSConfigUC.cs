/*
 * Edits a single TCS configuration held in two database tables: one header record (turnover
 * figures, a party turnover limit and two on/off flags) and a grid of rate rows, each with an
 * effective date and two rates. The constructor builds the screen definition and lays out the
 * header and the body grid through the view model and its helper `_dh`, then loads the stored
 * data. Header buttons route through ButtonProcess to save, clear or reload. Saving validates
 * first, then replaces both tables wholesale in one batch of deletes and inserts. Loading appends
 * a blank trailing grid row, which save skips and validation counts.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Implements the transaction-control and menu-item callbacks for the generic screen. Only
    /// button clicks, grid row edits and the Delete menu item do work; every other handler returns
    /// 0 without acting.
    /// </summary>
    public class TCSConfigUC : UserControl, ITransactionControls, IMenuItem
    {
        #region-----Standard Variables & Declarations-----
        /// <summary>
        /// Owns the main grid, its panel and the design helper `_dh` that every header and body
        /// operation goes through.
        /// </summary>
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Screen definition plus the live header values (`_headerData`) that save, validation and
        /// load all read or write.
        /// </summary>
        TransFeaturesData _configData;

        public TCSConfigUC(FusilMenuItemData fmData)
        {
            FMData = fmData;
            // System-defined columns are built first, and the screen configuration is then applied
            // over them, so `_configData` is reassigned with the merged result.
            _configData = new TCSConfigDesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            // Must run before Design, which reads `mainGridPanel` and `mainGrid` from the view
            // model.
            _viewModel.MainGridProcess();
            Design();
            // Loads the stored configuration once the screen has been designed, so the fields and
            // grid show current values on open.
            GetProcess();

            //Design events.
            Loaded += TCSConfigUC_Loaded;
        }

        private void TCSConfigUC_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper ffh = new FControlsFocusHelper();
            // Focus is set on Loaded rather than in the constructor because the controls only
            // become part of the displayed window at that point.
            ffh.ScreenOpenFirstControlGotFocus(_configData);
        }

        public FusilMenuItemData FMData { get; set; }

        //Menu Design Process
        void Design()
        {
            Content = _viewModel.mainGridPanel;

            //Header Design
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            // The body design returns the grid, which replaces the view model's `mainGrid`.
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }
        #endregion-----------------------------------
            
        #region-----Transaction Controls Interface Methods-------
        /* All the methods of this interface are designed to take input from the 
         * respetive controls "value change" event of the controls and call the
         * respective methods in other classes & get the results.  
         * */

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            
            // This screen has no date-driven behaviour; like the other empty handlers here it just
            // returns 0.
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

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            

            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {

            return 0;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // Only header controls (Address beginning with "H") are dispatched; buttons in the
                // body are ignored.
                if (columnData.Address.StartsWith("H"))
                {
                    TransDynamicData drd = _viewModel._dh.GetRowDataByControls(sender);

                    // Button names are matched exactly and case-sensitively; any other name falls
                    // through to default and does nothing.
                    switch (columnData.ColumnName)
                    {
                        #region----Save ----
                        case "Save":
                            SaveProcess();
                            break;
                        #endregion-------

                        #region----Clear ----
                        case "Clear":
                            ClearProcess();
                            break;
                        #endregion-------

                        #region----Get ----
                        case "Get":
                            GetProcess();
                            break;
                        #endregion-------
                        default:
                            break;
                    }
                }
            }

            return 0;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // Row commit handling is left entirely to the shared helper with the body's feature
            // data.
            _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }
        #endregion------------------

        #region-----IMenuItem Methods--------
        public int MenuItemClickEvent(object sender)
        {
            #region-----Delete Properties-----
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {

                    // Only the menu item whose header equals "Delete" acts; all other menu items
                    // are ignored.
                    if (cmi.Header.Equals("Delete"))
                    {
                        // The helper removes the row from the grid and returns it, so the
                        // dependent rows can then be found by its RNo.
                        TransDynamicData deletedRow = _viewModel._dh.RowDeleteProcess(cmi, _configData);
                        RowDeleteProcess(deletedRow);
                    }
                }
            }
            #endregion----------


            return 0;
        }

        void RowDeleteProcess(TransDynamicData deletedRow)
        {
            // A null row means nothing was deleted, so no dependent rows are touched.
            if (deletedRow != null)
            {
                // Rows in tab B2 link to their parent through RefRNo. For example, deleting a row
                // with RNo 3 removes every B2 row whose RefRNo is 3.
                int refRno = deletedRow.GetIntResultOfMember(FColumnNames.RNo.ToString());
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData("B2", _configData);
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    // The matches are copied into an array first, so removing them does not alter
                    // a sequence that is still being enumerated.
                    TransDynamicData[] rowCollection = bfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(refRno)).ToArray();
                    if (rowCollection != null && rowCollection.Count() > 0)
                    {
                        for (int i = 0; i < rowCollection.Count(); i++)
                        {
                            bfd.dgBody._bodyDataSource.Remove(rowCollection[i]);
                        }
                    }
                }
            }
        }
        #endregion-------------

        #region----only methods written for this screen. not default methods-------
        void SaveProcess()
        {
            // Each validation step shows its own message, so nothing more is reported when
            // validation fails.
            if (TCSAccountsValidation())
            {
                string deleteQueryTCSHeader = "delete from dbo.TCSHeader";
                string deleteQueryTCSBody = "delete from dbo.TCSBody";

                // The batch runs in this order: delete header, insert header, delete body, insert
                // body. It is sent to the database as a single text in one call.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(deleteQueryTCSHeader);
                sb.AppendLine(InsertTCSHeaderProperties());
                sb.AppendLine(deleteQueryTCSBody);
                sb.AppendLine(InsertTCSBodyProperties());
                string result = new GetDataBaseResultHelper().GetResultFromDB(sb.ToString());
                // An empty result from the database helper counts as success; any returned text
                // counts as failure.
                if (string.IsNullOrEmpty(result))
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Saved Succesfully.");
                    cmb.ShowDialog();
                }
                else
                {
                    CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please check details.");
                    cmb.ShowDialog();
                }

            }

        }
        string InsertTCSHeaderProperties()
        {
            //PrepareInsertQuery
            Dictionary<string, object> HeaderProeprties = new Dictionary<string, object>();
            HeaderProeprties.Add("LastYearTurnover", _configData._headerData.GetDecimalResultOfMember("LastYearTurnover"));
            HeaderProeprties.Add("PartyTurnoverLimit", _configData._headerData.GetDecimalResultOfMember("PartyTurnoverLimit"));
            // Checkbox values are stored as 0 or 1.
            HeaderProeprties.Add("EnableBranchWise", Convert.ToInt32(_configData._headerData.GetBoolResultOfMember("EnableBranchWise")));
            HeaderProeprties.Add("CalcTCSOnReceipts", Convert.ToInt32(_configData._headerData.GetBoolResultOfMember("CalcTCSOnReceipts")));
            PrepareQueryHelper pqh = new PrepareQueryHelper();
            return pqh.PrepareInsertQuery("TCSHeader", HeaderProeprties);
        }

        string InsertTCSBodyProperties()
        {
            StringBuilder sb = new StringBuilder();
            TransBodyFeaturesData Bodyfeaturedata = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // RNo is renumbered from 1 by grid position on every save, so stored row numbers
            // follow the current grid order.
            int RNo = 0;
            for (int i = 0; i < Bodyfeaturedata.dgBody._bodyDataSource.Count(); i++)
            {
                RNo = RNo + 1;
                // The last grid row is never saved. With 4 rows, RNo 1 to 3 are inserted, and the
                // 4th, the blank entry row added by FillBodyFields, is skipped.
                if (!(Bodyfeaturedata.dgBody._bodyDataSource.Count() == RNo))
                {
                    Dictionary<string, object> BodyProeprties = new Dictionary<string, object>();
                    BodyProeprties.Add("RNo", RNo);
                    // The date is written as a quoted yyyyMMdd literal, while the rates go in
                    // unquoted as decimals.
                    BodyProeprties.Add("EffectiveFrom", "'" + Bodyfeaturedata.dgBody._bodyDataSource[i].GetDateyyyyMMddOfMember("EffectiveFrom") + "'");
                    BodyProeprties.Add("WithoutPANorAadhaar", Bodyfeaturedata.dgBody._bodyDataSource[i].GetDecimalResultOfMember("WithoutPANorAadhaar"));
                    BodyProeprties.Add("WithPANorAadhaar", Bodyfeaturedata.dgBody._bodyDataSource[i].GetDecimalResultOfMember("WithPANorAadhaar"));
                    PrepareQueryHelper pqh = new PrepareQueryHelper();
                    sb.AppendLine(pqh.PrepareInsertQuery("TCSBody", BodyProeprties));
                }
            }
            return sb.ToString();
        }

        bool TCSAccountsValidation()
        {
            // The header is checked first and the body only if it passes, so at most one error
            // message appears.
            if (TCSHeaderValidation())
            {
                if (TCSBodyValidation())
                {
                    return true;
                }
            }
            return false;
        }
        bool TCSBodyValidation()
        {
            TransBodyFeaturesData Bodyfeaturedata = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // More than one row is required because the trailing blank row is always counted. A
            // grid holding only that blank row fails with the message.
            if (Bodyfeaturedata.dgBody._bodyDataSource != null && Bodyfeaturedata.dgBody._bodyDataSource.Count > 1)
            {
                return true;
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please enter TCSRates");
                cmb.ShowDialog();
                return false;
            }
        }
        bool TCSHeaderValidation()
        {
  
            // Zero or a negative limit is rejected.
            if (_configData._headerData.GetDecimalResultOfMember("PartyTurnoverLimit") > 0)
            {
                return true;
            }
            else
            {
                CustomMessageBox cmb = new CustomMessageBox(MessageType.Error, "Please enter PartyTurnoverLimit");
                cmb.ShowDialog();
                return false;
            }
        }

        void GetProcess()
        {
            FillHeaderFields();
            FillBodyFields();
        }
        void FillHeaderFields()
        {
            // Flattens the columns of every header group into one list for matching against
            // database columns.
            TransColumnPropertiesData[] headerColumns = _configData.TransHeaderColsList.SelectMany(x => x.headerColsList).ToArray();
            DataTable dt = GetDataTableByTableName("TCSHeader");
            // Only the first row of TCSHeader is read; any further rows are ignored.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    DataColumn dc = dt.Columns[j];
                    if (headerColumns.Count() > 0)
                    {
                        // A database column is mapped to a screen column by exact TableColumnName
                        // match, and the first match wins. Header columns with no match are
                        // skipped.
                        TransColumnPropertiesData[] headerColumnData = headerColumns.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                        if (headerColumnData != null && headerColumnData.Count() > 0)
                        {
                            OtherFunHelper oth = new OtherFunHelper();
                            // The value is passed as text, so a DBNull arrives as an empty string.
                            oth.HeaderFillingProcess(headerColumnData[0], dt.Rows[0][dc].ToString(), _configData._headerData);
                        }
                    }
                }
            }
        }

        void FillBodyFields()
        {
            TransBodyFeaturesData bodyfeaturedata = _viewModel._dh.GetTransBodyFeaturesData("B1", _configData);
            // Clearing first keeps a repeated Get from duplicating rows.
            bodyfeaturedata.dgBody._bodyDataSource.Clear();
            DataTable Bodydt = GetDataTableByTableName("TCSBody");
            if (Bodydt != null && Bodydt.Rows.Count > 0)
            {
                for (int i = 0; i < Bodydt.Rows.Count; i++)
                {
                    TransDynamicData tdd = new TransDynamicData(bodyfeaturedata.dgBody._bodyDict);

                    for (int j = 0; j < Bodydt.Columns.Count; j++)
                    {
                        DataColumn dc = Bodydt.Columns[j];
                        // With an empty body column list nothing is assigned, and an empty row is
                        // still added.
                        if (bodyfeaturedata.bodyColsList.Count() > 0)
                        {
                            TransColumnPropertiesData[] bodyColumnData = bodyfeaturedata.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (bodyColumnData != null && bodyColumnData.Count() > 0)
                            {
                                OtherFunHelper oth = new OtherFunHelper();
                                oth.HeaderFillingProcess(bodyColumnData[0], Bodydt.Rows[i][dc].ToString(), tdd);
                            }
                            else
                            {
                                // Columns without a matching screen column are kept on the row
                                // under the database column name with their raw value.
                                tdd.AssignKeyValue(dc.ColumnName, Bodydt.Rows[i][dc]);
                            }
                        }
                    }
                    bodyfeaturedata.dgBody._bodyDataSource.Add(tdd);
                }
            }
            // The blank entry row is appended even when the table is empty, so after loading the
            // grid always ends with one.
            bodyfeaturedata.dgBody._bodyDataSource.Add(new TransDynamicData(bodyfeaturedata.dgBody._bodyDict));
        }

        DataTable GetDataTableByTableName(string tableName)
        {
            // The table name is interpolated straight into the query; here it is only called with
            // the fixed names TCSHeader and TCSBody.
            string sql = $@" select * from dbo.{tableName}";

            return new GetDataBaseResultHelper().GetDataTableByQuery(sql);
        }

        void ClearProcess()
        {
            // Resets the header fields and the body grid on screen only; the database is untouched
            // until Save.
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);

        }
        #endregion----------------
    }
}
