/*
 * Holds one mission's data for the map and draws its marker state. Name and Description pick the
 * Russian or English text from the global Rus flag on every read. SelectMission passes this ID to
 * the map controller and refreshes its table, and ChangeImage turns on one of three child markers
 * from isPass and isCurrent.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    public int ID;

    public string engName;
    [Multiline]
    public string engDescription;

    public string rusName;
    [Multiline]
    public string rusDescription;

    public int Reward;
    public bool isPass;
    public bool isCurrent;
    public bool isSelected;

    public int Scene;

    public string Name
    {
        get
        {
            if (GameController.gameController.Rus)
            {
                return rusName;
            }
            else
            {
                return engName;
            }
        }
    }
    public string Description
    {
        get
        {
            if (GameController.gameController.Rus)
            {
                return rusDescription;
            }
            else
            {
                return engDescription;
            }
        }
    }
    
    public void SelectMission()
    {
        MapController.mapController.SetSelectedMission(ID);
        MapController.mapController.SetLevel();
    }

    /// <summary>
    /// Exactly one of the first three children ends up active: child 0 when passed, child 1 when
    /// current but not passed, and child 2 when neither; for example, isPass true with isCurrent
    /// true still shows only child 0.
    /// </summary>
    public void ChangeImage()
    {
        if (!isPass && isCurrent)
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }

        if (isPass)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

        if (!isPass && !isCurrent)
        {
            transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        ChangeImage();
    }

}
