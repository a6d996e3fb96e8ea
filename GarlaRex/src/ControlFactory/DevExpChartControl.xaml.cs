/*
 * Shows report rows as bar, line or pie charts, where the user picks one X-axis column and any
 * number of Y-axis columns. At construction the column definitions come from the stored
 * configuration for the menu item, or from the passed XML when none is stored. Text and date
 * columns fill the X combo, and all other columns fill a check-box list of Y columns. Each chart
 * button reads the checked Y columns and builds one series or pie per column. Each series is fed
 * rows made by grouping the report data on the X column and summing every decimal property per
 * group.
 */
using DevExpress.Xpf.Charts;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ValdaVio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for DevExpChartControl.xaml
    /// </summary>
    public partial class DevExpChartControl : UserControl
    {
        private int _menuItemId;
        private LandevelMenuItemData _fmData;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// Report rows to chart, read through reflection by property name, so the names listed in
        /// the combos must match their properties.
        /// </summary>
        IEnumerable<Object> datalist;

        List<string> cmbxlist;
        List<string> cmbylist;

        /// <summary>
        /// Items bound to the Y-axis check-box combo. Their Selected flags decide which columns
        /// each chart button draws.
        /// </summary>
        List<ReportSelectionCommonMstData> ComboCheckBoxAccountList;
        List<ReportSelectionCommonMstData> selAccountList;

        /// <summary>
        /// Sample object whose runtime type is used to create the aggregated rows. It is replaced
        /// by each new aggregated row, which has the same type.
        /// </summary>
        Object newdata;

        public DevExpChartControl(LandevelMenuItemData fmData, XElement xdata, IEnumerable<Object> list, Object data)
        {
            // The lists must exist before GraphConfiguration runs, because AddComboList appends to
            // them. The helper and _fmData must also be set first, because the configuration
            // lookup uses both.
            InitializeComponent();
            cmbxlist = new List<string>();
            cmbylist = new List<string>();

            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();

            datalist = list;
            newdata = data;
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            GraphConfiguration(xdata);
        }

        /// <summary>
        /// Each column element needs DataType, Binding and IsHidden attributes, and columns with
        /// IsHidden "1" are skipped. Text and Date columns become X-axis choices and every other
        /// data type becomes a Y-axis choice.
        /// </summary>
        internal void AddComboList(List<XElement> xdata)
        {
            foreach (XElement d in xdata)
            {
                if (d.Attribute("DataType").Value == "Text" || d.Attribute("DataType").Value == "Date")
                {
                    if (d.Attribute("Binding").Value != null && d.Attribute("IsHidden").Value != "1")
                    {
                        cmbxlist.Add(d.Attribute("Binding").Value);
                        cmbx.ItemsSource = cmbxlist;
                    }
                }
                else
                {
                    if (d.Attribute("Binding").Value != null && d.Attribute("IsHidden").Value != "1")
                    {
                        cmbylist.Add(d.Attribute("Binding").Value);
                        // The Y items are rebuilt from the whole of cmbylist after each addition,
                        // so the bound list always matches the Y names added so far.
                        ComboCheckBoxAccountList = GetComboCheckBoxAccountList();
                        cmby.ItemsSource = ComboCheckBoxAccountList;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps each Y column name with an index id in list order. For example, ["Amount","Qty"]
        /// gives (0,"Amount") and (1,"Qty"). Selected starts at whatever the constructor of
        /// ReportSelectionCommonMstData sets.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            List<ReportSelectionCommonMstData> comboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
            int i = 0;
            foreach (string cb in cmbylist)
            {
                ReportSelectionCommonMstData rm = new ReportSelectionCommonMstData(i, cb);
                comboCheckBoxAccountList.Add(rm);
                i++;
            }
            return comboCheckBoxAccountList;
        }


        private void GraphConfiguration(XElement Xel)
        {
            // A stored configuration for the menu item takes precedence. The XML passed to the
            // constructor is used only when that lookup returns null or an element with no
            // children.
            XElement xel = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xel!=null && xel.HasElements)
            {
                foreach (XElement xe in xel.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, and its column
                        // elements fill the combos.
                        XElement sc = xel.Element("StandardColumns");
                        if (sc != null && sc.HasElements)
                        {
                            AddComboList(sc.Elements().ToList());
                        }
                    }
                }
            }
            else
            {
                foreach (XElement xe in Xel.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement sc = Xel.Element("StandardColumns");
                        if (sc != null && sc.HasElements)
                        {
                            AddComboList(sc.Elements().ToList());
                        }
                    }
                }
            }
        } 

        private void btnbar_Click(object sender, RoutedEventArgs e)
        {
            AddBarChartControl();
        }

        /// <summary>
        /// Each checked Y column becomes one side-by-side bar series over the chosen X column.
        /// Other chart views are hidden first. The message appears only when no Y column is
        /// checked. If no X column is chosen, no series is added and the chart stays empty.
        /// </summary>
        public void AddBarChartControl()
        {
            LineChart.Visibility = Visibility.Collapsed;
            PieChartGrid.Visibility = Visibility.Collapsed;
            selAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
            if (selAccountList != null && selAccountList.Count > 0)
            {
                BarChart.Visibility = Visibility.Visible;
                // Series from an earlier click are removed so that repeated clicks do not stack
                // duplicate series.
                BarChartXYDiagram2D.Series.Clear();
                foreach (ReportSelectionCommonMstData rsc in selAccountList)
                {
                    BarSideBySideSeries2D cs = new BarSideBySideSeries2D();
                    List<Object> finalList = new List<object>();
                    if (!String.IsNullOrEmpty(rsc.Name))
                    {
                        if (cmbx.SelectedItem != null && rsc.Name != null)
                        {
                            cs.ArgumentDataMember = cmbx.SelectedItem.ToString();
                            cs.ValueDataMember = rsc.Name;
                            SeriesLabel seriesLabel = new SeriesLabel();
                            // {S} and {V} put the series name and the point value in each bar
                            // label.
                            seriesLabel.TextPattern = "{S} : {V}";
                            cs.Label = seriesLabel;
                            cs.LabelsVisibility = true;
                            cs.DisplayName = rsc.Name;
                            if (selAccountList.Count == 1)
                            {
                                // With a single series every bar gets its own color. With several
                                // series, color separates the series instead.
                                cs.ColorEach = true;
                            }
                            BarChartXYDiagram2D.Series.Add(cs);
                            var grpvalue = cmbx.SelectedItem.ToString();
                            // The grouped rows are rebuilt for every series, so each series sums
                            // the same groups again. Its ValueDataMember then picks that column's
                            // totals.
                            AddDatatoFinalList(grpvalue, finalList);
                        }
                    }
                    cs.DataSource = finalList;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select both X-Axis and Y-Axis");
            }
        }

        /// <summary>
        /// Fills finalList with one aggregated row per distinct X value. For example, rows (Month
        /// "Jan", Amount 10), ("Jan", 5) and ("Feb", 7) grouped on Month give ("Jan", 15) and
        /// ("Feb", 7).
        /// </summary>
        private void AddDatatoFinalList(string value, List<object> finalList)
        {
            // Group keys are the distinct ToString() values of the chosen X column, in first-seen
            // order, so the chart categories follow the order of the report data. A row whose X
            // value is null falls under an empty key.
            var groups = datalist.Select(x => Convert.ToString(x.GetType().GetProperty(value).GetValue(x, null))).Distinct().ToList();

            if (groups != null)
            {
                foreach (var group in groups)
                {
                    // Collects the rows of the current group, using the same string conversion as
                    // the keys, so every key matches at least one row.
                    var validList = datalist.Where(x => Convert.ToString(x.GetType().GetProperty(value).GetValue(x, null)).Equals(group)).ToList();

                    if (validList != null && validList.Count > 0)
                    {
                        // The aggregated row uses the runtime type of newdata, found by its full
                        // name. If the type is not found, newdata is null and the call that
                        // follows cannot create an instance.
                        var datatype = GetTypeOfObject(newdata);
                        newdata = DataReaderMapToList<Object>(value, group, datatype, validList);
                        finalList.Add(newdata);
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty instance of dataType and sets its X property to the group key string,
        /// so that property must accept a string. It sets every Decimal property to the sum of that
        /// property over the group's rows. Properties of any other type keep their default values.
        /// </summary>
        static T DataReaderMapToList<T>(string value, string str, Type dataType, List<object> validList)
        {
            T obj;
            obj = default(T);
            obj = (T)Activator.CreateInstance(dataType);
            var properties = obj.GetType().GetProperties();

            foreach (PropertyInfo prop in properties)
            {
                if (prop.Name.ToString().Equals(value))
                {
                    obj.GetType().GetProperty(value).SetValue(obj, str, null);
                }
                else
                {
                    if (prop.PropertyType.Name.ToString().Equals("Decimal"))
                    {
                        // Convert.ToDecimal turns a null value into 0, so rows with no value add
                        // nothing to the sum.
                        obj.GetType().GetProperty(prop.Name).SetValue(obj, validList.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(prop.Name).GetValue(x, null))), null);
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Finds the type with the same namespace and name by scanning the loaded assemblies in
        /// order. It returns the first match, or null when no assembly defines it.
        /// </summary>
        private Type GetTypeOfObject(Object data)
        {
            string newadata = data.GetType().Name;
            string newns = data.GetType().Namespace;
            string result = newns + "." + newadata;
            int j = 0;

            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                j++;
                Type t = a.GetType(result);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        private void btnline_Click(object sender, RoutedEventArgs e)
        {
            AddLineChartControl();
        }

        /// <summary>
        /// Works like the bar chart but draws line series with markers and a legend entry for each
        /// series. Series from earlier clicks are cleared first.
        /// </summary>
        private void AddLineChartControl()
        {
            PieChartGrid.Visibility = Visibility.Collapsed;
            BarChart.Visibility = Visibility.Collapsed;
            selAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
            if (selAccountList != null && selAccountList.Count > 0)
            {
                LineChart.Visibility = Visibility.Visible;
                LineChartXYDiagram2D.Series.Clear();
                foreach (ReportSelectionCommonMstData rsc in selAccountList)
                {
                    LineSeries2D lsc = new LineSeries2D();
                    List<Object> finalList = new List<object>();
                    if (!String.IsNullOrEmpty(rsc.Name))
                    {
                        if (cmbx.SelectedItem != null && rsc.Name != null)
                        {
                            lsc.ArgumentDataMember = cmbx.SelectedItem.ToString();
                            lsc.ValueDataMember = rsc.Name;
                            SeriesLabel seriesLabel = new SeriesLabel();
                            seriesLabel.TextPattern = "{S} : {V}";
                            lsc.Label = seriesLabel;
                            lsc.LabelsVisibility = true;
                            if (selAccountList.Count == 1)
                            {
                                // One series gets a color per point, and several series are told
                                // apart by color.
                                lsc.ColorEach = true;
                            }
                            lsc.ShowInLegend = true;
                            lsc.MarkerVisible = true;
                            lsc.DisplayName = rsc.Name;
                            LineChartXYDiagram2D.Series.Add(lsc);
                            var grpvalue = cmbx.SelectedItem.ToString();
                            AddDatatoFinalList(grpvalue, finalList);
                        }
                    }
                    lsc.DataSource = finalList;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select both X-Axis and Y-Axis");
            }
        }

        private void btnpie_Click(object sender, RoutedEventArgs e)
        {
            AddPieChartControl();
        }

        /// <summary>
        /// Unlike the bar and line views, each checked Y column gets its own pie chart, added side
        /// by side to the panel sp. The pie view is made visible before the selection check, so an
        /// empty selection shows the message over an empty pie area.
        /// </summary>
        private void AddPieChartControl()
        {
            PieChartGrid.Visibility = Visibility.Visible;
            LineChart.Visibility = Visibility.Collapsed;
            BarChart.Visibility = Visibility.Collapsed;
            selAccountList = ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
            if (selAccountList != null && selAccountList.Count > 0)
            {
                // Charts from the previous click are removed so the panel holds only the current
                // selection.
                if (sp.Children.Count > 0) sp.Children.Clear();
                foreach (ReportSelectionCommonMstData rsc in selAccountList)
                {
                    DevExpChart chart = new DevExpChart();                 
                    chart.Margin = new Thickness(0, 0, 10, 0);
                    chart.Background = System.Windows.Media.Brushes.Azure;
                    chart.Height = 410;
                    chart.Width = 550;

                    SimpleDiagram2D diagram = new SimpleDiagram2D();

                    PieSeries2D series1 = new PieSeries2D();
                   
                    SeriesLabel seriesLabel = new SeriesLabel();
                    // {A} and {V} label each slice with its X value and its summed value.
                    seriesLabel.TextPattern = "{A} : {V}";
                    series1.Label = seriesLabel;

                    List<Object> finalList = new List<object>();
                    if (!String.IsNullOrEmpty(rsc.Name))
                    {
                        if (cmbx.SelectedItem != null && rsc.Name != null)
                        {

                            // A hole radius of 0 draws a full pie rather than a ring.
                            series1.HoleRadiusPercent = 0;
                            Title title = new Title();
                            title.Content = rsc.Name;
                            title.FontSize = 18;
                            series1.Titles.Add(title);
                            series1.ArgumentDataMember = cmbx.SelectedItem.ToString();
                            series1.ValueDataMember = rsc.Name;
                            series1.LabelsVisibility = true;
                            series1.DisplayName = cmbx.SelectedItem.ToString();
                            var grpvalue = cmbx.SelectedItem.ToString();
                            AddDatatoFinalList(grpvalue, finalList);
                        }
                    }
                    // The data source is set even when no X column is chosen. The pie then gets an
                    // empty list and draws no slices.
                    series1.DataSource = finalList;
                    diagram.Series.Add(series1);
                    chart.Diagram = diagram;
                    chart.Diagram.Margin = new Thickness(-15);
                    sp.Children.Add(chart);
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select both X-Axis and Y-Axis");
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only one view is visible at a time, and line, bar and pie are checked in that
                // order.
                if (LineChart.Visibility == Visibility.Visible)
                {
                    LineChart.Print(PrintSizeMode.Stretch);
                }
                else if (BarChart.Visibility == Visibility.Visible)
                {
                    BarChart.Print(PrintSizeMode.Stretch);
                }
                else if (PieChartGrid.Visibility == Visibility.Visible)
                {
                    if (sp.Children != null && sp.Children.Count > 0)
                    {
                        // Each pie chart is printed as its own job, scaled proportionally rather
                        // than stretched.
                        foreach (object children in sp.Children)
                        {
                            if (children is DevExpChart)
                            {
                                DevExpChart childrenchart = children as DevExpChart;
                                if (childrenchart != null) childrenchart.Print(PrintSizeMode.ProportionalZoom);
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }
}
