/*
 * Holds one incentive master row for data binding: a From/To decimal pair, an Incentives amount, a
 * Designation entry, a record id, and ErrorLabel and ToolTip text. Each property setter except
 * IncentivesMstDataList stores its value and then raises PropertyChanged through
 * FirePropertyChanged. The notification is raised even when the new value equals the old one. The
 * type also keeps a list of its own instances, so one object can carry a collection of other rows.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.PMSModel
{
    public class IncentivesMstData : INotifyPropertyChanged
    {
        private String errorLabel = String.Empty;
        private String toolTip = String.Empty;
        private Decimal from = 0;

        private Decimal to = 0;

        private Decimal incentives = 0;
        /// <summary>
        /// The public field and IncentivesMstDataList share the same storage, and it starts as an
        /// empty list rather than null. Replacing the list through either one raises no
        /// notification.
        /// </summary>
        public List<IncentivesMstData> incentivesMstDataList = new List<IncentivesMstData>();

        /// <summary>
        /// Starts as an empty CommonMstData, so Designation is not null until a caller assigns
        /// null.
        /// </summary>
        private CommonMstData designation = new CommonMstData();
        private long mstId;

        public List<IncentivesMstData> IncentivesMstDataList
        {
            get { return incentivesMstDataList; }
            set { incentivesMstDataList = value; }
        }

        public Decimal From
        {
            get { return from; }
            set
            {
                from = value;
                FirePropertyChanged(nameof(From));
            }
        }

        public Decimal To
        {
            get { return to; }
            set
            {
                to = value;
                FirePropertyChanged(nameof(To));
            }
        }

        public Decimal Incentives
        {
            get { return incentives; }
            set
            {
                incentives = value;
                FirePropertyChanged(nameof(Incentives));
            }
        }

        public CommonMstData Designation
        {
            get { return designation; }
            set
            {
                designation = value;
                FirePropertyChanged(nameof(Designation));
            }
        }

        public String ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged(nameof(ErrorLabel));
            }
        }

        public String ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged(nameof(ToolTip));
            }
        }

        public long MstId
        {
            get { return mstId; }
            set
            {
                mstId = value;
                FirePropertyChanged(nameof(MstId));
            }
        }

        /// <summary>
        /// Raises nothing when no handler is attached or when the name is null or empty. Otherwise
        /// it passes this instance as the sender.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


    }
}
