/*
 * Validates one text field against an ordered chain of ValidationRule objects, and separately
 * normalizes its value through an ordered chain of ValueTransform objects. Validate stops at the
 * first failing rule and keeps that rule's message in ErrorMessage. Before each check it pushes
 * the validator's label, trim and case settings into the rule instance. ApplyTransforms is a
 * separate call that Validate never makes, so callers choose whether to normalize before or after
 * validating. Static factories build preset rule and transform chains for common field kinds.
 */
using System;
using App.Services;
using System.Collections.Generic;
using Support;
using Svg.Elements;

namespace Alerts
{
    internal class FieldValidator
    {
        /// <summary>
        /// Copied into each rule's Label before that rule runs.
        /// </summary>
        protected string label = StringTable.GetString11();

        /// <summary>
        /// Holds the message from the last Validate call; it has no public setter, and only
        /// Validate or an override assigns it.
        /// </summary>
        protected string errorMessage = StringTable.GetString11();

        private bool allowEmpty;

        /// <summary>
        /// Rules are checked in insertion order, and the first failure ends validation, so the
        /// order of AddRule calls decides which message the user sees.
        /// </summary>
        protected List<ValidationRule> rules;

        protected bool trimInput;
        protected bool caseSensitive;
        protected List<ValueTransform> transforms;

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public bool AllowEmpty
        {
            get { return allowEmpty; }
            set { allowEmpty = value; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public bool TrimInput
        {
            get { return trimInput; }
            set { trimInput = value; }
        }

        public bool CaseSensitive
        {
            get { return caseSensitive; }
            set { caseSensitive = value; }
        }

        public FieldValidator(string label, bool allowEmpty = false, bool trimInput = true)
        {
            this.label = label;
            AllowEmpty = allowEmpty;
            this.trimInput = trimInput;
            rules = new List<ValidationRule>();
            transforms = new List<ValueTransform>();
        }

        /// <summary>
        /// Returns this so calls can be chained. A rule instance may be shared by several
        /// validators, and each Validate call overwrites its Label, TrimInput and CaseSensitive.
        /// </summary>
        public FieldValidator AddRule(ValidationRule rule)
        {
            rules.Add(rule);
            return this;
        }

        public FieldValidator AddTransform(ValueTransform transform)
        {
            transforms.Add(transform);
            return this;
        }

        /// <summary>
        /// Returns false with a table message for a null value. For an empty value with AllowEmpty
        /// set, it returns true without running any rules. An empty value with AllowEmpty off still
        /// runs every rule, so the outcome depends on the rules.
        /// </summary>
        public virtual bool Validate(string value)
        {
            if (value == null)
            {
                errorMessage = StringTable.GetString373();
                return false;
            }

            if (value.Length == 0 && AllowEmpty)
            {
                errorMessage = StringTable.GetString11();
                return true;
            }

            foreach (ValidationRule item in rules)
            {
                // Settings are written into the rule before each check because a rule instance can
                // be shared between validators, for example through WithLabel.
                item.Label = label;
                item.TrimInput = trimInput;
                item.CaseSensitive = caseSensitive;
                if (!item.IsValid(value))
                {
                    errorMessage = item.ErrorMessage;
                    return false;
                }
            }

            errorMessage = StringTable.GetString11();
            return true;
        }

        /// <summary>
        /// Copies the settings under a new label and shares the same rule and transform instances
        /// instead of cloning them. This implementation builds a plain FieldValidator, so subclass
        /// settings such as a DelimitedListValidator's delimiter do not reach the copy; that class
        /// offers CloneWithLabel.
        /// </summary>
        public virtual FieldValidator WithLabel(string label)
        {
            FieldValidator validator = new FieldValidator(label, AllowEmpty, trimInput);
            validator.CaseSensitive = caseSensitive;
            foreach (ValidationRule item in rules)
            {
                validator.AddRule(item);
            }

            foreach (ValueTransform item in transforms)
            {
                validator.AddTransform(item);
            }

            return validator;
        }

        /// <summary>
        /// Trims first when trimInput is set, then applies the transforms in the order they were
        /// added, each receiving the previous output. A null value throws when trimming is on.
        /// </summary>
        public string ApplyTransforms(string value)
        {
            if (trimInput)
            {
                value = value.Trim();
            }

            foreach (ValueTransform item in transforms)
            {
                value = item.Apply(value);
            }

            return value;
        }

        /// <summary>
        /// Phone preset with one pattern rule, plus a transform that rewrites a leading marker into
        /// a table prefix; the transform only runs through ApplyTransforms.
        /// </summary>
        public static FieldValidator CreatePhoneNumber(string label = "Phone Number", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new RegexValidator(StringTable.GetString374(), StringTable.GetString11()));
            validator.AddTransform(new PhonePrefixTransform(StringTable.GetString375()));
            return validator;
        }

        public static FieldValidator CreateEmailAddress(string label = "Email Address", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new RegexValidator(StringTable.GetString376(), StringTable.GetString11()));
            return validator;
        }

        public static FieldValidator CreateUrl(string label = "Url", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new RegexValidator(StringTable.GetString377(), StringTable.GetString11()));
            return validator;
        }

        /// <summary>
        /// The 2 to 45 length rule runs before the pattern, so input of the wrong length reports
        /// the length message first. TitleCaseTransform adjusts casing when ApplyTransforms is
        /// called.
        /// </summary>
        public static FieldValidator CreateName(string label = "Name", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new LengthValidator(2, 45, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString378(), StringTable.GetString11()));
            validator.AddTransform(new TitleCaseTransform());
            return validator;
        }

        public static FieldValidator CreateRegno(string label = "Regno", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new LengthValidator(4, 20, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString379(), StringTable.GetString11()));
            validator.AddTransform(new UpperCaseTransform());
            return validator;
        }

        /// <summary>
        /// Builds a DelimitedListValidator so each entry is checked on its own. Duplicate entries
        /// are rejected, and each entry must then pass the ListValidator check against list (how
        /// strict depends on strict), the 4 to 20 length rule and the pattern. The transforms
        /// upper-case the whole value and then apply ReplaceTransform.
        /// </summary>
        public static FieldValidator CreateRegnoFromList(string[] list, bool strict, string label = "Regno", bool allowEmpty = false)
        {
            DelimitedListValidator validator = new DelimitedListValidator(label, allowEmpty);
            validator.EnforceUnique = true;
            validator.AddRule(new ListValidator(list, label, strict));
            validator.AddRule(new LengthValidator(4, 20, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString379(), StringTable.GetString11()));
            validator.AddTransform(new UpperCaseTransform());
            validator.AddTransform(new ReplaceTransform());
            return validator;
        }

        public static FieldValidator CreateCode(string label = "Code", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new LengthValidator(10, 30, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString380(), StringTable.GetString11()));
            return validator;
        }

        public static FieldValidator CreateContentCode(string label = "Content Code", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new LengthValidator(3, 20, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString381(), StringTable.GetString11()));
            validator.AddTransform(new UpperCaseTransform());
            validator.AddTransform(new ReplaceTransform());
            return validator;
        }

        /// <summary>
        /// The bounds are computed once, when the factory runs: from 365 days before the current
        /// time to 365 days after, converted by TimeConverter and cast to int. A validator kept
        /// alive keeps the window from its creation time.
        /// </summary>
        public static FieldValidator CreateStartDate(string label = "Start Date", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            int min = (int)TimeConverter.CSharpToPhPTime((DateTime.Now.AddDays(-365.0)).ToFileTime());
            int max = (int)TimeConverter.CSharpToPhPTime((DateTime.Now.AddDays(365.0)).ToFileTime());
            validator.AddRule(new RangeValidator(min, max, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString382(), StringTable.GetString11()));
            return validator;
        }

        /// <summary>
        /// Works like CreateStartDate, but the lower bound is the moment of creation, so the window
        /// runs from then to 365 days ahead.
        /// </summary>
        public static FieldValidator CreateDeadline(string label = "Deadline", bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            int min = (int)TimeConverter.CSharpToPhPTime((DateTime.Now).ToFileTime());
            int max = (int)TimeConverter.CSharpToPhPTime((DateTime.Now.AddDays(365.0)).ToFileTime());
            validator.AddRule(new RangeValidator(min, max, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString382(), StringTable.GetString11()));
            return validator;
        }

        /// <summary>
        /// Accepts identifiers of 1 to 50 characters that match the table pattern; upper-casing is
        /// added only when upperCase is true.
        /// </summary>
        public static FieldValidator CreateIdentifier(string label, bool upperCase = true, bool allowEmpty = false)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty);
            validator.AddRule(new LengthValidator(1, 50, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString383(), StringTable.GetString11()));
            if (upperCase)
            {
                validator.AddTransform(new UpperCaseTransform());
            }

            return validator;
        }

        public static FieldValidator CreateBoundedText()
        {
            // Trimming is off for this preset, both in ApplyTransforms and in the TrimInput flag
            // pushed to its rule.
            FieldValidator validator = new FieldValidator(StringTable.GetString384(), allowEmpty: false, trimInput: false);
            validator.AddRule(new LengthValidator(4, 50, StringTable.GetString11()));
            return validator;
        }

        /// <summary>
        /// Works like CreateBoundedText but takes the length bounds from the caller (2 to 100 by
        /// default) and adds a pattern rule. AllowEmpty is fixed to false, so an empty value always
        /// goes through both rules.
        /// </summary>
        public static FieldValidator CreateRangedText(string label, int minLength = 2, int maxLength = 100)
        {
            FieldValidator validator = new FieldValidator(label, allowEmpty: false, trimInput: false);
            validator.AddRule(new LengthValidator(minLength, maxLength, StringTable.GetString11()));
            validator.AddRule(new RegexValidator(StringTable.GetString385(), StringTable.GetString11()));
            return validator;
        }
    }
}
