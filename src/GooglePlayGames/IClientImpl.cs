/*
 * Lists operations a proxy delegates to a platform implementation: token client creation, popup
 * gravity on a native client pointer, asynchronous player stats with a status code, and platform
 * configuration building.
 */
using System;
using System.Runtime.CompilerServices;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames
{
    // The interface the proxy uses to communicate with platform-specific implementations.
    internal interface IClientImpl
    {
	TokenClient CreateTokenClient(bool reset);
	
	void SetGravityForPopups (IntPtr apiClient, Gravity gravity);

	void GetPlayerStats (IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

	Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration (
		PlayGamesClientConfiguration clientConfig
	);
    }
}
