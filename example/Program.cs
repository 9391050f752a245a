// The engine's part: builds the scene, plays frames, delivers trigger contacts.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static (Transform car, Transform zones) Load()
    {
        // NewScene empties the object list and the pending calls, so each Load, including the one
        // in every test's constructor, builds on an empty scene.
        Engine.NewScene();
        UITriger triger = Child("UIController").AddComponent<UITriger>();
        Transform targets = Child("Targets").transform;
        triger.gameObject.AddComponent<GameController>().targets = targets;
        // The game-over panel starts inactive and carries the Text that UITriger.GO fills, so the
        // result stays hidden until GO runs.
        triger.resultText = (triger.gameOverPanel = Child("Game over", active: false)).AddComponent<Text>();
        Child("Camera", tag: "MainCamera").AddComponent<Camera>().gameObject.AddComponent<EVP.VehicleCameraController>();
        Transform holder = Child("Vehicles", tag: "Vehicals").transform;
        Child("Other car", holder, false);
        Transform car = Child("Car", holder, tag: "Player").AddComponent<EVP.RigidbodyPause>().transform;
        // Children 0 to 5 are parts and child 6 holds the passengers; the collider on child 0, the
        // arrow on child 5 and the tests all depend on this order.
        for (int i = 0; i < 7; i++)
            Child(i < 6 ? "Part" : "Passengers", car);
        car.GetChild(0).gameObject.AddComponent<Collider>();
        car.GetChild(5).gameObject.AddComponent<arrow>();
        for (int i = 0; i < 3; i++)
        {
            Child("Passenger", car.GetChild(6), false);
            // Zone i sits at local (10, 0, 10i), starts inactive, and takes a hidden park image as
            // its child 0.
            GameObject zone = Child("Zone " + i, targets, false);
            zone.transform.localPosition = new(10, 0, 10 * i);
            zone.AddComponent<SpriteRenderer>();
            zone.AddComponent<DropZone>().parkImage = Child("Park image", zone.transform, false).transform;
        }
        // One second is 16 frames, so Start and Update run once Load returns.
        Engine.Play(1);
        return (car, targets);
    }

    static GameObject Child(string name, Transform parent = null, bool active = true, string tag = null)
    {
        GameObject child = new(name) { tag = tag };
        child.transform.parent = parent;
        child.SetActive(active);
        return child;
    }

    public static void Main()
    {
        (Transform car, Transform zones) = Load();
        for (int i = 0; i < zones.childCount; i++)
        {
            // Each zone gets the car's collider in turn, and 7 seconds covers the 4-second drop
            // plus the 3-second wait that the tests check.
            zones.GetChild(i).SendMessage("OnTriggerEnter", car.GetChild(0).GetComponent<Collider>());
            Engine.Play(7);
        }
        Console.WriteLine(GameObject.Find("UIController").GetComponent<UITriger>().resultText.text);
    }
}
