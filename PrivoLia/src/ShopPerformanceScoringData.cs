/*
 * Holds one shop performance scoring entry, with an observation, a weightage and a score plus
 * ErrorLabel and ToolTip text, and notifies binding listeners on every set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using TalleTor.Constants;

namespace PrivoLia
{
    #region ShopPerformanceScoring

    public class ShopPerformanceScoringData : INotifyPropertyChanged
    {
        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        private string observation = string.Empty;
        public string Observation
        {
            get { return observation; }
            set { observation = value; FirePropertyChanged("Observation"); }
        }

        /// <summary>
        /// Weightage and Score start at zero and are stored independently; no weighted total is
        /// computed here and no range is checked.
        /// </summary>
        private decimal weightage = 0m;
        public decimal Weightage
        {
            get { return weightage; }
            set { weightage = value; FirePropertyChanged("Weightage"); }
        }

        private decimal score = 0m;
        public decimal Score
        {
            get { return score; }
            set { score = value; FirePropertyChanged("Score"); }
        }

        /// <summary>
        /// Declared before the PropertyChanged event it reads, which C# allows; it skips raising
        /// when no handler is attached or the name is null or empty.
        /// </summary>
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
        public event PropertyChangedEventHandler PropertyChanged;
    }
    #endregion
}
