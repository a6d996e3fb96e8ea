/*
 * Shared helpers for these transaction screens: they focus a usable header combo, load barcodes
 * into a body row, and copy parent row numbers onto matching Composites rows. Every method reads
 * designs and columns through the _fdh field, which is the struct's only state.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using FTabs = ZendaVan.BriroRen.Helpers.FTabs;

namespace PelsaRex.Transactions
{
  public struct DALDEFENTransHelper
  {
    FusilDesignerHelper _fdh;

    /// <summary>
    /// PCMD gets focus only when its header column exists, is not hidden and its element is a
    /// ComboBox. Every other case falls through to ProductComboFocus.
    /// </summary>
    public void ProductOrAliasFocus(FTransFeaturesData configData)
    {
      TransColumnPropertiesData cDataUnderHeader = _fdh.GetColumnDataByNameAndList(configData.HeaderColsList, FCols.PCMD.ToString());
      if (cDataUnderHeader != null)
      {
        if (cDataUnderHeader.IsHidden == false)
        {
          var headerHelpData = configData._headerData.GetValue(FCols.PCMD.ToString());
          if (headerHelpData != null && headerHelpData.Element != null && headerHelpData.Element is ComboBox)
            ((ComboBox)headerHelpData.Element).Focus();
          else
            ProductComboFocus(configData);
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
    /// Applies the same three checks to PRCMD. If any check fails, no control gets focus.
    /// </summary>
    void ProductComboFocus(FTransFeaturesData configData)
    {
      TransColumnPropertiesData cPDataUnderHeader = _fdh.GetColumnDataByNameAndList(configData.HeaderColsList, FCols.PRCMD.ToString());
      if (cPDataUnderHeader != null)
      {
        if (cPDataUnderHeader.IsHidden == false)
        {
          var headerHelpData = configData._headerData.GetValue(FCols.PRCMD.ToString());
          if (headerHelpData != null && headerHelpData.Element != null && headerHelpData.Element is ComboBox)
            ((ComboBox)headerHelpData.Element).Focus();
        }
      }
    }

    public void AssignDALDEFENBarcodes(Int64 transId, int rno, int crno, FTransDynamicData rowData, int tabId, Int64 pendingId, bool editClicked)
    {
      DataTable dtBatchs = new ZendaVan.BriroRen.TransHelper.GetBarcodesInfo().GetDALDEFENBarcodes(transId, rno, crno, tabId, pendingId);
      // With no barcode rows, the row is left as it is apart from the Direct check at the end.
      if (dtBatchs != null && dtBatchs.Rows.Count > 0)
      {
        String sno = string.Empty;
        // Builds the barcode list and returns, through sno, the text stored in BarcodeIds.
        List<CommonMstData> batchsList = _fdh.GetBarcodesListByVoucher(dtBatchs, transId, rno, out sno);
        rowData.AssignKeyValue(FCols.BarcodeIds.ToString(), sno);
        rowData.AddMemberToDict(FCols.TEBarcodes.ToString(), FDataTypes.ObsCB.ToString(), batchsList);
        // When editing, TEditValue gets a new list holding the same items, so later changes to
        // either list do not affect the other.
        if (editClicked)
        {
          var td = rowData.GetValue(FCols.TEBarcodes.ToString());
          List<CommonMstData> eList = new List<CommonMstData>();
          for (int bCnt = 0; bCnt < batchsList.Count(); bCnt++)
          {
            eList.Add(batchsList[bCnt]);
          }
          td.TEditValue = eList;
        }
      }
      // Runs even when barcodes were loaded: a Direct row always ends with an empty BarcodeIds.
      if (rowData.GetIntTValue(FCols.TransType.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.Direct)))
        rowData.AssignKeyValue(FCols.BarcodeIds.ToString(), string.Empty);
    }

    /// <summary>
    /// Changes configData in place and returns the same instance.
    /// </summary>
    public FTransFeaturesData UpdatePRNoInCompositesBody(FTransFeaturesData configData, string colName)
    {
      var bodyPDesign = _fdh.GetBFD(FTabs.Properties.ToString(), configData);
      var parentField = new FIDevExpHelper().GetBodyDataSource(bodyPDesign);
      Int32 pRno = 0;
      for (int pCnt = 0; pCnt < parentField.Count; pCnt++)
      {
        var ParentRowData = new FIDevExpHelper().GetRowDataByIndex(bodyPDesign, pCnt);
        if (ParentRowData != null)
        {
          int isCmdSetup = ParentRowData.GetIntTValue(FCols.isCmdSetup.ToString());
          // Only parent rows with isCmdSetup equal to 0 receive a new number. Other rows are
          // skipped, and pRno keeps its last value.
          if (isCmdSetup == 0)
          {
            // The previous pRno is passed in, so each qualifying parent builds on the number given
            // before. The first call starts from 0.
            int pMRno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bodyPDesign, pRno);
            pRno = pMRno;
            var bodyCDesign = _fdh.GetBFD(FTabs.Composites.ToString(), configData);
            var childField = new FIDevExpHelper().GetBodyDataSource(bodyCDesign).ToList();
            if (childField != null && childField.Count() > 0)
            {
              // Children match a parent when the Id of their colName value equals the parent's.
              // Every match gets that parent's pRno as PRNo.
              List<FTransDynamicData> childItems = childField.Where(x => x.GetCMDTValue(colName).Id.Equals(ParentRowData.GetCMDTValue(colName).Id)).ToList();

              for (Int32 cCnt = 0; cCnt < childItems.Count(); cCnt++)
              {
                childItems[cCnt].AssignKeyValue(DALDEFENColNames.PRNo.ToString(), pRno);
              }
            }
          }
        }
      }
      return configData;
    }
  }
}
