/*
 * Grants and revokes one inventory item in matched pairs. TriggerEntered adds loose wire, or flies
 * when flies is set, and TriggerExited removes the same UID; hasObject keeps it to a single copy.
 * Both calls stop doing anything once connectionsMade reaches 2, unless the bypass flag is set.
 */
using UnityEngine;

public class SpoolInventoryTrigger : MonoBehaviour {
	
	public Texture2D inventoryImage;
	public bool hasObject;
	
	public int connectionsMade;
	public bool bypassAllThisConnectionsShit;
	
	public bool flies;
	
	void TriggerEntered () {
		if (connectionsMade < 2 || bypassAllThisConnectionsShit) {
			if (!hasObject) {
				if (!flies) {
					Inventory.inventory.Add(new Item("Wire", Strings.SomeWireIRemoved, "LooseSpoolWire", inventoryImage));
				}
				else {
					Inventory.inventory.Add(new Item("Flies", Strings.Flies, "CapturedFlies", inventoryImage));
				}
				hasObject = true;
			}
		}
	}
	
	public void TriggerExited () {
		if (connectionsMade < 2 || bypassAllThisConnectionsShit) {
			if (hasObject) {
				if (!flies) {
					Inventory.Remove("LooseSpoolWire");
				}
				else {
					Inventory.Remove("CapturedFlies");
				}
				hasObject = false;
			}
		}
	}
}
