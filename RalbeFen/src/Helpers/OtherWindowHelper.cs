/*
 * Opens a product editing dialog for an existing record, with its action buttons shown or hidden
 * according to the current user role's rights on a menu item. ProductUCWindow builds the control
 * and gets the rights from GetUserRightsData. That method builds a filter element through
 * GetFilterXElementForMenuItemType, sends it to the database through DataConnHelper and reads the
 * rights from the XML reply. The record is then loaded and the dialog shown modally, and the
 * result reports whether OK was clicked. The role id is read from the static login session, so a
 * user must be logged in first.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.DataModel;
using RalbeFen.Masters;
using RalbeFen.Transactions;
using System.Xml.Linq;
using System.Windows;
using TalleTor.Helpers;
using System;

namespace RalbeFen.Helpers
{
    public class OtherWindowHelper
    {
        /// <summary>
        /// Returns true only when the dialog closes with OKClicked set; mstId selects the record
        /// passed to EditMasterProcess.
        /// </summary>
        public bool ProductUCWindow(TalleTor.Constants.LandevelMenuItemData fmData, long mstId)
        {
            ProductCreationUC productUC = new ProductCreationUC(fmData);
            ZendaVan.DataModel.UserRightsTransactionsData urData = GetUserRightsData(fmData.MenuItemId);

            if (urData != null)
            {
                // The eight branches cover every combination of View, Save and Edit. New, Save and
                // Clear are collapsed in all of them, and Update is visible exactly when Save or
                // Edit is true. For example, View true with Save and Edit false collapses Update,
                // while Edit alone shows it.
                if (urData.View == true && urData.Save == true && urData.Edit == true)
                {
                    productUC.btnUpdate.Visibility = Visibility.Visible;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                }
                else if (urData.View == true && urData.Save == true && urData.Edit == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Visible;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                }
                else if (urData.View == true && urData.Edit == true && urData.Save == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Visible;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                }
                else if (urData.Save == true && urData.Edit == true && urData.View == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Visible;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                }
                else if (urData.View == false && urData.Save == false && urData.Edit == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Collapsed;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                }
                else if (urData.View == true && urData.Save == false && urData.Edit == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Collapsed;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                }
                else if (urData.Save == true && urData.View == false && urData.Edit == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Visible;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                }
                else if (urData.Edit == true && urData.Save == false && urData.View == false)
                {
                    productUC.btnUpdate.Visibility = Visibility.Visible;
                    productUC.btnClear.Visibility = Visibility.Collapsed;
                    productUC.btnNew.Visibility = Visibility.Collapsed;
                    productUC.btnSave.Visibility = Visibility.Collapsed;
                }
            }
            // Buttons are set before the record is loaded and the dialog shown, and ShowDialog
            // blocks until the dialog closes, so OKClicked is read only after the user has
            // finished.
            productUC.EditMasterProcess(mstId);
            productUC.cwin.ShowDialog();

            if (productUC.OKClicked)
            {
                return true;

            }
            return false;
        }


        #region GetUserRightsData
        /// <summary>
        /// Always returns a new object, never null; when the reply is empty or no row matches
        /// MenuItemId, the flags keep their defaults. When several rows match, later rows overwrite
        /// earlier ones, so the last match wins.
        /// </summary>
        public ZendaVan.DataModel.UserRightsTransactionsData GetUserRightsData(int MenuItemId)
        {
            ZendaVan.DataModel.UserRightsTransactionsData urData = new ZendaVan.DataModel.UserRightsTransactionsData();
            //Urdata node
            XElement xelement = GetFilterXElementForMenuItemType(1);
            DataConnHelper dataConnHelper = new DataConnHelper();
            // The reply is an XML string whose child elements are one row each, matched on their
            // MenuItemId attribute.
            string urResults = dataConnHelper.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTrans.ToString(), xelement, TalleTor.LandevelEnums.TransType.SELECT_USERRIGHTSSETTINGSDATA.ToString());
            if (!string.IsNullOrEmpty(urResults))
            {
                XElement xUrResults = XElement.Parse(urResults);
                foreach (XElement EachUr in xUrResults.Elements())
                {
                    // A row without a MenuItemId attribute throws here, as does a value that is
                    // not an integer.
                    if (MenuItemId == Convert.ToInt32(EachUr.Attribute("MenuItemId").Value))
                    {
                        if (EachUr.Attribute("SubModule") != null)
                        {
                            urData.SubModule = EachUr.Attribute("SubModule").Value;
                        }
                        if (EachUr.Attribute("CanView") != null)
                        {
                            // Flags arrive as integer text and go through int to bool, so "1"
                            // gives true, "0" gives false, and any non-zero number gives true.
                            urData.View = Convert.ToBoolean(Convert.ToInt32(EachUr.Attribute("CanView").Value));
                        }
                        if (EachUr.Attribute("CanSave") != null)
                        {
                            urData.Save = Convert.ToBoolean(Convert.ToInt32(EachUr.Attribute("CanSave").Value));
                        }
                        if (EachUr.Attribute("CanEdit") != null)
                        {
                            urData.Edit = Convert.ToBoolean(Convert.ToInt32(EachUr.Attribute("CanEdit").Value));
                        }
                    }
                }
            }

            return urData;
        }
        #endregion
        #region GetFilterXElementForMenuItemType
        /// <summary>
        /// Builds an element of the form URData containing one UR element that carries
        /// MenuItemTypeId and the logged-in UserRoleId; the caller always passes type 1.
        /// </summary>
        private XElement GetFilterXElementForMenuItemType(int menuItemTypeId)
        {
            return new XElement("URData", new XElement("UR", new XAttribute("MenuItemTypeId", menuItemTypeId), new XAttribute("UserRoleId", TalleTor.Constants.LoginUserSession._userRoleId)));
        }

        #endregion

    }
}
