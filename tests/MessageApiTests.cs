using Nokia.RD.MessageAPI;
using Xunit;

namespace ServiceTool.Tests
{
    public class MessageApiTests
    {
        [Fact]
        public void IsiVersionsParseAndCompare()
        {
            Assert.True(new IsiVersion("001.002") < new IsiVersion("002.000"));
        }
    }
}
