// Stand-in for EqualToAttribute of the outside Foolproof assembly, which is not served: the property is valid when
// its value equals the value of another property of the same object (e.g. a password and its confirmation).
namespace Foolproof
{
    using System;
    using System.ComponentModel.DataAnnotations;

    [AttributeUsage(AttributeTargets.Property)]
    public class EqualToAttribute : ValidationAttribute
    {
        public EqualToAttribute(string dependentProperty) : base("{0} must be equal to " + dependentProperty + ".")
        {
            DependentProperty = dependentProperty;
        }

        public string DependentProperty { get; private set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var instance = validationContext.ObjectInstance;
            var other = instance.GetType().GetProperty(DependentProperty).GetValue(instance, null);
            return Equals(value, other) ? ValidationResult.Success : new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
        }
    }
}
