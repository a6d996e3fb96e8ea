/*
 * Shows a list of server names: the constructor that takes a list binds those strings to a new
 * ListBox and places it in availableServersGrid.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZalmeVik
{
    /// <summary>
    /// Interaction logic for AvailableServersUC.xaml
    /// </summary>
    public partial class AvailableServersUC : UserControl
    {
        public ListBox listBox;

        public AvailableServersUC()
        {
            InitializeComponent();
            // Here the ListBox is created but not added to the grid, so it shows nothing until a
            // caller places it somewhere.
            listBox = new ListBox();
        }
        public AvailableServersUC(List<string> serversList)
        {
            InitializeComponent();
            listBox = new ListBox();
            listBox.DataContext = serversList;
            listBox.ItemsSource = serversList;
            availableServersGrid.Children.Add(listBox);
        }
    }
}
