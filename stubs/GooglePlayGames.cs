// Stand-in for Google Play Games services, which can't be had here: the local player signs in at once, leaderboards
// keep the best score submitted for each id and achievements the ids unlocked while the program runs, and each
// screen's intent carries what that screen lists. Rooms compile and start nothing.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.OS;
using Microsoft.Xna.Framework;

namespace Android.Gms.Common
{
    public class ConnectionResult
    {
        readonly Intent resolution;
        bool sent;

        public ConnectionResult(Intent resolution) { this.resolution = resolution; }

        public bool HasResolution => resolution != null;

        /// <summary>Starts the resolution's screen on the activity. A resolution is sent once; after that it can't be.</summary>
        public void StartResolutionForResult(AndroidGameActivity activity, int requestCode)
        {
            if (sent)
                throw new IntentSender.SendIntentException("The resolution was already sent");
            sent = true;
            activity.StartActivityForResult(resolution, requestCode);
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public class GoogleApiClient
    {
        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(Common.ConnectionResult result);
        }

        readonly List<IConnectionCallbacks> connectionCallbacks = new List<IConnectionCallbacks>();
        /// <summary>
        /// The failed listener is only stored and looked up; no connection fails here, so it is
        /// never called.
        /// </summary>
        readonly List<IOnConnectionFailedListener> failedListeners = new List<IOnConnectionFailedListener>();

        public bool IsConnected { get; private set; }
        /// <summary>Always false: Connect signs in at once.</summary>
        public bool IsConnecting => false;

        public void Connect()
        {
            if (IsConnected)
                return;
            IsConnected = true;
            // Unlike the real client, whose OnConnected arrives later, the callbacks run inside
            // Connect, each with a null connection hint; a second Connect while connected does
            // nothing.
            foreach (var callbacks in connectionCallbacks.ToList())
                callbacks.OnConnected(null);
        }

        public void Disconnect() => IsConnected = false;

        public void RegisterConnectionCallbacks(IConnectionCallbacks callbacks)
        {
            if (!connectionCallbacks.Contains(callbacks))
                connectionCallbacks.Add(callbacks);
        }

        public bool IsConnectionFailedListenerRegistered(IOnConnectionFailedListener listener) => failedListeners.Contains(listener);

        public class Builder
        {
            readonly GoogleApiClient client = new GoogleApiClient();

            public Builder(Context context, IConnectionCallbacks connectionCallbacks, IOnConnectionFailedListener failedListener)
            {
                client.RegisterConnectionCallbacks(connectionCallbacks);
                client.failedListeners.Add(failedListener);
            }
            /// <summary>
            /// The API, scopes and popup gravity are ignored, so Connect succeeds whatever was
            /// added.
            /// </summary>
            public Builder AddApi(string api) => this;
            public Builder AddScope(string scope) => this;
            public Builder SetGravityForPopups(int gravity) => this;
            public GoogleApiClient Build() => client;
        }
    }
}

namespace Android.Gms.Games
{
    public static class GamesClass
    {
        public const string API = "Games.API";
        public const string ScopeGames = "https://www.googleapis.com/auth/games";
        public static LeaderBoard.Leaderboards Leaderboards { get; } = new LeaderBoard.Leaderboards();
        public static Achievement.Achievements Achievements { get; } = new Achievement.Achievements();
        public static MultiPlayer.TurnBased.TurnBasedMultiplayer TurnBasedMultiplayer { get; } = new MultiPlayer.TurnBased.TurnBasedMultiplayer();
        public static MultiPlayer.RealTime.RealTimeMultiplayer RealTimeMultiplayer { get; } = new MultiPlayer.RealTime.RealTimeMultiplayer();
    }
}

namespace Android.Gms.Games.LeaderBoard
{
    public interface ILeaderboardScore
    {
        long RawScore { get; }
    }

    public interface ILeaderboardsLoadPlayerScoreResult
    {
        /// <summary>The player's score, or null when there is none.</summary>
        ILeaderboardScore Score { get; }
    }

    public class Leaderboards
    {
        record Score(long RawScore) : ILeaderboardScore;
        record PlayerScoreResult(ILeaderboardScore Score) : ILeaderboardsLoadPlayerScoreResult;

        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public void SubmitScore(GoogleApiClient client, string leaderboardId, long score, string metadata)
        {
            // The higher score always wins here, whatever sort order a real leaderboard is set to,
            // and the metadata is dropped.
            if (!best.TryGetValue(leaderboardId, out long held) || score > held)
                best[leaderboardId] = score;
        }

        /// <summary>
        /// Span and collection are ignored: one best score per id answers for every time span.
        /// </summary>
        public Task<ILeaderboardsLoadPlayerScoreResult> LoadCurrentPlayerLeaderboardScoreAsync(GoogleApiClient client, string leaderboardId, int span, int leaderboardCollection) =>
            Task.FromResult<ILeaderboardsLoadPlayerScoreResult>(new PlayerScoreResult(best.TryGetValue(leaderboardId, out long score) ? new Score(score) : null));

        public Intent GetLeaderboardIntent(GoogleApiClient client, string leaderboardId) =>
            new Intent("Leaderboard " + leaderboardId, best.TryGetValue(leaderboardId, out long score) ? "Your score: " + score : "No score");

        public Intent GetAllLeaderboardsIntent(GoogleApiClient client) =>
            new Intent("Leaderboards", best.Select(board => $"{board.Key}: {board.Value}").ToArray());
    }
}

namespace Android.Gms.Games.Achievement
{
    public class Achievements
    {
        readonly List<string> unlocked = new List<string>();

        public void Unlock(GoogleApiClient client, string achievementId)
        {
            if (!unlocked.Contains(achievementId))
                unlocked.Add(achievementId);
        }

        public Intent GetAchievementsIntent(GoogleApiClient client) => new Intent("Achievements", unlocked.ToArray());
    }
}

namespace Android.Gms.Games.MultiPlayer
{
    public interface IRoomUpdateListener { }
    public interface IRoomStatusUpdateListener { }
}

namespace Android.Gms.Games.MultiPlayer.RealTime
{
    public interface IRoom { }
    public interface IRealTimeMessageReceivedListener { }
    public class RealTimeMessage { }

    /// <summary>The room that would be created; nothing here creates one.</summary>
    public record RoomConfig(IRoomUpdateListener RoomUpdateListener, IRealTimeMessageReceivedListener MessageReceivedListener,
        IRoomStatusUpdateListener RoomStatusUpdateListener, Bundle AutoMatchCriteria)
    {
        public static Bundle CreateAutoMatchCriteria(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusiveBitMask) => new Bundle();

        public static Builder InvokeBuilder(IRoomUpdateListener listener) => new Builder(listener);

        public class Builder
        {
            RoomConfig config;
            public Builder(IRoomUpdateListener listener) { config = new RoomConfig(listener, null, null, null); }
            public Builder SetMessageReceivedListener(IRealTimeMessageReceivedListener listener) { config = config with { MessageReceivedListener = listener }; return this; }
            public Builder SetRoomStatusUpdateListener(IRoomStatusUpdateListener listener) { config = config with { RoomStatusUpdateListener = listener }; return this; }
            public Builder SetAutoMatchCriteria(Bundle criteria) { config = config with { AutoMatchCriteria = criteria }; return this; }
            public RoomConfig Build() => config;
        }
    }

    public class RealTimeMultiplayer
    {
        public void Create(GoogleApiClient client, RoomConfig config) { }
    }
}

namespace Android.Gms.Games.MultiPlayer.TurnBased
{
    public interface ITurnBasedMatch { }
    public interface IOnTurnBasedMatchUpdateReceivedListener { }

    public class TurnBasedMultiplayer
    {
        public Intent GetSelectOpponentsIntent(GoogleApiClient client, int minPlayers, int maxPlayers, bool allowAutomatch) =>
            new Intent("Select opponents", $"{minPlayers} to {maxPlayers} opponents", allowAutomatch ? "Auto-match on" : "Auto-match off");
    }
}
