/*
 * Restores a town-hall-type building to its saved spot and toggles its smoke and glow by level and
 * cooldown. initLocalPosition() follows the same restore steps as the other buildings here but
 * leaves range panels alone. controlSmoke() reads lvl and stBuilding.cooldown to toggle
 * luminousEfficiency, and to place and toggle emitter.
 */
using UnityEngine;
using data;

public class STown_Hall : SBuilding
{
    public float now_gold_Resources;
    public int gold_resources;
    public bool is_gold_Full;
    public float now_elixir_Resources;
    public int elixir_resources;
    public bool is_elixir_Full;
    public GameObject emitter;
    public GameObject luminousEfficiency;

    public void initLocalPosition()
    {
        if (initXY == Vector3.zero)
        {
            // With no saved initXY, y is 777 - 21 × tiled._num; for 4 tiles that is 693.
            int num = 777 - 21 * tiled._num;
            this.transform.localPosition = new Vector3(0f, num, 0f);
        }
        else
        {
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
        }
        NGUITools.SetActive(this.gameObject, true);
		mapXY = Vector2.zero;
		
    }

    public void controlSmoke()
    {
        // luminousEfficiency is visible only when cooldown is zero or below.
        if (stBuilding.cooldown > 0L)
        {
            NGUITools.SetActive(luminousEfficiency, false);
        }
        else
        {
            NGUITools.SetActive(luminousEfficiency, true);
        }
        int num = lvl;
        // Level 1 or lower, or any positive cooldown, hides emitter. Example: lvl 7 with cooldown
        // 0 places it at (24, 120.11, -5) and shows it.
        if (num <= 1 || stBuilding.cooldown > 0L)
        {
            NGUITools.SetActive(emitter, false);
        }
        else
        {
            Vector3 localPosition = Vector3.zero;
            // Levels outside 2–9, such as 10, match no case, so emitter is shown at the zero local
            // position.
            switch (num)
            {
                case 2:
                case 3:
                case 4:
                case 5:
                    localPosition = new Vector3(48.22f, 128.53f, -5f);
                    break;

                case 6:
                case 7:
                case 8:
                case 9:
                    localPosition = new Vector3(24f, 120.11f, -5f);
                    break;
            }
            this.emitter.transform.localPosition = localPosition;
            NGUITools.SetActive(emitter, true);
        }
    }
}
