// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in
// service that is not rebuilt: PlayGamesPlatform.Instance.ShowSelectSavedGameUI (DDPlayerManager's
// saved-games list) prints that the signed-in player has no saved games; sign-in itself is Social's
// (Core.cs).
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>The saved-games list: this stand-in keeps no saved games of its own.</summary>
        public void ShowSelectSavedGameUI() { System.Console.WriteLine("[PlayGames] saved games of " + UnityEngine.Social.localUser.id + ": none"); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
}
