/*
 * Holds planning master values for a room: a base record, separate CommonMstData records for
 * breakfast, lunch and a default, a complementary amount and three integer counters. Every
 * property setter stores the value and then reports the change through PropertyChanged, so
 * anything bound to the object can refresh. When a handler is attached, setting Breakfast, Lunch
 * or Default to null is turned into a fresh empty record, which raises a second notification for
 * the same property.
 */
using System.Data.SqlTypes;
using System.ComponentModel;

using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    public class RoomPlanningMstData : INotifyPropertyChanged
    {
        private CommonMstData baseData;
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        private CommonMstData breakfast = new CommonMstData();
        public CommonMstData Breakfast
        {
            get { return breakfast; }
            set { breakfast = value; FirePropertyChanged("Breakfast"); }
        }

        private CommonMstData lunch = new CommonMstData();
        public CommonMstData Lunch
        {
            get { return lunch; }
            set { lunch = value; FirePropertyChanged("Lunch"); }
        }

        private decimal complementaryAmount = 0m;
        public decimal ComplementaryAmount
        {
            get { return complementaryAmount; }
            set { complementaryAmount = value; FirePropertyChanged("ComplementaryAmount"); }
        }

        private int cbDinner = 0;
        public int CBDinner
        {
            get { return cbDinner; }
            set { cbDinner = value; FirePropertyChanged("CBDinner"); }
        }
        private int cbBreakfast = 0;
        public int CBBreakfast
        {
            get { return cbBreakfast; }
            set { cbBreakfast = value; FirePropertyChanged("CBBreakfast"); }
        }
        private int cbLunch = 0;
        public int CBLunch
        {
            get { return cbLunch; }
            set { cbLunch = value; FirePropertyChanged("CBLunch"); }
        }

        private CommonMstData _default = new CommonMstData();
        public CommonMstData Default
        {
            get { return _default; }
            set { _default = value; FirePropertyChanged("Default"); }
        }

        /// <summary>
        /// Only baseData is created here; the breakfast, lunch and default records come from their
        /// field initializers. Assigning the field directly raises no change event.
        /// </summary>
        public RoomPlanningMstData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Builds the base record from the given id and name; no change event fires during
        /// construction.
        /// </summary>
        public RoomPlanningMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        /// <summary>
        /// Raises the event only when at least one handler is attached and the name is non-empty,
        /// so without subscribers no null replacement happens either.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The replacement goes through the property setter, so subscribers see two
                    // events: first with the null value, then with the new empty record. BaseData
                    // is not handled here and can stay null.
                    if (propertyName == "Breakfast")
                    {
                        if (this.Breakfast == null)
                            this.Breakfast = new CommonMstData();
                    }
                    else if (propertyName == "Lunch")
                    {
                        if (this.Lunch == null)
                            this.Lunch = new CommonMstData();
                    }
                    else if (propertyName == "Default")
                    {
                        if (this.Default == null)
                            this.Default = new CommonMstData();
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
