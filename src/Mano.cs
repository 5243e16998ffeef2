using System.Collections.Generic;

namespace AlreNix
{
    // Una ronda jugada: quien la gano y sus cartas
    public class Mano
    {
        public Jugador Jugador;
        public List<Carta> Cartas;
        public int NumMano;
    }
}
