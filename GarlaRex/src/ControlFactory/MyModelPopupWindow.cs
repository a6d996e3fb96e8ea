/*
 * Builds an overlay that fills the main window's content area and adds itself to the main window's
 * MainGrid. Inside the overlay it places a bordered panel with a title bar, a scrollable body and,
 * optionally, OK and Close buttons. Each popup-building constructor runs three steps in order:
 * SetMainGridProperty creates the buttons and animations and loads the style dictionary,
 * SetWindowSize fixes the panel size, and Helper or NewHelper builds the visual tree and starts
 * the opening animation. One storyboard serves both directions: DoAnimation reloads its From/To
 * values, and the isFirst flag tells sb_Completed whether an opening or a closing run has just
 * ended. Closing through Escape, Alt+C or either close button shrinks and fades the panel, then
 * detaches the overlay.
 */
#region namespaces

using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;
using GarlaRex.Helpers;

#endregion

namespace GarlaRex.ControlFactory
{
    public class MyModelPopupWindow : Grid
    {
        /// <summary>
        /// Loaded from CustomStyle.xaml only when NewGetBodyPanel runs, and supplies the body
        /// ScrollViewer style.
        /// </summary>
        ResourceDictionary MyStyleNew = new ResourceDictionary();
        /// <summary>
        /// Loaded from MyStyles.xaml in SetMainGridProperty, which must run before any panel
        /// builder reads brushes or button styles from it.
        /// </summary>
        ResourceDictionary MyStyle = new ResourceDictionary();
        /// <summary>
        /// Blurred white border that sits behind the center panel in the same grid cell; it is
        /// hidden while the panel animates and is shown only after the panel has fully opened.
        /// </summary>
        FrameworkElement tempBlur;

        Button btnOk = null;
        Button btnClose = null;
        Button btnXclose = null;

        /// <summary>
        /// A single storyboard holds all three animations for both opening and closing; its
        /// Completed handler is hooked once, in SetMainGridProperty.
        /// </summary>
        Storyboard sb = null;
        Storyboard sO = null;
        DoubleAnimation anmBorderht = null;
        DoubleAnimation anmBorderwidth = null;
        DoubleAnimation anmGridOpcity = null;

        /// <summary>
        /// Set when Alt goes down so that the next key release can be read as an Alt shortcut; that
        /// release clears it, whatever key it was.
        /// </summary>
        bool IsAltKeyDown = false;

        /// <summary>
        /// Public so callers can attach their own action, because this class gives the OK button no
        /// Click handler.
        /// </summary>
        public Button OkButton { get { return btnOk; } }
        internal Button CloseButton { get { return btnClose; } }
        internal Button TopCloseButton { get { return btnXclose; } }

        /// <summary>
        /// Target size of the center panel, filled by SetWindowSize; the panel builders read these
        /// values, so SetWindowSize must run before Helper or NewHelper.
        /// </summary>
        double windowHeight = 0;
        double windowWidth = 0;
        /// <summary>
        /// Left offset of the bottom button row; GetBottomPanel subtracts 15 from it, so 267 gives
        /// a 252-pixel left margin for Small and Medium.
        /// </summary>
        double closeButtonMargin = 0;

        /// <summary>
        /// Button captions; the constructors that take labels overwrite them before Helper runs,
        /// because GetBottomPanel reads them while it builds the row.
        /// </summary>
        string okLb = "OK";
        string closeLB = "Close";

        /// <summary>
        /// True when the next storyboard completion belongs to an opening run; false when it
        /// belongs to a closing run that should detach the overlay.
        /// </summary>
        bool isFirst = true;

        /// <summary>
        /// Builds nothing here: the buttons, the storyboard and the layout are created only by the
        /// other constructors.
        /// </summary>
        public MyModelPopupWindow()
        {

        }

        public MyModelPopupWindow(string title, Panel contentPanel, bool canClose, PopupWindowSize size)
        {
            SetMainGridProperty();
            SetWindowSize(size);
            Helper(title, contentPanel, canClose);
        }

        /// <summary>
        /// The trailing string is not read; it only selects NewHelper, whose body ScrollViewer
        /// takes ScrollViewerStyle from CustomStyle.xaml.
        /// </summary>
        public MyModelPopupWindow(string title, FrameworkElement contentPanel, bool canClose, PopupWindowSize size, string str)
        {

            SetMainGridProperty();
            SetWindowSize(size);
            NewHelper(title, contentPanel, canClose);
        }

        public MyModelPopupWindow(string title, FrameworkElement contentPanel, bool canClose, PopupWindowSize size)
        {
            SetMainGridProperty();
            SetWindowSize(size);
            Helper(title, contentPanel, canClose);
        }

        /// <summary>
        /// The captions are stored after SetMainGridProperty but before Helper, because Helper
        /// builds the bottom row from okLb and closeLB.
        /// </summary>
        public MyModelPopupWindow(string title, Panel contentPanel, bool canClose, PopupWindowSize size, string okBtnLB, string closeBtnLb)
        {
            SetMainGridProperty();
            SetWindowSize(size);
            okLb = okBtnLB;
            closeLB = closeBtnLb;
            Helper(title, contentPanel, canClose);
        }

        /// <summary>
        /// Wraps the plain message in a TextBlock grid from MessagePanel and then shows it like any
        /// other content.
        /// </summary>
        public MyModelPopupWindow(string title, string msg, bool canClose, PopupWindowSize size, string okBtnLB, string closeBtnLb)
        {
            SetMainGridProperty();
            SetWindowSize(size);

            okLb = okBtnLB;
            closeLB = closeBtnLb;
            Helper(title, MessagePanel(msg), canClose);
        }

        /// <summary>
        /// Assembles the overlay and starts the opening run. The center panel starts at 0×0 and the
        /// overlay at opacity 0, with the blur hidden. The 300 ms storyboard then grows the panel
        /// to windowWidth × windowHeight while fading the overlay in, and sb_Completed shows the
        /// blur afterwards.
        /// </summary>
        void Helper(string title, FrameworkElement contentPanel, bool canClose)
        {
            Panel Mygrid = new MainWindowPanelHelper().GetMainWindow().MainGrid;

            tempBlur = (FrameworkElement)GetBlurBorder();
            // Added before the center panel so that it renders underneath it in the same cell.
            this.Children.Add(tempBlur);

            FrameworkElement CenterPanel = (FrameworkElement)GetCenterPanel(title, canClose, contentPanel);
            CenterPanel.Height = 0;
            CenterPanel.Width = 0;
            this.Opacity = 0;
            tempBlur.Visibility = Visibility.Collapsed;

            this.Children.Add(CenterPanel);
            // The overlay is attached to MainGrid before the storyboard starts, so the animation
            // runs on a live element.
            Mygrid.Children.Add(this);

            // Targets are set by object reference, so no element names or name scope are needed.
            Storyboard.SetTargetProperty(anmBorderht, new PropertyPath(Border.HeightProperty));
            Storyboard.SetTargetProperty(anmBorderwidth, new PropertyPath(Border.WidthProperty));

            Storyboard.SetTarget(anmBorderwidth, CenterPanel);
            Storyboard.SetTarget(anmBorderht, CenterPanel);

            Storyboard.SetTargetProperty(anmGridOpcity, new PropertyPath(Grid.OpacityProperty));
            Storyboard.SetTarget(anmGridOpcity, this);

            anmBorderht.Duration = new Duration(TimeSpan.FromMilliseconds(300));
            anmBorderwidth.Duration = new Duration(TimeSpan.FromMilliseconds(300));
            anmGridOpcity.Duration = new Duration(TimeSpan.FromMilliseconds(300));

            sb.Children.Add(anmBorderht);
            sb.Children.Add(anmBorderwidth);
            sb.Children.Add(anmGridOpcity);

            DoAnimation(0, 0, windowHeight, windowWidth, 0, 1);
        }

        //Set Main Grid Properties
        void SetMainGridProperty()
        {
            // Creates the controls first, because the storyboard must exist before its Completed
            // event is hooked below.
            InitiControls();

            // Pack URI into the LandevelResourcesLib assembly; any key read later that is absent
            // from this dictionary yields null through the as-casts.
            MyStyle.Source = new Uri(@"pack://application:,,,/LandevelResourcesLib;component/Resources/MyStyles.xaml", UriKind.RelativeOrAbsolute);

            // Four rows and three columns, with the blur and center panel placed in row 2, column
            // 1. For the Auto rows and columns the 50 carries no size. The star row and column
            // share the remaining space, and the fourth row keeps the default star height.
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition());

            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());

            RowDefinitions[0].Height = new GridLength(50, GridUnitType.Auto);
            RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
            RowDefinitions[2].Height = new GridLength(50, GridUnitType.Auto);

            ColumnDefinitions[0].Width = new GridLength(50, GridUnitType.Auto);
            ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
            ColumnDefinitions[2].Width = new GridLength(50, GridUnitType.Auto);

            this.Background = MyStyle["PopupWindowHourBackground"] as Brush;

            // Sized once, from the main window's current content, so that the overlay background
            // covers it.
            this.Height = (System.Windows.Application.Current.MainWindow.Content as FrameworkElement).ActualHeight;
            this.Width = (System.Windows.Application.Current.MainWindow.Content as FrameworkElement).ActualWidth;

            // Hooked once here; the same handler serves both opening and closing runs, which
            // isFirst tells apart.
            sb.Completed += new EventHandler(sb_Completed);
            // Key events bubble up to this grid from focused elements inside the overlay, such as
            // its buttons.
            this.KeyDown += new System.Windows.Input.KeyEventHandler(MyModelPopupWindow_KeyDown);
            this.KeyUp += new KeyEventHandler(MyModelPopupWindow_KeyUp);


        }

        /// <summary>
        /// Completes the Alt shortcut: while Alt is held, WPF reports the pressed letter in
        /// SystemKey, so Alt+C closes the popup.
        /// </summary>
        void MyModelPopupWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (IsAltKeyDown)
            {

                if (e.SystemKey == Key.K)
                {
                }
                if (e.SystemKey == Key.C)
                    ClosePopup();

                IsAltKeyDown = false;
            }
        }


        void MyModelPopupWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // An Alt press only arms IsAltKeyDown for the next KeyUp, while Escape closes the
            // popup at once.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                IsAltKeyDown = true;
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                ClosePopup();
            }
        }

        /// <summary>
        /// A blur radius of 11 softens the white rectangle into a halo around the center panel,
        /// which has the same size and cell; it reads windowWidth and windowHeight, so it needs
        /// SetWindowSize to have run.
        /// </summary>
        UIElement GetBlurBorder()
        {
            Border BlurPopup = new Border();
            BlurPopup.CornerRadius = new CornerRadius(7);

            BlurPopup.SetValue(Grid.RowProperty, 2);
            BlurPopup.SetValue(Grid.ColumnProperty, 1);

            BlurEffect b = new BlurEffect();
            b.Radius = 11;
            BlurPopup.Background = new SolidColorBrush(Colors.White);
            BlurPopup.Effect = b;
            BlurPopup.Width = windowWidth;
            BlurPopup.Height = windowHeight;

            return BlurPopup;
        }

        /// <summary>
        /// Every popup-building path needs these objects before any builder or DoAnimation touches
        /// them.
        /// </summary>
        void InitiControls()
        {
            btnOk = new Button();
            btnClose = new Button();
            btnXclose = new Button();

            sb = new Storyboard();
            sO = new Storyboard();
            anmBorderht = new DoubleAnimation();
            anmBorderwidth = new DoubleAnimation();
            anmGridOpcity = new DoubleAnimation();
        }

        /// <summary>
        /// Places left-aligned, wrapping text, vertically centred, in a one-cell grid.
        /// </summary>
        Panel MessagePanel(string message)
        {
            Grid MessageGrid = new Grid();
            TextBlock tbMessage = new TextBlock();
            tbMessage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tbMessage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbMessage.Text = message;
            tbMessage.TextWrapping = TextWrapping.Wrap;

            MessageGrid.Children.Add(tbMessage);

            return MessageGrid;

        }

        /// <summary>
        /// Builds the visible panel: a rounded, bordered box holding a three-by-three grid with a
        /// 30-pixel header row, an auto-height body row and a 69-pixel button row. The header and
        /// body sit in the middle column. The button row is added only when canClose is true.
        /// </summary>
        UIElement GetCenterPanel(string title, bool canClose, FrameworkElement contentPanel)
        {
            Border ShowGrid = new Border();
            ShowGrid.BorderThickness = new System.Windows.Thickness(1);
            ShowGrid.CornerRadius = new System.Windows.CornerRadius(7);
            // An alpha of 100 out of 255 makes the border partly transparent.
            ShowGrid.BorderBrush = new SolidColorBrush(Color.FromArgb(100, 21, 69, 118));
            ShowGrid.Background = MyStyle["PopupWindowBorderBackground"] as Brush;

            Grid MyCenter = new Grid();

            MyCenter.RowDefinitions.Add(new RowDefinition());
            MyCenter.RowDefinitions.Add(new RowDefinition());
            MyCenter.RowDefinitions.Add(new RowDefinition());

            MyCenter.ColumnDefinitions.Add(new ColumnDefinition());
            MyCenter.ColumnDefinitions.Add(new ColumnDefinition());
            MyCenter.ColumnDefinitions.Add(new ColumnDefinition());

            MyCenter.RowDefinitions[0].Height = new GridLength(30, GridUnitType.Pixel);
            MyCenter.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
            MyCenter.RowDefinitions[2].Height = new GridLength(69, GridUnitType.Pixel);

            MyCenter.ColumnDefinitions[0].Width = new GridLength(50, GridUnitType.Auto);
            MyCenter.ColumnDefinitions[1].Width = new GridLength(100, GridUnitType.Star);
            MyCenter.ColumnDefinitions[2].Width = new GridLength(50, GridUnitType.Auto);

            // Same cell as the blur border, so the two overlap.
            ShowGrid.SetValue(Grid.RowProperty, 2);
            ShowGrid.SetValue(Grid.ColumnProperty, 1);

            MyCenter.Children.Add(GetHeaderPanel(title, canClose));
            MyCenter.Children.Add(GetBodyPanel(contentPanel));
            if (canClose)
            {
                MyCenter.Children.Add(GetBottomPanel(okLb, closeLB));
            }

            // Full target size; Helper resets both values to 0 right away so that the storyboard
            // can grow them.
            ShowGrid.Width = windowWidth;
            ShowGrid.Height = windowHeight;
            ShowGrid.Child = MyCenter;

            return ShowGrid;


        }

        /// <summary>
        /// The title takes the star column and the 17×17 X button takes the auto column on the
        /// right; canClose is not consulted, so the X always appears.
        /// </summary>
        Panel GetHeaderPanel(string title, bool canClose)
        {
            Grid HeaderGrid = new Grid();
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition());
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition());

            HeaderGrid.ColumnDefinitions[0].Width = new GridLength(90, GridUnitType.Star);
            HeaderGrid.ColumnDefinitions[1].Width = new GridLength(10, GridUnitType.Auto);
            HeaderGrid.Width = windowWidth;


            btnXclose.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            btnXclose.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
            btnXclose.FontWeight = FontWeights.SemiBold;
            btnXclose.FontSize = 9;
            btnXclose.Content = "X";
            btnXclose.Foreground = new SolidColorBrush(Colors.Red);
            btnXclose.Width = 17;
            btnXclose.Height = 17;
            btnXclose.Style = MyStyle["btnStyle"] as System.Windows.Style;

            btnXclose.SetValue(Grid.ColumnProperty, 1);

            TextBlock HeaderTitle = new TextBlock();
            HeaderTitle.SetValue(Grid.ColumnProperty, 0);
            HeaderTitle.Margin = new Thickness(7, 5, 0, 0);

            // In the center grid, the header goes to row 0 of the middle column.
            HeaderGrid.SetValue(Grid.ColumnProperty, 1);
            HeaderGrid.SetValue(Grid.RowProperty, 0);
            HeaderTitle.Text = title;
            HeaderTitle.FontSize = 12;
            HeaderTitle.Foreground = new SolidColorBrush(Colors.White);

            btnXclose.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            btnXclose.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            btnXclose.Margin = new Thickness(5, 5, 7, 5);
            btnXclose.Click += new RoutedEventHandler(btnclose_Click);

            HeaderGrid.Children.Add(HeaderTitle);
            HeaderGrid.Children.Add(btnXclose);

            return HeaderGrid;
        }

        /// <summary>
        /// The body height is windowHeight minus 70, for example 150 − 70 = 80 for Small and 370 −
        /// 70 = 300 for Large; scrollbars appear only when the content exceeds that space.
        /// </summary>
        ScrollViewer GetBodyPanel(FrameworkElement contentPanel)
        {
            ScrollViewer ShowViewer = new ScrollViewer();
            ShowViewer.Margin = new Thickness(7, 0, 7, 0);
            ShowViewer.Background = new SolidColorBrush(Colors.White);
            ShowViewer.Height = windowHeight - 70;
            ShowViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            ShowViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            ShowViewer.BorderThickness = new Thickness(0);

            ShowViewer.SetValue(Grid.ColumnProperty, 1);
            ShowViewer.SetValue(Grid.RowProperty, 1);

            ShowViewer.Content = contentPanel;

            return ShowViewer;
        }

        /// <summary>
        /// Horizontal OK/Close row spanning columns 0–1 of row 2 and pushed right by the left
        /// margin; only the Close button is wired here, to ClosePopup.
        /// </summary>
        Panel GetBottomPanel(string oklb, string closelb)
        {
            StackPanel BottomPanel = new StackPanel();
            BottomPanel.Margin = new Thickness(closeButtonMargin - 15, 0, 0, 18);
            BottomPanel.Width = windowWidth;

            BottomPanel.SetValue(Grid.RowProperty, 2);
            BottomPanel.SetValue(Grid.ColumnSpanProperty, 2);
            btnClose.Click += new RoutedEventHandler(btnClose_Click);
            btnOk.Content = oklb;
            btnClose.Content = closelb;
            BottomPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            btnOk.MinWidth = 55;
            btnClose.MinWidth = 55;

            // Add margin for bottom popUp
            btnOk.Margin = new Thickness(0, 0, 3, 15);
            CloseButton.Margin = new Thickness(5, 0, 0, 15);
            btnClose.Height = 22;
            btnOk.Height = 22;

            OkButton.Style = MyStyle["btnStyle"] as System.Windows.Style;
            CloseButton.Style = MyStyle["btnStyle"] as System.Windows.Style;

            BottomPanel.Children.Add(btnOk);
            BottomPanel.Children.Add(btnClose);

            return BottomPanel;
        }


        /// <summary>
        /// Small is 380×150, Medium 380×305 and Large 450×370. FullScreen derives its size from the
        /// main window; a 1024×768 window gives 974×728 and a close offset of 774, and the negative
        /// margins extend the overlay 80 up and 50 down. Any other value leaves all three fields at
        /// 0.
        /// </summary>
        void SetWindowSize(PopupWindowSize size)
        {
            if (size == PopupWindowSize.Small)
            {
                windowHeight = 150;
                windowWidth = 380;
                closeButtonMargin = 267;
            }
            else if (size == PopupWindowSize.Medium)
            {
                windowHeight = 305;
                windowWidth = 380;
                closeButtonMargin = 267;
            }
            else if (size == PopupWindowSize.Large)
            {
                windowHeight = 370;
                windowWidth = 450;
                closeButtonMargin = 340;
            }
            else if (size == PopupWindowSize.FullScreen)
            {
                windowHeight = System.Windows.Application.Current.MainWindow.Height - 40;
                windowWidth = System.Windows.Application.Current.MainWindow.Width - 50;
                this.Margin = new Thickness(0, -80, 0, -50);
                closeButtonMargin = System.Windows.Application.Current.MainWindow.Width - 250;
            }

        }

        /// <summary>
        /// Reloads From/To on the shared animations and restarts the storyboard. Helper opens with
        /// (0,0,h,w,0,1) and ClosePopup reverses it with (h,w,0,0,1,0); a restart in mid-run begins
        /// again from the given From values.
        /// </summary>
        void DoAnimation(double hfrom, double wfrom, double hto, double wto, double ofrom, double oto)
        {
            anmBorderht.From = hfrom;
            anmBorderht.To = hto;
            anmBorderwidth.From = wfrom;
            anmBorderwidth.To = wto;

            anmGridOpcity.From = ofrom;
            anmGridOpcity.To = oto;

            sb.Begin();

        }

        /// <summary>
        /// Same sequence as Helper, except that the panel is built through NewGetCenterPanel so the
        /// body gets the CustomStyle scroll viewer style.
        /// </summary>
        void NewHelper(string title, FrameworkElement contentPanel, bool canClose)
        {
            Panel Mygrid = new MainWindowPanelHelper().GetMainWindow().MainGrid;

            tempBlur = (FrameworkElement)GetBlurBorder();
            this.Children.Add(tempBlur);

            FrameworkElement CenterPanel = (FrameworkElement)NewGetCenterPanel(title, canClose, contentPanel);
            CenterPanel.Height = 0;
            CenterPanel.Width = 0;
            this.Opacity = 0;
            tempBlur.Visibility = Visibility.Collapsed;

            this.Children.Add(CenterPanel);
            Mygrid.Children.Add(this);

            Storyboard.SetTargetProperty(anmBorderht, new PropertyPath(Border.HeightProperty));
            Storyboard.SetTargetProperty(anmBorderwidth, new PropertyPath(Border.WidthProperty));

            Storyboard.SetTarget(anmBorderwidth, CenterPanel);
            Storyboard.SetTarget(anmBorderht, CenterPanel);

            Storyboard.SetTargetProperty(anmGridOpcity, new PropertyPath(Grid.OpacityProperty));
            Storyboard.SetTarget(anmGridOpcity, this);

            anmBorderht.Duration = new Duration(TimeSpan.FromMilliseconds(300));
            anmBorderwidth.Duration = new Duration(TimeSpan.FromMilliseconds(300));
            anmGridOpcity.Duration = new Duration(TimeSpan.FromMilliseconds(300));

            sb.Children.Add(anmBorderht);
            sb.Children.Add(anmBorderwidth);
            sb.Children.Add(anmGridOpcity);

            DoAnimation(0, 0, windowHeight, windowWidth, 0, 1);

        }


        /// <summary>
        /// Identical to GetCenterPanel, except that the body comes from NewGetBodyPanel.
        /// </summary>
        UIElement NewGetCenterPanel(string title, bool canClose, FrameworkElement contentPanel)
        {

            Border ShowGrid = new Border();

            ShowGrid.BorderThickness = new System.Windows.Thickness(1);
            ShowGrid.CornerRadius = new System.Windows.CornerRadius(7);
            ShowGrid.BorderBrush = new SolidColorBrush(Color.FromArgb(100, 21, 69, 118));
            ShowGrid.Background = MyStyle["PopupWindowBorderBackground"] as Brush;


            Grid MyCenter = new Grid();

            MyCenter.RowDefinitions.Add(new RowDefinition());
            MyCenter.RowDefinitions.Add(new RowDefinition());
            MyCenter.RowDefinitions.Add(new RowDefinition());

            MyCenter.ColumnDefinitions.Add(new ColumnDefinition());
            MyCenter.ColumnDefinitions.Add(new ColumnDefinition());
            MyCenter.ColumnDefinitions.Add(new ColumnDefinition());

            MyCenter.RowDefinitions[0].Height = new GridLength(30, GridUnitType.Pixel);
            MyCenter.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
            MyCenter.RowDefinitions[2].Height = new GridLength(69, GridUnitType.Pixel);

            MyCenter.ColumnDefinitions[0].Width = new GridLength(50, GridUnitType.Auto);
            MyCenter.ColumnDefinitions[1].Width = new GridLength(100, GridUnitType.Star);
            MyCenter.ColumnDefinitions[2].Width = new GridLength(50, GridUnitType.Auto);

            ShowGrid.SetValue(Grid.RowProperty, 2);
            ShowGrid.SetValue(Grid.ColumnProperty, 1);

            MyCenter.Children.Add(GetHeaderPanel(title, canClose));
            MyCenter.Children.Add(NewGetBodyPanel(contentPanel));
            if (canClose)
            {
                MyCenter.Children.Add(GetBottomPanel(okLb, closeLB));
            }

            ShowGrid.Width = windowWidth;
            ShowGrid.Height = windowHeight;

            ShowGrid.Child = MyCenter;

            return ShowGrid;


        }

        /// <summary>
        /// Like GetBodyPanel, plus ScrollViewerStyle from CustomStyle.xaml; the dictionary is
        /// loaded on each call, and a missing key leaves a null Style.
        /// </summary>
        ScrollViewer NewGetBodyPanel(FrameworkElement contentPanel)
        {
            ScrollViewer ShowViewer = new ScrollViewer();

            ShowViewer.Margin = new Thickness(7, 0, 7, 0);
            ShowViewer.Background = new SolidColorBrush(Colors.White);
            ShowViewer.Height = windowHeight - 70;
            ShowViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            ShowViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            ShowViewer.BorderThickness = new Thickness(0);

            ShowViewer.SetValue(Grid.ColumnProperty, 1);
            ShowViewer.SetValue(Grid.RowProperty, 1);

            MyStyleNew.Source = new Uri(@"pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            ShowViewer.Style = MyStyleNew["ScrollViewerStyle"] as System.Windows.Style;

            ShowViewer.Content = contentPanel;

            return ShowViewer;
        }



        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ClosePopup();
        }

        /// <summary>
        /// After an opening run (isFirst true), the blur is shown and isFirst is cleared. After a
        /// closing run, the overlay empties itself, leaves MainGrid, forces a garbage collection
        /// and resets isFirst. ClosePopup clears isFirst itself, so a close started before opening
        /// finishes still ends in removal.
        /// </summary>
        void sb_Completed(object sender, EventArgs e)
        {
            if (!isFirst)
            {
                Panel Mygrid = new MainWindowPanelHelper().GetMainWindow().MainGrid;
                this.Children.Clear();
                Mygrid.Children.Remove(this);
                GC.Collect();
                isFirst = true;
            }
            else
            {
                tempBlur.Visibility = Visibility.Visible;
                isFirst = false;
            }
        }

        /// <summary>
        /// Hides the blur first so it is not left showing behind the shrinking panel, then runs the
        /// storyboard in reverse; detaching happens in sb_Completed when the run ends.
        /// </summary>
        public void ClosePopup()
        {
            tempBlur.Visibility = Visibility.Collapsed;
            isFirst = false;
            DoAnimation(windowHeight, windowWidth, 0, 0, 1, 0);
        }

        void btnclose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ClosePopup();
        }
    }
}
