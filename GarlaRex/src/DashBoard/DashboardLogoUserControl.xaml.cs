/*
 * Loads a logo image from the application base directory into the control, trying Logo.jpg first
 * and then Logo.png.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Imaging;

namespace GarlaRex.DashBoard
{
    /// <summary>
    /// Interaction logic for DashboardLogoUserControl.xaml
    /// </summary>
    public partial class DashboardLogoUserControl : UserControl
    {
        public DashboardLogoUserControl()
        {
            InitializeComponent();
            string logoFilePathWithjpg = AppDomain.CurrentDomain.BaseDirectory + "Logo.jpg";
            string logoFilePathWithpng = AppDomain.CurrentDomain.BaseDirectory + "Logo.png";

            // The jpg is preferred when both files exist. When neither exists, the image source is
            // left as the XAML set it.
            if (System.IO.File.Exists(logoFilePathWithjpg))
            {
                BitmapImage logo = new BitmapImage(new Uri(logoFilePathWithjpg));
                image.Source = logo;
            }
            else if (System.IO.File.Exists(logoFilePathWithpng))
            {
                BitmapImage logo = new BitmapImage(new Uri(logoFilePathWithpng));
                image.Source = logo;
            }
        }
    }
}
