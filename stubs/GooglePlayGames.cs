// Stand-in for the Google Play Games sign-in plug-in (sign-in is not rebuilt): nobody signs in here.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public PlayGamesLocalUser localUser = new PlayGamesLocalUser();
		public bool IsAuthenticated() { return false; }
	}

	public class PlayGamesLocalUser { public Texture2D image; }
}
