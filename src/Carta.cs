/*
 * Represents one playing card and animates it frame by frame through separate update routines:
 * dealing from the deck to a player, moving to the player's play spot while flipping or pulsing,
 * and flying, spinning and shrinking to the trick winner. The caller picks which routine runs each
 * frame, and the routines talk back through flags on the card and on its Jugador. Movement eases
 * out: each call adds a fixed fraction of the vector still left to the target, and arrival is
 * detected by comparing rounded coordinates. Draw chooses the face or back texture from Visible.
 * ValorEfectivo, Ganancia, Coste and CartaGana score this card against the current trick, and
 * CartaGana decides the win that Ganancia counts.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace AlreNix
{
    public class Carta
    {
        string NombreCarta;

        Texture2D Texture;
        Texture2D TextureBack;

        public Vector2 Position { get; set; }
        /// <summary>
        /// Target of the deal animation in UpdateRepartir, where the card is snapped exactly onto
        /// it on arrival.
        /// </summary>
        public Vector2 PositionToJugador { get; set; }
        /// <summary>
        /// Final target of UpdateRecojer once the card is face down again; reaching it deactivates
        /// the card.
        /// </summary>
        public Vector2 PositionToGanador { get; set; }
        /// <summary>
        /// Target while the card flips back face down in UpdateRecojer, before it heads to
        /// PositionToGanador.
        /// </summary>
        public Vector2 PositionToCartaJuegoGanador { get; set; }
        public Vector2 PositionJuego { get; set; }
        public bool Visible;

        /// <summary>
        /// Points counted by Ganancia, whereas ValorCompara is the rank used to compare cards in
        /// CartaGana and Coste.
        /// </summary>
        public int Valor;
        public int ValorCompara;
        public int Numero;
        public Palo Palo;

        public bool Active;

        /// <summary>
        /// Passed to Draw; among the update routines only UpdateRecojer writes this field, because
        /// the rotation parameter of the others hides it.
        /// </summary>
        public float rotation;
        /// <summary>
        /// Set to the texture centre, so Position is the card's centre and rotation and scale pivot
        /// around it.
        /// </summary>
        public Vector2 origin;

        public int Width;
        public int Height;

        Vector2 direction;
        Vector2 direccionRepartir;
        Vector2 direccionRecojer;
        Vector2 direccionToCartaJuegoGanador;


        public Jugador Jugador { get; set; }
        public float Speed { get; set; }
        /// <summary>
        /// Recomputed on every read as the vector still left to the player's play spot, so Update
        /// needs Jugador set. Scaled by Speed 0.2, a card 100 px away moves 20, then 16, then 12.8
        /// px.
        /// </summary>
        public Vector2 Direcction
        {
            get { return Jugador.PosCartaJuego - Position; }
            set { direction = value; }
        }

        public Vector2 DirecctionRepartir // Direccion desde la BARAJA hasta el JUGADOR
        {
            get { return PositionToJugador - Position; }
            set { direccionRepartir = value; }
        }

        public Vector2 DirecctionRecojer
        {
            get { return PositionToGanador - Position; }
            set { direccionRecojer = value; }
        }

        public Vector2 DireccionToCartaJuegoGanador
        {
            get { return PositionToCartaJuegoGanador - Position; }
            set { direccionToCartaJuegoGanador = value; }
        }

        public bool NextCarta;

        /// <summary>
        /// Makes Update pulse Scale between 1 and 2 in steps of 0.1.
        /// </summary>
        public bool EsCartaGanadora;

        public Vector2 Scale;
        public bool Repartida;
        public bool Voltear;
        public bool Volteada;
        /// <summary>
        /// Switches Update into flip-only mode, with no movement.
        /// </summary>
        public bool ParaSeleccionMano;
        public bool Repartiendo;

        /// <summary>
        /// Down and Up give the direction of the pulse; both pulses in Update share them, and the
        /// thresholds flip them.
        /// </summary>
        bool Down;
        bool Up;

        /// <summary>
        /// Accumulated spin, reduced modulo 2π so it stays within one turn.
        /// </summary>
        float RotationAngle;

        /// <summary>
        /// Leaves every field at its default: null textures, zero Speed and a zero Scale.
        /// </summary>
        public Carta()
        {

        }

        public Carta(bool visible, int valor, int valorCompara, int numero,
            Palo palo, bool active, Vector2 position, ContentManager content, string texture, string textureBack)
        {
            Texture = content.Load<Texture2D>(texture);
            TextureBack = content.Load<Texture2D>(textureBack);

            Position = position;
            Visible = visible;
            Valor = valor;
            ValorCompara = valorCompara;
            Numero = numero;
            Palo = palo;
            Active = true;
            origin = new Vector2();
            // Integer division: a 71 px wide texture gives origin.X = 35.
            origin.X = Texture.Width / 2;
            origin.Y = Texture.Height / 2;
            NombreCarta = texture;
            Width = Texture.Width;
            Height = Texture.Height;
            // Each Update step covers a fifth of the remaining distance.
            Speed = 0.2f;
            Scale = new Vector2(1f, 1f);
            Repartida = false;
            Repartiendo = false;
        }

        /// <summary>
        /// Without ParaSeleccionMano, a winning card pulses, and until Jugador.HaJugadoRonda is set
        /// the card travels to the play spot. With ParaSeleccionMano, only the flip animation runs.
        /// </summary>
        public void Update(GameTime gametime, float rotation)
        {
            if (ParaSeleccionMano == false)
            {
                if (EsCartaGanadora == true)
                {
                    // The checks use >= and <= because float steps of 0.1 seldom land exactly on 2
                    // or 1.
                    if (Scale.X >= 2f)
                    {
                        Down = true;
                        Up = false;
                    }

                    if (Scale.X <= 1f)
                    {
                        Down = false;
                        Up = true;
                    }

                    if (Down == true)
                    {
                        Scale.X -= 0.1f;
                        Scale.Y -= 0.1f;
                    }

                    if (Up == true)
                    {
                        Scale.X += 0.1f;
                        Scale.Y += 0.1f;
                    }
                }

                // Distance shrinks by a factor of 0.8 per frame, so a 200 px gap is under half a
                // pixel after about 27 frames (200 × 0.8^27 ≈ 0.48) and the rounded positions
                // match.
                if (Jugador.HaJugadoRonda == false)
                {
                    if (Math.Round(Position.X) != Math.Round(Jugador.PosCartaJuego.X) ||
                        Math.Round(Position.Y) != Math.Round(Jugador.PosCartaJuego.Y))
                    {
                        UpdateVoltear();
                        Position = Position + Direcction * Speed;

                        // The flags toggle for every player, but only player 1's card changes
                        // scale. UpdateVoltear skips player 1, so that card pulses while other
                        // players' cards flip.
                        if (Scale.X >= 1.5)
                        {
                            Down = true;
                            Up = false;
                        }

                        if (Scale.X <= 1f)
                        {
                            Down = false;
                            Up = true;
                        }

                        if (Down == true && Jugador.NumJugador == 1)
                        {
                            Scale.X -= 0.04f;
                            Scale.Y -= 0.04f;
                        }

                        if (Up == true && Jugador.NumJugador == 1)
                        {
                            Scale.X += 0.04f;
                            Scale.Y += 0.04f;
                        }
                    }
                    else
                    {
                        // Position is not snapped here. Setting HaJugadoRonda stops the movement
                        // on later frames, and Repartida marks the card as placed.
                        Scale.X = 1f;
                        Scale.Y = 1f;
                        Jugador.HaJugadoRonda = true;
                        Repartida = true;
                    }
                }
            }
            else
            {
                // Flip: Scale.X shrinks while the back shows. The call that takes it below zero
                // turns the face up and starts growing it again, until Volteada is set at 1 or
                // more.
                if (Volteada == false && Voltear == true)
                {
                    if (Visible == false)
                    {
                        Scale.X -= 0.1f;
                    }
                    if (Scale.X < 0f)
                    {
                        Visible = true;
                    }

                    if (Visible == true)
                    {
                        Scale.X += 0.1f;
                        if (Scale.X >= 1f)
                        {
                            Volteada = true;
                        }
                    }
                }
            }

        }

        public void UpdateRepartir(GameTime gametime, float rotation)
        {
            // Moves 40% of the remaining vector per frame, for example 100, 60, 36, 21.6 px left,
            // faster than Speed.
            if (Math.Round(Position.X, 0) != Math.Round(PositionToJugador.X) ||
                Math.Round(Position.Y, 0) != Math.Round(PositionToJugador.Y))
            {
                Position = Position + DirecctionRepartir * 0.4f;
            }
            else
            {
                // Snaps to the exact target so rounding leftovers don't remain, then tells the
                // player the draw is done and marks the deal finished.
                Position = PositionToJugador;
                Jugador.HaRobado = true;
                Repartiendo = false;
                Repartida = true;
            }
        }

        public void UpdateVoltear()
        {
            // Player 1's cards don't flip here; their face comes from Visible alone.
            if (Jugador.NumJugador == 1)
            {
                return;
            }

            if (Volteada == false && Voltear == true)
            {
                if (Visible == false)
                {
                    Scale.X -= 0.1f;
                }
                if (Scale.X < 0f)
                {
                    Visible = true;
                }

                if (Visible == true)
                {
                    Scale.X += 0.1f;
                    if (Scale.X >= 1f)
                    {
                        Volteada = true;
                    }
                }
            }
        }

        /// <summary>
        /// Two phases. A card flipped face up with Voltear set first flips back to its back while
        /// it spins toward PositionToCartaJuegoGanador. Once Volteada turns false, later calls send
        /// it to PositionToGanador until it arrives.
        /// </summary>
        public void UpdateRecojer(GameTime gameTime)
        {
            if (Volteada == true && Voltear == true)
            {
                if (Visible == true)
                {
                    Scale.X -= 0.1f;
                }
                if (Scale.X < 0f)
                {
                    Visible = false;

                }

                if (Visible == false)
                {
                    Scale.X += 0.1f;
                    if (Scale.X >= 1f)
                    {

                        Volteada = false;
                    }
                }


                // The spin increment per frame comes from Game1.RandomBetween(0.1f, 0.2f).
                float delta = Game1.RandomBetween(0.1f, 0.2f);

                RotationAngle += delta;
                float circle = MathHelper.Pi * 2;
                RotationAngle %= circle;
                rotation = RotationAngle;

                // This phase has no arrival check; it ends only when the flip-back clears
                // Volteada.
                Position = Position + DireccionToCartaJuegoGanador * Speed;
            }
            else
            {
                if (Math.Round(Position.X, 0) != Math.Round(PositionToGanador.X) ||
                Math.Round(Position.Y, 0) != Math.Round(PositionToGanador.Y))
                {
                    Position = Position + DirecctionRecojer * Speed;
                    float delta = Game1.RandomBetween(0.1f, 0.2f);
                    RotationAngle += delta;
                    float circle = MathHelper.Pi * 2;
                    RotationAngle %= circle;

                    rotation = RotationAngle;

                    // Shrinks in 0.1 steps from 1.0 and stops at about 0.6.
                    if (Scale.X > 0.6)
                    {
                        Scale.X -= 0.1f;
                        Scale.Y -= 0.1f;
                    }
                }
                else
                {
                    // On arrival the card is nudged by 1 to 2 px on each axis and deactivated,
                    // which ends this animation.
                    Position = new Vector2(
                                   Game1.RandomBetween(Position.X + 1, Position.X + 2),
                                   Game1.RandomBetween(Position.Y + 1, Position.Y + 2));

                    Active = false;
                }
            }

        }

        public void UpdateCaer(GameTime gametime, float rotation)
        {
            // Only X changes, by a value from Game1.RandomBetween over X−1 to X+2; Y stays fixed.
            Position = new Vector2(
                           Game1.RandomBetween(Position.X - 1, Position.X + 2),
                           Position.Y);
        }

        /// <summary>
        /// Both textures share rotation, origin, Scale and layer depth 1, so a flip only swaps the
        /// image.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (Visible == true)
            {
                spriteBatch.Draw(Texture, Position, null, Color.White, rotation, origin, Scale, SpriteEffects.None, 1f);
            }
            else
            {
                spriteBatch.Draw(TextureBack, Position, null, Color.White, rotation, origin, Scale, SpriteEffects.None, 1f);
            }
        }

        /// <summary>
        /// Weighs winning against spending the card. For example, Valor 10 and ValorCompara 8
        /// beating a trick card of Valor 3 gives 13 × 9.5 − 8 × 2 = 107.5; the same card in the
        /// CartaPinta suit gives 123.5 − 160 = −36.5.
        /// </summary>
        public float ValorEfectivo(Carta CartaPinta, Carta CartaJugandoMayorValor, Carta CartaDeInicio)
        {
            return Ganancia(CartaPinta, CartaJugandoMayorValor, CartaDeInicio) * 9.5f - Coste(CartaPinta, CartaJugandoMayorValor) * 2;
        }

        /// <summary>
        /// Both cards' Valor are counted, as a gain on a win and as a loss otherwise: 10 and 3 give
        /// 13 or −13.
        /// </summary>
        public float Ganancia(Carta CartaPinta, Carta CartaJugandoMayorValor, Carta CartaDeInicio)
        {
            if (CartaGana(CartaPinta, CartaJugandoMayorValor) == true)
            {
                return Valor + CartaJugandoMayorValor.Valor;
            }
            else
            {
                return -Valor - CartaJugandoMayorValor.Valor;
            }
        }

        public float Coste(Carta CartaPinta, Carta CartaJugandoMayorValor)
        {
            // Cards of the CartaPinta suit cost ten times their rank, so ValorEfectivo scores
            // playing them lower.
            if (Palo == CartaPinta.Palo)
            {
                return ValorCompara * 10;
            }
            else
            {
                return ValorCompara;
            }
        }

        /// <summary>
        /// Decides the winner only against CartaJugandoMayorValor. When that card is of the
        /// CartaPinta suit, only a higher card of that suit wins. Otherwise a higher card of its
        /// own suit wins, and so does any CartaPinta card. Equal ValorCompara always loses,
        /// because the comparison is strict.
        /// </summary>
        public bool CartaGana(Carta CartaPinta, Carta CartaJugandoMayorValor)
        {
            if (CartaJugandoMayorValor.Palo == CartaPinta.Palo)
            {
                if (Palo == CartaPinta.Palo)
                {
                    if (ValorCompara > CartaJugandoMayorValor.ValorCompara)
                    {
                        //Gana
                        return true;
                    }
                    else
                    {
                        //Pierde
                        return false;
                    }
                }
                else
                {
                    //Pierde
                    return false;
                }
            }
            else
            {
                // For example, if the leading card is not of the CartaPinta suit and has rank 5, a
                // rank 7 of the same suit wins. A card of some other non-CartaPinta suit loses
                // whatever its rank.
                if (Palo == CartaJugandoMayorValor.Palo)
                {
                    if (ValorCompara > CartaJugandoMayorValor.ValorCompara)
                    {
                        //Gana
                        return true;
                    }
                    else
                    {
                        //Pierde
                        return false;
                    }
                }
                else
                {
                    //Gana si es pinta
                    return Palo == CartaPinta.Palo;
                }
            }
        }
    }
}
