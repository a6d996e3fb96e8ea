/*
 * Describes a hotel room type: its base id/name record, grace and sequence numbers, and
 * collections of rates and taxes. Grace, Sequence and BaseData notify listeners when set.
 * Replacing either collection raises no PropertyChanged, while adding or removing items in the
 * current one raises that collection's own CollectionChanged.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
namespace PrivoLia
{
    public class HotelRoomTypesMstData:INotifyPropertyChanged
    {
        private ObservableCollection<ProductRatesData> ratesDataSource = new ObservableCollection<ProductRatesData>();
        private int grace = 0;
        private int sequence = 0;
        private CommonMstData baseData;
        private ObservableCollection<ProductTaxesData> taxesDataSource = new ObservableCollection<ProductTaxesData>();
        public HotelRoomTypesMstData()
        {
            this.baseData = new CommonMstData();
        }
        /// <summary>
        /// Builds the base record from the given id and name; the rate and tax collections still
        /// come from their field initializers as empty collections.
        /// </summary>
        public HotelRoomTypesMstData(long id, string name) {

            baseData = new CommonMstData(id, name);

        }

        public ObservableCollection<ProductTaxesData> TaxesDataSource
        {
            get { return taxesDataSource; }
            // No change notification is raised when the collection is swapped, and null is stored
            // as given.
            set { taxesDataSource = value; }
        }
        public int Grace
        {
            get { return grace; }
            set
            {
                grace = value;
                FirePropertyChanged("Grace");
            }
        }
        public int Sequence
        {
            get { return sequence; }
            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
            }
        }

        public CommonMstData BaseData
        {
            get { return baseData; }
            set
            {
                
                // Null is stored as given here; unlike the other types in this namespace, nothing
                // refills it with a new CommonMstData.
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }

        public ObservableCollection<ProductRatesData> RatesDataSource
        {
            get { return ratesDataSource; }
            set { ratesDataSource = value; }
        }

        #region Event Handlers
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                // Only the changed property's name is raised; no dependent values are recomputed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                
               
            }
        }
        #endregion
    }
}
