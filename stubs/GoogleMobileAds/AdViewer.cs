// Stand-in for Google Mobile Ads: the hidden helper that stands for the ad service and viewer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Runs the ads' work in its Update on a later frame; made again when destroyed. Queued work survives Engine.Reset.
    /// </summary>
    internal sealed class AdViewer : MonoBehaviour
    {
        private static readonly List<(int Frame, Action Action)> _queue = new List<(int, Action)>();

        private static AdViewer _instance;

        /// <summary>
        /// Runs <paramref name="action"/> on a later frame.
        /// </summary>
        internal static void Later(Action action)
        {
            Wake();
            _queue.Add((Time.frameCount, action));
        }

        /// <summary>
        /// Makes the viewer if there is none.
        /// </summary>
        internal static void Wake()
        {
            if (_instance == null)
            {
                _instance = Engine.Helper<AdViewer>();
            }
        }

        private void Update()
        {
            int frame = Time.frameCount;
            List<(int Frame, Action Action)> due = _queue.FindAll(entry => entry.Frame < frame);
            _queue.RemoveAll(entry => entry.Frame < frame);
            due.ForEach(entry => entry.Action());
        }
    }
}
