/*
 * Gives entity classes reflection-based helpers that look up public instance properties by name at
 * run time. The helpers fill properties from a string dictionary and validate and reformat
 * properties against validators. They also export property values minus excluded columns and
 * replace null properties. Renaming a property changes which keys, labels and column names it
 * matches.
 */
namespace TestCentre
{
    using Support;
    using Alerts;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    internal abstract class BaseTable
    {
        /// <summary>
        /// Each key has two StringTable substrings replaced with StringTable.GetString11(), then
        /// matches a property case-insensitively; unmatched keys are skipped. Convert.ChangeType
        /// turns "42" into 42 for an int property, and a value that cannot convert throws and stops
        /// the loop.
        /// </summary>
        public void SetProperty(Dictionary<string, string> data)
        {
            Type type = GetType();
            foreach (string key in data.Keys)
            {
                string name = key.Replace(StringTable.GetString27(), StringTable.GetString11()).Replace(StringTable.GetString254(), StringTable.GetString11());
                PropertyInfo property = type.GetProperty(name.ToLower(), BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                if (property != null)
                {
                    property.SetValue(this, Convert.ChangeType(data[key], property.PropertyType), null);
                }
            }
        }

        /// <summary>
        /// Validators run in list order, and the first failure returns its label and raw value.
        /// Transforms from earlier validators are already applied by then. Missing or null
        /// properties are skipped, and full success returns StringTable.GetString11() with a null
        /// value.
        /// </summary>
        public KeyValuePair<string, object> ValidateAndFormatProperty(List<FieldValidator> validations)
        {
            Type type = GetType();
            foreach (FieldValidator validator in validations)
            {
                PropertyInfo property = type.GetProperty(validator.Label, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                if (property != null)
                {
                    object value = property.GetValue(this);
                    if (value != null)
                    {
                        if (!validator.Validate(value.ToString()))
                        {
                            return new KeyValuePair<string, object>(validator.Label, value);
                        }
                        property.SetValue(this, Convert.ChangeType(validator.ApplyTransforms(value.ToString()), property.PropertyType), null);
                    }
                }
            }
            return new KeyValuePair<string, object>(StringTable.GetString11(), null);
        }

        protected virtual List<string> ExcludedColumns()
        {
            return new List<string>() { StringTable.ExcludedColumn1(), StringTable.ExcludedColumn2(), StringTable.ExcludedColumn3() };
        }

        /// <summary>
        /// A supplied list replaces the defaults rather than adding to them. Names must match
        /// property names exactly, including case.
        /// </summary>
        public Dictionary<string, object> ToExportData(List<string> customExcludedColumns = null)
        {
            if (customExcludedColumns == null)
            {
                customExcludedColumns = ExcludedColumns();
            }
            Dictionary<string, object> data = new Dictionary<string, object>();
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public))
            {
                if (property != null && !customExcludedColumns.Contains(property.Name))
                {
                    data[property.Name] = property.GetValue(this);
                }
            }
            return data;
        }

        /// <summary>
        /// Errors are caught per property, so one failed conversion leaves that property unchanged
        /// while the rest are still processed.
        /// </summary>
        public void SetNullFieldEmpty()
        {
            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public))
            {
                if (property != null)
                {
                    try
                    {
                        if (property.GetValue(this) == null)
                        {
                            property.SetValue(this, Convert.ChangeType(StringTable.GetString11(), property.PropertyType), null);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
