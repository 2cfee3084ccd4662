/*
 * Wraps one scene object on the map: its model, foot shadow, floating name label, attached effects
 * and animator state. Assigning a new Info drives setup. It sets Id and runs Init, which caches
 * the UI camera and calls InitMapGameObject; that finds the collider and head anchor and then
 * calls InitShadow, and finally the action type is set to 101. Show and Hide switch the model
 * between the "Default" and "Hide" layers and add or remove Update from Main's per-frame list,
 * where Update keeps the name label over the head anchor. Effects load asynchronously by numeric
 * id: loadingEffectList blocks repeat requests while a load is in flight, and effectList holds the
 * spawned objects until RemoveEffect or Destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BaseMapObject
{
    public BaseMapObject() { }
    protected MapObjectInfo _mapObjectInfo;
    protected GameObject mapObject;
    protected GameObject shadow;
    protected UILabel nameLabel;
    private Transform headMuzzleTransform;
    public Transform HeadMuzzleTransform
    {
        get { return headMuzzleTransform; }
        set { headMuzzleTransform = value; }
    }

    private bool isNeedCheckDeactiveByDis = true;
    public bool IsNeedCheckDeactiveByDis
    {
        get { return isNeedCheckDeactiveByDis; }
        set { isNeedCheckDeactiveByDis = value; }
    }

    protected CapsuleCollider capsuleCollider;
    protected int actionType = 0;
    protected Animator animator;
    protected Vector3 position;
    private bool isVisible = false;
    private bool isShow;
    protected GameObject nameContainer;
    protected float radius = 0.001f;
    private Quaternion rotation;
    private bool isHero = false;
    protected Camera uiCamera;
    private string id;
    protected string name;
    /// <summary>
    /// InitEffect skips any id already present here, but two loads started with isCheckRepeat false
    /// can both finish and land in the same list.
    /// </summary>
    protected Dictionary<int, List<GameObject>> effectList = new Dictionary<int, List<GameObject>>();//暂时不支持同id不同坐标的特效
    /// <summary>
    /// Ids whose asset load has not returned yet. Entries are removed in the load callback only
    /// while mapObject still exists.
    /// </summary>
    protected List<int> loadingEffectList = new List<int>();
    protected float default_interactive_dis = 4f;
    public virtual string Name {
        get {
			return Info.Name;
        }
    }
    public virtual float Default_interactive_dis {
        get { return default_interactive_dis; }
    }

    private Transform mapObjectContainer;
    protected virtual Transform MapObjectContainer {
        get { return mapObjectContainer; }
        set { mapObjectContainer = value; }
    }
    public virtual string Id {
        get { return id; }
        set { id = value; }
    }
    public Animator Animator {
        get { return animator; }
        set { animator = value; }
    }
    public bool IsHero {
        get { return isHero; }
        set { isHero = value; }
    }
    protected virtual Quaternion Rotation {
        get { return rotation; }
        set { rotation = value; }
    }
    /// <summary>
    /// The value is always stored. It reaches the animator's "actionType" integer only while an
    /// animator is set, the object is shown and the animator's GameObject is active; otherwise the
    /// animator keeps its old value until the next set.
    /// </summary>
    public virtual int ActionType {
        get { return actionType; }
        set {
            this.actionType = value;
            if (this.animator && isShow && this.animator.gameObject.activeSelf) {
                int type = Animator.StringToHash("actionType");
                this.animator.SetInteger(type, this.actionType);
            }
        }
    }


    public virtual void Stand() {
        ActionType = 101;
    }
    public virtual void Walk(Transform target, bool isFollow = false) {
    }
    /// <summary>
    /// Takes Update off the per-frame list first, so it cannot run against objects being torn down.
    /// Then destroys the model, shadow, name container and every tracked effect, and nulls both
    /// effect collections. A load still in flight sees mapObject null in its callback and destroys
    /// the effect it receives.
    /// </summary>
    public virtual void Destroy() {
        Main.CancelRunInUpdate(Update);
        UnityEngine.Object.Destroy(shadow);
        UnityEngine.Object.Destroy(mapObject);
        UnityEngine.Object.Destroy(nameContainer);
        nameContainer = null;
        mapObject = null;
        shadow = null;
        isVisible = false;
        capsuleCollider = null;
        animator = null;
        uiCamera = null;
        isShow = false;
        if (effectList != null) {
            foreach (List<GameObject> effectGameObjectList in effectList.Values) {
                foreach (GameObject effectGameObject in effectGameObjectList) {
                    if (effectGameObject != null) {
                        UnityEngine.Object.Destroy(effectGameObject);
                    }
                }
            }
            effectList.Clear();
            effectList = null;
        }
        
        if (loadingEffectList != null) {
            loadingEffectList.Clear();
            loadingEffectList = null;
        }
    }
    /// <summary>
    /// Assigning the same reference does nothing. A different value re-runs Init and resets the
    /// action type to 101, which rebuilds the collider lookup, head anchor and shadow for the
    /// current GameObject.
    /// </summary>
    public virtual MapObjectInfo Info {
        get { return this._mapObjectInfo; }
        set {
            if (this._mapObjectInfo != value) {
                this._mapObjectInfo = value;
                this.Id = this._mapObjectInfo.id.ToString();
                this.Init();
                ActionType = 101;
            }
        }
    }
    /// <summary>
    /// Does nothing when already hidden. The model stays active but its whole hierarchy moves to
    /// the "Hide" layer. The name container is deactivated and Update stops, so the label is no
    /// longer repositioned.
    /// </summary>
    public virtual void Hide() {
        if (isShow) {

            isShow = false;

            if (GameObject) {
                CommonUtil.RecursiveAndSetLayer(GameObject, "Hide");
            }
            if (nameContainer) {
                nameContainer.SetActive(false);
            }
            Main.CancelRunInUpdate(this.Update);
        }
    }
    /// <summary>
    /// isForce re-applies the layer and registration even when already shown. Update is cancelled
    /// before it is registered again, so repeated forced calls replace the registration rather than
    /// pile up.
    /// </summary>
    public virtual void Show(bool isForce = false) {
        if (!isShow || isForce) {
            isShow = true;
            if (GameObject != null) {
                CommonUtil.RecursiveAndSetLayer(GameObject, "Default");
            }
            Main.CancelRunInUpdate(Update);
            Main.RunInUpdate(Update);
        }
    }

    /// <summary>
    /// Caches the UI camera before building the map object; WorldToScreenPosition fetches it again
    /// if it is still null.
    /// </summary>
    protected virtual void Init() {
        uiCamera = UICamera.mainCamera;

        this.InitMapGameObject();
    }

    /// <summary>
    /// 初始化脚下阴影
    /// </summary>
    protected virtual void InitShadow()
    {
        // The shadow is created once and reused on later re-initialisations. Each call re-aligns
        // it with the model and parents it under the model so it follows movement.
        if (shadow == null) {
            shadow = UnityEngine.Object.Instantiate(Resources.Load("UI/PlayerShadow", typeof(GameObject))) as GameObject;
        }
        shadow.transform.rotation = mapObject.transform.rotation;
        shadow.transform.position = mapObject.transform.position;
        shadow.transform.parent = mapObject.transform;

        // In process type 4 an extra asset is loaded under the model, chosen by camp: camp 1 gets
        // 10001210 and any other camp gets 10001209. The callback checks mapObject because the
        // load can finish after Destroy.
        if (SceneManager.Instance.ProcessType == 4) {
            int shadowId = Info.CampType == 1 ? 10001210 : 10001209;
            Main.Instance.StartLoad(shadowId, (go, s) => {
                if (mapObject != null && go != null) {
                    go.transform.parent = mapObject.transform;
                    go.transform.position = mapObject.transform.position;
                }
            });
        }
    }
    /// <summary>
    /// 初始化名字
    /// </summary>
    protected virtual void InitName()
    {
        // Runs only when a subclass has set nameContainer. The UILabel is looked up once, on a
        // child named "Label". The container is reset to the origin and then placed by
        // CheckShowName.
        if (nameContainer != null)
        {
            if (nameLabel == null)
            {
                nameLabel = nameContainer.transform.Find("Label").GetComponent<UILabel>();
            }
            nameContainer.transform.position = Vector3.zero;

            name = Name;
            nameLabel.text = name;
            CheckShowName();
        }
    }
    /// <summary>
    /// GameObject must be set before Info is assigned, since the collider, anchor and shadow are
    /// all taken from it. When the model has no child named "Muzzle", an empty anchor is created at
    /// the model's origin so name placement and HeadMuzzleTransform users still get a transform. If
    /// a subclass has set an animator, root motion is turned off so animations do not move the
    /// transform, and AlwaysAnimate keeps it animating off screen.
    /// </summary>
    protected virtual void InitMapGameObject() {
        capsuleCollider =
            GameObject.GetComponent<CapsuleCollider>();
        headMuzzleTransform = GameObject.transform.Find("Muzzle");
        if (headMuzzleTransform == null) {
            headMuzzleTransform = (new GameObject()).transform;
            headMuzzleTransform.name = "headMuzzleTransform";
            headMuzzleTransform.parent = GameObject.transform;
            headMuzzleTransform.localPosition = Vector3.zero;
            headMuzzleTransform.localRotation = Quaternion.identity;
        }
        if (animator != null) {
            animator.applyRootMotion = false;
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        }
        InitShadow();
    }

    protected virtual void InitAI() {

    }
    public Transform Transform {
        get {
            if (GameObject) {
                return GameObject.transform;
            }
            return null;
        }
    }
    public GameObject GameObject {
        get { return mapObject; }
        set { mapObject = value; }
    }

    /// <summary>
    /// 初始化特效
    /// </summary>
    /// <param name="id">Asset I.</param>
    /// <param name="delayDispose">延迟释放时间</param>
    /// <param name="transPosition">Trans position.</param>
    /// <param name="rotation">Rotation.</param>
    /// <param name="layer">Layer.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="isLocal">跟随父对象在局部空间下</param>
    /// <param name="isCheckRepeat">if set to <c>true</c> is check repeat.</param>
    public void InitEffect(int id, float delayDispose, Vector3 transPosition, Quaternion rotation, int layer, Transform parent = null, bool isLocal = false, bool isCheckRepeat = true)
    {
        // Id 0 is ignored. An id that is already spawned is always skipped; an id that is still
        // loading is skipped unless isCheckRepeat is false. The callback may run after Destroy, so
        // it checks mapObject and destroys the effect when the owner is gone.
        if (id == 0)
        {
            return;
        }
        if (effectList != null && effectList.ContainsKey(id))
        {
            return;
        }
        if (isCheckRepeat && loadingEffectList != null && loadingEffectList.IndexOf(id) != -1)
        {
            return;
        }
        if (loadingEffectList == null)
        {
            loadingEffectList = new List<int>();
        }
        loadingEffectList.Add(id);
        string effectID = id.ToString();
        Main.Instance.StartLoad(effectID, delegate(GameObject effect, string s) {
            if (this.mapObject != null)
            {
                // The id leaves the loading list whether or not the asset came back, so a failed
                // load can be requested again.
                loadingEffectList.Remove(id);
                if (effect != null)
                {
                    effect.transform.rotation = rotation;
                    effect.transform.parent = parent;

                    // The parent is assigned first, so with isLocal the transPosition is read
                    // relative to that parent; otherwise it is a world position.
                    if (isLocal)
                    {
                        effect.transform.localPosition = transPosition;
                    }
                    else
                    {
                        effect.transform.position = transPosition;
                    }
                    this.RecursiveAndSetLayer(effect, layer);
                    // A non-negative delayDispose adds an AutoDispose component with the same
                    // delay. It also starts a coroutine that drops the id from effectList after
                    // that time, so the id can be requested again. A negative value keeps the
                    // effect until RemoveEffect or Destroy.
                    if (delayDispose >= 0)
                    {
                        AutoDispose dispose = effect.AddComponent<AutoDispose>();
                        dispose.delay = delayDispose;
                        Main.Instance.StartCoroutine(this.AutoDispose(delayDispose, id));
                    }
                    if (this.effectList == null)
                    {
                        this.effectList = new Dictionary<int, List<GameObject>>();
                    }
                    List<GameObject> effectGameObjectList;
                    if (!this.effectList.ContainsKey(id))
                    {
                        effectGameObjectList = new List<GameObject>();
                        this.effectList.Add(id, effectGameObjectList);
                    }
                    else
                    {
                        effectGameObjectList = this.effectList[id];
                    }
                    effectGameObjectList.Add(effect);
                }
            }
            else
            {
                UnityEngine.Object.Destroy(effect);
            }
        });
    }
    protected bool ContainsEffect(int id)
    {
        if (this.effectList != null && this.effectList.ContainsKey(id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys only the first object stored for the id and drops the key once its list is empty.
    /// Unknown ids are ignored.
    /// </summary>
    public void RemoveEffect(int id)
    {
        if (this.effectList != null && this.effectList.ContainsKey(id))
        {
            List<GameObject> effectGameObjectList = this.effectList[id];
            GameObject effectGameObject = effectGameObjectList[0];
            effectGameObjectList.Remove(effectGameObject);
            UnityEngine.Object.Destroy(effectGameObject);
            if (effectGameObjectList.Count <= 0)
            {
                this.effectList.Remove(id);
            }
        }
    }
    /// <summary>
    /// Applies a numeric layer depth-first to the object and all its descendants. Show and Hide use
    /// CommonUtil's version, which takes a layer name instead.
    /// </summary>
    protected void RecursiveAndSetLayer(GameObject gameObject, int layer)
    {
        if (gameObject != null)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                this.RecursiveAndSetLayer(child.gameObject, layer);
            }
        }
    }
    /// <summary>
    /// Runs on Main.Instance because this plain class cannot host coroutines. After the wait it
    /// only forgets the id; the AutoDispose component on the effect handles the object itself.
    /// </summary>
    IEnumerator AutoDispose(float time, int id)
    {
        yield return new WaitForSeconds(time);
        if (this.effectList != null)
        {
            effectList.Remove(id);
        }
    }
    protected virtual void Update() {
        CheckShowName();
    }
    /// <summary>
    /// Called every frame by Update while shown. The label is hidden while the model is missing or
    /// inactive. Otherwise it is placed at the head anchor, raised by offset world units and
    /// projected into UI space.
    /// </summary>
    protected virtual void CheckShowName(float offset = 0) {
        if (nameLabel && nameContainer) {
            if (GameObject == null || !GameObject.activeSelf) {
                nameContainer.SetActive(false);
            }
            else {
                nameContainer.SetActive(true);

                nameContainer.transform.position =
                    WorldToScreenPosition(headMuzzleTransform.position,
                        offset);
            }
        }
    }
    /// <summary>
    /// Projects the point through the map scene's main camera to screen pixels, then back through
    /// the UI camera to a UI world position with z flattened to 0. For example, a point at the
    /// centre of the main camera's view maps to the centre of the UI plane. If either camera is
    /// disabled it returns the zero vector, which puts the label at the UI origin.
    /// </summary>
    protected Vector3 WorldToScreenPosition(Vector3 position, float offsetY = 0) {
        position.y += offsetY;
        if (uiCamera == null) {
            uiCamera = UICamera.mainCamera;
        }
        if(SceneManager.Instance.MapScene.MainCamera.enabled && uiCamera.enabled) {
            Vector3 screenPos = SceneManager.Instance.MapScene.MainCamera.WorldToScreenPoint(position);
            Vector3 uiPos = uiCamera.ScreenToWorldPoint(screenPos);
            uiPos.z = 0;

            return uiPos;
        }
        else{
            return Vector3.zero;
        }
    }

    public CapsuleCollider CapsuleCollider {
        get {
            return capsuleCollider;
        }
        set {
            capsuleCollider = value;
        }
    }
    /// <summary>
    /// Walks the hero toward this object. It uses the model's transform when the model exists,
    /// otherwise Info.position, otherwise the stored Position.
    /// </summary>
    public virtual void Interactive() {
        if (GameObject != null)
        {
            PlayerManager.Instance.HeroPlayer.Walk(GameObject.transform);
        }
        else if (Info != null)
        {
            PlayerManager.Instance.HeroPlayer.WalkBy(Info.position, true, true);
        }
        else
        {
            PlayerManager.Instance.HeroPlayer.WalkBy(Position, true, true);
        }
    }
    public virtual void RealInteractive()
    {

    }
    public virtual Vector3 Position
    {
        get { return position; }
        set { position = value; }
    }

    /// <summary>
    /// Turns instantly on the horizontal plane; y is zeroed so the object never tilts. Inside this
    /// class and its subclasses, a one-argument call binds to this overload, since C# prefers the
    /// candidate that needs no default argument. Outside callers reach the public overload with
    /// smoothing 1.5.
    /// </summary>
    protected void SmoothLookAt(Vector3 position)
    {
        if (GameObject != null)
        {
            Vector3 relativePos = position - this.GameObject.transform.position;
            relativePos.y = 0f;
            Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
            this.GameObject.transform.rotation = rotation;
        }
    }

    /// <summary>
    /// 朝向目标位置点.
    /// </summary>
    /// <param name="position">Position.</param>
    /// <param name="turnSmoothing">Turn smoothing.默认值为1.5f.设置成为 -1f为任何情况下均瞬间将朝向调整到正确的位置</param>
    public void SmoothLookAt(Vector3 position, float turnSmoothing = 1.5f) {
        if (GameObject != null) {
            Vector3 relativePos = position - this.GameObject.transform.position;
            relativePos.y = 0f;
            Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
            if (turnSmoothing == -1f) {
                this.GameObject.transform.rotation = rotation;
            }
            else {
                // Each call closes turnSmoothing times deltaTime of the remaining angle. At 1.5
                // and 0.02 s that is 3% per frame, so the turn eases out and needs repeated calls
                // to finish. Lerp clamps factors above 1 to an instant turn.
                this.GameObject.transform.rotation = Quaternion.Lerp(this.GameObject.transform.rotation, rotation, turnSmoothing * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Faces world negative z at once.
    /// </summary>
    public void SmoothLookAtOut()
    {
        if (GameObject != null) {
            Vector3 relativePos = Vector3.back;
            relativePos.y = 0f;
            Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
            this.GameObject.transform.rotation = rotation;
        }
    }
}
