// Stand-ins for DG.Tweening (the DOTween plug-in) and UnityEngine.Advertisements (Unity Ads):
// the scripts name them in using lines and call nothing of them, so each is an empty namespace.
namespace DG.Tweening
{
}

namespace UnityEngine.Advertisements
{
}
