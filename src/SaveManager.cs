using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three save slots kept in PlayerPrefs, each key prefixed with its slot. Values set between saves
/// are held back and reach the slot only when Save runs, so a load always returns to the state of
/// the last save. Objects registered with AddGameObjectToSaveList are found again by their path in
/// the scene, or by their name where no object has that path, and after a load each gets its
/// SaveManager_Load hook. The instance only carries a load across the level change.
/// </summary>
public class SaveManager : MonoBehaviour {

    public static int saveSlot = 1;
    public static bool hasSlot1SaveData;
    public static bool hasSlot2SaveData;
    public static bool hasSlot3SaveData;

    static Dictionary<string, string> pending = new Dictionary<string, string>();

    /// <summary>
    /// Scene paths of the registered objects, in order, with their argument (null for none). The
    /// list belongs to one level and starts over in the next.
    /// </summary>
    static List<string> savedPaths = new List<string>();
    static List<string> savedArgs = new List<string>();
    static string savedLevel;

    string levelToRestore;
    bool restore;

    static string SlotKey(string key)
    {
        return "Slot" + saveSlot + "_" + key;
    }

    public static void SetInt(string key, int value)
    {
        pending[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static void SetFloat(string key, float value)
    {
        pending[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static void SetString(string key, string value)
    {
        pending[key] = value;
    }

    static string Get(string key)
    {
        string value;
        if (pending.TryGetValue(key, out value))
        {
            return value;
        }
        return PlayerPrefs.GetString(SlotKey(key), null);
    }

    public static int GetInt(string key, int defaultValue)
    {
        int value;
        return int.TryParse(Get(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float value;
        return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static string GetString(string key, string defaultValue)
    {
        return Get(key) ?? defaultValue;
    }

    /// <summary>
    /// Inventory.Remove records "HasUsed" + uid, so a used item is not given back by a load.
    /// </summary>
    public static bool LoadHasUsedItem(string key)
    {
        return GetInt(key, 0) == 1;
    }

    public static void SavePlayer_XPos(float x)
    {
        SetFloat("PlayerXPos", x);
    }

    public static void SavePlayer_YPos(float y)
    {
        SetFloat("PlayerYPos", y);
    }

    public static void SavePlayer_Facing(bool facingLeft)
    {
        SetInt("PlayerFacingLeft", facingLeft ? 1 : 0);
    }

    public static float LoadPlayer_XPos()
    {
        return GetFloat("PlayerXPos", 0f);
    }

    public static float LoadPlayer_YPos()
    {
        return GetFloat("PlayerYPos", 0f);
    }

    public static bool LoadPlayer_Facing()
    {
        return GetInt("PlayerFacingLeft", 0) == 1;
    }

    /// <summary>
    /// One entry per object: registering it again replaces its argument.
    /// </summary>
    public static void AddGameObjectToSaveList(GameObject go)
    {
        AddToSaveList(go, null);
    }

    public static void AddGameObjectToSaveList(GameObject go, string arg)
    {
        AddToSaveList(go, arg);
    }

    static void AddToSaveList(GameObject go, string arg)
    {
        StartListForThisLevel();
        string path = PathOf(go.transform);
        int index = savedPaths.IndexOf(path);
        if (index < 0)
        {
            savedPaths.Add(path);
            savedArgs.Add(arg);
        }
        else
        {
            savedArgs[index] = arg;
        }
    }

    static void StartListForThisLevel()
    {
        if (savedLevel != Application.loadedLevelName)
        {
            savedLevel = Application.loadedLevelName;
            savedPaths.Clear();
            savedArgs.Clear();
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    /// <summary>
    /// Records the level, the registered objects, the player, UserData and the music, then writes
    /// everything held back into the slot.
    /// </summary>
    public static void Save()
    {
        StartListForThisLevel();
        SetString("Level", Application.loadedLevelName);
        SetInt("SaveListCount", savedPaths.Count);
        for (int i = 0; i < savedPaths.Count; i++)
        {
            SetString("SaveListPath" + i, savedPaths[i]);
            SetInt("SaveListHasArg" + i, savedArgs[i] != null ? 1 : 0);
            SetString("SaveListArg" + i, savedArgs[i] ?? string.Empty);
        }
        Samus.instance.SaveManager_Save();
        UserData.Save();
        AudioWrapper.Save();

        // Every key written to the slot is listed, so that clearing the slot can remove it.
        List<string> keys = new List<string>(PlayerPrefs.GetString(SlotKey("Keys"), string.Empty).Split('\n'));
        foreach (KeyValuePair<string, string> pair in pending)
        {
            PlayerPrefs.SetString(SlotKey(pair.Key), pair.Value);
            if (!keys.Contains(pair.Key))
            {
                keys.Add(pair.Key);
            }
        }
        PlayerPrefs.SetString(SlotKey("Keys"), string.Join("\n", keys.ToArray()));
        pending.Clear();
        CheckForSaveSlotContent();

        Samus.instance.ShowSaveText();
    }

    /// <summary>
    /// A slot holds a save once a level has been saved into it.
    /// </summary>
    public static void CheckForSaveSlotContent()
    {
        hasSlot1SaveData = PlayerPrefs.GetString("Slot1_Level", string.Empty) != string.Empty;
        hasSlot2SaveData = PlayerPrefs.GetString("Slot2_Level", string.Empty) != string.Empty;
        hasSlot3SaveData = PlayerPrefs.GetString("Slot3_Level", string.Empty) != string.Empty;
    }

    /// <summary>
    /// A new game: the slot is emptied and the player starts with no progress, items or logs.
    /// </summary>
    public static void ClearCurrentSaveSlot()
    {
        foreach (string key in PlayerPrefs.GetString(SlotKey("Keys"), string.Empty).Split('\n'))
        {
            PlayerPrefs.DeleteKey(SlotKey(key));
        }
        PlayerPrefs.DeleteKey(SlotKey("Keys"));
        pending.Clear();
        savedPaths.Clear();
        savedArgs.Clear();
        ClearInventory();
        UserData.Clear();
        CheckForSaveSlotContent();
    }

    static void ClearInventory()
    {
        Inventory.Clear();
        Inventory.viewedLogs.Clear();
        Inventory.meaningfulMoments.Clear();
    }

    /// <summary>
    /// Goes back to the last save: what was set since is dropped, the saved level is loaded, and once
    /// it runs UserData, the music, the player and every saved object are restored.
    /// </summary>
    public static void Load()
    {
        pending.Clear();
        AudioWrapper.ResetOnLoad();
        ClearInventory();

        string level = GetString("Level", "Level1");
        savedLevel = level;
        savedPaths.Clear();
        savedArgs.Clear();
        int count = GetInt("SaveListCount", 0);
        for (int i = 0; i < count; i++)
        {
            savedPaths.Add(GetString("SaveListPath" + i, string.Empty));
            savedArgs.Add(GetInt("SaveListHasArg" + i, 0) == 1 ? GetString("SaveListArg" + i, string.Empty) : null);
        }

        GameObject go = new GameObject("SaveManager");
        DontDestroyOnLoad(go);
        go.AddComponent<SaveManager>().levelToRestore = level;
        LoadingScreen.LoadLevel(level);
    }

    void OnLevelWasLoaded(int level)
    {
        restore = Application.loadedLevelName == levelToRestore;
    }

    /// <summary>
    /// Runs in the level's first frame, after every Start.
    /// </summary>
    void Update()
    {
        if (!restore)
        {
            return;
        }
        restore = false;
        UserData.Load();
        AudioWrapper.Load();
        Samus.instance.SaveManager_Load();

        Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();
        Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
        foreach (Transform t in FindObjectsOfType<Transform>())
        {
            string path = PathOf(t);
            if (!scene.ContainsKey(path))
            {
                scene.Add(path, t.gameObject);
            }
            if (!named.ContainsKey(t.gameObject.name))
            {
                named.Add(t.gameObject.name, t.gameObject);
            }
        }
        for (int i = 0; i < savedPaths.Count; i++)
        {
            GameObject go;
            // An object that left its parent before it registered is saved under its name alone.
            if (!scene.TryGetValue(savedPaths[i], out go) && !named.TryGetValue(savedPaths[i].Substring(savedPaths[i].LastIndexOf('/') + 1), out go))
            {
                continue;
            }
            SavableObject savable = go.GetComponent<SavableObject>();
            if (savable == null)
            {
                continue;
            }
            if (savedArgs[i] != null)
            {
                savable.SaveManager_Load(savedArgs[i]);
            }
            else
            {
                savable.SaveManager_Load();
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Keeps the resolution and window mode that the settings just applied.
    /// </summary>
    public static void SaveResolution()
    {
        PlayerPrefs.SetInt("ResolutionWidth", Screen.width);
        PlayerPrefs.SetInt("ResolutionHeight", Screen.height);
        PlayerPrefs.SetInt("Fullscreen", Screen.fullScreen ? 1 : 0);
    }
}
