/*
 * Copies an existing voucher into the open form. It looks up the transaction id for a voucher
 * series number, loads that transaction in view mode and keeps the form's own date. It returns the
 * id found, or 0 after showing a message.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Windows;

namespace ZendaVan.FusilDesigner
{
    public struct FusilCopyVoucherNoFillProcess
    {
        public long CopyVNoFillProcess(FusilBaseTrans baseTrans,string voucherSeriesNo,FusilMenuItemData fmData, FTransFeaturesData configData)
        {
            long result = 0;
            
            result =new TransHelpers().GetVoucherTransIdByVSNo(voucherSeriesNo);
            // Zero or less means no voucher matched the number.
            if (result > 0)
            {
                using (FusilTransViewProcess view = new FusilTransViewProcess(baseTrans))
                {
                    // The date is read before the view loads the copied voucher and written back
                    // afterwards, so the form keeps its date rather than the source voucher's.
                    DateTime date = configData._headerData.GetDateTimeTValue(FColumnNames.Date.ToString());

                    view.ViewMechanism(result, fmData.MenuItemId, configData, TypeOfInterface.View.ToString(), string.Empty);
                    configData._headerData.AssignKeyValue(FColumnNames.Date.ToString(),date);
                }
                return result;
            }
            else
            {
                new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please enter valid Voucher No.").ShowDialog();
                return 0;
            }
        }
    }
}
