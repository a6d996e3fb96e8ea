using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Imaging;

namespace GarlaRex.DashBoard
{
    /// <summary>
    /// Interaction logic for DashBoardLandevelLogo.xaml
    /// </summary>
    public partial class DashBoardLandevelLogo : UserControl
    {
        public DashBoardLandevelLogo()
        {
            InitializeComponent();

            // The image comes from the Resources folder of the RalbeFen assembly, not from a
            // file next to the executable.
            BitmapImage logo = new BitmapImage(new Uri("pack://application:,,,/RalbeFen;component/Resources/LandevelLogo.png", UriKind.RelativeOrAbsolute));
            if (logo != null)
            {
                image.Source = logo;
            }

        }
    }
}
