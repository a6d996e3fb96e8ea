/*
 * A DataGridComboBoxColumn whose editing combo is editable and opens its list as soon as it
 * appears. It also stores configuration ids and strings for other code, marks required columns in
 * the header and sets which member of the items typed text is matched against. All these settings
 * go on the one editing style that the constructor creates.
 */
using System.Windows.Controls;
using TalleTor;
using System.Windows;
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridComboBoxColumn:DataGridComboBoxColumn
    {
        /// <summary>
        /// IsConfigurable starts as true, while the ids are 0 and the strings are empty until set.
        /// </summary>
        bool isConfigable = true;
        int configTypeId = 0;

        int rNoPosition = 0;
        private int typeId = 0;
        private int comboTypeId = 0;
        string groupId = string.Empty;
        string typeIds = string.Empty;
        public bool IsConfigurable
        {
            get { return isConfigable; }
            set { isConfigable = value; }
        }
               
        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }

        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }
        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; }
        }
        // Tab order of the column's cells, as the screens' markup sets it.
        public int TabIndex { get; set; }

        public EntryDataGridComboBoxColumn()
        {
            // Each editing ComboBox lets the user type and opens its drop-down list at once, so
            // entering edit mode shows the choices straight away.
            Style cb = new Style(typeof(ComboBox));
            cb.Setters.Add(new Setter(ComboBox.IsEditableProperty, true));
            cb.Setters.Add(new Setter(ComboBox.IsDropDownOpenProperty, true));
            this.EditingElementStyle = cb;
            // New columns start at 100 wide, and the width can range from 100 to 300.
            MinWidth = 100;
            Width = 100;
            MaxWidth = 300;
        }

        public int ComboTypeId
        {
            get { return comboTypeId; }
            set { comboTypeId = value; }
        }

        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        public string TypeIds
        {
            get { return typeIds; }
            set { typeIds = value; }
        }

        bool isRequired;
        /// <summary>
        /// A required column's header ends in " *", as the configured required columns' headers do.
        /// </summary>
        public bool IsRequired
        {
            get { return isRequired; }
            // The marker is only ever added: "Party" becomes "Party *", a second true leaves it as
            // it is, and false leaves an existing " *" in place. A header that is not a string, or
            // one assigned after this setter, gets no marker.
            set
            {
                isRequired = value;
                string header = Header as string;
                if (value && header != null && !header.EndsWith(" *"))
                    Header = header + " *";
            }
        }

        /// <summary>
        /// The member of the items that the cell's editable list shows for the selected item and
        /// matches typed text against (its TextSearch.TextPath).
        /// </summary>
        public string SelectedValueExtendedPath
        {
            get { return selectedValueExtendedPath; }
            set
            {
                selectedValueExtendedPath = value;
                // The setter goes on the shared editing style, and a Style can no longer take
                // setters once it has been sealed, which happens when it is applied. Set this
                // before any cell is edited. Each set adds another setter.
                EditingElementStyle.Setters.Add(new Setter(TextSearch.TextPathProperty, value));
            }
        }
        string selectedValueExtendedPath;
    }

}
