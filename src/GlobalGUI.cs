using UnityEngine;

/// <summary>
/// Holds the two skins that every OnGUI draws with: hudSkin for the HUD, menus, console and
/// conversations, mainSkin for the data point and scan mode windows. Styles are named the way the
/// callers ask for them, most by their font size at 1080 pixels high ("32Centered"); ResizeGUI fits
/// those sizes to the current screen height.
/// </summary>
public class GlobalGUI : MonoBehaviour {

	public static GlobalGUI instance;
	public static GUISkin hudSkin;
	public static GUISkin mainSkin;

	// Font sizes are given for a screen 1080 pixels high.
	const float referenceHeight = 1080f;

	static readonly string[] hudStyleNames = {
		"12LeftGrey", "16CenteredRed", "25Centered", "25Left", "25Right", "28Right", "30Left",
		"32Centered", "32CenteredGreen", "32CenteredRed", "32CenteredYellow", "32LeftGreen",
		"32LeftGrey", "32LeftGreyRed", "32LeftYellow", "32Right", "32RightGreen", "32RightRed",
		"32RightYellow", "128Centered", "SelectedMenuOption", "FullScreenTutWindow"
	};
	static readonly int[] hudFontSizes = {
		12, 16, 25, 25, 25, 28, 30,
		32, 32, 32, 32, 32,
		32, 32, 32, 32, 32, 32,
		32, 128, 32, 25
	};

	static readonly string[] mainStyleNames = {
		"TextBlueCenteredHuge", "TextBlueCenteredLarge", "TextBlueLeftMedium", "TextBlueRightMedium",
		"TextRedRightLarge", "DataPointWindow", "DataPointWindowText", "InventoryWindow", "InventoryTab"
	};
	static readonly int[] mainFontSizes = {
		32, 25, 20, 20,
		25, 20, 20, 20, 20
	};

	void Awake () {
		instance = this;
		// The skins are static and made once; a later scene's GlobalGUI only resizes them.
		if (hudSkin == null) {
			hudSkin = BuildSkin(hudStyleNames);
			mainSkin = BuildSkin(mainStyleNames);
		}
		ResizeGUI();
	}

	static GUISkin BuildSkin (string[] names) {
		GUISkin skin = new GUISkin();
		skin.customStyles = new GUIStyle[names.Length];
		for (int i = 0; i < names.Length; i++) {
			skin.customStyles[i] = new GUIStyle();
			skin.customStyles[i].name = names[i];
		}
		return skin;
	}

	/// <summary>
	/// Scales every style's font size by the screen height: "32Centered" is 32 at 1080 pixels high
	/// and 21 at 720.
	/// </summary>
	public void ResizeGUI () {
		Resize(hudSkin, hudFontSizes);
		Resize(mainSkin, mainFontSizes);
	}

	static void Resize (GUISkin skin, int[] sizes) {
		for (int i = 0; i < sizes.Length; i++) {
			skin.customStyles[i].fontSize = Mathf.RoundToInt(sizes[i] * Screen.height / referenceHeight);
		}
	}
}
