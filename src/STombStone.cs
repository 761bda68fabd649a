/*
 * Adds two TweenAlpha fields and one TweenPosition field to SObstacle, with no logic of its own.
 */
using UnityEngine;

public class STombStone : SObstacle
{
    public TweenAlpha twAlpha1;

    public TweenAlpha twAlpha2;

    public TweenPosition twPosition;
}
