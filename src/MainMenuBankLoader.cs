/*
 * Requests the UI and MainMenu banks on Awake; existing AudioSources are left in place.
 */
using UnityEngine;

public class MainMenuBankLoader : MonoBehaviour {

void Awake()
{
uint bankId;
AudioWrapper.LoadBank("UI.bnk", out bankId);
AudioWrapper.LoadBank("MainMenu.bnk", out bankId);
}   
}
