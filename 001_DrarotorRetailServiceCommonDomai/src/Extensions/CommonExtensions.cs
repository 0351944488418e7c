/*
 * Helpers for turning image bytes into a displayable source and for testing a HashSet against
 * several candidate values.
 */
namespace Drarotor.RetailService.Common.Domain.Extensions
{
    using System;
    using System.Collections.Generic;

    public static class CommonExtensions
    {
        /// <summary>
        /// Non-empty bytes become a data URI that is always labelled image/jpeg, whatever the real
        /// format. Null or empty input gets the NoImage path instead.
        /// </summary>
        public static string ToBase64String(this byte[] file)
        {
            if (file == null || file.Length == 0)
            {
                return Constants.NoImage;
            }

            string imageBase64Data = Convert.ToBase64String(file);
            return string.Format("data:image/jpeg;base64,{0}", imageBase64Data);
        }

        public static bool ContainsAny<T>(this HashSet<T> obj, params T[] args)
        {
            foreach (T arg in args)
            {
                if (obj.Contains(arg))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the set has exactly one element and that element is among args.
        /// For example, {A} with (A, B) gives true, while {A, B} gives false.
        /// </summary>
        public static bool ContainsOnlyOne<T>(this HashSet<T> obj, params T[] args)
        {
            if (obj.Count != 1)
            {
                return false;
            }

            return ContainsAny(obj, args);
        }
    }
}
