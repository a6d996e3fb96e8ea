using GarlaRex.ControlFactory;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows.Controls;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Shows the taxpayer that a GSTIN search returned and lets the user take it over (OK) into
    /// the account being edited. The response is the GST taxpayer search JSON (lgnm, tradeNam,
    /// gstin, ctb, dty and the principal address pradr.addr), either plain or inside a "data"
    /// element.
    /// </summary>
    public partial class SearchGSTUC : UserControl
    {
        public CustomWindow cwin;
        public SearchGSTData _headerData = new SearchGSTData();

        public SearchGSTUC(string result)
        {
            InitializeComponent();
            JObject jo = JObject.Parse(result);
            if (jo["data"] is JObject)
                jo = (JObject)jo["data"];
            JToken addr = jo.SelectToken("pradr.addr");
            _headerData.LegalNameofBusiness = (string)jo["lgnm"] ?? string.Empty;
            _headerData.TradeName = (string)jo["tradeNam"] ?? string.Empty;
            _headerData.GSTIN = (string)jo["gstin"] ?? string.Empty;
            _headerData.ConstofBusiness = (string)jo["ctb"] ?? string.Empty;
            _headerData.GSTRegType.Name = (string)jo["dty"] ?? string.Empty;
            if (addr != null)
            {
                _headerData.Address1 = string.Join(", ", new[] { (string)addr["flno"], (string)addr["bno"], (string)addr["bnm"] }.Where(x => !string.IsNullOrEmpty(x)));
                _headerData.Address2 = string.Join(", ", new[] { (string)addr["st"], (string)addr["locality"] }.Where(x => !string.IsNullOrEmpty(x)));
                _headerData.Location = (string)addr["loc"] ?? string.Empty;
                _headerData.District = (string)addr["dst"] ?? string.Empty;
                _headerData.Pincode = (string)addr["pncd"] ?? string.Empty;
                _headerData.State.Name = (string)addr["stcd"] ?? string.Empty;
            }
            DataContext = _headerData;
            cwin = new CustomWindow(this, "Ok", "Cancel", "GSTIN Details");
            cwin.ShowDialog();
        }
    }
}
