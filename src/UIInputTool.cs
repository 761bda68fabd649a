using UnityEngine;

/// <summary>
/// Simple script showing how to send a message to a delegate when the input value gets changed.
/// </summary>

public class UIInputTool : MonoBehaviour
{
	/// <summary>
	/// Object that will be notified of the input change event.
	/// </summary>
	
	public GameObject eventReceiver;
	/// <summary>
	/// Name of the method called on the receiver; it gets the UIInput as its argument.
	/// </summary>
	public string exceEventReceiverFun = "inputContentChanged";
	
	/// <summary>
	/// Notify the specified game object of the change.
	/// </summary>
	
	void OnInputChanged (UIInput inputObject)
	{
		// DontRequireReceiver means a receiver without this method is silently skipped.
		if (inputObject != null && eventReceiver != null)
		eventReceiver.SendMessage(exceEventReceiverFun, inputObject, SendMessageOptions.DontRequireReceiver);
	}
}
