using System;
using System.ComponentModel;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPMedicinesBodyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
