// Stand-in for DOTween (DG.Tweening), outside code that isn't served here: all that the scripts use of it.
namespace DG.Tweening
{
    public enum PathMode
    {
        Full3D
    }
}
