using System;
using System.Collections.Generic;

namespace App.Services
{
    /// <summary>
    /// In-process publish/subscribe of notification changes. Callbacks are kept per channel, for the
    /// remote side (Subscribe) and for this process (SubscribeLocal); a publish on a channel records
    /// the unread count and runs both, and the callbacks read the count through
    /// AddNotificationCountListener. No server is involved.
    /// </summary>
    internal static partial class ProgressHub
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, List<Action>> remoteChannels = new Dictionary<string, List<Action>>();
        private static readonly Dictionary<string, List<Action>> localChannels = new Dictionary<string, List<Action>>();
        private static int notificationCount;

        public static void Subscribe(string channel, Action callback)
        {
            Add(remoteChannels, channel, callback);
        }

        public static void SubscribeLocal(string channel, Action callback)
        {
            Add(localChannels, channel, callback);
        }

        public static void Disconnect()
        {
            lock (sync) remoteChannels.Clear();
        }

        public static void DisconnectLocal()
        {
            lock (sync) localChannels.Clear();
        }

        /// <summary>
        /// Gives the listener the unread count of the last publish, on the caller's thread.
        /// </summary>
        public static void AddNotificationCountListener(Action<int> listener)
        {
            listener(notificationCount);
        }

        /// <summary>
        /// Records the unread count and runs the channel's callbacks (remote, then local) on the
        /// caller's thread.
        /// </summary>
        internal static void Publish(string channel, int unreadCount)
        {
            List<Action> callbacks = new List<Action>();
            lock (sync)
            {
                notificationCount = unreadCount;
                foreach (var channels in new[] { remoteChannels, localChannels })
                {
                    if (channels.ContainsKey(channel)) callbacks.AddRange(channels[channel]);
                }
            }
            callbacks.ForEach(callback => callback());
        }

        private static void Add(Dictionary<string, List<Action>> channels, string channel, Action callback)
        {
            lock (sync)
            {
                if (!channels.ContainsKey(channel)) channels[channel] = new List<Action>();
                channels[channel].Add(callback);
            }
        }
    }
}
