/*
 * Supplies two pieces of stock valuation logic: an XML filter listing input menu ids, and a
 * trimming step that matches inward rows against on-hand balance rows.
 * InputMenuXELementPreparation only appends elements to the element the caller passes. The two
 * balance methods share one algorithm, one grouping by product and storage bin, the other by
 * product alone. For each group, the summed balance quantity is consumed across the group's inward
 * rows, taken from the end of the input list backwards. Whole rows are kept up to the last, partly
 * used one, and a balance row carries any quantity left over. Both methods change InputQty on the
 * row objects passed in, so callers see the altered objects.
 */
using BrivaVio;
using TalleTor.Constants;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls; the constructor does nothing.
    /// </summary>
    public class StockValuationFIFOHelper
    {
        public StockValuationFIFOHelper()
        {

        }

        /// <summary>
        /// Appends one InputMenuData child per menu id to optionsXEle, in the order written, with
        /// MenuId holding the enum's integer value from Convert.ToInt32. Existing children are left
        /// in place, so calling it twice on the same element adds every id twice. Adding a menu id
        /// to the filter means one more Add call here.
        /// </summary>
        public void InputMenuXELementPreparation(XElement optionsXEle)
        {
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwsPurchaseInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMWsPurchaseReturnInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMWsDCInwInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMWsDRCPurchaseInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwsTransferInInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwsTransferInRetInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMWsAdvStockInInput))));

            //WholeSale
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrSRetInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrSaleInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrDCSaleInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrDRcSaleInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrTransferOutInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrTransferOutRetInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMwrAdvStockOutInput))));

            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMOsTransferOutInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMOsTransferOutRetInput))));
            optionsXEle.Add(new XElement("InputMenuData",
                     new XAttribute("MenuId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.iMOsAdvStockOutInput))));

        }


    /// <summary>
    /// Returns inputFilterList itself, untouched, when balanceFilterList is empty; otherwise builds
    /// a new list from every product and storage bin pair seen in either list. Per pair it consumes
    /// the summed balance Qty across the pair's inward rows, then fills any shortfall with a
    /// balance row. A pair with inward rows but no balance rows, or with a balance summing to
    /// exactly zero, contributes nothing, so its inward rows drop out of the result.
    /// </summary>
    public List<StockValuationReportData> GetFinalListDataByBalance(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> balanceFilterList)
        {
            var finaldata = new List<StockValuationReportData>();
            if (balanceFilterList.Count > 0)
            {
                // Bins from both lists, so a balance row in a bin with no inward entry is still
                // reached.
                var alreadyinputedbindata = inputFilterList.Select(x => x.StorageBin).Concat(balanceFilterList.Select(x => x.StorageBin)).Distinct().ToList();
                // Products from both lists are de-duplicated, so a product held only as a balance
                // row is still visited.
                var alreadyinputedproductdata = inputFilterList.Select(x => x.Product).Distinct().ToList();
                var toberemovedproductdata = balanceFilterList.Select(x => x.Product).Distinct().ToList();
                alreadyinputedproductdata.AddRange(toberemovedproductdata);
                var productnames = alreadyinputedproductdata.Distinct().ToList();
                

                // Every product is paired with every bin, so work grows with products times bins
                // and each pair filters both lists again; pairs that occur in neither list simply
                // find no rows.
                foreach (var item in productnames)
                {
                    foreach (var bintype in alreadyinputedbindata)
                    {
                        // Reverse makes the rows appearing last in inputFilterList the first to be
                        // matched against the balance, so the balance is assigned to the
                        // latest-listed inward rows and earlier rows are the ones dropped.
                        var inputfilterdata = inputFilterList.Where(x => x.Product.Equals(item) && x.StorageBin.Equals(bintype)).Reverse().ToList();
                        if (inputfilterdata != null && inputfilterdata.Count > 0)
                        {
                            var balanceproductfilterdata = balanceFilterList.Where(x => x.Product.Equals(item) && x.StorageBin.Equals(bintype)).ToList();
                            if (balanceproductfilterdata != null && balanceproductfilterdata.Count > 0)
                            {
                                
                                // Balance rows for one pair are summed, so rows of 10 and 5 act as
                                // one balance of 15; only the first of them is ever added to the
                                // output.
                                var balanceqty = balanceproductfilterdata.Sum(x => x.Qty);
                                var outputtempqty = balanceqty;
                                if (balanceqty > 0)
                                {
                                    // Worked example: balance 30 over reversed inward rows of 20,
                                    // 15 and 10. 30 > 20 leaves 10 and keeps the 20 row; 10 < 15
                                    // rewrites that row's InputQty to 10 and keeps it; the next
                                    // pass finds 0 and stops, so the 10 row is left out.
                                    foreach (var items in inputfilterdata)
                                    {
                                        if (outputtempqty > 0)
                                        {
                                            if (outputtempqty > items.InputQty)
                                            {
                                                outputtempqty -= items.InputQty;
                                                finaldata.Add(items);
                                            }
                                            else if (outputtempqty < items.InputQty)
                                            {
                                                // This writes into the caller's row object, so the
                                                // trimmed quantity also shows in inputFilterList.
                                                items.InputQty = outputtempqty;
                                                outputtempqty = 0;
                                                finaldata.Add(items);
                                            }
                                            else if (outputtempqty == items.InputQty)
                                            {
                                                outputtempqty = 0;
                                                finaldata.Add(items);
                                            }


                                        }
                                        else
                                        {
                                            if (outputtempqty != 0)
                                            {
                                                balanceproductfilterdata.Select(x => { x.InputBalQty = outputtempqty; return x; }).ToList();
                                                balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                                finaldata.Add(balanceproductfilterdata[0]);
                                            }
                                            // Stops the walk once the balance is used up, so the
                                            // remaining earlier-listed inward rows are not added.
                                            break;
                                        }
                                    }
                                    // Inward rows ran out before the balance did. For balance 50
                                    // over rows of 20 and 15, 15 is left, and the first balance
                                    // row is added with InputBalQty and InputQty both set to 15 to
                                    // carry the unmatched stock.
                                    if (outputtempqty > 0)
                                    {
                                        // ToList forces the deferred Select to run; without it the
                                        // lambdas that set InputBalQty and InputQty on every
                                        // balance row of the pair would never execute.
                                        balanceproductfilterdata.Select(x => { x.InputBalQty = outputtempqty; return x; }).ToList();
                                        balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                        finaldata.Add(balanceproductfilterdata[0]);
                                    }
                                }
                                else 
                                {                                 
                                   
                                    // A negative summed balance, such as -4, skips the inward rows
                                    // entirely and adds the first balance row with InputQty -4; a
                                    // sum of zero adds nothing for the pair.
                                    if (outputtempqty != 0)
                                    {

                                        balanceproductfilterdata.Select(x => { x.InputBalQty = outputtempqty; return x; }).ToList();
                                        balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                        finaldata.Add(balanceproductfilterdata[0]);
                                    }
                                }
                               
                            }

                        }

                        // No inward rows for the pair: the first balance row is added with
                        // InputQty set to its own Qty rather than the summed balance, so with
                        // balance rows of 10 and 5 the output carries 10.
                        if (inputfilterdata.Count == 0)
                        {
                            

                            var balanceproductfilterdata = balanceFilterList.Where(x => x.Product.Equals(item) && x.StorageBin.Equals(bintype)).ToList();
                            if(balanceproductfilterdata != null && balanceproductfilterdata.Count > 0)
                            {                                
                                balanceproductfilterdata.Select(x => { x.InputBalQty = x.Qty; return x; }).ToList();
                                balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                finaldata.Add(balanceproductfilterdata[0]);
                            }

                        }
                    }
                }
                return finaldata;
            }
            return inputFilterList;
        }

        /// <summary>
        /// Same algorithm as GetFinalListDataByBalance but grouped by product only, so rows from
        /// every storage bin of a product are pooled: balance 30 in one bin and 10 in another is
        /// consumed as 40 across all of that product's inward rows. It also returns inputFilterList
        /// itself when the balance list is empty, and rewrites InputQty on the rows it trims.
        /// </summary>
        public List<StockValuationReportData> GetCompanyWiseFinalListDataByBalance(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> balanceFilterList)
        {
            var finaldata = new List<StockValuationReportData>();
            if (balanceFilterList.Count > 0)
            {
                var alredyinputedproductdata = inputFilterList.Select(x => x.Product).Distinct().ToList();
                var toberemovedproductdata = balanceFilterList.Select(x => x.Product).Distinct().ToList();
                alredyinputedproductdata.AddRange(toberemovedproductdata);
                var productnames = alredyinputedproductdata.Distinct().ToList();

                foreach (var item in productnames)
                {
                    // Reversed as in the bin-wise method, so the product's last-listed inward rows
                    // are matched first, whatever bin they sit in.
                    var inputfilterdata = inputFilterList.Where(x => x.Product.Equals(item)).Reverse().ToList();
                    if (inputfilterdata != null && inputfilterdata.Count > 0)
                    {
                        var balanceproductfilterdata = balanceFilterList.Where(x => x.Product.Equals(item)).ToList();
                        if (balanceproductfilterdata != null && balanceproductfilterdata.Count > 0)
                        {
                            var balanceqty = balanceproductfilterdata.Sum(x => x.Qty);
                            var outputtempqty = balanceqty;
                            if (balanceqty > 0)
                            {
                                foreach (var items in inputfilterdata)
                                {
                                    if (outputtempqty > 0)
                                    {
                                        if (outputtempqty > items.InputQty)
                                        {
                                            outputtempqty -= items.InputQty;
                                            finaldata.Add(items);
                                        }
                                        else if (outputtempqty < items.InputQty)
                                        {
                                            items.InputQty = outputtempqty;
                                            outputtempqty = 0;
                                            finaldata.Add(items);
                                        }
                                        else if (outputtempqty == items.InputQty)
                                        {
                                            outputtempqty = 0;
                                            finaldata.Add(items);
                                        }


                                    }
                                    else
                                    {
                                        if (outputtempqty != 0)
                                        {
                                            balanceproductfilterdata.Select(x => { x.InputBalQty = outputtempqty; return x; }).ToList();
                                            balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                            finaldata.Add(balanceproductfilterdata[0]);
                                        }
                                        break;
                                    }
                                }
                                if (outputtempqty > 0)
                                {
                                    balanceproductfilterdata.Select(x => { x.InputBalQty = outputtempqty; return x; }).ToList();
                                    balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                    // With pooling, the single balance row added carries the
                                    // product's whole shortfall, while its StorageBin is still
                                    // that of the first balance row.
                                    finaldata.Add(balanceproductfilterdata[0]);
                                }
                            }
                            else
                            {

                                if (outputtempqty != 0)
                                {

                                    balanceproductfilterdata.Select(x => { x.InputBalQty = outputtempqty; return x; }).ToList();
                                    balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                    finaldata.Add(balanceproductfilterdata[0]);
                                }
                            }

                        }

                    }

                    if (inputfilterdata.Count == 0)
                    {


                        // Only the product's first balance row is added, with its own Qty, so
                        // balance rows in other bins for a product with no inward rows are left
                        // out.
                        var balanceproductfilterdata = balanceFilterList.Where(x => x.Product.Equals(item)).ToList();
                        if (balanceproductfilterdata != null && balanceproductfilterdata.Count > 0)
                        {
                            balanceproductfilterdata.Select(x => { x.InputBalQty = x.Qty; return x; }).ToList();
                            balanceproductfilterdata.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                            finaldata.Add(balanceproductfilterdata[0]);
                        }

                    }
                }
                return finaldata;
            }
            return inputFilterList;
        }
    }
}
