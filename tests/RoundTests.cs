/*
 * Each test rebuilds the scene through Program.Load, then drives the first zone by sending it
 * trigger messages with the car's collider and advancing time with Engine.Play.
 */
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

public class RoundTests
{
    readonly Transform car, zones, zone, arrow;

    public RoundTests()
    {
        (car, zones) = Program.Load();
        (zone, arrow) = (zones.GetChild(0), car.GetChild(5));
    }

    /// <summary>
    /// Shown means the object and all its parents are active.
    /// </summary>
    static bool Shown(Transform part) => part.gameObject.activeInHierarchy;

    void Send(string message) => zone.SendMessage(message, car.GetChild(0).GetComponent<Collider>());

    [Fact]
    public void TheArrowFacesTheFirstLitZone() =>
        Assert.Equal((zone, 90f, true, false), (arrow.GetComponent<arrow>().goal, arrow.localEulerAngles.y, Shown(zone), Shown(zones.GetChild(1))));

    [Fact]
    public void FourSecondsInAZoneDropAPassengerAndThreeMoreLightTheNext()
    {
        var camera = Camera.main.transform;
        object State() => (car.GetComponent<RigidbodyPause>().pause, camera.GetComponent<VehicleCameraController>().follow, camera.parent, Shown(arrow),
            Enumerable.Range(0, 3).Count(i => Shown(car.GetChild(6).GetChild(i))), zone.GetComponent<SpriteRenderer>().enabled, Shown(zone), arrow.GetComponent<arrow>().goal);
        Send("OnTriggerEnter");
        Assert.True(Shown(zone.GetChild(0)));
        // Leaving after 2 of the 4 seconds hides the park image, and the next entry starts the
        // count again.
        Engine.Play(2);
        Send("OnTriggerExit");
        Assert.False(Shown(zone.GetChild(0)));
        Send("OnTriggerEnter");
        Engine.Play(3);
        Assert.True(Shown(arrow));
        Engine.Play(1);
        // After 4 seconds the car is paused, the camera is parented to it, the arrow is hidden and
        // one passenger is shown.
        Assert.Equal((true, false, car, false, 1, false, true, zone), State());
        Engine.Play(3);
        // After 3 more seconds, zone 0 is off, the camera is released and zone 1 is the arrow's
        // goal.
        Assert.Equal((false, true, (Transform)null, true, 0, false, false, zones.GetChild(1)), State());
    }

    [Fact]
    public void TheLastDropShowsWin()
    {
        Program.Main();
        var ui = GameObject.Find("UIController").GetComponent<UITriger>();
        Assert.Equal((true, "win"), (ui.gameOverPanel.activeInHierarchy, ui.resultText.text));
    }
}
