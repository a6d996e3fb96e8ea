using System;
using System.Data.SqlClient;
namespace TalleTor.Rules
{
    /// <summary>
    /// To manage all controls in the control panel
    /// </summary>
    public interface IMaster
    {
        /// <summary>
        /// Maser Type Id
        /// </summary>
        int MasterTypeId { get; set; }
        /// <summary>
        /// To save the product information in ItemInformation Table
        /// </summary>
        int SaveMaster();
        /// <summary>
        /// To save the all Configuration for selected master
        /// </summary>
        bool SaveConfiguration();
        /// <summary>
        /// Refresh control panel
        /// </summary>
        void Refresh();
        /// <summary>
        /// Clear all the input fields in the control panel
        /// </summary>
        void ClearAllControls();
        /// <summary>
        /// Show In-Active Master List
        /// </summary>
        void ShowInactiveMasters();
        /// <summary>
        /// Create a new Group
        /// </summary>
        void CreateGroup();
        /// <summary>
        /// Create a new Master
        /// </summary>
        void CreateMaster();
    }
}
