// Stand-in for the 25PP sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class Channel25PP : MonoBehaviour {
	public static Channel25PP self;

	public Channel25PP() {
		self = this;
	}

	public void init(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void login(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}
}
