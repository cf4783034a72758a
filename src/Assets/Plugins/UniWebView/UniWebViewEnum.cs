using UnityEngine;

/// <summary>
/// Specifies the orientation of webview container.
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// The container uses normal portrait orientation.
    /// </summary>
    Portrait,

    /// <summary>
    /// The container uses landscape orientation.
    /// </summary>
    LandScape,
}
