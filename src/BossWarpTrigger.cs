/*
 * On trigger entry, saves a tag for whether the domestic droid survived, then fades out and moves
 * the camera and player to set points. It then walks the player in, fades back in and saves;
 * PlayerArivedAtPoint hands control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossWarpTrigger : SavableObject {
    public Transform playerSpawnPoint;
    public Transform playerWalkPoint;
    public Transform camPoint;

    public BossWarpTrigger() {
    }

    private void TriggerEntered() {
        StartCoroutine( ThisEvent() );
    }

    private IEnumerator ThisEvent() {
        // The saved tag records which branch ran. Only the alive branch grants the achievement,
        // and it calls Mercy only when an EndBossNIS instance exists.
        if ( EnemyDomesticDroid.leftAlive ) {
            SaveManager.AddGameObjectToSaveList(gameObject, "DroidAlive");
			Achievements.GrantAchivement("Merciful");
			if (EndBossNIS.instance) {
				EndBossNIS.instance.Mercy();
			}
        } else {
            SaveManager.AddGameObjectToSaveList(gameObject, "DroidDead");
        }

		FadeInOut.instance.FadeOut(1f);
		yield return new WaitForSeconds(1f);
		AudioWrapper.SetState("E2_Ambience", "Civic_Main");
		Samus.instance.transferToNIS = true;
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		// Two frames pass between CameraTriggerEntered and the first SnapToTarget, and a second
		// snap follows one frame later.
		yield return null;
		yield return null;
		PlayerCameraController.instance.SnapToTarget();
		yield return null;
		PlayerCameraController.instance.SnapToTarget();
		yield return new WaitForSeconds(1f);
        Samus.instance.myTransform.position = playerSpawnPoint.position;
        Samus.instance.SetOrientationToLeft();
        yield return null;
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(playerWalkPoint.position, 0.2f, false, this, "PlayerArivedAtPoint", null, null, true));
        yield return null;
		FadeInOut.instance.FadeIn(1f);
        SaveManager.Save();
	}

    private void PlayerArivedAtPoint() {
        Samus.instance.CameraTriggerExited();
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
    }

    /// <summary>
    /// Loading a save that holds this object under either tag destroys it, so the warp cannot play
    /// again.
    /// </summary>
    public override void SaveManager_Load(string arg) {
        Destroy(gameObject);
	}
}
