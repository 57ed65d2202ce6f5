/*
 * Helpers that find a record in comma-separated text by its first field and join chosen fields
 * into an institution code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RemoteSignatureClientService.Models;

static class SignatureFacadeUtility
{
    /// <summary>
    /// Reads the text line by line and splits each line on every comma. It returns the first row
    /// whose first field equals rowHeader exactly, or null when no row matches. A null or empty
    /// header throws ArgumentNullException.
    /// </summary>
    public static string[] FindRecord(this string textAll, string rowHeader)
    {
        if (String.IsNullOrEmpty(rowHeader))
        {
            throw new ArgumentNullException();
        }

        string line;
        using (var sr = new System.IO.StringReader(textAll))
        {
            while ((line = sr.ReadLine()) != null)
            {
                var row = line.Split(',');
                var isIndex = row.ElementAtOrDefault(0) == rowHeader;
                if (isIndex)
                {
                    return row;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Joins the fields at the given indexes in order, and an index past the end adds nothing. For
    /// example, record {"1","13","1","1234567"} with indexes 1,2,3 gives "1311234567". Passing no
    /// indexes gives "".
    /// </summary>
    public static string GetInstitutionCode(this string[] record, params int[] indexes)
    {
        List<string> code = new List<string>();
        foreach (var i in indexes)
        {
            code.Add(GetElement(record, i, String.Empty));
        }
        return string.Join("", code.ToArray());
    }

    private static string GetElement(string[] array, int index, string defaultValue = null)
    {
        if (array.Length <= index)
        {
            return defaultValue;
        }
        else
        {
            return array[index];
        }
    }
}
