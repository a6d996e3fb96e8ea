/*
 * Supplies the choices for pay slip report selection: twelve month names, the years 2015 to 2050,
 * and the pay locations that the constructor loads once through ListHelper.
 * GetComboCBPayLocationsList turns those locations into selection entries, led by an "All" entry
 * with id 0. GetMonthName maps a 1-based month number to the same names that MonthsList holds. The
 * report list starts empty, and the summary list starts with one shared summary row.
 */
using System.Collections.Generic;
using PrivoLia.PayRollModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;


namespace PrivoLia
{
    public class PaySlipReportsViewModel
    {
        /// <summary>
        /// Lists in Combo
        /// </summary>
        public List<string> MonthsList;
        public List<int> YearsList;
        public List<CommonMstData> PayLocationsList;
        /// <summary>
        /// Starts empty. GetComboCBPayLocationsList returns a new list and does not fill this
        /// field, so a caller must assign the result.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCBPayLocationsList;


        public EmployeeInfoListingData _summaryData;
        public List<EmployeeInfoListingData> _reportDataSource;
        public List<EmployeeInfoListingData> _summaryDataSource;

        private ListHelper lh;
        public PaySlipReportsViewModel()
        {
            lh = new ListHelper();
            MonthsList = GetMonthsList();
            YearsList = GetYearsList();
            // Get List of PayLocations
            PayLocationsList = lh.GetCommonMstDataList(MstTypeId.PayLocation);
            ComboCBPayLocationsList = new List<ReportSelectionCommonMstData>();

            _summaryData = new EmployeeInfoListingData();
            _reportDataSource = new List<EmployeeInfoListingData>();
            _summaryDataSource = new List<EmployeeInfoListingData>();
            // The list holds the _summaryData instance itself, so setting fields on _summaryData
            // changes the single row in _summaryDataSource.
            _summaryDataSource.Add(_summaryData);
        }

        private List<string> GetMonthsList()
        {
            // January is at index 0, so MonthsList[m - 1] equals GetMonthName(m) for every m from
            // 1 to 12.
            var months = new List<string>();
            months.Add("January");
            months.Add("February");
            months.Add("March");
            months.Add("April");
            months.Add("May");
            months.Add("June");
            months.Add("July");
            months.Add("August");
            months.Add("September");
            months.Add("October");
            months.Add("November");
            months.Add("December");
            return months;
        }

        private List<int> GetYearsList()
        {
            var years = new List<int>();
            // Both bounds are inclusive, which gives 36 years.
            for (int i = 2015; i <= 2050; i++)
            {
                years.Add(i);
            }

            return years;
        }

        public List<ReportSelectionCommonMstData> GetComboCBPayLocationsList()
        {
            var payLocCommList = new List<ReportSelectionCommonMstData>();
            // For ReportSelection all given
            payLocCommList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in PayLocationsList)
            {
                var payLoc = new ReportSelectionCommonMstData(data.Id, data.Name);
                // TypeId and GroupId are copied separately because the constructor used here takes
                // only the id and the name.
                payLoc.TypeId = data.TypeId;
                payLoc.GroupId = data.GroupId;
                payLocCommList.Add(payLoc);
            }

            return payLocCommList;
        }

        public string GetMonthName(int month)
        {
            // Month numbers are 1-based, so 3 gives "March". Any value outside 1 to 12, such as 0
            // or 13, falls to the default case and returns an empty string instead of throwing.
            switch (month)
            {
                case (1):
                    string Jan = "January";
                    return Jan;
                case (2):
                    string Feb = "February";
                    return Feb;
                case (3):
                    string Mar = "March";
                    return Mar;
                case (4):
                    string Apr = "April";
                    return Apr;
                case (5):
                    string May = "May";
                    return May;
                case (6):
                    string Jun = "June";
                    return Jun;
                case (7):
                    string Jul = "July";
                    return Jul;
                case (8):
                    string Aug = "August";
                    return Aug;
                case (9):
                    string Sep = "September";
                    return Sep;
                case (10):
                    string Oct = "October";
                    return Oct;
                case (11):
                    string Nov = "November";
                    return Nov;
                case (12):
                    string Dec = "December";
                    return Dec;
                default:
                    return string.Empty;
            }
        }
    }
}
