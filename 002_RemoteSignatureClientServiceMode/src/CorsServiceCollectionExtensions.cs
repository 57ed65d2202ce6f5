/*
 * Registers a default CORS policy, allowing any method and header, from CorsOptionSettings that
 * the caller's callback fills in.
 */
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;

namespace RemoteSignatureClientService.Models;

public static class CorsServiceCollectionExtensions
{
    public static IServiceCollection AddCorsFromAppSettings(this IServiceCollection servcies, Action<CorsOptionSettings> coonfigureAction = null)
    {
        var appsettings = new CorsOptionSettings();

        coonfigureAction?.Invoke(appsettings);

        servcies.AddCors(options =>
        {
            options.AddDefaultPolicy(policy =>
            {
                // The callback above runs at once. This policy lambda runs only when CorsOptions
                // is first built, so an invalid origin throws at that point.
                policy.WithOrigins(appsettings.GetOrigins().ToArray())
                    .AllowAnyMethod()
                    .AllowAnyHeader();
                // Credentials are allowed only with explicit origins, because ASP.NET Core rejects
                // a policy that combines credentials with a wildcard origin.
                if (!appsettings.AllowAnyOrigins)
                {
                    policy.AllowCredentials();
                }
            });
        });
        return servcies;
    }
}
