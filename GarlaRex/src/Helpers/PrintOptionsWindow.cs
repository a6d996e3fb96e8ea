using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Lets the user tick the print formats to print, with their number of copies. After OK the
    /// ticked formats are in SelectedDesignList and their names in SelectedDesignNameList; after
    /// Cancel both stay empty.
    /// </summary>
    public class PrintOptionsWindow : Window
    {
        private ObservableCollection<PrintOptionsData> _printOptionsList;

        public List<string> SelectedDesignNameList { get; set; }

        public List<PrintOptionsData> SelectedDesignList { get; set; }

        public PrintOptionsWindow(ObservableCollection<PrintOptionsData> printOptionsList)
        {
            _printOptionsList = printOptionsList;
            SelectedDesignNameList = new List<string>();
            SelectedDesignList = new List<PrintOptionsData>();
            Title = "Print Options";
            Width = 450;
            Height = 300;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            DataGrid dgPrintOptions = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, ItemsSource = printOptionsList };
            dgPrintOptions.Columns.Add(new DataGridCheckBoxColumn { Header = "Select", Binding = new Binding("Select") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged } });
            dgPrintOptions.Columns.Add(new DataGridTextColumn { Header = "Print Format", Binding = new Binding("PrintFormatName"), IsReadOnly = true, Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            dgPrintOptions.Columns.Add(new DataGridTextColumn { Header = "No Of Copies", Binding = new Binding("NoOfCopies") });

            Button btnOk = new Button { Content = "Print", Width = 80, Margin = new Thickness(4), IsDefault = true };
            btnOk.Click += btnOk_Click;
            Button btnCancel = new Button { Content = "Cancel", Width = 80, Margin = new Thickness(4), IsCancel = true };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(btnOk);
            buttons.Children.Add(btnCancel);

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(dgPrintOptions);
            Content = panel;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SelectedDesignList = _printOptionsList.Where(x => x.Select).ToList();
            SelectedDesignNameList = SelectedDesignList.Select(x => x.PrintFormatName).ToList();
            DialogResult = true;
        }
    }
}
