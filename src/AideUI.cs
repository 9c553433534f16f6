/*
 * Flips a stored flag on each call and applies it to the help window's active state.
 */
using UnityEngine;

public class AideUI : MonoBehaviour
{
    public GameObject fenetreAide;

    private bool aideVisible = false;

    public void ToggleAide()
    {
        aideVisible = !aideVisible;
        fenetreAide.SetActive(aideVisible);
    }
}
