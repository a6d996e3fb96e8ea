/*
 * Handles the printing, reprinting and print-design side of the accounting point-of-sale screen,
 * plus helpers that fill pending data into body rows and lock grid cells. A print first saves or
 * updates the voucher, then PrintMechanism packs the view model's collections into named
 * PrintingDataObjects and hands them, with header and summary data, to a print helper. The design
 * path sends empty or view-model-built instances under the same nine section names. Reprints and
 * multi-voucher prints load a stored voucher back into the shared view model and the
 * _voucherSeries and voucherNo fields before printing, so each voucher must be printed before the
 * next one is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

//UML References
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class AccountingPosUC : UserControl, ITransaction
    {
        /// <summary>
        /// Fills one body row's pending fields from the database for a given pending id. The
        /// request is a Voucher element wrapping a VoucherData element with a PendingId attribute.
        /// A null or empty reply leaves the row untouched. Each returned element overwrites the
        /// row, so if several come back the last one wins. PendingTypeId, PendingValue and
        /// PendingSetoffValue must be present on every element, because their Value is read without
        /// a null check.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, AccountingPOSBodyData data)
        {
            XElement dataXEle = new XElement("Voucher",
                    new XElement("VoucherData",
                    new XAttribute("PendingId", pendingId)
                    ));

            string resultInXML = dch.GetResultFromDataBase(SPName.pIUD_AccountingPosToAccountingPos.ToString(),
                        dataXEle, TransType.AccountingPOS_AccountingPOS.ToString());

            if (!String.IsNullOrEmpty(resultInXML))
            {
                XElement rootElements = XElement.Parse(resultInXML);
                foreach (XElement element in rootElements.Elements())
                {
                    // The type id picks which fields are filled. The first branch writes the
                    // order-side fields directly from this element. The second writes the row's
                    // own pending fields and then looks up the order-side fields in the pending
                    // orders list. Any other type id fills neither set, and only the quantities
                    // below are updated.
                    data.PendingTypeId = Convert.ToInt32(element.Attribute("PendingTypeId").Value);
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.PendingAcPos)))
                    {
                        // Each optional attribute is copied only when present, so a missing one
                        // keeps whatever value the row already held.
                        if (element.Attribute("PendingVNo") != null)
                        {
                            data.PendingOrderVNo = element.Attribute("PendingVNo").Value;
                        }
                        if (element.Attribute("PendingDate") != null)
                        {
                            data.PendingOrderDate = element.Attribute("PendingDate").Value;
                        }
                        if (element.Attribute("RefBillNo") != null)
                        {
                            data.PendingOrderRefBillNo = element.Attribute("RefBillNo").Value;
                        }
                        if (element.Attribute("RefBillDate") != null)
                        {
                            data.PendingOrderRefBillDate = element.Attribute("RefBillDate").Value;
                        }
                    }
                    else if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.PendingAcPOS)))
                    {
                        if (element.Attribute("PendingVNo") != null)
                        {
                            data.PendingVNo = element.Attribute("PendingVNo").Value;
                        }
                        if (element.Attribute("PendingDate") != null)
                        {
                            data.PendingDate = element.Attribute("PendingDate").Value;
                        }
                        if (element.Attribute("RefBillNo") != null)
                        {
                            data.PendingRefBillNo = element.Attribute("RefBillNo").Value;
                        }
                        if (element.Attribute("RefBillDate") != null)
                        {
                            data.PendingRefBillDate = element.Attribute("RefBillDate").Value;
                        }
                        if (element.Attribute("TransId") != null)
                        {
                            // TransId is parsed as a 64-bit number; a non-numeric value throws a
                            // FormatException out of this method.
                            data.TransId = Convert.ToInt64(element.Attribute("TransId").Value);
                        }

                        //Get Order Details for selected AcPOS item
                        XElement pendingOrders = _viewModel.GetPendingOrdersList(data.PendingVNo, (PrivoLia.PendingType)PendingType.PendingAcPOS);
                        // pendingOrders was fetched with the PendingVNo just written to the row.
                        // When the reply lacked that attribute, the row's earlier value was used
                        // instead. A null list skips the order-side copy entirely.
                        if (pendingOrders != null)
                        {
                            // Matches pending order entries to this element by equal RNo strings.
                            // Every entry and the element itself need an RNo attribute, or Value
                            // throws. Only the first match is used below.
                            List<XElement> businessCoaData = pendingOrders.Elements().Where(
                              x => x.Attribute("RNo").Value.Equals(element.Attribute("RNo").Value)).ToList();

                            if (businessCoaData != null && businessCoaData.Count > 0)
                            {
                                if (businessCoaData[0].Attribute("PendingVNo") != null)
                                {
                                    data.PendingOrderVNo = businessCoaData[0].Attribute("PendingVNo").Value;
                                }
                                if (businessCoaData[0].Attribute("PendingVNoDate") != null)
                                {
                                    // Here the date is read from PendingVNoDate, not from
                                    // PendingDate as in the first branch.
                                    data.PendingOrderDate = businessCoaData[0].Attribute("PendingVNoDate").Value;
                                }
                                if (businessCoaData[0].Attribute("RefBillNo") != null)
                                {
                                    data.PendingOrderRefBillNo = businessCoaData[0].Attribute("RefBillNo").Value;
                                }
                                if (businessCoaData[0].Attribute("RefBillDate") != null)
                                {
                                    data.PendingOrderRefBillDate = businessCoaData[0].Attribute("RefBillDate").Value;
                                }
                            }
                        }
                    }
                    // Worked example: PendingValue 10, PendingSetoffValue 4 and a row QtyInBase of
                    // 2 give PendingBalanceQty 10 - 4 + 2 = 8, so the row's own base quantity is
                    // added back onto the remaining balance. Convert.ToDecimal parses these
                    // strings with the current culture.
                    data.PendingQty = Convert.ToDecimal(element.Attribute("PendingValue").Value);
                    Decimal SetOffValue = Convert.ToDecimal(element.Attribute("PendingSetoffValue").Value);
                    data.PendingBalanceQty = data.PendingQty - SetOffValue + data.QtyInBase;
                }
            }
        }

        #region New Methods

        /// <summary>
        /// Walks _bodyDataSource with the counter j as the matching grid index, so the data source
        /// and the grid must list rows in the same order. A row with RefProductRNo above zero is
        /// treated as a child and disabled. Any other row has its scheme and NA cells disabled when
        /// at least one other row points back to it.
        /// </summary>
        private void DisableFieldsWhenSchemeEnabledAtEditMode()
        {
            int j = 0;
            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
            {
                //Get Current row data
                DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                // With row virtualization, ContainerFromIndex returns null for rows not yet
                // generated. Updating the layout and scrolling the item into view lets the grid
                // create the container before the second try. A row that is still null after that
                // is skipped.
                if (row == null)
                {
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(dgBody.Items[j]);
                    row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(j);
                }

                if (row != null)
                {
                    if (data.RefProductRNo > 0)
                    {
                        // Searches the row's visual tree for a rows presenter. When none is found
                        // even after a layout pass, the row itself is disabled as the fallback.
                        DataGridRowsPresenter dataGridRowsPresenter = GetVisualChild<DataGridRowsPresenter>(row);
                        if (dataGridRowsPresenter == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(j, dgBody.Columns[0]);
                            dataGridRowsPresenter = GetVisualChild<DataGridRowsPresenter>(row);
                        }

                        if (dataGridRowsPresenter == null)
                        {
                            if (row != null)
                            {
                                row.IsEnabled = false;
                            }
                        }
                        if (dataGridRowsPresenter != null)
                        {
                            // The child at index j is taken only when the presenter holds more
                            // than j children, so a shorter list leaves nothing disabled.
                            if (dataGridRowsPresenter.Children != null && dataGridRowsPresenter.Children.Count > j)
                            {
                                DataGridRow childRow = dataGridRowsPresenter.Children[j] as DataGridRow;
                                if (childRow != null)
                                {
                                    childRow.IsEnabled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        DataGridCellsPresenter dataGridCellsPresenter = GetVisualChild<DataGridCellsPresenter>(row);

                        if (dataGridCellsPresenter == null)
                        {
                            dgBody.UpdateLayout();
                            dgBody.ScrollIntoView(j, dgBody.Columns[0]);
                            dataGridCellsPresenter = GetVisualChild<DataGridCellsPresenter>(row);
                        }

                        if (dataGridCellsPresenter != null)
                        {
                            // The two cell containers are found by the positions of the dgScheme
                            // and dgtcNA columns within dgBody.Columns.
                            int columnIndex = dgBody.Columns.IndexOf(dgScheme);
                            int columnIndexForNA = dgBody.Columns.IndexOf(dgtcNA);

                            DataGridCell SchemeIdcell = (DataGridCell)dataGridCellsPresenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                            DataGridCell naIdcell = (DataGridCell)dataGridCellsPresenter.ItemContainerGenerator.ContainerFromIndex(columnIndexForNA);
                            //childData
                            List<AccountingPOSBodyData> childRows = _viewModel._bodyDataSource.Where(x => x.RefProductRNo.Equals(_viewModel._bodyDataSource.IndexOf(data) + 1)).ToList();
                            if (childRows != null && childRows.Count > 0)
                            {
                                if (SchemeIdcell != null)
                                {
                                    SchemeIdcell.IsEnabled = false;
                                }
                                if (naIdcell != null)
                                {
                                    naIdcell.IsEnabled = false;
                                }
                            }

                        }
                    }
                }
                // j advances for every item, including skipped rows, so it stays aligned with the
                // data index.
                j++;
            }
        }

        /// <summary>
        /// Pairs each header and body combo box with the view-model list that backs it, 25 entries
        /// in all. Dictionary.Add throws on a repeated key, so each combo can appear only once.
        /// Here comboExecutive maps to HeaderExecutiveList and comboHeaderExecutive maps to
        /// ExecutiveList.
        /// </summary>
        private Dictionary<ComboBox, IEnumerable<object>> GetComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> comboBoxAndRelativeLists = new Dictionary<ComboBox, IEnumerable<object>>();
            comboBoxAndRelativeLists.Add(comboBranch, _viewModel.BranchList);
            comboBoxAndRelativeLists.Add(comboArticle, _viewModel.WSProductList);
            comboBoxAndRelativeLists.Add(comboItems, _viewModel.ItemsList);
            comboBoxAndRelativeLists.Add(comboParty, _viewModel.PartyList);
            comboBoxAndRelativeLists.Add(comboTaxClass, _viewModel.TaxClassList);
            comboBoxAndRelativeLists.Add(comboSalesAccount, _viewModel.SalesAccountList);
            comboBoxAndRelativeLists.Add(comboExSalesAccount, _viewModel.ExSalesAccountList);
            comboBoxAndRelativeLists.Add(comboCashAccount, _viewModel.CashAccountList);
            comboBoxAndRelativeLists.Add(comboCardAccount, _viewModel.CardAccountList);
            comboBoxAndRelativeLists.Add(comboUPIAccount, _viewModel.UPIAccountList);
            comboBoxAndRelativeLists.Add(comboPriceList, _viewModel.PriceListList);
            comboBoxAndRelativeLists.Add(comboExecutive, _viewModel.HeaderExecutiveList);
            comboBoxAndRelativeLists.Add(comboDiscStructure, _viewModel.DiscStructureList);
            comboBoxAndRelativeLists.Add(comboCurrency, _viewModel.CurrencyList);
            comboBoxAndRelativeLists.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            comboBoxAndRelativeLists.Add(comboCouponAccount, _viewModel.CouponsAccountList);
            comboBoxAndRelativeLists.Add(comboHeaderExecutive, _viewModel.ExecutiveList);
            comboBoxAndRelativeLists.Add(comboVoucherType, _viewModel.VoucherTypeList);
            comboBoxAndRelativeLists.Add(comboAgent, _viewModel.AgentList);
            comboBoxAndRelativeLists.Add(comboDivision, _viewModel.DivisionList);
            comboBoxAndRelativeLists.Add(comboTransporter, _viewModel.TransporterList);
            comboBoxAndRelativeLists.Add(comboSize, _viewModel.SizeList);
            comboBoxAndRelativeLists.Add(comboColor, _viewModel.ColorList);
            comboBoxAndRelativeLists.Add(comboLoyalityAccount, _viewModel.LoyalityAccountList);
            comboBoxAndRelativeLists.Add(comboUnit, _viewModel.UnitList);
            return comboBoxAndRelativeLists;
        }

        /// <summary>
        /// Copies each combo box's current item source back into its view-model list through tch,
        /// one list per combo. Order matters where two combos share a list: ExecutiveList is
        /// written from comboExecutive and then from comboHeaderExecutive, so the second value is
        /// the one kept. HeaderExecutiveList is refreshed last, through the local helper rather
        /// than tch.
        /// </summary>
        public void ReassignComboBoxItemsSource()
        {
            _viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst(comboBranch, _viewModel.BranchList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst(comboArticle, _viewModel.WSProductList);
            _viewModel.ItemsList = tch.GetItemsSourceByGivenComboCommonMst(comboItems, _viewModel.ItemsList);
            _viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst(comboParty, _viewModel.PartyList);
            _viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst(comboTaxClass, _viewModel.TaxClassList);
            _viewModel.SalesAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboSalesAccount, _viewModel.SalesAccountList);
            _viewModel.ExSalesAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboExSalesAccount, _viewModel.ExSalesAccountList);
            _viewModel.CashAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboCashAccount, _viewModel.CashAccountList);
            _viewModel.CardAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboCardAccount, _viewModel.CardAccountList);
            _viewModel.UPIAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboUPIAccount, _viewModel.UPIAccountList);
            _viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst(comboPriceList, _viewModel.PriceListList);
            _viewModel.LocationList = tch.GetItemsSourceByGivenComboCommonMst(comboLocation, _viewModel.LocationList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboExecutive, _viewModel.ExecutiveList);
            _viewModel.DiscStructureList = tch.GetItemsSourceByGivenComboCommonMst(comboDiscStructure, _viewModel.DiscStructureList);
            _viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst(comboCurrency, _viewModel.CurrencyList);
            _viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
            _viewModel.CouponsAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboCouponAccount, _viewModel.CouponsAccountList);
            _viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst(comboHeaderExecutive, _viewModel.ExecutiveList);
            _viewModel.VoucherTypeList = tch.GetItemsSourceByGivenComboCommonMst(comboVoucherType, _viewModel.VoucherTypeList);
            _viewModel.AgentList = tch.GetItemsSourceByGivenComboCommonMst(comboAgent, _viewModel.AgentList);
            _viewModel.DivisionList = tch.GetItemsSourceByGivenComboCommonMst(comboDivision, _viewModel.DivisionList);
            _viewModel.TransporterList = tch.GetItemsSourceByGivenComboCommonMst(comboTransporter, _viewModel.TransporterList);
            _viewModel.SizeList = tch.GetItemsSourceByGivenComboCommonMst(comboSize, _viewModel.SizeList);
            _viewModel.ColorList = tch.GetItemsSourceByGivenComboCommonMst(comboColor, _viewModel.ColorList);
            _viewModel.LoyalityAccountList = tch.GetItemsSourceByGivenComboCommonMst(comboLoyalityAccount, _viewModel.LoyalityAccountList);
            _viewModel.UnitList = tch.GetItemsSourceByGivenComboCommonMst(comboUnit, _viewModel.UnitList);
            _viewModel.HeaderExecutiveList = GetItemsSourceByGivenComboCommonMstForbody(comboExecutive, _viewModel.HeaderExecutiveList);
        }
        /// <summary>
        /// Returns the combo's ItemsSource when it is a List of CommonMstData. On a type mismatch
        /// the as cast yields null instead. The incoming list argument does not affect the result.
        /// </summary>
        public List<CommonMstData> GetItemsSourceByGivenComboCommonMstForbody(ComboBox combo, List<CommonMstData> list)
        {
            list = combo.ItemsSource as List<CommonMstData>;
            return list;
        }

        /// <summary>
        /// Common re-filling of value to controls
        /// </summary>
        private void TaxClassReFilling()
        {
            // Runs only while reposting. When the header's tax class has a positive id, the full
            // record is reloaded by that id through lh and replaces the header's tax class. An id
            // of zero or below leaves it unchanged.
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long id = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(id);
                }
            }
        }

        /// <summary>
        /// Opens the print designer for this menu item in Generate mode. Each section gets an empty
        /// or view-model-built instance that describes only its shape. The sections use the same
        /// nine names PrintMechanism uses for real data, so a name changed in one place must be
        /// changed in the other.
        /// </summary>
        private void TransactionPrintDesingn()
        {
            NewPrintDesignHelper pph = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> pdoList = new List<PrintingDataObjects>();
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "POS",
                Obj = new AccountingPOSBodyData(_viewModel)
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Body1",
                Obj = new AccountingPOSBodyData(_viewModel)
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate,
                                            _viewModel._headerData.TaxClass, "2") //SettlementType - 2 for POS
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Exchange",
                Obj = new AccountingExchangeData()
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Coupons",
                Obj = new CouponsBodyData()
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Credit Vouchers",
                Obj = new AccountingCreditVoucherData()
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Copy Vouchers",
                Obj = new MultipleCopyVNoBodyData()
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Copy Voucher Details",
                Obj = new AccountingPOSMCPVNOBodyData()
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Multiple Deliveries Details",
                Obj = new AccountingPOSMCPVNOBodyData()
            });
            pph.PrintDesignProcess(new AccountingPOSHeaderData(_viewModel), pdoList,
                                    new AccountingPOSSummaryData(_viewModel), PrintMode.Generate.ToString());
        }

        /// <summary>
        /// Saves a new voucher or updates an edited one, and prints with variation 1 only when that
        /// step reports success. The pending id for the header branch is fetched before either step
        /// runs. editMode is cleared after a successful update even if the print then fails. Focus
        /// always returns to the article combo.
        /// </summary>
        private bool TransactionPrint()
        {
            //Get Pending ID for Owner only AND Admin
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool printResult = false;
            if (!editMode)
            {
                if (SaveMechanism(true))
                {
                    printResult = PrintMechanism(1);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    printResult = PrintMechanism(1);
                    editMode = false;
                }
            }
            comboArticle.Focus();

            return printResult;
        }

        private bool PrintMechanism(int printVariation)
        {

            // Whenever the charges or coupons list is not empty, its final entry is removed before
            // printing. These are the view model's own collections, so the removal persists after
            // the print.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            if (_viewModel._couponsDataSource.Count > 0)
                _viewModel._couponsDataSource.RemoveAt(_viewModel._couponsDataSource.Count - 1);

            // Copy voucher and multiple delivery details are loaded only for reprints (variation
            // 2) or while editing, before the lists are packed.
            if (printVariation == 2 || editMode)
            {
                GetCopyVoucherDetailedDataForReprint();
                GetMultipleDeliveriesDetailedDataForReprint();
            }

            // Each section name ties a data list to a section of the print design; the names match
            // those in TransactionPrintDesingn.
            List<PrintingDataObjects> pdoList = new List<PrintingDataObjects>();
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "POS",
                ObjList = _viewModel._bodyDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Body1",
                ObjList = _viewModel._bodyDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                ObjList = _viewModel._chargesDeductionDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Exchange",
                ObjList = _viewModel._exchangebodyDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Coupons",
                ObjList = _viewModel._couponsDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Credit Vouchers",
                ObjList = _viewModel._creditVoucherDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Copy Vouchers",
                ObjList = _viewModel._copyVNoDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Copy Voucher Details",
                ObjList = _viewModel._mCPVNObodyDataSource
            });
            pdoList.Add(new PrintingDataObjects()
            {
                Name = "Multiple Deliveries Details",
                ObjList = _viewModel._multipleDeliveriesDataSource
            });
            bool printStatus = false;
            // The header's series and number come from the _voucherSeries and voucherNo fields,
            // which are shared with the reprint paths. The combined series number is built from
            // those two values.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper pph = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            // When sendEmail is set, the helper switches to email mode with the voucher series
            // number and the party's email address.
            if (sendEmail)
            {
                pph._emailPrintHelper = true;
                pph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                pph._toMailId = _viewModel._headerData.PartyEmail;
            }
            printStatus = pph.PrintProcess(_viewModel._headerData, pdoList,
                            _viewModel._summaryData, true, printVariation);
            // The optional modal tender window and RefreshTransaction run only after a successful
            // print, so a failed print leaves the transaction on screen.
            if (printStatus)
            {
                if (LoginUserOptions.ShowTenderWindowAfterSave)
                {
                    //TenderWindow
                    ShowTenderWindowAfterSaveUC tenderWindow = new ShowTenderWindowAfterSaveUC(_viewModel._summaryData);
                    tenderWindow.cwin.ShowDialog();
                }
                RefreshTransaction();
            }
            return printStatus;
        }

        /// <summary>
        /// Prints several stored vouchers one after another with chosen designs. For each
        /// selection, it asks the database for the latest edited data by menu item, series and
        /// number. It then clears and refills the shared view model and prints with variation 2.
        /// The series and number that get printed come from the returned data, not from the
        /// selection. An empty reply skips that voucher. Any exception stops the remaining vouchers
        /// and is shown as an error message; vouchers already printed stay printed.
        /// </summary>
        public void DoMultiVoucherPrintMechanism(List<MultiVoucherPrintingData> selectedVoucherList, List<PrintOptionsData> list, System.Collections.ObjectModel.ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            try
            {
                if (selectedVoucherList != null && selectedVoucherList.Count > 0)
                {
                    foreach (var selectedVoucher in selectedVoucherList)
                    {
                        XElement dataXEle = new XElement("Voucher",
                            new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("VS", selectedVoucher.VS),
                            new XAttribute("VN", Convert.ToInt32(selectedVoucher.VN))));
                        string resultInXML = dch.GetResultFromDataBase(SPName.pUD_GetAccountingPOSEditedDetailedDataUsingVoucherSeriesNoandVoucherNoandMenuItemIdLatest.ToString(), dataXEle, TransType.ReprintAndEditAccountingPOS.ToString());
                        if (!string.IsNullOrEmpty(resultInXML))
                        {
                            _viewModel.ClearingTheTransactionValues();
                            XElement finalOutput = XElement.Parse(resultInXML);
                            TrailVersionHelper tvh = new TrailVersionHelper();
                            // The edited voucher string is split into series and number.
                            // outputStr1[1] must be numeric, or Convert.ToInt32 throws and ends
                            // the whole batch.
                            string voucherSeries = tvh.GetEditedVoucherVS(finalOutput);
                            string[] outputStr1 = vsd.GetVoucherSeriesAndVoucherNoBySpliting(voucherSeries);
                            _voucherSeries = outputStr1[0];
                            voucherNo = Convert.ToInt32(outputStr1[1]);
                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(finalOutput, true);
                            MultiVoucherPrintMechanism(2, list, printOptionsDataSource);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Prints the currently loaded voucher with the selected designs. Unlike PrintMechanism, it
        /// passes only the body list, does not trim the charges or coupons lists, sends no email
        /// and does not refresh the transaction afterwards.
        /// </summary>
        private void MultiVoucherPrintMechanism(int printVariation, List<PrintOptionsData> list, System.Collections.ObjectModel.ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper pph = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            pph.PrintProcessForSelectedDesign(list, printOptionsDataSource, _viewModel._headerData,
                                            _viewModel._bodyDataSource, _viewModel._summaryData, printVariation);
        }

        /// <summary>
        /// Shows the reprint dialog modally and reprints only when OK was clicked; it returns true
        /// in both cases.
        /// </summary>
        private bool TransactionReprint()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);

            //To Set Focus
            reprintWindow.txtVoucherSeries.Focus();

            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked)
            {
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            }
            return true;
        }

        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // A positive number together with a non-empty series stores both in the shared fields
            // and reprints that voucher directly. Any other input, for example number 0, falls
            // through to ReprintTransaction instead.
            if (reprintVoucherNo > 0 && !String.IsNullOrEmpty(reprintVoucherSeries))
            {
                string tempVoucherSeries = reprintVoucherSeries;
                int tempVoucherNo = reprintVoucherNo;
                _voucherSeries = tempVoucherSeries;
                voucherNo = tempVoucherNo;
                DoReprintMechanism(tempVoucherSeries, tempVoucherNo);
            }
            else
            {
                ReprintTransaction();
            }
        }
        #endregion
    }
}
