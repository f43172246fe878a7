/*
 * Deletes a drawn line on a double tap. Input is ignored once the shape is done. A capsule cast of
 * radius 0.05, reaching 100 units on the Lines layer, picks the line. A second press on the same
 * object within 0.4 seconds removes it from the shape through Game.Remove and destroys it, and a
 * press that hits nothing clears the first tap.
 */
using UnityEngine;

/// <summary>
/// delete line by double tap
/// </summary>
public class LineRemove : MonoBehaviour 
{
    private GameObject _clicked;
    private float _lastClick;
    public LayerMask Lines;
    public Game Game;

    [SerializeField] private Camera _cam;

    private void Update () 
    {
	    if (Shape.Instance != null && Shape.Instance.Done)
        {
            return;
        }
	    if (Input.GetMouseButtonDown(0))
	    {
	        var ray = _cam.ScreenPointToRay(Input.mousePosition);
	        RaycastHit hit;
            if (Physics.CapsuleCast(ray.origin, ray.origin + ray.direction, 0.05f, ray.direction, out hit, 100f, Lines))
	        {
	            // The first tap only records the object and time; Mathf.Abs keeps the gap
	            // positive.
	            if (_clicked == hit.collider.gameObject && Mathf.Abs(_lastClick - Time.time) < 0.4f)
	            {
	                var line = _clicked.GetComponent<ShapeLine>();
	                if (line != null)
	                {
                        SoundManager.Play(SoundManager.Sounds.LineDelete);
                        // Game.Remove updates only the shape data, so the Destroy below removes
                        // the visible object, and an object without a ShapeLine is still
                        // destroyed.
                        Game.Remove(line.Line);
	                }
	                Destroy(_clicked);
	            } // double tap
	            else
	            {
	                _clicked = hit.collider.gameObject;
	                _lastClick = Time.time;
	            }// not double tap
	        } // hit some line
            else 
            {
                _clicked = null;
            }
	    }// ray cast
	}//Update
}
