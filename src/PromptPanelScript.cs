/*
 * Holds a label and a background sprite for a prompt panel, with no behavior.
 */
using UnityEngine;

public class PromptPanelScript : MonoBehaviour {
	public UILabel label;
	public UISprite background;
}
