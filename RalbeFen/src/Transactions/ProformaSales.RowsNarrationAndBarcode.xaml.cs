/*
 * Code-behind for the proforma sales entry screen that edits the body rows held in
 * _viewModel._bodyDataSource. Row-cleanup handlers drop incomplete rows, using reflection to test
 * the columns the user marked as required, then renumber the grid and recalculate the footer.
 * Narration editing opens a notepad-style editor from the context menu or from Ctrl followed by I,
 * sharing the IsShortCtrlKeyDown flag between the KeyDown and KeyUp handlers. Rows are added
 * either from a barcode/serial number or from the header product, and header checkboxes and the
 * discount button push header values into every row.
 */
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using MasterType = TalleTor.LandevelEnums.MasterType;
namespace RalbeFen.Transactions
{
	/// <summary>
	/// Interaction logic for ProformaSalesUC.xaml
	/// </summary>
	public partial class ProformaSales : UserControl, ITransaction
	{
		#region Method Name: miDeleteInvalidRows_Click
		/// <summary>
		/// Runs two passes: fixed rules first, then the user-required columns, so the second pass
		/// only sees rows that survived the first; the grid and footer are refreshed once at the
		/// end.
		/// </summary>
		private void miDeleteInvalidRows_Click(object sender, RoutedEventArgs e)
		{
			//For Body Data
			var list1 = _viewModel._bodyDataSource.Where(x => (x.Product == null || x.Product.Id < 1 || x.Qty == 0) && x != _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]).ToList();

			if (list1 != null && list1.Count > 0)
			{
				foreach (var item in list1)
				{
					_viewModel._bodyDataSource.Remove(item);
				}
			}

			//For Body Data
			var list3 = DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);

			if (list3 != null)
			{
				foreach (var item in list3)
				{
					// An item is listed once per failing column, so a later Remove of the same row
					// finds nothing and has no effect.
					SalesInvoicesBodyData td = item as SalesInvoicesBodyData;
					if (td != null) _viewModel._bodyDataSource.Remove(td);
				}
			}

			// Row headers are renumbered with the new count so they match the remaining rows.
			DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

			//Update Footer
			_viewModel.UpdateFooterData();
		}
		#endregion
		#region Method Name: DoUserRequiredValidation
		/// <summary>
		/// Returns the rows, other than the last counted one, whose required columns are empty;
		/// keys in columnNameAndType are property names, and their values are not read here.
		/// </summary>
		public List<object> DoUserRequiredBodyValidation(EntryDataGrid dgBody, IEnumerable<object> bodyDataSource, int bodyDataSourceCount, Dictionary<string, string> columnNameAndType)
		{
			int counter = 0;
			List<object> list = new List<object>();
			foreach (var item in bodyDataSource)
			{
				counter++;

				// With bodyDataSourceCount equal to the row count, the last item is skipped; for 3
				// rows, counter values 1 and 2 are checked and 3 is not.
				if (counter < bodyDataSourceCount)
				{
					PropertyInfo[] propertyInfos;

					if (columnNameAndType.Count > 0)
					{
						propertyInfos = item.GetType().GetProperties();

						foreach (PropertyInfo info in propertyInfos)
						{
							// Matches the property name against the dictionary keys; only
							// properties listed as required are tested.
							var kvList = columnNameAndType.Where(x => x.Key.Equals(info.Name.ToString())).ToList();

							if (kvList != null && kvList.Count > 0)
							{
								// The CLR type name picks the emptiness test: Decimal and Int32
								// count as empty at zero, and every other type counts as empty
								// when its text form is null or empty.
								string str = info.PropertyType.Name.ToString();
								if (str.Equals("Decimal"))
								{
									string value = GetPropertyValue(item, kvList[0].Key);
									if (Convert.ToDecimal(value) == 0m)
									{
										list.Add(item);
									}
								}
								else if (str.Equals("Int32"))
								{
									string value = GetPropertyValue(item, kvList[0].Key);
									if (Convert.ToInt32(value) == 0)
									{
										list.Add(item);
									}
								}
								else
								{
									string value = GetPropertyValue(item, kvList[0].Key);
									if (String.IsNullOrEmpty(value))
									{
										list.Add(item);
									}
								}
							}
						}
					}
				}
			}
			return list;
		}
		#endregion
		#region Method Name: Get PropertyValue with ProperyName
		/// <summary>
		/// Turns a property into text by name; for master-data types it returns the display name
		/// instead of the object's ToString, so emptiness checks look at the selected master's
		/// name.
		/// </summary>
		private string GetPropertyValue(object obj, string pname)
		{
			PropertyInfo[] propertyInfos;
			propertyInfos = obj.GetType().GetProperties();
			foreach (PropertyInfo info in propertyInfos)
			{
				if (info.Name == pname)
				{
					Type type = info.PropertyType;

					if (type.Name == "CommonMstData")
					{
						PropertyInfo pi = obj.GetType().GetProperty(pname);
						CommonMstData value = (CommonMstData)pi.GetValue(obj, null);
						return value.Name;
					}
					if (type.Name == "PartyMstData")
					{
						PropertyInfo pi = obj.GetType().GetProperty(pname);
						PartyMstData value = (PartyMstData)pi.GetValue(obj, null);
						return value.BaseData.Name;
					}
					if (type.Name == "ItemMstData")
					{
						PropertyInfo pi = obj.GetType().GetProperty(pname);
						ItemMstData value = (ItemMstData)pi.GetValue(obj, null);
						return value.Name;
					}
					if (type.Name == "ArticleMstData")
					{
						PropertyInfo pi = obj.GetType().GetProperty(pname);
					}
					// Non-master properties fall through to ToString, and ArticleMstData also
					// reaches this line.
					return info.GetValue(obj, null).ToString();
				}
			}
			// An unknown property name yields an empty string, which the caller's string branch
			// treats as empty.
			return string.Empty;
		}
		#endregion
		#region Method Name: dgComboUnit_Loaded
		void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
		{
			ch.UnitLoadingProcessForCommonMstData(sender);
		}
		#endregion
		#region txtNarration_KeyDown
		/// <summary>
		/// Only records that Ctrl went down; the KeyUp handler decides whether a shortcut fired.
		/// </summary>
		private void txtNarration_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
				{
					IsShortCtrlKeyDown = true;
				}
			}
			catch (Exception ex) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message); }
		}
		#endregion

	#region Narration ContextMenu Open

		#region Method Name: miNotepad_Click
		private void miNotepad_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Works on the row under the grid's current cell; any type other than
				// SalesInvoicesBodyData gives null, which NotepadCallingProcess ignores.
				SalesInvoicesBodyData data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
				NotepadCallingProcess(data);
			}
			catch (Exception ex) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message); }
		}
		#endregion
		#region NotepadCallingProcess
		private void NotepadCallingProcess(SalesInvoicesBodyData data)
		{
			try
			{
				if (data != null)
				{
					NarrationShortCutKeyForBodyUC uc = new NarrationShortCutKeyForBodyUC(data.Narration1, "Narration");
					if (uc.win.OKClicked)
					{
						data.Narration1 = uc._narrationData.Narration1;
					}
				}
			}
			catch (Exception ex)
			{
				msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
			}
		}
		#endregion

		#region txtNarration_KeyUp
		private void txtNarration_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (IsShortCtrlKeyDown)
				{
					if (e.Key == Key.I)
					{
						SalesOrderKeyUp(sender as TextBox);
					}
				}
				IsShortCtrlKeyDown = false;
			}
			catch (Exception ex) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message); }
		}
		#region SalesOrderKeyUp
		/// <summary>
		/// Finds the row through the text box's DataContext, so it edits the row owning that cell
		/// and not the grid's current cell.
		/// </summary>
		public void SalesOrderKeyUp(object sender)
		{
			try
			{
				TextBox tb = sender as TextBox;
				if (tb != null)
				{
					SalesInvoicesBodyData data = tb.DataContext as SalesInvoicesBodyData;
					NotepadCallingProcess(data);
				}
			}
			catch (Exception ex) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message); }
		}
		#endregion
		#endregion
		#region Narration Loaded Virtualize
		/// <summary>
		/// Moves focus into the narration text box as soon as the template creates it.
		/// </summary>
		private void txtNarration1_Loaded(object sender, RoutedEventArgs e)
		{
			TextBox text = sender as TextBox;
			if (text != null)
			{
				text.Focus();
			}
		}
		#endregion
		#region brd1_Loaded
		/// <summary>
		/// The border's Uid is handed to ProductImage as its key, and the 30×30 image replaces
		/// whatever child the border held.
		/// </summary>
		private void brd1_Loaded(object sender, RoutedEventArgs e)
		{
			Border brd = sender as Border;
			if (brd != null)
			{
				ProductImage img = new ProductImage(brd.Uid);
				img.Height = 30;
				img.Width = 30;
				brd.Child = img;
			}
		}
		#endregion
		#endregion

		#region Row Handling KeyBoard and ContextMenu Click Events

		#region miInsertRow_Click
		private void miInsertRow_Click(object sender, RoutedEventArgs e)
		{
			// Runs only when there are more than one rows, so a grid holding just the entry row
			// gets no inserts.
			if (_viewModel._bodyDataSource.Count > 1)
			{
				SalesInvoicesBodyData data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
				if (_viewModel._bodyDataSource.Contains(data) && msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Are you sure, Want To Insert the Row?", "Yes", "No"))
				{
					// The new blank row goes at the current row's index, pushing the current row
					// down by one.
					_viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(data), new SalesInvoicesBodyData(_viewModel));
					DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
					msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Row Inserted successfully.");
				}
			}
		}
		#endregion
		#endregion
		#region comboProduct_Loaded
		/// <summary>
		/// Runs only after the screen's constructor has finished and while the product account
		/// window is closed.
		/// </summary>
		private void comboProduct_Loaded(object sender, RoutedEventArgs e)
		{
			ComboBox cb = sender as ComboBox;

			if (cb != null)
			{
				// Editing in BodyDataGrid comboBox Product
				if (constructorOpen)
				{
					if (!ProductComboBox.accoountWindowOpened)
					{
						cb.Focus();

						SalesInvoicesBodyData data = cb.DataContext as SalesInvoicesBodyData;
						if (data != null)
						{
							List<CommonMstData> list = new List<CommonMstData>();
							// A row with no product yet gets the top 50 products from the database
							// as its initial list; a row that already has a product passes an
							// empty list.
							if (data.Product.Id == 0)
							{
								list = lh.GetTop50MastersFromDataBase(MstTypeId.mthProductList, MasterType.product);
							}
							ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.Product, _viewModel.ProductList, list);							
						}
					}
				}
			}
		}
		#endregion
		#region comboProductAlias_Loaded
		/// <summary>
		/// Same flow as comboProduct_Loaded, but against the product alias list and master type.
		/// </summary>
		private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
		{
			ComboBox cb = sender as ComboBox;

			if (cb != null)
			{
				// Editing in BodyDataGrid comboBox Product
				if (constructorOpen)
				{
					if (!ProductComboBox.accoountWindowOpened)
					{
						cb.Focus();

						SalesInvoicesBodyData data = cb.DataContext as SalesInvoicesBodyData;
						if (data != null)
						{
							List<CommonMstData> list = new List<CommonMstData>();
							if (data.ProductAlias.Id == 0)
							{
								list = lh.GetTop50MastersFromDataBase(MstTypeId.mthProductList, MasterType.productAlias);
							}
							ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.ProductAlias, _viewModel.ProductAliasList, list);
						}
					}
				}
			}
		}
		#endregion

		#region txtBarcode_KeyDown
		private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				BarcodeAddingProcess();
			}
		}
		#endregion
		#region btnAdd_Click
		private void btnAdd_Click(object sender, RoutedEventArgs e)
		{
			SetSerialNoDataorProductDatatoDataGridByClickingAddButton();      
		}
		#endregion
		#region comboWSProduct_KeyDown
		private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				ProductAddedToBodyByEnteringProduct();
			}
		}
		#endregion
		#region BarcodeAddingProcess
		/// <summary>
		/// The serial number is resolved to XML elements: a single match is added directly, and
		/// several matches open a popup so the user can choose one.
		/// </summary>
		private void BarcodeAddingProcess()
		{
			string barcodeData = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList);
			List<System.Xml.Linq.XElement> barcodeList = abh.GetXelementListByGivenString(barcodeData);
			if (barcodeList != null && barcodeList.Count > 0)
			{
				if (barcodeList.Count == 1)
				{
					_viewModel.AddRMADatatoDataGridProformaSales(barcodeList[0], editMode);
					txtSerialNo.Focus();
				}
				else
				{
					DuplicateBarcodePopUpUC win = new DuplicateBarcodePopUpUC(barcodeList, _fmData.MenuItemId);
					if (win.cwin.OKClicked)
					{
						_viewModel.AddRMADatatoDataGridProformaSales(win.xEle, editMode);
						txtSerialNo.Focus();
					}
				}

				// Runs whenever matches were found, even if the popup was cancelled, so duplicate
				// products are checked after each barcode attempt.
				_viewModel.DoNotAllowDuplicateProductsInSales();
			}
		}
		#endregion
		#region SetSerialNoDataorProductDatatoDataGridByClickingAddButton
		/// <summary>
		/// A serial number takes priority over a header product; with neither, the branch is asked
		/// for first, and then the serial number.
		/// </summary>
		private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
		{
			if (!String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
			{
				BarcodeAddingProcess();
			}
			else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
			{
				ProductAddedToBodyByEnteringProduct();
			}
			else
			{
				if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
				{
					if (String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
					{
						msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Please enter SerialNo.");
						txtSerialNo.Focus();
					}
				}
				else
				{
					msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Please enter Branch.");
					comboBranch.Focus();
				}
			}
		}
		#endregion
		#region ProductAddedToBodyByEnteringProduct
		/// <summary>
		/// Adds the header product and returns focus to the serial number box, ready for the next
		/// entry.
		/// </summary>
		private void ProductAddedToBodyByEnteringProduct()
		{
			if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
			{
				_viewModel.AddProductDatatoDataGrid();
				txtSerialNo.Focus();
			}
			else
			{
				msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Please enter the Product.");
				comboWSProduct.Focus();
			}
		}
		#endregion

		#region chbxFM_Checked
		private void chbxFM_Checked(object sender, RoutedEventArgs e)
		{
			BodyFMFilling();
		}
		#endregion
		#region chbxFM_Unchecked
		private void chbxFM_Unchecked(object sender, RoutedEventArgs e)
		{
			BodyFMFilling();
		}
		#endregion
		#region BodyFMFilling
		/// <summary>
		/// Copies the header FMIR choice onto each body row as RFM: 1 when FMIR is 1, otherwise 0;
		/// checking and unchecking both run it.
		/// </summary>
		private void BodyFMFilling()
		{
			if (_viewModel._bodyDataSource.Count > 0)
			{
				// Goods
				int counter = 0;
				foreach (SalesInvoicesBodyData item in _viewModel._bodyDataSource)
				{
					if (counter < _viewModel._bodyDataSource.Count)
					{
						if (_viewModel._headerData.FMIR == 1)
							item.RFM = 1;
						else
							item.RFM = 0;
					}
				}
			}
		}
		#endregion
		#region chbxRFM_Loaded
		private void chbxRFM_Loaded(object sender, RoutedEventArgs e)
		{
			(sender as CheckBox).Focus();
		}
		#endregion
		#region btnDiscUpdate_Click
		private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
		{
			if (IsValidDiscRate())
			{
				// ToList forces the lazy Select to run, which writes the header DiscRate into each
				// row that has a product Id above 0.
				List<SalesInvoicesBodyData> list = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x => { x.DiscRate = _viewModel._headerData.DiscRate; return x; }).ToList();
			}
		}
		#endregion		
		#region IsValidDiscRate
		/// <summary>
		/// A zero rate returns false and changes nothing. Admins are checked by PercentageHelper,
		/// and other users are capped by their session maximum. With a maximum of 10, a rate of 8
		/// passes, while 12 resets the header rate to 0 and returns false.
		/// </summary>
		private bool IsValidDiscRate()
		{
			if (_viewModel._headerData.DiscRate != 0m)
			{
				if (UserValidationHelper.ValidationForAdminUser())
				{
					if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate)) return true;
				}
				else
				{
					if (_viewModel._headerData.DiscRate <= LoginUserSession._userMaxDiscRate) return true;
				}
				_viewModel._headerData.DiscRate = 0m;
			}
			return false;
		}
		#endregion
	}
}
