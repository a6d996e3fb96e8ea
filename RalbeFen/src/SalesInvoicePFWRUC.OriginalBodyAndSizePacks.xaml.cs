/*
 * Turns size-wise XML rows into pack-wise allocation rows for the sales invoice control, and loads
 * pending document rows from a stored procedure. SetOriginalBodyDataSource sums quantities per
 * size and divides each sum by that size's per-pack quantity, taken from the shared
 * sizeAndQtysList field. It then groups sizes whose pack counts match into one pack row.
 * GetSizePackCount repeats that division so the raw rows can be matched back to their pack row as
 * size details. Master ids are resolved to display objects through lh, and
 * GetPendingsDataCollection maps each element returned by dch into a pending row.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using FensaLia;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesInvoicePFWRUC.xaml
    /// </summary>
    public partial class SalesInvoicePFWRUC : UserControl, ITransaction
    {
        /// <summary>
        /// Expects each input element to carry ProductId, ColorId, BranchId, LocationId,
        /// SalesOrderTransId, BinId, SizeId and Qty, which the long casts below require, plus
        /// PlanningPendingId and PlanningVNo for the size rows. A null or empty list yields an
        /// empty result, because the summed output then has no elements.
        /// </summary>
        private List<PrivoLia.ProductionFENTAZAPacksWiseAllocationData> SetOriginalBodyDataSource(List<XElement> outPutXele)
        {
            List<PrivoLia.ProductionFENTAZAPacksWiseAllocationData> packsData = new List<PrivoLia.ProductionFENTAZAPacksWiseAllocationData>();

            // xOutput holds one summed row per size for each order line and bin; it is read again
            // later when matching raw rows to pack counts, so it must stay unchanged after the
            // first step.
            XElement xOutput = new XElement("OutPut");
            // xOutput1 receives the per-size pack counts produced by the join.
            XElement xOutput1 = new XElement("OutPut");
            XElement xOutput2;
            if (outPutXele != null && outPutXele.Count() > 0)
            {
                // Sums Qty across input rows that share every key including SizeId: for example,
                // two rows of size 7 with Qty 10 and 14 on the same line and bin become one row
                // with Qty 24.
                xOutput2 = new XElement(new XElement("Data",

                    from t in outPutXele
         
                group t by new { ProductId = (long)t.Attribute("ProductId"), ColorId = (long)t.Attribute("ColorId"), BranchId = (long)t.Attribute("BranchId"), LocationId = (long)t.Attribute("LocationId"), SalesOrderTransId = (long)t.Attribute("SalesOrderTransId"), BinId = (long)t.Attribute("BinId"), SOVNo = (string)t.Attribute("SOVNo"), SizeId = (long)t.Attribute("SizeId")} into grp
                    select new XElement("OutputData",

                           new XAttribute("ProductId",  grp.Key.ProductId),
                           new XAttribute("ColorId",  grp.Key.ColorId),
                           new XAttribute("BranchId",  grp.Key.BranchId),
                           new XAttribute("LocationId",  grp.Key.LocationId),
                           new XAttribute("SalesOrderTransId",  grp.Key.SalesOrderTransId),
                           new XAttribute("BinId",  grp.Key.BinId),
                           new XAttribute("SOVNo",  grp.Key.SOVNo),
                           new XAttribute("Qty",  (grp as IEnumerable<XElement>).Sum(c => Convert.ToDecimal(c.Attribute("Qty").Value))),
                            new XAttribute("SizeId",  grp.Key.SizeId)
                           )
                    ));
                xOutput.Add(xOutput2.Elements());
            }
            XElement xOut;
            if (xOutput != null && xOutput.HasElements)
            {
                // Left-joins each summed row to sizeAndQtysList by SizeId, replaces Qty with the
                // number of packs it fills, and drops SizeId. Qty 24 with 4 per pack gives 6. A
                // size absent from the list gets the default pair, whose Value 0 makes the count 0
                // instead of dividing by zero.
                xOut = new XElement(new XElement("Data",

                from t in xOutput.Elements()
                join s in sizeAndQtysList on (long)t.Attribute("SizeId") equals s.Key into ps
                from f in ps.DefaultIfEmpty()
                select new XElement("OutputData",

                    new XAttribute("ProductId", t.Attribute("ProductId").Value),
                    new XAttribute("ColorId", t.Attribute("ColorId").Value),
                    new XAttribute("BranchId", t.Attribute("BranchId").Value),
                    new XAttribute("LocationId", t.Attribute("LocationId").Value),
                    new XAttribute("SalesOrderTransId", t.Attribute("SalesOrderTransId").Value),
                    new XAttribute("BinId", t.Attribute("BinId").Value),
                   new XAttribute("SOVNo", t.Attribute("SOVNo").Value),
                    new XAttribute("Qty", f.Value > 0 ? Convert.ToDecimal(t.Attribute("Qty").Value) / f.Value : 0)
                    )
                ));

                xOutput1.Add(xOut.Elements().Distinct());

                // Grouping on the pack count as well as the line keys merges sizes that fill the
                // same number of packs. Size 7 at 24/4 and size 8 at 18/3 both give 6 and form one
                // pack row with Qty 6, while a size giving 5 packs forms a separate row. Each
                // master id is looked up through lh once per group.
                List<PrivoLia.ProductionFENTAZAPacksWiseAllocationData> prodPacksData = xOutput1.Elements()
        .GroupBy(t => new
        {
            ProductId = (long)t.Attribute("ProductId"),
            ColorId = (long)t.Attribute("ColorId"),
            BranchId = (long)t.Attribute("BranchId"),
            LocationId = (long)t.Attribute("LocationId"),
            SalesOrderTransId = (long)t.Attribute("SalesOrderTransId"),
            BinId = (long)t.Attribute("BinId"),
            SOVNo = (string)t.Attribute("SOVNo"),
            Qty = (decimal)t.Attribute("Qty")
        })
        .Distinct()
        .Select(grp => new PrivoLia.ProductionFENTAZAPacksWiseAllocationData
        {
            Product = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.ProductId.ToString()),
            Color = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.ColorId.ToString()),
            Branch = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.BranchId.ToString()),
            Location = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.LocationId.ToString()),
            SalesOrderTransId = grp.Key.SalesOrderTransId,
            StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.BinId.ToString()),
            SOVNo = grp.Key.SOVNo,
            Qty = grp.Key.Qty,
        })
        .ToList();


                if (prodPacksData != null && prodPacksData.Count > 0)
                {
                    foreach (var data in prodPacksData)
                    {
                        // The whole pack count is treated as allocated.
                        data.AllocatedQty = Convert.ToDecimal(data.Qty);
                        // Size details are picked by order line, bin and matching pack count, from the raw input
                        // rather than the summed rows, so a size appearing in several input
                        // elements adds several size rows.
                        List<XElement> packSizesDtls = outPutXele.Where(x => x.Attribute("SalesOrderTransId").Value.Equals(data.SalesOrderTransId.ToString()) && x.Attribute("BinId").Value.Equals(data.StorageBin.Id.ToString())
                            && xOutput.Elements().Any(s => s.Attribute("SalesOrderTransId").Value == x.Attribute("SalesOrderTransId").Value && s.Attribute("BinId").Value == x.Attribute("BinId").Value && s.Attribute("SizeId").Value == x.Attribute("SizeId").Value && GetSizePackCount(s) == Convert.ToDecimal(data.Qty))).ToList();
                        // A raw row is attached only when its summed size total gives exactly this
                        // pack count, so a size that divides unevenly, such as 25 at 4 per pack,
                        // joins only the pack row whose Qty is 6.25.
                        if (packSizesDtls != null && packSizesDtls.Count > 0)
                        {
                            foreach (XElement xItem in packSizesDtls)
                            {
                                // Each size row starts with its raw quantity as pending balance,
                                // quantity and allocated quantity alike.
                                PrivoLia.ProductsSizeWiseQtyData sizeData = new PrivoLia.ProductsSizeWiseQtyData(new PrivoLia.ProductsSizeWiseQtyViewModel());
                                sizeData.Size = lh.GetMasterDataFromDataBaseUsingMstId(xItem.Attribute("SizeId").Value);
                                sizeData.PendingBalQty = Convert.ToDecimal(xItem.Attribute("Qty").Value);
                                sizeData.Qty = Convert.ToDecimal(xItem.Attribute("Qty").Value);
                                sizeData.AllocatedQty = Convert.ToDecimal(xItem.Attribute("Qty").Value);
                                // When several raw rows share this size, the PendingId of the
                                // first one in packSizesDtls is used for each of them.
                                List<long> pendingId = packSizesDtls.Where(x => x.Attribute("SizeId") != null && x.Attribute("PendingId") != null).Where(x => x.Attribute("SizeId").Value.Equals(sizeData.Size.Id.ToString())).Select(x => Convert.ToInt64(x.Attribute("PendingId").Value)).ToList();
                                if (pendingId != null && pendingId.Count > 0)
                                {
                                    sizeData.PendingId = pendingId[0];
                                }
                                if (sizeAndQtysList != null)
                                {
                                    // SizesQtyPerPack is left unset when the size has no entry in
                                    // sizeAndQtysList.
                                    List<KeyValuePair<long, decimal>> sizeQtyPerPack = sizeAndQtysList.Where(x => x.Key.Equals(sizeData.Size.Id)).ToList();
                                    if (sizeQtyPerPack != null && sizeQtyPerPack.Count > 0)
                                    {
                                        sizeData.SizesQtyPerPack = sizeQtyPerPack[0].Value;
                                    }
                                }
                                // These attributes are read without a null check, so a raw row
                                // missing PlanningPendingId or PlanningVNo throws here.
                                sizeData.PlanningPendingId = Convert.ToInt64(xItem.Attribute("PlanningPendingId").Value);
                                sizeData.PlanningVNo = xItem.Attribute("PlanningVNo").Value;
                                data.SizesDataSource.Add(sizeData);
                            }
                        }
                        // A pack row is returned even when no size details matched it.
                        packsData.Add(data);
                    }
                }
            }
            return packsData;
        }

        /// <summary>
        /// Computes the same pack count as the join above for one summed size row, so the raw rows
        /// can be tied back to a pack row by comparing against its Qty. For example, Qty 18 with 3
        /// per pack returns 6. When the size is not listed, FirstOrDefault yields a pair with Value
        /// 0 and the result is 0.
        /// </summary>
        private decimal GetSizePackCount(XElement sizeRow)
        {
            KeyValuePair<long, decimal> f = sizeAndQtysList.FirstOrDefault(s => s.Key == (long)sizeRow.Attribute("SizeId"));
            return f.Value > 0 ? Convert.ToDecimal(sizeRow.Attribute("Qty").Value) / f.Value : 0;
        }

        /// <summary>
        /// Runs the stored procedure named by spname through dch, passing inputXEle and the
        /// transaction type name, and maps each child element of the returned XML to a pending row.
        /// Every attribute is optional: a missing one leaves the matching property at its default.
        /// Ids are resolved to master data through lh.
        /// </summary>
        public ObservableCollection<PrivoLia.ProductionFENTAZAPendingData> GetPendingsDataCollection(XElement inputXEle, TalleTor.LandevelEnums.SPName spname, TalleTor.LandevelEnums.TransType trasType)
        {
            ObservableCollection<PrivoLia.ProductionFENTAZAPendingData> ds = new ObservableCollection<PrivoLia.ProductionFENTAZAPendingData>();
            string iResult = dch.GetResultFromDataBase(spname.ToString(), inputXEle, trasType.ToString());
            // A null or empty result returns an empty collection without parsing.
            if (!string.IsNullOrEmpty(iResult))
            {
                XElement xOut = XElement.Parse(iResult);
                foreach (XElement xItem in xOut.Elements())
                {
                    PrivoLia.ProductionFENTAZAPendingData psoData = new PrivoLia.ProductionFENTAZAPendingData();
                    // Each row records the menu item of the current screen from _fmData.
                    psoData.CurrentScreenMenuItemId = _fmData.MenuItemId;

                    if (xItem.Attribute("VoucherNo") != null) psoData.VoucherNo = xItem.Attribute("VoucherNo").Value;
                    if (xItem.Attribute("SalesOrderTransId") != null) psoData.SalesOrderTransId = Convert.ToInt64(xItem.Attribute("SalesOrderTransId").Value);
                    if (xItem.Attribute("Date") != null) psoData.Date = xItem.Attribute("Date").Value;
                    if (xItem.Attribute("RefBillDate") != null) psoData.RefBillDate = xItem.Attribute("RefBillDate").Value;
                    if (xItem.Attribute("RefBillNo") != null) psoData.RefBillNo = xItem.Attribute("RefBillNo").Value;
                    if (xItem.Attribute("ProductId") != null) psoData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xItem.Attribute("ProductId").Value);
                    // RouteId fills SizeSet.
                    if (xItem.Attribute("RouteId") != null) psoData.SizeSet = lh.GetMasterDataFromDataBaseUsingMstId(xItem.Attribute("RouteId").Value);
                    if (xItem.Attribute("ColorId") != null) psoData.Color = lh.GetMasterDataFromDataBaseUsingMstId(xItem.Attribute("ColorId").Value);
                    if (xItem.Attribute("Qty") != null) psoData.Qty = Convert.ToDecimal(xItem.Attribute("Qty").Value);
                    if (xItem.Attribute("BalanceQty") != null) psoData.BalanceQty = Convert.ToDecimal(xItem.Attribute("BalanceQty").Value);
                    // IsPacksWiseOrder is kept as a number, not a flag.
                    if (xItem.Attribute("IsPacksWiseOrder") != null) psoData.IsPacksWiseOrder = Convert.ToInt64(xItem.Attribute("IsPacksWiseOrder").Value);
                    if (xItem.Attribute("PartyId") != null) psoData.Party = lh.GetMasterDataFromDataBaseUsingMstId(xItem.Attribute("PartyId").Value);
                    ds.Add(psoData);
                }
            }
            return ds;
        }

    }
}
