/*
 * Runs a timed drop-off when a vehicle tagged "Player" stays inside this trigger. After 4 seconds
 * inside, DropPassenger freezes the vehicle, hides this zone, parks the main camera on the vehicle
 * and shows one of three children at a set pose. Three seconds later stopDroping restores control
 * and the camera, deactivates the zone and asks GameController for the next target.
 * collidersInside and dropOnce are shared by the trigger callbacks so that several colliders of
 * one vehicle start a single countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropZone : MonoBehaviour
{
    /// <summary>
    /// Shown while the countdown runs, and hidden when it is cancelled or the drop begins.
    /// </summary>
    public Transform parkImage;
    private Transform tempPlayer;
    /// <summary>
    /// True while no countdown is pending; cleared when one starts, and set again on cancel or at
    /// the end of stopDroping.
    /// </summary>
    private bool dropOnce = true;
    /// <summary>
    /// Counts the player's colliders now overlapping: two colliders entering give 2, and only the
    /// exit that brings it back to 0 counts as leaving.
    /// </summary>
    private int collidersInside;
    GameController tempGame;

    void Start()
    {
        tempPlayer = null;
        tempGame = GameObject.Find("UIController").GetComponent<GameController>();
    }


    void OnTriggerEnter(Collider other)
    {
        // The tag is checked on the collider's parent, which is also what becomes tempPlayer.
        if (other.transform.parent.CompareTag("Player"))
        {
            tempPlayer = other.transform.parent;
            collidersInside++;
            if (dropOnce)
            {
                dropOnce = false;
                parkImage.gameObject.SetActive(true);
                Invoke("DropPassenger", 4);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.parent.CompareTag("Player") && --collidersInside == 0)
        {
            tempPlayer = null;
            parkImage.gameObject.SetActive(false);
            // The last collider leaving before the 4 seconds pass cancels the drop, so the
            // countdown starts over on re-entry.
            CancelInvoke("DropPassenger");
            dropOnce = true;
        }
    }

    void DropPassenger()
    {        
        if(tempPlayer != null)
        {
            transform.GetComponent<SpriteRenderer>().enabled = false;

            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            parkImage.gameObject.SetActive(false);
            tempPlayer.GetChild(5).gameObject.SetActive(false);
            tempPlayer.GetComponent<EVP.RigidbodyPause>().pause = true;
            Camera.main.GetComponent<EVP.VehicleCameraController>().follow = false;
            Camera.main.transform.parent = tempPlayer;
            Camera.main.transform.localPosition = new Vector3(5, 3, 0);
            Camera.main.transform.localEulerAngles = new Vector3(10, 270, 0);
            // The integer overload excludes its upper bound, so this picks child 0, 1 or 2.
            int randomNumb = UnityEngine.Random.Range(0, 3);
            tempPlayer.GetChild(tempPlayer.childCount - 2).GetChild(randomNumb).localPosition = new Vector3(-1, 0, -1);
            tempPlayer.GetChild(tempPlayer.childCount - 2).GetChild(randomNumb).localEulerAngles = new Vector3(0, 270, 0);
            tempPlayer.GetChild(tempPlayer.childCount - 2).GetChild(randomNumb).gameObject.SetActive(true);
            StartCoroutine(stopDroping(randomNumb));
        }        
    }

    IEnumerator stopDroping(int childNumb)
    {
        // The vehicle stays paused and the camera stays fixed for these 3 seconds.
        yield return new WaitForSeconds(3);
        if(tempPlayer != null)
        {
            tempPlayer.GetComponent<EVP.RigidbodyPause>().pause = false;
            Camera.main.transform.parent = null;
            Camera.main.GetComponent<EVP.VehicleCameraController>().follow = true;
            tempPlayer.GetChild(tempPlayer.childCount - 1).GetChild(childNumb).gameObject.SetActive(false);
            tempPlayer.GetChild(tempPlayer.childCount - 1).GetChild(childNumb).localPosition = new Vector3(-5, 0, -1);
            tempPlayer.GetChild(tempPlayer.childCount - 1).GetChild(childNumb).localEulerAngles = new Vector3(0, 90, 0);
            transform.gameObject.SetActive(false);
            dropOnce = true;
            tempPlayer.GetChild(5).gameObject.SetActive(true);
            tempGame.changeTarget();
        }       
    }
}
