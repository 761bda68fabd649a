// Stand-in for the MI sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class ChannelMI : MonoBehaviour {
	public static ChannelMI self;

	public ChannelMI() {
		self = this;
	}

	public void init(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void login(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}

	public void pay(string orderSerial, int costRMB) {
		Debug.Log("mi pay " + orderSerial + ": unpaid");
	}
}
