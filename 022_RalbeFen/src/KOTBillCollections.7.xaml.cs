using GarlaRex;
using GarlaRex.ControlFactory;
using System.Collections.Generic;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Fields of KOTBillCollections that the other pieces use and none holds, written from their
    /// callers and the sibling KOTBills screen.
    /// </summary>
    public partial class KOTBillCollections
    {
        #region Fields
        MSGHelper msh = new MSGHelper();
        bool editMode = false;
        string _voucherSeries = string.Empty;
        string _voucherSeries1 = string.Empty;
        int voucherNo = 0;
        string editedVoucherSeries = string.Empty;
        int editedVoucherNo = 0;
        decimal editedFooterBalance = 0;
        bool sendSMS = false;
        bool listAllSaved = false;
        bool newCard = false;
        bool isCollAssignedToRoom = false;
        bool cashAccVisible = true;
        bool cardAccVisible = true;
        List<XElement> itemWiseBillXelement = new List<XElement>();
        CustomWindow cwin;
        CustomWindow cwin1;
        CustomerCreationForHotelUC custUC;
        LoyalityPointsUC uc1;
        #endregion
    }
}
