namespace BribeVo.BarcodePrinting
{
    /// <summary>
    /// The type names by which a label field's value is recognised: a master (its Name is printed)
    /// or a row held as a dictionary of field values.
    /// </summary>
    public enum FTransRowTypeValues
    {
        CommonMstData,
        Dictionary
    }
}
