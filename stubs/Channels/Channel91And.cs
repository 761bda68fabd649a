// Stand-in for the 91 (Android) sign-in and billing SDK bridge (the SDK is not part of this build).
// Sign-in answers at once with a fresh device uid; billing answers unpaid and credits nothing.
using UnityEngine;

public class Channel91And : MonoBehaviour {
	public static Channel91And self;

	public Channel91And() {
		self = this;
	}

	public void login(CallbackNoneParam callback) {
		GLVar.uid = Utl.uuid();
		if (callback != null) callback();
	}

	public void checkUpgrade(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void pay(string orderSerial, int coins) {
		Debug.Log("91and pay " + orderSerial + ": unpaid");
	}

	public void enterCenter() {
	}

	public void enterBBS() {
	}

	public void pause(CallbackNoneParam callback) {
	}

	public void exit(CallbackNoneParam callback) {
		if (callback != null) callback();
	}

	public void feedback() {
	}
}
