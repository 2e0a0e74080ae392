/*
 * Passes camera switching to the RCC_Camera found by tag, and resets its cameraSwitchCount to zero
 * at game over.
 */
using UnityEngine;

public class PlayerCameraHandler : MonoBehaviour
{
    public void ChangeCamera(){
         GameObject.FindGameObjectWithTag("RccCamera").GetComponent<RCC_Camera>().ChangeCamera();
    }

    public void gameovercamerachange()
    {
        ((RCC_Camera)FindObjectOfType(typeof(RCC_Camera))).cameraSwitchCount = 0;
    }
}
