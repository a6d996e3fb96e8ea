/*
 * Shows a modal dialog that changes the barcode text of one report row. The header holds a
 * read-only copy of the current barcode and an editable barcode field, both filled from the row
 * before the window opens. On Update, the code runs header validation, then checks the new text
 * with CYRARELTransHelper.BarcodeNameValidation against the row's BarcodeId. Only after both pass
 * does RenameBarcodeProcess write dbo.FBarcodeMst, update the row and close the window.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class CYRARELBarcodeRenameUC : IDisposable
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;
        DynamicReportDataObject _rowData;
        public CYRARELBarcodeRenameUC(DynamicReportDataObject rowData)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            _configData = GetBarcodeRenameCols();
            var configMainGrid = new FusilTransProcess().MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // The "BarcodeReadOnly" key must match the ColumnName set in ReadOnlyBarcode, or the
            // read-only field stays empty.
            _configData._headerData.AssignKeyValue("BarcodeReadOnly", _rowData.GetStringResultOfMember(FCols.BARCODE.ToString()));
            _configData._headerData.AssignKeyValue(FCols.BARCODE.ToString(), _rowData.GetStringResultOfMember(FCols.BARCODE.ToString()));
            cwin = new FICustomWindow(configMainGrid, "Update", "Close", "Barcode Rename", false);
            cwin.Height = 300;
            cwin.Width = 300;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);
            cwin.ShowDialog();
        }

        void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if(new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
            {
                var barcode = _configData._headerData.GetStringTValue(FCols.BARCODE.ToString());
                var barcodeId = _rowData.GetIntResultOfMember(FCols.BARCODE_ID.ToString());
                // A false result is treated as a duplicate barcode: a message is shown, and the
                // window stays open for another entry.
                if (new CYRARELTransHelper().BarcodeNameValidation(barcode, barcodeId))
                {
                    RenameBarcodeProcess();
                }
                else
                {
                    new CustomMessageBox(MessageType.INFORMATION, "Barcode already exists give another barcode.").ShowDialog();
                }
            }
        }

        private void RenameBarcodeProcess()
        {
            var barcode = _configData._headerData.GetStringTValue(FCols.BARCODE.ToString());
            var barcodeId = _rowData.GetIntResultOfMember(FCols.BARCODE_ID.ToString());
            // Single quotes are doubled so the text stays inside the SQL string literal, e.g. AB'1
            // becomes 'AB''1'. A null barcode is written as an empty string.
            string sql = "update dbo.FBarcodeMst set Barcode ='" + (barcode ?? string.Empty).Replace("'", "''") + "' where BarcodeId = " + barcodeId;
            var dataResult = new GetDataBaseResultHelper().GetResultFromDB(sql);
            // When the result is non-empty, nothing is shown; the row keeps its old barcode and
            // the window stays open.
            if (string.IsNullOrEmpty(dataResult))
            {
                new CustomMessageBox(MessageType.INFORMATION, "Barcode renames successfully.").ShowDialog();
                _rowData.AssignKeyValue(FCols.BARCODE.ToString(), barcode);
                cwin.Close();
            }
        }

        private FTransFeaturesData GetBarcodeRenameCols()
        {
            FTransFeaturesData td = new FTransFeaturesData();
            HFD hfd = new HFD();
            hfd.MaxHeaderHeight = 500;
            hfd.GridLength = 100;
            hfd.GBName = "Barcode Rename";
            hfd.address = FTabs.TOP.ToString();
            hfd.RowDefinitions = 0;
            hfd.ColumnDefinitions = 0;
            // Position 0 is the read-only copy and position 1 is the editable barcode, so the old
            // value appears above the new one.
            td.HeaderColsList.Add(ReadOnlyBarcode(td.HeaderColsList.Count(),hfd.address));
            td.HeaderColsList.Add(new FIBarcodes(td.HeaderColsList.Count(), hfd.address,false,true).colData);
            td.HfdList.Add(hfd);
            return td;
        }

        public TransColumnPropertiesData ReadOnlyBarcode(int position, string address)
        {
            TransColumnPropertiesData bcData = new TransColumnPropertiesData()
            {
                ColumnName = "BarcodeReadOnly",
                DataType = FDataTypes.EDIT.ToString(),
                Caption = "Barcode",
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true,
                IsRequired = false
            };
            return bcData;
        }

        public void Dispose()
        {

        }
    }
}
