using WinUI.Utils;
using Xunit;

namespace Tests.Communication
{
    public class ConnectionPresetsTests
    {
        [Theory]
        [InlineData("192.168.0.5", "http://192.168.0.5:22133/andro")]
        [InlineData("labserver:8080", "http://labserver:8080/andro")]
        [InlineData("http://labserver:8080/andro", "http://labserver:8080/andro")]
        public void TypedServerAddressBecomesTheServiceUrl(string typed, string url)
        {
            Assert.Equal(url, ConnectionPresets.NormalizeServerAddress(typed));
        }
    }
}
