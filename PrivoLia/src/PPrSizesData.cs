using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Fifteen quantity slots, S1 to S15, all starting at 0. Every setter notifies on each
    /// assignment, even when the value is unchanged, so bulk loading raises one event per slot.
    /// </summary>
    public class PPrSizesData:INotifyPropertyChanged
    {
        #region Private Variable
        private decimal s1 = 0;
        private decimal s2 = 0;
        private decimal s3 = 0;
        private decimal s4 = 0;
        private decimal s5 = 0;
        private decimal s6 = 0;
        private decimal s7 = 0;
        private decimal s8 = 0;
        private decimal s9 = 0;
        private decimal s10 = 0;
        private decimal s11 = 0;
        private decimal s12 = 0;
        private decimal s13 = 0;
        private decimal s14 = 0;
        private decimal s15 = 0;

        /// <summary>
        /// A public field, not a property. WPF binding paths cannot target fields, and assigning it
        /// raises no notification. It has no initializer, so it holds its type's default until set.
        /// </summary>
        public SizeSetMstDataNew SizeSet;
        #endregion

        #region Public Property

        /// <summary>
        /// This is Used to Get or Set S1
        /// </summary>
        public decimal S1
        {
            get { return this.s1; }
            set { this.s1 = value; FirePropertyChanges("S1"); }
        }
        /// <summary>
        /// This is Used to Get or Set S2
        /// </summary>
        public decimal S2
        {
            get { return this.s2; }
            set { this.s2 = value; FirePropertyChanges("S2"); }
        }
        /// <summary>
        /// This is Used to Get or Set S3
        /// </summary>
        public decimal S3
        {
            get { return this.s3; }
            set { this.s3 = value; FirePropertyChanges("S3"); }
        }
        /// <summary>
        /// This is Used to Get or Set S4
        /// </summary>
        public decimal S4
        {
            get { return this.s4; }
            set { this.s4 = value; FirePropertyChanges("S4"); }
        }
        /// <summary>
        /// This is Used to Get or Set S5
        /// </summary>
        public decimal S5
        {
            get { return this.s5; }
            set { this.s5 = value; FirePropertyChanges("S5"); }
        }
        /// <summary>
        /// This is Used to Get or Set S6
        /// </summary>
        public decimal S6
        {
            get { return this.s6; }
            set { this.s6 = value; FirePropertyChanges("S6"); }
        }
        /// <summary>
        /// This is Used to Get or Set S7
        /// </summary>
        public decimal S7
        {
            get { return this.s7; }
            set { this.s7 = value; FirePropertyChanges("S7"); }
        }
        /// <summary>
        /// This is Used to Get or Set S8
        /// </summary>
        public decimal S8
        {
            get { return this.s8; }
            set { this.s8 = value; FirePropertyChanges("S8"); }
        }
        /// <summary>
        /// This is Used to Get or Set S9
        /// </summary>
        public decimal S9
        {
            get { return this.s9; }
            set { this.s9 = value; FirePropertyChanges("S9"); }
        }
        /// <summary>
        /// This is Used to Get or Set S10
        /// </summary>
        public decimal S10
        {
            get { return this.s10; }
            set { this.s10 = value; FirePropertyChanges("S10"); }
        }
        /// <summary>
        /// This is Used to Get or Set S11
        /// </summary>
        public decimal S11
        {
            get { return this.s11; }
            set { this.s11 = value; FirePropertyChanges("S11"); }
        }
        /// <summary>
        /// This is Used to Get or Set S12
        /// </summary>
        public decimal S12
        {
            get { return this.s12; }
            set { this.s12 = value; FirePropertyChanges("S12"); }
        }
        /// <summary>
        /// This is Used to Get or Set S13
        /// </summary>
        public decimal S13
        {
            get { return this.s13; }
            set { this.s13 = value; FirePropertyChanges("S13"); }
        }
        /// <summary>
        /// This is Used to Get or Set S14
        /// </summary>
        public decimal S14
        {
            get { return this.s14; }
            set { this.s14 = value; FirePropertyChanges("S14"); }
        }
        /// <summary>
        /// This is Used to Get or Set S15
        /// </summary>
        public decimal S15
        {
            get { return this.s15; }
            set { this.s15 = value; FirePropertyChanges("S15"); }
        }

        #endregion


        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method called for fires property changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        void FirePropertyChanges(string propertyName)
        {
            // With no handler attached, nothing is raised.
            if (this.PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
        }
        #endregion

    }
}
