/*
 * Adds product rows to a transaction's body grid, built from values entered in its header, in
 * three ways. The size route checks From Size, To Size and quantity. It loads the sizes between
 * them by sequence from the database, lets the user fill a per-size grid in a window, and turns
 * each positive size quantity into its own body row. The garments route checks that a product is
 * chosen. For group values 1, 6 and 13 it opens a garments window and copies each of that window's
 * rows into the body; for any other group it adds or merges one row built from the header's
 * Garments fields. Each new row starts from the body's default dictionary and passes through
 * CYRARELCalculationHelper before it is added, and the header is cleared through _fdh once the
 * user confirms a window or the single row has been handled.
 */
using GarlaRex;
using GarlaRex.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using System.Windows.Controls;
using System.Windows;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System.Data;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using TalleTor.Helpers;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Keeps no data of its own beyond two helper references; every method reads and writes through
    /// the FTransFeaturesData it is given.
    /// </summary>
    public struct RGFPVAddProductsProcess
    {
        /// <summary>
        /// _fdh finds a tab's BFD inside a configuration and clears the header; _dexph reads and
        /// updates the body grid only in the single-row route, while the window routes create their
        /// own FIDevExpHelper instances.
        /// </summary>
        FusilDesignerHelper _fdh;
        GarlaRex.Helpers.FIDevExpHelper _dexph;

        /// <summary>
        /// It adding Sizewise to the body
        /// </summary>
        /// <param name="configData"></param>
        public void AddProductsButtonProcess(FTransFeaturesData configData)
        {
            // Each check runs only after the previous one passes, so the user sees one message
            // naming the first bad value: From Size, then To Size, then the quantity. The quantity
            // test is > 0, so a value such as 0.5 passes.
            var fromSizeId = configData._headerData.GetCMDTValue(CYRARELColNames.FromSize.ToString()).Id;
            if (fromSizeId > 0)
            {
                var toSizeId = configData._headerData.GetCMDTValue(CYRARELColNames.ToSize.ToString()).Id;
                if (toSizeId > 0)
                {
                     var addQty= configData._headerData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsQty.ToString());
                        if (addQty> 0)
                        {
                            AddProductsSizesWiseToBody(fromSizeId, toSizeId, addQty, configData);
                        }
                        else
                        {
                            var win = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Qty should not be less than One.");
                            win.ShowDialog();
                        }
                        
                    
                }
                else
                {
                    var win = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please select To Size.");
                    win.ShowDialog();
                }
            }
            else
            {
                var win = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please select From Size.");
                win.ShowDialog();
            }

        }
        // add products To Body only Size based At Add products window
        private void AddProductsSizesWiseToBody(long fromSizeId, long toSizeId, decimal qty, FTransFeaturesData configData)
        {
            // bfd is the transaction's own body; the window works on its own configuration, so
            // rows are read from win._configData and written back into bfd.
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), configData);
            List<CommonMstData> sizeList = GetSizesBySequence(fromSizeId, toSizeId);
         
            // The window receives the header, the quantity, the sizes in range and the column list
            // of the transaction body.
            using (var win = new RGFPVAddProductsWindow(configData._headerData, qty, sizeList, bfd.bodyColsList))
            {
                if (win.cwin.OKClicked)
                {
                    if (win._configData.BfdList != null)
                    {
                        var bfdForBody = _fdh.GetBFD(FTabs.Body.ToString(), win._configData);
                        if (bfdForBody.bodyColsList.Count > 0)
                        { 
                        // The bound Count-1 leaves the last row of the window grid unread.
                        for (int i = 0; i < bfdForBody.dgBody._bodyDataSource.Count-1; i++)
                            {
                                for (int j = 0; j < bfdForBody.bodyColsList.Count(); j++)
                                {
                                    decimal QtyValue = 0; string sizeName = string.Empty;
                                    // A column named Size<name>Id carries the quantity for that
                                    // size. Removing the four-character prefix and the
                                    // two-character suffix gives the name, so SizeXLId yields XL.
                                    // A column named exactly SizeId yields an empty name and is
                                    // skipped.
                                    if (bfdForBody.bodyColsList[j].ColumnName.StartsWith("Size") && bfdForBody.bodyColsList[j].ColumnName.EndsWith("Id")) 
                                        {
                                            sizeName = bfdForBody.bodyColsList[j].ColumnName.Remove(0, 4);
                                            sizeName = sizeName.Remove(sizeName.Length - 2, 2);
                                        }
                                        if (!string.IsNullOrEmpty(sizeName))
                                        {
                                        // Matching uses string.Equals, which compares
                                        // case-sensitively and ordinally. A size column whose name
                                        // is not in the From–To list leaves QtyValue at 0, so no
                                        // row is added for it.
                                        var sizeData=  sizeList.Where(x => x.Name.Equals(sizeName)).ToList();
                                        if (sizeData.Count > 0)
                                        {
                                        QtyValue = bfdForBody.dgBody._bodyDataSource[i].GetDecimalTValue("Size"+sizeData[0].Name+"Id");
                                        }
                                        // One body row is added per size with a positive quantity.
                                        // For example, a window row with SizeSId 2, SizeMId 0 and
                                        // SizeLId 3 adds two rows: Qty 2 for S and Qty 3 for L.
                                        if (QtyValue >0)
                                        {
                                            // The new row is built from the transaction body's
                                            // defaults, so only keys that body knows are copied
                                            // across from the window row.
                                            var defData = new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bfd));
                                            var addRowData = new FTransDynamicData(defData);

                                            for (int k = 0; k < bfdForBody.dgBody._bodyDataSource[i]._MyDict.Count; k++)
                                            {
                                                var keyvalues = bfdForBody.dgBody._bodyDataSource[i]._MyDict.ElementAt(k);
                                                if (addRowData._MyDict.ContainsKey(keyvalues.Key))
                                                {
                                                    // A Qty key in the window row is replaced by the
                                                    // quantity of the current size rather than copied.
                                                    if (keyvalues.Key.Equals(TalleTor.LandevelEnums.FCols.Qty.ToString()))
                                                        addRowData.AssignKeyValue(TalleTor.LandevelEnums.FCols.Qty.ToString(), QtyValue);
                                                    else
                                                    {
                                                       
                                                        addRowData.AssignKeyValue(keyvalues.Key, bfdForBody.dgBody._bodyDataSource[i].GetTValue(keyvalues.Key));
                                                    }
                                                }
                                            }
                                            // Size is set to the matched CommonMstData, whose
                                            // RoleId carries the size's sequence.
                                            addRowData.AssignKeyValue(TalleTor.LandevelEnums.FCols.Size.ToString(),sizeData[0]);
                                            // Calculations run against the transaction header
                                            // before the row is added, so the grid receives
                                            // computed values.
                                            new CYRARELCalculationHelper().CYRARELCalculations(addRowData, configData._headerData, false, true, true, false);
                                            new FIDevExpHelper().AddItemsToSource(bfd, addRowData);
                                        }

                                    }
                                    
                                }
                            }
                            // The summary is refreshed once, after every row from the window has
                            // been added.
                            new FIDevExpHelper().UpdateBodySummaryData(bfd);
                        }
                    }
                        // The header is cleared whenever OK is clicked, even if no row was added.
                        _fdh.HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
                    }
                   
                }
            }
            // get The Sizes based on sequence
            public List<PrivoLia.CommonMstData> GetSizesBySequence(long fromSizeId, long toSizeId)
        {
            var sizeList = new List<CommonMstData>();
            // The batch looks up the Sequence of both ids in dbo.MstSizeSequence and returns every
            // size whose Sequence lies between them inclusively. For example, sequences 2 and 5
            // give sizes 2, 3, 4 and 5. If From's sequence is greater than To's, nothing matches
            // and the list comes back empty.
            var query = " declare @fromSequence int declare @toSequence int Begin set @fromSequence=" +
                "(select Sequence from dbo.MstSizeSequence  where MstId=" + fromSizeId.ToString()
                + ")"+

                "  set @toSequence=(select Sequence from dbo.MstSizeSequence  where MstId=" + toSizeId.ToString() 
                +")" +
                " select MstId,Sequence, dbo.MstName(MstId) as Name from dbo.MstSizeSequence " +
                " where Sequence >= @fromSequence and Sequence <= @toSequence end";
            var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                string sizeLevel = string.Empty;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    CommonMstData data = new CommonMstData();
                    data.Name = dt.Rows[i]["Name"].ToString();
                    data.Id =Convert.ToInt64(dt.Rows[i]["MstId"]);
                    // RoleId is reused to hold the size's Sequence value.
                    data.RoleId = Convert.ToInt32(dt.Rows[i]["Sequence"]);
                    sizeList.Add(data);
                }
            }
            // An empty list is returned when the query yields no table or no rows.
            return sizeList;
        }
        //from Here we are handled the garments group related products
        //if item group(Applicable_For) have a Garmets group then it is call this method
        public void GarmentsAddProductsButtonProcess(FTransFeaturesData configData)
        {

            // Both a null Garments value and an Id of zero or less lead to the "Please select
            // Product" message.
            if (configData._headerData.GetCMDTValue(TalleTor.LandevelEnums.FCols.Garments.ToString()) != null && configData._headerData.GetCMDTValue(TalleTor.LandevelEnums.FCols.Garments.ToString()).Id > 0)
            {
                // Group values 1, 6 and 13 take the garments window route; every other value,
                // including 0, adds a single row from the header.
                switch (configData._headerData.GetIntTValue(TalleTor.LandevelEnums.FCols.GarmentsGroup.ToString()))
                {
                    case 1: AddingGarmentsProductsToBody(configData); break;
                    case 6: AddingGarmentsProductsToBody(configData); break;
                    case 13: AddingGarmentsProductsToBody(configData); break;

                    default:
                        NormalProductsAdding(configData._headerData, configData);
                        break;
                }
            }
            else
            { var win = new CustomMessageBox(TalleTor.LandevelEnums.MessageType.OK, "Please select Product"); win.ShowDialog(); }
        }

        /// <summary>
        /// Passes the header itself as the source row along with an empty barcode list, then clears
        /// the header whether the row was merged or added.
        /// </summary>
        private void NormalProductsAdding(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            var list = new List<CommonMstData>();
            AddAllProductsToBody(rowData, list, configData);
            _fdh.HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
        }

        private void AddAllProductsToBody(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData)
        {
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), configData);
            // When the DNAQWS flag is false, a body line with the same product and rate takes in
            // the new quantity. For example, an existing Qty 4 at Rate 100 plus a header
            // GarmentsQty of 2 at GarmentsRate 100 becomes Qty 6, while a GarmentsRate of 120 adds
            // a new row instead. When the flag is true, a new row is always added.
            if (!configData._headerData.GetBooleanTValue(CYRARELColNames.DNAQWS.ToString()))
            {
                var bodyDataList = _dexph.GetBodyDataSource(bfd).ToList();
                if (bodyDataList != null)
                {
                    var repeatList = bodyDataList.Where(x => ((x.GetCMDTValue(TalleTor.LandevelEnums.FCols.Product.ToString()).Id.Equals(rowData.GetCMDTValue(TalleTor.LandevelEnums.FCols.Garments.ToString()).Id) && (x.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Rate.ToString()).Equals(rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsRate.ToString())))))).ToList();
                    if (repeatList != null && repeatList.Count()>0)
                    {
                        // If several lines match, only the first one is updated.
                        repeatList[0].AssignKeyValue(TalleTor.LandevelEnums.FCols.Qty.ToString(), (repeatList[0].GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()) + rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsQty.ToString())));
                        CYRARELCalculationHelper calHelper = new CYRARELCalculationHelper();
                        // The merged line is recalculated with its third flag set to false, unlike
                        // the new-row path, which passes true.
                        calHelper.CYRARELCalculations(repeatList[0], configData._headerData, false, true, false, false);
                        _dexph.UpdateBodySummaryData(bfd);
                    }
                    else
                    {
                        AddProductsToBody(bfd, rowData, barcodeList, configData);
                    }
                }

            }
            else
            { 
                AddProductsToBody(bfd, rowData, barcodeList, configData);
            }
        }
        private void AddProductsToBody(GarlaRex.Rules.BFD bfd, GarlaRex.Rules.FTransDynamicData rowData, List<CommonMstData> barcodesList, FTransFeaturesData configData)
        {
            var defData = new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd));
            var addRowData = new FTransDynamicData(defData);
            // rNo is the current row count, and count + 1 is passed on as refRno.
            double rNo = _dexph.GetBodyDataSource(bfd).Count;
            addRowData = AddProducts(rowData, (int)rNo + 1, addRowData, configData);
            _dexph.AddItemsToSource(bfd, addRowData);
        }

        /// <summary>
        /// Fills the given bodyData in place from the header's Garments fields and returns that
        /// same instance.
        /// </summary>
        private FTransDynamicData AddProducts(FTransDynamicData rowData, int refRno, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(TalleTor.LandevelEnums.FCols.Product.ToString(), rowData.GetCMDTValue(TalleTor.LandevelEnums.FCols.Garments.ToString()));
            // WarehouseFrom and GarmentsGroup are added as new CMDT-typed members carrying the
            // header's int values, while the remaining fields are assigned to existing keys.
            bodyData.AddMemberToDict(TalleTor.LandevelEnums.FCols.WarehouseFrom.ToString(), TalleTor.LandevelEnums.FDataTypes.CMDT.ToString(), rowData.GetIntTValue(TalleTor.LandevelEnums.FCols.WarehouseFrom.ToString()));
            bodyData.AddMemberToDict(TalleTor.LandevelEnums.FCols.GarmentsGroup.ToString(), TalleTor.LandevelEnums.FDataTypes.CMDT.ToString(), rowData.GetIntTValue(TalleTor.LandevelEnums.FCols.GarmentsGroup.ToString()));
            bodyData.AssignKeyValue(TalleTor.LandevelEnums.FCols.Qty.ToString(), rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsQty.ToString()));
            bodyData.AssignKeyValue(TalleTor.LandevelEnums.FCols.CFactor.ToString(), rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsCFactor.ToString()));
            bodyData.AssignKeyValue(TalleTor.LandevelEnums.FCols.Rate.ToString(), rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsRate.ToString()));
            bodyData.AssignKeyValue(TalleTor.LandevelEnums.FCols.Mrp.ToString(), rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsMrp.ToString()));
            // The first calculation flag is false when GarmentsRate is positive and true when it
            // is zero or negative.
            if (rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.GarmentsRate.ToString()) > 0)
            {
                new CYRARELCalculationHelper().CYRARELCalculations(bodyData, configData._headerData, false, true, true, false);
            }
            else
            { new CYRARELCalculationHelper().CYRARELCalculations(bodyData, configData._headerData, true, true, true, false); };
            return bodyData;
        }
        // Normally we will add one product at a time to Body,
        // But while in add products there may be a products having Garments Group involve then we need to add each group involved takes in single body row,
        // for that we will adding the products using with group method

      
    
        private void AddingGarmentsProductsToBody(FTransFeaturesData configData)
        {
            // Rows are added to the transaction body bfd, while the window's rows are read from
            // its own configuration.
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), configData);
            using (var win = new CYRARELGarmentsAddProductsWindow(configData._headerData))
            {
                if (win.cwin.OKClicked)
                {
                    if (win._configData.BfdList != null)
                    {
                        var groupList = _fdh.GetBFD(FTabs.Body.ToString(), win._configData);
                        if (groupList.bodyColsList.Count > 0)
                        {
                            FIDevExpHelper fIDevExp = new FIDevExpHelper();
                            var list = fIDevExp.GetBodyDataSource(groupList);
                            if (list!=null && list.Count > 0)
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    FV2DesignerHelper fV2DesignerHelper = new FV2DesignerHelper();
                                    FIDevExpHelper fi = new FIDevExpHelper();
                                    // A fresh default row is built for each window row, so values
                                    // never carry over between rows.
                                    var defData = new FTransDynamicData(fV2DesignerHelper.GetDefaultDictionary(fi.GetBodyDict(bfd)));

                                    // The loop walks the default keys, so only keys known to the
                                    // transaction body are copied; keys that exist only in the
                                    // window are dropped, apart from the two added next.
                                    for (int j = 0; j < defData._MyDict.Count; j++)
                                    {
                                        var keyvalues = defData._MyDict.ElementAt(j);
                                        if (list[i]._MyDict.ContainsKey(keyvalues.Key))
                                        {
                                                defData.AssignKeyValue(keyvalues.Key, list[i].GetTValue(keyvalues.Key));
                                        }
                                    }
                                    defData.AddMemberToDict(TalleTor.LandevelEnums.FCols.UnitConvertFact.ToString(), TalleTor.LandevelEnums.FDataTypes.I.ToString(), list[i].GetTValue(TalleTor.LandevelEnums.FCols.UnitConvertFact.ToString()));
                                    defData.AddMemberToDict(TalleTor.LandevelEnums.FCols.DiscMargin.ToString(), TalleTor.LandevelEnums.FDataTypes.Dec.ToString(), list[i].GetTValue(TalleTor.LandevelEnums.FCols.DiscMargin.ToString()));

                                    new CYRARELCalculationHelper().CYRARELCalculations(defData, configData._headerData, false, true, true, false);
                                    // The order matters: general calculations come first, then
                                    // PDiscPerQty from Qty and PDisc. CalculatePCost then reads
                                    // PDiscPerQty from the row after CalculatePDiscPerQty has run
                                    // on it.
                                    new CYRARELTransHelper().CalculatePDiscPerQty(defData, defData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()), defData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.PDisc.ToString()));
                                    new CYRARELTransHelper().CalculatePCost(defData, defData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Rate.ToString()), defData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()),configData);

                                    fi.AddItemsToSource(bfd, defData);
                                }

                            }
                        }
                    }
                    // The header is cleared whenever OK is clicked, whether or not any rows were
                    // added.
                    _fdh.HeaderClearProcessByAddress(configData, FTabs.Header.ToString());
                }
            }

        }






    }
}
