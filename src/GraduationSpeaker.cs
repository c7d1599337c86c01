using UnityEngine;
using System.Collections;

/// <summary>
/// Speaker in the security room. It is dead until the loose wire is plugged in (LooseWire sets
/// hasPower); then it plays its conversation as a test speaker does.
/// </summary>
public class GraduationSpeaker : MonoBehaviour {

	public bool hasPower;
	public string conversationName;

	void Used () {
		Talk();
	}

	void Talk () {
		if (hasPower) {
			StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, 0.5f, false, this, "ArivedAtSpeaker"));
		} else {
			OnScreenMessages.ShowText(Strings.iCant);
		}
	}

	void WiFi () {
		OnScreenMessages.ShowText(Strings.cantNetworkTheresASwitch);
	}

	IEnumerator ArivedAtSpeaker () {
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
		while (Samus.instance.anim.IsPlaying("PushButton")) {
			yield return null;
		}
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName(conversationName), this);
	}

	void DialogueEnd () {
		Samus.state = Samus.State.Idle;
	}
}
