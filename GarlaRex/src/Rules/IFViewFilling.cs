/*
 * Fills body values into a row for a given transaction, tab and transaction type, using the
 * screen's BFD and button configuration.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;

namespace GarlaRex.Rules
{
    public interface IFViewFilling
    {
        void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, Int64 transId, Int32 tabId, String transactionType, FTransFeaturesData btnConfigData);
    }
}
