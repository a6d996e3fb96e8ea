/*
 * Hosts any UIElement inside a modal popup window with optional OK, Cancel and Close buttons, and
 * records the outcome in OKClicked. All three constructors go through FICustomProcess, which loads
 * the shared style dictionary, sets the button titles and styles, caps the window size to the main
 * window grid and wires the click and key handlers. OK raises _ButtonOkClickEvent and then closes
 * the window only when _closeWindow is true. Cancel, Close, Escape and Alt+C all close the window
 * with OKClicked set to false. The Alt shortcuts work through the IsAltKeyDown flag, which KeyDown
 * sets and KeyUp reads and clears.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using DevExpress.Xpf.Charts;
using System.Windows.Markup;
using System.Linq.Expressions;
using TalleTor;
using TalleTor.LandevelDesigner;
using System.Drawing.Printing;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;



namespace GarlaRex.ControlFactory
{
    public partial class FICustomWindow : Window
    {
        public ResourceDictionary MyStyle;
        /// <summary>
        /// Optional callback for the config button; btnconfig_Click does nothing while it is null.
        /// </summary>
        private IFSubWindowConfig _ifConfig;
        /// <summary>
        /// Decides whether OK closes the window; when false the host must close it, for example
        /// after its own validation in _ButtonOkClickEvent.
        /// </summary>
        public bool _closeWindow;
        Window win;

        public delegate void ButtonOkRoutedEventHandler(object sender, RoutedEventArgs e);
        public event ButtonOkRoutedEventHandler _ButtonOkClickEvent;

        /// <summary>
        /// Config-free variant: passes a null config and collapses the config button, which the
        /// other constructors leave as it is.
        /// </summary>
        public FICustomWindow(object uc, string okTitle, string cancelTitle, string title, bool closeWindow)
        {
            this._closeWindow = closeWindow;
            FICustomProcess(uc, okTitle, cancelTitle, title, closeWindow, null);
            btnconfig.Visibility = System.Windows.Visibility.Collapsed;
        }
        public FICustomWindow(object uc, string okTitle, string cancelTitle, string title, bool closeWindow, IFSubWindowConfig ifusilConfig)
        {
            this._closeWindow = closeWindow;
            FICustomProcess(uc, okTitle, cancelTitle, title, closeWindow, ifusilConfig);
        }
        /// <summary>
        /// Always closes on OK, so this is the usual choice for simple confirm dialogs.
        /// </summary>
        public FICustomWindow(object uc, string okTitle, string cancelTitle, string title, IFSubWindowConfig ifusilConfig)
        {
            this._closeWindow = true;
            FICustomProcess(uc, okTitle, cancelTitle, title, true, ifusilConfig);
        }
        private void FICustomProcess(object uc, string okTitle, string cancelTitle, string title, bool closeWindow, IFSubWindowConfig ifusilConfig)
        {
            // Must run first, because every named element used below (contentGrid, border, btnOk
            // and the rest) is created here.
            InitializeComponent();
            _ifConfig = ifusilConfig;
            MyStyle = new ResourceDictionary();
            // Content that is not a UIElement is silently ignored and the body stays empty.
            if (uc is UIElement) this.contentGrid.Children.Add(uc as UIElement);
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)MyStyle["PopupWindowBorderBackground"];

            // An empty OK title collapses the OK button, so a window built with only a cancel
            // title acts as a message box.
            if (!string.IsNullOrEmpty(cancelTitle))
            {
                btnCancel.Visibility = System.Windows.Visibility.Visible;
            }
            if (string.IsNullOrEmpty(okTitle))
            {
                btnOk.Visibility = System.Windows.Visibility.Collapsed;
            }
            lblHeader.Text = title;
            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;
            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);
            
            btnCancel.Style = (Style)MyStyle["btnStyle"];
            btnOk.Style = (Style)MyStyle["btnStyle"];

            // Caps the popup to the main grid's current ActualHeight and ActualWidth, so it cannot
            // grow past the host window.
            var main = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            this.MaxHeight = main.ActualHeight;
            this.MaxWidth = main.ActualWidth;


            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnOk.Click += new RoutedEventHandler(btnOkkkK_Click);
            this.KeyDown += new KeyEventHandler(FICustomWindow_KeyDown);
            this.KeyUp += new System.Windows.Input.KeyEventHandler(FICustomWindow_KeyUp);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
        }

        private void FICustomWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Reads the flag that KeyDown sets when Alt goes down; a K or C release without a
            // preceding Alt press is ignored.
            if (IsAltKeyDown)
            {
                if (e.SystemKey == Key.K)
                {
                    btnOkkkK_Click(sender, e);
                }
                else if (e.SystemKey == Key.C)
                {
                    OKClicked = false;
                    this.Close();
                }
                // Cleared on the first key release after Alt, so one Alt press triggers at most
                // one shortcut.
                IsAltKeyDown = false;
            }
        }

        private void FICustomWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyDown = true;
            }
        }

        public void btnOkkkK_Click(object sender, RoutedEventArgs e)
        {
            // Set before the event fires, so subscribers already see OKClicked as true.
            OKClicked = true;
            // The delegate is copied to a local so a subscriber detaching between the null check
            // and the call cannot cause a null invocation.
            ButtonOkRoutedEventHandler handler = _ButtonOkClickEvent;
            if (handler != null) handler(sender, e);
            if (_closeWindow)
            {
                this.Close();
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = false;
            this.Close();
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = false;
            this.Close();
        }
        private void btnconfig_Click(object sender, RoutedEventArgs e)
        {
            if (_ifConfig != null)
            {
                _ifConfig.GetConfigData(sender);

            }
        }
        /// <summary>
        /// Preview stage, so Escape closes the window even when the hosted control handles the key
        /// itself.
        /// </summary>
        private void CustomWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.OKClicked = false;
                this.Close();
            }
        }
        private void lblHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        bool IsMaximized = false;
        double _left = 0;
        double _right = 0;
        /// <summary>
        /// Toggles between the primary screen's working area at 0,0 and a fixed 1050 by 700 size at
        /// the saved position.
        /// </summary>
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (!IsMaximized)
            {
                IsMaximized = true;
                btn.Content = 2;
                btn.ToolTip = "Restore Down";
                this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                // The previous Left and Top are stored in _left and _right before the move to 0,0,
                // so restoring returns the window to where it was.
                _left = Left;
                _right = Top;
                this.Top = 0;
                this.Left = 0;
            }
            else
            {
                IsMaximized = false;
                btn.Content = 1;
                btn.ToolTip = "Maximized";
                this.Height = 700;
                this.Width = 1050;
                this.Top = _right;
                this.Left = _left;
            }
        }
        bool IsAltKeyDown = false;
        /// <summary>
        /// Shows a modal list of the Alt shortcuts; the window is kept in win so that
        /// win_PreviewKeyUp can close it on Escape.
        /// </summary>
        public void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            win = new Window();
            win.Background = new SolidColorBrush(Colors.AliceBlue);
            win.Title = "Help";
            StackPanel stk = new StackPanel();
            stk.Orientation = Orientation.Vertical;
            TextBlock txt = new TextBlock();
            txt.Text = "Alt + K --> OK";
            txt.Width = 150;
            txt.Height = 25;
            TextBlock txt2 = new TextBlock();
            txt2.Text = "Alt + C --> Close";
            txt2.Width = 150;
            stk.Children.Add(txt);
            stk.Children.Add(txt2);
            win.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(win_PreviewKeyUp);
            win.Content = stk;
            win.Height = 200;
            win.Width = 200;
            win.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            win.ShowDialog();
        }

        private void win_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                win.Close();
                win = new Window();
            }
        }
        /// <summary>
        /// Result read by the caller after the window closes: true only after OK or Alt+K, false
        /// after Cancel, Close, Escape or Alt+C.
        /// </summary>
        public bool OKClicked = false;
        public bool ClearClicked = false;
    }
}
