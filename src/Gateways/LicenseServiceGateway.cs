using Akka.Actor;
using Akka.Event;

using VALNOREN.LauncherLib.AppHost;

using static VALNOREN.LauncherLib.AppHost.ApplicationHost;

namespace VALNOREN.LauncherLib.Gateways
{
    /// <summary>
    /// Licence service entry points for native callers. The delegate types mirror the static
    /// methods below.
    /// </summary>
    public static class LicenseServiceGateway
    {
        public delegate bool InitContextDelegate(LicenceCommand command);

        public delegate bool StartLicenceServiceDelegate(LicenceCommand command);

        public delegate LicensesStatus GetLicenseStateDelegate(LicenceCommand command);

        public delegate void LicenseStatusChanged(LicensesStatus status);

        public delegate void SusbcribeLicenceEvents(string eventName, LicenseStatusChanged statusChanged);

        public static bool InitContextService(LicenceCommand command)
        {
            return false;
        }

        public static bool StartService(LicenceCommand command)
        {
            return false;
        }

        public static LicensesStatus GetLicensesStatus(LicenceCommand licenceCommand)
        {
            return default;
        }

        public static void Subscribe(string eventName, LicenseStatusChanged licenseStatusChanged)
        {
          
        }

        /// <summary>
        /// An actor whose RequestSubscribe message pairs an event name with the callback to notify.
        /// </summary>
        class UnmanageSusbscriptor : ReceiveActor 
        { 
            public class RequestSubscribe
            {
                public LicenseStatusChanged Subscriber
                {
                    get; set;
                }

                public string EventName
                {
                    get; set;
                }
            }
        }
    }
}
