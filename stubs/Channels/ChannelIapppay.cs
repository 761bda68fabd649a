// Stand-in for the Iapppay sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class ChannelIapppay : MonoBehaviour {
	public static ChannelIapppay self;

	public ChannelIapppay() {
		self = this;
	}

	public void init(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}

	public void pay(string orderSerial, int costRMB, int waresId, int quantity) {
		Debug.Log("inapppay pay " + orderSerial + ": unpaid");
	}
}
