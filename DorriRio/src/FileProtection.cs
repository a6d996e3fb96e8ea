using System;

namespace DorriRio {
    
    
    /// <summary>
    /// Database type
    /// </summary>
    public enum DataBaseType {
        
        /// <summary>
        ///Set the DataBase Type As Server
        /// </summary>
        [System.ComponentModel.Description("Server")]
        Server = 1,
        
        /// <summary>
        ///Set the DataBase Type As Client
        /// </summary>
        [System.ComponentModel.Description("Client")]
        Client = 2,
        
        /// <summary>
        ///Set the DataBase Type As Replication
        /// </summary>
        [System.ComponentModel.Description("Replication")]
        Replication = 3,
    }
    
    /// <summary>
    /// Status of a license request
    /// </summary>
    public enum LicenseRequestStatus {
        
        [System.ComponentModel.Description("Request")]
        Request = 0,
        
        [System.ComponentModel.Description("Issued")]
        Issued = 1,
        
        [System.ComponentModel.Description("Upgrade Request")]
        UpgradeRequest = 2,
        
        [System.ComponentModel.Description("ReIssue Request")]
        ReIssueRequest = 3,
        
        /// <summary>
        /// Cancel
        /// </summary>
        [System.ComponentModel.Description("Cancel")]
        Cancel = 7,
    }
    
    /// <summary>
    /// Status of a license
    /// </summary>
    public enum LicenseStatus {

        [System.ComponentModel.Description("Invalid License")]
        InvalidLicense = 0,

        [System.ComponentModel.Description("License To Be Generate")]
        LicenseToBeGenerate = 1,

        [System.ComponentModel.Description("License Issue Pending")]
        LicenseIssuePending = 2,

        [System.ComponentModel.Description("License Issued")]
        LicenseIssued = 3,

        [System.ComponentModel.Description("License Activated")]
        LicenseActivated = 4,

        [System.ComponentModel.Description("Fusil System")]
        LandevelSystem = 5,

        [System.ComponentModel.Description("License Deactivated")]
        LicenseDeactivated = 6,

        [System.ComponentModel.Description("License Pending")]
        LicensePending = 7,

    }
}
