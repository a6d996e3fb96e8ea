/*
 * Holds the data behind a formatted-report view: one header record plus two observable collections
 * for sheet details and report columns, all created by the constructor.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Collections.ObjectModel;

namespace GarlaRex.UserReports
{
    public class FormattedReportViewModel
    {
        public LandevelFormattingReportsData headerData;
        public ObservableCollection<LandevelFormattingReportsData> dgSheetDetailsList;
        public ObservableCollection<LandevelFormattingReportsData> dgReportColumnslist;
        
        public FormattedReportViewModel()
        {
            headerData = new LandevelFormattingReportsData();
            dgSheetDetailsList = new ObservableCollection<LandevelFormattingReportsData>();
            dgReportColumnslist = new ObservableCollection<LandevelFormattingReportsData>();
        }

        /// <summary>
        /// Empties the existing collections rather than replacing them, so holders of references
        /// see the reset. Each list ends with one blank entry, and the header's FilePath is
        /// cleared.
        /// </summary>
        public void Clear()
        {
            dgSheetDetailsList.Clear();
            dgReportColumnslist.Clear();
            headerData.FilePath = string.Empty;
            dgSheetDetailsList.Add(new LandevelFormattingReportsData());
            dgReportColumnslist.Add(new LandevelFormattingReportsData());
        }
    }
}
