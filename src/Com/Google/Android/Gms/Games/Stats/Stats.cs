/*
 * Declares the player statistics loader: loadPlayerStats takes a GoogleApiClient and a bool flag
 * and returns a pending result wrapping Stats_LoadPlayerStatsResultObject.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject>
            loadPlayerStats (GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
}
