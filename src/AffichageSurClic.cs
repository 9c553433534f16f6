/*
 * Hides the target at start, then flips its active state on each click on this object; a null
 * target is ignored.
 */
using UnityEngine;

public class AffichageSurClic : MonoBehaviour
{
    public GameObject cibleAAfficher;

    void Start()
    {
        if (cibleAAfficher != null)
        {
            cibleAAfficher.SetActive(false);
        }
    }

    void OnMouseDown()
    {
        if (cibleAAfficher != null)
        {
            cibleAAfficher.SetActive(!cibleAAfficher.activeSelf);
        }
    }
}
