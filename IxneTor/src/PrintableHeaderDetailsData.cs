/*
 * Groups a header panel's properties with a list of per-column properties, both created empty so
 * callers can fill them without null checks.
 */
using System.Drawing.Printing;
using System.Windows.Documents;
using System.Collections.Generic;

namespace IxneTor
{
    public class PrintableHeaderDetailsData
    {
        // Local Public Variable Declarations
        public MyControlProperties gbPanelProperties;

        /// <summary>
        /// One entry per header column; starts empty.
        /// </summary>
        public List<MyControlProperties> headerColumnsList;

        public PrintableHeaderDetailsData()
        {
            this.gbPanelProperties = new MyControlProperties();
            this.headerColumnsList = new List<MyControlProperties>();
        }
    }
}
