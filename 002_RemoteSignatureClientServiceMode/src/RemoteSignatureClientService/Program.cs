/*
 * Configures and runs the web service. It sets up NLog as the only logging provider, controllers
 * with lowercase routes, and Swagger in Development. The "Config" section is bound both as
 * IOptions<Config> for the singleton helpers and as a local snapshot that drives setup decisions.
 * It registers the "signed" HTTP client, which uses TLS 1.2 or 1.3, strict server-certificate
 * validation, an optional default client certificate and an optional authenticated proxy. CORS and
 * HTTPS redirection are switched on by configuration flags. Setup errors are logged and rethrown,
 * and NLog is shut down on every exit path.
 */
using NLog;
using NLog.Web;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using RemoteSignatureClientService.Models;
using System;
using System.Net.Http;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Microsoft.Extensions.Configuration;

namespace RemoteSignatureClientService;

public class Program
{
    public static void Main(string[] args)
    {
        var logger = NLog.LogManager.Setup().LoadConfigurationFromAppSettings().GetCurrentClassLogger();
        logger.Debug("init main");

        try
        {
            // The Config snapshot read just below is used only during setup: by the handler
            // factory and by the CORS and HTTPS-redirection switches. Later edits to settings do
            // not reach those.
            var builder = WebApplication.CreateBuilder(args);

            // Add services to the container.
            var config = builder.Configuration.GetSection("Config").Get<Config>();
            builder.Services.AddControllers();

            // Learn more about configuring Swagger/OpenAPI at https://aka.ms/aspnetcore/swashbuckle
            builder.Services.AddEndpointsApiExplorer();
            builder.Services.AddSwaggerGen();

            // URLを小文字化する
            builder.Services.AddRouting(options => { options.LowercaseUrls = true; });

            //AppSettings.Jsonから読み取り
            builder.Services.AddOptions<Config>().Bind(builder.Configuration.GetSection("Config"));

            // DI
            builder.Services.AddSingleton<RemoteSignatureHelper>();
            // Both helpers are singletons. RemoteSignatureHelper loads its certificates in its
            // constructor, so that happens once, on first resolution.
            builder.Services.AddSingleton<DebugHelper>();

            //HTTPクライアント
            builder.Services.AddHttpClient("signed", client =>
            {
                // This 30-second limit applies to every request on the "signed" client, including
                // the EchoTime probe in DebugHelper.
                client.Timeout = TimeSpan.FromSeconds(30);
            }).ConfigurePrimaryHttpMessageHandler(() =>
            {
                // The server certificate is accepted only when there are no SSL policy errors.
                // Manual mode means only the certificates added to ClientCertificates below are
                // offered to the server.
                var handler = new HttpClientHandler()
                {
                    SslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13,
                    ServerCertificateCustomValidationCallback = (message, cert, chains, errors) => errors == SslPolicyErrors.None,
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                };

                // Only the default ClientCertificate is attached to this handler. The
                // per-institution ClientCertificates are loaded separately by
                // RemoteSignatureHelper.
                var certPath = config.Api.ClientCertificate?.Path;
                var password = config.Api.ClientCertificate?.Password;
                // Loaded when the handler is built, so a wrong path or password fails at the first
                // client creation, not at startup. Without a default certificate none is sent.
                if (!string.IsNullOrWhiteSpace(certPath))
                {
                    var cert = new X509Certificate2(certPath, password);
                    handler.ClientCertificates.Add(cert);
                }

                // A proxy is set only for a non-empty Url. Credentials are added only when User is
                // non-empty, and Password is passed as is.
                if (!string.IsNullOrEmpty(config.Proxy?.Url))
                {
                    var proxy = new WebProxy(config.Proxy.Url);
                    if (!string.IsNullOrEmpty(config.Proxy.User))
                    {
                        proxy.Credentials = new NetworkCredential(config.Proxy.User, config.Proxy.Password);
                    }
                    handler.Proxy = proxy;
                }

                return handler;
            });

            // Removing the default providers leaves NLog as the only logging sink.
            builder.Logging.ClearProviders();
            builder.Host.UseNLog();

            // CORS
            if (config.UseCors)
            {
                builder.Services.AddCorsFromAppSettings(options =>
                {
                    // Origins are bound from "Config:CorsOptions" when the service is registered.
                    // A missing section leaves Origins null, which CorsOptionSettings treats as
                    // any origin.
                    builder.Configuration.Bind("Config:CorsOptions", options);
                });
            }

            var app = builder.Build();

            // Configure the HTTP request pipeline.
            if (app.Environment.IsDevelopment())
            {
                app.UseSwagger();
                app.UseSwaggerUI();
            }

            // Redirection to HTTPS applies only when the flag is set and the environment is not
            // Development.
            if (config.UseHttpsRedirection && !app.Environment.IsDevelopment())
            {
                app.UseHttpsRedirection();
            }

            app.UseRouting();

            if (config.UseCors)
            {
                // UseCors sits after UseRouting and before UseAuthorization, the order ASP.NET
                // Core needs for endpoint-aware CORS.
                app.UseCors();
            }

            app.UseAuthorization();

            app.MapControllers();



            app.Run();
        }
        catch (Exception exception)
        {
            // NLog: catch setup errors
            logger.Error(exception, "Stopped program because of exception");
            // Rethrowing after logging lets the host exit with the original error instead of
            // continuing.
            throw;
        }
        finally
        {
            // Ensure to flush and stop internal timers/threads before application-exit (Avoid segmentation fault on Linux)
            NLog.LogManager.Shutdown();
        }
    }
}
