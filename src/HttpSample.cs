using UnityEngine;

public class HttpSample : MonoBehaviour
{
	public UILabel label;
	public HttpSample()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	/// <summary>
	/// NGUI sends OnClick when this object's collider is clicked; each click sends one login.
	/// </summary>
	void OnClick(){
		Debug.Log("http sample");
		
		Net.Client().login("a","a","p","p",1,"xx","v1");
		
		
	}
}
