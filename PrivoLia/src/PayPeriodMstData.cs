/*
 * Holds one pay period master record for data binding: a group, a periodicity, a from/to date
 * range, two day counts and a base data object. Every setter stores its value and then raises
 * PropertyChanged with the property's name. FirePropertyChanged also swaps a null BaseData,
 * GroupData or Periodicity for a fresh empty instance, but only while a handler is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia {
    public class PayPeriodMstData : INotifyPropertyChanged {
        private MstType groupData = new MstType();
        private CommonMstData periodicity = new CommonMstData();
        /// <summary>
        /// Both ends of the range start at the local time of construction, so a new record spans no
        /// days until they are set.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private int resetBaseDays = 0;
        private int baseDays = 0;
        private CommonMstData baseData;

        public int BaseDays {
            get { return this.baseDays; }
            set { this.baseDays = value; FirePropertyChanged("BaseDays"); }
        }
        public int ResetBaseDays {
            get { return this.resetBaseDays; }
            set { this.resetBaseDays = value; FirePropertyChanged("ResetBaseDays"); }
        }
        public DateTime ToDate {
            get { return this.toDate; }
            set { this.toDate = value; FirePropertyChanged("ToDate"); }
        }
        public DateTime FromDate {
            get { return this.fromDate; }
            set { this.fromDate = value; FirePropertyChanged("FromDate"); }
        }
        /// <summary>
        /// Read-only and recomputed on every read. It gives a four-digit year and a zero-padded
        /// month and day joined by hyphens, with no time part. No notification is raised for it
        /// when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd {
            get { return fromDate.ToString("yyyy-MM-dd"); }
        }
        public string ToDateAsyyyyMMdd {
            get { return toDate.ToString("yyyy-MM-dd"); }
        }
        public CommonMstData Periodicity {
            get { return this.periodicity; }
            set { this.periodicity = value; FirePropertyChanged("Periodicity"); }
        }
        public CommonMstData BaseData {
            get { return this.baseData; }
            set { this.baseData = value; FirePropertyChanged("BaseData"); }
        }
        public MstType GroupData {
            get { return this.groupData; }
            set { this.groupData = value; FirePropertyChanged("GroupData"); }
        }

        /// <summary>
        /// baseData is the only field not initialised where it is declared, so the constructor
        /// supplies it.
        /// </summary>
        public PayPeriodMstData () {
            this.baseData = new CommonMstData();
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged (string propertyName) {
            // With no subscriber nothing happens here, including the null replacement below, so a
            // property set to null stays null.
            if (this.PropertyChanged != null) {
                if (!string.IsNullOrEmpty(propertyName)) {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The replacement goes through the property setter, which re-enters this
                    // method and raises a second notification for the same name. The new value is
                    // non-null, so the recursion ends after one level.
                    if (propertyName == "BaseData") {
                        if (this.BaseData == null) {
                            this.BaseData = new CommonMstData();
                        }
                    } else if (propertyName == "GroupData") {
                        if (this.GroupData == null) {
                            this.GroupData = new MstType();
                        }
                    } else if (propertyName == "Periodicity") {
                        if (this.Periodicity == null) {
                            this.Periodicity = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
