// Stand-in for the Gfan (Android) sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class ChannelGfanAnd : MonoBehaviour {
	public static ChannelGfanAnd self;

	public ChannelGfanAnd() {
		self = this;
	}

	public void init(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void login(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}

	public void pay(string orderSerial, string goodName, int coins) {
		Debug.Log("gfanAnd pay " + orderSerial + ": unpaid");
	}
}
