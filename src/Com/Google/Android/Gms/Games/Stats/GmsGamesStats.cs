namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// This is our representation of the Android <code>com.google.android.gms.games.stats.Stats</code> interface.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// The bool is the forceReload flag of the Android call. The returned PendingResult
        /// delivers the result through a ResultCallback.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject>
 loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    /// <summary>
    /// This is our representation of the Android <code>com.google.android.gms.games.stats.Stats.LoadPlayerStatsResult</code> interface.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        /// <summary>
        /// Read this only after getStatus reports success.
        /// </summary>
        global::GooglePlayGames.BasicApi.PlayerStats getPlayerStats();
    }
}
