using GarlaRex.ControlFactory;
using PrivoLia;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.EducationManagement.Transactions
{
    /// <summary>
    /// The fee collection screens' student search: the screen's students whose name or code
    /// holds the typed text; OK makes the chosen one the header's student. Written from its
    /// callers, which open cwin and read nothing back.
    /// </summary>
    public partial class FeeCollectionSearchStudentUC : UserControl
    {
        private EducationManagementViewModel _viewModel;
        public CustomWindow cwin;

        public FeeCollectionSearchStudentUC(EducationManagementViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            dgStudents.ItemsSource = _viewModel.StudentList;
            cwin = new CustomWindow(this, "Ok", "Close", "Search Student");
            cwin.btnOk.Click += BtnOk_Click;
        }

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = txtSearch.Text.Trim().ToLower();
            dgStudents.ItemsSource = _viewModel.StudentList.Where(x => (x.Name ?? string.Empty).ToLower().Contains(text)
                || (x.Code ?? string.Empty).ToLower().Contains(text)).ToList();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            CommonMstData student = dgStudents.SelectedItem as CommonMstData;
            if (student != null)
                _viewModel._headerData.Student = student;
        }
    }
}
