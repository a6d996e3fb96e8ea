/*
 * Fills in the product fields of a transaction header and decides which product combo box gets
 * keyboard focus. Focus goes to the product-alias combo box when that header column exists and is
 * visible, and otherwise falls back to the product combo box. A barcode typed in the header is
 * matched to a product in two steps. The first step looks in the products cached in the login
 * session. If that finds nothing, a database query also returns the price-list rates valid on the
 * voucher date. Both paths read from and write to the same `configData._headerData`, so later
 * screen logic sees the resolved product and rates there.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows.Controls;

namespace Landevel.QuaveNia.Transactions
{
    public struct QuaveNiaTransHelper
    {
        LandevelDesignerHelper _fdh;
        /// <summary>
        /// Three cases fall back to `ProductComboFocus`: the alias column is missing from
        /// `HeaderColsList`, it is hidden, or its element is not a `ComboBox`.
        /// </summary>
        public void ProductOrAliasFocus(FTransFeaturesData configData)
        {
            TalleTor.DataModel.TransColumnPropertiesData UserDefinedColumn = _fdh.GetColumnDataByNameAndList(configData.HeaderColsList, QuaveNiaColNames.ProductAlias.ToString());
            if (UserDefinedColumn != null)
            {
                if (!UserDefinedColumn.IsHidden)
                {
                    var value = configData._headerData.GetValue(QuaveNiaColNames.ProductAlias.ToString());
                    if (value != null && value.Element != null && value.Element is ComboBox)
                    {
                        (value.Element as ComboBox).Focus();
                    }
                    else
                    {
                        ProductComboFocus(configData);
                    }
                }
                else
                {
                    ProductComboFocus(configData);
                }
            }
            else
            {
                ProductComboFocus(configData);
            }
        }
        /// <summary>
        /// Does nothing when the product column is missing or hidden, or when its element is not a
        /// `ComboBox`, so focus can stay where it was.
        /// </summary>
        void ProductComboFocus(FTransFeaturesData configData)
        {
            TalleTor.DataModel.TransColumnPropertiesData UserDefinedColumn = _fdh.GetColumnDataByNameAndList(configData.HeaderColsList, QuaveNiaColNames.Product.ToString());
            if (UserDefinedColumn != null)
            {
                if (!UserDefinedColumn.IsHidden)
                {
                    var value = configData._headerData.GetValue(QuaveNiaColNames.Product.ToString());
                    if (value != null && value.Element != null && value.Element is ComboBox)
                    {
                        (value.Element as ComboBox).Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Mutates the header of `configData` and returns that same instance. An empty or null
        /// barcode leaves everything unchanged.
        /// </summary>
        public FTransFeaturesData CodeProductAddingProcess(TalleTor.DataModel.TransColumnPropertiesData columnData, FTransFeaturesData configData)
        {
            if (!string.IsNullOrEmpty(configData._headerData.GetStringTValue(FColumnNames.BarcodeNo.ToString())))
            {
                // Matches on product type and on `Code` compared in lower case, so the barcode
                // "AB12" finds code "ab12". Only the first match is used. On this path only
                // `Product` is assigned, and the rate fields keep their current values.
                var dataList = TalleTor.Constants.LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeGroups.Products)) && x.Code.ToLower().Equals(configData._headerData.GetStringTValue(FColumnNames.BarcodeNo.ToString()).ToLower())).ToList();
                if (dataList != null && dataList.Count() > 0)
                {
                    configData._headerData.AssignKeyValue(FColumnNames.Product.ToString(), dataList[0]);
                }
                else
                {
                    string Query = string.Empty;
                    // Doubles each single quote so the barcode stays inside the SQL string
                    // literal, for example O'Neil becomes 'O''Neil'.
                    string barcode = configData._headerData.GetStringTValue(FColumnNames.BarcodeNo.ToString()).Replace("'", "''");
                    // When the column's `GroupValue` is set, it is inserted as an `IN` list on
                    // `m.ParentId`, so only products under those parents match. Without it, any
                    // product with the code matches.
                    if (!string.IsNullOrEmpty(columnData.GroupValue))
                    {
                        // The left join keeps the product even when it has no rate row, and
                        // `isnull` then turns every rate field into 0. Rates are limited to the
                        // header price list and to `EffectiveFrom` on or before the voucher date.
                        // Ordering by `EffectiveFrom` descending with `top(1)` keeps the newest of
                        // these, so of two earlier rates the later one wins.
                        Query = " Select top(1)  m.MstId,m.Name,isnull(a.Rate,0) as Rate,isnull(a.MRP,0) as MRP,isnull(a.DiscRate,0) as DiscRate,isnull(a.Disc,0) as Disc from dbo.Mst m  left join dbo.MstRates a on m.MstId=a.MstId And a.PriceListId IN(" + configData._headerData.GetCMDTValue(FColumnNames.PriceList.ToString()).Id.ToString() + ") And a.EffectiveFrom <=('" + configData._headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) + "') Where m.Code = '" + barcode + "' And TypeId=" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeGroups.Products) + " and m.ParentId in (" + columnData.GroupValue + ") And GroupId = 0 Order by a.EffectiveFrom desc";
                    }
                    else
                    {
                        Query = " Select top(1)  m.MstId,m.Name,isnull(a.Rate,0) as Rate,isnull(a.MRP,0) as MRP,isnull(a.DiscRate,0) as DiscRate,isnull(a.Disc,0) as Disc from dbo.Mst m  left join dbo.MstRates a on m.MstId=a.MstId And a.PriceListId IN(" + configData._headerData.GetCMDTValue(FColumnNames.PriceList.ToString()).Id.ToString() + ") And a.EffectiveFrom <=('" + configData._headerData.GetDateyyyyMMddTValue(FColumnNames.Date.ToString()) + "') Where m.Code = '" + barcode + "' And TypeId=" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeGroups.Products) + " And GroupId = 0 Order by a.EffectiveFrom desc";
                    }
                    // Because the query uses `top(1)`, the table holds at most one row, and the
                    // loop below builds at most one product.
                    System.Data.DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(Query);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        var dataList1 = new System.Collections.Generic.List<PrivoLia.CommonMstData>();
                        for (int r = 0; r < dt.Rows.Count; r++)
                        {
                            var data = new PrivoLia.CommonMstData(Convert.ToInt64(dt.Rows[r]["MstId"]), dt.Rows[r]["Name"].ToString());
                            data.TypeId = Convert.ToInt32(TalleTor.LandevelEnums.MstTypeGroups.Products);
                            dataList1.Add(data);
                        }
                        if (dataList1 != null && dataList1.Count() > 0)
                        {
                            configData._headerData.AssignKeyValue(FColumnNames.Product.ToString(), dataList1[0]);
                            // Rate, MRP, discount rate and discount are copied as the raw column
                            // values of that single row. They are 0 when no rate row matched.
                            configData._headerData.AssignKeyValue(FColumnNames.Rate.ToString(), dt.Rows[0]["Rate"]);
                            configData._headerData.AssignKeyValue(FColumnNames.Mrp.ToString(), dt.Rows[0]["MRP"]);
                            configData._headerData.AssignKeyValue(FColumnNames.DiscountRate.ToString(), dt.Rows[0]["DiscRate"]);
                            configData._headerData.AssignKeyValue(FColumnNames.DiscountAmount.ToString(), dt.Rows[0]["Disc"]);
                        }
                    }
                }
            }
            return configData;
        }
    }
}
