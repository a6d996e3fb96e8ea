/*
 * Holds layout settings for one header section. The constructor sets the defaults: scroll bar
 * visibility is kept as the strings "Disabled" and "Auto", validation is on, and there are no row
 * or column definitions.
 */
namespace GarlaRex.Rules
{
    public struct HFD
    {
        public string address;
        public string GBName;
        public double GridLength;
        public double MaxHeaderHeight;
        public string HorizontalScrollBarVisibility;
        public string VerticalScrollBarVisibility;
        public bool RequiredValidation;
        public int ColumnDefinitions;
        public int RowDefinitions;
        public bool IsDevExpDesign;

        public HFD(int isDevExpDesign)
        {
            address = string.Empty;
            GBName = string.Empty;
            GridLength = 0;
            MaxHeaderHeight = 0;
            HorizontalScrollBarVisibility = "Disabled";
            VerticalScrollBarVisibility = "Auto";
            RequiredValidation = true;
            ColumnDefinitions = 0;
            RowDefinitions = 0;
            // Only 1 turns on IsDevExpDesign; 0, 2 or any other value leaves it false.
            if (isDevExpDesign == 1)
                IsDevExpDesign = true;
            else
                IsDevExpDesign = false;
        }
    }
}
