namespace IxneTor.Barcodes.Symbologies
{
    /// <summary>
    /// Blank.
    /// </summary>
    class Blank : BarcodeCommon, IBarcode
    {
        /// <summary>
        /// Initializes a new instance of the Blank class.
        /// </summary>
        public Blank()
        {
        }

        /// <summary>
        /// Gets the Encoded_Value.
        /// </summary>
        public string Encoded_Value
        {
            // Always empty, so this type encodes nothing.
            get
            { return string.Empty; }
        }
    }
}
