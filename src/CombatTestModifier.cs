/*
 * Provides an on-screen tuning panel for combat tests. Up and Down buttons step shared static
 * multipliers by 0.1, and Update clamps them back into range. Start scales the player's base
 * shield, health and recharge values by these multipliers. Because the fields are static, they
 * survive the "Reload Level" button, which reloads the CombatTests scene so that Start runs again
 * with the edited values.
 */
using UnityEngine;

public class CombatTestModifier : MonoBehaviour {

    /// <summary>
    /// Player multipliers; 1 leaves the base value unchanged. Update keeps each in 0.1 to 3, except
    /// shieldRechargeSpeed, which may reach 4.
    /// </summary>
    public static float healthModifier = 1f;
    public static float shieldModifier = 1f;
    public static float shieldRecharge = 1f;
    public static float shieldRechargeSpeed = 1f;
    public static float stunMultiplier = 1f;

    /// <summary>
    /// Droid and glitch-bot multipliers, edited in the panel's second and third columns and clamped
    /// to 0.1 to 3.
    /// </summary>
    public static float droidhealthModifier = 1f;
    public static float droidWaitBeforeShootTime = 1f;
    public static float droidWaitAfterShootTime = 1f;

    public static float glitchBotSpeed = 1f;
    public static float glitchBotHealth = 1f;

    /// <summary>
    /// Drives the semi-auto toggle; Start copies it into UserData only when it is true.
    /// </summary>
    public static bool playerHasSemiAuto = false;

    /// <summary>
    /// Base values are scaled here. For example, healthModifier 1.5 gives health of 2 × 1.5 = 3,
    /// and shieldRecharge 0.8 gives a recharge time of 5 × 0.8 = 4.
    /// </summary>
    void Start()
    {
        Samus.instance.energy = 1f*CombatTestModifier.shieldModifier;
        Samus.instance.health = 2f*CombatTestModifier.healthModifier;
        Samus.instance.energyOnStart = 1f*CombatTestModifier.shieldModifier;
        Samus.instance.healthOnStart = 2f*CombatTestModifier.healthModifier;
        Samus.instance.shieldRechargeTime = 5f*CombatTestModifier.shieldRecharge;
        Samus.instance.stunMultiplier = CombatTestModifier.stunMultiplier;
        Samus.instance.shieldRechargeSpeed = CombatTestModifier.shieldRechargeSpeed;
        // This only ever sets the flag, so unticking the box does not take back a semi-auto weapon
        // already granted in UserData.
        if (CombatTestModifier.playerHasSemiAuto)
        {
            UserData.hasSemiAuto = true;
        }
    }

    /// <summary>
    /// Clamping runs before OnGUI, so a click can leave a value out of range until the next frame.
    /// At 3.0, Up gives 3.1, and the label briefly reads about 310.
    /// </summary>
    void Update()
    {
        // Forces the cursor visible every frame, whatever other code does to it.
        Screen.showCursor = true;
        shieldModifier = Mathf.Clamp(shieldModifier, 0.1f, 3f);
        healthModifier = Mathf.Clamp(healthModifier, 0.1f, 3f);
        shieldRecharge = Mathf.Clamp(shieldRecharge, 0.1f, 3f);
        stunMultiplier = Mathf.Clamp(stunMultiplier, 0.1f, 3f);
        shieldRechargeSpeed = Mathf.Clamp(shieldRechargeSpeed, 0.1f, 4f);
        droidhealthModifier = Mathf.Clamp(droidhealthModifier, 0.1f, 3f);
        droidWaitBeforeShootTime = Mathf.Clamp(droidWaitBeforeShootTime, 0.1f, 3f);
        droidWaitAfterShootTime = Mathf.Clamp(droidWaitAfterShootTime, 0.1f, 3f);
        glitchBotSpeed = Mathf.Clamp(glitchBotSpeed, 0.1f, 3f);
        glitchBotHealth = Mathf.Clamp(glitchBotHealth, 0.1f, 3f);
    }

    void OnGUI()
    {
        GUI.skin = GlobalGUI.hudSkin;
        if (GUI.Button(new Rect(0,0, 100, 50), "QUIT"))
        {
            Application.Quit();
        }
        // The rest of the panel is laid out inside a group covering the right half of the screen,
        // 25 pixels down and 40% of the screen tall. Layout positions are relative to that group.
        GUI.BeginGroup(new Rect(Screen.width*0.5f, 25, Screen.width*0.5f, Screen.height*0.4f));
        if (GUILayout.Button("Reload Level", "12LeftGrey"))
        {
            // Reloading restarts the scene's objects but not these statics, which is what carries
            // the tuned values into the next Start.
            Application.LoadLevel("CombatTests");
        }
        // The outer row holds three vertical columns (player, droid, glitch droid) separated by
        // 20-pixel gaps. Every Begin call needs its matching End in reverse order.
        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        // Labels show the multiplier as a percentage, so 1.2 reads as 120.
        GUILayout.Label("player shield % mod: " + shieldModifier * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            shieldModifier += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            shieldModifier -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("shield recharge delay %: " + shieldRecharge * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            shieldRecharge += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            shieldRecharge -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("shield recharge speed %: " + shieldRechargeSpeed * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            shieldRechargeSpeed += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            shieldRechargeSpeed -= 0.1f;
        }
        GUILayout.EndHorizontal();
        
        

        GUILayout.BeginHorizontal();
        GUILayout.Label("player life % mod: " + healthModifier * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            healthModifier += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            healthModifier -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("player stun multiplier: " + stunMultiplier * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            stunMultiplier += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            stunMultiplier -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        // Toggle returns the new state on each pass, so assigning it back is what stores the
        // click.
        CombatTestModifier.playerHasSemiAuto = GUILayout.Toggle(CombatTestModifier.playerHasSemiAuto, " <-- player has semi-auto weapon", "12LeftGrey");

        GUILayout.EndHorizontal();

        GUILayout.EndVertical();

        GUILayout.Space(20);

        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Droid health %: " + droidhealthModifier * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            droidhealthModifier += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            droidhealthModifier -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Droid T before shoot %: " + droidWaitBeforeShootTime * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            droidWaitBeforeShootTime += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            droidWaitBeforeShootTime -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Droid T after shoot %: " + droidWaitAfterShootTime * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            droidWaitAfterShootTime += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            droidWaitAfterShootTime -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();

        GUILayout.Space(20);

        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Glitch droid walk speed %: " + glitchBotSpeed * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            glitchBotSpeed += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            glitchBotSpeed -= 0.1f;
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Glitch droid health %: " + glitchBotHealth * 100, "12LeftGrey");
        if (GUILayout.Button("Up"))
        {
            glitchBotHealth += 0.1f;
        }
        if (GUILayout.Button("Down"))
        {
            glitchBotHealth -= 0.1f;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();

        // Closes the outer row before the group ends, mirroring the order of the Begin calls.
        GUILayout.EndHorizontal();

        GUI.EndGroup();
    }
}
