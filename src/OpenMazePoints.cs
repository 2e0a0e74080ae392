/*
 * Enables one maze point for levels 7, 14, 18, 21 and 29, using elements 0 to 4 in that order, and
 * shows the minimap image on every level.
 */
using UnityEngine;

public class OpenMazePoints : MonoBehaviour
{
    public GameObject[] MazePoints;
    public GameObject MiniMapImage;

    private void Start()
    {
        if(GameManager.Level == 7)
        {
            MazePoints[0].SetActive(true);
        }
        else if(GameManager.Level == 14)
        {
            MazePoints[1].SetActive(true);
        }
        else if (GameManager.Level == 18)
        {
            MazePoints[2].SetActive(true);
        }
        else if (GameManager.Level == 21)
        {
            MazePoints[3].SetActive(true);
        }
        else if (GameManager.Level == 29)
        {
            MazePoints[4].SetActive(true);
        }
        MiniMapImage.SetActive(true);
    }
}
