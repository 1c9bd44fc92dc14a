// Replacement for the Timers asset, written from its callers: timers run on frame time (so they
// freeze while the game is paused) and are dropped once their owner is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Timers
{
    // A timer as the inspector declares it: its interval, whether it loops, and what it calls.
    public class Timer
    {
        public float interval;
        public bool isLoopable;
        public UnityEvent callback = new UnityEvent();
        internal MonoBehaviour owner;
        internal Action action;
        internal float left;
    }

    public class TimersManager : MonoBehaviour
    {
        static TimersManager instance;
        static List<Timer> timers = new List<Timer>();

        public static void SetTimer(MonoBehaviour owner, float interval, Action callback) =>
            Add(owner, new Timer { interval = interval, action = callback });

        public static void SetLoopableTimer(MonoBehaviour owner, float interval, Action callback) =>
            Add(owner, new Timer { interval = interval, isLoopable = true, action = callback });

        public static void AddTimers(MonoBehaviour owner, List<Timer> declared)
        {
            foreach (var timer in declared)
            {
                timer.action = timer.callback.Invoke;
                Add(owner, timer);
            }
        }

        static void Add(MonoBehaviour owner, Timer timer)
        {
            if (!instance)
            {
                instance = new GameObject("TimersManager").AddComponent<TimersManager>();
                DontDestroyOnLoad(instance);
            }
            timer.owner = owner;
            timer.left = timer.interval;
            timers.Add(timer);
        }

        void Update()
        {
            foreach (var timer in timers.ToArray())
            {
                if (!timer.owner)
                {
                    timers.Remove(timer);
                    continue;
                }
                timer.left -= Time.deltaTime;
                if (timer.left > 0)
                    continue;
                if (timer.isLoopable)
                    timer.left += timer.interval;
                else
                    timers.Remove(timer);
                timer.action();
            }
        }
    }
}
