using System.ComponentModel;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The narration that the narration short-cut window binds its text box to.
    /// </summary>
    public class NarrationData : INotifyPropertyChanged
    {
        private string narration1;
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Narration1"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
