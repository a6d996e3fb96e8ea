/*
 * A styled pop-up window that shows a message, with the message type's enum name as its header.
 * Every constructor loads MyStyles.xaml, styles the border and buttons, fills in the text and
 * closes the window on Escape. The two-button constructors show the second button btnclose, wire
 * it to close the window and wire btnOk to set OKClicked. The okTitle/closeTitle constructor also
 * relabels both buttons. OKClicked is the only result exposed.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Forms;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Windows.Resources;
using System.Windows.Interop;
using System.Windows.Threading;
using GarlaRex.Helpers;
using TalleTor;

namespace GarlaRex.ControlFactory
{
    public partial class CustomMessageBox : Window
    {
        private ResourceDictionary MyStyle;
        public bool OKClicked = false;
        public CustomMessageBox(LandevelEnums.MessageType msgType, string content)
        {
            InitializeComponent();
             MyStyle = new ResourceDictionary();
            System.Windows.Controls.Panel MainCanvas = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            lblMessage.Text = content;
            // The header shows the enum member's name, not a localized title.
            lblHeader.Text = msgType.ToString();
            this.KeyDown += new System.Windows.Input.KeyEventHandler(CustomMessageBox_KeyDown);
            // Focuses the OK button once the window has loaded.
            this.Loaded += new RoutedEventHandler(CustomMessageBox_Loaded);
        }

        public CustomMessageBox(LandevelEnums.MessageType msgType, string content, bool OKnCancel)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            System.Windows.Controls.Panel MainCanvas = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnclose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            btnclose.Visibility = Visibility.Visible;
            // The two buttons end up 15 units apart: 10 to the right of OK plus 5 to the left of
            // close.
            btnOk.Margin = new Thickness(0, 0, 10, 0);
            btnclose.Margin = new Thickness(5, 0, 0, 0);
            lblMessage.Text = content;
            lblHeader.Text = msgType.ToString();
            btnclose.Click += new RoutedEventHandler(btnclose_Click);
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(CustomMessageBox_KeyDown);
            this.Loaded += new RoutedEventHandler(CustomMessageBox_Loaded);
        }

        public CustomMessageBox(LandevelEnums.MessageType msgType, string content, string okTitle, string closeTitle)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            System.Windows.Controls.Panel MainCanvas = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnclose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            btnclose.Visibility = Visibility.Visible;
            btnOk.Margin = new Thickness(0, 0, 10, 0);
            // These titles replace the button contents set in markup.
            btnOk.Content = okTitle;
            btnclose.Margin = new Thickness(5, 0, 0, 0);
            btnclose.Content = closeTitle;
            lblMessage.Text = content;
            lblHeader.Text = msgType.ToString();
            btnclose.Click += new RoutedEventHandler(btnclose_Click);
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(CustomMessageBox_KeyDown);
            this.Loaded += new RoutedEventHandler(CustomMessageBox_Loaded);
        }

        /// <summary>
        /// Unlike the others, this constructor does not register the Loaded handler, so OK is not
        /// focused automatically.
        /// </summary>
        public CustomMessageBox(LandevelEnums.MessageType msgType, string content,int value)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            System.Windows.Controls.Panel MainCanvas = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            lblMessage.Text = content;
            lblHeader.Text = msgType.ToString();
            this.KeyDown += new System.Windows.Input.KeyEventHandler(CustomMessageBox_KeyDown);
        }

        /// <summary>
        /// Only records the choice; the window stays open.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
           
                OKClicked = true;
            
        }
       
        private void btnclose_Click(object sender, RoutedEventArgs e)
        {
                this.Close();
        }
        private void CustomMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            btnOk.Focus();
        }
       

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// DragMove needs the left button to be down, which this mouse-down handler guarantees, so
        /// the header acts as the drag handle.
        /// </summary>
        private void lblHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CustomMessageBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes without touching OKClicked, so it keeps whatever value it had, false
            // unless OK was clicked.
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
