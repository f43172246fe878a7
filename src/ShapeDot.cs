using UnityEngine;

/// <summary>
/// Shape dot class
/// </summary>
public class ShapeDot : MonoBehaviour
{
    /// <summary>
    /// A sphere collider to collide user touch
    /// </summary>
    public SphereCollider Collider;

    /// <summary>
    /// What position the dot has?
    /// </summary>
    public Vector3 Position
    {
        get
        {
            // Read live from the transform, so it follows any rotation of the shape.
            return transform.position;
        }
    }

    // Unity base functions --------------------------------------------------------

    void Start()
    {

    }

    void Update()
    {

    }
}
