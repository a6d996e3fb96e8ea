/*
 * Row of fifty string cells, Column1 to Column50. Each property reads its same-numbered field, and
 * its setter stores the value and raises PropertyChanged with its own name. No cell is checked or
 * converted, and values are not compared, so re-assigning the same text still notifies. Unset
 * cells read as string.Empty.
 */
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bindings refresh a cell when its setter runs. There is
    /// no indexer, so code that fills cells by position has to pick the property by name.
    /// </summary>
    public class EditedVoucherPresentReportData : INotifyPropertyChanged
    {
        #region [ Variables ]
        /// <summary>
        /// Every cell starts as string.Empty, so an untouched cell reads as empty text rather than
        /// null; assigning null through a setter replaces that and is passed on unchanged.
        /// </summary>
        private string column1 = string.Empty;
        private string column2 = string.Empty;
        private string column3 = string.Empty;
        private string column4 = string.Empty;
        private string column5 = string.Empty;
        private string column6 = string.Empty;
        private string column7 = string.Empty;
        private string column8 = string.Empty;
        private string column9 = string.Empty;
        private string column10 = string.Empty;
        private string column11 = string.Empty;
        private string column12 = string.Empty;
        private string column13 = string.Empty;
        private string column14 = string.Empty;
        private string column15 = string.Empty;
        private string column16 = string.Empty;
        private string column17 = string.Empty;
        private string column18 = string.Empty;
        private string column19 = string.Empty;
        private string column20 = string.Empty;
        private string column21 = string.Empty;
        private string column22 = string.Empty;
        private string column23 = string.Empty;
        private string column24 = string.Empty;
        private string column25 = string.Empty;
        private string column26 = string.Empty;
        private string column27 = string.Empty;
        private string column28 = string.Empty;
        private string column29 = string.Empty;
        private string column30 = string.Empty;
        private string column31 = string.Empty;
        private string column32 = string.Empty;
        private string column33 = string.Empty;
        private string column34 = string.Empty;
        private string column35 = string.Empty;
        private string column36 = string.Empty;
        private string column37 = string.Empty;
        private string column38 = string.Empty;
        private string column39 = string.Empty;
        private string column40 = string.Empty;
        private string column41 = string.Empty;
        private string column42 = string.Empty;
        private string column43 = string.Empty;
        private string column44 = string.Empty;
        private string column45 = string.Empty;
        private string column46 = string.Empty;
        private string column47 = string.Empty;
        private string column48 = string.Empty;
        private string column49 = string.Empty;
        /// <summary>
        /// Column50 is the last cell; there are no fields for values past fifty.
        /// </summary>
        private string column50 = string.Empty;
        #endregion

        #region [ Property ]
        /// <summary>
        /// Each setter hands FirePropertyChanged a literal name, so a renamed property needs its
        /// string changed too or listeners will be told of a name that no longer exists.
        /// </summary>
        public string Column1 { get { return column1; } set { column1 = value; FirePropertyChanged("Column1"); } }
        public string Column2 { get { return column2; } set { column2 = value; FirePropertyChanged("Column2"); } }
        public string Column3 { get { return column3; } set { column3 = value; FirePropertyChanged("Column3"); } }
        public string Column4 { get { return column4; } set { column4 = value; FirePropertyChanged("Column4"); } }
        public string Column5 { get { return column5; } set { column5 = value; FirePropertyChanged("Column5"); } }
        public string Column6 { get { return column6; } set { column6 = value; FirePropertyChanged("Column6"); } }
        public string Column7 { get { return column7; } set { column7 = value; FirePropertyChanged("Column7"); } }
        public string Column8 { get { return column8; } set { column8 = value; FirePropertyChanged("Column8"); } }
        public string Column9 { get { return column9; } set { column9 = value; FirePropertyChanged("Column9"); } }
        public string Column10 { get { return column10; } set { column10 = value; FirePropertyChanged("Column10"); } }
        public string Column11 { get { return column11; } set { column11 = value; FirePropertyChanged("Column11"); } }
        public string Column12 { get { return column12; } set { column12 = value; FirePropertyChanged("Column12"); } }
        public string Column13 { get { return column13; } set { column13 = value; FirePropertyChanged("Column13"); } }
        public string Column14 { get { return column14; } set { column14 = value; FirePropertyChanged("Column14"); } }
        public string Column15 { get { return column15; } set { column15 = value; FirePropertyChanged("Column15"); } }
        public string Column16 { get { return column16; } set { column16 = value; FirePropertyChanged("Column16"); } }
        public string Column17 { get { return column17; } set { column17 = value; FirePropertyChanged("Column17"); } }
        public string Column18 { get { return column18; } set { column18 = value; FirePropertyChanged("Column18"); } }
        public string Column19 { get { return column19; } set { column19 = value; FirePropertyChanged("Column19"); } }
        public string Column20 { get { return column20; } set { column20 = value; FirePropertyChanged("Column20"); } }
        public string Column21 { get { return column21; } set { column21 = value; FirePropertyChanged("Column21"); } }
        public string Column22 { get { return column22; } set { column22 = value; FirePropertyChanged("Column22"); } }
        public string Column23 { get { return column23; } set { column23 = value; FirePropertyChanged("Column23"); } }
        public string Column24 { get { return column24; } set { column24 = value; FirePropertyChanged("Column24"); } }
        public string Column25 { get { return column25; } set { column25 = value; FirePropertyChanged("Column25"); } }
        public string Column26 { get { return column26; } set { column26 = value; FirePropertyChanged("Column26"); } }
        public string Column27 { get { return column27; } set { column27 = value; FirePropertyChanged("Column27"); } }
        public string Column28 { get { return column28; } set { column28 = value; FirePropertyChanged("Column28"); } }
        public string Column29 { get { return column29; } set { column29 = value; FirePropertyChanged("Column29"); } }
        public string Column30 { get { return column30; } set { column30 = value; FirePropertyChanged("Column30"); } }
        public string Column31 { get { return column31; } set { column31 = value; FirePropertyChanged("Column31"); } }
        public string Column32 { get { return column32; } set { column32 = value; FirePropertyChanged("Column32"); } }
        public string Column33 { get { return column33; } set { column33 = value; FirePropertyChanged("Column33"); } }
        public string Column34 { get { return column34; } set { column34 = value; FirePropertyChanged("Column34"); } }
        public string Column35 { get { return column35; } set { column35 = value; FirePropertyChanged("Column35"); } }
        public string Column36 { get { return column36; } set { column36 = value; FirePropertyChanged("Column36"); } }
        public string Column37 { get { return column37; } set { column37 = value; FirePropertyChanged("Column37"); } }
        public string Column38 { get { return column38; } set { column38 = value; FirePropertyChanged("Column38"); } }
        public string Column39 { get { return column39; } set { column39 = value; FirePropertyChanged("Column39"); } }
        public string Column40 { get { return column40; } set { column40 = value; FirePropertyChanged("Column40"); } }
        public string Column41 { get { return column41; } set { column41 = value; FirePropertyChanged("Column41"); } }
        public string Column42 { get { return column42; } set { column42 = value; FirePropertyChanged("Column42"); } }
        public string Column43 { get { return column43; } set { column43 = value; FirePropertyChanged("Column43"); } }
        public string Column44 { get { return column44; } set { column44 = value; FirePropertyChanged("Column44"); } }
        public string Column45 { get { return column45; } set { column45 = value; FirePropertyChanged("Column45"); } }
        public string Column46 { get { return column46; } set { column46 = value; FirePropertyChanged("Column46"); } }
        public string Column47 { get { return column47; } set { column47 = value; FirePropertyChanged("Column47"); } }
        public string Column48 { get { return column48; } set { column48 = value; FirePropertyChanged("Column48"); } }
        public string Column49 { get { return column49; } set { column49 = value; FirePropertyChanged("Column49"); } }
        /// <summary>
        /// A setter writes only its own field and fires only its own name, so filling all fifty
        /// cells raises fifty separate events.
        /// </summary>
        public string Column50 { get { return column50; } set { column50 = value; FirePropertyChanged("Column50"); } }
        #endregion

        #region [ PropertyChanged ]
        /// <summary>
        /// Field-like event with no default handler, so it is null until a listener subscribes;
        /// FirePropertyChanged checks for that before invoking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks the name first and then whether any handler is attached. If either fails nothing
        /// happens; otherwise the event is raised once with this row as sender. No property value
        /// is changed here, so a null cell stays null.
        /// </summary>
        private void FirePropertyChanged(string PropertyName)
        {
            if (!string.IsNullOrEmpty(PropertyName))
            {
                if (PropertyChanged != null)
                {
                    // Listeners receive only the sender and the property name and read the new
                    // value back from the property.
                    PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
                }
            }
        }
        #endregion
    }
}
