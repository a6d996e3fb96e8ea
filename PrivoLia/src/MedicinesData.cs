/*
 * Holds one medicine line for binding: the selected medicine record, a quantity and remarks.
 * Changes are reported through INotifyPropertyChanged. When a subscriber is attached and a change
 * for Medicines is raised while it is null, an empty CommonMstData is put in its place.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class MedicinesData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;


        private CommonMstData medicines;
        public CommonMstData Medicines { get { return medicines; } set { medicines = value; FirePropertyChanged("Medicines"); } }

        private decimal qty = 0;
        /// <summary>
        /// Unlike the other setters, Qty raises no change notification.
        /// </summary>
        public decimal Qty { get { return qty; } set { qty = value; } }

        private string remarks = string.Empty;
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }

        public MedicinesData()
        {
            medicines = new CommonMstData();
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Medicines"))
                    {
                        if (Medicines == null)
                        {
                            // Assigning here re-enters FirePropertyChanged once; the new value is
                            // non-null, so the second pass stops.
                            Medicines = new CommonMstData();
                        }

                    }
                }
            }
        }
    }
}
