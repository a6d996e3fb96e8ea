/*
 * Carries a month-wise net sales set: text Year and Branch, integer MenuItemId and MonthId, a
 * single BillValue, three groups of twelve numbered decimals prefixed SA, POS and SI, and five
 * decimal Formula values. Each property reads and writes its own backing field, with no validation
 * and no link between fields, so any sums must be computed by callers. Field initializers supply
 * every default, leaving strings empty and numbers zero. The class implements
 * INotifyPropertyChanged through a private helper that raises the event only for a non-empty name
 * when a handler is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class MonthWiseNetSalesData: INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// year is a String, not a number, and nothing here parses it. Ordinal text order matches
        /// numeric order only while all values have the same digit count: "999" sorts after "2024".
        /// </summary>
        private String year = String.Empty;
        private String branch = String.Empty;
        /// <summary>
        /// billValue is a single decimal kept apart from the thirty-six numbered values. Nothing
        /// here adds them into it, so it keeps whatever a caller assigns.
        /// </summary>
        private Decimal billValue = new Decimal(0);
        /// <summary>
        /// menuItemId and monthId are Int32 and start at zero. The class does not bound them, so 0,
        /// 13 or a negative number is stored unchanged.
        /// </summary>
        private Int32 menuItemId = 0;
        private Int32 monthId = 0;
        /// <summary>
        /// saBillValue1 to saBillValue12 are separate fields rather than an array, so there is no
        /// index-based access. Code that picks a slot from a number must map it with its own switch
        /// or reflection, and a number outside 1 to 12 has no slot.
        /// </summary>
        private Decimal saBillValue1 = new Decimal(0);
        private Decimal saBillValue2 = new Decimal(0);
        private Decimal saBillValue3 = new Decimal(0);
        private Decimal saBillValue4 = new Decimal(0);
        private Decimal saBillValue5 = new Decimal(0);
        private Decimal saBillValue6 = new Decimal(0);
        private Decimal saBillValue7 = new Decimal(0);
        private Decimal saBillValue8 = new Decimal(0);
        private Decimal saBillValue9 = new Decimal(0);
        private Decimal saBillValue10 = new Decimal(0);
        private Decimal saBillValue11 = new Decimal(0);
        private Decimal saBillValue12 = new Decimal(0);
        /// <summary>
        /// posBillValue1 to posBillValue12 repeat the twelve-slot layout of the SA group. Slots
        /// with the same number in different groups are unrelated fields, so writing POSBillValue3
        /// leaves SABillValue3 and SIBillValue3 as they were.
        /// </summary>
        private Decimal posBillValue1 = new Decimal(0);
        private Decimal posBillValue2 = new Decimal(0);
        private Decimal posBillValue3 = new Decimal(0);
        private Decimal posBillValue4 = new Decimal(0);
        private Decimal posBillValue5 = new Decimal(0);
        private Decimal posBillValue6 = new Decimal(0);
        private Decimal posBillValue7 = new Decimal(0);
        private Decimal posBillValue8 = new Decimal(0);
        private Decimal posBillValue9 = new Decimal(0);
        private Decimal posBillValue10 = new Decimal(0);
        private Decimal posBillValue11 = new Decimal(0);
        private Decimal posBillValue12 = new Decimal(0);
        /// <summary>
        /// siBillValue1 to siBillValue12 form the third twelve-slot group. With the SA and POS
        /// groups this makes thirty-six independently stored decimals, all zero until set.
        /// </summary>
        private Decimal siBillValue1 = new Decimal(0);
        private Decimal siBillValue2 = new Decimal(0);
        private Decimal siBillValue3 = new Decimal(0);
        private Decimal siBillValue4 = new Decimal(0);
        private Decimal siBillValue5 = new Decimal(0);
        private Decimal siBillValue6 = new Decimal(0);
        private Decimal siBillValue7 = new Decimal(0);
        private Decimal siBillValue8 = new Decimal(0);
        private Decimal siBillValue9 = new Decimal(0);
        private Decimal siBillValue10 = new Decimal(0);
        private Decimal siBillValue11 = new Decimal(0);
        private Decimal siBillValue12 = new Decimal(0);
        /// <summary>
        /// These five Formula fields are decimals, unlike the string Formula fields of the other
        /// report classes, so they hold numbers and start at zero.
        /// </summary>
        private Decimal formula1 = new Decimal(0);
        private Decimal formula2 = new Decimal(0);
        private Decimal formula3 = new Decimal(0);
        private Decimal formula4 = new Decimal(0);
        private Decimal formula5 = new Decimal(0);
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns and stores the text as is. Assigning null is accepted and replaces the empty
        /// default.
        /// </summary>
        public String Year
        {
            get
            {
                return year;
            }
            set
            {
                year = value;
            }
        }

        public String Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }

        public Int32 MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
            }
        }
        
        /// <summary>
        /// BillValue never reflects the numbered groups. If SA, POS and SI slot 1 hold 100, 50 and
        /// 25, their sum of 175 appears here only if a caller assigns it.
        /// </summary>
        public Decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
            }
        }

        /// <summary>
        /// MonthId is independent of the numbered properties: setting it to 3 neither selects nor
        /// changes SABillValue3 or any other slot.
        /// </summary>
        public Int32 MonthId
        {
            get
            {
                return monthId;
            }
            set
            {
                monthId = value;
            }
        }

        
        /// <summary>
        /// Each numbered getter returns its own field and each setter overwrites it. Code that
        /// builds property names as text, such as "SABillValue" plus a number, reaches real
        /// properties only for numbers 1 to 12.
        /// </summary>
        public Decimal SABillValue1
        {
            get
            {
                return saBillValue1;
            }
            set
            {
                saBillValue1 = value;
            }
        }

        public Decimal SABillValue2
        {
            get
            {
                return saBillValue2;
            }
            set
            {
                saBillValue2 = value;
            }
        }

        public Decimal SABillValue3
        {
            get
            {
                return saBillValue3;
            }
            set
            {
                saBillValue3 = value;
            }
        }

        public Decimal SABillValue4
        {
            get
            {
                return saBillValue4;
            }
            set
            {
                saBillValue4 = value;
            }
        }

        public Decimal SABillValue5
        {
            get
            {
                return saBillValue5;
            }
            set
            {
                saBillValue5 = value;

            }
        }

        public Decimal SABillValue6
        {
            get
            {
                return saBillValue6;
            }
            set
            {
                saBillValue6 = value;
            }
        }

        public Decimal SABillValue7
        {
            get
            {
                return saBillValue7;
            }
            set
            {
                saBillValue7 = value;
            }
        }

        public Decimal SABillValue8
        {
            get
            {
                return saBillValue8;
            }
            set
            {
                saBillValue8 = value;
            }
        }

        public Decimal SABillValue9
        {
            get
            {
                return saBillValue9;
            }
            set
            {
                saBillValue9 = value;
            }
        }

        public Decimal SABillValue10
        {
            get
            {
                return saBillValue10;
            }
            set
            {
                saBillValue10 = value;
            }
        }
        
        public Decimal SABillValue11
        {
            get
            {
                return saBillValue11;
            }
            set
            {
                saBillValue11 = value;
            }
        }
        
        public Decimal SABillValue12
        {
            get
            {
                return saBillValue12;
            }
            set
            {
                saBillValue12 = value;
            }
        }
        
        /// <summary>
        /// Starts the POS group. Its twelve properties follow the same get-and-set pattern, and
        /// none of them affects BillValue or the SA and SI groups.
        /// </summary>
        public Decimal POSBillValue1
        {
            get
            {
                return posBillValue1;
            }
            set
            {
                posBillValue1 = value;
            }
        }

        public Decimal POSBillValue2
        {
            get
            {
                return posBillValue2;
            }
            set
            {
                posBillValue2 = value;
            }
        }

        public Decimal POSBillValue3
        {
            get
            {
                return posBillValue3;
            }
            set
            {
                posBillValue3 = value;
            }
        }

        public Decimal POSBillValue4
        {
            get
            {
                return posBillValue4;
            }
            set
            {
                posBillValue4 = value;
            }
        }

        public Decimal POSBillValue5
        {
            get
            {
                return posBillValue5;
            }
            set
            {
                posBillValue5 = value;
            }
        }

        public Decimal POSBillValue6
        {
            get
            {
                return posBillValue6;
            }
            set
            {
                posBillValue6 = value;
            }
        }

        public Decimal POSBillValue7
        {
            get
            {
                return posBillValue7;
            }
            set
            {
                posBillValue7 = value;
            }
        }

        public Decimal POSBillValue8
        {
            get
            {
                return posBillValue8;
            }
            set
            {
                posBillValue8 = value;
            }
        }

        public Decimal POSBillValue9
        {
            get
            {
                return posBillValue9;
            }
            set
            {
                posBillValue9 = value;
            }
        }

        public Decimal POSBillValue10
        {
            get
            {
                return posBillValue10;
            }
            set
            {
                posBillValue10 = value;
            }
        }

        public Decimal POSBillValue11
        {
            get
            {
                return posBillValue11;
            }
            set
            {
                posBillValue11 = value;
            }
        }

        public Decimal POSBillValue12
        {
            get
            {
                return posBillValue12;
            }
            set
            {
                posBillValue12 = value;
            }
        }
        
        /// <summary>
        /// Starts the SI group. As in the other two groups, any decimal, including a negative one,
        /// is stored, since no setter checks the range.
        /// </summary>
        public Decimal SIBillValue1
        {
            get
            {
                return siBillValue1;
            }
            set
            {
                siBillValue1 = value;
            }
        }

        public Decimal SIBillValue2
        {
            get
            {
                return siBillValue2;
            }
            set
            {
                siBillValue2 = value;
            }
        }

        public Decimal SIBillValue3
        {
            get
            {
                return siBillValue3;
            }
            set
            {
                siBillValue3 = value;
            }
        }

        public Decimal SIBillValue4
        {
            get
            {
                return siBillValue4;
            }
            set
            {
                siBillValue4 = value;
            }
        }

        public Decimal SIBillValue5
        {
            get
            {
                return siBillValue5;
            }
            set
            {
                siBillValue5 = value;
            }
        }

        public Decimal SIBillValue6
        {
            get
            {
                return siBillValue6;
            }
            set
            {
                siBillValue6 = value;
            }
        }

        public Decimal SIBillValue7
        {
            get
            {
                return siBillValue7;
            }
            set
            {
                siBillValue7 = value;
            }
        }

        public Decimal SIBillValue8
        {
            get
            {
                return siBillValue8;
            }
            set
            {
                siBillValue8 = value;
            }
        }

        public Decimal SIBillValue9
        {
            get
            {
                return siBillValue9;
            }
            set
            {
                siBillValue9 = value;
            }
        }

        public Decimal SIBillValue10
        {
            get
            {
                return siBillValue10;
            }
            set
            {
                siBillValue10 = value;
            }
        }

        public Decimal SIBillValue11
        {
            get
            {
                return siBillValue11;
            }
            set
            {
                siBillValue11 = value;
            }
        }

        public Decimal SIBillValue12
        {
            get
            {
                return siBillValue12;
            }
            set
            {
                siBillValue12 = value;
            }
        }
        
        /// <summary>
        /// The Formula properties carry decimals with no computation behind them. Each returns
        /// exactly what was last assigned, or zero.
        /// </summary>
        public Decimal Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }
        public Decimal Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }
        public Decimal Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }
        public Decimal Formula4
        {
            get
            {
                return formula4;
            }
            set
            {
                formula4 = value;
            }
        }
        public Decimal Formula5
        {
            get
            {
                return formula5;
            }
            set
            {
                formula5 = value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The body is empty because defaults come from the field initializers. A new instance has
        /// thirty-six zero slots, zero ids and empty Year and Branch.
        /// </summary>
        public MonthWiseNetSalesData()
        {

        }
        #endregion

        #region Events
        /// <summary>
        /// Required by INotifyPropertyChanged; binding code subscribes here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for attached handlers first, then ignores a null or empty name. The event is
        /// raised only with a concrete property name, never with the empty name that means every
        /// property changed, and the sender is always this instance.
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
