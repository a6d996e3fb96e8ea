namespace ZendaVan.BriroRen
{
    /// <summary>
    /// The popup button being edited in the popup button designer; the designer declares it and
    /// reads no member of it.
    /// </summary>
    public class EditPopupButtnoData
    {
    }
}
