/*
 * Builds the default layout for an Import Costs grid: one body tab B1 with a required footer, an
 * optional Delete menu item and thirteen columns. These cover accounts, deductions, GST rates and
 * amounts, total charges, executive and narration. It only returns the layout object and holds no
 * state other than the menu callback.
 */
using GarlaRex.Rules;
using TalleTor;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;

namespace ZendaVan.LandevelDesigner
{
  /// <summary>
  /// Layout provider shaped like FPaymentsDesign but without ledger rules.
  /// </summary>
  public  struct ImportCostsDesign
    {
        IFContextMenu _iContextMenu;
        public ImportCostsDesign(object iContextMenu)
        {
            // Any object that does not implement IFContextMenu leaves this null, which drops the
            // Delete menu item below.
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        public FTransFeaturesData GetChargesDeductionCols()
        {
            FTransFeaturesData insData = new FTransFeaturesData(0);

            insData.DefaultVS = "SO";

            #region Body

            BFD bdesign = new BFD(0);
            bdesign.TabName = "Import Costs";
            bdesign.address = FTabs.B1.ToString();
            bdesign.RequiredFooter = 1;
            // Attaches the Delete item only when a context-menu handler was given; the struct's
            // default constructor leaves none.
            if (_iContextMenu != null)
            {
                GarlaRex.ControlFactory.CustomMenuItem cmenu = new GarlaRex.ControlFactory.CustomMenuItem(_iContextMenu, "Delete");
                cmenu.address = bdesign.address;
                bdesign._menuItemsList = new GarlaRex.ControlFactory.CustomMenuItem[] { cmenu };
            }

            // Columns are added in the order they appear in the grid.
            bdesign.bodyColsList.Add(new ICAccount(insData.HeaderColsList.Count(), bdesign.address).colData);
        
            bdesign.bodyColsList.Add(new ICContraAccount(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDDeductions(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CharDedSum(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDCGSTRate(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDCGST(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDSGSTRate(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDSGST(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDIGSTRate(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDIGST(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDTotalCharges(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDExecutive(insData.HeaderColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new CDNarration(insData.HeaderColsList.Count(), bdesign.address).colData);
            insData.BfdList.Add(bdesign);

            #endregion
            return insData;
        }
    }
}
