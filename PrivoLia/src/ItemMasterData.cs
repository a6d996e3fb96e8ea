/*
 * Defines bindable data objects for item master records. ItemMstMeasurementsData holds one
 * measurement row. ItemsData wraps an item's CommonMstData with its group, address and a list of
 * measurement rows. ItemsMstTreeViewItem is a WPF TreeViewItem that carries an ItemsData and
 * integer tree ids. Each class raises its own PropertyChanged from most of its setters so WPF
 * bindings refresh. The default constructors and field initialisers create each nested object, so
 * a new tree item's BaseData.BaseData can be used straight away.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TalleTor.DataModel;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor.Constants;

namespace PrivoLia
{
    #region Specification measurements Data Class
    /// <summary>
    /// Bindable row for one measurement of an item; its string fields start as string.Empty rather
    /// than null.
    /// </summary>
    public class ItemMstMeasurementsData : INotifyPropertyChanged
    {
        #region properties
        string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
    private string masterName = string.Empty;
        public string MasterName
        {
            get { return masterName; }
            set
            {
                masterName = value;
                FirePropertyChanged("MasterName");
            }
        }

        int transId;
        public int TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// MstId, Rowcount and Rowno are stored without raising PropertyChanged, so a bound view
        /// does not refresh when only these change.
        /// </summary>
        long mstId = 0;
        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
            }
        }

        string measurement = string.Empty;
        public string Measurement
        {
            get { return measurement;}
            set
            {
                measurement = value;
                FirePropertyChanged("Measurement");
            }
        }

        string defaultValue = string.Empty;
        public string DefaultValue
        {
            get { return defaultValue; }
            set
            {
                defaultValue = value;
                FirePropertyChanged("DefaultValue");
            }
        }

        string specification = string.Empty;
        public string Specification
        {
            get { return specification; }
            set
            {
                specification = value;
                FirePropertyChanged("Specification");
            }
        }
        /// <summary>
        /// Created in the constructor, so Items is non-null on a new row until a caller assigns
        /// null.
        /// </summary>
        CommonMstData items;
        public CommonMstData Items
        {
            get { return items; }
            set
            {
                items = value;
                FirePropertyChanged("Items");
            }
        }
        int rowcount = 0;
        public int Rowcount
        {
            get { return rowcount; }
            set { rowcount = value; }
        }

        string itemName = string.Empty;
        public string ItemName
        {
            get { return itemName; }
            set
            {
                itemName = value;
                FirePropertyChanged("ItemName");
            }
        }
        string voucherSeriesNo = string.Empty;
        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
                FirePropertyChanged("VoucherSeriesNo");
            }
        }
        int rowno = 0;
        public int Rowno
        {
            get { return rowno; }
            set
            {
                rowno = value;
            }
        }
        #endregion


        public ItemMstMeasurementsData()
        {
            items = new CommonMstData();
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty; with
        /// no subscribers the setters just store the value.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }


        #endregion
    }
    #endregion

    /// <summary>
    /// GroupData, AddressData and the measurement list are created at field initialisation, and
    /// BaseData is created in each constructor, so none of them starts null.
    /// </summary>
    public class ItemsData : INotifyPropertyChanged
    {
        CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        MstType groupData = new MstType();
        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }

        /// <summary>
        /// Unlike the other setters here, replacing AddressData raises no PropertyChanged.
        /// </summary>
        AccountAddressData addressData = new AccountAddressData();
        public AccountAddressData AddressData
        {
            get { return addressData; }
            set
            {
                addressData = value;
            }
        }

        /// <summary>
        /// Only replacing the whole list raises ItemMeasureDataList; adding or removing rows in a
        /// List&lt;T&gt; sends no notification, so a bound view sees row changes only after it is
        /// given a new list or refreshed another way.
        /// </summary>
        List<ItemMstMeasurementsData> measurementsData = new List<ItemMstMeasurementsData>();
        public List<ItemMstMeasurementsData> ItemMeasureDataList
        {
            get { return measurementsData; }
            set
            {
                measurementsData = value;
                FirePropertyChanged("ItemMeasureDataList");
            }
        }

        public ItemsData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Passes id and name to the CommonMstData constructor instead of using the parameterless
        /// one.
        /// </summary>
        public ItemsData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }

    #region TreeView Item
    /// <summary>
    /// The PropertyChanged event declared here is separate from WPF dependency property
    /// notification; it is raised only by this class's setters, not by changes to Header or
    /// Background.
    /// </summary>
    public class ItemsMstTreeViewItem : TreeViewItem, INotifyPropertyChanged
    {

        #region Member Variables

        /// <summary>
        /// Initialised eagerly, which in turn creates a CommonMstData through ItemsData(), so the
        /// two-argument constructor can write BaseData.BaseData.Id and Name without a null check.
        /// </summary>
        ItemsData baseData = new ItemsData();
        public ItemsData BaseData
        {
            get { return baseData; }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }
        int childCount = 0;
        public int ChildCount
        {
            get { return childCount; }
            set
            {
                childCount = value;
                FirePropertyChanged("ChildCount");
            }
        }
        /// <summary>
        /// TreeId, TreeParentId and TreeTypeId are plain stored ints; nothing in this class ties
        /// them to the node's actual Parent or Items.
        /// </summary>
        int treeId;
        public int TreeId
        {
            get { return treeId; }
            set
            {
                treeId = value;
                FirePropertyChanged("TreeId");
            }
        }

        int treeParentId;
        public int TreeParentId
        {
            get { return treeParentId; }
            set
            {
                treeParentId = value;
                FirePropertyChanged("TreeParentId");
            }
        }

        int treeTypeId;
        public int TreeTypeId
        {
            get { return treeTypeId; }
            set
            {
                treeTypeId = value;
                FirePropertyChanged("TreeTypeId");
            }
        }
        /// <summary>
        /// The list can be reached through this public field and through the property alike, and
        /// neither path raises PropertyChanged. It starts as a different list instance from
        /// BaseData.ItemMeasureDataList.
        /// </summary>
        public List<ItemMstMeasurementsData> itemMeasurementsList = new List<ItemMstMeasurementsData>();
        public List<ItemMstMeasurementsData> ItemMeasurementsList
        {
            get { return itemMeasurementsList; }
            set { itemMeasurementsList = value; }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Leaves Header unset and BaseData holding only the empty defaults.
        /// </summary>
        public ItemsMstTreeViewItem()
        {


        }


        /// <summary>
        /// Writes the id and name into the nested CommonMstData, shows the name as the node header
        /// and gives the node a transparent background.
        /// </summary>
        public ItemsMstTreeViewItem(long masterId, string masterName)
        {
            BaseData.BaseData.Id = masterId;
            BaseData.BaseData.Name = masterName;
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
    #endregion

}
