// Stand-ins for the Google Play Games plug-in types that src/GooglePlayGames/*.cs names. Nothing in
// the project implements or calls them: they only have to exist.
namespace GooglePlayGames
{
	public interface TokenClient
	{
	}

	public class PlayGamesLocalUser
	{
		public class PlayerStats
		{
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}
