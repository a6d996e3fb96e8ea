/*
 * Shows a modal picker over the given database names. The constructor blocks in ShowDialog, so by
 * the time it returns the caller can read okClick and company to learn the choice.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FilesUpdater
{
    /// <summary>
    /// Interaction logic for MultiDatabaseWindow.xaml
    /// </summary>
    public partial class MultiDataBaseWindow : Window
    {
        public bool okClick = false;
        public string company = string.Empty;
        public MultiDataBaseWindow(List<string> dataBaseList)
        {
            InitializeComponent();
            comboDataBase.ItemsSource = dataBaseList;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            WindowStyle = WindowStyle.ToolWindow;
            // Preselects the first name so OK works at once; an empty list leaves the index at -1,
            // and OK then does nothing.
            if (dataBaseList.Count > 0) comboDataBase.SelectedIndex = 0;
            ShowDialog();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, OK leaves the window open.
            if (comboDataBase.SelectedIndex != -1)
            {
                okClick = true;
                company = comboDataBase.Text.ToString();
                Close();
            }
        }

        /// <summary>
        /// Cancel leaves okClick false and company empty.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
