/*
 * Applies a skin by loading its sprite from the Skin folder and its animator controller from
 * Controller/Brid<n>. It then copies the skin's trail colour from ConfigManager onto the parent's
 * Actor. InitSkin uses the saved skin name and acts only when passed true, while InitHong and
 * InitLan hard-code the two names.
 */
using UnityEngine;


public class UseSkin : MonoBehaviour {

	/// <summary>
	/// Inits the skin.
	/// </summary>
	public void InitSkin(bool tr)
	{
		if (tr) {
			// GetSkinName reads PlayerPrefs on each of its three calls and seeds "鸟1" if nothing
			// is saved.
			GetComponent<SpriteRenderer> ().sprite = ResourceController.ResourcesSprite (GameConst.PathSkin, GameDate.Instance.GetSkinName ());
			GetComponent<Animator> ().runtimeAnimatorController = ResourceController.ResourcesAniController (GameConst.PathAniCtr, GameDate.Instance.GetSkinName ());
			SetGosColor(GameDate.Instance.GetSkinName());
		}
	}

	public void InitHong()
	{
		transform.GetComponent<SpriteRenderer> ().sprite = ResourceController.ResourcesSprite (GameConst.PathSkin, "鸟1");
		transform.GetComponent<Animator> ().runtimeAnimatorController = ResourceController.ResourcesAniController (GameConst.PathAniCtr, "鸟1");
        
		SetGosColor("鸟1");
	}

	public void InitLan()
	{
		transform.GetComponent<SpriteRenderer> ().sprite = ResourceController.ResourcesSprite (GameConst.PathSkin, "鸟2");
		transform.GetComponent<Animator> ().runtimeAnimatorController = ResourceController.ResourcesAniController (GameConst.PathAniCtr, "鸟2");

		SetGosColor("鸟2");
	}

	void SetGosColor(string name)
	{
		Color c = Sington<ConfigManager> .Instance.GetOneSkinGosColor(name);
		// Needs an Actor on the parent. Puffs spawned after this use the new colour; existing
		// puffs keep theirs.
		transform.parent.GetComponent<Actor>().gosColor = c;
	}
}
