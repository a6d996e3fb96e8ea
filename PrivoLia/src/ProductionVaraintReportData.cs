/*
 * Carries a RawMaterial name with BOMQty, IssuedQty and VariantQty decimals, plus the FromDate and
 * ToDate of a production report. Only the two date setters pass their names to the private helper
 * that raises PropertyChanged; the other setters just store their values.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ProductionVaraintReportData : INotifyPropertyChanged
    {
        #region Private Members
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private String rawMaterial = String.Empty;
        private Decimal bomQty = new Decimal(0);
        private Decimal issuedQty = new Decimal(0);
        /// <summary>
        /// variantQty is stored, not computed from bomQty and issuedQty, so changing either leaves
        /// it as it was.
        /// </summary>
        private Decimal variantQty = new Decimal(0);
        #endregion

        #region Public Properties
        public Decimal VariantQty
        {
            get { return variantQty; }
            set { variantQty = value; }
        }
        public Decimal IssuedQty
        {
            get { return issuedQty; }
            set { issuedQty = value; }
        }
        public Decimal BOMQty
        {
            get { return bomQty; }
            set { bomQty = value; }
        }
        public String RawMaterial
        {
            get { return rawMaterial; }
            set { rawMaterial = value; }
        }

        /// <summary>
        /// Formats the FromDate property on each read as a year-first date string with no time
        /// part.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        public String ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FireProperyChanged("ToDate"); }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }
        #endregion

        #region Constructor
        public ProductionVaraintReportData()
        {

        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is neither null nor empty.
        /// </summary>
        private void FireProperyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
