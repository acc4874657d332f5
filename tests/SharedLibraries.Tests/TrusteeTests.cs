using Obnevio.AuditAnalytics.TrusteeService.Controllers;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UserDirectory;
using Xunit;

namespace SharedLibraries.Tests
{
    public class TrusteeTests
    {
        [Fact]
        public async Task AutoCompleteAndUserLookUpAnswerFromTheDirectoryFile()
        {
            var file = Path.Combine(Path.GetTempPath(), "users-" + Guid.NewGuid() + ".json");
            File.WriteAllText(file, @"[
                { ""Sid"": ""S-1-5-21-1"", ""Name"": ""alice"", ""DisplayName"": ""Alice Smith"", ""Domain"": ""CORP"", ""IsUser"": true },
                { ""Sid"": ""S-1-5-21-2"", ""Name"": ""albums"", ""DisplayName"": ""Album Team"", ""Domain"": ""CORP"", ""IsUser"": false },
                { ""Sid"": ""S-1-5-21-3"", ""Name"": ""bob"", ""DisplayName"": ""Bob Jones"", ""Domain"": ""CORP"", ""IsUser"": true }]");
            var directory = new FileUserDirectory(file);
            var controller = new TrusteeController(directory, directory);

            var suggestions = (await controller.AutoComplete("c1", new TrusteeAutoCompleteInput("AL", false))).ToArray();
            Assert.Equal(new[] { @"CORP\alice", @"CORP\albums" }, suggestions.Select(s => s.Name));
            Assert.Equal("alice", Assert.Single(await controller.AutoComplete("c1", new TrusteeAutoCompleteInput("alice", true))).Name);

            Assert.Equal("Bob Jones", (await controller.GetUser("c1", "S-1-5-21-3")).DisplayName);
            Assert.Null(await controller.GetUser("c1", "albums"));
        }
    }
}
