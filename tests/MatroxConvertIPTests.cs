/*
 * Runs the MATROXCONVERTIP S+ module against a Device on the loopback port and checks its outputs
 * after each input. DeviceFixture starts one Device for the whole class, with user admin and
 * password secret, and trusts its certificate while the tests run. Every test shares that device,
 * so each one sets the stream state it reads instead of relying on the values the device starts
 * with. Connect builds a module for each test and sets its connection inputs. WaitFor polls for
 * outputs that change on the module's own timers, while the effects of a Set are asserted straight
 * away.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Crestron.Logos.SplusObjects;
using UserModule_MATROXCONVERTIP;
using Xunit;

/// <summary>
/// xUnit creates this once for MatroxConvertIPTests and disposes it after the last test, so every
/// test talks to the same Device and sees whatever earlier tests left in its Streams, Master and
/// Reboots.
/// </summary>
public class DeviceFixture : IDisposable
{
    public const int Port = 18443;
    public readonly Device Device = new Device(Port, "admin", "secret", "receiver");
    private readonly X509Certificate2 Certificate = X509Certificate2.CreateFromPem(File.ReadAllText("device.crt"));
    private readonly X509Store Trusted = new X509Store(StoreName.Root, StoreLocation.CurrentUser);

    public DeviceFixture()
    {
        // Adding the self-signed certificate to the current user's root store lets HttpsClient's
        // chain check accept it while PeerVerification is on, although a new certificate is made
        // on every run.
        Trusted.Open(OpenFlags.ReadWrite);
        Trusted.Add(Certificate);
        Device.App.StartAsync().Wait();
    }

    public void Dispose()
    {
        // The certificate is taken out of the store before the server stops; without this step
        // each run would leave another self-signed certificate trusted.
        Trusted.Remove(Certificate);
        Trusted.Dispose();
        Device.App.StopAsync().Wait();
    }
}

public class MatroxConvertIPTests : IClassFixture<DeviceFixture>
{
    private readonly Device device;
    private readonly string address;

    public MatroxConvertIPTests(DeviceFixture fixture)
    {
        device = fixture.Device;
        address = "127.0.0.1:" + DeviceFixture.Port;
    }

    /// <summary>
    /// Each call makes a separate module with its own Host, so the three modules in one test keep
    /// separate inputs and outputs.
    /// </summary>
    private static Host Connect(string address, string username, string password)
    {
        Host host = new Host("MATROXCONVERTIP", new UserModuleClass_MATROXCONVERTIP("MATROXCONVERTIP", "1", CrestronStringEncoding.eEncodingASCII));
        host.Set("IP_HOSTNAME", address);
        host.Set("USERNAME", username);
        host.Set("PASSWORD", password);
        return host;
    }

    /// <summary>
    /// Polls every 100 ms for up to 10 seconds for outputs that the module's timers change, then
    /// asserts, so a timeout fails and shows both the expected value and the last value seen.
    /// </summary>
    private static void WaitFor(Host host, string output, string value)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (host[output] != value && watch.Elapsed < TimeSpan.FromSeconds(10))
            Thread.Sleep(100);
        Assert.Equal(value, host[output]);
    }

    [Fact]
    public void HeartbeatShowsWhetherTheDeviceIsOnline()
    {
        // Video is enabled on the shared device, so a successful read shows VIDEO_STREAM_ENABLED
        // as 1 before offline loses the device.
        device.Streams["video"] = "{\"enable\":true,\"sdpUrl\":\"http://tx/video.sdp\"}";
        Host online = Connect(address, "admin", "secret");
        Host offline = Connect(address, "admin", "secret");
        // offline reads the device once while its address still works, so the asserts below show
        // the heartbeat clearing values that had been set, not values that were never read.
        offline.Set("REFRESH", "");
        Assert.Equal("1", offline["VIDEO_STREAM_ENABLED"]);
        // Nothing listens on port 1 of the loopback here, so offline's later requests fail to
        // connect.
        offline.Set("IP_HOSTNAME", "127.0.0.1:1");
        // An empty password is enough for the module to report that the connection data is
        // incomplete.
        Host incomplete = Connect(address, "admin", "");

        WaitFor(online, "ONLINE_FB", "1");
        Assert.Equal("0", online["BUSY"]);
        WaitFor(offline, "BUSY", "1");
        Assert.Equal("0", offline["ONLINE_FB"]);
        Assert.Equal("", offline["VIDEO_STREAM_URL"]);
        Assert.Equal("0", offline["VIDEO_STREAM_ENABLED"]);
        // These are checked only after the waits above, so the incomplete module has had as much
        // time to run as the other two.
        Assert.Equal("Connection data is incomplete. Check IP, username and password", incomplete["ERROR"]);
        Assert.Equal("1", incomplete["SHOW_ERROR"]);
    }

    [Fact]
    public void RefreshReadsTheDevice()
    {
        device.Streams["video"] = "{\"enable\":true,\"sdpUrl\":\"http://tx/video.sdp\"}";
        device.Streams["audio"] = "{\"enable\":false,\"sdpUrl\":\"http://tx/audio.sdp\"}";
        Host host = Connect(address, "admin", "secret");

        host.Set("REFRESH", "");
        Assert.Equal("1", host["DEVICE_IS_RECEIVER"]);
        Assert.Equal("0", host["DEVICE_IS_TRANSMITTER"]);
        Assert.Equal("http://tx/video.sdp", host["VIDEO_STREAM_URL"]);
        Assert.Equal("1", host["VIDEO_STREAM_ENABLED"]);
        Assert.Equal("http://tx/audio.sdp", host["AUDIO_STREAM_URL"]);
        Assert.Equal("0", host["AUDIO_STREAM_ENABLED"]);
        Assert.Equal("0", host["BUSY"]);

        // IsRX is switched off for this one refresh and restored before the asserts, because the
        // device is shared; the outputs keep what that refresh read.
        device.IsRX = false;
        host.Set("REFRESH", "");
        device.IsRX = true;
        Assert.Equal("0", host["DEVICE_IS_RECEIVER"]);
        Assert.Equal("1", host["DEVICE_IS_TRANSMITTER"]);
    }

    [Fact]
    public void RxUrlsSetTheStreamsOnTheDevice()
    {
        Host host = Connect(address, "admin", "secret");

        host.Set("RX_VIDEO_STREAM_URL", "http://tx1/video.sdp");
        Assert.Equal("{\"enable\":true,\"sdpUrl\":\"http://tx1/video.sdp\"}", device.Streams["video"]);
        Assert.Contains("\"connectionMode\":\"sdp\"", device.Master);
        Assert.Equal("http://tx1/video.sdp", host["VIDEO_STREAM_URL"]);
        Assert.Equal("1", host["VIDEO_STREAM_ENABLED"]);

        host.Set("RX_AUDIO_STREAM_URL", "http://tx1/audio.sdp");
        Assert.Equal("http://tx1/audio.sdp", host["AUDIO_STREAM_URL"]);
        Assert.Equal("1", host["AUDIO_STREAM_ENABLED"]);

        // A value such as x clears video on the device in the same way that the empty URL clears
        // audio: enable becomes false and sdpUrl becomes empty.
        host.Set("RX_VIDEO_STREAM_URL", "x");
        host.Set("RX_AUDIO_STREAM_URL", "");
        Assert.Equal("{\"enable\":false,\"sdpUrl\":\"\"}", device.Streams["video"]);
        Assert.Equal("", host["VIDEO_STREAM_URL"]);
        Assert.Equal("0", host["VIDEO_STREAM_ENABLED"]);
        Assert.Equal("", host["AUDIO_STREAM_URL"]);
        Assert.Equal("0", host["AUDIO_STREAM_ENABLED"]);
        Assert.Equal("0", host["BUSY"]);
    }

    [Fact]
    public void RebootRebootsTheDevice()
    {
        // The count is compared with its value before the call, because other tests on the shared
        // device may already have rebooted it.
        int reboots = device.Reboots;
        Host host = Connect(address, "admin", "secret");

        host.Set("REBOOT", "");
        Assert.Equal(reboots + 1, device.Reboots);
    }

    [Fact]
    public void FailedLoginShowsAnErrorUntilClosed()
    {
        Host host = Connect(address, "admin", "wrong");

        // The device answers 401 to the wrong password, and the module reports this as a failed
        // GetData with BUSY back at 0.
        host.Set("REFRESH", "");
        Assert.Equal("GetData command Failed", host["ERROR"]);
        Assert.Equal("1", host["SHOW_ERROR"]);
        Assert.Equal("0", host["BUSY"]);

        host.Set("CLOSE_ERROR", "");
        Assert.Equal("", host["ERROR"]);
        Assert.Equal("0", host["SHOW_ERROR"]);
    }
}
