using UnityEngine;

public class FermerAide : MonoBehaviour
{
    private GameObject panneau;

    void Start()
    {
        // The panel hides itself, so this script stops updating once the panel closes.
        panneau = gameObject; // le panneau porte ce script
    }

    void Update()
    {
        // Fermer lorsque l’utilisateur clique quelque part
        if (Input.GetMouseButtonDown(0))
        {
            panneau.SetActive(false);
        }
    }
}
