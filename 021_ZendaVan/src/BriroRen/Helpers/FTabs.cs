namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// Tab identifiers: H0 to H9 for header tabs and B1 to B9 for body tabs; there is no B0.
    /// </summary>
    public enum FTabs { H0,H1,H2,H3,H4,H5,H6,H7,H8,H9,B1,B2,B3,B4,B5,B6,B7,B8,B9}
}
