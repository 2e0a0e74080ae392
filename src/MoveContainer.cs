/*
 * Moves and turns this object on a repeating cycle of coroutines. Start runs the loop and waits on
 * each step in turn: MoveObject for the trip to pointB, RotateContainer twice to turn to the final
 * angles and back, then MoveObject again for the trip home. The bool flags choose which steps run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MoveContainer : MonoBehaviour
{
    public bool  IsRotate, IsRotateWait;
    /// <summary>
    /// Duration in seconds of each move and each rotation, measured in scaled time.
    /// </summary>
    public float time;
    /// <summary>
    /// Euler angles the return rotation ends at; fx, fy and fz are the angles the first rotation
    /// turns to.
    /// </summary>
    public float ix, iy, iz;
    public float fx, fy, fz;

    public bool IsMove = true;
    public float  TimeToWait = 5f;

    /// <summary>
    /// Loops forever, a frame at least per round: move out to pointB, optionally rotate there and
    /// back, then move home. The start position is captured once, so each return lands exactly
    /// where the object began.
    /// </summary>
    IEnumerator Start()
    {
            Vector3 startPos = transform.position;
            while (true)
            {
                if (IsMove)
                {
                    yield return StartCoroutine(MoveObject(transform, startPos, pointB, time));
                }
                if (IsRotate)
                {
                    yield return StartCoroutine(RotateContainer(true));
                    yield return StartCoroutine(RotateContainer(false));
                }
                if (IsMove)
                {
                    yield return StartCoroutine(MoveObject(transform, pointB, startPos, time));
                }
                yield return null;
            }
        }
 
  IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) 
  {
        // Random.Range with ints never returns the upper bound, so the pause before moving is 3 to
        // 6 whole real seconds.
        yield return new WaitForSecondsRealtime(UnityEngine.Random.Range(3, 7));
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f) 
        {
                // i can pass 1 on the last frame, but Vector3.Lerp clamps it, so the object ends
                // exactly on endPos.
                i += Time.deltaTime * rate;  
                thisTransform.position = Vector3.Lerp(startPos, endPos, i);
                yield return null;
        }
    
    yield return new WaitForSecondsRealtime(TimeToWait);
        
  }
    IEnumerator RotateContainer(bool towardFinal)
    {
        if (IsRotateWait)
        {
            yield return new WaitForSecondsRealtime(UnityEngine.Random.Range(5, 7));
        }
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            if (towardFinal)
            {
                // Each frame lerps from the current rotation with a growing factor, so the turn
                // eases in and lands on the final angles once i reaches 1.
                gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Quaternion.Euler(fx, fy, fz), i);
            }
            else
            {
                gameObject.transform.rotation = Quaternion.Lerp(Quaternion.Euler(fx, fy, fz), Quaternion.Euler(ix, iy, iz), i);
            }

            yield return null;
        }



    }

}
