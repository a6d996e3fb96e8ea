namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The one-time password that the OTP window sent by SMS and checks the typed code against.
    /// </summary>
    public class SMSOTPData
    {
        public int RandomNumber { get; set; }
    }
}
