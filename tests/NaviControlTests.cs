using Xunit;

namespace geoSync3.Tests
{
    public class NaviControlTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.True(true);
        }
    }
}
