using UnityEngine;

public class TestSampe : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 a = new Vector2( 0f, 0f );
		Vector2 b = new Vector2( 1f, 1f );
		// This runs every frame, so the same angle is logged once per frame.
		float c = Vector2.Angle( a, b );
		print( c );
	}
}
