/*
 * Holds passport and visa details as four text fields and six dates. Each date is also exposed as
 * two read-only strings: the members ending in AsString use "yyyy-MM-dd", and the members ending
 * in ddMMyyyy use "dd-MM-yyyy". The text setters raise PropertyChanged through FirePropertyChanged
 * using nameof, while the date setters only store the value and notify nobody.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class CustomerPassportDetailsData : INotifyPropertyChanged
    {
        public string PassportNo
        {
            get { return passportNo; }
            set
            {
                passportNo = value;
                FirePropertyChanged(nameof(PassportNo));
            }
        }
        public string PlaceOfIssue
        {
            get { return placeOfIssue; }
            set
            {
                placeOfIssue = value;
                FirePropertyChanged(nameof(PlaceOfIssue));
            }
        }
        public string Country
        {
            get { return country; }
            set
            {
                country = value;
                FirePropertyChanged(nameof(Country));
            }
        }
        public string VisaNo
        {
            get { return visaNo; }
            set
            {
                visaNo = value;
                FirePropertyChanged(nameof(VisaNo));
            }
        }
        /// <summary>
        /// Setting IssueDate raises no event. Bound views of IssueDate, IssueDateAsString or
        /// IssueDateddMMyyyy refresh only if a caller invokes the public FirePropertyChanged with
        /// each of those names.
        /// </summary>
        public DateTime IssueDate
        {
            get { return issueDate; }
            set { issueDate = value; }
        }
        /// <summary>
        /// Computed on each read, so it follows IssueDate without storing a copy, with the
        /// four-digit year first and hyphens between the parts.
        /// </summary>
        public string IssueDateAsString
        {
            get { return IssueDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Puts the day first, then the month and year, the reverse order of IssueDateAsString,
        /// with the same hyphen separators.
        /// </summary>
        public string IssueDateddMMyyyy
        {
            get { return IssueDate.ToString("dd-MM-yyyy"); }
        }

        public DateTime ValidDate
        {
            get { return validDate; }
            set { validDate = value; }
        }
        public string ValidDateAsString
        {
            get { return ValidDate.ToString("yyyy-MM-dd"); }
        }
        public string ValidDateddMMyyyy
        {
            get { return ValidDate.ToString("dd-MM-yyyy"); }
        }
        public DateTime VisaIssueDate
        {
            get { return visaIssueDate; }
            set { visaIssueDate = value; }
        }

        public string VisaIssueDateAsString
        {
            get { return VisaIssueDate.ToString("yyyy-MM-dd"); }
        }
        public string VisaIssueDateddMMyyyy
        {
            get { return VisaIssueDate.ToString("dd-MM-yyyy"); }
        }
        public DateTime VisaValidDate
        {
            get { return visaValidDate; }
            set { visaValidDate = value; }
        }
        public string VisaValidDateAsString
        {
            get { return VisaValidDate.ToString("yyyy-MM-dd"); }
        }
        public string VisaValidDateddMMyyyy
        {
            get { return VisaValidDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Like the other date setters, this one stores the value silently, so neither string view
        /// of it is announced as changed.
        /// </summary>
        public DateTime ArrivalDateInIndia
        {
            get { return arrivalDateInIndia; }
            set { arrivalDateInIndia = value; }
        }
        public string ArrivalDateInIndiaAsString
        {
            get { return ArrivalDateInIndia.ToString("yyyy-MM-dd"); }
        }
        public string ArrivalDateInIndiaddMMyyyy
        {
            get { return ArrivalDateInIndia.ToString("dd-MM-yyyy"); }
        }
        public DateTime ExpDepDateFromIndia
        {
            get { return expDepDateFromIndia; }
            set { expDepDateFromIndia = value; }
        }
        public string ExpDepDateFromIndiaAsString
        {
            get { return ExpDepDateFromIndia.ToString("yyyy-MM-dd"); }
        }
        public string ExpDepDateFromIndiaddMMyyyy
        {
            get { return ExpDepDateFromIndia.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Text fields start as empty strings, not null, so the string properties read non-null
        /// until null is assigned.
        /// </summary>
        private string passportNo = string.Empty;
        private string visaNo = string.Empty;
        private string placeOfIssue = string.Empty;
        private string country = string.Empty;
        /// <summary>
        /// Each date defaults to the clock time at construction, read separately for each field. An
        /// untouched date is therefore a real date-time rather than DateTime.MinValue and cannot be
        /// told apart from a chosen one by its value alone.
        /// </summary>
        private DateTime issueDate = DateTime.Now;
        private DateTime validDate = DateTime.Now;
        private DateTime visaIssueDate = DateTime.Now;
        private DateTime visaValidDate = DateTime.Now;
        private DateTime arrivalDateInIndia = DateTime.Now;
        private DateTime expDepDateFromIndia = DateTime.Now;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, unlike the private raisers in the other classes, so outside code can notify for
        /// the date properties whose setters stay silent. It does nothing when the name is empty or
        /// no handler is attached.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
