/*
 * Wraps the spell production queue and last-build timestamp kept on StorageStruct.my, creating an
 * empty queue on first read.
 */
using System.Collections;
using JsonFx.Serialization;
using JsonFx.Json;



public class SpellForgeFactory
{
	public ArrayList items{get{ 
			if(StorageStruct.my.spellfactorys==null) StorageStruct.my.spellfactorys=new ArrayList(); return StorageStruct.my.spellfactorys;}
	}
	public long  cooldown{get{return StorageStruct.my.lastBuildSpellDate;}
		set{StorageStruct.my.lastBuildSpellDate=value;;}}
}
