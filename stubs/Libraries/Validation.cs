// Stand-in for Enterprise Library Validation: results, and the validator attributes the module uses, validating for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
        public string Tag { get; set; }
    }

    [Serializable]
    public class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, Validator validator)
            : this(message, target, key, tag, validator, Enumerable.Empty<ValidationResult>())
        {
        }

        /// <summary>A result whose message is a translatable message object, resolved to its text when read.</summary>
        public ValidationResult(object message, object target, string key, string tag, Validator validator)
            : this(message == null ? null : message.ToString(), target, key, tag, validator)
        {
            this.MessageObject = message;
        }

        public ValidationResult(string message, object target, string key, string tag, Validator validator, IEnumerable<ValidationResult> nestedValidationResults)
        {
            this.Message = message;
            this.MessageObject = message;
            this.Target = target;
            this.Key = key;
            this.Tag = tag;
            this.Validator = validator;
            this.NestedValidationResults = nestedValidationResults;
        }

        public string Message { get; private set; }

        /// <summary>The message as it was given: a message object or its text.</summary>
        public object MessageObject { get; private set; }

        public object Target { get; private set; }

        public string Key { get; private set; }

        public string Tag { get; private set; }

        public Validator Validator { get; private set; }

        public IEnumerable<ValidationResult> NestedValidationResults { get; private set; }
    }

    [Serializable]
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        public bool IsValid
        {
            get { return this.results.Count == 0; }
        }

        public int Count
        {
            get { return this.results.Count; }
        }

        public void AddResult(ValidationResult validationResult)
        {
            this.results.Add(validationResult);
        }

        public void AddAllResults(IEnumerable<ValidationResult> sourceValidationResults)
        {
            this.results.AddRange(sourceValidationResults);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return this.results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>Validates an object by its validator attributes and self-validation methods.</summary>
    public static class Validation
    {
        public static ValidationResults Validate<T>(T target)
        {
            var results = new ValidationResults();
            if (target == null)
            {
                return results;
            }

            var type = target.GetType();
            // This stub checks only public instance properties and only their
            // StringLengthValidator attributes, where the library also checks fields and applies
            // its other validator attributes.
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (var attribute in property.GetCustomAttributes(typeof(Validators.StringLengthValidatorAttribute), true).Cast<Validators.StringLengthValidatorAttribute>())
                {
                    attribute.Validate(property.GetValue(target, null) as string, target, property.Name, results);
                }
            }

            if (type.GetCustomAttributes(typeof(Validators.HasSelfValidationAttribute), true).Any())
            {
                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(m => m.GetCustomAttributes(typeof(Validators.SelfValidationAttribute), true).Any()))
                {
                    method.Invoke(target, new object[] { results });
                }
            }

            return results;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive,
        Exclusive
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HasSelfValidationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SelfValidationAttribute : Attribute
    {
    }

    /// <summary>Checks the length of a string property.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class StringLengthValidatorAttribute : Attribute
    {
        private readonly int lowerBound;
        private readonly RangeBoundaryType lowerBoundType;
        private readonly int upperBound;
        private readonly RangeBoundaryType upperBoundType;

        public StringLengthValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
        {
            this.lowerBound = lowerBound;
            this.lowerBoundType = lowerBoundType;
            this.upperBound = upperBound;
            this.upperBoundType = upperBoundType;
        }

        public string MessageTemplateResourceName { get; set; }

        public Type MessageTemplateResourceType { get; set; }

        public string Tag { get; set; }

        internal void Validate(string value, object target, string key, ValidationResults results)
        {
            // This stub counts a null string as length 0, so it passes whenever 0 is in range,
            // where the library's StringLengthValidator reports null as invalid.
            var length = value == null ? 0 : value.Length;
            var tooShort = this.lowerBoundType == RangeBoundaryType.Inclusive ? length < this.lowerBound
                : this.lowerBoundType == RangeBoundaryType.Exclusive && length <= this.lowerBound;
            var tooLong = this.upperBoundType == RangeBoundaryType.Inclusive ? length > this.upperBound
                : this.upperBoundType == RangeBoundaryType.Exclusive && length >= this.upperBound;
            if (tooShort || tooLong)
            {
                // This stub gives the result no validator (null), where the library's result names
                // the validator that failed.
                results.AddResult(new ValidationResult(this.GetMessage(), target, key, this.Tag, null));
            }
        }

        private string GetMessage()
        {
            if (this.MessageTemplateResourceType != null && this.MessageTemplateResourceName != null)
            {
                var manager = this.MessageTemplateResourceType.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                var resourceManager = manager == null ? null : manager.GetValue(null, null) as ResourceManager;
                if (resourceManager != null)
                {
                    // This stub returns the resource text as it is, where the library fills the
                    // template's placeholders (value, key, tag and bounds) with string.Format.
                    return resourceManager.GetString(this.MessageTemplateResourceName);
                }
            }

            return string.Format("The length must be between {0} and {1}.", this.lowerBound, this.upperBound);
        }
    }
}
