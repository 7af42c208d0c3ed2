#if UNITY_4_3
using UnityEngine;

namespace UnityToolbag
{
    [AddComponentMenu("UnityToolbag/Sorting Layer Exposed")]
    public class SortingLayerExposed : MonoBehaviour
    {
    }
}
#endif
