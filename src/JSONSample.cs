using UnityEngine;

using JsonFx.Json;

public class JSONSample : MonoBehaviour
{
	public TextAsset tex;
	public JSONSample()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// ReadAllBytes throws if the file is missing, so Start stops before any entry is logged.
		Debug.Log( tex.bytes.Length );
		Database.Faqs f = Database.Faqs.readInstance( new Toolkit.B2Input( tex.bytes ) );
		Debug.Log(f.datas.Count);
		// datas[1] is the second entry; a table with fewer than two entries throws here.
		Debug.Log( ( ( Database.Faq )f.datas[1] ).ToString() );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
