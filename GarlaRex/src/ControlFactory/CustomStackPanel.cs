/*
 * A horizontal stack panel whose margin is chosen from the session's screen size and font size
 * when it is created.
 */
using TalleTor.Constants;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomStackPanel : StackPanel
    {
        public CustomStackPanel()
        {
            this.Orientation = Orientation.Horizontal;

            int fontSize = LoginUserSession._appFontSize;
            string screenSize = LoginUserSession._appScreenSize;

            // The left margin shrinks by 5 as the font grows. For size 13 it is 35 on Small, 40 on
            // Medium and 55 on Large. Size 14 takes 5 less and any other size 5 more. Right is 10
            // on Large and 5 otherwise, and top and bottom are 2. Example: Medium at 14 gives (35,
            // 2, 5, 2); an unknown screen size gives (45, 2, 5, 2) whatever the font.
            if(screenSize == "Small")
            {
                if(fontSize == 13)
                {
                    this.Margin = new System.Windows.Thickness(35, 2, 5, 2);
                }
                else if(fontSize == 14)
                {
                    this.Margin = new System.Windows.Thickness(30, 2, 5, 2);
                }
                else
                {
                    this.Margin = new System.Windows.Thickness(40, 2, 5, 2);
                }
            }
            else if (screenSize == "Large")
            {
                if (fontSize == 13)
                {
                    this.Margin = new System.Windows.Thickness(55, 2, 10, 2);
                }
                else if (fontSize == 14)
                {
                    this.Margin = new System.Windows.Thickness(50, 2, 10, 2);
                }
                else
                {
                    this.Margin = new System.Windows.Thickness(60, 2, 10, 2);
                }
            }
            else if (screenSize == "Medium")
            {
                if (fontSize == 13)
                {
                    this.Margin = new System.Windows.Thickness(40, 2, 5, 2);
                }
                else if (fontSize == 14)
                {
                    this.Margin = new System.Windows.Thickness(35, 2, 5, 2);
                }
                else
                {
                    this.Margin = new System.Windows.Thickness(45, 2, 5, 2);
                }
            }
            else
            {
                this.Margin = new System.Windows.Thickness(45, 2, 5, 2);
            }
        }
    }
}
