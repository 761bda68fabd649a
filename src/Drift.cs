/*
 * Shows a floating resource number that tweens upward and then removes itself. showDrift either
 * runs two labels at once for Diamonds_Exp or one colored label for the other types, taking colors
 * from getColor and sounds from playAudio. When the tween finishes, hideDrift sends a parent
 * obstacle home or returns a parent tombstone to its pool, then destroys this object. The parent
 * lookups climb exactly three levels, so the hierarchy must have that depth.
 */
using UnityEngine;

public class Drift : MonoBehaviour {
	public enum Type{
		Diamonds = 0,
		Gold =1,
		Elixir=2,
		Exp=3,
		Diamonds_Exp=4, 
	}
	public GameObject gem;
	public TweenPosition animation;
	public UILabel animationLabel;

	public UILabel gemLabel;
	public GameObject typeface;
	public UILabel typefaceLabel;

	public void showDrift(Type type,int num1,int num2=0){
		// Diamonds_Exp shows both values: gemLabel gets num1 in the Exp color and animationLabel
		// gets num2 in the Diamonds color, each with its own sound.
		if (type == Type.Diamonds_Exp) {
			NGUITools.SetActive(gem.gameObject, true);
			NGUITools.SetActive(typeface.gameObject, false);
			
			animation.to = new Vector3 (50 , 100, 0);
			animation.Reset();
			animation.Play (true);
			
			TweenPosition gemTween = gemLabel.GetComponent<TweenPosition>();
			if(gemTween != null){
				gemTween.to = new Vector3(-50, 100, 0);
				gemTween.Reset();
				gemTween.Play(true);
				// In this branch, only the gem label's tween triggers hideDrift.
				gemTween.onFinished = hideDrift;

			}
			gemLabel.text = num1 + "";
			gemLabel.color = getColor(Type.Exp);
			playAudio(Type.Exp);
			
			animationLabel.text = num2 + "";
			animationLabel.color = getColor(Type.Diamonds);
			playAudio(Type.Diamonds);
		}else {
			NGUITools.SetActive(typeface.gameObject, true);
			NGUITools.SetActive(gem.gameObject, false);
			typefaceLabel.color = getColor(type);
			// The sound is skipped when the great-grandparent is a tombstone.
			STombStone sTomb = transform.parent.parent.parent.GetComponent<STombStone>();
			if(sTomb == null){
				playAudio(type);
			}
			TweenPosition tween = typefaceLabel.GetComponent<TweenPosition>();
			if(tween != null){
				// Each call sets both ends again, so the label rises from y 50 to 120 after Reset.
				tween.from = new Vector3(0,50,0);
				tween.to = new Vector3(0, 120, 0);
				tween.Reset();
				tween.Play(true);
				tween.onFinished = hideDrift;
			}
			typefaceLabel.text = num1 + "";
		}
	}
	/// <summary>
	/// Runs as the tween's onFinished callback; the parent checks use the tween's transform, not
	/// this one.
	/// </summary>
	public void hideDrift(UITweener tween){
		SObstacle sOb = tween.transform.parent.parent.parent.GetComponent<SObstacle>();
		if (sOb != null) {
			sOb.goHome();
		}
		STombStone sTomb = tween.transform.parent.parent.parent.GetComponent<STombStone>();
		if(sTomb != null){
			NGUITools.SetActive(sTomb.gameObject, false);
			// The tombstone is hidden before it goes back to the pool.
			SCfg.self.tombstonePool.returnObject(sTomb);
		}
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Diamonds_Exp and any other unlisted value fall through to white.
	/// </summary>
	public Color getColor(Type type){
		switch (type) {
		case Type.Diamonds:
			return Utl.newColor(65f,228f,1f);
		case Type.Elixir:
			return Utl.newColor(42f,208f,255f);
		case Type.Exp:
			return Utl.newColor(252f,79f,252f);
		case Type.Gold:
			return Utl.newColor(255f,229f,14f);
		}
		return Color.white;
	}
	public void playAudio(Type type){
		string audioID = string.Empty;
		switch (type) {
		case Type.Diamonds:
			audioID = "Collect Diamonds";
			break;
		case Type.Elixir:
			audioID = "Collect Elixir";
			break;
		case Type.Exp:
			audioID = "Boost Start";
			break;
		case Type.Gold:
			audioID = "Collect Gold";
			break;
		}
		// Types without a case, such as Diamonds_Exp, keep the initial audioID; a sound plays only
		// when an effect with that name is found.
		Database.Effect effect = data.DEffects.getByName(audioID);
		if (effect != null) {
			FPublic.playSound2(effect.Sound);
		}
	}
}
