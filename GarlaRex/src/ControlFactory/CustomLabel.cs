/*
 * A TextBlock used as a field caption. It sizes itself from the session font and widens for 13-
 * and 14-point fonts. It carries type, position, group and configuration tags that it never reads
 * itself. It also offers Label-style Content and HorizontalContentAlignment members that map onto
 * Text and TextAlignment.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class CustomLabel : System.Windows.Controls.TextBlock
    {
        private int typeId;
        private int rNoPosition;
        /// <summary>
        /// Captions count as configurable unless set otherwise; the numeric tags start at 0 and
        /// GroupId starts empty.
        /// </summary>
        private bool isConfigable = true;
        private int configTypeId=0;        
        private int columnTypeId = 0;
        private string groupId = string.Empty;

        public CustomLabel()
        {
            Height = 25;
            Padding = new Thickness(0, 4, 0, 0);
            Width = 115;
            string fontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;
            // A session size above 0 wins, otherwise 12.
            if (TalleTor.Constants.LoginUserSession._appFontSize > 0)
            FontSize = TalleTor.Constants.LoginUserSession._appFontSize;
            else
            FontSize = 12;
            this.FontFamily = new System.Windows.Media.FontFamily(TalleTor.Constants.LoginUserSession._appFontType);

            if (fontStyle == "Bold") this.FontWeight = FontWeights.Bold;

            // Width follows the final FontSize: 12 keeps 115, 13 gives 120, 14 gives 125, and any
            // other size keeps 115.
            if (FontSize == 13)
            {
                Width = 120;
            }
            else if (FontSize == 14)
            {
                Width = 125;
            }
        }
         

        public bool IsConfigurable
        {
            get { return isConfigable; }
            set { isConfigable = value; }
        }
        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }

        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }

        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }
        public int ColumnTypeId
        {
            get { return columnTypeId; }
            set { columnTypeId = value; }
        }

        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        // The views set a label's caption as Content, as on a Label; it shows as the text.
        public object Content
        {
            get { return Text; }
            // Null becomes an empty string. Other values are stored via ToString, so the getter
            // returns that string, not the object that was set.
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        // As on a Label, some views align the caption with HorizontalContentAlignment.
        public HorizontalAlignment HorizontalContentAlignment
        {
            // Only Right and Center map across; Justify reads back as Left, and Stretch is stored
            // as Left.
            get { return TextAlignment == TextAlignment.Right ? HorizontalAlignment.Right : TextAlignment == TextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left; }
            set { TextAlignment = value == HorizontalAlignment.Right ? TextAlignment.Right : value == HorizontalAlignment.Center ? TextAlignment.Center : TextAlignment.Left; }
        }
    }
}
