// The start: does the engine's part, builds the scene in code and plays mouse commands read on
// standard input, one frame a command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Simulation
{
    /// <summary>
    /// Returned in place of the state line for every line that is not understood, and then no frame
    /// is run.
    /// </summary>
    public const string Commandes = "commandes : souris X Y, appui B, relache B, roulette R, aide, attendre N";

    public Transform camera, pointeNoire, pointeRouge, manette, molette;
    public AudioSource sonManette;
    public GameObject texte230V, objet0_00, fenetreAide, cible;
    public AideUI aide;

    public Simulation()
    {
        // This must come first. The scene and the mouse state are static and shared, and every
        // GameObject below adds itself to that scene. Without the reset, a second Simulation, as
        // each test builds, would also drive the objects of the one before.
        Engine.Clear();
        camera = new GameObject("Main Camera").AddComponent<Camera>().transform;
        camera.gameObject.AddComponent<CameraController>();
        // With no rotation the camera looks along +z, so a mouse at (2, 2) casts a ray from (2, 2,
        // -1000) straight into the scene. Mouse coordinates are world x and y until the camera
        // moves.
        camera.position = new Vector3(0f, 0f, -1000f);

        GestionAffichageComplet gestion = new GameObject("gestion affichage").AddComponent<GestionAffichageComplet>();
        gestion.manette = manette = Objet("manette", -2f, 0f).transform;
        gestion.sonManette = sonManette = manette.gameObject.AddComponent<AudioSource>();
        sonManette.clip = new AudioClip();
        gestion.molette = molette = Objet("molette", -2f, -2f).transform;
        // Deux crans avant la position de mesure.
        molette.localEulerAngles = new Vector3(23.065f, 89.492f, 328.05f);
        gestion.groupe41 = new GameObject("groupe41");
        // groupe41 has no collider of its own, so a click at (2, -2) hits this box; the parent
        // link is the only tie between the two.
        Objet("bouton", 2f, -2f).transform.parent = gestion.groupe41.transform;
        gestion.visAvalN = Objet("vis aval N", 0f, 0f);
        gestion.visAvalPh = Objet("vis aval Ph", 1f, 0f);
        pointeNoire = (gestion.pointeNoire = Pointe("pointe noire", 0f)).transform;
        pointeRouge = (gestion.pointeRouge = Pointe("pointe rouge", 1f)).transform;
        gestion.texte230V = texte230V = new GameObject("texte230V");
        gestion.objet0_00 = objet0_00 = new GameObject("objet0_00");

        fenetreAide = new GameObject("fenetre aide");
        fenetreAide.AddComponent<FermerAide>();
        fenetreAide.SetActive(false);
        aide = new GameObject("bouton aide").AddComponent<AideUI>();
        aide.fenetreAide = fenetreAide;

        cible = new GameObject("cible");
        Objet("objet cliquable", 2f, 2f).gameObject.AddComponent<AffichageSurClic>().cibleAAfficher = cible;
    }

    /// <summary>
    /// Every box is 0.4 wide and high, so a click within 0.2 of (x, y) hits it; only the depth
    /// along z varies with longueur.
    /// </summary>
    static BoxCollider Objet(string nom, float x, float y, float z = 0f, float longueur = 0.4f)
    {
        BoxCollider collider = new GameObject(nom).AddComponent<BoxCollider>();
        collider.transform.position = new Vector3(x, y, z);
        collider.size = new Vector3(0.4f, 0.4f, longueur);
        return collider;
    }

    // Longue vers le tableau : en avant des vis, son bout les touche.
    static BoxCollider Pointe(string nom, float x)
    {
        // At y 2 this box spans z from -2.1 to -0.1; brought down to y 0, it reaches into a screw
        // box, which spans z from -0.2 to 0.2.
        BoxCollider collider = Objet(nom, x, 2f, -1.1f, 2f);
        collider.gameObject.AddComponent<Rigidbody>();
        collider.gameObject.AddComponent<DeplacementPointe>();
        return collider;
    }

    public string Jouer(string ligne)
    {
        // An empty line leaves no words, so mots[0] throws and the catch answers with the command
        // list.
        string[] mots = ligne.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int images = 1;
        try
        {
            // Every word after the first must be a number written with a dot, whatever the
            // machine's culture; any other word throws and is caught below.
            float[] n = mots.Skip(1).Select(m => float.Parse(m, CultureInfo.InvariantCulture)).ToArray();
            // The key is the command plus its argument count: "souris 10 20" gives souris2, while
            // "souris 10" gives souris1 and falls to default.
            switch (mots[0] + n.Length)
            {
                case "souris2":
                    Input.mousePosition = new Vector3(n[0], n[1], 0f);
                    break;
                case "appui1":
                case "relache1":
                    // The index is truncated, so "appui 1.7" presses button 1, and "appui 3"
                    // throws outside the array and is caught before any frame runs. The new state
                    // is only seen when the next frame reads the input.
                    Input.buttons[(int)n[0]] = mots[0] == "appui";
                    break;
                case "roulette1":
                    // The next frame's input read takes this value and sets it back to zero, so a
                    // wheel step lasts one frame.
                    Input.scroll = n[0];
                    break;
                case "aide0":
                    aide.ToggleAide();
                    break;
                case "attendre1":
                    // A count of 0 or below runs no frame but still reports the state.
                    images = (int)n[0];
                    break;
                default:
                    return Commandes;
            }
        }
        catch (Exception)
        {
            return Commandes;
        }
        // Every other command runs exactly one frame, so a press and its release given as two
        // lines fall in two different frames.
        for (int i = 0; i < images; i++)
            Engine.Frame();
        // The lever is reported by its x angle alone, with at most two decimals.
        return string.Format(CultureInfo.InvariantCulture,
            "camera {0} | noire {1} | rouge {2} | manette {3:0.##} | molette {4} | son {5} | 230V {6} | 0.00 {7} | aide {8} | cible {9}",
            Texte(camera.position), Texte(pointeNoire.position), Texte(pointeRouge.position), manette.localEulerAngles.x,
            Texte(molette.localEulerAngles), Oui(sonManette.isPlaying), Oui(texte230V.activeSelf), Oui(objet0_00.activeSelf),
            Oui(fenetreAide.activeSelf), Oui(cible.activeSelf));
    }

    static string Texte(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.###} {1:0.###} {2:0.###})", v.x, v.y, v.z);

    static string Oui(bool valeur) => valeur ? "oui" : "non";

    static void Main()
    {
        Simulation simulation = new Simulation();
        string ligne;
        // Reads until standard input ends, answering each line with one state line or the command
        // list.
        while ((ligne = Console.ReadLine()) != null)
            Console.WriteLine(simulation.Jouer(ligne));
    }
}
