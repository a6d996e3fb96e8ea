/*
 * Holds the page geometry for a layout: height and width, four int margins and four BL values.
 * Height, Width and the BL values raise PropertyChanged when set, while Left, Top, Right and
 * Bottom only store their value.
 */
using System.ComponentModel;

namespace IxneTor
{
    public class PagePropertiesData : INotifyPropertyChanged
    {
        private int left = 0;
        private int top = 0;
        private int right = 0;
        private int bottom = 0;
        /// <summary>
        /// The defaults make the page taller than it is wide, 1054 high by 850 wide.
        /// </summary>
        private double _height = 1054;
        private double _width = 850;
        private int blLeft = 0;
        private int blTop = 0;
        private int blRight = 0;
        private int blBottom = 0;
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                FiredProperty("Height");
            }
        }
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                FiredProperty("Width");
            }
        }
        /// <summary>
        /// The margin setters only store the value and raise no notification, so a view bound to
        /// them shows a new value only when it rereads the property.
        /// </summary>
        public int Left
        {
            get { return left; }
            set
            {
                left = value;
            }
        }
        public int Top
        {
            get { return top; }
            set
            {
                top = value;
            }
        }

        public int Right
        {
            get { return right; }
            set
            {
                right = value;
            }
        }
        public int Bottom
        {
            get { return bottom; }
            set
            {
                bottom = value;
            }
        }
        /// <summary>
        /// BL values are ints that start at 0, with no range check.
        /// </summary>
        public int BLLeft
        {
            get { return blLeft; }
            set
            {
                blLeft = value;
                FiredProperty("BLLeft");
            }
        }
        public int BLTop
        {
            get { return blTop; }
            set
            {
                blTop = value;
                FiredProperty("BLTop");
            }
        }
        public int BLRight
        {
            get { return blRight; }
            set
            {
                blRight = value;
                FiredProperty("BLRight");
            }
        }
        public int BLBottom
        {
            get { return blBottom; }
            set
            {
                blBottom = value;
                FiredProperty("BLBottom");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only with a handler attached and a non-empty name. It is private, so only the
        /// Height, Width and BL setters reach it.
        /// </summary>
        private void FiredProperty(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
