/*
 * Each frame this object moves toward the target's point at ground level (y = 0), so it follows
 * the target like a shadow.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour
{
    public Transform target;
    private float speed = 100f;
    
    private void Update()
    {
        // Lerp clamps its factor to 1, so with speed 100 any frame of 0.01 s or longer places the
        // object exactly under the target.
        transform.position = Vector3.Lerp(transform.position,new Vector3(target.position.x, 0f, target.position.z),Time.deltaTime * speed);
    }
}
