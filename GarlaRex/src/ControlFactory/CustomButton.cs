/*
 * A button that takes a shared style from the resource library and the session's font family, with
 * a 25-unit height, a 12-point font and a 5-unit left margin. Views attach a party master record
 * through ButtonMstType, can double the left margin through Double_Left, and can swap the whole
 * style through the ButtonThemeStyleKey dependency property.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomButton : Button
    {
        /// <summary>
        /// Each button gets its own dictionary and loads the style file into it when constructed.
        /// </summary>
        System.Windows.ResourceDictionary MyStyle = new System.Windows.ResourceDictionary();
        private PartyMstData buttonMstType = new PartyMstData();

        public CustomButton()
        {
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/ButtonStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["ButtonStyle"];

            this.Height = 25;

            string _FontType = LoginUserSession._appFontType;
            string _FontStyle = LoginUserSession._appFontStyle;
            int _FontSize = LoginUserSession._appFontSize;

            // A null or empty session font type keeps the inherited font family.
            if (!string.IsNullOrEmpty(_FontType))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(_FontType);
            }
            this.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            // Fixed at 12, not the session font size.
            this.FontSize = 12;

            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_FontStyle == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_FontStyle == "Regular")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else
            {
                this.FontWeight = FontWeights.UltraBold;
            }
        }

        public PartyMstData ButtonMstType
        {
            get { return buttonMstType; }
            set { buttonMstType = value; }
        }

        /// <summary>The button's tooltip text, as views set it.</summary>
        public string MainToolTip
        {
            get { return ToolTip as string; }
            set { ToolTip = value; }
        }

        /// <summary>True doubles the button's left margin.</summary>
        public bool Double_Left
        {
            // True only when the left margin is exactly 10; setting false puts it back to 5,
            // keeping the other three sides.
            get { return Margin.Left == 10; }
            set { Margin = new Thickness(value ? 10 : 5, Margin.Top, Margin.Right, Margin.Bottom); }
        }

        /// <summary>
        /// The theme style a view gives the button (a resource); it replaces the button's style.
        /// </summary>
        public static readonly DependencyProperty ButtonThemeStyleKeyProperty = DependencyProperty.Register("ButtonThemeStyleKey", typeof(Style), typeof(CustomButton),
            new PropertyMetadata(null, (d, e) => { if (e.NewValue != null) ((CustomButton)d).Style = (Style)e.NewValue; }));
        /// <summary>
        /// A null style leaves the current Style in place; only a non-null value replaces it,
        /// including the one the constructor loaded.
        /// </summary>
        public Style ButtonThemeStyleKey
        {
            get { return (Style)GetValue(ButtonThemeStyleKeyProperty); }
            set { SetValue(ButtonThemeStyleKeyProperty, value); }
        }
    }
}
