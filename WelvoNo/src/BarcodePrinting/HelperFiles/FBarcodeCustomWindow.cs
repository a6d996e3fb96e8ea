/*
 * Declares an internal class whose only member is an empty constructor, so creating one sets up no
 * state.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalleTor.DataModel;
using System.Windows.Threading;

namespace WelvoNo.BarcodePrinting.HelperFiles
{
    class FBarcodeCustomWindow
    {
        public FBarcodeCustomWindow()
        {


        }

    }
}
