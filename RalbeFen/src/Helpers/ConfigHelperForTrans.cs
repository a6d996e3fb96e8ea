using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using ZendaVan.BriroRen.TransHelper;
using TransConfigHelper = GarlaRex.Helpers.TransConfigHelper;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The configuration helper under the name the RalbeFen screens use: GarlaRex's
    /// ConfigurationHelper, with the report layout, transaction configuration, pending id and
    /// negative stock window and document attachments that the transaction and report screens
    /// call on it.
    /// </summary>
    public partial class ConfigHelperForTrans : ConfigurationHelper
    {
        public bool DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DevExpGridControl dgReport, XElement xele) => new ReportConfigHelper().DynamicConfigurationInReportsLayOut(fmData, uc, dgReport, xele);
        public void DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DataGrid dg, XElement xele) => new ReportConfigHelper().DynamicConfigurationInReportsLayOut(fmData, uc, dg, xele);
        public void ConfigurationInMaster(int masterTypeId) => new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);

        /// <summary>
        /// Opens the transaction configuration of the screen; a screen without a base menu item
        /// keeps Save As. Returns true when the configuration was saved.
        /// </summary>
        public bool GetTransactionConfigurationForGroupFiltering(LandevelMenuItemData fmData, UserControl uc)
        {
            if (fmData.BaseMenuItemId > 0)
                return new TransConfigHelper().ConfigurationInTransactions(fmData, uc);
            return new TransConfigHelper().ConfigurationInTransactions(fmData, uc, 1);
        }

        /// <summary>
        /// Lists the products that would go into negative stock. Where negative stock is not
        /// allowed the window only informs and the result is true (the save stops); as a warning
        /// it returns true when the user chooses to save anyway.
        /// </summary>
        public bool NegativeBalancesListWindow(List<NegativeBalancesData> negativeBalancesList, bool doNotAllowNegativeStock)
        {
            Label lbl = new Label();
            lbl.Content = doNotAllowNegativeStock ? "Transaction could not be saved. \n The below products have negative stock." : "The below products have negative stock. \n Are you sure to save the transaction?";
            lbl.FontSize = 14;
            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.IsReadOnly = true;
            dg.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            dg.Columns.Add(new EntryDataGridTextColumn { Header = "Product", Width = 200, Binding = new Binding("Product") });
            dg.Columns.Add(new EntryDataGridTextColumn { Header = "Description", Width = 200, Binding = new Binding("Description") });
            dg.ItemsSource = negativeBalancesList;

            Grid gr = new Grid();
            gr.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.25, GridUnitType.Star) });
            gr.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.75, GridUnitType.Star) });
            gr.Children.Add(lbl);
            gr.Children.Add(dg);
            Grid.SetRow(dg, 1);
            CustomWindow win = new CustomWindow(gr, doNotAllowNegativeStock ? string.Empty : "Ok", "Cancel", doNotAllowNegativeStock ? "Message" : "Warning");
            win.Height = 350;
            win.Width = 550;
            win.ShowDialog();
            return doNotAllowNegativeStock || win.OKClicked;
        }

        /// <summary>
        /// Lists the vouchers whose pendings were already executed by another voucher (each
        /// row's Description is the voucher number); the save stops, so the window only informs.
        /// </summary>
        public void PendingsExecutedWindow(List<NegativeBalancesData> executedList)
        {
            Label lbl = new Label();
            lbl.Content = "Transaction could not be saved. \n The pendings are already executed in the below vouchers.";
            lbl.FontSize = 14;
            EntryDataGrid dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.IsReadOnly = true;
            dg.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            dg.Columns.Add(new EntryDataGridTextColumn { Header = "Voucher No", Width = 200, Binding = new Binding("Description") });
            dg.ItemsSource = executedList;

            Grid gr = new Grid();
            gr.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.25, GridUnitType.Star) });
            gr.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.75, GridUnitType.Star) });
            gr.Children.Add(lbl);
            gr.Children.Add(dg);
            Grid.SetRow(dg, 1);
            CustomWindow win = new CustomWindow(gr, string.Empty, "Cancel", "Message");
            win.Height = 350;
            win.Width = 550;
            win.ShowDialog();
        }

        /// <summary>
        /// The report layout of a report shown in a plain grid, as DynamicConfigurationInReportsLayOut
        /// takes it for such a grid.
        /// </summary>
        public void ConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DataGrid dg) => DynamicConfigurationInReportsLayOut(fmData, uc, dg, null);

        /// <summary>
        /// The voucher's three document slots: each shows the attached file's name, and Browse picks
        /// another file. On Ok a picked file is attached under the program's Documents folder (the
        /// path the voucher stores); the file is copied there when the voucher is saved.
        /// </summary>
        public DocumentAttachment GetDocumentAttachmentData(DocumentAttachment data)
        {
            if (data == null) data = new DocumentAttachment();
            string[] docPaths = { data.DocPath1, data.DocPath2, data.DocPath3 };
            string[] picked = new string[3];
            Grid gr = new Grid();
            gr.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            gr.ColumnDefinitions.Add(new ColumnDefinition());
            gr.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            for (int i = 0; i < 3; i++)
            {
                int n = i;
                gr.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                Label lbl = new Label { Content = "Document " + (n + 1) };
                TextBox txt = new TextBox { Text = docPaths[n], IsReadOnly = true, Width = 300 };
                Button btn = new Button { Content = "Browse", Width = 80 };
                btn.Click += (s, e) =>
                {
                    Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
                    if (ofd.ShowDialog() == true)
                    {
                        picked[n] = ofd.FileName;
                        txt.Text = Path.GetFileName(ofd.FileName);
                    }
                };
                foreach (UIElement el in new UIElement[] { lbl, txt, btn })
                {
                    Grid.SetRow(el, n);
                    Grid.SetColumn(el, gr.Children.Count % 3);
                    gr.Children.Add(el);
                }
            }
            CustomWindow win = new CustomWindow(gr, "Ok", "Cancel", "Document Attachment");
            win.Height = 250;
            win.Width = 550;
            win.ShowDialog();
            if (win.OKClicked)
            {
                string documentsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documents");
                if (picked[0] != null) { data.ImagePath1 = picked[0]; data.DocPath1 = Path.GetFileName(picked[0]); data.DestinationPath1 = data.DocumentPath1 = Path.Combine(documentsPath, data.DocPath1); }
                if (picked[1] != null) { data.ImagePath2 = picked[1]; data.DocPath2 = Path.GetFileName(picked[1]); data.DestinationPath2 = data.DocumentPath2 = Path.Combine(documentsPath, data.DocPath2); }
                if (picked[2] != null) { data.ImagePath3 = picked[2]; data.DocPath3 = Path.GetFileName(picked[2]); data.DestinationPath3 = data.DocumentPath3 = Path.Combine(documentsPath, data.DocPath3); }
            }
            return data;
        }

        /// <summary>
        /// Copies each newly picked document to its place under the Documents folder.
        /// </summary>
        public void DocumentAttachmentDataSaving(DocumentAttachment data)
        {
            foreach (string[] doc in new[] { new[] { data.ImagePath1, data.DestinationPath1 }, new[] { data.ImagePath2, data.DestinationPath2 }, new[] { data.ImagePath3, data.DestinationPath3 } })
            {
                if (string.IsNullOrEmpty(doc[0]) || string.IsNullOrEmpty(doc[1]) || doc[0] == doc[1])
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(doc[1]));
                File.Copy(doc[0], doc[1], true);
            }
        }

        // The reports whose grid control is handed on as its DevExpress base type.
        public bool DynamicConfigurationInReportsLayOut(LandevelMenuItemData fmData, UserControl uc, DevExpress.Xpf.Grid.GridControl grid, XElement xele) => DynamicConfigurationInReportsLayOut(fmData, uc, grid as DevExpGridControl, xele);
    }
}
