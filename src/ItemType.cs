using System;
using UnityEngine;

/// <summary>
/// Enumerator que guarda os tipos de item.
/// </summary>
[Serializable]
public enum ItemType
{
    /// <summary>
    /// Member order sets the serialized int values, so reordering breaks saved assets.
    /// </summary>
    Bom,
    Ruim,
    SpeedUp,
    Invincible,
    Fruta
}
