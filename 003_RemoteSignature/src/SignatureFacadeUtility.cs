/*
 * Extension helpers that let the CSV facades find a record by its first field and join selected
 * fields into a hyphenated institution code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RemoteSignature
{
    internal static class SignatureFacadeUtility
    {
        /// <summary>
        /// Returns the first line whose first field equals rowHeader exactly, splitting on every
        /// comma with no quote handling. Returns null when no line matches.
        /// </summary>
        public static string[] FindRecord(this string textAll, string rowHeader)
        {
            if (string.IsNullOrEmpty(rowHeader))
            {
                throw new ArgumentNullException();
            }

            string text;
            using (var reader = new StringReader(textAll))
            {
                while ((text = reader.ReadLine()) != null)
                {
                    var record = text.Split(',');
                    if (record.ElementAtOrDefault(0) != rowHeader)
                    {
                        continue;
                    }

                    return record;
                }
            }

            return null;
        }

        public static string GetInstitutionCode(this string[] record, params int[] indexes)
        {
            var list = new List<string>();
            foreach (var index in indexes)
            {
                list.Add(GetElement(record, index, string.Empty));
            }
            // Fields past the end become empty strings, so each requested index still adds a slot
            // between hyphens.
            return string.Join("-", list.ToArray());
        }

        private static string GetElement(string[] array, int index, string defaultValue = null)
        {
            if (array.Length <= index)
            {
                return defaultValue;
            }

            return array[index];
        }
    }
}
