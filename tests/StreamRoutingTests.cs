/*
 * Checks the STREAM_ROUTING_ module. xUnit builds a new test class for each test, so every test
 * starts with a fresh module whose only filled locations are 2 and 7. DESTINATION_[n] chooses
 * which STREAM_LOCATION_ is copied to STREAM_DESTINATION_[n], and STREAM_ACTIVE_[n] is matched
 * back to a location index on DESTINATION_FB_[n].
 */
using Crestron.Logos.SplusObjects;
using UserModule_STREAM_ROUTING_;
using Xunit;

public class StreamRoutingTests
{
    private readonly UserModuleClass_STREAM_ROUTING_ module = new UserModuleClass_STREAM_ROUTING_("STREAM_ROUTING_", "2", CrestronStringEncoding.eEncodingASCII);
    private readonly Host host;

    public StreamRoutingTests()
    {
        host = new Host("STREAM_ROUTING_", module);
        host.Set("STREAM_LOCATION_[2]", "rtsp://tx2/video");
        host.Set("STREAM_LOCATION_[7]", "rtsp://tx7/video");
    }

    [Fact]
    public void RoutesTheLocationToTheDestinationAndClearsIt()
    {
        // Setting destination 3 to index 7 copies location 7's text to STREAM_DESTINATION_[3].
        // Destination 7 is a separate output and stays empty.
        host.Set("DESTINATION_[3]", "7");
        Assert.Equal("rtsp://tx7/video", host["STREAM_DESTINATION_[3]"]);
        Assert.Equal("", host["STREAM_DESTINATION_[7]"]);

        // Index 0 names no location, so destination 3 is cleared.
        host.Set("DESTINATION_[3]", "0");
        Assert.Equal("", host["STREAM_DESTINATION_[3]"]);

        // Location 5 was never set, so choosing it right after 2 leaves the destination empty
        // instead of still holding location 2's stream.
        host.Set("DESTINATION_[3]", "2");
        host.Set("DESTINATION_[3]", "5");
        Assert.Equal("", host["STREAM_DESTINATION_[3]"]);
    }

    [Fact]
    public void ActiveStreamGivesTheIndexOfItsLocation()
    {
        // STREAM_ACTIVE_[12] equals location 7, so feedback 12 reads 7. Index 2, whose active
        // stream was never set, stays at 0.
        host.Set("STREAM_ACTIVE_[12]", "rtsp://tx7/video");
        Assert.Equal("7", host["DESTINATION_FB_[12]"]);
        Assert.Equal("0", host["DESTINATION_FB_[2]"]);

        // An empty active stream gives 0 and matches no location, even though every location
        // except 2 and 7 is also empty.
        host.Set("STREAM_ACTIVE_[12]", "");
        Assert.Equal("0", host["DESTINATION_FB_[12]"]);
    }

    [Fact]
    public void StartClearsEveryDestination()
    {
        for (int i = 1; i <= 12; i++)
            host.Set("DESTINATION_[" + i + "]", "2");

        // FunctionMain, the module's start, is called directly once all twelve destinations hold
        // 2.
        module.FunctionMain(null);

        for (int i = 1; i <= 12; i++)
            Assert.Equal("", host["STREAM_DESTINATION_[" + i + "]"]);
    }
}
