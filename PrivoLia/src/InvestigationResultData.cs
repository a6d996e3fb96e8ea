using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One result line of an investigation (test, unit, normal range, result).
    /// </summary>
    public class InvestigationResultData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int rNo = 0;
        public int RNo { get { return rNo; } set { rNo = value; FirePropertyChanged("RNo"); } }

        private int menuItemId = 0;
        public int MenuItemId { get { return menuItemId; } set { menuItemId = value; FirePropertyChanged("MenuItemId"); } }

        private int select = 0;
        public int Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }

        private string testName = string.Empty;
        public string TestName { get { return testName; } set { testName = value; FirePropertyChanged("TestName"); } }

        private string unit = string.Empty;
        public string Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }

        private decimal fromRange = 0;
        public decimal FromRange { get { return fromRange; } set { fromRange = value; FirePropertyChanged("FromRange"); } }

        private decimal toRange = 0;
        public decimal ToRange { get { return toRange; } set { toRange = value; FirePropertyChanged("ToRange"); } }

        private string range = string.Empty;
        public string Range { get { return range; } set { range = value; FirePropertyChanged("Range"); } }

        private string result = string.Empty;
        public string Result { get { return result; } set { result = value; FirePropertyChanged("Result"); } }

        private int isGroup = 0;
        public int IsGroup { get { return isGroup; } set { isGroup = value; FirePropertyChanged("IsGroup"); } }

        private string method = string.Empty;
        public string Method { get { return method; } set { method = value; FirePropertyChanged("Method"); } }

        private string oTHInfo = string.Empty;
        public string OTHInfo { get { return oTHInfo; } set { oTHInfo = value; FirePropertyChanged("OTHInfo"); } }
    }
}
