// Stand-in for the local notification plug-in, a device service that is not rebuilt: scheduled
// and cancelled notifications are recorded, and Scheduled lists the pending ones.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

    public class Scheduled
    {
        public int Id;
        public long DelaySeconds;
        public string Title;
        public string Message;
    }

    public static readonly List<Scheduled> Pending = new List<Scheduled>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
    {
        CancelNotification(id);
        Pending.Add(new Scheduled { Id = id, DelaySeconds = delay, Title = title, Message = message });
    }

    public static void CancelNotification(int id)
    {
        Pending.RemoveAll(n => n.Id == id);
    }
}
