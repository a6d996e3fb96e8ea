using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
namespace TalleTor.Rules
{
    /// <summary>
    /// To manage all controls in the control panel
    /// </summary>
    public interface IImport
    {
        /// <summary>
        /// To save the product information in ItemInformation Table
        /// </summary>
        int SaveMaster();
        /// <summary>
        /// To find path and filename
        /// </summary>
        void Browse();
        /// <summary>
        /// To validate input value
        /// </summary>
        bool ValidateMaster();
        /// <summary>
        /// To generate sample file
        /// </summary>
        bool GenerateSampleFile();
        /// <summary>
        /// Clear all the input fields in the control panel
        /// </summary>
        void ClearAllControls();
        /// <summary>
        /// Configure Menu Wise
        /// </summary>
        bool ConfigureImport();
    }
}
