/*
 * Runs a trick-taking card game on a 480x800 portrait screen: one human seat plays against one to
 * three computer seats, with three-card hands, a face-up trump card and a draw after every trick.
 * Boolean fields select what is active: the menu screens, the cut that picks the leader, dealing,
 * play and the results screen. Update, Draw and HandleTouchInput read and change these same flags
 * each frame. Update moves a game through dealing (UpdateRepartir, RepartirCarta), throwing
 * (UpdateTirarCartas, TirarCartas) and trick resolution (SeleccionarGanadorMano). Draw also
 * advances state: it ends the winner pause, runs card collection, restarts dealing and submits a
 * win. Inicia must build the seats, deck and cut cards before any game screen is shown.
 */
using Android.App;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using System.Linq;
using System;

namespace AlreNix
{

    /// <summary>
    /// Keeps all game state in the fields declared near the end of the class. Menus, cut, dealing,
    /// play and scoring all read and write those fields, so each flag only makes sense together
    /// with the others. For example, menuprincipal decides whether the In* screen flags or the game
    /// flags are consulted at all, and HayJugadorMano splits the game into the cut screen and the
    /// table.
    /// </summary>
    public class Game1 : Game
    {
     

        public Game1()
        {
            // The device manager has to exist before Initialize, which sets and applies its
            // preferred size and orientation.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Only taps are enabled, so UpdateGestures only ever collects taps and
            // HandleTouchInput never sees drags, holds or pinches.
            TouchPanel.EnabledGestures = GestureType.Tap;
            // 333333 ticks of 100 ns is 33.3333 ms, so the fixed-step loop aims at about 30 Update
            // calls per second. Per-frame steps elsewhere are therefore per 1/30 s, such as the
            // 0.01 rad turn of the results wheel and the 0.01 change in trophy scale.
            base.TargetElapsedTime = TimeSpan.FromTicks(333333);
        }


     


        protected override void Initialize()
        {
            
            graphics.SupportedOrientations = DisplayOrientation.Portrait;

            // 480x800 matches base_width and base_height, the layout space that every Rectangle
            // and card position in this class uses; the real viewport may differ, and Draw and
            // UpdateGestures rescale from it.
            graphics.PreferredBackBufferHeight = 800;
            graphics.PreferredBackBufferWidth = 480;
            graphics.IsFullScreen = true;
            // ApplyChanges puts the size and orientation in force before base.Initialize goes on
            // to call LoadContent, which reads PreferredBackBufferWidth to place the deck.
            graphics.ApplyChanges();
            CheckAuthenticate();
            base.Initialize();
        }
        /// <summary>
        /// Static, so it reaches the Android activity through Game.Activity and casts it to
        /// Activity1. When the client on the activity is not connected it starts Connect and asks
        /// for the leaderboard screen straight after. When it is connected it asks directly.
        /// ShowArchivements, ShowStartGame and SaveScore follow the same connect-then-call shape.
        /// </summary>
        public static void ShowGameCenter()
        {
            Activity1 act = Activity as Activity1;

           
               
                if (!act.pGooglePlayClient.IsConnected)
                {
                    act.pGooglePlayClient.Connect();
                    act.ShowAllLeaderBoardsIntent();

                }
                else
                {
                    act.ShowAllLeaderBoardsIntent();
                }
            

           

        }
        /// <summary>
        /// Same connect-then-call flow as ShowGameCenter, but asks the activity for the
        /// achievements screen; HandleTouchInput calls it from the main menu.
        /// </summary>
        public static void ShowArchivements()
        {
            Activity1 act = Activity as Activity1;


            if (!act.pGooglePlayClient.IsConnected)
            {
                act.pGooglePlayClient.Connect();
                act.ShowAchievements();

            }
            else
            {
                act.ShowAchievements();
            }




        }
        /// <summary>
        /// Same connect-then-call flow as ShowGameCenter, calling onStartMatchClicked on the
        /// activity.
        /// </summary>
        public static void ShowStartGame()
        {
            Activity1 act = Activity as Activity1;
            if (!act.pGooglePlayClient.IsConnected)
            {
                act.pGooglePlayClient.Connect();
                act.onStartMatchClicked();
            }
            else
            {
                act.onStartMatchClicked();
            }
        }
        protected override void BeginRun()
        {
            base.BeginRun();
        }

        protected override void OnExiting(object sender, EventArgs args)
        {
            base.OnExiting(sender, args);
        }

        public void CheckAuthenticate()
        {

        }
        /// <summary>
        /// Picks the leaderboard from the number of seats in Jugadores: 2 seats use leaderBoardId,
        /// 3 use leaderBoardId2, and 4 use leaderBoardId3. Draw calls this with a value of 1 once
        /// per won game, guarded by cansavescore, so the value sent is one per win rather than the
        /// points scored.
        /// </summary>
        public void SaveScore(long Score)
        {
            int jugadores = Jugadores.Count;

            string Id = "";
            if (jugadores == 2)
            {
                Id = leaderBoardId;
            }
            if(jugadores == 3)
            {
                Id = leaderBoardId2;
            }
            if (jugadores == 4)
            {
                Id = leaderBoardId3;
            }

            // The activity is looked up again on each call rather than stored, so this works as
            // long as Game.Activity is an Activity1.
            Activity1 act = Activity as Activity1;


            if (!act.pGooglePlayClient.IsConnected)
            {
                
                act.pGooglePlayClient.Connect();
                act.UpdateScore(Id, Score);

            }
            else
            {
                act.UpdateScore(Id, Score);
            }
        }
        /// <summary>
        /// Home spot of the deck: every card in Baraja is put here by Inicia, and the cut cards
        /// return here when Continue is tapped.
        /// </summary>
        Vector2 positionCartas;
        protected override void LoadContent()
        {

            // Assembly.FullName has the form "Name, Version=…, Culture=…, PublicKeyToken=…", so
            // the text between the first '=' and the next ',' is the version number shown on the
            // options screen.
            String version = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            Version = version.Split('=')[1].Split(',')[0];

            // With the 480 preferred width set in Initialize this is (480 / 2 − 50, 180) = (190,
            // 180), a little left of centre near the top.
            positionCartas = new Vector2((graphics.PreferredBackBufferWidth / 2) - 50, 180); 
            spriteBatch = new SpriteBatch(GraphicsDevice);
            zonarobar = this.Content.Load<Texture2D>("zonarobar");
            manoTexture = this.Content.Load<Texture2D>("mano");
            Tapete = this.Content.Load<Texture2D>("tapete"); 
            MenuInicia = this.Content.Load<Texture2D>("MenuInicia"); 
            Mainmenu2 = this.Content.Load<Texture2D>("Mainmenu2");
            tablaresultados = this.Content.Load<Texture2D>("tablaresultados"); 
            MainReglas = this.Content.Load<Texture2D>("MainReglas"); 
            Rueda = this.Content.Load<Texture2D>("rueda"); 
            Copa = this.Content.Load<Texture2D>("copa");
            hueco = this.Content.Load<Texture2D>("animationhueco");
            soundoff = this.Content.Load<Texture2D>("soundoff");
            soundon = this.Content.Load<Texture2D>("soundon");
            pick = this.Content.Load<SoundEffect>("pick");
            // Each effect gets one reusable instance, which the Sound* methods play when
            // EnableSound is true.
            pickInstance = pick.CreateInstance();
            lanzar = this.Content.Load<SoundEffect>("lanzar");
            lanzarInstance = lanzar.CreateInstance();
            tirar = this.Content.Load<SoundEffect>("tirar");
            tirarInstance = tirar.CreateInstance();
            font = Content.Load<SpriteFont>("Font");
             fontGrande = Content.Load<SpriteFont>("fontgrande");


            // Usar recursos para Strings
            var resources = Activity.Resources;
            // Texts come from Android string resources, so the device language chooses them. Draw
            // and the Menu dialog read these fields, so LoadContent must fill them before the
            // first Draw.
            STRInicio = resources.GetString(Resource.String.inicio);
            STRReglas = resources.GetString(Resource.String.reglas);
            STRPuntos = resources.GetString(Resource.String.puntos);
            STRNumJugadores = resources.GetString(Resource.String.numjugadores);
            STRSeleccionaCarta = resources.GetString(Resource.String.seleccionacarta);
            STRMasAlta = resources.GetString(Resource.String.masalta);
            STRRobaCarta = resources.GetString(Resource.String.robacarta);
            STRAtras = resources.GetString(Resource.String.atras);
            STREresGanador = resources.GetString(Resource.String.eresganador);
            STRNewGame = resources.GetString(Resource.String.newgame);
            STRTuResultado = resources.GetString(Resource.String.tuResultado);
            STRPlayer = resources.GetString(Resource.String.Player);
            STRTSerasPrimerJugar = resources.GetString(Resource.String.tseraprimerjugar);
            STRContinuar = resources.GetString(Resource.String.continuar);
            STRPlayFirst = resources.GetString(Resource.String.playfirst);
            STRTuTurno = resources.GetString(Resource.String.tuturno);
            STRSalir = resources.GetString(Resource.String.salir);
            STRVloverMenu = resources.GetString(Resource.String.volvermenu);
            STRLaPartidaCancelara = resources.GetString(Resource.String.partidacancela);
            STRLogros = resources.GetString(Resource.String.logros);








        }

        void PlayMusic(Song song)
        {
            try
            {

                if (EnableSound)
                {
                }

            }
            catch (Exception ex)
            { }
        }



        protected override void UnloadContent()
        {

        }
        /// <summary>
        /// Viewport origin in screen pixels; UpdateGestures subtracts it before scaling, so a
        /// viewport that does not start at (0, 0) does not shift hit tests.
        /// </summary>
        public Vector2 InputTranslate
        {
            get { return new Vector2(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y); }
        }
        bool updateMatrix = true;
        /// <summary>
        /// Built on first read and then cached; updateMatrix is only cleared, never set back, so
        /// the matrix reflects the viewport at first use. Example: a 720x1200 viewport gives 720 /
        /// 480 = 1.5 and 1200 / 800 = 1.5.
        /// </summary>
        public Matrix Scale
        {
            get
            {
                if (updateMatrix)
                {
                    CreateScaleMatrix();
                    updateMatrix = false;
                }
                return scaleMatrix;
            }
        }
        /// <summary>
        /// Inverse of Scale, mapping screen pixels back into the 480x800 layout. With a scale of
        /// 1.5 on both axes, a tap at (360, 600) becomes (240, 400).
        /// </summary>
        public Matrix InputScale
        {
            get { return Matrix.Invert(Scale); }
        }
        /// <summary>
        /// Refilled on every Update with the taps of that frame, already converted into layout
        /// coordinates.
        /// </summary>
        public readonly List<GestureSample> Gestures = new List<GestureSample>();
        public void UpdateGestures()
        {
            TouchState = TouchPanel.GetState();
            Gestures.Clear();
            // Drains every queued gesture in one call, so taps do not pile up and get handled on
            // later frames.
            while (TouchPanel.IsGestureAvailable)
            {
                GestureSample gesture = TouchPanel.ReadGesture();
                // Moves the touch point into layout space: subtract the viewport origin, then
                // apply the inverse scale.
                var position = Vector2.Transform(gesture.Position - InputTranslate, InputScale);
                var position2 = Vector2.Transform(gesture.Position2 - InputTranslate, InputScale);

                var delta = Vector2.Transform(gesture.Delta - InputTranslate, InputScale);
                var delta2 = Vector2.Transform(gesture.Delta2 - InputTranslate, InputScale);

                // GestureSample exposes read-only properties, so a new sample is built with the
                // converted values instead of changing the one read from the panel.
                gesture = new GestureSample(gesture.GestureType, gesture.Timestamp,
                    position, position2, delta, delta2);

                Gestures.Add(gesture);
            }
        }
        Matrix scaleMatrix = Matrix.Identity;
        /// <summary>
        /// Scales each axis on its own, so a screen that is not 3:5 (480:800) gets a stretched
        /// layout rather than bars at the edges. Draw builds the same matrix itself every frame.
        /// </summary>
        protected void CreateScaleMatrix()
        {
            scaleMatrix = Matrix.CreateScale(
            (float)GraphicsDevice.Viewport.Width / base_width,
            (float)GraphicsDevice.Viewport.Height / base_height,
            1f);
        }

        /// <summary>
        /// Per frame, in order: collect taps and handle at most one, handle the Back button, then
        /// advance whichever phase the flags select. base.Update runs last.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            UpdateGestures();
            if (Gestures.Count > 0)
            {
                // Only the first tap of the frame is handled here; any others are dropped when
                // Gestures is cleared on the next Update.
                HandleTouchInput(Gestures.First());


            }


            // Back is polled, so it acts on every frame while it is held. The branches below only
            // assign flags, so repeated frames give the same result. During play it ends the game
            // at once, without the confirm dialog shown by the on-screen Menu button.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {

                // Inside the menus, each sub-screen (options, rules, scores, player count) returns
                // to the main menu.
                if (menuprincipal)
                {
                   
                    if (InMenu && InOpciones)
                    {
                        InOpciones = false;
                        InMenu = true;
                        menuprincipal = true;
                    }
                    if (InReglas)
                    {
                        InReglas = false;
                        InMenu = true;
                        menuprincipal = true;
                    }
                    if (InScore)
                    {
                        InScore = false;
                        InMenu = true;
                        menuprincipal = true;
                    }
                    if (InNumeroJugadores)
                    {
                        InNumeroJugadores = false;
                        InMenu = true;
                        menuprincipal = true;
                    }
                }
                else if (!HayJugadorMano)
                {
                    // On the cut screen, Back returns to the player-count screen and allows a
                    // fresh cut pick. The seats and cut cards from Inicia stay until a count is
                    // chosen again, which runs Inicia afresh.
                    menuprincipal = true;
                    InNumeroJugadores = true;
                  
                    HaSeleccionadoCartaDeMano= false;

                }
                else
                {
                    // During play, Back drops straight to the main menu. The game fields are left
                    // as they are and are only rebuilt when a new game starts through Inicia.
                    InReglas = false;
                    InScore = false;
                    InNumeroJugadores = false;
                    InMenu = true;
                    menuprincipal = true;
                    HayJugadorMano = false;
                    InNumeroJugadores = false;
                    HaSeleccionadoCartaDeMano = false;
                }
            }


            // Game phases run only outside the menus: first the cut (HayJugadorMano false), then
            // the table.
            if (!menuprincipal)
            {


                if (!HayJugadorMano)
                {

                    // During the cut only the cut cards animate; nothing is dealt until Continue
                    // sets HayJugadorMano.
                    for (var i = 0; i < CartasMasAltas.Count; i++)
                    {
                        CartasMasAltas[i].Update(gameTime, 0f);


                    }

                    // UpdateCartasVoltear waits for the human pick to flip, then chains the flips
                    // of the other cut cards and fixes the leader.
                    if (HaSeleccionadoCartaDeMano)
                        UpdateCartasVoltear();
                }
                else if(PAUSE == false)
                {

                    // PAUSE, set while the Menu dialog is open, freezes all three table phases.
                    // The phases are checked in order: dealing while updateRepartir is true, else
                    // throwing while any seat has not played, else resolving the trick.
                    // SeleccionarGanadorMano is reached every frame after the last card is down,
                    // but it acts once per trick because of boolSeleccionarGanadorMano.
                    if (updateRepartir)
                    {
                        UpdateRepartir();
                        // Only cards still flagged Repartiendo are moved here. The dealing logic
                        // in UpdateRepartir waits for a seat's flying card to land before it deals
                        // that seat another.
                        for (var i = 0; i < Jugadores.Count; i++)
                        {
                            for (var j = 0; j < Jugadores[i].Cartas.Count; j++)
                            {
                                if (Jugadores[i].Cartas[j].Repartiendo)
                                    Jugadores[i].Cartas[j].UpdateRepartir(gameTime, 0f);
                            }
                        }
                    }
                    else if (Jugadores.Any(o => o.HaJugadoRonda == false))
                    {
                        UpdateTirarCartas();
                    }
                    else
                    {
                        SeleccionarGanadorMano(gameTime);
                    }



                    // Deck cards have Visible cleared on every frame of play, so a Visible set on
                    // a deck card elsewhere lasts only until the next Update.
                    for (var i = 0; i < Baraja.Count; ++i)
                    {
                        Baraja[i].Visible = false;
                    }
                    // Cards on the table update every frame, including during the winner pause and
                    // the collection move.
                    for (var i = 0; i < CartasEnJuego.Count; ++i)
                    {
                        CartasEnJuego[i].Update(gameTime, 0f);
                    }

                    // The draw prompt animates only while the human owes a draw.
                    if (AvisoRoba)
                    {
                        zonarobarAnimation.Update(gameTime);

                    }

                    // The pointer follows the seat that leads this trick (JugadorMano) while the
                    // human is prompted and no winner is being shown.
                    if (AvisoJuega && !MostrarGanadorRonda && HayJugadorMano)
                    {
                        UpdateManoAnimation(gameTime);

                    }

                }
            }

            base.Update(gameTime);
        }
        /// <summary>
        /// Layout size that all hit areas, text boxes and card positions are written in; Draw and
        /// input scale between this and the real viewport.
        /// </summary>
        float base_width = 480, base_height = 800;

        /// <summary>
        /// Hit and text areas in the 480x800 layout space. Taps match them only after the
        /// InputScale conversion, and text lands in them only through the scale matrix in Draw.
        /// </summary>
        Rectangle RecContinuarDeCartamasalta = new Rectangle(0, 600, 480, 50);
        Rectangle RecMenuNuevaPartida = new Rectangle(1, 480, 480, 50);
        Rectangle RecMenuReglas = new Rectangle(1, 540, 480, 50);
        Rectangle RecMenuScore = new Rectangle(1, 590, 480, 50);
        Rectangle RecMenuArchivements = new Rectangle(1, 640, 480,50);
        Rectangle RecMenuMultiplayer = new Rectangle(1, 690, 480, 50);

        Rectangle RecMenuReglasBack = new Rectangle(5, 60, 100, 100);
        Rectangle RecMenuReglasBackMenu = new Rectangle(20, 135, 100, 100);
        Rectangle RecMensajes = new Rectangle(40, 580, 400, 60);
        /// <summary>
        /// Three 160-wide columns split the 480-wide screen for the 2, 3 and 4 player choices.
        /// </summary>
        Rectangle RecNum2 = new Rectangle(0, 300, 160, 100);
        Rectangle RecNum3 = new Rectangle(160, 300, 160, 100);
        Rectangle RecNum4 = new Rectangle(320, 300, 160, 100);
        Rectangle RecCartamasAlta = new Rectangle(0, 450, 490, 50);
        Rectangle RecCartamasAlta2 = new Rectangle(0, 490, 500, 50);

        Rectangle RecJugador1 = new Rectangle(0, 250, 480, 50);
        Rectangle RecJugador2 = new Rectangle(0, 300, 480, 50);
        Rectangle RecJugador3 = new Rectangle(0,350, 480, 50);
        Rectangle RecJugador4 = new Rectangle(0, 400, 480, 50);
        Rectangle RecGanador = new Rectangle(0, 450, 480, 50);
        Rectangle RecReset = new Rectangle(0, 550, 480, 50);
        /// <summary>
        /// Sound toggle icon; it is drawn only on the table, but HandleTouchInput tests this box on
        /// every screen.
        /// </summary>
        Rectangle RecSoundONOF = new Rectangle(380, 160, 50, 50);
        Color colorResultados = Color.White;
        /// <summary>
        /// Renders the current screen and also drives part of the game. It ends the trick-winner
        /// pause, runs the collection move and restarts dealing, and it submits a win once. These
        /// steps depend on Draw being called and on the gameTime it receives.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Recomputed from the current viewport every frame, unlike the cached Scale used for
            // input.
            float ratioX = (float)graphics.GraphicsDevice.Viewport.Width / base_width;
            float ratioY = (float)graphics.GraphicsDevice.Viewport.Height / base_height;
            Matrix retScaleMatrix = Matrix.CreateScale(ratioX, ratioY, 1);

            spriteBatch.Begin(SpriteSortMode.Deferred,BlendState.AlphaBlend, null, null, null, null, retScaleMatrix);
            
            // Clear can follow Begin here because a Deferred batch sends nothing to the device
            // until End.
            GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.CornflowerBlue);

            // Several In* flags can be true at once. Their blocks draw in this order, each
            // starting with a full-screen background, so the last true block is the one seen, and
            // InMenu covers the rest.
            if (menuprincipal)
            {

                if (InNumeroJugadores)
                {
                    spriteBatch.Draw(Mainmenu2, Vector2.Zero, Color.White);
                    DrawStringCentered(font, STRAtras, RecMenuReglasBack, Color.White, spriteBatch);
                    DrawStringCentered(fontGrande, "2", RecNum2, Color.White, spriteBatch);
                    DrawStringCentered(fontGrande, "3", RecNum3, Color.White, spriteBatch);
                    DrawStringCentered(fontGrande, "4", RecNum4, Color.White, spriteBatch);
                    DrawStringCentered(font, STRNumJugadores, RecCartamasAlta, Color.White, spriteBatch);
                }

                if (InOpciones)
                {
                    spriteBatch.Draw(Mainmenu2, Vector2.Zero, Color.White);
                    DrawStringCentered(font, STRAtras, RecMenuReglasBack, Color.White, spriteBatch);
                    DrawStringCentered(font, "Valora la Brisca", RecTaskRateApp, Color.White, spriteBatch);
                    DrawStringCentered(font, "Prueba otras applicaciones", RecTaskOtrasApp, Color.White, spriteBatch);
                    DrawStringLeft(font, "Version:"+Version, RecVersion, Color.White, spriteBatch);

                }

                if (InReglas)
                {
                    spriteBatch.Draw(MainReglas, Vector2.Zero, Color.White);
                    DrawStringCentered(font, STRAtras, RecMenuReglasBack, Color.White, spriteBatch);
                }
                if (InScore)
                {
                    spriteBatch.Draw(Mainmenu2, Vector2.Zero, Color.White);
                    DrawStringCentered(font, STRAtras, RecMenuReglasBack, Color.White, spriteBatch);
                }
                if (InMenu)
                {
                    spriteBatch.Draw(MenuInicia, Vector2.Zero, Color.White);
                    DrawStringCentered(fontGrande, STRInicio, RecMenuNuevaPartida, Color.White, spriteBatch);
                    DrawStringCentered(fontGrande, STRReglas, RecMenuReglas, Color.White, spriteBatch);
                    DrawStringCentered(fontGrande, STRPuntos, RecMenuScore, Color.White, spriteBatch);
                    DrawStringCentered(fontGrande, STRLogros, RecMenuArchivements, Color.White, spriteBatch);
                }
            }
            else
            {
                spriteBatch.Draw(Mainmenu2, new Vector2(0, 0), Color.White);
                if (!HayJugadorMano)
                {
                    // numRobots + 1 cut cards are shown, matching how many Inicia put into
                    // CartasMasAltas.
                    if (numRobots == 1)
                    {
                        CartaMasAlta1.Draw(spriteBatch);
                        CartaMasAlta2.Draw(spriteBatch);

                    }
                    if (numRobots == 2)
                    {
                        CartaMasAlta1.Draw(spriteBatch);
                        CartaMasAlta2.Draw(spriteBatch);
                        CartaMasAlta3.Draw(spriteBatch);
                    }
                    if (numRobots == 3)
                    {
                        CartaMasAlta1.Draw(spriteBatch);
                        CartaMasAlta2.Draw(spriteBatch);
                        CartaMasAlta3.Draw(spriteBatch);
                        CartaMasAlta4.Draw(spriteBatch);
                    }
                    // Before the flips finish, the screen asks the human to pick a card; once the
                    // leader is known, the result and a Continue prompt replace that text.
                    if (!ShowCartaMasAltaMano)
                    {
                        DrawStringCentered(font, STRSeleccionaCarta, RecCartamasAlta, Color.White, spriteBatch);
                        DrawStringCentered(font, STRMasAlta, RecCartamasAlta2, Color.White, spriteBatch);
                    }
                    if (ShowCartaMasAltaMano)
                    {
                        
                        // Seat 1 is always the human, so the human gets the first-to-play message
                        // and other seats are named by NumJugador.
                        if(CartaMasAltaParaMano.Jugador.NumJugador == 1)
                        {
                            DrawStringCentered(font, STRTSerasPrimerJugar, RecCartamasAlta2, Color.White, spriteBatch);
                        }
                        else
                        {
                            DrawStringCentered(font, STRPlayer+CartaMasAltaParaMano.Jugador.NumJugador + " "+STRPlayFirst, RecCartamasAlta2, Color.White, spriteBatch);

                        }
                        // NextRepartir is set here, on every frame the cut result is shown, to the
                        // leader's NumJugador. UpdateRepartir deals to this seat first once
                        // Continue is tapped.
                        NextRepartir = CartaMasAltaParaMano.Jugador.NumJugador;
                        CartaMasAltaParaMano.Draw(spriteBatch);
                        DrawStringCentered(font, STRContinuar, RecContinuarDeCartamasalta, Color.White, spriteBatch);

                    }

                }
                else
                {

                   
                    // Table background, drawn over Mainmenu2, which was drawn at the start of the
                    // non-menu branch.
                    spriteBatch.Draw(Tapete, new Vector2(0, 0), Color.White);
                    DrawStringCentered(font, "Menu", RecMenuReglasBackMenu, Color.White, spriteBatch);

                    if (EnableSound == true)
                        spriteBatch.Draw(soundon,RecSoundONOF, Color.White);
                    else
                        spriteBatch.Draw(soundoff, RecSoundONOF, Color.White);


                    manoTextureAnimation.Draw(spriteBatch);
                    // The face-up trump is hidden once FinRonda is set, because it has been dealt
                    // into a hand as the last card.
                    if (CartaPinta.Visible && !FinRonda)
                    {
                        CartaPinta.Draw(spriteBatch);
                    }

                    // Draw order gives the layering: deck, won piles, hands, then the cards on the
                    // table on top.
                    for (var i = 0; i < Baraja.Count; i++)
                    {
                        Baraja[i].Draw(spriteBatch);
                    }
                    for (var i = 0; i < Jugadores.Count; i++)
                    {
                        if (Jugadores[i].CartasGanadas.Count > 0)
                        {
                            for (var k = 0; k < Jugadores[i].CartasGanadas.Count; k++)
                            {
                                Jugadores[i].CartasGanadas[k].Draw(spriteBatch);
                            }
                        }
                    }
                    for (var i = 0; i < Jugadores.Count; i++)
                    {

                        for (var j = 0; j < Jugadores[i].Cartas.Count; j++)
                        {

                            Carta = Jugadores[i].Cartas[j];


                            Carta.Draw(spriteBatch);
                        }
                    }
                    for (var i = 0; i < CartasEnJuego.Count; i++)
                    {
                        CartasEnJuego[i].Draw(spriteBatch);
                    }


                    // The turn message shows only while the human owes a card and no trick winner
                    // is being shown.
                    if (AvisoJuega && !MostrarGanadorRonda)
                    {
                        
                            DrawStringCentered(font, STRTuTurno, RecMensajes, Color.White, spriteBatch);

                        
                    }
                    // Ends the winner display once TmostrarGanadorRonda (1.5 s) has passed since
                    // SeleccionarGanadorMano stamped TmostrarGanadorRondaAnat. The highlight and
                    // enlarged scale are cleared and collection starts. Example: a winner chosen
                    // at 12.0 s of game time starts collection on the first Draw after 13.5 s.
                    if (gameTime.TotalGameTime - TmostrarGanadorRondaAnat > TmostrarGanadorRonda && MostrarGanadorRonda)
                    {

                        MostrarGanadorRonda = false;
                        for (var j = 0; j < CartasEnJuego.Count; j++)
                        {
                            CartasEnJuego[j].EsCartaGanadora = false;
                            CartasEnJuego[j].Scale = new Vector2(1f, 1f);


                        }
                        AvisoRecojer = true;
                    }
                    // Each table card runs its collection move toward the winner until it is no
                    // longer Active. When none are Active the trick is over and updateRepartir is
                    // set. Dealing then clears CartasEnJuego and refills the hands, starting from
                    // NextRepartir, the trick winner.
                    if (AvisoRecojer)
                    {
                        for (var j = 0; j < CartasEnJuego.Count; j++)
                        {

                            CartasEnJuego[j].UpdateRecojer(gameTime);
                        }

                        if (CartasEnJuego.Any(o => o.Active == true) == false)
                        {

                            AvisoRecojer = false;
                            updateRepartir = true;
                            // JugadorMano is the trick winner at this point, because
                            // SeleccionarGanadorMano moved EsMano to that seat.
                            if (JugadorMano().NumJugador == 1)
                            {
                                SoundGanar();
                            }

                        }
                    }
                    // The draw prompt and its animation show until the human taps the deck.
                    if (AvisoRoba)
                    {
                        zonarobarAnimation.Draw(spriteBatch);
                        DrawStringCentered(font, STRRobaCarta, RecMensajes, Color.White, spriteBatch);

                    }
                    // Game over: the deck and the table are empty and at least one seat has no
                    // cards. HandleTouchInput uses the same test to accept the new-game tap.
                    if (Baraja.Count == 0 && CartasEnJuego.Count == 0)
                    {
                        if (Jugadores.Any(o => o.Cartas.Count() == 0))
                        {
                            // The wheel turns 0.01 rad per Draw, about 0.3 rad per second at 30
                            // frames per second. It is drawn at the screen centre (240, 400),
                            // pivoting on its own centre, at 4x size.
                            rotrueda = rotrueda + 0.01f;
                            spriteBatch.Draw(Rueda, new Vector2(240, 400), null, Color.White, rotrueda, new Vector2(Rueda.Width / 2, Rueda.Height / 2), new Vector2(4, 4), SpriteEffects.None, 1f);
                            spriteBatch.Draw(tablaresultados, new Vector2(0, 0), Color.White);




                            // The human wins only with strictly more points than every robot; a
                            // tie shows no winner text and saves nothing.
                            if (numRobots == 1) {
                                DrawStringCentered(font, STRTuResultado + " .." + Jugadores[0].Puntos.ToString(), RecJugador1, colorResultados, spriteBatch);
                                DrawStringCentered(font, " Robot 1 ......"  + Jugadores[1].Puntos.ToString(), RecJugador2, colorResultados, spriteBatch);

                                if (Jugadores[0].Puntos > Jugadores[1].Puntos)
                                {
                                    YOUWIN = true;
                                  
                                    DrawStringCentered(font, STREresGanador, RecGanador, colorResultados, spriteBatch);

                                    // MostrarCopa draws, so it has to be called here, between the
                                    // Begin and End of this frame's batch.
                                    MostrarCopa();
                                }



                            }
                            if (numRobots == 2)
                            {
                                DrawStringCentered(font, STRTuResultado + " .." + Jugadores[0].Puntos.ToString(), RecJugador1, colorResultados, spriteBatch);
                                DrawStringCentered(font, " Robot 2 ......" + Jugadores[1].Puntos.ToString(), RecJugador2, colorResultados, spriteBatch);
                                DrawStringCentered(font, " Robot 3 ......" + Jugadores[2].Puntos.ToString(), RecJugador3, colorResultados, spriteBatch);

                                if (Jugadores[0].Puntos > Jugadores[1].Puntos && Jugadores[0].Puntos > Jugadores[2].Puntos)
                                {
                                    YOUWIN = true;

                                    DrawStringCentered(font, STREresGanador, RecGanador, colorResultados, spriteBatch);

                                    MostrarCopa();
                                }



                            }
                            if (numRobots == 3)
                            {
                                DrawStringCentered(font, STRTuResultado + " .." + Jugadores[0].Puntos.ToString(), RecJugador1, colorResultados, spriteBatch);
                                DrawStringCentered(font, " Robot 2 ......" + Jugadores[1].Puntos.ToString(), RecJugador2, colorResultados, spriteBatch);
                                DrawStringCentered(font, " Robot 3 ......" + Jugadores[2].Puntos.ToString(), RecJugador3, colorResultados, spriteBatch);
                                DrawStringCentered(font, " Robot 4 ......" + Jugadores[3].Puntos.ToString(), RecJugador4, colorResultados, spriteBatch);

                                if (Jugadores[0].Puntos > Jugadores[1].Puntos && Jugadores[0].Puntos > Jugadores[2].Puntos && Jugadores[0].Puntos > Jugadores[3].Puntos)
                                {
                                    YOUWIN = true;

                                    DrawStringCentered(font, STREresGanador, RecGanador, colorResultados, spriteBatch);

                                    MostrarCopa();
                                }


                            }
                            DrawStringCentered(font, STRNewGame, RecReset, Color.White, spriteBatch);

                            // cansavescore is set by Inicia and cleared here, so a win is
                            // submitted once per game even though this screen is drawn every
                            // frame.
                            if (cansavescore && YOUWIN)
                            {
                                cansavescore = false;
                                YOUWIN = false;
                                SaveScore(1);
                            }
                        }
                    }
                }


            }
            spriteBatch.End();
            base.Draw(gameTime);

        }
        /// <summary>
        /// The getter returns positionCopaShow minus positionCopa, the distance the trophy still
        /// has to cover; MostrarCopa reads this each frame.
        /// </summary>
        Vector2 direction;
        public Vector2 Direcction
        {
            get { return positionCopaShow - positionCopa; }
            set { direction = value; }
        }
        /// <summary>
        /// Trophy animation state: the trophy falls while boolMostrarCopa is true, then pulses
        /// between scale 1.5 and 2 using the Up/Down flags.
        /// </summary>
        bool boolMostrarCopa = true;

        bool UpScaleCopa = false;
        bool DownScaleCopa = true;
        public Vector2 ScaleCopa = new Vector2(1.5f, 1.5f);
        float PositionRotation = 0.5f;
        Vector2 positionCopa = new Vector2(800, -200);
        Vector2 positionCopaShow = new Vector2(100, 100);
        /// <summary>
        /// Called from Draw on every frame of a won results screen, inside the open batch. It first
        /// parks all of the human's won cards at the trophy spot (100, 100) and makes them visible,
        /// then animates the trophy.
        /// </summary>
        public void MostrarCopa()
        {
            for (var i = 0; i < Jugadores[0].CartasGanadas.Count; i++)
            {
                Jugadores[0].CartasGanadas[i].Position = positionCopaShow;
                Jugadores[0].CartasGanadas[i].Visible = true;

            }


            if (boolMostrarCopa)
            {
                // Each frame the trophy moves a fifth of the remaining gap. Starting from Y = −200
                // toward 100, Y goes −140, −92, −53.6 and so on, and passes 90 on about the 16th
                // frame, ending the fall.
                positionCopa += Direcction * 0.2f;
                spriteBatch.Draw(Copa, positionCopa, null, Color.White, PositionRotation, new Vector2(Copa.Width / 2, Copa.Height / 2), new Vector2(1.5f, 1.5f), SpriteEffects.None, 1f);

                if (positionCopa.Y > 90)
                {
                    boolMostrarCopa = false;
                }
            }
            else
            {
                // Pulse between 1.5 and 2 in steps of 0.01, about 50 frames each way. The first
                // frame after the fall sees a scale of 1.5 and switches to growing.
                if (ScaleCopa.X >= 2)
                {
                    DownScaleCopa = true;
                    UpScaleCopa = false;

                }
                if(ScaleCopa.X <= 1.5)
                {
                    DownScaleCopa = false;
                    UpScaleCopa = true;
                }
                if (DownScaleCopa)
                {
                   ScaleCopa.X -= 0.01f;
                  ScaleCopa.Y -= 0.01f;
                }
                if(UpScaleCopa)
                {
                   ScaleCopa.X += 0.01f;
                   ScaleCopa.Y += 0.01f;
                }
               
                
                spriteBatch.Draw(Copa, positionCopa, null, Color.White, PositionRotation, new Vector2(Copa.Width / 2, Copa.Height / 2), ScaleCopa, SpriteEffects.None, 1f);


            }








        }
        void InitializeHuecoAnimation()
        {
            animationhueco = new Animation();
            Vector2 positionhueco = new Vector2(235, 195);
            animationhueco.Initialize(hueco, positionhueco, 126, 190, 15, 70, Color.White, 1f, true);
        }
        void UpdateHuecoAnimation(GameTime gameTime)
        {

            animationhueco.Position = hueco1Player;
            animationhueco.Update(gameTime);

        }
        /// <summary>
        /// Built once per run: UpdateRepartir calls this only while iniciaZonarRobar is false and
        /// then sets it, so later games reuse the same animation.
        /// </summary>
        void InitializeZonarobarAnimation()
        {

            zonarobarAnimation = new Animation();
            Vector2 positionzonarobar = new Vector2(235, 195);
            zonarobarAnimation.Initialize(zonarobar, positionzonarobar, 250, 250, 8, 70, Color.White, 1f, true);
        }
        void UpdateZonarobarAnimation(GameTime gameTime)
        {
            zonarobarAnimation.Update(gameTime);
        }

        /// <summary>
        /// Rebuilt each time Continue is tapped on the cut screen. UpdateManoAnimation and
        /// positionMano then move it to the seat that leads.
        /// </summary>
        void InitializeManoAnimation()
        {

            manoTextureAnimation = new Animation();
            Vector2 positionmano = new Vector2(145, 250);
            manoTextureAnimation.Initialize(manoTexture, positionmano, 50, 50, 10, 70, Color.White, 1f, true);
        }
        void UpdateManoAnimation(GameTime gameTime)
        {


            // JugadorMano uses First, which throws when no seat has EsMano. UpdateCartasVoltear
            // sets EsMano before Continue can start play.
            manoTextureAnimation.Position = JugadorMano().PosCartaJuego;
            manoTextureAnimation.Update(gameTime);

        }
        void positionMano(Vector2 position)
        {

            manoTextureAnimation.Position = position;

        }
        /// <summary>
        /// Runs each Update after the human taps a cut card. A flipped card starts the next one in
        /// the list flipping (0→1, 1→2, …, last→0), so one tap turns every cut card over in a
        /// chain. When all are face up, cards not yet owned go to robot seats, the leader's card is
        /// lifted and that seat gets EsMano.
        /// </summary>
        public void UpdateCartasVoltear()
        {
            // Once the result is shown, returning here stops the leader's card from rising another
            // 50 px and EsMano from being set again every frame.
            if (ShowCartaMasAltaMano)
                return;

            if (numRobots == 1)
            {
                if (CartasMasAltas[0].Volteada)
                {
                    CartaMasAlta2.Voltear = true;
                }
                if (CartasMasAltas[1].Volteada)
                {
                    CartaMasAlta1.Voltear = true;
                }

            }
            if (numRobots == 2)
            {
                if (CartasMasAltas[0].Volteada)
                {
                    CartaMasAlta2.Voltear = true;
                }
                if (CartasMasAltas[1].Volteada)
                {
                    CartaMasAlta3.Voltear = true;
                }
                if (CartasMasAltas[2].Volteada)
                {
                    CartaMasAlta1.Voltear = true;
                }
            }
            if (numRobots == 3)
            {

                if (CartasMasAltas[0].Volteada)
                {
                    CartaMasAlta2.Voltear = true;
                }
                if (CartasMasAltas[1].Volteada)
                {
                    CartaMasAlta3.Voltear = true;
                }
                if (CartasMasAltas[2].Volteada)
                {
                    CartaMasAlta4.Voltear = true;
                }
                if (CartasMasAltas[3].Volteada)
                {
                    CartaMasAlta1.Voltear = true;

                }


            }
            if (CartasMasAltas.Any(o => o.Volteada == false) == false)
            {
                
                 
                
                    // A card still holding the placeholder Jugador from Inicia (NumJugador 0) is
                    // unowned. In a two-seat game the one unowned card goes to the robot,
                    // Jugadores[1].
                    if (numRobots == 1)
                    {
                        if (CartasMasAltas[0].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[0].Jugador = Jugadores[1];
                        }
                        if (CartasMasAltas[1].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[1].Jugador = Jugadores[1];
                        }


                    }
                    // Example with three seats and the human on card 1: card 0 goes to
                    // Jugadores[1], card 1 is kept, and card 2 gets the only seat holding none,
                    // Jugadores[2]. With the human on card 0, card 1 takes Jugadores[2] and card 2
                    // falls to Jugadores[1].
                    if (numRobots == 2)
                    {
                        if (CartasMasAltas[0].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[0].Jugador = Jugadores[1];
                        }
                        if (CartasMasAltas[1].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[1].Jugador = Jugadores[2];
                        }
                        if (CartasMasAltas[2].Jugador.NumJugador == 0)
                        {
                            // El jugador que aun no tiene carta (el tocado no siempre es el primero)
                            CartasMasAltas[2].Jugador = Jugadores.First(j => CartasMasAltas.All(c => c.Jugador != j));

                        }
                    }
                    // Four seats work the same way. With the human on card 1: card 0 goes to
                    // Jugadores[1], card 2 to Jugadores[3], and card 3 to the seat left over,
                    // Jugadores[2].
                    if (numRobots == 3)
                    {

                        if (CartasMasAltas[0].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[0].Jugador = Jugadores[1];
                        }
                        if (CartasMasAltas[1].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[1].Jugador = Jugadores[2];
                        }
                        if (CartasMasAltas[2].Jugador.NumJugador == 0)
                        {
                            CartasMasAltas[2].Jugador = Jugadores[3];
                        }
                        if (CartasMasAltas[3].Jugador.NumJugador == 0)
                        {
                            // El jugador que aun no tiene carta (el tocado no siempre es el primero)
                            CartasMasAltas[3].Jugador = Jugadores.First(j => CartasMasAltas.All(c => c.Jugador != j));

                        }


                    }
                    // Setting this ends the flip chain through the early return above and makes
                    // Draw show the leader message and the Continue prompt.
                    ShowCartaMasAltaMano = true;

                    // Lifts the leading card 50 px above the others, so the winner stands out
                    // while the result is shown.
                    CartaMasAltaParaMano.Position = new Vector2(CartaMasAltaParaMano.Position.X, CartaMasAltaParaMano.Position.Y - 50f);
                    // Matched by NumJugador, because the card's Jugador is the same seat object
                    // only when it was assigned from Jugadores.
                    foreach (var j in Jugadores)
                    {
                        if (j.NumJugador == CartaMasAltaParaMano.Jugador.NumJugador)
                        {
                            j.EsMano = true;
                        }
                    }
                

            }

        }
        /// <summary>
        /// Called every Update while updateRepartir is true. It never deals to a seat whose last
        /// card is still flying (Repartiendo). Seats are filled one at a time up to three cards, in
        /// the order 1→2→3→4→1 (two-seat games use NumJugador 1 and 3), starting from NextRepartir.
        /// When every hand holds three landed cards, dealing stops; on the very first deal, the
        /// next deck card then becomes the face-up trump.
        /// </summary>
        public void UpdateRepartir()
        {

            // Clearing CartasEnJuego here ends the previous trick. It also resets the winner
            // flags, so SeleccionarGanadorMano can act again on the next trick.
            MostrarGanadorRonda = false;
            boolSeleccionarGanadorMano = false;
            CartasEnJuego.Clear();

            // After the first trick the human draws by tapping the deck (AvisoRoba) instead of
            // automatically. The first deal, and the final draw when the deck is empty, are
            // automatic.
            if (NextRepartir == 1 && Jugadores[0].Cartas.Count < 3)
            {

                if (Jugadores[0].Cartas.Any(o => o.Repartiendo == true) == false)
                {
                    if (Manos.Count > 0 && Baraja.Count > 0)
                    {
                        AvisoRoba = true;
                        if (!iniciaZonarRobar)
                        {
                            InitializeZonarobarAnimation();
                            iniciaZonarRobar = true;
                        }
                    }
                    else
                    {

                        RepartirCarta(1);
                    }

                }

            }

            // In a two-seat game the robot has NumJugador 3 but sits at index 1. NextRepartir
            // therefore uses 3, while RepartirCarta receives the 1-based index 2.
            if (numRobots == 1)
            {
                if (Jugadores[0].Cartas.Count == 3)
                {

                    if (Jugadores[0].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 3;
                    }

                }

                if (NextRepartir == 3 && Jugadores[1].Cartas.Count < 3)
                {

                    if (Jugadores[1].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        RepartirCarta(2);
                    }

                }
                if (Jugadores[1].Cartas.Count == 3)
                {

                    if (Jugadores[1].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 1;
                    }

                }
            }
            // Three seats: the order is 1→2→3→1, and the RepartirCarta argument equals the
            // NumJugador value.
            if (numRobots == 2)
            {
                if (Jugadores[0].Cartas.Count == 3)
                {

                    if (Jugadores[0].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 2;
                    }

                }

                if (NextRepartir == 2 && Jugadores[1].Cartas.Count < 3)
                {

                    if (Jugadores[1].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        RepartirCarta(2);
                    }

                }
                if (Jugadores[1].Cartas.Count == 3)
                {

                    if (Jugadores[1].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 3;
                    }

                }
                if (NextRepartir == 3 && Jugadores[2].Cartas.Count < 3)
                {

                    if (Jugadores[2].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        RepartirCarta(3);
                    }

                }
                if (Jugadores[2].Cartas.Count == 3)
                {

                    if (Jugadores[2].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 1;
                    }

                }
            }

            // Four seats: 1→2→3→4→1, the same order in which UpdateTirarCartas lets seats play.
            if (numRobots == 3)
            {
                if (Jugadores[0].Cartas.Count == 3)
                {

                    if (Jugadores[0].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 2;
                    }

                }

                if (NextRepartir == 2 && Jugadores[1].Cartas.Count < 3)
                {

                    if (Jugadores[1].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        RepartirCarta(2);
                    }

                }
                if (Jugadores[1].Cartas.Count == 3)
                {

                    if (Jugadores[1].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 3;
                    }

                }
                if (NextRepartir == 3 && Jugadores[2].Cartas.Count < 3)
                {

                    if (Jugadores[2].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        RepartirCarta(3);
                    }

                }
                if (Jugadores[2].Cartas.Count == 3)
                {

                    if (Jugadores[2].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 4;
                    }

                }
                if (NextRepartir == 4 && Jugadores[3].Cartas.Count < 3)
                {

                    if (Jugadores[3].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        RepartirCarta(4);
                    }

                }
                if (Jugadores[3].Cartas.Count == 3)
                {

                    if (Jugadores[3].Cartas.Any(o => o.Repartiendo == true) == false)
                    {
                        NextRepartir = 1;
                    }

                }


            }

            // Dealing ends only when no hand is short and no dealt card is still in flight; until
            // then this method runs again next frame.
            if (Jugadores.Where(b => b.Cartas.Count < 3).Count() == 0)
            {
                if ((from a in Jugadores
                     where a.Cartas.Any(b => b.Repartiendo == true)
                     select a).Count() == 0)
                {



                    updateRepartir = false;

                    boolSeleccionarGanadorMano = false;
                    // Counters go back to zero for the next deal. After the first deal, cards fly
                    // to PosUlitmaCarta, and only counts of 1 and 2 change a seat's play and pile
                    // spots.
                    c1 = 0;
                    c2 = 0;
                    c3 = 0;
                    c4 = 0;
                    // Only on the first deal: Baraja.First() is the top of the remaining shuffled
                    // deck. Shifting it by (+60, +50) and turning it 5 rad lays it across the
                    // deck. Removing it keeps it out of normal draws until RepartirCarta hands it
                    // out last.
                    if (Manos.Count == 0)
                    {
                        CartaPinta = Baraja.First();
                        CartaPinta.rotation = 5f;
                        CartaPinta.Visible = true;
                        CartaPinta.Position = new Vector2(CartaPinta.Position.X + 60, CartaPinta.Position.Y + 50);
                        Baraja.Remove(CartaPinta);

                    }

                }
            }
        }
        /// <summary>
        /// NumJugador of the seat to deal to next (1–4, or 1 and 3 in two-seat games); 0 until the
        /// cut result is shown.
        /// </summary>
        int NextRepartir = 0;
        /// <summary>
        /// Moves one card into seat NumJugador, a 1-based index into Jugadores. The card is the top
        /// of the deck, or the trump card once the deck is empty. On the first deal it also lays
        /// out the seat's three card slots and records where the seat plays and piles its won
        /// cards.
        /// </summary>
        public void RepartirCarta(int NumJugador)
        {
            // Once the trump card has been dealt nothing is left to give. Clearing updateRepartir
            // ends dealing for the rest of the game and lets play continue.
            if (FinRonda)
            {
                for (var i = 0; i < Jugadores.Count; i++)
                {
                    Jugadores[i].HaJugadoRonda = false;
                    Jugadores[i].PuedeJugar = true;
                }
                updateRepartir = false;
                return;
            }

            // An empty deck means the trump card is the last card left. It is dealt like any
            // other, its face-up display is hidden, and FinRonda makes every later call stop
            // early.
            if (Baraja.Count <= 0)
            {
                for (var i = 0; i < Jugadores.Count; i++)
                {
                    Jugadores[i].HaJugadoRonda = false;
                    Jugadores[i].PuedeJugar = true;
                }
                CartaPinta.Visible = false;
                Carta = CartaPinta;
                FinRonda = true;
            }
            else
            {
                Carta = Baraja.First();
            }

            Vector2 position = new Vector2();
            float rot = 0;
            if (NumJugador == 1)
            {
                Carta.rotation = 0;
                // Human row: x = 170 + 70·c1 gives 170, 240 and 310; y is 800 minus the card
                // height plus 20. The middle card (c1 == 1) sets the play spot just above it, and
                // the third card sets the won-card pile to its right.
                position = new Vector2((170 + c1 * 70), base_height - Carta.Height + 20);
                hueco1Player = position;
                if (c1 == 1)
                {
                    Jugadores[0].PosCartaJuego = new Vector2(position.X, position.Y - Carta.Height - 10);


                    hueco2Player = new Vector2(position.X, position.Y - Carta.Height - 10);

                }
                if (c1 == 2)
                {
                    Jugadores[0].PosCartaRecojida = new Vector2(position.X + Carta.Width + 20, position.Y - 20);
                    hueco3Player = new Vector2(position.X + Carta.Width + 20, position.Y - 20);

                }
                c1 = c1 + 1;


            }
            if (NumJugador == 2)
            {

                // Two-seat robot across the top: x = 310 − 70·c3 gives 310, 240 and 170 at y 350.
                // It plays just below its middle card.
                if (numRobots == 1)
                {
                    Carta.rotation = 0;
                    position = new Vector2((310 - c3 * 70), 350);
                    if (c3 == 1)
                    {
                        Jugadores[1].PosCartaJuego = new Vector2(position.X, position.Y + Carta.Height + 10);

                    }
                    if (c3 == 2)
                    {
                        Jugadores[1].PosCartaRecojida = new Vector2(position.X - Carta.Width - 50, position.Y - Carta.Height / 2 + 20);

                    }
                    c3 = c3 + 1;
                }
                else
                {
                    // Right-hand seat: x = 480 − 57 = 423, y = 610 − 70·c2 gives 610, 540 and 470,
                    // with cards turned 4.7 rad (about 269°). It plays to the left of its middle
                    // card.
                    position = new Vector2(base_width - 57, (610 - c2 * 70));
                    rot = 4.7f;
                    Carta.rotation = rot;
                    if (c2 == 1)
                    {
                        Jugadores[1].PosCartaJuego = new Vector2(position.X - Carta.Height - 10, position.Y);
                    }
                    if (c2 == 2)
                    {
                        Jugadores[1].PosCartaRecojida = new Vector2(position.X - 20, position.Y - 60);

                    }
                    c2 = c2 + 1;
                }
            }

            // Top seat for three or four seats, laid out like the two-seat robot but with a pile
            // offset of 30 instead of 50.
            if (NumJugador == 3)
            {
                Carta.rotation = 0;
                position = new Vector2((310 - c3 * 70), 350);
                if (c3 == 1)
                {
                    Jugadores[2].PosCartaJuego = new Vector2(position.X, position.Y + Carta.Height + 10);
                }
                if (c3 == 2)
                {
                    Jugadores[2].PosCartaRecojida = new Vector2(position.X - Carta.Width - 30, position.Y - Carta.Height / 2 + 20);

                }
                c3 = c3 + 1;
            }

            // Left-hand seat: x 62, y = 470 + 70·c4 gives 470, 540 and 610, turned 4.7 rad,
            // playing to the right of its middle card.
            if (NumJugador == 4)
            {
                rot = 4.7f;
                Carta.rotation = rot;
                position = new Vector2(62, (470 + c4 * 70));

                if (c4 == 1)
                {

                    Jugadores[3].PosCartaJuego = new Vector2(position.X + Carta.Height + 5, position.Y);

                }
                if (c4 == 2)
                {
                    Jugadores[3].PosCartaRecojida = new Vector2(position.X - Carta.Height / 2 + 20, position.Y + Carta.Width + 10);

                }
                c4 = c4 + 1;
            }

            // Receiving a card re-opens the seat for play, so a seat that threw last trick can
            // throw again.
            int jugador = NumJugador - 1;
            Jugadores[jugador].HaJugadoRonda = false;
            Jugadores[jugador].PuedeJugar = true;

            Carta.Jugador = Jugadores[jugador];

            // Visible is true only for the human's cards.
            Carta.Visible = NumJugador == 1;
            // On the first deal a card flies to its computed slot. Later draws fly to
            // PosUlitmaCarta, the slot of the card the seat just threw, so hands keep their
            // layout.
            if (Manos.Count == 0)
            {
                Carta.PositionToJugador = position;
            }
            else
            {

                Carta.PositionToJugador = Jugadores[jugador].PosUlitmaCarta;

            }
            // Repartiendo marks the card as in flight. Update moves it, and UpdateRepartir deals
            // no more to this seat until it lands.
            Carta.Repartiendo = true;
            Jugadores[jugador].Cartas.Add(Carta);
            // When the trump card is dealt it is not in Baraja, and List.Remove simply returns
            // false.
            Baraja.Remove(Carta);
            SoundLanzar();
        }

        /// <summary>
        /// Called every Update while some seat has not played this trick. The EsMano seat leads: a
        /// robot throws, or the human is prompted. Each later seat plays once its predecessor's
        /// HaJugadoRonda turns true, and the human is prompted after the last robot. The outer loop
        /// repeats these checks once per seat; TirarCartas skips a robot whose PuedeJugar is
        /// already false, so the repeats do not throw twice.
        /// </summary>
        public void UpdateTirarCartas()
        {
            for (var i = 0; i < Jugadores.Count; ++i)
            {
                if (Jugadores[i].EsMano == true)
                {
                    if (Jugadores[i].NumJugador != 1)
                    {
                        if (!Jugadores[i].HaJugadoRonda)
                            TirarCartas(Jugadores[i].NumJugador);
                    }
                    else
                    {
                        if (!Jugadores[0].HaJugadoRonda && Jugadores[0].PuedeJugar == true)
                        {

                            AvisoJuega = true;

                        }
                    }
                }
                // Two seats: the robot (NumJugador 3) follows the human, and the human is prompted
                // after the robot.
                if (numRobots == 1)
                {
                    if (Jugadores[0].HaJugadoRonda)
                    {
                        TirarCartas(3);

                    }

                    if (Jugadores[1].HaJugadoRonda && !Jugadores[0].HaJugadoRonda && Jugadores[0].PuedeJugar == true)
                    {
                        AvisoJuega = true;
                    }
                }
                if (numRobots == 2)
                {
                    if (Jugadores[0].HaJugadoRonda)
                    {
                        TirarCartas(2);

                    }
                    if (Jugadores[1].HaJugadoRonda)
                    {
                        TirarCartas(3);

                    }
                    if (Jugadores[2].HaJugadoRonda && !Jugadores[0].HaJugadoRonda && Jugadores[0].PuedeJugar == true)
                    {
                        AvisoJuega = true;
                    }
                }
                // Four seats: 1→2→3→4, then the human again if the human did not lead.
                if (numRobots == 3)
                {
                    if (Jugadores[0].HaJugadoRonda)
                    {
                        TirarCartas(2);
                    }


                    if (Jugadores[1].HaJugadoRonda)
                    {
                        TirarCartas(3);
                    }


                    if (Jugadores[2].HaJugadoRonda)
                    {
                        TirarCartas(4);
                    }

                    if (Jugadores[3].HaJugadoRonda && !Jugadores[0].HaJugadoRonda && Jugadores[0].PuedeJugar == true)
                    {
                        AvisoJuega = true;
                    }


                }

            }

        }
        /// <summary>
        /// Puts a card on the table. If its owner leads this trick it becomes CartaDeInicio, whose
        /// suit decides the trick when no trump is played. The table add and the hand removal use
        /// the field Carta, so every caller sets Carta to the same card first.
        /// </summary>
        public void TirarCarta(Carta carta)
        {
            if (JugadorMano().NumJugador == carta.Jugador.NumJugador)
            {
                CartaDeInicio = carta;
            }
            carta.Voltear = true;
            CartasEnJuego.Add(Carta);
            Jugadores.Where(o => o.NumJugador == Carta.Jugador.NumJugador).First().Cartas.Remove(Carta);

        }
        /// <summary>
        /// Throws for seat NumJugador, given as a NumJugador value (3 for the robot in two-seat
        /// games); for seat 1 it only raises AvisoJuega. A robot throws only if it has not played,
        /// PuedeJugar is true and its hand is not empty. It then records the old slot in
        /// PosUlitmaCarta for the next draw, and clears PuedeJugar so later frames skip it.
        /// </summary>
        public void TirarCartas(int NumJugador)
        {

            if (NumJugador == 1)
            {

                if (Jugadores[0].PuedeJugar == true && !Jugadores[0].HaJugadoRonda)
                {
                    AvisoJuega = true;

                    return;
                }

            }
            if (numRobots == 1)
            {
                if (NumJugador == 3)
                {
                    if ((!Jugadores[1].HaJugadoRonda && Jugadores[1].PuedeJugar))
                    {
                        if (Jugadores[1].Cartas.Count > 0)
                        {
                            Carta = SeleccionarMejorCarta(Jugadores[1]);

                            // The slot is saved before the card leaves the hand, so the next draw
                            // refills this exact spot.
                            Jugadores[1].PosUlitmaCarta = Carta.Position;
                            TirarCarta(Carta);

                            Jugadores[1].PuedeJugar = false;

                            SoundRepartir();




                        }




                    }

                }
            }
            if (numRobots == 2)
            {
                if (NumJugador == 2)
                {
                    if ((!Jugadores[1].HaJugadoRonda && Jugadores[1].PuedeJugar))
                    {
                        if (Jugadores[1].Cartas.Count > 0)
                        {
                            Carta = SeleccionarMejorCarta(Jugadores[1]);
                            Jugadores[1].PosUlitmaCarta = Carta.Position;
                            TirarCarta(Carta);

                            Jugadores[1].PuedeJugar = false;

                            SoundRepartir();
                        }



                    }

                }
                if (NumJugador == 3)
                {
                    if ((!Jugadores[2].HaJugadoRonda && Jugadores[2].PuedeJugar))
                    {
                        if (Jugadores[2].Cartas.Count > 0)
                        {
                            Carta = SeleccionarMejorCarta(Jugadores[2]);

                            Jugadores[2].PosUlitmaCarta = Carta.Position;
                            TirarCarta(Carta);

                            Jugadores[2].PuedeJugar = false;

                            SoundRepartir();
                        }


                    }

                }

            }

            if (numRobots == 3)
            {
                if (NumJugador == 2)
                {

                    if ((!Jugadores[1].HaJugadoRonda && Jugadores[1].PuedeJugar))
                    {

                        if (Jugadores[1].Cartas.Count > 0)
                        {
                            Carta = SeleccionarMejorCarta(Jugadores[1]);
                            Jugadores[1].PosUlitmaCarta = Carta.Position;
                            TirarCarta(Carta);

                            Jugadores[1].PuedeJugar = false;

                            SoundRepartir();
                        }


                    }

                }
                if (NumJugador == 3)
                {
                    if ((!Jugadores[2].HaJugadoRonda && Jugadores[2].PuedeJugar))
                    {
                        if (Jugadores[2].Cartas.Count > 0)
                        {
                            Carta = SeleccionarMejorCarta(Jugadores[2]);
                            Jugadores[2].PosUlitmaCarta = Carta.Position;
                            TirarCarta(Carta);

                            Jugadores[2].PuedeJugar = false;

                            SoundRepartir();
                        }

                    }

                }
                if (NumJugador == 4)
                {
                    if ((!Jugadores[3].HaJugadoRonda && Jugadores[3].PuedeJugar))
                    {
                        if (Jugadores[3].Cartas.Count > 0)
                        {

                            Carta = SeleccionarMejorCarta(Jugadores[3]);

                            Jugadores[3].PosUlitmaCarta = Carta.Position;
                            TirarCarta(Carta);

                            Jugadores[3].PuedeJugar = false;
                            SoundRepartir();
                        }

                    }

                }

            }

        }
        /// <summary>
        /// Returns the card currently winning the table. If any trump-suit card is there, the
        /// winner is the trump with the highest Valor, or the highest Numero when every trump there
        /// has Valor 0. Otherwise the same test runs within CartaDeInicio's suit. Example: lead 3
        /// of Copas with trump Oros, and one Oros card played; that Oros card is the only
        /// candidate, so it wins regardless of rank. Single expects exactly one match.
        /// </summary>
        public Carta CartaJugandoMayorValor()
        {
            Carta cartaJugada;
            if (CartasEnJuego.Any(o => o.Palo == CartaPinta.Palo))
            {
                int maxValor = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo select o.Valor).Max();
                if (maxValor == 0)
                {
                    int masAlta = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo select o).Max(o => o.Numero); cartaJugada = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo && o.Numero == masAlta select o).Single();

                }
                else
                {
                    cartaJugada = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo && o.Valor == maxValor select o).Single();
                }
            }
            else
            {
                int maxValor = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo select o.Valor).Max();
                if (maxValor == 0)
                {
                    int masAlta = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo select o).Max(o => o.Numero); cartaJugada = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo && o.Numero == masAlta select o).Single();
                }
                else
                {
                    cartaJugada = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo && o.Valor == maxValor select o).Single();
                }

            }








            return cartaJugada;


        }
        /// <summary>
        /// Card choice for a robot seat. When leading, it throws the card with the lowest
        /// ValorCompara, keeping trumps back unless the hand holds nothing else. When following, it
        /// throws the card with the highest ValorEfectivo against the trump, the card now winning
        /// and the lead card; on a tie the first such card in the hand is chosen.
        /// </summary>
        public Carta SeleccionarMejorCarta(Jugador jugador)
        {
            Carta carta;
            if (CartasEnJuego.Count == 0)
            {

                // All is true for an empty hand, and Min would then throw; TirarCartas checks
                // Cartas.Count > 0 before calling this.
                if (jugador.Cartas.All(o => o.Palo == CartaPinta.Palo))
                {
                    int minvalor = jugador.Cartas.Min(o => o.ValorCompara);
                    carta = (from o in jugador.Cartas where o.ValorCompara == minvalor select o).First();
                }
                else
                {
                    int minvalor;
                    minvalor = (from o in jugador.Cartas where o.Palo != CartaPinta.Palo select o).Min(o => o.ValorCompara); carta = (from o in jugador.Cartas where o.ValorCompara == minvalor && o.Palo != CartaPinta.Palo select o).First();
                }



            }
            else
            {
                // CartaJugandoMayorValor is evaluated again for every card in both queries; with
                // at most three cards in hand this costs little.
                float valorefectivo = jugador.Cartas.Max(o => o.ValorEfectivo(CartaPinta, CartaJugandoMayorValor(), CartaDeInicio));
                carta = (from o in jugador.Cartas where o.ValorEfectivo(CartaPinta, CartaJugandoMayorValor(), CartaDeInicio) == valorefectivo select o).First();

            }
            return carta;
        }

        public bool loadConTroller = false;





        void catchMenuTouch(Microsoft.Xna.Framework.Input.Touch.GestureSample touch)
        {



        }
      
        Rectangle RecTaskOtrasApp = new Rectangle(0, 400, 480, 60);
        Rectangle RecTaskRateApp = new Rectangle(0, 480, 480, 60);
        Rectangle RecVersion = new Rectangle(0, 730, 480, 60);

        /// <summary>
        /// Handles one tap already converted into layout coordinates. The menus, the cut, the
        /// end-of-game reset and the Menu button come first, then the sound toggle, then drawing a
        /// card and the trump swap, then throwing a card. Each menu hit returns at once, so one tap
        /// changes at most one menu screen.
        /// </summary>
        void HandleTouchInput(GestureSample location)
        {
            
           

            // The tap point is truncated to whole pixels for the Rectangle.Contains tests below.
            var action = new Point((int)location.Position.X, (int)location.Position.Y);
            foreach (var gesture in Gestures)
            {
                if (menuprincipal)
                {
                    if (InMenu)
                    {


                        // New game opens the player-count screen; the game itself starts only
                        // after a count is chosen.
                        if (RecMenuNuevaPartida.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            SoundPick();
                            InMenu = false;
                            InReglas = false;
                            InScore = false;

                            InOpciones = false;
                            InNumeroJugadores = true;
                            return;
                        }
                        if (RecMenuReglas.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            SoundPick();
                            InMenu = false;
                            InReglas = true;
                            return;
                        }
                        if (RecMenuScore.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            SoundPick();
                            // Scores and achievements open activity screens and do not change any
                            // menu flag.
                            ShowGameCenter();
                            return;
                        }
                        if (RecMenuArchivements.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            SoundPick();
                           ShowArchivements();
                            return;
                        }
                        
                      

                    }


                    if (InOpciones)
                    {
                        if (RecMenuReglasBack.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            InMenu = true;
                            InReglas = false;
                            return;
                        }
                        if (RecTaskOtrasApp.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            TaskOtras();
                            return;
                        }
                        if (RecTaskRateApp.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            TaskValora();
                            return;
                        }
                    }

                    if (InReglas)
                    {
                        if (RecMenuReglasBack.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            SoundPick();
                            InMenu = true;
                            InReglas = false;
                            return;
                        }

                    }
                    if (InScore)
                    {
                        if (RecMenuReglasBack.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            InMenu = true;
                            InScore = false;
                            return;
                        }

                    }


                    // Player-count screen: Back returns to the main menu, and each column starts a
                    // game with that many seats.
                    if (InNumeroJugadores)
                    {
                        if (RecMenuReglasBack.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {   
                            menuprincipal = true;
                            InMenu = true;
                            InReglas = false;
                            InScore = false;
                            InNumeroJugadores = false;
                            return;
                        }

                        if (RecNum2.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            // numRobots counts computer seats, so the "2" column means 1 robot.
                            // Inicia runs before menuprincipal is cleared, so the first game frame
                            // already has seats, a deck and cut cards.
                            numRobots = 1;
                            Inicia();
                            menuprincipal = false;
                            InReglas = false;
                            InScore = false;
                            InNumeroJugadores = false;

                            return;
                        }
                        if (RecNum3.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            numRobots = 2;
                            Inicia();
                            menuprincipal = false;

                            InScore = false;
                            InReglas = false;
                            InNumeroJugadores = false;

                            return;
                        }
                        if (RecNum4.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            numRobots = 3;
                            Inicia();
                            menuprincipal = false;

                            InScore = false;
                            InReglas = false;
                            InNumeroJugadores = false;
                            return;
                        }

                    }

                }
                else
                {
                    // Cut screen: hit boxes are centred on each card's Position, with the card's
                    // width and height.
                    if (!HayJugadorMano)
                    {
                        Rectangle rec1;
                        Rectangle rec2;
                        Rectangle rec3;
                        Rectangle rec4;
                        rec1 = new Rectangle((int)CartaMasAlta1.Position.X - CartaMasAlta1.Width / 2, (int)CartaMasAlta1.Position.Y - CartaMasAlta1.Height / 2, CartaMasAlta1.Width, CartaMasAlta1.Height);
                        rec2 = new Rectangle((int)CartaMasAlta2.Position.X - CartaMasAlta2.Width / 2, (int)CartaMasAlta2.Position.Y - CartaMasAlta2.Height / 2, CartaMasAlta2.Width, CartaMasAlta1.Height);
                        rec3 = new Rectangle((int)CartaMasAlta3.Position.X - CartaMasAlta3.Width / 2, (int)CartaMasAlta3.Position.Y - CartaMasAlta3.Height / 2, CartaMasAlta3.Width, CartaMasAlta3.Height);

                        rec4 = new Rectangle((int)CartaMasAlta4.Position.X - CartaMasAlta4.Width / 2, (int)CartaMasAlta4.Position.Y - CartaMasAlta4.Height / 2, CartaMasAlta4.Width, CartaMasAlta4.Height);



                        // HaSeleccionadoCartaDeMano allows one pick only. The tapped card is given
                        // the human seat and starts flipping, and UpdateCartasVoltear turns the
                        // rest over.
                        if (rec1.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            CartaMasAlta1.Voltear = true;
                            HaSeleccionadoCartaDeMano = true;
                            CartaMasAlta1.Jugador = Jugadores[0];

                        }
                        if (rec2.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            CartaMasAlta2.Voltear = true;
                            HaSeleccionadoCartaDeMano = true;
                            CartaMasAlta2.Jugador = Jugadores[0];

                        }
                        if (rec3.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            CartaMasAlta3.Voltear = true;
                            HaSeleccionadoCartaDeMano = true;
                            CartaMasAlta3.Jugador = Jugadores[0];
                        }
                        if (rec4.Contains((int)location.Position.X, (int)location.Position.Y) && HaSeleccionadoCartaDeMano == false)
                        {
                            CartaMasAlta4.Voltear = true;
                            HaSeleccionadoCartaDeMano = true;
                            CartaMasAlta4.Jugador = Jugadores[0];
                        }
                        // Continue is accepted only after the leader is shown. The cut cards go
                        // back to the deck spot face down and stay in Baraja, so they are dealt
                        // like any other card.
                        if (RecContinuarDeCartamasalta.Contains((int)location.Position.X, (int)location.Position.Y) && ShowCartaMasAltaMano)
                        {
                             HayJugadorMano = true;
                             foreach (var item in CartasMasAltas)
                             {
                                 item.Visible = false;
                                 item.Position = positionCartas;
                                 item.ParaSeleccionMano = false;
                                 item.Voltear = false;
                                 item.Volteada = false;
                             }
                             Estado = Estado.Repartiendo;
                             updateRepartir = true;
                             InitializeManoAnimation();


                        }
                    }
                    else
                    {


                        // At game over a tap on the new-game line resets with the same numRobots
                        // and shows the main menu.
                        if ((Baraja.Count == 0 && CartasEnJuego.Count == 0))
                        {
                            if (Jugadores.Any(o => o.Cartas.Count() == 0 )&& RecReset.Contains((int)location.Position.X, (int)location.Position.Y))
                            {
                                InMenu = true;
                                menuprincipal = true;
                                Inicia();
                            }
                        }


                    }
                    // The on-screen Menu button pauses play and asks for confirmation. It is
                    // tested whenever a game is active, on the cut screen as well as at the table.
                    if(RecMenuReglasBackMenu.Contains(action.X, action.Y))
                    {
                        SoundPick();
                        PAUSE = true;
                        Android.App.AlertDialog.Builder JugardeNuevo = new Android.App.AlertDialog.Builder(Activity);
                        JugardeNuevo.SetTitle(STRVloverMenu);
                        JugardeNuevo.SetMessage(STRLaPartidaCancelara);
                        // The dialog cannot be dismissed by Back or an outside tap, so one of its
                        // buttons must be used. Leaving keeps PAUSE true until Inicia clears it
                        // when a new game starts; Continue clears PAUSE at once.
                        JugardeNuevo.SetCancelable(false);
                        
                        JugardeNuevo.SetPositiveButton(STRSalir, (senderAlert, args) =>
                        {
                            InMenu = true;
                            InReglas = false;
                            InOpciones = false;
                            InNumeroJugadores = false;
                            
                            menuprincipal = true;
                            HaSeleccionadoCartaDeMano = false;
                            return;
                        });
                        JugardeNuevo.SetNegativeButton(STRContinuar, (senderAlert, args) =>
                        {
                            PAUSE = false;
                        });
                        Android.App.Dialog diag3 = JugardeNuevo.Create();
                        diag3.Show();
                    }
                }

                // The sound toggle is checked on every screen, but only when no earlier branch for
                // this tap has returned.
                if (RecSoundONOF.Contains((int)location.Position.X, (int)location.Position.Y))
                {
                    SoundONOF();
                    return;
                }


            }
            // Draw tap. All deck cards sit at positionCartas, so the last card's box covers the
            // stack; once the deck is empty the trump card is the last card to draw, so its box is
            // used.
            if (AvisoRoba)
            {
                Rectangle rec1;
                if (Baraja.Count == 0)
                {
                    Carta = CartaPinta;
                }
                else
                {
                    Carta = Baraja.Last();
                }
                rec1 = new Rectangle((int)Carta.Position.X - Carta.Width / 2, (int)Carta.Position.Y - Carta.Height / 2, Carta.Width, Carta.Height);

                if (rec1.Contains(action.X, action.Y))
                {

                    // AvisoRoba is cleared before dealing, so the swap check below is skipped for
                    // this same tap.
                    AvisoRoba = false;
                    RepartirCarta(1);

                }

                // The trump swap is allowed only after the human has won at least one trick and
                // while a draw is still owed.
                if (Jugadores[0].CartasGanadas.Count > 0 && AvisoRoba)
                {
                    // A trump card with Numero 1, 3, 8, 9 or 10 can be exchanged for the human's 7
                    // of trump. Any other trump card except a 2 can be exchanged for the human's 2
                    // of trump.
                    if (CartaPintaEsCartaTriunfo())
                    {


                        if (Jugadores[0].Cartas.Any(o => o.Numero == 7 && o.Palo == CartaPinta.Palo) == false)
                        {
                            return;
                        }
                        Rectangle rec2;



                        rec2 = new Rectangle((int)CartaPinta.Position.X - CartaPinta.Width / 2, (int)CartaPinta.Position.Y - CartaPinta.Height / 2, CartaPinta.Width, CartaPinta.Height);
                        if (rec2.Contains(action.X, action.Y))
                        {
                            Carta carta = Jugadores[0].Cartas.Where(o => o.Numero == 7 && o.Palo == CartaPinta.Palo).First();

                            Carta carta1;



                            // Swap: the two cards trade positions. The hand card becomes
                            // CartaPinta, lying turned 5 rad with a placeholder Jugador. The old
                            // trump card joins the human's hand upright and owned by seat 1.
                            Vector2 vector;
                            vector = carta.Position;
                            carta.Position = CartaPinta.Position;
                            carta.Jugador = new Jugador();
                            carta.rotation = 5f;
                            carta1 = CartaPinta;

                            carta1.Position = vector;
                            carta1.rotation = 0f;

                            carta1.Jugador = Jugadores[0];
                            CartaPinta = carta;

                            Jugadores[0].Cartas.Add(carta1);
                            Jugadores[0].Cartas.Remove(carta);








                        }

                    }
                    else
                    {

                        if (CartaPinta.Numero == 2)
                        {
                            return;
                        }


                        if (Jugadores[0].Cartas.Any(o => o.Numero == 2 && o.Palo == CartaPinta.Palo) == false)
                        {
                            return;
                        }
                        Rectangle rec2;



                        rec2 = new Rectangle((int)CartaPinta.Position.X - CartaPinta.Width / 2, (int)CartaPinta.Position.Y - CartaPinta.Height / 2, CartaPinta.Width, CartaPinta.Height);
                        if (rec2.Contains(action.X, action.Y))
                        {
                            Carta carta = Jugadores[0].Cartas.Where(o => o.Numero == 2 && o.Palo == CartaPinta.Palo).First();

                            Carta carta1;



                            Vector2 vector;
                            vector = carta.Position;
                            carta.Position = CartaPinta.Position;
                            carta.Jugador = new Jugador();
                            carta.rotation = 5f;
                            carta1 = CartaPinta;

                            carta1.Position = vector;
                            carta1.rotation = 0f;

                            carta1.Jugador = Jugadores[0];
                            CartaPinta = carta;

                            Jugadores[0].Cartas.Add(carta1);
                            Jugadores[0].Cartas.Remove(carta);


                        }



                    }

                }
            }

            if (AvisoJuega)
            {

                // Throw tap: each hand card is tested around its centre, and the first hit ends
                // the loop.
                for (var i = 0; i < Jugadores[0].Cartas.Count; ++i)
                {
                    Rectangle rect;

                    Carta = Jugadores[0].Cartas[i];

                    rect = new Rectangle((int)Carta.Position.X - Carta.Width / 2, (int)Carta.Position.Y - Carta.Height / 2, Carta.Width, Carta.Height);




                    if (rect.Contains(action.X, action.Y))
                    {
                        AvisoJuega = false;
                        // A seat that has already played this trick cannot throw again, even if
                        // AvisoJuega was still raised.
                        if (Jugadores.Where(o => o.NumJugador == 1).First().HaJugadoRonda)
                        {
                            break;
                        }
                        // PosUlitmaCarta makes the next draw refill this slot. PositionJuego is
                        // the table spot in front of the human that the card moves to.
                        Jugadores[0].PosUlitmaCarta = Carta.Position;
                        Jugadores[0].PuedeJugar = false;
                        Carta.PositionJuego = Jugadores[0].PosCartaJuego;
                        Carta.Volteada = true;
                        Carta.Voltear = true;

                        TirarCarta(Carta);


                        break;

                    }


                }
            }
        }




        /// <summary>
        /// Resets every game field and builds a new game for numRobots computer seats: seats, deck,
        /// shuffle and cut cards. The leader is decided here, before the human taps:
        /// CartaMasAltaParaMano is the cut card with the highest Numero, and on a tie the first in
        /// the list. The human's tap only decides which seat owns which cut card.
        /// </summary>
        public void Inicia()
        {
            cansavescore = true;


            PAUSE = false;
            AvisoRoba = false;
            updateRepartir = false;
            NextRepartir = 0;
            c1 = 0;
            c2 = 0;
            c3 = 0;
            c4 = 0;
            CartasEnJuego.Clear();
            // Fresh placeholder cards, so no reference from the last game survives in the trump,
            // lead or cut fields.
            CartaPinta = new Carta();
            CartaDeInicio = new Carta();
            CartaMasAlta1 = new Carta();
            CartaMasAlta2 = new Carta();
            CartaMasAlta3 = new Carta();
            CartaMasAlta4 = new Carta();
            Baraja.Clear();
            Jugadores.Clear();
            HayJugadorMano = false;
            HaSeleccionadoCartaDeMano = false;
            AvisoJuega = false;
            CartaMasAltaParaMano = new Carta();
            CartasMasAltas.Clear();
            ShowCartaMasAltaMano = false;
            MostrarGanadorRonda = false;
            FinRonda = false;
            Manos.Clear();
            updateRepartir = true;

            // Seat numbers double as table positions for RepartirCarta and TirarCartas. A two-seat
            // game uses 1 (bottom) and 3 (top), so the robot sits opposite the human.
            if (numRobots == 1)
            {
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 1,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 3,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });

            }
            if (numRobots == 2)
            {
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 1,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 2,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 3,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });

            }
            if (numRobots == 3)
            {
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 1,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 2,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 3,
                    Cartas = new List<Carta>(),
                    Dealer = false,
                    EsMano = false
                });
                Jugadores.Add(new Jugador()
                {
                    NumJugador = 4,
                    Cartas = new List<Carta>(),
                    Dealer = true,
                    EsMano = false
                });

            }


            // Ten cards per suit, Numero 1 to 10, forty in all. With numRobots == 2 the four cards
            // with Numero 2 are left out, leaving 36, which splits evenly among three seats; 40
            // splits evenly among two or four.
            Baraja.Add(new Carta(false, 11, 10, 1, Palo.Oros, true, positionCartas, Content, "ASOROS", "reverso"));
            if (numRobots != 2)
                Baraja.Add(new Carta(false, 0, 1, 2, Palo.Oros, true, positionCartas, Content, "2OROS", "reverso"));
            Baraja.Add(new Carta(false, 10, 9, 3, Palo.Oros, true, positionCartas, Content, "3OROS", "reverso"));
            Baraja.Add(new Carta(false, 0, 2, 4, Palo.Oros, true, positionCartas, Content, "4OROS", "reverso"));
            Baraja.Add(new Carta(false, 0, 3, 5, Palo.Oros, true, positionCartas, Content, "5OROS", "reverso"));
            Baraja.Add(new Carta(false, 0, 4, 6, Palo.Oros, true, positionCartas, Content, "6OROS", "reverso"));
            Baraja.Add(new Carta(false, 0, 5, 7, Palo.Oros, true, positionCartas, Content, "7OROS", "reverso"));
            Baraja.Add(new Carta(false, 2, 6, 8, Palo.Oros, true, positionCartas, Content, "SOROS", "reverso"));
            Baraja.Add(new Carta(false, 3, 7, 9, Palo.Oros, true, positionCartas, Content, "COROS", "reverso"));
            Baraja.Add(new Carta(false, 4, 8, 10, Palo.Oros, true, positionCartas, Content, "ROROS", "reverso"));

            Baraja.Add(new Carta(false, 11, 10, 1, Palo.Copas, true, positionCartas, Content, "ASCOPAS", "reverso"));
            if (numRobots != 2)
                Baraja.Add(new Carta(false, 0, 1, 2, Palo.Copas, true, positionCartas, Content, "2COPAS", "reverso"));
            Baraja.Add(new Carta(false, 10, 9, 3, Palo.Copas, true, positionCartas, Content, "3COPAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 2, 4, Palo.Copas, true, positionCartas, Content, "4COPAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 3, 5, Palo.Copas, true, positionCartas, Content, "5COPAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 4, 6, Palo.Copas, true, positionCartas, Content, "6COPAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 5, 7, Palo.Copas, true, positionCartas, Content, "7COPAS", "reverso"));
            Baraja.Add(new Carta(false, 2, 6, 8, Palo.Copas, true, positionCartas, Content, "SCOPAS", "reverso"));
            Baraja.Add(new Carta(false, 3, 7, 9, Palo.Copas, true, positionCartas, Content, "CCOPAS", "reverso"));
            Baraja.Add(new Carta(false, 4, 8, 10, Palo.Copas, true, positionCartas, Content, "RCOPAS", "reverso"));

        
            Baraja.Add(new Carta(false, 11, 10, 1, Palo.Espadas, true, positionCartas, Content, "ASESPADAS", "reverso"));
            if (numRobots != 2)
                Baraja.Add(new Carta(false, 0, 1, 2, Palo.Espadas, true, positionCartas, Content, "2ESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 10, 9, 3, Palo.Espadas, true, positionCartas, Content, "3ESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 2, 4, Palo.Espadas, true,positionCartas, Content, "4ESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 3, 5, Palo.Espadas, true, positionCartas, Content, "5ESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 4, 6, Palo.Espadas, true, positionCartas, Content, "6ESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 0, 5, 7, Palo.Espadas, true, positionCartas, Content, "7ESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 2, 6, 8, Palo.Espadas, true, positionCartas, Content, "SESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 3, 7, 9, Palo.Espadas,true, positionCartas, Content, "CESPADAS", "reverso"));
            Baraja.Add(new Carta(false, 4, 8, 10, Palo.Espadas, true, positionCartas, Content, "RESPADAS", "reverso"));

           
            Baraja.Add(new Carta(false, 11, 10, 1, Palo.Bastos,true, positionCartas, Content, "ASBASTOS", "reverso"));
            if (numRobots != 2)
                Baraja.Add(new Carta(false, 0, 1, 2, Palo.Bastos, true, positionCartas, Content, "2BASTOS", "reverso"));
            Baraja.Add(new Carta(false, 10, 9, 3, Palo.Bastos,true, positionCartas, Content, "3BASTOS", "reverso"));
            Baraja.Add(new Carta(false, 0, 2, 4, Palo.Bastos, true, positionCartas, Content, "4BASTOS", "reverso"));
            Baraja.Add(new Carta(false, 0, 3, 5, Palo.Bastos, true, positionCartas, Content, "5BASTOS", "reverso"));
            Baraja.Add(new Carta(false, 0, 4, 6, Palo.Bastos, true, positionCartas, Content, "6BASTOS", "reverso"));
            Baraja.Add(new Carta(false, 0, 5, 7, Palo.Bastos, true, positionCartas, Content, "7BASTOS", "reverso"));
            Baraja.Add(new Carta(false, 2, 6, 8, Palo.Bastos, true, positionCartas, Content, "SBASTOS", "reverso"));
            Baraja.Add(new Carta(false, 3, 7, 9, Palo.Bastos, true, positionCartas, Content, "CBASTOS", "reverso"));
            Baraja.Add(new Carta(false, 4, 8, 10, Palo.Bastos, true, positionCartas, Content, "RBASTOS", "reverso"));
         
            // BarajarCartas returns a new shuffled list and leaves the list it was given empty, so
            // Baraja must be reassigned.
            Baraja = BarajarCartas<Carta>(Baraja);

            for (int h = 0; h < Baraja.Count; h++)
            {
                // Rotation grows by 0.01 rad per card for a slightly fanned stack; in a 40-card
                // deck the last card sits at 0.39 rad. The placeholder Jugador marks each card
                // unowned, which UpdateCartasVoltear reads as NumJugador 0.
                Baraja[h].rotation = h * 0.01f;
                Baraja[h].Position = positionCartas;
                Baraja[h].Visible = false;
                Baraja[h].EsCartaGanadora = false;
                Baraja[h].Jugador = new Jugador();
            }

            // Cut cards are taken from fixed places (4, 10, 14 and 16) in the shuffled deck, which
            // is random enough because the deck order is. They remain in Baraja and are spread
            // along y = 400.
            if (numRobots == 1)
            {
                CartaMasAlta1 = Baraja[4];
                CartaMasAlta1.Position = new Vector2(160, 400);
                CartaMasAlta1.ParaSeleccionMano = true;
                CartaMasAlta1.rotation = 0;
                CartaMasAlta2 = Baraja[10];
                CartaMasAlta2.Position = new Vector2(320, 400);
                CartaMasAlta2.rotation = 0;
                CartaMasAlta2.ParaSeleccionMano = true;
                CartasMasAltas.Add(CartaMasAlta1);
                CartasMasAltas.Add(CartaMasAlta2);
            }
            if (numRobots == 2)
            {
                CartaMasAlta1 = Baraja[4];
                CartaMasAlta1.Position = new Vector2(80, 400);
                CartaMasAlta1.ParaSeleccionMano = true;
                CartaMasAlta1.rotation = 0;
                CartaMasAlta2 = Baraja[10];
                CartaMasAlta2.Position = new Vector2(240, 400);
                CartaMasAlta2.rotation = 0;
                CartaMasAlta2.ParaSeleccionMano = true;
                CartaMasAlta3 = Baraja[14];
                CartaMasAlta3.Position = new Vector2(400, 400);
                CartaMasAlta3.rotation = 0;
                CartaMasAlta3.ParaSeleccionMano = true;
                CartasMasAltas.Add(CartaMasAlta1);
                CartasMasAltas.Add(CartaMasAlta2);
                CartasMasAltas.Add(CartaMasAlta3);

            }
            if (numRobots == 3)
            {
                CartaMasAlta1 = Baraja[4];
                CartaMasAlta1.Position = new Vector2(80, 400);
                CartaMasAlta1.ParaSeleccionMano = true;
                CartaMasAlta1.rotation = 0;
                CartaMasAlta2 = Baraja[10];
                CartaMasAlta2.Position = new Vector2(190, 400);
                CartaMasAlta2.rotation = 0;
                CartaMasAlta2.ParaSeleccionMano = true;
                CartaMasAlta3 = Baraja[14];
                CartaMasAlta3.Position = new Vector2(290, 400);
                CartaMasAlta3.rotation = 0;
                CartaMasAlta3.ParaSeleccionMano = true;
                CartaMasAlta4 = Baraja[16];
                CartaMasAlta4.Position = new Vector2(400, 400);
                CartaMasAlta4.rotation = 0;
                CartaMasAlta4.ParaSeleccionMano = true;
                CartasMasAltas.Add(CartaMasAlta1);
                CartasMasAltas.Add(CartaMasAlta2);
                CartasMasAltas.Add(CartaMasAlta3);
                CartasMasAltas.Add(CartaMasAlta4);
            }
            // Max and First run over CartasMasAltas, which always holds at least two cards for
            // numRobots 1 to 3.
            int masalta = CartasMasAltas.Max(o => o.Numero);
            CartaMasAltaParaMano = CartasMasAltas.Where(o => o.Numero == masalta).First();
        }

        /// <summary>
        /// Moves items one by one from random positions of input into a new list, so input ends
        /// empty. Example with [A, B, C]: drawing index 1 takes B, leaving [A, C]; index 0 takes A,
        /// leaving [C]; index 0 takes C. The result is [B, A, C].
        /// </summary>
        public static List<T> BarajarCartas<T>(List<T> input)
        {
            List<T> BarajaOriginal = input;
            List<T> barajaRandom = new List<T>();

            Random r = new Random();
            while (BarajaOriginal.Count > 0)
            {
                int RandomIndex = r.Next(0, BarajaOriginal.Count); barajaRandom.Add(BarajaOriginal[RandomIndex]);
                BarajaOriginal.RemoveAt(RandomIndex);
            }

            return barajaRandom;
        }
        /// <summary>
        /// Shared generator for RandomBetween; BarajarCartas creates its own Random on each call
        /// instead.
        /// </summary>
        private static Random randomS = new Random();
        public static Random Random
        {
            get { return randomS; }
        }
        /// <summary>
        /// Counts resolved tricks; each Mano stores the count reached when it was added.
        /// </summary>
        int NumMano = 0;
        /// <summary>
        /// Resolves the trick once every seat has played. It picks the winning card with the same
        /// test as CartaJugandoMayorValor, records a Mano, makes the winner lead and deal first
        /// next, and sends the table cards toward the winner's pile. It then stamps the time that
        /// starts the 1.5 s winner display in Draw.
        /// </summary>
        public void SeleccionarGanadorMano(GameTime gameTime)
        {
            // An empty table means nothing to resolve; this can happen on the frames between the
            // collection move and the next deal.
            if (CartasEnJuego.Count <= 0)
                return;

            // Set just below and cleared by UpdateRepartir, so each trick is resolved exactly once
            // even though Update calls this every frame until dealing restarts.
            if (boolSeleccionarGanadorMano)
                return;




            boolSeleccionarGanadorMano = true;
            NumMano++;
            if (CartasEnJuego.Any(o => o.Palo == CartaPinta.Palo))
            {
                int maxValor = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo select o.Valor).Max();
                if (maxValor == 0)
                {
                    int masAlta = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo select o).Max(o => o.Numero); Carta = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo && o.Numero == masAlta select o).Single();

                }
                else
                {
                    Carta = (from o in CartasEnJuego where o.Palo == CartaPinta.Palo && o.Valor == maxValor select o).Single();
                }
            }
            else
            {
                int maxValor = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo select o.Valor).Max();
                if (maxValor == 0)
                {
                    int masAlta = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo select o).Max(o => o.Numero); Carta = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo && o.Numero == masAlta select o).Single();
                }
                else
                {
                    Carta = (from o in CartasEnJuego where o.Palo == CartaDeInicio.Palo && o.Valor == maxValor select o).Single();
                }

            }
            Carta.EsCartaGanadora = true;
            // Cartas refers to the CartasEnJuego list itself, so the Clear in UpdateRepartir
            // empties it too. The rest of this class reads only Manos.Count.
            Manos.Add(new Mano()
            {
                Jugador = Carta.Jugador,
                Cartas = CartasEnJuego,
                NumMano = NumMano

            });
            // Only the winner keeps EsMano, so JugadorMano and UpdateTirarCartas see the winner as
            // the next leader.
            for (var i = 0; i < Jugadores.Count; i++)
            {
                Jugadores[i].EsMano = false;
            }
            Carta.Jugador.EsMano = true;
            // The winner is dealt to first in the next round of draws.
            NextRepartir = Carta.Jugador.NumJugador;
            for (var i = 0; i < CartasEnJuego.Count(); i++)
            {
                // The table cards use these two targets during the collection move started from
                // Draw.
                CartasEnJuego[i].PositionToGanador = Carta.Jugador.PosCartaRecojida;
                CartasEnJuego[i].PositionToCartaJuegoGanador = Carta.Jugador.PosCartaJuego;
            }
            // AddRange copies the card references, so the winner's pile keeps them after
            // CartasEnJuego is cleared.
            Carta.Jugador.CartasGanadas.AddRange(CartasEnJuego);
            positionMano(Carta.Jugador.PosCartaJuego);
            TmostrarGanadorRondaAnat = gameTime.TotalGameTime;
            MostrarGanadorRonda = true;



        }

        /// <summary>
        /// Scales a uniform value in [0, 1) into [min, max): with min 2, max 4 and a draw of 0.25
        /// the result is 2 + 0.25 × 2 = 2.5.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            return min + (float)randomS.NextDouble() * (max - min);
        }

        /// <summary>
        /// Returns the leading seat's entry in Jugadores by mapping its NumJugador to an index; in
        /// two-seat games NumJugador 3 maps to index 1. First throws when no seat has EsMano, and a
        /// NumJugador outside the table gives a new unattached Jugador.
        /// </summary>
        public Jugador JugadorMano()
        {
            Jugador jugador = Jugadores.Where(o => o.EsMano == true).First();
            if (numRobots == 1)
            {
                if (jugador.NumJugador == 1) { return Jugadores[0]; }
                if (jugador.NumJugador == 3) { return Jugadores[1]; }
            }
            if (numRobots == 2)
            {
                if (jugador.NumJugador == 1) { return Jugadores[0]; }
                if (jugador.NumJugador == 2) { return Jugadores[1]; }
                if (jugador.NumJugador == 3) { return Jugadores[2]; }
            }
            if (numRobots == 3)
            {
                if (jugador.NumJugador == 1) { return Jugadores[0]; }
                if (jugador.NumJugador == 2) { return Jugadores[1]; }
                if (jugador.NumJugador == 3) { return Jugadores[2]; }
                if (jugador.NumJugador == 4) { return Jugadores[3]; }
            }
            return new Jugador();
        }

        /// <summary>
        /// Same centring as the overload below, drawn with the given scale, no rotation and depth
        /// 1.
        /// </summary>
        public void DrawStringCentered(SpriteFont spriteFont, string text, Rectangle rectangle, Color color, SpriteBatch spriteBatch, float scale)
        {
            Vector2 textSize = spriteFont.MeasureString(text) * 0.5f;
            Vector2 position = new Vector2();
            position.X = (int)(rectangle.Center.X - textSize.X);
            position.Y = (int)(rectangle.Center.Y - textSize.Y);
            spriteBatch.DrawString(spriteFont, text, position, color, 0.0f, new Vector2(), scale, SpriteEffects.None, 1f);
        }
        /// <summary>
        /// Centres text in the rectangle, truncating to whole pixels so glyphs land on the pixel
        /// grid. Example: a (0, 450, 490, 50) box has centre (245, 475); text measuring 200x30 is
        /// drawn at (145, 460).
        /// </summary>
        public void DrawStringCentered(SpriteFont spriteFont, string text, Rectangle rectangle, Color color, SpriteBatch spriteBatch)
        {
            Vector2 textSize = spriteFont.MeasureString(text) * 0.5f;
            Vector2 position = new Vector2();
            position.X = (int)(rectangle.Center.X - textSize.X);
            position.Y = (int)(rectangle.Center.Y - textSize.Y);
            spriteBatch.DrawString(spriteFont, text, position, color);
        }
        /// <summary>
        /// Starts the text at the rectangle's left edge and centres it vertically only; used for
        /// the version line.
        /// </summary>
        public void DrawStringLeft(SpriteFont spriteFont, string text, Rectangle rectangle, Color color, SpriteBatch spriteBatch)
        {
            Vector2 textSize = spriteFont.MeasureString(text) * 0.5f;
            Vector2 position = new Vector2();
            position.X = rectangle.Left;
            position.Y = (int)(rectangle.Center.Y - textSize.Y);
            spriteBatch.DrawString(spriteFont, text, position, color);
        }
        /// <summary>
        /// Chooses which card the human may swap for the trump in HandleTouchInput: Numero 1, 3, 8,
        /// 9 or 10 needs the 7 of trump, and anything else needs the 2.
        /// </summary>
        public bool CartaPintaEsCartaTriunfo()
        {

            if (CartaPinta.Numero == 1 || CartaPinta.Numero == 3 || CartaPinta.Numero == 8 || CartaPinta.Numero == 9 || CartaPinta.Numero == 10)
            {
                return true;
            }

            return false;
        }
        public void SoundGanar()
        {
            if (EnableSound)
            {
            }

        }
        /// <summary>
        /// Played when a robot throws a card.
        /// </summary>
        public void SoundRepartir()
        {
            if (EnableSound)
            {
                tirarInstance.Play();
            }

        }
        /// <summary>
        /// Played for every card dealt by RepartirCarta.
        /// </summary>
        public void SoundLanzar()
        {
            if (EnableSound)
            {
                lanzarInstance.Play();
            }
        }
        public void SoundPick()
        {
            if (EnableSound)
            {
                pickInstance.Play();
            }
        }
        /// <summary>
        /// Changes only later plays; a sound already started is not stopped.
        /// </summary>
        public void SoundONOF()
        {
            if (EnableSound)
            {
                EnableSound = false;
            }
            else
            {
                EnableSound = true;
            }
        }
        public void TaskValora()
        {
        }
        public void TaskOtras()
        {
        }
        SoundEffect lanzar;
        SoundEffectInstance lanzarInstance;
        SoundEffect tirar;
        SoundEffectInstance tirarInstance;
        SoundEffect ganar;
        SoundEffectInstance ganarInstance;
      
        SoundEffect pick;
        SoundEffectInstance pickInstance;

        public bool EnableSound = true;

        /// <summary>
        /// Menu sub-screen flags, read only while menuprincipal is true.
        /// </summary>
        bool InReglas = false; bool InScore = false; bool InOpciones = false;
        public Estado Estado;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont fontGrande;
        Texture2D tablaresultados;
        Texture2D Rueda;
        Texture2D Tapete;
        Texture2D MenuInicia;
        Texture2D Mainmenu2;


        Texture2D MainReglas;
        Texture2D Copa;
        Texture2D manoTexture;
        Animation manoTextureAnimation;

        Texture2D zonarobar;
        Animation zonarobarAnimation;

        Texture2D hueco;
        Animation animationhueco;

        Texture2D soundoff;
        Texture2D soundon;

        private string lastScore = "0";
        private string lastScore3 = "0";
        private string lastScore4 = "0";
        private string leaderBoardId = "LEADERBOARD_ID_2_PLAYERS";
        private string leaderBoardId2 = "LEADERBOARD_ID_3_PLAYERS";
        private string leaderBoardId3 = "LEADERBOARD_ID_4_PLAYERS";

        string URLSERVICE ="http://169.254.80.80/GetRooms";

        public string LastScore
        {
            get { return "LAS SCORE"; }
            set
            {
                lastScore = value;
            }
        }
        public string LastScore3
        {
            get { return "LAS SCORE3"; }
            set
            {
                lastScore3 = value;
            }
        }
        public string LastScore4
        {
            get { return "LAS SCORE4"; }
            set
            {
                lastScore4 = value;
            }
        }
        /// <summary>
        /// menuprincipal chooses between the menu screens and the game. InMenu selects the main
        /// menu among the sub-screens.
        /// </summary>
        bool InMenu = true;
        bool menuprincipal = true;
        /// <summary>
        /// Number of computer seats, 1 to 3, giving numRobots + 1 seats in total. It is set when
        /// the player count is tapped, before Inicia reads it.
        /// </summary>
        int numRobots = 3;



        /// <summary>
        /// Undealt cards in draw order; RepartirCarta takes from the front. The trump card is
        /// removed from it once chosen.
        /// </summary>
        List<Carta> Baraja = new List<Carta>();
        /// <summary>
        /// Seats in table order; index 0 is always the human, with NumJugador 1.
        /// </summary>
        List<Jugador> Jugadores = new List<Jugador>();
        /// <summary>
        /// Cards on the table for the current trick, in throw order. It is cleared when dealing
        /// restarts.
        /// </summary>
        List<Carta> CartasEnJuego = new List<Carta>();
        /// <summary>
        /// Face-up trump card; its suit beats every other suit in trick resolution and in the
        /// robots' choice.
        /// </summary>
        Carta CartaPinta = new Carta();
        /// <summary>
        /// Shared working card. Many methods assign it before use, and TirarCarta reads it instead
        /// of its parameter, so its value only holds until the next assignment.
        /// </summary>
        Carta Carta = new Carta();
        /// <summary>
        /// First card thrown in the current trick, set by TirarCarta when the leader throws; its
        /// suit decides the trick when no trump is played.
        /// </summary>
        Carta CartaDeInicio = new Carta();
        /// <summary>
        /// Resolved tricks; an empty list means the first deal is still running.
        /// </summary>
        List<Mano> Manos = new List<Mano>();

        /// <summary>
        /// The cut cards are references to cards inside Baraja, so changes made here also affect
        /// the deck cards.
        /// </summary>
        Carta CartaMasAlta1 = new Carta();
        Carta CartaMasAlta2 = new Carta();
        Carta CartaMasAlta3 = new Carta();
        Carta CartaMasAlta4 = new Carta();

        /// <summary>
        /// Winner display time: 1.5 s, about 45 frames at 30 frames per second.
        /// </summary>
        TimeSpan TmostrarGanadorRonda = TimeSpan.FromSeconds(1.5);
        TimeSpan TmostrarGanadorRondaAnat = TimeSpan.Zero;

        #region STRINGS
        string STRInicio = "";
        string STRReglas = "";
        string STRPuntos = "";
        string STRNumJugadores = "";
        string STRSeleccionaCarta = "";
        string STRMasAlta = "";
        string STRRobaCarta = "";
        string STREresGanador = "";
        string STRNewGame = "";
        string STRTuResultado = "";
        string STRAtras = "";
        string STRPlayer = "";
        string STRTSerasPrimerJugar = "";
        string STRContinuar = "";
        string STRPlayFirst = "";
        string STRTuTurno = "";
        string STRSalir = "";
        string STRVloverMenu = "";
        string STRLaPartidaCancelara = "";
        string STRLogros = "";
        #endregion



        /// <summary>
        /// Allows one score submission per game; set by Inicia and cleared by Draw after a win is
        /// sent.
        /// </summary>
        bool cansavescore = true;
        string Version = "";

        #region Variables Game1
        public TouchCollection TouchState;
        public bool InNumeroJugadores;
        /// <summary>
        /// Results wheel angle, advanced 0.01 rad on each Draw of the game-over screen.
        /// </summary>
        float rotrueda = 0.00001f;
        /// <summary>
        /// Set by Draw when the winner display ends. While true, table cards move to the winner,
        /// and it is cleared once none of them is Active.
        /// </summary>
        public bool AvisoRecojer = false;
        #endregion





        Vector2 position = new Vector2(235, 195);


        /// <summary>
        /// The human owes a card this trick; a hand tap is accepted only while it is true.
        /// </summary>
        bool AvisoJuega = false;
        /// <summary>
        /// False during the cut, true once Continue is tapped; it splits both Update and Draw
        /// between the cut and the table.
        /// </summary>
        bool HayJugadorMano = false;
        /// <summary>
        /// True after the human picks a cut card. It blocks a second pick, and the menu hit tests
        /// also require it to be false.
        /// </summary>
        bool HaSeleccionadoCartaDeMano = false;
        /// <summary>
        /// Freezes dealing and play while the Menu dialog is open.
        /// </summary>
        public bool PAUSE = false;
        /// <summary>
        /// Set by Draw when the human wins and cleared after the score is sent.
        /// </summary>
        bool YOUWIN = false;

        /// <summary>
        /// True once all cut cards are face up and the leader is fixed.
        /// </summary>
        bool ShowCartaMasAltaMano = false;
        /// <summary>
        /// True during the 1.5 s winner display; it hides the turn prompt and the hand pointer.
        /// </summary>
        bool MostrarGanadorRonda = false;

        /// <summary>
        /// Set when the trump card is dealt as the last card; after that RepartirCarta deals
        /// nothing more.
        /// </summary>
        bool FinRonda = false;
        /// <summary>
        /// The human owes a draw. It is raised by UpdateRepartir and cleared by a tap on the deck.
        /// </summary>
        bool AvisoRoba = false;
        /// <summary>
        /// True while dealing runs. It is set by Inicia, the Continue tap and the end of
        /// collection, and cleared when hands are full or the cards run out.
        /// </summary>
        bool updateRepartir = false;
        /// <summary>
        /// Cut card with the highest Numero; its seat leads the first trick.
        /// </summary>
        Carta CartaMasAltaParaMano = new Carta();
        List<Carta> CartasMasAltas = new List<Carta>();

        /// <summary>
        /// Starts true so no trick is resolved before the first deal, since UpdateRepartir clears
        /// it on every call.
        /// </summary>
        bool boolSeleccionarGanadorMano = true;

        /// <summary>
        /// Keeps the draw prompt animation from being rebuilt after it is first created.
        /// </summary>
        bool iniciaZonarRobar = false;

        /// <summary>
        /// Per-seat counts of cards placed on the first deal: c1 for the human, c2 for the right
        /// seat, c3 for the top seat, c4 for the left seat.
        /// </summary>
        int c1 = 0; int c2 = 0; int c3 = 0; int c4 = 0;

        /// <summary>
        /// Human card slots recorded by RepartirCarta: the first card's slot, the play spot above
        /// the middle card, and the won-card pile.
        /// </summary>
        Vector2 hueco1Player = new Vector2();
        Vector2 hueco2Player = new Vector2();
        Vector2 hueco3Player = new Vector2();


    }
}
