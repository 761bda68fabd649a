/*
 * Scales this object uniformly so a defaultX by defaultY design fits the screen, keeping the
 * factors in statics.
 */
using UnityEngine;
[ExecuteInEditMode]
public class NSetZoom : MonoBehaviour{
    public float defaultX=960f;
    public float defaultY=640f;
    
    public static float zoomValue=1;
    public static float zoomValueX=1;
    public static float zoomValueY=1;

    public static NSetZoom self;
    public NSetZoom()
    {
        self=this;
    }

    void Start(){

        zoomValueX=(float)Screen.width/defaultX;
        zoomValueY=(float)Screen.height/defaultY;

        // Takes the smaller ratio so both axes fit: at 1920x1080, 2 and 1.6875 give 1.6875.
        zoomValue=zoomValueX>zoomValueY?zoomValueY:zoomValueX;

        transform.localScale=new Vector3(zoomValue,zoomValue,zoomValue);
    }
}
