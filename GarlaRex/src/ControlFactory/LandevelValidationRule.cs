using System.Globalization;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The validation a view puts on a bound field by name: "MasterCombo" asks that a master
    /// combo's text is not empty.
    /// </summary>
    public class LandevelValidationRule : ValidationRule
    {
        public string ValidateRule { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (ValidateRule == "MasterCombo" && string.IsNullOrWhiteSpace(value as string))
                return new ValidationResult(false, "Please select a value.");
            return ValidationResult.ValidResult;
        }
    }
}
