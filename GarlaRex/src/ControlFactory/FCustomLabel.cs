/*
 * Fixed-size caption label for a data column, built from either transaction or master column
 * metadata. Both metadata constructors apply the same rules: the caption, with the column name as
 * fallback; the session font; a width tied to font size; and the column's tooltip when it has one.
 * The parameterless constructor keeps the TextBlock defaults.
 */
using System.Windows.Controls;
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Media;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class FCustomLabel : TextBlock
    {

        public FCustomLabel()
        {
           
        }

        public FCustomLabel(TransColumnPropertiesData colData)
        {
            // Only an exactly empty caption falls back to the column name.
            this.Text = colData.Caption == string.Empty ? colData.ColumnName : colData.Caption;
            this.Height = 25;
            this.Margin = new Thickness(5, 1, 1, 1);
            this.Padding = new Thickness(0, 4, 0, 0);
            this.Width = 80;
            string fontStyle = LoginUserSession._appFontStyle;
            // A session size of zero or less falls back to 12.
            if (LoginUserSession._appFontSize > 0)
            {
                this.FontSize = LoginUserSession._appFontSize;
            }
            else
            {
                this.FontSize = 12;
            }
            this.FontFamily = new FontFamily(LoginUserSession._appFontType);

            if (fontStyle == "Bold") this.FontWeight = FontWeights.Bold;

            // Width grows with font size: 80 by default, 120 at size 13 and 125 at 14. Any other
            // size, such as 16, keeps 80.
            if(this.FontSize==13)
            
            {
                this.Width = 120;
            }
          else  if (this.FontSize == 14)
            {
                this.Width = 125;
            }

            if (!string.IsNullOrEmpty(colData.ToolTip))
            {
                this.ToolTip = colData.ToolTip;
            }
        }

        /// <summary>
        /// Same rules as the TransColumnPropertiesData constructor, applied to master column
        /// metadata.
        /// </summary>
        public FCustomLabel(FMstColumnPropertiesData colData)
        {
            this.Text = colData.Caption == string.Empty ? colData.ColumnName : colData.Caption;
            this.Height = 25;
            this.Margin = new Thickness(5, 1, 1, 1);
            this.Padding = new Thickness(0, 4, 0, 0);
            this.Width = 80;
            string fontStyle = LoginUserSession._appFontStyle;
            if (LoginUserSession._appFontSize > 0)
            {
                this.FontSize = LoginUserSession._appFontSize;
            }
            else
            {
                this.FontSize = 12;
            }
            this.FontFamily = new FontFamily(LoginUserSession._appFontType);

            if (fontStyle == "Bold") this.FontWeight = FontWeights.Bold;

            if (this.FontSize == 13)

            {
                this.Width = 120;
            }
            else if (this.FontSize == 14)
            {
                this.Width = 125;
            }

            if (!string.IsNullOrEmpty(colData.ToolTip))
            {
                this.ToolTip = colData.ToolTip;
            }
        }

    }

   
}
