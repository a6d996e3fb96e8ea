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
    public class ChequeDepositsBodyData : INotifyPropertyChanged
    {
        private ChequeDepositsViewModel _viewModel;

        private decimal amount = decimal.Zero;
        private string bank = string.Empty;
        private string chequeNo = string.Empty;
        private string currencyNote = string.Empty;
        private string drawer = string.Empty;
        private decimal qty = decimal.Zero;
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private string town = string.Empty;

        public ChequeDepositsBodyData(ChequeDepositsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public string Bank
        {
            get { return bank; }
            set { bank = value; FirePropertyChanged("Bank"); }
        }

        public string ChequeNo
        {
            get { return chequeNo; }
            set { chequeNo = value; FirePropertyChanged("ChequeNo"); }
        }

        public string CurrencyNote
        {
            get { return currencyNote; }
            set { currencyNote = value; FirePropertyChanged("CurrencyNote"); }
        }

        public string Drawer
        {
            get { return drawer; }
            set { drawer = value; FirePropertyChanged("Drawer"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public string Town
        {
            get { return town; }
            set { town = value; FirePropertyChanged("Town"); }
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
