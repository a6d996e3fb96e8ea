/*
 * Scrolls the text of tbmarquee endlessly across or along the canvas canMain. On Loaded,
 * StartMarqueeing picks a direction from MarqueeType. Each direction centres the text on the other
 * axis with a margin, builds a DoubleAnimation that repeats forever, and adds it to one shared
 * storyboard before starting it. Hovering over the text pauses that storyboard, and leaving
 * resumes it. MarqueeType, MarqueeContent and MarqueeTimeInSeconds must be set before Loaded,
 * because they are read only when the animation is built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// StartMarqueeing maps each value to the canvas property it animates: Left, Right, Top or
    /// Bottom.
    /// </summary>
    public enum MarqueeType
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop

    }
    /// <summary>
    /// Interaction logic for MyMarquee.xaml
    /// </summary>
    public partial class MyMarquee : UserControl
    {
        MarqueeType _marqueeType;
        /// <summary>
        /// One storyboard is shared by every start. Each StartMarqueeing call adds another
        /// animation child and calls Begin again, and the mouse handlers pause and resume all of
        /// its children together.
        /// </summary>
        Storyboard _storyboard;
        /// <summary>
        /// Length of one full pass in seconds; it is read only when an animation is built.
        /// </summary>
        double _marqueeTimeInSeconds;

        public MarqueeType MarqueeType 
        {
            get 
            { 
                return _marqueeType; 
            }

            set
            {
                _marqueeType = value;
            }
        }

        public string MarqueeContent
        {
            get
            {

                // The text length of this block also sets how far off-screen a horizontal pass
                // starts.
                return tbmarquee.Text;
            }

            set
            {
                tbmarquee.Text = value;
            }
        }

        public double MarqueeTimeInSeconds
        {
            get
            {
                return _marqueeTimeInSeconds;
            }
            set
            {
                _marqueeTimeInSeconds = value;
            }
        }

        public MyMarquee()
        {
            InitializeComponent();
            _storyboard = new Storyboard();
            // This copies the Height and Width the control has right after InitializeComponent.
            // Sizes a parent sets later are not copied here.
            this.canMain.Height = this.Height;
            this.canMain.Width = this.Width;
            
            this.Loaded += MyMarquee_Loaded;
        }

        /// <summary>
        /// Starting on Loaded matters because ActualWidth and ActualHeight are 0 before layout, and
        /// every animation range is taken from them.
        /// </summary>
        void MyMarquee_Loaded(object sender, RoutedEventArgs e)
        {
            StartMarqueeing(_marqueeType);
        } 

        /// <summary>
        /// This method is public, so a caller can restart the marquee. A value that matches no case
        /// starts nothing.
        /// </summary>
        public void StartMarqueeing(MarqueeType marqueeType)
        {
            if (marqueeType == MarqueeType.LeftToRight)
                LeftToRightMarquee();
            else if (marqueeType == MarqueeType.RightToLeft)
                RightToLeftMarquee();
            else if (marqueeType == MarqueeType.TopToBottom)
                TopToBottomMarquee();
            else if (marqueeType == MarqueeType.BottomToTop)
                BottomToTopMarquee();
        }

        private void LeftToRightMarquee()
        {
            // Centres the text vertically. For example, a canvas 40 high and text 20 high gives a
            // margin of 20, so the top margin is 10.
            double margin = this.canMain.ActualHeight - tbmarquee.ActualHeight;
            tbmarquee.Margin = new Thickness(0, margin / 2, 0, 0);
            DoubleAnimation Dublease = new DoubleAnimation();
            // The text width is estimated as character count times font size. For example, 10
            // characters at size 12 start at -120, fully left of the canvas, and end at the canvas
            // width.
            Dublease.From = -tbmarquee.Text.Length * this.FontSize;
            Dublease.To = canMain.ActualWidth;
            Dublease.RepeatBehavior = RepeatBehavior.Forever;
            Dublease.Duration = new Duration(TimeSpan.FromSeconds(_marqueeTimeInSeconds));

            Storyboard.SetTargetProperty(Dublease, new PropertyPath(Canvas.LeftProperty));
            Storyboard.SetTarget(Dublease, tbmarquee);

            _storyboard.Children.Add(Dublease);
            _storyboard.Begin();

        }

        private void RightToLeftMarquee()
        {

            // Any exception while building or starting this animation is swallowed, which leaves
            // the text still.
            try
            {
                double margin = this.canMain.ActualHeight - tbmarquee.ActualHeight;

                tbmarquee.Margin = new Thickness(0, margin / 2, 0, 0);

                DoubleAnimation Dublease = new DoubleAnimation();
                Dublease.From = -tbmarquee.Text.Length * this.FontSize;
                Dublease.To = canMain.ActualWidth;
                Dublease.RepeatBehavior = RepeatBehavior.Forever;
                Dublease.Duration = new Duration(TimeSpan.FromSeconds(_marqueeTimeInSeconds));
                // The range is the same as left-to-right, but it drives Canvas.Right, so a growing
                // value moves the text from beyond the right edge out past the left.
                Storyboard.SetTargetProperty(Dublease, new PropertyPath(Canvas.RightProperty));
                Storyboard.SetTarget(Dublease, tbmarquee);

                _storyboard.Children.Add(Dublease);
                _storyboard.Begin();
            }
            catch
            {
              
            }
        }

        private void TopToBottomMarquee()
        {
            // Centres the text horizontally, using the width difference divided by 2.
            double margin = this.canMain.ActualWidth - tbmarquee.ActualWidth;

            tbmarquee.Margin = new Thickness(margin / 2, 0, 0, 0);


            DoubleAnimation Dublease = new DoubleAnimation();
            // The pass starts one text height above the top, so the text enters from out of view.
            Dublease.From = -tbmarquee.ActualHeight;
            Dublease.To = canMain.ActualHeight;
            Dublease.RepeatBehavior = RepeatBehavior.Forever;
            Dublease.Duration = new Duration(TimeSpan.FromSeconds(_marqueeTimeInSeconds));
            tbmarquee.BeginAnimation(Canvas.TopProperty, Dublease);
            Storyboard.SetTargetProperty(Dublease, new PropertyPath(Canvas.TopProperty));
            Storyboard.SetTarget(Dublease, tbmarquee);

            _storyboard.Children.Add(Dublease);
            _storyboard.Begin();
        }

        private void BottomToTopMarquee()
        {
            double margin = this.canMain.ActualWidth - tbmarquee.ActualWidth;

            tbmarquee.Margin = new Thickness(margin / 2, 0, 0, 0);

            DoubleAnimation Dublease = new DoubleAnimation();
            Dublease.From = -tbmarquee.ActualHeight;
            Dublease.To = canMain.ActualHeight;
            Dublease.RepeatBehavior = RepeatBehavior.Forever;
            Dublease.Duration = new Duration(TimeSpan.FromSeconds(_marqueeTimeInSeconds));
            // Increasing Canvas.Bottom lifts the text, so it enters from below and leaves past the
            // top.
            Storyboard.SetTargetProperty(Dublease, new PropertyPath(Canvas.BottomProperty));
            Storyboard.SetTarget(Dublease, tbmarquee);

            _storyboard.Children.Add(Dublease);
            _storyboard.Begin();
        }

        private void tbmarquee_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
           

            // Pausing freezes every child animation at its current position, and Resume continues
            // from that point.
            _storyboard.Pause();
        }

        private void tbmarquee_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            _storyboard.Resume();
        }
    }
}
