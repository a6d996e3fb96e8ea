/*
 * Holds one row of a trial balance report: the account and branch, the period and as-at dates,
 * debit and credit amounts in plain and "InCC" forms, opening and closing balances as decimals and
 * as separate strings, ten numbered Dr/Cr pairs, and parent and type fields. Almost every property
 * setter stores its value and then raises PropertyChanged with that property's name, so a bound
 * view refreshes. The AccountId field and RNo raise no notification. The text date properties are
 * computed on read and raise nothing when the date behind them changes. No call order is required,
 * because every field starts with a usable default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalleTor.Constants;
using System.Windows;

namespace PrivoLia.ReportsModel
{
    public class TrialBalanceReportData : INotifyPropertyChanged
    {
        
        #region public members

        /// <summary>
        /// Each DateTime default is read from DateTime.Now separately when the object is built, so
        /// it includes the time of day and the three dates may differ by a few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Reference-typed fields start as new instances rather than null, so reading Branch,
        /// Account or ParentAccountId gives an object unless a caller assigns null.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        private CommonMstData account = new CommonMstData();
        private string accountName = string.Empty;
        private decimal debit = 0;
        private decimal credit = 0;
        private DateTime asAt = DateTime.Now;
        private decimal debitInCC = 0;
        private decimal creditInCC = 0;
        private long parentId = 0;
        private long parentParentId = 0;
        private string typeName = string.Empty;
        private int typeId = 0;
        /// <summary>
        /// Despite its name, this holds a PartyMstData object and not a number, unlike ParentId and
        /// ParentParentId, which are longs.
        /// </summary>
        private PartyMstData parentAccountId = new PartyMstData();
        private string parentName = string.Empty;
        private string accountGroup = string.Empty;
        /// <summary>
        /// This is a public field, not a property, so assigning it raises no PropertyChanged, and
        /// WPF data binding, which works only with properties, cannot observe it.
        /// </summary>
        public long AccountId = 0;
        private decimal dr = 0;
        private decimal cr = 0;
        /// <summary>
        /// The string and decimal forms of each balance are stored independently. Nothing in this
        /// class derives one from the other, so setting OpeningBal leaves OpeningBalStr unchanged,
        /// and the caller must keep them in step.
        /// </summary>
        private string openingBalStr = string.Empty;
        private string openingBalInCCStr = string.Empty;
        private decimal openingBal = 0;
        private decimal openingBalInCC = 0;
        private string closeingBalStr = string.Empty;
        private string closeingBalInCCStr = string.Empty;
        private decimal closeingBal = 0;
        private decimal closeingBalInCC = 0;
        private int sF = 0;
        private DateTime asAtDate = DateTime.Now;
        /// <summary>
        /// Ten independent Dr/Cr pairs. This class never sums them or relates them to Debit/Credit
        /// or Dr/Cr; each is only stored and announced.
        /// </summary>
        private decimal b1Cr = 0;
        private decimal b1Dr = 0;
        private decimal b2Dr = 0;
        private decimal b2Cr = 0;
        private decimal b3Dr = 0;
        private decimal b3Cr = 0;
        private decimal b4Dr = 0;
        private decimal b4Cr = 0;
        private decimal b5Dr = 0;
        private decimal b5Cr = 0;
        private decimal b6Dr = 0;
        private decimal b6Cr = 0;
        private decimal b7Dr = 0;
        private decimal b7Cr = 0;
        private decimal b8Dr = 0;
        private decimal b8Cr = 0;
        private decimal b9Dr = 0;
        private decimal b9Cr = 0;
        private decimal b10Dr = 0;
        private decimal b10Cr = 0;
        
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            // The setter raises the event on every assignment, even when the new value equals the
            // old one, so bound views refresh on repeated sets too.
            set { asAtDate = value; FireProperyChanged("AsAtDate"); }
        }

        /// <summary>
        /// Computed on each read with a custom format: a four-digit year, then month and day each
        /// padded to two digits, joined by hyphens. Because changing AsAtDate announces only
        /// "AsAtDate", a binding to this name does not refresh by itself.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return AsAtDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same as above, but day first. Two values with the same day and month in different years
        /// differ only in the last four characters.
        /// </summary>
        public string AsAtDateAsddMMyyyy
        {

            get
            {
                return AsAtDate.ToString("dd-MM-yyyy");
            }
        }

       
        /// <summary>
        /// Trial Balance Serial Number
        /// 1. General List
        /// 2. Party details sub total
        /// </summary>
        public int SF
        {
            get { return sF; }
            // Nothing here limits SF to the values listed above; any int is stored and announced.
            set { sF = value; FireProperyChanged("SF"); }
        }

        /// <summary>
        /// OpeningBalStr and OpeningBalInCCStr are free text that the caller fills in. No
        /// formatting from OpeningBal or OpeningBalInCC happens here.
        /// </summary>
        public string OpeningBalStr
        {
            get { return openingBalStr; }
            set { openingBalStr = value; FireProperyChanged("OpeningBalStr"); }
        }
        public string OpeningBalInCCStr
        {
            get { return openingBalInCCStr; }
            set { openingBalInCCStr = value; FireProperyChanged("OpeningBalInCCStr"); }
        }

        public decimal OpeningBal
        {
            get { return openingBal; }
            set { openingBal = value; FireProperyChanged("OpeningBal"); }
        }
        public decimal OpeningBalInCC
        {
            get { return openingBalInCC; }
            set { openingBalInCC = value; FireProperyChanged("OpeningBalInCC"); }
        }

        /// <summary>
        /// The closing pair mirrors the opening pair. Each string and decimal is set and notified
        /// separately.
        /// </summary>
        public string CloseingBalStr
        {
            get { return closeingBalStr; }
            set { closeingBalStr = value; FireProperyChanged("CloseingBalStr"); }
        }
        public string CloseingBalInCCStr
        {
            get { return closeingBalInCCStr; }
            set { closeingBalInCCStr = value; FireProperyChanged("CloseingBalInCCStr"); }
        }

        public decimal CloseingBal
        {
            get { return closeingBal; }
            set { closeingBal = value; FireProperyChanged("CloseingBal"); }
        }
        public decimal CloseingBalInCC
        {
            get { return closeingBalInCC; }
            set { closeingBalInCC = value; FireProperyChanged("CloseingBalInCC"); }
        }

        public decimal B1Cr
        {
            get { return b1Cr; }
            set { b1Cr = value; FireProperyChanged("B1Cr"); }
        }
        public decimal B1Dr
        {
            get { return b1Dr; }
            set { b1Dr = value; FireProperyChanged("B1Dr"); }
        }
        public decimal B2Dr
        {
            get { return b2Dr; }
            set { b2Dr = value; FireProperyChanged("B2Dr"); }
        }
        public decimal B2Cr
        {
            get { return b2Cr; }
            set { b2Cr = value; FireProperyChanged("B2Cr"); }
        }
        public decimal B3Dr
        {
            get { return b3Dr; }
            set { b3Dr = value; FireProperyChanged("B3Dr"); }
        }
        public decimal B3Cr
        {
            get { return b3Cr; }
            set { b3Cr = value; FireProperyChanged("B3Cr"); }
        }
        public decimal B4Dr
        {
            get { return b4Dr; }
            set { b4Dr = value; FireProperyChanged("B4Dr"); }
        }
        public decimal B4Cr
        {
            get { return b4Cr; }
            set { b4Cr = value; FireProperyChanged("B4Cr"); }
        }
        public decimal B5Dr
        {
            get { return b5Dr; }
            set { b5Dr = value; FireProperyChanged("B5Dr"); }
        }
        public decimal B5Cr
        {
            get { return b5Cr; }
            set { b5Cr = value; FireProperyChanged("B5Cr"); }
        }
        public decimal B6Dr
        {
            get { return b6Dr; }
            set { b6Dr = value; FireProperyChanged("B6Dr"); }
        }
        public decimal B6Cr
        {
            get { return b6Cr; }
            set { b6Cr = value; FireProperyChanged("B6Cr"); }
        }
        public decimal B7Dr
        {
            get { return b7Dr; }
            set { b7Dr = value; FireProperyChanged("B7Dr"); }
        }
        public decimal B7Cr
        {
            get { return b7Cr; }
            set { b7Cr = value; FireProperyChanged("B7Cr"); }
        }
        public decimal B8Dr
        {
            get { return b8Dr; }
            set { b8Dr = value; FireProperyChanged("B8Dr"); }
        }
        public decimal B8Cr
        {
            get { return b8Cr; }
            set { b8Cr = value; FireProperyChanged("B8Cr"); }
        }
        public decimal B9Dr
        {
            get { return b9Dr; }
            set { b9Dr = value; FireProperyChanged("B9Dr"); }
        }
        public decimal B9Cr
        {
            get { return b9Cr; }
            set { b9Cr = value; FireProperyChanged("B9Cr"); }
        }
        public decimal B10Dr
        {
            get { return b10Dr; }
            set { b10Dr = value; FireProperyChanged("B10Dr"); }
        }
        public decimal B10Cr
        {
            get { return b10Cr; }
            set { b10Cr = value; FireProperyChanged("B10Cr"); }
        }
        /// <summary>
        /// Cr and Dr are separate fields from Credit and Debit, with no link between the two pairs
        /// in this class, so setting one pair leaves the other at its own value, zero by default.
        /// </summary>
        public decimal Cr
        {
            get { return cr; }
            set { cr = value; FireProperyChanged("Cr"); }
        }
        public decimal Dr
        {
            get { return dr; }
            set { dr = value; FireProperyChanged("Dr"); }
        }
        public string AccountGroup
        {
            get { return accountGroup; }
            set { accountGroup = value; FireProperyChanged("AccountGroup"); }
        }
        public string ParentName
        {
            get { return parentName; }
            set { parentName = value; FireProperyChanged("ParentName"); }
        }
        /// <summary>
        /// Replacing the object raises "ParentAccountId". Changing members inside the existing
        /// PartyMstData does not pass through this setter, so nothing is raised for that.
        /// </summary>
        public PartyMstData ParentAccountId
        {
            get { return parentAccountId; }
            set { parentAccountId = value; FireProperyChanged("ParentAccountId"); }
        }
        public int TypeId
        {
            get { return typeId; }
            set { typeId = value; FireProperyChanged("TypeId"); }
        }
        public long ParentParentId
        {
            get { return parentParentId; }
            set { parentParentId = value; FireProperyChanged("ParentParentId"); }
        }
        public long ParentId
        {
            get { return parentId; }
            set { parentId = value; FireProperyChanged("ParentId"); }
        }
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; FireProperyChanged("TypeName"); }
        }
        public decimal DebitInCC
        {
            get { return debitInCC; }
            set { debitInCC = value; FireProperyChanged("DebitInCC"); }
        }

        /// <summary>
        /// Only swapping the whole CommonMstData instance is announced. Edits inside the current
        /// instance do not reach this class's event.
        /// </summary>
        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FireProperyChanged("Account"); }
        }
        public decimal CreditInCC
        {
            get { return creditInCC; }
            set { creditInCC = value; FireProperyChanged("CreditInCC"); }
        }
        public DateTime AsAt
        {
            get { return asAt; }
            set { asAt = value; FireProperyChanged("AsAt"); }
        }
        public PartyMstData Branch
        {
            get { return branch; }
            set { branch = value; FireProperyChanged("Branch"); }
        }
        /// <summary>
        /// An auto-property without a notifying setter, so changes to RNo are not pushed to bound
        /// views.
        /// </summary>
        public int RNo { get; set; }

        public string AccountName
        {
            get { return accountName; }
            set { accountName = value; FireProperyChanged("AccountName"); }
        }

        public decimal Debit
        {
            get { return debit; }
            set { debit = value; FireProperyChanged("Debit"); }
        }

        public decimal Credit
        {
            get { return credit; }
            set { credit = value; FireProperyChanged("Credit"); }
        }
        /// <summary>
        /// Formatted from FromDate on each read. Setting FromDate raises only "FromDate", so
        /// bindings to this text must be refreshed some other way.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Works like FromDateAsyyyyMMdd, but is built from ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        #endregion


        /// <summary>
        /// ToDate and FromDate are not checked against each other, so a FromDate later than ToDate
        /// is stored as given.
        /// </summary>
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




        #region INotifyPropertyChanged Members

        /// <summary>
        /// This stays null until a handler subscribes. FireProperyChanged checks for null so that
        /// setting properties on a row with no listeners does nothing extra.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
       
        /// <summary>
        /// Raises the event only when there is at least one subscriber and the name is non-empty.
        /// Every call in this class passes a non-empty literal, so the name check never skips a
        /// call made here.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The row itself is the sender, so handlers can tell which row changed when
                    // many rows share one handler.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
