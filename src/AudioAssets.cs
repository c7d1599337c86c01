/*
 * An empty class that declares no fields, methods or state.
 */
using UnityEngine;

public class AudioAssets
{

}
