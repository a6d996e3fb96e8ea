/*
 * Draws a faint light-gray grid into layoutroot when the control loads, inside a scroll viewer
 * styled from a shared resource dictionary. The lines are added to layoutroot each time the Loaded
 * handler runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IxneTor
{
    /// <summary>
    /// Interaction logic for GridLinePanel.xaml
    /// </summary>
    public partial class GridLinePanel : UserControl
    {
        ResourceDictionary MyStyle = new ResourceDictionary();
        public GridLinePanel()
        {
            InitializeComponent();
            this.Loaded += GridLinePanel_Loaded;

            // The style comes from a pack URI into the LandevelResourcesLib assembly, which must
            // be loadable when the control is built.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            svGridLinePanel.Style = (Style)MyStyle["ScrollViewerStyle"];
        }

        void GridLinePanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The body adds 10 and the loop adds 1, so horizontal lines fall every 11 units. Each
            // runs from x 0 to the control width plus 500. Example: a layoutroot ActualWidth of
            // 300 gives i below 800 and 73 lines at y 0 to 792.
            for(int i=0; i< layoutroot.ActualWidth + 500; i++)
            {
                Line mypath = new Line();
                mypath.X1 = System.Convert.ToDouble(this.ActualWidth + 500);
                mypath.Y1 = i;
                mypath.Y2 = i;
                mypath.Stroke = new SolidColorBrush(Colors.LightGray);
                mypath.Opacity = 0.4;
                mypath.StrokeThickness = 1;
                i = i + 10;
                layoutroot.Children.Add(mypath);
            }

            // Vertical lines follow the same 11-unit step, each running from y 0 to the control
            // height plus 500.
            for (int i= 0; i<layoutroot.ActualHeight+500; i++)
            {
                Line mypath = new Line();
                mypath.X1 = i;
                mypath.X2 = i;
                mypath.Y1 = this.ActualHeight + 500;
                mypath.Stroke = new SolidColorBrush(Colors.LightGray);
                mypath.StrokeThickness = 1;
                mypath.Opacity = 0.4;
                i = i + 10;
                layoutroot.Children.Add(mypath);

            }
        }
    }
}
