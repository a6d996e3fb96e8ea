/*
 * Holds one tax rate record: eight legacy rate properties (CustomsDutyRate through CSTRate), each
 * with a purchase and a sales account id, several flags, and a list of GST rates. The constructor
 * creates BaseData, GSTList and TaxforGSTStructure so callers can read them at once, while
 * IndividualGSTList starts null. Clone builds a fresh instance and fills it through
 * PropertyCopier. GetIndividualGSTList combines the legacy rates with GSTList and a
 * caller-supplied list of tax types. It produces one typed entry per matching tax type and GST
 * rate, each holding the legacy rate and its GST share.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TalleTor.DataModel
{
    public class TaxRatesData
    {
        public CommonMstData BaseData { get; set; }
        public int IsTaxable { get; set; }
        public int TaxTypeId { get; set; }
        public TaxClassGstData TaxforGSTStructure { get; set; }
        public decimal CustomsDutyRate { get; set; }
        public decimal BEDRate { get; set; }
        public decimal AddlDutyRate { get; set; }
        public decimal STRate { get; set; }
        public decimal EdCessRate { get; set; }
        public decimal SHEdCessRate { get; set; }
        public decimal VATRate { get; set; }
        public decimal CSTRate { get; set; }
        public bool OnMRP { get; set; }
        public bool DoesNotPostToPurchaseAccount { get; set; }
        public bool DoesNotPostToSalesAccount { get; set; }
        public bool IsTaxGstApplicable { get; set; }
        public bool AddToCost { get; set; }
        public bool IsDeletedTransaction { get; set; }
        /// <summary>
        /// GSTList drives GetIndividualGSTList: each of its entries adds one output entry per
        /// matching tax type, and when it is empty that method returns an empty list.
        /// </summary>
        public List<TaxClassGstData> GSTList { get; set; }
        /// <summary>
        /// Neither the constructor nor GetIndividualGSTList assigns this, so it stays null until a
        /// caller sets it, for example from that method's result.
        /// </summary>
        public List<TaxBaseGstData> IndividualGSTList { get; set; }
        /// <summary>
        /// From here down to CSTAccountIdForSales, each legacy rate has a pair of account ids, one
        /// named for purchase and one for sales.
        /// </summary>
        public long CustomsDutyAccountIdForPurchase { get; set; }
        public long CustomsDutyAccountIdForSales { get; set; }
        public long BEDAccountIdForPurchase { get; set; }
        public long BEDAccountIdForSales { get; set; }
        public long ServiceTaxAccountIdForPurchase { get; set; }
        public long ServiceTaxAccountIdForSales { get; set; }
        public long EdCessAccountIdForPurchase { get; set; }
        public long EdCessAccountIdForSales { get; set; }
        public long SHEdCessAccountIdForPurchase { get; set; }
        public long SHEdCessAccountIdForSales { get; set; }
        public long AddlDutyAccountIdForPurchase { get; set; }
        public long AddlDutyAccountIdForSales { get; set; }
        public long VATAccountIdForPurchase { get; set; }
        public long VATAccountIdForSales { get; set; }
        public long CSTAccountIdForPurchase { get; set; }
        public long CSTAccountIdForSales { get; set; }
        public XElement TaxXElement { get; set; }

        public int SrNo

        {
            get;
            set;
        }


        /// <summary>
        /// IndividualGSTList and TaxXElement are left null here. GetIndividualGSTList reads
        /// BaseData.Id, so setting BaseData to null later makes that method throw.
        /// </summary>
        public TaxRatesData()
        {
            GSTList = new List<TaxClassGstData>();
            this.BaseData = new CommonMstData();
            this.TaxforGSTStructure = new TaxClassGstData();
        }
        /// <summary>
        /// The copy starts with the constructor's defaults, then each property copier returned for
        /// the new instance's runtime type is given this instance and the copy. Whether list and
        /// object properties end up shared or duplicated depends on PropertyCopier.
        /// </summary>
        public TaxRatesData Clone()
        {
            TaxRatesData taxRatesData = new TaxRatesData();
            foreach (PropertyCopier<TaxRatesData, TaxRatesData> fmpProp in PropertyCopier<TaxRatesData, TaxRatesData>.GetProperties(taxRatesData.GetType()))
            {
                fmpProp.Set(this, taxRatesData);
            }
            return taxRatesData;
        }


        /// <summary>
        /// Returns an empty list when list or GSTList is empty, and a null list throws when the
        /// outer loop starts. The result holds (tax types whose Name equals one of the eight legacy
        /// names) × GSTList.Count entries, so duplicate names in list give duplicate entries.
        /// </summary>
        public List<TaxBaseGstData> GetIndividualGSTList(List<TaxTypeData> list)
        {
            // Rates are percentages, so the product of a legacy rate and a GST rate is divided by
            // 100 once.
            var factor = 100;
            // These strings, not the property names, are what item.Name must equal; STRate is
            // listed under the name ServiceTaxRate.
            List<TaxBaseGstData> oldGSTList = new List<TaxBaseGstData>();
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "CustomsDutyRate", CustomsDutyRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "BEDRate", BEDRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "AddlDutyRate", AddlDutyRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "ServiceTaxRate", STRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "EdCessRate", EdCessRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "SHEdCessRate", SHEdCessRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "VATRate", VATRate));
            oldGSTList.Add(new TaxBaseGstData(BaseData.Id, "CSTRate", CSTRate));

            List<TaxBaseGstData> newGSTList = new List<TaxBaseGstData>();
            foreach (TaxTypeData item in list)
            {
                foreach (TaxClassGstData taxGSTRate in GSTList)
                {
                    // Every entry carries BaseData.Id, so the MstId test always passes and the
                    // match depends on item.Name alone. The lookup gives the same result for every
                    // GST entry of one tax type.
                    var taxRateData = oldGSTList.Where(x => x.MstId == this.BaseData.Id && x.TaxName == item.Name).FirstOrDefault();
                    if (taxRateData != null)
                    {
                        // Example: a VATRate of 12.5 with a GSTRate of 18 gives 12.5 × 18 / 100 =
                        // 2.25, stored as GSTValue beside Value 12.5.
                        var gst = taxRateData.Value * taxGSTRate.GSTRate / factor;
                        TaxBaseGstData ext = null;
                        // The matched legacy name picks the subtype. Each branch fills the same
                        // five fields, with TaxId and TaxName taken from the tax type.
                        if (taxRateData.TaxName == "CustomsDutyRate")
                        {
                            ext = new TaxCustomData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        else if (taxRateData.TaxName == "BEDRate")
                        {
                            ext = new TaxExciseData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        else if (taxRateData.TaxName == "AddlDutyRate")
                        {
                            ext = new TaxAdvancedExciseDutyData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        else if (taxRateData.TaxName == "ServiceTaxRate")
                        {
                            ext = new TaxServiceData()
                                {
                                    MstId = this.BaseData.Id,
                                    TaxId = item.Id,
                                    TaxName = item.Name,
                                    Value = taxRateData.Value,
                                    GSTValue = gst
                                };
                        }
                        else if (taxRateData.TaxName == "EdCessRate")
                        {
                            ext = new TaxSecondaryData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        else if (taxRateData.TaxName == "SHEdCessRate")
                        {
                            ext = new TaxHigherEducationData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        else if (taxRateData.TaxName == "VATRate")
                        {
                            ext = new TaxValueAddData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        else if (taxRateData.TaxName == "CSTRate")
                        {
                            ext = new TaxCentralSalesData()
                            {
                                MstId = this.BaseData.Id,
                                TaxId = item.Id,
                                TaxName = item.Name,
                                Value = taxRateData.Value,
                                GSTValue = gst
                            };
                        }
                        // Entries are added in the order of list first, then GSTList within each
                        // tax type.
                        newGSTList.Add(ext);
                    }
                }
            }
            return newGSTList;
        }
    }
}
