using TalleTor;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using TalleTor.Constants;
using System.Xml.Linq;

namespace PrivoLia
{
    ///<summary>
    ///Class for MonthlyPRStatusReportViewModel.
    ///</summary>
    public class MonthlyPRStatusReportViewModel
    {
        //Variable Declarations.
        public MonthlyPRStatusReportData _summaryData;//Population Data for PR Summary.
        public ListHelper lh;//Helper to handle PR Population List.
        public List<CommonMstData> DivisionList;
        public List<CommonMstData> CostCentresList;//Population Data for Cost Centre.

        public List<MonthlyPRStatusReportData> _summaryDataSource;

        ///<summary>
        ///Constructor for MonthlyPRStatusReportViewModel class
        ///</summary>
        public MonthlyPRStatusReportViewModel()
        {
            lh = new ListHelper();
            CostCentresList = new List<CommonMstData>();
            _summaryData = new MonthlyPRStatusReportData();

            DivisionList = new List<CommonMstData>();
            _summaryDataSource = new List<MonthlyPRStatusReportData>();
            // The list holds this one summary record itself, so changes made through _summaryData
            // also show in _summaryDataSource.
            _summaryDataSource.Add(_summaryData);

            // Must run after lh is created above, since loading uses it; the lists it returns
            // replace the empty ones assigned earlier.
            AssignDataToComboBoxItemsSourceList();
        }

        ///<summary>
        ///Function to load the cost centre and division lists
        ///</summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            //Assign List To View
            CostCentresList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.CostCentre);
            DivisionList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Division);
        }


        ///<summary>
        ///Function to build the report filter Xml element
        ///</summary>
        public XElement GetReportFilterXElement(string Month, string Year)
        {
            // XAttribute throws if Month or Year is null, so callers must pass values. The menu
            // item id is converted to int so the attribute holds the number, not the enum name.
            XElement xmlData = new XElement("Data",
                            new XElement("ReportData",
                                new XAttribute("Month", Month),
                                new XAttribute("Year", Year),
                                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PRStatusReport))
                                ));
            return xmlData;
        }
    }
}
