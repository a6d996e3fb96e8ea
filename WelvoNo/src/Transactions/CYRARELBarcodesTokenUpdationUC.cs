/*
 * Opens a modal window for setting a token amount or a token rate, with an effective date, on one
 * barcode row or on a list of report rows. The constructor builds the header and body column
 * layout, fills the body grid with the existing dbo.FBToken rows for the chosen barcode ids,
 * zeroes the header amount and rate, and then opens the window with ShowDialog. Which save handler
 * the Update button runs depends on the constructor that wired it. Both handlers build update text
 * through CYRARELBarcodeAttUpdateHelper, send it in one database call, and on an empty result copy
 * the new values back into the caller's row objects. LostKeyboardFocus keeps amount and rate from
 * both being positive while the user edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    // Barcode Token Updation
    public class CYRARELBarcodesTokenUpdationUC : FBaseIFControls, IDisposable
    {
        /// <summary>
        /// Builds the header and body controls from _configData.
        /// </summary>
        private FusilTransDesigner _dh = null;
        private CustomGrid mainGrid;
        /// <summary>
        /// Holds the column layout and _headerData, the header values the user edits and the save
        /// handlers read.
        /// </summary>
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;
        /// <summary>
        /// Set only by the single-row constructor; in list mode it stays null.
        /// </summary>
        private DynamicReportDataObject _rowData = null;
        /// <summary>
        /// Set only by the list constructor; in single-row mode it stays null.
        /// </summary>
        private List<DynamicReportDataObject> _source = null;
        private PrepareQueryHelper _pqh;
        private FIDevExpHelper _dexph;
        /// <summary>
        /// The layout must exist before GetBodyDataSource runs, because that method looks up the
        /// PBody body definition inside _configData.
        /// </summary>
        public CYRARELBarcodesTokenUpdationUC(DynamicReportDataObject rowData)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            // Passing false puts the barcode field, rather than the text label, first in the
            // header.
            _configData = GetBarcodeTokenUpdationCols(false);

            FusilTransProcess fTransProcess = new FusilTransProcess();
            CustomGrid mainGrid1 = fTransProcess.MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            // The int-to-string conversion yields pure digits that pass the body filter; for
            // example, 125 becomes "125" and the query becomes "in(125)".
            int barcodeId = _rowData.GetIntResultOfMember(FCols.BarcodeId.ToString());
            GetBodyDataSource(barcodeId.ToString());
            AssignBarcodeRatesToWindow();

            // The window hosts mainGrid1, the grid returned by MainGridProcess, with Update and
            // Close buttons.
            cwin = new FICustomWindow(mainGrid1, "Update", "Close", "Barcode Token Updation", false);
            cwin.Height = 400;
            cwin.Width = 400;

            // Subscribe before ShowDialog, because ShowDialog returns only after the window has
            // closed.
            cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent;
            cwin.ShowDialog();
        }

        /// <summary>
        /// Splices the id text into an IN clause. The text may be one id or a comma-separated list
        /// such as "12,40", giving "in(12,40)". Empty text, or text with any character other than a
        /// digit or a comma, skips the query and leaves the grid empty. The query converts EFD with
        /// SQL Server style 105, which gives dd-mm-yyyy text for the string EFD body column.
        /// </summary>
        private void GetBodyDataSource(string barcodeId)
        {
            if (!string.IsNullOrEmpty(barcodeId) && barcodeId.All(ch => (ch >= '0' && ch <= '9') || ch == ','))
            {
                BFD pBfd = new FusilDesignerHelper().GetBFD(FTabs.PBody.ToString(), _configData);
                string query = " select dbo.GetBarcodeName(BarcodeId) as Barcodes,BarcodeId, CONVERT(VARCHAR(10), EFD, 105) AS EFD, TokenRate,TokenAmt from dbo.FBToken where BarcodeId in(" + barcodeId + ")";
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                // A null table or zero rows adds nothing to the grid.
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int x = 0; x < dt.Rows.Count; x++)
                    {
                        // Each entry starts from the default dictionary of the body columns, so
                        // any key the query does not return keeps its default.
                        FTransDynamicData dynamicEntry = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(pBfd)));
                        for (int c = 0; c < dt.Columns.Count; c++)
                        {
                            // Values are copied by column name, so the query aliases (Barcodes,
                            // EFD, TokenRate, TokenAmt) must match the body column names.
                            dynamicEntry.AssignKeyValue(dt.Columns[c].ColumnName, dt.Rows[x][dt.Columns[c]]);

                        }
                        _dexph.AddItemsToSource(pBfd, dynamicEntry);
                    }
                }
            }
        }
        /// <summary>
        /// Goes straight to the save. The only input check is the positive amount-or-rate test
        /// inside BarcodeTokenUpdationProcess.
        /// </summary>
        private void cwin__ButtonOkClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            BarcodeTokenUpdationProcess();
        }

        /// <summary>
        /// Fills the barcode name only when a single row was given; list mode shows the label
        /// instead. Amount and rate start at 0.00, so the user must enter one of them before a save
        /// is accepted.
        /// </summary>
        private void AssignBarcodeRatesToWindow()
        {
            if (_rowData != null)
                _configData._headerData.AssignKeyValue(FCols.BarcodeName.ToString(), _rowData.GetStringResultOfMember(FCols.BarcodeName.ToString()));
            _configData._headerData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), 0.00m);
            _configData._headerData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), 0.00m);
        }

        // Method For updating Token Amt / Token Rate for Selected Barcode....
        private void BarcodeTokenUpdationProcess()
        {
            // The effective date travels as yyyy-MM-dd text, both into the update text and back
            // into the row.
            DateTime efd = _configData._headerData.GetDateTimeTValue(CYRARELColNames.EFD.ToString());
            string effectiveDate = efd.ToString("yyyy-MM-dd");
            decimal tokenAmt = _configData._headerData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString());
            decimal tokenRate = _configData._headerData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString());
            // At least one value must be positive. For example, rate 2.5 with amount 0 passes,
            // while both at zero shows the prompt and keeps the window open.
            if (tokenAmt > 0.00m || tokenRate > 0.00m)
            {
                int barcodeId = _rowData.GetIntResultOfMember(FCols.BarcodeId.ToString());
                string fInsertQueryToTrans = new CYRARELBarcodeAttUpdateHelper().FBTokenUpdationProcess(barcodeId.ToString(), effectiveDate, tokenAmt, tokenRate);
                string resultFromDB = new GetDataBaseResultHelper().GetResultFromDB(fInsertQueryToTrans);
                // An empty result counts as success. Any other text leaves the window open and the
                // row unchanged, with no message.
                if (String.IsNullOrEmpty(resultFromDB))
                {
                    new CustomMessageBox(MessageType.Info, "Barcode Token updated successfully.").ShowDialog();
                    // The row is refreshed only when the new date falls on or after its current
                    // TokenEFD. For example, if the row holds 10-05 and the new date is 01-05, the
                    // save still runs but the row keeps showing its later values.
                    if (efd.Date >= _rowData.GetDateTimeResultOfMember(CYRARELColNames.TokenEFD.ToString()).Date)
                    {
                        _rowData.AssignKeyValue(CYRARELColNames.TokenEFD.ToString(), effectiveDate);
                        _rowData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), tokenAmt);
                        _rowData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), tokenRate);
                    }
                    cwin.Close();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Info, "Please enter Token Amt or Token Rate.").ShowDialog();
            }
        }

        // Multiple..

        public CYRARELBarcodesTokenUpdationUC(List<DynamicReportDataObject> source)
        {
            // The list mode uses the same setup order as the single-row constructor.
            _source = source;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            // Passing true replaces the barcode header field with the explanatory label from
            // GetLabel.
            _configData = GetBarcodeTokenUpdationCols(true);

            FusilTransProcess fTransProcess = new FusilTransProcess();
            CustomGrid mainGrid1 = fTransProcess.MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Joins the ids with commas and no trailing comma. For example, ids 3, 7 and 9 give
            // "3,7,9". An empty list gives "", which GetBodyDataSource skips.
            string barcodeIds = string.Empty;
            for (int i = 0; i < _source.Count; i++)
            {
                if (_source.Count > (i + 1))
                    barcodeIds += _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString()) + ",";
                else
                    barcodeIds += _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString());
            }
            GetBodyDataSource(barcodeIds);
            AssignBarcodeRatesToWindow();

            cwin = new FICustomWindow(mainGrid1, "Update", "Close", "Barcode Token Updation", false);
            cwin.Height = 400;
            cwin.Width = 400;

            // Wires the list handler, which loops over _source instead of _rowData.
            cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent1;
            cwin.ShowDialog();
        }

        private void cwin__ButtonOkClickEvent1(object sender, System.Windows.RoutedEventArgs e)
        {
            // The same amount-or-rate rule applies as in the single-row save.
            decimal tokenAmt = _configData._headerData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString());
            decimal tokenRate = _configData._headerData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString());
            if (tokenAmt > 0.00m || tokenRate > 0.00m)
            {
                DateTime efd = _configData._headerData.GetDateTimeTValue(CYRARELColNames.EFD.ToString());
                string effectiveDate = efd.ToString("yyyy-MM-dd");
                // Builds one update text per source row and joins them with newlines, so the whole
                // batch goes out in a single GetResultFromDB call and is judged by one result.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _source.Count; i++)
                {
                    string barcodeId = _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString());
                    sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBTokenUpdationProcess(barcodeId.ToString(), effectiveDate, tokenAmt, tokenRate));
                }
                string resultFromDB = new GetDataBaseResultHelper().GetResultFromDB(sb.ToString());
                if (String.IsNullOrEmpty(resultFromDB))
                {
                    new CustomMessageBox(MessageType.Info, "Barcode Token updated successfully.").ShowDialog();
                    for (int i = 0; i < _source.Count; i++)
                    {
                        // Applies the same on-or-after date rule to each row separately, so within
                        // one save some rows may be refreshed and others not.
                        if (efd.Date >= _source[i].GetDateTimeResultOfMember(CYRARELColNames.TokenEFD.ToString()).Date)
                        {
                            _source[i].AssignKeyValue(CYRARELColNames.TokenEFD.ToString(), effectiveDate);
                            _source[i].AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), tokenAmt);
                            _source[i].AssignKeyValue(CYRARELColNames.TokenRate.ToString(), tokenRate);
                        }
                    }
                    cwin.Close();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Info, "Please enter Token Amt or Token Rate.").ShowDialog();
            }
        }

        /// <summary>
        /// Acts only on header columns whose Address starts with "H", and only when rowData is
        /// non-null. A positive rate clears the amount, and a positive amount clears the rate. For
        /// example, leaving the rate field at 1.5 sets the amount to 0.00. A zero or negative entry
        /// leaves the other field as it is. The method returns 0 on every path.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    if (rowData != null)
                    {
                        decimal value = _configData._headerData.GetDecimalTValue(FCols.Value.ToString());
                        switch (columnData.ColumnName)
                        {
                            case "TokenRate":
                                if (_configData._headerData.GetDecimalTValue(CYRARELColNames.TokenRate.ToString()) > 0.00m)
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.TokenAmt.ToString(), 0.00m);
                                break;
                            case "TokenAmt":
                                if (_configData._headerData.GetDecimalTValue(CYRARELColNames.TokenAmt.ToString()) > 0.00m)
                                    _configData._headerData.AssignKeyValue(CYRARELColNames.TokenRate.ToString(), 0.00m);
                                break;
                        }

                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Header positions come from the running HeaderColsList count, giving 0, 1, 2, 3 in order.
        /// Body positions come from ++pos, giving 1 to 4. The four body columns mirror the aliases
        /// returned by GetBodyDataSource.
        /// </summary>
        private FTransFeaturesData GetBarcodeTokenUpdationCols(bool isMultipe)
        {
            FTransFeaturesData featData = new FTransFeaturesData();
            HFD headerFirstData = new HFD(0);
            headerFirstData.MaxHeaderHeight = 500;
            headerFirstData.GridLength = 100;
            headerFirstData.GBName = "Barcode Token Updation";
            headerFirstData.address = FTabs.T.ToString();
            headerFirstData.RowDefinitions = 0;
            headerFirstData.ColumnDefinitions = 0;
            if (!isMultipe)
                featData.HeaderColsList.Add(new CYRARELBarcodes(featData.HeaderColsList.Count(), headerFirstData.address, true).colData);

            else
                featData.HeaderColsList.Add(GetLabel(featData.HeaderColsList.Count(), headerFirstData.address));
            featData.HeaderColsList.Add(new RGFEFD(featData.HeaderColsList.Count(), headerFirstData.address).colData);
            featData.HeaderColsList.Add(new CYRARELTokenRate(featData.HeaderColsList.Count(), headerFirstData.address).colData);
            featData.HeaderColsList.Add(new CYRARELTokenAmt(featData.HeaderColsList.Count(), headerFirstData.address).colData);

            featData.HfdList.Add(headerFirstData); // Add Header One

            BFD pBfd = new BFD(1);
            pBfd.TabName = "Barcode Token";
            pBfd.address = FTabs.PBody.ToString();
            pBfd.DontRequiredDefaultRow = 1;
            pBfd.MinDevExpGridHeight = 100;
            int pos = 0;
            pBfd.bodyColsList.Add(new CYRARELBarcodes(++pos, pBfd.address, true).colData);
            pBfd.bodyColsList.Add(new RGFEFDStr(++pos, pBfd.address, true).colData);
            pBfd.bodyColsList.Add(new CYRARELTokenRate(++pos, pBfd.address, true).colData);
            pBfd.bodyColsList.Add(new CYRARELTokenAmt(++pos, pBfd.address, true).colData);
            featData.BfdList.Add(pBfd);

            return featData;
        }

        /// <summary>
        /// Builds a string-typed header column named "Text", sized 350 by 50, whose caption carries
        /// the message. In list mode it takes the barcode field's place.
        /// </summary>
        public TransColumnPropertiesData GetLabel(int position, string address)
        {
            TransColumnPropertiesData Text = new TransColumnPropertiesData()
            {
                ColumnName = "Text",
                Caption = "Token updation access on the given Source of Report.",
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Width = 350,
                Height = 50
            };
            return Text;
        }

        public void Dispose()
        {

        }
    }
}
