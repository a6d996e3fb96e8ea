/*
 * Builds a dialog that edits one summary purchase row together with the detail rows it stands for,
 * then writes the edits back. The constructor copies the given summary row and each source row
 * into new objects held in two view-model collections, binds them to dgHeader and dgBody, and
 * wraps the control in a CustomWindow whose OK button runs btnOk_Click. Column layout comes from a
 * fixed default configuration first and then from the passed configuration element. Ending a
 * header row edit pushes the header values onto every body row. OK validates, copies the body
 * values into the caller's rows and matching details-tab rows, refreshes the view-model summaries
 * and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TalleTor;
using PrivoLia;
using System.Xml.Linq;
using TalleTor.Constants;
using FenlaTra;
using GarlaRex;
using GarlaRex.ControlFactory;
using System.Collections.ObjectModel;

namespace RalbeFen.Retail
{
    /// <summary>
    /// Interaction logic for SummaryDataEditByStyleCodeUC.xaml
    /// </summary>
    public partial class SummaryDataEditByStyleCodeUC : UserControl
    {
        /// <summary>
        /// Shared view model. The constructor replaces its two edited collections, and btnOk_Click
        /// reads its details-tab collection and calls its summary refresh methods.
        /// </summary>
        public RetailPurchaseVouchersABViewModel _viewModel;
        /// <summary>
        /// The single summary row shown in dgHeader. It is built new from the view model, so grid
        /// edits set properties on this object and not on the caller's summary row.
        /// </summary>
        RetailPurchaseVouchersBodyData _data;
        /// <summary>
        /// The caller's list itself, kept by reference. btnOk_Click and UpdateDetailsTabData write
        /// edited values into these rows and use their ReferenceRNo to find details-tab rows.
        /// </summary>
        List<RetailPurchaseVouchersBodyData> _tempData;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        private MSGHelper msh;
        /// <summary>
        /// Dialog host that shows this control. btnOk_Click closes it only after the validation
        /// passes.
        /// </summary>
        public GarlaRex.ControlFactory.CustomWindow cwin;
        string text = string.Empty;
        /// <summary>
        /// comboProduct_KeyUp acts only while this is true.
        /// </summary>
        bool clicked = false;

        /// <summary>
        /// Expects data to be the summary row and bodydatasource the rows it summarises. configXEle
        /// may be null, in which case the default layout is used.
        /// </summary>
        public SummaryDataEditByStyleCodeUC(RetailPurchaseVouchersABViewModel viewModel, RetailPurchaseVouchersBodyData data, List<RetailPurchaseVouchersBodyData> bodydatasource, XElement configXEle)
        {
            InitializeComponent();
            this._viewModel = viewModel;
            _data = new RetailPurchaseVouchersBodyData(_viewModel);
            this._tempData = bodydatasource;
            // Both edited collections are recreated before any rows are added, so rows left from
            // an earlier opening are dropped. AddingEditedValues and AddingBodyEditedValues add to
            // these new collections.
            _viewModel._editedRetailPurchaseVouchersSummaryBodyDataSource = new ObservableCollection<RetailPurchaseVouchersBodyData>();
            _viewModel._editedRetailPurchaseVouchersProductBodyDataSource = new ObservableCollection<RetailPurchaseVouchersBodyData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            msh = new MSGHelper();
            AssignComboBoxItemSource();
            AddingEditedValues(data);
            dgHeader.ItemsSource = _viewModel._editedRetailPurchaseVouchersSummaryBodyDataSource;
            AddingBodyEditedValues(bodydatasource);
            dgBody.ItemsSource = _viewModel._editedRetailPurchaseVouchersProductBodyDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            dgHeader.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgHeader_LoadingRow);
            // Ending an edit in the header grid copies the header row onto every body row through
            // AddingRowEditEndingBodyDataValuesFillind.
            dgHeader.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgHeader_RowEditEnding);
            cwin = new CustomWindow(this, "OK", "Cancel", "Summary Edit", true);
            cwin.Width = this.Width + 100;
            cwin.Height = 500;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
           

            // Defaults are applied first and the screen configuration after them, so settings from
            // configXEle override the defaults column by column. When configXEle is null or has no
            // children, the defaults are simply applied a second time.
            ApplyDefaultConfigurationForGrid1();
            ApplyDefaultConfigurationForGrid2();
            ApplyingScreenConfigurationForGrid1(configXEle);
            ApplyingScreenConfigurationForGrid2(configXEle);
        }

        /// <summary>
        /// Reads the stored layout for "Footwear PurchaseVouchers SizeWise Window" and passes every
        /// child of its Body element to BodyConfiguration. A Header element is matched but left
        /// unused, and a null result leaves the columns untouched.
        /// </summary>
        public void ApplyDefaultConfigurationForGrid1()
        {
            XElement xEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Footwear PurchaseVouchers SizeWise Window");
            if (xEle != null)
            {
                foreach (XElement ele in xEle.Elements())
                {
                    if (ele.Name.ToString().Equals("Header"))
                    {

                    }
                    else if (ele.Name.ToString().Equals("Body"))
                    {
                        foreach (XElement bodyElement in ele.Elements())
                        {
                            BodyConfiguration(bodyElement);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Uses the same source and the same walk as ApplyDefaultConfigurationForGrid1, but each
        /// Body child goes to BodyConfigurationForGrid2, which targets the H-named columns.
        /// </summary>
        public void ApplyDefaultConfigurationForGrid2()
        {
            XElement xEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Footwear PurchaseVouchers SizeWise Window");
            if (xEle != null)
            {
                foreach (XElement ele in xEle.Elements())
                {
                    if (ele.Name.ToString().Equals("Header"))
                    {

                    }
                    else if (ele.Name.ToString().Equals("Body"))
                    {
                        foreach (XElement bodyElement in ele.Elements())
                        {
                            BodyConfigurationForGrid2(bodyElement);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Applies only HeaderData elements found under Header elements of configXEle, and ignores
        /// other element names. With a null or childless configXEle it falls back to the default
        /// layout.
        /// </summary>
        public void ApplyingScreenConfigurationForGrid1(XElement configXEle)
        {
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement ele1 in configXEle.Elements())
                {
                    if (ele1.Name.ToString().Equals("Header"))
                    {
                        foreach (XElement bodyElement in ele1.Elements())
                        {
                            if (bodyElement.Name.ToString().Equals("HeaderData"))
                            {
                                BodyConfiguration(bodyElement);
                            }

                        }
                    }
                }
            }
            else
            {
                ApplyDefaultConfigurationForGrid1();
            }
        }

        /// <summary>
        /// Maps a configuration element to one column by its ColumnName attribute and lets the
        /// configuration helper apply the element's settings. Names not listed here are ignored. An
        /// element without a ColumnName attribute throws NullReferenceException when Value is read.
        /// </summary>
        private void BodyConfiguration(XElement bodyElement)
        {
            string columnName = bodyElement.Attribute("ColumnName").Value;
            switch (columnName)
            {
                case "Product":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtmpProduct, null);
                    break;
                case "Brand":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcBrand, null);
                    break;
                case "Category":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcCategory, null);
                    break;
                case "SubCategory":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSubCategory, null);
                    break;
                case "Type":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcType, null);
                    break;
                case "SubType":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSubType, null);
                    break;
                case "Style":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcStyle, null);
                    break;
                case "Variant":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcVariant, null);
                    break;
                // Case labels must match the ColumnName text exactly, including spaces and
                // symbols, e.g. "Style No" or "P Disc %".
                case "Style No":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcStyleNo, null);
                    break;
                case "PartNo2":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgPartNo2, null);
                    break;
                case "Color":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcColor, null);
                    break;
                case "Qty":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcQty, null);
                    break;
                case "Purchase Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcPurchaseRate, null);
                    break;
                case "MRP":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcMRP, null);
                    break;
                case "Gross":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcGross, null);
                    break;
                case "P Disc %":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcDiscRate, null);
                    break;
                case "P Disc":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcDiscAmount, null);
                    break;
                case "Sales Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSalesRate, null);
                    break;
                case "SDisc Rate %":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSDiscRate, null);
                    break;
                // Only this method handles "Size"; BodyConfigurationForGrid2 has no Size case.
                case "Size":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSize, null);
                    break;
            }
        }

        /// <summary>
        /// Does the same as ApplyingScreenConfigurationForGrid1 for the H-named columns, with the
        /// same fallback to defaults.
        /// </summary>
        public void ApplyingScreenConfigurationForGrid2(XElement configXEle)
        {
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement ele1 in configXEle.Elements())
                {
                    if (ele1.Name.ToString().Equals("Header"))
                    {
                        foreach (XElement bodyElement in ele1.Elements())
                        {
                            if (bodyElement.Name.ToString().Equals("HeaderData"))
                            {
                                BodyConfigurationForGrid2(bodyElement);
                            }
                        }
                    }
                }
            }
            else
            {
                ApplyDefaultConfigurationForGrid2();
            }
        }

        /// <summary>
        /// Uses the same mapping as BodyConfiguration but onto the H-named columns, most of them
        /// the combo columns fed in AssignComboBoxItemSource. The purchase rate column is keyed "P
        /// Rate" here, not "Purchase Rate", so a single configuration element cannot set both rate
        /// columns.
        /// </summary>
        private void BodyConfigurationForGrid2(XElement bodyElement)
        {
            string columnName = bodyElement.Attribute("ColumnName").Value;
            switch (columnName)
            {
                case "Product":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtmpHProduct, null);
                    break;
                case "Brand":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHBrand, null);
                    break;
                case "Category":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHCategory, null);
                    break;
                case "SubCategory":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHSubCategory, null);
                    break;
                case "Type":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHType, null);
                    break;
                case "SubType":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHSubType, null);
                    break;
                case "Style":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHStyle, null);
                    break;
                case "Variant":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHVariant, null);
                    break;
                case "Style No":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHStyleNo, null);
                    break;
                case "PartNo2":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgHPartNo2, null);
                    break;
                case "Color":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboHColor, null);
                    break;
                case "Qty":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHQty, null);
                    break;
                case "P Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHPurchaseRate, null);
                    break;
                case "MRP":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHMRP, null);
                    break;
                case "Gross":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHGross, null);
                    break;
                case "P Disc %":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHDiscRate, null);
                    break;
                case "P Disc":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHDiscAmount, null);
                    break;
                case "Sales Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHSalesRate, null);
                    break;
                case "SDisc Rate %":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcHSDiscRate, null);
                    break;
            }
        }


        private void dgHeader_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1: the row at index 0 gets header "1", and the row at index 4 gets
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgHeader_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The handler does not check e.EditAction, so the copy runs when a header row edit is
            // cancelled as well as when it is committed.
            AddingRowEditEndingBodyDataValuesFillind(_viewModel._editedRetailPurchaseVouchersProductBodyDataSource, _viewModel._editedRetailPurchaseVouchersSummaryBodyDataSource);
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers dgBody rows the same way as dgHeader_LoadingRow.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Fills the lookup lists of the header combo columns from the view model. The Style No
        /// combo column gets no list here.
        /// </summary>
        private void AssignComboBoxItemSource()
        {
            dgComboHCategory.ItemsSource = _viewModel.CategoryList;
            dgComboHType.ItemsSource = _viewModel.TypeList;
            dgComboHStyle.ItemsSource = _viewModel.StyleList;
            dgComboHVariant.ItemsSource = _viewModel.VariantList;
            dgComboHColor.ItemsSource = _viewModel.ColorList;
            dgComboHBrand.ItemsSource = _viewModel.BrandList;
            dgComboHSubCategory.ItemsSource = _viewModel.SubcategoryList;
            dgComboHSubType.ItemsSource = _viewModel.SubTypeList;
        }

        /// <summary>
        /// Copies the caller's summary row field by field into _data and adds it as the only row of
        /// the summary collection. btnOk_Click and the row-edit handler depend on this and read it
        /// as index 0. The size comes from SizeCommonmstData into Size.BaseData rather than from
        /// Size.
        /// </summary>
        private void AddingEditedValues(RetailPurchaseVouchersBodyData data)
        {
            _data.Product = data.Product;
            _data.Size.BaseData = data.SizeCommonmstData;
            _data.Rate = data.Rate;
            _data.MRP = data.MRP;
            _data.DiscRate = data.DiscRate;
            _data.Qty = data.Qty;
            _data.Margin = data.Margin;
            _data.SalesRate = data.SalesRate;
            _data.Brand = data.Brand;
            _data.Category = data.Category;
            _data.SubCategory = data.SubCategory;
            _data.Type = data.Type;
            _data.SubType = data.SubType;
            _data.Style = data.Style;
            _data.Variant = data.Variant;
            _data.Color = data.Color;
            _data.StyleNo = data.StyleNo;
            _data.PartNo2 = data.PartNo2;
            _data.Add = data.Add;
            _data.Less = data.Less;
            _data.SDiscRate = data.SDiscRate;
            _viewModel._editedRetailPurchaseVouchersSummaryBodyDataSource.Add(_data);
        }


        /// <summary>
        /// Builds one new row per source row, in the same order and with the same fields as
        /// AddingEditedValues. An empty list leaves dgBody empty, and btnOk_Click then writes
        /// nothing back to the caller's rows.
        /// </summary>
        private void AddingBodyEditedValues(List<RetailPurchaseVouchersBodyData> bodydatasource)
        {
            foreach (RetailPurchaseVouchersBodyData da in bodydatasource)
            {
                RetailPurchaseVouchersBodyData dat = new RetailPurchaseVouchersBodyData(_viewModel);
                dat.Product = da.Product;
                dat.Size.BaseData = da.SizeCommonmstData;
                dat.Rate = da.Rate;
                dat.MRP = da.MRP;
                dat.Qty = da.Qty;
                dat.Margin = da.Margin;
                dat.SalesRate = da.SalesRate;
                dat.Brand = da.Brand;
                dat.Category = da.Category;
                dat.SubCategory = da.SubCategory;
                dat.Type = da.Type;
                dat.SubType = da.SubType;
                dat.Style = da.Style;
                dat.Variant = da.Variant;
                dat.Color = da.Color;
                dat.StyleNo = da.StyleNo;
                dat.PartNo2 = da.PartNo2;
                dat.DiscRate = da.DiscRate;
                dat.Add = da.Add;
                dat.Less = da.Less;
                dat.SDiscRate = da.SDiscRate;
                _viewModel._editedRetailPurchaseVouchersProductBodyDataSource.Add(dat);
            }
        }

        /// <summary>
        /// Overwrites every body row with the values of the first header row. Size and Qty are not
        /// taken from the header, so each body row keeps its own size and quantity while sharing
        /// product, rates, classification and discounts. It relies on headerData holding at least
        /// one row, which the constructor guarantees.
        /// </summary>
        private void AddingRowEditEndingBodyDataValuesFillind(ObservableCollection<RetailPurchaseVouchersBodyData> bodyData, ObservableCollection<RetailPurchaseVouchersBodyData> headerData)
        {
            foreach (RetailPurchaseVouchersBodyData da in bodyData)
            {

                da.Product = headerData[0].Product;
                // Self-assignment: the body row's size is left unchanged.
                da.Size.BaseData =da.Size.BaseData;
                da.Rate = headerData[0].Rate;
                da.MRP = headerData[0].MRP;
                da.DiscRate = headerData[0].DiscRate;
                da.Margin = headerData[0].Margin;
                da.SalesRate = headerData[0].SalesRate;
                da.Brand = headerData[0].Brand;
                da.Category = headerData[0].Category;
                da.SubCategory = headerData[0].SubCategory;
                da.Type = headerData[0].Type;
                da.SubType = headerData[0].SubType;
                da.Style = headerData[0].Style;
                da.Variant = headerData[0].Variant;
                da.Color = headerData[0].Color;
                da.StyleNo = headerData[0].StyleNo;
                da.PartNo2 = headerData[0].PartNo2;
                da.Add = headerData[0].Add;
                da.Less = headerData[0].Less;
                da.SDiscRate = headerData[0].SDiscRate;
            }
        }

        /// <summary>
        /// Validates the summary row and commits on OK. On failure the window stays open and shows
        /// a validation message.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            RetailPurchaseVouchersBodyData data = _viewModel._editedRetailPurchaseVouchersSummaryBodyDataSource[0];
            // The product must be set with a positive Id, and the summary row's Net must be above
            // zero. Net is only read here.
            if ( data.Product != null && data.Product.BaseData.Id > 0 && data.Net > 0)
            {
                // Every original row is overwritten once per edited row, so each ends with the
                // values of the last edited row. Example: with edited rows E1, E2 and originals
                // O1, O2, both O1 and O2 take E1's values and then E2's. Size and Qty are not
                // written back.
                foreach (RetailPurchaseVouchersBodyData editedbodyData in _viewModel._editedRetailPurchaseVouchersProductBodyDataSource)
                {
                     foreach (RetailPurchaseVouchersBodyData bodyData in _tempData)
                     {
                         bodyData.Product = editedbodyData.Product;
                         bodyData.Rate = editedbodyData.Rate;
                         bodyData.MRP = editedbodyData.MRP;
                         bodyData.Margin = editedbodyData.Margin;
                         bodyData.SalesRate = editedbodyData.SalesRate;
                         bodyData.Brand = editedbodyData.Brand;
                         bodyData.Category = editedbodyData.Category;
                         bodyData.SubCategory = editedbodyData.SubCategory;
                         bodyData.Type = editedbodyData.Type;
                         bodyData.SubType = editedbodyData.SubType;
                         bodyData.Style = editedbodyData.Style;
                         bodyData.Variant = editedbodyData.Variant;
                         bodyData.Color = editedbodyData.Color;
                         bodyData.StyleNo = editedbodyData.StyleNo;
                         bodyData.PartNo2 = editedbodyData.PartNo2;
                         bodyData.DiscRate = editedbodyData.DiscRate;
                         bodyData.Add = editedbodyData.Add;
                         bodyData.Less = editedbodyData.Less;
                         bodyData.SDiscRate = editedbodyData.SDiscRate;
                         // Tax rates are recomputed after the new rates and discounts are set on
                         // the row.
                         bodyData.SetTaxRates();
                         // Refreshes the details-tab rows from the caller's rows. It is called
                         // once per pair of edited and original rows, so with 3 edited and 3
                         // original rows it runs 9 times.
                         UpdateDetailsTabData();
                     }
                }
                // Summary totals are recomputed only after all rows are updated, and the window
                // closes last.
                _viewModel.UpdateSummaryDataForSummaryTabForRetailPurchaseVouchers();
                _viewModel.UpdateSummaryDataForRetailPurchaseVouchers();
                cwin.Close();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Validation, "Please Enter Product and Purchase Rate.");
            }
        }

        /// <summary>
        /// Copies values from the caller's rows into the details-tab rows whose ReferenceRNo
        /// matches. It does nothing when the details collection is null or empty.
        /// </summary>
        private void UpdateDetailsTabData()
        {
            if (_viewModel._retailPurchaseVouchersProductsBodyDataSource != null && _viewModel._retailPurchaseVouchersProductsBodyDataSource.Count > 0)
            {
                foreach (RetailPurchaseVouchersBodyData detailsBodyData in _viewModel._retailPurchaseVouchersProductsBodyDataSource)
                {
                    foreach (RetailPurchaseVouchersBodyData data in _tempData)
                    {
                        if (detailsBodyData.ReferenceRNo == data.ReferenceRNo)
                        {
                            // Rows whose IsSold equals 0 also receive SalesRate and SDiscRate. All
                            // other matched rows keep their own sales rate and sales discount.
                            if (detailsBodyData.IsSold.Equals(0))
                            {
                                detailsBodyData.Product = data.Product;
                                detailsBodyData.Rate = data.Rate;
                                detailsBodyData.MRP = data.MRP;
                                detailsBodyData.DiscRate = data.DiscRate;
                                detailsBodyData.Margin = data.Margin;
                                detailsBodyData.SalesRate = data.SalesRate;
                                detailsBodyData.Brand = data.Brand;
                                detailsBodyData.Category = data.Category;
                                detailsBodyData.SubCategory = data.SubCategory;
                                detailsBodyData.Type = data.Type;
                                detailsBodyData.SubType = data.SubType;
                                detailsBodyData.Style = data.Style;
                                detailsBodyData.Variant = data.Variant;
                                detailsBodyData.Color = data.Color;
                                detailsBodyData.StyleNo = data.StyleNo;
                                detailsBodyData.PartNo2 = data.PartNo2;
                                detailsBodyData.SDiscRate = data.SDiscRate;
                            }
                            else
                            {
                                detailsBodyData.Product = data.Product;
                                detailsBodyData.Rate = data.Rate;
                                detailsBodyData.MRP = data.MRP;
                                detailsBodyData.DiscRate = data.DiscRate;
                                detailsBodyData.Margin = data.Margin;
                                detailsBodyData.Brand = data.Brand;
                                detailsBodyData.Category = data.Category;
                                detailsBodyData.SubCategory = data.SubCategory;
                                detailsBodyData.Type = data.Type;
                                detailsBodyData.SubType = data.SubType;
                                detailsBodyData.Style = data.Style;
                                detailsBodyData.Variant = data.Variant;
                                detailsBodyData.Color = data.Color;
                                detailsBodyData.StyleNo = data.StyleNo;
                                detailsBodyData.PartNo2 = data.PartNo2;
                            }
                        }
                        // Runs for every details row against every caller row, matched or not, so
                        // tax rates are recomputed even on rows left unchanged.
                        detailsBodyData.SetTaxRates();

                    }
                }
            }
        }

        /// <summary>
        /// While clicked is true, pressing N in a product combo opens its master screen and sets
        /// shared static flags. The sender must be a ProductComboBox, or AccountsMasterWindowOpen
        /// throws on the null reference.
        /// </summary>
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
            if (clicked)
            {
                if (e.Key == Key.N)
                {
                    AccountsMasterWindowOpen(sender as ProductComboBox);
                    // These static flags are set even when AccountsMasterWindowOpen opened
                    // nothing, because TypeId was not above zero or no main window was found.
                    LoginUserSession.openParentWindow = true;
                    ProductComboBox.selfComboBox = sender as ProductComboBox;
                    ProductComboBox.accoountWindowOpened = true;
                }
            }
        }

        /// <summary>
        /// Opens the menu screen whose MenuItemId equals the combo's TypeId in the main window's
        /// content panel. It does nothing for a TypeId of zero or less. If no menu item matches,
        /// indexing the empty list throws ArgumentOutOfRangeException.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                LandevelMenuItemData f = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                GarlaRex.Helpers.MainWindowPanelHelper mainHelper = new GarlaRex.Helpers.MainWindowPanelHelper();
                MainWindowPanel win = mainHelper.GetMainWindow();
                if (win != null)
                {
                    mainHelper.AssignScreenToContentPanel(win, f.MenuItemId);
                    // Disables the main window's minimize container and records the TypeId in the
                    // static field only after the screen has been placed.
                    win.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
    }
}
