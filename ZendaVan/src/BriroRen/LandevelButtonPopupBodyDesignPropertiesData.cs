using System.ComponentModel;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// The properties of one body tab of a popup button's window: whether the grid keeps no
    /// default row and shows a footer (0 or 1), and the tab's caption.
    /// </summary>
    public class LandevelButtonPopupBodyDesignPropertiesData : INotifyPropertyChanged
    {
        private string tabName;
        private int donotRequiredDefaultRow;
        private int requiredFooter;
        private string tabItemName;

        public string TabName { get { return tabName; } set { tabName = value; FirePropertyChanged("TabName"); } }
        public int DonotRequiredDefaultRow { get { return donotRequiredDefaultRow; } set { donotRequiredDefaultRow = value; FirePropertyChanged("DonotRequiredDefaultRow"); } }
        public int RequiredFooter { get { return requiredFooter; } set { requiredFooter = value; FirePropertyChanged("RequiredFooter"); } }
        public string TabItemName { get { return tabItemName; } set { tabItemName = value; FirePropertyChanged("TabItemName"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
