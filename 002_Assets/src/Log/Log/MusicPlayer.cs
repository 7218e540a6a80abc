/*
 * Lists the audio loop choices: none, main UI, main game, and two main-UI variants.
 */
using UnityEngine;

internal enum EAudioLoopBackType
{
	None,
	MainUI,
	MainGame,
	MainUI_Girl,
	MainUI_Unit
}
