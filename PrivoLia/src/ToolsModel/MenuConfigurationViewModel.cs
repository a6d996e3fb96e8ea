/*
 * Holds three separate observable lists of MenuConfigurationData, for masters, transactions and
 * reports. Each is created empty in the constructor, ready for callers to fill.
 */
using System.Collections.ObjectModel;

namespace PrivoLia.ToolsModel
{
    public class MenuConfigurationViewModel
    {
        public ObservableCollection<MenuConfigurationData> dgMastersDataSource;
        public ObservableCollection<MenuConfigurationData> dgTransactionsDataSource;
        public ObservableCollection<MenuConfigurationData> dgReportsDataSource;

        public MenuConfigurationViewModel()
        {
            dgMastersDataSource = new ObservableCollection<MenuConfigurationData>();
            dgTransactionsDataSource = new ObservableCollection<MenuConfigurationData>();
            dgReportsDataSource = new ObservableCollection<MenuConfigurationData>();
        }
    }
}
