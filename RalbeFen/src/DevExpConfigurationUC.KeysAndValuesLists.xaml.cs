/*
 * Collects the binding member names of report configuration entries flagged as keys or as values;
 * an entry with both flags appears in both lists.
 */
using TalleTor;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RalbeFen
{
    public partial class DevExpConfigurationUC : UserControl
    {
        /// <summary>
        /// The two methods below read only their parameter of the same name, not this field.
        /// </summary>
        ObservableCollection<DevExpReportConfigurationData> list;

        private List<string> GetKeysList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            var keys = new List<string>();

            // Input order and duplicates are kept, so an empty collection gives an empty list.
            foreach (var c in list)
                if (c.Keys)
                    keys.Add(c.BindingMember);

            return keys;
        }

        private List<string> GetValuesList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            var values = new List<string>();

            foreach (var c in list)
                if (c.Values)
                    values.Add(c.BindingMember);

            return values;
        }
    }
}
