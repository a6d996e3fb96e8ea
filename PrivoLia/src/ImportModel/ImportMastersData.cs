/*
 * Represents one row of master data being imported, with an id, name, type, group, code,
 * description and alias, and notifies bindings when any of them is set. Setting Name also runs a
 * check that fills ErrorLabel and ToolTip, so a view can flag an empty name beside the field. Type
 * and Group start as fresh instances. Assigning null to either while someone is subscribed
 * replaces it with a new empty instance. Subscribers live in one delegate field that the event
 * accessors update with compare-and-swap loops.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Threading;
using PrivoLia;

namespace PrivoLia.ImportModel
{
    public class ImportMastersData : INotifyPropertyChanged
    {
        /// <summary>
        /// IsValid writes ErrorLabel and ToolTip, and both start empty, so a new row shows no error
        /// until Name is first set.
        /// </summary>
        private string errorLabel = string.Empty;

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        private string toolTip = string.Empty;

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        
        private string name = string.Empty;
        private MstTypeWithGroupListData type;
        private CommonMstData group;
        private string code = string.Empty;
        private string description=string.Empty;
        private long mstId = 0;

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public string Name 
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
                // Validation runs after the Name notification, so subscribers see the new name
                // first and then the ErrorLabel and ToolTip changes.
                IsValid(name);
            }
        }

        public MstTypeWithGroupListData Type 
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        public CommonMstData Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }

        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }        

       /// <summary>
       /// Writes the fields directly, so no notifications fire during construction and Type and
       /// Group are not null at the start.
       /// </summary>
       public ImportMastersData()
        {
           type = new MstTypeWithGroupListData();
            group = new CommonMstData();              
        }

        /// <summary>
        /// Holds all subscribers. The add and remove loops below retry CompareExchange until the
        /// swap succeeds against the value they combined from, so concurrent subscriptions are not
        /// dropped.
        /// </summary>
        PropertyChangedEventHandler propertyChangedSubscribers = null;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler CurrentHandler = propertyChangedSubscribers;
                do
                {
                    oldHandler = CurrentHandler;
                    PropertyChangedEventHandler combinedHandler =
                    (PropertyChangedEventHandler)System.Delegate.Combine(oldHandler, value);
                    CurrentHandler = Interlocked.CompareExchange(ref propertyChangedSubscribers, combinedHandler, oldHandler);
                } while (CurrentHandler != oldHandler);
            }
            remove
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler CurrentHandler = propertyChangedSubscribers;
                do
                {
                    oldHandler = CurrentHandler;
                    PropertyChangedEventHandler removedHandler =
                        (PropertyChangedEventHandler)System.Delegate.Remove(oldHandler, value);
                    CurrentHandler = Interlocked.CompareExchange(ref propertyChangedSubscribers, removedHandler, oldHandler);
                } while (CurrentHandler != oldHandler);
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (propertyChangedSubscribers != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    propertyChangedSubscribers(this, new PropertyChangedEventArgs(propertyName));
                    // A null Type or Group is replaced by a new empty instance through its own
                    // setter, which raises a second notification. That second pass finds a
                    // non-null value and stops. The replacement sits inside the subscriber check,
                    // so with nobody subscribed a null assignment stays null.
                    if (propertyName == "Type")
                    {
                        if (Type == null)
                        {
                            Type = new MstTypeWithGroupListData();
                        }
                    }
                    else if (propertyName == "Group")
                    {
                        if (Group == null)
                        {
                            Group = new CommonMstData();
                        }
                    }

                }
            }
        }

         /// <summary>
         /// Receives the name value itself, and only null or empty counts as missing. For example,
         /// "" sets ErrorLabel to "*" along with the tooltip text, while "Gold" or even " " clears
         /// both to empty.
         /// </summary>
         void IsValid(string fieldname)
        {
            if (string.IsNullOrEmpty(fieldname))
            {
                ErrorLabel = "*";
                ToolTip = "Name Should not be Empty";
            }
            else
            {
                ErrorLabel = "";
                ToolTip = "";
            }
        }

        /// <summary>
        /// Alias is declared after the helpers but behaves like the other plain properties,
        /// notifying on every set without any validation.
        /// </summary>
        private string alias = string.Empty;

        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                FirePropertyChanged("Alias");
            }
        }
    }
}
