/*
 * Reads a newbie-guide binary file from a fixed absolute path, decodes it through
 * Database.NewbieGuides.readInstance and prints each decoded entry when the object starts.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class PBsSample : MonoBehaviour
{
	public UILabel label;
	public PBsSample()
	{
	}

	// Use this for initialization
	void Start ()
	{
		string url = @"/Users/devuser/KingOfClans/Assets/StreamingAssets/pbs/newbie_guide.pb";
		
		byte[] bytes = File.ReadAllBytes( url );
		print( bytes );
		Database.NewbieGuides heroGuides = Database.NewbieGuides.readInstance( new Toolkit.B2Input( bytes ) );
		System.Collections.ArrayList datas = heroGuides.datas;
		foreach( Database.NewbieGuide m in datas ) {
			print( m.ToString() );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
