/*
 * Builds the layout configuration for one transaction screen by filling a caller-supplied
 * TransFeaturesData. It adds four header groups and one body grid to that object. Each column
 * comes from a field class's colData, built from the column's position in its list and the address
 * string of the group it belongs to. The constructor must run first, because the context-menu
 * object it stores is handed to the body's Delete menu item. Functionality returns no screen-level
 * behaviour for this screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.QuaveNia.Transactions
{
    public class PPDesign
    {
        /// <summary>
        /// Holds the constructor argument cast to IFContextMenu; if the object does not implement
        /// that interface, the `as` cast leaves this null, and that null is what the Delete menu
        /// item receives.
        /// </summary>
        IFContextMenu _icontextMenu;
        public PPDesign(object obj)
        {
            _icontextMenu = obj as IFContextMenu;
        }
        /// <summary>
        /// Mutates the given configData and returns the same instance. It only appends to its
        /// lists, so calling it twice on one object adds every group and column a second time.
        /// configData must not be null.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns(TransFeaturesData configData)
        {

            // Sets the screen's DefaultVS to "PP", overwriting any value the caller put there.
            configData.DefaultVS = "PP";
            //Header parent start=========================Header parentStart=======================
            TransHeaderFeaturesData headerLblColumn = new TransHeaderFeaturesData(0);
            headerLblColumn.MaxHeaderHeight = 25;
            headerLblColumn.address = FTabs.headerLbl.ToString();

            // Each column's index is the list's Count() taken just before the Add, so indexes
            // follow insertion order. This lone label column gets 0.
            headerLblColumn.headerColsList.Add(new QuaveNiaInclusive(headerLblColumn.headerColsList.Count(), headerLblColumn.address).colData);

            /*Header parent1 end==========================Header parent1 End ========================================*/
            #region header Parent Start

            TransHeaderFeaturesData header = new TransHeaderFeaturesData(0);
            header.MaxHeaderHeight = 300;
            header.GridLength = 45;
            header.GBName = "Header";
            header.RowDefinitions = 0;
            header.ColumnDefinitions = 0;
            header.address = FTabs.header.ToString();

            // The seventeen header columns below receive indexes 0 to 16 in line order. Moving,
            // inserting or removing a line shifts the index of every column after it.
            header.headerColsList.Add(new FDate(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FBranch(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FLocation(header.headerColsList.Count()    , header.address).colData);
            header.headerColsList.Add(new FStorageBin(header.headerColsList.Count(), header.address).colData);
            // The party column is passed true and the Supplier member of MstTypeGroups, converted
            // to its integer value.
            header.headerColsList.Add(new FParty(header.headerColsList.Count(), header.address, true, Convert.ToInt32(MstTypeGroups.Supplier)).colData);
            header.headerColsList.Add(new FPurchaseAccount(header.headerColsList.Count(), header.address, false).colData);
            header.headerColsList.Add(new FCGSTAccount(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FSGSTAccount(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FIGSTAccount(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FRoundoffAccount(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FTaxClass(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FPriceList(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FVoucherType(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FExecutive(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FRefBillNo(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FRefBillDate(header.headerColsList.Count(), header.address).colData);
            header.headerColsList.Add(new FRemarks(header.headerColsList.Count(), header.address).colData);
            #endregion header Parent End===================
            //Header parent2 start================================================

            #region collection

            TransHeaderFeaturesData collection = new TransHeaderFeaturesData(0);
            collection.MaxHeaderHeight = 300;
            collection.GridLength = 20;
            collection.RowDefinitions = 0;
            collection.ColumnDefinitions = 1;
            collection.GBName = "Collection";
            collection.address = FTabs.collection.ToString();

            // Indexed the same way as the other groups: the round-off column is 0 and the
            // bill-value column is 1.
            collection.headerColsList.Add(new FRoundoff(collection.headerColsList.Count(), collection.address).colData);
            collection.headerColsList.Add(new FBillValue(collection.headerColsList.Count(), collection.address).colData);

            #endregion collection

            //Header parent2 End================================================

            #region TransInsDel Start

            TransHeaderFeaturesData objSG = new TransHeaderFeaturesData(0);
            objSG.MaxHeaderHeight = 300;
            objSG.GridLength = 30;
            objSG.GBName = "Products";
            objSG.address = FTabs.insdel.ToString();
            // Only this products-entry group switches RequiredValidation off; the other header
            // groups leave it at whatever TransHeaderFeaturesData sets by default.
            objSG.RequiredValidation = false;
            objSG.RowDefinitions = 1;
            objSG.ColumnDefinitions = 0;

            // Two columns, at indexes 0 and 1, for the quantity entry and the add control.
            objSG.headerColsList.Add(new FHQty(objSG.headerColsList.Count(), objSG.address).colData);
            objSG.headerColsList.Add(new QuaveNiaAdd(objSG.headerColsList.Count(), objSG.address).colData);


            #endregion TransInsDel End

            // Groups are appended in a fixed order: label, header, collection, then the
            // products-entry group, so their positions in TransHeaderColsList are 0 to 3.
            configData.TransHeaderColsList.Add(headerLblColumn);
            configData.TransHeaderColsList.Add(header);
            configData.TransHeaderColsList.Add(collection);
            configData.TransHeaderColsList.Add(objSG);
            //Body=================================Body=============================

            #region body start

            TransBodyFeaturesData ObjBody = new TransBodyFeaturesData(0);               //==========================Body=================================
            ObjBody.TabName = "Products";
            ObjBody.RequiredFooter = 1;
            ObjBody.address = FTabs.body.ToString();
            // DontRequiredDefaultRow and RequiredFooter are both set to 1 for this grid, while
            // ObjBody's other settings keep their defaults.
            ObjBody.DontRequiredDefaultRow = 1;
            // The Delete item is given the body's address so it is tied to this grid, and it uses
            // the context-menu object stored by the constructor.
            ObjBody._menuItemsList.Add(new CustomMenuItem(_icontextMenu, "Delete") { address = ObjBody.address });


            // The twenty body columns get indexes 0 to 19 in the order listed, from product at 0
            // to narration at 19.
            ObjBody.bodyColsList.Add(new FProduct(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FPendingVNo(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FQty(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new AccERPNLC(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FRate(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FGross(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FMRP(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FMRPAmount(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FDiscRate(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FDisc(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FGMD(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FAV(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FCGSTRate(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FCGST(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FSGSTRate(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FSGST(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FIGSTRate(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FIGST(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FNet(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            ObjBody.bodyColsList.Add(new FNarration(ObjBody.bodyColsList.Count(), ObjBody.address).colData);
            // The body grid is added only after all its columns, and it is the single entry this
            // method puts in TransBodyColsList.
            configData.TransBodyColsList.Add(ObjBody);

            #endregion body end
            //Body=================================Body=============================

            return configData;
        }

        /// <summary>
        /// Creates and returns a new empty list on each call and never reads configData, so callers
        /// get no screen-level functionality entries for this screen.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> Functionality(TransFeaturesData configData)
        {
            var slfList = new List<ScreenLevelFunctionalityData>();
            return slfList;
        }
    }
}
