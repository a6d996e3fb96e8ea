/*
 * Holds one ingredient line: ingredient, quantity, percentage, category, stage, unit and two int
 * flags, plus error label and tool tip text for display. Setters raise PropertyChanged through a
 * private delegate that the custom add and remove accessors update without locks. Choosing an
 * ingredient looks up its base unit through MasterPropertiesHelper and assigns it to RawUnit. Null
 * values for the ingredient, category and unit are replaced with empty CommonMstData instances.
 * All of this happens only while a handler is subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
    public class ItemIngradientsData : INotifyPropertyChanged
    {
        private long transId = 0;
        private long mstId = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private decimal qty = 0;
        private decimal percentage = 0;
        private CommonMstData ingradient = new CommonMstData();
        private int isMasterBatch = 0;
        private CommonMstData bOMCategory =  new CommonMstData();
        private CommonMstData rawUnit = new CommonMstData();
        private CommonMstData bomStages = new CommonMstData();
        private int isSWR = 0;
        private event PropertyChangedEventHandler change;
        public int IsSWR
        {
            get { return isSWR; }
            set
            {

                isSWR = value;
                FirePropertyChanged("IsSWR");
            }
        }
        /// <summary>
        /// Unlike BOMCategory and RawUnit, a null assigned here is kept, because
        /// FirePropertyChanged has no branch for BomStages.
        /// </summary>
        public CommonMstData BomStages
        {
            get { return bomStages; }
            set
            {
                bomStages = value;
                FirePropertyChanged("BomStages");
            }
        }
        public CommonMstData RawUnit
        {
            get { return rawUnit; }
            set
            {
                rawUnit = value;
                FirePropertyChanged("RawUnit");
            }
        }
        public CommonMstData BOMCategory
        {
            get { return bOMCategory; }
            set
            {
                bOMCategory = value;
                FirePropertyChanged("BOMCategory");
            }
        }
        public int IsMasterBatch
        {
            get { return isMasterBatch; }
            set
            {
                isMasterBatch = value;
                FirePropertyChanged("IsMasterBatch");
            }
        }
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public long TransId
        {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
        }
        public long MstId
        {
            get { return mstId; }
            set { mstId = value; FirePropertyChanged("MstId"); }
        }
        public CommonMstData Ingradient
        {
            get { return ingradient; }
            set 
            { 
                ingradient = value; 
                FirePropertyChanged("Ingradient"); 
            }
        }
        public decimal Percentage
        {
            get { return percentage; }
            // This setter raises no notification, unlike the others, so bindings are not refreshed
            // by a change here alone.
            set { percentage = value;}
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; 
            FirePropertyChanged("Qty"); }
        }
        /// <summary>
        /// Returns without doing anything when no handler is attached, so the unit lookup and the
        /// null replacements below need at least one subscriber.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (change != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    change(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Ingradient")
                    {
                        if (Ingradient == null)
                        {
                            // Replacing null re-enters through the setter, whose nested
                            // notification already runs the unit lookup for the empty instance;
                            // this outer call then runs the lookup again.
                            Ingradient = new CommonMstData();
                        }
                        if (Ingradient != null)
                        {
                            // Fetches the base-unit record for the ingredient's Id and copies its
                            // BaseUnit into RawUnit. That fires RawUnit, which swaps a null unit
                            // for an empty CommonMstData.
                            MstBaseUnitData objMstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Ingradient.Id);
                            RawUnit = objMstBaseUnit.BaseUnit;
                        }
                    }
                    else if (propertyName == "BOMCategory")
                    {
                        if (BOMCategory == null)
                        {
                            BOMCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "RawUnit")
                    {
                        if (RawUnit == null)
                        {
                            RawUnit = new CommonMstData();
                        }
                    }
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free add: the delegate is stored only if the field still equals the snapshot it
            // was built from; otherwise the loop repeats with the newer value.
            add
            {
                PropertyChangedEventHandler handler = change;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    //Addition
                    PropertyChangedEventHandler handlerToAdd = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref change, handlerToAdd, newHandler);
                }

                while (handler != newHandler);
            }

            // Removal mirrors the add loop. Delegate.Remove yields null when the last handler
            // goes, which turns off all follow-up work in FirePropertyChanged.
            remove
            {
                PropertyChangedEventHandler handler = change;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    //Removal

                    PropertyChangedEventHandler handlerToRemove = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref change, handlerToRemove, newHandler);
                }

                while (handler != newHandler);
            }
        }

    }

}
