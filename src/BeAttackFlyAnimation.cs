/*
 * Moves a hit fighter up into the air and back down with iTween, using the fly height, times and
 * ease types from the BeAttackModel, and turns the camera rig toward it while it moves. BeAttack
 * starts the rise and, by name, three coroutines: UpFlyComplete ends camera follow at the top,
 * StartBack begins the descent after fly plus stay time, and FlyComplete finishes after the total
 * time. FlyCompleteBy then calls BeAttackAnimation.FlyCompleteBy. TryBack lets the owner start the
 * descent early, and setting IsFlyComplete to true cancels all pending steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BeAttackFlyAnimation : BaseAnimation
{
    /// <summary>
    /// Sets the Lerp rate for the camera rotation. At 60 fps, 13.5 times 0.016 moves about 0.22 of
    /// the remaining angle each frame.
    /// </summary>
    public  float smooth     = 13.5f;
    private bool  isFlyComplete       = true;
    private bool  isCameraFlyComplete = true;
    public bool IsCameraFlyComplete
    {
        get { return isCameraFlyComplete; }
        set { isCameraFlyComplete = value; }
    }

    private BeAttackModel         beAttackModel;
    private float                 lastFlyTime;
    private BeAttackAnimation     beAttackAnimation;
    private int                   beAttackBackAction;
    
    private Dictionary<float, Vector3> cameraMovePosMap;
    private bool isStartBacking;
    private bool isStartMovingCamera;
    /// <summary>
    /// This offset is added to the look direction. Its y is 1 while rising and -5 while descending.
    /// </summary>
    private Vector3 cameraOffsetPos;
    public bool IsStartMovingCamera
    {
        get { return isStartMovingCamera; }
        set { isStartMovingCamera = value; }
    }
    
    public bool IsFlyComplete
    {
        get { return isFlyComplete; }
        // Setting this to true stops every coroutine here, so a pending StartBack or FlyCompleteBy
        // never runs and no callback is made.
        set
        {
            isFlyComplete = value;
            if (isFlyComplete)
            {
                isStartMovingCamera = false;
                StopAllCoroutines();
            }
        }
    }

    void Awake()
    {
        beAttackAnimation = GetComponent<BeAttackAnimation>();
        actionAnimation = GetComponent<ActionAnimation>();
        cameraMovePosMap = new Dictionary<float, Vector3>();
        cameraOffsetPos = new Vector3();
    }
    
    private float GetAttackContinueTime()
    {
        return SingletonInstance<FightManager>.Instance.GetNextActionTime();
    }

    public void BeAttack(FightBeAttackModel fightBeAttackModel)
    {
        isStartBacking = false;
        actionAnimation.IsFly = true;
        beAttackModel = fightBeAttackModel.beAttackModel;
        beAttackBackAction = beAttackModel.beAttackBackAction;
        isFlyComplete = false;

        Hashtable hashtable = new Hashtable();
        hashtable.Add("easetype", beAttackModel.BeAttackPathEaseType);
        hashtable.Add("time", beAttackModel.beAttackFlyTime);
        // The target y is absolute: the current y plus the fly height.
        hashtable.Add("y", transform.position.y + beAttackModel.beAttackFlyHeight);
        iTween.MoveTo(gameObject, hashtable);
        
        cameraOffsetPos.y = 1f;
        // Started by name so that StartBack and TryBack can stop it by name.
        StartCoroutine("UpFlyComplete", beAttackModel.beAttackFlyTime);

        if (beAttackModel.beAttackBackTime > 0f)
        {
            // For example, with a fly time of 0.3, a stay time of 0.2 and a back time of 0.4, the
            // descent starts at 0.5 s and the fly completes at 0.9 s.
            StartCoroutine("StartBack", beAttackModel.beAttackFlyTime + beAttackModel.beAttackFlyStayTime);
        }

        float time = beAttackModel.beAttackFlyTime + beAttackModel.beAttackFlyStayTime + beAttackModel.beAttackBackTime;
        StartCoroutine("FlyComplete", time);
        isStartMovingCamera = true;
    }

    private IEnumerator TweenCameraComplete(float time)
    {
        yield return new WaitForSeconds(time);
        IsCameraFlyComplete = true;
    }

    /// <summary>
    /// 获取角色目标飞行位置
    /// </summary>
    public Vector3 GetGameObjectMoveToPos(float time)
    {
        // While flying, this asks the iTween component for the position at the given time through
        // ApplyMoveToTargetsBy; otherwise it returns the current position.
        if (!isFlyComplete)
        {
            iTween it = gameObject.GetComponent<iTween>();
            if (it)
            {
                return it.ApplyMoveToTargetsBy(time);
            }
            return gameObject.transform.position;
        }

        return gameObject.transform.position;
    }

    public bool GetGameObjectIsDown(float time)
    {
        // Returns true when the predicted or current y is at or below the stay position, or when
        // the fighter is not flying.
        if (!isFlyComplete)
        {
            iTween it = gameObject.GetComponent<iTween>();
            if (it)
            {
                Vector3 pos = it.ApplyMoveToTargetsBy(time);
                return pos.y <= actionAnimation.inStayPosition.y;
            }
            return gameObject.transform.position.y <= actionAnimation.inStayPosition.y;
        }
        return true;
    }
    
    private IEnumerator FlyComplete(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(FlyCompleteBy(lastFlyTime));
    }
    
    private IEnumerator UpFlyComplete(float time)
    {
        yield return new WaitForSeconds(time);
        isStartMovingCamera = false;
    }
    
    private IEnumerator BackFlyComplete(float time)
    {
        yield return new WaitForSeconds(time);
        isStartMovingCamera = false;
    }
    
    private IEnumerator FlyCompleteBy(float time)
    {
        yield return new WaitForSeconds(time);
        isStartMovingCamera = false;
        isFlyComplete = true;
        beAttackAnimation.FlyCompleteBy(beAttackBackAction);
        actionAnimation.IsFly = false;
        isStartBacking = false;
        lastFlyTime = 0f;
    }
    
    private IEnumerator StartBack(float time)
    {
        yield return new WaitForSeconds(time);

        float targetY = transform.position.y + beAttackModel.beAttackBackHeight;
        // Clamps the target so the fighter never lands below its stay position. For example, at y
        // 3 with a back height of -5, the target -2 is raised to a stay y of 0.
        targetY = targetY > actionAnimation.inStayPosition.y ? targetY : actionAnimation.inStayPosition.y;
        // Stopped so that it cannot clear the camera follow after the descent has begun.
        StopCoroutine("UpFlyComplete");
        isStartBacking = true;
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easetype", beAttackModel.BeAttackBackPathEaseType);
        hashtable.Add("time", beAttackModel.beAttackBackTime);
        hashtable.Add("y", targetY);
        iTween.MoveTo(gameObject, hashtable);
        
        cameraOffsetPos.y = -5f;
        StartCoroutine("BackFlyComplete", beAttackModel.beAttackBackTime);
        isStartMovingCamera = true;
    }

    /// <summary>
    /// 战斗玩家接受完攻击后，跳起飞起状态受击完毕
    /// </summary>
    public void TryBack()
    {
        // Acts only while the fighter is airborne, not yet descending, and has a back time. It
        // starts the descent now and reschedules completion after the back time.
        if (!isFlyComplete && !isStartBacking && beAttackModel.beAttackBackTime > 0)
        {
            StopCoroutine("StartBack");
            StopCoroutine("FlyComplete");
            StartCoroutine("StartBack", 0f);
            float time = beAttackModel.beAttackBackTime;
            StartCoroutine("FlyComplete", time);
        }
    }

    private void Update()
    {
        // The camera follows only while a fly movement is running, the attacker is attacking and
        // no skill camera is playing. It turns the camera's parent toward the fighter plus the
        // offset.
        if (isStartMovingCamera && !actionAnimation.attackAnimation.IsPlayAttackSkillCamera() && 
            actionAnimation.attackAnimation.IsAttacking)
        {
            Vector3 dir = transform.position - Camera.main.transform.parent.position + cameraOffsetPos;
            Quaternion targetRotation = Quaternion.LookRotation(dir, Vector3.up);
            Camera.main.transform.parent.rotation = Quaternion.Lerp(Camera.main.transform.parent.rotation,
                targetRotation, smooth * Time.deltaTime);
        }
    }
}
