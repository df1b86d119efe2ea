using Xunit;
namespace EapConverter.Tests
{
    public class ProbeTests
    {
        [Fact]
        public void ConfigDirFollowsEnv()
        {
            using (var dir = new TestDir())
            {
                Assert.StartsWith(dir.Path, Config.DirPath);
                Assert.Equal("EAP Converter", Resource.Application.ProductName);
            }
        }
    }
}
