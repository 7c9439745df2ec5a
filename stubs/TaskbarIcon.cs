// Replacement for Hardcodet.Wpf.TaskbarNotification's tray icon, which is not served:
// H.NotifyIcon.Wpf's TaskbarIcon, its successor, with the two members that DalveTro calls
// and it lacks, handed on to its notification members. As Hardcodet's did, it creates the
// tray icon when it is constructed, not on Loaded, so a window that starts hidden has one.
using System.Drawing;
using H.NotifyIcon.Core;
using H.NotifyIcon.Interop;

namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
        public TaskbarIcon() => ForceCreate(false);

        public void HideBalloonTip() => ClearNotifications();

        // H.NotifyIcon takes a custom icon only at the size that it requires; Hardcodet took any.
        public void ShowBalloonTip(string title, string message, Icon customIcon, bool largeIcon)
        {
            using var icon = customIcon == null ? null : new Icon(customIcon, IconUtilities.GetRequiredCustomIconSize(largeIcon));
            ShowNotification(title, message, NotificationIcon.None, icon?.Handle, largeIcon);
        }
    }
}
