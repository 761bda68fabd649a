// Stands in for Unity Standard Assets' SmoothFollow camera script: only the target the code sets.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
}
