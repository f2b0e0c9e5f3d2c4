/*
 * Checks the licence gateways against a licence manager that refuses: the service reports the
 * Refused state to a subscriber and through GetLicensesStatus, and client activation notifies
 * every added function of the status it returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using VALNOREN.LauncherLib.Gateways;
using VALNOREN.Services.License.Activator;

using Xunit;

namespace VALNOREN.LauncherLib.Tests
{
    public class LicenceTests
    {
        [Fact]
        public async Task LicenceServiceNotifiesSubscriberOfRefusedState()
        {
            var command = new LicenceCommand { Command = "licence-service" };
            var received = new TaskCompletionSource<LicensesStatus>();

            // The subscriber is added before StartService, so a status sent on start can reach it.
            Assert.True(LicenseServiceGateway.InitContextService(command));
            LicenseServiceGateway.Subscribe("status", status => received.TrySetResult(status));
            Assert.True(LicenseServiceGateway.StartService(command));

            var notified = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // State is an int, so the enum is cast before comparing.
            Assert.Equal((int)ActivateState.Refused, notified.State);
            Assert.Equal((int)ActivateState.Refused, LicenseServiceGateway.GetLicensesStatus(command).State);
        }

        [Fact]
        public void ClientActivationIsRefusedAndEachAddedFunctionIsNotified()
        {
            var notifications = new List<ActivatorNotification>();
            // Both functions append to one list, so its order shows the order of notification.
            ActivatorLicenceGateway.AddFunction("first", notifications.Add);
            ActivatorLicenceGateway.AddFunction("second", notifications.Add);

            var status = ActivatorLicenceGateway.ExecuteActivateclient(new ActivatorCommand { Data = new byte[] { 1, 2, 3 } });

            Assert.False(status.IsActivated);
            Assert.Equal((int)ActivateState.Refused, status.Status);
            Assert.Equal(new[] { "first", "second" }, notifications.ConvertAll(notification => notification.Name));
            Assert.All(notifications, notification => Assert.Equal(status, notification.Status));
        }
    }
}
