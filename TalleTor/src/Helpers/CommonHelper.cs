/*
 * Parses XML without throwing and reads the backup folder from the first CompanyDetails row.
 */
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.Helpers
{
    public class CommonHelper
    {
      

        public XElement ConvertStringToXElement(string result)
        {
            try
            {
                return XElement.Parse(result);
            }
            catch 
            {
                // Null or malformed text gives null instead of an exception.
                return null;
            }
        }

        public string GetBackupLocation()
        {
            string backupPath = string.Empty;
            string FYQry = "select top(1) BackupLocation from dbo.CompanyDetails";
            GetDataBaseResultHelper getHelper = new GetDataBaseResultHelper();
            string backUpLoc = getHelper.GetResultFromDB(FYQry);
            // A null or empty query result becomes an empty string, never null.
            if (!string.IsNullOrEmpty(backUpLoc))
            {
                backupPath = backUpLoc;
            }
            return backupPath;
        }
    }
}
