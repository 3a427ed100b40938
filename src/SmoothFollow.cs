/*
 * Third-person follow: each LateUpdate places this object distance units behind the target along
 * the target's eased yaw, at an eased height above it, and aims it at the target raised by
 * lookAtHeightOff.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    public float distance = 10f;

    public float height = 5f;

    private float rotationDamping = 3f;

    private float heightDamping = 3f;

    public float lookAtHeightOff;

    private void LateUpdate()
    {
        if (!this.target)
        {
            return;
        } 
        float wantedRotationAngle = this.target.eulerAngles.y;
        float currentHeight = base.transform.position.y;
        float wantedHeight = this.target.position.y + this.height;
        float current = this.transform.eulerAngles.y;
        // A damping of 3 times deltaTime covers about 5% of the gap per frame at 60 fps, and
        // LerpAngle takes the short way around 360°.
        current = Mathf.LerpAngle(current, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);
        Quaternion rotation = Quaternion.Euler(0f, current, 0f);
        base.transform.position = this.target.position;
        // Euler(0, yaw, 0) times forward is the horizontal heading, so subtracting it times
        // distance puts the object behind the target; e.g. yaw 0 and distance 10 give the target's
        // z minus 10.
        base.transform.position = base.transform.position - rotation * Vector3.forward * this.distance;
        base.transform.position = new Vector3(base.transform.position.x, currentHeight, base.transform.position.z);
        Vector3 worldPosition = new Vector3(this.target.position.x, this.target.position.y + this.lookAtHeightOff, this.target.position.z);
        base.transform.LookAt(worldPosition);
    }
}
