using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.RenreZaldefen.Tool;

namespace ZendaVan.BriroRen.Tool.FTool
{
    /// <summary>
    /// The header of the inbound column screens: the inbound column being written (its tool id
    /// and name) or assigned to a transaction's tab, with the function that fills it.
    /// </summary>
    public class LandevelInboundColumnData : INotifyPropertyChanged
    {
        /// <summary>
        /// Field, not property: no change notice, and not a WPF binding target.
        /// </summary>
        public int EntityId = 0;

        private int columnId;
        public int ColumnId { get { return columnId; } set { columnId = value; OnPropertyChanged("ColumnId"); } }

        private string columnName = string.Empty;
        public string ColumnName { get { return columnName; } set { columnName = value; OnPropertyChanged("ColumnName"); } }

        private FToolMstData column = new FToolMstData();
        public FToolMstData Column { get { return column; } set { column = value; OnPropertyChanged("Column"); } }

        private MstType inboundColumn = new MstType();
        public MstType InboundColumn { get { return inboundColumn; } set { inboundColumn = value; OnPropertyChanged("InboundColumn"); } }

        private FunctionData function = new FunctionData();
        public FunctionData Function { get { return function; } set { function = value; OnPropertyChanged("Function"); } }

        private MstType module = new MstType();
        public MstType Module { get { return module; } set { module = value; OnPropertyChanged("Module"); } }

        private MstType subModule = new MstType();
        public MstType SubModule { get { return subModule; } set { subModule = value; OnPropertyChanged("SubModule"); } }

        private LandevelMenuItemData transaction = new LandevelMenuItemData();
        public LandevelMenuItemData Transaction { get { return transaction; } set { transaction = value; OnPropertyChanged("Transaction"); } }

        private string tabName = string.Empty;
        public string TabName { get { return tabName; } set { tabName = value; OnPropertyChanged("TabName"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
