// Stand-in for a Matrox ConvertIP device: the REST endpoints that MatroxCIP calls, served on 127.0.0.1 over HTTPS
// with a self-signed certificate made at start and written to device.crt in the folder it runs in, for the client to
// trust; its state is kept in memory. It prints one line for each request.
// Command line: [port] [username] [password] [receiver|transmitter], by default 8443 admin admin receiver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public record Login(string username, string password, bool closeExistingSessions);

public class Device
{
    public readonly WebApplication App;
    public bool IsRX;
    public int Reboots;
    public string Master;
    public readonly Dictionary<string, string> Streams = new Dictionary<string, string>
    {
        ["video"] = "{\"enable\":false,\"sdpUrl\":\"\"}",
        ["audio"] = "{\"enable\":false,\"sdpUrl\":\"\"}",
    };
    private readonly HashSet<string> sessions = new HashSet<string>();

    public static void Main(string[] args)
    {
        new Device(args.Length > 0 ? int.Parse(args[0]) : 8443, args.Length > 1 ? args[1] : "admin",
            args.Length > 2 ? args[2] : "admin", args.Length > 3 ? args[3] : "receiver").App.Run();
    }

    public Device(int port, string username, string password, string role)
    {
        IsRX = role == "receiver";
        using RSA key = RSA.Create(2048);
        CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        X509Certificate2 certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
        File.WriteAllText("device.crt", certificate.ExportCertificatePem());

        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port, listen => listen.UseHttps(certificate)));
        App = builder.Build();

        App.Use(async (context, next) =>
        {
            if (context.Request.Path.StartsWithSegments("/device") && !sessions.Contains(context.Request.Cookies["session"] ?? ""))
                context.Response.StatusCode = 401;
            else
                await next();
            Console.WriteLine(context.Request.Method + " " + context.Request.Path + " " + context.Response.StatusCode);
        });
        App.MapGet("/api/version", () => Results.Ok());
        App.MapPost("/user/login", (Login login, HttpContext context) =>
        {
            if (login.username != username || login.password != password)
                return Results.Unauthorized();
            if (login.closeExistingSessions)
                sessions.Clear();
            string session = Guid.NewGuid().ToString("N");
            sessions.Add(session);
            context.Response.Cookies.Append("session", session);
            return Results.Ok();
        });
        App.MapGet("/device/caps", () => Results.Json(new { isRX = IsRX }));
        App.MapGet("/device/settings/streams/{kind}/0", (string kind) => Results.Content(Streams[kind], "application/json"));
        App.MapPost("/device/settings/streams/{kind}/0", async (string kind, HttpRequest body) =>
        {
            Streams[kind] = await new StreamReader(body.Body).ReadToEndAsync();
            return Results.Ok();
        });
        App.MapPost("/device/settings/streams/master", async (HttpRequest body) =>
        {
            Master = await new StreamReader(body.Body).ReadToEndAsync();
            return Results.Ok();
        });
        // Only counts the call: the server goes on with the same sessions and stream settings,
        // whereas a real device restarts and cannot be reached for a while.
        App.MapPost("/device/reboot", () =>
        {
            Reboots++;
            return Results.Ok();
        });
    }
}
