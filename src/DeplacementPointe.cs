using UnityEngine;

[RequireComponent(typeof(Rigidbody), typeof(Collider))]
public class DeplacementPointe : MonoBehaviour
{
    public float vitesseZ = 0.5f;  // vitesse de déplacement profondeur (axe Z)
    private bool draggingXY = false;
    private bool draggingZ = false;
    private float zDistance;
    private Vector3 offset;
    public float speed = 5f;
    private Vector3 targetPosition;
    private Rigidbody rb;
    private Collider col;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        col = GetComponent<Collider>();

        rb.useGravity = false;        // pas de gravité pour simplifier
        rb.isKinematic = false;       // physique active
        rb.interpolation = RigidbodyInterpolation.Interpolate;
        rb.collisionDetectionMode = CollisionDetectionMode.Continuous;

        targetPosition = transform.position;
// Each probe ignores collisions with the other so they can sit on neighbouring screws; only these
// two exact object names are recognised.
GameObject autrePointe = GameObject.Find(name == "pointe rouge" ? "pointe noire" : "pointe rouge");

if (autrePointe != null)
{
    Collider autreCollider = autrePointe.GetComponent<Collider>();
    if (autreCollider != null)
    {
        Physics.IgnoreCollision(col, autreCollider);
    }
}
    }

    void Update()
    {
        // Déplacement horizontal/vertical (souris)
        if (Input.GetMouseButtonDown(0) && CliqueSurMoi())
        {
            draggingXY = true;
            // Keeps the probe's screen depth so dragging moves it in the plane facing the camera.
            zDistance = Camera.main.WorldToScreenPoint(transform.position).z;
            // The offset keeps the grab point under the cursor instead of snapping the centre to
            // it.
            offset = transform.position - GetMouseWorldPositionAtZ();
        }
        if (Input.GetMouseButtonUp(0))
        {
            draggingXY = false;
        }

        if (draggingXY)
        {
            targetPosition = GetMouseWorldPositionAtZ() + offset;
        }

        // Déplacement profondeur (axe Z) via clic droit maintenu
        if (Input.GetMouseButtonDown(1) && CliqueSurMoi())
        {
            draggingZ = true;
        }
        if (Input.GetMouseButtonUp(1))
        {
            draggingZ = false;
        }

        if (draggingZ)
        {
            float moveZ = Input.GetAxis("Mouse Y") * vitesseZ; // souris haut/bas pour avant/arrière
            // Depth moves along world Z, not the camera's axis, and accumulate into targetPosition
            // even while an XY drag overwrites it the same frame.
            targetPosition += new Vector3(0f, 0f, moveZ);
        }
    }
    void FixedUpdate()
    {
        Vector3 direction = targetPosition - transform.position;
        float distance = direction.magnitude;

        // Stops within 0.01 units to avoid jittering around the target.
        if (distance < 0.01f)
            return; // on est quasiment à la position cible, pas de mouvement

        direction.Normalize();

        // Moves at most speed × fixedDeltaTime per step, e.g. 5 × 0.02 = 0.1 units, and never
        // past the target.
        float pas = Mathf.Min(speed * Time.fixedDeltaTime, distance);
        Vector3 newPosition = transform.position + direction * pas;

        // On calcule les hauteurs pour capsule cast (sans gravité)
        Vector3 top = transform.position + Vector3.up * (col.bounds.extents.y * 0.9f);
        Vector3 bottom = transform.position - Vector3.up * (col.bounds.extents.y * 0.9f);
        float radius = col.bounds.extents.x * 0.9f;

        // Capsule cast dans la direction de mouvement sur la distance du mouvement
        if (!Physics.CapsuleCast(top, bottom, radius, direction, out RaycastHit hit, pas))
        {
            // Pas d'obstacle, on bouge
            rb.MovePosition(newPosition);
        }
        else
        {
            // Collision détectée, on stoppe le mouvement dans cette direction
            // Pour éviter que l'objet se bloque, on ajuste targetPosition pour arrêter sur place
            if (distance > 0.2f) // uniquement si on n'est pas déjà très proche du target
            {
                targetPosition = transform.position;
            }
        }
    }

    Vector3 GetMouseWorldPositionAtZ()
    {
        Vector3 screenPos = Input.mousePosition;
        screenPos.z = zDistance;
        return Camera.main.ScreenToWorldPoint(screenPos);
    }

    bool CliqueSurMoi()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        return Physics.Raycast(ray, out RaycastHit hit) && hit.transform == transform;
    }
}
