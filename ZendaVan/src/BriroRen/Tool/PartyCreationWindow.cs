/*
 * Shows a customer-creation form in a modal window. When the form leaves an id in its Tag, the new
 * account becomes the only choice in the transaction's Party combo box and is set as the header's
 * Party value.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using TalleTor.Constants;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;

namespace ZendaVan.BriroRen.Tool
{
    public struct PartyCreationWindow: IDisposable
    {
        public void PartyCreationProcess(TransFeaturesData configData)
        {
            AccountsCreationUC creationUC
            = new AccountsCreationUC(new LandevelMenuItemData());

            CustomWindow cwind = new CustomWindow(creationUC, "Ok", "Cancel", "Customer Creation");
            cwind.Height = 800;
            cwind.Width = 950;
            cwind.ShowDialog();

            if (creationUC.Tag != null)
            {
                long createdCustId = 0;
                // A Tag that does not parse leaves createdCustId at 0, and the steps below still
                // run with that id.
                long.TryParse(creationUC.Tag.ToString(), out createdCustId);

                // The Party control is found by column name among the header columns; if it is
                // missing or is not a ComboBox, nothing is changed.
                object cntrlObj = new OtherFunHelper().GetControlByColumnName(new OtherFunHelper().GetHeaderColumnsList(configData), FColumnNames.Party.ToString());
                if (cntrlObj != null)
                {
                    if (cntrlObj is System.Windows.Controls.ComboBox)
                    {
                        List<CommonMstData> custList = new List<CommonMstData>();

                        CommonMstData dataa = new CommonMstData()
                        {
                            Id = createdCustId,
                        };

                        dataa.Name = new GetMstListHelper().GetMstNameById(createdCustId.ToString());

                        custList.Add(dataa);
                        System.Windows.Controls.ComboBox comboBox = cntrlObj as System.Windows.Controls.ComboBox;
                        // Replacing ItemsSource drops any customers listed earlier, and the header
                        // value is set to the same object so that the combo box and the data
                        // agree.
                        comboBox.ItemsSource = custList;

                        configData._headerData.AssignKeyValue(FColumnNames.Party.ToString(), dataa);
                    }
                }
            }
        }

        public void Dispose()
        {

        }
    }
}
