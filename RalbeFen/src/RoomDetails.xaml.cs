/*
 * Shows one room's details and reservation data as name/value rows in a report grid, with
 * per-column text filtering and print support. The room-id constructor adds four columns, then
 * sends a RoomData request XML to a stored procedure through DataConnHelper. It turns each
 * attribute of the returned RoomDetails and RoomReservation elements into a RoomDetailsData row in
 * the view model's list. Pressing Enter in a column filter box stores that column's text in
 * filterDict, and GetFilterList re-filters the full list into classList, which the grid, print and
 * export members all read. The two-argument constructor builds only two columns and sends the same
 * request with a different type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Helpers;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
using TalleTor;
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using System.Windows.Media.Effects;
using ValdaVio;
using FenlaTra;
using System.IO.Packaging;
using Microsoft.Win32;
using BrivaVio;
using ZendaVan;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomDetails.xaml
    /// </summary>
    public partial class RoomDetails : UserControl
    {
        /// <summary>
        /// Stays 0 in this class; it is only passed to NewPrintHelper when printing.
        /// </summary>
        int _menuItemId = 0;

        /// <summary>
        /// Holds _roomDetailsDataSource (all loaded rows, never filtered), plus _summaryDataSource
        /// and _summaryData used for the initial grid, the footer and printing.
        /// </summary>
        DynamicRoomserviceViewModel _viewModel;

        ConfigurationHelper ch;
        DataConnHelper dch;

        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Maps a filter column name such as "dgRoomCheckIn" to its lowercased filter text; a
        /// column has at most one entry, and an entry is removed when its text is emptied.
        /// </summary>
        Dictionary<string, string> filterDict = new Dictionary<string, string>();

        /// <summary>
        /// The rows currently shown after filtering; print, export and email check it for null or
        /// empty.
        /// </summary>
        List<RoomDetailsData> classList = new List<RoomDetailsData>();
        private long _roomId;
        #region Initializing

        /// <summary>
        /// Creates no view model, helpers or XAML content, so any member that uses them needs one
        /// of the room-id constructors.
        /// </summary>
        public RoomDetails()
        {
        }
        /// <summary>
        /// Columns are added before the data load so the rows bound by GetRoomDetailsData have
        /// columns to show; the Enter-key and row-numbering handlers are attached only in this
        /// overload.
        /// </summary>
        public RoomDetails(long roomId)
        {
            InitializeComponent();
            _roomId = roomId;
            _viewModel = new DynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            dynamicReport.dgReport.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            // Temporary binding; GetRoomDetailsData replaces it with the loaded rows when the
            // database returns output.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

            dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);
            ApplyingConfiguration();
            GetRoomDetailsData();
        }
        /// <summary>
        /// The value of e is never read; passing any bool selects this overload, which uses the
        /// two-column layout and the HDSPRoom type id and attaches no key or row handlers.
        /// </summary>
        public RoomDetails(long roomId, bool e)
        {
            InitializeComponent();
            _roomId = roomId;
            _viewModel = new DynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            dynamicReport.dgReport.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            ApplyingHSPConfiguration();
            GetHSPRoomDetailsData();
        }
        private void ApplyingHSPConfiguration()
        {
            dynamicReport.AddDataGridColumns(GetHSPColumnXElementList());
            
        }
        public XElement GetHSPColumnXElementList()
        {
            // Column layout as XML: two 150-wide Text columns bound to RoomCheckIn and
            // RoomCheckInValues, with no caption or total.
            string olap = " <ReportConfigurationData>" +
         " <StandardColumns>" +
            
            " <Column RNo='1' Binding='RoomCheckIn' ColumnName='RoomCheckIn' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
            " <Column RNo='2' Binding='RoomCheckInValues' ColumnName='RoomCheckInValues' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
            
          " </StandardColumns>" +
       " </ReportConfigurationData> ";
            return XElement.Parse(olap);
        }
        private void GetHSPRoomDetailsData()
        {
            // Builds <Room><RoomData TypeId="..." RoomId="..."/></Room> for the stored procedure.
            XElement roomxml = new XElement(
             "Room",
             new XElement("RoomData",
            new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.HDSPRoom)),
            new XAttribute("RoomId", _roomId)
            ));

            // Same procedure name and NEW transaction type as GetRoomDetailsData; only TypeId
            // differs.
            string spOutput = dch.GetResultFromDataBase(LandevelEnums.SPName.Landevel_sp_TransactionTraveller_SetTravellerTransaction.ToString(), roomxml, LandevelEnums.TransType.NEW.ToString());
            if (!String.IsNullOrEmpty(spOutput))
            {
                XElement xOutput = XElement.Parse(spOutput);

                if (xOutput != null && xOutput.HasElements)
                {
                    foreach (XElement newele in xOutput.Elements())
                    {
                       
                    }
                }
              
            }

        }

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // enterKeyChecked is a static flag on DynamicReportDataGrid; resetting it after
                // the search stops a later Enter from re-running the search unless the flag is set
                // again.
                if (ControlFactory.DynamicReportDataGrid.enterKeyChecked == true)
                {
                    DoSearch();
                    ControlFactory.DynamicReportDataGrid.enterKeyChecked = false;
                }
            }
        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion
        #region Filter

        private void DoSearch()
        {
            // The filtered column and its text come from static members of DynamicReportDataGrid,
            // not from the event arguments.
            string columnName = ControlFactory.DynamicReportDataGrid.textBoxName;

            string val = ControlFactory.DynamicReportDataGrid.textBoxtest.ToLower();

            // Non-empty text adds or overwrites this column's filter; empty text drops it, and
            // removing an absent key does nothing.
            if (!string.IsNullOrEmpty(val))
            {
                if (filterDict.ContainsKey(columnName))
                {
                    filterDict[columnName] = val;
                }
                else
                {
                    filterDict.Add(columnName, val);
                }
            }
            else
            {
                filterDict.Remove(columnName);
            }

            if (_viewModel != null)
            {
                // Filtering always restarts from the full list, so filters on several columns
                // combine and clearing one column's filter brings its rows back.
                classList = GetFilterList();
                dynamicReport.dgReport.ItemsSource = classList;

               

                // When nothing matches, one blank row is bound instead of an empty list; this also
                // makes classList.Count 1 afterwards.
                if (classList.Count == 0)
                {
                    classList.Add(new RoomDetailsData());
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }

            }
        }
        #endregion


        #region Customer Report
        private void ApplyingConfiguration()
        {
            dynamicReport.AddDataGridColumns(GetColumnXElementList());
        }
        public XElement GetColumnXElementList()
        {
            // Four 150-wide Text columns: the room detail name/value pair and the reservation
            // name/value pair.
            string olap = " <ReportConfigurationData>" +
         " <StandardColumns>" +
            
            " <Column RNo='1' Binding='RoomCheckIn' ColumnName='RoomCheckIn' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
            " <Column RNo='2' Binding='RoomCheckInValues' ColumnName='RoomCheckInValues' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
            " <Column RNo='3' Binding='RoomReservation' ColumnName='RoomReservation' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
            " <Column RNo='4' Binding='RoomReservationValues' ColumnName='RoomReservationValues' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
          " </StandardColumns>" +
       " </ReportConfigurationData> ";
            return XElement.Parse(olap);
        }

        /// <summary>
        /// Applies each stored filter in turn to the full row list. It reads the column's
        /// ButtonContent, found by its x:Name, as the filter mode and strips the two-character
        /// prefix to get the property name ("dgRoomCheckIn" becomes "RoomCheckIn"). Keys matching
        /// no case are skipped. With no filters it returns the view model's own list, so adding to
        /// classList then also adds to _roomDetailsDataSource.
        /// </summary>
        private List<RoomDetailsData> GetFilterList()
        {
            List<RoomDetailsData> _dgDataSource = _viewModel._roomDetailsDataSource;
            ReportFilterHelper helper = new ReportFilterHelper();
            string itemsource = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (var name in filterDict.Keys)
                {
                    string key = name.ToString();
                    switch (key)
                    {

                        
                        case "dgRoomCheckInValues":
                            itemsource = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            _dgDataSource = helper.GetStringFilterList(itemsource, _dgDataSource, key.Remove(0, 2), filterDict[key]).Cast<RoomDetailsData>().ToList();
                            break;
                        case "dgRoomCheckIn":
                            itemsource = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            _dgDataSource = helper.GetStringFilterList(itemsource, _dgDataSource, key.Remove(0, 2), filterDict[key]).Cast<RoomDetailsData>().ToList();
                            break;
                        case "dgRoomReservation":
                            itemsource = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            _dgDataSource = helper.GetStringFilterList(itemsource, _dgDataSource, key.Remove(0, 2), filterDict[key]).Cast<RoomDetailsData>().ToList();
                            break;
                        case "dgRoomReservationValues":
                            itemsource = (dynamicReport.dgReport.FindName(key) as ReportDataGridTextColumnNew).ButtonContent;
                            _dgDataSource = helper.GetStringFilterList(itemsource, _dgDataSource, key.Remove(0, 2), filterDict[key]).Cast<RoomDetailsData>().ToList();
                            break;
                        

                    }
                }
            }

            return _dgDataSource;
        }

        private void GetRoomDetailsData()
        {
            // Request XML with the RoomDetails type id and this room's id.
            XElement visitorxml = new XElement(
                                  "Room",
                                  new XElement("RoomData",
                                 new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.RoomDetails)),
                                 new XAttribute("RoomId", _roomId)
                                 
                                 ));


            // The output is read as a root whose RoomDetails and RoomReservation children each
            // contain elements whose attributes are name/value pairs; other child names are
            // ignored.
            string spOutput = dch.GetResultFromDataBase(LandevelEnums.SPName.Landevel_sp_TransactionTraveller_SetTravellerTransaction.ToString(), visitorxml, LandevelEnums.TransType.NEW.ToString());
            if (!String.IsNullOrEmpty(spOutput))
            {
                XElement xOutput = XElement.Parse(spOutput);

                if (xOutput != null && xOutput.HasElements)
                {
                    foreach (XElement newele in xOutput.Elements())
                    {
                        List<XElement> _rDetails = new List<XElement>();
                        if (newele.Name.ToString() == "RoomDetails")
                        {
                            foreach (XElement detailsele in newele.Elements())
                            {


                                if (detailsele != null && detailsele.HasAttributes)
                                {
                                    // Each attribute becomes a new row: for example, <D Floor="2"
                                    // Beds="3"/> adds two rows, ("Floor","2") and ("Beds","3").
                                    foreach (XAttribute attrib in detailsele.Attributes())
                                    {
                                        
                                        RoomDetailsData _query = new RoomDetailsData();
                                        _query.RoomCheckIn = attrib.Name.ToString();
                                        _query.RoomCheckInValues = attrib.Value;
                                        _viewModel._roomDetailsDataSource.Add(_query);
                                    }
                                }
                            }
                        }
                        else if (newele.Name.ToString() == "RoomReservation")
                        {
                            // i runs across all attributes of all reservation elements, pairing
                            // the nth reservation attribute with the nth existing row so both
                            // pairs share a line.
                            int i = 0;
                            foreach (XElement resvele in newele.Elements())
                            {

                                foreach (XAttribute attrib in resvele.Attributes())
                                {
                                    // Reservation attributes are placed only if detail rows
                                    // already exist, so RoomDetails must come before
                                    // RoomReservation in the output. Otherwise they are dropped.
                                    if (_viewModel._roomDetailsDataSource != null && _viewModel._roomDetailsDataSource.Count > 0)
                                    {
                                        // Example: with 3 detail rows and 5 reservation
                                        // attributes, the first 3 fill rows 0 to 2, and the last 2
                                        // become new rows with only the reservation columns set.
                                        if (i < _viewModel._roomDetailsDataSource.Count())
                                        {
                                            _viewModel._roomDetailsDataSource[i].RoomReservation = attrib.Name.ToString();
                                            _viewModel._roomDetailsDataSource[i].RoomReservationValues = attrib.Value;
                                            i++;
                                        }
                                        else
                                        {
                                            RoomDetailsData _query = new RoomDetailsData();
                                            _query.RoomReservation = attrib.Name.ToString();
                                            _query.RoomReservationValues = attrib.Value;
                                            _viewModel._roomDetailsDataSource.Add(_query);
                                            i++;
                                        }
                                    }

                                }


                            }

                        }


                        
                    }
                }
                List<RoomDetailsData> _dgDataSource = _viewModel._roomDetailsDataSource;

                // The grid is rebound only when the procedure returned output; otherwise it keeps
                // the summary source set in the constructor.
                classList = GetFilterList();
                // Setting null first forces the grid to reload even when classList is the same
                // list instance as the current source.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;

                if (classList.Count == 0)
                {
                    classList.Add(new RoomDetailsData());
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }

            }

        }

        /// <summary>
        /// Rebinds both grids to the summary source; filterDict and classList are left unchanged.
        /// </summary>
        private void ClearReportData()
        {
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
        }

        #endregion
        /// <summary>
        /// Clears the shared filter text boxes and discards every filter, then rebinds the full
        /// list. If that list is empty, it falls back to the summary source.
        /// </summary>
        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            ControlFactory.DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();
            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            }
            else
            {
                ClearReportData();
            }
        }

        #region Report Members

        /// <summary>
        /// ReportID, ReportOptions and ViewReport return fixed or stored values and read no report
        /// state.
        /// </summary>
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Prints only when classList has rows, passing _viewModel._summaryData on both sides of
        /// the rows. Otherwise it warns and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool retVal = false;
            NewPrintHelper printHelper = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                retVal = printHelper.PrintProcess(_viewModel._summaryData, classList, _viewModel._summaryData, true);
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Body.");
            }
            return retVal;
        }

        /// <summary>
        /// Returns an empty string in every case; its only visible effect is the warning when
        /// classList is null or empty.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
             

            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Warning, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns true whether or not rows exist; xele is not read.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            if (classList != null && classList.Count > 0)
            {
               
            }
            return true;
        }

        public bool SaveConfigSettings()
        {
            return true;
            
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Delegates to ClearReportData, which resets the bindings but not the loaded rows or
        /// filters.
        /// </summary>
        public void ClearReport()
        {
            ClearReportData();
        }
        #endregion


       
    }
}
