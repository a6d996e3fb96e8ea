/*
 * Opens the customer creation window. If the creation control ends with a Tag, that Tag is read as
 * the new account id. The named header combo box is then given that account as its only item, and
 * it is stored as the header value.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using GarlaRex.Rules;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.FusilDesigner
{
    public struct FusilDesignerOthersHelper
    {
        public void PartyCreationProcess(FTransFeaturesData configData,string colName)
        {
            var accsCreation = new AccountsCreationUC(new FusilMenuItemData());
            var win = new GarlaRex.ControlFactory.CustomWindow(accsCreation, "Ok", "Cancel","Customer Creation");
            win.Height = 800;win.Width = 950;
            win.ShowDialog();

            if (accsCreation.Tag != null)
            {
                long id = 0;
                // A Tag that is not numeric gives id 0.
                long.TryParse(accsCreation.Tag.ToString(), out id);
                var fData = configData._headerData.GetValue(colName);
                if (fData != null)
                {
                    if (fData.Element != null)
                    {
                        // Only a ComboBox element is updated; any other element type leaves the
                        // header unchanged.
                        var cmb = fData.Element as ComboBox;
                        if (cmb != null)
                        {
                            var cmbList = new List<CommonMstData>();
                            var mstData = new CommonMstData { Id = id, Name = new GetMstListHelper().GetMstNameById(id.ToString()) };
                            cmbList.Add(mstData);
                            // Replaces the whole items source with the single new account.
                            cmb.ItemsSource = cmbList;
                            configData._headerData.AssignKeyValue(colName, mstData);
                        }
                    }
                }

            }
        }
    }
}
