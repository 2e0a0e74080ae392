/*
 * Acts as a pocket trigger: a ball is reported to PlayUIManager by name and destroyed, and the
 * player entering fails the level with time slowed.
 */
using UnityEngine;

public class TablePockets : MonoBehaviour
{
    PlayUIManager playuimanager;
    void Start()
    {
        playuimanager = (PlayUIManager)FindObjectOfType(typeof(PlayUIManager));
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Ball"))
        {
            // Disabling the collider stops a second count before Destroy takes effect at the end
            // of the frame.
            col.gameObject.GetComponent<SphereCollider>().enabled = false;
            playuimanager.Handle8PoolBalls(col.name);
            Destroy(col.gameObject);
        }else if (col.CompareTag("Player"))
        {
            Time.timeScale = 0.1f;
            playuimanager.PlayPanel.SetActive(false);
            playuimanager.OnChallengeFailed();
        }
    }
}
