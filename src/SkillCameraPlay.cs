/*
 * Runs the camera sequence for one skill cast by the hero's ActionAnimation. Play loads the
 * skill's camera paths, links their Bezier animators into one chain, anchors them to this object,
 * hides the battle UI and starts the first path. While the sequence runs, Update keeps each
 * attacked unit turning and shows its blood bar only when it is rendered. The MuzzlePoints and
 * HetiMuzzlePoints setters place targets and extra heroes at scene muzzle transforms;
 * GetMuzzlePoint and GetAppearPosition need MuzzlePoints set first. End reverses Play, destroys
 * the path objects and spawned heroes, and reports whether a sequence was running.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillCameraPlay : BaseAnimation
{
    /// <summary>
    /// Cursor used only inside ResetCameraPath while it walks the list and links each animator to
    /// the next one.
    /// </summary>
    CameraPathBezierAnimator lastPathBezierAnimator;                                         // 上一个技能相机动画
    /// <summary>
    /// Set in Play to the first list entry; only this path is started directly.
    /// </summary>
    SkillCameraModel firstAttackCameraPath;                                                  // 第一个技能相机动画

    /// <summary>
    /// Nine slots indexed by the zero-based muzzle index, filled by the MuzzlePoints setter and
    /// cleared by End.
    /// </summary>
    MuzzlePoint[] muzzlePoints;                                                              // 技能出现位置
    HetiMuzzle[] hetiMuzzlePoints;                                                           // 合体出现位置
    /// <summary>
    /// Heroes spawned by the HetiMuzzlePoints setter; End calls DestroyAll on each and empties the
    /// list.
    /// </summary>
    List<GameObject> hetiHeroList;                                                           // 合体将领列表
    List<SkillCameraModel> attackCameraModelList;                                            // 攻击相机动画
    /// <summary>
    /// Play sets this to false and End sets it back to true.
    /// </summary>
    bool isCameraMoveComplete = true;                                                        // 相机是否移动完成
    GameObject attackBgEffect;                                                               // 背景特效
    Vector3 actionAnimationPos;                                                              // 出手将领的位置
    /// <summary>
    /// Gates Update, End and the hero-spawn callback; Play sets it last and End clears it.
    /// </summary>
    bool isStart;                                                                            // 是否开始
    FightPreloadProxy fightResLoadProxy;
    /// <summary>
    /// Filled by the sound manager through GetSoundPlayer; OnDestroy fades it out.
    /// </summary>
    SoundPlayer soundPlayer;

    /// <summary>
    /// Goes through GetMuzzlePoint, so an empty or inactive slot falls back to slot 0. Null is
    /// returned only when slot 0 is empty too.
    /// </summary>
    public Transform GetAppearPosition(int index)
    {
        GameObject gameObject = GetMuzzlePoint(index);
        if (gameObject != null)
            return gameObject.transform;

        return null;
    }

    public bool IsCameraMoveComplete
    {
        set { isCameraMoveComplete = value; }
        get { return isCameraMoveComplete; }
    }

    /// <summary>
    /// Assigning the array positions every listed hero. The acting hero is only moved to its
    /// muzzle. Any other hero id is spawned asynchronously through FightManager.AddHero, from a
    /// clone of the actor's BattleHeroInfo with only HeroID changed.
    /// </summary>
    public HetiMuzzle[] HetiMuzzlePoints
    {
        set
        {
            hetiMuzzlePoints = value;

            for (int i = 0; i < hetiMuzzlePoints.Length; i++)
            {
                HetiMuzzle hetiMuzzle = hetiMuzzlePoints[i];
                int heroId = hetiMuzzle.heroId;
                if (heroId != actionAnimation.gameObjectModel.battleHeroInfo.HeroID)
                {
                    BattleHeroInfo battleHeroInfo = actionAnimation.gameObjectModel.battleHeroInfo.Clone;
                    battleHeroInfo.HeroID = heroId;
                    // The callback can run after End has cleared isStart. In that case the new
                    // hero is destroyed at once, because it would not be in hetiHeroList for End
                    // to remove.
                    StartCoroutine(SingletonInstance<FightManager>.Instance.AddHero(battleHeroInfo, delegate(ActionAnimation action)
                    {
                        if (isStart)
                        {
                            action.isHeti = true;
                            // An actionId of zero or less reuses the actor's own action type.
                            action.ActionType = (hetiMuzzle.actionId <= 0) ? actionAnimation.ActionType : hetiMuzzle.actionId;
                            // Recorded so that End can call DestroyAll on it.
                            hetiHeroList.Add(action.gameObject);
                            action.transform.position = hetiMuzzle.transform.position;
                            action.transform.rotation = hetiMuzzle.transform.rotation;
                            action.HideBlood();
                            action.NameAndHp.HideName();
                        }
                        else {
                            action.DestroyAll();
                        }
                    }, false));
                }
                else
                {
                    actionAnimation.transform.position = hetiMuzzle.transform.position;
                    actionAnimation.transform.rotation = hetiMuzzle.transform.rotation;
                    actionAnimation.HideBlood();
                    actionAnimation.NameAndHp.HideName();
                }
            }
        }
        get
        {
            return hetiMuzzlePoints;
        }
    }

    public MuzzlePoint[] MuzzlePoints
    {
        get
        {
            return muzzlePoints;
        }
        set
        {
            // Null clears the slots; End assigns null this way.
            if (value != null) {
                    
                // Nine slots. Entries that resolve to the same slot overwrite each other, so the
                // last one wins.
                MuzzlePoint[] pointList = new MuzzlePoint[9];
                for (int i = 0; i < value.Length; i++)
                {
                    MuzzlePoint muzzlePoint = value[i];
                    int index;
                    if (!string.IsNullOrEmpty(muzzlePoint.index))
                    {
                        // Index strings are one-based: "5" goes to slot 4, and "0" or a negative
                        // value is clamped to slot 0. An empty string also uses slot 0.
                        index = int.Parse(muzzlePoint.index) - 1;
                        index = index < 0 ? 0 : index;
                    }
                    else {
                        index = 0;
                    }
                    pointList[index] = muzzlePoint;
                }           
                muzzlePoints = pointList;
                FightActionModel fightActionModel = actionAnimation.fightActionModel;
                // The first attacked unit decides how the rest are handled.
                FightBeAttackModel fightBeAttackModel = fightActionModel.fightBeAttackModelList[0];

                bool isPvp = false;
                // When the first target is on the actor's own camp, every muzzle is shifted so
                // that the actor's muzzle lands on this object. For example, with the actor at
                // (10,0,0) and its muzzle at (2,0,0), dis is (8,0,0) and each muzzle moves 8 along
                // x. The shift changes the scene transforms themselves.
                if (fightBeAttackModel.enemyActionAnimation.campType == actionAnimation.campType)
                {
                    Vector3 actionAnimationMuzzlePos = GetMuzzlePoint(actionAnimation.index).transform.position;
                    Vector3 dis = transform.position - actionAnimationMuzzlePos;
                    foreach (MuzzlePoint muzzlePoint in muzzlePoints)
                    {
                        if (muzzlePoint != null)
                        {
                            muzzlePoint.transform.position += dis;
                        }
                    }
                    isPvp = false;
                }
                else {
                    // isPvp here only means the first target belongs to the other camp.
                    isPvp = true;
                }
                for (int i = 0; i < fightActionModel.fightBeAttackModelList.Count; i++)
                {
                    fightBeAttackModel = fightActionModel.fightBeAttackModelList[i];
                    GameObject enemy = fightBeAttackModel.enemy;
                    // Skips the actor if it appears among its own targets.
                    if (enemy != this.gameObject)
                    {
                        // Targets in the same camp relation as the first target are moved to their
                        // muzzle, turned and shown. Every other target is hidden.
                        if ((isPvp && fightBeAttackModel.enemyActionAnimation.CampType != actionAnimation.campType)
                            || (!isPvp && fightBeAttackModel.enemyActionAnimation.CampType == actionAnimation.campType))
                        {
                            GameObject muzzleGameObject = GetMuzzlePoint(fightBeAttackModel.enemyActionAnimation.index);
                            if (muzzleGameObject != null && muzzleGameObject.transform != null)
                            {
                                enemy.transform.position = muzzleGameObject.transform.position;
                            }
                            fightBeAttackModel.enemyActionAnimation.SmoothLookAtBy();
                            fightBeAttackModel.enemyActionAnimation.HideSkillIcon(false);
                        }
                        else
                        {
                            fightBeAttackModel.enemyActionAnimation.Hide();
                        }
                    }
                }
            }
            else
            {
                muzzlePoints = null;
            }
        }
    }


    /// <summary>
    /// 更新复制军队的位置
    /// </summary>
    /// <param name="action"></param>
    public void UpdateCopyHero(ActionAnimation action)
    {
        // Copy heroes use the same slot lookup, including the fallback to slot 0.
        Transform transform = GetAppearPosition(action.index);
        if (transform != null)
        {
            action.transform.position = transform.position;
            action.transform.rotation = transform.rotation;
        }
    }

    /// <summary>
    /// Needs muzzlePoints set and an index from 0 to 8. An empty or inactive slot falls back to
    /// slot 0, and null is returned only if slot 0 is empty as well.
    /// </summary>
    GameObject GetMuzzlePoint(int index)
    {
        if (muzzlePoints[index] != null && muzzlePoints[index].gameObject.activeSelf)
        {
            return muzzlePoints[index].gameObject;
        }
        else if (muzzlePoints[0] != null)
        {
            return muzzlePoints[0].gameObject;
        }
        return null;
    }

    public bool IsStart
    {
        get { return isStart; }
        set { isStart = value; }
    }

    void Awake()
    {
        // actionAnimation is the inherited field. Its FightResLoadProxy, read next, is used later
        // by InitCameraPath and ShowBgEffect.
        actionAnimation = GetComponent<ActionAnimation>();
        hetiHeroList = new List<GameObject>();
        fightResLoadProxy = actionAnimation.FightResLoadProxy;
    }

    /// <summary>
    /// Runs only between Play and End, and goes over every attacked unit each frame.
    /// </summary>
    void Update()
    {
        if (isStart)
        {
            // 显示头顶名称和血量
            for (int i = 0; i < actionAnimation.fightActionModel.fightBeAttackModelList.Count; i++)
            {
                FightBeAttackModel fightBeAttackModel = actionAnimation.fightActionModel.fightBeAttackModelList[i];
                fightBeAttackModel.enemyActionAnimation.SmoothLookAtBy();
                if (fightBeAttackModel.enemyActionAnimation.IsRendering())
                {
                    fightBeAttackModel.enemyActionAnimation.ShowBlood();
                }
                else {
                    fightBeAttackModel.enemyActionAnimation.HideBlood();
                }
            }
        }
    }

    /// <summary>
    /// Call order matters: InitCameraPath must fill attackCameraModelList before index 0 is read
    /// below, so the skill needs at least one configured camera path.
    /// </summary>
    public void Play()
    {
        SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying = true;
        SingletonInstance<FightManager>.Instance.ChangeSpeed(1);
        InitCameraPath();

        // 合体技
        if (actionAnimation.fightActionModel.Type == 5)
        {
            if (actionAnimation.CampType == HeroCampType.self)
            {
                SingletonInstance<FightManager>.Instance.FightPanel.HideHetiWaitEffect();
            }

            SingletonInstance<SoundManager>.Instance.pauseMusic();
            // The player is returned through GetSoundPlayer so that OnDestroy can fade this sound
            // out later.
            SingletonInstance<SoundManager>.Instance.Play(103006, true, 0.1f, 0.3f, GetSoundPlayer, false, false, 2);
        }
        // The skip button is offered only outside PvP.
        if (!SingletonInstance<FightManager>.Instance.IsPVP())
        {
            SingletonInstance<FightManager>.Instance.ShowSkipBtn();
        }
        // ShowBgEffect assigns attackBgEffect, so the SetActive check below finds it.
        ShowBgEffect();
        SingletonInstance<FightManager>.Instance.HideFightGrid();
        actionAnimation.HideBlood();
        actionAnimation.NameAndHp.HideName();
        actionAnimationPos = actionAnimation.transform.position;
        SingletonInstance<FightManager>.Instance.HideSceneStatic();
        actionAnimation.HideSkillIcon(true);
        actionAnimation.HideBigSkillTipEffect();
        Camera.main.backgroundColor = Color.black;
        SingletonInstance<FightManager>.Instance.HideFightPanel();
        SingletonInstance<FightManager>.Instance.ShowBigSkillName();
        IsCameraMoveComplete = false;
        if (attackBgEffect)
        {
            attackBgEffect.SetActive(true);
        }

        firstAttackCameraPath = attackCameraModelList[0];
        // Offset zero places each path at its stored position plus this object's position, and
        // links the chain again.
        ResetCameraPath(attackCameraModelList, this.gameObject, Vector3.zero);
        // Only the first path is started; the others follow through the nextAnimation links.
        firstAttackCameraPath.cameraPath.SendMessage("Play");
        isStart = true;
    }

    void GetSoundPlayer(SoundPlayer player)
    {
        soundPlayer = player;
    }

    /// <summary>
    /// Loads each configured path object and parents it under the shared container. Each animator
    /// is set to play once, not on start, and to drive the main camera's parent. Every previous
    /// animator's nextAnimation points to the new one, so the animators play in list order. If any
    /// part of the model chain is null, the list stays empty.
    /// </summary>
    void InitCameraPath()
    {
        attackCameraModelList = new List<SkillCameraModel>();
        GameObject cameraPathContainer = SingletonInstance<FightManager>.Instance.skillCameraPathContainer;
        CameraPathBezierAnimator pathBezierAnimator = null;
        if (actionAnimation != null && actionAnimation.fightActionModel != null && actionAnimation.fightActionModel.skillProcConf != null)
        {
            string[] cameraPathList = actionAnimation.fightActionModel.skillProcConf.cameraPathList;
            foreach (string cameraPath in cameraPathList)
            {
                GameObject cameraObject = fightResLoadProxy.GetObject(cameraPath);
                cameraObject.transform.parent = cameraPathContainer.transform;
                SkillCameraModel skillCameraModel = new SkillCameraModel();
                skillCameraModel.cameraPath = cameraObject;
                skillCameraModel.pathBezierAnimator = cameraObject.GetComponent<CameraPathBezierAnimator>();
                if (pathBezierAnimator != null)
                {
                    pathBezierAnimator.nextAnimation = skillCameraModel.pathBezierAnimator;
                }
                skillCameraModel.pathBezierAnimator.mode = CameraPathBezierAnimator.modes.once;
                skillCameraModel.pathBezierAnimator.playOnStart = false;
                skillCameraModel.pathBezierAnimator.animationTarget = Camera.main.transform.parent;
                skillCameraModel.pathBezierAnimator.isCamera = true;
                // The position and rotation right after loading are kept as the base that
                // ResetCameraPath and End place the path from.
                skillCameraModel.InStayPosition = cameraObject.transform.position;
                skillCameraModel.InStayRotation = cameraObject.transform.rotation;
                attackCameraModelList.Add(skillCameraModel);
                pathBezierAnimator = skillCameraModel.pathBezierAnimator;
            }
        }
    }

    /// <summary>
    /// Places each path at InStayPosition + go position − offset. For example, InStay (0,5,-10)
    /// with go at (3,0,0) and zero offset gives (3,5,-10). The nextAnimation chain is also rebuilt
    /// in list order.
    /// </summary>
    void ResetCameraPath(List<SkillCameraModel> skillCameraModelList, GameObject go, Vector3 offset)
    {
        lastPathBezierAnimator = null;
        foreach (SkillCameraModel skillCameraModel in skillCameraModelList)
        {
            if (lastPathBezierAnimator != null)
            {
                lastPathBezierAnimator.nextAnimation = skillCameraModel.pathBezierAnimator;
            }
            skillCameraModel.cameraPath.transform.position = skillCameraModel.InStayPosition + go.transform.position - offset;
            lastPathBezierAnimator = skillCameraModel.pathBezierAnimator;
        }
    }

    /// <summary>
    /// Does work only for fight action type 5. It fades the sound player out over 0.3 s, attaches
    /// an AutoDispose with the same 0.3 s delay, then resumes and fades in the music paused in
    /// Play. End also calls this method directly.
    /// </summary>
    void OnDestroy()
    {
        if (actionAnimation != null && actionAnimation.fightActionModel != null && actionAnimation.fightActionModel.Type == 5)
        {
            if (soundPlayer != null)
            {
                soundPlayer.fadeOutMusic(0.3f);
                AutoDispose autoDispose = soundPlayer.gameObject.AddComponent<AutoDispose>();
                autoDispose.delay = 0.3f;
            }
            SingletonInstance<SoundManager>.Instance.unpauseMusic();
            SingletonInstance<SoundManager>.Instance.fadeInMusic(0.5f);
        }
    }

    /// <summary>
    /// Returns false and changes nothing unless Play has started a sequence. isForceEnd applies
    /// final results right away instead of letting them play out.
    /// </summary>
    public bool End(bool isForceEnd = false)
    {
        if (isStart)
        {
            OnDestroy();
            SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying = false;
            SingletonInstance<FightManager>.Instance.ChangeSpeed(1);
            SingletonInstance<FightManager>.Instance.FightPanel.TryShowTipsGuide();
            SingletonInstance<FightManager>.Instance.ShowSceneStatic();
            actionAnimation.NameAndHp.ShowHud();
            actionAnimation.ShowAllEffect();
            actionAnimation.MeshRenderer.enabled = true;

            List<FightBeAttackModel> fightBeAttackModelList = actionAnimation.fightActionModel.fightBeAttackModelList;
            for (int i = 0; i < fightBeAttackModelList.Count; i++)
            {
                FightBeAttackModel fightBeAttackModel = fightBeAttackModelList[i];
                // Targets already torn down with DestroyAll are skipped.
                if (!fightBeAttackModel.enemyActionAnimation.IsDestroyAll)
                {
                    fightBeAttackModel.enemyActionAnimation.In();
                    fightBeAttackModel.enemyActionAnimation.NameAndHp.ShowHud();
                    if (isForceEnd)
                    {
                        // On a forced end, each remaining target's Hp and ExtraHp are set straight
                        // to the values recorded in its attack info.
                        fightBeAttackModel.enemyActionAnimation.Hp = fightBeAttackModel.battleSkillAttackInfo.BloodCurrent;
                        fightBeAttackModel.enemyActionAnimation.ExtraHp = fightBeAttackModel.battleSkillAttackInfo.DBloodCurrent;
                    }
                }
            }
            if (isForceEnd)
            {
                actionAnimation.CheckAddBuff(true);
            }

            // Copy heroes are brought back with In only when the cast recorded any.
            if (actionAnimation.fightActionModel.BattleCastSkillInfo.CopyHeroList.Count > 0)
            {
                for (int i = 0; i < actionAnimation.CopyActionList.Count; i++)
                {
                    ActionAnimation action = actionAnimation.CopyActionList[i];
                    action.In();
                }
            }

            if (attackBgEffect)
            {

                Destroy(attackBgEffect);
                attackBgEffect = null;
            }

            foreach (SkillCameraModel skillCameraModel in attackCameraModelList)
            {
                // Each path is moved back to its stored position, stopped and destroyed, so the
                // next Play loads fresh objects.
                skillCameraModel.cameraPath.transform.position = skillCameraModel.InStayPosition;
                skillCameraModel.cameraPath.SendMessage("Stop");
                Destroy(skillCameraModel.cameraPath);
            }
            attackCameraModelList.Clear();

            foreach (GameObject hero in hetiHeroList)
            {
                ActionAnimation heroActionAnimation = hero.GetComponent<ActionAnimation>();
                heroActionAnimation.DestroyAll();
            }
            hetiHeroList.Clear();

            Camera.main.backgroundColor = Color.white;
            IsCameraMoveComplete = true;
            isStart = false;
            // Takes the null branch of the MuzzlePoints setter, which only clears the slots.
            MuzzlePoints = null;
            SingletonInstance<FightManager>.Instance.ShowFightPanel();
            SingletonInstance<FightManager>.Instance.HideSkipBtn();
            SingletonInstance<FightManager>.Instance.HideBigSkillName();
            SingletonInstance<FightManager>.Instance.ShowFightGrid();

            return true;
        }
        return false;
    }

    /// <summary>
    /// The same resource id loads the effect object and is also parsed as the integer effect id
    /// passed to InitEffectBy. The effect is placed at this object's position on this object's
    /// layer.
    /// </summary>
    void ShowBgEffect()
    {
        string resId = actionAnimation.fightActionModel.skillProcConf.cameraEffect;
        GameObject go = fightResLoadProxy.GetObject(resId);
        int effectId;
        GeneralUtils.TryParseInt(resId, out effectId);
        InitEffectBy(go, effectId, -1, transform.position, default(Quaternion), gameObject.layer, true, false);
        attackBgEffect = go;
    }
}
