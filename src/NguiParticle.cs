/*
 * Hosts a particle prefab that is loaded asynchronously by path and kept at a chosen render queue
 * and sorting order. GetParticle creates an empty host and stores the path and callbacks. Start
 * asks Main.Instance.StartLoad for the prefab, and its callback parents and resets the prefab,
 * moves it to the NGUI layer and takes over the duration of any NguiParticle on it. Update applies
 * RenderQueue and SortingOrder through Refresh only after the load has finished and something has
 * changed. Finish, scheduled from the duration, fires onFinish and destroys the host.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[ExecuteInEditMode]
public class NguiParticle : MonoBehaviour
{
    [SerializeField]
    private int sortingOrder;

    [SerializeField]
    private int renderQueue = 4000;

    [SerializeField]
    private float duration = 0.0f;

    private bool hasChanged = false;

    private Action onFinish;
    private Action<GameObject> onLoadComplete;
    private string path;

    private bool isDestroy = false;

    private bool isLoadComplete = false;

    private int defaultRenderQueue = 4000;

    public static NguiParticle GetParticle(int id, Action onFinish = null, Action<GameObject> onLoadComplete = null)
    {
        // Numeric ids are turned into the same path string.
        return GetParticle(id.ToString(), onFinish, onLoadComplete);
    }

    public static NguiParticle GetParticle(string path, Action onFinish = null, Action<GameObject> onLoadComplete = null)
    {
        GameObject obj = new GameObject();
        obj.name = path;
        NguiParticle particle = obj.AddComponent<NguiParticle>();
        particle.path = path;
        particle.onFinish = onFinish;
        particle.onLoadComplete = onLoadComplete;

        return particle;
    }

    public float Duration
    {
        get
        {
            return duration;
        }
    }

    public int RenderQueue
    {
        get { return renderQueue; }
        set
        {
            renderQueue = value;
            // Marks the change as pending, and Update applies it only after the load completes.
            hasChanged = true;
        }
    }

    public int SortingOrder
    {
        get { return sortingOrder; }
        set
        {
            sortingOrder = value;
            hasChanged = true;
        }
    }

    public void Start()
    {
        if (path != null)
        {
            Main.Instance.StartLoad(path, (GameObject go, string s) =>
            {
                // A host destroyed while loading discards the loaded object instead of parenting
                // it.
                if (!isDestroy)
                {
                    if (go != null)
                    {
                        go.transform.parent = transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;
                        go.transform.localScale = Vector3.one;
                        go.name = s;
                        go.SetActive(true);

                        //设置粒子渲染层次
                        int layerSuggestNGUI = LayerMask.NameToLayer("NGUI");
                        if (go.layer != layerSuggestNGUI)
                        {
                            CommonUtil.RecursiveAndSetLayer(go, layerSuggestNGUI);
                        }

                        NguiParticle particle = go.GetComponent<NguiParticle>();
                        if (particle != null)
                        {
                            // The host's own duration wins when it is non-zero; otherwise the
                            // prefab's is used, so a value of 2.5 schedules Finish 2.5 seconds
                            // after loading and 0 schedules nothing.
                            if (duration == 0)
                            {
                                duration = particle.duration;
                                if (duration > 0)
                                {
                                    Invoke("Finish", duration);
                                }
                            }
                            // The copy on the loaded prefab is removed after its duration is read,
                            // and isLoadComplete is set only on this branch, so a prefab without
                            // that component never receives the render settings.
                            Destroy(particle);

                            isLoadComplete = true;
                            hasChanged = true;
                        }

                        if( onLoadComplete != null)
                        {
                            onLoadComplete(go);
                        }
                    }
                }
                else
                {
                    Destroy(go);
                }
            });
        }
    }

    public void Update()
    {
        if (hasChanged && isLoadComplete)
        {
            Refresh();
            hasChanged = false;
        }
    }

    public void OnEnable()
    {
        // A serialized duration restarts the Finish timer each time the host is enabled.
        if (duration > 0)
        {
            Invoke("Finish", duration);
        }
    }

    public void OnDestroy()
    {
        isDestroy = true;
        onLoadComplete = null;
    }

    void Finish()
    {
        if (onFinish != null)
        {
            onFinish();
        }
        onLoadComplete = null;
        // Destroys the whole host, including the loaded prefab under it.
        DestroyImmediate(gameObject);
    }

    void Refresh()
    {
        List<MeshRenderer> list = CommonUtil.GetComponentsInChildren<MeshRenderer>(transform, null);

        foreach (MeshRenderer mr in list)
        {
            mr.sortingOrder = sortingOrder;
            // Renderer.materials yields per-renderer material copies, while the particle renderers
            // below change sharedMaterial, which affects every object using that material.
            foreach (Material material in mr.materials)
            {
                material.renderQueue = renderQueue;
            }
        }

        List<ParticleSystem> particleSystems = CommonUtil.GetComponentsInChildren<ParticleSystem>(transform, null);

        foreach (ParticleSystem ps in particleSystems)
        {
            if (ps.renderer != null && ps.renderer.sharedMaterial != null)
            {
                ps.renderer.sharedMaterial.renderQueue = renderQueue;
                ps.renderer.sortingOrder = sortingOrder;
            }
        }
    }
}
