using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AlreNix;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the game as the start does and drives it from inside, as a player does.</summary>
    static class Play
    {
        /// <summary>Launches Activity1; the steps run one a frame, each until it returns true; then the game exits.</summary>
        public static Activity1 Run(params Func<Game1, bool>[] steps)
        {
            AndroidHost.FastFrames = true;
            AndroidHost.Steps.Clear();
            foreach (var step in steps)
                AndroidHost.Steps.Enqueue(game => step((Game1)game));
            AndroidHost.Steps.Enqueue(game => { game.Exit(); return true; });
            var activity = new Activity1();
            activity.Launch();
            Assert.Empty(AndroidHost.Steps);
            return activity;
        }

        public static Func<Game1, bool> Tap(float x, float y) => game => { AndroidHost.Tap(x, y); return true; };

        public static Func<Game1, bool> Back() => game => { AndroidHost.PressBack(); return true; };

        /// <summary>Waits until the condition holds, failing after 60 seconds.</summary>
        public static Func<Game1, bool> Until(Func<Game1, bool> condition)
        {
            DateTime? start = null;
            return game =>
            {
                start ??= DateTime.Now;
                if (DateTime.Now - start > TimeSpan.FromSeconds(60))
                    throw new TimeoutException("The game never reached the awaited state");
                return condition(game);
            };
        }

        /// <summary>Waits some frames, for a tap to be read and its effect drawn.</summary>
        public static Func<Game1, bool> Frames(int count) => game => --count <= 0;

        /// <summary>Runs an assertion inside the running game.</summary>
        public static Func<Game1, bool> Check(Action<Game1> check) => game => { check(game); return true; };

        public static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
