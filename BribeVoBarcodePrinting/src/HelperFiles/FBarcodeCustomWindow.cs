/*
 * Declares an internal class that has no fields, properties or methods.
 */
using System.Windows;

namespace BribeVo.BarcodePrinting.HelperFiles
{
    internal class FBarcodeCustomWindow
    {
    }
}
