using UnityEngine;

/*		NOTES
attempt to use
  |
  match arguments
  |
  show string at same index

return if was successful

*/

public class UselessItemText : MonoBehaviour
{
//	Inspector set
	public string[] itemUIDs;
	public string[] failStrings;

	public void Awake()
	{
		// Entries hold localisation keys until this replaces them with translated text.
		for (int i = 0; i < failStrings.Length; ++i)
			failStrings[i] = Strings.GetLocTextWithKey(failStrings[i]);
	}

	/// <summary>
	/// Shows the fail text at the same index as the first matching uid; returns false so the caller
	/// can fall back to a default.
	/// </summary>
	public bool AtteptToDisplayFailureString()
	{
		int index = -1;
		for (int x = 0; x < itemUIDs.Length; ++x)
		{
			if (itemUIDs[x] == Inventory.selectedItem.uid)
			{
				index = x;
				break;
			}
		}
		
		if (index == -1)
			return false;
		
		// failStrings must be at least as long as itemUIDs or a late match goes out of range.
		OnScreenMessages.ShowText( failStrings[index] );
		return true;
	}

}
