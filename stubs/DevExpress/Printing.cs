// Stand-in for the DevExpress WPF printing library (DevExpress.Xpf.Printing, DevExpress.XtraPrinting),
// with the members that this program calls. Printing needs the suite's renderer and a printer, so
// the link keeps its settings and prints nothing.
using System.Drawing.Printing;
using System.Windows;

namespace DevExpress.Xpf.Printing
{
    public interface IPrintableControl
    {
    }

    public class PrintableControlLink
    {
        private readonly IPrintableControl control;

        public PrintableControlLink(IPrintableControl control) { this.control = control; }

        public PaperKind PaperKind { get; set; }
        public Margins Margins { get; set; }
        public bool Landscape { get; set; }
        public DataTemplate ReportHeaderTemplate { get; set; }
        public object ReportHeaderData { get; set; }

        public void CreateDocument() { }
        public void ShowPrintPreview(FrameworkElement owner) { }
        public void ShowPrintPreviewDialog(Window owner) { }
        public void PrintDirect() { }
    }
}

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public class XlsExportOptions
    {
        public TextExportMode TextExportMode { get; set; }
    }
}
