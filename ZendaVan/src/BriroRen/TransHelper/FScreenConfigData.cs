/*
 * Builds column configurations for transaction screens and their tabs, and builds tab views by id.
 * GetTransactionColumns and GetOtherTabsColumns map a menu item id to a design class's
 * system-defined columns, using the base menu item id when one is set and then copying the item's
 * Tag into DefaultVS. The BA tab's columns are derived at run time: BANewDesingAndFillingProcess
 * reads a stored query from the LandevelBA table, blanks its marked parameters and runs it, and
 * GetWindowDesingByColumns turns each result column into a read-only grid column. GetOtherTabs
 * constructs and disposes the view that belongs to a tab id.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.Views;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct FScreenConfigData
    {

        public TransFeaturesData GetTransactionColumns(LandevelMenuItemData fmData, TransFeaturesData configData)
        {
            int menuItemId = fmData.MenuItemId;
            // A derived menu item reuses its base item's design, so the base id takes over for the
            // lookup.
            if (fmData.BaseMenuItemId > 0)
            {
                menuItemId = fmData.BaseMenuItemId;
            }

            // An id with no case leaves configData as passed in, so the caller's value is returned
            // unchanged.
            switch (menuItemId)
            {
                case 2130:
                    configData = new JALVEMEXInvoiceDesign().GetSystemDefinedColumns();
                    break;
                case 9351:
                    configData = new EHAOSDesign().GetSystemDefinedColumns();
                    break;
                case 9358:
                    configData = new EHASTTBDesign().GetSystemDefinedColumns();
                    break;
                case 9359:
                    configData = new EHASRFBDesign().GetSystemDefinedColumns();
                    break;
                case 9368:
                    configData = new EHAPVDesign().GetSystemDefinedColumns();
                    break;
                case 9374:
                    configData = new EHAPRDesign().GetSystemDefinedColumns();
                    break;
                case 9382:
                    configData = new BRITEZODesign().GetSystemDefinedColumns();
                    break;
                case 9386:
                    configData = new EHASIDesign().GetSystemDefinedColumns();
                    break;
                case 9389:
                    configData = new EHASOCDesign().GetSystemDefinedColumns();
                    break;
                case 9393:
                    configData = new EHASRDesign().GetSystemDefinedColumns();
                    break;
                case 4:
                    configData = new SystemDefinedColumns().GetBuyBackCols();
                    break;
                case 1:
                    configData = new SystemDefinedColumns().GetPaymentsColumns(1);
                    break;
                case 2:
                    configData = new SystemDefinedColumns().GetChargesDeductionCols(1);
                    break;
                case 7:
                    configData = new SystemDefinedColumns().GetExchangeCols();
                    break;
                case 6:
                    configData = new SystemDefinedColumns().GetCustomerSearchCols();
                    break;
                case 5:
                    configData = new SystemDefinedColumns().GetCustomerCreationCols();
                    break;
            }
            // Only derived menu items with a Tag overwrite DefaultVS; the Tag is stored in its
            // string form.
            if (fmData.BaseMenuItemId > 0)
            {
                if (fmData.Tag != null)
                    configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        public FTransFeaturesData GetOtherTabsColumns(LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            int menuItemId = fmData.MenuItemId;
            if (fmData.BaseMenuItemId > 0)
            {
                menuItemId = fmData.BaseMenuItemId;
            }

            switch (menuItemId)
            {
                case (int)TabMenus.Payments:
                    configData = new FPaymentsDesign().GetPaymentsCols();
                    break;
                case (int)TabMenus.ChargesDeductions:
                    configData = new FChargesDeductionsDesign().GetChargesDeductionCols();
                    break;
                case (int)TabMenus.BA:
                    // The BA tab has no fixed design: its columns are first read from the stored
                    // query's result set and then handed to FBADesign.
                    List<TransColumnPropertiesData> baCols = BANewDesingAndFillingProcess();
                    configData = new FBADesign().GetBACols(baCols);
                    break;
                case (int)TabMenus.BuyBack:
                    configData = new FBuyBackDesign().GetBuyBackCols();
                    break;
                case (int)TabMenus.CustomerCreation:
                    configData = new FCCDesign().GetCustomerCreationCols();
                    break;
                case (int)TabMenus.CustomerSearch:
                    configData = new FCCDesign().GetCustomerSearchCols();
                    break;
            }
            if (fmData.BaseMenuItemId > 0)
            {
                if (fmData.Tag != null)
                    configData.DefaultVS = fmData.Tag.ToString();
            }
            return configData;
        }

        public List<TransColumnPropertiesData> BANewDesingAndFillingProcess()
        {
            List<TransColumnPropertiesData> lstTransColumnPropertiesData = new List<TransColumnPropertiesData>();
            LandevelBAData landevelBAData = new LandevelBAData();
            // The whole table is read but only its first row supplies Query and MultiBranch.
            string query = "Select * from dbo." + FTables.LandevelBA.ToString();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dt != null && dt.Rows.Count > 0)
            {
                landevelBAData.Query = dt.Rows[0]["Query"].ToString();
                landevelBAData.MultiBranch = Convert.ToInt32(dt.Rows[0]["MultiBranch"]);
            }

            // With no table row or an empty stored query the BA tab gets an empty column list.
            if (!string.IsNullOrEmpty(landevelBAData.Query))
            {
                // Splitting on the marker puts each marked name in its own piece. Example: "select
                // a from t where b=@@#X@@# and c=@@#Y@@#" splits into "select a from t where b=",
                // "X", " and c=", "Y", ""; only X and Y sit between markers, so the query becomes
                // "select a from t where b='' and c=''".
                string[] StringList = Regex.Split(landevelBAData.Query,
                    "@@#");
                if (StringList != null && StringList.Count() > 0)
                {
                    foreach (string s in StringList)
                    {
                        // Plain SQL pieces are skipped because they are not wrapped by markers on
                        // both sides in the current query text.
                        if (landevelBAData.Query.Contains("@@#" + s + "@@#"))
                        {
                            landevelBAData.Query = landevelBAData.Query.Replace("@@#" + s + "@@#", "''").Trim();
                        }
                    }
                }
                // Only the result's column schema is used below; the rows it returns are ignored.
                DataTable dtb = new GetDataBaseResultHelper().GetDataTableByQuery(landevelBAData.Query);
                if (dtb != null)
                {
                    lstTransColumnPropertiesData = GetWindowDesingByColumns(dtb);
                }
            }
            return lstTransColumnPropertiesData;
        }

        private List<TransColumnPropertiesData> GetWindowDesingByColumns(DataTable dt)
        {
            List<TransColumnPropertiesData> propertiesData = new List<TransColumnPropertiesData>();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                TransColumnPropertiesData transData = new TransColumnPropertiesData();
                string colType = dt.Columns[i].DataType.ToString();

                // Only Decimal columns become Number; integers, dates and every other type are
                // shown as Text.
                if (dt.Columns[i].DataType.Name.Equals("Decimal"))
                {
                    transData.DataType = TalleTor.LandevelEnums.FDataTypes.Number.ToString();
                }
                else
                {
                    transData.DataType = TalleTor.LandevelEnums.FDataTypes.Text.ToString();
                }
                // Every BA column gets the same fixed width, read-only flag and Address value.
                transData.Width = 120;
                transData.ColumnName = dt.Columns[i].ColumnName;
                transData.IsReadOnly = true;
                transData.Address = "B1";

                // Position is the count before adding, so columns are numbered 0, 1, 2 in the
                // result's column order.
                transData.Position = propertiesData.Count();
                // These two id columns are kept in the list but marked hidden.
                if (transData.ColumnName.Equals("BAPendingId") || transData.ColumnName.Equals("AgainstTransId"))
                {
                    transData.IsHidden = true;
                }
                propertiesData.Add(transData);
            }

            return propertiesData;
        }


        /// <summary>
        /// Builds a menu item carrying only this id, takes its system-defined columns, then merges
        /// in the user-defined columns through TransConfigJSONHelper.
        /// </summary>
        public TransFeaturesData GetSystmeDefinedColumns(int menuItemId, TransFeaturesData configData)
        {
            LandevelMenuItemData fmData = new LandevelMenuItemData();
            fmData.MenuItemId = menuItemId;
            configData = GetTransactionColumns(fmData, configData);
            TransConfigJSONHelper transConfigJSONHelper = new TransConfigJSONHelper();
            configData = transConfigJSONHelper.GetUserDefinedColumnsWithOtherCols(menuItemId, configData);
            return configData;
        }

        /// <summary>
        /// Same lookup as GetSystmeDefinedColumns but keeps the caller's menu item, base id and Tag
        /// included, and adds no user-defined columns.
        /// </summary>
        public TransFeaturesData GetTransSystemDefinedColumns(LandevelMenuItemData fmData, TransFeaturesData configData)
        {
            configData = GetTransactionColumns(fmData, configData);
            return configData;
        }

        public void GetOtherTabs(int otherTabId, TransFeaturesData configData, int transactionType)
        {
            // An id with no case does nothing.
            switch (otherTabId)
            {
                case (int)TabMenus.CustomerCreation:
                    // The view is only constructed with the header data and disposed when the
                    // using block ends; nothing else is called on it here.
                    using (CustomerCreation customerC = new CustomerCreation(configData._headerData))
                    {
                    }
                    break;
                case (int)TabMenus.CustomerSearch:
                    using (CustomerSearch customerS = new CustomerSearch(configData._headerData))
                    {
                    }
                    break;
                case (int)TabMenus.PartyCreation:
                    using (PartyCreationWindow partyc = new PartyCreationWindow())
                    {
                        // Party creation is the one case that calls a method on its window, and it
                        // receives the whole configData rather than only the header data.
                        partyc.PartyCreationProcess(configData);
                    }
                    break;
                case (int)TabMenus.BuyBack:
                    using (BuyBack buyBack = new BuyBack(configData._headerData))
                    {
                    }
                    break;
                case (int)TabMenus.ChargesDeductions:
                    // Charges and payments also receive the transaction type.
                    using (ChargesDeductionsJSONUC charge = new ChargesDeductionsJSONUC(configData._headerData, transactionType))
                    {
                    }
                    break;
                case (int)TabMenus.Payments:
                    using (PaymentsUI payments = new PaymentsUI(configData._headerData, transactionType))
                    {
                    }
                    break;
            }
        }
    }
}
