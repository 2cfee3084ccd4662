/*
 * Runs a multi-hop jump between the first and last of a chain of map nodes, with an optional swipe
 * challenge on each hop. Setting Node builds the node objects and start and end trigger bounds.
 * Update then polls the hero's distance to those bounds each frame. Entering either area runs
 * TryRealInteractive, which after one second starts RealInteractive. RealInteractive moves the
 * hero along an arc and schedules JumpEnd, which either finishes, punishes a failed swipe, or
 * starts the next hop through NextJump. The shared flags isTriggerCD, isQTEFail, isTop and
 * isJumpBack steer every step, so the order in which these methods set them matters.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SwipeDirection = FingerGestures.SwipeDirection;

public class Jumppoint : BaseMapObject
{
    public static string TAG = "Jumppoint";

    /// <summary>
    /// Node 0 is the start point and the last node is the end point; the hop order follows each
    /// node's id.
    /// </summary>
    private List<JumpPointNode> nodeList = new List<JumpPointNode>();

    private Vector3 startPointCenter;
    private Bounds startBounds;

    private Vector3 endPointCenter;
    private Bounds endBounds;

    private Hero hero;

    private float jumpSpeed = 1.5f;
    private float addJumpHeight = 10f;

    private Vector3[] jumpPointPath;

    /// <summary>
    /// True when jumping from the start node toward the end node, false when jumping from the end
    /// back toward the start.
    /// </summary>
    private bool isTop;

    private bool isTriggerCD;
    private bool isStartJumping;
    /// <summary>
    /// These flags are cleared on landing so the hero standing at the arrival point does not
    /// trigger a jump straight back. Update sets them again only once the hero has moved clearly
    /// away.
    /// </summary>
    private bool isOutStartTriggerArea = true;
    private bool isOutEndTriggerArea = true;

    private GameObject[] jumpNodeList;
    private GameObject startJumpNode;
    private GameObject endJumpNode;

    private GameObject currentJumpNode;
    private GameObject nextJumpNode;

    /// <summary>
    /// Index of the node the current hop leaves from. It rises when isTop is true and falls when it
    /// is false.
    /// </summary>
    private int currentStartJumpNodeIndex;

    private bool isQTEComplete;
    private bool isQTEFail;
    private bool isWaittingQTE;

    private float timeOutTime;

    private GameObject QTEResultTip;

    private GameObject QTETips;
    private UILabel QTETipsTxt;

    private SwipeDirection nextJumpDirection;

    /// <summary>
    /// Set when a failed swipe has sent the hero on the single hop back to the start point, so the
    /// next JumpEnd applies the fail result instead of continuing.
    /// </summary>
    private bool isJumpBack;

    public List<JumpPointNode> Node
    {
        set
        {
            nodeList = value;
            InitMapGameObject();
        }
    }

    protected override void InitMapGameObject()
    {
        hero = PlayerManager.Instance.HeroPlayer;

        jumpNodeList = new GameObject[nodeList.Count];

        mapObject = new GameObject();
        mapObject.transform.parent = (SceneManager.Instance.Scene as MapScene).MapTriggerParent.transform;

        for (int i = 0; i < nodeList.Count; ++i)
        {
            JumpPointNode node = nodeList[i];

            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UI/JumpPoint", typeof(GameObject)));

            go.transform.position = node.pos;
            go.transform.rotation = node.rotation;
            go.transform.localScale = node.scale;

            go.transform.parent = mapObject.transform;

            go.name = go.name + node.id;

            go.SetActive(false);

            // Each node is stored at its id rather than its list position, so ids must run from 0
            // to Count-1.
            jumpNodeList[node.id] = go;
        }

        startJumpNode = jumpNodeList[0];
        endJumpNode = jumpNodeList[jumpNodeList.Length - 1];

        startPointCenter = startJumpNode.transform.position;
        endPointCenter = endJumpNode.transform.position;

        startBounds = startJumpNode.GetComponent<MeshRenderer>().bounds;
        endBounds = endJumpNode.GetComponent<MeshRenderer>().bounds;

        default_interactive_dis = 2f;

        jumpPointPath = new Vector3[3];

        InitEffect(20005, -1, startJumpNode.transform.position, startJumpNode.transform.rotation, startJumpNode.layer);
        InitEffect(20005, -1, endJumpNode.transform.position, endJumpNode.transform.rotation, endJumpNode.layer);

        // The swipe window is shorter than a hop: 0.8 * 1.5 = 1.2 seconds.
        timeOutTime = 0.8f * jumpSpeed;

        PlayerManager.Instance.AddEventListener("addHero", onCheckIsOutTriggerArea);
        // Sets the out-of-area flags for the hero's current spot, so a hero already standing on a
        // trigger point does not jump right away.
        onCheckIsOutTriggerArea(null);
    }

    private void onCheckIsOutTriggerArea(BaseEvent obj)
    {
        if (hero.GameObject != null)
        {
            // Bounds.SqrDistance gives a squared distance, and that is what gets compared with
            // Default_interactive_dis.
            isOutStartTriggerArea = startBounds.SqrDistance(hero.GameObject.transform.position) > Default_interactive_dis;
            isOutEndTriggerArea = endBounds.SqrDistance(hero.GameObject.transform.position) > Default_interactive_dis;
        }
    }

    /// <summary>
    /// Picks the target of the next hop and fills jumpPointPath with a three-point arc. On a failed
    /// swipe the target is the trip's start point, and the hero flies straight back to it.
    /// </summary>
    private void InitNextJumpNode()
    {
        currentJumpNode = hero.GameObject;

        if (isQTEFail)
        {
            if (isTop)
            {
                nextJumpNode = startJumpNode;
            }
            else
            {
                nextJumpNode = endJumpNode;
            }
        }
        else
        {
            if (isTop)
            {
                nextJumpNode = jumpNodeList[currentStartJumpNodeIndex + 1];
            }
            else
            {
                nextJumpNode = jumpNodeList[currentStartJumpNodeIndex - 1];
            }
        }

        // Example: from (0,0,0) to (10,2,0) the distance is about 10.2. The extra height is then
        // about 6.12, and the apex is at (5, 8.12, 0): the midpoint in x and z, above the higher
        // end.
        addJumpHeight = Vector3.Distance(currentJumpNode.transform.position, nextJumpNode.transform.position) * 0.6f;

        Vector3 middlePoint = new Vector3(currentJumpNode.transform.position.x + (nextJumpNode.transform.position.x - currentJumpNode.transform.position.x) / 2,
                                          nextJumpNode.transform.position.y >= currentJumpNode.transform.position.y ? nextJumpNode.transform.position.y + addJumpHeight : currentJumpNode.transform.position.y + addJumpHeight,
                                          currentJumpNode.transform.position.z + (nextJumpNode.transform.position.z - currentJumpNode.transform.position.z) / 2);

        // Takeoff is raised by 1.5 and landing by 1 above the node positions.
        jumpPointPath[0] = currentJumpNode.transform.position + new Vector3(0, 1.5f, 0);
        jumpPointPath[1] = middlePoint;
        jumpPointPath[2] = nextJumpNode.transform.position + new Vector3(0, 1, 0);
    }

    /// <summary>
    /// Turns the hop's horizontal direction (x and z) into the one swipe the player must make.
    /// Diagonals are folded onto a main direction: UpperRight becomes Up, LowerRight Right,
    /// LowerLeft Down, UpperLeft Left.
    /// </summary>
    private void InitNextJumpDirection()
    {
        if (!isQTEFail)
        {
            Vector3 direction = nextJumpNode.transform.position - currentJumpNode.transform.position;
            Vector2 swipeDir = new Vector2(direction.x, direction.z);

            nextJumpDirection = FingerGestures.GetSwipeDirection(swipeDir);

            switch (nextJumpDirection)
            {
                case SwipeDirection.UpperRight:
                    nextJumpDirection = SwipeDirection.Up;
                    break;
                case SwipeDirection.LowerRight:
                    nextJumpDirection = SwipeDirection.Right;
                    break;
                case SwipeDirection.LowerLeft:
                    nextJumpDirection = SwipeDirection.Down;
                    break;
                case SwipeDirection.UpperLeft:
                    nextJumpDirection = SwipeDirection.Left;
                    break;
            }
        }
    }

    protected override void Update()
    {
        if (hero.GameObject != null && !hero.IsDead())
        {
            // Trigger checks only run while no jump sequence is active. TryRealInteractive sets
            // isTriggerCD and IsJumping, which switches Update to the swipe-polling branch below.
            if (!isTriggerCD && !hero.IsJumping)
            {
                float disS = startBounds.SqrDistance(hero.GameObject.transform.position);
                // Entering needs squared distance within Default_interactive_dis, but re-arming
                // needs at least 3 more. This gap stops the trigger flickering at the edge of the
                // area.
                if (disS <= Default_interactive_dis)
                {
                    if (isOutStartTriggerArea)
                    {
                        isTop = true;
                        currentStartJumpNodeIndex = 0;

                        TryRealInteractive();
                    }
                }
                else if (disS >= Default_interactive_dis + 3)
                {
                    isOutStartTriggerArea = true;
                }

                float disE = endBounds.SqrDistance(hero.GameObject.transform.position);
                if (endBounds.SqrDistance(hero.GameObject.transform.position) <= Default_interactive_dis)
                {
                    if (isOutEndTriggerArea)
                    {
                        isTop = false;
                        // Jumping from the end starts at the last index and walks down toward 0.
                        currentStartJumpNodeIndex = jumpNodeList.Length - 1;

                        TryRealInteractive();
                    }
                }
                else if (disE >= Default_interactive_dis + 3)
                {
                    isOutEndTriggerArea = true;
                }
            }
            else if (isTriggerCD && hero.IsJumping && isWaittingQTE)
            {
                // Polled every frame while a swipe is awaited. On success EndQTE stops waiting and
                // cancels the timeout, so the hop goes on as a success.
                CheckQTE();

                if (isQTEComplete)
                {
                    EndQTE();
                }
            }
        }
    }

    /// <summary>
    /// Freezes the hero and the joystick, then starts the first hop one second later. isQTEFail and
    /// isJumpBack are reset here so each new trip begins clean.
    /// </summary>
    private void TryRealInteractive()
    {
        if (!IsQTEAutoComplete())
        {
            PlayerManager.Instance.StopTracking();
        }

        hero.Stand();

        isStartJumping = false;

        isQTEFail = false;
        hero.IsJumping = true;

        isTriggerCD = true;

        isJumpBack = false;

        MoveJoystick.Hide();

        SetTimeout.Start(RealInteractive, 1f);

        ShowQTETipsTxt(LanguageXml.GetLanguage("进入轻功模式"));
    }

    private void HideQTETips()
    {
        // Slides the tip off to the left over 0.3 seconds, then deactivates it once the slide is
        // done.
        SetTimeout.Start(HideQTETips2, 0.3f);

        TweenPosition.Begin(QTETips, 0.3f, new Vector3(-Screen.width / 2, 0, 0));
    }

    private void HideQTETips2()
    {
        QTETips.SetActive(false);
    }

    /// <summary>
    /// Loads the tip panel on first use and reuses it after that. The text is only set once loading
    /// has finished.
    /// </summary>
    private void ShowQTETipsTxt(string tip)
    {
        if (QTETips == null)
        {
            Main.Instance.StartLoad("QTETips", (GameObject go, string name) =>
            {
                QTETips = go;
                QTETips.transform.parent = SceneManager.Instance.MapScene.UILayer.transform;
                QTETipsTxt = (UILabel)QTETips.GetComponentInChildren<UILabel>();

                QTETipsTxtHandle(tip);
            });
        }
        else
        {
            QTETipsTxtHandle(tip);
        }
    }

    private void QTETipsTxtHandle(string tip)
    {
        QTETips.SetActive(true);

        // The tip enters from half a screen width to the right, slides to center in 0.3 seconds,
        // and starts sliding out after 0.8 seconds.
        QTETips.transform.localPosition = new Vector3(+Screen.width / 2, 0, 0);

        TweenPosition.Begin(QTETips, 0.3f, new Vector3(0, 0, 0));

        SetTimeout.Start(HideQTETips, 0.8f);

        QTETipsTxt.text = tip;
    }

    /// <summary>
    /// Runs one hop. It moves the hero along jumpPointPath over jumpSpeed seconds, calls JumpDown
    /// when the move ends and JumpEnd half a second later. A normal hop also opens a swipe
    /// challenge; a fail hop only marks isJumpBack.
    /// </summary>
    public override void RealInteractive()
    {
        isStartJumping = true;

        InitNextJumpNode();

        hero.Jump(nextJumpNode.transform.position);

        Hashtable args = new Hashtable();
        // The array is cloned so that rebuilding jumpPointPath for the next hop cannot change the
        // path the tween is using.
        args.Add("path", jumpPointPath.Clone());
        args.Add("time", jumpSpeed);
        args.Add("easetype", iTween.EaseType.easeInOutExpo);

        iTween.MoveTo(hero.GameObject, args);

        SetTimeout.Start(JumpDown, jumpSpeed);
        SetTimeout.Start(JumpEnd, jumpSpeed + 0.5f);

        if (!isQTEFail)
        {
            InitNextJumpDirection();

            StartQTE();
        }
        else
        {
            isJumpBack = true;
        }
    }

    private void JumpDown()
    {
        hero.JumpDown();
    }

    /// <summary>
    /// Decides what follows a landing. It finishes the trip if the last hop is done with no
    /// failure, applies the fail result after the return hop, or otherwise starts the next hop.
    /// </summary>
    private void JumpEnd()
    {
        // A failure is checked before the trip counts as complete, so a swipe missed on the final
        // hop still sends the hero back.
        if (IsEndJump() && !isQTEFail)
        {
            isQTEComplete = false;
            isStartJumping = false;

            if (isTop)
            {
                isOutEndTriggerArea = false;
            }
            else
            {
                isOutStartTriggerArea = false;
            }

            isTriggerCD = false;

            hero.JumpEnd(true);

            hero.UnBlock();
        }
        else if (isQTEFail && isJumpBack)
        {
            isQTEComplete = false;
            isStartJumping = false;

            if (isTop)
            {
                isOutStartTriggerArea = false;
            }
            else
            {
                isOutEndTriggerArea = false;
            }

            hero.JumpEnd(false);

            hero.Block();
            hero.ActionType = 501;
            // After the return hop the hero stays blocked and plays a fail effect. The trigger
            // unlocks 1.5 seconds later through ClearTriggerCDBy.
            InitEffect(1000509, 1.6f, hero.HeadMuzzleTransform.position, hero.HeadMuzzleTransform.rotation, hero.GameObject.layer, hero.GameObject.transform, false, true);

            SetTimeout.Start(ClearTriggerCDBy, 1.5f);
        }
        else
        {
            NextJump();
        }
    }

    /// <summary>
    /// After a failure the index is left unchanged: the hop that follows is the return hop to the
    /// start point, which does not use the index.
    /// </summary>
    private void NextJump()
    {
        if (!isQTEFail)
        {
            if (isTop)
            {
                currentStartJumpNodeIndex++;
            }
            else
            {
                currentStartJumpNodeIndex--;
            }
        }

        RealInteractive();
    }

    /// <summary>
    /// True when the hop that just landed reached the far end. Example with 4 nodes going up: hops
    /// leave from 0, 1 and 2, and the trip ends after the hop that left from index 2 (4 - 2).
    /// </summary>
    private bool IsEndJump()
    {
        if (isTop)
        {
            return currentStartJumpNodeIndex == jumpNodeList.Length - 1 - 1;
        }
        else
        {
            return currentStartJumpNodeIndex == 1;
        }
    }

    /// <summary>
    /// Passes on an exact match, or on a diagonal swipe next to the required direction. For
    /// example, UpperLeft passes for Up or Left. Any other swipe leaves isQTEComplete as it was.
    /// </summary>
    public void CheckQTE()
    {
        if (nextJumpDirection == FingerGesturesManager.Instance.SwipeDirection)
        {
            isQTEComplete = true;
        }
        else
        {
            switch (FingerGesturesManager.Instance.SwipeDirection)
            {
                case SwipeDirection.UpperRight:
                    isQTEComplete = nextJumpDirection == SwipeDirection.Up || nextJumpDirection == SwipeDirection.Right;
                    break;
                case SwipeDirection.LowerRight:
                    isQTEComplete = nextJumpDirection == SwipeDirection.Down || nextJumpDirection == SwipeDirection.Right;
                    break;
                case SwipeDirection.LowerLeft:
                    isQTEComplete = nextJumpDirection == SwipeDirection.Down || nextJumpDirection == SwipeDirection.Left;
                    break;
                case SwipeDirection.UpperLeft:
                    isQTEComplete = nextJumpDirection == SwipeDirection.Up || nextJumpDirection == SwipeDirection.Left;
                    break;
            }
        }
    }

    /// <summary>
    /// Runs when the swipe window ends without a success. The failure is picked up later by
    /// JumpEnd, not at once.
    /// </summary>
    private void QTEFailByTimeOut()
    {
        SetTimeout.Clear(QTEFailByTimeOut);

        isQTEFail = true;

        EndQTE();
    }

    /// <summary>
    /// In auto mode no swipe is asked for and the hop counts as passed. Otherwise it opens a
    /// 1.2-second window and shows an arrow for the required direction.
    /// </summary>
    private void StartQTE()
    {
        if (!IsQTEAutoComplete())
        {
            isQTEComplete = false;
            isWaittingQTE = true;

            SetTimeout.Start(QTEFailByTimeOut, timeOutTime);

            FingerGesturesManager.Instance.ActiveFingerGesture();

            switch (nextJumpDirection)
            {
                case SwipeDirection.Up:
                    Toolbar.Instance.showFingerGesturesView(Toolbar.JianTouShouShi_Direction.up, timeOutTime);
                    break;
                case SwipeDirection.Down:
                    Toolbar.Instance.showFingerGesturesView(Toolbar.JianTouShouShi_Direction.down, timeOutTime);
                    break;
                case SwipeDirection.Left:
                    Toolbar.Instance.showFingerGesturesView(Toolbar.JianTouShouShi_Direction.left, timeOutTime);
                    break;
                case SwipeDirection.Right:
                    Toolbar.Instance.showFingerGesturesView(Toolbar.JianTouShouShi_Direction.right, timeOutTime);
                    break;
            }
        }
        else
        {
            isWaittingQTE = false;
            isQTEComplete = true;
        } 
    }

    /// <summary>
    /// Shared by success and timeout. It closes the swipe window and hides gesture input and the
    /// arrow; a result tip is shown unless in auto mode.
    /// </summary>
    private void EndQTE()
    {
        isWaittingQTE = false;

        SetTimeout.Clear(QTEFailByTimeOut);

        FingerGesturesManager.Instance.DeactiveFingerGesture();

        Toolbar.Instance.hideFingerGesturesView(0f);

        if (!IsQTEAutoComplete())
        {
            ShowQTEResultTip();
        }
    }

    private void ShowQTEResultTip()
    {
        if (QTEResultTip == null)
        {
            Main.Instance.StartLoad("QTEResultTip", (GameObject go, string name) =>
            {
                QTEResultTip = go;
                QTEResultTip.transform.parent = SceneManager.Instance.MapScene.UILayer.transform;
                // Keeps the loaded object's world position as its local position under the UI
                // layer.
                QTEResultTip.transform.localPosition = QTEResultTip.transform.position;

                QTEResultTipHandle();
            });
        }
        else
        {
            QTEResultTipHandle();
        }
    }

    private void QTEResultTipHandle()
    {
        QTEResultTip.SetActive(true);

        if (isQTEComplete)
        {
            QTEResultTip.transform.Find("Sucess").gameObject.SetActive(true);
            QTEResultTip.transform.Find("Fail").gameObject.SetActive(false);
        }
        else
        {
            QTEResultTip.transform.Find("Sucess").gameObject.SetActive(false);
            QTEResultTip.transform.Find("Fail").gameObject.SetActive(true);
        }

        SetTimeout.Start(HideQTEResultTip, 0.8f);

        // The result tip pops in from zero to full scale over 0.1 seconds and hides after 0.8
        // seconds.
        QTEResultTip.transform.localScale = Vector3.zero;
        TweenScale.Begin(QTEResultTip, 0.1f, new Vector3(1f, 1f, 1f));
    }

    private void HideQTEResultTip()
    {
        if (QTEResultTip != null)
        {
            QTEResultTip.SetActive(false);
        }
    }

    protected override void InitName()
    {
    }

    public void ClearTriggerCD()
    {
        isTriggerCD = false;
    }

    /// <summary>
    /// Ends the penalty that follows a failed swipe: triggers are re-armed and the hero can move
    /// again.
    /// </summary>
    public void ClearTriggerCDBy()
    {
        ClearTriggerCD();

        hero.UnBlock();
        hero.Stand();
    }

    /// <summary>
    /// Auto mode is read from the first node alone and applies to the whole chain.
    /// </summary>
    private bool IsQTEAutoComplete()
    {
        return nodeList[0].isAutoJump;
    }

    /// <summary>
    /// Cancels pending timers and the hero listener before teardown, so no scheduled callback runs
    /// on this object after it is destroyed.
    /// </summary>
    public override void Destroy()
    {
        PlayerManager.Instance.RemoveEventListener("addHero", onCheckIsOutTriggerArea);

        SetTimeout.Clear(QTEFailByTimeOut);
        SetTimeout.Clear(ClearTriggerCD);
        SetTimeout.Clear(ClearTriggerCDBy);
        SetTimeout.Clear(HideQTEResultTip);
        SetTimeout.Clear(HideQTETips);
        SetTimeout.Clear(HideQTETips2);

        SetTimeout.Clear(RealInteractive);
        SetTimeout.Clear(JumpEnd);

        isTriggerCD = false;

        base.Destroy();
    }
}
