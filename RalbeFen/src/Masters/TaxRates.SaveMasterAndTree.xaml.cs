using PrivoLia;
using GarlaRex.ControlFactory.MstTreeViewItems;
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Masters
{
    /// <summary>
    /// The tax class master's members that no other piece holds, written from their callers and
    /// the built tree masters (AreaUC): the master type, the save, the tree (the session's tax
    /// class masters, each with its rates, tax type and accounts from the session's tax rate
    /// data), the IGST slab check and the slab grid's row numbers.
    /// </summary>
    public partial class TaxRates
    {
        public int MasterTypeId
        {
            get { return masterTypeId; }
            set { masterTypeId = value; }
        }

        /// <summary>
        /// A new master is saved through SaveProcessForTheNewlyCreatedMst; an edited one goes
        /// through the same XML with UpdateMaster (the tree shows the change when it is next
        /// loaded). A name, no duplicate, the posting accounts and the GST slabs are required.
        /// </summary>
        public int SaveMaster()
        {
            if (string.IsNullOrEmpty(_viewModel._taxClassMstData.BaseData.Name) || _viewModel._taxClassMstData.BaseData.Name.Trim().Length == 0)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the Name.");
                return 0;
            }
            if (MasterExists())
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Given Name already exists.");
                return 0;
            }
            if (!validateAccountsFields() || !ValidationForGSTRates())
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please enter the required fields.");
                return 0;
            }
            if (!editMode)
                return SaveProcessForTheNewlyCreatedMst();
            _viewModel._taxClassMstData.BaseData.TypeId = MasterTypeId;
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.UserMstOutput.ToString(), _viewModel.GetTaxClassesXElementData(), PrivoLia.TransType.UpdateMaster.ToString());
            long flags;
            if (long.TryParse(result, out flags) && flags > 0)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Positive, "Master Updated Successfully.");
                RefreshProcess();
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// The session's masters of this type, each with its tax data.
        /// </summary>
        private List<TaxClassMstTreeViewItem> GetMstTreeViewItemList()
        {
            List<TaxClassMstTreeViewItem> list = new List<TaxClassMstTreeViewItem>();
            foreach (CommonMstData mst in LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(MasterTypeId)))
            {
                TaxClassMstTreeViewItem item = new TaxClassMstTreeViewItem(mst.Id, mst.Name);
                item.TaxClassMstData.BaseData = mst;
                item.TaxClassMstData.GroupData = new MstType() { Id = mst.ParentId };
                TalleTor.DataModel.TaxRatesData rates = LoginUserSession._taxRatesDataList.FirstOrDefault(x => x.BaseData != null && x.BaseData.Id.Equals(mst.Id));
                if (rates != null)
                {
                    item.TaxClassMstData.TaxType = _viewModel.TaxTypeList.FirstOrDefault(x => x.Id.Equals(rates.TaxTypeId)) ?? new MstType() { Id = rates.TaxTypeId };
                    item.TaxClassMstData.CustomsDutyRate = rates.CustomsDutyRate;
                    item.TaxClassMstData.BEDRate = rates.BEDRate;
                    item.TaxClassMstData.AddlDutyRate = rates.AddlDutyRate;
                    item.TaxClassMstData.ServiceTaxRate = rates.STRate;
                    item.TaxClassMstData.EdCessRate = rates.EdCessRate;
                    item.TaxClassMstData.SHEdCessRate = rates.SHEdCessRate;
                    item.TaxClassMstData.VATRate = rates.VATRate;
                    item.TaxClassMstData.CSTRate = rates.CSTRate;
                    item.TaxClassMstData.OnMRP = rates.OnMRP;
                    item.TaxClassMstData.DoesNotPostToPurchaseAccount = rates.DoesNotPostToPurchaseAccount;
                    item.TaxClassMstData.DoesNotPostToSalesAccount = rates.DoesNotPostToSalesAccount;
                    item.TaxClassMstData.CustomsDutyAccountForPurchase = Account(rates.CustomsDutyAccountIdForPurchase);
                    item.TaxClassMstData.CustomsDutyAccountForSales = Account(rates.CustomsDutyAccountIdForSales);
                    item.TaxClassMstData.BEDAccountForPurchase = Account(rates.BEDAccountIdForPurchase);
                    item.TaxClassMstData.BEDAccountForSales = Account(rates.BEDAccountIdForSales);
                    item.TaxClassMstData.ServiceTaxAccountForPurchase = Account(rates.ServiceTaxAccountIdForPurchase);
                    item.TaxClassMstData.ServiceTaxAccountForSales = Account(rates.ServiceTaxAccountIdForSales);
                    item.TaxClassMstData.EdCessAccountForPurchase = Account(rates.EdCessAccountIdForPurchase);
                    item.TaxClassMstData.EdCessAccountForSales = Account(rates.EdCessAccountIdForSales);
                    item.TaxClassMstData.SHEdCessAccountForPurchase = Account(rates.SHEdCessAccountIdForPurchase);
                    item.TaxClassMstData.SHEdCessAccountForSales = Account(rates.SHEdCessAccountIdForSales);
                    item.TaxClassMstData.VATAccountForPurchase = Account(rates.VATAccountIdForPurchase);
                    item.TaxClassMstData.VATAccountForSales = Account(rates.VATAccountIdForSales);
                    item.TaxClassMstData.CSTAccountForPurchase = Account(rates.CSTAccountIdForPurchase);
                    item.TaxClassMstData.CSTAccountForSales = Account(rates.CSTAccountIdForSales);
                    if (rates.GSTList != null)
                        foreach (TaxClassGstData slab in rates.GSTList)
                            item.TaxClassMstData.GSTDataSource.Add(slab);
                }
                list.Add(item);
            }
            return list;
        }

        private PartyMstData Account(long id)
        {
            return _viewModel.AccountList.FirstOrDefault(x => x.BaseData.Id.Equals(id)) ?? new PartyMstData();
        }

        /// <summary>
        /// Groups at the root, each with its own masters and groups below it; groups in bold and
        /// inactive masters left out, as the built tree masters show them.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<TaxClassMstTreeViewItem> mstTreeViewList)
        {
            treeView.Items.Clear();
            foreach (TaxClassMstTreeViewItem item in mstTreeViewList)
            {
                if (item.Parent is ItemsControl)
                    ((ItemsControl)item.Parent).Items.Remove(item);
                item.Items.Clear();
            }
            foreach (TaxClassMstTreeViewItem item in mstTreeViewList.Where(x => x.TaxClassMstData.BaseData.Inactive == 0))
            {
                item.FontWeight = item.TaxClassMstData.BaseData.GroupId == 0 ? FontWeights.Normal : FontWeights.Bold;
                TaxClassMstTreeViewItem parent = mstTreeViewList.FirstOrDefault(x => x.TaxClassMstData.BaseData.Id.Equals(item.TaxClassMstData.BaseData.ParentId) && x != item);
                if (item.TaxClassMstData.BaseData.ParentId == 0 || parent == null)
                    treeView.Items.Add(item);
                else
                    parent.Items.Add(item);
            }
        }

        /// <summary>
        /// The IGST slabs pass as the GST ones do, with the IGST rate in place of the GST or CGST
        /// rate; the blank last row is not marked.
        /// </summary>
        public bool CanAddRowForIGST()
        {
            igstRatesErrorCount = 0;
            bool errCandidateFound = false;
            for (int index = 0; index < _viewModel._gstDataSource.Count; index++)
            {
                TaxClassGstData row = _viewModel._gstDataSource[index];
                errCandidateFound = !(row.FromValue1 != 0 && row.IGSTRate != 0);
                row.ErrorLabel = errCandidateFound ? "*" : string.Empty;
                row.ToolTip = !errCandidateFound ? string.Empty : row.FromValue1 == 0 ? "FromValue should not be Zero" : "IGST rate should not be Zero";
                if (index == _viewModel._gstDataSource.Count - 1 && row.FromValue1 <= 0 && row.IGSTRate <= 0)
                {
                    row.ErrorLabel = string.Empty;
                    row.ToolTip = string.Empty;
                }
                if (row.ErrorLabel == "*")
                    igstRatesErrorCount++;
            }
            return errCandidateFound;
        }

        private void dgGstRates_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }
}
