using System.Data.SqlClient;

namespace TalleTor.Rules
{
    /// <summary>
    /// To manage all controls in the control panel
    /// </summary>
    public interface ITools
    {
        /// <summary>
        /// To save the tools 
        /// </summary>
        int Save();
        /// <summary>
        /// Refresh control panel
        /// </summary>
        void Refresh();
        /// <summary>
        /// Clear all the input fields in the control panel
        /// </summary>
        void Clear();
        /// <summary>
        /// To Configure the Tools menu wise
        /// </summary>
        bool Configure();
        /// <summary>
        /// Validate inputs from the users
        /// </summary>
        bool Valid();
    }
}
