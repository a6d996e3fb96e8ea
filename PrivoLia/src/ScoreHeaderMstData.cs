/*
 * Holds a pair of decimal bounds, FromRange and ToRange, for a score header and notifies binding
 * listeners whenever either is set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TalleTor.Constants;

namespace PrivoLia
{
    #region ScoreHeader

    public class ScoreHeaderMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both bounds start at zero and no ordering is enforced, so FromRange may be set above
        /// ToRange; each setter notifies even when the value is unchanged.
        /// </summary>
        private decimal fromRange = 0m;
        public decimal FromRange
        {
            get { return fromRange; }
            set { fromRange = value; FirePropertyChanged("FromRange"); }
        }

        private decimal toRange = 0m;
        public decimal ToRange
        {
            get { return toRange; }
            set { toRange = value; FirePropertyChanged("ToRange"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if ((propertyName != null) && (propertyName.Length != 0))
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
    #endregion
}
