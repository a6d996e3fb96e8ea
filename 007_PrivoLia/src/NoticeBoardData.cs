using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A notice of the notice board: its date and four lines of text.
    /// </summary>
    public class NoticeBoardData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private NoticeBoardViewModel _viewModel;

        public NoticeBoardData(NoticeBoardViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private DateTime date = DateTime.Now;
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }

        private string narration1 = string.Empty;
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }

        private string narration2 = string.Empty;
        public string Narration2 { get { return narration2; } set { narration2 = value; FirePropertyChanged("Narration2"); } }

        private string narration3 = string.Empty;
        public string Narration3 { get { return narration3; } set { narration3 = value; FirePropertyChanged("Narration3"); } }

        private string narration4 = string.Empty;
        public string Narration4 { get { return narration4; } set { narration4 = value; FirePropertyChanged("Narration4"); } }

        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }
    }
}
