/*
 * Each frame, shows a 230V display only when both probes' bounds overlap their screw colliders,
 * the lever is up and the knob sits at one set rotation. Left clicks, routed by raycast, flip the
 * lever between two angles with a sound, turn the knob by 15 degrees, or toggle a request to show
 * the 0_00 object. A click on the group while 230V shows instead forces it hidden until the next
 * group click. The 0_00 object shows only on request, and it is turned off whenever the 230V
 * display is active.
 */
using UnityEngine;

public class GestionAffichageComplet : MonoBehaviour
{
    [Header("Objets à détecter")]
    public Collider visAvalN;
    public Collider visAvalPh;
    public Collider pointeNoire;
    public Collider pointeRouge;

    [Header("Objets interactifs")]
    public Transform manette;
    public Transform molette;
    public GameObject groupe41;

    [Header("Affichage")]
    public GameObject texte230V;
    public GameObject objet0_00;

    [Header("Audio")]
    public AudioSource sonManette;

    private bool enPositionHaute = false;
    private float yInitial;
    private float zInitial;
        private bool demandeAffichage_0_00 = false;
    private bool forcerMasquage230V = false;

    void Start()
    {
        if (texte230V != null) texte230V.SetActive(false);
        if (objet0_00 != null) objet0_00.SetActive(false);

        Vector3 angles = manette.localEulerAngles;
        yInitial = angles.y;
        zInitial = angles.z;
        // Starts the lever low at 190 degrees on X, keeping the Y and Z angles found in the scene.
        manette.localEulerAngles = new Vector3(190f, yInitial, zInitial); // position initiale = basse
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit hit))
            {
                Transform cliquez = hit.transform;

                if (cliquez == manette)
                {
                    enPositionHaute = !enPositionHaute;

                    float angleX = enPositionHaute ? -30f : -170f;
                    // Adding 360 stores up as 330 and down as 190, both inside the 0 to 360 range.
                    manette.localEulerAngles = new Vector3(angleX + 360f, yInitial, zInitial);

                    if (sonManette != null && sonManette.clip != null)
                        sonManette.Play();
                }
                else if (cliquez == molette)
                {
                    molette.Rotate(0f, 15f, 0f, Space.Self);
                }
                else if (groupe41 != null && cliquez.IsChildOf(groupe41.transform))
{
    if (texte230V != null && texte230V.activeSelf)
    {
        // Texte affiché, on le masque et on ignore la demande de 0_00
        forcerMasquage230V = true;
        demandeAffichage_0_00 = false;
    }
    else
    {
        forcerMasquage230V = false;
        demandeAffichage_0_00 = !demandeAffichage_0_00;
    }
}

            }
        }

        bool collisionN = pointeNoire.bounds.Intersects(visAvalN.bounds);
        bool collisionR = pointeRouge.bounds.Intersects(visAvalPh.bounds);

        // Lever counts as up when its X angle, mapped into -180 to 180, is within 1 degree of -30;
        // for example, 330 maps to -30.
        bool manetteHaute = Mathf.Abs(NormalizeAngle(manette.localEulerAngles.x) - (-30f)) < 1f;

        Vector3 angles = molette.localEulerAngles;
        bool moletteCorrecte =
            RotationProche(angles.x, 23.065f) &&
            RotationProche(angles.y, 119.492f) &&
            RotationProche(angles.z, 328.05f);

        bool conditionsRemplies = collisionN && collisionR && manetteHaute && moletteCorrecte;

        // The forced hide keeps the text off even while all conditions still hold.
        if (texte230V != null) texte230V.SetActive(conditionsRemplies && !forcerMasquage230V);

if (objet0_00 != null)
{
    if (texte230V != null && texte230V.activeSelf)
    {
        objet0_00.SetActive(false);
    }
    else
    {
        objet0_00.SetActive(demandeAffichage_0_00);
    }
}
    }

    float NormalizeAngle(float angle)
    {
        return angle > 180f ? angle - 360f : angle;
    }
/// <summary>
/// DeltaAngle handles wraparound, so 359.9 and 0.05 are 0.15 degrees apart and pass the 0.2 default
/// tolerance.
/// </summary>
bool RotationProche(float valeur, float cible, float tolerance = 0.2f)
{
 return Mathf.Abs(Mathf.DeltaAngle(valeur, cible)) < tolerance;
}

}
