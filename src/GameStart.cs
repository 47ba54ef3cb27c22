/*
 * Start button handler: shows the tutorial and selects its step until a "trutreal" preference
 * exists, otherwise goes to standby.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    public GameObject tyutorealObj;

    public void GameStartButton()
    {
        if (!PlayerPrefs.HasKey("trutreal"))
        {
            tyutorealObj.SetActive(true);
            GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
        }
        else
        {
            GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
        }
    }
}
