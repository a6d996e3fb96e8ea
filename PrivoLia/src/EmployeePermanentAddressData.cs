/*
 * Holds one employee's permanent address and contact details as nine strings, each starting empty
 * rather than null, for data binding. Every property setter stores the value and then reports the
 * change through PropertyChanged with the property's own name. The setters do not compare the old
 * and new value, so assigning the same text again still raises the event. Any value is accepted,
 * including null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
   public class EmployeePermanentAddressData : INotifyPropertyChanged
    {
        #region Data

       /// <summary>
       /// Every field starts as an empty string, so a fresh instance reads back "" from each
       /// property, never null.
       /// </summary>
       string address1 = string.Empty;
       string address2 = string.Empty;
       string city = string.Empty;
       string state = string.Empty;
       string country = string.Empty;
       string postCode = string.Empty;
       string pinCode = string.Empty;
       string phone = string.Empty;
       string email = string.Empty;

       #endregion

        #region Private Events

       public event PropertyChangedEventHandler PropertyChanged;

       /// <summary>
       /// Raises PropertyChanged only when at least one handler is attached and the name is
       /// non-empty, so setters may call it unconditionally with no subscribers.
       /// </summary>
       void FirePropertyChanged(string propertyName)
       {
           if (PropertyChanged != null)
           {
               if (string.IsNullOrEmpty(propertyName) == false)
               {
                   PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
               }
           }
       }

       #endregion

        #region Basic Methods

       public EmployeePermanentAddressData()
       {
       }

       #endregion

        #region Public Properties

       public String PinCode
       {
           get { return pinCode; }
           // The name passed to FirePropertyChanged must match the property name exactly, or bound
           // views listening for "PinCode" will not refresh.
           set
           {
               pinCode = value;
               FirePropertyChanged("PinCode");
           }
       }

       public String Address1
       {
           get { return address1; }
           set
           {
               address1 = value;
               FirePropertyChanged("Address1");
           }
       }

       public String Address2
       {
           get { return address2; }
           set
           {
               address2 = value;
               FirePropertyChanged("Address2");
           }
       }

       public String City
       {
           get { return city; }
           set
           {
               city = value;
               FirePropertyChanged("City");
           }
       }

       public String State
       {
           get { return state; }
           set
           {
               state = value;
               FirePropertyChanged("State");
           }
       }

       public String Country
       {
           get { return country; }
           set
           {
               country = value;
               FirePropertyChanged("Country");
           }
       }

       public String PostCode
       {
           get { return postCode; }
           set
           {
               postCode = value;
               FirePropertyChanged("PostCode");
           }
       }

       public String Phone
       {
           get { return phone; }
           set
           {
               phone = value;
               FirePropertyChanged("Phone");
           }
       }

       public String Email
       {
           get { return email; }
           set
           {
               email = value;
               FirePropertyChanged("Email");
           }
       }

       #endregion
   }
}
