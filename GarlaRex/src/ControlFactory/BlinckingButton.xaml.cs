/*
 * A user control whose color animation, declared in its markup, runs from the first given color to
 * the second; TimeSpan.Parse reads "0:0:03" as hours, minutes and seconds, so each run lasts three
 * seconds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System;

namespace GarlaRex.ControlFactory
{
    public partial class BlinckingButton : UserControl
    {
        public BlinckingButton(Color c1, Color c2)
        {
            InitializeComponent();
            colorAnimation.From = c1;
            colorAnimation.To = c2;
            TimeSpan span = TimeSpan.Parse("0:0:03");
            colorAnimation.Duration = span;

        }

        private void blinckingBtn_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
