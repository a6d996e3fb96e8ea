using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using LandevelControlsLib;
using FensaLia;
using TalleTor;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using RalbeFen.AccountingPOS;
using RalbeFen.AccountingPOS_M;
using RalbeFen.MasterSetup;
using Microsoft.Office.Interop.Excel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.Transactions
{
  /// <summary>
  /// Interaction logic for PurchaseRequisitionsUC.xaml
  /// </summary>
  public partial class PurchaseRequisitionsUC : UserControl, ITransaction
  {
  }
}
