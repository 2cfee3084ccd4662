/*
 * Keeps the main map camera at a fixed offset from the hero and can swing a view to a close-up in
 * front of a target. Awake reads offsets from the scene's "CameraPath" children relative to the
 * hero spawn, and first shifts the whole spawn group to the saved actor position. Update finds the
 * hero, then places the camera and sets the field of view once; after that, LateUpdate repeats
 * Reposition while the hero walks or jumps. StartCCTV sets isCCTVPlaying, which blocks Reposition
 * while FixedUpdate eases this component's transform toward the close-up point, and StopCCTV
 * clears it.
 */
using UnityEngine;

public class MapCameraController : MonoBehaviour
{
    /// <summary>
    /// Angles in degrees, stored as enum values and cast to float when applied.
    /// </summary>
    private enum FieldOfViewType
    {
        npcDialogFov = 32,
        mainCityFov = 36,
        fubenFov = 56
    }

    private float smooth = 8f;//相机跟随速度
    private const float IDLE_GAP = 7f;

    private Transform cameraTransform;//游戏摄像机的位置和旋转
    private Quaternion cameraTransformRot;//游戏摄像机的位置和旋转
    private Transform target;//方便获取主角位置
    private Hero hero;

    private Vector3 disPos;//主角与摄像机初始距离
    private Vector3[] bezierPoints;//摄像机相对于目标的坐标位置组(贝塞尔曲线）
    private float distance;//主角与摄像机初始直线距离

    private GameObject playerAndCamera;
    private GameObject cameraPath;

    private bool isForceUpdateCamera;
    private Vector3 abovePos;
    private Vector3 cctvTarget = Vector3.zero;
    public Vector3 cctvOffsetPos = new Vector3(0f, 2.33f, -11f);

    private System.Action cctvComplete;//拉近镜头时做的事件
    private bool isCCTVPlaying = false;//正在拉近镜头
    private bool isTweenMove;//是否镜头拉近

    public bool isUpdateCamera = true;

    private Vector3 cameraTransformTargetPos = new Vector3();

    /// <summary>
    /// Requires Camera.main and a MapScene whose hero spawn has a parent holding "CameraPath", with
    /// children "CameraPath1" and "CameraPath2".
    /// </summary>
    void Awake()
    {
        cameraTransform = Camera.main.transform;

        GameObject heroSpawn = (SceneManager.Instance.Scene as MapScene).GetHeroSpawn();

        playerAndCamera = heroSpawn.transform.parent.gameObject;

        cameraPath = playerAndCamera.transform.Find("CameraPath").gameObject;

        Vector3 vector3_1 = new Vector3(Global.ActorInfo.x, Global.ActorInfo.y, Global.ActorInfo.z);

        // A zero saved position leaves the authored layout. Otherwise the whole group moves by the
        // gap: spawn (0,0,0) and saved (10,0,5) shift camera path and spawn together by (10,0,5),
        // so the offsets read below are unchanged.
        if (vector3_1 != Vector3.zero)
        {
            playerAndCamera.transform.position =
                 playerAndCamera.transform.position +
                 (vector3_1 - heroSpawn.transform.position);
        }

        //记录主角与摄像机初始距离
        disPos = new Vector3(cameraPath.transform.position.x - heroSpawn.transform.position.x,
                cameraPath.transform.position.y - heroSpawn.transform.position.y,
                    cameraPath.transform.position.z - heroSpawn.transform.position.z);

        //记录主角与摄像机初始直线距离
        distance = Vector3.Distance(cameraPath.transform.position, heroSpawn.transform.position);

        //记录一个控制曲线形状的2个坐标组(贝塞尔曲线)
        bezierPoints = new Vector3[2];

        // bezierPoints[i] is the offset of child CameraPath(i+1) from the spawn. Reposition reads
        // bezierPoints[1], the CameraPath2 offset.
        for (int i = 0; i < bezierPoints.Length; i++)
        {
            GameObject cameraPathChild = cameraPath.transform.Find ("CameraPath" + (i + 1)).gameObject;
            bezierPoints[i] = new Vector3(cameraPathChild.transform.position.x - heroSpawn.transform.position.x,
                    cameraPathChild.transform.position.y - heroSpawn.transform.position.y,
                        cameraPathChild.transform.position.z - heroSpawn.transform.position.z);
        }

        GameObject cameraCanPath = cameraPath.transform.Find("CameraPath2").gameObject;

        //设置摄像机初始位置
        cameraTransform.position = cameraCanPath.transform.position;

        //设置摄像机初始方向
        cameraTransform.rotation = cameraCanPath.transform.rotation;

        // Captured once; StopCCTV restores it and StartCCTV derives the close-up heading from its
        // yaw.
        cameraTransformRot = cameraTransform.transform.rotation;
    }

    void Update()
    {
        if (target == null && PlayerManager.Instance.Hero != null)
        {
            hero = PlayerManager.Instance.HeroPlayer;
            target = PlayerManager.Instance.Hero.transform;
        }

        // isForceUpdateCamera limits this placement and field-of-view set to the first frame a
        // hero exists.
        if (hero != null && !isForceUpdateCamera)
        {
            isForceUpdateCamera = true;
            Reposition();
            SetfieldOfView();
        }
    }

    void LateUpdate()
    {
        if (hero != null && (hero.IsWalking || hero.IsJumping))
        {
            Reposition();
        }
    }

    /// <summary>
    /// Snaps to the hero position plus the CameraPath2 offset without changing rotation. For
    /// example, a hero at (3,0,4) with offset (0,6,-8) puts the camera at (3,6,-4).
    /// </summary>
    public void Reposition()
    {
        //根据目标新坐标和初始时的距离设置相机位置
        if (target && !isCCTVPlaying)
        {
            cameraTransformTargetPos.x = target.position.x + bezierPoints[1].x;
            cameraTransformTargetPos.y = target.position.y + bezierPoints[1].y;
            cameraTransformTargetPos.z = target.position.z + bezierPoints[1].z;

            cameraTransform.position = cameraTransformTargetPos;
        }
    }

    public void StartCCTV(GameObject target, System.Action cctvComplete = null, bool isTweenMove = true)
    {
        // The target turns to face opposite the stored camera yaw, so a yaw of 30 degrees makes it
        // 210. Only the horizontal length of cctvOffsetPos is used; with the default (0, 2.33,
        // -11) that is 11. The close-up point is 11 units along the target's new facing and 2.33
        // up, and the transform is turned back toward the target.
        target.transform.rotation = Quaternion.Euler(0, cameraTransformRot.eulerAngles.y + 180, 0);

        float temp = cctvOffsetPos.x * cctvOffsetPos.x + cctvOffsetPos.z * cctvOffsetPos.z;
        temp = Mathf.Sqrt(temp);
        float targetEulerAnglesY = target.transform.rotation.eulerAngles.y;

        // 将角度转换为弧度  
        float angleInRadians = targetEulerAnglesY * Mathf.Deg2Rad;

        // 将极坐标转换为笛卡尔坐标  
        float x = Mathf.Sin(angleInRadians) * temp;
        float z = Mathf.Cos(angleInRadians) * temp;

        // 记录目标位置  
        cctvTarget = target.transform.position;

        this.isTweenMove = isTweenMove;
        this.cctvComplete = cctvComplete;
        abovePos = new Vector3(x, cctvOffsetPos.y, z) + cctvTarget;
        isCCTVPlaying = true;
        camera.fieldOfView = 32f;
        transform.rotation = Quaternion.Euler(0f, 180 + targetEulerAnglesY, 0f);

        // Without tweening, the move and the callback happen at once. With tweening, FixedUpdate
        // moves the transform and fires the callback on arrival.
        if (!isTweenMove)
        {
            transform.position = abovePos;

            if(cctvComplete != null)
            {
                cctvComplete();
                cctvComplete = null;
            }
        }
    }

    /// <summary>
    /// isCCTVPlaying is cleared before Reposition runs, because Reposition skips while it is set.
    /// </summary>
    public void StopCCTV()
    {
        if (transform == null)
        {
            return;
        }

        cctvTarget = Vector3.zero;
        transform.rotation = cameraTransformRot;
        isCCTVPlaying = false;
        SetfieldOfView();
        Reposition();
    }

    void SetfieldOfView()
    {
        // Process type 6 uses 56 degrees; any other type uses 36.
        if (SceneManager.Instance.ProcessType == 6)
        {
            camera.fieldOfView = (float)FieldOfViewType.fubenFov;
        }
        else
        {
            camera.fieldOfView = (float)FieldOfViewType.mainCityFov;
        }
    }

    void FixedUpdate()
    {
        if (isCCTVPlaying && isTweenMove)
        {
            // The goal is abovePos as StartCCTV set it, the offset turned to the target's facing.
            // Lerp by smooth*deltaTime moves a fixed share of the remaining gap each step. At 8
            // and 0.02 s that is 16%, so the camera slows as it nears and counts as arrived within
            // 0.1 units.
            transform.position = Vector3.Lerp(transform.position, abovePos, smooth * Time.deltaTime);
            if (Vector3.Distance(transform.position, abovePos) <= 0.1f && cctvComplete != null)
            {
                cctvComplete();
                cctvComplete = null;
            }
        }
    }
}
