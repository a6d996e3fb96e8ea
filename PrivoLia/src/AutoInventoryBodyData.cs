/*
 * Represents one line of a vehicle inventory voucher, bound to a UI through INotifyPropertyChanged
 * and tied to the AutoInventoryViewModel passed to its constructor. Every notifying setter funnels
 * into FirePropertyChanges, which notifies listeners and then reacts to certain properties. A
 * model change loads vehicle attributes from the database, looks up the rate for the header's
 * price list and date, and fetches the HSN. A Qty or Rate change recomputes Gross and AssVal, and
 * an AssVal change sets Net and asks the view model to refresh its footer. Because these reactions
 * chain through setters, one assignment can trigger several further notifications.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public class AutoInventoryBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the header date and price list for rate lookups, receives the loaded rate list,
        /// and is told to refresh footer totals; it must be non-null before those paths run.
        /// </summary>
        private AutoInventoryViewModel _viewModel;
        /// <summary>
        /// Created in the constructor and used only to fetch the model's rate list.
        /// </summary>
        private ListHelper lh;
        private decimal qty = 0;
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal discRate = 0;
        private decimal net = 0;
        private decimal disc = 0;
        private decimal gross = 0;
        private string chassisNo = string.Empty;
        private string lineInfo = string.Empty;
        private string imagePath = string.Empty;
        /// <summary>
        /// Reference-typed selections start as empty instances rather than null;
        /// FirePropertyChanges swaps a null assignment back to an empty instance for seven of them,
        /// but not for Size or Unit.
        /// </summary>
        private CommonMstData vehicleModel = new CommonMstData();
        private string description = string.Empty;
        private decimal balance = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        /// <summary>
        /// Read directly as a filter in the rate lookup, so it must not be null when VehicleModel
        /// changes; unlike most selections it is not replaced when set to null.
        /// </summary>
        private CommonMstData unit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        /// <summary>
        /// Both this and refBillDate default to the moment the instance is created.
        /// </summary>
        private DateTime date = DateTime.Now;
        private PartyMstData party = new PartyMstData();
        private string remarks = string.Empty;
        private string refBillNo = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData vehicleType = new CommonMstData();
        /// <summary>
        /// Replacing the whole collection notifies; adding or removing chassis rows raises only the
        /// collection's own events.
        /// </summary>
        private ObservableCollection<ChassisData> chassisDataSource = new ObservableCollection<ChassisData>();
        private PartyMstData make = new PartyMstData();
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private string narration1 = string.Empty;
        private decimal unladenWeight = 0;
        private string bodyType = string.Empty;
        private string frontA = string.Empty;
        private string rearA = string.Empty;
        private string otherAxle = string.Empty;
        private string tandemAxle = string.Empty;
        /// <summary>
        /// Filled from the base unit record whenever VehicleModel changes, and can also be set
        /// directly.
        /// </summary>
        private string hSN = string.Empty;

        public string HSN
        {
            get
            {
                return hSN;
            }
            set
            {
                hSN = value;
                FirePropertyChanges("HSN");
            }
        }
        /// <summary>
        /// Set by SetVehicleProperties from the SubName attribute, as are the five body and axle
        /// strings below from their own attributes.
        /// </summary>
        public decimal UnladenWeight
        {
            get
            {
                return unladenWeight;
            }
            set
            {
                unladenWeight = value;
                FirePropertyChanges("UnladenWeight");
            }
        }
        public string BodyType
        {
            get
            {
                return bodyType;
            }
            set
            {
                bodyType = value;
                FirePropertyChanges("BodyType");
            }
        }
        public string FrontA
        {
            get
            {
                return frontA;
            }
            set
            {
                frontA = value;
                FirePropertyChanges("FrontA");
            }
        }
        public string RearA
        {
            get
            {
                return rearA;
            }
            set
            {
                rearA = value;
                FirePropertyChanges("RearA");
            }
        }
        public string OtherAxle
        {
            get
            {
                return otherAxle;
            }
            set
            {
                otherAxle = value;
                FirePropertyChanges("OtherAxle");
            }
        }
        public string TandemAxle
        {
            get
            {
                return tandemAxle;
            }
            set
            {
                tandemAxle = value;
                FirePropertyChanges("TandemAxle");
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }
        public ObservableCollection<ChassisData> ChassisDataSource
        {
            get
            {
                return chassisDataSource;
            }
            set
            {
                chassisDataSource = value;
                FirePropertyChanges("ChassisDataSource");
            }
        }
        /// <summary>
        /// Set equal to Gross whenever Qty or Rate changes.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }
        /// <summary>
        /// Set to Gross rounded to two places when Qty or Rate changes; its own setter then drives
        /// Net and the footer refresh.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }
        /// <summary>
        /// Loaded together with Rate from the matching rate row when the model changes, or reset to
        /// 0 when none matches.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanges("DiscRate");
            }
        }
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }
        /// <summary>
        /// Computed in the AssVal notification, from Gross rounded to two places.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }
        public CommonMstData VehicleType
        {
            get
            {
                return vehicleType;
            }
            set
            {
                vehicleType = value;
                FirePropertyChanges("VehicleType");
            }
        }
        public PartyMstData Make
        {
            get
            {
                return make;
            }
            set
            {
                make = value;
                FirePropertyChanges("Make");
            }
        }
        /// <summary>
        /// Plain auto-property: changing it raises no notification and triggers no recalculation.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Setting this starts the longest chain in FirePropertyChanges: database lookup of vehicle
        /// attributes, rate lookup, and HSN fetch.
        /// </summary>
        public CommonMstData VehicleModel
        {
            get
            {
                return vehicleModel;
            }
            set
            {
                vehicleModel = value;
                FirePropertyChanges("VehicleModel");
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }
        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }
        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
                FirePropertyChanges("CF");
            }
        }
        /// <summary>
        /// Qty and Rate are the inputs of the Gross calculation; setting either one recomputes
        /// Gross, GrossMinusDisc, AssVal and Net.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }
        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }
        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanges("MRPAmount");
            }
        }
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }
        public string ChassisNo
        {
            get
            {
                return chassisNo;
            }
            set
            {
                chassisNo = value;
                FirePropertyChanges("ChassisNo");
            }
        }
        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
            }
        }
        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }
        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }
        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }
        public string ProductSubCategory
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }
        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }
        public string ProductSubType
        {
            get
            {
                return productSubType;
            }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }
        public string ProductStyle
        {
            get
            {
                return productStyle;
            }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get
            {
                return productVariant;
            }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }
        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }
        /// <summary>
        /// Read-only text of RefBillDate as a four-digit year, month and day joined by dashes; it
        /// raises no notification of its own, so bindings see it change only if refreshed by other
        /// means.
        /// </summary>
        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }
        /// <summary>
        /// Same format as RefBillDateAsString, built from Date, and likewise never notified.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The view model is stored without a check; rate lookups and AssVal changes dereference
        /// it.
        /// </summary>
        public AutoInventoryBodyData(AutoInventoryViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// Initialised with an empty delegate, so the null check in FirePropertyChanges always
        /// passes and the recalculations below run even when no UI has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Public, so callers can rerun a property's dependent logic by name without setting the
        /// value.
        /// </summary>
        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the dependent updates, so a Qty listener still
                    // sees the old Gross at that moment.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // This local shadows the assVal field; the field is written only through the
                    // AssVal property.
                    decimal assVal = 0;
                    if (propertyName.Equals("VehicleModel"))
                    {
                        if (VehicleModel == null)
                        {
                            // Assigning the replacement re-enters this method for VehicleModel, so
                            // the lookups run for the empty instance inside that nested call and
                            // then again when the outer call continues.
                            VehicleModel = new CommonMstData();
                        }

                        // Attributes are loaded before rates; both read the field vehicleModel,
                        // which at this point holds the same instance as the property.
                        SetVehicleProperties(vehicleModel.Id);
                        SetRateAndDiscRateByChangeOfModel();

                        // This check always passes because a null model was replaced above.
                        if (VehicleModel != null)
                        {
                            MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(VehicleModel.Id);
                            // HSN comes from the base unit record looked up by the same model id.
                            HSN = mbu.HSN;
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Each null selection is replaced the same way; the reassignment fires a
                        // second notification for that name, which stops because the value is no
                        // longer null.
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Make"))
                    {
                        if (Make == null)
                        {
                            Make = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("VoucherType"))
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("VehicleType"))
                    {
                        if (VehicleType == null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Trace: Qty 3 and Rate 100.333 give Gross 300.999 and GrossMinusDisc
                        // 300.999; AssVal becomes 301.00, and its setter then sets Net to 301.00
                        // and refreshes the footer.
                        Gross = qty * rate;
                        GrossMinusDisc = gross;
                        assVal = GetAssessableValue();
                        // Assigning AssVal re-enters this method under the AssVal branch, which is
                        // where Net and the footer update happen.
                        AssVal = Math.Round(assVal, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        assVal = GetAssessableValue();
                        // Net is rounded from Gross through GetAssessableValue, not copied from
                        // AssVal, so setting AssVal directly still leaves Net equal to rounded
                        // Gross.
                        Net = Math.Round(assVal, 2);

                        // Runs once per AssVal assignment, so each Qty or Rate change refreshes
                        // the footer once.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Returns Gross unchanged; both AssVal and Net are derived from it.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return gross;
        }

        /// <summary>
        /// Chooses the rate row whose EffectiveFrom is latest but not after the header date,
        /// limited to the header's price list and this line's unit. With no list, an empty list or
        /// no match, Rate and DiscRate are both set to 0. Example: rows effective 10 days and 3
        /// days before the header date and one effective 2 days after it yield the 3-day row.
        /// </summary>
        public void SetRateAndDiscRateByChangeOfModel()
        {
            DateTime dt = _viewModel._headerData.Date;
            long priceListId = _viewModel._headerData.PriceList.Id;
            // The fetched list is stored on the view model, replacing any list left there by a
            // previous lookup.
            _viewModel.modelRatesDataSource = lh.GetVehicleModelRatesListByVehicleModelId(VehicleModel.Id);
            if (_viewModel.modelRatesDataSource != null)
            {
                if (_viewModel.modelRatesDataSource.Count > 0)
                {
                    // Ordering first and filtering afterwards keeps the descending order, so
                    // element 0 is the latest qualifying row; rows with equal EffectiveFrom keep
                    // their source order.
                    IEnumerable<ItemRatesData> ieRateData = _viewModel.modelRatesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= dt).Where(rd => rd.PriceList.Id.Equals(priceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                    List<ItemRatesData> _dataSource1 = ieRateData.ToList();
                    if (_dataSource1.Count > 0)
                    {
                        // Setting Rate triggers the Gross, AssVal, Net and footer chain; DiscRate
                        // only notifies.
                        Rate = _dataSource1[0].Rate;
                        DiscRate = _dataSource1[0].DiscRate;
                    }
                    else
                    {
                        Rate = 0;
                        DiscRate = 0;
                    }
                }
                else
                {
                    Rate = 0;
                    DiscRate = 0;

                }
            }
            else
            {
                Rate = 0;
                DiscRate = 0;
            }
        }

        /// <summary>
        /// Queries the database for the model's vehicle attributes and copies them into six
        /// properties; an id of 0 or less skips the query and leaves them unchanged.
        /// </summary>
        public void SetVehicleProperties(long vehicleModelId)
        {
            DataConnHelper dch = new DataConnHelper();
            try
            {
                if (vehicleModelId > 0)
                {
                    // Request shape: a Mst root containing one MstData element whose MstId
                    // attribute carries the model id.
                    XElement xele = new XElement("Mst", new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    // The stored procedure and transaction type are passed as the names of their
                    // enum members.
                    string vehicleProperties = dch.GetResultFromDataBase(LandevelEnums.SPName.USP_ISM_Get_Mst.ToString(), xele, LandevelEnums.TransType.FillSelectedVehicleProperties.ToString());

                    // A null or empty result leaves the current values in place.
                    if (!string.IsNullOrEmpty(vehicleProperties))
                    {
                        XElement xmlele = XElement.Parse(vehicleProperties);
                        // Each child element overwrites the same properties, so with several rows
                        // the last one wins.
                        foreach (XElement xele1 in xmlele.Elements())
                        {
                            // Convert.ToDecimal parses with the current culture; a missing
                            // attribute or unparsable number throws and is caught below, so
                            // properties assigned before the failure keep their new values and
                            // later ones keep their old values.
                            UnladenWeight = Convert.ToDecimal(xele1.Attribute("SubName").Value);
                            BodyType = xele1.Attribute("LocationOfRTA").Value;
                            FrontA = xele1.Attribute("VehicleKey").Value;
                            RearA = xele1.Attribute("Hypothecation").Value;
                            OtherAxle = xele1.Attribute("CubicCapacity").Value;
                            TandemAxle = xele1.Attribute("FuelUsed").Value;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
