using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Rules;

namespace RalbeFen.Transactions
{
	/// <summary>
	/// Interaction logic for ProformaSales.xaml
	/// </summary>
	public partial class ProformaSales : UserControl, ITransaction, IStyleConnector
	{
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IStyleConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 179:
					((ReportDataGridRowHeaderLabel)(target)).MouseLeftButtonUp += new MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
					break;
				case 180:
					((CustomMenuItem)(target)).Click += new RoutedEventHandler(this.miDelete_Click);
					break;
				case 181:
					((CustomMenuItem)(target)).Click += new RoutedEventHandler(this.miInsertRow_Click);
					break;
				case 182:
					((CustomMenuItem)(target)).Click += new RoutedEventHandler(this.miDeleteInvalidRows_Click);
					break;
				case 184:
					((CustomProductComboBox)(target)).Loaded += new RoutedEventHandler(this.comboProductAlias_Loaded);
					break;
				case 186:
					((CustomProductComboBox)(target)).Loaded += new RoutedEventHandler(this.comboProduct_Loaded);
					break;
				case 188:
					((Border)(target)).Loaded += new RoutedEventHandler(this.brd1_Loaded);
					break;
				case 190:
					((Border)(target)).Loaded += new RoutedEventHandler(this.brd1_Loaded);
					break;
				case 192:
					((Border)(target)).Loaded += new RoutedEventHandler(this.brd1_Loaded);
					break;
				case 194:
					((Border)(target)).Loaded += new RoutedEventHandler(this.brd1_Loaded);
					break;
				case 219:
					((ComboBox)(target)).Loaded += new RoutedEventHandler(this.dgComboUnit_Loaded);
					break;
				case 228:
					((CheckBox)(target)).Loaded += new RoutedEventHandler(this.chbxRFM_Loaded);
					break;
				case 257:
					((TextBox)(target)).KeyUp += new KeyEventHandler(this.txtNarration_KeyUp);
					((TextBox)(target)).KeyDown += new KeyEventHandler(this.txtNarration_KeyDown);
					((TextBox)(target)).Loaded += new RoutedEventHandler(this.txtNarration1_Loaded);
					break;
				case 258:
					((CustomMenuItem)(target)).Click += new RoutedEventHandler(this.miNotepad_Click);
					break;
			}
		}

		private ChargesDeductionData ApplyHeaderToChargesDeduction(ChargesDeductionData x)
		{
			x.ExchangeRate = _viewModel._headerData.ExchangeRate;
			x.Date = _viewModel._headerData.Date;
			x.TaxClass = _viewModel._headerData.TaxClass;
			x.TransactionType = "2";
			return x;
		}
	}
}
