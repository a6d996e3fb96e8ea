namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Data context of the header row of the on-screen keyboards.
    /// </summary>
    public class KeyboardHeaderData
    {
        /// <summary>The item picked on the keyboard's list.</summary>
        public PrivoLia.CommonMstData ShortDesc { get; set; }
    }
}
