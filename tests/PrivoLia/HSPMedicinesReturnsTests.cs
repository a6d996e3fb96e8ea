using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using Xunit;

namespace Tests.PrivoLia
{
    public class HSPMedicinesReturnsTests
    {
        [Fact]
        public void ReturnedLinesSetOffTheirPendingSalesByBaseQuantity()
        {
            // Nothing in the tree opens the returns screen; the set-off needs only the lines.
            var vm = (HSPMedicinesReturnsViewModel)FormatterServices.GetUninitializedObject(typeof(HSPMedicinesReturnsViewModel));
            vm._menuItemId = (int)global::TalleTor.LandevelEnums.MenuItemId.HSPMedicinesReturns;
            vm._transId = 7;
            vm._billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            vm._bodyDataSource = new ObservableCollection<HSPMedicinesReturnsNewBodyData>
            {
                new HSPMedicinesReturnsNewBodyData(vm) { PendingId = 11, PendingTypeId = 1, QtyInBase = 3m },
                new HSPMedicinesReturnsNewBodyData(vm) { PendingId = 12, PendingTypeId = (int)global::TalleTor.LandevelEnums.PendingType.MaterialOutXObo, QtyInBase = 2m },
                new HSPMedicinesReturnsNewBodyData(vm) { PendingId = 13, PendingTypeId = 1, QtyInBase = 0m },
                new HSPMedicinesReturnsNewBodyData(vm) { PendingId = 14, PendingTypeId = 1, QtyInBase = 5m },
            };

            var rows = vm.GetPendingSetoffDataXElement().Elements("PendingSetoffData").ToList();

            // Material-out pendings and lines without quantity set nothing off; the rest are
            // numbered from 1.
            Assert.Equal(new[] { "11", "14" }, rows.Select(x => x.Attribute("PendingId").Value));
            Assert.Equal(new[] { "1", "2" }, rows.Select(x => x.Attribute("RNo").Value));
            Assert.Equal(new[] { 3m, 5m }, rows.Select(x => (decimal)x.Attribute("PendingSetoffValue")));
            Assert.All(rows, x => Assert.Equal(vm._menuItemId.ToString(), x.Attribute("MenuItemId").Value));
        }
    }
}
