namespace ValdaVio
{
    /// <summary>
    /// Print modes and print-design options; callers pass the member names as text (ToString()).
    /// LaserPrint is the worker's default; DraftPrint1 is the dot-matrix mode the design window
    /// leaves out of its list.
    /// </summary>
    public enum PrintMode
    {
        LaserPrint,
        DraftPrint1,
        Print,
        PrintPreview,
        Preview,
        PrintDesign,
        PrintDesigner,
        Design,
        DESIGN,
        FormDesign,
        ReportDesign,
        SamplePrint,
        PrintVoucher,
        BillPrint,
        Body,
        List,
        Listing,
        listing,
        ListReport,
        ListingReport,
        Report,
        DataGridReport,
        Document,
        NewVersion,
        New,
        Classic,
        ClassicPrinting,
        NormalPrinting,
        Plain,
        Default,
        FusilPrintMode,
        BrowserDynamicLayout,
        BaseMenu,
        SalesAccounting,
        Portrait,
        LandScape,
        Repeated,
        Backward,
        Withoutprice,
        Study,
        Two,
        A
    }
}
