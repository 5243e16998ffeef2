/*
 * Holds one player's hand, the cards won in tricks, turn flags and screen positions for cards;
 * Puntos is worked out from the won cards at each read.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

namespace AlreNix
{
    public class Jugador
    {
        public int NumJugador;
        public List<Carta> Cartas;
        public List<Carta> CartasGanadas = new List<Carta>();

        public bool Dealer;
        public bool EsMano;
        public bool HaJugadoRonda;
        public bool PuedeJugar;
        public bool HaRobado;

        public Vector2 PosCartaJuego;
        public Vector2 PosCartaRecojida;
        public Vector2 PosUlitmaCarta;

        // Puntos de las cartas ganadas: As 11, 3 10, Rey 4, Caballo 3, Sota 2
        public int Puntos
        {
            // No cards won gives 0; an As and a 3 won give 11 + 10 = 21.
            get { return CartasGanadas.Sum(o => o.Valor); }
        }
    }
}
