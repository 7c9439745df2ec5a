// Replacement for Hardcodet.Wpf.TaskbarNotification's tray icon, which is not served:
// H.NotifyIcon.Wpf's TaskbarIcon, its successor, with the two members that DalveTro calls
// and it lacks, handed on to its notification members.
using System.Drawing;
using H.NotifyIcon.Core;

namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
        public void HideBalloonTip() => ClearNotifications();

        public void ShowBalloonTip(string title, string message, Icon customIcon, bool largeIcon) =>
            ShowNotification(title, message, NotificationIcon.None, customIcon?.Handle, largeIcon);
    }
}
