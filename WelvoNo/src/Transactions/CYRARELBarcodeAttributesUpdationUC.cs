/*
 * Shows a modal dialog that edits the attribute record of barcodes: either one report row or every
 * row in a report list. Each constructor builds the header fields from
 * GetBarcodeAttributesUpdationCols, lays them out through FusilTransDesigner, and then blocks in
 * ShowDialog until the window closes. In single-row mode, AssignAttributesToWindow preloads the
 * fields and Update runs BarcodeAttributesUpdationProcess. In list mode, the fields start empty
 * and MultipleBarcodeAttributesUpdationProcess writes only the fields that were filled, to every
 * row. A successful update changes the caller's row objects in place with the new names and text,
 * then closes the window; a failure leaves both the rows and the window open.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Implements IFControls so that FusilTransDesigner can be given this instance. The callback
    /// members at the end of the class only return constants.
    /// </summary>
    public class CYRARELBarcodeAttributesUpdationUC : IFControls, IDisposable
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        /// <summary>
        /// Holds the header column definitions and _headerData, the value store that the preload,
        /// the validation and both update paths read and write.
        /// </summary>
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;
        /// <summary>
        /// Set only by the single-row constructor, so it stays null in list mode.
        /// </summary>
        private DynamicReportDataObject _rowData;
        /// <summary>
        /// Set only by the list constructor, so it stays null in single-row mode.
        /// </summary>
        private List<DynamicReportDataObject> _source;
        PrepareQueryHelper _pqh;

        public CYRARELBarcodeAttributesUpdationUC(DynamicReportDataObject rowData)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            // Passing false puts the editable barcode field first in the header, instead of the
            // explanatory label.
            _configData = GetBarcodeAttributesUpdationCols(false);
            var configMainGrid = new FusilTransProcess().MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Runs before the window is created, so the fields already show the row's current
            // values when the dialog appears.
            AssignAttributesToWindow();
            cwin = new FICustomWindow(configMainGrid, "Update", "Close", "Barcode Attributes Updation", false);
            cwin.Height = 500;
            cwin.Width = 300;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);
            // ShowDialog blocks, so the constructor returns only after the window closes; by then
            // any successful update has already been written back into _rowData.
            cwin.ShowDialog();
        }
        public CYRARELBarcodeAttributesUpdationUC(List<DynamicReportDataObject> source)
        {
            _source = source;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            // Passing true replaces the barcode field with a text label, because several barcodes
            // are affected and there is no single one to show.
            _configData = GetBarcodeAttributesUpdationCols(true);
            var configMainGrid = new FusilTransProcess().MainGridProcess(mainGrid);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            cwin = new FICustomWindow(configMainGrid, "Update", "Close", "Barcode Attributes Updation", false);
            cwin.Height = 400;
            cwin.Width = 300;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent1);
            cwin.ShowDialog();
        }
        /// <summary>
        /// Update handler for list mode. Header validation runs first; a null or empty _source then
        /// only shows a message, and the window stays open.
        /// </summary>
        void cwin__ButtonOkClickEvent1(object sender, RoutedEventArgs e)
        {
            if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
            {
                if (_source != null && _source.Count > 0)
                {
                    MultipleBarcodeAttributesUpdationProcess();
                }
                else
                {
                    new CustomMessageBox(MessageType.INFORMATION, "Report should be have atleast one row.").ShowDialog();
                }
            }
        }
        /// <summary>
        /// Builds one UPDATE per report row and sends them all in a single GetResultFromDB call. A
        /// lookup is included only when its Id is above 0, and a text field only when it is
        /// non-empty, so blank fields leave the stored values untouched. For example, with only
        /// Brand chosen (Id 7) and three rows, three statements set BrandId to 7, each with its own
        /// BarcodeId.
        /// </summary>
        private void MultipleBarcodeAttributesUpdationProcess()
        {
            var brand = _configData._headerData.GetCMDTValue(FCols.BRAND.ToString());
            var category = _configData._headerData.GetCMDTValue(FCols.CATEGORY.ToString());
            var subCategory = _configData._headerData.GetCMDTValue(FCols.SUBCATEGORY.ToString());
            var type = _configData._headerData.GetCMDTValue(FCols.TYPE.ToString());
            var colour = _configData._headerData.GetCMDTValue(FCols.COLOUR.ToString());
            var size = _configData._headerData.GetCMDTValue(FCols.SIZE.ToString());
            var partNo = _configData._headerData.GetStringTValue(FCols.PART_NO.ToString());
            var designNo = _configData._headerData.GetStringTValue(FCols.DESIGN_NO.ToString());
            var styleNo = _configData._headerData.GetStringTValue(FCols.STYLE_NO.ToString());
            StringBuilder sbQuery = new StringBuilder();
            for (int i = 0; i < _source.Count; i++)
            {
                // A new dictionary per row, holding the same columns each time; only the where
                // clause differs between the statements.
                Dictionary<string, object> source = new Dictionary<string, object>();
                if(brand.Id > 0)
                    source.Add("BrandId", brand.Id);
                if (category.Id > 0)
                    source.Add("CategoryId", category.Id);
                if (subCategory.Id > 0)
                    source.Add("SubCategoryId", subCategory.Id);
                if (type.Id > 0)
                    source.Add("TypeId", type.Id);
                if (colour.Id > 0)
                    source.Add("ColourId", colour.Id);
                if (size.Id > 0)
                    source.Add("SizeId", size.Id);
                if (!string.IsNullOrEmpty(partNo))
                   source.Add("PartNo", _pqh.GetStringValueForPosting(partNo));
                if (!string.IsNullOrEmpty(designNo))
                    source.Add("DesignNo", _pqh.GetStringValueForPosting(designNo));
                if (!string.IsNullOrEmpty(styleNo))
                    source.Add("StyleNo", _pqh.GetStringValueForPosting(styleNo));
                // AppendLine keeps each row's statement on its own line inside the combined batch.
                sbQuery.AppendLine(_pqh.PrepareUpdateQuery(FTables.FBARCODE_ATTRIBUTES.ToString(), source, "where BarcodeId = "+_source[i].GetIntResultOfMember(FCols.BARCODE_ID.ToString())));
            }
            // A null or empty result means success; any other text is shown as the message, and
            // the rows keep their old values.
            var msg = new GetDataBaseResultHelper().GetResultFromDB(sbQuery.ToString());
            if (string.IsNullOrEmpty(msg))
            {
                new CustomMessageBox(MessageType.INFORMATION, "Barcode Attributes updated successfully.").ShowDialog();
                // Each row gets only the header values that were included in the UPDATE, so the
                // grid matches what the database holds.
                for (int i = 0; i < _source.Count; i++)
                {
                    if (brand.Id > 0)
                        _source[i].AssignKeyValue(FCols.BRAND.ToString(), brand.Name);
                    if (category.Id > 0)
                        _source[i].AssignKeyValue(FCols.CATEGORY.ToString(), category.Name);
                    if (subCategory.Id > 0)
                        _source[i].AssignKeyValue(FCols.SUBCATEGORY.ToString(), subCategory.Name);
                    if (type.Id > 0)
                        _source[i].AssignKeyValue(FCols.TYPE.ToString(), type.Name);
                    if (colour.Id > 0)
                        _source[i].AssignKeyValue(FCols.COLOUR.ToString(), colour.Name);
                    if (size.Id > 0)
                        _source[i].AssignKeyValue(FCols.SIZE.ToString(), size.Name);
                    if (!string.IsNullOrEmpty(partNo))
                        _source[i].AssignKeyValue(FCols.PART_NO.ToString(), partNo);
                    if (!string.IsNullOrEmpty(designNo))
                        _source[i].AssignKeyValue(FCols.DESIGN_NO.ToString(), designNo);
                    if (!string.IsNullOrEmpty(styleNo))
                        _source[i].AssignKeyValue(FCols.STYLE_NO.ToString(), styleNo);
                }
                cwin.Close();
            }
            else
            {
                new CustomMessageBox(MessageType.INFORMATION, msg).ShowDialog();
            }
        }
        /// <summary>
        /// Fills the single-row header. The barcode and the part, design and style numbers come
        /// from the report row. The six lookup Ids come from the row in dbo.FBAttributes for this
        /// BarcodeId; if no row is found, those six fields keep their defaults.
        /// </summary>
        private void AssignAttributesToWindow()
        {
            _configData._headerData.AssignKeyValue(FCols.BARCODE.ToString(), _rowData.GetStringResultOfMember(FCols.BARCODE.ToString()));
            var barcodeId = _rowData.GetIntResultOfMember(FCols.BARCODE_ID.ToString());
            // barcodeId is an int, so the concatenation puts a plain number into the where clause.
            string sql = "select BarcodeId,BrandId,CategoryId,SubCategoryId,ColourId,SizeId,TypeId from dbo.FBAttributes where BarcodeId = "+ barcodeId;
            var dataResult = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
            if(dataResult != null && dataResult.Rows.Count > 0)
            {
                // The columns are read by the selected column names, so the indexer finds them.
                _configData._headerData.AssignKeyValue(FCols.BRAND.ToString(), dataResult.Rows[0]["BrandId"]);
                _configData._headerData.AssignKeyValue(FCols.CATEGORY.ToString(), dataResult.Rows[0]["CategoryId"]);
                _configData._headerData.AssignKeyValue(FCols.SUBCATEGORY.ToString(), dataResult.Rows[0]["SubCategoryId"]);
                _configData._headerData.AssignKeyValue(FCols.TYPE.ToString(), dataResult.Rows[0]["TypeId"]);
                _configData._headerData.AssignKeyValue(FCols.COLOUR.ToString(), dataResult.Rows[0]["ColourId"]);
                _configData._headerData.AssignKeyValue(FCols.SIZE.ToString(), dataResult.Rows[0]["SizeId"]);
            }
            _configData._headerData.AssignKeyValue(FCols.PART_NO.ToString(), _rowData.GetStringResultOfMember(FCols.PART_NO.ToString()));
            _configData._headerData.AssignKeyValue(FCols.DESIGN_NO.ToString(), _rowData.GetStringResultOfMember(FCols.DESIGN_NO.ToString()));
            _configData._headerData.AssignKeyValue(FCols.STYLE_NO.ToString(), _rowData.GetStringResultOfMember(FCols.STYLE_NO.ToString()));
        }
        /// <summary>
        /// Update handler for single-row mode. There is no row-count check, because the target is
        /// always _rowData.
        /// </summary>
        void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
            {
                BarcodeAttributesUpdationProcess();
            }
        }

        /// <summary>
        /// Unlike the list version, this writes all nine columns unconditionally. A lookup whose Id
        /// is 0, or an empty text field, is stored as such, so clearing a field in the dialog
        /// clears it in the table.
        /// </summary>
        private void BarcodeAttributesUpdationProcess()
        {
            var barcodeId = _rowData.GetIntResultOfMember(FCols.BARCODE_ID.ToString());
            var brand = _configData._headerData.GetCMDTValue(FCols.BRAND.ToString());
            var category = _configData._headerData.GetCMDTValue(FCols.CATEGORY.ToString());
            var subCategory = _configData._headerData.GetCMDTValue(FCols.SUBCATEGORY.ToString());
            var type = _configData._headerData.GetCMDTValue(FCols.TYPE.ToString());
            var colour = _configData._headerData.GetCMDTValue(FCols.COLOUR.ToString());
            var size = _configData._headerData.GetCMDTValue(FCols.SIZE.ToString());
            var partNo = _configData._headerData.GetStringTValue(FCols.PART_NO.ToString());
            var designNo = _configData._headerData.GetStringTValue(FCols.DESIGN_NO.ToString());
            var styleNo = _configData._headerData.GetStringTValue(FCols.STYLE_NO.ToString());
            Dictionary<string, object> source = new Dictionary<string, object>();
            source.Add("BrandId", brand.Id);
            source.Add("CategoryId", category.Id);
            source.Add("SubCategoryId", subCategory.Id);
            source.Add("TypeId", type.Id);
            source.Add("ColourId", colour.Id);
            source.Add("SizeId", size.Id);
            source.Add("PartNo", _pqh.GetStringValueForPosting(partNo));
            source.Add("DesignNo", _pqh.GetStringValueForPosting(designNo));
            source.Add("StyleNo", _pqh.GetStringValueForPosting(styleNo));
            // The where clause limits the update to the one barcode taken from the report row.
            var sbQuery = _pqh.PrepareUpdateQuery(FTables.FBARCODE_ATTRIBUTES.ToString(), source, "where BarcodeId = " + barcodeId);
            var msg = new GetDataBaseResultHelper().GetResultFromDB(sbQuery);
            if (string.IsNullOrEmpty(msg))
            {
                new CustomMessageBox(MessageType.INFORMATION, "Barcode Attributes updated successfully.").ShowDialog();
                // The database receives Ids but the row receives display names, so the report
                // shows readable values without being reloaded.
                _rowData.AssignKeyValue(FCols.BRAND.ToString(), brand.Name);
                _rowData.AssignKeyValue(FCols.CATEGORY.ToString(), category.Name);
                _rowData.AssignKeyValue(FCols.SUBCATEGORY.ToString(), subCategory.Name);
                _rowData.AssignKeyValue(FCols.TYPE.ToString(), type.Name);
                _rowData.AssignKeyValue(FCols.COLOUR.ToString(), colour.Name);
                _rowData.AssignKeyValue(FCols.SIZE.ToString(), size.Name);
                _rowData.AssignKeyValue(FCols.PART_NO.ToString(), partNo);
                _rowData.AssignKeyValue(FCols.DESIGN_NO.ToString(), designNo);
                _rowData.AssignKeyValue(FCols.STYLE_NO.ToString(), styleNo);
                cwin.Close();
            }
            else
            {
                new CustomMessageBox(MessageType.INFORMATION, msg).ShowDialog();
            }
        }
        /// <summary>
        /// Builds the header layout. The first column is the barcode field in single-row mode or
        /// the label in list mode, followed by the nine attribute fields. Each Position is the
        /// current list count, so the columns are numbered 0 through 9 in the order of the Add
        /// calls; reordering those calls reorders the fields. All of them share the TOP address, so
        /// they appear in the one "Barcode Attributes" group.
        /// </summary>
        private FTransFeaturesData GetBarcodeAttributesUpdationCols(bool isMultiple)
        {
            FTransFeaturesData td = new FTransFeaturesData();
            HFD hfd = new HFD();
            hfd.MaxHeaderHeight = 500;
            hfd.GridLength = 100;
            hfd.GBName = "Barcode Attributes";
            hfd.address = FTabs.TOP.ToString();
            hfd.RowDefinitions = 0;
            hfd.ColumnDefinitions = 0;
            if(!isMultiple)
                td.HeaderColsList.Add(new FIBarcodes(td.HeaderColsList.Count(), hfd.address).colData);
            else
                td.HeaderColsList.Add(GetLabel(td.HeaderColsList.Count(), hfd.address));
            td.HeaderColsList.Add(new FIBrand(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FICategory(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FISubCategory(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FIType(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FIColour(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FISize(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FIPartNo(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FIDesignNo(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HeaderColsList.Add(new FIStyleNo(td.HeaderColsList.Count(), hfd.address, false, false).colData);
            td.HfdList.Add(hfd);
            return td;
        }
        /// <summary>
        /// A display-only LABEL column that takes the slot where the barcode field would be in list
        /// mode.
        /// </summary>
        public TransColumnPropertiesData GetLabel(int position, string address)
        {
            TransColumnPropertiesData tcpd = new TransColumnPropertiesData()
            {
                ColumnName = "Text",
                Caption = "Attributes updation access on the given Source of Report.",
                DataType = FDataTypes.LABEL.ToString(),
                Position = position,
                Address = address,
                Width = 350.0,
                Height = 50.0
            };
            return tcpd;
        }
        public void Dispose()
        {
        }

        /// <summary>
        /// This and the following IFControls callbacks do nothing. The int callbacks return 1, the
        /// row callbacks return null, and BillValueCalculation is empty.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 1;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, System.Windows.Input.KeyEventArgs e)
        {
            return 1;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            return 1;
        }

        public FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            return null;
        }

        public FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue)
        {
            return null;
        }

        public int ForLocalSelfEventsProcess(object sender, object colData)
        {
            return 1;
        }

        public void BillValueCalculation(BFD bfd, string typeOfInterface)
        {

        }
    }
}
