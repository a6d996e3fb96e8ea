// Stand-in for the DevExpress WPF charts (DevExpress.Xpf.Charts), with the members that this program
// calls. Drawing and printing the chart are not done here.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public class ChartControl : Control
    {
        public Diagram Diagram { get; set; }

        /// <summary>Printing is not done by this stand-in.</summary>
        public void Print(PrintSizeMode sizeMode) { }
    }

    public abstract class Diagram : Control
    {
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
    }

    public class XYDiagram2D : Diagram
    {
    }

    public class SimpleDiagram2D : Diagram
    {
    }

    public abstract class Series : Control
    {
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
        public object DataSource { get; set; }
        public string DisplayName { get; set; }
        public SeriesLabel Label { get; set; }
        public bool LabelsVisibility { get; set; }
        public bool ColorEach { get; set; }
        public bool ShowInLegend { get; set; }
        public ObservableCollection<Title> Titles { get; } = new ObservableCollection<Title>();
    }

    public class BarSideBySideSeries2D : Series
    {
    }

    public class LineSeries2D : Series
    {
        public bool? MarkerVisible { get; set; }
    }

    public class PieSeries2D : Series
    {
        public double HoleRadiusPercent { get; set; }
    }

    public class Title : ContentControl
    {
    }

    public class SeriesLabel : Control
    {
        public string TextPattern { get; set; }
    }

    public enum PrintSizeMode { None, Stretch, ProportionalZoom }
}
