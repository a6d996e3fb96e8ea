/*
 * Models one row of a received-documents list: a document type, integers named Select and Masked,
 * and a line info string, each raising a change notification when set. The notifier also replaces
 * a null DocumentType with an empty CommonMstData, but only while some listener is subscribed,
 * since all of its work sits behind the subscriber check.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class ReceiveDocumentsBodyData : INotifyPropertyChanged
    {
        public ReceiveDocumentsBodyData()
        {

        }

        private CommonMstData documentType = new CommonMstData();
        private int select = 0;
        private string lineInfo = string.Empty;
        private int masked = 0;
        public int Masked
        {
            get
            {
                return masked;
            }
            set
            {
                masked = value;
                FirePropertyChanged("Masked");
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public CommonMstData DocumentType
        {
            get
            {
                return documentType;
            }
            set
            {
                documentType = value;
                FirePropertyChanged("DocumentType");
            }
        }
        public int Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        #region "Property Changed Event"

        /// <summary>
        /// Null until a listener subscribes; until then setters only store values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("DocumentType"))
                    {
                        // Assigning the replacement runs the setter again, so listeners see a
                        // second DocumentType notification carrying the empty instance; that pass
                        // stops because the value is no longer null.
                        if (DocumentType == null)
                        {
                            DocumentType = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
