/*
 * An internal contract that creates a platform configuration and token clients and reports player
 * stats through a callback, plus a progress-report delegate keyed by id.
 */
namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// The stats arrive through the callback together with a status code, not as a return
        /// value.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClient, System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
    }

    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
