// Stand-in for the share and more-games plug-ins (MoreGameButton, FaceBookButton, TwitterButton):
// each call is only logged.
using UnityEngine;

public class MoreGameButton
{
    public static void OpenMoreGames(bool quit) { Debug.Log("more games"); }
}

public class FaceBookButton
{
    public static void OpenFacebook() { Debug.Log("share: facebook"); }
}

public class TwitterButton
{
    public static void OpenTwitter() { Debug.Log("share: twitter"); }
}
