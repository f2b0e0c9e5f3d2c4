/*
 * Signs in through AuthServices against the web app started by ApplicationHost, with the user's
 * password given as a Users setting. The assembly attribute runs all tests one at a time, since
 * they change process environment variables and ports.
 */
using System;
using System.Threading.Tasks;

using VALNOREN.LauncherLib.AppHost;
using VALNOREN.LauncherLib.Services;
using VALNOREN.Shared.Client;

using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALNOREN.LauncherLib.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task LoginAnswersTokenForSettingsUserAndDefaultForWrongPasswordAndBusyPortFailsStart()
        {
            // Becomes the setting Users:alice, the password the token endpoint compares.
            Environment.SetEnvironmentVariable("Users__alice", "secret");
            Assert.True(ApplicationHost.StartWebApp());
            var authServices = new AuthServices();

            var user = await authServices.Login(new LoginDto { User = new UserClient { Name = "alice", Password = "secret" } });
            var refused = await authServices.Login(new LoginDto { User = new UserClient { Name = "alice", Password = "wrong" } });

            Assert.False(string.IsNullOrEmpty(user.Token));
            Assert.Null(refused);
            // A second start fails while the first server still holds the port.
            Assert.False(ApplicationHost.StartWebApp());
        }
    }
}
