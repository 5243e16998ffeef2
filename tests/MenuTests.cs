/*
 * Drives the main menu by tapping screen points and pressing back inside the launched game. It
 * checks the menu flags and texts read by reflection, the ad banner built at launch, the way back
 * from each screen, and the sound toggle.
 */
using System.Linq;
using Android.Gms.Ads;
using Android.Views;
using Android.Widget;
using AlreNix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartShowsTheMainMenuWithItsTexts()
        {
            // Captured inside a step, so the test can prove that Game.Activity is the activity
            // Play.Run returns.
            Activity1 running = null;
            var activity = Play.Run(Frames(3), Check(game =>
            {
                running = (Activity1)Game.Activity;
                Assert.True(InMenu(game));
                // Each STR field must hold the label the menu shows.
                Assert.Equal(new[] { "Inicio", "Reglas", "Puntos", "Logros" },
                    new[] { "STRInicio", "STRReglas", "STRPuntos", "STRLogros" }.Select(field => Get<string>(game, field)));
            }));
            Assert.Same(activity, running);
        }

        [Fact]
        public void AdBannerLiesOverTheGameWithOneRequest()
        {
            // The content view is a FrameLayout whose second child, the banner strip, lies over
            // the first.
            var layout = Assert.IsType<FrameLayout>(Play.Run().ContentView);
            Assert.Null(layout.Children[0]);
            var strip = Assert.IsType<LinearLayout>(layout.Children[1]);
            Assert.Equal(GravityFlags.Top | GravityFlags.CenterHorizontal, strip.Gravity);
            var ad = Assert.IsType<AdView>(Assert.Single(strip.Children));
            Assert.Equal("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", ad.AdUnitId);
            Assert.Same(AdSize.Banner, ad.AdSize);
            // The banner has been given a request to load.
            Assert.NotNull(ad.Request);
        }

        [Fact]
        public void RulesOpenAndAtrasGoesBack()
        {
            // Reglas is at (240, 565) and Atras at (55, 110); each screen must clear the other's
            // flag.
            Play.Run(Tap(240, 565), Frames(2),
                Check(game => Assert.True(Get<bool>(game, "InReglas") && !Get<bool>(game, "InMenu"))),
                Tap(55, 110), Frames(2),
                Check(game => Assert.True(InMenu(game) && !Get<bool>(game, "InReglas"))));
        }

        [Fact]
        public void BackKeyLeadsBackToTheMenu()
        {
            // Inicio at (240, 505) opens the players screen, and back from it must return to the
            // menu and clear InNumeroJugadores.
            Play.Run(Tap(240, 565), Frames(2), Back(), Frames(2), Check(game => Assert.True(InMenu(game))),
                Tap(240, 505), Frames(2), Back(), Frames(2), Check(game => Assert.True(InMenu(game) && !game.InNumeroJugadores)),
                // In a game, before the deal, back goes to the players screen; after it, to the menu.
                NewGame(2), Back(), Frames(2), Check(game => Assert.True(Get<bool>(game, "menuprincipal") && game.InNumeroJugadores)),
                Tap(80, 350), Frames(2), Deal(), Back(), Frames(2),
                Check(game => Assert.True(InMenu(game) && !Get<bool>(game, "HayJugadorMano"))));
        }

        [Fact]
        public void SpeakerTurnsTheSoundOffAndOn()
        {
            // The pick sound is played when the rules open, so its state shows whether sound is
            // on.
            SoundEffectInstance Pick(Game1 game) => Get<SoundEffectInstance>(game, "pickInstance");
            // Waiting for the sound to stop means the later Stopped check proves that Atras played
            // nothing, not that an old sound ended.
            Play.Run(Tap(240, 565), Frames(2), Check(game => Assert.Equal(SoundState.Playing, Pick(game).State)),
                Until(game => Pick(game).State == SoundState.Stopped),
                Tap(405, 185), Frames(2), Check(game => Assert.False(game.EnableSound)),
                Tap(55, 110), Frames(2), Check(game => Assert.Equal(SoundState.Stopped, Pick(game).State)),
                Tap(405, 185), Frames(2), Check(game => Assert.True(game.EnableSound)));
        }
    }
}
