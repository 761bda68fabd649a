/*
 * A turf component that hands its depth ordering to SDepthManager.
 */
using UnityEngine;
using pumpkin.tmx;
using pumpkin.swf;

public class STurf:MonoBehaviour {
    public GameObject selfBody;
    public void setDepth() {
        SDepthManager.setTurfDepth (this);
    }
}
