/*
 * Holds one stage entry as a bindable object: a Stages reference, a database id, body and header
 * positions, a sequence and an index, and error and tool-tip text. Each property setter stores its
 * value and then calls FirePropertyChanged, which notifies subscribers. For Stages only, it also
 * swaps a null value for a new CommonMstData so readers get an object back. That swap depends on a
 * handler being attached, because FirePropertyChanged returns early when PropertyChanged is null.
 */
using System ;
using System.ComponentModel ;

namespace PrivoLia
{
    #region ItemStagesData

    /// <summary>
    /// Holds the stages of an Item.
    /// </summary>
    public class ItemStagesData : INotifyPropertyChanged
    {
        #region Private Variable

        /// <summary>
        /// Starts as a new instance, so Stages is non-null before anything assigns it; later nulls
        /// are handled by the guard in FirePropertyChanged.
        /// </summary>
        private CommonMstData stages = new CommonMstData() ;

        /// <summary>
        /// Database table id
        /// </summary>
        private long mstId = 0 ;

        #region cross Dock
                
        /// <summary>
        /// Also starts as a new instance, but unlike stages, a null assigned later through
        /// HeaderStages is kept, because FirePropertyChanged has no branch for "HeaderStages".
        /// </summary>
        private CommonMstData headerStages = new CommonMstData();

        private int bodySequence = 0 ;

        private int bodyIndex = 0 ;

        #endregion

        #region Visibility

        private int headerSequence = 0;

        /// <summary>
        /// Two int fields declared together; each starts at 0 and has its own property, so setting
        /// one never changes the other.
        /// </summary>
        private int headerIndex = 0,headerSubIndex = 0 ;

        /// <summary>
        /// Kept as a string, separate from the int HeaderIndex and HeaderSubIndex; nothing in this
        /// class computes it from them, so callers must set it themselves.
        /// </summary>
        private string  headerTotalIndex = string.Empty;

        #endregion

        /// <summary>
        /// It holds the sequence number of button
        /// </summary>
        private int sequence = 0 ;

        /// <summary>
        /// It holds the index number of button
        /// </summary>
        private string index = string.Empty ;



        /// <summary>
        /// Both start empty and change only through ErrorLabel and ToolTip; neither has a null
        /// guard, so a null assigned there stays null.
        /// </summary>
        private string errorLabel = string.Empty, toolTip = string.Empty ;

        #endregion

        #region Event

        /// <summary>
        /// Has no initializer, so it is null until a handler subscribes, which is why
        /// FirePropertyChanged tests it first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged ;

        /// <summary>
        /// It fires Property Changed Event
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the method returns here, so the Stages replacement below does not
            // run either and a null assigned to Stages stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the null check, so handlers first see the raw assigned value,
                    // which for Stages may be null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName)) ;

                    if (propertyName == "Stages")
                    {
                        if (Stages == null)
                        {
                            // Goes back through the Stages setter, which fires a second
                            // notification. For example, Stages = null stores null, notifies
                            // "Stages" and reaches this line. It then assigns a new CommonMstData
                            // and notifies "Stages" again, and this time the check finds a
                            // non-null value and stops.
                            Stages = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ItemStagesData()
        {
           
        }

        #endregion

        #region Property Signatures

        public int BodyIndex
        {
            get
            {
                return bodyIndex ;
            }
            set
            {
                bodyIndex = value ;
                // No setter compares the old and new values, so assigning the current value again
                // still raises PropertyChanged.
                FirePropertyChanged("BodyIndex") ;
            }
        }

        public int BodySequence
        {
            get
            {
                return bodySequence ;
            }
            set
            {
                bodySequence = value ;
                FirePropertyChanged("BodySequence") ;
            }
        }

        public CommonMstData HeaderStages
        {
            get
            {
                return headerStages;
            }
            set
            {
                headerStages = value ;
                FirePropertyChanged("HeaderStages") ;
            }
        }

        public int HeaderSequence
        {
            get
            {
                return headerSequence;
            }
            set
            {
                headerSequence = value;
                FirePropertyChanged("HeaderSequence");
            }
        }

        public int HeaderIndex
        {
            get
            {
                return headerIndex ;
            }
            set
            {
                headerIndex = value ;
                FirePropertyChanged("HeaderIndex") ;
            }
        }

        public int HeaderSubIndex
        {
            get
            {
                return headerSubIndex ;
            }
            set
            {
                headerSubIndex = value ;
                FirePropertyChanged("HeaderSubIndex") ;
            }
        }

        public string HeaderTotalIndex
        {
            get
            {
                return headerTotalIndex;
            }
            set
            {
                headerTotalIndex = value ;
                FirePropertyChanged("HeaderTotalIndex") ;
            }
        }

        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                this.mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public CommonMstData Stages
        {
            get
            {
                return stages ;
            }
            set
            {
                stages = value ;
                // Must stay after the field write, because the null check in FirePropertyChanged
                // reads Stages back through the getter.
                FirePropertyChanged("Stages") ;
            }
        }

        /// <summary>
        /// It holds the sequence number of button
        /// </summary>
        public int Sequence
        {
            get
            {
                return sequence ;
            }
            set
            {
                sequence = value ;
                FirePropertyChanged("Sequence") ;
            }
        }

        /// <summary>
        /// It holds the index number of button
        /// </summary>
        public string Index
        {
            get
            {
                return index ;
            }
            set
            {
                index = value ;
                // Index is a string while Sequence is an int; neither is checked or converted
                // here, so any text is stored as given.
                FirePropertyChanged("Index") ;
            }
        }

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        #endregion


    }
    #endregion

}
