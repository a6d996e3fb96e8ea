using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using PrivoLia;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The schemes of the branch on the date that apply to a product (by the product, its brand or
    /// its category, or their parents), as the point-of-sale line's scheme list reads them; shown
    /// for information before the product is added. The scheme list carries no kind, so the kinds
    /// the caller names (QtyBased, ValueBased) are not told apart.
    /// </summary>
    public partial class AvailableSchemesonProductUC : UserControl
    {
        public CustomWindow cwin;
        public List<CommonMstData> _availableSchemesDataSource = new List<CommonMstData>();

        public AvailableSchemesonProductUC(long branchId, DateTime date, CommonMstData product, List<string> schemeTypes)
        {
            InitializeComponent();
            XElement input = new XElement("Scheme", new XElement("SchemeData", new XAttribute("Date", date.ToString("yyyy-MM-dd")), new XAttribute("BranchId", branchId)));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.WsItemFilterWithProcessVersion01.ToString(), input, TransType.Scheme.ToString());
            if (!string.IsNullOrEmpty(result) && product != null && product.Id > 0)
            {
                ItemAttributesData attributes = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(product.Id);
                foreach (XElement scheme in XElement.Parse(result).Elements())
                {
                    List<string> ids = new List<string>();
                    string criteria = scheme.Attribute("ApplicableCriteria") != null ? scheme.Attribute("ApplicableCriteria").Value : string.Empty;
                    if (criteria == "Product")
                        ids.AddRange(new[] { product.Id.ToString(), product.ParentId.ToString() });
                    else if (criteria == "Product Brand")
                        ids.AddRange(new[] { attributes.Brand.Id.ToString(), attributes.Brand.ParentId.ToString() });
                    else if (criteria == "Product Category")
                        ids.AddRange(new[] { attributes.Category.Id.ToString(), attributes.Category.ParentId.ToString() });
                    if (scheme.Elements().Elements().Any(x => x.Attribute("ItemId") != null && ids.Contains(x.Attribute("ItemId").Value)) && scheme.Attribute("MstId") != null)
                    {
                        _availableSchemesDataSource.Add(new CommonMstData
                        {
                            Id = Convert.ToInt64(scheme.Attribute("MstId").Value),
                            Name = scheme.Attribute("Name") != null ? scheme.Attribute("Name").Value : string.Empty,
                            Code = scheme.Attribute("Code") != null ? scheme.Attribute("Code").Value : string.Empty,
                            Description = scheme.Attribute("Description") != null ? scheme.Attribute("Description").Value : string.Empty
                        });
                    }
                }
            }
            dgBody.ItemsSource = _availableSchemesDataSource;
            cwin = new CustomWindow(this, "OK", string.Empty, "Available Schemes");
            cwin.Width = 600;
            cwin.Height = 300;
        }
    }
}
