using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace DalveTro.Mvvm
{
    public static class ValidationHelper
    {
        /// <summary>
        /// Returns the instance's own DataAnnotations errors, or if it has none, the errors of the
        /// first child reached whose IDataErrorInfo.Error is non-empty (that Error itself when the
        /// child's attributes all pass).
        /// </summary>
        public static IList<ValidationResult> GetErrors(object instance)
        {
            var validationResults = new List<ValidationResult>();

            // The final true makes the validator check every attribute, not only Required.
            Validator.TryValidateObject(instance, new ValidationContext(instance, null, null),
                        validationResults, true);

            // Child objects are only examined when the instance itself has no errors, so at most
            // one level of errors is reported per call.
            if (validationResults.Any()) // stop if object validation revealed problems
                return validationResults;

            // validate child objects
            var instanceType = instance.GetType();

            // get all public properties which are classes
            var childProperties = instanceType.GetProperties().Where(
                        x => x.PropertyType.FullName != null &&
                            (x.PropertyType.IsClass && !x.PropertyType.FullName.StartsWith("System."))).ToList();

            // look for child objects in those properties
            foreach (var propertyInfo in childProperties)
            {
                // Children that do not implement IDataErrorInfo become null here and are never
                // inspected.
                var childValue = propertyInfo.GetValue(instance) as IDataErrorInfo;

                if (childValue != null && !string.IsNullOrEmpty(childValue.Error))
                {
                    // Recursion stops at the first failing child; later children are not checked.
                    // A child whose error has no failing attribute reports that error itself.
                    var childResults = GetErrors(childValue);
                    return childResults.Any() ? childResults : new List<ValidationResult> { new ValidationResult(childValue.Error) };
                }
            }

            return validationResults; // we got this far so everything is valid both in instance and its children
        }

        /// <summary>
        /// Checks one property of value against its validation attributes and returns the failures,
        /// empty when it is valid.
        /// </summary>
        public static IList<ValidationResult> ValidateProperty(object value, string propertyName)
        {
            // Null or empty names are rejected before any reflection is done.
            if (string.IsNullOrEmpty(propertyName))
                throw new System.ArgumentException("Invalid property name", propertyName);

            var instanceType = value.GetType();
            // GetProperty finds only public instance or static properties by exact name, so a
            // wrong name fails below.
            var pinfo = instanceType.GetProperty(propertyName);

            if (pinfo == null)
                throw new System.ArgumentException("Invalid property type");

            // The current value is read by reflection so the attributes see what the object holds
            // now.
            var propValue = pinfo.GetValue(value, null);

            var results = new List<ValidationResult>();
            // MemberName tells the validator which property's attributes to apply.
            var validationContext = new ValidationContext(value, null, null) { MemberName = propertyName };

            Validator.TryValidateProperty(propValue, validationContext, results);

            return results;
        }

    }
}
