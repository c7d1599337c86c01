// A level's sound as the scene holds it: the mixer's bus tree, the level's bank loader, and the
// object that starts its ambience and music.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildAudio(string level)
	{
		BuildBuses();
		switch (level)
		{
			case "Level1":
				new GameObject("Area1BankLoader").AddComponent<Area1BankLoader>();
				new GameObject("Area1Ambience").AddComponent<Area1Ambience>();
				break;
			case "Level2":
				new GameObject("Area2BankLoader").AddComponent<Area2BankLoader>();
				new GameObject("Level2AmbienceAndMusic").AddComponent<Level2AmbienceAndMusic>();
				break;
			case "Level3":
				new GameObject("Area3BankLoader").AddComponent<Area3BankLoader>();
				new GameObject("Level3AmbienceAndMusic").AddComponent<Level3AmbienceAndMusic>();
				break;
		}
	}

	/// <summary>
	/// Master_Audio_Bus_Bus with the environmental buses (ambience, player, NPC) and the others
	/// (music, interface) under it; each child follows its parent from its Start.
	/// </summary>
	public static void BuildBuses()
	{
		GameObject master = Bus<Master_Audio_Bus_Bus>(null);
		GameObject environmental = Bus<Environmental_Bus>(master);
		Bus<Ambience_Bus>(environmental);
		Bus<Player_Bus>(environmental);
		Bus<NPC_Bus>(environmental);
		GameObject nonEnvironmental = Bus<NonEnvironmental_Bus>(master);
		Bus<Music_Bus>(nonEnvironmental);
		Bus<UI_Bus>(nonEnvironmental);
	}

	static GameObject Bus<T>(GameObject parent) where T : AudioBus
	{
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null) go.transform.parent = parent.transform;
		go.AddComponent<T>();
		return go;
	}
}
