/*
 * Opens a modal window for setting a WSP value with an effective date on one barcode row or on a
 * list of report rows. The constructor builds the header and body layout, loads the existing
 * dbo.FBWSP rows for the chosen barcode ids into the body grid, sets the header WSP to zero, and
 * then opens the window with ShowDialog. Each constructor wires its own Update handler. Both
 * handlers first run the header validation helper, then send update text built by
 * CYRARELBarcodeAttUpdateHelper in one database call. On an empty result they copy the new date
 * and WSP back into the caller's row objects.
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
    // Barcode WSP Updation
    public class CYRARELBarcodesWSPUpdationUC : IDisposable
    {
        /// <summary>
        /// Builds the header and body controls from _configData.
        /// </summary>
        private FusilTransDesigner _dh = null;
        private CustomGrid mainGrid;
        /// <summary>
        /// Holds the column layout and _headerData, whose EFD and WSP values the save handlers
        /// read.
        /// </summary>
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;
        /// <summary>
        /// Set only by the single-row constructor; list mode leaves it null.
        /// </summary>
        private DynamicReportDataObject _rowData = null;
        /// <summary>
        /// Set only by the list constructor; single-row mode leaves it null.
        /// </summary>
        private List<DynamicReportDataObject> _source = null;
        private PrepareQueryHelper _pqh;
        private FIDevExpHelper _dexph;
        /// <summary>
        /// The layout is built first, because GetBodyDataSource looks up the PBody body definition
        /// inside _configData.
        /// </summary>
        public CYRARELBarcodesWSPUpdationUC(DynamicReportDataObject rowData)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            // Passing false puts the barcode field, rather than the label, first in the header.
            _configData = GetBarcodeWSPUpdationCols(false);

            FusilTransProcess fTransProcess = new FusilTransProcess();
            CustomGrid mainGrid1 = fTransProcess.MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            // The int id converts to digit-only text, so it passes the body filter; for example,
            // id 48 gives "in(48)".
            int barcodeId = _rowData.GetIntResultOfMember(FCols.BarcodeId.ToString());
            GetBodyDataSource(barcodeId.ToString());
            AssignBarcodeWSPToWindow();

            cwin = new FICustomWindow(mainGrid1, "Update", "Close", "Barcode WSP Updation", false);
            cwin.Height = 400;
            cwin.Width = 400;

            // Subscribe before ShowDialog, because ShowDialog returns only when the window closes.
            cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent;
            cwin.ShowDialog();
        }

        /// <summary>
        /// Runs the query only for non-empty text made of digits and commas, such as "5,19".
        /// Anything else leaves the grid empty. The query formats EFD with style 105 as dd-mm-yyyy
        /// text, and its aliases must match the body column names, because values are copied by
        /// column name.
        /// </summary>
        private void GetBodyDataSource(string barcodeId)
        {
            if (!string.IsNullOrEmpty(barcodeId) && barcodeId.All(ch => (ch >= '0' && ch <= '9') || ch == ','))
            {
                BFD pBfd = new FusilDesignerHelper().GetBFD(FTabs.PBody.ToString(), _configData);
                string query = " select dbo.GetBarcodeName(BarcodeId) as Barcodes,BarcodeId, CONVERT(VARCHAR(10), EFD, 105) AS EFD, WSP from dbo.FBWSP where BarcodeId in(" + barcodeId + ")";
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                // A null table or zero rows adds nothing.
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int x = 0; x < dt.Rows.Count; x++)
                    {
                        // Each row starts from the default body dictionary, so any column the
                        // query does not return keeps its default.
                        FTransDynamicData dynamicEntry = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(pBfd)));
                        for (int c = 0; c < dt.Columns.Count; c++)
                        {
                            dynamicEntry.AssignKeyValue(dt.Columns[c].ColumnName, dt.Rows[x][dt.Columns[c]]);

                        }
                        _dexph.AddItemsToSource(pBfd, dynamicEntry);
                    }
                }
            }
        }
        /// <summary>
        /// The save runs only when HeaderValidation accepts the header data. There is no separate
        /// positive-WSP check, so whatever value passes validation is sent.
        /// </summary>
        private void cwin__ButtonOkClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            FusilTransValidationHelper helper = new FusilTransValidationHelper();
            if (helper.HeaderValidation(_configData, _configData._headerData))
            {
                BarcodeWSPUpdationProcess();
            }
        }

        /// <summary>
        /// Fills the barcode name only in single-row mode and starts WSP at 0.00.
        /// </summary>
        private void AssignBarcodeWSPToWindow()
        {
            if (_rowData != null)
                _configData._headerData.AssignKeyValue(FCols.BarcodeName.ToString(), _rowData.GetStringResultOfMember(FCols.BarcodeName.ToString()));
            _configData._headerData.AssignKeyValue(CYRARELColNames.WSP.ToString(), 0.00m);
        }

        // Method For updating old WSP to new WSP for Selected Barcode....
        private void BarcodeWSPUpdationProcess()
        {
            // The effective date becomes yyyy-MM-dd text, both for the update text and for storing
            // back into the row.
            DateTime efd = _configData._headerData.GetDateTimeTValue(CYRARELColNames.EFD.ToString());
            string effectiveDate = efd.ToString("yyyy-MM-dd");
            decimal wsp = _configData._headerData.GetDecimalTValue(CYRARELColNames.WSP.ToString());
            int barcodeId = _rowData.GetIntResultOfMember(FCols.BarcodeId.ToString());
            string fInsertQueryToTrans = new CYRARELBarcodeAttUpdateHelper().FBWSPUpdationProcess(barcodeId.ToString(), effectiveDate, wsp);
            string resultFromDB = new GetDataBaseResultHelper().GetResultFromDB(fInsertQueryToTrans);
            // An empty result counts as success. Any other text leaves the window open with the
            // row unchanged and no message.
            if (String.IsNullOrEmpty(resultFromDB))
            {
                new CustomMessageBox(MessageType.Info, "Barcode WSP updated successfully.").ShowDialog();
                // The row is refreshed only when the new date is on or after the row's WSPEFD
                // value, so a back-dated WSP is saved while the row keeps its later entry.
                if (efd.Date >= _rowData.GetDateTimeResultOfMember(CYRARELColNames.WSPEFD.ToString()))
                {
                    _rowData.AssignKeyValue(CYRARELColNames.WSPEFD.ToString(), effectiveDate);
                    _rowData.AssignKeyValue(CYRARELColNames.WSP.ToString(), wsp);
                }
                cwin.Close();
            }
        }

        // Multiple..

        public CYRARELBarcodesWSPUpdationUC(List<DynamicReportDataObject> source)
        {
            // The list mode uses the same setup order as the single-row constructor.
            _source = source;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            // Passing true shows the explanatory label instead of the barcode field.
            _configData = GetBarcodeWSPUpdationCols(true);

            FusilTransProcess fTransProcess = new FusilTransProcess();
            CustomGrid mainGrid1 = fTransProcess.MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Joins the ids with commas and no trailing comma. For example, ids 5 and 19 give
            // "5,19". An empty list gives "" and no query.
            string barcodeIds = string.Empty;
            for (int i = 0; i < _source.Count; i++)
            {
                if (_source.Count > (i + 1))
                    barcodeIds += _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString()) + ",";
                else
                    barcodeIds += _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString());
            }
            GetBodyDataSource(barcodeIds);
            AssignBarcodeWSPToWindow();

            cwin = new FICustomWindow(mainGrid1, "Update", "Close", "Barcode WSP Updation", false);
            cwin.Height = 400;
            cwin.Width = 400;

            cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent1;
            cwin.ShowDialog();
        }
        private void cwin__ButtonOkClickEvent1(object sender, System.Windows.RoutedEventArgs e)
        {
            // Validation happens once for the shared header values before any row is processed.
            FusilTransValidationHelper helper = new FusilTransValidationHelper();
            if (helper.HeaderValidation(_configData, _configData._headerData))
            {
                DateTime efd = _configData._headerData.GetDateTimeTValue(CYRARELColNames.EFD.ToString());
                string effectiveDate = efd.ToString("yyyy-MM-dd");
                decimal wsp = _configData._headerData.GetDecimalTValue(CYRARELColNames.WSP.ToString());
                // Builds one update text per row, joined with newlines and sent in a single call,
                // so one result decides the whole batch.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _source.Count; i++)
                {
                    string barcodeId = _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString());
                    sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBWSPUpdationProcess(barcodeId.ToString(), effectiveDate, wsp));
                }
                string resultFromDB = new GetDataBaseResultHelper().GetResultFromDB(sb.ToString());
                if (String.IsNullOrEmpty(resultFromDB))
                {
                    new CustomMessageBox(MessageType.Info, "Barcode WSP updated successfully.").ShowDialog();
                    for (int i = 0; i < _source.Count; i++)
                    {
                        // Each row is checked on its own, so rows whose WSPEFD is later than the
                        // new date keep their values.
                        if (efd.Date >= _source[i].GetDateTimeResultOfMember(CYRARELColNames.WSPEFD.ToString()))
                        {
                            _source[i].AssignKeyValue(CYRARELColNames.WSPEFD.ToString(), effectiveDate);
                            _source[i].AssignKeyValue(CYRARELColNames.WSP.ToString(), wsp);
                        }
                    }
                    cwin.Close();
                }
            }
        }

        /// <summary>
        /// Header positions follow the running count: 0, 1, 2. Body positions come from ++pos: 1,
        /// 2, 3. The three body columns mirror the aliases returned by GetBodyDataSource.
        /// </summary>
        private FTransFeaturesData GetBarcodeWSPUpdationCols(bool isMultipe)
        {
            FTransFeaturesData featData = new FTransFeaturesData();
            HFD headerFirstData = new HFD(0);
            headerFirstData.MaxHeaderHeight = 500;
            headerFirstData.GridLength = 100;
            headerFirstData.GBName = "Barcode WSP Updation";
            headerFirstData.address = FTabs.T.ToString();
            headerFirstData.RowDefinitions = 0;
            headerFirstData.ColumnDefinitions = 0;
            if (!isMultipe)
                featData.HeaderColsList.Add(new CYRARELBarcodes(featData.HeaderColsList.Count(), headerFirstData.address, true).colData);

            else
                featData.HeaderColsList.Add(GetLabel(featData.HeaderColsList.Count(), headerFirstData.address));
            featData.HeaderColsList.Add(new RGFEFD(featData.HeaderColsList.Count(), headerFirstData.address).colData);
            featData.HeaderColsList.Add(new RGFWSP(featData.HeaderColsList.Count(), headerFirstData.address).colData);
            featData.HfdList.Add(headerFirstData); // Add Header One

            BFD pBfd = new BFD(1);
            pBfd.TabName = "Barcode Token";
            pBfd.address = FTabs.PBody.ToString();
            pBfd.DontRequiredDefaultRow = 1;
            pBfd.MinDevExpGridHeight = 100;
            int pos = 0;
            pBfd.bodyColsList.Add(new CYRARELBarcodes(++pos, pBfd.address, true).colData);
            pBfd.bodyColsList.Add(new RGFEFDStr(++pos, pBfd.address, true).colData);
            pBfd.bodyColsList.Add(new RGFWSP(++pos, pBfd.address, true).colData);
            featData.BfdList.Add(pBfd);

            return featData;
        }

        /// <summary>
        /// Builds a string-typed header column named "Text", sized 350 by 50, that stands in for
        /// the barcode field in list mode.
        /// </summary>
        public TransColumnPropertiesData GetLabel(int position, string address)
        {
            TransColumnPropertiesData Text = new TransColumnPropertiesData()
            {
                ColumnName = "Text",
                Caption = "WSP updation access on the given Source of Report.",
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
