/*
 * Runs a convoy walk as an endless road: three copies of the map lie end to end on x, and the
 * hero, a teammate, the cart and the camera advance a fixed step each frame. Each time one road
 * width has been walked, the rearmost piece is moved to the front. Start sets up the listeners,
 * requests the convoy start, loads the two extra map copies and fixes the camera. onStartWalk runs
 * once the hero is added: it places the hero, creates the cart and builds the teammate. Team-list
 * and completion events later replace or drop the teammate, or stop the walk.
 */
using UnityEngine;
using ProtoMsg;

#region 生成押镖地板脚本配置

public class MapProcess_5 : BaseMapProcess
{
	int mapResId;
	BiaoChe biaoChe;
    private Hero hero;
    /// <summary>
    /// Road pieces by slot: 0 is placed at -roadWidth, 1 is the scene's map, and 2 is placed at
    /// +roadWidth.
    /// </summary>
    private GameObject[] listGo;
    /// <summary>
    /// Slot of the rearmost piece, cycling 0, 1, 2.
    /// </summary>
    int moveLandIndex;
    /// <summary>
    /// Units moved per frame; it is not scaled by frame time, so the walk speed follows the frame
    /// rate.
    /// </summary>
    private float speed = 0.4f;
    float time;
    private float roadWidth = 90.38f;
    /// <summary>
    /// Camera x minus hero x, fixed in onStartWalk and kept while walking.
    /// </summary>
    private float xGap;
    private Vector3 cameraVec = Vector3.zero;
    private Quaternion cameraRot = Quaternion.identity;

    bool isComplete;
    /// <summary>
    /// Distance walked since the last piece was moved; it resets to 0 each time one roadWidth is
    /// reached.
    /// </summary>
    float totalWalkLen;

    Role teamMate;

    public MapProcess_5()
        : base()
    {
    }

    public override void Start()
    {
        base.Start();

        isComplete = false;
        listGo = new GameObject[3];
		mapResId = SceneManager.Instance.MapResId;
        Toolbar.Instance.Hide();
        GameObject map = SceneAssetsManager.mapAB;
        listGo[1] = map;
        MeshCollider mc = map.GetComponentInChildren<MeshCollider>();
        // Width comes from the collider mesh's x size times the map's x scale; for example, a
        // 45.19 mesh at scale 2 gives 90.38.
        roadWidth = mc.sharedMesh.bounds.size.x * map.transform.localScale.x;

		PlayerManager.Instance.AddEventListener("addHero", onStartWalk);

        GangConvoyManager.Instance.AddSelfGuildTeamListListender();
        GangConvoyManager.Instance.AddEventListener("RET_SELF_GUILD_TEAM", OnRetSelfTeam);
        GangConvoyManager.Instance.AddEventListener("RET_CONVOY_COMPLETE", OnRetConvoyComplete);
        GangConvoyManager.Instance.ReqConvoyReady();

		// Called only after listGo exists and roadWidth is measured, because the load callbacks
		// write into listGo and place pieces by roadWidth.
		LoadMapPrefab();

        MapCameraController controller = Camera.main.GetComponent<MapCameraController>();
        // With these camera components disabled, their per-frame updates stop, and the camera pose
        // set below is changed only by Update's x follow.
        controller.enabled = false;
        MapSelector mapSelector = Camera.main.GetComponent<MapSelector>();
        mapSelector.enabled = false;
        cameraRot = Quaternion.Euler(new Vector3(49.3f, 29.8f, -2.56f));
        cameraVec = new Vector3(-15f, 20.7f, -11f);
        Camera.main.transform.rotation = cameraRot;
        Camera.main.transform.position = cameraVec;
        Camera.main.fieldOfView = 50;
        Camera.main.nearClipPlane = 1;
        Camera.main.farClipPlane = 100;

        // Frames per road width times the current frame time: 90.38 / 0.4 = 225.95 frames, about
        // 3.8 s at 60 fps.
        time = roadWidth / speed * Time.deltaTime;

        MoveJoystick.Hide();

    }

    public override void Update()
    {
        base.Update();
        // hero stays null until onStartWalk runs, and isComplete stops all movement once the
        // convoy ends.
        if (this.hero != null && !isComplete)
        {
            if (hero.ActionType == ActionEnumType.scene_idle)
                hero.ActionType = ActionEnumType.walk;
            hero.GameObject.transform.position += new Vector3(speed, 0, 0);

            if (teamMate != null && teamMate.GameObject != null)
            {
                if (teamMate.ActionType == ActionEnumType.scene_idle)
                    teamMate.ActionType = ActionEnumType.walk;
                Vector3 heroPo = hero.GameObject.transform.position;
                // The teammate is kept 4 units behind the hero on z, beside the hero rather than
                // following it, and faces the same way.
                teamMate.GameObject.transform.position = new Vector3(heroPo.x, heroPo.y, heroPo.z - 4);
                teamMate.GameObject.transform.rotation = hero.GameObject.transform.rotation;
            }

            cameraVec.x = hero.GameObject.transform.position.x + xGap;  
                
            Camera.main.transform.position = cameraVec;

            totalWalkLen += speed;
            // After about 226 frames (226 * 0.4 = 90.4 >= 90.38), CreateRoad moves the rearmost
            // piece forward.
            if (totalWalkLen >= roadWidth)
            {
                totalWalkLen = 0;
                CreateRoad();
            }

            //调整镖车的移动
            if (biaoChe.BiaoCheTransform != null)
            {
                // The cart moves only once its model has loaded; before that, BiaoCheTransform is
                // null.
                biaoChe.BiaoCheTransform.position += new Vector3(speed, 0, 0);
            }
        }
    }

    private void onStartWalk(BaseEvent obj)
    {
        // Unsubscribed first, so the setup runs once even if more heroes are added.
        PlayerManager.Instance.RemoveEventListener("addHero", onStartWalk);
        this.hero = PlayerManager.Instance.HeroPlayer;
        Vector3 dir = Vector3.right;
        Quaternion rot = Quaternion.LookRotation(dir, Vector3.up);
		hero.GameObject.transform.rotation = rot;

        GameObject spawn = (SceneManager.Instance.Scene as MapScene).GetPlayerSpawn(0, 0);
        hero.TransferToPositon(spawn.transform.position, 0);

        hero.IsNeedSyncMove = false;
        hero.TurnAstar(false);
        hero.Stand();
        // Measured after the transfer; with the camera at x -15 and the hero at x 5, xGap is -20,
        // which keeps the camera 20 units behind.
        xGap = cameraVec.x - hero.GameObject.transform.position.x;

        Vector3 pos = hero.GameObject.transform.position;
		// The cart starts 7 units behind the hero on x and 2 units higher.
		biaoChe = new BiaoChe(100008, new Vector3(pos.x - 7, pos.y + 2, pos.z), hero.GameObject.transform.rotation);
        // A null event marks this local call: with no teammates, it skips the "teammate left"
        // handling that server events get.
        OnRetSelfTeam(null);
    }

    void OnRetSelfTeam(BaseEvent be)
    {
        // Teammates are built only when the list holds more than the player alone; the player's
        // own entry is skipped by user name.
        if (GangConvoyManager.Instance.SelfTeamList != null && GangConvoyManager.Instance.SelfTeamList.Count > 1)
        {
            foreach (stGuildSelfTeam info in GangConvoyManager.Instance.SelfTeamList)
            {
                if (info.username != Global.ActorInfo.UserName)
                {
                    MapObjectInfo mi = new MapObjectInfo();
                    mi.GangLogo = Global.ActorInfo.GuildFlag;
                    mi.Name = info.username;
                    mi.Online = 1;
                    mi.CampType = (int)Global.ActorInfo.campId;
                    // Sex 1 selects hero config 2000; any other value selects 2001.
                    mi.HeroConf = ConfigManager.Instance.heroConfMap[info.sex != 1 ? 2001 : 2000];
                    mi.ActionResId = mi.HeroConf.actionResId;
                    mi.GangName = Global.ActorInfo.GuildName;

                    Vector3 pos = hero.GameObject.transform.position;
                    mi.position = new Vector3(pos.x, pos.y, pos.z - 4.0f);
                    mi.rotation = hero.GameObject.transform.rotation;

                    // The previous teammate is destroyed first; with several other members only
                    // the last one is kept.
                    DestroyTeamMate();
                    teamMate = new Role();
                    teamMate.SetPosition(mi.position);
                    teamMate.SetRotation(mi.rotation);
                    teamMate.Info = mi;
                    teamMate.ActionResId = mi.HeroConf.actionResId;
                    teamMate.Stand();

                    // Set to walk straight away, so the teammate's animation matches the moving
                    // hero.
                    teamMate.ActionType = ActionEnumType.walk;
                }
            }
        }
        else
        {
            // Only a server event with one or no members removes the teammate, and the warning
            // shows only when Cmd6528 reports IsHaveCount.
            if (be != null)
            {
                DestroyTeamMate();
                if (GangConvoyManager.Instance.Cmd6528 != null && GangConvoyManager.Instance.Cmd6528.IsHaveCount)
                {
                    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("队友已离队，押镖奖励将会减少！"), 1.5f);
                }
            }            
        }
    }

    void OnRetConvoyComplete(BaseEvent be)
    {
        // Stops Update from moving anything and sets the hero, teammate and cart to stand.
        isComplete = true;
        hero.Stand();
        if (teamMate != null) teamMate.Stand();
        biaoChe.Stand();
    }

    void DestroyTeamMate()
    {
        if (teamMate != null)
        {
            teamMate.Destroy();
            teamMate = null;
        }
    }

    private void CreateRoad()
    {
        GameObject go = listGo[moveLandIndex];
        // Moves the piece three widths ahead: slot 0 goes from -90.38 to 180.76, just past slot 2
        // at 90.38.
        go.transform.position += new Vector3(roadWidth * 3, 0, 0);
        moveLandIndex++;
        // The index wraps from 2 back to 0, so pieces are moved in the order 0, 1, 2, 0, and so
        // on.
        moveLandIndex = moveLandIndex < listGo.Length ? moveLandIndex : 0;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        DestroyTeamMate();
        // BiaoChe.Destroy also flags the cart, so a model that finishes loading later is destroyed
        // at once.
        if(biaoChe != null)
            biaoChe.Destroy();
        MoveJoystick.Show();
		PlayerManager.Instance.RemoveEventListener("addHero", onStartWalk);
        GangConvoyManager.Instance.RemoveSelfGuildTeamListListender();
        GangConvoyManager.Instance.RemoveEventListener("RET_SELF_GUILD_TEAM", OnRetSelfTeam);
        GangConvoyManager.Instance.RemoveEventListener("RET_CONVOY_COMPLETE", OnRetConvoyComplete);
        listGo = null;
        cameraVec = Vector3.zero;
        hero = null;
    }

	private void LoadMapPrefab()
	{
		// Loads the same map resource twice to get two copies; each callback fills a fixed slot,
		// so the order in which they finish does not matter.
		Main.Instance.StartLoad(mapResId.ToString(), LoadMapPrefab1Complete);
		Main.Instance.StartLoad(mapResId.ToString(), LoadMapPrefab2Complete);
	}
	void LoadMapPrefab1Complete(GameObject go, string tag)
	{
		listGo [2] = go;
		go.transform.position = new Vector3(roadWidth, 0, 0);
	}
	void LoadMapPrefab2Complete(GameObject go, string tag)
	{
		listGo [0] = go;
		go.transform.position = new Vector3(-roadWidth, 0, 0);
	}
}

/// <summary>
/// Escort cart whose model loads asynchronously; Stand and Walk do nothing until the model and its
/// Animator exist.
/// </summary>
class BiaoChe
{
	private Transform biaoCheTransform;
    private Animator animator;
    Vector3 position;
    Quaternion rotation;
    bool isHide;

	public BiaoChe(int actionResId, Vector3 position, Quaternion rotation)
	{
        isHide = false;
        this.position = position;
        this.rotation = rotation;
		Main.Instance.StartLoad(actionResId.ToString(), LoadComplete);
	}

	protected void LoadComplete(GameObject go, string name)
	{
        // Destroy was called before the load finished, so the new object is discarded instead of
        // being shown.
        if (isHide) {
            GameObject.Destroy(go);
            return;
        }

        HeroAvatarActionEvent ae = go.AddComponent<HeroAvatarActionEvent>();

        biaoCheTransform = go.transform;
        biaoCheTransform.position = position;
        biaoCheTransform.rotation = rotation;

        // The cart is parented under the map scene's player parent and given the player layer and
        // common shader.
        biaoCheTransform.parent = (SceneManager.Instance.Scene as MapScene).PlayerParent.transform;

        CommonUtil.RecursiveAndSetLayer(go, "Player");//设定unity层级为玩家
        GeneralUtils.SetCommonShader(go);

        animator = go.GetComponent<Animator>();
		Walk();
	}

    public Transform BiaoCheTransform
    {
        get
        {
            return biaoCheTransform;
        }
    }

    public void Stand()
    {
        if (animator != null)
        {
            // The Animator reads the "actionType" integer, using the same values as the hero's
            // action types.
            animator.SetInteger("actionType", (int)ActionEnumType.scene_idle);
        }
    }

    public void Walk()
    {
        if (animator != null)
        {
            animator.SetInteger("actionType", (int)ActionEnumType.walk);
        }
    }

    public void Destroy()
    {
        // Setting isHide covers a load still in flight; the transform and animator are released so
        // that later Stand and Walk calls do nothing.
        isHide = true;
        if (biaoCheTransform != null)
        {
            GameObject.Destroy(biaoCheTransform.gameObject);
        }
        biaoCheTransform = null;
        animator = null;
    }
}

#endregion
