/*
 * Collects messages per field name, with the reserved key "summary" for messages not tied to a
 * field. SetFieldError and SetSummaryError add messages, the Has properties inspect them, and
 * ClearErrors empties the lists but keeps the keys. BaseResponse and several models inherit it, so
 * each of them carries this same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drarotor.RetailService.Common.Domain.Extensions;

namespace Drarotor.RetailService.Mobile.Domain
{
    public class BaseError
    {
        const string _summaryErrors = "summary";

        public Dictionary<string, List<string>> Errors { get; private set; }

        public BaseError()
        {
            // Case-insensitive, so "Name" and "name" share one list; the other constructor keeps
            // whatever comparer the passed dictionary has.
            Errors = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        }

        public BaseError(Dictionary<string, List<string>> errors)
        {
            Errors = errors;
        }

        public bool HasFieldErrors
        {
            get
            {
                foreach (var err in Errors)
                {
                    // The summary key is counted too, so a summary message alone makes this true.
                    if (err.Value != null && err.Value.Count > 0)
                        return true;
                }

                return false;
            }
        }
        public bool HasSummaryErrors
        {
            get
            {
                return Errors.ContainsKey(_summaryErrors) && Errors[_summaryErrors].Count > 0;
            }
        }
        public bool HasErrors
        {
            get
            {
                return HasSummaryErrors || HasFieldErrors;
            }
        }

        public void SetSummaryError(string message)
        {
            SetFieldError(_summaryErrors, message);
        }

        /// <summary>
        /// Adds a message under the field, skipping exact duplicates. The key is stored camel-cased
        /// unless the name as given already has an entry, in which case that entry is used.
        /// </summary>
        public void SetFieldError(string fieldName, string message)
        {
            var key = Errors.ContainsKey(fieldName) ? fieldName : fieldName.ToCamelCase();
            if (!Errors.ContainsKey(key))
                Errors.Add(key, new List<string>());

            // String == is ordinal, so "Required" and "required" are both kept.
            if (!Errors[key].Any(e => e == message))
                Errors[key].Add(message);
        }

        public void ClearErrors()
        {
            // Keys stay, so BaseResponse.IsSuccess, which counts keys, remains false afterwards.
            foreach (var err in Errors)
                err.Value.Clear();
        }

        public List<string> GetFieldError(string fieldName)
        {
            if (Errors.ContainsKey(fieldName))
            {
                // Returns the stored list itself, so adding to it changes Errors; an absent name
                // gives null, not an empty list.
                return Errors[fieldName];
            }
            return null;
        }

        public List<string> GetSummaryErrors()
        {
            return GetFieldError(_summaryErrors);
        }
    }
}
