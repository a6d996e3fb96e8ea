/*
 * A text run showing a single red, ultra-bold asterisk, set up entirely in the constructor.
 */
using System.Windows.Documents;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomRun : Run
    {
        public CustomRun()
        {
            this.Text = "*";
            this.Foreground = new SolidColorBrush(Colors.Red);
            this.FontWeight = System.Windows.FontWeights.UltraBold;
        }
    }
}
