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

        public static Func<Game1, bool> TapCard(Func<Game1, Carta> carta, float dx = 0, float dy = 0) =>
            game => { var c = carta(game); AndroidHost.Tap(c.Position.X + dx, c.Position.Y + dy); return true; };

        public static Func<Game1, bool> Back() => game => { AndroidHost.PressBack(); return true; };

        /// <summary>Waits until the condition holds, failing after the given seconds.</summary>
        public static Func<Game1, bool> Until(Func<Game1, bool> condition, int seconds = 30)
        {
            DateTime? start = null;
            return game =>
            {
                start ??= DateTime.Now;
                if (DateTime.Now - start > TimeSpan.FromSeconds(seconds))
                    throw new TimeoutException("The game never reached the awaited state");
                return condition(game);
            };
        }

        /// <summary>Waits some frames, for a tap to be read and its effect drawn.</summary>
        public static Func<Game1, bool> Frames(int count) => game => --count <= 0;

        /// <summary>Runs an assertion inside the running game.</summary>
        public static Func<Game1, bool> Check(Action<Game1> check) => game => { check(game); return true; };

        /// <summary>The steps as one, in order.</summary>
        public static Func<Game1, bool> Seq(params Func<Game1, bool>[] steps)
        {
            int next = 0;
            return game => (next < steps.Length && steps[next](game) ? ++next : next) == steps.Length;
        }

        /// <summary>From the menu to a new game's draw for who plays first.</summary>
        public static Func<Game1, bool> NewGame(int players) =>
            Seq(Tap(240, 505), Frames(2), Tap(80 + (players - 2) * 160, 350), Frames(2));

        /// <summary>
        /// Draws for who plays first by tapping a face-down card (by default the first), then continues to the dealt hands;
        /// the checks run before the deal, and once it ends (before a robot leads).
        /// </summary>
        public static Func<Game1, bool> Deal(Action<Game1> beforeDeal = null, Action<Game1> dealt = null, string tapped = "CartaMasAlta1") =>
            Seq(TapCard(game => Get<Carta>(game, tapped)),
                Until(game => Get<bool>(game, "ShowCartaMasAltaMano")),
                Check(game => beforeDeal?.Invoke(game)),
                Tap(240, 625),
                Dealt(dealt));

        /// <summary>Waits until every hand is full and the deal has ended, then checks it in that frame.</summary>
        public static Func<Game1, bool> Dealt(Action<Game1> check = null) =>
            Until(game => !Get<bool>(game, "updateRepartir") && Pinta(game).Visible && Checked(game, check));

        static bool Checked(Game1 game, Action<Game1> check)
        {
            check?.Invoke(game);
            return true;
        }

        /// <summary>
        /// Plays as a player does until the results table: takes a card when asked to draw, and at its turn plays the
        /// card that the choice picks from the hand, given the trump card (by default the first).
        /// </summary>
        public static Func<Game1, bool> PlayToResults(Func<List<Carta>, Carta, Carta> choose = null)
        {
            int pause = 0;
            return Until(game =>
            {
                var jugadores = Jugadores(game);
                var baraja = Baraja(game);
                var pinta = Pinta(game);
                if (baraja.Count == 0 && Get<List<Carta>>(game, "CartasEnJuego").Count == 0 && jugadores.Any(o => o.Cartas.Count == 0))
                    return true;
                if (--pause > 0)
                    return false;
                pause = 3;
                Carta carta = null;
                if (Get<bool>(game, "AvisoRoba"))
                    carta = baraja.Count == 0 ? pinta : baraja.Last();
                else if (Get<bool>(game, "AvisoJuega") && jugadores[0].Cartas.Count > 0)
                    carta = choose?.Invoke(jugadores[0].Cartas, pinta) ?? jugadores[0].Cartas[0];
                if (carta != null)
                    AndroidHost.Tap(carta.Position.X, carta.Position.Y);
                return false;
            }, 240);
        }

        /// <summary>The main menu is showing.</summary>
        public static bool InMenu(Game1 game) => Get<bool>(game, "menuprincipal") && Get<bool>(game, "InMenu");

        public static List<Jugador> Jugadores(Game1 game) => Get<List<Jugador>>(game, "Jugadores");
        public static List<Carta> Baraja(Game1 game) => Get<List<Carta>>(game, "Baraja");
        public static Carta Pinta(Game1 game) => Get<Carta>(game, "CartaPinta");

        /// <summary>Puts these cards, in this order, on top of the deck.</summary>
        public static void Stack(Game1 game, params (Palo palo, int numero)[] top)
        {
            var baraja = Baraja(game);
            var cartas = top.Select(t => baraja.Single(c => c.Palo == t.palo && c.Numero == t.numero)).ToList();
            baraja.RemoveAll(cartas.Contains);
            baraja.InsertRange(0, cartas);
        }

        public static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
