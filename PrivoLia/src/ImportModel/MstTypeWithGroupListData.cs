/*
 * Pairs an int Id and a Name with a list of CommonMstData group entries, raising PropertyChanged
 * when Id or Name is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia.ImportModel
{
    public class MstTypeWithGroupListData : INotifyPropertyChanged
    {
        private int id;
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                FirePropertyChanged("Id");
            }
        }
        private string name = string.Empty;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }             
        
        /// <summary>
        /// This is a public field, not a property, so replacing or changing the list raises no
        /// PropertyChanged. The constructor starts it as an empty list rather than null.
        /// </summary>
        public List<CommonMstData> GroupList;       

        #region Constructor
        public MstTypeWithGroupListData()
        {
            this.GroupList = new List<CommonMstData>();
        }
        #endregion       

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only when a handler is attached and the name is non-empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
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
