// Stand-in for MonoGame's Android layer (AndroidGameActivity and Game.Activity), which can't run here. The activity
// hosts the game on MonoGame's desktop build: Launch plays Android's lifecycle, and while the game runs a component
// feeds a left mouse click to TouchPanel as a touch and reads Escape as the back key (GamePad Back), as a phone does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Content;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public unsafe class AndroidGameActivity : Context
    {
        static readonly List<Game> EndedGames = new List<Game>();
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
        public View ContentView { get; private set; }
        /// <summary>Every screen started, in order, with its request code.</summary>
        public List<(Intent Intent, int RequestCode)> StartedActivities { get; } = new List<(Intent, int)>();

        protected virtual void OnCreate(Bundle bundle) => AndroidGame.Activity = this;
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        /// <summary>
        /// Android's part: OnCreate, which runs the game until its window closes; OnStart once its first frame runs;
        /// then, with the game's window gone, OnStop and OnDestroy.
        /// </summary>
        public void Launch()
        {
            try
            {
                OnCreate(null);
            }
            finally
            {
                // Once SDL has shut down, no window can be opened again in this process (Mesa's GLX crashes), and an
                // ended game's finalizer would shut it down: so the game is kept, its window hidden, for the next game
                // launched in the same process, as tests do.
                EndedGames.Add(AndroidGame.Game);
                ((delegate* unmanaged[Cdecl]<IntPtr, void>)AndroidGame.SdlFunction("SDL_HideWindow"))(AndroidGame.Game.Window.Handle);
            }
            OnStop();
            OnDestroy();
        }

        internal void Started() => OnStart();

        public void SetContentView(View view)
        {
            ContentView = view;
            AndroidGame.Game.Components.Add(new AndroidHost(AndroidGame.Game, this));
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StartedActivities.Add((intent, requestCode));
            Console.WriteLine($"[screen {requestCode}] {intent}");
        }
    }

    /// <summary>The running activity, as Game.Activity and as Game1's bare `Activity`.</summary>
    public static class AndroidGame
    {
        public static AndroidGameActivity Activity { get; internal set; }

        /// <summary>The running game: MonoGame's internal Game.Instance.</summary>
        internal static Game Game =>
            (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>A function of the SDL library that MonoGame itself loaded.</summary>
        internal static IntPtr SdlFunction(string name) =>
            NativeLibrary.GetExport((IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null), name);
    }

    public static class GameActivityExtension
    {
        extension(Game)
        {
            public static AndroidGameActivity Activity => AndroidGame.Activity;
        }
    }

    /// <summary>Android's side of the running game, polled each frame after the game's own update.</summary>
    public unsafe class AndroidHost : GameComponent
    {
        /// <summary>
        /// For tests: steps run in order, one a frame, each until it returns true, as Android's instrumentation
        /// drives a running activity.
        /// </summary>
        public static readonly Queue<Func<Game, bool>> Steps = new Queue<Func<Game, bool>>();
        /// <summary>For tests only: the game loop runs as fast as it can instead of at its fixed step.</summary>
        public static bool FastFrames;
        static bool backPressed;

        readonly AndroidGameActivity activity;
        static IntPtr backKey;
        static delegate* unmanaged[Cdecl]<IntPtr, int, byte, int> setButton;
        bool started, mouseDown, escapeDown;

        public AndroidHost(Game game, AndroidGameActivity activity) : base(game) { this.activity = activity; }

        /// <summary>A finger put down and lifted at a point of the screen.</summary>
        public static void Tap(float x, float y)
        {
            Touch(TouchLocationState.Pressed, new Vector2(x, y));
            Touch(TouchLocationState.Released, new Vector2(x, y));
        }

        /// <summary>The back key, read as GamePad Back in the next frame.</summary>
        public static void PressBack() => backPressed = true;

        static void Touch(TouchLocationState state, Vector2 position) =>
            typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, null,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null)
                .Invoke(null, new object[] { 1, state, position });

        /// <summary>The phone's full screen is a window of its size here (under Xvfb, the whole screen).</summary>
        public override void Initialize()
        {
            Graphics.IsFullScreen = false;
            Graphics.ApplyChanges();
        }

        GraphicsDeviceManager Graphics => (GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager));

        public override void Update(GameTime gameTime)
        {
            if (!started)
            {
                started = true;
                if (FastFrames)
                {
                    Game.IsFixedTimeStep = false;
                    Game.InactiveSleepTime = TimeSpan.Zero;
                    Graphics.SynchronizeWithVerticalRetrace = false;
                    Graphics.ApplyChanges();
                }
                AttachBackKey();
                activity.Started();
            }
            var mouse = Mouse.GetState();
            if ((mouse.LeftButton == ButtonState.Pressed) != mouseDown)
            {
                mouseDown = !mouseDown;
                Touch(mouseDown ? TouchLocationState.Pressed : TouchLocationState.Released, mouse.Position.ToVector2());
            }
            bool escape = Keyboard.GetState().IsKeyDown(Keys.Escape);
            SetBackKey((escape && !escapeDown) || backPressed);
            escapeDown = escape;
            backPressed = false;
            if (Steps.Count > 0 && Steps.Peek()(Game))
                Steps.Dequeue();
        }

        // A virtual SDL game controller whose button 4 is Back, which MonoGame's GamePad opens as it opens any pad; one
        // for the process, as SDL stays up for it.
        static void AttachBackKey()
        {
            if (backKey != IntPtr.Zero)
                return;
            var attach = (delegate* unmanaged[Cdecl]<int, int, int, int, int>)AndroidGame.SdlFunction("SDL_JoystickAttachVirtual");
            var open = (delegate* unmanaged[Cdecl]<int, IntPtr>)AndroidGame.SdlFunction("SDL_JoystickOpen");
            backKey = open(attach(1 /* SDL_JOYSTICK_TYPE_GAMECONTROLLER */, 6, 15, 0));
            setButton = (delegate* unmanaged[Cdecl]<IntPtr, int, byte, int>)AndroidGame.SdlFunction("SDL_JoystickSetVirtualButton");
        }

        static void SetBackKey(bool down) => setButton(backKey, 4, (byte)(down ? 1 : 0));
    }
}
