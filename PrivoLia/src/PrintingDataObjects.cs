/*
 * Carries a named object and an optional sequence of objects for printing, raising PropertyChanged
 * after each property assignment when a handler is attached and the name is non-empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
    public class PrintingDataObjects : INotifyPropertyChanged
    {
        private string name = string.Empty;
        /// <summary>
        /// Obj starts as a plain new object rather than null, while ObjList starts as null until
        /// assigned, so readers of ObjList must handle null.
        /// </summary>
        private object obj = new object();
        private IEnumerable<object> objList;

        public PrintingDataObjects()
        {
        }

        #region Public Properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                FiredPropertyChanged("Name");
            }
        }

        public object Obj
        {
            get
            {
                return obj;
            }
            set
            {
                obj = value;
                FiredPropertyChanged("Obj");
            }
        }

        /// <summary>
        /// The sequence is stored as given; it is not copied or enumerated here, so later changes
        /// to the source, or a deferred query, show up when it is read.
        /// </summary>
        public IEnumerable<object> ObjList
        {
            get
            {
                return objList;
            }
            set
            {
                objList = value;
                FiredPropertyChanged("ObjList");
            }
        }

        #endregion Public Properties

        #region NotifyChange Member

        public event PropertyChangedEventHandler PropertyChanged;

        private void FiredPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion NotifyChange Member
    }
}
