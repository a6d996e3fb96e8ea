/*
 * Searches the tax class tree by name and walks up the parents of a found item to expand them.
 * Typing in every purchase and sales tax account combo box goes to one shared helper that filters
 * accounts. A context menu inserts and deletes rows in the GST rate grid, and a row-number click
 * and the mouse wheel adjust that grid's selection and scrolling. The fields searchText and
 * searchCount carry search state between calls, so pressing search again with the same text steps
 * to the next match.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.MastersModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory.MstTreeViewItems;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Masters
{
	public partial class TaxRates : UserControl, IMaster
	{
		/// <summary>
		/// A repeated search with unchanged text moves to the next match and wraps at the end; for
		/// example, with three matches for "gst", four searches in a row select index 0, 1, 2 and
		/// then 0 again (the first may start at 1 if searchText already held "gst"). New text
		/// restarts at the first match.
		/// </summary>
		public void SearchTheMaster()
		{
			if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
			{
				// The search text is trimmed and lowercased, but names are only lowercased, so the
				// match is a case-insensitive substring test.
				var filteredResult = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Name.ToLower().Contains(txtSearch.Text.ToLower().Trim())).ToList();

				if (filteredResult.Count > 0)
				{
					// searchText is stored trimmed below, so it is compared here with the trimmed
					// box text, ignoring case.
					if (searchText.ToLower() == txtSearch.Text.ToLower().Trim())
						searchCount++;
					else searchCount = 0;

					// Wrapping here also covers a match list that has shrunk since the last
					// search.
					if (searchCount >= filteredResult.Count) searchCount = 0;

					SelectTheSearchItem(filteredResult[searchCount]);

					searchText = txtSearch.Text.Trim();
				}
				else
				{
					msh.MessageBox(MessageType.Error, "No matching names were found.");

					// Unselecting the current item keeps a failed search from leaving an earlier
					// match highlighted.
					if (masterTreeView.SelectedItem != null)
					{
						TaxClassMstTreeViewItem selectedItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
						selectedItem.IsSelected = false;
					}
				}
			}
			else
			{
				msh.MessageBox(MessageType.Error, "Enter the Text.");

				if (masterTreeView.SelectedItem != null)
				{
					TaxClassMstTreeViewItem selectedItem = (TaxClassMstTreeViewItem)masterTreeView.SelectedItem;
					selectedItem.IsSelected = false;
				}
			}
		}
		/// <summary>
		/// Ancestors are expanded after selecting so the item sits in an open branch; focus goes to
		/// the item and then back to the search box, leaving the keyboard ready for the next
		/// search.
		/// </summary>
		private void SelectTheSearchItem(TaxClassMstTreeViewItem searchItem)
		{
			searchItem.IsSelected = true;
			SelectedItemParent(searchItem);
			searchItem.Focus();
			txtSearch.Focus();
		}
		/// <summary>
		/// Finds the item's parent by ParentId, expands it if it has children, and recurses only
		/// when that parent has its own parent in the list. For C under B under A, B is expanded,
		/// then the call on B expands A and stops because A has no parent in the list.
		/// </summary>
		private void SelectedItemParent(TaxClassMstTreeViewItem item)
		{
			var parentList = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(item.TaxClassMstData.BaseData.ParentId)).ToList();
			if (parentList.Count > 0)
			{
				var childList = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.Id.Equals(parentList[0].TaxClassMstData.BaseData.ParentId)).ToList();
				if (parentList[0].HasItems)
				{
					parentList[0].IsExpanded = true;
				}
				if (childList.Count>0)
				{
					SelectedItemParent(parentList[0]);
				}
			}
		}
		/// <summary>
		/// Every purchase and sales account combo handler below makes the same call: it passes the
		/// sender as a ComboBox, the account list, an empty string and the tax accounts group to
		/// the shared helper.
		/// </summary>
		private void comboCustomsDutyAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// A new MstTypeGroup is built on each keystroke only to read its TaxAccountsGroup
			// value.
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboBEDAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboServiceTaxAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboEdCessAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboSHEdCessAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboVATAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboCSTAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboAddlDutyAccountForPurchase_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		/// <summary>
		/// The sales handlers match the purchase handlers, with the same account list and group.
		/// </summary>
		private void comboCustomsDutyAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboBEDAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboServiceTaxAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboEdCessAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboSHEdCessAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboVATAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboCSTAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		private void comboAddlDutyAccountForSales_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			MstTypeGroup mstTypeGroup = new MstTypeGroup();
			ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.AccountList, string.Empty, mstTypeGroup.TaxAccountsGroup);
		}

		/// <summary>
		/// The grid switches to full-row selection and selects the current cell's row, so
		/// SelectedIndex gives the insert position.
		/// </summary>
		private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var curItem = dgGstRates.CurrentCell;
			dgGstRates.SelectionUnit = DataGridSelectionUnit.FullRow;
			dgGstRates.SelectedItem = dgGstRates.CurrentCell.Item as TaxClassGstData;
			if (_viewModel._gstDataSource.Count > 0)
			{
				int a = dgGstRates.SelectedIndex;
				// An index of -1 means no row is selected, and then nothing is inserted.
				if (a >= 0)
				{
					// The blank row goes in above the selected row, and the row headers are then
					// renumbered with the new count.
					_viewModel._gstDataSource.Insert(a, new TaxClassGstData());
					DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgGstRates, _viewModel._gstDataSource.Count);
				}
			}
		}

		/// <summary>
		/// Asks for confirmation and removes the current row. Afterwards it keeps a blank entry at
		/// the end of the grid, then restores cell-or-row-header selection and focus whether or not
		/// a row was deleted.
		/// </summary>
		private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var curItem = dgGstRates.CurrentCell;
			dgGstRates.SelectionUnit = DataGridSelectionUnit.FullRow;
			if (_viewModel._gstDataSource.Count > 0)
			{
				TaxClassGstData dgc = dgGstRates.CurrentCell.Item as TaxClassGstData;
				if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
				{
					TaxClassGstData iut = _viewModel._gstDataSource[_viewModel._gstDataSource.Count - 1];
					// If the removed row was the last one, a new blank row takes its place so the
					// grid still ends with an entry. Otherwise the row is removed and the headers
					// are renumbered.
					if (dgc == iut)
					{
						_viewModel._gstDataSource.Remove(dgc);
						_viewModel._gstDataSource.Add(new TaxClassGstData());
					}
					else
					{
						_viewModel._gstDataSource.Remove(dgc);
						DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgGstRates, _viewModel._gstDataSource.Count);
					}
					CanAddRow();

					// This indexes the last element, which works because a deletion of the last
					// row added a replacement.
					var iut1 = _viewModel._gstDataSource[_viewModel._gstDataSource.Count - 1];

					// A last row with a positive FromValue1 and GSTRate and no "*" error label
					// counts as complete, so a new empty row is added after it.
					if (iut1.FromValue1 > 0 && iut1.GSTRate > 0 && iut1.ErrorLabel != "*")
					{
						_viewModel._gstDataSource.Add(new TaxClassGstData());
					}
					msh.MessageBox(MessageType.Error, "Row deleted successfully.");
				}
			}
			dgGstRates.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
			dgGstRates.Focus();
		}

		/// <summary>
		/// A click on the row-number area selects the whole row of the current cell.
		/// </summary>
		private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			dgGstRates.SelectionUnit = DataGridSelectionUnit.FullRow;
			dgGstRates.SelectedItem = dgGstRates.CurrentCell.Item as TaxClassGstData;
		}

		private void dgGstRates_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// The wheel is passed to the outer scroll viewer. Delta is positive when the wheel
			// turns away from the user, so a notch of 120 lowers the offset by 120 and scrolls
			// toward the top.
			svdgRates.ScrollToVerticalOffset(svdgRates.VerticalOffset - e.Delta);
			dgGstRates.Focus();
		}
	}
}
