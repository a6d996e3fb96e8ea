/*
 * An editable combo box that takes its font size, family and weight from the logged-in session.
 * When it loses focus with typed text that matches no list item, it clears that text. It also
 * carries an integer type id set through TypeId.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System.Windows.Media;
using System;

namespace GarlaRex.ControlFactory
{
   public class AccountComboBox : ComboBox
   {
       public static Boolean accoountWindowOpened = false;
       public static int typeIdOfComboBox = 0;
        
       private int typeId=0;
       public static AccountComboBox selfComboBox = new AccountComboBox();
       public AccountComboBox()
       {
           this.IsEditable = true;
           this.FontSize = 12;
           this.Padding = new Thickness(2,4,0,0);
           string fontStyle = LoginUserSession._appFontStyle;
           this.FontSize = (double)LoginUserSession._appFontSize;
           this.FontFamily =new System.Windows.Media.FontFamily(LoginUserSession._appFontType);
           if (fontStyle == "Bold")
           {
               this.FontWeight = FontWeights.Bold;
           }
           this.LostFocus += new RoutedEventHandler(AccountComboBox_LostFocus);
       }

       void AccountComboBox_LostFocus(object sender, RoutedEventArgs e)
       {
           // SelectedIndex is -1 when the typed text selected no item, so free text is wiped
           // rather than left in the box.
           if (this.SelectedIndex < 0)
           {
               this.Text = string.Empty;
           }
       }
       public int TypeId
       {
           get { return typeId; }
           set { typeId = value; }
       }
    }
}
