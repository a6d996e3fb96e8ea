/*
 * Hosts a caller-supplied UserControl or Grid in a styled popup window with a header and OK and
 * Cancel buttons, and reports how it was dismissed through public flags. Each constructor loads a
 * shared resource dictionary, adds the content, sets titles and button styles, caps the window to
 * the main window's grid and attaches click and key handlers. The constructors differ mainly in
 * those handlers. The four-argument ones set OKClicked and close on OK, while the five-argument
 * ones preset OKClicked to true and clear it on Cancel, Close or Escape. After the window closes,
 * the caller reads OKClicked and ClearClicked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GarlaRex.Helpers;
using System.Windows.Markup;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for CustomWindow.xaml
    /// </summary>
    public partial class CustomWindow : Window
    {
        /// <summary>
        /// Result flag the caller reads after closing: true means accepted; the Escape, Cancel,
        /// Close and Clear handlers set it back to false.
        /// </summary>
        public bool OKClicked = false;
        /// <summary>
        /// While true, both OK click handlers return without setting OKClicked or closing, so the
        /// window stays open; it is public so other code can block acceptance.
        /// </summary>
        public bool isOkClickEventDisabled = false;
        /// <summary>
        /// Set to true by btnClear_Click, which the Grid four-argument constructor attaches to
        /// Cancel, so a caller can tell a Clear dismissal from a plain cancel.
        /// </summary>
        public bool ClearClicked = false;
        /// <summary>
        /// Dictionary loaded from the shared resources assembly; supplies the border background
        /// brush and the button style by key.
        /// </summary>
        public ResourceDictionary MyStyle;

        #region CustomWindow witn only ok and cancel button
        /// <summary>
        /// Constructor hosting a user control
        /// <param name="uc"></param> object of user control 
        /// <param name="okTitle"></param> "OK" button tite
        /// <param name="cancelTitle"></param> "Cancel" button title
        /// <param name="title"></param> Title of the UserControl
        /// </summary>
        public CustomWindow(UserControl uc, string okTitle, string cancelTitle, string title)
        {
            // Must run first: it creates the named XAML elements (contentGrid, border, btnOk,
            // btnCancel, lblHeader) that every later line uses.
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(uc);
            // Assigning Source loads the dictionary, so this must come before the key lookups
            // below.
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            this.border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];
            // Cancel is made visible only when it has a title; with an empty or null title its
            // visibility stays as the XAML declares it.
            if (!string.IsNullOrEmpty(cancelTitle))
                btnCancel.Visibility = System.Windows.Visibility.Visible;
            // An empty or null OK title collapses the OK button so it takes no space in the button
            // row.
            if (string.IsNullOrEmpty(okTitle))
                btnOk.Visibility = System.Windows.Visibility.Collapsed;
            this.lblHeader.Text = title;
            btnOk.Content = okTitle;
            // Titles containing "Prepared" get a fixed width of 60. The null check comes first so
            // Contains is never called on a null title.
            if(!string.IsNullOrEmpty(okTitle) && okTitle.Contains("Prepared")) 
                btnOk.Width = 60;
            btnCancel.Content = cancelTitle;
            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);
            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            // Limits the popup to the main grid's current rendered height and width so it cannot
            // grow past the main window.
            Panel mainWindowPanel = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            this.MaxHeight = mainWindowPanel.ActualHeight;
            this.MaxWidth = mainWindowPanel.ActualWidth;
            // This constructor attaches a handler to OK but none to Cancel.
            this.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            // PreviewKeyUp tunnels down from the window, so Escape reaches this handler even while
            // a hosted child control has keyboard focus.
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
        }
        #endregion

        #region CustomWindow witn only ok and cancel button
        /// <summary>
        /// Constructor hosting a grid
        /// <param name="grid"></param> object of grid control 
        /// <param name="okTitle"></param> "OK" button tite
        /// <param name="cancelTitle"></param> "Cancel" button title
        /// <param name="title"></param> Title of the UserControl
        /// </summary>
        public CustomWindow(Grid grid, string okTitle, string cancelTitle, string title)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(grid);
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            this.border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];
            if (!string.IsNullOrEmpty(cancelTitle))
                btnCancel.Visibility = System.Windows.Visibility.Visible;
            if (string.IsNullOrEmpty(okTitle))
                btnOk.Visibility = System.Windows.Visibility.Collapsed;
            this.lblHeader.Text = title;
            // Same setup as the UserControl constructor, but without the "Prepared" width rule.
            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;
            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);
            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            Panel mainWindowPanel = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            this.MaxHeight = mainWindowPanel.ActualHeight;
            this.MaxWidth = mainWindowPanel.ActualWidth;
            // btnOkkk_Click applies the same isOkClickEventDisabled gate as btnOk_Click.
            this.btnOk.Click += new RoutedEventHandler(btnOkkk_Click);
            // Here Cancel acts as Clear: it sets ClearClicked as well as clearing OKClicked before
            // closing.
            this.btnCancel.Click += new RoutedEventHandler(btnClear_Click);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
        }
        #endregion

        
        #region CustomWindow witn only ok and cancel button
        /// <summary>
        /// Constructor hosting a user control
        /// <param name="uc"></param> 
        /// <param name="okTitle"></param> "OK" button tite
        /// <param name="cancelTitle"></param> "Cancel" button title
        /// <param name="title"></param> Title of the UserControl
        /// <param name="val"></param> bool
        /// </summary>
        public CustomWindow(UserControl uc, string okTitle, string cancelTitle, string title, bool val)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(uc);
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            this.border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];
            if (!string.IsNullOrEmpty(cancelTitle))
                btnCancel.Visibility = System.Windows.Visibility.Visible;
            if (string.IsNullOrEmpty(okTitle))
                btnOk.Visibility = System.Windows.Visibility.Collapsed;
            this.lblHeader.Text = title;
            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;
            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);
            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            Panel mainWindowPanel = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            this.MaxHeight = mainWindowPanel.ActualHeight;
            this.MaxWidth = mainWindowPanel.ActualWidth;
            // OKClicked starts true here and no OK handler is attached in this constructor, so the
            // result stays true unless Cancel, Close or Escape clears it.
            this.OKClicked = true;
            this.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            // Closing through the title-bar close button counts as not accepted, the same as
            // Cancel.
            this.btnClose.Click += new RoutedEventHandler(btnCloseeee_Click);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
        }
        #endregion

        #region CustomWindow witn only ok and cancel button
        /// <summary>
        /// Constructor hosting a grid
        /// <param name="grid"></param> 
        /// <param name="okTitle"></param> "OK" button tite
        /// <param name="cancelTitle"></param> "Cancel" button title
        /// <param name="title"></param> Title of the UserControl
        /// <param name="val"></param> bool
        /// </summary>
        public CustomWindow(Grid grid, string okTitle, string cancelTitle, string title, bool val)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            contentGrid.Children.Add(grid);
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);
            this.border.Background = (Brush)this.MyStyle["PopupWindowBorderBackground"];
            if (!string.IsNullOrEmpty(cancelTitle))
                btnCancel.Visibility = System.Windows.Visibility.Visible;
            if (string.IsNullOrEmpty(okTitle))
                btnOk.Visibility = System.Windows.Visibility.Collapsed;
            this.lblHeader.Text = title;
            btnOk.Content = okTitle;
            btnCancel.Content = cancelTitle;
            btnOk.Margin = new Thickness(5);
            btnCancel.Margin = new Thickness(5);
            btnCancel.Style = (Style)this.MyStyle["btnStyle"];
            btnOk.Style = (Style)this.MyStyle["btnStyle"];
            Panel mainWindowPanel = new MainWindowPanelHelper().GetMainWindow().MainGrid;
            this.MaxHeight = mainWindowPanel.ActualHeight;
            this.MaxWidth = mainWindowPanel.ActualWidth;
            // As in the UserControl variant, OKClicked is preset to true, and Cancel, Close or
            // Escape clear it.
            this.OKClicked = true;
            this.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            this.btnClose.Click += new RoutedEventHandler(btnCloseeee_Click);
            this.PreviewKeyUp += new KeyEventHandler(CustomWindow_PreviewKeyUp);
        }
        #endregion

        /// <summary>
        /// Close-button handler for the five-argument constructors: clears OKClicked before
        /// closing.
        /// </summary>
        void btnCloseeee_Click(object sender, RoutedEventArgs e)
        {            
            OKClicked = false;
            this.Close();
        }
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = false;
            this.Close();
        }

        /// <summary>
        /// Sets ClearClicked before closing, so the caller sees it together with OKClicked false.
        /// </summary>
        void btnClear_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = false;
            this.ClearClicked = true;
            this.Close();
        }

        /// <summary>
        /// Public, so other code can send an OK click through the same gate; it does nothing while
        /// isOkClickEventDisabled is true.
        /// </summary>
        public void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!this.isOkClickEventDisabled)
            {
                this.OKClicked = true;
                this.Close();
            }
        }

        void btnOkkk_Click(object sender, RoutedEventArgs e)
        {
            if (!this.isOkClickEventDisabled)
            {
                this.OKClicked = true;
                this.Close();                
            }
        }

        /// <summary>
        /// Records acceptance but leaves the window open.
        /// </summary>
        void btnOkkkK_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = true;
        }
        /// <summary>
        /// Handles only Escape, which clears OKClicked and closes; the key event is not marked
        /// handled.
        /// </summary>
        void CustomWindow_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.OKClicked = false;
                this.Close();
            }
        }

        /// <summary>
        /// Closes without touching OKClicked, so the flag keeps whatever value it had.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lets the user drag the window by its header; DragMove works here because the left button
        /// is down during this event.
        /// </summary>
        private void lblHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Switches between filling the primary screen's working area and a fixed size of 1050 by
        /// 700. Before it maximizes, it saves the position. Example: at Left 100 and Top 50 it
        /// stores 100 and 50, then moves to 0,0, and restoring puts the window back at 100,50. The
        /// button's content and tooltip change to match the state.
        /// </summary>
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            Button theButton = sender as Button;
            if (!IsMaximized)
            {                
                IsMaximized = true;
                theButton.Content = 2;
                theButton.ToolTip = "Restore Down";
                Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                // _right stores the saved Top value, which the restore branch writes back to Top.
                _left = this.Left;
                _right = this.Top;
                this.Top = 0;
                this.Left = 0;
            }
            else
            {
                IsMaximized = false;
                theButton.Content = 1;
                theButton.ToolTip = "Maximized";
                Height = 700;
                Width = 1050;              
                this.Top = _right; 
                this.Left = _left ;
            }
        }
        /// <summary>
        /// State for btnMax_Click: whether the window is maximized, and the Left and Top saved
        /// before maximizing.
        /// </summary>
        bool IsMaximized = false;
        double _left = 0;
        double _right = 0;
    }
}
