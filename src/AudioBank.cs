/*
 * Declares a static instance slot, an inspector-assigned clip array and a string-keyed clip
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioBank : MonoBehaviour
{
public static AudioBank instance;
public AudioClip[] _clips;
public Dictionary<string, AudioClip> clips;

void Awake()
    {
    
    }
}
