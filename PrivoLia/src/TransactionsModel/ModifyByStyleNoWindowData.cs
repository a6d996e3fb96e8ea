/*
 * Holds the editable values for modifying a product line and derives Gross, SalesRate and
 * MarginPercentage from one another through change notifications. Each setter stores its field and
 * calls FirePropertyChanges, which raises PropertyChanged and then runs a reaction for that name,
 * assigning further properties through their setters. Gross follows Qty and Rate, while PRate,
 * SalesRate and MarginPercentage update each other. The marginpercentageHit flag stops the margin
 * and sales-rate reactions from feeding back into each other. The margin recalculation in the
 * SalesRate and MarginPercentage reactions runs only when the garments or footwear option is
 * enabled; the PRate reaction runs regardless.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using TalleTor.Helpers;
using System.Windows;

namespace PrivoLia.TransactionsModel
{
    public class ModifyByStyleNoWindowData : INotifyPropertyChanged
    {
        /// <summary>
        /// These initializers bypass the setters, so a new instance starts with empty references
        /// and zeros without running any reaction.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private decimal marginPercentage = 0.00M;
        private decimal saleDiscPercentage = 0.00M;
        private decimal qty = 0.00M;
        private decimal cf = 0.00M;
        private decimal qtyInBase = 0.00M;
        private decimal mrp = 0.00M;
        private decimal rate = 0.00M;
        private decimal gross = 0.00M;
        private decimal pRate = 0.00M;
        private decimal salesRate = 0.00M;
        private DateTime expiryDate = LoginUserSession._defaultDate;
        /// <summary>
        /// ValidAvailableQty and PreviousQty only store and announce their values; no reaction in
        /// this class reads them.
        /// </summary>
        private decimal validAvailableQty = 0.00M;
        private decimal previousQty = 0.00M;


        public decimal PreviousQty
        {
            get { return previousQty; }
            set { previousQty = value; FirePropertyChanges("PreviousQty"); }
        }

        public decimal ValidAvailableQty
        {
            get { return validAvailableQty; }
            set { validAvailableQty = value; FirePropertyChanges("ValidAvailableQty"); }
        }

        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanges("MarginPercentage"); }
        }
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set { saleDiscPercentage = value; FirePropertyChanges("SaleDiscPercentage"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanges("Color"); }
        }

        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanges("Size"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanges("BaseUnit"); }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanges("Unit"); }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanges("Brand"); }
        }

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanges("Category"); }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanges("SubCategory"); }
        }

        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanges("Type"); }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanges("SubType"); }
        }

        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanges("Style"); }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanges("Variant"); }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanges("ConsignmentNo"); }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanges("PartNo2"); }
        }


        /// <summary>
        /// CF and QtyInBase are stored and announced only; no reaction in this class derives Qty,
        /// CF or QtyInBase from one another.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanges("CF"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanges("QtyInBase"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanges("Rate"); }
        }


        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanges("PRate"); }
        }

        /// <summary>
        /// Upper bound for SalesRate: when MRP is above 0, the SalesRate reaction resets any
        /// SalesRate greater than it to 0.
        /// </summary>
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanges("MRP"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanges("SalesRate");
            }
        }


        /// <summary>
        /// Derived value, recomputed whenever Qty or Rate is set, so a direct assignment is
        /// overwritten on the next such change.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanges("Gross"); }
        }

       

        /// <summary>
        /// Starts at the session's default date.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanges("ExpiryDate"); }
        }

        /// <summary>
        /// The date strings are formatted from the backing field on each read and raise no
        /// notification of their own when ExpiryDate changes.
        /// </summary>
        public string ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Left null until a handler is attached. With no subscriber, FirePropertyChanges returns
        /// at once, so none of the derived values below are computed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set while a reaction is itself assigning MarginPercentage or SalesRate, so the SalesRate
        /// and MarginPercentage reactions skip their recalculation and the pair does not loop. Each
        /// use clears it again before its branch ends.
        /// </summary>
        private bool marginpercentageHit = false;

        public ModifyByStyleNoWindowData()
        {

        }

        /// <summary>
        /// Public, so callers can run a reaction for a name without assigning it. The event is
        /// raised before the reaction, so subscribers first see the assigned value, not the
        /// corrected one; any correction then raises a second event.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        // Null references are replaced with empty objects. The replacement
                        // re-enters this method once and stops because the value is no longer
                        // null.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }


                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }

                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Rate" || propertyName == "Qty")
                    {
                        // Gross is refreshed when Qty or Rate is set, using the backing fields: qty
                        // 4 and rate 12.50 give 50.00.
                        Gross = qty * rate;
                    }

                    else if (propertyName == "PRate")
                    {

                        // With a margin above 0, PRate drives SalesRate: PRate 80 and margin 25
                        // give 80 * 25 / 100 + 80 = 100. The flag is not set here, so with
                        // garments or footwear enabled the SalesRate reaction recomputes
                        // MarginPercentage from the new rate, giving back 25.
                        if (marginPercentage > 0)
                        SalesRate = (pRate * marginPercentage) / 100 + pRate;
                        else if (SalesRate > 0)
                        {
                            // The PRate check avoids decimal division by zero. The flag keeps
                            // the MarginPercentage branch from rounding the margin and rewriting
                            // SalesRate from it.
                            if (PRate != 0 && SalesRate > 0)
                            {
                                marginpercentageHit = true;
                                // With no positive margin, an existing SalesRate gives the margin:
                                // SalesRate 120 and PRate 100 give (120 - 100) / 100 * 100 = 20.
                                MarginPercentage = (salesRate - pRate) / pRate * 100;
                                marginpercentageHit = false;
                            }
                        }

                    }
                    else if (propertyName.Equals("SalesRate"))
                    {
                        // A SalesRate above a positive MRP is reset to 0, which re-enters this
                        // branch with 0. For example, MRP 90 and SalesRate 100 end with SalesRate
                        // 0 and, under the garments or footwear option, MarginPercentage 0.
                        if (MRP > 0 && SalesRate > MRP) SalesRate = 0;

                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            // Skipped when a margin reaction set SalesRate, so that margin is not
                            // overwritten. A PRate of 0, or a SalesRate of 0 or less, gives margin
                            // 0 instead of dividing by zero.
                            if (!marginpercentageHit)
                            {
                                marginpercentageHit = true;
                                if (PRate != 0 && SalesRate > 0)
                                    MarginPercentage = (salesRate - pRate) / pRate * 100;
                                else
                                    MarginPercentage = 0;
                                marginpercentageHit = false;
                            }
                        }
                    }

                    else if (propertyName == "MarginPercentage")
                    {
                       // Runs only when the assignment came from outside a reaction and the
                       // garments or footwear option is on. Otherwise the margin is stored as
                       // given and SalesRate is left alone.
                       if (!marginpercentageHit)
                        {
                            if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                            {

                                marginpercentageHit = true;
                                // The margin is passed through the user's preferred numeric format
                                // string for the quantity decimal places and parsed back, so it
                                // keeps only what that format shows. If parsing fails, the value
                                // is kept as it is. The flag set above makes the reassignment skip
                                // this branch.
                                string formatString = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);

                                decimal dDiscount;
                                dDiscount = 0;

                                bool result = decimal.TryParse(marginPercentage.ToString(formatString), out dDiscount);
                                if (result) MarginPercentage = dDiscount;

                                // A nonzero margin sets SalesRate to PRate * margin / 100 + PRate,
                                // so PRate 100 and margin 20 give 120. If the MRP check in the
                                // SalesRate reaction resets that to 0, the margin is cleared too.
                                // A zero margin clears SalesRate.
                                if (marginPercentage != 0)
                                {
                                    SalesRate = (pRate * marginPercentage) / 100 + pRate;
                                    if (SalesRate == 0) MarginPercentage = 0;
                                }
                                else
                                    SalesRate = 0;
                                // Cleared only after the SalesRate and margin assignments above,
                                // so their reactions cannot re-enter the margin calculation.
                                marginpercentageHit = false;
                            }
                        }
                    }


                }
            }
        }
    }
}
