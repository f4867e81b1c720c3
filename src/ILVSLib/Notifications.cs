/*
 * Keeps one process-wide list of notification clients and delivers project messages to them. A
 * client added with AddNotificationClient receives each later SendProjectNotification whose
 * project id equals its group id, provided its class is project-based.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ILVSLib.Notifications
{
    public enum NotificationClientClass
    {
        ProjectBasedClient
    }

    public interface INotificationMessage
    {
    }

    public interface INotificationClient
    {
        Guid NtfctnClientId { get; }
        Guid NtfctnGroupId { get; }
        NotificationClientClass NtfctnClass { get; }
        Boolean HandleNotification(INotificationMessage message);
    }

    public enum ProjectViewNotificationCode
    {
        WBSUIChanged,
        ProjectChanged,
        FocusNode
    }

    public class ProjectViewNotificationMessage : INotificationMessage
    {
        public Guid ProjId { get; set; }
        public ProjectViewNotificationCode Code { get; set; }
        public Object Data { get; set; }
    }

    public static class NotificationsManager
    {
        private static readonly List<INotificationClient> s_Clients = new List<INotificationClient>();

        public static void AddNotificationClient(INotificationClient client)
        {
            s_Clients.Add(client);
        }

        /// <summary>
        /// Hands the message to the project-based clients registered for the project projId.
        /// </summary>
        public static void SendProjectNotification(Guid projId, INotificationMessage message)
        {
            // The matching clients are copied to a list first, so a handler that registers another
            // client does not break the enumeration; each handler's return value is ignored.
            foreach (INotificationClient client in s_Clients.Where(c => c.NtfctnClass == NotificationClientClass.ProjectBasedClient && c.NtfctnGroupId == projId).ToList())
                client.HandleNotification(message);
        }
    }
}

namespace ILVSLib.Datastores
{
}
