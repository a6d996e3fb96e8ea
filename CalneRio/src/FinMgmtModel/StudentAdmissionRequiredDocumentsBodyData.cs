/*
 * Holds one row of an admission's required-document list: a document type, an image path, a
 * transaction id and a Select value. Setters raise PropertyChanged, and FirePropertyChanged then
 * adjusts two values, but only when a handler is attached. With no handler, a null DocumentType
 * and a Select above 1 stay as assigned.
 */
using TalleTor.Constants;

namespace CalneRio.FinMgmtModel
{
    /// <summary>
    /// StudentAdmissionRequiredDocumentsBody Data
    /// </summary>
    public class StudentAdmissionRequiredDocumentsBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Class Fields  
        /// <summary>
        /// Starts as a fresh CommonMstData, so DocumentType is not null until a setter assigns
        /// null.
        /// </summary>
        private CommonMstData documentType = new CommonMstData();
        private string imagePath = string.Empty;
        private long transId = 0;
        /// <summary>
        /// Defaults to 0; positive values are later clamped to 1.
        /// </summary>
        private int select; 
        #endregion

        #region Class Properties

        /// <summary>
        /// Gets or sets the transId.
        /// </summary>
        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        /// <summary>
        /// Gets or sets the imagePath.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// Gets or sets the Document type.
        /// </summary>
        public CommonMstData DocumentType
        {
            get { return documentType; }
            set
            {
                documentType = value;
                FirePropertyChanged("DocumentType");
            }
        }

        /// <summary>
        /// Gets or sets the Select.
        /// </summary>
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        #endregion

        #region PropertyChanged implementation

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // Each adjustment runs after listeners have already seen the value as
                    // assigned.
                    if (propertyName == "DocumentType")
                    {
                        if (DocumentType == null)
                        {
                            // This goes through the setter, so "DocumentType" is raised a second
                            // time; the new instance is not null, so the recursion stops there.
                            DocumentType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Select")
                    {
                        if (select > 0)
                        {
                            // Written to the field directly, so no second event fires: setting 3
                            // raises "Select" while the value is 3, then stores 1 silently. Zero
                            // and negative values are left unchanged.
                            select = 1;
                        }
                    }
                }
            }
        }

        #endregion
    }

}
