using System.Linq;
using Xunit;

namespace BewerbungAddin.Tests
{
    /// <summary>The HR service's database list and the check of the current configuration against it.</summary>
    public class ApiTests
    {
        public ApiTests()
        {
            Harness.CreateDatabase();
            Harness.Configure();
        }

        [Fact]
        public void DatabaseListComesFromTheLocalServiceAndIsEmptyForAWrongUrl()
        {
            Assert.Equal("http://localhost:33134", Api.Api.GetLocalApiUrl());
            var database = Assert.Single(Api.Api.GetCompleteDbListFromApi(Api.Api.GetLocalApiUrl()));
            Assert.Equal(new[] { "test-key", "HRTest", "127.0.0.1,14331", "HRTest" }, new[] { database.Key, database.Name, database.Server, database.Database });
            Assert.Empty(Api.Api.GetCompleteDbListFromApi("http://localhost:33134/falsch"));
        }

        [Fact]
        public void CurrentConfigIsOkOnlyForAListedKeyWithAWorkingLogin()
        {
            // Server and database are emptied first, so the asserts below see them filled from the
            // service's entry.
            Config.CurrentConfig.SqlServer = Config.CurrentConfig.Database = "";
            Assert.True(Api.Api.IsCurrentConfigOk(out string connection, out string error, out int userId));
            Assert.Equal(7, userId);
            Assert.Equal("127.0.0.1,14331", Config.CurrentConfig.SqlServer);
            Assert.Equal("HRTest", Config.CurrentConfig.Database);
            Assert.Contains("Initial Catalog=HRTest", connection);

            Harness.Configure(key: "unbekannt");
            Assert.False(Api.Api.IsCurrentConfigOk());

            // A wrong password fails at the SQL login, and the error carries that login's message.
            Harness.Configure(password: "falsch");
            Assert.False(Api.Api.IsCurrentConfigOk(out connection, out error, out userId));
            Assert.Contains("Login failed for user 'hr'", error);
        }
    }
}
