namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Implicit values from zero make RollPrint the default mode.
    /// </summary>
    public enum LandevelPrintMode
    {
        RollPrint,
        LaserPrint,
        DraftPrint1,
        // Print designer modes: Auto is a new design's default, Orientation is left out of the
        // mode list for multiple bodies or headers, Print is saved when no mode was chosen and
        // Export is the mode a design is exported in.
        Auto,
        Orientation,
        Print,
        Export,
        Checking,
        Design,
        DesignOnly,
        Designer,
        Designing,
        FreeStyle,
        GP_Printer,
        Invoice,
        LandScape,
        MenuItem,
        Portrait,
        Preview,
        PreviewEmulator,
        PrintDesign,
        PrintPreview,
        Printer,
        ReprintInfo,
        SRDesign,
        SavePrint,
        Standard,
        Thermal,
        transaction,
        Template,
        Transaction,
        oldPrintMode
    }
}
