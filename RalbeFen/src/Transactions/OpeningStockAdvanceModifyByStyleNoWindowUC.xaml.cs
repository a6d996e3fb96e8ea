using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The modify-by-style-no window of the opening stock and purchase screens: the attributes,
    /// numbers and rates of the selected line (_data) are edited once, and the caller gives them
    /// to every line of the same style (_bodyDataSource, shown for reference) after OK.
    /// </summary>
    public partial class OpeningStockAdvanceModifyByStyleNoWindowUC : UserControl
    {
        public ModifyByStyleNoWindowData _data;
        public ObservableCollection<ModifyByStyleNoWindowData> _bodyDataSource;
        public CustomWindow cwin;
        ListHelper lh = new ListHelper();

        public OpeningStockAdvanceModifyByStyleNoWindowUC(ModifyByStyleNoWindowData data, List<ModifyByStyleNoWindowData> bodyData)
        {
            InitializeComponent();
            _data = data;
            _bodyDataSource = new ObservableCollection<ModifyByStyleNoWindowData>(bodyData);
            Fill(comboBrand, MstTypeId._1121_MST_AREA, nameof(ModifyByStyleNoWindowData.Brand));
            Fill(comboCategory, MstTypeId._1123_MST_BEAT, nameof(ModifyByStyleNoWindowData.Category));
            Fill(comboSubCategory, MstTypeId._1124_MST_ROUT, nameof(ModifyByStyleNoWindowData.SubCategory));
            Fill(comboType, MstTypeId._1125_type, nameof(ModifyByStyleNoWindowData.Type));
            Fill(comboSubType, MstTypeId._1126_sub, nameof(ModifyByStyleNoWindowData.SubType));
            Fill(comboStyle, MstTypeId._1127_style, nameof(ModifyByStyleNoWindowData.Style));
            Fill(comboVariant, MstTypeId._1130_variant, nameof(ModifyByStyleNoWindowData.Variant));
            Fill(comboColor, MstTypeId._1133_color, nameof(ModifyByStyleNoWindowData.Color));
            Fill(comboSize, MstTypeId._1136_size, nameof(ModifyByStyleNoWindowData.Size));
            wpHeader.DataContext = _data;
            dgBody.ItemsSource = _bodyDataSource;
            cwin = new CustomWindow(this, "OK", "Cancel", "Modify By Style No");
            cwin.Width = 1000;
            cwin.Height = 600;
        }

        /// <summary>
        /// The combo lists the masters of its type; the line's own master is replaced by the
        /// list's entry of the same id, so the combo shows it.
        /// </summary>
        private void Fill(ComboBox combo, MstTypeId type, string property)
        {
            List<CommonMstData> list = lh.GetCommonMstDataList(type);
            PropertyInfo prop = typeof(ModifyByStyleNoWindowData).GetProperty(property);
            CommonMstData current = prop.GetValue(_data, null) as CommonMstData;
            CommonMstData match = current == null ? null : list.FirstOrDefault(x => x.Id.Equals(current.Id));
            if (match != null)
                prop.SetValue(_data, match, null);
            combo.ItemsSource = list;
        }
    }
}
