/*
 * Shows a popup whose header is the name of a MessageType and whose body is the message text,
 * styled from a shared resource dictionary loaded by pack URI. Each constructor loads those
 * styles, applies them to the border and buttons, fills both texts and hooks Loaded so OK gets
 * focus. The two- and four-argument forms also make btnclose visible and wire its click and OK's
 * click in code. OKClicked is the only result exposed: btnOk_Click sets it, and the close handlers
 * just close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BrivaVio
{
    public partial class DataLibCustomMessageBox : Window
    {

        /// <summary>
        /// Filled by each constructor from the style file; only the border brush key and the button
        /// style key are read from it.
        /// </summary>
        ResourceDictionary MyStyle;
        /// <summary>
        /// Stays false unless btnOk is clicked; callers read it to tell an OK apart from a close.
        /// </summary>
        public bool OKClicked = false;
        public DataLibCustomMessageBox(MessageType msgType, string content)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            lblMessage.Text = content;
            lblHeader.Text = msgType.ToString();
            this.Loaded += new RoutedEventHandler(CustomMessageBox_Loaded);
        }

        /// <summary>
        /// Adds a visible btnclose beside OK for two-choice prompts. Margins of 10 on OK's right
        /// and 5 on btnclose's left leave 15 units between the buttons.
        /// </summary>
        public DataLibCustomMessageBox(MessageType msgType, string content, bool OKnCancel)
        {
          
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnclose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            btnclose.Visibility = System.Windows.Visibility.Visible;
            btnOk.Margin = new Thickness(0, 0, 10, 0);
            btnclose.Margin = new Thickness(5, 0, 0, 0);
            lblMessage.Text = content;
            lblHeader.Text = msgType.ToString();

            btnclose.Click += new RoutedEventHandler(btnclose_Click);
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            this.Loaded += new RoutedEventHandler(CustomMessageBox_Loaded);
        }
      

        /// <summary>
        /// Same two-button layout as the overload above, with caller-supplied captions replacing
        /// the content of both buttons.
        /// </summary>
        public DataLibCustomMessageBox(MessageType msgType, string content, string okTitle, string closeTitle)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];
            btnClose.Style = (Style)MyStyle["btnStyle"];
            btnclose.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];
            btnclose.Visibility = System.Windows.Visibility.Visible;
            btnOk.Margin = new Thickness(0, 0, 10, 0);
            btnOk.Content = okTitle;
            btnclose.Margin = new Thickness(5, 0, 0, 0);
            btnclose.Content = closeTitle;
            lblMessage.Text = content;
            lblHeader.Text = msgType.ToString();
            btnclose.Click += new RoutedEventHandler(btnclose_Click);
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
           this.Loaded += new RoutedEventHandler(CustomMessageBox_Loaded);
            
        }

        /// <summary>
        /// Only records the choice; this handler does not close the window.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = true;
        }

        void btnclose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs once the window has loaded and can take focus, so OK starts out focused.
        /// </summary>
        private void CustomMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            
            btnOk.Focus();
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// DragMove needs the left button held down, which this handler guarantees, so dragging the
        /// header moves the window.
        /// </summary>
        private void lblHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

    }
    /// <summary>
    /// The header shows the member name as written, so Error and ERROR give different
    /// capitalisation; no member changes the layout.
    /// </summary>
    public enum MessageType
    {
        MessageBox,
        Message,
        Confirm,
       Error,
        Warning,
        Information,
        Info,
        ERROR,
        Confirmation,
        Warn,
        Exception,
        INFORMATION
    }


}
