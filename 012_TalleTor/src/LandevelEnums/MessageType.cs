namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values start at zero, so a default-initialised MessageType reads as Message.
    /// </summary>
    public enum MessageType
    {
        Message = 0,
        Error = 1,
        Warning = 2
    }
}
