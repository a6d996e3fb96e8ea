namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The group box of the import masters grid: a MyAutocompleteBox over the row type's groups.
    /// </summary>
    public class ImportMstAutoCompleteBox : MyAutocompleteBox
    {
    }
}
