using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
	public partial class StockTransferToBranchUC : System.Windows.Controls.UserControl, TalleTor.Rules.ITransaction, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		[System.Diagnostics.DebuggerNonUserCode()]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 148:
					((GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel)target).MouseLeftButtonUp += DataGridRNo_MouseLeftButtonUp;
					break;
				case 149:
					((GarlaRex.ControlFactory.CustomMenuItem)target).Click += miDelete_Click;
					break;
				case 150:
					((GarlaRex.ControlFactory.CustomMenuItem)target).Click += miInsertRow_Click;
					break;
				case 152:
					{
						GarlaRex.ControlFactory.ProductComboBox comboProduct = (GarlaRex.ControlFactory.ProductComboBox)target;
						comboProduct.Loaded += comboProduct_Loaded;
						comboProduct.PreviewTextInput += comboProduct_PreviewTextInput;
						comboProduct.KeyDown += comboProduct_KeyDown;
						comboProduct.SelectionChanged += comboProduct_SelectionChanged;
						comboProduct.PreviewKeyDown += comboProduct_PreviewKeyDown;
						comboProduct.PreviewKeyUp += comboProduct_PreviewKeyUp;
					}
					break;
				case 184:
					{
						GarlaRex.ControlFactory.ProductComboBox comboCostCentre = (GarlaRex.ControlFactory.ProductComboBox)target;
						comboCostCentre.Loaded += comboCostCentre_Loaded;
						comboCostCentre.PreviewTextInput += comboCostCentre_PreviewTextInput;
						comboCostCentre.KeyDown += comboCostCentre_KeyDown;
					}
					break;
				case 186:
					((System.Windows.Controls.ComboBox)target).Loaded += dgComboUnit_Loaded;
					break;
				case 194:
					{
						GarlaRex.ControlFactory.CustomButton btnBSD = (GarlaRex.ControlFactory.CustomButton)target;
						btnBSD.Click += btnBSD_Click;
						btnBSD.Loaded += btnBSD_Loaded;
					}
					break;
			}
		}
	}
}
