/*
 * Turns configured origins into CORS policy values. No origins, or any "*" entry, means any
 * origin. Otherwise every origin is checked and returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RemoteSignatureClientService.Models;

public class CorsOptionSettings
{
    public IEnumerable<string> Origins { get; set; }

    public bool AllowAnyOrigins => Origins?.Any() != true || Origins.Contains("*");

    public IEnumerable<string> GetOrigins()
    {
        if (AllowAnyOrigins)
        {
            yield return "*";
        }
        else
        {
            // The method is an iterator, so the check and the FormatException happen only when the
            // result is enumerated. The exception message lists all configured origins, not just
            // the bad one.
            foreach (var origin in Origins)
            {
                if (!IsHttpOrigin(origin))
                {
                    throw new FormatException("Invalid origin value in [" + string.Join(",", Origins) + "]");
                }
                yield return origin;
            }
        }
    }

    private static bool IsHttpOrigin(string value)
    {
        // The host part allows no '/', so an origin with a path or a trailing slash fails. A port
        // or a bracketed IPv6 host passes.
        return Regex.IsMatch(value, "^https?:\\/\\/[a-z0-9-_.\\[\\]:]+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
