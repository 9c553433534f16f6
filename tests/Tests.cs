/*
 * Drives a new Simulation for each test, since xUnit builds a new instance per test, through the
 * same text commands the program reads, then checks positions, angles and active flags. Pointes
 * plants the two probes: each is grabbed at y 2 above its screw, dragged to y 0 and given 25
 * frames to settle. Mesure then clicks the lever once and the wheel twice.
 */
using UnityEngine;
using Xunit;

public class Tests
{
    const string Pointes = "souris 0 2;appui 0;souris 0 0;relache 0;attendre 25;souris 1 2;appui 0;souris 1 0;relache 0;attendre 25";
    const string Mesure = Pointes + ";souris -2 0;appui 0;relache 0;souris -2 -2;appui 0;relache 0;appui 0;relache 0";

    Simulation simulation = new Simulation();

    /// <summary>
    /// The answer is ignored, so a mistyped command in a test runs no frame without failing
    /// anything.
    /// </summary>
    void Jouer(string commandes)
    {
        foreach (string ligne in commandes.Split(';'))
            simulation.Jouer(ligne);
    }

    [Fact]
    public void ClicSurObjetAfficheEtMasqueLaCible()
    {
        Jouer("attendre 1");
        Assert.False(simulation.cible.activeSelf);
        Jouer("souris 2 2;appui 0;relache 0");
        Assert.True(simulation.cible.activeSelf);
        Jouer("appui 0;relache 0");
        Assert.False(simulation.cible.activeSelf);
    }

    [Fact]
    public void AideSOuvreEtSeFermeAuClic()
    {
        Jouer("aide");
        Assert.True(simulation.fenetreAide.activeSelf);
        Jouer("souris 5 5;appui 0");
        Assert.False(simulation.fenetreAide.activeSelf);
    }

    [Fact]
    public void CameraSeDeplaceEtZoome()
    {
        Jouer("appui 2;souris 10 20;relache 2;roulette 0.1");
        Assert.Equal(new Vector3(-1f, -2f, -500f), simulation.camera.position);
    }

    [Fact]
    public void PointeSuitLaSourisSeulementSiOnLaSaisit()
    {
        Jouer("souris 2 2;appui 0;souris 2 0;relache 0;attendre 30");
        // The press at (2, 2) hits the clickable object rather than a probe, so the black probe
        // keeps its starting place.
        Assert.Equal(new Vector3(0f, 2f, -1.1f), simulation.pointeNoire.position);
        Jouer("souris 0 2;appui 0;souris 0 1.05;relache 0;attendre 30");
        Assert.Equal(1.05f, simulation.pointeNoire.position.y, 0.001f);
        Jouer("attendre 1");
        Assert.Equal(1.05f, simulation.pointeNoire.position.y, 0.001f);
    }

    [Fact]
    public void ClicDroitVersLeHautAvancePointe()
    {
        Jouer("souris 0 2;appui 1;souris 0 12;relache 1;attendre 10");
        // A 10 unit upward right-drag moves the probe from z -1.1 to -0.6.
        Assert.Equal(-0.6f, simulation.pointeNoire.position.z, 0.01f);
    }

    [Fact]
    public void PointeSArreteAvantLaVis()
    {
        Jouer(Pointes + ";souris 0 0;appui 1;souris 0 100;relache 1;attendre 30");
        Assert.InRange(simulation.pointeNoire.position.z, -0.6f, -0.2f);
    }

    [Fact]
    public void ManetteBasculeEtSonne()
    {
        Jouer("souris -2 0;appui 0;relache 0");
        Assert.Equal(330f, simulation.manette.localEulerAngles.x);
        Assert.True(simulation.sonManette.isPlaying);
        Jouer("appui 0;relache 0");
        Assert.Equal(190f, simulation.manette.localEulerAngles.x);
    }

    [Fact]
    public void DeuxClicsTournentLaMolette()
    {
        Jouer("souris -2 -2;appui 0;relache 0;appui 0;relache 0");
        // The wheel starts at y 89.492, so the two clicks turn it 30 degrees in all.
        Assert.Equal(119.492f, simulation.molette.localEulerAngles.y, 0.001f);
    }

    [Fact]
    public void Affiche230VSeulementQuandToutEstEnPlace()
    {
        Jouer(Mesure);
        Assert.True(simulation.texte230V.activeSelf);
        Assert.False(simulation.objet0_00.activeSelf);
        Jouer("souris -2 0;appui 0;relache 0");
        Assert.False(simulation.texte230V.activeSelf);
        Jouer("appui 0;relache 0");
        Assert.True(simulation.texte230V.activeSelf);
        Jouer("souris 0 0;appui 0;souris 0 1;relache 0;attendre 15");
        // Lifting the black probe from its screw to y 1 is enough to hide the reading.
        Assert.False(simulation.texte230V.activeSelf);
    }

    [Fact]
    public void Groupe41Affiche0_00OuMasque230V()
    {
        Jouer("souris 2 -2;appui 0;relache 0");
        Assert.True(simulation.objet0_00.activeSelf);
        Jouer("appui 0;relache 0;" + Mesure + ";souris 2 -2;appui 0;relache 0");
        // With everything in place, pressing the button hides both readings, and pressing it again
        // brings 230V back.
        Assert.False(simulation.texte230V.activeSelf);
        Assert.False(simulation.objet0_00.activeSelf);
        Jouer("appui 0;relache 0");
        Assert.True(simulation.texte230V.activeSelf);
    }
}
