using Vector.COMdbLib;
using Xunit;

namespace COMdbLib.Tests
{
    public class ManagerTests
    {
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        [InlineData(true, false)]
        public void CreatedManagerReportsVersionAndDisposes(bool useEx, bool isMasterClient)
        {
            IDBManager manager = useEx ? COMdbLibModule.CreateDBManagerEx(isMasterClient) : COMdbLibModule.CreateDBManager();
            Assert.NotNull(manager);
            uint major = 0, minor = 0, build = 0;
            string versionString = null;
            manager.GetVersionInfo(ref major, ref minor, ref build, ref versionString);
            Assert.Equal(2u, major);
            Assert.Equal(3u, minor);
            Assert.Equal(8u, build);
            Assert.Equal("2.3.8", versionString);
            Assert.Equal(0u, manager.Databases.Count);
            Assert.Equal(0u, manager.DBNetworks.Count);
            Assert.Equal(0u, manager.EnvVars.Count);
            manager.Delete();
        }
    }
}
