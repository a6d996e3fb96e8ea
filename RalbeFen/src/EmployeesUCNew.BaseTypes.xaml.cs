using DevExpress.Xpf.Grid;
using GarlaRex;
using System.Windows;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Net.Http;
using System.Security.Authentication;
using System.Windows.Controls;
using PrivoLia;
using PrivoLia.PayRollModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using DevExpress.Xpf.Grid.TreeList;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;
using System.Net.NetworkInformation;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using TalleTor.FusilEnums;

namespace RalbeFen
{
    /// <summary>
    /// EmployeesUCNew.xaml 的交互逻辑
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster
    {
    }
}
