using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Gms.Common;
using System.Collections.Generic;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.Database;
using Android.Runtime;
using Android.Gms.Games.LeaderBoard;
using Android.Gms.Games.MultiPlayer;
using Android.Gms.Games.MultiPlayer.RealTime;
using System.Diagnostics;
using Android.Gms.Games.MultiPlayer.TurnBased;
using AlreNix;

namespace AlreNix
{
    // Activity principal
    [Activity(Label = "Brisca", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash",
        AlwaysRetainTaskState = true, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity,
        GoogleApiClient.IConnectionCallbacks,
        GoogleApiClient.IOnConnectionFailedListener,
        IOnTurnBasedMatchUpdateReceivedListener,
        IRealTimeMessageReceivedListener,
        IRoomUpdateListener,
        IRoomStatusUpdateListener
    {
        //Ad unit ID
        const string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        //Test device ID
        const string TEST_DEVICE_ID = "YOUR_DEVICE_ID";
        // adView
        Android.Gms.Ads.AdView adView;

        /// <summary>
        /// These request codes are passed to StartActivityForResult and must stay distinct and
        /// positive.
        /// </summary>
        public static int REQUEST_CODE_RESOLVE_ERR = 9000;
        public static int REQUEST_LEADERBOARD = 9001;
        public static int REQUEST_ACHIEVEMENTS = 9002;
        //Devuelve el cliente de Google
        public GoogleApiClient pGooglePlayClient
        {
            get { return mGooglePlayClient; }
        }
        // The request code must be > 0, to make the Activity.startActivityForResult mechanism work properly.
        static int RC_SELECT_PLAYERS = 10000;
        static int RC_INVITATION_INBOX = 10001;
        static int RC_WAITING_ROOM = 10002;
        //Comunica con el cliente
        private GoogleApiClient mGooglePlayClient;

        //Conserva la información de conexion
        private ConnectionResult mConnectionResult;

        //Request para mostrar todos los leaderboards
        private const int REQUEST_ALL_LEADERBOARDS = 9003;
        #region Activity_Life_Cycle
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle); //lanza Oncreate en clases superiores
            // The builder receives this activity as both the connection callbacks and the failure
            // listener, so OnConnected and OnConnectionFailed arrive here.
            mGooglePlayClient = new GoogleApiClient.Builder(this, this, this)
            .AddApi(GamesClass.API)
            .AddScope(GamesClass.ScopeGames)
            .SetGravityForPopups((int)(GravityFlags.Bottom | GravityFlags.CenterHorizontal))
            .Build();
            //Registra el listener para recibir callbacks de conexion
            //^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^    Muy importante     ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^
            pGooglePlayClient.RegisterConnectionCallbacks(this);
            // This call returns whether the listener is registered and its result is discarded;
            // the failure listener is already passed to the builder above.
            pGooglePlayClient.IsConnectionFailedListenerRegistered(this);

            var mainWindow = new Game1(); // se guarda en un objeto para usarlo psteriormente

            // The game view must exist before createAds runs, because it is taken from the game's
            // services and reparented into the new layout.
            createAds(((View)mainWindow.Services.GetService(typeof(View)))); // pasa la vista a este método para crear la jerarqaa de vistas

            //se comienza la ejecución
            mainWindow.Run();

        }
        /// <summary>
        /// Builds a frame with the game view underneath and a top-centred horizontal strip holding
        /// a banner over it; the later child is drawn above the earlier one.
        /// </summary>
        private void createAds(View window)
        {

            var layout = new FrameLayout(this); //crea la nueva jerarquía de vistas

            var adLayout = new LinearLayout(this)
            {
                Orientation = Android.Widget.Orientation.Horizontal
            };

            // Keeps the banner at the top centre of the screen over the game.
            adLayout.SetGravity(GravityFlags.Top | GravityFlags.CenterHorizontal);
            //añade la vista que viene por parámetro a la nueva jerarquía
            layout.AddView(window);


            // Create an ad.
            adView = new Android.Gms.Ads.AdView(this)
            {
                AdUnitId = AD_UNIT_ID,
                AdSize = Android.Gms.Ads.AdSize.Banner,
            };
            //se añade adView a adLayout

            adLayout.AddView(adView);

            //se añade adLayout a la nueva jerarquía de vistas creada
            layout.AddView(adLayout);

            //Establece layout como la jerarquía principal de vistas del juego. Es importante realizar la creación de la 
            //jerarquía de vistas tal como se ha hecho en este ejemplo.
            this.SetContentView(layout);

            //Crea un nuevo adRequest
            try
            {
                // Any failure while building or loading the request is swallowed, so a missing ad
                // leaves the game running without a banner.
                Android.Gms.Ads.AdRequest adRequest = new Android.Gms.Ads.AdRequest.Builder().Build();

                //Se muestra el anuncio
                adView.LoadAd(adRequest);

            }
            catch (Exception)
            {

            }


        }

        protected override void OnDestroy()
        {
            // Disconnects only a connected client; a client that never connected is left alone.
            if ((pGooglePlayClient != null) &&
            (pGooglePlayClient.IsConnected))
            {
                pGooglePlayClient.Disconnect();
            }
            base.OnDestroy();
        }
        //Login en el servidor desde la aplicación
        #endregion

        #region ConnectionCallbacks
        //EL USUARIO DEBE LOGEARSE PARA HACER USO DE LOS SERVICIOS GOOGLE PLAY
        public void LoginToGoogle()
        {
            //Si ya ha habido conexion
            if (mGooglePlayClient.IsConnected || mGooglePlayClient.IsConnecting)
                return;
            //Si no hay conexion
            if (mConnectionResult == null)
                mGooglePlayClient.Connect();//Conecta al cliente
            else
                ResolveLogin(mConnectionResult);
        }
        //Si todo va bien lo es que se esta logeado
        public void OnConnected(Bundle connectionHint){ }
        public void OnConnectionSuspended(int cause)
        {
        }
        //Si falla la conexion -> resuelve
        public void OnConnectionFailed(ConnectionResult result)
        {
            // Only the first failure starts resolution at once; a later one (such as the reconnect
            // after the player cancelled it) is only stored, and the next LoginToGoogle call
            // resolves it instead of connecting again.
            if (mConnectionResult == null)
                ResolveLogin(result);
            mConnectionResult = result;
        }
        //Autologin en la aplicación
        //Resuelve los errores de inicio de sesión
        private void ResolveLogin(ConnectionResult result)
        {
            // A result without a resolution is ignored and the player stays signed out.
            if (result.HasResolution)
            {
                try
                {
                    result.StartResolutionForResult(this, REQUEST_CODE_RESOLVE_ERR);
                }
                catch (IntentSender.SendIntentException ex)
                {
                    // If the resolution intent cannot be sent, a plain reconnect is tried instead.
                    mGooglePlayClient.Connect();
                }
            }
        }

        #endregion

        #region LifeCyle
        //Conecta al cliente
        protected override void OnStart()
        {
            // Connecting on every start means a player returning to the activity is signed in
            // again without calling LoginToGoogle.
            base.OnStart();
            //Necesario para conectar con Google Play Services
            mGooglePlayClient.Connect();
        }
        protected override void OnStop()
        {
            // OnStart connects again.
            if (mGooglePlayClient.IsConnected)
                mGooglePlayClient.Disconnect();
            base.OnStop();
        }
        /// <summary>
        /// Calls to this method are removed at compile time unless ALLOW_GARBAGE is defined.
        /// </summary>
        [Conditional("ALLOW_GARBAGE")]
        private void ShowToasterMessage(String msg)
        {
            Android.Widget.Toast.MakeText(this, msg, Android.Widget.ToastLength.Long).Show();
        }
        #endregion

        #region LEADERBOARD
        //Manda el resultado a la tabla de clasificación específica
        public void SubmitScore(string leaderboardCode, long value, string metadata)
        {
            // The score is sent with the client as it is, and nothing checks whether it is
            // connected.
            GamesClass.Leaderboards.SubmitScore(pGooglePlayClient, leaderboardCode, value, metadata);
        }
        /// <summary>
        /// Runs as async void, so the caller cannot await it and nothing catches an exception
        /// thrown after the await.
        /// </summary>
        public async void UpdateScore(string leaderboardCode, long Score)
        {
            long lastScore = 0;
            //EN EL PRIMER VALOR ES TIME_SPAN, SIETE SI ES ALL_TIME, PRIMERO ES DIA, SEGUNDO ES SEMANA Y TERCERO ES MES
            ILeaderboardsLoadPlayerScoreResult result =
                await GamesClass.Leaderboards.LoadCurrentPlayerLeaderboardScoreAsync(pGooglePlayClient, leaderboardCode, 2, 0);

            // With no score on record yet, lastScore stays 0 and the submitted total is just this
            // result.
            if (result.Score != null)
            {
                lastScore = result.Score.RawScore;
            }

            // Adds this result to the player's current leaderboard total, so the board holds a
            // running sum rather than a best single score. Example: a stored 42 plus a result of 7
            // submits 49.
            long total = Score + lastScore;

            SubmitScore(leaderboardCode, total, "");
            UpdateArchivements(total);
        }
        /// <summary>
        /// Totals below 5, including zero and negative values, unlock nothing.
        /// </summary>
        public async void UpdateArchivements(long TotalScore)
        {
            // Resources come from the running game activity; the milestone ids are read from
            // string resources, not from constants.
            var resources = Microsoft.Xna.Framework.Game.Activity.Resources;

            // Each call unlocks every milestone the total has reached, so a total that jumps from
            // 8 to 25 unlocks the second along with the third.
            if (TotalScore >= 5)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement1));
            }
            if (TotalScore >= 10)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement2));
            }
            if (TotalScore >= 20)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement3));
            }
            if (TotalScore >= 30)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement4));
            }
            if (TotalScore >= 40)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement5));
            }
            if (TotalScore >= 50)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement6));
            }
            if (TotalScore >= 100)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement7));
            }
            if (TotalScore >= 150)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement8));
            }
            // Every submission from 200 upward unlocks the last milestone again.
            if (TotalScore >= 200)
            {
                UnlockAchievement(resources.GetString(Resource.String.Archivement9));
            }
        }
        //Desbloquea un logro concreto
        public void UnlockAchievement(string achievementCode)
        {
            GamesClass.Achievements.Unlock(pGooglePlayClient, achievementCode);
        }

        //LANZAR UN ACTIVITY DESDE OTRO ACTIVITY
        //Actividad de leaderboards
        public void ShowLeaderBoardIntentForLeaderboard(string leaderboardCode)
        {
            Intent leaderboardIntent =
                GamesClass.Leaderboards.GetLeaderboardIntent(pGooglePlayClient, leaderboardCode);
            this.StartActivityForResult(leaderboardIntent, REQUEST_LEADERBOARD);
        }
        public void onStartMatchClicked()
        {
            // Asks for exactly two opponents and allows auto-matching.
            Intent intent = GamesClass.TurnBasedMultiplayer.GetSelectOpponentsIntent(pGooglePlayClient, 2, 2, true);
            this.StartActivityForResult(intent, RC_SELECT_PLAYERS);
        }
        //Muestra todos los leaderboards
        public void ShowAllLeaderBoardsIntent()
        {
            Intent allLeaderboardsIntent =
                GamesClass.Leaderboards.GetAllLeaderboardsIntent(pGooglePlayClient);
            this.StartActivityForResult(allLeaderboardsIntent,
                        REQUEST_ALL_LEADERBOARDS);
        }
        //Actividad Logros
        public void ShowAchievements()
        {
            Intent achievementIntent = GamesClass.Achievements.GetAchievementsIntent(pGooglePlayClient);
            this.StartActivityForResult(achievementIntent, REQUEST_ACHIEVEMENTS);
        }


        /// <summary>
        /// Requests one auto-matched opponent, with zero as the role mask.
        /// </summary>
        private void startQuickGame()
        {
            // auto-match criteria to invite one random automatch opponent.
            // You can also specify more opponents (up to 3).
            //TERCER PARAMETRO ES EL ROLE
            Bundle am = RoomConfig.CreateAutoMatchCriteria(1, 1, 0);

            // build the room config:
            RoomConfig.Builder roomConfigBuilder = makeBasicRoomConfigBuilder();
            // These listeners are already set by makeBasicRoomConfigBuilder; setting them again
            // has the same effect.
            roomConfigBuilder.SetMessageReceivedListener(this);
            roomConfigBuilder.SetRoomStatusUpdateListener(this);
            roomConfigBuilder.SetAutoMatchCriteria(am);
            RoomConfig roomConfig = roomConfigBuilder.Build();

            // create room:
            GamesClass.RealTimeMultiplayer.Create(pGooglePlayClient, roomConfig);
        }
        RoomConfig.Builder makeBasicRoomConfigBuilder()
        {
            return RoomConfig.InvokeBuilder(this)
              .SetMessageReceivedListener(this)
              .SetRoomStatusUpdateListener(this);
        }

        public void OnRealTimeMessageReceived(RealTimeMessage message)
        {
        }
        #endregion

        #region IMPLEMENTED

        public void OnJoinedRoom(int statusCode, IRoom room)
        {
        }

        public void OnLeftRoom(int statusCode, string roomId)
        {
        }

        public void OnRoomConnected(int statusCode, IRoom room)
        {
        }

        public void OnRoomCreated(int statusCode, IRoom room)
        {
        }

        public void OnConnectedToRoom(IRoom room)
        {
        }

        public void OnDisconnectedFromRoom(IRoom room)
        {
        }

        public void OnP2PConnected(string participantId)
        {
        }

        public void OnP2PDisconnected(string participantId)
        {
        }

        public void OnPeerDeclined(IRoom room, IList<string> participantIds)
        {
        }

        public void OnPeerInvitedToRoom(IRoom room, IList<string> participantIds)
        {
        }

        public void OnPeerJoined(IRoom room, IList<string> participantIds)
        {
        }

        public void OnPeerLeft(IRoom room, IList<string> participantIds)
        {
        }

        public void OnPeersConnected(IRoom room, IList<string> participantIds)
        {
        }

        public void OnPeersDisconnected(IRoom room, IList<string> participantIds)
        {
        }

        public void OnRoomAutoMatching(IRoom room)
        {
        }

        public void OnRoomConnecting(IRoom room)
        {
        }

        public void OnTurnBasedMatchReceived(ITurnBasedMatch match)
        {
        }

        public void OnTurnBasedMatchRemoved(string matchId)
        {
        }

        #endregion
    }
}
