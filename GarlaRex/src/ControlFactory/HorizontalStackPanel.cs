using System.Windows.Controls;
using System.Windows;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Horizontal row whose indent depends on screen size and font size.
    /// </summary>
    public class HorizontalStackPanel : StackPanel
    {
        public HorizontalStackPanel()
        {
            Orientation = Orientation.Horizontal;

            #region margin set based on app font settings

            int fontsize = LoginUserSession._appFontSize;
            string ScreenSize = LoginUserSession._appScreenSize;
            // Larger fonts get a smaller left indent. Example: Medium with size 14 gives 35, with
            // size 12 gives 45.
            if (ScreenSize == "Small")
            {
                if (fontsize == 13)
                {
                    Margin = new Thickness(35, 5, 5, 5);
                }
                else if (fontsize == 14)
                {
                    Margin = new Thickness(30, 5, 5, 5);
                }
                else
                {
                    Margin = new Thickness(40, 5, 5, 5);
                }
            }

            else if (ScreenSize == "Large")
            {
                // Large screens also get a right margin of 10 instead of 5.
                if (fontsize == 13)
                {
                    Margin = new Thickness(55, 5, 10, 5);
                }
                else if (fontsize == 14)
                {
                    Margin = new Thickness(50, 5, 10, 5);
                }
                else
                {
                    Margin = new Thickness(60, 5, 10, 5);
                }
            }

            else if (ScreenSize == "Medium")
            {
                if (fontsize == 13)
                {
                    Margin = new Thickness(40, 5, 5, 5);
                }
                else if (fontsize == 14)
                {
                    Margin = new Thickness(35, 5, 5, 5);
                }
                else
                {
                    Margin = new Thickness(45, 5, 5, 5);
                }
            }
            else
            {
                Margin = new Thickness(45, 5, 5, 5);
            }
            #endregion
        }

        /// <summary>The width of the row's label (its first element); 0 leaves it as it is.</summary>
        public double LabelWidth { get; set; }

        /// <summary>The width of the row's other elements; 0 leaves them as they are.</summary>
        public double ItemWidth { get; set; }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            FrameworkElement element = visualAdded as FrameworkElement;
            double width = Children.IndexOf(element) == 0 ? LabelWidth : ItemWidth;
            if (element != null && width > 0)
                element.Width = width;
        }

        /// <summary>
        /// The row's place in the tab order.
        /// </summary>
        public int TabIndex
        {
            get { return System.Windows.Input.KeyboardNavigation.GetTabIndex(this); }
            set { System.Windows.Input.KeyboardNavigation.SetTabIndex(this, value); }
        }
    }
}
