namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Data context of the header row of the on-screen keyboards.
    /// </summary>
    public class KeyboardHeaderData
    {
    }
}
