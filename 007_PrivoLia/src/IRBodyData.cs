using System;
using System.Linq;
using TalleTor.Helpers;
using PrivoLia.ProductionModels;
using PrivoLia.HotelManagementModel;
using PrivoLia.HospitalManagementModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Linq;
using TalleTor.DataModel;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the grid; a plain holder of the values the screens set and read.
    /// </summary>
    public class IRBodyData : INotifyPropertyChanged
    {
        private decimal amount = decimal.Zero;
        private CommonMstData investigation = new CommonMstData();
        private string lineInfo = string.Empty;

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public CommonMstData Investigation
        {
            get { return investigation; }
            set { investigation = value; FirePropertyChanged("Investigation"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
