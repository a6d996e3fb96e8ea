/*
 * Holds one machine breakdown entry as a bindable object. Every setter stores its value and then
 * calls FirePropertyChanges, which raises PropertyChanged and then applies a follow-up rule for
 * some properties. Setting FromTime or ToTime recomputes TotTime as the minute difference returned
 * by GetTimeinMins. A null Machine is swapped for a fresh CommonMstData. The PropertyChanged event
 * starts with an empty handler, so these rules run even when no view has subscribed.
 */
using System.Linq;

namespace PrivoLia
{
    public class MachineBreakDownBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        public PrivoLia.CommonMstData Machine
        {
            get { return machine; }
            set
            {
                machine = value;
                FirePropertyChanges("Machine");
            }
        }
        public string FromTime
        {
            get { return fromTime; }
            set
            {
                fromTime = value;
                FirePropertyChanges("FromTime");
            }
        }
        public string ToTime
        {
            get { return toTime; }
            set
            {
                toTime = value;
                FirePropertyChanges("ToTime");
            }
        }
        public string TotTime
        {
            get { return totTime; }
            set
            {
                totTime = value;
                FirePropertyChanges("TotTime");
            }
        }
        public string Shift
        {
            get { return shift; }
            set
            {
                shift = value;
                FirePropertyChanges("Shift");
            }
        }
        public string BreakDown
        {
            get { return breakDown; }
            set
            {
                breakDown = value;
                FirePropertyChanges("BreakDown");
            }
        }
        public string RootCase
        {
            get { return rootCase; }
            set
            {
                rootCase = value;
                FirePropertyChanges("RootCase");
            }
        }
        public string ActionPlanned
        {
            get { return actionPlanned; }
            set
            {
                actionPlanned = value;
                FirePropertyChanges("ActionPlanned");
            }
        }
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanges("Narration");
            }
        }
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanges("Narration1");
            }
        }
        public string SftSupvr
        {
            get { return sftSupvr; }
            set
            {
                sftSupvr = value;
                FirePropertyChanges("SftSupvr");
            }
        }
        public string PrdnInch
        {
            get { return prdnInch; }
            set
            {
                prdnInch = value;
                FirePropertyChanges("PrdnInch");
            }
        }

        /// <summary>
        /// All string fields start as string.Empty and machine as a new CommonMstData, so a fresh
        /// entry has no null members. These fields are set directly rather than through the
        /// setters, so TotTime stays empty until FromTime or ToTime is first assigned.
        /// </summary>
        private string fromTime = string.Empty;
        private string toTime = string.Empty;
        private string totTime = string.Empty;
        private PrivoLia.CommonMstData machine = new PrivoLia.CommonMstData();
        private string shift = string.Empty;
        private string breakDown = string.Empty;
        private string rootCase = string.Empty;
        private string actionPlanned = string.Empty;
        private string narration = string.Empty;
        private string narration1 = string.Empty;
        private string sftSupvr = string.Empty;
        private string prdnInch = string.Empty;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = (c,g) => { };
        /// <summary>
        /// Raises the change notice first and then applies the rule for that property. Assigning
        /// Machine = null re-enters this method through the Machine setter, so subscribers get two
        /// Machine notices, the first still carrying null; the second call finds a non-null value
        /// and stops. A TotTime update raises its own notice but matches no rule, so the recursion
        /// ends there.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Machine")
                    {
                        if (Machine == null)
                        {
                            Machine = new PrivoLia.CommonMstData();
                        }
                    }
                    else if(propertyName == "FromTime" || propertyName == "ToTime")
                    {
                        // Both values must be non-null because GetTimeinMins calls Trim on them.
                        // An empty value still passes and counts as 0, so setting FromTime to
                        // "09:30" while ToTime is still empty gives TotTime "-570".
                        if (FromTime != null && ToTime != null)
                        {
                            var v = GetTimeinMins(FromTime, ToTime);
                            TotTime = v.ToString();
                        }   
                    }
                }
            }

        }
        /// <summary>
        /// Turns each "h:mm" text into minutes since midnight and returns time2 minus time1; for
        /// example "09:30" to "11:15" gives 675 - 570 = 105. Text without a colon is read as whole
        /// hours, so "14" is 840. Parts after the second colon are ignored, and any part that fails
        /// int.TryParse counts as 0. No wrap past midnight is applied, so "23:00" to "01:00"
        /// returns 60 - 1380 = -1320.
        /// </summary>
        public int GetTimeinMins(string time1, string time2)
        {
            var v = 0;
            var v1 = 0;
            var sp = time1.Trim().Split(':');
            var sp1 = time2.Trim().Split(':');
            var h = 0;
            var m = 0;
            var h1 = 0;
            var m1 = 0;
            if(sp.Count() > 1)
            {
                var r = int.TryParse(sp[0], out h);
                var r1 = int.TryParse(sp[1], out m);
            }
            else
            {
                var r = int.TryParse(sp[0], out h);
            }
            if (sp1.Count() > 1)
            {
                var r = int.TryParse(sp1[0], out h1);
                var r1 = int.TryParse(sp1[1], out m1);
            }
            else
            {
                var r = int.TryParse(sp1[0], out h1);
            }

            v = h * 60 + m;
            v1 = h1 * 60 + m1;
            var t = v1 - v;
            return t;
        }
    }
}
