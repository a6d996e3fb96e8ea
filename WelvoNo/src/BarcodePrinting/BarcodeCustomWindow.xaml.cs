/*
 * Shows a popup that hosts a caller-supplied UserControl or Grid in contentGrid, styles it from a
 * shared resource dictionary and caps its size to the main window's grid. It reports how it was
 * dismissed through the public OKClicked and ClearClicked flags, which the caller reads after the
 * window closes. The four constructors differ only in which click handlers they wire. The
 * four-argument ones route OK through a handler that honours isOkClickEventDisabled, and the Grid
 * version sends Cancel down the clear path. The five-argument ones preset OKClicked to true and
 * let Cancel and Close reset it. Every constructor makes Escape close the window as cancelled.
 */
namespace  WelvoNo.BarcodePrinting
{
    using BribeVo.BarcodePrinting;
    using GarlaRex;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class BarcodeCustomWindow : Window
    {
        /// <summary>
        /// Loaded from the MyStyles.xaml pack URI; supplies the border background brush and the
        /// shared button style by key.
        /// </summary>
        public ResourceDictionary MyStyle;

        /// <summary>
        /// Result flag read after Close. The five-argument constructors start it at true, so there
        /// only Cancel, Close or Escape turn it false.
        /// </summary>
        public bool OKClicked = false;
        /// <summary>
        /// Set only by btnClear_Click, which only the four-argument Grid constructor attaches to
        /// Cancel.
        /// </summary>
        public bool ClearClicked = false;
        /// <summary>
        /// When true, btnOk_Click and btnOkkk_Click ignore the click, so the window stays open and
        /// OKClicked is left unchanged.
        /// </summary>
        public bool isOkClickEventDisabled = false;

        /// <summary>
        /// Toggle state for btnMax_Click; it decides whether the next click maximizes or restores.
        /// </summary>
        bool IsMaximized = false;

        /// <summary>
        /// Saved position used to restore after maximizing; _right holds the window's Top value,
        /// not a right edge.
        /// </summary>
        double _left = 0;
        double _right = 0;

        public BarcodeCustomWindow(UserControl uc, string okTitle, string cancelTitle, string title)
        {
            InitializeComponent();

            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(uc);
            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];

            // Cancel is made visible only when a cancel title is given; a null or empty title
            // leaves its visibility as the markup sets it.
            if (!string.IsNullOrEmpty(cancelTitle))
            {
                btnCancel.Visibility = Visibility.Visible;
            }
            // A null or empty OK title collapses the OK button, so the window can only be
            // dismissed.
            if (string.IsNullOrEmpty(okTitle))
            {
                btnOk.Visibility = Visibility.Collapsed;
            }
            lblHeader.Text = title;

            btnOk.Content = okTitle;

            // The null check guards Contains, which would throw on a null title; any title
            // containing "Prepared" gets a fixed 60-unit width.
            if (okTitle != null && okTitle.Contains("Prepared"))
                btnOk.Width = 60;


            btnCancel.Content = cancelTitle;

            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);

            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            // Only this constructor also applies the shared style to the close button.
            btnClose.Style = (Style)this.MyStyle["btnStyle"];
            //for making the window fit to the size of the mainWindowpanel
            FMainWindowPanelHelper mainWindowPanelhelper = new FMainWindowPanelHelper();
            // GetMainWindow returns null when the main window's content is not a MainWindowPanel,
            // and then MainGrid throws here. ActualHeight and ActualWidth are zero until the grid
            // has been laid out.
            var panel = mainWindowPanelhelper.GetMainWindow().MainGrid;
            this.MaxHeight = panel.ActualHeight;
            this.MaxWidth = panel.ActualWidth;

            // OK goes through btnOk_Click, so setting isOkClickEventDisabled blocks closing by OK.
            btnOk.Click += new RoutedEventHandler(btnOk_Click);
            // PreviewKeyUp tunnels from the window down, so Escape is seen even while focus is
            // inside the hosted content.
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
   
        }

        public BarcodeCustomWindow(Grid grid, string okTitle, string cancelTitle, string title)
        {
            InitializeComponent();

            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(grid);

            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];

            if (!string.IsNullOrEmpty(cancelTitle))
            {
                btnCancel.Visibility = Visibility.Visible;
            }
            if (string.IsNullOrEmpty(okTitle))
            {
                btnOk.Visibility = Visibility.Collapsed;
            }
            lblHeader.Text = title;

            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;

            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);

            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            //for making the window fit to the size of the mainWindowpanel
            FMainWindowPanelHelper mainWindowPanelhelper = new FMainWindowPanelHelper();
            var panel = mainWindowPanelhelper.GetMainWindow().MainGrid;
            this.MaxHeight = panel.ActualHeight;
            this.MaxWidth = panel.ActualWidth;
            // Here Cancel goes to btnClear_Click, so cancelling reports ClearClicked = true rather
            // than a plain cancel.
            btnOk.Click += new RoutedEventHandler(btnOkkk_Click);
            btnCancel.Click += new RoutedEventHandler(btnClear_Click);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
        }

        public BarcodeCustomWindow(UserControl uc, string okTitle, string cancelTitle, string title, bool val)
        {
            InitializeComponent();

            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(uc);
            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];

            if (!string.IsNullOrEmpty(cancelTitle))
            {
                btnCancel.Visibility = Visibility.Visible;
            }
            if (string.IsNullOrEmpty(okTitle))
            {
                btnOk.Visibility = Visibility.Collapsed;
            }
            lblHeader.Text = title;

            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;

            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);

            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            //for making the window fit to the size of the mainWindowpanel
            FMainWindowPanelHelper mainWindowPanelhelper = new FMainWindowPanelHelper();
            var panel = mainWindowPanelhelper.GetMainWindow().MainGrid;
            this.MaxHeight = panel.ActualHeight;
            this.MaxWidth = panel.ActualWidth;
            // OKClicked is preset to true and no OK handler is attached in code here, so the
            // caller sees a confirmation unless Cancel, Close or Escape resets it.
            OKClicked = true;
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            btnClose.Click += new RoutedEventHandler(btnCloseeee_Click);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);

        }

        public BarcodeCustomWindow(Grid grid, string okTitle, string cancelTitle, string title, bool val)
        {
            InitializeComponent();

            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(grid);

            MyStyle.Source = new Uri("pack://application:,,,/FusilResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];

            if (!string.IsNullOrEmpty(cancelTitle))
            {
                btnCancel.Visibility = Visibility.Visible;
            }
            if (string.IsNullOrEmpty(okTitle))
            {
                btnOk.Visibility = Visibility.Collapsed;
            }
            lblHeader.Text = title;

            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;

            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);

            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            //for making the window fit to the size of the mainWindowpanel
            FMainWindowPanelHelper mainWindowPanelhelper = new FMainWindowPanelHelper();
            var panel = mainWindowPanelhelper.GetMainWindow().MainGrid;
            this.MaxHeight = panel.ActualHeight;
            this.MaxWidth = panel.ActualWidth;
            // As in the UserControl variant, the window counts as confirmed unless Cancel, Close
            // or Escape clears OKClicked.
            OKClicked = true;
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            btnClose.Click += new RoutedEventHandler(btnCloseeee_Click);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);

        }
        /// <summary>
        /// Close-button handler for the five-argument constructors; clearing OKClicked makes
        /// closing count as a cancel.
        /// </summary>
        private void btnCloseeee_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = false;
            this.Close();
        }

        /// <summary>
        /// Clears OKClicked and sets ClearClicked before closing, so the caller sees both flags
        /// already updated when the window is gone.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = false;
            this.ClearClicked = true;
            this.Close();
        }

        /// <summary>
        /// OKClicked is set before Close, so code that runs when the window closes already sees the
        /// confirmation.
        /// </summary>
        public void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!isOkClickEventDisabled)
            {
                this.OKClicked = true;
                this.Close();
            }
        }

        private void btnOkkk_Click(object sender, RoutedEventArgs e)
        {
            if (!isOkClickEventDisabled)
            {
                this.OKClicked = true;
                this.Close();
            }
        }

        private void btnOkkkK_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = true;
        }

        /// <summary>
        /// Escape always cancels, whatever OKClicked held before.
        /// </summary>
        void CustomWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.OKClicked = false;
                this.Close();
            }
        }

        /// <summary>
        /// Closes without touching either flag, so the caller sees whatever OKClicked already held.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// DragMove needs the left mouse button to be down, which this handler's event guarantees;
        /// it lets the header move the window.
        /// </summary>
        private void lblHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();

        }

        /// <summary>
        /// Toggles between the primary screen's working-area size at (0,0) and a fixed 1050 by 700
        /// size at the saved position. Any size set here is still capped by the MaxWidth and
        /// MaxHeight set in the constructor.
        /// </summary>
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            Button myButton = sender as Button;

            if (!IsMaximized)
            {
                IsMaximized = true;
                myButton.Content = 2;
                myButton.ToolTip = "Restore Down";
                this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;

                // Position is saved before moving to (0,0); reversing this order would make
                // restore return to the corner.
                _left = this.Left;
                _right = this.Top;

                this.Top = 0;
                this.Left = 0;
            }
            else
            {
                IsMaximized = false;
                myButton.Content = 1;
                myButton.ToolTip = "Maximized";
                this.Height = 700;
                this.Width = 1050;

                this.Top = _right;
                this.Left = _left;
            }

        }
    }
}
