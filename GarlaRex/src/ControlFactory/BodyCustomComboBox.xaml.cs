/*
 * An editable combo box, 25 pixels high, that applies the ComboBoxStyle entry from a shared
 * resource library and then takes its font size, family and weight from the logged-in session.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.DataModel;
using System;
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace GarlaRex.ControlFactory
{
     public class BodyCustomComboBox : ComboBox
     {

         private TransColumnPropertiesData _colData;
         
         private string oldFilter = string.Empty;
         private string currentFilter = string.Empty;
         public BodyCustomComboBox()
         {
                 // A fresh dictionary is loaded from the pack URI for every instance; the height,
                 // padding and font values set below are local values, which WPF ranks above those
                 // coming from the style.
                 ResourceDictionary rd = new ResourceDictionary();
                 rd.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
                 this.Style = (Style)rd["ComboBoxStyle"];

                 this.Height = 25;
                 this.IsEditable = true;
                 this.FontSize = 12;
                 this.Padding = new Thickness(2, 4, 0, 0);
                 string fontStyle = LoginUserSession._appFontStyle;
                 this.FontSize = (double)LoginUserSession._appFontSize;
                 // When the session has no font type name, the family from the style or the
                 // default is kept.
                 if (LoginUserSession._appFontType != null)
                     this.FontFamily = new System.Windows.Media.FontFamily(LoginUserSession._appFontType);
                 if (fontStyle == "Bold")
                 {
                     this.FontWeight = FontWeights.Bold;
                 }
           }

        
    }
}
