/*
 * Covers the free functions. IsCompatible returns Compatible for an equal protocol version,
 * OutdatedVersion for a lower or missing one, and IncompatibleNewVersion for a higher one. The two
 * BLE UUIDs parse as distinct GUIDs.
 */
using InterShareSdk;

namespace InterShareSdk.Tests;

public class FunctionTests {
    [Theory]
    [InlineData(Helpers.StandInProtocolVersion, VersionCompatibility.Compatible)]
    [InlineData(Helpers.StandInProtocolVersion - 1, VersionCompatibility.OutdatedVersion)]
    [InlineData(Helpers.StandInProtocolVersion + 1, VersionCompatibility.IncompatibleNewVersion)]
    [InlineData(null, VersionCompatibility.OutdatedVersion)]
    public void IsCompatibleComparesTheProtocolVersion(uint? protocolVersion, VersionCompatibility expected) {
        Assert.Equal(expected, InterShareSdkMethods.IsCompatible(Helpers.NewDevice("other", protocolVersion)));
    }

    [Fact]
    public void BleUuidsAndLogFile() {
        var service = Guid.Parse(InterShareSdkMethods.GetBleServiceUuid());
        var characteristic = Guid.Parse(InterShareSdkMethods.GetBleDiscoveryCharacteristicUuid());
        Assert.NotEqual(service, characteristic);
        var log = InterShareSdkMethods.GetLogFilePathStr();
        // Asking for the log path is itself logged, so the file already holds that line when it is
        // read.
        Assert.Contains("log file path asked for", File.ReadAllText(log));
    }
}
