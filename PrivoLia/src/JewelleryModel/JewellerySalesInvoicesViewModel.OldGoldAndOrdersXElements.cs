using RalbeFen.Jewellery;
using System;
using System.Linq;
using System.Xml.Linq;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// The jewellery sales order's save sections that no piece held: its pendings and the old gold
    /// taken with it.
    /// </summary>
    public partial class JewellerySalesInvoicesViewModel
    {
        /// <summary>
        /// Each ordered row left open against the party in its base quantity, as the sales
        /// invoice's view model raises a sales order's pendings; the jewellery sales invoice draws
        /// on them as SalesOrder pendings. An edited row keeps its pending id.
        /// </summary>
        public XElement GetPendingDataXElementForJewellerySalesOrders()
        {
            XElement pendingElement = new XElement("Pending");
            int rNo = 0;
            foreach (JewellerySalesInvoicesBodyData data in _bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0))
            {
                rNo++;
                pendingElement.Add(new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", data.PendingId > 0 ? data.PendingId : ++_pendingId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.SalesOrder)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                    new XAttribute("PendingItemId", data.Product.Id),
                    new XAttribute("PendingValue", data.QtyInBase),
                    new XAttribute("PendingToBranchId", 0)));
            }
            return pendingElement;
        }

        /// <summary>
        /// The old gold rows taken with the order, one element each with the row's weights and
        /// amounts under their own names.
        /// </summary>
        public XElement GetOldGoldDataXElement()
        {
            XElement oldGoldElement = new XElement("OldGold");
            int rNo = 0;
            foreach (OldGoldDetailsBodyData data in _oldGoldDataSource.Where(x => x.Product != null && x.Product.Id > 0))
            {
                rNo++;
                oldGoldElement.Add(new XElement("OldGoldData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("RawWeight", data.RawWeight),
                    new XAttribute("GrossWeight", data.GrossWeight),
                    new XAttribute("GivenPercentage", data.GivenPercentage),
                    new XAttribute("ActualWeight", data.ActualWeight),
                    new XAttribute("Gold", data.Gold),
                    new XAttribute("GoldAmount", data.GoldAmount),
                    new XAttribute("WastageGrams", data.WastageGrams),
                    new XAttribute("WastageAmount", data.WastageAmount),
                    new XAttribute("MakingCharges", data.MakingCharges),
                    new XAttribute("StonesWeight", data.StonesWeight),
                    new XAttribute("StonesCharges", data.StonesCharges),
                    new XAttribute("TotalAmount", data.TotalAmount),
                    new XAttribute("Net", data.Net)));
            }
            return oldGoldElement;
        }

        /// <summary>The stones of the old gold rows, as GetStoneDetailsBodyDataXElement writes the rows' stones (Selected is the old gold row).</summary>
        public XElement GetoldGoldStoneDataXElemet()
        {
            XElement stonesElement = new XElement("OldGoldStoneDetailsBody");
            int row = 0;
            foreach (OldGoldDetailsBodyData data in _oldGoldDataSource.Where(x => x.Product != null && x.Product.Id > 0))
            {
                row++;
                int rNo = 0;
                foreach (StoneDeatilsData sd in data.StonesDataSource.Where(x => x.Stone != null && x.Stone.Id > 0))
                {
                    rNo++;
                    stonesElement.Add(new XElement("OldGoldStoneDetailsBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("Item", sd.Stone.Id),
                        new XAttribute("Weight", sd.StoneWeight),
                        new XAttribute("NetWeight", sd.StoneCarat),
                        new XAttribute("EligibleAmount", sd.StoneCharge),
                        new XAttribute("AmountGiven", sd.TotalValue),
                        new XAttribute("CurrentRate", sd.StoneCF),
                        new XAttribute("Selected", row)));
                }
            }
            return stonesElement;
        }
    }
}
