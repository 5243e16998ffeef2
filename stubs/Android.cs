// Stand-in for the Android types that src/ uses, which can't run here: the members the game calls, doing their part
// on the desktop (strings from src/Resources/values/Strings.xml, a real SDL dialog, views that keep their children,
// toasts printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Dialog
    {
        /// <summary>
        /// The base Show does nothing here, unlike Android's Dialog, which puts the dialog on
        /// screen.
        /// </summary>
        public virtual void Show() { }
    }

    /// <summary>A modal desktop message box (SDL_ShowMessageBox) with the title, message and two buttons.</summary>
    public class AlertDialog : Dialog
    {
        /// <summary>For tests only: each answers one dialog in turn (true: the positive button) instead of a person.</summary>
        public static readonly Queue<bool> Answers = new Queue<bool>();
        /// <summary>Every dialog shown, in order.</summary>
        public static readonly List<AlertDialog> Shown = new List<AlertDialog>();

        public string Title, Message, PositiveText, NegativeText;
        public bool Cancelable;
        EventHandler<Android.Content.DialogClickEventArgs> positive, negative;

        /// <summary>
        /// Unlike Android, where Show returns at once and a button's handler runs later, this
        /// blocks until a button is chosen and runs that handler before returning; Cancelable is
        /// stored, but no dialog here closes without a button.
        /// </summary>
        public override void Show()
        {
            Shown.Add(this);
            bool chosePositive = Answers.Count > 0 ? Answers.Dequeue() : MessageBox.Show(Title, Message, PositiveText, NegativeText);
            (chosePositive ? positive : negative)?.Invoke(this, new Android.Content.DialogClickEventArgs(chosePositive ? -1 : -2));
        }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Android.Content.Context context) { }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                dialog.PositiveText = text;
                dialog.positive = handler;
                return this;
            }
            public Builder SetNegativeButton(string text, EventHandler<Android.Content.DialogClickEventArgs> handler)
            {
                dialog.NegativeText = text;
                dialog.negative = handler;
                return this;
            }
            public AlertDialog Create() => dialog;
        }
    }

    static unsafe class MessageBox
    {
        [StructLayout(LayoutKind.Sequential)]
        struct ButtonData { public uint Flags; public int ButtonId; public IntPtr Text; }

        [StructLayout(LayoutKind.Sequential)]
        struct Data
        {
            public uint Flags; public IntPtr Window; public IntPtr Title; public IntPtr Message;
            public int NumButtons; public ButtonData* Buttons; public IntPtr ColorScheme;
        }

        /// <summary>Shows the box over the game's window until a button is chosen; true for the positive one.</summary>
        public static bool Show(string title, string message, string positiveText, string negativeText)
        {
            var texts = new[] { title, message, negativeText, positiveText }.Select(t => Marshal.StringToCoTaskMemUTF8(t ?? "")).ToArray();
            try
            {
                // SDL_MESSAGEBOX_BUTTON_RETURNKEY_DEFAULT on the positive button, ESCAPEKEY_DEFAULT on the negative one.
                var buttons = stackalloc ButtonData[2];
                buttons[0] = new ButtonData { Flags = 2, ButtonId = 0, Text = texts[2] };
                buttons[1] = new ButtonData { Flags = 1, ButtonId = 1, Text = texts[3] };
                var data = new Data
                {
                    Window = Microsoft.Xna.Framework.AndroidGame.Game?.Window.Handle ?? IntPtr.Zero,
                    Title = texts[0], Message = texts[1], NumButtons = 2, Buttons = buttons
                };
                int chosen = -1;
                var show = (delegate* unmanaged[Cdecl]<Data*, int*, int>)Microsoft.Xna.Framework.AndroidGame.SdlFunction("SDL_ShowMessageBox");
                return show(&data, &chosen) == 0 && chosen == 1;
            }
            finally
            {
                foreach (var t in texts) Marshal.FreeCoTaskMem(t);
            }
        }
    }
}

namespace Android.Content
{
    public class Context { }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    /// <summary>Names the screen to start and carries what that screen shows.</summary>
    public class Intent
    {
        public Intent(string action, params string[] extras)
        {
            Action = action;
            Extras = extras;
        }
        public string Action { get; }
        public IReadOnlyList<string> Extras { get; }
        public override string ToString() => string.Join(Environment.NewLine + "  ", Extras.Prepend(Action));
    }

    public class IntentSender
    {
        public class SendIntentException : Exception
        {
            public SendIntentException(string message) : base(message) { }
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Content.Res
{
    public class Resources
    {
        Dictionary<string, string> strings;

        /// <summary>
        /// The value that Strings.xml gives the name that the application's Resource.designer.cs gives this id. As in
        /// Android's resources, surrounding whitespace is dropped unless the value is in double quotes.
        /// </summary>
        public string GetString(int id)
        {
            // Strings.xml is read once, at the first call, and a name given twice makes
            // ToDictionary throw there; only trimming and outer quotes are handled, while Android
            // also turns escapes such as \n and \' into their characters, which this keeps as
            // written.
            strings ??= XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "Strings.xml"))
                .Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => Unquote(e.Value.Trim()));
            var names = from assembly in AppDomain.CurrentDomain.GetAssemblies()
                        from Android.Runtime.ResourceDesignerAttribute designer in assembly.GetCustomAttributes(typeof(Android.Runtime.ResourceDesignerAttribute), false)
                        from field in assembly.GetType(designer.FullName + "+String")?.GetFields() ?? Array.Empty<System.Reflection.FieldInfo>()
                        where field.IsLiteral && (int)field.GetRawConstantValue() == id
                        select field.Name;
            // An unknown id throws KeyNotFoundException here, where Android's getString throws
            // Resources.NotFoundException.
            string name = names.FirstOrDefault() ?? throw new KeyNotFoundException($"No string resource 0x{id:x8}");
            return strings[name];
        }

        static string Unquote(string value) =>
            value.Length > 1 && value[0] == '"' && value[^1] == '"' ? value[1..^1] : value;
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { CenterHorizontal = 0x01, Top = 0x30, Bottom = 0x50 }

    public class View
    {
        public View(Android.Content.Context context) { }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Android.Content.Context context) : base(context) { }
        public List<View> Children { get; } = new List<View>();
        public void AddView(View child) => Children.Add(child);
    }
}

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Android.Content.Context context) : base(context) { }
    }

    public class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Android.Content.Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public Android.Views.GravityFlags Gravity { get; private set; }
        public void SetGravity(Android.Views.GravityFlags gravity) => Gravity = gravity;
    }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The context and duration are ignored, so a short toast and a long one print the same.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Console.WriteLine("[toast] " + text);
    }
}

namespace Android.Database
{
    public interface ICursor { }
}

namespace Android.Runtime
{
    /// <summary>Names the class that Resource.designer.cs writes, as Xamarin's build does.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }
}
