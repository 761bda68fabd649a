/*
 * Places a wall segment and keeps a static table of per-level wall sprite data. Wall.init() fills
 * wallResources with one WallResources entry for each level from 1 to 10, keyed by the level as an
 * int, and only when the table is empty. initLocalPosition() branches on wallScript, not initXY.
 * With a wallScript it shows the bottom corners, restores the segment to initXY and moves its
 * labels; without one it parks the segment at a fixed spot.
 */
using System.Collections;
using UnityEngine;
using data;

public class Wall : SBuilding
{
    /// <summary>
    /// Keys are boxed int levels 1–10, so a lookup needs an int key; a long with the same value is
    /// a different key. Reading before init() runs, or for level 11, returns null.
    /// </summary>
    public static Hashtable wallResources = new Hashtable();

    public void initLocalPosition()
    {
        // A wall without a wallScript is parked even when initXY is set, unlike the other
        // buildings.
        if (wallScript != null)
        {
            NGUITools.SetActive(wallScript.bottomLeft.gameObject, true);
            NGUITools.SetActive(wallScript.bottomRight.gameObject, true);
            sfWorker = null;
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, true);
            }
            if (shadowSprite != null)
            {
                NGUITools.SetActive(shadowSprite.gameObject, true);
            }
            if (slider != null)
            {
                NGUITools.SetActive(slider.gameObject, true);
            }
            Transform transform = this.transform.Find("Fence_const");
            if (transform != null)
            {
                Destroy(transform.gameObject);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, true);
            }
            if (ruinsSprite != null)
            {
                NGUITools.SetActive(ruinsSprite.gameObject, false);
            }
            this.transform.localPosition = initXY;
            isClick = true;
            isDrag = true;
            // Labels move to fixed heights, 129.5 and 103.2444, whatever the level.
            nameLabel.transform.localPosition = new Vector3(0f, 129.5f, 0f);
            lvlLabel.transform.localPosition = new Vector3(0f, 103.2444f, 0f);
        }
        else
        {
            // The parked spot is a fixed (0, 756, -10) rather than a height derived from the tile
            // count.
            this.transform.localPosition = new Vector3(0f, 756f, -10f);
        }
        NGUITools.SetActive(this.gameObject, true);
        mapXY = Vector2.zero;
    }

    public static void init()
    {
        // The guard lets init() run any number of times; a second unguarded pass would throw,
        // because Hashtable.Add rejects a key that is already present.
        if (wallResources.Count == 0)
        {
            // Level 1: corners sit at ±13.5 on both axes, and the main sprite is 14 up at z -10,
            // with main scale 17 × 41 and attach scale 21 × 30.
            WallResources item = new WallResources();
            item.mainSprite = "defense_wall_lvl1_defense_wall_lvl1";
            item.attachSprite = "defense_wall_lvl1_defense_wall_lvl1_a";
            item.mainPosition = new Vector3(0f, 14f, -10f);
            item.topLeftPosition = new Vector3(-13.5f, 13.5f, 1f);
            item.topRightPosition = new Vector3(13.5f, 13.5f, 1f);
            item.bottomLeftPosition = new Vector3(-13.5f, -13.5f, -1f);
            item.bottomRightPosition = new Vector3(13.5f, -13.5f, -1f);
            item.mainLocalScale = new Vector3(17f, 41f, 1f);
            item.attachLocalScale = new Vector3(21f, 30f, 1f);
            wallResources.Add(1, item);
            // Level 2 keeps the 13.5 half-width but flattens the corners to ±8.5 and lowers the
            // main sprite to y 9.5; its main scale widens to 38 × 47.
            WallResources resources2 = new WallResources();
            resources2.mainSprite = "defense_wall_lvl2_defense_wall_lvl2";
            resources2.attachSprite = "defense_wall_lvl2_defense_wall_lvl2_a";
            resources2.mainPosition = new Vector3(0f, 9.5f, -10f);
            resources2.topLeftPosition = new Vector3(-13.5f, 8.5f, 1f);
            resources2.topRightPosition = new Vector3(13.5f, 8.5f, 1f);
            resources2.bottomLeftPosition = new Vector3(-13.5f, -8.5f, -1f);
            resources2.bottomRightPosition = new Vector3(13.5f, -8.5f, -1f);
            resources2.mainLocalScale = new Vector3(38f, 47f, 1f);
            resources2.attachLocalScale = new Vector3(20f, 34f, 1f);
            wallResources.Add(2, resources2);
            // Level 3 widens the corners to ±15.1 with a height of ±11; the main sprite sits at y
            // 8 with scale 35 × 48.
            WallResources resources3 = new WallResources();
            resources3.mainSprite = "defense_wall_lvl3_defense_wall_lvl3";
            resources3.attachSprite = "defense_wall_lvl3_defense_wall_lvl3_a";
            resources3.mainPosition = new Vector3(0f, 8f, -10f);
            resources3.topLeftPosition = new Vector3(-15.1f, 11f, 1f);
            resources3.topRightPosition = new Vector3(15.1f, 11f, 1f);
            resources3.bottomLeftPosition = new Vector3(-15.1f, -11f, -1f);
            resources3.bottomRightPosition = new Vector3(15.1f, -11f, -1f);
            resources3.mainLocalScale = new Vector3(35f, 48f, 1f);
            resources3.attachLocalScale = new Vector3(26f, 38f, 1f);
            wallResources.Add(3, resources3);
            // Level 4: corners at ±16.1 by ±12, the same main position as level 3, and a main
            // scale of 35 × 46.
            WallResources resources4 = new WallResources();
            resources4.mainSprite = "defense_wall_lvl4_defense_wall_lvl4";
            resources4.attachSprite = "defense_wall_lvl4_defense_wall_lvl4_a";
            resources4.mainPosition = new Vector3(0f, 8f, -10f);
            resources4.topLeftPosition = new Vector3(-16.1f, 12f, 1f);
            resources4.topRightPosition = new Vector3(16.1f, 12f, 1f);
            resources4.bottomLeftPosition = new Vector3(-16.1f, -12f, -1f);
            resources4.bottomRightPosition = new Vector3(16.1f, -12f, -1f);
            resources4.mainLocalScale = new Vector3(35f, 46f, 1f);
            resources4.attachLocalScale = new Vector3(23f, 36f, 1f);
            wallResources.Add(4, resources4);
            // Level 5 narrows to ±15.28 by ±8.44, and its attach scale grows from 23 × 36 to 27 ×
            // 36.
            WallResources resources5 = new WallResources();
            resources5.mainSprite = "defense_wall_lvl5_defense_wall_lvl5";
            resources5.attachSprite = "defense_wall_lvl5_defense_wall_lvl5_a";
            resources5.mainPosition = new Vector3(0f, 8f, -10f);
            resources5.topLeftPosition = new Vector3(-15.28f, 8.44f, 1f);
            resources5.topRightPosition = new Vector3(15.28f, 8.44f, 1f);
            resources5.bottomLeftPosition = new Vector3(-15.28f, -8.44f, -1f);
            resources5.bottomRightPosition = new Vector3(15.28f, -8.44f, -1f);
            resources5.mainLocalScale = new Vector3(33f, 45f, 1f);
            resources5.attachLocalScale = new Vector3(27f, 36f, 1f);
            wallResources.Add(5, resources5);
            // Level 6 raises the main sprite to y 15 and uses the tallest corners so far, ±17.44,
            // with main scale 33 × 59.
            WallResources resources6 = new WallResources();
            resources6.mainSprite = "defense_wall_lvl6_defense_wall_lvl6";
            resources6.attachSprite = "defense_wall_lvl6_defense_wall_lvl6_a";
            resources6.mainPosition = new Vector3(0f, 15f, -10f);
            resources6.topLeftPosition = new Vector3(-16.28f, 17.44f, 1f);
            resources6.topRightPosition = new Vector3(16.28f, 17.44f, 1f);
            resources6.bottomLeftPosition = new Vector3(-16.28f, -17.44f, -1f);
            resources6.bottomRightPosition = new Vector3(16.28f, -17.44f, -1f);
            resources6.mainLocalScale = new Vector3(33f, 59f, 1f);
            resources6.attachLocalScale = new Vector3(27f, 36f, 1f);
            wallResources.Add(6, resources6);
            // Level 7 matches level 6 except for a corner half-width of 15.28 instead of 16.28.
            WallResources resources7 = new WallResources();
            resources7.mainSprite = "defense_wall_lvl7_defense_wall_lvl7";
            resources7.attachSprite = "defense_wall_lvl7_defense_wall_lvl7_a";
            resources7.mainPosition = new Vector3(0f, 15f, -10f);
            resources7.topLeftPosition = new Vector3(-15.28f, 17.44f, 1f);
            resources7.topRightPosition = new Vector3(15.28f, 17.44f, 1f);
            resources7.bottomLeftPosition = new Vector3(-15.28f, -17.44f, -1f);
            resources7.bottomRightPosition = new Vector3(15.28f, -17.44f, -1f);
            resources7.mainLocalScale = new Vector3(33f, 59f, 1f);
            resources7.attachLocalScale = new Vector3(27f, 36f, 1f);
            wallResources.Add(7, resources7);
            // Level 8 has the widest corners so far, at ±17.28 by ±13.44, with the main sprite at
            // y 10 and attach scale 29 × 45.
            WallResources resources8 = new WallResources();
            resources8.mainSprite = "defense_wall_lvl8_defense_wall_lvl8";
            resources8.attachSprite = "defense_wall_lvl8_defense_wall_lvl8_a";
            resources8.mainPosition = new Vector3(0f, 10f, -10f);
            resources8.topLeftPosition = new Vector3(-17.28f, 13.44f, 1f);
            resources8.topRightPosition = new Vector3(17.28f, 13.44f, 1f);
            resources8.bottomLeftPosition = new Vector3(-17.28f, -13.44f, -1f);
            resources8.bottomRightPosition = new Vector3(17.28f, -13.44f, -1f);
            resources8.mainLocalScale = new Vector3(26f, 46f, 1f);
            resources8.attachLocalScale = new Vector3(29f, 45f, 1f);
            wallResources.Add(8, resources8);
            // Level 9 steps back to ±16.28 by ±12.44, with the main sprite at y 14 and main scale
            // 26 × 58.
            WallResources resources9 = new WallResources();
            resources9.mainSprite = "defense_wall_lvl9_defense_wall_lvl9";
            resources9.attachSprite = "defense_wall_lvl9_defense_wall_lvl9_a";
            resources9.mainPosition = new Vector3(0f, 14f, -10f);
            resources9.topLeftPosition = new Vector3(-16.28f, 12.44f, 1f);
            resources9.topRightPosition = new Vector3(16.28f, 12.44f, 1f);
            resources9.bottomLeftPosition = new Vector3(-16.28f, -12.44f, -1f);
            resources9.bottomRightPosition = new Vector3(16.28f, -12.44f, -1f);
            resources9.mainLocalScale = new Vector3(26f, 58f, 1f);
            resources9.attachLocalScale = new Vector3(31f, 43f, 1f);
            wallResources.Add(9, resources9);
            // Level 10, the highest key: corners at ±17.28 by ±16.44, main sprite at y 10, main
            // scale 34 × 50 and attach scale 29 × 31.
            WallResources resources10 = new WallResources();
            resources10.mainSprite = "defense_wall_lvl10_defense_wall_lvl10";
            resources10.attachSprite = "defense_wall_lvl10_defense_wall_lvl10_a";
            resources10.mainPosition = new Vector3(0f, 10f, -10f);
            resources10.topLeftPosition = new Vector3(-17.28f, 16.44f, 1f);
            resources10.topRightPosition = new Vector3(17.28f, 16.44f, 1f);
            resources10.bottomLeftPosition = new Vector3(-17.28f, -16.44f, -1f);
            resources10.bottomRightPosition = new Vector3(17.28f, -16.44f, -1f);
            resources10.mainLocalScale = new Vector3(34f, 50f, 1f);
            resources10.attachLocalScale = new Vector3(29f, 31f, 1f);
            wallResources.Add(10, resources10);
        }
    }


}

/// <summary>
/// Holds one wall level's sprite names and layout: a main sprite and an attach sprite, each with
/// its own scale, plus a main position and four corner positions. In every entry in the table, the
/// attach name is the main name plus _a.
/// </summary>
public class WallResources
{
    public string mainSprite;
    public string attachSprite;
    /// <summary>
    /// In every entry in the table mainPosition has x 0 and z -10; only y changes with level.
    /// </summary>
    public Vector3 mainPosition;
    /// <summary>
    /// In every entry the four corners form a box around the origin. Left and right differ only in
    /// the sign of x, and top and bottom only in the sign of y. Top corners sit at z 1 and bottom
    /// corners at z -1.
    /// </summary>
    public Vector3 topLeftPosition;
    public Vector3 topRightPosition;
    public Vector3 bottomLeftPosition;
    public Vector3 bottomRightPosition;
    public Vector3 mainLocalScale;
    public Vector3 attachLocalScale;
}
