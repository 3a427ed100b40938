/*
 * Moves a ball along a scripted path for one of four skill types, then invokes a callback supplied
 * by the caller. PlaySkill stores the ball and callback, computes up to three waypoints with
 * InitPoint from the GameMgr skill points, and starts the matching skill method. Each skill method
 * builds a DOTween sequence tagged "Skill". The waypoints live in fields, so InitPoint must run
 * before a skill method reads them, and PlaySkill keeps that order. When the rival serves, the
 * second and third points are mirrored in z.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;


public class BallSkill
{
    private UnityEngine.Events.UnityAction CallBack;

    private Transform M_ball;

    private Vector3 vecPoint1 = Vector3.zero;

    private Vector3 vecPoint2 = Vector3.zero;

    private Vector3 vecPoint3 = Vector3.zero;

    private float BallMoveTime = 0.4f;

    private float Offset = 2.5f;

    /// <summary>
    /// Only the three listed game modes set the points; in any other mode they keep their earlier
    /// values, which start at zero. Point 1 is jittered by up to Offset (2.5) in x: a SkillPoint.x
    /// of 0 gives an x anywhere in [-2.5, 2.5].
    /// </summary>
    public void InitPoint(CurServerType Servertype)
    {
        if (GameMgr.gameModel == GameModel.P1vsPC || GameMgr.gameModel == GameModel.P1vsP2 || GameMgr.gameModel == GameModel.P1orP2vsPC)
        {
            vecPoint1 = new Vector3(GameMgr.SkillPoint.x + UnityEngine.Random.Range(- Offset, Offset), GameMgr.SkillPoint.y, GameMgr.SkillPoint.z);
            // If the server is neither player nor rival, points 2 and 3 keep their earlier values
            // and only point 1 changes.
            if (Servertype == CurServerType.player)
            {
                vecPoint2 = new Vector3(GameMgr.SkillPoint1.x + UnityEngine.Random.Range(- Offset, Offset), GameMgr.SkillPoint1.y, GameMgr.SkillPoint1.z);
                vecPoint3 = GameMgr.SkillPoint2;
            }
            else if (Servertype == CurServerType.rival)
            {
                // Negating z mirrors the point across the z = 0 plane, e.g. a z of 6 becomes -6,
                // which moves it to the other half of the court.
                vecPoint2 = new Vector3(GameMgr.SkillPoint1.x + UnityEngine.Random.Range(- Offset, Offset), GameMgr.SkillPoint1.y, 0f - GameMgr.SkillPoint1.z);
                vecPoint3 = new Vector3(GameMgr.SkillPoint2.x, GameMgr.SkillPoint2.y, 0f - GameMgr.SkillPoint2.z);
            }
        }
    }

    /// <summary>
    /// For a skill type not listed in the switch, nothing moves and the stored callback is not
    /// invoked.
    /// </summary>
    public void PlaySkill(SkillType type, Transform ball, CurServerType Servertype, UnityEngine.Events.UnityAction action)
    {
        M_ball = ball;
        CallBack = action;
        InitPoint(Servertype);
        switch (type)
        {
            case SkillType.Girl:
                SkillGirl();
                break;
            case SkillType.Lad:
                SkillLad();
                break;
            case SkillType.Sister:
                SkillSister();
                break;
            case SkillType.Uncle:
                SkillUncle();
                break;
        }
    }

    private void SkillGirl()
    {
        // A missing or destroyed ball ends the skill here, and the callback is not invoked.
        if (!M_ball)
        {
            return;
        }
        // Killing the ball's running tweens first stops them from competing with the new moves.
        DG.Tweening.ShortcutExtensions.DOKill(M_ball);
        Sequence sequence = DOTween.Sequence();
        // Moves to point 1 in 0.4 s, waits 2 s through an appended empty delayed call, then moves
        // to point 3 in 0.4 s, so the callback fires after about 2.8 s. The "Skill" id lets other
        // code find or kill the sequence by that id.
        DG.Tweening.TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.OnComplete<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOMove(M_ball, vecPoint1, BallMoveTime, false)), DG.Tweening.DOVirtual.DelayedCall(2f, delegate
        {
        }, true)), ShortcutExtensions.DOMove(M_ball, vecPoint3, BallMoveTime, false)), delegate
        {
            CallBack?.Invoke();
        }), "Skill");
    }

    private void SkillLad()
    {
        if (!M_ball)
        {
            return;
        }
        DG.Tweening.ShortcutExtensions.DOKill(M_ball);
        Sequence sequence = DOTween.Sequence();
        // Same as SkillGirl but with a move to point 2 after the pause: 0.4 + 2 + 0.4 + 0.4 = 3.2
        // s before the callback.
        DG.Tweening.TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.OnComplete<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOMove(M_ball, vecPoint1, BallMoveTime, false)), DG.Tweening.DOVirtual.DelayedCall(2f, delegate
        {
        }, true)), ShortcutExtensions.DOMove(M_ball, vecPoint2, BallMoveTime, false)), ShortcutExtensions.DOMove(M_ball, vecPoint3, BallMoveTime, false)), delegate
        {
            CallBack?.Invoke();
        }), "Skill");
    }

    private void SkillSister()
    {
        if (!M_ball)
        {
            return;
        }
        DG.Tweening.ShortcutExtensions.DOKill(M_ball);
        Sequence sequence = DOTween.Sequence();
        // No pause: point 1, then point 3, for 0.8 s in total.
        DG.Tweening.TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.OnComplete<Sequence>(TweenSettingsExtensions.Append(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOMove(M_ball, vecPoint1, BallMoveTime, false)), ShortcutExtensions.DOMove(M_ball, vecPoint3, BallMoveTime, false)), delegate
        {
            CallBack?.Invoke();
        }), "Skill");
    }

    private void SkillUncle()
    {
        if (!M_ball)
        {
            return;
        }
        DG.Tweening.ShortcutExtensions.DOKill(M_ball);
        Sequence sequence = DOTween.Sequence();
        // A single 0.4 s move straight to point 3.
        DG.Tweening.TweenSettingsExtensions.SetId<Sequence>(TweenSettingsExtensions.OnComplete<Sequence>(TweenSettingsExtensions.Append(sequence, ShortcutExtensions.DOMove(M_ball, vecPoint3, BallMoveTime, false)), delegate
        {
            CallBack?.Invoke();
        }), "Skill");
    }
}
