/*
 * Lets a shadow object have its draw depth set again by passing itself to SDepthManager.
 */
using UnityEngine;

public class SShadow : MonoBehaviour
{
    public GameObject selfBody;
    
    public void setDepth()
    {
        SDepthManager.setShadeDepth(this);
    }
}
