/*
 * Exposes the licence service as static, delegate-shaped calls backed by an Akka.NET actor system.
 * InitContextService must run first. It creates the system kept in
 * ApplicationHost.LicenceActorSystem and a subscriptor actor that receives each LicensesStatus
 * published on the event stream. Subscribe registers callbacks with that actor. StartService runs
 * activation and publishes the current status, so each registered callback hears of it.
 */
using System.Collections.Generic;

using Akka.Actor;
using Akka.Event;

using VALNOREN.LauncherLib.AppHost;

using static VALNOREN.LauncherLib.AppHost.ApplicationHost;

namespace VALNOREN.LauncherLib.Gateways
{
    public static class LicenseServiceGateway
    {
        public delegate bool InitContextDelegate(LicenceCommand command);

        public delegate bool StartLicenceServiceDelegate(LicenceCommand command);

        public delegate LicensesStatus GetLicenseStateDelegate(LicenceCommand command);

        public delegate void LicenseStatusChanged(LicensesStatus status);

        public delegate void SusbcribeLicenceEvents(string eventName, LicenseStatusChanged statusChanged);

        /// <summary>
        /// Null until InitContextService runs; Subscribe needs it set.
        /// </summary>
        private static IActorRef subscriptor;

        /// <summary>
        /// Creates the licence service's actor system, named by the command, and its subscriptor.
        /// </summary>
        public static bool InitContextService(LicenceCommand command)
        {
            // ActorSystem.Create throws unless Command holds a valid actor system name.
            LicenceActorSystem = ActorSystem.Create(command.Command);
            subscriptor = LicenceActorSystem.ActorOf(Props.Create<UnmanageSusbscriptor>());
            LicenceActorSystem.EventStream.Subscribe(subscriptor, typeof(LicensesStatus));
            return true;
        }

        /// <summary>
        /// Runs the validation and publishes the resulting status to the subscribers.
        /// </summary>
        public static bool StartService(LicenceCommand command)
        {
            LicenceValidatorManagement.ExecuteActivation();
            // Publish only queues the status, so callbacks run later on the subscriptor's thread,
            // not before this returns.
            LicenceActorSystem.EventStream.Publish(GetLicensesStatus(command));
            return true;
        }

        public static LicensesStatus GetLicensesStatus(LicenceCommand licenceCommand)
        {
            // Before any login the authentication result is null, so User stays null; State is the
            // activation state as an integer.
            return new LicensesStatus { State = (int)LicenceValidatorManagement.ActivateState, User = LicenceValidatorManagement.Authentication?.User };
        }

        public static void Subscribe(string eventName, LicenseStatusChanged licenseStatusChanged)
        {
            // Registration goes through the actor's mailbox, so the subscriber dictionary is only
            // touched by the actor itself.
            subscriptor.Tell(new UnmanageSusbscriptor.RequestSubscribe { EventName = eventName, Subscriber = licenseStatusChanged });
        }

        /// <summary>
        /// An actor whose RequestSubscribe message pairs an event name with the callback to notify.
        /// It keeps one callback a name and calls every callback with each LicensesStatus.
        /// </summary>
        class UnmanageSusbscriptor : ReceiveActor 
        { 
            private readonly Dictionary<string, LicenseStatusChanged> subscribers = new Dictionary<string, LicenseStatusChanged>();

            public UnmanageSusbscriptor()
            {
                Receive<RequestSubscribe>(request => subscribers[request.EventName] = request.Subscriber);
                Receive<LicensesStatus>(status =>
                {
                    foreach (var subscriber in subscribers.Values)
                    {
                        // An exception from a callback fails the actor. Under Akka's default
                        // supervision it restarts as a new instance with no subscribers.
                        subscriber(status);
                    }
                });
            }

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
