/*
 * Tints four corner sprites with one color and scales the panel to a range.
 */
using UnityEngine;

public class RangePanel : MonoBehaviour
{
    public UISprite TopLeftSprite;
    public UISprite TopRightSprite;
    public UISprite BottomLeftSprite;
    public UISprite BottomRightSprite;

    public void init(float range, Color color)
    {
        this.TopLeftSprite.color = color;
        this.TopRightSprite.color = color;
        this.BottomLeftSprite.color = color;
        this.BottomRightSprite.color = color;
        // The scale is uniform: a range of 2 doubles the panel on all three axes.
        this.gameObject.transform.localScale = Vector3.one * range;
    }
}
