/*
 * Gathers network diagnostics about the configured signing server and writes each result to the
 * debug log. Log parses the API URI into shared fields and then starts five independent probes on
 * background tasks: DNS lookup, netstat output, local TCP listeners, a ping-based route trace and
 * an HTTP EchoTime request. Each probe catches its own exceptions and logs them at Debug level, so
 * a missing tool or unreachable host affects only that probe's entry. The HTTP probe uses the
 * "signed" named client, so it goes through the same TLS, client-certificate and proxy setup as
 * real signing traffic.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace RemoteSignatureClientService.Models;

public class DebugHelper
{
    private readonly ILogger<DebugHelper> _logger;
    private readonly Config _config;
    private readonly IHttpClientFactory _clientFactory;

    /// <summary>
    /// These fields are set by Log before any probe starts and are then read from the background
    /// tasks.
    /// </summary>
    private Uri _uri;
    private Uri _echotimeUri;

    public DebugHelper(ILogger<DebugHelper> logger, IOptions<Config> config, IHttpClientFactory clientFactory)
    {
        _logger = logger;
        _config = config.Value;
        _clientFactory = clientFactory;
    }

    /// <summary>
    /// Starts every probe against the signing server in the background and returns at once.
    /// </summary>
    public void Log()
    {
        _uri = new Uri(_config.Api.Uri);
        _echotimeUri = new Uri(_uri, "v1/EchoTime");
        // The returned tasks are not awaited, so Log returns before any probe finishes and the
        // probe results arrive in any order.
        NsLookupLog();
        NetStatLog();
        TcpListenerLog();
        TraceRouteLog();
        EchoTimeLog();
    }

    private Task NsLookupLog()
    {
        return Task.Run(() =>
        {
            try
            {
                var res = GetNsLookup(_uri.Host);
                _logger.LogDebug($"NsLookup: {res}");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "NsLookup:");
            }
        });
    }

    private string GetNsLookup(string hostname)
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = "nslookup",
            Arguments = hostname,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardOutput = true,
        };

        using (var process = Process.Start(startInfo))
        {
            // Standard output is read to the end before WaitForExit, so a full pipe cannot stall
            // the child process. Standard error is not redirected and never reaches the log.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            return output;
        }
    }
    private Task NetStatLog()
    {
        return Task.Run(() =>
        {
            try
            {
                var res = GetNetStat();
                _logger.LogDebug($"NetStat: {res}");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "NetStat:");
            }
        });
    }

    private string GetNetStat()
    {
        var startInfo = new ProcessStartInfo
        {
            FileName = "netstat",
            Arguments = "-anio",
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardOutput = true,
        };

        using (var process = Process.Start(startInfo))
        {
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            return output;
        }
    }

    private Task TcpListenerLog()
    {
        return Task.Run(() =>
        {
            try
            {
                // GetTcpListeners is lazy. The listener query actually runs inside String.Join
                // below, which keeps any exception inside this try block.
                var res = GetTcpListeners();
                _logger.LogDebug($"TcpListener: {String.Join(", ", res)}");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "TcpListener:");
            }
        });
    }

    private IEnumerable<string> GetTcpListeners()
    {
        var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
        var tcpListeners = ipGlobalProperties.GetActiveTcpListeners();
        foreach (var r in tcpListeners)
        {
            yield return $"{r.Address}:{r.Port}";
        }
    }

    private Task TraceRouteLog()
    {
        return Task.Run(() =>
        {
            try
            {
                // GetTraceRoute is an iterator, so every ping is sent while String.Join enumerates
                // it, still inside this try block.
                var hosts = GetTraceRoute(_uri.Host);
                _logger.LogDebug($"TraceRoute: {String.Join(", ", hosts)}");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "TraceRoute:");
            }
        });
    }

    private IEnumerable<string> GetTraceRoute(string hostname)
    {
        // following are similar to the defaults in the "traceroute" unix command.
        const int timeout = 10000;
        const int maxTTL = 30;
        const int bufferSize = 32;

        var buffer = new byte[bufferSize];
        new Random().NextBytes(buffer);

        using (var pinger = new Ping())
        {
            // Each pass raises the TTL by one, so the reply comes from the next router along the
            // path. Payload fragmentation is disabled.
            for (int ttl = 1; ttl <= maxTTL; ttl++)
            {
                var options = new PingOptions(ttl, true);
                var reply = pinger.Send(hostname, timeout, buffer, options);
                // Success and TtlExpired yield the replying address. TimedOut yields the address
                // with " TimeOut". Any other status yields nothing for that hop.
                if (reply.Status == IPStatus.Success || reply.Status == IPStatus.TtlExpired)
                {
                    yield return $"{reply.Address}";
                }
                else if (reply.Status == IPStatus.TimedOut)
                {
                    yield return $"{reply.Address} TimeOut";
                }

                // Tracing continues only while hops answer TtlExpired. For example, TtlExpired,
                // TtlExpired, Success gives three addresses and stops. A timeout at hop 4 ends the
                // trace there, even if later hops would answer.
                if (reply.Status != IPStatus.TtlExpired)
                { break; }
            }
        }
    }


    private Task EchoTimeLog()
    {
        return Task.Run(async () =>
        {
            try
            {
                var res = await GetEchoTime(_echotimeUri);
                _logger.LogDebug($"EchoTime: {res}");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "EchoTime:");
            }
        });
    }
    private async Task<string> GetEchoTime(Uri uri)
    {
        var httpClient = _clientFactory.CreateClient("signed");
        // Non-success status codes are not thrown. The status and body are logged together, so an
        // error page from the server still shows up.
        var response = await httpClient.GetAsync(uri);
        var responseBody = await response.Content.ReadAsStringAsync();
        return $"{response.StatusCode}, {responseBody}";
    }
}
