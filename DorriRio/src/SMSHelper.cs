namespace DorriRio
{
    // Stand-in for the maker's SMS gateway, which told the maker of each licence request by SMS;
    // the gateway is the maker's service and is not rebuilt, so no message leaves this machine.
    public class SMSHelper
    {
        public void SendSMSProcess(string message)
        {
        }
    }
}
