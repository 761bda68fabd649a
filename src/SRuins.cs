/*
 * Lets a ruins object have its draw depth set again by passing itself to SDepthManager.
 */
using UnityEngine;

public class SRuins : MonoBehaviour
{
    public GameObject selfBody;
    
    public void setDepth()
    {
        SDepthManager.setRuinsDepth(this);
    }
}
