/*
 * Holds a type record made of an integer id and a name, which start at zero and empty. It raises
 * PropertyChanged after each assignment, so it can be observed on its own or as the Type of
 * FToolMstData.
 */
using System;
using System.ComponentModel;

namespace ZendaVan.RenreZaldefen.Tool
{
    public class FToolMstTypeData : INotifyPropertyChanged
    {
        public int TypeId
        {
            get { return typeId; }
            set
            {
                typeId = value;
                FirePropertyChanged("TypeId");
            }
        }

        public string TypeName
        {
            get { return typeName; }
            set
            {
                typeName = value;
                FirePropertyChanged("TypeName");
            }
        }

        private int typeId = 0;
        private String typeName = String.Empty;

        public FToolMstTypeData()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifies only when at least one handler is subscribed and a non-empty property name is
        /// given.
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
    }
}
