/*
 * Moves this camera in a loop along the terrain's waypoint children while keeping it aimed at a
 * fixed look-at point. Each time it is enabled it restarts at the first waypoint and heads for the
 * second.
 */
using UnityEngine;

public class OpeningCamera : MonoBehaviour
{
    private float speed = 1f;

    private Transform target;

    private Vector3 endMovePoint;
    
    private Transform movePointList;

    private int index;

    private void Awake()
    {
        target = GameObject.Find("Terrain/OpeningCameraLookAtPoint").transform;
        movePointList = GameObject.Find("Terrain/OpeningCameraMovePointList").transform;
    }

    
    private void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        index = 0;
        transform.position = movePointList.GetChild(index).position;
        index++;
        endMovePoint = movePointList.GetChild(index).position;
    }

    private void FixedUpdate()
    {
        transform.LookAt(target);
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the camera moves 1 unit
        // per second.
        transform.position = Vector3.MoveTowards(transform.position, endMovePoint, Time.deltaTime * speed);
        if (Vector3.Distance(transform.position, endMovePoint) <= 0.2f)
        {
            index++;
            // Wraps after child 3, so only the first four waypoints are used and the list needs at
            // least four children.
            if (index == 4)
            {
                index = 0;
            }
            endMovePoint = movePointList.GetChild(index).position;
        }
    }
}
