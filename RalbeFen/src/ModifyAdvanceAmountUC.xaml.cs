/*
 * Shows a modal dialog for editing either a room's advance payment or its per-day room rent,
 * chosen by which constructor runs. Each constructor makes a fresh data object, binds it to the
 * wpCollection panel, copies values in from the given HotelRoomAdvanceAmountData, collapses the
 * rows of the other mode, focuses the new cash box and opens the window. Since ShowDialog runs
 * inside the constructor, construction finishes only after the window closes.
 */
using PrivoLia.HotelManagementModel;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ModifyAdvanceAmountUC.xaml
    /// </summary>
    public partial class ModifyAdvanceAmountUC : UserControl
    {

        public CustomWindow cwin;
       
        /// <summary>
        /// Holds the values the dialog's panel is bound to; it is public, so callers can read it
        /// once the constructor has returned.
        /// </summary>
        public ModifyAdvanceAmountData _headerData;

        public ModifyAdvanceAmountUC(HotelRoomAdvanceAmountData data)
        {
            InitializeComponent();
            _headerData = new ModifyAdvanceAmountData();
            cwin = new CustomWindow(this, "Ok", "Cancel", "Advance Amount");
            this.cwin.Width = 400;
            this.cwin.Height = 300;
            
            this.wpCollection.DataContext = this._headerData;
            FillingtheAdvanceAmountData(data);
            HideTheColumns(false);
            this.txtNewCash.Focus();
            // Blocks here until the window is closed.
            this.cwin.ShowDialog();

        }

        public ModifyAdvanceAmountUC(HotelRoomAdvanceAmountData data,bool modify)
        {
            InitializeComponent();
            _headerData = new ModifyAdvanceAmountData();
            cwin = new CustomWindow(this, "Ok", "Cancel", "Modify RoomRent");
            this.cwin.Width = 400;
            this.cwin.Height = 300;
            
            this.wpCollection.DataContext = this._headerData;
            FillingtheModifyRoomRentData(data);
            // Passing true collapses all six advance rows, leaving only the two rent rows.
            HideTheColumns(true);
            this.txtNewCash.Focus();
            this.cwin.ShowDialog();
        }

        /// <summary>
        /// False hides the two rent rows and true hides the advance rows; nothing is set visible
        /// again here.
        /// </summary>
        void HideTheColumns(bool visible)
        {
            if(!visible)
            {
                this.spRoomRentPerDay.Visibility = Visibility.Collapsed;
                this.spNewRoomRentPerDay.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.spTotalAmount.Visibility = Visibility.Collapsed;
                this.spOldCard.Visibility = Visibility.Collapsed;
                this.spOldCash.Visibility = Visibility.Collapsed;
                this.spNewCash.Visibility = Visibility.Collapsed;
                this.spAdvanceAmount.Visibility = Visibility.Collapsed;
                this.spAdvancePay.Visibility = Visibility.Collapsed;
            }
        }

        void FillingtheModifyRoomRentData(HotelRoomAdvanceAmountData data)
        {
            _headerData.RoomRentPerDay = data.RoomRentPerDay;
            _headerData.NewRoomRentPerDay = data.NewRoomRentPerDay;
        }

        void FillingtheAdvanceAmountData(HotelRoomAdvanceAmountData data)
        {
            _headerData.TotalAmount = data.TotalAmount;
            _headerData.OldCard = data.OldCard;
            _headerData.OldCash = data.OldCash;
            // New cash starts equal to the old cash.
            _headerData.NewCash = data.OldCash;
            _headerData.AdvanceAmount = data.AdvanceAmount;
            // Worked once from the copied values, e.g. OldCard 200 and NewCash 300 give AdvancePay
            // 500.
            _headerData.AdvancePay = _headerData.OldCard + _headerData.NewCash;

        }
    }
}
