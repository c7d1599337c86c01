/*
 * Empty post-effect component that adds nothing to PostEffectsBase.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Ascii Screen Effect")]
public class Ascii_GamePad : PostEffectsBase
{
    
}
