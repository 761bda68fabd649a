// Stand-in for the 91 (iOS) sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class Channel91Ios : MonoBehaviour {
	public static Channel91Ios self;

	public Channel91Ios() {
		self = this;
	}

	public void init(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void login(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}

	public void payForCoin(string orderSerial, int coins, string productId) {
		Debug.Log("91ios pay " + orderSerial + ": unpaid");
	}

	public void enter91() {
	}

	public void enter18183() {
	}

	public void pause() {
	}
}
