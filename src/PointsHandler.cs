/*
 * Shows the level's points one at a time in array order. Each UpdatePoint call hides the current
 * point and shows the next; the call after the last point slows time and completes the level.
 */
using UnityEngine;

public class PointsHandler : MonoBehaviour
{
    public GameObject[] Points;
    /// <summary>
    /// 1-based: Points[currentpoint - 1] is the visible point. With 3 points, the first two calls
    /// advance and the third completes.
    /// </summary>
    int currentpoint = 1;

    // Start is called before the first frame update
    void Start()
    {
        foreach(GameObject g in Points)
        {
            g.SetActive(false);
        }
        Points[currentpoint - 1].SetActive(true);
    }

    public void UpdatePoint()
    {
        if (currentpoint < Points.Length)
        {
            Points[currentpoint - 1].SetActive(false);
            currentpoint = currentpoint + 1;
            Points[currentpoint - 1].SetActive(true);
        }
        else
        {
            Time.timeScale = 0.1f;
            Points[currentpoint - 1].SetActive(false);
            PlayUIManager playuimanager = (PlayUIManager)FindObjectOfType(typeof(PlayUIManager));
            playuimanager.PlayPanel.SetActive(false);
            playuimanager.OnChallengeComplete();
        }
    }
}
