/*
 * Places the player at the level's start transform and reacts to trigger contacts by tag: GameOver
 * fails the level through PlayUIManager, Point advances PointsHandler, and GoldBrick hides the
 * brick and adds one to the gold count.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public Transform[] PlayerLevelPosition;
    PointsHandler ph;

    void Start()
    {
        // PlayerLevelPosition is indexed by GameManager.Level minus one.
        transform.position = PlayerLevelPosition[GameManager.Level - 1].transform.position;
        transform.rotation = PlayerLevelPosition[GameManager.Level - 1].transform.rotation;
        ph = (PointsHandler) FindObjectOfType(typeof(PointsHandler));
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("GameOver"))
        {

            // Disabling the collider keeps this trigger from failing the level again on re-entry.
            other.GetComponent<BoxCollider>().enabled = false;
            GetComponent<PlayerCameraHandler>().gameovercamerachange();

            ((RCC_Camera)FindObjectOfType(typeof(RCC_Camera))).enabled = false;

            PlayUIManager playuimanager = (PlayUIManager)FindObjectOfType(typeof(PlayUIManager));
            playuimanager.PlayPanel.SetActive(false);
            playuimanager.OnChallengeFailed();
        }
        else if (other.CompareTag("Point"))
        {
            // The same guard for points, so each point advances PointsHandler only once.
            other.GetComponent<BoxCollider>().enabled = false;
            ph.UpdatePoint();

        }
        else if (other.CompareTag("GoldBrick"))
        {
            // Disabling the brick's collider stops the same brick from counting twice.
            other.GetComponent<BoxCollider>().enabled = false;
            other.gameObject.SetActive(false);
            ((PlayUIManager)FindObjectOfType(typeof(PlayUIManager))).UpdateGoldBrick(1);
        }
    }

}
