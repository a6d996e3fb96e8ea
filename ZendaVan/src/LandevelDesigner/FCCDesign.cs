/*
 * Builds the layout descriptions for two customer screens, one for creating a customer and one for
 * finding one, and returns each as a new FTransFeaturesData. Both methods follow the same path.
 * They set the default view style, fill one header (tab H1) with entry and button columns, then
 * fill one body grid (tab B1) with result columns. A Delete context menu item is attached only
 * when a context menu was supplied. The only state the calls share is the context menu captured by
 * the constructor, and each call builds its data from scratch.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using System.Linq;
using customerPupFind = ZendaVan.LandevelDesigner;

namespace ZendaVan.LandevelDesigner
{
    public struct FCCDesign
    {
        /// <summary>
        /// Context menu for the body grid's Delete item. It is null when the constructor argument
        /// does not implement IFContextMenu, and also in a default-constructed struct; in either
        /// case no menu item is built.
        /// </summary>
        IFContextMenu _iContextMenu;

        /// <summary>
        /// The parameter is typed as object, and the as cast turns a null or non-matching argument
        /// into null instead of throwing.
        /// </summary>
        public FCCDesign(object iContextMenu) => _iContextMenu = iContextMenu as IFContextMenu;

        #region Customer Creation

        /// <summary>
        /// Creation layout: the header holds the full set of customer entry fields plus Search and
        /// Clear, and the body lists customers.
        /// </summary>
        public FTransFeaturesData GetCustomerCreationCols()
        {
            var data = new FTransFeaturesData();

            #region Appearance

            data.DefaultVS = "SO";

            #endregion

            #region Header

            var hd = new HFD()
            {
                MaxHeaderHeight = 500,
                HorizontalScrollBarVisibility = "Disabled",
                VerticalScrollBarVisibility = "Auto",
                GridLength = 100,
                GBName = "Creation",
                address = FTabs.H1.ToString(),
                RowDefinitions = 0,
                ColumnDefinitions = 0
            };

            #region Header Cols

            // Each column gets the list's count before it is added as its position, so the header
            // columns are numbered 0 to 9 in this order (CustomerId 0, CustMobileNo 1, … Clear 9).
            // Inserting or moving a line renumbers every column after it.
            data.HeaderColsList.Add(new customerPupFind.CustomerId(data.HeaderColsList.Count(), hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.CustMobileNo(data.HeaderColsList.Count(), 200, true, false, hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.CustName(data.HeaderColsList.Count(), "Customer", 200, true, false, hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.CustEmail(data.HeaderColsList.Count(), 200, false, hd.address, false).colData);

            data.HeaderColsList.Add(new customerPupFind.CustAddress1(data.HeaderColsList.Count(), hd.address, false).colData);
            data.HeaderColsList.Add(new customerPupFind.CustAddress2(data.HeaderColsList.Count(), hd.address, false).colData);
            data.HeaderColsList.Add(new customerPupFind.CustAddress3(data.HeaderColsList.Count(), hd.address, false).colData);

            data.HeaderColsList.Add(new customerPupFind.CustGSTN(data.HeaderColsList.Count(), 200, false, hd.address, false).colData);

            data.HeaderColsList.Add(new customerPupFind.Search(data.HeaderColsList.Count(), hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.Clear(data.HeaderColsList.Count(), hd.address).colData);

            #endregion

            // Header columns are kept in data.HeaderColsList rather than in hd; each one was given
            // hd.address (H1).
            data.HfdList.Add(hd);

            #endregion

            #region Body

            // DontRequiredDefaultRow and RequiredFooter are set as flag values of 1.
            // GetCustomerSearchCols uses this same body definition, tab name included.
            var bd = new BFD()
            {
                TabName = "Customer Search",
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1,
                RequiredFooter = 1,
            };

            // Without a context menu, _menuItemsList keeps whatever value BFD starts with; with
            // one, it is replaced by a single Delete item bound to the B1 address.
            if (_iContextMenu != null)
            {
                var cMenuItem = new CustomMenuItem(_iContextMenu, "Delete")
                {
                    address = bd.address
                };

                bd._menuItemsList = new CustomMenuItem[] { cMenuItem };
            }

            #region Body Cols

            // Body columns are numbered in their own list, separate from the header: CustomerId is
            // 0 and Fill is 5.
            bd.bodyColsList.Add(new customerPupFind.CustomerId(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new customerPupFind.CustName(bd.bodyColsList.Count(), "Name", 90, false, true, bd.address).colData);

            bd.bodyColsList.Add(new customerPupFind.CustMobileNo(bd.bodyColsList.Count(), 90, false, true, bd.address).colData);

            bd.bodyColsList.Add(new customerPupFind.CustEmail(bd.bodyColsList.Count(), 90, true, bd.address, false).colData);

            bd.bodyColsList.Add(new customerPupFind.CustGSTN(bd.bodyColsList.Count(), 90, true, bd.address, false).colData);

            bd.bodyColsList.Add(new customerPupFind.Fill(bd.bodyColsList.Count(), bd.address).colData);

            #endregion

            data.BfdList.Add(bd);

            #endregion

            return data;
        }

        #endregion

        #region Customer Search

        /// <summary>
        /// Search layout: a shorter header of mobile number, an OR column, name, Search and Clear
        /// (indices 0 to 4), above the same B1 result grid as the creation layout.
        /// </summary>
        public FTransFeaturesData GetCustomerSearchCols()
        {
            var data = new FTransFeaturesData();

            #region Appearance

            data.DefaultVS = "SO";

            #endregion

            #region Header

            var hd = new HFD()
            {
                MaxHeaderHeight = 500,
                HorizontalScrollBarVisibility = "Disabled",
                VerticalScrollBarVisibility = "Auto",
                GridLength = 100,
                GBName = "Customer Search",
                address = FTabs.H1.ToString(),
                RowDefinitions = 0,
                ColumnDefinitions = 0
            };

            #region Header Cols

            // These widths are 150, against 200 in the creation header.
            data.HeaderColsList.Add(new customerPupFind.CustMobileNo(data.HeaderColsList.Count(), 150,false, false, hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.OR(data.HeaderColsList.Count(),  hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.CustName(data.HeaderColsList.Count(), "Name",150,false, false,  hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.Search(data.HeaderColsList.Count(), hd.address).colData);

            data.HeaderColsList.Add(new customerPupFind.Clear(data.HeaderColsList.Count(), hd.address).colData);

            #endregion

            data.HfdList.Add(hd);

            #endregion

            #region Body

            var bd = new BFD()
            {
                TabName = "Customer Search",
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1,
                RequiredFooter = 1,
            };

            if (_iContextMenu != null)
            {
                var cMenuItem = new CustomMenuItem(_iContextMenu, "Delete")
                {
                    address = bd.address
                };

                bd._menuItemsList = new CustomMenuItem[] { cMenuItem };
            }

            #region Body Cols

            // This body is a separate copy of the creation body, so a change to one result grid is
            // not carried over to the other.
            bd.bodyColsList.Add(new customerPupFind.CustomerId(bd.bodyColsList.Count(), bd.address).colData);

            bd.bodyColsList.Add(new customerPupFind.CustName(bd.bodyColsList.Count(), "Name", 90, false, true, bd.address).colData);

            bd.bodyColsList.Add(new customerPupFind.CustMobileNo(bd.bodyColsList.Count(), 90, false, true, bd.address).colData);

            bd.bodyColsList.Add(new customerPupFind.CustEmail(bd.bodyColsList.Count(), 90, true, bd.address, false).colData);

            bd.bodyColsList.Add(new customerPupFind.CustGSTN(bd.bodyColsList.Count(), 90, true, bd.address, false).colData);

            bd.bodyColsList.Add(new customerPupFind.Fill(bd.bodyColsList.Count(), bd.address).colData);

            #endregion

            data.BfdList.Add(bd);

            #endregion

            return data;
        }

        #endregion
    }
}
