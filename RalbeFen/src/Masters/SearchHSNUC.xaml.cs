/*
 * A user control, shown in a modal window, that lets the user look up HSN entries by code or by
 * description. The constructor binds a header object to the input panel and wraps the control in a
 * window. It then blocks in ShowDialog until the window closes. Both search buttons check their
 * own field, then call ResultProcess. ResultProcess sends the text to a stored procedure as XML
 * and fills the grid from the XML it gets back. Clear empties the bound header fields.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for SearchHSNUC.xaml
    /// </summary>
    public partial class SearchHSNUC : UserControl
    {
        public ObservableCollection<SearchHSNData> _hsnDataSource;
        public SearchHSNData _headerData;
        public CustomWindow cwin;
        MSGHelper msh;
        DataConnHelper _dch;
        public ObservableCollection<SearchHSNData> _hsnList;

        /// <summary>
        /// ShowDialog is the last step, so the constructor does not return until the window closes.
        /// All setup must come before it. The hsn argument is not read.
        /// </summary>
        public SearchHSNUC(string hsn)
        {
            InitializeComponent();
            _hsnList = new ObservableCollection<SearchHSNData>();
            _headerData = new SearchHSNData();
            wpHeader.DataContext = _headerData;

            _hsnDataSource = new ObservableCollection<SearchHSNData>();
            _hsnDataSource.Add(_headerData);

            msh = new MSGHelper();
            _dch = new DataConnHelper();

            cwin = new CustomWindow(this, "Ok", "Close", "Search HSN");
            cwin.Width = 700;
            cwin.Height = 500;

            // Only the Ok button is wired here; the Close button is handled by the window.
            this.cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // OKClicked is set before Close, so code that runs after ShowDialog can tell Ok from
            // Close.
            cwin.OKClicked = true;
            cwin.Close();
        }

        private async void btnSearchByHSN_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_headerData.SearchHSN))
            {
                await ResultProcess(true);
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter HSN.");
            }
        }

        async Task ResultProcess(bool isHSN)
        {
            // Both fields are wrapped in % wildcards and sent whichever search runs. For example,
            // typing 0401 sends "%0401%", and an empty description becomes "%".
            string hsn = "%" + _headerData.SearchHSN + "%";
            string descript = "%" + _headerData.Description + "%";
            XElement clientXE = new XElement("HSNData", new XAttribute("HSN", hsn), new XAttribute("Description", descript));
            string fusilResult = string.Empty;
            // isHSN chooses only the transaction type sent with the same stored procedure: the
            // GetHSN enum name, or the literal "GetHSNByDescData".
            if (isHSN)
                fusilResult = await _dch.GetXMLResultFromClientAuthDB(SPName.SP0000_General_Master.ToString(), clientXE, TransType.GetHSN.ToString());
            else
                fusilResult = await _dch.GetXMLResultFromClientAuthDB(SPName.SP0000_General_Master.ToString(), clientXE, "GetHSNByDescData");


            // If the result is null or empty, the grid keeps the rows from the previous search.
            if (fusilResult != null && !string.IsNullOrEmpty(fusilResult))
            {
                // Each search builds a new collection, so old results are replaced, not added to.
                _hsnList = new ObservableCollection<SearchHSNData>();
                XElement xelementResult = XElement.Parse(fusilResult);

                foreach (XElement element in xelementResult.Elements())
                {
                    SearchHSNData dataTableResult = new SearchHSNData();
                    // Each child element of the result must carry both attributes; Value is read
                    // directly from what Attribute returns.
                    dataTableResult.BHSNName = element.Attribute("BHSNName").Value;
                    dataTableResult.BHSNDescription = element.Attribute("BHSNDescription").Value;
                    _hsnList.Add(dataTableResult);
                }
                dgBody.ItemsSource = _hsnList;
            }
        }
            private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearProcess();
        }

        private void ClearProcess()
        {
            // Only the bound header fields are emptied; the grid's rows stay as they are.
            _headerData.SearchHSN = string.Empty;
            _headerData.Description = string.Empty;
            _headerData.BHSNName = string.Empty;
            _headerData.BHSNDescription = string.Empty;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {

        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private async void btnSearchByDescription_Click(object sender, RoutedEventArgs e)
        {
            // Works like the HSN search, but checks Description and passes false.
            if (!string.IsNullOrEmpty(_headerData.Description))
            {
                await ResultProcess(false);
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please enter Description.");
            }
        }
    }
}
