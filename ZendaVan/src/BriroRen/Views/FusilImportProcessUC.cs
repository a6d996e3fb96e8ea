/*
 * Shows a modal window with three buttons, Import Columns, GSF and Browse, each of which calls the
 * matching method on the IFusilImport given to the constructor. The window is built and shown from
 * inside the constructor, and ShowDialog blocks, so construction only finishes once the window is
 * closed. Clicks arrive while the dialog is open, and Browse also passes the window itself.
 * Dispose releases nothing.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Windows;
using System.Windows.Controls;


namespace ZendaVan.BriroRen.Views
{
    public class FusilImportProcessUC : IDisposable
    {
        /// <summary>
        /// Can be null; the click handlers check it, so with null the buttons do nothing instead of
        /// throwing.
        /// </summary>
        IFusilImport _iImport;
        GarlaRex.ControlFactory.CustomWindow win;

        public FusilImportProcessUC(IFusilImport iimport) {
            _iImport = iimport;

            GetImportButtonsWindow();
        }

        private void GetImportButtonsWindow()
        {
            CustomGrid cuGrid = new CustomGrid();

            VerticalWrapPanel oVwp = new VerticalWrapPanel();
            oVwp.HorizontalAlignment = HorizontalAlignment.Center;

            CustomButton btnImportColumns = new CustomButton()
            {
                Content = "Import Columns"
            };
            btnImportColumns.Click += new RoutedEventHandler(btnImportColumns_Click);
            oVwp.Children.Add(btnImportColumns);
            oVwp.Margin = new Thickness(5, 10, 5, 5);
            btnImportColumns.Height = 30;
            btnImportColumns.Width = 150;

            CustomButton btnGSF = new CustomButton()
            {
                Content = "GSF"
            };
            btnGSF.Click += new RoutedEventHandler(btnGSF_Click);
            oVwp.Children.Add(btnGSF);
            btnGSF.Height = 30;
            btnGSF.Width = 150;

            CustomButton btnBrowse = new CustomButton()
            {
                Content = "Browse"
            };
            btnBrowse.Click += new RoutedEventHandler(btnBrowse_Click);
            oVwp.Children.Add(btnBrowse);
            btnBrowse.Height = 30;
            btnBrowse.Width = 150;

            cuGrid.Children.Add(oVwp);

            // win must be assigned before ShowDialog, because Browse clicks pass this field along
            // while the dialog is open.
            win = new CustomWindow(cuGrid, "Ok", "Close", "Import Buttons");

            win.MaxHeight = 250;
            win.MaxWidth = 350;

            // Blocks until the user closes the window.
            win.ShowDialog();
        }

        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.BrowseAndImport(win);
            }
        }

        void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.GSF();
            }
        }

        void btnImportColumns_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                _iImport.ImportColumns();
            }
        }

        public void Dispose()
        {
        }
    }

}
