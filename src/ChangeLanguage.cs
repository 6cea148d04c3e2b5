/*
 * Shows RusText and hides EngText when the global Rus flag is set, otherwise the reverse; runs on
 * Start and whenever Change is called.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour
{
    public GameObject RusText;
    public GameObject EngText;

    void Start()
    {
        Change();
        
    }
    public void Change()
    {
        if (GameController.gameController.Rus)
        {
            RusText.gameObject.SetActive(true);
            EngText.gameObject.SetActive(false);
        }
        else
        {
            RusText.gameObject.SetActive(false);
            EngText.gameObject.SetActive(true);
        }
    }
}
