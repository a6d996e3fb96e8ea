/*
 * Error message helpers: CommonMsg shows a box in interactive runs and writes to the scheduler
 * error log during scheduler runs, while CommonMessageBox shows the box in both cases.
 */
using GarlaRex;
using BrivaVio;
using TalleTor.LandevelEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace FenlaTra.Helpers
{
    public struct SynMSGHelper
    {
        public void CommonMsg(string strMsg)
        {
            if (!LoginUserSessionForDataLib._isSchedulerSync)
            {
                new MSGHelper().MessageBox(MessageType.Error, strMsg);
            }
            else
            {
                SyncSchedulerLog.WriteErrorLog(strMsg);
            }
        }

        public void CommonMessageBox(string strMsg)
        {
            new MSGHelper().MessageBox(MessageType.Error, strMsg);
        }


    }
}
