/*
 * Wraps one MstType for data binding and raises PropertyChanged whenever the UserReport setter
 * runs. When handlers are attached and null is assigned, the notifier swaps in a new MstType
 * through the setter, so listeners get two UserReport events. With no handler attached, the null
 * value is kept.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace ZendaVan.Tools
{
    public class EditUserReportData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        MstType userReport = new MstType();
        public MstType UserReport
        {
            get { return userReport; }
            set
            {
                userReport = value;
                OnPropertyChanged("UserReport");

            }
        }

        private void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                    if (PropertyName.Equals("UserReport"))
                    {
                        if (UserReport == null)
                        {
                            UserReport = new MstType();
                        }
                    }
                }
            }
        }
    }
}
