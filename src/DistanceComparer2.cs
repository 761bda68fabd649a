/*
 * Orders SFUnit objects by flat distance from a reference GameObject, nearest first, using only
 * the x and y of local positions.
 */
using System.Collections;
using UnityEngine;

public class DistanceComparer2 : IComparer
{
    // Fields
    private GameObject go;

    // Methods
    public DistanceComparer2(GameObject go)
    {
        this.go = go;
    }

    public int Compare(object o1, object o2)
    {
        // If either argument is not an SFUnit, the pair compares as equal.
        if (!(o1 is SFUnit) || !(o2 is SFUnit))
        {
            return 0;
        }
        GameObject gameObject = ((SFUnit) o1).gameObject;
        GameObject otherObject = ((SFUnit) o2).gameObject;
        float dist = Vector2.Distance(new Vector2(this.go.transform.localPosition.x, this.go.transform.localPosition.y), new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y));
        float otherDist = Vector2.Distance(new Vector2(this.go.transform.localPosition.x, this.go.transform.localPosition.y), new Vector2(otherObject.transform.localPosition.x, otherObject.transform.localPosition.y));
        // Example: dist 2 and otherDist 5 give 3 > 0, so -1 places o1 first; z is ignored.
        return ((((otherDist - dist) == 0f) ? 0 : ((otherDist - dist) > 0f) ? -1 : 1));
    }
}
