/*
 * Places an elixir storage building on the map. With a zero initXY it sets the building at x 0 and
 * y = 777 - tiled._num * 21. Otherwise it reactivates the panels, shadow, slider and obstacle,
 * destroys the Fence_const child, hides the ruins and returns the building to initXY with click
 * and drag enabled. Both paths activate the object and zero mapXY.
 */
using System;

public class SElixir_Storage : SBuilding
{
    public int resources;

    public float nowResources;

    public int maxResources;

    public bool isFull;

    public void initLocalPosition()
    {
        if (initXY == UnityEngine.Vector3.zero)
        {
            int num = 777 - tiled._num * 21;
            base.transform.localPosition = new UnityEngine.Vector3(0f, (float)num, 0f);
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
            UnityEngine.Transform transform = base.transform.Find("Fence_const");
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, true);
            }
            if (ruinsSprite != null)
            {
                NGUITools.SetActive(ruinsSprite.gameObject, false);
            }
            base.transform.localPosition = initXY;
            isClick = true;
            isDrag = true;
            // Every stored amount is zeroed, including maxResources, so the capacity reads 0 until
            // it is set again.
            resources = 0;
            nowResources = 0f;
            maxResources = 0;
            isFull = false;
        }
        NGUITools.SetActive(base.gameObject, true);
        mapXY = UnityEngine.Vector2.zero;
    }
}
