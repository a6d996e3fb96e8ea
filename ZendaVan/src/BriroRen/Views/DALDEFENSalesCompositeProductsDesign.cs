/*
 * Shows a modal dialog that lists the components of one sales row's product and collects barcodes
 * for each component before the row is accepted. The constructor builds the header and body
 * layout, fills the body grid from rows the caller passes in, or from the product's bill of
 * materials when none are given, and then blocks in ShowDialog. Each row's button opens a barcode
 * picker for that component and stores its result on the row. On OK, every row must have barcode
 * text; the rows are then copied back into the caller's list, and all picked barcodes are merged
 * onto the parent sales row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using TalleTor.Rules;
using System.Data;
using System.Windows.Input;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Acts as the callback target for DesignerHelper: the helper builds the controls from the
    /// column layout and routes button, combo and menu events back through the interface methods
    /// below.
    /// </summary>
    public class DALDEFENSalesCompositeProductsDesign :  IMenuItem, ITransactionControls
    {
        /// <summary>
        /// Layout and header values for this dialog; body data is always looked up from it by the
        /// address "B1".
        /// </summary>
        TransFeaturesData _configData;
        CustomGrid mainGrid;
        /// <summary>
        /// Template of column keys and defaults used to build each output row in
        /// AssignBarcodesToNarration.
        /// </summary>
        Dictionary<string, Object> dict = new Dictionary<string, object>();


        FCustomLabel serialNolbl;
        public CustomWindow cwin;
        TransBodyFeaturesData _compositeBodyData;
        /// <summary>
        /// The caller's own list, not a copy: AssignBarcodesToNarration clears and refills it, so
        /// the caller reads the edited rows from this list once the dialog closes.
        /// </summary>
        public List<TransDynamicData> _daldefenBodyDataSource;
        /// <summary>
        /// Passed unchanged to each barcode picker.
        /// </summary>
        List<CommonMstData> _existedBarcodeList;
        DesignerHelper _dh;
        bool _isHeaderVisible;
        TransDynamicData _rowData;
        /// <summary>
        /// Flat list of barcodes from every row, built on OK and stored on the parent row.
        /// </summary>
        public List<CommonMstData> barcodesList = new List<CommonMstData>();
        long _binId = 0;


        /// <summary>
        /// The order matters: the layout and helper must exist before MainGridProcess. ShowDialog
        /// comes last, so the constructor returns only after the window closes, and the caller then
        /// checks cwin.OKClicked.
        /// </summary>
        public DALDEFENSalesCompositeProductsDesign(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource, List<CommonMstData> existedBarcodeList, long binId, bool isHeaderVisible)
        {
            _binId = binId;
            _isHeaderVisible = isHeaderVisible;
            _configData = GetSystemDefinedColumns();
            _dh = new DesignerHelper(this);
            _existedBarcodeList = existedBarcodeList;
            _daldefenBodyDataSource = cpBodyDataSource;
            _compositeBodyData = new TransBodyFeaturesData(0);
            _rowData = rowData;

            // The keys of this template are the columns each output row will carry.
            dict.Add(FColumnNames.Product.ToString(), new CommonMstData());
            dict.Add(FColumnNames.CompositeProduct.ToString(), new CommonMstData());
            dict.Add(FColumnNames.Qty.ToString(), 0M);

            dict.Add(FColumnNames.Barcode.ToString(), new CommonMstData());
            dict.Add(FColumnNames.Barcodes.ToString(), string.Empty);
            dict.Add(FColumnNames.BarcodesList.ToString(), new List<CommonMstData>());
            

            MainGridProcess();

            // The header object was replaced inside MainGridProcess, so these values go to the
            // instance the designed header is bound to.
            _configData._headerData.AssignKeyValue("MainProduct", rowData.GetCommonMstDataResultOfMember("Product"));
            _configData._headerData.AssignKeyValue("Qty", rowData.GetDecimalResultOfMember("Qty"));

            TransBodyFeaturesData bodyData = _dh.GetTransBodyFeaturesData("B1", _configData);

            // Rows passed in from an earlier visit take priority over the bill of materials.
            if (cpBodyDataSource.Count() > 0)
            {
                // ObservableCollection copies the list's items into a new collection, so the grid
                // holds the same row objects in a separate collection. Clearing the caller's list
                // later therefore does not empty the grid.
                bodyData.dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>(cpBodyDataSource);

                for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
                {
                    // Each row's Qty is overwritten with the parent row's current Qty, so a
                    // changed quantity on the sales line carries over. For example, parent Qty 5
                    // sets every component row to 5.
                    bodyData.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                }
                bodyData.dgBody.ItemsSource = bodyData.dgBody._bodyDataSource;
            }
            else
            {
                // Only when no rows exist is the bill of materials queried; an empty result leaves
                // the grid empty.
                if (bodyData.dgBody._bodyDataSource.Count() == 0)
                {
                    List<CommonMstData> bomProducts = GetBOMProducts(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);

                    if (bomProducts.Count() > 0)
                    {
                        for (int i = 0; i < bomProducts.Count(); i++)
                        {
                            // Every bill-of-materials component becomes a row, so each one is
                            // offered for barcode selection.
                            if (i < bomProducts.Count())
                            {
                                TransDynamicData data = new TransDynamicData(bodyData.dgBody._bodyDict);
                                data.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), bomProducts[i]);
                                data.AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                                bodyData.dgBody._bodyDataSource.Add(data);
                            }
                        }
                    }
                }
            }
            
            cwin = new CustomWindow(mainGrid, "Ok", "Close", "Products DALDEFEN", false);
            cwin.Width = 800;
            cwin.Height = 300;
            // Only OK is wired here; a window that closes any other way leaves OKClicked unset.
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // If validation fails, the window stays open so the user can add barcodes.
            if (Validation())
            {
                // OKClicked is set before the rows are copied out and the window is closed, so the
                // caller sees both on return.
                cwin.OKClicked = true;
                AssignBarcodesToNarration();
                cwin.Close();
            }
        }

        /// <summary>
        /// Rebuilds the caller's list from the grid rows, keeping the grid's order. Each output row
        /// takes Product from the header's MainProduct and takes CompositeProduct, Qty, Barcodes
        /// and BarcodesList from its grid row.
        /// </summary>
        public void AssignBarcodesToNarration()
        {
            
            TransBodyFeaturesData bodyData = _dh.GetTransBodyFeaturesData("B1", _configData);
            _daldefenBodyDataSource.Clear();


            for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
            {
                // Rows whose BarcodesList holds no List<CommonMstData> (null, or a value of
                // another type) add nothing to the merged list, but they still produce an output
                // row.
                if (bodyData.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && bodyData.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                {
                    barcodesList.AddRange(bodyData.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>);
                }

                TransDynamicData data = new TransDynamicData(dict);
                data.AssignKeyValue(FColumnNames.Product.ToString(), _configData._headerData.GetCommonMstDataResultOfMember("MainProduct"));
                data.AssignKeyValue(FColumnNames.CompositeProduct.ToString(), bodyData.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()));
                data.AssignKeyValue(FColumnNames.Qty.ToString(), bodyData.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                data.AssignKeyValue(FColumnNames.Barcodes.ToString(), bodyData.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString()));
                data.AssignKeyValue(FColumnNames.BarcodesList.ToString(), bodyData.dgBody._bodyDataSource[i].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>);
                _daldefenBodyDataSource.Add(data);
            }

            // The merged list replaces the parent row's BarcodesList. For example, two component
            // rows with 2 and 3 barcodes give 5 entries.
            _rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), barcodesList);
        }

        /// <summary>
        /// Checks the Barcodes text column, not BarcodesList. It stops at the first row with empty
        /// text, shows one error, and returns false. With rows A, B and C where B is empty, A
        /// passes, and B triggers the message and false. With no rows, res stays false and no
        /// message is shown, so OK does nothing.
        /// </summary>
        bool Validation()
        {
            bool res = false;
            TransBodyFeaturesData bodyData = _dh.GetTransBodyFeaturesData("B1", _configData);

            for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
            {
                if (!string.IsNullOrEmpty(bodyData.dgBody._bodyDataSource[i].GetStringResultOfMember("Barcodes")))
                {
                    res = true;
                }
                else
                {
                    CustomMessageBox cmsg = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Add Barcodes.");
                    cmsg.ShowDialog();
                    return false;
                }
            }
            return res;
        }

        /// <summary>
        /// Returns one entry per bill-of-materials row whose MstId matches the product:
        /// RawMaterialId becomes Id, and the name looked up by dbo.MstName becomes Name. A null or
        /// empty table gives an empty list.
        /// </summary>
        List<CommonMstData> GetBOMProducts(long productid)
        {
            List<CommonMstData> sourceList = new List<CommonMstData>();

            string strSql = $@"  Select dbo.MstName(RawMaterialId) MstName, RawMaterialId as MstId from dbo.MstBOM  Where MstId = {productid.ToString()}";

            GetDataBaseResultHelper dbhelper = new GetDataBaseResultHelper();
            DataTable dtBillBook = dbhelper.GetDataTableByQuery(strSql);

            if (dtBillBook != null && dtBillBook.Rows.Count > 0)
            {
                for (int i = 0; i < dtBillBook.Rows.Count; i++)
                {
                    CommonMstData data = new CommonMstData();
                    if (dtBillBook.Columns.Contains("MstId"))
                        data.Id = (Int64)(dtBillBook.Rows[i]["MstId"]);

                    if (dtBillBook.Columns.Contains("MstName"))
                        data.Name = (String)(dtBillBook.Rows[i]["MstName"]);


                    sourceList.Add(data);
                }
            }
            return sourceList;
        }

        /// <summary>
        /// Builds three grid rows, then lets DesignerHelper place the header and body controls into
        /// the grid. This method is called from the constructor before the header values are
        /// assigned.
        /// </summary>
        void MainGridProcess()
        {
            mainGrid = new CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());


            // With GridUnitType.Auto, WPF ignores the numeric value, so the first two rows size to
            // their content. The Star row takes the remaining height.
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);


            _configData._headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _configData._headerData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Declares the dialog's columns. Each Position is the list count before the add plus one,
        /// so header columns get 1 and 2, and body columns get 1 to 5 in the order they are added.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData transFeatureData = new TransFeaturesData(0);
            transFeatureData.DefaultVS = "SO";

            TransHeaderFeaturesData headerData = new TransHeaderFeaturesData(0);
            headerData.GBName = "Main Product Details";
            headerData.MaxHeaderHeight = 100;
            // "H1" and "B1" are the addresses that ButtonProcess checks by their first letter and
            // that body lookups use by name.
            headerData.address = "H1";
            headerData.ColumnDefinitions = 1;
            headerData.GridLength = 100;


            // Both header fields are read-only: they display the parent row's product and
            // quantity.
            headerData.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = "MainProduct", Caption = "Main Product", IsReadOnly = true, DataType = "ComboString", Address = headerData.address, Position = headerData.headerColsList.Count() + 1 });
            headerData.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = "Qty", Caption = "Qty", DataType = "Qty", IsReadOnly = true, Address = headerData.address, Position = headerData.headerColsList.Count() + 1 });


            transFeatureData.TransHeaderColsList.Add(headerData);



            TransBodyFeaturesData bodyData = new TransBodyFeaturesData(0);
            bodyData.TabName = "General";
            bodyData.address = "B1";
            bodyData.DontRequiredDefaultRow = 1;


            bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.CompositeProduct.ToString(), Caption = "Composite Product", DataType = "ComboString", IsReadOnly = true, Width = 200, IsRequired = true, Position = bodyData.bodyColsList.Count() + 1, Address = bodyData.address });
            bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Qty.ToString(), Caption = "Qty", DataType = "Qty", Width = 80, IsReadOnly = true, Address = bodyData.address, Position = bodyData.bodyColsList.Count() + 1 });
            // The button column is named "DALDEFEN", and ButtonProcess dispatches on exactly that name
            // to open the barcode picker.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.DALDEFEN.ToString(), DataType = "Button", Width = 60, Position = bodyData.bodyColsList.Count() + 1, Address = bodyData.address });
            bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Barcodes.ToString(), DataType = "String", IsReadOnly = true, Width = 250, Position = bodyData.bodyColsList.Count() + 1, Address = bodyData.address });
            // Hidden column that carries the picked barcode objects with each row;
            // AssignBarcodesToNarration and Validation read rows by these column names.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.BarcodesList.ToString(), DataType = "String", IsHidden = true, IsReadOnly = true, Width = 250, Position = bodyData.bodyColsList.Count() + 1, Address = bodyData.address });

            


            transFeatureData.TransBodyColsList.Add(bodyData);

            return transFeatureData;
        }

        #region Implementations GeneralDesign
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        #endregion

        #region ITransactionControl Members
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        /// <summary>
        /// Handles only body buttons whose column is named DALDEFEN; header buttons and other names
        /// do nothing. It returns 0 in every case.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                Button btn = sender as Button;

                if (btn != null)
                {
                    if (columnData.Address.StartsWith("H"))
                    {

                    }
                    else if (columnData.Address.StartsWith("B"))
                    {
                        // Need Body data
                        TransDynamicData rowData = _dh.GetRowDataByControls(sender);

                        if (rowData != null)
                        {
                            switch (columnData.ColumnName)
                            {
                                case "DALDEFEN":
                                    AddButtonClickProcess(rowData, columnData);
                                    break;
                            }
                        }
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// Opens the barcode picker for this row's composite product, passing the existing
        /// barcodes, the bin and the name of the Qty column. Its barcodesList replaces the row's
        /// BarcodesList only when its window reports OK, so cancelling keeps the earlier selection.
        /// </summary>
        void AddButtonClickProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            DALDEFENSalesDesign daldefenDesign = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.CompositeProduct.ToString()).Id , _existedBarcodeList, _binId, FColumnNames.Qty.ToString(), _isHeaderVisible);
            if (daldefenDesign.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), daldefenDesign.barcodesList);
            }
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }


        public int DataGridRowEditEnding(GarlaRex.ControlFactory.TransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }
        #endregion

        #region IMenuItem Members

        /// <summary>
        /// The Delete branch is empty, so every menu click returns 0 with no effect.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                GarlaRex.ControlFactory.CustomMenuItem clickedMI = sender as GarlaRex.ControlFactory.CustomMenuItem;
                if (clickedMI != null)
                {
                    if (clickedMI.Header.Equals("Delete"))
                    {

                    }
                }
            }

            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        #endregion


        /// <summary>
        /// Like the other interface handlers that only return 0, this method exists because the
        /// interfaces require it.
        /// </summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
    }
}
