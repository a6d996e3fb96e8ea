using System.Windows.Controls;

namespace ValdaVio.Helper
{
    /// <summary>
    /// The canvas that one printed page (or a printed image) is laid out on before it goes onto a
    /// FixedPage.
    /// </summary>
    public class PrintableCanvas : Canvas
    {
    }
}
