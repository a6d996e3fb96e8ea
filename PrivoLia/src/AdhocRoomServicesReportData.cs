/*
 * Holds the filter and row values for an ad hoc room services report as a bindable object. Eight
 * of its setters raise PropertyChanged through one private helper. Date, VoucherNo, TransId,
 * RefBillNo and Remarks store their values silently, so bound views are not told when those five
 * change. The helper also swaps a null RoomType for a fresh CommonMstData, but only while
 * something subscribes to the event.
 */
using TalleTor.Constants;
using System;

namespace PrivoLia
{
    public class AdhocRoomServicesReportData : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Both dates start at the moment of construction, time of day included, so a new instance
        /// covers a single day until a caller changes them.
        /// </summary>
        private DateTime fromDate = System.DateTime.Now;
        private DateTime toDate = System.DateTime.Now;
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        private long transId = 0;
        private string refBillNo = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// Starts as an empty CommonMstData so readers of RoomType need no null check on a fresh
        /// instance; FirePropertyChanged handles a null assigned later.
        /// </summary>
        private CommonMstData roomType = new CommonMstData();
        private decimal roomRent = 0.00M;
        private int menuItemId = 0;
        private string vs = string.Empty;
        private int vn = 0;
        private int select = 0;

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Derived from FromDate on each read with custom format strings; they raise no event of
        /// their own, so a change to FromDate is not announced under these names.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string FromDateAsddMMyyyy { get { return FromDate.ToString("dd-MM-yyyy"); } }


        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public string ToDateAsddMMyyyy { get { return ToDate.ToString("dd-MM-yyyy"); } }

        /// <summary>
        /// Date, VoucherNo, TransId, RefBillNo and Remarks below store the value without raising
        /// PropertyChanged.
        /// </summary>
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
            }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }

        }

        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
            }
        }

        public CommonMstData RoomType
        {
            get { return roomType; }
            set
            {
                roomType = value;
                FirePropertyChanged("RoomType");
            }
        }

        public decimal RoomRent
        {
            get { return roomRent; }
            set
            {
                roomRent = value;
                FirePropertyChanged("RoomRent");
            }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FirePropertyChanged("MenuItemId");
            }
        }


        public string VS
        {
            get { return vs; }
            set
            {
                vs = value;
                FirePropertyChanged("VS");
            }
        }

        public int VN
        {
            get { return vn; }
            set
            {
                vn = value;
                FirePropertyChanged("VN");
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when nobody subscribes or the name is null or empty, so in those cases the
        /// RoomType rule below is skipped as well and a null RoomType stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The notification goes out before the null check, so a handler for RoomType
                    // can first see null.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        #region Startup

                        case "RoomType":
                            {
                                // Assigning through the property re-enters this method with
                                // RoomType. That second pass finds a non-null value and stops, so
                                // the recursion is one level deep and the event is raised twice in
                                // total.
                                if (RoomType == null) { RoomType = new CommonMstData(); }
                                break;
                            }

                            #endregion Startup
                    }
                }
            }
        }



    }
}
