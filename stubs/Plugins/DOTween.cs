// Stand-in for the DOTween plug-in (DG.Tweening): the game only imports the namespace.
namespace DG.Tweening
{
    public static class DOTween { }
}
