/*
 * Modal picker that lists the given database names in a combo box, preselects the first, and
 * blocks inside the constructor until closed. Callers read okClick and company after construction
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for MultiDataBaseWindow.xaml
    /// </summary>
    public partial class MultiDataBaseWindow : Window
    {
        /// <summary>
        /// Stays false unless OK is clicked while an item is selected, so Cancel and closing the
        /// window both read as no choice.
        /// </summary>
        public Boolean okClick = false;
        public string company = string.Empty;
        public MultiDataBaseWindow(List<string> dataBaseList)
        {
            InitializeComponent();
            comboDataBase.ItemsSource = dataBaseList;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.WindowStyle = WindowStyle.ToolWindow;
            if (dataBaseList.Count > 0)
                comboDataBase.SelectedIndex = 0;
            this.ShowDialog();
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (comboDataBase.SelectedIndex != -1)
            {
                okClick = true;
                company = comboDataBase.Text.ToString();
                this.Close();
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
