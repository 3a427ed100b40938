/*
 * Caches the world positions of the terrain's front and back boundary markers when the component
 * starts.
 */
using UnityEngine;

public class BallIsOutOfRange : MonoBehaviour
{
    private Vector3 boundaryFront;

    private Vector3 boundaryBack;

    private void Start()
    {
        boundaryFront = Singleton<GameMgr>.getMe().Terrain.Find("BoundaryFront").position;
        boundaryBack = Singleton<GameMgr>.getMe().Terrain.Find("BoundaryBack").position;
    }

    private void Update()
    {
    }
}
