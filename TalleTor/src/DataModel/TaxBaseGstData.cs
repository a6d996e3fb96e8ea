namespace TalleTor.DataModel
{
    /// <summary>
    /// One legacy tax rate of a tax rate master (MstId) under its rate name (TaxName), and, once
    /// expanded over a GST slab, the tax type it was matched to (TaxId) and its share of the slab
    /// (GSTValue). The derived classes below tell the legacy taxes apart.
    /// </summary>
    public class TaxBaseGstData
    {
        public long MstId { get; set; }
        public int TaxId { get; set; }
        public string TaxName { get; set; }
        public decimal Value { get; set; }
        public decimal GSTValue { get; set; }

        public TaxBaseGstData()
        {
        }

        public TaxBaseGstData(long mstId, string taxName, decimal value)
        {
            MstId = mstId;
            TaxName = taxName;
            Value = value;
        }
    }

    /// <summary>Customs duty (CustomsDutyRate).</summary>
    public class TaxCustomData : TaxBaseGstData { }
    /// <summary>Basic excise duty (BEDRate).</summary>
    public class TaxExciseData : TaxBaseGstData { }
    /// <summary>Additional excise duty (AddlDutyRate).</summary>
    public class TaxAdvancedExciseDutyData : TaxBaseGstData { }
    /// <summary>Service tax (ServiceTaxRate).</summary>
    public class TaxServiceData : TaxBaseGstData { }
    /// <summary>Education cess (EdCessRate).</summary>
    public class TaxSecondaryData : TaxBaseGstData { }
    /// <summary>Secondary and higher education cess (SHEdCessRate).</summary>
    public class TaxHigherEducationData : TaxBaseGstData { }
    /// <summary>Value added tax (VATRate).</summary>
    public class TaxValueAddData : TaxBaseGstData { }
    /// <summary>Central sales tax (CSTRate).</summary>
    public class TaxCentralSalesData : TaxBaseGstData { }
}
