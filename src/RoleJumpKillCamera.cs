/*
 * Plays a short jump-kill shot: SetRole places the camera at the role's marker and aims it at the
 * role's look-at child. After a 0.5 s hold, LateUpdate raises that target and eases the camera
 * toward the move point. Once the target reaches y 1.7, it puts the target back and returns to the
 * play cameras through CameraMgr.
 */
using UnityEngine;

public class RoleJumpKillCamera : MonoBehaviour
{
    private readonly float targetSpeed = 0.8f;
    
    private readonly float speed = 2f;

    private Transform target;

    private Transform point;

    private Vector3 movePoint;

    private Vector3 initLocalPoint;

    private float time;

    public void SetRole(Transform role)
    {
        point = role.Find("RoleJumpKillCameraPoint");
        target = role.Find("RoleJumpKillCameraLookAtPoint");
        // The shot moves the target, so its local position is saved here and restored when the
        // shot ends.
        initLocalPoint = target.localPosition;
        movePoint = role.Find("RoleJumpKillCameraMovePoint").position;
        transform.position = point.position;
        transform.LookAt(target);
    }

    private void LateUpdate()
    {
        transform.LookAt(target);
        time += Time.deltaTime;
        if (time <= 0.5f)
        {
            return;
        }
        // At 0.8 units per second, a target starting at y 1.3 reaches 1.7 after 0.5 s of rising.
        target.Translate(Vector3.up * (targetSpeed * Time.deltaTime));
        transform.position = Vector3.Lerp(transform.position, movePoint, speed * Time.deltaTime);
        if (target.position.y >= 1.7f)
        {
            time = 0f;
            target.localPosition = initLocalPoint;
            UI_Fight.GetMe().IsDisplayEnergyBar(true);
            CameraMgr.Instance.P1vsPCModelBeginPlay(GameMgr.gameModel);
        }
    }
}
