/*
 * Builds the layout of the credit voucher sub-window and the rule that ties its rows to pending
 * balances. GetSystemDefinedColumns returns a header group with one CV number entry column. It
 * also returns an "Add Products" body grid with voucher number, amount and pending id columns and
 * a Delete context menu item. Functionality reads that layout and, when a body exists, maps the
 * amount and pending id columns to a pending setoff entry. The window calls the two methods in
 * that order and passes the first result into the second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using GarlaRex;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using GarlaRex.Helpers;

namespace TalvaTec.Transactions.JwlOtherTabs
{
    public struct JwlOGCreditVoucherDesign
    {
        IFContextMenu _iContextMenu;


        /// <summary>
        /// The handler is cast with as, so a sender that does not implement IFContextMenu leaves
        /// _iContextMenu null, and the Delete item built below receives that null.
        /// </summary>
        public JwlOGCreditVoucherDesign(object iContextMenu)
        {

            _iContextMenu = iContextMenu as IFContextMenu;
        }


        public FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData featureData = new FTransFeaturesData(0);

            //hfd

            HFD HfdvJewel = new HFD(0)
            {
                MaxHeaderHeight = 50,
                GridLength = 100,
                address = FTabs.Header.ToString(),
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                GBName = "Credit Voucher"
            };




            #region "Header Load Columns"




            // The column index is the current header column count, so the column lands after any
            // columns already present.
            featureData.HeaderColsList.Add(new JwlCVNo(featureData.HeaderColsList.Count(), HfdvJewel.address, false, false, 0).colData);

            #endregion

            featureData.HfdList.Add(HfdvJewel);




            //bfd
            BFD _bfd = new BFD(1);

            _bfd.TabName = "Add Products";
            _bfd.address = FTabs.AddProducts.ToString();
            _bfd.RequiredFooter = 1;// For grid Total values to display
            _bfd.DontRequiredDefaultRow = 1;
            int i = 0;

            //Delete menuitem
            CustomMenuItem menuItemdelete = new CustomMenuItem(_iContextMenu, "Delete")
            {
                address = _bfd.address
            };




            // The "Delete" header text is the value that the window's MenuItemClicksProcess
            // compares against before it runs row deletion.
            _bfd._menuItemsList = new CustomMenuItem[1];
            _bfd._menuItemsList[0] = menuItemdelete;



            #region "BodyLoad Columns"



            // i++ numbers the body columns 0, 1 and 2 in the order they are added.
            _bfd.bodyColsList.Add(new JwlCVNo(i++, _bfd.address, true, false, 120).colData);
            _bfd.bodyColsList.Add(new CVAmount(i++, _bfd.address, true, false, 120).colData);
            _bfd.bodyColsList.Add(new JwlCVPendingId(i++, _bfd.address, true, true, 120).colData);
            #endregion
            featureData.BfdList.Add(_bfd);


            return featureData;
        }

        public List<ScreenLevelFunctionalityData> Functionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> screenLevelFunctionalityList =
                        new List<ScreenLevelFunctionalityData>();

            if (configData.HfdList.Count() > 0)
            {

            }

            // GetSystemDefinedColumns always adds one body, so with its output this branch always
            // produces exactly one entry.
            if (configData.BfdList.Count() > 0)
            {
                ScreenLevelFunctionalityData userData = new ScreenLevelFunctionalityData(0);
                userData.address = FTabs.AddProducts.ToString();
                TransPendingsSettoffData _spsetoffdata = new TransPendingsSettoffData(0);
                // Key and PendingSetoffValue both name the CVAmount column, so each row's amount
                // is set off against the pending named in its CVPendingId column.
                _spsetoffdata.Key = JwlColNames.CVAmount.ToString();
                _spsetoffdata.PendingSetoffValue = JwlColNames.CVAmount.ToString();
                _spsetoffdata.PendingId = JwlColNames.CVPendingId.ToString();



                userData._screenLevelPendingsSetoffList.Add(_spsetoffdata);

                screenLevelFunctionalityList.Add(userData);
            }
            return screenLevelFunctionalityList;
        }
    }
}
