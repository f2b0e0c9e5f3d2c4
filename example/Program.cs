// Does the native launcher's part: calls the gateways in order and prints what each answers.
// Usage: dotnet run --project example -- USER PASSWORD ACTIVATION-FILE [ASSEMBLY ...]
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using VALNOREN.LauncherLib.AppHost;
using VALNOREN.LauncherLib.Gateways;
using VALNOREN.LauncherLib.Services;
using VALNOREN.Shared.Client;

// Starts the web app before the sign-in below; its true or false answer is only printed, so a
// failed start still goes on to Login.
Console.WriteLine($"StartWebApp: {ApplicationHost.StartWebApp()}");
// Login answers null when the password is refused; fewer than two arguments throws
// IndexOutOfRangeException.
var user = await new AuthServices().Login(new LoginDto { User = new UserClient { Name = args[0], Password = args[1] } });
Console.WriteLine(user is null ? "Sign-in refused." : $"Signed in, token {user.Token}");

// Every argument after the third is read as an assembly file named by its file name without
// extension, so "lib/Plugin.dll" gives "Plugin".
var hostCommand = new ExecuteHostCommand
{
    HostAsmInfos = args.Skip(3).Select(path => new AsmInfo { Name = Path.GetFileNameWithoutExtension(path), Data = File.ReadAllBytes(path) }).ToArray()
};
Console.WriteLine($"InitAppHost: {ApplicationGateway.InitAppHost(hostCommand)}");
Console.WriteLine($"ExecuteHost: {ApplicationGateway.ExecuteHost(hostCommand)}");

var licenceCommand = new LicenceCommand { Command = "licence" };
Console.WriteLine($"InitContextService: {LicenseServiceGateway.InitContextService(licenceCommand)}");
// Completed by the first status callback; TrySetResult lets later callbacks pass without throwing.
var statusPrinted = new TaskCompletionSource();
LicenseServiceGateway.Subscribe("status", status =>
{
    Console.WriteLine($"Licence status changed: state {status.State}, user {status.User}");
    statusPrinted.TrySetResult();
});
Console.WriteLine($"StartService: {LicenseServiceGateway.StartService(licenceCommand)}");
var licensesStatus = LicenseServiceGateway.GetLicensesStatus(licenceCommand);
Console.WriteLine($"GetLicensesStatus: state {licensesStatus.State}, user {licensesStatus.User}");
// Throws TimeoutException if no status arrives within 10 seconds, ending the program before
// activation.
await statusPrinted.Task.WaitAsync(TimeSpan.FromSeconds(10));

// Added before ExecuteActivateclient so this function is told of that activation.
ActivatorLicenceGateway.AddFunction("example", notification => Console.WriteLine($"Function {notification.Name} told: activated {notification.Status.IsActivated}, status {notification.Status.Status}"));
var activatorStatus = ActivatorLicenceGateway.ExecuteActivateclient(new ActivatorCommand { Data = File.ReadAllBytes(args[2]) });
Console.WriteLine($"ExecuteActivateclient: activated {activatorStatus.IsActivated}, status {activatorStatus.Status}");
