using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using PrivoLia;
using PrivoLia.SchemesAndOffers;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// The applicable branches of a scheme: the user's branches, those the scheme already names
    /// ticked; the caller keeps the ticked rows on OK.
    /// </summary>
    public partial class SchAndIncenBranchesWin : UserControl
    {
        public ObservableCollection<SchemesAndOffersData> _schemesandoffersbranchDataSource;

        public SchAndIncenBranchesWin(List<SchemesAndOffersData> selectedBranches)
        {
            InitializeComponent();
            List<CommonMstData> branches = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.branch, MasterType.master);
            _schemesandoffersbranchDataSource = new ObservableCollection<SchemesAndOffersData>(branches.Select(b =>
                new SchemesAndOffersData { BranchId = b.Id, Branch = b.Name, Select = selectedBranches.Any(x => x.BranchId == b.Id) }));
            dgBranches.ItemsSource = _schemesandoffersbranchDataSource;
        }
    }
}
