/*
 * Forces this object's local scale to 0.7 on every axis in LateUpdate, overriding any scale set
 * earlier in the frame.
 */
using UnityEngine;

public class scaleBone : MonoBehaviour
{
    private Transform zishen;
    private Vector3 scale = Vector3.one * 0.7f;
    // Start is called before the first frame update
    void Start()
    {
        zishen = transform;
    }

    private void LateUpdate()
    {
        zishen.localScale = scale;  
    }
}
