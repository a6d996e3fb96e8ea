/*
 * Shows a small modal window with three buttons, Import Columns, GSF and Browse. Each button
 * passes its click to the matching method of the IFImport object given to the constructor. The
 * constructor builds and shows the window itself, so it returns only after the window closes. If
 * the import object is null, the buttons do nothing.
 */
using GarlaRex.ControlFactory;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.LandevelDesigner
{
    public class LandevelTransImportWindowUC : IDisposable
    {
        GarlaRex.Rules.IFImport _iImport;
        CustomWindow win;

        /// <summary>
        /// The stored object must be set before GetImportButtonsWindow, because the click handlers
        /// can fire while ShowDialog is still blocking.
        /// </summary>
        public LandevelTransImportWindowUC(GarlaRex.Rules.IFImport iimport)
        {
            _iImport = iimport;
            GetImportButtonsWindow();
        }

        void GetImportButtonsWindow()
        {            
            CustomGrid mainGrid = new CustomGrid();
            VerticalWrapPanel vwp = new VerticalWrapPanel();
            vwp.HorizontalAlignment = HorizontalAlignment.Center;

            CustomButton btnImportRows = new CustomButton();
            btnImportRows.Content = "Import Columns";
            btnImportRows.Click += btnImportColumns_Click;
            vwp.Children.Add(btnImportRows);
            vwp.Margin = new Thickness(5, 10, 5, 5);
            btnImportRows.Height = 30;
            btnImportRows.Width = 150;


            CustomButton btnGSF = new CustomButton();
            btnGSF.Content = "GSF";
            btnGSF.Click += btnGSF_Click;
            vwp.Children.Add(btnGSF);            
            btnGSF.Height = 30;
            btnGSF.Width = 150;

            CustomButton btnBrowse = new CustomButton();
            btnBrowse.Content = "Browse";
            btnBrowse.Click += btnBrowse_Click;
            vwp.Children.Add(btnBrowse);
            btnBrowse.Height = 30;
            btnBrowse.Width = 150;


            mainGrid.Children.Add(vwp);
            // The first caption is empty here, while the columns dialog passes "Ok" in this
            // position; no Ok handler is attached.
            win = new CustomWindow(mainGrid, "", "Close", "Import Buttons");
            win.MaxHeight = 250;
            win.MaxWidth = 350;
            win.ShowDialog();
        }

        void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            if (_iImport != null)
            {
                // Browse is the only action that receives the window.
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
