/*
 * Sets up a small dialog for choosing a function column's data section and match conditions,
 * hosted in a PrintingCustomWindow. The constructor creates a FunctionColumnData and makes it
 * spFunction's DataContext. It then fills the section, condition and sub-condition combo boxes,
 * with the section defaulting to Body.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ValdaVio.Helper;

namespace ValdaVio
{
    /// <summary>
    /// Interaction logic for FunctionColumPropertyWindow.xaml
    /// </summary>
    public partial class FunctionColumPropertyWindow : UserControl
    {
        #region Feilds

        public PrintingCustomWindow cwin;
        /// <summary>
        /// Set as spFunction's DataContext, so XAML bindings under that panel resolve against this
        /// object.
        /// </summary>
        public FunctionColumnData _functionColumnData;

        #endregion


        #region Constructor


        public FunctionColumPropertyWindow()
        {
            InitializeComponent();
            cwin = new PrintingCustomWindow(this, "Ok", "Cancel", "Function Colum Property");
            cwin.Width = 200; cwin.Height = 380;
            // Created before GetDataList runs, because GetDataList writes the default section into
            // it; reversing the order would throw a null reference.
            _functionColumnData = new FunctionColumnData();
            spFunction.DataContext = _functionColumnData;
            GetDataList();
            GetConditionList();
            GetSubConditionList();
        }

        #endregion

        #region Declaration
        List<string> dataList;
        #endregion

        #region Methods

        public void GetDataList()
        {
            dataList = new List<string>();
            dataList.Add("Header");
            dataList.Add("Body");
            dataList.Add("Footer");
            dataList.Add("Charges Deductions");
            dataList.Add("Payments");
            dataList.Add("Bills Adjustments");
            comboData.ItemsSource = dataList;
            // Index 1 is 'Body', which becomes the preselected section, so the list must keep at
            // least two entries.
            _functionColumnData.Data = dataList[1];
        }
        public void GetConditionList()
        {
            List<string> cList = new List<string>();
            cList.Add("Contains");
            cList.Add("Equals");
            cList.Add("Not Equals");
            cList.Add("Doesn't Contains");
            comboCondition.ItemsSource = cList;
        }
        public void GetSubConditionList()
        {
            // A separate list from the one in GetConditionList, with the same four options, so
            // each combo box has its own source.
            List<string> cList = new List<string>();
            cList.Add("Contains");
            cList.Add("Equals");
            cList.Add("Not Equals");
            cList.Add("Doesn't Contains");
            comboSubCondition.ItemsSource = cList;
        }

        #endregion


    }


}
