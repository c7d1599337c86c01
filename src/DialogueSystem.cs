/*
 * Runs an on-screen conversation. An Enable method ducks the music and environment buses, starts
 * at the Conversation's first node and shows it either as a typed statement or as a list of
 * replies. The Type coroutine reveals text into typedString while Update turns the advance key
 * into the shared skippedStatement flag, or moves and confirms the reply cursor. The waiting
 * coroutines (QueueNextStatement, DisplayChoiceOnDelay, Exit) poll that flag, audio and typing
 * state before moving to the node's target. OnGUI redraws from currentStatement, typedString and
 * currentChoice each event, and Exit restores the buses and notifies the caller through the
 * delegate if one was given, otherwise through a "DialogueEnd" message.
 */
using System;
using System.Collections;
using UnityEngine;
public class DialogueSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static DialogueSystem main;
    public AudioClip enableSound;
    public AudioClip enableComputerSound;
    /// <summary>
    /// Kept so Enable can call Init and GetFirstNode on it; later nodes come from statement
    /// targets.
    /// </summary>
    public Conversation currentConversation;
    public DialogueNode currentNode;
    /// <summary>
    /// When true, OnGUI uses the full-screen layout, Type shows the whole text at once, and the
    /// delay and Exit loops stop waiting on typing.
    /// </summary>
    public bool isComputer;
    /// <summary>
    /// The statement being shown. OnGUI hides the text box while it is null, and
    /// GetCurrentNodeFromTarget follows its target, so it must be set before that call.
    /// </summary>
    DialogueStatement currentStatement;
    DialogueStatement nextStatement;
    DialogueChoice currentChoice;
    Texture2D blackFadePixel;
    Texture2D blackPixel;
    public Texture2D computerBG;
    /// <summary>
    /// Set by Update on the second advance press. Each waiting coroutine polls it and resets it to
    /// false before moving on, so one press advances one step.
    /// </summary>
    bool skippedStatement;
    /// <summary>
    /// Real time of the last typed character or forced completion. It drives the 0.1 s debounce in
    /// Update and the 1 s delay before the key prompt in OnGUI.
    /// </summary>
    float finishedTypingTime;
    /// <summary>
    /// While true, Update navigates replies instead of advancing text, and OnGUI draws the reply
    /// list.
    /// </summary>
    public bool choice;
    Texture2D avatar;
    /// <summary>
    /// Time of the last stick-driven move. Holding the stick repeats once a second; returning to
    /// the dead zone resets it to 0 so the next push acts at once.
    /// </summary>
    float scrollTime;
    /// <summary>
    /// One-based index into currentChoice.selectableChoices; PickChoice receives it minus one.
    /// </summary>
    int selectedChoice = 1;
    /// <summary>
    /// When the reply list appeared. Confirm presses within 0.5 s of it are ignored unless the
    /// in-game menu is enabled.
    /// </summary>
    float choiceTime;
    /// <summary>
    /// The text visible so far. Type grows it and Update fills it in completely; comparing it with
    /// the statement tells the code whether typing has finished.
    /// </summary>
    public string typedString;
    MonoBehaviour callback;
    /// <summary>
    /// When non-null, Exit invokes this delegate instead of sending "DialogueEnd" to callback.
    /// </summary>
    Delegates.VoidDelegate callbackDel;
    /// <summary>
    /// Lets DisplayChoice keep the cursor position when the same choice node comes back.
    /// </summary>
    DialogueChoice lastChoice;
    /// <summary>
    /// Index of the next monologue string to show.
    /// </summary>
    int monologueStage;
    string[] monologue;
    /// <summary>
    /// When true, OnGUI draws into m_TargetTexture and then onto the screen through mat;
    /// GlitchScreen switches it on and off.
    /// </summary>
    public bool usingRenderTex;
    private RenderTexture m_TargetTexture;
    private RenderTexture m_PreviousActiveTexture;
    /// <summary>
    /// Shader material whose _Intensity and _VertIntensity floats GlitchScreen animates.
    /// </summary>
    public Material mat;
    /// <summary>
    /// Cleared during GlitchScreen so no reply can be moved or confirmed while the effect runs.
    /// </summary>
    bool canSelect = true;
    /// <summary>
    /// Indexed by a statement's avatarNumber; Awake fills 17 entries, so valid numbers are 0 to 16.
    /// </summary>
    Texture2D[] avatars;
    /// <summary>
    /// True for the 0.75 s of ElipsisPause; QueueNextStatement keeps waiting while it is set and no
    /// clip was found.
    /// </summary>
    bool elipsisSkipping;
    /// <summary>
    /// Set by ExitImmediately so that Exit leaves the current dialogue clip playing.
    /// </summary>
    bool quickExit;

    public GameObject dialogueAudioSourceGO;
    AudioSource dialogueAudioSource;
    /// <summary>
    /// Records whether the last PlayDialogueSoundFile found a clip. It stays true after the clip
    /// ends, until the next load or Exit.
    /// </summary>
    bool isPlayingAudio;

    public void Awake()
    {
        // dialogueAudioSourceGO must be assigned before Awake, because the dialogue voice source
        // is added to that object here.
        dialogueAudioSource = dialogueAudioSourceGO.AddComponent<AudioSource>();
        dialogueAudioSource.bypassReverbZones = true;
        // Sized to the screen as it is at Awake, with a 24-bit depth buffer.
        m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 24);

        avatar = Resources.Load("ChatAvatars/ARID_Player") as Texture2D;
        blackFadePixel = Resources.Load("GUI/Black30PercentTransparent") as Texture2D;
        blackPixel = Resources.Load("GUI/BlackPixel") as Texture2D;
        DialogueSystem.main = this;

        // Order matters: each slot matches the avatarNumber that statements store.
        avatars = new Texture2D[17];
        avatars[0] = Resources.Load("ChatAvatars/ARID_Player") as Texture2D;
        avatars[1] = Resources.Load("ChatAvatars/DomesticDroid_Base") as Texture2D;
        avatars[2] = Resources.Load("ChatAvatars/ArmyRobot") as Texture2D;
        avatars[3] = Resources.Load("ChatAvatars/Speaker") as Texture2D;
        avatars[4] = Resources.Load("ChatAvatars/MainframeAvatar") as Texture2D;
        avatars[5] = Resources.Load("ChatAvatars/WoodenPeople_Dad") as Texture2D;
        avatars[6] = Resources.Load("ChatAvatars/WoodenPeople_Son") as Texture2D;
        avatars[7] = Resources.Load("ChatAvatars/WoodenPeople_OldLady") as Texture2D;
        avatars[8] = Resources.Load("ChatAvatars/WoodenPeople_OldManTruck") as Texture2D;
        avatars[9] = Resources.Load("ChatAvatars/PartyGoer") as Texture2D;
        avatars[10] = Resources.Load("ChatAvatars/ARID_Damaged") as Texture2D;
        avatars[11] = Resources.Load("ChatAvatars/WoodenPeople_Baby") as Texture2D;
        avatars[12] = Resources.Load("ChatAvatars/HangingDroids") as Texture2D;
        avatars[13] = Resources.Load("ChatAvatars/MainframeAvatarWiped") as Texture2D;
        avatars[14] = Resources.Load("ChatAvatars/DomesticDroid_Evaluator") as Texture2D;
        avatars[15] = Resources.Load("ChatAvatars/DomesticDroid_Symp") as Texture2D;
        avatars[16] = Resources.Load("ChatAvatars/DomesticDroid_Robert") as Texture2D;
    }

    /// <summary>
    /// Starts a conversation without the activation sound. callbackDel is cleared, so the end is
    /// reported as a "DialogueEnd" message to cb.
    /// </summary>
    public void EnableWithNoAudio(Conversation convo, MonoBehaviour cb)
    {
        // Ducks both buses for the conversation; Exit makes the same calls with 1f as the last
        // argument.
        Music_Bus.instance.SetVolume(0, .2f, 0.6f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, .6f);

        currentStatement = null;
        callback = cb;
        callbackDel = null;
        isComputer = false;
        currentConversation = convo;
        // Init runs before GetCurrentNodeFromTarget asks for the first node.
        currentConversation.Init();
        enabled = true;
        // Clearing currentNode, after currentStatement above, makes GetCurrentNodeFromTarget start
        // from the first node instead of following an old target.
        currentNode = null;
        GetCurrentNodeFromTarget();
        Samus.instance.transferToNIS = true;
        // This is an exact type test, so only a node whose runtime type is DialogueChoice opens
        // the reply list.
        if (currentNode.GetType() == typeof(DialogueChoice))
        {
            DisplayChoice();
        }
        else
        {
            DisplayStatement();
        }
    }

    /// <summary>
    /// Same as the overload above, but keeps cbd so that Exit invokes it instead of messaging cb.
    /// </summary>
    public void EnableWithNoAudio(Conversation convo, MonoBehaviour cb, Delegates.VoidDelegate cbd)
    {
        Music_Bus.instance.SetVolume(0, .2f, 0.6f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, .6f);

        currentStatement = null;
        callback = cb;
        callbackDel = cbd;
        isComputer = false;
        currentConversation = convo;
        currentConversation.Init();
        enabled = true;
        currentNode = null;
        GetCurrentNodeFromTarget();
        Samus.instance.transferToNIS = true;
        if (currentNode.GetType() == typeof(DialogueChoice))
        {
            DisplayChoice();
        }
        else
        {
            DisplayStatement();
        }
    }

    /// <summary>
    /// Posts the activation event and, when AudioWrapper.notUsingWwise is set, also plays
    /// enableSound through this object's own audio.
    /// </summary>
    public void Enable(Conversation convo, MonoBehaviour cb)
    {
        Music_Bus.instance.SetVolume(0, .2f, 0.6f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, .6f);

        currentStatement = null;
        AudioWrapper.PostEvent("UI_DialogueSystemActivate", this.gameObject);
        if (AudioWrapper.notUsingWwise)
        {
            audio.clip = enableSound;
            audio.Play();
        }
        Samus.instance.transferToNIS = true;
        isComputer = false;
        callback = cb;
        callbackDel = null;
        currentConversation = convo;
        currentConversation.Init();
        enabled = true;
        currentNode = null;
        GetCurrentNodeFromTarget();
        if (currentNode.GetType() == typeof(DialogueChoice))
        {
            DisplayChoice();
        }
        else
        {
            DisplayStatement();
        }
    }

    /// <summary>
    /// Delegate overload of Enable; Exit prefers cbd over the "DialogueEnd" message.
    /// </summary>
    public void Enable(Conversation convo, MonoBehaviour cb, Delegates.VoidDelegate cbd)
    {
        Music_Bus.instance.SetVolume(0, .2f, 0.6f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, .6f);

        currentStatement = null;
        AudioWrapper.PostEvent("UI_DialogueSystemActivate", this.gameObject);
        if (AudioWrapper.notUsingWwise)
        {
            audio.clip = enableSound;
            audio.Play();
        }
        Samus.instance.transferToNIS = true;
        isComputer = false;
        callback = cb;
        callbackDel = cbd;
        currentConversation = convo;
        currentConversation.Init();
        enabled = true;
        currentNode = null;
        GetCurrentNodeFromTarget();
        if (currentNode.GetType() == typeof(DialogueChoice))
        {
            DisplayChoice();
        }
        else
        {
            DisplayStatement();
        }
    }

    /// <summary>
    /// Shows each string of m in turn through DisplayMonologueStatement without a Conversation. The
    /// end is reported by invoking cbd from there, not through Exit.
    /// </summary>
    public void EnableForSimpleMonologue(string[] m, Delegates.VoidDelegate cbd)
    {
        Music_Bus.instance.SetVolume(0, .2f, 0.6f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, .6f);

        currentStatement = null;
        AudioWrapper.PostEvent("UI_DialogueSystemActivate", this.gameObject);
        if (AudioWrapper.notUsingWwise)
        {
            audio.clip = enableSound;
            audio.Play();
        }
        callbackDel = cbd;
        isComputer = false;
        Samus.instance.transferToNIS = true;
        enabled = true;
        monologue = m;
        monologueStage = 0;
        DisplayMonologueStatement();
    }

    /// <summary>
    /// Computer mode: bg is drawn full-screen, replies appear without typing, and the next node
    /// follows a pick at once.
    /// </summary>
    public void EnableForComputerInterface(Conversation convo, MonoBehaviour cb, Delegates.VoidDelegate cbd, Texture2D bg)
    {
        Music_Bus.instance.SetVolume(0, .2f, 0.6f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, .6f);

        currentStatement = null;
        AudioWrapper.PostEvent("UI_LogFilePickedUpOrComputerViewed", this.gameObject);
        if (AudioWrapper.notUsingWwise)
        {
            audio.clip = enableComputerSound;
            audio.Play();
        }
        isComputer = true;
        computerBG = bg;
        callbackDel = cbd;
        callback = cb;
        currentConversation = convo;
        currentConversation.Init();
        enabled = true;
        currentNode = null;
        GetCurrentNodeFromTarget();
        if (currentNode.GetType() == typeof(DialogueChoice))
        {
            DisplayChoice();
        }
        else
        {
            DisplayStatement();
        }
    }

    /// <summary>
    /// Called for every GUI event. With usingRenderTex set, the repaint output goes into
    /// m_TargetTexture before reaching the screen.
    /// </summary>
    void OnGUI()
    {
        if(usingRenderTex) BeginRenderTextureGUI(m_TargetTexture);
        GUI.skin = GlobalGUI.hudSkin;
        // A very negative depth keeps this GUI drawn over GUI with greater depth.
        GUI.depth = -1000;
        if (!isComputer)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackFadePixel);

            if (currentStatement != null)
            {
				// Centred box half the screen wide: x = W/2 - W/4, so at 1920 wide it starts at
				// 480 and is 960 wide.
				GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.width * 0.5f) * 0.5f, Screen.height * 0.16f, Screen.width * 0.5f, Screen.height * 0.25f), blackPixel);

                // The avatar goes on the left when a player line meets Samus.facingLeft false, or
                // a non-player line meets it true; otherwise it goes on the right.
                if ((currentStatement.player && !Samus.facingLeft) || (!currentStatement.player && Samus.facingLeft))
                {
                    GUI.DrawTexture(new Rect(Screen.width * 0.26f, Screen.height * 0.19f, Screen.height * 0.19f, Screen.height * 0.19f), avatar);
                    GUI.Label(new Rect(Screen.width * 0.38f, Screen.height * 0.210f, Screen.width * 0.37f, Screen.height * 0.15f), typedString, "30Left");
                    // The "[key]" prompt shows only outside English, once the text is fully typed,
                    // 1 s has passed and no reply list is up.
                    if (Strings.currentLanguage != Strings.CurrentLanguage.English && typedString == currentStatement.statement && finishedTypingTime + 1.0f < Time.realtimeSinceStartup && !choice) GUI.Label(new Rect(Screen.width * 0.63f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.width * 0.025f), "[" + Inputs.keyMoveDialogueString + "]", "32Right");
                }
                else
                {
                    // A negative width mirrors the avatar, which extends leftward from 0.73 of the
                    // width.
                    GUI.DrawTexture(new Rect(Screen.width * 0.73f, Screen.height * 0.19f, -Screen.height * 0.19f, Screen.height * 0.19f), avatar);
                    GUI.Label(new Rect(Screen.width * 0.27f, Screen.height * 0.210f, Screen.width * 0.37f, Screen.height * 0.155f), typedString, "30Left");
                    if (Strings.currentLanguage != Strings.CurrentLanguage.English && typedString == currentStatement.statement && finishedTypingTime + 1.0f < Time.realtimeSinceStartup && !choice) GUI.Label(new Rect(Screen.width * 0.27f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.width * 0.025f), "[" + Inputs.keyMoveDialogueString + "]");
                }
            }
            if (choice)
            {
                // Rows start at 0.6 of the height and step 0.035: at 1080 high they sit at 648,
                // 685.8 and so on.
                float optionY = 0;
                if (currentChoice == null) Debug.LogWarning("Dialogue system expects choice but current choice is null");
                for (int i = 0; i < currentChoice.selectableChoices.Length; i++)
                {
                    // Options with minAwareness 1 show abrv and turn red-grey when Accessible
                    // fails. Other options are compared with UserData.selfAwareness: when it is
                    // met they show abrvLVL2, otherwise abrv plus a warning.
                    if (currentChoice.selectableChoices[i].minAwareness == 1)
                    {
                        if (currentChoice.selectableChoices[i].Accessible())
                        {
                            // The selected style wins over the grey "already fired" style.
                            if (selectedChoice == i + 1)
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv, "SelectedMenuOption");
                            }
                            else if (!currentChoice.selectableChoices[i].hasBeenFired)
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv);
                            }
                            else
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv, "32LeftGrey");
                            }
                        }
                        else
                        {
                            GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv, "32LeftGreyRed");
                        }
                    }
                    else
                    {
                        if (currentChoice.selectableChoices[i].minAwareness <= UserData.selfAwareness)
                        {
                            if (selectedChoice == i + 1)
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrvLVL2, "SelectedMenuOption");
                            }
                            else if (!currentChoice.selectableChoices[i].hasBeenFired)
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrvLVL2);
                            }
                            else
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrvLVL2, "32LeftGrey");
                            }
                        }
                        else
                        {
                            // A row without enough awareness is still drawn, and takes the
                            // selected style when the cursor is on it.
                            if (selectedChoice == i + 1)
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv + " <Insuficient self awareness>", "SelectedMenuOption");
                            }
                            else if (!currentChoice.selectableChoices[i].hasBeenFired)
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv + " <Insuficient self awareness>");
                            }
                            else
                            {
                                GUI.Label(new Rect(Screen.width * 0.15f, (Screen.height * 0.6f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv + " <Insuficient self awareness>", "32LeftGrey");
                            }
                        }
                    }
                    optionY += Screen.height * 0.035f;
                }
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackPixel);
            // The background is always 1024 px square and centred: on 1920x1080 it starts at 448,
            // 28.
            float s = 1024;
            GUI.DrawTexture(new Rect(Screen.width * 0.5f - s * 0.5f, Screen.height * 0.5f - s * 0.5f, s, s), computerBG);
            // Centres a column 0.6 of the width wide, which gives x = 0.2W.
            float statementX = Screen.width * 0.5f - (Screen.width * 0.6f) * 0.5f;

            if (currentStatement != null)
            {
                GUI.Label(new Rect(statementX, Screen.height * 0.150f, Screen.width * 0.6f, Screen.height * 0.6f), typedString);
            }
            if (choice)
            {
                float optionY = 0;

                if (currentChoice == null)
                {
                    Debug.Log("current choice is null");
                }

                // Computer rows start at 0.75 of the height and use no awareness or accessibility
                // styling.
                for (int i = 0; i < currentChoice.selectableChoices.Length; i++)
                {
                    if (selectedChoice == i + 1)
                    {
                        GUI.Label(new Rect(statementX, (Screen.height * 0.75f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv, "SelectedMenuOption");
                    }
                    else if (!currentChoice.selectableChoices[i].hasBeenFired)
                    {
                        GUI.Label(new Rect(statementX, (Screen.height * 0.75f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv);
                    }
                    else
                    {
                        GUI.Label(new Rect(statementX, (Screen.height * 0.75f) + optionY, Screen.width * 0.5f, Screen.height * 0.03f), ">" + currentChoice.selectableChoices[i].abrv, "32LeftGrey");
                    }
                    optionY += Screen.height * 0.035f;
                }
            }
        }

        //BEGIN RENDER TEXTURE ELEMENT
        if (usingRenderTex)
        {
            // The previous render target is restored before the captured GUI is drawn to the
            // screen through mat.
            EndRenderTextureGUI();
            if (m_TargetTexture != null)
				Graphics.DrawTexture( new Rect( 0,0,Screen.width, Screen.height ), m_TargetTexture, mat );
        }
    }

    /// <summary>
    /// With a current node, follows currentStatement's target, so callers set currentStatement to
    /// the node just shown first. Without one, it starts at the first node and clears any pending
    /// skip. A null result means the conversation has ended.
    /// </summary>
    void GetCurrentNodeFromTarget()
    {
        if (currentNode != null)
        {
            currentNode = currentStatement.GetTarget();
        }
        else
        {
            currentNode = currentConversation.GetFirstNode();
            skippedStatement = false;
        }
        if(currentNode != null) currentNode.hasBeenFired = true;
    }

    void Update()
    {
        if (!choice)
        {
            // Advance presses only count while no reply list is shown, because currentStatement is
            // read here.
            if (Inputs.GetKeyDown(Inputs.keyMoveDialogue))
            {
                elipsisSkipping = false;
                // The first press completes the typing. A later press, at least 0.1 s after the
                // text finished, sets the skip flag that the waiting coroutines read.
                if (typedString != currentStatement.GetStatement())
                {
                    typedString = currentStatement.GetStatement();
                    finishedTypingTime = Time.realtimeSinceStartup;
                }
                else if (finishedTypingTime + 0.1f < Time.realtimeSinceStartup)
                {
                    skippedStatement = true;
                }
            }
        }
        else
        {
            if (canSelect)
            {
                // A stick push below -0.5 moves the cursor at most once a second; a key press
                // moves it at once. With 3 options, moving down from 3 wraps to 1. The cursor
                // moves only if the target option is Accessible; otherwise it stays put.
                if ((Inputs.GetAxisVertical() < -0.5f && scrollTime + 1.0f < Time.realtimeSinceStartup) || Inputs.GetKeyDown(Inputs.keyDown))
                {
                    AudioWrapper.PostEvent("UI_DialogueSystemMove", this.gameObject);
                    scrollTime = Time.realtimeSinceStartup;
                    int nextChoice = selectedChoice + 1;
                    if (nextChoice > currentChoice.selectableChoices.Length)
                    {
                        nextChoice = 1;
                    }
                    if (currentChoice.selectableChoices[nextChoice - 1].Accessible())
                    {
                        selectedChoice = nextChoice;
                    }
                }
                // Moving up from 1 wraps to the last option, under the same accessibility rule.
                if ((Inputs.GetAxisVertical() > 0.5f && scrollTime + 1.0f < Time.realtimeSinceStartup) || Inputs.GetKeyDown(Inputs.keyUp))
                {
                    AudioWrapper.PostEvent("UI_DialogueSystemMove", this.gameObject);
                    scrollTime = Time.realtimeSinceStartup;
                    int previousChoice = selectedChoice - 1;
                    if (previousChoice == 0)
                    {
                        previousChoice = currentChoice.selectableChoices.Length;
                    }
                    if (currentChoice.selectableChoices[previousChoice - 1].Accessible())
                    {
                        selectedChoice = previousChoice;
                    }
                }
                // Returning the stick inside ±0.3 re-arms it for an immediate move.
                if (Inputs.GetAxisVertical() < 0.3f && Inputs.GetAxisVertical() > -0.3f) scrollTime = 0;
                if (Inputs.GetKeyDown(Inputs.keyActivate))
                {
                    // The 0.5 s guard stops the press that opened the list from also picking a
                    // reply.
                    if (choiceTime + 0.5f < Time.realtimeSinceStartup || InGameMenu.instance.enabled)
                    {
                        AudioWrapper.PostEvent("UI_DialogueSystemConfirm", this.gameObject);
                        PickChoice(selectedChoice - 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects currentNode to hold the node to show. A choice node starts the short-delay coroutine
    /// here, and the bottom block also starts DisplayChoiceOnDelay. Both check choice before
    /// DisplayChoice, so the one that finishes first opens the list.
    /// </summary>
    void DisplayStatement()
    {

        if (currentNode.GetType() == typeof(DialogueChoice))
        {
            StartCoroutine(DisplayChoiceOnShortDelay());
        }
        else if (currentNode.GetType() == typeof(DialogueStatement))
        {
            currentStatement = currentNode as DialogueStatement;
            // The avatar is chosen per statement from the table built in Awake.
            avatar = avatars[currentStatement.avatarNumber];
                PlayDialogueSoundFile(currentStatement.soundFile);
            // StopCoroutine by name only stops coroutines started by name, which is why Type is
            // always started with a string.
            StopCoroutine("Type");
            StartCoroutine("Type");

            // Advances currentNode to this statement's target right away, so the block below picks
            // the follow-up step while the text is still typing.
            GetCurrentNodeFromTarget();
            // Only a statement node sends its own callback here; a reply's callback is sent by
            // PickChoice.
            if (currentStatement.callBackMethod != null)
            {
                // callback is the MonoBehaviour passed to Enable, and the message names one of its
                // methods.
                callback.SendMessage(currentStatement.callBackMethod);
            }
        }
        // Decides what follows the statement just started: another statement waits in
        // QueueNextStatement, a choice waits in DisplayChoiceOnDelay, and no target leads to Exit.
        if (currentNode != null)
        {
            if (currentNode.GetType() == typeof(DialogueChoice))
            {
                StartCoroutine(DisplayChoiceOnDelay());
            }
            else if (currentNode.GetType() == typeof(DialogueStatement))
            {
                StartCoroutine(QueueNextStatement());
            }
        }
        else
        {
            StartCoroutine(Exit());
        }
    }

    void DisplayMonologueStatement()
    {
        // A string exists at index monologueStage. With 3 strings, stages 0 to 2 are shown and
        // stage 3 ends the monologue.
        if (monologueStage + 1 <= monologue.Length)
        {
            currentStatement = new DialogueStatement(monologue[monologueStage], true);
            monologueStage += 1;

                PlayDialogueSoundFile(currentStatement.soundFile);
            StopCoroutine("Type");
            StartCoroutine("Type");

            StartCoroutine(QueueNextMonologueStatement());
        }
        else
        {
            // Ends without Exit: the delegate runs first, then the text box is cleared and the
            // component disabled.
            callbackDel.Invoke();
            currentStatement = null;
            enabled = false;
        }
    }

    IEnumerator QueueNextMonologueStatement()
    {
        // Waits only for Update's skip press, with no audio or language checks, then resets the
        // flag so the next line needs a new press.
        while (!skippedStatement)
        {
            yield return null;
        }
        skippedStatement = false;
        DisplayMonologueStatement();
    }

    void DisplayChoice()
    {
        currentChoice = currentNode as DialogueChoice;
        // Rebuilds selectableChoices each time, since OnGUI, Update and PickChoice all index into
        // that array.
        currentChoice.BuildSelectableChoices();
        if (currentChoice != lastChoice)
        {
            // The cursor resets only for a different choice node, so returning to the same hub
            // keeps its place.
            selectedChoice = 1;
        }
        choiceTime = Time.realtimeSinceStartup;
        choice = true;
        lastChoice = currentChoice;
    }

    /// <summary>
    /// c is zero-based. The picked reply becomes currentStatement and is marked fired, so OnGUI
    /// greys it afterwards.
    /// </summary>
    void PickChoice(int c)
    {
        choice = false;
        currentStatement = currentChoice.selectableChoices[c];
        avatar = avatars[currentStatement.avatarNumber];
        currentStatement.hasBeenFired = true;

        // A reply with text, or any reply in computer mode, is shown and then followed. An empty
        // reply outside computer mode jumps straight to its target.
        if (currentStatement.statement != string.Empty || isComputer)
        {
            if (!isComputer)
            {
                    PlayDialogueSoundFile(currentStatement.soundFile);
                StopCoroutine("Type");
                StartCoroutine("Type");
            }
            if (currentStatement.callBackMethod != null)
            {
                callback.SendMessage(currentStatement.callBackMethod);
            }
            if (currentChoice.selectableChoices[c].target != null)
            {
                currentNode = currentChoice.selectableChoices[c].GetTarget();
                if (!isComputer)
                {
                    // Waits until the reply has been typed and voiced (or skipped) before
                    // QueueNextStatement shows currentNode.
                    StartCoroutine(QueueNextStatement());
                }
                else
                {
                    // Computer mode moves to the next node without waiting.
                    DisplayStatement();
                }
            }
            else
            {
                StartCoroutine(Exit());
            }
        }
        else
        {
            if (currentStatement.callBackMethod != null)
            {
                callback.SendMessage(currentStatement.callBackMethod);
            }

            // A null target ends the conversation after the silent reply.
            if (currentChoice.selectableChoices[c].target == null)
            {
                StartCoroutine(Exit());
                return;
            }
            currentNode = currentChoice.selectableChoices[c].GetTarget();
            DisplayStatement();
        }
    }

    IEnumerator DisplayChoiceOnDelay()
    {
        currentChoice = currentNode as DialogueChoice;
        float t = Time.realtimeSinceStartup;
        // Waits 0.05 s per character of the statement before it, or until a skip; 40 characters
        // wait 2 s. Computer mode does not wait.
        while (t + currentStatement.GetStatement().Length * 0.05f > Time.realtimeSinceStartup && !isComputer)
        {
            yield return null;
            if (skippedStatement)
            {
                break;
            }
        }
        // currentNode becomes null when ExitImmediately runs during the wait, and Exit then takes
        // over.
        if (currentNode == null)
        {
            StartCoroutine(Exit());
            yield break;
        }
        skippedStatement = false;
        // Skipped if the short-delay coroutine already opened the list.
        if (!choice)
        {
            DisplayChoice();
        }
    }

    IEnumerator DisplayChoiceOnShortDelay()
    {
        currentChoice = currentNode as DialogueChoice;
        float t = Time.realtimeSinceStartup;
        // Same as DisplayChoiceOnDelay but 0.01 s per character, so 40 characters wait 0.4 s.
        while (t + currentStatement.GetStatement().Length * 0.01f > Time.realtimeSinceStartup && !isComputer)
        {
            yield return null;
            if (skippedStatement)
            {
                break;
            }
        }
        if (currentNode == null)
        {
            StartCoroutine(Exit());
            yield break;
        }
        skippedStatement = false;
        if (!choice)
        {
            DisplayChoice();
        }
    }

    IEnumerator QueueNextStatement()
    {
        // Keeps waiting, unless skipped, while a clip plays, a pause with no clip is running, the
        // language is not English, or typing is unfinished. In English, a fully typed line with no
        // clip and no pause moves on at the next frame; in other languages only a skip moves on.
        while (
            (skippedStatement == false) &&
            (dialogueAudioSource.isPlaying ||
            (isPlayingAudio == false && elipsisSkipping == true) ||
            (Strings.currentLanguage != Strings.CurrentLanguage.English || typedString != currentStatement.statement)))
        {
            yield return null;
        }
        // ExitImmediately can clear currentNode during the wait, and Exit then runs instead of
        // showing a node.
        if (currentNode == null)
        {
            StartCoroutine(Exit());
            yield break;
        }
        skippedStatement = false;
        DisplayStatement();
    }

    IEnumerator Exit()
    {
        // Outside computer mode, waits for a skip unless the language is English, typing is done,
        // a clip was found and it has stopped. A line with no clip always needs a press. Computer
        // mode closes at once.
        while (
            (skippedStatement == false) &&
            ((dialogueAudioSource.isPlaying ||
              isPlayingAudio == false ||
              Strings.currentLanguage != Strings.CurrentLanguage.English || typedString != currentStatement.statement) &&
              isComputer == false))
              {
            yield return null;
        }
        skippedStatement = false;
        Music_Bus.instance.SetVolume(0, .2f, 1f);
        Environmental_Bus.instance.SetVolume(0, 0.2f, 1f);
        // A quick exit keeps the current line's voice playing.
        if (!quickExit) dialogueAudioSource.Stop();
        currentChoice = null;
        // Clearing both hides the text box and the reply list in OnGUI while the component is
        // still enabled.
        currentStatement = null;
        quickExit = false;
        isPlayingAudio = false;
        enabled = false;
        Samus.instance.transferToNIS = false;
        // The delegate is preferred; otherwise callback must be non-null to receive "DialogueEnd".
        if (callbackDel != null)
        {
            callbackDel.Invoke();
        }
        else
        {
            callback.SendMessage("DialogueEnd");
        }
    }

    /// <summary>
    /// Clears state, stops the typing and sets skippedStatement so any waiting coroutine leaves its
    /// loop on the next frame; with the menu up nothing waits, so Exit starts here. Callers are
    /// still notified through the normal Exit path.
    /// </summary>
    public void ExitImmediately()
    {
        bool choiceShown = choice;
        quickExit = true;
        choice = false;
        // A null node makes any waiting QueueNextStatement or DisplayChoiceOnDelay go to Exit
        // instead of showing something.
        currentNode = null;
        currentChoice = null;
        currentStatement = null;
        skippedStatement = true;
        StopCoroutine("Type");
        if (choiceShown) StartCoroutine(Exit());
    }

    public void RemoteType()
    {
    }

    /// <summary>
    /// Appends one character per wait of at least 0.01 s, refreshing finishedTypingTime each time.
    /// Computer mode sets the whole text at once.
    /// </summary>
    IEnumerator Type()
    {
        if (!isComputer)
        {
            typedString = string.Empty;
            Debug.Log("Typing: curernt statement is : " + currentStatement.GetStatement());
            string stringToType = currentStatement.GetStatement();
            for (int i = 0; i < stringToType.Length; i++)
            {
                char c = stringToType[i];
                // Once Update has filled in the full text, the strings match and the loop stops
                // early.
                if (typedString != currentStatement.GetStatement())
                {
                    typedString += c;
                    finishedTypingTime = Time.realtimeSinceStartup;
                    yield return new WaitForSeconds(.01f);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            typedString = currentStatement.GetStatement();
        }
        finishedTypingTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Must be started as a coroutine. It routes OnGUI through mat and blocks reply input, then
    /// pulses _Intensity with MoveTowards at 70 units per second: a 0 to 2 ramp takes about 0.029
    /// s, roughly two frames at 60 fps.
    /// </summary>
    public IEnumerator GlitchScreen(){
        usingRenderTex = true;
        canSelect = false;
        float intensity = 0;
        float vertIntensity = 0;
        mat.SetFloat("_Intensity",intensity);

        // The exact comparison ends because MoveTowards returns the target exactly once it is
        // within one step. With Time.deltaTime zero, the ramp does not advance.
        while(intensity != 2.0f){
            intensity = Mathf.MoveTowards(intensity, 2.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 0.5f){
            intensity = Mathf.MoveTowards(intensity, 0.5f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

		yield return new WaitForSeconds(0.1f);

        while(intensity != 2.0f){
            intensity = Mathf.MoveTowards(intensity, 2.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        while(intensity != 2.0f){
            intensity = Mathf.MoveTowards(intensity, 2.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        while(intensity != 2.0f){
            intensity = Mathf.MoveTowards(intensity, 2.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);

        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 2.0f){
            intensity = Mathf.MoveTowards(intensity, 2.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        // Jumps straight to 2 and turns on the vertical component for the second, stronger phase.
        intensity = 2.0f;
        vertIntensity = 1;

        mat.SetFloat("_Intensity",intensity);
        mat.SetFloat("_VertIntensity", vertIntensity);
		yield return new WaitForSeconds(0.3f);

        while(intensity != 0.5f){
            intensity = Mathf.MoveTowards(intensity, 0.5f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

		yield return new WaitForSeconds(0.1f);

        // The second phase pulses between 4 and 0.25.
        while(intensity != 4.0f){
            intensity = Mathf.MoveTowards(intensity, 4.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        while(intensity != 4.0f){
            intensity = Mathf.MoveTowards(intensity, 4.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        while(intensity != 4.0f){
            intensity = Mathf.MoveTowards(intensity, 4.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);

        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        while(intensity != 4.0f){
            intensity = Mathf.MoveTowards(intensity, 4.0f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }

        while(intensity != 0.25f){
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            mat.SetFloat("_Intensity",intensity);
            yield return null;
        }
        // Resetting both floats and the flags returns OnGUI to direct drawing and re-enables reply
        // input.
        intensity = 0;
        vertIntensity = 0;

        mat.SetFloat("_Intensity",intensity);
        mat.SetFloat("_VertIntensity", vertIntensity);
        canSelect = true;
        usingRenderTex = false;
    }

    protected void BeginRenderTextureGUI(RenderTexture targetTexture)
    {
        // Only Repaint events draw pixels, so only those are redirected into the texture.
        if (Event.current.type == EventType.Repaint)
        {
            // stash current active render texture
            m_PreviousActiveTexture = RenderTexture.active;

            // begin rendering to the new texture
            if (targetTexture != null)
            {
                RenderTexture.active = targetTexture;
                // Clears the colour to transparent, so the previous frame's GUI does not remain
                // under the new one.
                GL.Clear(false, true, new Color(0, 0, 0, 0));
            }
        }
    }

    protected void EndRenderTextureGUI()
    {
        // Restores the stashed target on Repaint only, matching BeginRenderTextureGUI.
        if (Event.current.type == EventType.Repaint)
            RenderTexture.active = m_PreviousActiveTexture;
    }

    void PlayDialogueSoundFile(string fileName)
    {
        // Stops the previous line before anything else, so voices never overlap.
        dialogueAudioSource.Stop();
        // "PAUSE" starts the timed pause that QueueNextStatement waits on.
        if (fileName == "PAUSE")
        {
            StartCoroutine(ElipsisPause());
        }
        // Clips are looked up under Resources/Dialogue by the statement's soundFile name.
        AudioClip a = Resources.Load("Dialogue/" + fileName) as AudioClip;
        if (a != null)
        {
            // isPlayingAudio tells QueueNextStatement and Exit whether to wait on the audio
            // source.
            isPlayingAudio = true;
            dialogueAudioSource.clip = Resources.Load("Dialogue/" + fileName) as AudioClip;
            dialogueAudioSource.Play();
        }
        else
        {
            isPlayingAudio = false;
        }
    }

    IEnumerator ElipsisPause()
    {
        float t = 0;
        elipsisSkipping = true;
        // Counts 0.75 s of scaled time at 1 unit per second, about 45 frames at 60 fps. An advance
        // press in Update clears elipsisSkipping early.
        while (t != 0.750f)
        {
            t = Mathf.MoveTowards(t, 0.750f, Time.deltaTime * 1f);
            yield return null;
        }
        elipsisSkipping = false;
    }
}
