using UnityEngine;

public class PitchToZoom : MonoBehaviour
{
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    [SerializeField] private Camera _cam;

    private void Update()
    {
        // Zooming stops once the shape is finished.
        if (Shape.Instance && Shape.Instance.Done) return;

        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            var touchZero = Input.GetTouch(0);
            var touchOne = Input.GetTouch(1);

            // Previous positions come from subtracting this frame's movement, so the pinch is
            // measured per frame.
            var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            var prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            var touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move together, which enlarges the size or view angle and
            // zooms out; e.g. 100 px apart dropping to 80 px gives 20, times 0.5 adds 10 degrees.
            var deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            if (_cam.orthographic)
            {
                _cam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;

                // Orthographic size cannot go to zero or below.
                _cam.orthographicSize = Mathf.Max(_cam.orthographicSize, 0.1f);
            }
            else
            {
                _cam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

                // Field of view is kept between 30 and 110 degrees.
                _cam.fieldOfView = Mathf.Clamp(_cam.fieldOfView, 30f, 110f);
            }
        }
    }
}
