/*
 * Header data for a report configuration entry: the report, module, user role, apply-all and
 * message-box flags, each raising PropertyChanged when set. When Report, UserRole or Module is set
 * to null and a handler is attached, the notifier puts back an empty object or string.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ReportConfigurationHeaderData : INotifyPropertyChanged
    {
        #region Properties...
        LandevelMenuItemData report = new LandevelMenuItemData();
        CommonMstData userRole = new CommonMstData();
        String module = String.Empty;
        Int32 applyAll = 0;

        #endregion Properties...

        #region Events...

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged first, then replaces a null Report, UserRole or Module with a new
        /// empty value. That replacement goes through the setter again and raises a second
        /// notification; with no handler attached nothing happens and a null stays.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Report")
                    {
                        if (Report == null)
                        {
                            Report = new LandevelMenuItemData();
                        }
                    }
                    else if (propertyName == "UserRole")
                    {
                        if (UserRole == null)
                        {
                            UserRole = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Module")
                    {
                        if (Module == null)
                        {
                            Module = String.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Integer flag stored as set; no range is enforced here.
        /// </summary>
        public Int32 ApplyAll
        {
            get
            {
                return applyAll;
            }
            set
            {
                applyAll = value;
                FirePropertyChanges("ApplyAll");
            }
        }
        #endregion Events...

        #region Accessor...
        public LandevelMenuItemData Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
                FirePropertyChanges("Report");
            }
        }
        public String Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
                FirePropertyChanges("Module");
            }
        }
        public CommonMstData UserRole
        {
            get
            {
                return userRole;
            }
            set
            {
                userRole = value;
                FirePropertyChanges("UserRole");
            }
        }
        /// <summary>
        /// 1 when the report shows its message box, as the saved configuration holds it.
        /// </summary>
        public Int32 EnableMsgBox
        {
            get { return enableMsgBox; }
            set
            {
                enableMsgBox = value;
                FirePropertyChanges("EnableMsgBox");
            }
        }
        private Int32 enableMsgBox;

        #endregion Accessor...
    }
}
