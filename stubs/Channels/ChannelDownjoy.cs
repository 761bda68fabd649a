// Stand-in for the Downjoy sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class ChannelDownjoy : MonoBehaviour {
	public static ChannelDownjoy self;

	public ChannelDownjoy() {
		self = this;
	}

	public void init(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void login(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}

	public void pay(string orderSerial, string money, string desc) {
		Debug.Log("downjoy pay " + orderSerial + ": unpaid");
	}

	public void enterCenter() {
	}
}
