/*
 * Keeps the game's audio state in static fields, which survive scene loads, and routes events,
 * states and combat music through static methods. PostEvent plays or attaches an AudioEvent
 * component named by the event string on the target object. SetState and SetMusicState store
 * values for known groups, then notify OnStateChange and debugStateDel. Enemies spotting the
 * player switch music to a combat state and set inCombat; AngryEnemyDied and SwitchOffCombat clear
 * it and reapply the remembered currentMusicGroup and currentMusicState. Save and Load persist
 * those through SaveManager, and ResetOnLoad clears the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public struct WwiseClipInfo
{
public string clipName;
public float volume;
public float pitch;
public bool loop;
public bool destructable;
public string initialStateName;

/// <summary>
/// destructable is always set to false here, and intState defaults to an empty string.
/// </summary>
public WwiseClipInfo(string cn, float v, float p, bool l, string intState = "")
    {
    clipName=cn;
    volume=v;
    loop=l;
    pitch=p;
    initialStateName=intState;
    destructable=false;
    }

}

public class AudioWrapper : MonoBehaviour
{
public static Delegates.VoidStringDelegate debugDel;
public static Delegates.VoidStringDelegate debugStateDel;
public static Delegates.VoidDoubleStringDelegate OnStateChange;
public static string currentMusicGroup;
public static string currentMusicState;

public static string savedArea2Ambient;

public static string Area1_Ambience=string.Empty;

public static string Area1_Music=string.Empty;

public static string E2_Music=string.Empty;
public static string E3_Music=string.Empty;

public static string E2_Ambience=string.Empty;
public static string E3_Ambience=string.Empty;

public static string Player_Footstep=string.Empty;
public static string Surface=string.Empty;
public static string Slug_Idle=string.Empty;

public static bool notUsingWwise=false;

/// <summary>
/// Each enemy appears at most once; AngryEnemyDied removes entries from the front, not by object.
/// </summary>
public static List<GameObject> angryEnemies=new List<GameObject>();
public static bool canEnterCombat=true;//used to disable combat in demo
public static bool canSetMusic=true;//used to disable combat in demo
public static bool inCombat;

/// <summary>
/// GetComponent(string) looks the component up by type name t. On the first post the component is
/// added and PlayEvent is not called; later posts call PlayEvent on the existing one. debugDel
/// receives t either way.
/// </summary>
public static void PostEvent(string t, GameObject obj)
    {
    AudioEvent evt=obj.GetComponent(t) as AudioEvent;

    if(evt==null) //add the audioevent script if it doesn't exist already
        {
        obj.AddComponent(t);
        }
    else
        {
        evt.PlayEvent();
        }

    if(debugDel!=null)
        {
        debugDel(t);
        }
    }

/// <summary>
/// Stores switchName in the field matching switchGroup and ignores any other group; unlike SetState
/// it notifies no listener.
/// </summary>
public static void SetSwitch(string switchGroup, string switchName, GameObject obj)
    {
    if(switchGroup=="Area1_Ambience")
        {
        Area1_Ambience=switchName;
        }
    else if(switchGroup=="E2_Ambience")
        {
        E2_Ambience=switchName;
        }
    else if(switchGroup=="E3_Ambience")
        {
        E3_Ambience=switchName;
        }
    else if(switchGroup=="Player_Footstep")
        {
        Player_Footstep=switchName;
        }
    else if(switchGroup=="Surface")
        {
        Surface=switchName;
        }
    }

public static float lastTimeSomeoneWasAngry;
public static void SetMusicStateToCombatAndSave()
    {
    }



/// <summary>
/// Blocks both entering combat and every SetMusicState call until EnableCombatMusic sets both flags
/// back.
/// </summary>
public static void DisableCombatMusic()
    {
    canEnterCombat=false;
    canSetMusic=false;
    }

public static void EnableCombatMusic()
    {
    canSetMusic=true;
    canEnterCombat=true;
    }

/// <summary>
/// Non-combat states are remembered as the state to return to after combat. While inCombat nothing
/// else happens, so SetMusicState("E2_Music","Calm") during a fight only stores Calm for
/// SwitchOffCombat or AngryEnemyDied to apply later.
/// </summary>
public static void SetMusicState(string group, string state)
    {
    if(canSetMusic)
        {
        Debug.Log("Got a call to set music state to "+group+", "+state);
        if(state!="combat" && state!="Combat")
            {
            currentMusicGroup=group;
            currentMusicState=state;
            }

        if(!inCombat)
            {

            // A group outside these three still reaches the listeners below.
            if(group=="Area1_Music")
                {
                Area1_Music=state;
                }
            else if(group=="E2_Music")
                {
                E2_Music=state;
                }
            else if(group=="E3_Music")
                {
                E3_Music=state;
                }


            if(OnStateChange!=null)
                {
                OnStateChange(group, state);
                }
            if(debugStateDel!=null)
                {
                debugStateDel("State switch: "+group+", "+state);
                }
            }
        }
    }

/// <summary>
/// inCombat is cleared first so the following call passes its combat check and reapplies the
/// remembered state.
/// </summary>
public static void SwitchOffCombat()
    {
    inCombat=false;
    SetMusicState(currentMusicGroup, currentMusicState);
    }

/// <summary>
/// Listeners are notified for any group, including ones with no field here, such as
/// E2_Ambience_Layer.
/// </summary>
public static void SetState(string group, string state)
    {
    if(group=="Area1_Ambience")
        {
        Area1_Ambience=state;
        }
    else if(group=="E2_Ambience")
        {
        E2_Ambience=state;
        }
    else if(group=="E3_Ambience")
        {
        E3_Ambience=state;
        }
    else if(group=="Player_Footstep")
        {
        Player_Footstep=state;
        }
    else if(group=="Surface")
        {
        Surface=state;
        }

    if(OnStateChange!=null)
        {
        OnStateChange(group, state);
        }
    if(debugStateDel!=null)
        {
        debugStateDel("State switch: "+group+", "+state);
        }

    // Copied so Save can write the Level2 ambience state.
    if(group=="E2_Ambience")
        {
        savedArea2Ambient=state;
        }
    }

public static void SetState(uint group, uint state)
    {
    }

public static void UpdateObjectPosition(GameObject go, Transform trans)
    {
    }

public static void AddEnemyToAgroList(GameObject g)
    {
    if(!angryEnemies.Contains(g))
       {
       angryEnemies.Add(g);
       }
    }

/// <summary>
/// Level1 switches Area1_Music to "combat"; every other level uses E2_Music "Combat". SetMusicState
/// runs before inCombat is set, so it passes the combat check, and the combat value is not
/// remembered as currentMusicState.
/// </summary>
public static void EnemySpottedPlayer(GameObject g)
    {
    if(canEnterCombat)
        {
        if(!inCombat)
            {
            Debug.Log("Activating combat musicmusic");
            if(Application.loadedLevelName=="Level1")
                {
                SetMusicState("Area1_Music","combat");
                }
            else
                {
                SetMusicState("E2_Music","Combat");
                }
            inCombat=true;
            }

        if(!angryEnemies.Contains(g))
            {
            angryEnemies.Add(g);
            }
        }
    }

/// <summary>
/// Same music switch as the overload above, but adds no enemy, so a later AngryEnemyDied with an
/// empty list ends combat at once.
/// </summary>
public static void EnemySpottedPlayer()
    {
    if(canEnterCombat)
        {
        Debug.Log("Enemy spotted player combat music");
        if(!inCombat)
            {
            if(Application.loadedLevelName=="Level1")
                {
                SetMusicState("Area1_Music","combat");
                }
            else
                {
                SetMusicState("E2_Music","Combat");
                }
            inCombat=true;
            }
        }
    }

/// <summary>
/// With two listed enemies, the first call leaves one and combat continues; the second empties the
/// list, clears inCombat and reapplies the remembered state, unless that state is "Combat".
/// </summary>
public static void AngryEnemyDied()
    {
    if(angryEnemies.Count!=0)
        {
        angryEnemies.RemoveAt(0);
        }
    if(angryEnemies.Count==0 && currentMusicState!="Combat")
        {
        inCombat=false;
        SetMusicState(currentMusicGroup, currentMusicState);
        }
    }

public static void LoadBank(string name, out uint id)
    {
    id=1;
    }

public static void UnloadBank(string name, IntPtr intptr)
    {
    }

/// <summary>
/// The ambience value is written only while Level2 is loaded, matching the check in Load.
/// </summary>
public static void Save()
    {
    SaveManager.SetString("currentMusicGroup", currentMusicGroup);
    SaveManager.SetString("currentMusicState", currentMusicState);

    if(Application.loadedLevelName=="Level2")
        {
        SaveManager.SetString("savedArea2Ambient", savedArea2Ambient);
        }
    }

/// <summary>
/// currentMusicGroup, currentMusicState and savedArea2Ambient are kept, so Load can still fall back
/// on savedArea2Ambient when nothing was saved.
/// </summary>
public static void ResetOnLoad()
    {
    OnStateChange=null;
    canEnterCombat=true;
    canSetMusic=true;
    inCombat=false;
    angryEnemies.Clear();

    Area1_Ambience=string.Empty;
    Area1_Music=string.Empty;
    E2_Music=string.Empty;
    E3_Music=string.Empty;
    E2_Ambience=string.Empty;
    E3_Ambience=string.Empty;
    Player_Footstep=string.Empty;
    Surface=string.Empty;
    Slug_Idle=string.Empty;
    }

/// <summary>
/// Level2 ambience is restored first, then music group and state are read with empty defaults and
/// applied through SetMusicState, which does nothing while canSetMusic is false.
/// </summary>
public static void Load()
    {
    if(Application.loadedLevelName=="Level2")
        {
        savedArea2Ambient=SaveManager.GetString("savedArea2Ambient",savedArea2Ambient);
        SetState("E2_Ambience",  savedArea2Ambient);
        }

    currentMusicGroup= SaveManager.GetString("currentMusicGroup", string.Empty);
    currentMusicState= SaveManager.GetString("currentMusicState", string.Empty);

    Debug.Log("updating music state on load to "+currentMusicGroup+", "+currentMusicState);

    SetMusicState(currentMusicGroup, currentMusicState);
    }

public static void ImStillAngryAtYou()
    {
    // Records Time.time as the latest moment an enemy reported being angry.
    lastTimeSomeoneWasAngry= Time.time;
    }

public static void AreEnemiesDead()
    {
    if(lastTimeSomeoneWasAngry+2.0f<Time.time)
        {
        }
    }

}
