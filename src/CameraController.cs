using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float panSpeed = 0.1f;       // Vitesse de déplacement (pan)
    public float zoomSpeed = 5000f;      // Vitesse du zoom

    private Vector3 lastMousePosition;

    void Update()
    {
        // --- Pan (déplacement latéral) ---
        if (Input.GetMouseButton(2)) // bouton du milieu maintenu
        {
            // Needs lastMousePosition from the previous frame, so the update at the end of Update
            // must run every frame, not only while panning.
            Vector3 mouseDelta = Input.mousePosition - lastMousePosition;

            // On déplace la caméra à l’envers du mouvement souris (effet natif)
            Vector3 move = new Vector3(-mouseDelta.x * panSpeed, -mouseDelta.y * panSpeed, 0);
            transform.Translate(move, Space.Self);
        }

        // --- Zoom (avancer/reculer sur son axe avant) ---
        float scroll = Input.GetAxis("Mouse ScrollWheel");

        // Skips tiny scroll values; the large zoomSpeed turns a 0.1 scroll step into a 500-unit
        // move along forward.
        if (Mathf.Abs(scroll) > 0.0001f)
        {
            transform.position += transform.forward * scroll * zoomSpeed;
        }

        // Recorded every frame so that pressing the middle button does not produce a jump from a
        // stale position.
        lastMousePosition = Input.mousePosition;
    }
}
