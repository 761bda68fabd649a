/*
 * Spawns the characters of a list of army entries one at a time, every 0.2 s, at random points
 * around its own position. clanList is walked by index i. currCharacter holds the entry being
 * spent, and its num drops by one per spawn. Each spawned character is added to the offense's
 * running characters, and the loop stops once the list is exhausted. clean cancels any pending
 * spawn.
 */
using UnityEngine;
using System.Collections;
using System;

using Toolkit;

public class SFUnion : MonoBehaviour
{
    public UISprite sprite_icon;
    public SShadow sprite_shade;

    private ArrayList clanList;

    private int i = 0;
    private StAttackArmy currCharacter = null;
    

	public void init(Vector3 pos, int icon, ArrayList chList)
    {
        // Resetting i and currCharacter lets a pooled instance start a fresh list.
        i = 0;
        currCharacter = null;

        clanList = chList;

        // The icon argument indexes UIOwnerAC.icons, whose entry must be a sprite name string.
        string spr = (string)UIOwnerAC.icons[icon];
        Utl.setSpriteFit(sprite_icon, spr);

        transform.parent = STown.self.transform;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
        transform.position = pos;
        SDepthManager.setDepth(this.gameObject);
        SDepthManager.setShadeDepth(sprite_shade);

        deployCharacter();
    }

    public void deployCharacter()
    {
        // Moves to the next entry only when the current one is missing or spent; an empty or
        // zero-count entry costs one 0.2 s wait before the next is tried.
        if ((currCharacter == null) || (currCharacter.num <= 0))
        {
            if (clanList.Count <= i)
            {
                return;
            }
            currCharacter = (StAttackArmy)clanList[i];
            i++;
            if ((currCharacter == null) || (currCharacter.num <= 0))
            {
                Invoke("deployCharacter", 0.2f);
                return;
            }
        }
        currCharacter.num--;

        SFCharacter sc;
        // Random offset of NextInt(-100, 100) / 50 on x and z, so a roll of 75 puts the character
        // 1.5 units away on that axis.
        float x = NumEx.NextInt(-100, 100) / 50f;
        float y = NumEx.NextInt(-100, 100) / 50f;
        Vector3 vct = transform.position + new Vector3(x, 0, y);

        sc = FPublic.deployCharacter(currCharacter.dc.Name, currCharacter.lvl, vct, SCfg.self.battle.offense);
        // Seeded with lazyTimeMs plus the remaining count, so each character spawned from one
        // entry gets a different value.
        sc.setRandom(currCharacter.lazyTimeMs + currCharacter.num);
        SCfg.self.battle.offense.runCharacters.Add(sc);
        FPublic.playSound(sc.mAttr.data.DeployEffect);
        FPublic.someOneJoin(sc);

        Invoke("deployCharacter", 0.2f);
    }

    public void clean()
    {
        CancelInvoke("deployCharacter");
    }
}
