/*
 * Shows the room status summary of a new HSPRoomStatusReportViewModel in the dgBody grid and
 * numbers its rows.
 */
using PrivoLia;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPFreeRoomsWindowUC.xaml
    /// </summary>
    public partial class HSPFreeRoomsWindowUC : UserControl
    {
      #region Private Variables

      HSPRoomStatusReportViewModel _viewModel = null;

      #endregion

      /// <summary>
      /// This is the constructor of the class.
      /// </summary>
      public HSPFreeRoomsWindowUC()
      {
        InitializeComponent();

        _viewModel = new HSPRoomStatusReportViewModel();
        this.dgBody.DataContext = _viewModel._summaryData;

        this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
      }
      void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
      {
        // GetIndex is zero-based, so the first row reads "1"; the handler runs whenever a row
        // container loads, keeping labels in step with position.
        e.Row.Header = (e.Row.GetIndex() + 1).ToString();
      }
    }
}
