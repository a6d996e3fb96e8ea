/*
 * Holds one bindable row of a masters list: a master menu item, an id, name, group, code,
 * description, a status text, a Select flag and an UnUsedMaster reference. Only Master, Status,
 * Select and UnUsedMaster raise PropertyChanged. Name, Group, Code, Description, Id and the public
 * isChecked field change silently, so a bound view does not refresh them by itself.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class MastersDeletionData: INotifyPropertyChanged
    {
        private TalleTor.Constants.LandevelMenuItemData master = new TalleTor.Constants.LandevelMenuItemData();
        public TalleTor.Constants.LandevelMenuItemData Master
        {
            get { return master; }
            set
            {
                master = value;
                FirePropertyChanges("Master");
            }
        }

        /// <summary>
        /// Backs Id, which is declared further down and raises no notification.
        /// </summary>
        private long id = 0;
        private string status = string.Empty;
        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanges("Status");
            }
        }

        private string name=string.Empty;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        private string group = string.Empty;

        public string Group
        {
            get { return group; }
            set
            {
                group=value;
            }
        }

        private string code=string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
            }
        }

        private string description=string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Select is an int flag that raises a notification; isChecked below is a separate bool
        /// field that nothing here keeps in step with it.
        /// </summary>
        private int select = 0;
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanges("Select");
            }
        }

        public long Id
        {
            get { return id; }
            set
            {
                id = value;
            }
        }

        private PrivoLia.CommonMstData unUsedMaster =
            new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData UnUsedMaster
        {
            get { return unUsedMaster; }
            set
            {
                unUsedMaster = value;
                FirePropertyChanges("UnUsedMaster");
            }
        }

        public bool isChecked = false;

        public MastersDeletionData()
        {
        }

        /// <summary>
        /// Does nothing without a handler or with a null or empty name. After notifying, a null
        /// Master is replaced with a new LandevelMenuItemData; that assignment re-enters through
        /// the setter and raises Master a second time.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Master"))
                    {
                        if (null == Master)
                            Master = new TalleTor.Constants.LandevelMenuItemData();
                    }
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
