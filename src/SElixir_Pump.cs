/*
 * Places an elixir pump building and toggles its speed-up effect. initLocalPosition puts a
 * building with no initXY at a y taken from tiled._num. A building that has an initXY goes back
 * there with its panels, obstacle and charge state reset and its resource counters cleared.
 * isAccelerationEffects compares the stored speed-up end time of this building's resource factory
 * with the current time. While time remains it shows the effect and schedules
 * endAccelerationEffects. Both methods call resourcesTask when the boost starts or stops.
 */
using System;

public class SElixir_Pump : SBuilding
{
    public int resources;

    public float nowResources;

    public int maxResources;

    public bool isFull;

    public void initLocalPosition()
    {
        // Case with no initXY: e.g. a tiled._num of 2 gives y = 777 - 42 = 735.
        if (initXY == UnityEngine.Vector3.zero)
        {
            int num = 777 - tiled._num * 21;
            base.transform.localPosition = new UnityEngine.Vector3(0f, (float)num, 0f);
        }
        else
        {
            sfWorker = null;
            if (panelCharge != null)
            {
                // The charge panel's state is set back to Idle as well as being hidden.
                panelCharge.stateType = Panel_Charge.Type.Idle;
                NGUITools.SetActive(panelCharge.gameObject, false);
            }
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, true);
            }
            if (accelerationEffects != null)
            {
                NGUITools.SetActive(accelerationEffects.gameObject, false);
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
            // The resource counters are cleared here, but maxResources keeps its value.
            resources = 0;
            nowResources = 0f;
            isFull = false;
        }
        NGUITools.SetActive(base.gameObject, true);
        mapXY = UnityEngine.Vector2.zero;
    }

    public void isAccelerationEffects()
    {
        if (accelerationEffects != null && stBuilding != null)
        {
            StResourceFactory resourceFactorys = STown.stUser.getresourceFactorys(stBuilding.id);
            if (resourceFactorys != null)
            {
                // The remaining time is speedEnd minus now, divided by 1000 for Invoke's seconds.
                // For example, 2,500 left schedules the end after 2 seconds, because integer
                // division drops the fraction.
                long num = Toolkit.DateEx.newDateLong(false);
                long speedEnd = resourceFactorys.speedEnd;
                long num2 = speedEnd - num;
                if (num2 > 0)
                {
                    NGUITools.SetActive(accelerationEffects.gameObject, true);
                    Invoke("endAccelerationEffects", (float)(num2 / 1000));
                }
                // resourcesTask runs whether or not a boost is still active, as long as the
                // factory record exists.
                resourcesTask();
            }
        }
    }

    public void endAccelerationEffects()
    {
        if (accelerationEffects != null)
        {
            NGUITools.SetActive(accelerationEffects.gameObject, false);
            // resourcesTask runs here only when the effect object exists.
            resourcesTask();
        }
    }
}
