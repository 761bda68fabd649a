/*
 * Tracks a charge indicator's state and tints its background per state: white for Charge, red for
 * ChargeFill and grey for StorageFill.
 */
using UnityEngine;

public class Panel_Charge : MonoBehaviour {
	public enum Type{
		Idle,
		Charge,
		ChargeFill,
		StorageFill,
		/// <summary>
		/// Null is an alias of Idle, so the two compare equal.
		/// </summary>
		Null = Idle
	}

	public UISprite icon;
	public UISprite background;
	public Type stateType = Type.Idle;
	public void showCharge(){
		stateType = Type.Charge;
		background.color = Utl.newColor (255, 255, 255);
		NGUITools.SetActive (this.gameObject, true);
	}
	public void showChargeFill(){
		stateType = Type.ChargeFill;
		background.color = Utl.newColor (242, 81, 81);
		NGUITools.SetActive (this.gameObject, true);
	}
	public void showStorageFill(){
		stateType = Type.StorageFill;
		background.color = Utl.newColor (133, 131, 131);
		NGUITools.SetActive (this.gameObject, true);
	}
	/// <summary>
	/// The background keeps whatever color the last show call set.
	/// </summary>
	public void hideCharge(){
		stateType = Type.Idle;
		NGUITools.SetActive (this.gameObject, false);
	}
}
