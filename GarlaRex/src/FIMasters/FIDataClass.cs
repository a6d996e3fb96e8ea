/*
 * Defines the column types and data holders that a master entry window is built from. Two DataGrid
 * text column classes read a column description (caption, name, width, read-only flag) and style
 * their TextBlock cells with black text on a vertical LightGray–AliceBlue–LightGray gradient. The
 * footer column is read-only in every case and right-aligns its text, while the body column adds
 * the gradient and locks its cells only when the column is marked read-only. FMstFeaturesData
 * gathers lists of header and body feature structs, the header columns, edit details and a tab
 * control. MstHFD, MstBFD and FMstValuesData fill in defaults in their constructors, and MstBFD
 * picks which grid object to create from its integer argument.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;

using DevExpress.Xpf.Grid;


using GarlaRex.FIMasters;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// Read-only footer column: it takes its cell style from a shared resource dictionary and gives
    /// its text a fixed shaded look.
    /// </summary>
    public class FMstDataGridFooterColumn : DataGridTextColumn
    {
        /// <summary>
        /// Each column gets its own brush and dictionary, so no brush is shared between columns.
        /// </summary>
        LinearGradientBrush myBrush = new LinearGradientBrush();
        ResourceDictionary MyStyle = new ResourceDictionary();
        public FMstDataGridFooterColumn(FMstColumnPropertiesData columnData)
        {
            // The caption is the header unless it equals the empty string, in which case the
            // column name is shown instead.
            this.Header = columnData.Caption == string.Empty ? columnData.ColumnName : columnData.Caption;
            // A width of zero or less leaves the DataGrid's default column width in place.
            if (columnData.Width > 0) this.Width = columnData.Width;
            // The dictionary is loaded from another assembly by pack URI, and the cast on the next
            // line expects its "DataGridCellReadOnlyStyle" entry to be a Style.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            this.CellStyle = (Style)MyStyle["DataGridCellReadOnlyStyle"];
            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            // The offsets run from the top (0.0) to the bottom (1.0), so the cell is gray at both
            // edges and AliceBlue in the middle.
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1.0));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0.0));

            this.IsReadOnly = true;

            Setter setter0 = new Setter();
            setter0.Property = TextBlock.TextAlignmentProperty;
            setter0.Value = TextAlignment.Right;

            Setter setter1 = new Setter();
            setter1.Property = TextBlock.PaddingProperty;
            // Thickness order is left, top, right, bottom, so right-aligned text sits 2 units off
            // the right edge.
            setter1.Value = new Thickness(0, 2, 2, 1);

            Setter setter2 = new Setter();
            setter2.Property = TextBlock.BackgroundProperty;
            setter2.Value = myBrush;

            Setter setter3 = new Setter();
            setter3.Property = TextBlock.ForegroundProperty;
            setter3.Value = Brushes.Black;

            this.ElementStyle = new Style(typeof(TextBlock));

            // This local shadows the ElementStyle property; its four setters each target a
            // different property, so their order has no effect, and the last line assigns it to
            // the column.
            Style ElementStyle = new Style(typeof(TextBlock));
            ElementStyle.Setters.Add(setter0);
            ElementStyle.Setters.Add(setter2);
            ElementStyle.Setters.Add(setter1);
            ElementStyle.Setters.Add(setter3);

            this.ElementStyle = ElementStyle;
        }
    }
    /// <summary>
    /// Body column whose look depends on the read-only flag: editable columns only get padding,
    /// while read-only ones also get the gradient background, black text and non-focusable cells.
    /// </summary>
    public class FMstDataGridTextColumn : DataGridTextColumn
    {

        public FMstDataGridTextColumn(FMstColumnPropertiesData columnData)
        {
            this.Header = columnData.Caption == string.Empty ? columnData.ColumnName : columnData.Caption;
            if (columnData.Width > 0) this.Width = columnData.Width;

            LinearGradientBrush myBrush = new LinearGradientBrush();
            myBrush.StartPoint = new Point(0, 0);
            myBrush.EndPoint = new Point(0, 1);
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 1.0));
            myBrush.GradientStops.Add(new GradientStop(Colors.AliceBlue, 0.5));
            myBrush.GradientStops.Add(new GradientStop(Colors.LightGray, 0.0));

            Setter setter0 = new Setter();
            setter0.Property = TextBlock.ForegroundProperty;
            setter0.Value = Brushes.Black;

            Setter setter1 = new Setter();
            setter1.Property = TextBlock.BackgroundProperty;
            setter1.Value = myBrush;

            Setter setter2 = new Setter();
            setter2.Property = TextBlock.PaddingProperty;
            setter2.Value = new Thickness(0, 2, 2, 0);

            Style style = new Style(typeof(TextBlock));
            // Padding is added for every column, so editable and read-only cells line up the same
            // way.
            style.Setters.Add(setter2);
            if (columnData.IsReadOnly)
            {
                style.Setters.Add(setter1);
                style.Setters.Add(setter0);
                this.IsReadOnly = true;
            }
            this.ElementStyle = style;

            // Read-only cells are made non-focusable, so keyboard navigation and clicks do not
            // land on them.
            if (columnData.IsReadOnly)
            {
                Style CellStyle = new Style(typeof(DataGridCell));
                CellStyle.Setters.Add(new Setter(UIElement.FocusableProperty, false));
                this.CellStyle = CellStyle;
            }

        }
    }

    /// <summary>
    /// Class stores all the features that are to be implemented for an entry window.
    /// </summary>
    public class FMstFeaturesData
    {
        //Variable definitions

        public FMstDynamicData _headerData;
        /// <summary>
        /// Header feature sets, one entry per header group.
        /// </summary>
        public List<MstHFD> HfdList;
        /// <summary>
        /// Body feature sets, one entry per body tab or grid.
        /// </summary>
        public List<MstBFD> BfdList;
        public List<FMstColumnPropertiesData> HeaderColsList;
        public GarlaRex.Rules.EditTransDetails _editTransDetails;
        public CustomTabControl tabControl;

        //Constructors
        public FMstFeaturesData(int test)
        {
            // The integer argument is not read; every member starts as a new, empty object.
            _headerData = new FMstDynamicData(new Dictionary<string, FMstValuesData>());
            HfdList = new List<MstHFD>();
            BfdList = new List<MstBFD>();
            HeaderColsList = new List<FMstColumnPropertiesData>();
            _editTransDetails = new GarlaRex.Rules.EditTransDetails();
            tabControl = new CustomTabControl();
        }
    }

    /// <summary>
    /// Structure that stores the feature set of the header
    /// </summary>
    public struct MstHFD
    {
        //Variables Definition
        public string address;
        public string GBName;
        public double GridLength;
        public double MaxHeaderHeight;
        public string HorizontalScrollBarVisibility;
        public string VerticalScrollBarVisibility;
        public Boolean RequiredValidation;
        public int ColumnDefinitions;
        public int RowDefinitions;

        public bool IsDevExpDesign;
        public Orientation WPOrientation;

        //Constructor to set initial values to the property set
        public MstHFD(int isDevExpDesign)
        {
            address = string.Empty;
            GBName = string.Empty;
            GridLength = 0;
            MaxHeaderHeight = 0;
            // Scroll bar visibility is kept as text, with the horizontal bar disabled and the
            // vertical one automatic by default.
            HorizontalScrollBarVisibility = "Disabled";
            VerticalScrollBarVisibility = "Auto";
            RequiredValidation = true;
            ColumnDefinitions = 0;
            RowDefinitions = 0;

            // Only the value 1 turns on IsDevExpDesign; 0, 2 or any other value leaves it false.
            if (isDevExpDesign == 1)
                IsDevExpDesign = true;
            else
                IsDevExpDesign = false;
            WPOrientation = Orientation.Horizontal;
        }
    }

    /// <summary>
    /// Structure that stores the feature set of the body
    /// </summary>
    public struct MstBFD
    {
        //Variables Definition
        public string address;
        public string TabName;
        public List<FMstColumnPropertiesData> bodyColsList;
        public int RequiredFooter;
        public int DontRequiredDefaultRow;
        public CustomTabItem tabItem;
        public FMstEntryDataGrid dgBody;
        public FMstEntryFooterDataGrid dgFooter;
        public CustomMenuItem[] _menuItemsList;
        public string Key;
        public string Condition;
        public string ConditionValue;
        public Boolean CheckBody;
        public Boolean DevExpGrid;
        public object DevExpGC;
        public double MinDevExpGridHeight;
        public Boolean IsHeaderDesign;
        public bool EnableCopyPasteRows;
        //Constructor to set initial values to the property set
        public MstBFD(int isDevExpGrid)
        {
            address = string.Empty;
            TabName = string.Empty;
            // As a struct constructor, every field must be assigned, which is why each branch
            // below sets both dgBody and DevExpGC.
            bodyColsList = new List<FMstColumnPropertiesData>();
            RequiredFooter = 0;
            tabItem = new CustomTabItem();
            IsHeaderDesign = false;
            DevExpGrid = false;

            // For 1 with advanced grids allowed, a DevExpress grid control is created and dgBody
            // stays null; for 2 no grid is made and the body is flagged as header design; any
            // other value, including 1 when DisableAdvGrid is set, gets a standard
            // FMstEntryDataGrid.
            if (isDevExpGrid == 1 && !LoginUserSession.DisableAdvGrid)
            {
                dgBody=null;
                DevExpGC = new Helpers.FIDevExpHelper().GetDevExpGridControl();
                DevExpGrid = true;
            }
            else if (isDevExpGrid == 2)
            {
                dgBody = null;
                DevExpGC = null;
                IsHeaderDesign = true;
            }
            else
            {
                dgBody = new FMstEntryDataGrid();
                DevExpGrid = false;
                DevExpGC = null;   
            }
            // A footer grid is created in every case, even though RequiredFooter starts at 0.
            dgFooter = new FMstEntryFooterDataGrid();
            _menuItemsList = null;
            DontRequiredDefaultRow = 0;
            Key = string.Empty;
            Condition = string.Empty;
            ConditionValue = string.Empty;
            CheckBody = true;
            MinDevExpGridHeight = 0;

            EnableCopyPasteRows = false;
        }
    }

    /// <summary>
    /// Holds one field's current, edited and previous values together with its data type, lookup
    /// data and the UI element bound to it.
    /// </summary>
    public class FMstValuesData
    {
        public object TValue;
        public object TEditValue;
        public String DataType;
        public CommonMstData CommonMst;
        public object Element;
        public int MstTypeGroup;

        public string InboundColFunName;
        public string InboundColFunCode;
        public string[] InboundColFunParameters;

        public bool isRequired;
        public object OldTValue;
        public object IFControls;

        public string TabName;

        /// <summary>
        /// TValue, TEditValue, OldTValue, Element, IFControls, TabName, InboundColFunCode and
        /// InboundColFunParameters stay null here; only the type, lookup object and function name
        /// get empty defaults.
        /// </summary>
        public FMstValuesData()
        {
            //Initial values assigned
            DataType = string.Empty;
            CommonMst = new CommonMstData();
            MstTypeGroup = 0;
            InboundColFunName = string.Empty;
            isRequired = false;
        }
    }
}
