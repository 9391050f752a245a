/*
 * Points the vehicle's arrow at the children of targets one at a time. Start takes child 5 of the
 * first active vehicle as the arrow and shows the first target, and each later changeTarget call,
 * as DropZone makes after a drop-off, moves on by one. After the last target, the game ends as a
 * win.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    private Transform arrow;
    public Transform targets = null;
    int targetIndex = 0;
    private Transform tempHolder;
    private int activeVI = 0;

    // Use this for initialization
    void Start()
    {
        tempHolder = GameObject.FindGameObjectWithTag("Vehicals").transform;

        for (int i = 0; i < tempHolder.childCount; i++)
        {
            if(tempHolder.GetChild(i).gameObject.activeInHierarchy)
            {
                // If no vehicle is active, the loop finds no match and index 0 is used.
                activeVI = i;
                break;
            }
        }
        arrow = tempHolder.GetChild(activeVI).GetChild(5);
        changeTarget();
    }

    public void changeTarget()
    {
        if (targetIndex < targets.childCount)
        {
            arrow.GetComponent<arrow>().goal = targets.GetChild(targetIndex);
            targets.GetChild(targetIndex).gameObject.SetActive(true);
            targetIndex++;
        }
        else
        {
            PlayerPrefs.SetString("gameOver", "win");
            GameObject.Find("UIController").GetComponent<UITriger>().GO();
        }
    }
}
