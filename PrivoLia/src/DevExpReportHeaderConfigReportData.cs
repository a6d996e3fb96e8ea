/*
 * Report data class with only an empty constructor and no state.
 */
using TalleTor.Helpers;

namespace PrivoLia
{
    public class DevExpReportHeaderConfigReportData
    {
        public DevExpReportHeaderConfigReportData()
        {
           
        }
    }
}
