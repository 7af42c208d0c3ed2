#if UNITY_4_3
using UnityEngine;

namespace UnityToolbag
{
    /// <summary>
    /// Use this attribute on int fields to expose an inspector
    /// control for the sorting layer associated with the field's
    /// sorting values.
    /// </summary>
    public class SortingLayerAttribute : PropertyAttribute
    {
        public SortingLayerAttribute() { }
    }
}
#endif
