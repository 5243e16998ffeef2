/*
 * Tests the trick rules of Game1 without a window. Table builds an unconstructed Game1 and sets
 * only the fields these rules read. Trick plays one trick with Oros as trumps and returns its
 * winner. The tests check who takes the trick, the points scored and the robot's card choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using AlreNix;
using Microsoft.Xna.Framework;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class RulesTests
    {
        static Carta Card(Palo palo, int numero, int valor, Jugador jugador) =>
            new Carta { Palo = palo, Numero = numero, Valor = valor, Jugador = jugador };

        /// <summary>A game with no window, for its rules alone.</summary>
        static Game1 Table(Carta pinta, List<Carta> enJuego)
        {
            // Skipping the constructor means no graphics or content are created, so every field
            // the rules use must be set by hand below.
            var game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));
            // Keeps the garbage collector from finalizing an object whose constructor never ran.
            GC.SuppressFinalize(game);
            Set(game, "CartaPinta", pinta);
            Set(game, "CartasEnJuego", enJuego);
            // The first card in play counts as the one led; it is null if the list is empty.
            Set(game, "CartaDeInicio", enJuego.FirstOrDefault());
            Set(game, "Manos", new List<Mano>());
            // The Animation is created from the assembly by its full name.
            Set(game, "manoTextureAnimation", typeof(Game1).Assembly.CreateInstance("AlreNix.Animation"));
            return game;
        }

        /// <summary>Plays one trick through SeleccionarGanadorMano with Oros as trumps; answers the winner.</summary>
        static Jugador Trick(params (Palo palo, int numero, int valor)[] cards)
        {
            var jugadores = new List<Jugador>();
            var enJuego = new List<Carta>();
            foreach (var (palo, numero, valor) in cards)
            {
                // Players are numbered from 1 in the order their cards were played.
                var jugador = new Jugador { NumJugador = jugadores.Count + 1, Cartas = new List<Carta>() };
                jugadores.Add(jugador);
                enJuego.Add(Card(palo, numero, valor, jugador));
            }
            var game = Table(Card(Palo.Oros, 4, 0, new Jugador()), enJuego);
            Set(game, "Jugadores", jugadores);
            game.SeleccionarGanadorMano(new GameTime());
            // The winner is the one player holding won cards. It must become mano and take every
            // card in play.
            var winner = jugadores.Find(j => j.CartasGanadas.Count > 0);
            Assert.True(winner.EsMano);
            Assert.Equal(enJuego.Count, winner.CartasGanadas.Count);
            return winner;
        }

        [Fact]
        public void TheHighestTrumpTakesTheTrickAndItsPoints()
        {
            // As de copas led, 3 de oros, 7 de oros: the higher trump wins over the As of the suit led.
            var winner = Trick((Palo.Copas, 1, 11), (Palo.Oros, 3, 10), (Palo.Oros, 7, 0));
            Assert.Equal(2, winner.NumJugador);
            // 11 for the As, 10 for the 3 and 0 for the 7 make 21.
            Assert.Equal(21, winner.Puntos);
        }

        [Fact]
        public void WithoutTrumpsTheHighestCardOfTheSuitLedWins()
        {
            // 4 de copas led, Rey de espadas, 6 de copas: by Valor (both 0) then Numero, the 6 of the suit led.
            Assert.Equal(3, Trick((Palo.Copas, 4, 0), (Palo.Espadas, 10, 4), (Palo.Copas, 6, 0)).NumJugador);
            // Sota de copas led, Caballo de copas: by Valor, 3 over 2.
            var winner = Trick((Palo.Copas, 8, 2), (Palo.Copas, 9, 3));
            Assert.Equal(2, winner.NumJugador);
            // The points are the trick's values added: 2 + 3 = 5.
            Assert.Equal(5, winner.Puntos);
        }

        [Fact]
        public void RobotWithoutTheSuitLedTrumpsAnAs()
        {
            var tu = new Jugador { NumJugador = 1, Cartas = new List<Carta>() };
            var robot = new Jugador { NumJugador = 2, Cartas = new List<Carta>() };
            robot.Cartas.AddRange(new[] { Card(Palo.Espadas, 4, 0, robot), Card(Palo.Oros, 4, 0, robot), Card(Palo.Bastos, 5, 0, robot) });
            foreach (var carta in robot.Cartas)
                carta.ValorCompara = carta.Numero - 2;
            var game = Table(Card(Palo.Oros, 6, 0, new Jugador()), new List<Carta> { Card(Palo.Copas, 1, 11, tu) });
            // The As led is given ValorCompara 10, above every card the robot holds.
            Get<List<Carta>>(game, "CartasEnJuego")[0].ValorCompara = 10;
            Set(game, "Jugadores", new List<Jugador> { tu, robot });

            var elegida = game.SeleccionarMejorCarta(robot);
            // With no Copas in hand, the robot must play its Oros 4 to trump the As.
            Assert.Equal((Palo.Oros, 4), (elegida.Palo, elegida.Numero));
            Get<List<Carta>>(game, "CartasEnJuego").Add(elegida);
            game.SeleccionarGanadorMano(new GameTime());
            // The 4 of trumps takes the trick, and the As alone scores 11 + 0 = 11.
            Assert.Equal(11, robot.Puntos);
        }
    }
}
