/*
 * Holds the configuration for a master screen as nested value types: the top struct carries lists
 * of header and body groups plus a JSON string, and each group pairs an address and tab name with
 * its own list of column properties.
 */
using System.Collections.Generic;
using System.Windows.Controls;
namespace ZendaVan.Masters
{
    public struct MstFeaturesData
    {
        public List<MstHeaderFeaturesData> MstHeaderColsList;
        public List<MstBodyFeaturesData> MstBodyColsList;
        public string configJSONFormat;
        /// <summary>
        /// The argument is not read; calling this constructor instead of using default gives empty
        /// lists and an empty string, whereas a default struct leaves them null.
        /// </summary>
        public MstFeaturesData(object UC)
        {
            this.MstHeaderColsList = new List<MstHeaderFeaturesData>();
            this.MstBodyColsList = new List<MstBodyFeaturesData>();
            configJSONFormat = string.Empty;
        }
    }
    public struct MstHeaderFeaturesData
    {
        public string address;
        public string TabName;
        public List<MstColumnPropertiesData> headerColsList;
        public MstHeaderFeaturesData(object test)
        {
            this.address = string.Empty;
            this.TabName = string.Empty;
            this.headerColsList = new List<MstColumnPropertiesData>();
        }
    }
    public struct MstBodyFeaturesData
    {
        public string address;
        public string TabName;
        public List<MstColumnPropertiesData> bodyColsList;
        public MstBodyFeaturesData(object test)
        {
            this.address = string.Empty;
            this.TabName = string.Empty;
            this.bodyColsList = new List<MstColumnPropertiesData>();
        }
    }
}
