/*
 * Subclasses SObstacle without adding any members or behaviour.
 */
using UnityEngine;
using data;

public class STree : SObstacle
{
}
