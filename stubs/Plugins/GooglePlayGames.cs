// Stand-in for the Google Play Games plug-in (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in
// service that is not rebuilt: the game only imports the namespaces.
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
