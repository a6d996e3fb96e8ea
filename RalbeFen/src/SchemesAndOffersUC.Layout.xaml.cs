/*
 * Builds this user control's whole visual tree in code. The result is a two-row grid: a header
 * strip with Save, Clear and a barcode box on top, and a three-tab control below it.
 * InitializeComponent drives construction by calling BuildHeader and then the three tab builders.
 * Each builder creates its controls, stores them in the internal fields so this partial class's
 * handler methods can reach them, and wires click, key and load events to those handlers. Grid
 * cells and row headers come from small helpers that wrap FrameworkElementFactory instances in
 * DataTemplates, so one element is created per row. Each grid also gets a row style carrying an
 * Insert/Delete context menu.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using FensaLia;
using TalleTor;
using FenlaTra;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Xml.Serialization;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    public partial class SchemesAndOffersUC : UserControl
    {
        /// <summary>
        /// Root layout panel. InitializeComponent gives it two rows: row 0 is Auto height for the
        /// header, and row 1 is one star, so the tab control takes all remaining height.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Header strip placed in row 0 of mainGridPanel. It holds the Save and Clear buttons and
        /// the barcode wrap panel, in that left-to-right order.
        /// </summary>
        internal HorizontalStackPanel spHeader;
        internal CustomButton btnSave;
        internal CustomButton btnClear;
        internal HorizontalWrapPanel wpBarcode;
        internal CustomLabel lblBarcode;
        internal CustomTextBox txtBarcode;
        /// <summary>
        /// Tab control in row 1. BuildNormalSchemesTab, BuildComboSchemesTab and
        /// BuildBillSchemesTab fill its items in that order, so the normal schemes tab is first.
        /// </summary>
        internal CustomTabControl schemesTabControl;

        /// <summary>
        /// Normal schemes tab controls: a date and filter row, followed by five entry grids. All
        /// are stacked in wpNormalSchemes inside svNormalSchemes, so the tab scrolls when the grids
        /// outgrow it.
        /// </summary>
        internal CustomTabItem normalSchemesTabItem;
        internal CustomScrollViewer svNormalSchemes;
        internal VerticalWrapPanel wpNormalSchemes;
        internal HorizontalStackPanel spNSDates;
        internal CustomLabel lblNSFromDate;
        internal TransDatePicker dpNSFromDate;
        internal CustomLabel lblNSToDate;
        internal TransDatePicker dpNSToDate;
        internal CustomLabel lblSchemePropertyType;
        internal CustomComboBox comboSchemePropertyType;
        internal CustomLabel lblSchemeType;
        internal CustomComboBox comboSchemeType;
        internal CustomButton btnBranches;
        internal CustomButton btnNCView;
        internal CustomButton btnNCEdit;
        internal CustomButton btnNCUpdate;
        /// <summary>
        /// Label added as the last child of the normal schemes date row. No content is assigned to
        /// it here, so it shows nothing until code elsewhere in the class sets it.
        /// </summary>
        internal CustomLabel cblbl;

        /// <summary>
        /// First normal schemes grid. Each row pairs a product, barcode, rate and quantity with a
        /// free product, its barcode and a free quantity, plus a same-product checkbox.
        /// </summary>
        internal HorizontalStackPanel spNSQtyDataGrid;
        internal EntryDataGrid dgNSQty;
        internal EntryDataGridTemplateColumn dgtmpNSProduct;
        internal EntryDataGridTemplateColumn dgtmpNSChkProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcNSBarcode;
        internal EntryDataGridReadOnlyAmountColumn dgtcNSSRate;
        internal EntryDataGridQtyColumn dgtcNSQty;
        internal EntryDataGridCheckBoxColumn dgcbxNSSameProduct;
        internal EntryDataGridTemplateColumn dgtmpNSFreeProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcNSFreeBarcode;
        internal EntryDataGridQtyColumn dgtcNSFreeQty;

        /// <summary>
        /// Second normal schemes grid. It has the same product, multi-product, barcode and rate
        /// columns as dgNSQty, but quantity is followed by a discount rate and a discount amount
        /// instead of free-product columns.
        /// </summary>
        internal HorizontalStackPanel spNSDiscountDataGrid;
        internal EntryDataGrid dgNSDiscount;
        internal EntryDataGridTemplateColumn dgtmpNSDiscountProduct;
        internal EntryDataGridTemplateColumn dgtmpNSDiscountChkProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcNSDSBarcode;
        internal EntryDataGridReadOnlyAmountColumn dgtcNSDSSRate;
        internal EntryDataGridQtyColumn dgtcNSDiscountQty;
        internal EntryDataGridRateColumn dgtcNSDiscRate;
        internal EntryDataGridAmountColumn dgtcNSDisc;

        /// <summary>
        /// Third normal schemes grid. Its column set mirrors dgNSDiscount: product, multi-product,
        /// barcode, rate, quantity, discount rate and discount.
        /// </summary>
        internal HorizontalStackPanel spNSQtyBaseDataGrid;
        internal EntryDataGrid dgNSQtyBase;
        internal EntryDataGridTemplateColumn dgtmpNSQtyBaseProduct;
        internal EntryDataGridTemplateColumn dgtmpNSQtyBaseChkProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcNSQbBarcode;
        internal EntryDataGridReadOnlyAmountColumn dgtcNSQbSRate;
        internal EntryDataGridQtyColumn dgtcNSQtyBaseQty;
        internal EntryDataGridRateColumn dgtcNSQtyBaseDiscRate;
        internal EntryDataGridAmountColumn dgtcNSQtyBaseDisc;

        /// <summary>
        /// Fourth normal schemes grid. It is the only one carrying both a free quantity and
        /// discount rate and amount columns after the quantity.
        /// </summary>
        internal HorizontalStackPanel spNSLMRPDDataGrid;
        internal EntryDataGrid dgNSLMRPD;
        internal EntryDataGridTemplateColumn dgtmpNSLMRPDProduct;
        internal EntryDataGridTemplateColumn dgtmpNSLMRPDChkProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcNSMRPBarcode;
        internal EntryDataGridReadOnlyAmountColumn dgtcNSMRPSRate;
        internal EntryDataGridQtyColumn dgtcNSLMRPDQty;
        internal EntryDataGridQtyColumn dgtcNSLMRPDFreeQty;
        internal EntryDataGridRateColumn dgtcNSLMRPDDiscRate;
        internal EntryDataGridAmountColumn dgtcNSLMRPDDisc;

        /// <summary>
        /// Fifth normal schemes grid. Instead of a quantity it has a from/to value range, then
        /// fixed rate, discount rate and discount columns.
        /// </summary>
        internal HorizontalStackPanel spNSFRDDataGrid;
        internal EntryDataGrid dgNSFRD;
        internal EntryDataGridTemplateColumn dgtmpNSFRDProduct;
        internal EntryDataGridTemplateColumn dgtcNSFRDChkProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcNSBVBarcode;
        internal EntryDataGridReadOnlyAmountColumn dgtcNSBVSRate;
        internal EntryDataGridAmountColumn dgtcNSFRDFromValue;
        internal EntryDataGridAmountColumn dgtcNSFRDToValue;
        internal EntryDataGridRateColumn dgtcNSFRDFixedRate;
        internal EntryDataGridRateColumn dgtcNSFRDDiscRate;
        internal EntryDataGridAmountColumn dgtcNSFRDQtyBaseDisc;

        /// <summary>
        /// Combo schemes tab controls: one date and action row and a single discount grid. It has
        /// no barcode or multi-product column.
        /// </summary>
        internal CustomTabItem comboSchemesTabItem;
        internal CustomScrollViewer svComboSchemes;
        internal VerticalWrapPanel wpComboSchemes;
        internal HorizontalStackPanel spCSDates;
        internal CustomLabel lblCSFromDate;
        internal TransDatePicker dpCSFromDate;
        internal CustomLabel lblCSToDate;
        internal TransDatePicker dpCSToDate;
        internal CustomButton btnCSBranches;
        internal CustomButton btnCSView;
        internal CustomButton btnCSEdit;
        internal CustomButton btnCSUpdate;
        internal HorizontalStackPanel spCSDiscountDataGrid;
        internal EntryDataGrid dgCSDiscount;
        internal EntryDataGridTemplateColumn dgtmpCSProduct;
        internal EntryDataGridQtyColumn dgtcCSQty;
        internal EntryDataGridAmountColumn dgtcCSSRate;
        internal EntryDataGridAmountColumn dgtcCSDiscRate;
        internal EntryDataGridAmountColumn dgtcCSDiscount;

        /// <summary>
        /// Bill schemes tab controls: one date and action row and a grid of value ranges. Each row
        /// has a discount rate, an Is Product checkbox and a per-row Products button.
        /// </summary>
        internal CustomTabItem BillSchemesTabItem;
        internal CustomScrollViewer svBillSchemes;
        internal VerticalWrapPanel wpBillSchemes;
        internal HorizontalStackPanel spBSDates;
        internal CustomLabel lblBSFromDate;
        internal TransDatePicker dpBSFromDate;
        internal CustomLabel lblBSToDate;
        internal TransDatePicker dpBSToDate;
        internal CustomButton btnBSBranches;
        internal CustomButton btnBSView;
        internal CustomButton btnBSEdit;
        internal CustomButton btnBSUpdate;
        internal HorizontalStackPanel spBSDiscountDataGrid;
        internal EntryDataGrid dgBSDiscount;
        internal EntryDataGridAmountColumn dgtcBSFromValue;
        internal EntryDataGridAmountColumn dgtcBSToValue;
        internal EntryDataGridRateColumn dgtcBSDiscountRate;
        internal EntryDataGridCheckBoxColumn dgcbxBSIsProduct;
        internal EntryDataGridTemplateColumn dgtmpProductButton;

        /// <summary>
        /// Builds the layout in code. The order matters: mainGridPanel and its row definitions must
        /// exist before BuildHeader runs, because BuildHeader adds spHeader straight into
        /// mainGridPanel.Children. Content is assigned last, after every control and handler is in
        /// place.
        /// </summary>
        private void InitializeComponent()
        {
            mainGridPanel = new CustomGrid();
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            BuildHeader();

            schemesTabControl = new CustomTabControl();
            Grid.SetRow(schemesTabControl, 1);
            schemesTabControl.Items.Add(BuildNormalSchemesTab());
            schemesTabControl.Items.Add(BuildComboSchemesTab());
            schemesTabControl.Items.Add(BuildBillSchemesTab());
            mainGridPanel.Children.Add(schemesTabControl);

            Content = mainGridPanel;
        }

        /// <summary>
        /// Precondition: mainGridPanel is already constructed, since the header panel is added to
        /// it at the end of this method. Calling this before InitializeComponent creates the grid
        /// would throw on the final line.
        /// </summary>
        private void BuildHeader()
        {
            spHeader = new HorizontalStackPanel();
            Grid.SetRow(spHeader, 0);

            // Click handlers are attached at construction time. The same button instance stays in
            // the field, so nothing needs to rewire it later.
            btnSave = new CustomButton { Content = "Save" };
            btnSave.Click += btnSave_Click;
            spHeader.Children.Add(btnSave);

            btnClear = new CustomButton { Content = "Clear" };
            btnClear.Click += btnClear_Click;
            spHeader.Children.Add(btnClear);

            wpBarcode = new HorizontalWrapPanel();
            lblBarcode = new CustomLabel { Content = "Barcode" };
            wpBarcode.Children.Add(lblBarcode);
            txtBarcode = new CustomTextBox();
            // Subscribes through the routed-event API with the two-argument AddHandler overload.
            // handledEventsToo is therefore false, and the handler only sees key presses that no
            // element earlier on the preview route has already marked handled.
            txtBarcode.AddHandler(Keyboard.PreviewKeyDownEvent, new KeyEventHandler(txtBarcode_PreviewKeyDown));
            wpBarcode.Children.Add(txtBarcode);
            spHeader.Children.Add(wpBarcode);

            mainGridPanel.Children.Add(spHeader);
        }

        /// <summary>
        /// Builds the normal schemes tab and returns it; the caller adds it to schemesTabControl.
        /// The date and filter row comes first, then five grids in a fixed order (quantity,
        /// discount, quantity base, LMRPD, FRD). Each grid follows the same recipe: a row header
        /// template, a row style with an Insert/Delete menu, a product combo column, a
        /// multi-product check combo column, read-only barcode and rate columns, then its own
        /// scheme-specific columns.
        /// </summary>
        private CustomTabItem BuildNormalSchemesTab()
        {
            normalSchemesTabItem = new CustomTabItem { Header = "Normal Schemes" };
            svNormalSchemes = new CustomScrollViewer();
            wpNormalSchemes = new VerticalWrapPanel();

            spNSDates = new HorizontalStackPanel();
            lblNSFromDate = new CustomLabel { Content = "From Date" };
            spNSDates.Children.Add(lblNSFromDate);
            dpNSFromDate = new TransDatePicker();
            spNSDates.Children.Add(dpNSFromDate);
            lblNSToDate = new CustomLabel { Content = "To Date" };
            spNSDates.Children.Add(lblNSToDate);
            dpNSToDate = new TransDatePicker();
            spNSDates.Children.Add(dpNSToDate);
            lblSchemePropertyType = new CustomLabel { Content = "Property Type" };
            spNSDates.Children.Add(lblSchemePropertyType);
            comboSchemePropertyType = new CustomComboBox();
            spNSDates.Children.Add(comboSchemePropertyType);
            lblSchemeType = new CustomLabel { Content = "Scheme Type" };
            spNSDates.Children.Add(lblSchemeType);
            comboSchemeType = new CustomComboBox();
            spNSDates.Children.Add(comboSchemeType);
            // Each action button in this row gets its own click handler. The combo and bill tabs
            // repeat the Branches, View, Edit and Update set with separate handlers, so each tab's
            // buttons act independently.
            btnBranches = new CustomButton { Content = "Branches" };
            btnBranches.Click += btnBranches_Click;
            spNSDates.Children.Add(btnBranches);
            btnNCView = new CustomButton { Content = "View" };
            btnNCView.Click += btnNCView_Click;
            spNSDates.Children.Add(btnNCView);
            btnNCEdit = new CustomButton { Content = "Edit" };
            btnNCEdit.Click += btnNCEdit_Click;
            spNSDates.Children.Add(btnNCEdit);
            btnNCUpdate = new CustomButton { Content = "Update" };
            btnNCUpdate.Click += btnNCUpdate_Click;
            spNSDates.Children.Add(btnNCUpdate);
            cblbl = new CustomLabel();
            spNSDates.Children.Add(cblbl);
            wpNormalSchemes.Children.Add(spNSDates);

            spNSQtyDataGrid = new HorizontalStackPanel();
            dgNSQty = new EntryDataGrid();
            // The row header is a CustomLabel created per row from the template. Clicking it with
            // the left button raises dgclNSQty_MouseLeftButtonUp, with the label as the source.
            dgNSQty.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclNSQty_MouseLeftButtonUp));
            // The row style is built per grid. Every row of dgNSQty shares one context menu whose
            // Insert and Delete items call the NSQty handlers.
            dgNSQty.RowStyle = CreateRowStyle(new RoutedEventHandler(NSQtyInsertMenuItem_Click), new RoutedEventHandler(NSQtyDeleteMenuItem_Click));
            // This factory is kept in a local, unlike the other product columns, because it gets
            // one extra handler before being wrapped in a template.
            FrameworkElementFactory nsProductFactory = CreateProductComboFactory(new RoutedEventHandler(comboNSProduct_Loaded), new TextCompositionEventHandler(comboNSProduct_PreviewTextInput), new KeyEventHandler(comboNSProduct_PreviewKeyDown));
            // Only the dgNSQty product combo listens to SelectionChanged; the free product combo
            // and every other grid's product combo do not. SelectionChanged is a routed event on
            // Selector, so it can be attached through the factory and is hooked on every generated
            // ProductComboBox.
            nsProductFactory.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler(comboNSProduct_SelectionChanged));
            dgtmpNSProduct = new EntryDataGridTemplateColumn { Header = "Product", CellTemplate = CreateCellTemplate(nsProductFactory) };
            dgNSQty.Columns.Add(dgtmpNSProduct);
            // Multi-select product column. A fresh factory is created for each grid's check combo
            // column, but all of them hook the same comboChkProduct_Loaded handler. That handler
            // cannot tell which grid a cell belongs to from its method identity alone.
            dgtmpNSChkProduct = new EntryDataGridTemplateColumn { Header = "Products", CellTemplate = CreateCellTemplate(CreateComboCheckFactory()) };
            dgNSQty.Columns.Add(dgtmpNSChkProduct);
            dgtcNSBarcode = new EntryDataGridReadOnlyTextColumn { Header = "Barcode" };
            dgNSQty.Columns.Add(dgtcNSBarcode);
            dgtcNSSRate = new EntryDataGridReadOnlyAmountColumn { Header = "S.Rate" };
            dgNSQty.Columns.Add(dgtcNSSRate);
            dgtcNSQty = new EntryDataGridQtyColumn { Header = "Qty" };
            dgNSQty.Columns.Add(dgtcNSQty);
            dgcbxNSSameProduct = new EntryDataGridCheckBoxColumn { Header = "Same Product" };
            dgNSQty.Columns.Add(dgcbxNSSameProduct);
            // Free product combo for the same row. It has its own Loaded, text-input and key
            // handlers, separate from the main product combo, but no selection-change handler.
            dgtmpNSFreeProduct = new EntryDataGridTemplateColumn { Header = "Free Product", CellTemplate = CreateCellTemplate(CreateProductComboFactory(new RoutedEventHandler(comboNSFreeProduct_Loaded), new TextCompositionEventHandler(comboNSFreeProduct_PreviewTextInput), new KeyEventHandler(comboNSFreeProduct_PreviewKeyDown))) };
            dgNSQty.Columns.Add(dgtmpNSFreeProduct);
            dgtcNSFreeBarcode = new EntryDataGridReadOnlyTextColumn { Header = "Free Barcode" };
            dgNSQty.Columns.Add(dgtcNSFreeBarcode);
            dgtcNSFreeQty = new EntryDataGridQtyColumn { Header = "Free Qty" };
            dgNSQty.Columns.Add(dgtcNSFreeQty);
            spNSQtyDataGrid.Children.Add(dgNSQty);
            wpNormalSchemes.Children.Add(spNSQtyDataGrid);

            // Discount grid setup. It follows the dgNSQty recipe, with its own row-header and menu
            // handlers; the product combo has no SelectionChanged hook.
            spNSDiscountDataGrid = new HorizontalStackPanel();
            dgNSDiscount = new EntryDataGrid();
            dgNSDiscount.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclNSDiscount_MouseLeftButtonUp));
            dgNSDiscount.RowStyle = CreateRowStyle(new RoutedEventHandler(NSDiscountInsertMenuItem_Click), new RoutedEventHandler(NSDiscountDeleteMenuItem_Click));
            dgtmpNSDiscountProduct = new EntryDataGridTemplateColumn { Header = "Product", CellTemplate = CreateCellTemplate(CreateProductComboFactory(new RoutedEventHandler(comboNSDiscountProduct_Loaded), new TextCompositionEventHandler(comboNSDiscountProduct_PreviewTextInput), new KeyEventHandler(comboNSDiscountProduct_PreviewKeyDown))) };
            dgNSDiscount.Columns.Add(dgtmpNSDiscountProduct);
            dgtmpNSDiscountChkProduct = new EntryDataGridTemplateColumn { Header = "Products", CellTemplate = CreateCellTemplate(CreateComboCheckFactory()) };
            dgNSDiscount.Columns.Add(dgtmpNSDiscountChkProduct);
            dgtcNSDSBarcode = new EntryDataGridReadOnlyTextColumn { Header = "Barcode" };
            dgNSDiscount.Columns.Add(dgtcNSDSBarcode);
            dgtcNSDSSRate = new EntryDataGridReadOnlyAmountColumn { Header = "S.Rate" };
            dgNSDiscount.Columns.Add(dgtcNSDSSRate);
            dgtcNSDiscountQty = new EntryDataGridQtyColumn { Header = "Qty" };
            dgNSDiscount.Columns.Add(dgtcNSDiscountQty);
            dgtcNSDiscRate = new EntryDataGridRateColumn { Header = "Disc %" };
            dgNSDiscount.Columns.Add(dgtcNSDiscRate);
            dgtcNSDisc = new EntryDataGridAmountColumn { Header = "Discount" };
            dgNSDiscount.Columns.Add(dgtcNSDisc);
            spNSDiscountDataGrid.Children.Add(dgNSDiscount);
            wpNormalSchemes.Children.Add(spNSDiscountDataGrid);

            // Quantity base grid setup. Its columns match the discount grid one for one, and only
            // the handlers and field names differ.
            spNSQtyBaseDataGrid = new HorizontalStackPanel();
            dgNSQtyBase = new EntryDataGrid();
            dgNSQtyBase.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclNSQtyBase_MouseLeftButtonUp));
            dgNSQtyBase.RowStyle = CreateRowStyle(new RoutedEventHandler(NSQtyBaseInsertMenuItem_Click), new RoutedEventHandler(NSQtyBaseDeleteMenuItem_Click));
            dgtmpNSQtyBaseProduct = new EntryDataGridTemplateColumn { Header = "Product", CellTemplate = CreateCellTemplate(CreateProductComboFactory(new RoutedEventHandler(comboNSQtyBaseProduct_Loaded), new TextCompositionEventHandler(comboNSQtyBaseProduct_PreviewTextInput), new KeyEventHandler(comboNSQtyBaseProduct_PreviewKeyDown))) };
            dgNSQtyBase.Columns.Add(dgtmpNSQtyBaseProduct);
            dgtmpNSQtyBaseChkProduct = new EntryDataGridTemplateColumn { Header = "Products", CellTemplate = CreateCellTemplate(CreateComboCheckFactory()) };
            dgNSQtyBase.Columns.Add(dgtmpNSQtyBaseChkProduct);
            dgtcNSQbBarcode = new EntryDataGridReadOnlyTextColumn { Header = "Barcode" };
            dgNSQtyBase.Columns.Add(dgtcNSQbBarcode);
            dgtcNSQbSRate = new EntryDataGridReadOnlyAmountColumn { Header = "S.Rate" };
            dgNSQtyBase.Columns.Add(dgtcNSQbSRate);
            dgtcNSQtyBaseQty = new EntryDataGridQtyColumn { Header = "Qty" };
            dgNSQtyBase.Columns.Add(dgtcNSQtyBaseQty);
            dgtcNSQtyBaseDiscRate = new EntryDataGridRateColumn { Header = "Disc %" };
            dgNSQtyBase.Columns.Add(dgtcNSQtyBaseDiscRate);
            dgtcNSQtyBaseDisc = new EntryDataGridAmountColumn { Header = "Discount" };
            dgNSQtyBase.Columns.Add(dgtcNSQtyBaseDisc);
            spNSQtyBaseDataGrid.Children.Add(dgNSQtyBase);
            wpNormalSchemes.Children.Add(spNSQtyBaseDataGrid);

            // LMRPD grid setup. The Free Qty column sits between Qty and Disc %, so this grid can
            // hold both a free quantity and a discount on one row.
            spNSLMRPDDataGrid = new HorizontalStackPanel();
            dgNSLMRPD = new EntryDataGrid();
            dgNSLMRPD.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclNSLMRPD_MouseLeftButtonUp));
            dgNSLMRPD.RowStyle = CreateRowStyle(new RoutedEventHandler(NSLMRPDInsertMenuItem_Click), new RoutedEventHandler(NSLMRPDDeleteMenuItem_Click));
            dgtmpNSLMRPDProduct = new EntryDataGridTemplateColumn { Header = "Product", CellTemplate = CreateCellTemplate(CreateProductComboFactory(new RoutedEventHandler(comboNSLMRPDProduct_Loaded), new TextCompositionEventHandler(comboNSLMRPDProduct_PreviewTextInput), new KeyEventHandler(comboNSLMRPDProduct_PreviewKeyDown))) };
            dgNSLMRPD.Columns.Add(dgtmpNSLMRPDProduct);
            dgtmpNSLMRPDChkProduct = new EntryDataGridTemplateColumn { Header = "Products", CellTemplate = CreateCellTemplate(CreateComboCheckFactory()) };
            dgNSLMRPD.Columns.Add(dgtmpNSLMRPDChkProduct);
            dgtcNSMRPBarcode = new EntryDataGridReadOnlyTextColumn { Header = "Barcode" };
            dgNSLMRPD.Columns.Add(dgtcNSMRPBarcode);
            dgtcNSMRPSRate = new EntryDataGridReadOnlyAmountColumn { Header = "S.Rate" };
            dgNSLMRPD.Columns.Add(dgtcNSMRPSRate);
            dgtcNSLMRPDQty = new EntryDataGridQtyColumn { Header = "Qty" };
            dgNSLMRPD.Columns.Add(dgtcNSLMRPDQty);
            dgtcNSLMRPDFreeQty = new EntryDataGridQtyColumn { Header = "Free Qty" };
            dgNSLMRPD.Columns.Add(dgtcNSLMRPDFreeQty);
            dgtcNSLMRPDDiscRate = new EntryDataGridRateColumn { Header = "Disc %" };
            dgNSLMRPD.Columns.Add(dgtcNSLMRPDDiscRate);
            dgtcNSLMRPDDisc = new EntryDataGridAmountColumn { Header = "Discount" };
            dgNSLMRPD.Columns.Add(dgtcNSLMRPDDisc);
            spNSLMRPDDataGrid.Children.Add(dgNSLMRPD);
            wpNormalSchemes.Children.Add(spNSLMRPDDataGrid);

            // FRD grid setup. From Value and To Value replace the quantity column and are editable
            // amount columns. Fixed Rate and Disc % are both rate columns, followed by a discount
            // amount.
            spNSFRDDataGrid = new HorizontalStackPanel();
            dgNSFRD = new EntryDataGrid();
            dgNSFRD.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclNSFRD_MouseLeftButtonUp));
            dgNSFRD.RowStyle = CreateRowStyle(new RoutedEventHandler(NSFRDInsertMenuItem_Click), new RoutedEventHandler(NSFRDDeleteMenuItem_Click));
            dgtmpNSFRDProduct = new EntryDataGridTemplateColumn { Header = "Product", CellTemplate = CreateCellTemplate(CreateProductComboFactory(new RoutedEventHandler(comboNSFRDProduct_Loaded), new TextCompositionEventHandler(comboNSFRDProduct_PreviewTextInput), new KeyEventHandler(comboNSFRDProduct_PreviewKeyDown))) };
            dgNSFRD.Columns.Add(dgtmpNSFRDProduct);
            dgtcNSFRDChkProduct = new EntryDataGridTemplateColumn { Header = "Products", CellTemplate = CreateCellTemplate(CreateComboCheckFactory()) };
            dgNSFRD.Columns.Add(dgtcNSFRDChkProduct);
            dgtcNSBVBarcode = new EntryDataGridReadOnlyTextColumn { Header = "Barcode" };
            dgNSFRD.Columns.Add(dgtcNSBVBarcode);
            dgtcNSBVSRate = new EntryDataGridReadOnlyAmountColumn { Header = "S.Rate" };
            dgNSFRD.Columns.Add(dgtcNSBVSRate);
            dgtcNSFRDFromValue = new EntryDataGridAmountColumn { Header = "From Value" };
            dgNSFRD.Columns.Add(dgtcNSFRDFromValue);
            dgtcNSFRDToValue = new EntryDataGridAmountColumn { Header = "To Value" };
            dgNSFRD.Columns.Add(dgtcNSFRDToValue);
            dgtcNSFRDFixedRate = new EntryDataGridRateColumn { Header = "Fixed Rate" };
            dgNSFRD.Columns.Add(dgtcNSFRDFixedRate);
            dgtcNSFRDDiscRate = new EntryDataGridRateColumn { Header = "Disc %" };
            dgNSFRD.Columns.Add(dgtcNSFRDDiscRate);
            dgtcNSFRDQtyBaseDisc = new EntryDataGridAmountColumn { Header = "Discount" };
            dgNSFRD.Columns.Add(dgtcNSFRDQtyBaseDisc);
            spNSFRDDataGrid.Children.Add(dgNSFRD);
            wpNormalSchemes.Children.Add(spNSFRDDataGrid);

            // The wrap panel goes inside the scroll viewer and the scroll viewer becomes the tab
            // content. The five grids therefore scroll together rather than each scrolling on its
            // own.
            svNormalSchemes.Content = wpNormalSchemes;
            normalSchemesTabItem.Content = svNormalSchemes;
            return normalSchemesTabItem;
        }

        /// <summary>
        /// Builds the combo schemes tab. Its date and action row has no property type or scheme
        /// type combos. Its single grid has a product combo but no multi-product column and no
        /// barcode column.
        /// </summary>
        private CustomTabItem BuildComboSchemesTab()
        {
            comboSchemesTabItem = new CustomTabItem { Header = "Combo Schemes" };
            svComboSchemes = new CustomScrollViewer();
            wpComboSchemes = new VerticalWrapPanel();

            spCSDates = new HorizontalStackPanel();
            lblCSFromDate = new CustomLabel { Content = "From Date" };
            spCSDates.Children.Add(lblCSFromDate);
            dpCSFromDate = new TransDatePicker();
            spCSDates.Children.Add(dpCSFromDate);
            lblCSToDate = new CustomLabel { Content = "To Date" };
            spCSDates.Children.Add(lblCSToDate);
            dpCSToDate = new TransDatePicker();
            spCSDates.Children.Add(dpCSToDate);
            btnCSBranches = new CustomButton { Content = "Branches" };
            btnCSBranches.Click += btnCSBranches_Click;
            spCSDates.Children.Add(btnCSBranches);
            btnCSView = new CustomButton { Content = "View" };
            btnCSView.Click += btnCSView_Click;
            spCSDates.Children.Add(btnCSView);
            btnCSEdit = new CustomButton { Content = "Edit" };
            btnCSEdit.Click += btnCSEdit_Click;
            spCSDates.Children.Add(btnCSEdit);
            btnCSUpdate = new CustomButton { Content = "Update" };
            btnCSUpdate.Click += btnCSUpdate_Click;
            spCSDates.Children.Add(btnCSUpdate);
            wpComboSchemes.Children.Add(spCSDates);

            spCSDiscountDataGrid = new HorizontalStackPanel();
            dgCSDiscount = new EntryDataGrid();
            // Row header and menu handlers for this grid carry the CSQty prefix for the menu and
            // dgclCSDiscount for the header, and are wired to dgCSDiscount.
            dgCSDiscount.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclCSDiscount_MouseLeftButtonUp));
            dgCSDiscount.RowStyle = CreateRowStyle(new RoutedEventHandler(CSQtyInsertMenuItem_Click), new RoutedEventHandler(CSQtyDeleteMenuItem_Click));
            dgtmpCSProduct = new EntryDataGridTemplateColumn { Header = "Product", CellTemplate = CreateCellTemplate(CreateProductComboFactory(new RoutedEventHandler(comboCSProduct_Loaded), new TextCompositionEventHandler(comboCSProduct_PreviewTextInput), new KeyEventHandler(comboCSProduct_PreviewKeyDown))) };
            dgCSDiscount.Columns.Add(dgtmpCSProduct);
            dgtcCSQty = new EntryDataGridQtyColumn { Header = "Qty" };
            dgCSDiscount.Columns.Add(dgtcCSQty);
            // S.Rate and Disc % here are plain amount columns. In the normal schemes grids they
            // are read-only amount and rate columns, so on this grid both values are editable
            // entries.
            dgtcCSSRate = new EntryDataGridAmountColumn { Header = "S.Rate" };
            dgCSDiscount.Columns.Add(dgtcCSSRate);
            dgtcCSDiscRate = new EntryDataGridAmountColumn { Header = "Disc %" };
            dgCSDiscount.Columns.Add(dgtcCSDiscRate);
            dgtcCSDiscount = new EntryDataGridAmountColumn { Header = "Discount" };
            dgCSDiscount.Columns.Add(dgtcCSDiscount);
            spCSDiscountDataGrid.Children.Add(dgCSDiscount);
            wpComboSchemes.Children.Add(spCSDiscountDataGrid);

            svComboSchemes.Content = wpComboSchemes;
            comboSchemesTabItem.Content = svComboSchemes;
            return comboSchemesTabItem;
        }

        /// <summary>
        /// Builds the bill schemes tab. Its grid has no product combo. Rows describe value bands
        /// with a discount rate, and the product link is made through an Is Product checkbox and a
        /// Products button in the last column.
        /// </summary>
        private CustomTabItem BuildBillSchemesTab()
        {
            BillSchemesTabItem = new CustomTabItem { Header = "Bill Schemes" };
            svBillSchemes = new CustomScrollViewer();
            wpBillSchemes = new VerticalWrapPanel();

            spBSDates = new HorizontalStackPanel();
            lblBSFromDate = new CustomLabel { Content = "From Date" };
            spBSDates.Children.Add(lblBSFromDate);
            dpBSFromDate = new TransDatePicker();
            spBSDates.Children.Add(dpBSFromDate);
            lblBSToDate = new CustomLabel { Content = "To Date" };
            spBSDates.Children.Add(lblBSToDate);
            dpBSToDate = new TransDatePicker();
            spBSDates.Children.Add(dpBSToDate);
            btnBSBranches = new CustomButton { Content = "Branches" };
            btnBSBranches.Click += btnBSBranches_Click;
            spBSDates.Children.Add(btnBSBranches);
            btnBSView = new CustomButton { Content = "View" };
            btnBSView.Click += btnBSView_Click;
            spBSDates.Children.Add(btnBSView);
            btnBSEdit = new CustomButton { Content = "Edit" };
            btnBSEdit.Click += btnBSEdit_Click;
            spBSDates.Children.Add(btnBSEdit);
            btnBSUpdate = new CustomButton { Content = "Update" };
            btnBSUpdate.Click += btnBSUpdate_Click;
            spBSDates.Children.Add(btnBSUpdate);
            wpBillSchemes.Children.Add(spBSDates);

            spBSDiscountDataGrid = new HorizontalStackPanel();
            dgBSDiscount = new EntryDataGrid();
            dgBSDiscount.RowHeaderTemplate = CreateRowHeaderTemplate(new MouseButtonEventHandler(dgclBSDiscount_MouseLeftButtonUp));
            dgBSDiscount.RowStyle = CreateRowStyle(new RoutedEventHandler(BSDiscountInsertMenuItem_Click), new RoutedEventHandler(BSDiscountDeleteMenuItem_Click));
            dgtcBSFromValue = new EntryDataGridAmountColumn { Header = "From Value" };
            dgBSDiscount.Columns.Add(dgtcBSFromValue);
            dgtcBSToValue = new EntryDataGridAmountColumn { Header = "To Value" };
            dgBSDiscount.Columns.Add(dgtcBSToValue);
            dgtcBSDiscountRate = new EntryDataGridRateColumn { Header = "Disc %" };
            dgBSDiscount.Columns.Add(dgtcBSDiscountRate);
            dgcbxBSIsProduct = new EntryDataGridCheckBoxColumn { Header = "Is Product" };
            dgBSDiscount.Columns.Add(dgcbxBSIsProduct);
            // The button is built from a factory rather than as a single instance, so every grid
            // row gets its own CustomButton labelled Products.
            FrameworkElementFactory productButtonFactory = new FrameworkElementFactory(typeof(CustomButton));
            productButtonFactory.SetValue(ContentControl.ContentProperty, "Products");
            // ButtonBase.ClickEvent is routed, so attaching it on the factory hooks the Click of
            // every generated button. Each click reaches btnProductButton_Click with the clicked
            // button as the source.
            productButtonFactory.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(btnProductButton_Click));
            // Loaded runs for every generated button as its row is realized. In WPF, Loaded can
            // also fire again when an element is reattached to the tree, so this handler may see
            // the same button more than once.
            productButtonFactory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(btnProductButton_Loaded));
            dgtmpProductButton = new EntryDataGridTemplateColumn { Header = "Products", CellTemplate = CreateCellTemplate(productButtonFactory) };
            dgBSDiscount.Columns.Add(dgtmpProductButton);
            spBSDiscountDataGrid.Children.Add(dgBSDiscount);
            wpBillSchemes.Children.Add(spBSDiscountDataGrid);

            svBillSchemes.Content = wpBillSchemes;
            BillSchemesTabItem.Content = svBillSchemes;
            return BillSchemesTabItem;
        }

        /// <summary>
        /// Wraps a factory as a DataTemplate by setting VisualTree. WPF builds a new element tree
        /// from the factory for each cell that uses the template, so every row gets separate
        /// controls wired with the factory's handlers.
        /// </summary>
        private static DataTemplate CreateCellTemplate(FrameworkElementFactory factory)
        {
            return new DataTemplate { VisualTree = factory };
        }

        /// <summary>
        /// Produces a ProductComboBox factory with three handlers attached. Every cell built from
        /// it raises Loaded, PreviewTextInput and PreviewKeyDown to the supplied methods. The
        /// method is static because it only wires the delegates it is given. Loaded can fire more
        /// than once per combo if the element leaves and rejoins the visual tree, so the load
        /// handlers run per load, not once per row.
        /// </summary>
        private static FrameworkElementFactory CreateProductComboFactory(RoutedEventHandler loaded, TextCompositionEventHandler previewTextInput, KeyEventHandler previewKeyDown)
        {
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, loaded);
            factory.AddHandler(UIElement.PreviewTextInputEvent, previewTextInput);
            factory.AddHandler(UIElement.PreviewKeyDownEvent, previewKeyDown);
            return factory;
        }

        /// <summary>
        /// Not static, unlike its sibling helpers, because it builds a delegate to the instance
        /// method comboChkProduct_Loaded. Each call returns a new factory, and every grid's
        /// multi-product column calls it separately.
        /// </summary>
        private FrameworkElementFactory CreateComboCheckFactory()
        {
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(CustomComboCheckBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboChkProduct_Loaded));
            return factory;
        }

        /// <summary>
        /// Row headers are CustomLabels created from this template, one per row. The supplied
        /// MouseLeftButtonUp handler fires when the left button is released over a header label.
        /// </summary>
        private static DataTemplate CreateRowHeaderTemplate(MouseButtonEventHandler mouseLeftButtonUp)
        {
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(CustomLabel));
            factory.AddHandler(UIElement.MouseLeftButtonUpEvent, mouseLeftButtonUp);
            return new DataTemplate { VisualTree = factory };
        }

        /// <summary>
        /// Creates one ContextMenu with Insert and Delete items per call and sets it on every row
        /// through a Style setter. All rows of one grid share the same menu and item instances, so
        /// the handlers receive the same menu item whichever row opened the menu. Each grid calls
        /// this separately, giving each grid its own menu.
        /// </summary>
        private static Style CreateRowStyle(RoutedEventHandler insertClick, RoutedEventHandler deleteClick)
        {
            CustomMenuItem insertMenuItem = new CustomMenuItem { Header = "Insert" };
            insertMenuItem.Click += insertClick;
            CustomMenuItem deleteMenuItem = new CustomMenuItem { Header = "Delete" };
            deleteMenuItem.Click += deleteClick;

            ContextMenu rowContextMenu = new ContextMenu();
            rowContextMenu.Items.Add(insertMenuItem);
            rowContextMenu.Items.Add(deleteMenuItem);

            // The style targets DataGridRow, so it only applies to rows of that type or derived
            // from it. The setter assigns the shared menu object to each row's ContextMenu
            // property.
            Style rowStyle = new Style(typeof(DataGridRow));
            rowStyle.Setters.Add(new Setter(FrameworkElement.ContextMenuProperty, rowContextMenu));
            return rowStyle;
        }
    }
}
