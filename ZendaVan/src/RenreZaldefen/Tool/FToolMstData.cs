/*
 * Holds an editable record of an integer id, a name and a nested FToolMstTypeData, and raises
 * PropertyChanged after each property assignment so bound listeners can refresh. Name starts
 * empty, and Type starts as a new FToolMstTypeData instance.
 */
using System;
using System.ComponentModel;

namespace ZendaVan.RenreZaldefen.Tool
{
    public class FToolMstData : INotifyPropertyChanged
    {
        public FToolMstTypeData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                FirePropertyChanged("Id");
            }
        }

        public String Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        private String name = String.Empty;
        private FToolMstTypeData type = new FToolMstTypeData();
        private int id;

        public FToolMstData()
        {

        }

        /// <summary>
        /// Assigns through the setters, but no handler can be attached yet, so construction raises
        /// no PropertyChanged events.
        /// </summary>
        public FToolMstData(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // When handlers are attached and Type was set to null, it is replaced by a new
                    // empty instance. That assignment re-enters this method and raises a second
                    // Type notification, this time with the non-null value.
                    if (propertyName.Equals("Type"))
                    {
                        if (Type == null)
                        {
                            Type = new FToolMstTypeData();
                        }
                    }
                }
            }
        }
    }
}
