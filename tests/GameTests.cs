/*
 * Drives the running game through steps passed to Play.Run and checks its state between them: the
 * menu, the highest-card draw, the deal, a trick and the draw after it, the seven-of-trumps swap,
 * a whole game and the leave dialog. Fields are named by string and taps are screen points, so
 * each must still match the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using AlreNix;
using Microsoft.Xna.Framework;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class GameTests
    {
        [Fact]
        public void NewGameBuildsTheDeckForTheNumberOfPlayers()
        {
            // The first tap must open the player-count choice and the second must return to the
            // menu with that choice closed.
            Play.Run(Tap(240, 505), Frames(2), Check(game => Assert.True(game.InNumeroJugadores)),
                Tap(55, 110), Frames(2), Check(game => Assert.True(Get<bool>(game, "InMenu") && !game.InNumeroJugadores)),
                NewGame(3), Check(game =>
                {
                    Assert.False(Get<bool>(game, "menuprincipal"));
                    // Three players get 36 cards with no 2: the 40-card deck less its four 2s, one
                    // per suit.
                    Assert.Equal(36, Baraja(game).Count);
                    Assert.DoesNotContain(Baraja(game), c => c.Numero == 2);
                    Assert.Equal(new[] { 1, 2, 3 }, Jugadores(game).Select(j => j.NumJugador));
                    var boca = Get<List<Carta>>(game, "CartasMasAltas");
                    Assert.Equal(3, boca.Count);
                    Assert.All(boca, c => Assert.False(c.Visible));
                }));
        }

        [Theory]
        [InlineData(4, "CartaMasAlta1")]
        [InlineData(3, "CartaMasAlta2")]
        [InlineData(4, "CartaMasAlta3")]
        public void TheHighestDrawnCardPlaysFirst(int players, string tapped)
        {
            Play.Run(NewGame(players), Deal(game =>
            {
                var cartas = Get<List<Carta>>(game, "CartasMasAltas");
                Assert.All(cartas, c => Assert.True(c.Visible));
                // The tapped card, whichever of the three it is, is the human player's,
                // Jugadores(game)[0].
                Assert.Same(Jugadores(game)[0], Get<Carta>(game, tapped).Jugador);
                // Each player, you and every robot, has one of the drawn cards, whichever card you tapped.
                Assert.Equal(players, cartas.Select(c => c.Jugador).Distinct().Count());
                var primera = Get<Carta>(game, "CartaMasAltaParaMano");
                // The draw compares Numero only, so a Rey (12) beats an As (1) here though the As
                // scores more in tricks; its holder becomes the single EsMano player.
                Assert.Equal(cartas.Max(c => c.Numero), primera.Numero);
                Assert.Same(primera.Jugador, Assert.Single(Jugadores(game), j => j.EsMano));
            }, tapped: tapped), Check(game => Assert.True(Get<bool>(game, "HayJugadorMano"))));
        }

        [Fact]
        public void DealGivesThreeCardsEachAndTurnsUpTheTrump()
        {
            Play.Run(NewGame(2), Deal(dealt: game =>
            {
                Assert.All(Jugadores(game), j => Assert.Equal(3, j.Cartas.Count));
                // The human's cards lie face up low on the screen, below Y 700, while the robot's
                // stay face down.
                Assert.All(Jugadores(game)[0].Cartas, c => Assert.True(c.Visible && c.Position.Y > 700));
                Assert.All(Jugadores(game)[1].Cartas, c => Assert.False(c.Visible));
                Assert.True(Pinta(game).Visible);
                Assert.DoesNotContain(Pinta(game), Baraja(game));
                // 33 left: 40 less three cards each for two players and the turned trump.
                Assert.Equal(33, Baraja(game).Count);
            }));
        }

        [Fact]
        public void TrickGoesToItsWinnerWhoLeadsTheNext()
        {
            Play.Run(NewGame(3), Deal(), Until(game => Get<bool>(game, "AvisoJuega")),
                TapCard(game => Jugadores(game)[0].Cartas[0]),
                Until(game => Get<List<Mano>>(game, "Manos").Count == 1), Check(game =>
                {
                    var ganador = Get<List<Mano>>(game, "Manos")[0].Jugador;
                    var cartas = ganador.CartasGanadas;
                    Assert.Equal(3, cartas.Count);
                    // The deciding suit is trumps if any card played was a trump, otherwise the
                    // suit led; within it Valor ranks first and Numero breaks ties, so a 3 (Valor
                    // 10) beats a Rey (Valor 4) despite its lower Numero.
                    var palo = cartas.Any(c => c.Palo == Pinta(game).Palo) ? Pinta(game).Palo : Get<Carta>(game, "CartaDeInicio").Palo;
                    var mejor = cartas.Where(c => c.Palo == palo).OrderBy(c => c.Valor).ThenBy(c => c.Numero).Last();
                    Assert.Same(ganador, mejor.Jugador);
                    Assert.Same(ganador, Assert.Single(Jugadores(game), j => j.EsMano));
                    // No one has drawn yet, so each hand is down from three to two.
                    Assert.All(Jugadores(game), j => Assert.Equal(2, j.Cartas.Count));
                }));
        }

        [Fact]
        public void AfterATrickEachTakesACardFromTheDeck()
        {
            Play.Run(NewGame(2), Deal(), Until(game => Get<bool>(game, "AvisoJuega")),
                TapCard(game => Jugadores(game)[0].Cartas[0]),
                Until(game => Get<bool>(game, "AvisoRoba")), TapCard(game => Baraja(game).Last()),
                Dealt(game =>
                {
                    Assert.All(Jugadores(game), j => Assert.Equal(3, j.Cartas.Count));
                    // Both hands are back to three and the deck lost two: 33 less 2 is 31.
                    Assert.Equal(31, Baraja(game).Count);
                }));
        }

        [Fact]
        public void SevenOfTrumpsTakesTheTrumpCardAfterAWonTrick()
        {
            var tuyas = new[] { (Palo.Oros, 7), (Palo.Oros, 3), (Palo.Copas, 4) };
            var suyas = new[] { (Palo.Espadas, 4), (Palo.Espadas, 5), (Palo.Bastos, 6) };
            // Stack's cards go to the leader first, so the tuyas hand is the human's either way,
            // and the ace of Oros appended last is the card turned as trump.
            Play.Run(NewGame(2),
                Deal(game => Stack(game, (Get<Carta>(game, "CartaMasAltaParaMano").Jugador.NumJugador == 1
                    ? tuyas.Concat(suyas) : suyas.Concat(tuyas)).Append((Palo.Oros, 1)).ToArray())),
                Until(game => Get<bool>(game, "AvisoJuega")),
                TapCard(game => Jugadores(game)[0].Cartas.Single(c => c.Palo == Palo.Oros && c.Numero == 3)),
                Until(game => Get<bool>(game, "AvisoRoba")),
                TapCard(Pinta, 12, 30), Frames(2), Check(game =>
                {
                    Assert.Equal((Palo.Oros, 7), (Pinta(game).Palo, Pinta(game).Numero));
                    Assert.Contains(Jugadores(game)[0].Cartas, c => c.Palo == Palo.Oros && c.Numero == 1);
                    Assert.DoesNotContain(Jugadores(game)[0].Cartas, c => c.Numero == 7);
                }));
        }

        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        public void WholeGameEndsInTheResultsTable(int players)
        {
            Play.Run(NewGame(players), Deal(), PlayToResults(), Frames(2),
                Check(game => Assert.Equal(120, Jugadores(game).Sum(j => j.Puntos))),
                Tap(240, 575), Frames(2),
                Check(game => Assert.True(InMenu(game))));
        }

        [Fact]
        public void MenuAsksBeforeLeavingTheGame()
        {
            Play.Run(NewGame(2), Deal(),
                game => { AlertDialog.Answers.Enqueue(false); return true; }, Tap(70, 185), Frames(2), Check(game =>
                {
                    var dialog = AlertDialog.Shown.Last();
                    Assert.Equal(("Volver al menu", "La partida se cancelara", "Salir", "Continuar", false),
                        (dialog.Title, dialog.Message, dialog.PositiveText, dialog.NegativeText, dialog.Cancelable));
                    Assert.False(game.PAUSE || Get<bool>(game, "menuprincipal"));
                }),
                game => { AlertDialog.Answers.Enqueue(true); return true; }, Tap(70, 185), Frames(2),
                Check(game => Assert.True(InMenu(game))));
        }
    }
}
