/*
 * Holds one coupon line for data binding and keeps its dependent values in step: setting Qty or
 * Denomination recalculates Total, and choosing Coupons looks up a matching coupon account in a
 * list loaded once by the constructor. Every setter stores its value and then calls
 * FirePropertyChanged, which raises PropertyChanged first and applies these follow-up rules
 * afterwards, so listeners see the original change before the derived one.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class CouponsBodyData : INotifyPropertyChanged
    {
        private CommonMstData coupons = new CommonMstData();
        private decimal qty = 0;
        private decimal denomination = 0;
        private decimal total = 0;
        private string narration = string.Empty;

        private CommonMstData couponAccount = new CommonMstData();

        public CouponsBodyData()
        {
            // Runs after the field initializer, so this result replaces the empty list; it is
            // loaded once per instance and never refreshed.
            CouponsAccountList = new MasterPropertiesHelper().GetCouponsAccountList(MstTypeId.Coupons);
        }

        /// <summary>
        /// The no-op handler keeps the event non-null, so FirePropertyChanged's null check always
        /// passes and the Total and account rules run even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private List<CouponsMstData> CouponsAccountList = new List<CouponsMstData>();

        /// <summary>
        /// Only stored and announced; unlike Total, nothing here computes it.
        /// </summary>
        public decimal FTotalAmount
        {
            get
            {
                return fTotalAmount;
            }
            set
            {
                fTotalAmount = value;
                FirePropertyChanged("FTotalAmount");
            }
        }

        public CommonMstData CouponAccount
        {
            get
            {
                return couponAccount;
            }
            set
            {
                couponAccount = value;
                FirePropertyChanged("CouponAccount");
            }
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning a new object goes through the Coupons setter, which re-enters this
                    // method before this pass continues.
                    if (propertyName == "Coupons")
                    {
                        if (Coupons == null)
                        {
                            Coupons = new CommonMstData();
                        }
                        // Takes the first entry whose BaseData.Id equals the chosen Id; if none
                        // matches, CouponAccount keeps its previous value.
                        if (Coupons.Id > 0 && CouponsAccountList != null && CouponsAccountList.Count > 0)
                        {
                            var q = from x in CouponsAccountList
                                    where x.BaseData.Id.Equals(Coupons.Id)
                                    select x;
                            var couponAccountData = q.ToList();
                            if (couponAccountData != null && couponAccountData.Count > 0)
                                CouponAccount = couponAccountData[0].CouponAccount;
                        }
                    }
                    else if (propertyName == "Qty" || propertyName == "Denomination")
                    {
                        // Reads the fields directly: Qty 3 and Denomination 50 give Total 150, and
                        // setting Total raises its own change event.
                        Total = qty * denomination; 
                    }
                  else if (propertyName == "CouponAccount")
                  {
                      // The setter re-enters this method, so a null coupon account never stays
                      // assigned.
                      if (CouponAccount == null)
                      {
                          CouponAccount = new CommonMstData();
                      }
                  }
                }
            }
        }
        private decimal fTotalAmount = 0;
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }
        public CommonMstData Coupons
        {
            get
            {
                return coupons;
            }
            set
            {
                coupons = value;
                FirePropertyChanged("Coupons");
            }
        }
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Denomination
        {
            get
            {
                return denomination;
            }
            set
            {
                denomination = value;
                FirePropertyChanged("Denomination");
            }
        }
        public decimal Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
                FirePropertyChanged("Total");
            }
        }
    }
}
