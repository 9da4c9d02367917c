// Stand-in for DOTween's DG.Tweening.Plugins.Options namespace, which the scripts import: its plainest options type.
namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}
