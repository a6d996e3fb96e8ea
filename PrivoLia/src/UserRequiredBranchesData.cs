/*
 * Holds one branch a user requires as a pair of ids, BranchId and BranchCodeId, both starting at
 * 0. It raises PropertyChanged through FireProperyChanged after each setter stores its value.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace PrivoLia
{
    public class UserRequiredBranchesData:INotifyPropertyChanged
    {
        private long branchId = 0;
        private int branchCodeId = 0;

        public int BranchCodeId
        {
            get
            {
                return branchCodeId;
            }
            set
            {
                branchCodeId = value;
                FireProperyChanged("BranchCodeId");
            }
        }
        public long BranchId
        {
            get
            {
                return branchId;
            }
            set
            {
                branchId = value;
                FireProperyChanged("BranchId");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is attached or the name is empty. Unlike the branch
        /// status class, it replaces no values.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
    
}
