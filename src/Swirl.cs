using UnityEngine;

/// <summary>
/// Holds the shape in play and turns it by a swipe
/// </summary>
public class Swirl : MonoBehaviour
{
    /// <summary>
    /// Degrees a unit of pointer movement turns the shape
    /// </summary>
    public float Speed = 3f;

    public static Swirl Instance { get; private set; }

    private Shape _shape;

    // Unity base functions --------------------------------------------------------

    private void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Replace the shape held with a new instance of the level's prefab
    /// </summary>
    /// <param name="level">level to play</param>
    /// <returns>the new shape</returns>
    public Shape InstallShape(LevelsManager.LevelUnit level)
    {
        if (_shape)
            Destroy(_shape.gameObject);
        var go = Instantiate((GameObject) level);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        _shape = go.GetComponent<Shape>();
        return _shape;
    }

    /// <summary>
    /// Turn by the pointer's movement since the last frame: sideways about the vertical axis,
    /// upwards about the horizontal one
    /// </summary>
    public void Rotate()
    {
        transform.Rotate(Vector3.up, -Input.GetAxis("Mouse X") * Speed, Space.World);
        transform.Rotate(Vector3.right, Input.GetAxis("Mouse Y") * Speed, Space.World);
    }
}
