/*
 * Sets a transaction row's discount rate and additional discount rate from the discount-structure
 * master entries of the structure chosen on the header. CalucateDiscStrutrureByRowData filters the
 * session's cached entries by that structure id and picks the quantity-slab path or the date-only
 * path by the first entry's QtyBase. Both paths keep entries effective on or before the header
 * date that name the row's product or its parent, then copy the rates of the first entry left, or
 * zero when none is left.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Views;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct DiscStrutureHelper
    {
        public void CalucateDiscStrutrureByRowData(TransDynamicData rowdata, TransDynamicData headerData)
        {
            // The header's chosen discount structure id; master entries are matched to it by
            // MstId.
            long discStrucId = headerData.GetCommonMstDataResultOfMember(FDMSColumnNames.DiscStructure.ToString())
                .Id;
            // Entries come from the list cached on LoginUserSession, not from a database query.
            var filterList = LoginUserSession._discStructureMstDataList.Where(x => x.MstId.Equals(discStrucId)).ToList();
            if (filterList != null && filterList.Count > 0)
            {
                // The first entry's QtyBase decides the mode for the whole structure: zero means
                // only dates decide, any other value means quantity slabs also apply.
                if (filterList[0].QtyBase == 0)
                {
                    CalucateDiscStructure(rowdata, filterList, headerData);
                }
                else
                {
                    CalucateDiscStructurebyQtyBase(rowdata, filterList, headerData);
                }
            }
            else
            {
                // A structure with no entries clears both rates to zero.
                rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), 0m);
                rowdata.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), 0m);
            }
        }

        private void CalucateDiscStructurebyQtyBase(TransDynamicData rowdata, List<DiscStructureMstData> filterList,
            TransDynamicData headerData)
        {
            CommonMstData productId = rowdata.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString());
            decimal qty = rowdata.GetDecimalResultOfMember(FColumnNames.Qty.ToString());
            // Without a product, or with zero or negative quantity, nothing is written, so the row
            // keeps whatever rates it held.
            if (productId.Id > 0 && qty > 0)
            {
                // Sorting by Qty after EffectiveFrom puts the largest slab first, and because
                // LINQ's sort is stable, equal slabs keep the newer entry ahead. Example: slabs
                // 10, 50 and 100 with a row quantity of 60 leave 50 and 10, and the 50 slab's
                // rates are used.
                var fliterByDate = filterList.OrderByDescending(rd => rd.EffectiveFrom)
                    .OrderByDescending(rd => rd.Qty)
                    .Where(rd => rd.EffectiveFrom.Date <= headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()))
                    .Where(rd => (decimal)rd.Qty <= qty)
                    .Where(rd => rd.ItemId.Equals(productId.Id) 
                    || rd.ItemId.Equals(productId.ParentId));
                if (fliterByDate != null)
                {
                    List<DiscStructureMstData> lst = fliterByDate.ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        // Both rates of the chosen slab are written, zero included, so a rate
                        // from an earlier slab does not linger on the row.
                        rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), lst[0].DiscRate);
                        rowdata.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), lst[0].AddlDiscRate);
                    }
                    else
                    {
                        // No slab at or below the quantity, or none effective by the header date,
                        // gives zero rates.
                        rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), 0m);
                        rowdata.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), 0m);
                    }
                }
            }
        }

        private void CalucateDiscStructure(TransDynamicData rowdata, List<DiscStructureMstData> filterList,
            TransDynamicData headerData)
        {
            CommonMstData productId = rowdata.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString());
            decimal qty = rowdata.GetDecimalResultOfMember(FColumnNames.Qty.ToString());
            if (productId.Id > 0 && qty > 0)
            {
                // Newest effective date first, so lst[0] is the latest entry already in force on
                // the header date.
                var fliterByDate = filterList.OrderByDescending(rd => rd.EffectiveFrom)
                    .Where(rd => rd.EffectiveFrom.Date <= headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()))
                    .Where(rd => rd.ItemId.Equals(productId.Id) 
                    || rd.ItemId.Equals(productId.ParentId));
                if (fliterByDate != null)
                {
                    List<DiscStructureMstData> lst = fliterByDate.ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), lst[0].DiscRate);
                        rowdata.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), lst[0].AddlDiscRate);
                    }
                    else
                    {
                        rowdata.AssignKeyValue(FColumnNames.DiscRate.ToString(), 0m);
                        rowdata.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), 0m);
                    }
                }
            }
        }
    }
}
