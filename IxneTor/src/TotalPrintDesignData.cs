using System.Windows.Controls;
using HashTable = System.Collections.Hashtable;
using IxneTor;

namespace IxneTor
{
    /// <summary>
    /// Total Print Design Data
    /// </summary>
    public class TotalPrintDesignData
    {
        /// <summary>
        /// Page Properities Data
        /// </summary>
        public PrintModeData _pagePropertiesData;
        public MyControlProperties headerProperties;

        /// <summary>
        /// Constructor of Total Print Design Data
        /// </summary>
        public TotalPrintDesignData()
        {
            // Only the page settings are created here. headerProperties stays null until a caller
            // assigns it.
            _pagePropertiesData = new PrintModeData();
        }
    }
}
