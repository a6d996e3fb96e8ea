/*
 * Holds nine integer counters, named as maximum ids for master, transaction, edited, deleted,
 * pending and set-off entities, and reports each change to listeners such as data bindings. Every
 * counter starts at 0 and is read and written through a property whose setter stores the value and
 * then raises PropertyChanged with the property's own name. The setter raises the event even when
 * the new value equals the old one. No property checks the value, so negative or lower values are
 * stored as given.
 */
using System;
using System.ComponentModel;
namespace PrivoLia
{
    public class MaxEntityIdsData: INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields; each one is touched only by its property, so writing a field directly
        /// would skip the change notification.
        /// </summary>
        private int maxMstEntityId = 0;
        private int maxTransEntityId = 0;
        private int maxEditedTransEntityId = 0;
        private int maxEditedMstEntityId = 0;
        private int maxPendingEntityId = 0;
        private int maxUpdatedMstEntityId = 0;
        private int maxPendingSetoffEntityId = 0;
        private int maxDeletedTransEntityId = 0;
        private int maxMstEntityIdForCard = 0;
        
        /// <summary>
        /// Setter order matters: the field is stored before the event fires, so a handler that
        /// reads the property sees the new value.
        /// </summary>
        public int MaxMstEntityIdForCard
        {
            get
            {
                return maxMstEntityIdForCard;
            }
            set
            {
                maxMstEntityIdForCard = value;
                FirePropertyChanges("MaxMstEntityIdForCard");
            }
        }
        
        public int MaxMstEntityId
        {
            get
            {
                return maxMstEntityId;
            }
            set
            {
                maxMstEntityId = value;
                FirePropertyChanges("MaxMstEntityId");
            }
        }

        public int MaxTransEntityId
        {
            get
            {
                return maxTransEntityId;
            }
            set
            {
                maxTransEntityId = value;
                FirePropertyChanges("MaxTransEntityId");
            }
        }

        public int MaxEditedTransEntityId
        {
            get
            {
                return maxEditedTransEntityId;
            }
            set
            {
                maxEditedTransEntityId = value;
                FirePropertyChanges("MaxEditedTransEntityId");
            }
        }

        public int MaxDeletedTransEntityId
        {
            get
            {
                return maxDeletedTransEntityId;
            }
            set
            {
                maxDeletedTransEntityId = value;
                FirePropertyChanges("MaxDeletedTransEntityId");
            }
        }
        
        public int MaxEditedMstEntityId
        {
            get
            {
                return maxEditedMstEntityId;
            }
            set
            {
                maxEditedMstEntityId = value;
                FirePropertyChanges("MaxEditedMstEntityId");
            }
        }

        public int MaxPendingEntityId
        {
            get
            {
                return maxPendingEntityId;
            }
            set
            {
                maxPendingEntityId = value;
                FirePropertyChanges("MaxPendingEntityId");
            }
        }

        public int MaxUpdatedMstEntityId
        {
            get
            {
                return maxUpdatedMstEntityId;
            }
            set
            {
                maxUpdatedMstEntityId = value;
                FirePropertyChanges("MaxUpdatedMstEntityId");
            }
        }

        public int MaxPendingSetoffEntityId
        {
            get
            {
                return maxPendingSetoffEntityId;
            }
            set
            {
                maxPendingSetoffEntityId = value;
                FirePropertyChanges("MaxPendingSetoffEntityId");
            }
        }

        /// <summary>
        /// Raised once per property assignment; stays null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers or the name is null or empty; otherwise sends
        /// this object as sender with the given name, which must match the property name exactly
        /// for bindings to refresh.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
