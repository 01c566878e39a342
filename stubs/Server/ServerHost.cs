// Server stand-in (not the real backend): starts the app on Kestrel at 127.0.0.1, in-process or alone.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GamesMedia.Server.Routes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GamesMedia.Server
{
    public static class ServerHost
    {
        // Starts on 127.0.0.1:port (0: a free port) with the data of dataDir (null: DataDirectory()), keeping the tokens it
        // issues in keepDir (null: in memory only).
        public static ServerHandle Start(int port = 0, string dataDir = null, string keepDir = null)
        {
            return Start(port, dataDir, false, keepDir);
        }

        internal static ServerHandle Start(int port, string dataDir, bool ownConsole, string keepDir = null)
        {
            ServerState state = ServerState.Load(dataDir ?? DataDirectory(), keepDir);
            WebApplicationBuilder builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions
            {
                ApplicationName = "Server",
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.WebHost.UseKestrelCore().ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
            builder.Services.AddRoutingCore();
            builder.Logging.ClearProviders();
            builder.Logging.SetMinimumLevel(LogLevel.None);
            builder.Services.AddSingleton(state);
            // In-process the host program keeps Ctrl+C for itself.
            if (!ownConsole) builder.Services.AddSingleton<IHostLifetime, QuietLifetime>();
            WebApplication app = builder.Build();

            app.Use(LogAndGuard);
            app.Use((context, next) =>
            {
                // The scripts join hosts ending in "/" with routes starting with "/" ("//unify/...").
                string path = context.Request.Path.Value ?? "";
                if (path.Contains("//")) context.Request.Path = new PathString(Regex.Replace(path, "/{2,}", "/"));
                return next(context);
            });
            app.UseRouting();
            ServerRoutes.MapAll(app, state);

            app.StartAsync().GetAwaiter().GetResult();
            string address = app.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer>()
                .Features.Get<IServerAddressesFeature>().Addresses.First();
            return new ServerHandle(app, state, address.Replace("localhost", "127.0.0.1").TrimEnd('/'));
        }

        // The data folder: SERVER_DATA, else data/ next to the program, else the project's source folder.
        public static string DataDirectory()
        {
            string dir = Environment.GetEnvironmentVariable("SERVER_DATA");
            if (!string.IsNullOrEmpty(dir)) return dir;
            foreach (string candidate in new[]
            {
                Path.Combine(AppContext.BaseDirectory, "data"),
                Path.Combine(Path.GetDirectoryName(typeof(ServerHost).Assembly.Location) ?? "", "data"),
                typeof(ServerHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                    .Where(a => a.Key == "ServerDataDir").Select(a => a.Value).FirstOrDefault() ?? ""
            })
            {
                if (candidate.Length > 0 && File.Exists(Path.Combine(candidate, "users.json"))) return candidate;
            }
            throw new DirectoryNotFoundException("server stand-in: no data folder with users.json (set SERVER_DATA)");
        }

        // One line per request on standard output; an exception becomes a 500 with its message.
        static async Task LogAndGuard(HttpContext context, Func<Task> next)
        {
            string method = context.Request.Method;
            string error = "";
            try
            {
                await next();
            }
            catch (Exception e)
            {
                error = " " + e.GetType().Name + ": " + e.Message;
                if (!context.Response.HasStarted)
                {
                    context.Response.Clear();
                    context.Response.StatusCode = 500;
                    await context.Response.WriteAsync(e.GetType().Name + ": " + e.Message);
                }
            }
            Console.WriteLine("[server] " + method + " " + context.Request.Path.Value + " " + context.Response.StatusCode + error);
        }

        sealed class QuietLifetime : IHostLifetime
        {
            public Task WaitForStartAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }

            public Task StopAsync(CancellationToken cancellationToken) { return Task.CompletedTask; }
        }
    }

    // A running server: its address, its state, and Stop/Dispose.
    public sealed class ServerHandle : IDisposable
    {
        readonly WebApplication app;
        int stopped;

        internal ServerHandle(WebApplication app, ServerState state, string baseUrl)
        {
            this.app = app;
            State = state;
            BaseUrl = baseUrl;
            Port = new Uri(baseUrl).Port;
        }

        // e.g. "http://127.0.0.1:41234", no trailing slash.
        public string BaseUrl { get; }

        public int Port { get; }

        public ServerState State { get; }

        public string Url(string path) { return BaseUrl + "/" + path.TrimStart('/'); }

        // Blocks until the process is told to stop (Ctrl+C, SIGTERM) when started alone.
        public void WaitForShutdown() { app.WaitForShutdown(); }

        public void Stop()
        {
            if (Interlocked.Exchange(ref stopped, 1) != 0) return;
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
        }

        public void Dispose() { Stop(); }
    }
}
