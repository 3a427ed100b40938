/*
 * Drives a match camera that frames the serve, then tracks a look-at point that drifts toward
 * GameMgr's target and chases the ball when the ball leaves the view. CurrentBoutStart resets to
 * the serve pose, FaQiuChangeCameraPoint tweens to the play pose and enters MoveState, and Update
 * then switches between MoveState and MoveToball by the ball's viewport position. CloseUpToPlayer
 * overrides the aim for a while and restores the position and rotation when its tween ends.
 * GameMgr.CameraLookAtPointLerp is shared state that this class reads and writes.
 */
using DG.Tweening;
using UnityEngine;

public class FightCamera : MonoBehaviour
{
  
    /// <summary>
    /// Update acts only on MoveState and MoveToball; in faqiuState the camera keeps aiming at the
    /// last lerped point.
    /// </summary>
    public enum CameraState
    {
        faqiuState,
        MoveState,
        MoveToball,
        MoveBack
    }

    private Camera _camera;

    /// <summary>
    /// A child camera whose field of view is copied from the main camera each time it is shown.
    /// </summary>
    private Camera _ChangeCamera;

    private bool isBoutStartEnd;

    private Transform PlayerPos;

    private Vector3 CameraRota;

    private Vector3 CameraPos;

    private bool isCloseUp;

    private CameraState state;

    /// <summary>
    /// True when the ball is in front of the camera, within the far clip distance and inside the
    /// 0..1 viewport square; e.g. viewport (1.2, 0.5, 10) is off-screen to the right.
    /// </summary>
    public bool isVisibleInCamera
    {
        get
        {
            Vector3 position = GameMgr.Ball.transform.position;
            Vector3 viewportPoint = _camera.WorldToViewportPoint(position);
            if (viewportPoint.z < 0f)
            {
                return false;
            }
            if (viewportPoint.z > _camera.farClipPlane)
            {
                return false;
            }
            if (viewportPoint.x < 0f || viewportPoint.y < 0f || viewportPoint.x > 1f || viewportPoint.y > 1f)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A stricter test: the ball must lie in the central 0.3 to 0.7 band on both axes, and depth is
    /// not checked.
    /// </summary>
    public bool isVisibleInCameraSafeArea
    {
        get
        {
            Vector3 position = GameMgr.Ball.transform.position;
            Vector3 viewportPoint = _camera.WorldToViewportPoint(position);
            if (viewportPoint.x > 0.3 && viewportPoint.y > 0.3 && viewportPoint.x < 0.7 && viewportPoint.y < 0.7)
            {
                return true;
            }
            return false;
        }
    }

    private void Awake()
    {
        _camera = GetComponent<Camera>();
        _ChangeCamera = transform.Find("Camera").GetComponent<Camera>();
    }

    public void CurrentBoutStart()
    {
        // Unity's object bool test skips the fade when ChangeLen is missing or destroyed.
        if (UI_Fight.GetMe().ChangeLen)
        {
            BoutStart();
        }
        // Serve pose: fixed position and a 26° field of view, and the lerped look-at point is
        // snapped to the target so Update starts without drift.
        state = CameraState.faqiuState;
        _camera.fieldOfView = 26f;
        transform.position = new Vector3(0f, 6.61f, -14.1f);
        GameMgr.CameraLookAtPointLerp = GameMgr.CameraLookAtPoint;
        _camera.transform.LookAt(GameMgr.CameraLookAtPoint, Vector3.up);
    }

    public void FaQiuChangeCameraPoint()
    {
        // The rotation to a 30° pitch takes 1 s, while the field of view of 32 and the move run
        // alongside it during the first 0.2 s. The state becomes MoveState only after the full 1
        // s.
        Sequence sequence = null;
        (sequence = DOTween.Sequence()).Append(transform.DORotate(new Vector3(30f, 0f, 0f), 1f)).Insert(0f, _camera.DOFieldOfView(32f, 0.2f)).Insert(0f, transform.DOMove(new Vector3(0f, 8.2f, - 14f), 0.2f)).OnComplete(delegate
        {
            state = CameraState.MoveState;
        });
    }

    public void ShoworHideCamera(bool isShow)
    {
        // The field of view is copied before the child camera is shown, so both cameras show the
        // same view.
        _ChangeCamera.fieldOfView = _camera.fieldOfView;
        _ChangeCamera.gameObject.SetActive(isShow);
    }

    private void BoutStart()
    {
        UI_Fight.GetMe().ChangeLen.color = new Color(1f, 1f, 1f, 1f);
        UI_Fight.GetMe().ChangeLen.gameObject.SetActive(true);
        _ChangeCamera.gameObject.SetActive(false);
        UI_Fight.GetMe().ChangeLen.DOFade(0f, 0.6f).OnComplete(delegate
        {
            UI_Fight.GetMe().ChangeLen.gameObject.SetActive(false);
        });
    }

    private void Update()
    {
        if (state == CameraState.MoveState)
        {
            // Each frame covers 1% of the remaining gap, so the speed depends on frame rate; e.g.
            // a 10-unit gap shrinks to 9.9.
            GameMgr.CameraLookAtPointLerp = Vector3.Lerp(GameMgr.CameraLookAtPointLerp, GameMgr.CameraLookAtPoint, 0.01f);
            if (!isVisibleInCamera)
            {
                Debug.Log("GameMgr.CameraLookAtPoint" + GameMgr.CameraLookAtPoint);
                // When the ball leaves the view, the camera switches to chasing it and widens the
                // field of view to 40 over 0.8 s; DOKill first stops any field-of-view tween still
                // running.
                state = CameraState.MoveToball;
                _camera.DOKill();
                _camera.DOFieldOfView(40f, 0.8f);
            }
        }
        if (state == CameraState.MoveToball)
        {
            Debug.Log("CameraState.MoveToball");
            // Chases at 0.5% of the gap per frame, half the MoveState rate.
            GameMgr.CameraLookAtPointLerp = Vector3.Lerp(GameMgr.CameraLookAtPointLerp, GameMgr.Ball.transform.position, 0.005f);
            if (isVisibleInCameraSafeArea)
            {
                // Once the ball is back in the central band, tracking resumes and the field of
                // view eases back to 32.
                state = CameraState.MoveState;
                _camera.DOKill();
                _camera.DOFieldOfView(32f, 0.8f);
            }
        }
        // A close-up overrides the aim chosen by the state logic above.
        if (isCloseUp)
        {
           _camera.transform.LookAt(PlayerPos, Vector3.up);

        }
        else
        {
            _camera.transform.LookAt(GameMgr.CameraLookAtPointLerp, Vector3.up);
        }
    }

    public void CloseUpToPlayer(Transform PlayerPoint, System.Action Callback)
    {
        isCloseUp = true;
        // Position and rotation are saved so that the completion handler can restore the view from
        // before the close-up.
        CameraPos = _camera.transform.position;
        CameraRota = _camera.transform.eulerAngles;
        PlayerPos = PlayerPoint.Find("CloseUpLookAtPoint");
        Transform closeUpToPoint = PlayerPoint.Find("CloseUpToPoint");
        _camera.transform.position = PlayerPoint.Find("CloseUpPoint").position;
        // The camera jumps to CloseUpPoint and glides to CloseUpToPoint over 3 s while Update aims
        // it at CloseUpLookAtPoint.
        _camera.transform.DOMove(closeUpToPoint.position, 3f).OnComplete(delegate
        {
            transform.position = CameraPos;
            transform.eulerAngles = CameraRota;
            isCloseUp = false;
            Callback?.Invoke();
        });
    }
    
}
