/*
 * Tests the game's Google Play calls from inside the launched game: sign-in and how a failed
 * connection is resolved, the Puntos and Logros menu buttons, the public score, achievement and
 * match calls, and the win-milestone achievements. Each test runs steps through Play.Run. It then
 * reads what the activity started, as intent action and request code pairs, and what GamesClass's
 * Leaderboards and Achievements now report.
 */
using System.Linq;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Games;
using AlreNix;
using Microsoft.Xna.Framework;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class GooglePlayTests
    {
        /// <summary>
        /// Read inside steps, where Game.Activity is the activity Play.Run launched.
        /// </summary>
        static Activity1 Running => (Activity1)Game.Activity;
        /// <summary>
        /// Every started activity as its intent action and request code, kept in the list's order
        /// so tests can check sequences.
        /// </summary>
        static (string, int)[] Screens(Activity1 activity) => activity.StartedActivities.Select(s => (s.Intent.Action, s.RequestCode)).ToArray();
        /// <summary>
        /// The tests read the achievements intent's extras as the ids unlocked so far.
        /// </summary>
        static string[] Unlocked() => GamesClass.Achievements.GetAchievementsIntent(null).Extras.ToArray();
        /// <summary>
        /// A board with no score yet counts as 0, because a null Score falls through to the
        /// default.
        /// </summary>
        static long Score(string board) =>
            GamesClass.Leaderboards.LoadCurrentPlayerLeaderboardScoreAsync(null, board, 2, 0).Result.Score?.RawScore ?? 0;

        [Fact]
        public void SignInConnectsOrResolvesTheFailure()
        {
            // A failure whose resolution is an intent with action "Sign in"; starting it must use
            // request code 9000.
            var failure = new ConnectionResult(new Intent("Sign in"));
            var activity = Play.Run(Check(game =>
            {
                var client = Running.pGooglePlayClient;
                // Launching already connected the client, so each check below starts from a known
                // state.
                Assert.True(client.IsConnected);
                client.Disconnect();
                Running.LoginToGoogle();
                Assert.True(client.IsConnected);
                client.Disconnect();
                // With no failure kept, a reported failure starts its resolution at once and
                // leaves the client disconnected.
                Running.OnConnectionFailed(failure);
                Assert.Equal(("Sign in", 9000), Screens(Running).Single());
                Assert.False(client.IsConnected);
                // Back from a cancelled sign-in, the reconnect fails again: that failure is kept, not resolved at once.
                Running.OnConnectionFailed(new ConnectionResult(new Intent("Sign in again")));
                // Still only the first screen, because the second failure is stored rather than
                // started.
                Assert.Single(Screens(Running));
                Running.LoginToGoogle();
                Assert.Equal(("Sign in again", 9000), Screens(Running).Last());
                Assert.False(client.IsConnected);
                // The stored failure's resolution was sent once and can't be sent again: a plain connect instead.
                Running.LoginToGoogle();
                // The count stays at 2, so the plain connect opened no screen.
                Assert.True(client.IsConnected);
                Assert.Equal(2, Screens(Running).Length);
            }));
            // The client is disconnected once the game has exited.
            Assert.False(activity.pGooglePlayClient.IsConnected);
        }

        [Fact]
        public void PuntosConnectsAndOpensTheLeaderboards()
        {
            // Disconnecting first makes the Puntos tap at (240, 615) connect before it opens the
            // leaderboards; Frames(2) lets the tap be read.
            var activity = Play.Run(Check(game => Running.pGooglePlayClient.Disconnect()), Tap(240, 615), Frames(2),
                Check(game => Assert.True(Running.pGooglePlayClient.IsConnected)),
                Check(game => Running.ShowLeaderBoardIntentForLeaderboard("LEADERBOARD_ID_3_PLAYERS")));
            // The Puntos button opens all leaderboards with code 9003, and the per-board call
            // opens one board with 9001.
            Assert.Equal(new[] { ("Leaderboards", 9003), ("Leaderboard LEADERBOARD_ID_3_PLAYERS", 9001) }, Screens(activity));
        }

        [Fact]
        public void LogrosOpensTheAchievements()
        {
            // The Logros tap at (240, 665) starts exactly one screen, the achievements, with code
            // 9002.
            Assert.Equal(("Achievements", 9002), Screens(Play.Run(Tap(240, 665), Frames(2))).Single());
        }

        [Fact]
        public void PublicCallsReachLeaderboardsAchievementsAndMatches()
        {
            var activity = Play.Run(Check(game =>
            {
                // The static ShowStartGame starts the only screen this test expects: opponent
                // selection.
                Game1.ShowStartGame();
                Running.SubmitScore("LEADERBOARD_PUBLIC", 18, "");
                Running.UpdateScore("LEADERBOARD_PUBLIC", 2);
                Running.UnlockAchievement("ACHIEVEMENT_PUBLIC");
            }));
            var screen = activity.StartedActivities.Single();
            Assert.Equal(("Select opponents", 10000), (screen.Intent.Action, screen.RequestCode));
            Assert.Equal(new[] { "2 to 2 opponents", "Auto-match on" }, screen.Intent.Extras);
            // The board was submitted 18 and then updated by 2, so it holds 18 + 2 = 20.
            Assert.Equal(20, Score("LEADERBOARD_PUBLIC"));
            // A total of 20 also unlocks the 20-wins milestone, alongside the one unlocked by
            // name.
            Assert.Contains("ACHIEVEMENT_ID_20_WINS", Unlocked());
            Assert.Contains("ACHIEVEMENT_PUBLIC", Unlocked());
        }

        [Fact]
        public void EachTotalUnlocksTheMilestonesItReached()
        {
            Play.Run(Check(game =>
            {
                var milestones = new[] { 5, 10, 20, 30, 40, 50, 100, 150, 200 };
                // A total unlocks every milestone it has reached, those of ranges it skipped too, and none beyond.
                foreach (var total in new[] { 4L, 25L, 49L, 50L, 199L, 200L })
                {
                    // Only newly unlocked ids are compared, since earlier totals already unlocked
                    // the lower milestones. For example, 4 adds none, 25 adds 5, 10 and 20, 49
                    // adds 30 and 40, and 199 adds 100 and 150.
                    var before = Unlocked();
                    Running.UpdateArchivements(total);
                    Assert.Equal(milestones.Where(m => m <= total).Select(m => $"ACHIEVEMENT_ID_{m}_WINS").Except(before), Unlocked().Except(before));
                }
            }));
        }

        [Fact]
        public void WinningAddsAWinToTheLeaderboardAndUnlocksItsMilestone()
        {
            // You hold every trump but the 2, turned up, and the best of Copas and Espadas: you take every trick you lead.
            var tuyas = new[] { 1, 3, 10, 9, 8, 7, 6, 5, 4 }.Select(n => (Palo.Oros, n))
                .Concat(new[] { Palo.Copas, Palo.Espadas }.SelectMany(p => new[] { 1, 3, 10, 9, 8 }.Select(n => (p, n))))
                .Append((Palo.Bastos, 2)).ToArray();
            // The opponent gets the low Copas and Espadas and every Bastos except the 2, so it can
            // never beat your lead.
            var suyas = new[] { Palo.Copas, Palo.Espadas }.SelectMany(p => new[] { 2, 4, 5, 6, 7 }.Select(n => (p, n)))
                .Concat(new[] { 4, 5, 6, 7, 1, 3, 10, 9, 8 }.Select(n => (Palo.Bastos, n))).ToArray();
            // After the three cards each, draws alternate yours then theirs. Zip stops at the
            // opponent's 16, which drops your Bastos 2, so that card is appended as the last draw.
            // Counting the six dealt and the Oros 2, the stack covers all 40 cards.
            var robaTuya = tuyas.Skip(3).Zip(suyas.Skip(3), (t, s) => new[] { t, s }).SelectMany(x => x).Append(tuyas[^1]);
            const string board = "LEADERBOARD_ID_2_PLAYERS";
            // The board starts at 4, so the single win must raise it to 5.
            GamesClass.Leaderboards.SubmitScore(null, board, 4, "");

            // The deck is stacked after the draw for who leads, so whoever leads is dealt their
            // three first. The chooser plays a trump if held, otherwise the highest ValorCompara.
            Play.Run(NewGame(2),
                Deal(game => Stack(game, (Get<Carta>(game, "CartaMasAltaParaMano").Jugador.NumJugador == 1
                    ? tuyas.Take(3).Concat(suyas.Take(3)) : suyas.Take(3).Concat(tuyas.Take(3)))
                    .Append((Palo.Oros, 2)).Concat(robaTuya).ToArray())),
                PlayToResults((mano, pinta) => mano.OrderByDescending(c => c.Palo == pinta.Palo).ThenByDescending(c => c.ValorCompara).First()),
                Frames(2), Check(game => Assert.True(Jugadores(game)[0].Puntos > Jugadores(game)[1].Puntos)));
            Assert.Equal(5, Score(board));
            Assert.Contains("ACHIEVEMENT_ID_5_WINS", Unlocked());
        }
    }
}
