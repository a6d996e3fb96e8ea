namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Values start at zero, so a default-initialised MessageType reads as Message.
    /// </summary>
    public enum MessageType
    {
        Message = 0,
        Error = 1,
        Warning = 2,
        // The other kinds the parts' message calls name; each shows under its own name.
        Information,
        Info,
        Exception,
        Question,
        Success,
        Confirmation,
        Confirm,
        Critical,
        ERROR,
        Stop,
        Alert,
        Exclamation,
        Write,
        OK,
        Msg
    }
}
